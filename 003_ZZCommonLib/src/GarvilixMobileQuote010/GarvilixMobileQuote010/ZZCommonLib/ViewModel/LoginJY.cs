/*
 * Holds the bindable state of a login view: a title, an account list, a list of GarvilixSafeType
 * entries with a selected index, and four visibility flags for the safe-type row, the
 * safe-password row, and the add and delete account controls. Init picks the title from the action
 * number given and, for one action code, also sets the flags.
 */
using System.Collections.ObjectModel;
using Windows.UI.Xaml;

using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 用于登录页的示例数据。
    /// </summary>
    internal class LoginJYSampleData
    {
        public LoginJYSampleData()
        {
        }
    }

    /// <summary>
    /// 项数据模型。
    /// </summary>
    public class LoginJYItem : GarvilixBindableBase
    {
        private string _title = string.Empty;

        public string Title
        {
            get { return _title; }
            set { this.SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Created along with the item, so Accounts is never null unless a caller sets it to null.
        /// </summary>
        private GarvilixZjAccountInfoViewModel _accounts = new GarvilixZjAccountInfoViewModel();
        public GarvilixZjAccountInfoViewModel Accounts
        {
            get { return _accounts; }
            set { this.SetProperty(ref _accounts, value); }
        }
   
        private ObservableCollection<GarvilixSafeType> _safeTypeData = new ObservableCollection<GarvilixSafeType>();

        public ObservableCollection<GarvilixSafeType> SafeTypeData
        {
            get { return _safeTypeData; }
            set { this.SetProperty(ref _safeTypeData, value); }
        }

        /// <summary>
        /// -1 is outside every index of SafeTypeData, which starts empty, so nothing counts as
        /// selected until a value is set.
        /// </summary>
        private int _safeTypeSelectIndex = -1;

        public int SafeTypeSelectIndex
        {
            get { return _safeTypeSelectIndex; }
            set { this.SetProperty(ref _safeTypeSelectIndex, value); }
        }

        /// <summary>
        /// All four visibility flags start Collapsed, so those parts stay hidden until Init or a
        /// caller shows them.
        /// </summary>
        private Visibility _isShowSafeType = Visibility.Collapsed;

        public Visibility IsShowSafeType
        {
            get { return _isShowSafeType; }
            set { this.SetProperty(ref _isShowSafeType, value); }
        }

        private Visibility _isShowSafePassword = Visibility.Collapsed;

        public Visibility IsShowSafePassword
        {
            get { return _isShowSafePassword; }
            set { this.SetProperty(ref _isShowSafePassword, value); }
        }

        private Visibility _isShowAddAcount = Visibility.Collapsed;

        public Visibility IsShowAddAcount
        {
            get { return _isShowAddAcount; }
            set { this.SetProperty(ref _isShowAddAcount, value); }
        }

        private Visibility _isShowDelAcount = Visibility.Collapsed;

        public Visibility IsShowDelAcount
        {
            get { return _isShowDelAcount; }
            set { this.SetProperty(ref _isShowDelAcount, value); }
        }

        public void Init(int nAction)
        {
            switch(nAction)
            {
                // 3801 sets the title and all four flags: it hides the safe-type and safe-password
                // rows and shows the add and delete account controls.
                case 3801:
                    {
                        Title = "交易登录";
                        IsShowSafeType = Visibility.Collapsed;
                        IsShowSafePassword = Visibility.Collapsed;
                        IsShowAddAcount = Visibility.Visible;
                        IsShowDelAcount = Visibility.Visible;
                    }
                    break;
                // 4401 and 4201 change only Title; the four flags keep whatever values they had,
                // which is Collapsed on a fresh item. Any other code leaves everything unchanged.
                case 4401:
                    {
                        Title = "融资融券登录";
                    }
                    break;
                case 4201:
                    {
                        Title = "期货登录";
                    }
                    break;
            }
        }
    }
}
