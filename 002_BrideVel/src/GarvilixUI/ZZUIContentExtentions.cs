/*
 * Declares a container class that keeps a Windows message dialog in a private field and offers a
 * ShowMsg method, whose body is empty, so calling it has no effect.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.ApplicationSettings;
using Windows.UI.Core;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.Store;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Runtime.Serialization.Json;

namespace ALNOVIK.Garvilix.UI.Controls
{
    public class GarvilixMsgDialogContainer
    {
        /// <summary>
        /// The type is written with its full namespace because Windows.UI.Popups is not among the
        /// imported namespaces above.
        /// </summary>
        private Windows.UI.Popups.MessageDialog messgeDlg;

        public void ShowMsg()
        {
           
        }
    }
}
