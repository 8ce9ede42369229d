/*
 * Routes one stock's reply data to the intraday chart, the K-line chart and the tick list, and
 * builds the history request bodies. SetDrawPanel must run first, because it creates m_pPrice,
 * which SetDrawRealTimePanel, OnRTShow, GetRequestType and InitKLineData rely on. PoridType holds
 * the shared mode: 0 selects the intraday path and any other value selects the K-line path. It
 * also picks the bar period in GetReqDay and GetReqDayEx. OnRTShow passes each reply to
 * CurDrawObj, then on the UI dispatcher draws whichever of the reply keys 769, 1034 and 1548 are
 * present. m_nKLineAskBeginPosition is reset by InitKLineData, grows with each history reply, and
 * sets the paging of the next GetReqDayEx.
 */
namespace ALNOVIK.Garvilix.UI.Views
{
    using System;
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using ALNOVIK.Garvilix.Common.AppData;
    using ALNOVIK.Garvilix.Common.Container;
    using ALNOVIK.Garvilix.Common.Draw;
    using ALNOVIK.Garvilix.Common.Draw.Views;
    using ALNOVIK.Garvilix.Common.InterFace;
    using ALNOVIK.Garvilix.Common.Structs;
    using ALNOVIK.Garvilix.Common.Structs.Ans;
    using ALNOVIK.Garvilix.Common.Structs.Cashe;
    using ALNOVIK.Garvilix.Common.Structs.Req;
    using ALNOVIK.Garvilix.UI.Views;
    using Windows.UI.Core;
    using ALNOVIK.Garvilix.UI.View;
    using ALNOVIK.Garvilix.Common;
    using ALNOVIK.Garvilix.Common.ViewModel;
    using ALNOVIK.Garvilix.Common.Help;

    /// <summary>
    /// 个股的容器类
    /// </summary>
    /// <remarks>
    /// 通过调用不同对象的方法来实施具体的显示情况
    /// </remarks>
    public class ViewDrawIndexContainer : IShow
    {
        #region 字段常量

        public static int nBottomMargin = 0;
        /// <summary>
        /// These are bit flags meant to be OR-ed together. DRAWTEXT_ZERO_DEC0 reuses the
        /// DRAWTEXT_ZERO_ZERO bit (16) rather than taking a bit of its own.
        /// </summary>
        public static int DRAWTEXT_ZERO_SUB = 0;
        public static int DRAWTEXT_NO_PLUS = 1;
        public static int DRAWTEXT_NO_SUB = 2;
        public static int DRAWTEXT_ADD_Percent = 4;
        public static int DRAWTEXT_ZERO_SPACE = 8;
        public static int DRAWTEXT_ZERO_ZERO = 16;
        public static int DRAWTEXT_ZERO_DEC0 = DRAWTEXT_ZERO_ZERO;
        public static int DRAWTEXT_ZERO_DEC1 = 32;
        public static int DRAWTEXT_ZERO_DEC2 = 64;
        public static int DRAWTEXT_ZERO_DEC3 = 128;
        public static int DRAWTEXT_ZERO_DEC4 = 256;
        /// <summary>
        /// Mask of every ZERO_DEC bit: 16|32|64|128|256 = 496, so AND-ing a flag set with it keeps
        /// only those bits.
        /// </summary>
        public static int DRAWTEXT_ZERO_DEC_ = (DRAWTEXT_ZERO_DEC0 | (DRAWTEXT_ZERO_DEC1 | (DRAWTEXT_ZERO_DEC2 | (DRAWTEXT_ZERO_DEC3 | DRAWTEXT_ZERO_DEC4))));

        /// <summary>
        /// K线周期 1分钟周期
        /// </summary>
        public const ushort AnalisysFor1 = 1;

        /// <summary>
        /// K线周期 5分钟周期
        /// </summary>
        public const ushort AnalisysFor5 = 2;

