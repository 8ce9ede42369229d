/*
 * App bar command item. It adds a resource key and an integer type and position to the inherited
 * action number and title. The constructor sets all of them from one AppBar.ini entry, and each
 * raises a change notification when changed later.
 */
using ALNOVIK.Garvilix.Common.Help;
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 底部应用栏(AppBar)功能项
    /// </summary>
    public class AppBarItem: AppBarCommon
    {
        public AppBarItem(short uId, string title, string resourceKey, int appBarType, int appBarPos)
            : base(uId, title)
        {
            this.ResourceKey = resourceKey;
            this.AppBarType = appBarType;
            this.AppBarPos = appBarPos;
        }

        private string _resourceKey = string.Empty;
        public string ResourceKey
        {
            get { return _resourceKey; }
            set { SetProperty(ref _resourceKey, value, "ResourceKey"); }
        }

        private int _appBarType = 0;
        public int AppBarType
        {
            get { return _appBarType; }
            set { SetProperty(ref _appBarType, value, "AppBarType"); }
        }

        private int _appBarPos = 0;
        public int AppBarPos
        {
            get { return _appBarPos; }
            set { SetProperty(ref _appBarPos, value, "AppBarPos"); }
        }
    }
}
