/*
 * Holds display state for a fund transaction view: five pairs of strings for the fund code, deal
 * amount, name, available amount and net amount, plus three visibility flags. The class only
 * stores values, and callers set each one through its property. Nothing here links a *TxtValue
 * property to its *Value partner or derives one from another. All strings start empty and all
 * three flags start Collapsed, so a bound view shows nothing until they are set.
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
using Windows.UI;
using ALNOVIK.Garvilix.Common.AppData;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Empty; it declares no members.
    /// </summary>
    internal class FundDealWithSampleData
    {
    }

    /// <summary>
    /// Every setter passes the property's own name to SetProperty from GarvilixBindableBase.
    /// </summary>
    public class FundDealWithCommon : GarvilixBindableBase
    {

        /// <summary>
        /// First of five *TxtValue properties. Each has a *Value property for the same item further
        /// down.
        /// </summary>
        public string FundCodeTxtValue
        {
            get
            {
                return this._fundCodeTxtValue;
            }
            set
            {
                this.SetProperty(ref _fundCodeTxtValue, value, "FundCodeTxtValue");
            }
        }

        public string FundDealMoneyTxtValue
        {
            get
            {
                return this._fundDealMoneyTxtValue;
            }
            set
            {
                this.SetProperty(ref _fundDealMoneyTxtValue, value, "FundDealMoneyTxtValue");
            }
        }

        public string FundNameTxtValue
        {
            get
            {
                return this._fundNameTxtValue;
            }
            set
            {
                this.SetProperty(ref _fundNameTxtValue, value, "FundNameTxtValue");
            }
        }

        public string FundAbleMoneyTxtValue
        {
            get
            {
                return this._fundAbleMoneyTxtValue;
            }
            set
            {
                this.SetProperty(ref _fundAbleMoneyTxtValue, value, "FundAbleMoneyTxtValue");
            }
        }

        public string FundNetMoneyTxtValue
        {
            get
            {
                return this._fundNetMoneyTxtValue;
            }
            set
            {
                this.SetProperty(ref _fundNetMoneyTxtValue, value, "FundNetMoneyTxtValue");
            }
        }

        /// <summary>
        /// First of the five *Value properties, matched item by item with the *TxtValue properties
        /// above.
        /// </summary>
        public string FundCodeValue
        {
            get
            {
                return this._fundCodeValue;
            }
            set
            {
                this.SetProperty(ref _fundCodeValue, value, "FundCodeValue");
            }
        }

        public string FundDealMoneyValue
        {
            get
            {
                return this._fundDealMoneyValue;
            }
            set
            {
                this.SetProperty(ref _fundDealMoneyValue, value, "FundDealMoneyValue");
            }
        }

        public string FundNameValue
        {
            get
            {
                return this._fundNameValue;
            }
            set
            {
                this.SetProperty(ref _fundNameValue, value, "FundNameValue");
            }
        }

        public string FundAbleMoneyValue
        {
            get
            {
                return this._fundAbleMoneyValue;
            }
            set
            {
                this.SetProperty(ref _fundAbleMoneyValue, value, "FundAbleMoneyValue");
            }
        }

        public string FundNetMoneyValue
        {
            get
            {
                return this._fundNetMoneyValue;
            }
            set
            {
                this.SetProperty(ref _fundNetMoneyValue, value, "FundNetMoneyValue");
            }
        }

        /// <summary>
        /// These three use the XAML Visibility enum directly, so they can be bound to an element's
        /// Visibility without a converter.
        /// </summary>
        public Visibility IsShowAccount
        {
            get
            {
                return this._isShowAccount;
            }
            set
            {
                this.SetProperty(ref _isShowAccount, value, "IsShowAccount");
            }
        }

        public Visibility IsShowState
        {
            get
            {
                return this._isShowState;
            }
            set
            {
                this.SetProperty(ref _isShowState, value, "IsShowState");
            }
        }

        public Visibility IsShowNetMoney
        {
            get
            {
                return this._isShowNetMoney;
            }
            set
            {
                this.SetProperty(ref _isShowNetMoney, value, "IsShowNetMoney");
            }
        }

        /// <summary>
        /// Backing fields for the five *TxtValue properties.
        /// </summary>
        private string _fundCodeTxtValue = string.Empty;
        private string _fundDealMoneyTxtValue = string.Empty;
        private string _fundNameTxtValue = string.Empty;
        private string _fundAbleMoneyTxtValue = string.Empty;
        private string _fundNetMoneyTxtValue = string.Empty;
        /// <summary>
        /// Backing fields for the five *Value properties.
        /// </summary>
        private string _fundCodeValue = string.Empty;
        private string _fundDealMoneyValue = string.Empty;
        private string _fundNameValue = string.Empty;
        private string _fundAbleMoneyValue = string.Empty;
        private string _fundNetMoneyValue = string.Empty;
        /// <summary>
        /// Collapsed by default, so the bound elements take no layout space until a caller sets
        /// them to Visible.
        /// </summary>
        private Visibility _isShowAccount = Windows.UI.Xaml.Visibility.Collapsed;
        private Visibility _isShowState = Windows.UI.Xaml.Visibility.Collapsed;
        private Visibility _isShowNetMoney = Windows.UI.Xaml.Visibility.Collapsed;
    }
}
