/*
 * Delegate signature for handlers that receive GarvilixJySendCasheArgs from a sender.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public delegate void AsyncJyCasheSendEventHandler(object sender, GarvilixJySendCasheArgs e);
}
