/*
 * Bindable base item for the app bar that pairs a display Title with a short ActionNum, the number
 * groups are looked up by; both properties raise change notifications.
 */
using ALNOVIK.Garvilix.Common.Help;
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 底部应用栏(AppBar)公共项
    /// </summary>
    public class AppBarCommon: GarvilixBindableBase
    {
        public AppBarCommon()
        {
        }

        public AppBarCommon(short uId, string title)
        {
            this.ActionNum = uId;
            this.Title = title;
        }

        private string _title = string.Empty;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, "Title"); }
        }

        private short _actionNum;
        public short ActionNum
        {
            get { return _actionNum; }
            set { SetProperty(ref _actionNum, value, "ActionNum"); }
        }
    }
}
