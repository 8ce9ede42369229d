/*
 * Holds the state behind a fund trade form for action codes 4001 to 4006: field labels, visibility
 * flags, values read from trade replies and the user's entries. Init(short) sets labels and
 * visibility for a code. Init() and InitEx() clear the values before a new query. ReadData,
 * ReadMoney, ReadAbleMoney and ReadDataEx then fill them from a parsed reply, taking column
 * indices from the reply's key map. ConfirmTrade (codes 4001 to 4003) and ConfirmTradeEx (codes
 * 4004 to 4006) check the entries, show a toast on the first failure, then show a yes/no summary
 * dialog and return whether the user accepted. The on-exchange path keeps a list of shareholder
 * accounts that is resized in place before each row is filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.ViewManagement;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    #region 基金交易子项
	/// <summary>
	/// Properties not declared here, such as FundCodeValue, FundDealMoneyValue and the IsShow
	/// flags, come from FundDealWithCommon. Each setter goes through SetProperty with the
	/// property's name so bound views refresh.
	/// </summary>
	public class FundDealWithItem : FundDealWithCommon
	{
        private string _fundStateTxtValue = string.Empty;
        /// <summary>
        /// Label for the status row; only codes 4001 to 4003 set it.
        /// </summary>
        public string FundStateTxtValue
        {
            get { return _fundStateTxtValue; }
            set { SetProperty<string>(ref _fundStateTxtValue, value, "FundStateTxtValue"); }
        }

        /// <summary>
        /// Filled by ReadData from the JJStateIndex column. Init() clears it but InitEx does not.
        /// </summary>
        private string _fundStateValue = string.Empty;
        public string FundStateValue
        {
            get { return _fundStateValue; }
            set { SetProperty<string>(ref _fundStateValue, value, "FundStateValue"); }
        }
        /// <summary>
        /// Filled by ReadData from the JJGSDM column. Neither confirmation summary shows it.
        /// </summary>
        private string _fundCompanyValue = string.Empty;
        public string FundCompanyValue
        {
            get { return _fundCompanyValue; }
            set { SetProperty<string>(ref _fundCompanyValue, value, "FundCompanyValue"); }
        }

        /// <summary>
        /// Label for the account picker; only codes 4004 to 4006 set it.
        /// </summary>
        private string _accountTxtValue = string.Empty;
        public string AccountTxtValue
        {
            get { return _accountTxtValue; }
            set { SetProperty<string>(ref _accountTxtValue, value, "AccountTxtValue"); }
        }

        /// <summary>
        /// One entry per shareholder account row. InitEx sets it to null, and InitAccountData
        /// creates a new collection when it finds null.
        /// </summary>
        private ObservableCollection<GarvilixGdAccountInfo> accountItems = new ObservableCollection<GarvilixGdAccountInfo>();
        public ObservableCollection<GarvilixGdAccountInfo> AccountItems
        {
            get
            {
                return accountItems;
            }
            set
            {
                SetProperty<ObservableCollection<GarvilixGdAccountInfo>>(ref accountItems, value, "AccountItems");
            }
        }

        /// <summary>
        /// -1 means no account is selected; ConfirmTradeEx rejects any negative value.
        /// </summary>
        private int _selectIndex = -1;
        public int AccountSelectIndex
        {
            get { return _selectIndex; }
            set { SetProperty<int>(ref _selectIndex, value, "AccountSelectIndex"); }
        }

        /// <summary>
        /// Unknown codes change nothing. Labels a case does not set keep their earlier text: after
        /// 4001 then 4005, FundStateTxtValue still reads 基金状态, though the visibility flags hide
        /// that row.
        /// </summary>
        public void Init(short nAction)
        {
            switch (nAction)
            {
                case 4001:  //基金认购
                    FundCodeTxtValue = "基金代码";
                    FundDealMoneyTxtValue = "认购金额";
                    FundNameTxtValue = "基金名称";
                    FundStateTxtValue = "基金状态";
                    FundAbleMoneyTxtValue = "可用资金";
                    FundNetMoneyTxtValue = "基金净值";
                    // The off-exchange codes hide the account picker and show the status and net
                    // value rows.
                    IsShowAccount = Visibility.Collapsed;
                    IsShowState = Visibility.Visible;
                    IsShowNetMoney = Visibility.Visible;
                    break;
                case 4002:  //基金申购
                    FundCodeTxtValue = "基金代码";
                    FundDealMoneyTxtValue = "申购金额";
                    FundNameTxtValue = "基金名称";
                    FundStateTxtValue = "基金状态";
                    FundAbleMoneyTxtValue = "可用资金";
                    FundNetMoneyTxtValue = "基金净值";
                    IsShowAccount = Visibility.Collapsed;
                    IsShowState = Visibility.Visible;
                    IsShowNetMoney = Visibility.Visible;
                    break;
                case 4003:  //基金赎回
                    FundCodeTxtValue = "基金代码";
                    FundDealMoneyTxtValue = "赎回份额";
                    FundNameTxtValue = "基金名称";
                    FundStateTxtValue = "基金状态";
                    FundAbleMoneyTxtValue = "可用份额";
                    FundNetMoneyTxtValue = "基金净值";
                    IsShowAccount = Visibility.Collapsed;
                    IsShowState = Visibility.Visible;
                    IsShowNetMoney = Visibility.Visible;
                    break;
                case 4004:   //场内基金认购
                    FundCodeTxtValue = "基金代码";
                    AccountTxtValue = "股东账户";
                    FundDealMoneyTxtValue = "认购金额";
                    FundNameTxtValue = "基金名称";
                    FundAbleMoneyTxtValue = "可用资金";
                    // Code 4004 reuses the net value row to show a price, so only its label
                    // changes.
                    FundNetMoneyTxtValue = "基金价格";
                    IsShowAccount = Visibility.Visible;
                    IsShowState = Visibility.Collapsed;
                    IsShowNetMoney = Visibility.Visible;
                    AccountSelectIndex = -1;
                    break;
                case 4005://场内基金申购
                    FundCodeTxtValue = "基金代码";
                    AccountTxtValue = "股东账户";
                    FundDealMoneyTxtValue = "申购金额";
                    FundNameTxtValue = "基金名称";
                    FundAbleMoneyTxtValue = "可用资金";
                    IsShowAccount = Visibility.Visible;
                    IsShowState = Visibility.Collapsed;
                    // Codes 4005 and 4006 hide the net value row and leave its label as it was.
                    IsShowNetMoney = Visibility.Collapsed;
                    AccountSelectIndex = -1;
                    break;
                case 4006: //场内基金赎回
                    FundCodeTxtValue = "基金代码";
                    AccountTxtValue = "股东账户";
                    FundDealMoneyTxtValue = "赎回份额";
                    FundNameTxtValue = "基金名称";
                    FundAbleMoneyTxtValue = "可用份额";
                    IsShowAccount = Visibility.Visible;
                    IsShowState = Visibility.Collapsed;
                    IsShowNetMoney = Visibility.Collapsed;
                    AccountSelectIndex = -1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 初始化自己的数据
        /// </summary>
        public void Init()
        {
            // FundCodeValue, the labels, the account list and the selection are left as they are;
            // InitEx is the reset used by the on-exchange path.
            FundDealMoneyValue = string.Empty;
            FundNameValue =  string.Empty;
            FundStateValue = string.Empty;
            FundAbleMoneyValue = string.Empty;
            FundNetMoneyValue = string.Empty;
            FundCompanyValue = string.Empty;
        }

        /// <summary>
        /// Each value comes from row 0 of the default grid, at the column index stored under a map
        /// key. int.Parse throws if that stored value is not an integer string, so every key must
        /// be present in the reply.
        /// </summary>
        public void ReadData(GarvilixJYAnaParseData pParseData)
        {
            string sKeyValue = string.Empty;
            sKeyValue = pParseData.GetMapValueByKey("JJMCIndex");
            FundNameValue = pParseData.GetGridValueByIndex("", 0, int.Parse(sKeyValue), "|");

            sKeyValue = pParseData.GetMapValueByKey("JJStateIndex");
            FundStateValue = pParseData.GetGridValueByIndex("", 0, int.Parse(sKeyValue), "|");

            sKeyValue = pParseData.GetMapValueByKey("priceIndex");
            // The priceIndex column feeds FundNetMoneyValue, which the form shows as the net value
            // or, for code 4004, the price.
            FundNetMoneyValue = pParseData.GetGridValueByIndex("", 0, int.Parse(sKeyValue), "|");
            sKeyValue = pParseData.GetMapValueByKey("JJGSDM");
            FundCompanyValue = pParseData.GetGridValueByIndex("", 0, int.Parse(sKeyValue), "|");
            
        }
        /// <summary>
        /// An empty result becomes "0", so the field always shows a number.
        /// </summary>
        public void ReadMoney(GarvilixJYAnaParseData pParseData)
        {
            string sKeyValue = string.Empty;
            string Usablemoney = string.Empty;
            sKeyValue = pParseData.GetMapValueByKey("UsableIndex");
            Usablemoney = pParseData.GetGridValueByIndex("", 0, int.Parse(sKeyValue), "|");
            FundAbleMoneyValue = Usablemoney;
            if (string.IsNullOrEmpty(Usablemoney))
            {
                FundAbleMoneyValue = "0";
            }
        }
        /// <summary>
        /// The column indices come through StringToInt32 with -1 as the fallback argument, so a
        /// missing key does not throw here as it would in ReadData. This writes the same
        /// FundAbleMoneyValue as ReadMoney, so whichever runs last decides what is shown. An empty
        /// result becomes "0".
        /// </summary>
        public void ReadAbleMoney(GarvilixJYAnaParseData pParseData, string FundeCode)
        {
            int nStockNumIndex, ncode;
            string Ammount = string.Empty;
            nStockNumIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("StockNumIndex"), -1);
            ncode = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("jjdmindex"), -1);
            Ammount = pParseData.GetGridValueByIndex(nStockNumIndex, FundeCode, ncode, "grid0", "|");
            FundAbleMoneyValue = Ammount;
            if (string.IsNullOrEmpty(Ammount))
            {
                FundAbleMoneyValue = "0";
            }

        }

        #region 二次确认
        /// <summary>
        /// The checks run in order and stop at the first failure. The trimmed code must have at
        /// least 6 characters, so "12345" gets the NeedFundCode toast. A code such as "000001" with
        /// amount "0" passes the first check and fails the second.
        /// </summary>
        public async Task<bool> ConfirmTrade(short nActionNum)
        {
            if (FundCodeValue.Trim() == "" || FundCodeValue.Trim().Length < 6)
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedFundCode);
                return false;
            }
            // The amount must pass CheckIsNumber and, once converted with 0.00 as the fallback, be
            // greater than zero. The toast builds its text from the current amount label, for
            // example 请输入正确的赎回份额! for code 4003.
            if (!GarvilixCompare.CheckIsNumber(FundDealMoneyValue, true) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(FundDealMoneyValue, 0.00), 0.00))
            {
                SelberelToastMessageDialog dialog1 = new SelberelToastMessageDialog();
                dialog1.Show(GarvilixErroMessage.NullPhoneTitle, "请输入正确的"+this.FundDealMoneyTxtValue+"!");
                return false;
            }
            string strMess = "";
            // Codes outside 4001 to 4003 leave strMess empty, and the dialog is still shown, with
            // no body.
            switch (nActionNum)
            { 
                case 4001:
                    strMess += "基金认购确认：\n\n";
                    strMess = strMess + "基金代码：" + FundCodeValue.Trim() + "\n";
                    strMess = strMess + "基金名称：" + FundNameValue.Trim() + "\n";
                    strMess = strMess + "认购金额：" + FundDealMoneyValue.Trim() + "\n";
                    strMess = strMess + "基金净值：" + FundNetMoneyValue.Trim() + "\n";
                    break;
                case 4002:
                    strMess += "基金申购确认：\n\n";
                    strMess = strMess + "基金代码：" + FundCodeValue.Trim() + "\n";
                    strMess = strMess + "基金名称：" + FundNameValue.Trim() + "\n";
                    strMess = strMess + "申购金额：" + FundDealMoneyValue.Trim() + "\n";
                    strMess = strMess + "基金净值：" + FundNetMoneyValue.Trim() + "\n";
                    break;
                case 4003:
                    strMess += "基金赎回确认：\n\n";
                    strMess = strMess + "基金代码：" + FundCodeValue.Trim() + "\n";
                    strMess = strMess + "基金名称：" + FundNameValue.Trim() + "\n";
                    strMess = strMess + "赎回份额：" + FundDealMoneyValue.Trim() + "\n";
                    strMess = strMess + "基金净值：" + FundNetMoneyValue.Trim() + "\n";
                    break;
                default:
                    break;
            }
            MessageDialog md = new MessageDialog(strMess, GarvilixErroMessage.NullPhoneTitle);
            md.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            md.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            //Set the command that will be invoked by default  
            md.DefaultCommandIndex = 0;

            //Set the command to be invoked when escape is pressed  
            md.CancelCommandIndex = 1;

            //Show the message dialog  
            var commdVar = await md.ShowAsync();
            // Only the No label returns false; any other command counts as acceptance.
            if (commdVar.Label == GarvilixErroMessage.NoButtonName)
            {
                return false;
            }
            return true;
        }
        #endregion
        #region 能批量查询的二次确认处理
        /// <summary>
        /// Clears the on-exchange values and drops the account list, so bound views see null until
        /// ReadAccountData builds a new one. FundStateValue and FundCompanyValue are not cleared.
        /// </summary>
        public void InitEx()
        {
            FundDealMoneyValue = string.Empty;
            FundNameValue = string.Empty;
            FundAbleMoneyValue = string.Empty;
            FundNetMoneyValue = string.Empty;
            AccountSelectIndex = -1;
            AccountItems = null;
        }
        /// <summary>
        /// The name and price come straight from the Title and Price map keys rather than from grid
        /// columns. The accounts come from the default grid split on "|", and ReadAccountData
        /// treats its first row as a header.
        /// </summary>
        public void ReadDataEx(GarvilixJYAnaParseData pParseData)
        {
            FundNameValue = pParseData.GetMapValueByKey("Title");
            List<string[]> pAccountData = pParseData.GetGridValue(null, "|");
            ReadAccountData(pAccountData);

            FundNetMoneyValue = pParseData.GetMapValueByKey("Price");
        }
        /// <param name="pAccountData">
        /// 0：交易账户
        /// 1：交易账户类型
        /// </param>
        public void ReadAccountData(List<string[]> pAccountData, bool bHaveTitle = true)
        {
            // With null or no rows it returns early, and AccountItems keeps whatever it held,
            // which is null after InitEx.
            if (pAccountData == null || pAccountData.Count <= 0)
            {
                return;
            }
            int nNeedRow = 0;
            // The header row is removed from the caller's list, so pAccountData is one shorter
            // afterwards. Four rows with a header give three accounts; a header alone gives zero,
            // which empties the collection.
            if (bHaveTitle)
            {
                nNeedRow = pAccountData.Count - 1;
                pAccountData.RemoveAt(0);
            }
            else
            {
                nNeedRow = pAccountData.Count;
            }
            // Resizes first so index i exists, then has each existing GarvilixGdAccountInfo read
            // its own row in place.
            InitAccountData(nNeedRow);
            for (int i = 0; i < nNeedRow; i++)
            {
                AccountItems[i].ReadData(pAccountData[i]);
            }
        }
        /// <summary>
        /// Existing items are reused so bound views keep the same objects. Surplus items are
        /// removed from the front: five items and nNeedRow 3 leave the last two originals plus one
        /// more. This is harmless because ReadAccountData then overwrites every kept item.
        /// </summary>
        private void InitAccountData(int nNeedRow)
        {
            if (AccountItems == null)
            {
                AccountItems = new ObservableCollection<GarvilixGdAccountInfo>();
            }
            if (AccountItems.Count == nNeedRow)
            {
                return;
            }
            else if (AccountItems.Count > nNeedRow)
            {
                int nRemoveCount = AccountItems.Count - nNeedRow;
                for (int i = 0; i < nRemoveCount; i++)
                {
                    AccountItems.RemoveAt(0);
                }
            }
            else if (AccountItems.Count < nNeedRow)
            {
                GarvilixGdAccountInfo pItem;
                for (int i = AccountItems.Count; i < nNeedRow; i++)
                {
                    pItem = new GarvilixGdAccountInfo();
                    AccountItems.Add(pItem);
                }
            }

        }
        #region 二次确认
        /// <summary>
        /// Works like ConfirmTrade, with an account check between the code check and the amount
        /// check.
        /// </summary>
        public async Task<bool> ConfirmTradeEx(short nActionNum)
        {
            if (FundCodeValue.Trim() == "" || FundCodeValue.Trim().Length < 6)
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedFundCode);
                return false;
            }
            // The || operators short-circuit, so a null list, an empty list or a negative index is
            // rejected before AccountItems is indexed. The selected account also needs a non-blank
            // Account and AccountType.
            if (AccountItems == null || AccountItems.Count < 1 || AccountSelectIndex < 0 || 
                string.IsNullOrWhiteSpace(AccountItems[AccountSelectIndex].Account) || string.IsNullOrWhiteSpace(AccountItems[AccountSelectIndex].AccountType))
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedSelectAccount);
                return false;
            }
            if (!GarvilixCompare.CheckIsNumber(FundDealMoneyValue, true) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(FundDealMoneyValue, 0.00), 0.00))
            {
                SelberelToastMessageDialog dialog1 = new SelberelToastMessageDialog();
                dialog1.Show(GarvilixErroMessage.NullPhoneTitle, "请输入正确的" + this.FundDealMoneyTxtValue + "!");
                return false;
            }
            string strMess = "";
            switch (nActionNum)
            {
                case 4004:
                    strMess += "场内基金认购确认：\n\n";
                    strMess = strMess + "基金代码：" + FundCodeValue.Trim() + "\n";
                    strMess = strMess + "基金名称：" + FundNameValue.Trim() + "\n";
                    strMess = strMess + "认购金额：" + FundDealMoneyValue.Trim() + "\n";
                    // Only code 4004 includes the price line, which matches Init hiding the net
                    // value row for 4005 and 4006.
                    strMess = strMess + "基金价格：" + FundNetMoneyValue.Trim() + "\n";
                    break;
                case 4005:
                    strMess += "场内基金申购确认：\n\n";
                    strMess = strMess + "基金代码：" + FundCodeValue.Trim() + "\n";
                    strMess = strMess + "基金名称：" + FundNameValue.Trim() + "\n";
                    strMess = strMess + "申购金额：" + FundDealMoneyValue.Trim() + "\n";
                    break;
                case 4006:
                    strMess += "场内基金赎回确认：\n\n";
                    strMess = strMess + "基金代码：" + FundCodeValue.Trim() + "\n";
                    strMess = strMess + "基金名称：" + FundNameValue.Trim() + "\n";
                    strMess = strMess + "赎回份额：" + FundDealMoneyValue.Trim() + "\n";
                    break;
                default:
                    break;
            }
            MessageDialog md = new MessageDialog(strMess, GarvilixErroMessage.NullPhoneTitle);
            md.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            md.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            //Set the command that will be invoked by default  
            md.DefaultCommandIndex = 0;

            //Set the command to be invoked when escape is pressed  
            md.CancelCommandIndex = 1;

            //Show the message dialog  
            var commdVar = await md.ShowAsync();
            // As in ConfirmTrade, any command other than No counts as acceptance.
            if (commdVar.Label == GarvilixErroMessage.NoButtonName)
            {
                return false;
            }
            return true;
        }
        #endregion

        #endregion

	}

	#endregion
}
