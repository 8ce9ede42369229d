/*
 * Declares the handler signature for events that pass an AsyncPopupEventArgs along with the
 * sender.
 */
namespace ALNOVIK.Garvilix.UI.Controls
{
    public delegate void AsyncPopupEventHandler(object sender, AsyncPopupEventArgs e);
}
