/*
 * Contract for objects that receive user stock results through a post-data callback.
 */
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IUserStock
    {
        void OnUserStockCallback(object send, AsyncPostDataEventArgs e);
    }
}
