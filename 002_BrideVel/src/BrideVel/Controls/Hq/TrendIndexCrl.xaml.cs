/*
 * Draws an intraday trend chart or a K-line chart for one stock code in DrawPanel, using data
 * fetched from the quote server. ReqTech builds a request from the current page type, period,
 * adjustment mode and position window, then sends it tagged with this control's hash code.
 * OnRecvData moves each reply onto the UI dispatcher, where OnRecvDataReal parses it, replaces the
 * GarvilixTrendDraw, redraws, and can rebuild a real-time panel inside the supplied wrap grid.
 * Taps on the period buttons, the adjustment menu and the quota popup all pass through
 * OnButtonTapped. That handler updates state, resets the window and requests again, while zoom
 * events slide the window by m_nReqMaxCount. Loading registers the hash code for refresh;
 * unloading or navigating away clears the session cache for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Draws;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.UI.View;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Animation;

// Note: MS 分时成交
namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    public sealed partial class TrendIndexCrl : GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// Signature for OnShowTrend; the bool is the value of m_bNeedRecoveryScrollBar at the
        /// moment a reply has finished drawing.
        /// </summary>
        public delegate void EventHandler(bool bValue);

        /// <summary>
        /// Parameterless signature for OnRefreshSort, which is raised whenever the real-time drawer
        /// raises its own OnRefreshSort.
        /// </summary>
        public delegate void EventHandlerWlz();

        /// <summary>
        /// 分时层设置页面
        /// </summary>
        private GarvilixTrendDraw pTrendDraw;

        /// <summary>
        /// 实时成交
        /// </summary>
        private GarvilixDrawRealTime m_pDrawRealTime;

        /// <summary>
        /// 股票代码
        /// </summary>
        private String m_StockCode = String.Empty;

        /// <summary>
        /// 周期类型
        /// </summary>
        private int m_nPoridType = 6;

        /// <summary>
        /// K线类型
        /// </summary>
        private int m_nTechType = 22;

        /// <summary>
        /// 0=不复权,1=前复权,2=后复权
        /// </summary>
        private int m_nKLineChuQuan = 0;

        /// <summary>
        /// 页面Type
        /// </summary>
        private PageType m_pCurrentPageType = PageType.TIME_LINE_PAGE;

        /// <summary>
        /// 每次请求数据的个数
        /// </summary>
        private int m_nReqMaxCount = 81;

        /// <summary>
        /// 请求开始位置
        /// </summary>
        private int m_nStartPos = 0;

        /// <summary>
        /// 请求结束位置
        /// </summary>
        private int m_nEndPos = 81;

        /// <summary>
        /// 显示切换事件
        /// </summary>
        public event EventHandler OnShowTrend;

        /// <summary>
        /// ,显示类型有改变
        /// </summary>
        public event EventHandlerWlz OnRefreshSort;

        /// <summary>
        /// 是否需要请求数据,切换周期点击按钮的时候用到
        /// </summary>
        private bool m_bIsReqData = false;

        /// <summary>
        /// 是否需要恢复滚动条
        /// </summary>
        public bool m_bNeedRecoveryScrollBar = false;

        /// <summary>
        /// 实时成交控件 
        /// </summary>
        public GarvilixPanel m_pRealTimeDrawControl;

        /// <summary>
        /// 实时成交控件父容器
        /// </summary>
        public VariableSizedWrapGrid m_pWrapGridContainer;

        /// <summary>
        /// The caller supplies the real-time panel and its wrap-grid parent, which this control
        /// fills and empties itself. The constructor sends no request; the first request goes out
        /// from OnLoaded or IniData.
        /// </summary>
        public TrendIndexCrl(string stockCode, GarvilixPanel pRealTimeDraw, VariableSizedWrapGrid pWrapGridContainer)
        {
            // Must run first: DrawPanelTypeStackPanel, PopupContainer and the other named XAML
            // elements used below only exist after it.
            InitializeComponent();

            // Both references are kept only so that later replies carrying account data can place
            // real-time panels into them and remove old ones.
            this.m_pRealTimeDrawControl = pRealTimeDraw;
            this.m_pWrapGridContainer = pWrapGridContainer;

            this.m_StockCode = stockCode;

            // Highlights the first button in the type strip to match the default TIME_LINE_PAGE
            // page type, before any tap has happened.
            SetButtonBackground();

            if (this.PopupContainer != null)
            {
                // Quota selections from the popup reuse the period-button handler, so they are
                // dispatched by the sender's Tag like any other button; a tag above 11 becomes the
                // new technical indicator type.
                this.PopupContainer.OnSelectQuotaChanged += OnButtonTapped;
            }
        }

        /// <summary>
        ///  重新初始化并请求数据
        /// </summary>
        public void IniData(string stockCode, bool bNeedRecoveryScrollBar)
        {
            // Dropping the cached K data means the next "64" reply cannot be merged with bars from
            // the previous stock, because the merge in OnRecvDataReal requires m_pKData to be
            // non-null.
            if (this.pTrendDraw != null)
            {
                this.pTrendDraw.m_pKData = null;
            }

            // Puts the adjustment mode and the 81-item request window back to their starting
            // values, so a new stock always opens unadjusted at position 0.
            m_nKLineChuQuan = 0;
            m_nReqMaxCount = 81;
            this.m_nStartPos = 0;
            this.m_nEndPos = 81;
            m_bIsReqData = false;
            this.m_StockCode = stockCode;
            // A one-shot flag: only the first reply drawn after this call reports it through
            // OnShowTrend, and the flag is cleared after that.
            this.m_bNeedRecoveryScrollBar = bNeedRecoveryScrollBar;

            // Requests data for whatever page type was last selected; IniData does not reset the
            // page type or the period.
            ReqTech();
        }

        /// <summary>
        /// OnLoaded 初始化调用
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            // Registers for page refresh under the same hash code that ReqTech puts into
            // ParentHashCode. Only OnNavigatedFrom removes this registration; OnUnloaded does not.
            CZZSystem.Instance.AddRefreshHashCode(this.GetHashCode());

            // The first request is sent on load. If IniData is also called after loading, a second
            // request goes out.
            ReqTech();
        }

        /// <summary>
        ///  Unloaded 时去掉哈希码
        /// </summary>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // 加这行是为了要去掉注册的哈希码.这个和OnNavigatedFrom不同,因为这个可以作为节点中使用,NavigatedFrom则不行
            base.OnUnloaded(sender, e);

            // Only the session cache entry for this hash code is removed here; the refresh
            // registration made in OnLoaded stays until OnNavigatedFrom runs.
            JySessionMgt.DelCashe(this.GetHashCode());
        }

        /// <summary>
        /// Call this when the hosting page navigates away, so that both the refresh registration
        /// and the cached session data for this control are released.
        /// </summary>
        public void OnNavigatedFrom()
        {
            CZZSystem.Instance.DelRefreshHashCode(this.GetHashCode());

            JySessionMgt.DelCashe(this.GetHashCode()); // 这个去掉缓存
        }

        /// <summary>
        /// 请求分时层数据
        /// </summary>
        private async void ReqTech()
        {
            // Marks that a K-line reply is pending. The "64" branch of OnRecvDataReal merges with
            // existing bars only while this flag is set, and clears it once the merge is done.
            this.m_bIsReqData = true;

            GarvilixReqHqBuildEx pTech = new GarvilixReqHqBuildEx((short) 2011);

            // Only the two chart page types send a request. Any other value of m_pCurrentPageType
            // sends a request with neither GetTrend nor GetTech applied.
            switch (this.m_pCurrentPageType)
            {
                case PageType.TIME_LINE_PAGE:
                {
                    // The string "20109" here must match the action checked in OnRecvDataReal. If
                    // it changes, the reply is dropped by the action filter.
                    pTech.GetTrend(m_StockCode, 0, "0", 1, "20109", (short) 2011);
                }
                    break;
                case PageType.KDAY_PAGE_DRAW:
                {
                    // Turns the stored period type into the sequential period index that the
                    // request expects. For example, a tap on the button tagged 3 stores period
                    // type 3, which maps here to index 2; the default type 6 maps to 0. An
                    // unlisted value leaves the index at 0.
                    int nPeriod = 0;
                    switch (this.m_nPoridType)
                    {
                        case 6:
                            nPeriod = 0;
                            break;
                        case 2:
                            nPeriod = 1;
                            break;
                        case 3:
                            nPeriod = 2;
                            break;
                        case 4:
                            nPeriod = 3;
                            break;
                        case 5:
                            nPeriod = 4;
                            break;
                        case 7:
                            nPeriod = 5;
                            break;
                        case 8:
                            nPeriod = 6;
                            break;
                        case 9:
                            nPeriod = 7;
                            break;
                    }

                    // Sends the current window (m_nStartPos to m_nEndPos) and the adjustment mode.
                    // The "64" string must match the second case in OnRecvDataReal.
                    pTech.GetTech(m_StockCode, this.m_nStartPos, this.m_nEndPos, nPeriod, 1, 0, m_nKLineChuQuan, "0", "0", "0"
                        , 1, "64", (short) 2011);
                }
                    break;
            }

            // The refresh mode is read from the global system setting at send time, so a change to
            // that setting applies from the next request.
            pTech.m_sRequestData.RefreshType = CZZSystem.Instance.m_HQPageRefresh;
            // Ties the reply and the cache entry to this instance; the same hash code is used for
            // refresh registration and for the DelCashe calls.
            pTech.m_sRequestData.ParentHashCode = this.GetHashCode();

            await JySessionMgt.SendDataAsync(pTech.m_sRequestData, true);
        }

        /// <summary>
        /// Passes the reply to the UI dispatcher because OnRecvDataReal creates, adds and removes
        /// XAML elements, and that must happen on the UI thread.
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            base.OnRecvData(sender, e);

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => OnRecvDataReal(sender, e));
        }

        /// <summary>
        /// Parses one server reply and redraws. Replies with an action other than "20109" (trend)
        /// or "64" (K-line) are ignored. Any exception thrown inside is swallowed by the empty
        /// catch, which leaves the previous drawing in place.
        /// </summary>
        private void OnRecvDataReal(object sender, AsyncJySessionEventArgs e)
        {
            try
            {
                string sSpecialContents = string.Empty;

                GarvilixJYAnaParseData garvilixJYAnaParseData = e.AnaParseData;
                int nErrorno = garvilixJYAnaParseData.GetErrorNo();
                string action = garvilixJYAnaParseData.GetAction();

                // The filter runs before the error check, so error replies for unrelated actions
                // never show a dialog.
                if (action != "20109" &&
                    action != "64")
                {
                    return;
                }

                sSpecialContents = garvilixJYAnaParseData.GetErrorMessage();

                // A dialog is shown only when the error number is negative and a message is
                // present. A negative number with a blank message falls through to parsing.
                if (nErrorno < 0 && !string.IsNullOrWhiteSpace(sSpecialContents))
                {
                    var locMessageDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                    locMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, sSpecialContents);

                    return;
                }

                // Runs before every GetMapValueByKey and m_pValueBytesMap lookup below, so it must
                // stay ahead of them.
                garvilixJYAnaParseData.GetGridValueEX(null, "|");
                string key = String.Empty;

                // Stays 0 in the K-line branch when the reply carries no StockType value.
                short stockType = 0;
                switch (action)
                {
                    case "20109":
                        {
                            // MaxCount sets the array capacity and becomes m_nShowCount, while
                            // nOperCount counts the records actually read and becomes
                            // m_nVacteShowCount. A missing MaxCount gives 0-length arrays.
                            int nMaxCount = GarvilixConverter.StringToInt32(garvilixJYAnaParseData.GetMapValueByKey("MaxCount"), 0);
                            int nOperCount = 0;
                            TrendFSBinData trendFSBinData = new TrendFSBinData();
                            double[] arrPrice = new double[nMaxCount];
                            double[] arrAvgPrice = new double[nMaxCount];
                            long[] arrVol = new long[nMaxCount];
                            string[] sRealTimeDatas = null;

                            // Without BinData, a freshly constructed TrendFSBinData supplies
                            // Consult, Decimal, Units and PreColse.
                            if (garvilixJYAnaParseData.m_pValueBytesMap.ContainsKey("BinData"))
                            {
                                byte[] sSpecialContentsBtyes = garvilixJYAnaParseData.m_pValueBytesMap["BinData"];
                                trendFSBinData = new TrendFSBinData();
                                trendFSBinData.ReadData(sSpecialContentsBtyes);
                            }

                            // Grid holds fixed 12-byte records: price, average price and volume,
                            // each a 4-byte integer. Both prices are shifted by the header's
                            // Consult value. For example, 36 bytes give three records, and offset
                            // reaches 36 after the third one, which ends the loop with nOperCount
                            // = 3.
                            if (garvilixJYAnaParseData.m_pValueBytesMap.ContainsKey("Grid"))
                            {
                                byte[] StockBasicData = garvilixJYAnaParseData.m_pValueBytesMap["Grid"];
                                int offset = 0;
                                for (int i = 0; i < StockBasicData.Length; i++)
                                {
                                    // The raw value is stored relative to Consult. For example, a
                                    // raw 150 with Consult 1000 yields a price of 1150.
                                    arrPrice[i] = GarvilixConverter.BytesToInt32(StockBasicData, offset) + trendFSBinData.Consult;
                                    offset += 4;

                                    arrAvgPrice[i] = GarvilixConverter.BytesToInt32(StockBasicData, offset) + trendFSBinData.Consult;
                                    offset += 4;

                                    arrVol[i] = GarvilixConverter.BytesToInt32(StockBasicData, offset);
                                    offset += 4;

                                    nOperCount++;

                                    // This check ends the loop, because i counts records while the
                                    // loop bound is the byte length.
                                    if (offset >= StockBasicData.Length)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Text map keys are looked up in lower case, while the byte map
                            // (BinData, Grid, WTAccount) is keyed with its original casing.
                            key = "begindate";
                            string beginDate = garvilixJYAnaParseData.GetMapValueByKey(key.ToLower());

                            if (!String.IsNullOrWhiteSpace(beginDate))
                            {
                                // Empty pieces are dropped, so "a||b" gives two entries. If the
                                // value is blank, sRealTimeDatas stays null and SetData receives
                                // null.
                                sRealTimeDatas = beginDate.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            }

                            key = "StockType";
                            stockType = GarvilixConverter.StringToShort(garvilixJYAnaParseData.GetMapValueByKey(key.ToLower()));

                            // A new drawer replaces the previous one on every trend reply, so any
                            // K-line data held by the old drawer is discarded.
                            this.pTrendDraw = new GarvilixTrendDraw(stockType, PageType.TIME_LINE_PAGE);
                            this.pTrendDraw.OpenQuota += OnOpenQuota;

                            // The drawer receives both counts: the full capacity from MaxCount and
                            // the number of points actually filled.
                            this.pTrendDraw.m_nShowCount = nMaxCount;
                            this.pTrendDraw.m_nVacteShowCount = nOperCount;

                            this.pTrendDraw.SetData(arrPrice, arrAvgPrice, arrVol, nOperCount, trendFSBinData.Decimal,
                                trendFSBinData.Units, sRealTimeDatas, (double) trendFSBinData.PreColse);
                            // The size is taken from DrawPanel before drawing, so the drawing
                            // matches the panel's current layout.
                            this.pTrendDraw.SetSizeByDrawDC(this.DrawPanel);

                            this.pTrendDraw.Draw(this.DrawPanel);

                            key = "AccountIndex";
                            // Missing AccountIndex defaults to -1, so the real-time panel is
                            // rebuilt only when the reply reports an index above 0 and also
                            // carries WTAccount bytes.
                            int nAccountIndex = GarvilixConverter.StringToInt32(garvilixJYAnaParseData.GetMapValueByKey(key.ToLower()), -1);
                            if (nAccountIndex > 0)
                            {
                                MSRealTime newRealTime = new MSRealTime();

                                key = "WTAccount";
                                if (garvilixJYAnaParseData.m_pValueBytesMap.ContainsKey(key))
                                {
                                    byte[] sSeverTypeTime = garvilixJYAnaParseData.m_pValueBytesMap[key];

                                    int offset = 0;

                                    newRealTime.ReadData(sSeverTypeTime, offset);

                                    // The old drawer's panels are taken out of the wrap grid
                                    // first; otherwise each reply would stack another copy of the
                                    // trade panels.
                                    if (this.m_pDrawRealTime != null)
                                    {
                                        if (this.m_pWrapGridContainer.Children.Contains(this.m_pDrawRealTime.m_pTradePanel))
                                        {
                                            this.m_pWrapGridContainer.Children.Remove(this.m_pDrawRealTime.m_pTradePanel);
                                        }

                                        if (this.m_pWrapGridContainer.Children.Contains(this.m_pDrawRealTime.m_pOtherRealTimePanel))
                                        {
                                            this.m_pWrapGridContainer.Children.Remove(this.m_pDrawRealTime.m_pOtherRealTimePanel);
                                        }
                                    }

                                    this.m_pDrawRealTime = new GarvilixDrawRealTime();
                                    this.m_pDrawRealTime.OnRefreshSort += OnReFreshSort;
                                    // The drawer is given the window's dispatcher so that its own
                                    // updates can be posted to the UI thread.
                                    this.m_pDrawRealTime.m_pdispatcher = Windows.UI.Xaml.Window.Current.Dispatcher;
                                    this.m_pDrawRealTime.SetData(newRealTime);
                                    // Places the new panels using the panel and wrap grid passed
                                    // to the constructor.
                                    this.m_pDrawRealTime.SetDrawRect(this.m_pRealTimeDrawControl, this.m_pWrapGridContainer);
                                    this.m_pDrawRealTime.Draw();
                                }
                            }

                            if (this.OnShowTrend != null)
                            {
                                // Subscribers learn that a trend chart is ready, and whether they
                                // should restore their scroll position.
                                this.OnShowTrend(m_bNeedRecoveryScrollBar);
                            }

                            // Cleared after the first drawn reply, so later refreshes report
                            // false.
                            m_bNeedRecoveryScrollBar = false;
                        }
                        break;
                    case "64":
                        {
                            TrendTeachBinData trendFDTeachBinData = new TrendTeachBinData();
                            int p = 0;
                            // For K-line replies, the number of records is taken from the
                            // error-number field. The Grid loop reads up to that many entries.
                            int nShowCount = garvilixJYAnaParseData.GetErrorNo();
                            key = "begindate";
                            string beginDate = garvilixJYAnaParseData.GetMapValueByKey(key.ToLower());
                            key = "enddate";
                            string endDate = garvilixJYAnaParseData.GetMapValueByKey(key.ToLower());
                            var fields = new StockCompDayData[nShowCount];

                            key = "Grid";
                            if (garvilixJYAnaParseData.m_pValueBytesMap.ContainsKey(key))
                            {
                                byte[] StockBasicData = garvilixJYAnaParseData.m_pValueBytesMap[key];

                                // ReadDataNew returns the next read offset, or a negative value to
                                // stop. When it stops, the remaining slots in fields stay null.
                                for (int i = 0; i < nShowCount; i++)
                                {
                                    fields[i] = new StockCompDayData();

                                    p = StockCompDayData.ReadDataNew(fields[i], StockBasicData, p);

                                    if (p < 0)
                                    {
                                        break;
                                    }
                                }
                            }

                            key = "BinData";
                            if (garvilixJYAnaParseData.m_pValueBytesMap.ContainsKey(key))
                            {
                                byte[] SeverData = garvilixJYAnaParseData.m_pValueBytesMap[key];
                                trendFDTeachBinData = new TrendTeachBinData();
                                trendFDTeachBinData.ReadData(SeverData);
                            }

                            key = "StockType";
                            // StockType is read only when the key exists; otherwise the 0 set at
                            // the top of the method is kept.
                            if (garvilixJYAnaParseData.IsContainKey(key.ToLower()))
                            {
                                stockType = GarvilixConverter.StringToShort(garvilixJYAnaParseData.GetMapValueByKey(key.ToLower()));
                            }

                            StockCompDayData[] arrData = fields;

							// 以下是为了切换的数据衔接
                            int nVactCount = arrData.Length;
                            // By default the view covers the new batch alone: count and end
                            // position equal its length, and the start is 0.
                            int nVactEndPos = arrData.Length;
                            int nVactStartPos = 0;
                            bool bZoomInOut = false;
                            // Merging happens only when a request is pending and the previous
                            // drawer still holds K data. A zoom or period tap keeps that data, but
                            // IniData clears it.
                            if (m_bIsReqData && this.pTrendDraw != null && this.pTrendDraw.m_pKData != null)
                            {
                                // The previous drawer's view position and zoom state are carried
                                // over, so the chart does not jump back to the start when more
                                // bars arrive.
                                nVactCount = this.pTrendDraw.m_nVacteShowCount;
                                nVactEndPos = this.pTrendDraw.m_nKLineEndPos;
                                nVactStartPos = this.pTrendDraw.m_nKLineStartPos;
                                bZoomInOut = this.pTrendDraw.m_bIsZoomInOut;
                                // The new batch comes first and the bars already held follow it.
                                // For example, 81 new records plus 81 existing ones give 162
                                // entries: new at 0–80, old at 81–161.
                                arrData = new StockCompDayData[this.pTrendDraw.m_pKData.Length + fields.Length];

                                for (int i = 0; i < fields.Length; i++)
                                {
                                    arrData[i] = fields[i];
                                }

                                int ldIndex = 0;
                                for (int i = fields.Length; i < (this.pTrendDraw.m_pKData.Length + fields.Length); i++)
                                {
                                    arrData[i] = this.pTrendDraw.m_pKData[ldIndex];
                                    ldIndex++;
                                }
                            }

                            // Cleared so that a later reply with no request pending starts a fresh
                            // series instead of merging again.
                            m_bIsReqData = false;

                            this.pTrendDraw = new GarvilixTrendDraw(stockType, PageType.KDAY_PAGE_DRAW);
                            this.pTrendDraw.m_nTechType = this.m_nTechType;
                            // OnZoomInOut is subscribed only for K-line drawers, so zooming only
                            // ever moves the request window on the K-line page.
                            this.pTrendDraw.OpenQuota += OnOpenQuota;
                            this.pTrendDraw.OnZoomInOut += OnZoomInOut;

							// 以下是为了切换的数据衔接
                            this.pTrendDraw.m_nKLineEndPos = nVactEndPos;
                            // These values are applied before SetData, so the drawer opens at the
                            // carried-over position. m_nShowCount is set to the size of this batch
                            // alone, even when arrData also holds merged bars.
                            this.pTrendDraw.m_nKLineStartPos = nVactStartPos;
                            this.pTrendDraw.m_nVacteShowCount = nVactCount;
                            this.pTrendDraw.m_nShowCount = nShowCount;
                            this.pTrendDraw.m_bIsZoomInOut = bZoomInOut;

                            // The begin and end dates come straight from the reply's map. Decimal
                            // places and units come from BinData, or from a default
                            // TrendTeachBinData when BinData is missing.
                            this.pTrendDraw.SetData(arrData, beginDate, endDate, trendFDTeachBinData.Decimal, trendFDTeachBinData.Units);
                            this.pTrendDraw.SetSizeByDrawDC(this.DrawPanel);

                            this.pTrendDraw.Draw(this.DrawPanel);

                            key = "AccountIndex";
                            // Same real-time panel rebuild as in the trend branch: it needs
                            // AccountIndex above 0 and WTAccount bytes, and the old panels are
                            // removed before new ones are added.
                            int nAccountIndex = GarvilixConverter.StringToInt32(garvilixJYAnaParseData.GetMapValueByKey(key.ToLower()), -1);
                            if (nAccountIndex > 0)
                            {
                                MSRealTime newRealTime = new MSRealTime();

                                key = "WTAccount";
                                if (garvilixJYAnaParseData.m_pValueBytesMap.ContainsKey(key))
                                {
                                    byte[] sAccount = garvilixJYAnaParseData.m_pValueBytesMap[key];

                                    int offset = 0;

                                    newRealTime.ReadData(sAccount, offset);

                                    if (this.m_pDrawRealTime != null)
                                    {
                                        if (this.m_pWrapGridContainer.Children.Contains(this.m_pDrawRealTime.m_pTradePanel))
                                        {
                                            this.m_pWrapGridContainer.Children.Remove(this.m_pDrawRealTime.m_pTradePanel);
                                        }

                                        if (this.m_pWrapGridContainer.Children.Contains(this.m_pDrawRealTime.m_pOtherRealTimePanel))
                                        {
                                            this.m_pWrapGridContainer.Children.Remove(this.m_pDrawRealTime.m_pOtherRealTimePanel);
                                        }
                                    }

                                    this.m_pDrawRealTime = new GarvilixDrawRealTime();
                                    this.m_pDrawRealTime.OnRefreshSort += OnReFreshSort;
                                    this.m_pDrawRealTime.m_pdispatcher = Window.Current.Dispatcher;
                                    this.m_pDrawRealTime.SetData(newRealTime);
                                    this.m_pDrawRealTime.SetDrawRect(this.m_pRealTimeDrawControl, this.m_pWrapGridContainer);
                                    this.m_pDrawRealTime.Draw();
                                }
                            }

                            // Raised after the K-line is drawn, carrying the one-shot
                            // scroll-recovery flag, which is then cleared.
                            if (this.OnShowTrend != null)
                            {
                                this.OnShowTrend(m_bNeedRecoveryScrollBar);
                            }

                            m_bNeedRecoveryScrollBar = false;
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the chart at least as wide as the button strip, then redraws the current chart at
        /// the new size. Exceptions are swallowed.
        /// </summary>
        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (this.DrawPanelTypeStackPanel.ActualWidth > this.DrawGrid.ActualWidth)
                {
                    this.DrawGrid.Width = this.DrawPanelTypeStackPanel.ActualWidth;
                }

                if (this.pTrendDraw != null)
                {
                    // Clearing the panel removes the previous drawing before redrawing, and it
                    // also removes any open adjustment menu, since that menu is a child of the
                    // same panel.
                    this.pTrendDraw.m_pDrawPanel.Children.Clear();

                    this.pTrendDraw.SetSizeByDrawDC(this.DrawPanel);

                    this.pTrendDraw.Draw(this.DrawPanel);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置背景
        /// </summary>
        private void SetButtonBackground()
        {
            // Highlights the button at index 0 and paints the others with the panel background.
            // Children that are not Buttons, or whose background is not a SolidColorBrush, are
            // skipped.
            for (int i = 0; i < this.DrawPanelTypeStackPanel.Children.Count; i++)
            {
                Button tmpButton = this.DrawPanelTypeStackPanel.Children[i] as Button;
                if (tmpButton != null)
                {
                    SolidColorBrush bgBrush = tmpButton.Background as SolidColorBrush;
                    if (bgBrush != null)
                    {
                        if (i == 0)
                        {
                            tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        }
                        else
                        {
                            tmpButton.Background = new SolidColorBrush(GarvilixColors.DrawPanelBackground);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 把其他页面设置为不是当前页面
        /// </summary>
        private void SetCurrentDrawPanelType()
        {
            // Un-highlights whichever buttons currently carry the highlight colour, so the caller
            // can then highlight only the tapped one. Buttons with any other colour are left as
            // they are.
            for (int i = 0; i < this.DrawPanelTypeStackPanel.Children.Count; i++)
            {
                Button tmpButton = this.DrawPanelTypeStackPanel.Children[i] as Button;
                if (tmpButton != null)
                {
                    SolidColorBrush bgBrush = tmpButton.Background as SolidColorBrush;
                    if (bgBrush != null && bgBrush.Color == GarvilixColors.ChangeButtonBackground)
                    {
                        tmpButton.Background = new SolidColorBrush(GarvilixColors.DrawPanelBackground);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by the drawer. Only a QuotaSelectBox is shown; null or any other element is
        /// ignored.
        /// </summary>
        private void OnOpenQuota(UIElement pControl)
        {
            if (pControl == null)
            {
                return;
            }

            var pQuotaSelectBox = pControl as QuotaSelectBox;
            if (pQuotaSelectBox == null)
            {
                return;
            }

            // Light dismiss lets a tap outside the popup close it without a selection.
            this.PopupContainer.PopupContainer.IsLightDismissEnabled = true;
            this.PopupContainer.OpenQuotaAsync(pQuotaSelectBox);
        }

        #region "开始切换分时和当日的"

        /// <summary>
        /// A single handler for the period buttons (tags 0–8), the adjustment menu (tags 9–11) and
        /// the quota popup (any other tag, stored as the technical indicator type). Every
        /// successful path ends by resetting the window and sending a new request. A null sender or
        /// a non-numeric Tag throws, and the catch swallows it, so no request is sent.
        /// </summary>
        private void OnButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                Button tmpButton = sender as Button;

                switch (int.Parse(tmpButton.Tag.ToString()))
                {
                    // Tag 0 switches to the intraday trend and hides the adjustment button; tags
                    // 1–8 switch to K-line with period types 6, 2, 3, 4, 5, 7, 8 and 9, which
                    // ReqTech maps to indices 0 through 7.
                    case 0:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(false);

                        this.m_pCurrentPageType = PageType.TIME_LINE_PAGE;
                        CanShowChuQuanButton(false);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            // IniData on the drawer receives 0 for the trend page and 1 for every
                            // K-line case below.
                            this.pTrendDraw.IniData(0);
                        }
                        break;
                    case 1:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 6;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 2:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 2;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 3:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 3;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 4:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 4;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 5:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 5;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 6:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 7;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 7:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 8;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 8:
                        SetCurrentDrawPanelType();

                        CanShowChuQuanButton(true);

                        this.m_pCurrentPageType = PageType.KDAY_PAGE_DRAW;
                        this.m_nPoridType = 9;

                        CanShowChuQuanButton(true);

                        tmpButton.Background = new SolidColorBrush(GarvilixColors.ChangeButtonBackground);
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    // Adjustment tags change only the mode sent by GetTech; the page type and
                    // period stay as they were. On the trend page, the request that follows is a
                    // trend request, which does not use this mode.
                    case 9: //< "不复权" 
                        m_nKLineChuQuan = 0;
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 10: //< "前复权" 
                        m_nKLineChuQuan = 1;
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    case 11: //< "后复权" 
                        m_nKLineChuQuan = 2;
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                    default:
                        // Any tag above 11 becomes the indicator type. The next K-line drawer
                        // takes it from m_nTechType.
                        this.m_nTechType = int.Parse(tmpButton.Tag.ToString());
                        if (this.pTrendDraw != null)
                        {
                            this.pTrendDraw.IniData(1);
                        }
                        break;
                }

                // Each selection restarts the window at position 0 with m_nReqMaxCount items, so
                // zoom history is not kept across selections.
                this.m_nStartPos = 0;
                this.m_nEndPos = this.m_nReqMaxCount;

                ReqTech();
            }
            catch
            {
            }
        }

        #endregion

        #region "开始不复权、前后复权"

        /// <summary>
        /// The button is hidden through opacity rather than visibility. It can therefore still
        /// receive taps, which is why OnChuQuanButtonTapped checks for opacity 0.
        /// </summary>
        private void CanShowChuQuanButton(bool bShow = false)
        {
            if (bShow == true)
            {
                this.ChuQuanButton.Opacity = 1;
            }
            else
            {
                this.ChuQuanButton.Opacity = 0;
            }
        }

        private void OnChuQuanButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            Button tmpButton = sender as Button;
            // A tap on the hidden (opacity 0) adjustment button is ignored, which happens on the
            // intraday trend page.
            if (tmpButton == null || tmpButton.Opacity == 0)
            {
                return;
            }

            // If a menu named ChuQuanStackPanel is already found on the drawing panel, the method
            // returns, so only one copy of the menu is built.
            StackPanel stackPanel = this.pTrendDraw.m_pDrawPanel.FindName("ChuQuanStackPanel") as StackPanel;
            if (stackPanel != null)
            {
                return;
            }

            stackPanel = new StackPanel();
            stackPanel.Background = new SolidColorBrush(Colors.Gray);
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.Width = 75;
            stackPanel.Height = 100;
            stackPanel.Name = "ChuQuanStackPanel";

            Button btn1 = new Button();
            btn1.BorderThickness = new Thickness(0);
            btn1.Content = "不复权";
            // The menu buttons carry tags 9, 10 and 11 and are wired to OnButtonTapped, which
            // turns those tags into adjustment modes 0, 1 and 2.
            btn1.Tag = "9";
            btn1.Tapped += OnButtonTapped;
            stackPanel.Children.Add(btn1);

            btn1 = new Button();
            btn1.BorderThickness = new Thickness(0);
            btn1.Tag = "10";
            btn1.Content = "前复权";
            btn1.Tapped += OnButtonTapped;
            stackPanel.Children.Add(btn1);

            btn1 = new Button();
            btn1.BorderThickness = new Thickness(0);
            btn1.Tag = "11";
            btn1.Content = "后复权";
            btn1.Tapped += OnButtonTapped;
            stackPanel.Children.Add(btn1);

            // The menu is positioned relative to the drawer's panel: 15 to the left of the
            // button's top-left corner and one menu height (100) above it. For example, a button
            // at (200, 400) gives a margin of (185, 300).
            GeneralTransform gt = tmpButton.TransformToVisual(this.pTrendDraw.m_pDrawPanel);
            Point p = gt.TransformPoint(new Point(0.0f, 0.0f));
            double x = p.X - 15;
            double y = gt.TransformPoint(new Point(0.0f, 0.0f)).Y - stackPanel.Height;

            stackPanel.Margin = new Thickness(x, y, 0, 0);

            this.pTrendDraw.m_pDrawPanel.Children.Add(stackPanel);
        }

        #endregion

        #region "开始K线层的缩放"

        /// <summary>
        /// A negative step moves the window one m_nReqMaxCount further from position 0. For
        /// example, 0–81 becomes 81–162. Any other step moves it back toward 0, and a start at or
        /// below 0 resets to 0–81, so from 0–81 it stays 0–81. Either way a new request follows,
        /// and the "64" reply merges with the bars already held.
        /// </summary>
        private void OnZoomInOut(int nStep)
        {
            if (nStep < 0)
            {
                // 拉长
                this.m_nStartPos += m_nReqMaxCount;
                this.m_nEndPos += m_nReqMaxCount;
            }
            else
            {
                this.m_nStartPos -= m_nReqMaxCount;
                this.m_nEndPos -= m_nReqMaxCount;

                if (this.m_nStartPos < 0 || this.m_nStartPos <= 0)
                {
                    this.m_nStartPos = 0;
                    this.m_nEndPos = m_nReqMaxCount;
                }
            }

            ReqTech();
        }

        #endregion

        #region "开始左右切换"

        /// <summary>
        /// The four key handlers pass the key to the current drawer and do nothing before the first
        /// reply has been drawn.
        /// </summary>
        public void OnLeftKeyDown()
        {
            if (this.pTrendDraw != null)
            {
                this.pTrendDraw.OnLeftKeyDown();
            }
        }

        public void OnRightKeyDown()
        {
            if (this.pTrendDraw != null)
            {
                this.pTrendDraw.OnRightKeyDown();
            }
        }

        public void OnUpKeyDown()
        {
            if (this.pTrendDraw != null)
            {
                this.pTrendDraw.OnUpKeyDown();
            }
        }

        public void OnDownKeyDown()
        {
            if (this.pTrendDraw != null)
            {
                this.pTrendDraw.OnDownKeyDown();
            }
        }

        #endregion

        #region "开始下拉刷新"

        /// <summary>
        /// Relays the real-time drawer's refresh signal to this control's OnRefreshSort
        /// subscribers. Nothing happens when there are no subscribers.
        /// </summary>
        private void OnReFreshSort()
        {
            if (this.OnRefreshSort != null)
            {
                this.OnRefreshSort();
            }
        }

        #endregion
    }
}
