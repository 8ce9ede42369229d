/*
 * Delegate signature for handlers that receive GarvilixSendCasheArgs from a sender.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public delegate void AsyncCasheSendEventHandler(object sender, GarvilixSendCasheArgs e);
}