        /// <summary>
        /// K线周期 15分钟周期
        /// </summary>
        public const ushort AnalisysFor15 = 3;

        /// <summary>
        /// K线周期 30分钟周期
        /// </summary>
        public const ushort AnalisysFor30 = 4;

        /// <summary>
        /// K线周期 60分钟周期
        /// </summary>
        public const ushort AnalisysFor60 = 5;

        /// <summary>
        /// K线周期 日周期
        /// </summary>
        public const ushort AnalisysForDay = 6;

        /// <summary>
        /// K线周期 周周期
        /// </summary>
        public const ushort AnalisysForWeek = 7;

        /// <summary>
        /// K线周期 月周期
        /// </summary>
        public const ushort AnalisysForMonth = 8;

        /// <summary>
        /// k线周期 >=3日周期
        /// </summary>
        public const ushort AnalisysForMoreDay = 9;

        /// <summary>
        /// K线周期 >=3分钟周期
        /// </summary>
        public const ushort AnalisysForMoreMinute = 16;

        /// <summary>
        /// K线周期 不复权
        /// </summary>
        public const ushort HISDAY = 32;

        #endregion 字段常量

        #region 字段成员

        /// <summary>
        /// PERIOD_TYPE_MINUTE1
        /// </summary>
        public const ushort PERIOD_TYPE_MINUTE1 = 0xc0;

        /// <summary>
        /// PERIOD_TYPE_MINUTE5
        /// </summary>
        public const ushort PERIOD_TYPE_MINUTE5 = 0x30;

        /// <summary>
        /// PERIOD_TYPE_MINUTE15
        /// </summary>
        public const ushort PERIOD_TYPE_MINUTE15 = 0x40;

        /// <summary>
        /// PERIOD_TYPE_MINUTE30
        /// </summary>
        public const ushort PERIOD_TYPE_MINUTE30 = 80;

        /// <summary>
        /// PERIOD_TYPE_MINUTE60
        /// </summary>
        public const ushort PERIOD_TYPE_MINUTE60 = 0x60;

        ///<summary>
        /// PERIOD_TYPE_MINUTE120
        ///</summary>
        public const ushort PERIOD_TYPE_MINUTE120 = 0x70;

        /// <summary>
        /// PERIOD_TYPE_DAY
        /// </summary>
        public const ushort PERIOD_TYPE_DAY = 16;

        /// <summary>
        /// PERIOD_TYPE_WEEK
        /// </summary>
        public const ushort PERIOD_TYPE_WEEK = 0x80;

        /// <summary>
        /// PERIOD_TYPE_MONTH
        /// </summary>
        public const ushort PERIOD_TYPE_MONTH = 0x90;

        /// <summary>
        /// 分时图对象
        /// </summary>
        public CFenShiObj m_pPrice;

        /// <summary>
        /// Main chart panel stored by SetDrawPanel; both the intraday and the K-line objects are
        /// sized to it and draw into it.
        /// </summary>
        public GarvilixPanel m_pDrawControl;

        /// <summary>
        /// Stored by SetDrawRealTimePanel; the actual drawing goes through
        /// m_pFenSelObj.m_pNowAndTrace, which is bound to the same panel.
        /// </summary>
        public GarvilixPanel m_pRealTimeDrawControl;

        /// <summary>
        /// 买卖盘区域
        /// </summary>
        public GarvilixPanel m_pBuySellDrawControl = null;

        /// <summary>
        /// Grid shared with DrawTick; OnRTShow clears it on every key 769 reply.
        /// </summary>
        public VariableSizedWrapGrid m_pWrapGridContainer = null;

        /// <summary>
        /// Must be assigned before the first OnRTShow call, which queues all drawing onto this
        /// dispatcher.
        /// </summary>
        public CoreDispatcher m_pdispatcher;

        /// <summary>
        /// 当前的绘图对象
        /// </summary>
        public ViewDrawIndexBase CurDrawObj;

