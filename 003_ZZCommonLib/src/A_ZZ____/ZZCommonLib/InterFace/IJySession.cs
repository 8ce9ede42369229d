/*
 * Contract exposing a read-only GarvilixMsSessionMgt instance through JySessionMgt.
 */
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IJySession
    {
        GarvilixMsSessionMgt JySessionMgt { get; }
    }
}
