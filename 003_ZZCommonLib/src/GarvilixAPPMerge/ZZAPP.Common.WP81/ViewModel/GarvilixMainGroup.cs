/*
 * Declares an internal class, GarvilixMainGroup, that has no members.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI;
using Windows.UI.Xaml.Media;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class GarvilixMainGroup
    {
    }
}
