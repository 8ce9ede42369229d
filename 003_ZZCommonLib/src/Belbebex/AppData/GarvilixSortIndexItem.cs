/*
 * Declares an internal class with only an empty constructor and no fields or other members.
 */
using System.Runtime.CompilerServices;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Animation;

namespace ALNOVIK.Garvilix.Common.AppData
{
    internal class GarvilixSortIndexItem
    {
        public GarvilixSortIndexItem()
        {

        }
    }
}
