/*
 * Delegate signature for handlers that receive GarvilixRTDataArgs from a sender.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public delegate void AsyncDataReturnEventHandler(object sender, GarvilixRTDataArgs e);
}