        /// <summary>
        /// 当前命令号
        /// </summary>
        public int TechType = 1;

        /// <summary>
        /// 当前的位置
        /// </summary>
        public short m_nKLineAskBeginPosition = 32600;

        /// <summary>
        /// When set, every reply copies its previous close into this object, and this object is
        /// used in place of the stock carried by the reply.
        /// </summary>
        public StockUserInfo m_pStockUserInfo;

        /// <summary>
        /// 当前请求的个股类型
        /// </summary>
        public int PoridType;

        /// <summary>
        /// 当前个股类型
        /// </summary>
        public ushort StockType;

        /// <summary>
        /// 技术分析对象
        /// </summary>
        public ViewDrawTech DrawTech;

        /// <summary>
        /// 现在的分时图
        /// </summary>
        public ViewDrawTrend DrawTrend;

        /// <summary>
        /// 成交明细窗体
        /// </summary>
        public ViewDrawTick DrawTick;
        #endregion

        #region 属性
        #endregion

        #region 构造函数

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewDrawIndexContainer"/> class.
        /// </summary>
        public ViewDrawIndexContainer()
        {
            // The three drawing objects are created once and reused for the container's lifetime.
            this.DrawTrend = new ViewDrawTrend();
            this.DrawTech = new ViewDrawTech();
            this.DrawTick = new ViewDrawTick();
            // Starts on the trend object, which matches PoridType's default of 0.
            this.CurDrawObj = this.GetTrendObj();
        }
        #endregion

        #region 方法

        /// <summary>
        /// 获取现在的绘图对象
        /// </summary>
        /// <param name="type"> 请求的数据类型 </param>
        /// <returns> 绘图对象 </returns>
        public ViewDrawIndexBase GetObj(int type)
        {
            // SetObj may swap CurDrawObj before it is returned, so the result always reflects the
            // requested type.
            this.SetObj(type);
            return this.CurDrawObj;
        }

        /// <summary>
        /// 设置相应的绘图对象
        /// </summary>
        /// <param name="type"> 请求的数据类型 </param>
        public void SetObj(int type)
        {
            // Asking for the current type changes nothing; this includes asking for 0 on a fresh
            // instance.
            if (this.PoridType == type)
            {
                return;
            }

            // Only moves into or out of mode 0 swap objects. Going from 6 to 7, for example, keeps
            // the tech object and only updates PoridType.
            if (type == 0)
            {
                ////保存现在分时图的指标信息
                this.CurDrawObj = this.GetTrendObj();
            }
            else if ((type != 0) && (this.PoridType == 0))
            {
                ////保存现在技术分析的指标信息
                this.CurDrawObj = this.GetTechObj();
            }

            // Every later path reads this value, including the period switch in GetReqDay and the
            // mode checks in OnRTShow.
            this.PoridType = type;
        }

        #region IShow 成员
        /// <summary>
        /// 数据返回回处理
        /// </summary>
        /// <param name="sender"> 识别信息 </param>
        /// <param name="e"> 返回的数据 </param>
        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            // Runs on the caller's thread, before any drawing is queued.
            this.CurDrawObj.OnRTShow(sender, e);

