/*
 * Series host contract exposing an observable collection of background UI elements, plus the
 * SeriesHost reference inherited from IRequireSeriesHost.
 */
using System.Collections.ObjectModel;
using Windows.UI.Xaml;

namespace ALNOVIK.Garvilix.Common.Graphics.Interface
{
    /// <summary>
    /// 系列图形元素的接口相关设置
    /// </summary>
    public interface ISeriesHost: IRequireSeriesHost
    {
        ObservableCollection<UIElement> BackgroundElements { get; }
    }
}
