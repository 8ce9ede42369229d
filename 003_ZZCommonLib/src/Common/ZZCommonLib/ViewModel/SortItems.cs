/*
 * Keeps an observable list of quote rows and rebuilds it in full from each real-time report
 * answer. OnRTShow takes the entry keyed 3333 from the event and passes its buffer to OnRecvData.
 * OnRecvData turns each simple real-time record into a ReportItem of formatted strings and colour
 * names, choosing up, down or flat colours by comparing each price with a per-record reference
 * value. The finished rows replace the collection through MerginList on the dispatcher's thread,
 * so m_pdispatcher must be assigned before data arrives. SetOrAddItem replaces one row matched by
 * code, or appends it when no row matches.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Container;
using Windows.Storage.Streams;
using Windows.UI.Core;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Help;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 业务页面排序对象
    /// </summary>
    public class SortItems : ObservableCollection<ReportItem>, IParentKey, IShow
    {
        /// <summary>
        /// OnRecvData reads this to decide whether it may update the collection directly. If it is
        /// null, the resulting exception is caught and logged, and the rows stay unchanged.
        /// </summary>
        public CoreDispatcher m_pdispatcher;
        /// <summary>
        /// Nothing in this class reads or writes this auto-property.
        /// </summary>
        public int HashCodeKey
        {
            get;
            set;
        }
        public SortItems()
            : base()
        {
        }

        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            // Events that carry no 3333 entry are ignored. The cast below expects that entry's
            // buffer to be an AnsReportData, and no exception is caught in this handler.
            if (!e.RTData.ContainsKey(3333))
            {
                return;
            }
            // The returned task is not awaited, so the handler returns before the list is
            // replaced. Failures inside OnRecvData are logged there.
            OnRecvData((AnsReportData)((AnsCashe)e.RTData[3333]).oBuffer);
        }


        public async Task OnRecvData(AnsReportData pReportData)
        {
            try
            {
                // Rows are built in a separate list so the bound collection changes only in the
                // single MerginList step.
                ObservableCollection<ReportItem> recvItems = new ObservableCollection<ReportItem>();
                // Processes m_nSize records, so m_pSimpleData must hold at least that many.
                for (int a = 0; a < pReportData.m_nSize; a++)
                {
                    int nDigit = 1000;
                    int nDigit2 = 1000;
                    int iDecimal2 = 2;
                    int iDecimal = 2;
                    // iCheckIns is the reference value. Every colour choice and every difference
                    // below compares against it.
                    int iCheckIns = 0;
                    CommRealTimeDataSimple stockCommRealTimeDataSimple = pReportData.m_pSimpleData[a];
                    HSRealTimeSimple hsRealTimeSimple = stockCommRealTimeDataSimple.m_RealTimeSimple;
                    //单位和小数
                    nDigit2 = nDigit = 1000;
                    iDecimal2 = iDecimal = 2;
                    // For most records the reference is the previous close.
                    iCheckIns = stockCommRealTimeDataSimple.m_othData.m_lPreClose;
                    //债券
                    if (CZZHsStruct.WhoMarket(stockCommRealTimeDataSimple.m_ciStockCode.m_cCodeType, 16384)
                         || CZZHsStruct.WhoMarket(stockCommRealTimeDataSimple.m_ciStockCode.m_cCodeType, 20480))
                    {
                        // For code types that WhoMarket matches against 16384 or 20480, the
                        // reference comes from m_lNationalDebtRatio instead.
                        iCheckIns = hsRealTimeSimple.m_lNationalDebtRatio;//国债利率
                    }
                    int iPreClose = iCheckIns;
                    long lTmpValue = 0;
                    long lCapSwingValue = 0;
                    int iDrawFlag = 0;
                    // nDigit2 and iDecimal2 keep this code type's price unit and decimals. Later
                    // sections overwrite nDigit and iDecimal, so each section restores them from
                    // these copies.
                    nDigit2 = CZZSystem.GetStockPriceUnit(stockCommRealTimeDataSimple.m_ciStockCode.m_cCodeType);
                    iDecimal2 = CZZSystem.GetStockPriceDecimal(stockCommRealTimeDataSimple.m_ciStockCode, iCheckIns);
                    nDigit = nDigit2;
                    iDecimal = iDecimal2;
                    ReportItem item = new ReportItem();
                    StockUserInfo pStockUserInfo = null;

                    // A code type of 0 ends the whole loop with break. Records after it are
                    // dropped, but the rows built before it are still shown.
                    if (stockCommRealTimeDataSimple.m_ciStockCode.m_cCodeType == 0) // 指数
                    {
                        break;
                    }
                    else
                    {
                        pStockUserInfo = new StockUserInfo();
                        pStockUserInfo.m_ciStockCode = stockCommRealTimeDataSimple.m_ciStockCode;
                        byte[] pData = stockCommRealTimeDataSimple.m_othData.GetSBytes();
                        // The name is decoded as GBK from at most the first 16 bytes of the
                        // other-data buffer, and then replaced by the value GetName returns.
                        pStockUserInfo.m_cStockName = GarvilixConverter.BytesToStringForGBK(pData, 0, Math.Min(pData.Length, 16));//名字
                        pStockUserInfo.m_cStockName = pStockUserInfo.GetName();
                        pStockUserInfo.m_lPrevClose = iCheckIns;
                        pStockUserInfo.m_l5DayVol = stockCommRealTimeDataSimple.m_RealTimeSimple.m_l5DayVol;

                        item.m_pStockUserInfo = pStockUserInfo;
                        item.Name = pStockUserInfo.m_cStockName;
                        item.NameColor = Windows.UI.Colors.White.ToString();
                        item.Code = pStockUserInfo.m_ciStockCode.m_cCode;
                        item.CodeColor = Windows.UI.Colors.White.ToString();
                        //最新价
                        if (hsRealTimeSimple.m_lNewPrice <= 0)
                        {
                            item.NewPrice = "-";
                            item.NewPriceColor = Windows.UI.Colors.White.ToString();
                            //涨幅
                            item.CapRatio = "-";
                            item.CapRatioColor = Windows.UI.Colors.White.ToString();

                            //涨跌
                            item.CapSwing = "-";
                            lTmpValue = hsRealTimeSimple.m_lNewPrice - iCheckIns;
                            item.CapSwingColor = Windows.UI.Colors.White.ToString();
                        }
                        else
                        {
                            // The price is formatted against the reference and coloured by its
                            // sign relative to the reference: up, down or flat.
                            iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                            iPreClose = iCheckIns;
                            nDigit = nDigit2;
                            iDecimal = iDecimal2;
                            lCapSwingValue = hsRealTimeSimple.m_lNewPrice;
                            item.NewPrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                            lTmpValue = hsRealTimeSimple.m_lNewPrice - iCheckIns;
                            if (lTmpValue > 0)
                                item.NewPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString(); 
                            else if (lTmpValue < 0)
                                item.NewPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            else
                                item.NewPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();

                            //涨幅
                            iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_ADD_Percent;
                            // The difference is multiplied by 100 before formatting. The reference
                            // goes into the third argument, where the other calls pass the price
                            // unit, with 0 as the second. For example, a price of 10500 against
                            // 10000 passes 50000 with 10000 in that position, and "%" is appended
                            // afterwards.
                            lCapSwingValue = (hsRealTimeSimple.m_lNewPrice - iCheckIns) * 100;
                            iPreClose = iCheckIns;
                            nDigit = 1;
                            // The ratio's decimal count is derived from the price decimals by
                            // CheckCapRatioDecimal.
                            iDecimal = CZZSystem.CheckCapRatioDecimal(iDecimal2);
                            item.CapRatio = CZZSystem.LongToString(lCapSwingValue, 0, iPreClose, iDecimal, iDrawFlag) + "%";
                            lTmpValue = hsRealTimeSimple.m_lNewPrice - iCheckIns;
                            if (lTmpValue > 0)
                                item.CapRatioColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            else if (lTmpValue < 0)
                                item.CapRatioColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            else
                                item.CapRatioColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();

                            //涨跌
                            iDrawFlag = ViewDrawIndexContainer.nBottomMargin;
                            // The change is the raw difference from the reference, formatted with
                            // 0 as its reference argument.
                            lCapSwingValue = hsRealTimeSimple.m_lNewPrice - iCheckIns;
                            iPreClose = 0;
                            nDigit = nDigit2;
                            iDecimal = iDecimal2;
                            item.CapSwing = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                            lTmpValue = hsRealTimeSimple.m_lNewPrice - iCheckIns;
                            if (lTmpValue > 0)
                                item.CapSwingColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                            else if (lTmpValue < 0)
                                item.CapSwingColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                            else
                                item.CapSwingColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                        }
                    }

                    //总手
                    if (CZZHsStruct.WhoMarket(stockCommRealTimeDataSimple.m_ciStockCode.m_cCodeType, 32768))
                    {
                        item.TotalHand = "0";
                        item.CurrentHand = "0";
                    }
                    else
                    {
                        lCapSwingValue = hsRealTimeSimple.m_lTotal;
                        iPreClose = 0;
                        nDigit = nDigit2;
                        iDecimal = iDecimal2;
                        iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                        // Volume is divided by the hand unit from GetStockHand. Both operands are
                        // integers, so the fraction is dropped before the result becomes a float.
                        // If this returns 0, the division throws, the catch logs it, and the whole
                        // batch is discarded.
                        nDigit = CZZSystem.GetStockHand(stockCommRealTimeDataSimple.m_ciStockCode, 0);
                        iDecimal = 0;
                        float fv = lCapSwingValue / nDigit;
                        string v2 = "";
                        // Volumes are scaled by the largest unit reached. For example, 250000 with
                        // a unit of 100 gives 2500, which stays below 10000 and is printed with no
                        // decimals. 1234500 lands in the 10000 branch and is shown with two
                        // decimals and the 万 suffix.
                        if (fv >= 100000000)
                        {
                            v2 = GarvilixConverter.convertToStringHandEx(fv, 100000000, 2);
                            v2 += "亿";
                        }
                        else if (fv >= 10000)
                        {
                            v2 = GarvilixConverter.convertToStringHandEx(fv, 10000, 2);
                            v2 += "万";
                        }
                        else
                        {
                            v2 = GarvilixConverter.convertToStringHandEx(fv, 1, 0);
                        }
                        item.TotalHand = v2;
                        item.TotalHandColor = GarvilixColorSetData.Instance.TotalHand_Color.ToString();


                        //现手
                        lCapSwingValue = hsRealTimeSimple.m_lNationalDebtRatio;
                        iPreClose = 0;
                        nDigit = nDigit2;
                        iDecimal = iDecimal2;
                        iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                        nDigit = CZZSystem.GetStockHand(stockCommRealTimeDataSimple.m_ciStockCode, 0);
                        iDecimal = 0;
                        fv = lCapSwingValue / nDigit;
                        v2 = "";
                        if (fv >= 100000000)
                        {
                            v2 = GarvilixConverter.convertToStringHandEx(fv, 100000000, 2);
                            v2 += "亿";
                        }
                        else if (fv >= 10000)
                        {
                            v2 = GarvilixConverter.convertToStringHandEx(fv, 10000, 2);
                            v2 += "万";
                        }
                        else
                        {
                            v2 = GarvilixConverter.convertToStringHandEx(fv, 1, 0);
                        }
                        item.CurrentHand = v2;
                        item.CurrentHandColor = GarvilixColorSetData.Instance.Hand_Color.ToString();
                    }

                    //最高
                    iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                    iPreClose = iCheckIns;
                    nDigit = nDigit2;
                    iDecimal = iDecimal2;
                    lCapSwingValue = hsRealTimeSimple.m_lMaxPrice;
                    item.MaxPrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                    lTmpValue = hsRealTimeSimple.m_lMaxPrice - iCheckIns;
                    if (lTmpValue > 0)
                        item.MaxPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                    else if (lTmpValue < 0)
                        item.MaxPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                    else
                        item.MaxPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();

                    //最低  
                    iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                    iPreClose = iCheckIns;
                    nDigit = nDigit2;
                    iDecimal = iDecimal2;
                    lCapSwingValue = hsRealTimeSimple.m_lMinPrice;
                    item.MinPrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                    lTmpValue = hsRealTimeSimple.m_lMinPrice - iCheckIns;
                    if (lTmpValue > 0)
                        item.MinPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                    else if (lTmpValue < 0)
                        item.MinPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                    else
                        item.MinPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();

                    //买价
                    if (CZZHsStruct.MakeIndexMarket(stockCommRealTimeDataSimple.m_ciStockCode.m_cCodeType))
                    {
                        item.BuyPrice = "0";
                        item.SellPrice = "0";
                    }
                    else
                    {
                        iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                        iPreClose = iCheckIns;
                        nDigit = nDigit2;
                        iDecimal = iDecimal2;
                        lCapSwingValue = hsRealTimeSimple.m_lBuyPrice;
                        item.BuyPrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                        lTmpValue = hsRealTimeSimple.m_lBuyPrice - iCheckIns;
                        if (lTmpValue > 0)
                            item.BuyPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                        else if (lTmpValue < 0)
                            item.BuyPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                        else
                            item.BuyPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();

                        //卖价
                        iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                        iPreClose = iCheckIns;
                        nDigit = nDigit2;
                        iDecimal = iDecimal2;
                        lCapSwingValue = hsRealTimeSimple.m_lSellPrice;
                        item.SellPrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                        lTmpValue = hsRealTimeSimple.m_lSellPrice - iCheckIns;
                        if (lTmpValue > 0)
                            item.SellPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                        else if (lTmpValue < 0)
                            item.SellPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                        else
                            item.SellPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();
                    }
                    //开盘
                    iDrawFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
                    iPreClose = iCheckIns;
                    nDigit = nDigit2;
                    iDecimal = iDecimal2;
                    lCapSwingValue = hsRealTimeSimple.m_lOpen;
                    item.OpenPrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal, iDrawFlag);
                    lTmpValue = hsRealTimeSimple.m_lOpen - iCheckIns;
                    if (lTmpValue > 0)
                        item.OpenPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
                    else if (lTmpValue < 0)
                        item.OpenPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
                    else
                        item.OpenPriceColor = GarvilixColorSetData.Instance.FlatPlate_Color.ToString();

                    //昨收
                    lCapSwingValue = iCheckIns;
                    nDigit = nDigit2;
                    iDecimal = iDecimal2;
                    iPreClose = iCheckIns;
                    // The previous close uses the four-argument overload and is always shown in
                    // white.
                    item.PreClosePrice = CZZSystem.LongToString(lCapSwingValue, iPreClose, nDigit, iDecimal);
                    item.PreClosePriceColor = Windows.UI.Colors.White.ToString();

                    recvItems.Add(item);
                }

                // When already on the dispatcher's thread the list is replaced at once. Otherwise
                // the replacement is queued with RunAsync and awaited.
                if (m_pdispatcher.HasThreadAccess)
                {
                    MerginList(recvItems);
                }
                else
                {
                    await m_pdispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        MerginList(recvItems);
                    });
                }
            }
            catch (Exception erro)
            {
                // Any exception discards the entire batch. It is logged at TraceLevel.Off, and the
                // collection keeps its previous rows.
                GarvilixLog.Write(erro.Message, TraceLevel.Off);
            }
        }

        /// <summary>
        /// 融合
        /// </summary>
        /// <param name="recvItems"></param>
        public void MerginList(ObservableCollection<ReportItem> recvItems)
        {
            // Despite the name, nothing is merged. The list is cleared and refilled, so rows
            // missing from the new batch disappear, and each Add raises its own change
            // notification.
            Clear();
            foreach (var item in recvItems)
            {
                Add(item);
            }
        }



        /// <summary>
        /// 修改项
        /// </summary>
        /// <param name="item"></param>
        public void SetOrAddItem(ReportItem item)
        {
            // Rows match on Code through Equals, so a row with a null Code throws here. Only the
            // first match is replaced, and any later duplicates are left as they are.
            var find = this.Where(items => items.Code.Equals(item.Code));
            if (find.Count() >= 1)
            {
                this.SetItem(IndexOf(find.First()), item);
            }
            else
            {
                this.Add(item);
            }
        }
        


    }
}
