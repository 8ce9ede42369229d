/*
 * Turns report snapshots from the quote server into display rows for a bound list. OnRTShow takes
 * the report answer out of a pushed or requested data set and passes it to OnRecvData. OnRecvData
 * builds one ReportItem per entry, with formatted price, change, percentage and volume strings and
 * a colour for each, all worked out against the previous close. The finished batch replaces the
 * collection's contents through MerginList, run on the thread of the dispatcher held in
 * m_pdispatcher, so that field must be set before data arrives. SetOrAddItem is a separate path
 * that updates one row in place, matched by stock code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Windows.UI;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.UI.Views;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// As an ObservableCollection, every Clear, Add and SetItem made here raises change
    /// notifications to whatever list is bound to it. This is why the batch rebuild is marshalled
    /// onto the dispatcher thread.
    /// </summary>
    public class ReportItems : ObservableCollection<ReportItem>,
        IParentKey,
        IShow
    {
        public ReportItems()
            : base()
        {
        }

        #region IParentKey 成员
        /// <summary>
        /// A plain settable key for IParentKey; nothing in this class reads or writes it.
        /// </summary>
        public int HashCodeKey { get; set; }
        #endregion

        #region IShow 成员
        /// <summary>
        /// 服务器推送主推数据，或是主动请求数据返已收到的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            // Returns early only when neither report request id is present in the data set.
            if (!e.RTData.ContainsKey((ushort)ERequestId.E_RID_REPORT)
                && !e.RTData.ContainsKey((ushort)ERequestId.E_RID_REPORTF1)
                )
                return;

            // The answer is read from the cache entry under E_RID_REPORTF1 and cast with as, so a
            // buffer of another type arrives as null.
            AnsReportData pReportData = (e.RTData[(ushort)ERequestId.E_RID_REPORTF1] as AnsCashe).oBuffer as AnsReportData;

            // OnRecvData catches and logs its own exceptions, so nothing thrown while building
            // rows reaches this caller.
            OnRecvData(pReportData);
        }
        #endregion

        /// <summary>
        /// 收到数据
        /// </summary>
        /// <param name="pReportData"></param>
        public async System.Threading.Tasks.Task OnRecvData(AnsReportData pReportData)
        {
            //在这里处理数据
            //得到代码，名称，现价，涨幅，涨跌，总手
            try
            {
                // Rows are first collected in a separate local list, so the bound collection is
                // touched only after the whole batch is built, in MerginList.
                ObservableCollection<ReportItem> recvItems = new ObservableCollection<ReportItem>();

                // m_nSize is the number of entries processed. An index past the end of
                // m_pSimpleData throws and is logged by the catch below.
                for (int i = 0; i < pReportData.m_nSize; i++)
                {
                    CommRealTimeDataSimple realData = pReportData.m_pSimpleData[i];   //这是HS实时行情
                    HSRealTimeSimple RealTimeSimple = realData.m_RealTimeSimple;
                    int lUnit = 1000, lDecimalCount = 2;

                    // The previous close is the reference for every colour and for the change and
                    // percentage. For the LX and HH markets it is taken from m_lNationalDebtRatio
                    // instead of m_lPreClose.
                    int nPrevClose = realData.m_othData.m_lPreClose;
                    if (CZZHsStruct.WhoMarket(realData.m_ciStockCode.m_cCodeType, GarvilixMarket.MARKETLX)
                        || CZZHsStruct.WhoMarket(realData.m_ciStockCode.m_cCodeType, GarvilixMarket.MARKETHH))
                    {
                        nPrevClose = RealTimeSimple.m_lNationalDebtRatio;
                    }

                    int nDecimal = nPrevClose;
                    long newPrice = 0, capswing = 0;
                    // The unit comes from the code type, and the decimal count from the code and
                    // the previous close. Both replace the values set on the declaration above.
                    lUnit = CZZSystem.GetStockPriceUnit(realData.m_ciStockCode.m_cCodeType);
                    lDecimalCount = CZZSystem.GetStockPriceDecimal(realData.m_ciStockCode, nPrevClose);
                    // Unit, DecimalCount and nDecimal are scratch arguments for LongToString, and
                    // each field below resets them before use. lUnit and lDecimalCount keep the
                    // per-stock originals.
                    int Unit = lUnit;
                    int DecimalCount = lDecimalCount;
                    //每个股票的代码，名称，现价，涨幅，涨跌，总手
                    ReportItem oneItem = new ReportItem();

                    #region 填充ReportItem
                    StockUserInfo StockInfo = null;
                    // An entry whose code type is MARKET_NOTEXIST ends the loop at the break
                    // below. That entry and every later one are dropped, and only the rows before
                    // it are shown.
                    if (realData.m_ciStockCode.m_cCodeType != GarvilixMarket.MARKET_NOTEXIST)
                    {
                        StockInfo = new StockUserInfo();
                        StockInfo.m_ciStockCode = realData.m_ciStockCode;
                        byte[] btbuffer = realData.m_othData.GetSBytes();
                        // The name is decoded as GBK from at most defGARVILIXStockNameByteLen
                        // bytes, or fewer when the buffer is shorter. It is then replaced by
                        // whatever GetName returns for the filled-in info.
                        StockInfo.m_cStockName = GarvilixConverter.BytesToStringForGBK(btbuffer, 0, Math.Min(btbuffer.Length, (int)ETZTStockByteLen.defGARVILIXStockNameByteLen));
                        StockInfo.m_cStockName = StockInfo.GetName();
                        StockInfo.m_lPrevClose = nPrevClose;
                        StockInfo.m_l5DayVol = realData.m_RealTimeSimple.m_l5DayVol;

                        oneItem.m_pStockUserInfo = StockInfo;

                        //名称
                        oneItem.Name = StockInfo.m_cStockName;
                        oneItem.NameColor = Colors.White.ToString();

                        //代码
                        oneItem.Code = StockInfo.m_ciStockCode.m_cCode;
                        oneItem.CodeColor = Colors.White.ToString();

                        //现价
                        if (RealTimeSimple.m_lNewPrice <= 0)
                        {
                            // With a new price of zero or below, price, percentage and change all
                            // show "-" in white instead of being formatted against the previous
                            // close.
                            oneItem.NewPrice = "-";
                            oneItem.NewPriceColor = Colors.White.ToString();
                            //涨幅
                            oneItem.CapRatio = "-";
                            oneItem.CapRatioColor = Colors.White.ToString();
                            //涨跌
                            oneItem.CapSwing = "-";

                            capswing = RealTimeSimple.m_lNewPrice - nPrevClose;
                            oneItem.CapSwingColor = Colors.White.ToString();
                        }
                        else
                        {
                            // New, high, low, bid, ask and open prices are all formatted with this
                            // same flag pair, while the percentage and the change get their own
                            // flags.
                            int nPlusFlag = (int)ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | (int)ViewDrawIndexContainer.DRAWTEXT_NO_SUB;

                            nDecimal = nPrevClose;
                            Unit = lUnit;
                            DecimalCount = lDecimalCount;
                            newPrice = RealTimeSimple.m_lNewPrice;
                            oneItem.NewPrice = CZZSystem.LongToString(newPrice, nDecimal, Unit, DecimalCount, nPlusFlag);

                            capswing = RealTimeSimple.m_lNewPrice - nPrevClose;
                            // The same colour rule is used for every price field: above the
                            // previous close gets the up colour, below gets the down colour, and
                            // equal gets the flat colour. For example, a new price of 1050 against
                            // a previous close of 1000 gives capswing 50 and the up colour.
                            if (capswing > 0)
                            {
                                oneItem.NewPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            }
                            else if (capswing < 0)
                            {
                                oneItem.NewPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            }
                            else
                            {
                                oneItem.NewPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                            }

                            //=======涨幅
                            nPlusFlag = (int)ViewDrawIndexContainer.DRAWTEXT_ADD_Percent;/**Percent*/
                            // The percentage is passed to LongToString as the change times 100,
                            // with Unit set to the previous close and nDecimal set to 0. For a new
                            // price of 10500 and a previous close of 10000, that is 50000 against
                            // a Unit of 10000, a ratio of 5, and "%" is appended to the result.
                            long diff = (RealTimeSimple.m_lNewPrice - nPrevClose) * 100;

                            nDecimal = 0;
                            Unit = nPrevClose;
                            // The percentage's decimal count comes from CheckCapRatioDecimal
                            // applied to the price decimals, not from the price decimals directly.
                            DecimalCount = CZZSystem.CheckCapRatioDecimal(lDecimalCount);//对涨跌幅小数位的校准。

                            oneItem.CapRatio = CZZSystem.LongToString(diff, nDecimal, Unit, DecimalCount, nPlusFlag) + "%";
                            capswing = RealTimeSimple.m_lNewPrice - nPrevClose;
                            if (capswing > 0)
                            {
                                oneItem.CapRatioColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            }
                            else if (capswing < 0)
                            {
                                oneItem.CapRatioColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            }
                            else
                            {
                                oneItem.CapRatioColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();  
                            }

                            //=========涨跌

                            nPlusFlag = (int)ViewDrawIndexContainer.nBottomMargin;
                            diff = (RealTimeSimple.m_lNewPrice - nPrevClose);
                            nDecimal = 0;
                            Unit = lUnit;
                            DecimalCount = lDecimalCount;

                            // The absolute change uses the stock's own price unit and decimals,
                            // like the new price, so both read in the same scale.
                            oneItem.CapSwing = CZZSystem.LongToString(diff, nDecimal, Unit, DecimalCount, nPlusFlag);
                            capswing = RealTimeSimple.m_lNewPrice - nPrevClose;
                            if (capswing > 0)
                            {
                                oneItem.CapSwingColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            }
                            else if (capswing < 0)
                            {
                                oneItem.CapSwingColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            }
                            else
                            {
                                oneItem.CapSwingColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                            }
                        }

                        //总手

                        if (CZZHsStruct.WhoMarket(realData.m_ciStockCode.m_cCodeType, GarvilixMarket.WJBOARD))
                        {
                            // WJBOARD codes skip volume: both hand counts show "0" and their
                            // colours stay unset.
                            oneItem.TotalHand = "0";
                            oneItem.CurrentHand = "0";
                        }
                        else
                        {
                            long lTotalHandCount = RealTimeSimple.m_lTotal;
                            nDecimal = 0;
                            Unit = lUnit;
                            DecimalCount = lDecimalCount;
                            // The volume divisor comes from GetStockHand for this code and
                            // replaces the price unit set just above.
                            Unit = CZZSystem.GetStockHand(realData.m_ciStockCode, 0);
                            DecimalCount = 0;
                            // Both operands are integers, so the division truncates before the
                            // result becomes a float. With a divisor of 100, a total of 12345
                            // gives 123, not 123.45.
                            float ftemp = lTotalHandCount / Unit;
                            string sTemp;
                            // Volumes of 100000000 and above are converted with 100000000 and two
                            // decimals and suffixed 亿. Volumes of 10000 and above are converted
                            // with 10000 and two decimals and suffixed 万. Anything smaller is
                            // converted with 1 and no decimals, so for example 123456 takes the 万
                            // branch.
                            if (ftemp >= (float)100000000)
                            {
                                sTemp = GarvilixConverter.convertToStringHandEx(ftemp, 100000000, 2);
                                sTemp += "亿";
                            }
                            else if (ftemp >= (float)10000)
                            {
                                sTemp = GarvilixConverter.convertToStringHandEx(ftemp, 10000, 2);
                                sTemp += "万";
                            }
                            else
                            {
                                sTemp = GarvilixConverter.convertToStringHandEx(ftemp, 1, 0);
                            }

                            oneItem.TotalHand = sTemp;
                            oneItem.TotalHandColor = GarvilixColorSetData.Instance.TotalHand_Color.ToString();

                            // The current-hand figure is read from m_lNationalDebtRatio, the same
                            // field that replaces the previous close for LX and HH. It is divided,
                            // scaled and suffixed exactly like the total.
                            long CurHandCount = RealTimeSimple.m_lNationalDebtRatio;
                            nDecimal = 0;
                            Unit = lUnit;
                            DecimalCount = lDecimalCount;
                            Unit = CZZSystem.GetStockHand(realData.m_ciStockCode, 0);
                            DecimalCount = 0;
                            ftemp = CurHandCount / Unit;
                            if (ftemp >= (float)100000000)
                            {
                                sTemp = GarvilixConverter.convertToStringHandEx(ftemp, 100000000, 2);
                                sTemp += "亿";
                            }
                            else if (ftemp >= (float)10000)
                            {
                                sTemp = GarvilixConverter.convertToStringHandEx(ftemp, 10000, 2);
                                sTemp += "万";
                            }
                            else
                            {
                                sTemp = GarvilixConverter.convertToStringHandEx(ftemp, 1, 0);
                            }
                            oneItem.CurrentHand = sTemp;
                            oneItem.CurrentHandColor = GarvilixColorSetData.Instance.Hand_Color.ToString();
                        }


                        // 最高

                        int nPlusFlagMaxPrice = (int)ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | (int)ViewDrawIndexContainer.DRAWTEXT_NO_SUB;

                        // High, low, bid, ask and open are each formatted with the stock's price
                        // unit and decimals. Each is coloured against the previous close by the
                        // same three-way rule as the new price.
                        nDecimal = nPrevClose;
                        Unit = lUnit;
                        DecimalCount = lDecimalCount;
                        long maxPrice = RealTimeSimple.m_lMaxPrice;
                        oneItem.MaxPrice = CZZSystem.LongToString(maxPrice, nDecimal, Unit, DecimalCount, nPlusFlagMaxPrice);
                        capswing = RealTimeSimple.m_lMaxPrice - nPrevClose;
                        if (capswing > 0)
                        {
                            oneItem.MaxPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                        }
                        else if (capswing < 0)
                        {
                            oneItem.MaxPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                        }
                        else
                        {
                            oneItem.MaxPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                        }

                        // 最低
                        int nPlusFlagMinPrice = (int)ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | (int)ViewDrawIndexContainer.DRAWTEXT_NO_SUB;

                        nDecimal = nPrevClose;
                        Unit = lUnit;
                        DecimalCount = lDecimalCount;
                        long minPrice = RealTimeSimple.m_lMinPrice;
                        oneItem.MinPrice = CZZSystem.LongToString(minPrice, nDecimal, Unit, DecimalCount, nPlusFlagMinPrice);
                        capswing = RealTimeSimple.m_lMinPrice - nPrevClose;
                        if (capswing > 0)
                        {
                            oneItem.MinPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                        }
                        else if (capswing < 0)
                        {
                            oneItem.MinPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                        }
                        else
                        {
                            oneItem.MinPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                        }

                        //------------买入卖出，指数就不要

                        if (CZZHsStruct.MakeIndexMarket(realData.m_ciStockCode.m_cCodeType) == false)
                        {
                            // 买入
                            int nPlusFlagBuy = (int)ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | (int)ViewDrawIndexContainer.DRAWTEXT_NO_SUB;

                            // Bid and ask are formatted only for codes that MakeIndexMarket
                            // reports as non-index.
                            nDecimal = nPrevClose;
                            Unit = lUnit;
                            DecimalCount = lDecimalCount;
                            long Buy = RealTimeSimple.m_lBuyPrice;
                            oneItem.BuyPrice = CZZSystem.LongToString(Buy, nDecimal, Unit, DecimalCount, nPlusFlagBuy);
                            capswing = RealTimeSimple.m_lBuyPrice - nPrevClose;
                            if (capswing > 0)
                            {
                                oneItem.BuyPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            }
                            else if (capswing < 0)
                            {
                                oneItem.BuyPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            }
                            else
                            {
                                oneItem.BuyPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                            }

                            // 卖出
                            int nPlusFlagSell = (int)ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | (int)ViewDrawIndexContainer.DRAWTEXT_NO_SUB;

                            nDecimal = nPrevClose;
                            Unit = lUnit;
                            DecimalCount = lDecimalCount;
                            long Sell = RealTimeSimple.m_lSellPrice;
                            oneItem.SellPrice = CZZSystem.LongToString(Sell, nDecimal, Unit, DecimalCount, nPlusFlagSell);
                            capswing = RealTimeSimple.m_lSellPrice - nPrevClose;
                            if (capswing > 0)
                            {
                                oneItem.SellPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            }
                            else if (capswing < 0)
                            {
                                oneItem.SellPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            }
                            else
                            {
                                oneItem.SellPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                            }
                        }
                        else
                        {
                            // Index codes show "0" for bid and ask, and those colours stay unset.
                            oneItem.BuyPrice = "0";
                            oneItem.SellPrice = "0";
                        }


                        // 开盘
                        int nPlusFlagOpenPrice = (int)ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | (int)ViewDrawIndexContainer.DRAWTEXT_NO_SUB;

                        nDecimal = nPrevClose;
                        Unit = lUnit;
                        DecimalCount = lDecimalCount;
                        long openPrice = RealTimeSimple.m_lOpen;
                        oneItem.OpenPrice = CZZSystem.LongToString(openPrice, nDecimal, Unit, DecimalCount, nPlusFlagOpenPrice);
                        capswing = RealTimeSimple.m_lOpen - nPrevClose;
                        if (capswing > 0)
                        {
                            oneItem.OpenPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                        }
                        else if (capswing < 0)
                        {
                            oneItem.OpenPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                        }
                        else
                        {
                            oneItem.OpenPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                        }

                        //昨收
                        nDecimal = nPrevClose;
                        Unit = lUnit;
                        DecimalCount = lDecimalCount;
                        long preClosePrice = nPrevClose;
                        // The previous close uses the LongToString overload without a flag
                        // argument and is always shown in white.
                        oneItem.PreClosePrice = CZZSystem.LongToString(preClosePrice, nDecimal, Unit, DecimalCount);
                        oneItem.PreClosePriceColor = Colors.White.ToString();

                        //是否自选
                        oneItem.IsUserStock = CGarvilixUserStockMgt.Instance.IsUserStock(0, StockInfo);

                        // UniqueId is the entry's index within this batch, starting at 0.
                        oneItem.UniqueId = i.ToString();
                        recvItems.Add(oneItem);
                    }
                    else
                    {
                        break;
                    }
                    #endregion
                }

                #region 更新
                // MerginList must run on the dispatcher's thread because it changes the bound
                // collection. It is called directly when already on that thread; otherwise it is
                // queued at normal priority and awaited. If m_pdispatcher is still null, this line
                // throws, the catch logs it, and no rows are applied.
                if (this.m_pdispatcher.HasThreadAccess)
                {
                    MerginList(recvItems);
                }
                else
                {
                    await this.m_pdispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { MerginList(recvItems); });
                }
                #endregion
            }
            catch (Exception e)
            {
                // An exception raised before MerginList runs leaves the collection as it was. Only
                // the message is logged, at TraceLevel.Off.
                GarvilixLog.Write(e.Message, TraceLevel.Off);
            }
        }

        /// <summary>
        /// The dispatcher of the UI thread that owns the bound view. OnRecvData reads it on every
        /// batch, so it must be assigned before the first data arrives.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher m_pdispatcher;//具体窗体通过从上下文获取获取

        /// <summary>
        /// 合并数据（因为现在只是推一次，合并实际上是替换）
        /// </summary>
        /// <param name="recvItems"></param>
        public void MerginList(ObservableCollection<ReportItem> recvItems)
        {
            // Clear followed by one Add per item replaces the whole contents. This raises a reset
            // notification and then one add notification per row, and an empty batch leaves the
            // collection empty.
            Clear();
            foreach (ReportItem recvitem in recvItems)
            {
                Add(recvitem);
            }
        }

        /// <summary>
        /// Updates a single row in place, keyed by stock code, or appends the item when no row has
        /// that code.
        /// </summary>
        public void SetOrAddItem(ReportItem item)
        {
            // Equals is called on each existing row's Code. Because Where is lazy, the filter runs
            // again for Count and again for First.
            IEnumerable<ReportItem> iss = this.Where(items => { return items.Code.Equals(item.Code); });
            if (iss.Count() >= 1)
            {
                // When several rows share the code, only the first is replaced. SetItem raises a
                // replace notification for that index rather than a reset.
                SetItem(IndexOf(iss.First()), item);
            }
            else
                Add(item);
        }
    }
}
