/*
 * Holds the form state for entering a futures order and checks it before it is placed. The
 * constructor calls Init, which blanks every field and rebuilds the two option lists that the two
 * selection indices point into, so those indices only make sense against the lists Init builds.
 * ReadData fills the account fields and the available volume from a GarvilixJYAnaParseData.
 * CheckData then validates the user's entries in a fixed order and shows a toast for the first
 * problem it finds. Every property goes through SetProperty, so bound views see each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class FuturesTradeItem : GarvilixBindableBase
    {
        private string _contract = string.Empty;
        public string Contract
        {
            get { return _contract; }
            set { this.SetProperty(ref _contract, value); }
        }

        private System.Collections.ObjectModel.ObservableCollection<TradeTypeItem> tradeBuySellDirectionData = new System.Collections.ObjectModel.ObservableCollection<TradeTypeItem>();
        public System.Collections.ObjectModel.ObservableCollection<TradeTypeItem> TradeBuySellDirectionData
        {
            get { return this.tradeBuySellDirectionData; }
            set { this.SetProperty(ref this.tradeBuySellDirectionData, value); }
        }

        /// <summary>
        /// Index into TradeBuySellDirectionData, where -1 means nothing is selected; Init sets it
        /// to 0 once the list holds its two entries.
        /// </summary>
        private int tradeBuySellSelectIndex = -1;
        public int TradeBuySellSelectIndex
        {
            get { return this.tradeBuySellSelectIndex; }
            set { this.SetProperty(ref this.tradeBuySellSelectIndex, value); }
        }

        private System.Collections.ObjectModel.ObservableCollection<TradeTypeItem> tradeFuturesDirectionData = new System.Collections.ObjectModel.ObservableCollection<TradeTypeItem>();
        public System.Collections.ObjectModel.ObservableCollection<TradeTypeItem> TradeFuturesDirectionData
        {
            get { return this.tradeFuturesDirectionData; }
            set { this.SetProperty(ref this.tradeFuturesDirectionData, value); }
        }

        /// <summary>
        /// Index into TradeFuturesDirectionData, where -1 means nothing is selected; Init sets it
        /// to 0 once the list holds its three entries.
        /// </summary>
        private int tradeFuturesSelectIndex = -1;
        public int TradeFuturesSelectIndex
        {
            get { return this.tradeFuturesSelectIndex; }
            set { this.SetProperty(ref this.tradeFuturesSelectIndex, value); }
        }

        private string tradePrice = string.Empty;
        public string TradePrice
        {
            get { return this.tradePrice; }
            set { this.SetProperty(ref this.tradePrice, value); }
        }

        private string tradeVol = string.Empty;
        public string TradeVol
        {
            get { return this.tradeVol; }
            set { this.SetProperty(ref this.tradeVol, value); }
        }

        /// <summary>
        /// Filled only by ReadData, from the first grid row, and left unchanged whenever ReadData
        /// returns early.
        /// </summary>
        private string ableTradeVol = string.Empty;
        public string AbleTradeVol
        {
            get { return this.ableTradeVol; }
            set { this.SetProperty(ref this.ableTradeVol, value); }
        }

        private string yybCode = string.Empty;
        public string YYBCode
        {
            get { return this.yybCode; }
            set { this.SetProperty(ref this.yybCode, value); }
        }

        private string tradeAccount = string.Empty;
        public string TradeAccount
        {
            get { return this.tradeAccount; }
            set { this.SetProperty(ref this.tradeAccount, value); }
        }

        private string tradeAccountType = string.Empty;
        public string TradeAccountType
        {
            get { return this.tradeAccountType; }
            set { this.SetProperty(ref this.tradeAccountType, value); }
        }

        public FuturesTradeItem()
        {
            this.Init();
        }

        /// <summary>
        /// Safe to call again to reset the form: both lists are cleared before refilling, so
        /// repeated calls still leave exactly two buy/sell entries and three futures entries
        /// instead of appending duplicates.
        /// </summary>
        public void Init()
        {
            this.Contract = string.Empty;

            // The indices drop to -1 before the lists are cleared, so a selection index never
            // refers past the end of an emptied list.
            this.TradeBuySellSelectIndex = -1;
            this.TradeFuturesSelectIndex = -1;

            this.TradePrice = string.Empty;
            this.TradeVol = string.Empty;
            this.AbleTradeVol = string.Empty;

            this.YYBCode = string.Empty;
            this.TradeAccount = string.Empty;
            this.TradeAccountType = string.Empty;

            this.TradeBuySellDirectionData.Clear();
            this.TradeFuturesDirectionData.Clear();

            TradeTypeItem item;
            #region TradeBuySellDirection
            item = new TradeTypeItem();
            item.TradeName = "买入";
            item.TradeId = TradeBuySellType.BuyTrade;
            this.TradeBuySellDirectionData.Add(item);

            item = new TradeTypeItem();
            item.TradeName = "卖出";
            item.TradeId = TradeBuySellType.SellTrade;
            this.TradeBuySellDirectionData.Add(item);
            #endregion

            #region TradeFuturesDirection
            item = new TradeTypeItem();
            item.TradeName = "开仓";
            item.TradeId = TradeFuturesType.TradeKC;
            this.TradeFuturesDirectionData.Add(item);

            item = new TradeTypeItem();
            item.TradeName = "平仓";
            item.TradeId = TradeFuturesType.TradePC;
            this.TradeFuturesDirectionData.Add(item);

            item = new TradeTypeItem();
            item.TradeName = "平今仓";
            item.TradeId = TradeFuturesType.TradePJC;
            this.TradeFuturesDirectionData.Add(item);
            #endregion

            // Index 0 selects the first entry of each list, which is the BuyTrade item and the
            // TradeKC item.
            this.TradeBuySellSelectIndex = 0;
            this.TradeFuturesSelectIndex = 0;
        }

        #region  获取可开合约数量
        /// <summary>
        /// The account fields are assigned before the availability checks, so they update even when
        /// AbleTradeVol ends up untouched.
        /// </summary>
        public void ReadData(GarvilixJYAnaParseData pParseData)
        {
            if (pParseData == null)
            {
                return;
            }

            string strKyAmount = "";
            // TrimEnd with an empty char array strips trailing whitespace only.
            this.YYBCode = pParseData.m_pValueMap["yybcode"].TrimEnd(new char[] { });
            this.TradeAccount = pParseData.m_pValueMap["account"].TrimEnd(new char[] { });//交易账户
            this.TradeAccountType = pParseData.m_pValueMap["accounttype"].TrimEnd(new char[] { });//账户类型

            // The kyacount value is a column position, not the amount itself; it picks which field
            // of the first grid row holds the available volume. For example, kyacount "3" with a
            // first row of fields A, B, C, 500 gives AbleTradeVol "500".
            strKyAmount = "kyacount";
            int nYkAcountPos = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(strKyAmount), -1);
            // Values below 0 stop here, including the -1 fallback passed to the converter.
            if (nYkAcountPos < 0)
            {
                return;
            }
            List<string[]> aListGrid = pParseData.GetGridValue(null, "|");
            // The first row must exist and must have more fields than the position, otherwise the
            // lookup below would go out of range.
            if (aListGrid == null || aListGrid.Count < 1 || aListGrid[0].Length <= nYkAcountPos)
            {
                return;
            }
            this.AbleTradeVol = aListGrid[0][nYkAcountPos];
        }
        #endregion

        #region TradeOrder

        /// <summary>
        /// Runs its checks in order and stops at the first failure, showing a toast titled
        /// NullPhoneTitle with the matching message and returning false; true means every check
        /// passed. Nothing is awaited inside, so the returned task is already finished when the
        /// method returns.
        /// </summary>
        public async Task<bool> CheckData()
        {
            // The contract needs at least six characters after trimming; "  IF12 " trims to length
            // 4 and is rejected.
            if (string.IsNullOrWhiteSpace(this.Contract) || this.Contract.Trim().Length < 6)
            {
                SelberelToastMessageDialog tDialog = new SelberelToastMessageDialog();
                tDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.CotractWrong);
                return false;
            }

            // The index must lie in 0..Count-1; with the two entries from Init that means 0 or 1.
            if (this.TradeBuySellDirectionData == null || this.TradeBuySellDirectionData.Count < 1 || this.TradeBuySellSelectIndex < 0 || this.TradeBuySellSelectIndex >= this.TradeBuySellDirectionData.Count)
            {
                SelberelToastMessageDialog tDialog = new SelberelToastMessageDialog();
                tDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeBuySellDirectionWrong);
                return false;
            }

            // With the three entries from Init, the valid indices are 0 to 2.
            if (this.TradeFuturesDirectionData == null || this.TradeFuturesDirectionData.Count < 1 || this.TradeFuturesSelectIndex < 0 || this.TradeFuturesSelectIndex >= this.TradeFuturesDirectionData.Count)
            {
                SelberelToastMessageDialog tDialog = new SelberelToastMessageDialog();
                tDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeFuturesDirectionWrong);
                return false;
            }

            // The price text is converted to a double, with 0 passed as the fallback argument, and
            // the result must compare greater than 0.
            if (string.IsNullOrWhiteSpace(this.TradePrice) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(this.TradePrice, 0), 0))
            {
                SelberelToastMessageDialog tDialog = new SelberelToastMessageDialog();
                tDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.PriceWrong);
                return false;
            }

            // The volume is tested the same way as a double, so this check on its own accepts a
            // fractional entry such as "1.5".
            if (string.IsNullOrWhiteSpace(this.TradeVol) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(this.TradeVol, 0), 0))
            {
                SelberelToastMessageDialog tDialog = new SelberelToastMessageDialog();
                tDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeVolWrong);
                return false;
            }

            return true;
        }

        #endregion
    }
}
