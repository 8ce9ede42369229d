/*
 * Contract for objects that build a GarvilixJySendCashe through GetRequestData.
 */
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.MS.Req
{
    public interface IGarvilixRequestDataBuild
    {
        GarvilixJySendCashe GetRequestData();
    }
}
