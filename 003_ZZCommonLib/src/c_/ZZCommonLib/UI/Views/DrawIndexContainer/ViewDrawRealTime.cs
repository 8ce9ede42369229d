/*
 * Declares ViewDrawRealTime, a ViewDrawBase subclass with only an empty constructor, so all its
 * behaviour comes from the base class.
 */
namespace ALNOVIK.Garvilix.UI.Views
{
    using ALNOVIK.Garvilix.Common.Structs;
    using ALNOVIK.Garvilix.Common.Structs.Ans;
    using ALNOVIK.Garvilix.Common.Draw;
    using ALNOVIK.Garvilix.Common.Draw.Views;
    using ALNOVIK.Garvilix.Common.Structs.Cashe;

    /// <summary>
    /// 分笔明细显示
    /// </summary>
    public class ViewDrawRealTime:ViewDrawBase
    {
        public ViewDrawRealTime()
        {
           
        }

    }
   
}
