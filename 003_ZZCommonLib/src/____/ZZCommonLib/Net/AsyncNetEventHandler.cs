/*
 * Delegate signature for network handlers taking a sender and AsyncNetEventArgs.
 */
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.Net
{
    public delegate void AsyncNetEventHandler(object sender, AsyncNetEventArgs e);
}
