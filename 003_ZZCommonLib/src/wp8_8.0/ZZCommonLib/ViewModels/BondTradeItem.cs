/*
 * Holds the state of a bond form with two trade kinds, putting bonds back (4351) and converting
 * convertible bonds to shares (4352), and checks that state before it is used. The constructor
 * runs Init, which loads both kinds, selects the first and calls SetShowText so the four label
 * properties match that kind. The TradeTypeSelectIndex setter does not update the labels, so a
 * caller changing the kind has to call SetShowText again. Shareholder accounts arrive as rows of
 * strings through ReadAccountData, which resizes Account in place with InitAccountData and lets
 * each entry read its own row. CheckData reads the selected kind, account, code and volume, and
 * reports the first problem in a toast dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using System.Threading.Tasks;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class BondTradeItem : GarvilixBindableBase
    {

        #region 属性

        #region *** 回售可转债界面属性***

        /// <summary>
        /// 当前操作代码提示文字
        /// </summary>
        private string _stockCodeTxtValue = string.Empty;
        /// <summary>
        /// The four *TxtValue properties hold label texts, not trade data: SetShowText writes them
        /// from the selected trade kind, and after construction they hold the texts for 4351.
        /// </summary>
        public string StockCodeTxtValue
        {
            get { return _stockCodeTxtValue; }
            set
            {
                SetProperty(ref _stockCodeTxtValue, value);
            }
        }

        /// <summary>
        /// 当前操作代码名称提示文字
        /// </summary>
        private string _stockCodeNameTxtValue = string.Empty;
        public string StockCodeNameTxtValue
        {
            get { return _stockCodeNameTxtValue; }
            set
            {
                SetProperty(ref _stockCodeNameTxtValue, value);
            }
        }

        /// <summary>
        /// 最大可回售提示文字
        /// </summary>
        private string _maxVolTxtValue = string.Empty;
        public string MaxVolTxtValue
        {
            get { return _maxVolTxtValue; }
            set
            {
                SetProperty(ref _maxVolTxtValue, value);
            }
        }

        /// <summary>
        /// 回售数量提示文字
        /// </summary>
        private string _tradeVolTxtValue = string.Empty;
        public string TradeVolTxtValue
        {
            get { return _tradeVolTxtValue; }
            set
            {
                SetProperty(ref _tradeVolTxtValue, value);
            }
        }


        #endregion


        /// <summary>
        /// 债权交易类型数据列表
        /// </summary>
        private ObservableCollection<BondTradeType> _tradeTypeData = new ObservableCollection<BondTradeType>();
        /// <summary>
        /// Init fills this with exactly two entries in a fixed order, so index 0 is ID 4351 and
        /// index 1 is ID 4352 unless a caller replaces or edits the collection.
        /// </summary>
        public ObservableCollection<BondTradeType> TradeTypeData
        {
            get { return _tradeTypeData; }
            set
            {
                SetProperty(ref _tradeTypeData, value);
            }
        }

        /// <summary>
        /// 选中的交易类型
        /// </summary>
        private int _tradeTypeSelectIndex = -1;
        /// <summary>
        /// This is -1 only until the constructor's Init sets it to 0. SetShowText and CheckData
        /// both index TradeTypeData with it.
        /// </summary>
        public int TradeTypeSelectIndex
        {
            get { return _tradeTypeSelectIndex; }
            set
            {
                SetProperty(ref _tradeTypeSelectIndex, value);
            }
        }

        /// <summary>
        /// 代码
        /// </summary>
        private string _stockCode = string.Empty;
        /// <summary>
        /// For both trade kinds, CheckData requires this to be non-blank and at least 6 characters
        /// long after trimming.
        /// </summary>
        public string StockCode
        {
            get { return _stockCode; }
            set
            {
                SetProperty(ref _stockCode, value);
            }
        }

        /// <summary>
        /// 股东账户列表
        /// </summary>
        private ObservableCollection<GarvilixGdAccountInfo> _account = new ObservableCollection<GarvilixGdAccountInfo>();
        /// <summary>
        /// Entries are reused across ReadAccountData calls: InitAccountData trims or pads the
        /// collection, and each entry overwrites itself from its row.
        /// </summary>
        public ObservableCollection<GarvilixGdAccountInfo> Account
        {
            get { return _account; }
            set
            {
                SetProperty(ref _account, value);
            }
        }

        /// <summary>
        /// 选择账户索引
        /// </summary>
        private int _accountSelectIndex = -1;
        /// <summary>
        /// -1 means no account is selected, and ClearData returns it to -1. CheckData rejects any
        /// value below 0 or at or past Account.Count. ReadAccountData sets it to 0 whenever at
        /// least one account is loaded.
        /// </summary>
        public int AccountSelectIndex
        {
            get { return _accountSelectIndex; }
            set
            {
                SetProperty(ref _accountSelectIndex, value);
            }
        }

        /// <summary>
        /// 代码名称
        /// </summary>
        private string _stockCodeName = string.Empty;
        public string StockCodeName
        {
            get { return _stockCodeName; }
            set
            {
                SetProperty(ref _stockCodeName, value);
            }
        }

        /// <summary>
        /// 可用资金
        /// </summary>
        private string _ableMoney = string.Empty;
        public string AbleMoney
        {
            get { return _ableMoney; }
            set
            {
                SetProperty(ref _ableMoney, value);
            }
        }

        /// <summary>
        /// 最大可转数量
        /// </summary>
        private string _maxVol = string.Empty;
        public string MaxVol
        {
            get { return _maxVol; }
            set
            {
                SetProperty(ref _maxVol, value);
            }
        }

        /// <summary>
        /// 转股数量
        /// </summary>
        private string _tradeVol = string.Empty;
        /// <summary>
        /// Kept as text; CheckData trims it and requires it to pass GarvilixCompare.CheckIsNumber
        /// and a CheckIsGreater comparison against 0, so for example "0" is rejected.
        /// </summary>
        public string TradeVol
        {
            get { return _tradeVol; }
            set
            {
                SetProperty(ref _tradeVol, value);
            }
        }
        #endregion

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public BondTradeItem()
        {
            // Running Init here means a new instance already has both trade kinds, a selection of
            // 0 and matching labels.
            Init();
        }
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Clearing first stops a repeated Init call from adding the two kinds a second time.
            TradeTypeData.Clear();
            BondTradeType bondTradeType = new BondTradeType();
            bondTradeType.BondTradeName = "债权回售";
            bondTradeType.BondTradeID = 4351;
            TradeTypeData.Add(bondTradeType);
            bondTradeType = new BondTradeType();
            bondTradeType.BondTradeName = "可转债转股";
            bondTradeType.BondTradeID = 4352;
            TradeTypeData.Add(bondTradeType);
            // The index has to be set before SetShowText, which reads it to choose the labels.
            TradeTypeSelectIndex = 0;
            SetShowText();

        }

        /// <summary>
        /// 根据选择的业务类型设置界面上的描述文字
        /// </summary>
        public void SetShowText()
        {
            // Returns with the labels unchanged when the list is null or empty or the index is at
            // or past its end; with two kinds, for example, index 2 returns here.
            if (TradeTypeData == null || TradeTypeData.Count < 1 || (TradeTypeData.Count <= TradeTypeSelectIndex))
            {
                return;
            }

            // An ID other than 4351 or 4352 matches no case and leaves the labels as they were.
            switch (TradeTypeData[TradeTypeSelectIndex].BondTradeID)
            {
                case 4351:
                    StockCodeTxtValue = "回售代码";
                    StockCodeNameTxtValue = "回售名称";
                    MaxVolTxtValue = "最大可回";
                    TradeVolTxtValue = "回售数量";

                    break;
                case 4352:
                    StockCodeTxtValue = "转股代码";
                    StockCodeNameTxtValue = "转股名称";
                    MaxVolTxtValue = "最大可转";
                    TradeVolTxtValue = "转股数量";
                    break;
            }
            return;
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData()
        {

            // The selection is reset before the list is emptied, so it never points at a removed
            // entry. StockCode, the trade kind and the label texts are left as they are.
            AccountSelectIndex = -1;
            Account.Clear();
            StockCodeName = string.Empty;
            AbleMoney = string.Empty;
            MaxVol = string.Empty;
            TradeVol = string.Empty;
        }

        /// <summary>
        /// 读取行情返回的股东数据
        /// </summary>
        public void ReadAccountData(List<string[]> pAccountData, bool bHaveTitle = true)
        {
            // A null or empty list leaves both Account and the selection untouched.
            if (pAccountData == null || pAccountData.Count <= 0)
            {
                return;
            }
            int nNeedRow = 0;

            // With a title row, that row is removed from the caller's own list, so afterwards
            // pAccountData holds only data rows. For example, 3 rows in gives nNeedRow = 2, and
            // the caller's list shrinks to 2.
            if (bHaveTitle)
            {
                nNeedRow = pAccountData.Count - 1;
                pAccountData.RemoveAt(0);
            }
            else
            {
                nNeedRow = pAccountData.Count;
            }

            // Pulls an out-of-range selection back to 0 before the collection shrinks to nNeedRow.
            if (AccountSelectIndex >= nNeedRow)
            {
                AccountSelectIndex = 0;
            }
            InitAccountData(nNeedRow);
            for (int row = 0; row < nNeedRow; row++)
            {
                // Row i of the data goes to entry i, which InitAccountData has made sure exists;
                // GarvilixGdAccountInfo.ReadData decides how the row's fields are read.
                Account[row].ReadData(pAccountData[row]);
            }
            // Any earlier selection is replaced: whenever accounts were loaded, the first one is
            // selected.
            if (Account.Count > 0)
            {
                AccountSelectIndex = 0;
            }
        }


        /// <summary>
        /// 初始化行数据
        /// </summary>
        /// <param name="nNeedRow">需要的行数</param>
        private void InitAccountData(int nNeedRow)
        {
            // A null collection, possible after Account is set to null, is replaced with an empty
            // one so the count checks below can run.
            if (Account == null)
            {
                Account = new ObservableCollection<GarvilixGdAccountInfo>();
            }
            // Resizes in place instead of replacing the collection, so existing entries are kept
            // and later overwritten by ReadData.
            if (Account.Count == nNeedRow)
            {
                return;
            }
            else if (Account.Count > nNeedRow)
            {
                //去掉多出来的数据
                int nRemoveCount = Account.Count - nNeedRow;
                // Surplus entries come off the front. For example, 5 entries with nNeedRow 2
                // removes 3 at index 0, leaving the last two.
                for (int row = 0; row < nRemoveCount; row++)
                {
                    Account.RemoveAt(0);
                }
            }
            else if (Account.Count < nNeedRow)
            {
                //补上没有的数据
                GarvilixGdAccountInfo gdAccountInfo;
                // Missing entries are appended as new objects; for example, 1 entry with nNeedRow
                // 3 adds 2.
                for (int row = Account.Count; row < nNeedRow; row++)
                {
                    gdAccountInfo = new GarvilixGdAccountInfo();
                    Account.Add(gdAccountInfo);
                }
            }

        }

        /// <summary>
        /// 检查数据是否合法
        /// </summary>
        public async Task<bool> CheckData()
        {
            // Checks run in a fixed order and stop at the first failure, which is shown in a
            // SelberelToastMessageDialog titled with NullPhoneTitle and a message for that
            // failure. This first check covers an empty list or an index at or past its end.
            if (TradeTypeData == null || TradeTypeData.Count < 1 || (TradeTypeData.Count <= TradeTypeSelectIndex))
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BondTradeTypeWrong);
                return false;
            }

            // An account must be chosen: a negative index, an empty list or an index at or past
            // the end all fail here.
            if (Account == null || Account.Count < 1 || AccountSelectIndex < 0 || (Account.Count <= AccountSelectIndex))
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedSelectAccount);
                return false;
            }

            // Both kinds run the same code and volume checks and differ only in the message shown,
            // with the Ex messages used for 4352. An ID matching neither case skips both checks,
            // so the method returns true.
            switch (TradeTypeData[TradeTypeSelectIndex].BondTradeID)
            {

                case 4351: //可回售转债
                    // Length is counted after trimming, so " 12345 " counts as 5 characters and
                    // fails.
                    if (string.IsNullOrWhiteSpace(StockCode) || StockCode.Trim().Length < 6)
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BondStockCodeWrong);
                        return false;
                    }

                    if (!GarvilixCompare.CheckIsNumber(TradeVol.Trim()) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(TradeVol.Trim()), 0))
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BondTradeVolWrong);
                        return false;
                    }
                    break;
                case 4352: //可转债转股

                    if (string.IsNullOrWhiteSpace(StockCode) || StockCode.Trim().Length < 6)
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BondStockCodeWrongEx);
                        return false;
                    }

                    if (!GarvilixCompare.CheckIsNumber(TradeVol.Trim()) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(TradeVol.Trim()), 0))
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BondTradeVolWrongEx);
                        return false;
                    }
                    break;
            }
            return true;
        }
    }
}
