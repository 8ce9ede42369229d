/*
 * Delegate signature for session handlers taking a sender and AsyncJySessionEventArgs.
 */
namespace ALNOVIK.Garvilix.Common.StockData
{
      public delegate void AsyncJySessionEventHandler(object sender, AsyncJySessionEventArgs e);
}
