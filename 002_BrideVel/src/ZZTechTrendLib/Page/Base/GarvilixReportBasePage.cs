/*
 * Declares an abstract page base that derives from GarvilixCommonPage and adds no members of its
 * own. Its parameterless constructor is empty, so subclasses get only what the common page
 * provides.
 */
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.UI.Controls;

using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.UI.Xaml.Media.Imaging;



namespace ALNOVIK.Garvilix.UI.Pages.Base {
    public abstract class GarvilixReportBasePage : GarvilixCommonPage {
        public GarvilixReportBasePage() {
        }
    }
}