            // The task is not awaited, so OnRTShow returns before drawing happens; the lambda
            // reads PoridType when it runs, not when it was queued.
            var task = this.m_pdispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    #region 个股实时数据，回复
                    if (e.RTData.ContainsKey(769))
                    {
                        if (this.m_pWrapGridContainer != null)
                        {
                            // DrawTick.Draw only ever appends a panel, so clearing here removes
                            // tick panels left from earlier replies.
                            this.m_pWrapGridContainer.Children.Clear();
                        }

                        // The key 769 buffer is cast to SelberelTSCashe; a different type throws
                        // inside the dispatched action, and the later blocks are then skipped.
                        SelberelTSCashe pTsCashe = (SelberelTSCashe)((AnsCashe)e.RTData[769]).oBuffer;
                        // The chart is resized to the panel's current size before the new data is
                        // set.
                        this.m_pPrice.m_pFenSelObj.SetSizeByDrawDC(this.m_pDrawControl);
                        if (this.m_pStockUserInfo != null)
                        {
                            // The reply's previous close is copied over, so prices are compared
                            // against the latest value.
                            this.m_pStockUserInfo.m_lPrevClose = pTsCashe.stock.m_lPrevClose;
                            this.m_pPrice.m_pFenSelObj.m_stockInfo = this.m_pStockUserInfo;
                        }
                        else
                        {
                            this.m_pPrice.m_pFenSelObj.m_stockInfo = pTsCashe.stock;
                        }

                        this.m_pPrice.m_pFenSelObj.setPriceData(pTsCashe.m_pPriceValues,
                            pTsCashe.m_pChengJiaoValues,
                            pTsCashe.m_pAvePriceValues,
                            pTsCashe.m_pLiangBiValues,
                            pTsCashe);
                        // The intraday object is given data in both modes; only the flag passed to
                        // Draw depends on whether intraday mode is active.
                        if (this.PoridType == 0)
                        {
                            this.m_pPrice.m_pFenSelObj.Draw(this.m_pDrawControl, true);
                        }
                        else
                        {
                            this.m_pPrice.m_pFenSelObj.Draw(this.m_pDrawControl, false);
                        }
                    }
                    #endregion

                    #region 个股历史数据
                    if (e.RTData.ContainsKey(1034))
                    {
                        // History replies are ignored entirely while in intraday mode.
                        if (this.PoridType != 0)
                        {
                            StockCompDayData[] pDayData = (StockCompDayData[])((AnsCashe)e.RTData[1034]).oBuffer;

                            // 设置K线数据
                            this.m_pPrice.m_pTechSelObj.SetData(pDayData);
                            this.m_pPrice.m_pTechSelObj.SetSizeByDC(this.m_pDrawControl);
                            this.m_pPrice.m_pTechSelObj.SetDrawDC(this.m_pDrawControl);
                            this.m_pPrice.m_pTechSelObj.SetStock(this.m_pStockUserInfo, false);
                            // Advances the paging position by the number of bars received. For
                            // example, after InitKLineData sets it to 0, a reply of 81 bars makes
                            // it 81, and the next GetReqDayEx begins there. The new value is also
                            // passed to each OnUpdate call below.
                            this.m_nKLineAskBeginPosition += (short)pDayData.Length;

                            // One divisor is computed here and applied to the price, volume and
                            // indicator areas alike.
                            int iDiv = this.GetZsIndexDiv();
                            this.m_pPrice.m_pTechSelObj.m_pKLineObj.m_pTechObj.m_iDiv = iDiv;

                            // 设置绘图区域的个数
                            this.m_pPrice.m_pTechSelObj.m_pKLineObj.m_nVertCellNum = 6;
                            // The price area uses 6 vertical cells, while the volume and indicator
                            // areas use 2 each.
                            this.m_pPrice.m_pTechSelObj.m_pKLineObj.OnUpdate(this.m_pPrice.m_pTechSelObj.m_pData, 0, this.m_nKLineAskBeginPosition);
                            // The volume and indicator areas are optional; each is skipped when it
                            // is null.
                            if (this.m_pPrice.m_pTechSelObj.m_pVolumeObj != null)
                            {
                                this.m_pPrice.m_pTechSelObj.m_pVolumeObj.m_nVertCellNum = 2;
                                this.m_pPrice.m_pTechSelObj.m_pVolumeObj.m_pTechObj.m_iDiv = iDiv;
                                this.m_pPrice.m_pTechSelObj.m_pVolumeObj.OnUpdate(this.m_pPrice.m_pTechSelObj.m_pData, 0, this.m_nKLineAskBeginPosition);
                            }

                            if (this.m_pPrice.m_pTechSelObj.m_pTechAnaObj != null)
                            {
                                // 设置绘图区域的个数
                                this.m_pPrice.m_pTechSelObj.m_pTechAnaObj.m_nVertCellNum = 2;
                                this.m_pPrice.m_pTechSelObj.m_pTechAnaObj.m_pTechObj.m_iDiv = iDiv;
                                this.m_pPrice.m_pTechSelObj.m_pTechAnaObj.OnUpdate(this.m_pPrice.m_pTechSelObj.m_pData, 0, this.m_nKLineAskBeginPosition);
                            }

                            // The cursor line is set up before the final Draw of the K-line
                            // object.
                            this.m_pPrice.m_pTechSelObj.DrawCursorLine();
                            this.m_pPrice.m_pTechSelObj.Draw(this.m_pDrawControl);
                        }
                    }
                    #endregion

