/*
 * Declares an internal page class that derives from GarvilixJyBasePage and adds no members, so it
 * carries only inherited behavior and is visible only inside its own assembly.
 */
using Windows.UI.Popups;
using System.Collections.Concurrent;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.UI.Controls;
using ALNOVIK.Garvilix.Common;

using Windows.Foundation;

using Windows.Graphics.Display;
using ALNOVIK.Garvilix.Common.UserControls;
using Windows.Storage;
using Windows.UI.Xaml.Navigation;
using Windows.System.Threading;

namespace ALNOVIK.Garvilix.UI.Pages.Base {
    internal class GarvilixSplitBasePage : GarvilixJyBasePage {

    }
}
