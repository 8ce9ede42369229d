/*
 * App bar group that inherits id and title from AppBarCommon and adds an observable list of
 * AppBarItem entries, which AppBarGroups.ReadData fills after construction.
 */
using System.Collections.ObjectModel;
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 底部应用栏(AppBar)分组
    /// </summary>
    public class AppBarGroup : AppBarCommon
    {
        public AppBarGroup()
        {
        }

        public AppBarGroup(short uId, string title)
            : base(uId, title)
        {
        }

        private ObservableCollection<AppBarItem> _items = new ObservableCollection<AppBarItem>();
        public ObservableCollection<AppBarItem> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value, "Items"); }
        }
    }
}