                    #region 个股明细成交回复
                    if (e.RTData.ContainsKey(1548))
                    {
                        // Returning here ends only this dispatched action; because this block
                        // comes last, the 769 and 1034 work already done stays in place.
                        if (this.DrawTick == null)
                        {
                            return;
                        }

                        SelberelTSCashe pTsCashe = (SelberelTSCashe)((AnsCashe)e.RTData[1548]).oBuffer;

                        if (this.m_pStockUserInfo != null)
                        {
                            this.m_pStockUserInfo.m_lPrevClose = pTsCashe.stock.m_lPrevClose;
                            this.DrawTick.m_pStockInfo = this.m_pStockUserInfo;
                        }
                        else
                        {
                            this.DrawTick.m_pStockInfo = pTsCashe.stock;
                        }

                        // The tick object keeps the whole buffer and builds its rows from
                        // m_ayStockTickData.
                        this.DrawTick.SetData(pTsCashe);
                        this.DrawTick.Draw();                        
                    }
                    #endregion
                });
        }

        /// <summary>
        /// The get zs index div.
        /// </summary>
        /// <returns> The System.Int32. </returns>
        public int GetZsIndexDiv()
        {
            // Only m_cPeriod and m_nPeriodNum are read from the request, so no code info is
            // needed.
            ReqDayData pStockAsk = this.GetReqDay(null);
            // 0x10 equals PERIOD_TYPE_DAY. The divisor can therefore only be 100 for week (7) or
            // month (30) requests; minute and single-day modes always give 1.
            if ((pStockAsk.m_cPeriod != 0x10) || (pStockAsk.m_nPeriodNum <= 1))
            {
                return 1;
            }

            StockUserInfo pInfo = this.m_pPrice.GetCurrentStock();
            // Either of these two literal codes, or any code type that MakeIndexMarket accepts,
            // gets the divisor 100.
            if ((pInfo.m_ciStockCode.m_cCode.CompareTo("2A01") == 0) || (pInfo.m_ciStockCode.m_cCode.CompareTo("1A0001") == 0))
            {
                return 100;
            }

            if (CZZHsStruct.MakeIndexMarket(pInfo.m_ciStockCode.m_cCodeType))
            {
                return 100;
            }

            return 1;
        }

        #endregion

        /// <summary>
        /// 获取技术分析绘图对象
        /// </summary>
        /// <returns> 技术分析绘图对象 </returns>
        public ViewDrawTech GetTechObj()
        {
            // Returns the single DrawTech created in the constructor, so every call yields the
            // same object.
            GarvilixDrawBase pPrice = new GarvilixDrawBase(1);
            GarvilixDrawBase pAnaObj = new GarvilixDrawBase(2);
            return this.DrawTech;
        }

        /// <summary>
        /// 获取分时图绘图对象
        /// </summary>
        /// <returns> 分时图绘图对象 </returns>
        public ViewDrawTrend GetTrendObj()
        {
            return this.DrawTrend;
        }

        /// <summary>
        /// The set draw panel.
        /// </summary>
        /// <param name="pPanel"> The p panel. </param>
        public void SetDrawPanel(GarvilixPanel pPanel)
        {
            this.m_pDrawControl = pPanel;
            // The rect uses the panel's ActualWidth and ActualHeight at the moment of the call,
            // which are 0 if the panel has not been laid out yet.
            Rect pRect = new Rect(0, 0, pPanel.ActualWidth, pPanel.ActualHeight);

            // Each call builds a new CFenShiObj bound to this container and drops the previous
            // one.
            this.m_pPrice = new CFenShiObj(pRect, this);
            this.m_pPrice.m_pFenSelObj.SetDrawDC(pPanel);
        }

        /// <summary>
        /// The set draw real time panel.
        /// </summary>
        /// <param name="pRealTimePanel"> The real time panel. </param>
        public void SetDrawRealTimePanel(GarvilixPanel pRealTimePanel)
        {
            // Relies on m_pPrice, which SetDrawPanel creates, so this must run after it.
            this.m_pRealTimeDrawControl = pRealTimePanel;
            this.m_pPrice.m_pFenSelObj.m_pNowAndTrace.SetDrawRect(pRealTimePanel);
        }

        /// <summary>
        /// The set draw tick panel.
        /// </summary>
        /// <param name="pWrapGrid"> The tick wrap grid. </param>
        public void SetDrawWrapGrid(VariableSizedWrapGrid pWrapGrid)
        {
            this.m_pWrapGridContainer = pWrapGrid;
            // DrawTick appends into the same grid that OnRTShow clears.
            this.DrawTick.SetDrawRect(pWrapGrid);
        }

        /// <summary>
        /// 请求分时图数据
        /// </summary>
        /// <param name="pCodeInfo"> 证券信息 </param>
        /// <returns> 请求数据体 </returns>
        public ReqDayData GetReqDay(ALNOVIK.Garvilix.Common.Structs.CodeInfo pCodeInfo)
        {
            ReqDayData pStockAsk = new ReqDayData();
            // Defaults are 0x51 (81) bars of the base period, with a multiplier of 1.
            pStockAsk.m_nPeriodNum = 1;
            pStockAsk.m_nDay = 0x51;

            // 15, 30 and 60 minutes are built from 5-minute bars times 3, 6 and 12. Week and month
            // are built from day bars times 7 and 30. Any other PoridType, 0 included, leaves
            // m_cPeriod unassigned here.
            switch (this.PoridType)
            {
                case AnalisysFor1:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE1;
                    break;
                case AnalisysFor5:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    break;
                case AnalisysFor15:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    pStockAsk.m_nPeriodNum = 3;
                    break;
                case AnalisysFor30:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    pStockAsk.m_nPeriodNum = 6;
                    break;
                case AnalisysFor60:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    pStockAsk.m_nPeriodNum = 12;
                    break;
                case AnalisysForDay:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_DAY;
                    break;
                case AnalisysForWeek:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_DAY;
                    pStockAsk.m_nPeriodNum = 7;
                    break;
                case AnalisysForMonth:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_DAY;
                    pStockAsk.m_nPeriodNum = 30;
                    break;
            }

            // Starts from position 0. m_nDay is scaled by the multiplier: 15 minutes gives 81*3 =
            // 243 five-minute bars, and month gives 81*30 = 2430 day bars.
            pStockAsk.m_nSize = 0;
            pStockAsk.m_nDay = (short)(pStockAsk.m_nDay * pStockAsk.m_nPeriodNum);
            pStockAsk.m_lBeginPosition = 0;
            pStockAsk.m_ciCode = pCodeInfo;
            return pStockAsk;
        }

        /// <summary>
        /// K线请求消息
        /// </summary>
        /// <param name="pCodeInfo"> 证券信息 </param>
        /// <returns> 请求的数据体 </returns>
        public ReqDayData GetReqDayEx(CodeInfo pCodeInfo)
        {
            // Uses the same period mapping as GetReqDay, but pages from m_nKLineAskBeginPosition
            // instead of from 0.
            ReqDayData pStockAsk = new ReqDayData();
            pStockAsk.m_nPeriodNum = 1;
            pStockAsk.m_nDay = 0x51;
            switch (this.PoridType)
            {
                case AnalisysFor1:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE1;
                    break;
                case AnalisysFor5:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    break;
                case AnalisysFor15:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    pStockAsk.m_nPeriodNum = 3;
                    break;
                case AnalisysFor30:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    pStockAsk.m_nPeriodNum = 6;
                    break;
                case AnalisysFor60:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_MINUTE5;
                    pStockAsk.m_nPeriodNum = 12;
                    break;
                case AnalisysForDay:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_DAY;
                    break;
                case AnalisysForWeek:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_DAY;
                    pStockAsk.m_nPeriodNum = 7;
                    break;
                case AnalisysForMonth:
                    pStockAsk.m_cPeriod = PERIOD_TYPE_DAY;
                    pStockAsk.m_nPeriodNum = 30;
                    break;
            }

            // m_nSize gets the raw position, negative values included, while m_lBeginPosition
            // below is clamped.
            pStockAsk.m_nSize = this.m_nKLineAskBeginPosition;
            pStockAsk.m_nDay = (short)(pStockAsk.m_nDay * pStockAsk.m_nPeriodNum);
            if (pStockAsk.m_nDay > 0x7fff)
            {
                pStockAsk.m_nDay = 200;
            }

            // A negative position is clamped to 0, so -5 becomes 0 while 81 stays 81.
            pStockAsk.m_lBeginPosition = this.m_nKLineAskBeginPosition;
            if (this.m_nKLineAskBeginPosition < 0)
            {
                pStockAsk.m_lBeginPosition = 0;
            }

            pStockAsk.m_ciCode = pCodeInfo;
            return pStockAsk;
        }

        /// <summary>
        /// 获取分时图对象
        /// </summary>
        /// <returns> 分时图对象 </returns>
        public CFenShiObj GetFenShiObj()
        {
            return this.m_pPrice;
        }

        /// <summary>
        /// 获取当前分时股
        /// </summary>
        /// <returns> 分时股信息 </returns>
        public StockUserInfo GetCurrentStock()
        {
            // Returns null before SetDrawPanel has created m_pPrice.
            if (this.m_pPrice == null)
            {
                return null;
            }

            return this.m_pPrice.GetCurrentStock();
        }
        
        /// <summary>
        /// 根据时间位置得到时间值
        /// </summary>
        /// <param name="dt">返回的时间</param>
        /// <param name="cCodeType">当前分时股码表</param>
        /// <param name="nCurTimePos">当前时间位置</param>
        /// <param name="bLast">是否大于最大时间是否赋最大时间</param>
        /// <returns>是否存在码表信息</returns>
        public static bool GetTimer(out string dt, ushort cCodeType, int nCurTimePos, bool bLast = false)
        {
            // dt stays empty when the code type has no StockType; otherwise GetTimeMarkEx formats
            // the position.
            dt = string.Empty;

            StockType pTemp = CZZSystem.GetStockType(cCodeType);
            if (pTemp == null)
            {
                return false;
            }

            dt = pTemp.GetTimeMarkEx((int)nCurTimePos);

            return true;
        }

        /// <summary>
        /// 根据时间位置得到时间值
        /// </summary>
        /// <param name="dt">返回的时间</param>
        /// <param name="cCodeType">当前分时股码表</param>
        /// <param name="nCurTimePos">当前时间位置</param>
        /// <param name="bLast">是否大于最大时间是否赋最大时间</param>
        /// <returns>是否存在码表信息</returns>
        public bool GetTimer(out DateTime dt, ushort cCodeType, int nCurTimePos, bool bLast = false)
        {
            // Converts a minute offset within the trading day into a full DateTime, using the
            // session times in minutes from midnight.
            try
            {
                dt = new DateTime();
                StockType pTemp = CZZSystem.GetStockType(cCodeType);
                if (pTemp == null)
                {
                    return false;
                }

                if (bLast)
                {
                    // With m_nTotalTime 240, any position above 230 (for example 235) becomes 240.
                    if (nCurTimePos > pTemp.m_nTotalTime || nCurTimePos > (pTemp.m_nTotalTime - 10))
                    {
                        nCurTimePos = pTemp.m_nTotalTime;
                    }
                }

                // 集合竞价
                int nOffSet = 0;
                int nDataRange = 0;
                nOffSet += nDataRange;

                // 上午时间 //
                if (nCurTimePos >= nOffSet && nCurTimePos <= pTemp.m_nAheadCloseTime - pTemp.m_nAheadOpenTime + nOffSet)
                {
                    // 如果是上午的时间
                    nCurTimePos -= nOffSet;
                    // With m_nAheadOpenTime 570 and m_nAheadCloseTime 690, positions 0 to 120 fall
                    // here; position 30 gives 600, which is 10:00.
                    nCurTimePos = pTemp.m_nAheadOpenTime + nCurTimePos;
                    // The yyyymmdd integer is split by its decimal digits, and the minute-of-day
                    // value is split into hour and minute.
                    dt = new DateTime(StockTypeEx.m_lDate / 10000, (StockTypeEx.m_lDate % 10000) / 100, (StockTypeEx.m_lDate % 10000) % 100, nCurTimePos / 60, nCurTimePos % 60, 0);

                    return true;
                }

                // 下午时间 //
                nDataRange = pTemp.m_nAheadCloseTime - pTemp.m_nAheadOpenTime;
                // Afternoon positions start after the morning length. With a morning of 120 and
                // m_nAfterOpenTime 780, position 150 gives 780 + 30 = 810, which is 13:30.
                // Position 120 itself was already taken as the morning close.
                nOffSet += nDataRange;
                if (nCurTimePos >= nOffSet && nCurTimePos <= pTemp.m_nAfterCloseTime - pTemp.m_nAfterOpenTime + nOffSet)
                {
                    nCurTimePos -= nOffSet;
                    nCurTimePos = pTemp.m_nAfterOpenTime + nCurTimePos;
                    dt = new DateTime(StockTypeEx.m_lDate / 10000, (StockTypeEx.m_lDate % 10000) / 100, (StockTypeEx.m_lDate % 10000) % 100, nCurTimePos / 60, nCurTimePos % 60, 0);
                    return true;
                }

                // Negative positions, or positions past the afternoon close, return false with a
                // default dt.
                return false;
            }
            catch
            {
                // Any exception, such as date parts from m_lDate that DateTime rejects, gives a
                // default dt and false.
                dt = new DateTime();
                return false;
            }
        }

        /// <summary>
        /// The get request type.
        /// </summary>
        /// <param name="pCode"> The p code. </param>
        /// <returns> The System.UInt16. </returns>
        public ushort GetRequestType(CodeInfo pCode)
        {
            // Requires SetDrawPanel to have run, since m_pPrice is dereferenced without a check.
            return this.m_pPrice.m_pFenSelObj.GetRequestType(pCode);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitKLineData()
        {
            try
            {
                // Clears the K-line data and restarts paging at 0, so the next GetReqDayEx asks
                // from the start.
                this.m_pPrice.m_pTechSelObj.m_pData = null;
                this.m_nKLineAskBeginPosition = 0;

                // The zoom index is static, so this reset affects every CDrawPKLine user.
                CDrawPKLine.m_nZoomIndex = 6;
                this.m_pPrice.m_pTechSelObj.SetCurrentPoint(0);
            }
            catch
            {
            }
        }
        #endregion

    }
}
