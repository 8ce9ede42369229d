/*
 * Holds the fields of a fund change request as bindable strings: the fund changed from, the fund
 * changed to, the amount, a fund company code and an account. Init sets the old fund code and
 * clears the other four, so one instance can be reused for a new request.
 */
using System.Runtime.Serialization.Json;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Container;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Data;
using Windows.Foundation;
using Windows.UI;
using ALNOVIK.Garvilix.Common.AppData;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Empty; it declares no members.
    /// </summary>
    internal class FundChangeSampleData
    {
    }

    public class FundChangeItem : GarvilixBindableBase
    {

        public string OldFundCode
        {
            get
            {
                return this._oldFundCode;
            }
            set
            {
                this.SetProperty(ref _oldFundCode, value, "OldFundCode");
            }
        }

        public string NewFundCode
        {
            get
            {
                return this._newFundCode;
            }
            set
            {
                this.SetProperty(ref _newFundCode, value, "NewFundCode");
            }
        }

        public string ChangeMoney
        {
            get
            {
                return this._changeMoney;
            }
            set
            {
                this.SetProperty(ref _changeMoney, value, "ChangeMoney");
            }
        }

        public string FundCompanyCode
        {
            get
            {
                return this._fundCompanyCode;
            }
            set
            {
                this.SetProperty(ref _fundCompanyCode, value, "FundCompanyCode");
            }
        }

        public string Account
        {
            get
            {
                return this._account;
            }
            set
            {
                this.SetProperty(ref _account, value, "Account");
            }
        }

        /// <summary>
        /// All five start empty, not null.
        /// </summary>
        private string _oldFundCode = string.Empty;
        private string _newFundCode = string.Empty;
        private string _changeMoney = string.Empty;
        private string _fundCompanyCode = string.Empty;
        private string _account = string.Empty;

        /// <summary>
        /// Only OldFundCode takes a caller value. The other four are reset to empty so values from
        /// an earlier request do not carry over. Each assignment goes through its property setter,
        /// not straight to the field.
        /// </summary>
        public void Init(string fundCode)
        {
            OldFundCode = fundCode;
            NewFundCode = string.Empty;
            ChangeMoney = string.Empty;
            FundCompanyCode = string.Empty;
            Account = string.Empty;
        }

    }
}
