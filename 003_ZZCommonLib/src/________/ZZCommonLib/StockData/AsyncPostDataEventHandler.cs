/*
 * Delegate signature for post-data handlers taking a sender and AsyncPostDataEventArgs.
 */
namespace ALNOVIK.Garvilix.Common.StockData
{
    public delegate void AsyncPostDataEventHandler(object sender, AsyncPostDataEventArgs e);
}
