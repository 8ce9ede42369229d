/*
 * Holds the bindable state of a stock trade entry form: two shareholder account lists with their
 * selections, plus stock code, name, price, quantities and the flags that shape the form. Account
 * query rows enter through ReadAccountData or ReadAccountDataEx, which first resize the matching
 * collection and then let each item parse its own row; SetAcountIndex then copies the chosen
 * account's Vol into TotalVol. Before an order is sent, CheckPutIn validates the inputs and
 * ConfirmTrade asks the user to confirm. Init(nAction) picks the mode that decides which panels
 * show and whether contract and seat numbers are required, and RecoveryData clears the entry
 * fields. Every property raises change notification through SetProperty in the base class.
 */
using NotificationsExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.AppData;
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 通用界面交易数据
    /// </summary>
    public class GarvilixWTTradeData:GarvilixBindableBase
    {
        /// <summary>
        /// Starts as an empty collection. ReadAccountData resizes this same instance rather than
        /// replacing it, so bindings to it keep working unless the public setter swaps in a new
        /// one.
        /// </summary>
        private ObservableCollection<GarvilixGdAccountInfo> accountItems = new ObservableCollection<GarvilixGdAccountInfo>();
        /// <summary>
        /// 股东账户列表
        /// </summary>
        public ObservableCollection<GarvilixGdAccountInfo> AccountItems
        {
            get { return accountItems; }
            set { base.SetProperty(ref accountItems, value, "AccountItems"); }
        }

        /// <summary>
        /// -1 means no account is selected; CheckPutIn rejects any negative index and
        /// SetAcountIndex ignores negative input.
        /// </summary>
        private int accountIndex = -1;
        /// <summary>
        /// 股东账户 选中索引
        /// </summary>
        public int AccountIndex
        {
            get { return accountIndex; }
            set { base.SetProperty(ref accountIndex, value, "AccountIndex"); }
        }

        /// <summary>
        /// 读取账户数据 简单账户查询返回的数据
        /// </summary>
        /// <param name="pAccountData"></param>
        public void ReadAccountData(List<String[]> pAccountData, bool bHaveTitle = true)
        {
            // Each string array is one account row, handed to the matching item's ReadData. Null
            // or empty input leaves the list, the selection and TotalVol exactly as they were.
            if (pAccountData == null)
            {
                return;
            }
            if (pAccountData.Count <= 0)
            {
                return;
            }
            int nNeedCount = 0;
            // When a title row is present it is removed from the caller's own list, so the list
            // passed in is one row shorter afterwards; e.g. 4 rows with a title give 3 accounts,
            // with rows 1..3 becoming items 0..2.
            if (bHaveTitle)
            {
                nNeedCount = pAccountData.Count - 1; //减去 标题行
                pAccountData.RemoveAt(0); //移除标题
            }
            else
            {
                nNeedCount = pAccountData.Count; 
            }


            // Resets a selection that would fall past the new end; e.g. index 3 with 3 accounts
            // becomes 0. An index of -1 is never reset, because it is below any count.
            if (AccountIndex >= nNeedCount)
            {
                AccountIndex = 0;
            }
            //初始化实体
            InitAccountData(nNeedCount);
            //正式为数据赋值
            for (int i = 0; i < nNeedCount; i++)
            {
                // Sizing comes first so that AccountItems holds exactly nNeedCount items, which
                // keeps index i valid here.
                AccountItems[i].ReadData(pAccountData[i]);
            }
        }

        /// <summary>
        /// 初始化账号，为账户数据
        /// </summary>
        private void InitAccountData(int nNeedRow)
        {
            // Brings AccountItems to exactly nNeedRow items while reusing existing objects, so a
            // same-size refresh adds or removes nothing and only the ReadData calls change
            // content. A null collection, possible through the public setter, is replaced first.
            if (AccountItems == null)
            {
                AccountItems = new ObservableCollection<GarvilixGdAccountInfo>();
            }
            //判断是否相等，如果相等，不需要做什么事情
            if (AccountItems.Count == nNeedRow)
            {
                return;
            }
            //如果当前行数 比所需要的行数 多
            if (AccountItems.Count > nNeedRow)
            {
                // Extra items are removed from the front one at a time, and each removal raises
                // its own collection change; e.g. 5 items for 3 rows removes two and keeps the
                // last three, whose contents ReadAccountData then overwrites.
                int nNeedRemove = AccountItems.Count - nNeedRow;
                for (int i = 0; i < nNeedRemove; i++)
                {
                    AccountItems.RemoveAt(0);
                }
                return;
            }
            //如果当前行数，比需要的行数 少，动态添加行数
            if (AccountItems.Count < nNeedRow)
            {
                // Appends blank items from the current count upward; e.g. 2 items for 5 rows adds
                // three, at positions 2, 3 and 4.
                for (int i = AccountItems.Count; i < nNeedRow; i++)
                {
                    GarvilixGdAccountInfo pTradeTemp = new GarvilixGdAccountInfo();
                    AccountItems.Add(pTradeTemp);
                }
                return;
            }

        }

        /// <summary>
        /// 设置股东N
        /// </summary>
        /// <param name="nSelectIndex">股东账户索引</param>
        public void SetAcountIndex(int nSelectIndex)
        {
            // Any exception from the lookup, such as one for an index past the end of
            // AccountItems, is swallowed. AccountIndex has already been stored by then, but
            // TotalVol keeps its old value.
            try
            {
                if (nSelectIndex < 0)
                {
                    return;
                }
                AccountIndex = nSelectIndex;
                // The available-quantity field follows the selected account by copying its Vol.
                TotalVol = AccountItems[AccountIndex].Vol;
            }
            catch { };
        }


        /// <summary>
        /// A second, independent account list with its own selection. It is filled through
        /// ReadDataEx rather than ReadData, and CheckPutIn and ConfirmTrade never read it.
        /// </summary>
        private ObservableCollection<GarvilixGdAccountInfo> accountItemsEx = new ObservableCollection<GarvilixGdAccountInfo>();
        /// <summary>
        /// 股东账户列表
        /// </summary>
        public ObservableCollection<GarvilixGdAccountInfo> AccountItemsEx
        {
            get { return accountItemsEx; }
            set { base.SetProperty(ref accountItemsEx, value, "AccountItemsEx"); }
        }

        /// <summary>
        /// -1 means no selection, as for AccountIndex.
        /// </summary>
        private int accountIndexEx = -1;
        /// <summary>
        /// 股东账户 选中索引
        /// </summary>
        public int AccountIndexEx
        {
            get { return accountIndexEx; }
            set { base.SetProperty(ref accountIndexEx, value, "AccountIndexEx"); }
        }

        /// <summary>
        /// 读取账户数据 简单账户查询返回的数据
        /// </summary>
        /// <param name="pAccountData"></param>
        public void ReadAccountDataEx(List<String[]> pAccountData, bool bHaveTitle = true)
        {
            // Follows the same flow as ReadAccountData, including removing the title row from the
            // caller's list, but targets AccountItemsEx, parses with ReadDataEx and refreshes
            // TotalVol at the end.
            if (pAccountData == null)
            {
                return;
            }
            if (pAccountData.Count <= 0)
            {
                return;
            }
            int nNeedCount = 0;
            if (bHaveTitle)
            {
                nNeedCount = pAccountData.Count - 1; //减去 标题行
                pAccountData.RemoveAt(0); //移除标题
            }
            else
            {
                nNeedCount = pAccountData.Count;
            }

            if (AccountIndexEx >= nNeedCount)
            {
                AccountIndexEx = 0;
            }
            //初始化实体
            InitAccountDataEx(nNeedCount);
            //正式为数据赋值
            for (int i = 0; i < nNeedCount; i++)
            {
                AccountItemsEx[i].ReadDataEx(pAccountData[i]);
            }
            // Unlike ReadAccountData, this method updates TotalVol after loading, but only when
            // the selection is in range; with AccountIndexEx at -1 or an empty list, TotalVol is
            // left alone.
            if (AccountIndexEx >= 0 && AccountIndexEx < AccountItemsEx.Count)
            {
                TotalVol = AccountItemsEx[AccountIndexEx].Vol;
            }
        }

        /// <summary>
        /// 初始化账号，为账户数据
        /// </summary>
        private void InitAccountDataEx(int nNeedRow)
        {
            // Mirrors InitAccountData for AccountItemsEx: an equal size returns at once, extra
            // items are removed from the front and missing ones are appended blank.
            if (AccountItemsEx == null)
            {
                AccountItemsEx = new ObservableCollection<GarvilixGdAccountInfo>();
            }
            //判断是否相等，如果相等，不需要做什么事情
            if (AccountItemsEx.Count == nNeedRow)
            {
                return;
            }
            //如果当前行数 比所需要的行数 多
            if (AccountItemsEx.Count > nNeedRow)
            {
                int nNeedRemove = AccountItemsEx.Count - nNeedRow;
                for (int i = 0; i < nNeedRemove; i++)
                {
                    AccountItemsEx.RemoveAt(0);
                }
                return;
            }
            //如果当前行数，比需要的行数 少，动态添加行数
            if (AccountItemsEx.Count < nNeedRow)
            {
                for (int i = AccountItemsEx.Count; i < nNeedRow; i++)
                {
                    GarvilixGdAccountInfo pTradeTemp = new GarvilixGdAccountInfo();
                    AccountItemsEx.Add(pTradeTemp);
                }
                return;
            }

        }

        /// <summary>
        /// 设置股东N
        /// </summary>
        /// <param name="nSelectIndex">股东账户索引</param>
        public void SetAcountIndexEx(int nSelectIndex)
        {
            // Only stores the index. Unlike SetAcountIndex it does not touch TotalVol, which
            // follows the Ex list only when ReadAccountDataEx runs.
            try
            {
                if (nSelectIndex < 0)
                {
                    return;
                }
                AccountIndexEx = nSelectIndex;
            }
            catch { };
        }
        /// <summary>
        /// 股票名称
        /// </summary>
        private string stockName = string.Empty;
        public string StockName
        {
            get { return stockName; }
            set { base.SetProperty(ref stockName, value, "StockName"); }
        }

        /// <summary>
        /// 股票名称颜色值
        /// </summary>
        private string stockNameColor = GarvilixColors._garvilixFFYellowColor.ToString();
        /// <summary>
        /// Holds the color as text produced by ToString on GarvilixColors._garvilixFFYellowColor.
        /// RecoveryData does not reset it.
        /// </summary>
        public string StockNameColor
        {
            get { return stockNameColor; }
            set { base.SetProperty(ref stockNameColor, value, "StockNameColor"); }
        }


        /// <summary>
        /// 股票代码
        /// </summary>
        private string stockCode = string.Empty;
        /// <summary>
        /// Kept as the entered text; CheckPutIn and CanRefresh trim it and require at least six
        /// characters.
        /// </summary>
        public string StockCode
        {
            get { return stockCode; }
            set { base.SetProperty(ref stockCode, value, "StockCode"); }
        }

        /// <summary>
        /// 价格
        /// </summary>
        private string price = string.Empty;
        /// <summary>
        /// CheckPutIn requires this text to pass CheckIsNumber and to convert, through
        /// StringToDouble, to a value greater than zero.
        /// </summary>
        public string Price
        {
            get { return price; }
            set { base.SetProperty(ref price, value, "Price"); }
        }

        /// <summary>
        /// 可用
        /// </summary>
        private string totalVol = string.Empty;
        /// <summary>
        /// Filled from the selected account's Vol by SetAcountIndex and ReadAccountDataEx, and
        /// cleared by RecoveryData.
        /// </summary>
        public string TotalVol
        {
            get { return totalVol; }
            set { base.SetProperty(ref totalVol, value, "TotalVol"); }
        }

        /// <summary>
        /// 交易数量
        /// </summary>
        private string tradeVol = string.Empty;
        /// <summary>
        /// CheckPutIn requires this quantity to be numeric and greater than zero, and then to pass
        /// either the hundred check or the whole-number check.
        /// </summary>
        public string TradeVol
        {
            get { return tradeVol; }
            set { base.SetProperty(ref tradeVol, value, "TradeVol"); }
        }

        /// <summary>
        /// 银行余额
        /// </summary>
        private string bankVolume = string.Empty;
        /// <summary>
        /// No validation here reads it, and RecoveryData leaves it unchanged.
        /// </summary>
        public string BankVolume
        {
            get { return bankVolume; }
            set { base.SetProperty(ref bankVolume, value, "BankVolume"); }
        }


        /// <summary>
        /// Defaults to 0, and RecoveryData sets it back to 0.
        /// </summary>
        private int priceDecimal = 0;
        /// <summary>
        /// 价格小数点的个数
        /// </summary>
        public int PriceDecimal
        {
            get { return priceDecimal; }
            set { base.SetProperty(ref priceDecimal, value, "PriceDecimal"); }
        }

        /// <summary>
        /// A plain public field, so assigning it raises no change notification; RecoveryData sets
        /// it to null.
        /// </summary>
        public string[] OrderQueue;

        #region 检查
        /// <summary>
        /// 检查 股票代码 名称 价格 是否输入正常
        /// </summary>
        public async Task<bool> CheckPutIn(Boolean isCheck100Num = true)   //isCheck100Num 是否检查100股整数倍
        {
            // Checks run in a fixed order. The first failure shows a toast through
            // SelberelToastMessageDialog and returns false, so later checks can rely on earlier
            // ones; e.g. StockCode is known to be non-null by the time its length is tested below.
            // No step waits on anything, so await Task.FromResult only wraps the value and the
            // task completes synchronously.
            if (StockCode == null || StockCode.Trim().Length < 1)
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedInputStockCode);
                 return await Task.FromResult(false);
            }
            // Ensures AccountIndex points inside AccountItems, which ConfirmTrade relies on when
            // it reads the account without checking.
            if (AccountItems == null || AccountItems.Count < 1 || AccountIndex < 0 || AccountIndex >= AccountItems.Count)
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedSelectAccount);
                 return await Task.FromResult(false);
            }
            // The selected account must also have non-blank Account text.
            if (AccountItems[AccountIndex].Account.Trim().Length < 1)
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedSelectAccount);
                 return await Task.FromResult(false);
            }
            // Format is checked before value, so price text that fails CheckIsNumber gets
            // PriceWrong rather than NeedInputPrice. The true flag here differs from the false
            // used further down, where only whole quantities are allowed.
            if (!GarvilixCompare.CheckIsNumber(price,true))
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.PriceWrong);
                 return await Task.FromResult(false);
            }
            // Rejects blank text and any price that StringToDouble turns into a value
            // CheckIsGreater does not find above zero, such as one that converts to 0.
            if (price == null || price.Trim().Length < 1 || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(price), 0))
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedInputPrice);
                 return await Task.FromResult(false);

            }
            if (!GarvilixCompare.CheckIsNumber(TradeVol,true))
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeVolWrong);
                 return await Task.FromResult(false);
            }
            // The quantity gets the same two-stage test as the price: format first, then greater
            // than zero.
            if (TradeVol == null || TradeVol == "" || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(TradeVol), 0))
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedTradeVol);
                 return await Task.FromResult(false);
            }
            //融券卖出 不需要判断 100股
            if (isCheck100Num)
            {
                // The parameter picks the quantity rule. With isCheck100Num true, the converted
                // quantity must pass CheckIsHundred; otherwise CheckIsNumber is applied with
                // false, which the existing comment marks as the whole-number test.
                if (!GarvilixCompare.CheckIsHundred(GarvilixConverter.StringToDouble(TradeVol)))
                {
                    SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                    pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeVolNeed100);
                     return await Task.FromResult(false);
                }
            }
            else
	        {
                //判断 整数
                if (!GarvilixCompare.CheckIsNumber(TradeVol,false))
                {
                    SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                    pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeVolWrong);
                     return await Task.FromResult(false);
                }
	        }

            // Length is tested after trimming; e.g. "60051" has five characters and fails with
            // StockCodeLengthWrong.
            if (StockCode.Trim().Length < 6)
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.StockCodeLengthWrong);
                 return await Task.FromResult(false);
            }

            //存在股份确认的委托 判断合同号和席位号是否存在
            if (this.IsSBAffirmanceTrade == true)
            {
                // Only when Init has set IsSBAffirmanceTrade, for action codes 4303 and 4306, must
                // ContractNumber and SeatNumber be filled in; text of only whitespace counts as
                // missing.
                if (string.IsNullOrWhiteSpace(this.ContractNumber))
                {
                    SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                    pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedContractNumber);
                    return await Task.FromResult(false);
                }

                if (string.IsNullOrWhiteSpace(this.SeatNumber))
                {
                    SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                    pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedSeatNumber);
                    return await Task.FromResult(false);
                }
            }
            return await Task.FromResult(true);
        }
        #endregion
        #region 弹窗 确认
        /// <summary>
        /// 弹窗 二次确认 信息
        /// </summary>
        /// <param name="MsgTitle"></param>
        /// <returns></returns>
        public async Task<Boolean> ConfirmTrade(string MsgTitle)
        {
            // Appends one labelled line per field to the caller's title text, in the order
            // account, code, name, price and quantity. AccountIndex must be in range, as
            // CheckPutIn ensures, or the indexer throws.
            MsgTitle += "委托账号：";
            MsgTitle += AccountItems[AccountIndex].Account + "\n";
            MsgTitle += "股票代码：" + StockCode + "\n";
            MsgTitle += "股票名称：" + StockName + "\n";
            MsgTitle += "委托价格：" + Price + "\n";
            MsgTitle += "委托数量：" + TradeVol + "\n";
            // The built text becomes the dialog's content, and GarvilixErroMessage.NullPhoneTitle
            // fills the dialog's title.
            MessageDialog confirm = new MessageDialog(MsgTitle, GarvilixErroMessage.NullPhoneTitle);
            IUICommand YesCommand = new UICommand(GarvilixErroMessage.YesButtonName);
            confirm.Commands.Add(YesCommand);
            IUICommand NoCommand = new UICommand(GarvilixErroMessage.NoButtonName);
            confirm.Commands.Add(NoCommand);
            // Yes is index 0 and the default; No is index 1 and the cancel command, so dismissing
            // the dialog yields No.
            confirm.DefaultCommandIndex = 0;
            confirm.CancelCommandIndex = 1;
            IUICommand button= await confirm.ShowAsync();

            // The answer is recognised by comparing labels, so the Yes and No labels must stay
            // distinct for a refusal to read as false.
            if (button.Label == GarvilixErroMessage.YesButtonName)
            {
                return await Task.FromResult(true);
            }
            else
            {
                return await Task.FromResult(false);
            }
        }
        #endregion
     
        #region 刷新
        /// <summary>
        /// 根据当前股票代码 判断是否可以刷新
        /// </summary>
        public async Task<Boolean> CanRefresh()
        {

            // Applies the same two StockCode tests as CheckPutIn, but the empty case shows
            // NoStockCode instead of NeedInputStockCode.
            if (StockCode == null || StockCode.Trim().Length < 1)
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoStockCode);
                return await Task.FromResult(false);
            }

            if (StockCode.Trim().Length < 6)
            {
                SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
                pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.StockCodeLengthWrong);
                return await Task.FromResult(false);
            }
            return await Task.FromResult(true);
        }

        /// <summary>
        /// 清除数据 相当于刷新
        /// </summary>
        public void RecoveryData()
        {
            // Clears the entry fields and the order queue. The account lists, selections,
            // BankVolume, StockNameColor, the mode flags and RZRQOtherInfoTxtValue stay as they
            // are, so the mode chosen by Init survives a reset.
            this.StockName = string.Empty;
            this.StockCode = string.Empty;
            this.Price = string.Empty;
            this.TotalVol = string.Empty;
            this.TradeVol = string.Empty;
            this.PriceDecimal = 0;
            this.OrderQueue = null;
            this.ContractNumber = string.Empty;
            this.SeatNumber = string.Empty;
            this.RZRQOtherInfoValue = string.Empty;
        }
        #endregion

        /// <summary>
        /// 合同编号
        /// </summary>
        private string contractNumber = String.Empty;
        /// <summary>
        /// 合同编号
        /// </summary>
        public string ContractNumber { get { return contractNumber; } set { base.SetProperty(ref contractNumber, value, "ContractNumber"); } }

        /// <summary>
        /// 席位号
        /// </summary>
        private string seatNumber = String.Empty;
        /// <summary>
        /// 席位号
        /// </summary>
        public string SeatNumber { get { return seatNumber; } set { base.SetProperty(ref seatNumber, value, "SeatNumber"); } }

        /// <summary>
        /// 是否存在股份确认的委托
        /// </summary>
        private bool isSBAffirmanceTrade = false;
        /// <summary>
        /// 是否存在股份确认的委托
        /// </summary>
        public bool IsSBAffirmanceTrade { get { return isSBAffirmanceTrade; } set { base.SetProperty(ref isSBAffirmanceTrade, value, "IsSBAffirmanceTrade"); } }

        /// <summary>
        /// Only Init sets this value, and it is Visible only for action code 3804.
        /// </summary>
        private Visibility isShowSearhButton = Visibility.Collapsed;
        /// <summary>
        /// 是否显示 查询账户等按钮
        /// </summary>
        public Visibility IsShowSearhButton { get { return isShowSearhButton; } set { base.SetProperty(ref isShowSearhButton, value, "IsShowSearhButton"); } }



        /// <summary>
        /// Visible for action codes 4369, 4370, 4371, 4373, 4374 and 4390, and collapsed for all
        /// others.
        /// </summary>
        private Visibility isShowRZRQOtherInfo = Visibility.Collapsed;
        /// <summary>
        /// 是否显示 融资融券补充信息
        /// </summary>
        public Visibility IsShowRZRQOtherInfo { get { return isShowRZRQOtherInfo; } set { base.SetProperty(ref isShowRZRQOtherInfo, value, "IsShowRZRQOtherInfo"); } }

        /// <summary>
        /// Label text chosen by Init. Branches that collapse the panel leave the previous text in
        /// place.
        /// </summary>
        private string rzrqOtherInfoTxtValue = String.Empty;
        /// <summary>
        /// 左边文本框值
        /// </summary>
        public string RZRQOtherInfoTxtValue { get { return rzrqOtherInfoTxtValue; } set { base.SetProperty(ref rzrqOtherInfoTxtValue, value, "RZRQOtherInfoTxtValue"); } }

        /// <summary>
        /// The value shown beside the label; RecoveryData clears it.
        /// </summary>
        private string rzrqOtherInfoValue = String.Empty;
        /// <summary>
        /// 右边文本框值
        /// </summary>
        public string RZRQOtherInfoValue { get { return rzrqOtherInfoValue; } set { base.SetProperty(ref rzrqOtherInfoValue, value, "RZRQOtherInfoValue"); } }

        /// <summary>
        /// 界面最初需要的默认值
        /// </summary>
        /// <param name="nAction"></param>
        public void Init(short nAction)
        {
            // Every branch sets all three flags, so calling Init again fully replaces the previous
            // mode instead of layering on it; only RZRQOtherInfoTxtValue is written just by the
            // branches that show the panel. Any code not listed falls to default, which hides both
            // optional panels and turns off the contract and seat checks.
            switch (nAction)
            {
                case 3804:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Collapsed;
                        IsShowSearhButton = Visibility.Visible;
                        break;
                    }

                //存在股份确认的委托
                case 4303:
                // Both codes share one branch, which turns on the contract and seat checks in
                // CheckPutIn and hides the search buttons.
                case 4306:
                    {
                        IsSBAffirmanceTrade = true;
                        IsShowRZRQOtherInfo = Visibility.Collapsed;
                        IsShowSearhButton = Visibility.Collapsed;
                        break;
                    }

                case 4369:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Visible;                        
                        IsShowSearhButton = Visibility.Collapsed;
                        RZRQOtherInfoTxtValue = "可用资金";
                        break;
                    }

                // Codes 4370 and 4373 produce identical state, as do 4371 and 4390.
                case 4370:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Visible;
                        IsShowSearhButton = Visibility.Collapsed;
                        RZRQOtherInfoTxtValue = "可用保证金";
                        break;
                    }

                case 4373:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Visible;
                        IsShowSearhButton = Visibility.Collapsed;
                        RZRQOtherInfoTxtValue = "可用保证金";
                        break;
                    }
                case 4374:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Visible;
                        IsShowSearhButton = Visibility.Collapsed;
                        RZRQOtherInfoTxtValue = "融资负债";
                        break;
                    }
                case 4371:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Visible;
                        IsShowSearhButton = Visibility.Collapsed;
                        RZRQOtherInfoTxtValue = "负债数量";
                        break;
                    }
                case 4390:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Visible;
                        IsShowSearhButton = Visibility.Collapsed;
                        RZRQOtherInfoTxtValue = "负债数量";
                        break;
                    }
                default:
                    {
                        IsSBAffirmanceTrade = false;
                        IsShowRZRQOtherInfo = Visibility.Collapsed;
                        IsShowSearhButton = Visibility.Collapsed;
                        break;
                    }
            }
        }
    }
}
