/*
 * Delegate signature for refresh handlers taking a sender and AsyncRefreshEventArgs.
 */
namespace ALNOVIK.Garvilix.Common.Net
{
    public delegate void AsyncRefreshHandler(object sender, AsyncRefreshEventArgs e);
}
