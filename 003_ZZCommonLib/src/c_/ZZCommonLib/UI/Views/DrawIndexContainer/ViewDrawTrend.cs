/*
 * Declares the trend object that ViewDrawIndexContainer uses as CurDrawObj in mode 0; it adds only
 * an empty constructor.
 */
namespace ALNOVIK.Garvilix.UI.Views
{
    using ALNOVIK.Garvilix.Common.Container;
    using ALNOVIK.Garvilix.Common.Draw;
    using ALNOVIK.Garvilix.Common.InterFace;
    using ALNOVIK.Garvilix.Common.Structs.Ans;
    using ALNOVIK.Garvilix.Common.Structs.Cashe;

    /// <summary>
    /// 分时图数据
    /// </summary>
    public class ViewDrawTrend : ViewDrawIndexBase
    {
        public ViewDrawTrend()
        {
        }
    }
}
