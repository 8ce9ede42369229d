/*
 * Holds the state for choosing how to add a fund account: the fund's code and name, a two-entry
 * choice list, the selected index, new-account text and a visibility flag. Init must be called to
 * fill the list; until then the list is empty and SelectIndex is -1. Init resets every field, so
 * it can be called again for another fund.
 */
using System.Runtime.Serialization.Json;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Container;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Data;
using Windows.Foundation;
using System.Collections.ObjectModel;
using Windows.UI;
using ALNOVIK.Garvilix.Common.AppData;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Empty; it declares no members.
    /// </summary>
    internal class FundAddCountSampleData
    {
    }

    public class FundAddCountItem : GarvilixBindableBase
    {
        public string FundCode
        {
            get
            {
                return this._fundCode;
            }
            set
            {
                this.SetProperty(ref _fundCode, value, "FundCode");
            }
        }

        public string FundName
        {
            get
            {
                return this._fundName;
            }
            set
            {
                this.SetProperty(ref _fundName, value, "FundName");
            }
        }

        private string _fundCode = string.Empty;
        private string _fundName = string.Empty;

        /// <summary>
        /// The setter swaps the whole collection through SetProperty. Init only clears and refills
        /// the current instance, so views bound to that instance see its items change in place.
        /// </summary>
        public ObservableCollection<GarvilixGdAccountInfo> AddAccountTypeGroup
        {
            get
            {
                return this._addAccountTypeGroup;
            }
            set
            {
                this.SetProperty(ref _addAccountTypeGroup, value, "AddAccountTypeGroup");
            }
        }

        /// <summary>
        /// This backing field is public, so code can also replace the collection directly without
        /// going through the setter.
        /// </summary>
        public ObservableCollection<GarvilixGdAccountInfo> _addAccountTypeGroup = new ObservableCollection<GarvilixGdAccountInfo>();

        public int SelectIndex
        {
            get
            {
                return this._selectIndex;
            }
            set
            {
                this.SetProperty(ref _selectIndex, value, "SelectIndex");
            }
        }
        /// <summary>
        /// -1 means nothing is selected until Init sets it to 0.
        /// </summary>
        private int _selectIndex = -1;

        public string NewAccount
        {
            get
            {
                return this._newAccount;
            }
            set
            {
                this.SetProperty(ref _newAccount, value, "NewAccount");
            }
        }
        private string _newAccount = string.Empty;

        public Visibility IsShowNewAccount
        {
            get
            {
                return this._isShowNewAccount;
            }
            set
            {
                this.SetProperty(ref _isShowNewAccount, value, "IsShowNewAccount");
            }
        }
        private Visibility _isShowNewAccount = Visibility.Collapsed;

        public void Init(string strFundCode, string strFundName)
        {
            FundCode = strFundCode;
            FundName = strFundName;
            NewAccount = string.Empty;
            IsShowNewAccount = Visibility.Collapsed;
            // Clearing first keeps repeated Init calls from adding duplicate entries.
            AddAccountTypeGroup.Clear();
            GarvilixGdAccountInfo stock = new GarvilixGdAccountInfo();
            // Entry at index 0. Its AccountType holds the enum name of FundAddCountType.NewAccount
            // as text.
            stock.Account = "新开账户";
            stock.AccountType = FundAddCountType.NewAccount.ToString();
            AddAccountTypeGroup.Add(stock);
            stock = new GarvilixGdAccountInfo();
            // Entry at index 1, typed with the name of FundAddCountType.AddCount.
            stock.Account = "增加账户";
            stock.AccountType = FundAddCountType.AddCount.ToString();
            AddAccountTypeGroup.Add(stock);
            // Selects the first entry, the NewAccount one.
            SelectIndex = 0;
        }
    }
}
