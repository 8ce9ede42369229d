/*
 * Form model for a 报价回购 buy order. ReadData fills product details from a parsed trade reply, the
 * user edits the code, amount and end-date choice, and CheckData validates the input and asks for
 * confirmation. Every field is a string or bool exposed through a change-notifying property, so
 * bound controls follow each update. The constructor runs Init, which resets the display fields
 * and the end date but not the code, account, account type or direction. CheckData also writes
 * EndDate and TradeDirection during validation, so those values change even if the user then
 * declines.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.AppData;
using Windows.UI.Popups;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 操作列表报价回购交易数据项
    /// </summary>
    public class BJHGTradeItem: GarvilixBindableBase
    {
        private string _stockCode = string.Empty;
        public string StockCode
        {
            get { return _stockCode; }
            set { SetProperty(ref _stockCode, value, "StockCode"); }
        }

        private string _stockName = string.Empty;
        public string StockName
        {
            get { return _stockName; }
            set { SetProperty(ref _stockName, value, "StockName"); }
        }

        private string _ableMoney = string.Empty;
        public string AbleMoney
        {
            get { return _ableMoney; }
            set { SetProperty(ref _ableMoney, value, "AbleMoney"); }
        }

        private string _tradeMoney = string.Empty;
        public string TradeMoney
        {
            get { return _tradeMoney; }
            set { SetProperty(ref _tradeMoney, value, "TradeMoney"); }
        }

        private string _minMoney = string.Empty;
        public string MinMoney
        {
            get { return _minMoney; }
            set { SetProperty(ref _minMoney, value, "MinMoney"); }
        }

        private string _tradeUnit = string.Empty;
        public string TradeUnit
        {
            get { return _tradeUnit; }
            set { SetProperty(ref _tradeUnit, value, "TradeUnit"); }
        }

        private string _deadline = string.Empty;
        public string Deadline
        {
            get { return _deadline; }
            set { SetProperty(ref _deadline, value, "Deadline"); }
        }

        private string _maturityRate = string.Empty;
        public string MaturityRate
        {
            get { return _maturityRate; }
            set { SetProperty(ref _maturityRate, value, "MaturityRate"); }
        }

        private string _endRate = string.Empty;
        public string EndRate
        {
            get { return _endRate; }
            set { SetProperty(ref _endRate, value, "EndRate"); }
        }

        private string _endDate = string.Empty;
        public string EndDate
        {
            get { return _endDate; }
            set { SetProperty(ref _endDate, value, "EndDate"); }
        }

        private bool _isSelectEndDate;
        public bool IsSelectEndDate
        {
            get { return _isSelectEndDate; }
            set { SetProperty(ref _isSelectEndDate, value, "IsSelectEndDate"); }
        }

        private string _tradeAccount = string.Empty;
        public string TradeAccount
        {
            get { return _tradeAccount; }
            set { SetProperty(ref _tradeAccount, value, "TradeAccount"); }
        }

        private string _tradeAccountType = string.Empty;
        public string TradeAccountType
        {
            get { return _tradeAccountType; }
            set { SetProperty(ref _tradeAccountType, value, "TradeAccountType"); }
        }

        /// <summary>
        /// Neither ReadData nor Init sets this; only CheckData writes it, as "1" or "0" depending
        /// on IsSelectEndDate.
        /// </summary>
        private string _tradeDirection = string.Empty;
        public string TradeDirection
        {
            get { return _tradeDirection; }
            set { SetProperty(ref _tradeDirection, value, "TradeDirection"); }
        }

        public BJHGTradeItem()
        {
            Init();
        }

        public void Init()
        {
            this.StockName = string.Empty;
            this.AbleMoney = string.Empty;
            this.TradeMoney = string.Empty;
            this.MinMoney = string.Empty;
            this.TradeUnit = string.Empty;
            this.Deadline = string.Empty;
            this.MaturityRate = string.Empty;
            this.EndRate = string.Empty;
            // The default end date is the same calendar day one year ahead, with the time dropped,
            // formatted as eight digits in yyyyMMdd order.
            this.EndDate = DateTime.Now.AddYears(1).Date.ToString("yyyyMMdd");
        }
        /// <summary>
        /// 读取解析数据
        /// </summary>
        /// <param name="pParseData">解析数据</param>
        public void ReadData(GarvilixJYAnaParseData pParseData)
        {
            string strListKey = string.Empty;
            int nPos = -0x1;
            // Grid rows are split on '|'. The method returns when there are no rows, leaving the
            // current values in place.
            System.Collections.Generic.List<string[]> strGridData = pParseData.GetGridValue(null, "|");
            if (strGridData == null || strGridData.Count < 0x1)
            {
                return;
            }
            // Values come from the row at index 1, the second row. Each field's column index is
            // read from the map under a named key.
            string[] strItems = strGridData[0x1];
            strListKey = "StockNameIndex";
            // A missing or non-numeric key gives -1, the default passed here, and any index
            // outside the row is skipped. In either case the field keeps its prior value, such as
            // the empty string set by Init.
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.StockName = strItems[nPos];
            }
            strListKey = "kyedIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.AbleMoney = strItems[nPos];
            }
            strListKey = "zxmrjeIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                // The minimum-amount column feeds two fields. A value of 1000 shows as "1000元" in
                // MinMoney and pre-fills TradeMoney with the bare 1000, so the order starts at the
                // minimum.
                this.MinMoney = strItems[nPos] + "元";//"最小金额"
                this.TradeMoney = strItems[nPos];
            }
            strListKey = "jydwIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.TradeUnit = strItems[nPos] + "元";//"交易单位"
            }
            strListKey = "hgqxIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.Deadline = strItems[nPos] + "天";
            }
            strListKey = "dqnsylIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.MaturityRate = strItems[nPos] + "%";
            }
            strListKey = "ProGHNSYLIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.EndRate = strItems[nPos] + "%";
            }
            // The account comes straight from a map value, not from a grid column, so it is set
            // even when the index keys are absent.
            this.TradeAccount = pParseData.GetMapValueByKey("account");
            strListKey = "AccounttypeIndex";
            nPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strListKey), -0x1);
            if (nPos >= 0 && nPos < strItems.Length)
            {
                this.TradeAccountType = strItems[nPos];
            }
        }
        /// <summary>
        /// 检查交易提交的数据
        /// </summary>
        /// <returns>验证成功且用户确认时返回true。</returns>
        public async System.Threading.Tasks.Task<bool> CheckData()
        {
            // Starts true and is only returned after the user confirms. Each failed check shows a
            // toast and returns false at once, so the later checks and the dialog are skipped.
            bool bResult = true;
            // The code must be non-blank and have at least six characters after trimming; "60001"
            // fails and "600010" passes.
            if (string.IsNullOrWhiteSpace(this.StockCode) || this.StockCode.Trim().Length < 0x6)
            {
                SelberelToastMessageDialog pMessageDialog = new SelberelToastMessageDialog();
                pMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.StockCodeWrong);
                return false;
            }
            // The amount must pass the number check and be greater than zero. Text that does not
            // convert to a double becomes 0 through the default and fails.
            if (!GarvilixCompare.CheckIsNumber(this.TradeMoney, true) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(this.TradeMoney, 0), 0))
            {
                SelberelToastMessageDialog pMessageDialog = new SelberelToastMessageDialog();
                pMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BJHGTradeVolWrongEx);
                return false;
            }
            if (this.IsSelectEndDate)
            {
                if (string.IsNullOrWhiteSpace(this.EndDate) || !GarvilixCompare.CheckIsDate(this.EndDate))
                {
                    SelberelToastMessageDialog pMessageDialog = new SelberelToastMessageDialog();
                    pMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.DataWrong);
                    return false;
                }
                // A chosen and valid end date records direction "1".
                this.TradeDirection = "1";
            }
            else
            {
                // Without a chosen end date, EndDate becomes "0" and TradeDirection "0". This
                // overwrites the date from Init, so Init must run again to restore a real default
                // date before the choice is offered anew.
                this.EndDate = "0";
                this.TradeDirection = "0";
            }
            var confirmInfo = "";
            confirmInfo += "报价回购买入确认：\n\n";
            confirmInfo += "证券代码：" + this.StockCode + "\n";
            confirmInfo += "证券名称：" + this.StockName + "\n";
            confirmInfo += "委托金额：" + this.TradeMoney + "\n";
            // The dialog lists the code, name and amount, and its title reuses the NullPhoneTitle
            // message text, like the toasts above.
            MessageDialog confirm = new MessageDialog(confirmInfo, GarvilixErroMessage.NullPhoneTitle);

            confirm.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            confirm.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            // Yes is the default command and No the cancel command, so pressing Escape counts as
            // No.
            confirm.DefaultCommandIndex = 0;
            confirm.CancelCommandIndex = 1;
            var rst = await confirm.ShowAsync();
            var v = rst;
            // Only the No label cancels; any other returned command, including Yes, yields true.
            if (v.Label == GarvilixErroMessage.NoButtonName)
            {
                return false;
            }
            return bResult;
        }
    }
}
