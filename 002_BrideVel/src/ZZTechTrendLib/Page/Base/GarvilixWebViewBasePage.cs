/*
 * Declares a public, non-abstract page class that derives from GarvilixCommonPage and has no
 * members of its own. Pages built on it inherit all their behavior from the common page, and it
 * can also be created directly through its implicit constructor.
 */
using Windows.UI.Xaml.Navigation;
using Windows.Storage.Streams;
using Windows.Storage;

using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.UI.Controls;

using ALNOVIK.Garvilix.Common;
using Windows.Graphics.Imaging;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.ViewManagement;

using Windows.ApplicationModel.DataTransfer;
using Windows.Storage.FileProperties;

using Windows.UI.Notifications;
using Windows.Networking.BackgroundTransfer;

namespace ALNOVIK.Garvilix.UI.Pages.Base {
    public class GarvilixWebViewBasePage : GarvilixCommonPage {

    }
}
