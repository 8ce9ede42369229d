/*
 * Builds the real-time quote side panels for one security out of UWP XAML elements. The caller
 * passes a host panel and a VariableSizedWrapGrid to SetDrawRect, passes an MSRealTime snapshot to
 * SetData, and then calls Draw. Draw takes the previously built trade and other-data panels out of
 * the wrap grid, calls DrawGridNowData, and then calls each market-specific builder in turn. Each
 * builder returns at once unless the snapshot's StockType is in its own list; a builder that
 * matches rebuilds the panels and adds them back. Rows are placed by shared running top offsets,
 * which the builders reset and which DrawBuySell and DrawRealTime move down. The watchlist tap
 * handler sends an add or delete request through CGarvilixUserStockMgt, and the reply arrives in
 * OnUserStockCallback, which runs on the stored dispatcher.
 */
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.UI.View;
using System;
using System.Collections.Generic;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.StockData;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Input;

namespace ALNOVIK.Garvilix.Common.Draws
{

    public partial class GarvilixDrawRealTime
    {
        /// <summary>
        /// Running top offset that each market-specific builder resets to 5 together with the two
        /// offsets below, so every Draw starts its layout from the same origin.
        /// </summary>
        private double RealTimeRowHeight = 5;
        /// <summary>
        /// Top offset for the next label/value row written by the panel overload of DrawRealTime.
        /// Each call places its row at this value and then adds 29. With five rows the tops are 5,
        /// 34, 63, 92 and 121, and the counter ends at 150.
        /// </summary>
        private double RealTimeRowHeightEx = 5;
        /// <summary>
        /// Top offset for the next price/volume row written by DrawBuySell, which adds 30 per row.
        /// The separator step between the sell and buy blocks adds another 8.
        /// </summary>
        private double BuySellRowHeight = 5;

        /// <summary>
        /// Wrap grid that hosts the trade panel and the other-data panel. Draw removes both panels
        /// from it, and a matching builder adds fresh ones back, so its Children must not be
        /// cleared by other code that expects these two references to stay in it.
        /// </summary>
        public VariableSizedWrapGrid m_pWrapGridContainer = null;
        /// <summary>
        /// Host quote control passed to SetDrawRect. SetDrawRect gives it the real-data background,
        /// and OnUserStockCallback later searches it by name for the watchlist toggle button.
        /// </summary>
        GarvilixPanel m_pRealTimeDrawControl = null;
        /// <summary>
        /// Snapshot last passed to SetData. Every builder reads prices, volumes, decimals and
        /// previous close from it at draw time, so changing the snapshot has no visible effect
        /// until Draw runs again.
        /// </summary>
        private MSRealTime m_pRealTimeData = null;
        /// <summary>
        /// Dispatcher that OnUserStockCallback uses to run its UI work. It has to be assigned
        /// before any watchlist reply arrives, because the callback calls RunAsync on it directly.
        /// </summary>
        public CoreDispatcher m_pdispatcher = null;

        /// <summary>
        /// Holds the most recently built order-book panel so that the next Draw can find it and
        /// take it out of the wrap grid. Only the stock and HK builders replace it.
        /// </summary>
        public GarvilixPanel m_pTradePanel = null;        //五档行情
        /// <summary>
        /// Holds the most recently built summary panel, for example with total volume, order ratio
        /// and inside/outside volume. The HK, WP, futures, index and stock builders each replace
        /// it, and Draw removes it before rebuilding.
        /// </summary>
        public GarvilixPanel m_pOtherRealTimePanel = null;//其他行情数据

        /// <summary>
        /// Parameterless delegate used for the refresh notification below.
        /// </summary>
        public delegate void EventHandlerWlz();
        /// <summary>
        /// Raised at the end of OnUserStockCallback, on the dispatcher thread, after the watchlist
        /// toggle has been flipped. It is raised only when at least one handler is attached.
        /// </summary>
        public event EventHandlerWlz OnRefreshSort; 

        /// <summary>
        /// Stores the host panel and the wrap grid that Draw needs. Both must be set before Draw
        /// does anything, because Draw returns early while either is null.
        /// </summary>
        public void SetDrawRect(GarvilixPanel pRealTimePanel, VariableSizedWrapGrid pOtherRealTimeControl)
        {

            // Any exception in this block is swallowed. If setting Background on a null host panel
            // throws, the assignment of the wrap grid below never runs, and Draw keeps returning
            // early.
            try
            {
                m_pRealTimeDrawControl = pRealTimePanel;

                // The background is set before the wrap grid is stored, so a failure here also
                // leaves m_pWrapGridContainer unset.
                m_pRealTimeDrawControl.Background = new SolidColorBrush(GarvilixColors.RealDataBackground); ;
                m_pWrapGridContainer = pOtherRealTimeControl;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only stores the snapshot reference and does not redraw; the caller must call Draw
        /// afterwards to show the new data.
        /// </summary>
        public void SetData(MSRealTime pData)
        {
            m_pRealTimeData = pData;
        }

        /// <summary>
        /// Rebuilds the side panels from the current snapshot. Every builder below is called each
        /// time, and each one decides for itself, from StockType, whether it has anything to draw.
        /// </summary>
        public void Draw()
        {
            // Without all three, the builders would dereference null when they read the data or
            // add panels, so nothing is drawn until SetDrawRect and SetData have both supplied
            // values.
            if (m_pRealTimeDrawControl == null || m_pRealTimeData == null || m_pWrapGridContainer == null)
                return;

            byte stockType = m_pRealTimeData.StockType;
            // The builders create new panel instances each time, so the old ones have to be
            // removed first or they would pile up in the wrap grid. The Contains checks make this
            // step harmless when a field is still null or its panel was already removed.
            if (m_pWrapGridContainer.Children.Contains(m_pTradePanel))
                m_pWrapGridContainer.Children.Remove(m_pTradePanel);
            if (m_pWrapGridContainer.Children.Contains(m_pOtherRealTimePanel))
                m_pWrapGridContainer.Children.Remove(m_pOtherRealTimePanel);

            // The calls run in a fixed order. A builder whose type list holds the current
            // StockType adds its panels to the wrap grid in the order it builds them, and the
            // others return without touching anything.
            DrawGridNowData(stockType);
            DrawGridNowDataForeignNew(stockType);
            DrawGridNowDataHKNew(stockType);
            DrawGridNowDataWPNew(stockType);
            DrawGridNowDataFuturesNew(stockType);
            DrawGridNowDataIndexNew(stockType);
            DrawGridNowDataStockNew(stockType);
        }

        /// <summary>
        /// Takes effect only when StockType is one of the three listed market values; for any other
        /// type it returns before touching the row offsets.
        /// </summary>
        public virtual void DrawGridNowDataForeignNew(byte stocktype)
        {
            // The enum values are cast to int and compared with the byte StockType, so the byte is
            // widened before the comparison.
            if (stocktype != (int)MarketDataSet.UK_Stk && stocktype != (int)MarketDataSet.N_Stk && stocktype != (int)MarketDataSet.ZJK_Stk)
                return;

            RealTimeRowHeight = 5;
            BuySellRowHeight = 5;
            RealTimeRowHeightEx = 5;
            Grid pGrid = new Grid();//五档行情

            int StockRealTimeDecToIndex = m_pRealTimeData.Decimal;
            long StockRealTimePreclose = m_pRealTimeData.PreClose;


        }

        /// <summary>
        /// Builds the HK layout. It has a five-level order book with a separator line, followed by
        /// a scrollable summary panel with total volume, volume ratio, current volume, order ratio
        /// and order difference.
        /// </summary>
        public virtual void DrawGridNowDataHKNew(byte stocktype)
        {

            // Returns unless StockType is one of the three listed HK market values.
            if (stocktype != (int)MarketDataSet.HK_Stk && stocktype != (int)MarketDataSet.HKA_Stk && stocktype != (int)MarketDataSet.HKB_Stk)
                return;

            // All three offsets go back to 5, so the first sell row and the first summary row
            // start 5 from the top of their panels whatever an earlier Draw left in the counters.
            RealTimeRowHeight = 5;
            BuySellRowHeight = 5;
            RealTimeRowHeightEx = 5;
            Grid pGrid = new Grid();//五档行情
            string strValue, strValue1;
            Color clr, clr1;
            double lvoltemp;

            // Set again to 1000 before the sell rows and to 100 before the volume-ratio row; the
            // order-book rows themselves pass HKPriceTimes instead.
            int nTextCx = 1000;
            int StockRealTimeDecToIndex = m_pRealTimeData.Decimal;

            // StockRealTimePreclose and PreClose hold the same previous close. Prices are coloured
            // against PreClose, and the volume ratio is formatted with StockRealTimePreclose.
            int StockRealTimePreclose = m_pRealTimeData.PreClose;
            int PreClose = m_pRealTimeData.PreClose;

            // Divisor passed to LongToString for every HK order-book price, together with the
            // snapshot's decimal count.
            int HKPriceTimes = 1000;
            int nTextCxEx = 100;

            // Fixed height of 310 for ten rows of 30, the separator gap and a start offset of 5.
            // The buy block ends at 313, so the last row sits at the panel's bottom edge.
            m_pTradePanel = new GarvilixPanel();
            m_pTradePanel.Height = 310;
            m_pTradePanel.Width = 220;
            m_pTradePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            GradientStopCollection mGradientStop = new GradientStopCollection();
            GradientStop mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);
            LinearGradientBrush mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;

            m_pTradePanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);
            // A row span of 2 lets the order book take two wrap-grid rows, so the summary panel
            // added later can sit beside it rather than below.
            VariableSizedWrapGrid.SetRowSpan(m_pTradePanel, 2);
            //卖五      
            nTextCx = 1000;
            // Sell level 5 is formatted with base 0, divisor HKPriceTimes and the snapshot's
            // decimal count.
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice5, 0, HKPriceTimes, StockRealTimeDecToIndex);
            // The price colour comes from ForegroundColor, which compares the price with the
            // previous close and picks between the up, flat and down colours.
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice5, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            // ZeroToString is given the formatted price and the no-number string, and its result
            // replaces the displayed text.
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            // HK order-book counts are shown as the raw count with ToString, without any hand
            // scaling.
            strValue1 = m_pRealTimeData.StockRealTime.m_lSellCount5.ToString();
            // The arguments are fixed at 1 against 0, so every HK count cell gets the same colour
            // whatever the count is.
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);

            // Writes the row at the current BuySellRowHeight and then moves it down 30. The sell
            // tops are therefore 5, 35, 65, 95 and 125.
            DrawBuySell("卖五：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //卖四
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice4, 0, HKPriceTimes, StockRealTimeDecToIndex);
            // Sell levels 4 to 1 repeat the level-5 steps: price text and colour, then count text,
            // with the fixed count colour.
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice4, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lSellCount4.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖四：", strValue, clr, strValue1, clr1, m_pTradePanel);


            //卖三       
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice3, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice3, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lSellCount3.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖三：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //卖二
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice2, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice2, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lSellCount2.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖二：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //卖一
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice1, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice1, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lSellCount1.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖一：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //绘一条线
            Line mLine = new Line();
            mLine.X1 = 0;
            mLine.Y1 = BuySellRowHeight + 2;
            mLine.X2 = m_pTradePanel.Width;
            mLine.Y2 = BuySellRowHeight + 2;
            mLine.Stroke = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            mLine.StrokeThickness = 2;
            // The extra 8 leaves room under the 2-thick line, so buy level 1 starts at 163.
            BuySellRowHeight += 8;
            m_pTradePanel.Children.Add(mLine);

            //买一 
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice1, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice1, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            
            strValue1 = m_pRealTimeData.StockRealTime.m_lBuyCount1.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买一：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //买二      
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice2, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice2, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lBuyCount2.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买二：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //买三       
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice3, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice3, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lBuyCount3.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买三：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //买四       
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice4, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice4, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lBuyCount4.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买四：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //买五
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice5, 0, HKPriceTimes, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice5, PreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = m_pRealTimeData.StockRealTime.m_lBuyCount5.ToString();
            clr1 = CZZSystem.ForegroundColor(1, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买五：", strValue, clr, strValue1, clr1, m_pTradePanel);

            // The order book is added before the summary panel, so it comes first in the wrap
            // grid's layout order.
            m_pWrapGridContainer.Children.Add(m_pTradePanel);

            // The summary panel has a fixed height of 210, and its rows go inside a ScrollViewer
            // of the same size, so rows past 210 can be scrolled to rather than being clipped.
            m_pOtherRealTimePanel = new GarvilixPanel();
            m_pOtherRealTimePanel.Height = 210;
            m_pOtherRealTimePanel.Width = 220;
            m_pOtherRealTimePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            ScrollViewer mScrollViewer = new ScrollViewer();
            mScrollViewer.Height = 210;
            mScrollViewer.Width = 220;
            mScrollViewer.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            // The vertical bar is always shown, and horizontal scrolling is disabled, so wide rows
            // are kept to the 220 width.
            mScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            mScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            // Inner panel that receives the summary rows. Its height is set once all rows are
            // written, so the ScrollViewer knows the content extent.
            GarvilixPanel mStackPanel = new GarvilixPanel();
            mStackPanel.Width = 220;

            mGradientStop = new GradientStopCollection();
            mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);

            mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;
            mStackPanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);


            //总手
            lvoltemp = (long)m_pRealTimeData.Total / (long)nTextCxEx;

            // The thresholds 1.0E+8 and 1.0E+4 match the 亿 and 万 suffixes. Values at or above one
            // of them are passed with that divisor and 2 decimals and get the suffix appended;
            // smaller values go through convertToDoubleHand unsuffixed.
            if (lvoltemp >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 100000000, 2);
                strValue += "亿";
            }
            else if (lvoltemp >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 10000, 2);
                strValue += "万";
            }
            else
            {
                double Hand = GarvilixConverter.convertToDoubleHand(lvoltemp, 1, 0);
                strValue = Hand.ToString();
            }
            clr = GarvilixColorSetData.Instance.TotalHand_Color;
            DrawRealTime("总手：", strValue, clr, mStackPanel);

            //量比
            nTextCx = 100;
            strValue = CZZSystem.LongToString(m_pRealTimeData.RealTimeEx.LiangBi, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            // Coloured by comparing the raw LiangBi with 0, not with the previous close.
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.RealTimeEx.LiangBi, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue += GarvilixString._GarvilixCommunity_PercentString;
            DrawRealTime("量比：", strValue, clr, mStackPanel);

            //现手
            lvoltemp = (double)m_pRealTimeData.CurHand / (double)nTextCxEx;

            if (lvoltemp >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 100000000, 2);
                strValue += "亿";
            }
            else if (lvoltemp >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 10000, 2);
                strValue += "万";
            }
            else
            {
                strValue = GarvilixConverter.convertToDoubleHand(lvoltemp, 1, 0).ToString();
            }

            clr = GarvilixColorSetData.Instance.Hand_Color;
            DrawRealTime("现手：", strValue, clr, mStackPanel);

            //委比     
            long lTemp = m_pRealTimeData.StockRealTime.m_lBuyCount1 + m_pRealTimeData.StockRealTime.m_lBuyCount2 + m_pRealTimeData.StockRealTime.m_lBuyCount3 + m_pRealTimeData.StockRealTime.m_lBuyCount4 + m_pRealTimeData.StockRealTime.m_lBuyCount5;
            long lTemp1 = m_pRealTimeData.StockRealTime.m_lSellCount1 + m_pRealTimeData.StockRealTime.m_lSellCount2 + m_pRealTimeData.StockRealTime.m_lSellCount3 + m_pRealTimeData.StockRealTime.m_lSellCount4 + m_pRealTimeData.StockRealTime.m_lSellCount5;
            long lCha = lTemp - lTemp1;
            long lSum = lTemp + lTemp1;
            // Skipping the formula when lSum is 0 avoids a division by zero. A zero difference
            // also takes the fallback text, so a balanced book shows no percent sign.
            if (lSum != 0 && lCha != 0)
            {
                // The difference over the sum is scaled by 10000 and formatted with divisor 100
                // and 2 decimals. For example, buys of 600 and sells of 400 give 10000 × 200 /
                // 1000 = 2000.
                strValue = CZZSystem.LongToString((float)(10000.0 * lCha / lSum), 0, 100, 2);
                // The colour is chosen from the formatted text parsed back to a double, so the
                // sign shown to the user also decides between the up, flat and down colours.
                clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
                strValue += GarvilixString._GarvilixCommunity_PercentString;
            }
            else
            {
                // Fallback text built from zero arguments and the designation string. Its parsed
                // value (default 0) decides the colour.
                strValue = CZZSystem.LongToString(0, 0, 0, GarvilixString._GarvilixDesignation);
                clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }

            DrawRealTime("委比：", strValue, clr, mStackPanel);

            //委差
            lTemp = m_pRealTimeData.StockRealTime.m_lBuyCount1 + m_pRealTimeData.StockRealTime.m_lBuyCount2 + m_pRealTimeData.StockRealTime.m_lBuyCount3 + m_pRealTimeData.StockRealTime.m_lBuyCount4 + m_pRealTimeData.StockRealTime.m_lBuyCount5;
            lTemp1 = m_pRealTimeData.StockRealTime.m_lSellCount1 + m_pRealTimeData.StockRealTime.m_lSellCount2 + m_pRealTimeData.StockRealTime.m_lSellCount3 + m_pRealTimeData.StockRealTime.m_lSellCount4 + m_pRealTimeData.StockRealTime.m_lSellCount5;
            lCha = lTemp - lTemp1;
            // The difference is a whole number, so Floor leaves it unchanged. It is formatted with
            // divisor 1 and 0 decimals, with no hand scaling.
            float lf = lCha;
            strValue = CZZSystem.LongToString((float)System.Math.Floor(lf), 0, 1, 0);
            clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawRealTime("委差：", strValue, clr, mStackPanel);

            // The inner height is the final row offset. With five rows it ends at 5 + 5 × 29 =
            // 150, which fits inside the 210 viewer, so no scrolling is needed.
            mStackPanel.Height = RealTimeRowHeightEx;
            mScrollViewer.Content = mStackPanel;
            // The viewer holds the rows, the outer panel holds the viewer, and the outer panel
            // goes into the wrap grid after the order book.
            m_pOtherRealTimePanel.Children.Add(mScrollViewer);
            m_pWrapGridContainer.Children.Add(m_pOtherRealTimePanel);

        }

        /// <summary>
        /// Builds a summary-only layout with total volume, current volume, inside volume and
        /// outside volume. It creates no order book, so m_pTradePanel keeps its earlier value.
        /// </summary>
        public virtual void DrawGridNowDataWPNew(byte stocktype)
        {
            // Returns unless StockType is one of the ten listed market values.
            if (stocktype != (int)MarketDataSet.SH_Fgn && stocktype != (int)MarketDataSet.SH_Gld && stocktype != (int)MarketDataSet.SH_Silv && stocktype != (int)MarketDataSet.SH_Bsc && stocktype != (int)MarketDataSet.SH_Civp && stocktype != (int)MarketDataSet.SH_Bew && stocktype != (int)MarketDataSet.SH_Oth && stocktype != (int)MarketDataSet.SZ_Fgn && stocktype != (int)MarketDataSet.SZ_Silv && stocktype != (int)MarketDataSet.SZ_Bsc)
                return;

            RealTimeRowHeight = 5;
            BuySellRowHeight = 5;
            RealTimeRowHeightEx = 5;

            Grid pGrid = new Grid();//五档行情
            int StockRealTimeDecToIndex = m_pRealTimeData.Decimal;
            long StockRealTimePreclose = m_pRealTimeData.PreClose;

            string strValue;
            Color clr;

            int nTextCxEx = 100;

            // The fixed height of 150 holds the four rows, which sit at tops 5, 34, 63 and 92;
            // there is no scroll viewer here.
            m_pOtherRealTimePanel = new GarvilixPanel();
            m_pOtherRealTimePanel.Height = 150;
            m_pOtherRealTimePanel.Width = 220;
            m_pOtherRealTimePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            GradientStopCollection mGradientStop = new GradientStopCollection();
            GradientStop mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);
            LinearGradientBrush mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;

            m_pOtherRealTimePanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);

            // The total is divided by 100 in double arithmetic and then goes through the 亿/万
            // thresholds.
            double lvoltemp2 = (double)m_pRealTimeData.Total / (double)nTextCxEx;
            if (lvoltemp2 >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 100000000, 2);
                strValue += "亿";
            }
            else if (lvoltemp2 >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 10000, 2);
                strValue += "万";
            }
            else
            {
                // Below 1.0E+4 this builder uses convertToStringHandEx with divisor 1 and 0
                // decimals, where the HK builder uses convertToDoubleHand.
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 1, 0);
            }

            clr = GarvilixColorSetData.Instance.TotalHand_Color;
            DrawRealTime("总手：", strValue, clr, m_pOtherRealTimePanel);

            //现手
            double lvoltemp = (double)m_pRealTimeData.CurHand / (double)nTextCxEx;

            if (lvoltemp >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 100000000, 2);
                strValue += "亿";
            }
            else if (lvoltemp >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 10000, 2);
                strValue += "万";
            }
            else
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 1, 0);
            }

            clr = GarvilixColorSetData.Instance.Hand_Color;
            DrawRealTime("现手：", strValue, clr, m_pOtherRealTimePanel);

            //内盘
            if (m_pRealTimeData.InSide != 0)
            {
                lvoltemp = (double)m_pRealTimeData.InSide / (double)nTextCxEx;

                if (lvoltemp >= 1.0E+8)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 100000000, 2);
                    strValue += "亿";
                }
                else if (lvoltemp >= 1.0E+4)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 10000, 2);
                    strValue += "万";
                }
                else
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 1, 0);
                }
            }
            else
            {
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
            }
            // The colour compares the raw InSide with 0, so a zero value takes the flat colour
            // path however the text was produced.
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.InSide, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime("内盘：", strValue, clr, m_pOtherRealTimePanel);

            //外盘
            if (m_pRealTimeData.OutSide != 0)
            {
                lvoltemp = (double)m_pRealTimeData.OutSide / (double)nTextCxEx;
                if (lvoltemp >= 1.0E+8)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 100000000, 2);
                    strValue += "亿";
                }
                else if (lvoltemp >= 1.0E+4)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 10000, 2);
                    strValue += "万";
                }
                else
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp, 1, 0);
                }
            }
            else
            {
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
            }

            clr = CZZSystem.ForegroundColor(m_pRealTimeData.OutSide, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime("外盘：", strValue, clr, m_pOtherRealTimePanel);

            // Only the summary panel is added. Draw will still try to remove the older
            // m_pTradePanel next time, which the Contains check allows.
            m_pWrapGridContainer.Children.Add(m_pOtherRealTimePanel);
        }


        /// <summary>
        /// Builds a summary-only layout with total volume, inside volume and outside volume for the
        /// seven listed market values.
        /// </summary>
        public virtual void DrawGridNowDataFuturesNew(byte stocktype)
        {
            if (stocktype != (int)MarketDataSet.DL_Fud && stocktype != (int)MarketDataSet.ZZ_Fud && stocktype != (int)MarketDataSet.SH_Fud && stocktype != (int)MarketDataSet.GD_Fud && stocktype != (int)MarketDataSet.SQ_Fud && stocktype != (int)MarketDataSet.JR_Fud && stocktype != (int)MarketDataSet.CF_Fud)
                return;


            RealTimeRowHeight = 5;
            BuySellRowHeight = 5;
            RealTimeRowHeightEx = 5;
            Grid pGrid = new Grid();//五档行情
            int StockRealTimeDecToIndex = m_pRealTimeData.Decimal;
            long StockRealTimePreclose = m_pRealTimeData.PreClose;

            string strValue;
            Color clr;

            int nTextCxEx = 100;

            m_pOtherRealTimePanel = new GarvilixPanel();
            // Fixed height of 300 for three rows, which sit at tops 5, 34 and 63.
            m_pOtherRealTimePanel.Height = 300;
            m_pOtherRealTimePanel.Width = 220;
            m_pOtherRealTimePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            GradientStopCollection mGradientStop = new GradientStopCollection();
            GradientStop mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);
            LinearGradientBrush mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;

            m_pOtherRealTimePanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);

            // The total is divided by 100 in double arithmetic before the 亿/万 thresholds are
            // checked.
            double lvoltemp2 = (double)m_pRealTimeData.Total / (double)nTextCxEx;
            if (lvoltemp2 >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 100000000, 2);
                strValue += "亿";
            }
            else if (lvoltemp2 >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 10000, 2);
                strValue += "万";
            }
            else
            {
                double Hand = GarvilixConverter.convertToDoubleHand(lvoltemp2, 1, 0);
                strValue = Hand.ToString();
            }

            clr = GarvilixColorSetData.Instance.TotalHand_Color;
            DrawRealTime("总手：", strValue, clr, m_pOtherRealTimePanel);

            //内盘
            if (m_pRealTimeData.InSide != 0)
            {
                // Here the raw InSide is used without dividing by nTextCxEx, so the thresholds
                // apply to the unscaled value; for example, 25000 goes to the 万 branch.
                lvoltemp2 = (double)m_pRealTimeData.InSide;

                if (lvoltemp2 >= 1.0E+8)
                {
                    strValue = GarvilixConverter.convertToStringHandEx(lvoltemp2, 100000000, 2);
                    strValue += "亿";
                }
                else if (lvoltemp2 >= 1.0E+4)
                {
                    strValue = GarvilixConverter.convertToStringHandEx(lvoltemp2, 10000, 2);
                    strValue += "万";
                }
                else
                {
                    double Hand = GarvilixConverter.convertToDoubleHand(lvoltemp2, 1, 0);
                    strValue = Hand.ToString();
                }
            }
            else
            {
                // A zero inside volume shows the designation fallback text, which is built with
                // divisor 1.
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
            }
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.InSide, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime("内盘：", strValue, clr, m_pOtherRealTimePanel);

            //外盘
            if (m_pRealTimeData.OutSide != 0)
            {
                // Outside volume is also used unscaled, with the same thresholds and the same zero
                // fallback.
                lvoltemp2 = (double)m_pRealTimeData.OutSide;
                if (lvoltemp2 >= 1.0E+8)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 100000000, 2);
                    strValue += "亿";
                }
                else if (lvoltemp2 >= 1.0E+4)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 10000, 2);
                    strValue += "万";
                }
                else
                {
                    strValue = GarvilixConverter.convertToDoubleHand(lvoltemp2, 1, 0).ToString();
                }
            }
            else
            {
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
            }

            clr = CZZSystem.ForegroundColor(m_pRealTimeData.OutSide, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime("外盘：", strValue, clr, m_pOtherRealTimePanel);

            // As in the WP builder, only the summary panel is added back to the wrap grid.
            m_pWrapGridContainer.Children.Add(m_pOtherRealTimePanel);
        }


        /// <summary>
        /// Builds an index summary with total volume, order ratio, rise count and fall count, for
        /// the two listed index market values.
        /// </summary>
        public virtual void DrawGridNowDataIndexNew(byte stocktype)
        {

            if (stocktype != (int)MarketDataSet.CG_SHIDX && stocktype != (int)MarketDataSet.CG_SZIDX)
                return;

            RealTimeRowHeight = 5;
            BuySellRowHeight = 5;
            RealTimeRowHeightEx = 5;
            Grid pGrid = new Grid();//五档行情
            int StockRealTimeDecToIndex = m_pRealTimeData.Decimal;
            long StockRealTimePreclose = m_pRealTimeData.PreClose;

            string strValue;
            Color clr;
            // Set to 1, so the index total is not scaled before the thresholds are checked.
            int nTextCxEx = 1;
            m_pOtherRealTimePanel = new GarvilixPanel();
            m_pOtherRealTimePanel.Height = 150;
            m_pOtherRealTimePanel.Width = 220;
            m_pOtherRealTimePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            GradientStopCollection mGradientStop = new GradientStopCollection();
            GradientStop mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);
            LinearGradientBrush mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;

            m_pOtherRealTimePanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);

            // Division by 1 keeps the raw Total. A value of 250,000,000 goes straight to the 亿
            // branch.
            double lvoltemp2 = (double)m_pRealTimeData.Total / (double)nTextCxEx;
            if (lvoltemp2 >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 100000000, 2);
                strValue += "亿";
            }
            else if (lvoltemp2 >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 10000, 2);
                strValue += "万";
            }
            else
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lvoltemp2, 1, 0);
            }

            clr = GarvilixColorSetData.Instance.TotalHand_Color;
            DrawRealTime("总手：", strValue, clr, m_pOtherRealTimePanel);

            //委比     
            double lTemp = m_pRealTimeData.IndexRealTime.m_lBuyCount - m_pRealTimeData.IndexRealTime.m_lSellCount;
            double lTemp1 = m_pRealTimeData.IndexRealTime.m_lBuyCount + m_pRealTimeData.IndexRealTime.m_lSellCount;
            double lTemp2 = 0;
            // Computed only for a non-zero sum. Multiplying by 1000000 and then dividing by 100
            // gives the same 10000 scale as the stock formula; for example, buys of 300 and sells
            // of 100 give 1000000 × 200 / 400 / 100 = 5000.
            if (lTemp1 != 0)
                lTemp2 = ((1000000.0 * lTemp) / lTemp1) / 100;
            // As in the stock rows, a zero difference or a zero sum shows the designation fallback
            // without a percent sign.
            if (lTemp1 != 0 && lTemp != 0)
            {
                strValue = CZZSystem.LongToString((float)lTemp2, 0, 100, 2);
                clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
                strValue += GarvilixString._GarvilixCommunity_PercentString;
            }
            else
            {
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
                clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }

            DrawRealTime("委比：", strValue, clr, m_pOtherRealTimePanel);

            // The rise count is formatted with divisor 1 and coloured from its parsed text against
            // 0, before ZeroToString is applied.
            strValue = CZZSystem.LongToString(m_pRealTimeData.IndexRealTime.m_nRiseCount, 0, 1, GarvilixString._GarvilixDesignation);
            clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawRealTime("上涨：", strValue, clr, m_pOtherRealTimePanel);

            // ZeroToString is applied to the fall count before its colour is set, which makes no
            // difference here because the colour is always the down colour.
            strValue = CZZSystem.LongToString(m_pRealTimeData.IndexRealTime.m_nFallCount, 0, 1, GarvilixString._GarvilixDesignation);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            clr = GarvilixColorSetData.Instance.CapSwing_Down_Color;
            DrawRealTime("下跌：", strValue, clr, m_pOtherRealTimePanel);
            // Only the summary panel is added for indexes.
            m_pWrapGridContainer.Children.Add(m_pOtherRealTimePanel);
        }
        /// <summary>
        /// 绘制股票属性的行情左侧数据
        /// </summary>
        /// <param name="stocktype">参数stocktype</param>
        /// 
        public void DrawGridNowDataStockNew(byte stocktype)
        {
            // Returns unless StockType equals one of the listed numeric codes. These are compared
            // as plain numbers, not through MarketDataSet.
            if (stocktype != 17 && stocktype != 18 && stocktype != 19 && stocktype != 33 && stocktype != 14 && stocktype != 15 && stocktype != 20 && stocktype != 21 && stocktype != 22 && stocktype != 23 && stocktype != 24 && stocktype != 25 && stocktype != 36 && stocktype != 37 && stocktype != 38 && stocktype != 39 && stocktype != 40 && stocktype != 41 && stocktype != 210 && stocktype != 211 && stocktype != 26 && stocktype != 42)
                return;
            // The three offsets are reset so that this builder's rows start 5 from the top of
            // their panels.
            RealTimeRowHeight = 5;
            BuySellRowHeight = 5;
            RealTimeRowHeightEx = 5;

            string strValue, strValue1;
            Color clr, clr1;
            double lfvalue;
            int StockRealTimeDecToIndex = m_pRealTimeData.Decimal;
            // The previous close is stored in an int and used both as the LongToString base and as
            // the colour reference for every order-book price.
            int StockRealTimePreclose = m_pRealTimeData.PreClose;

            int nTextCx = 1000;

            int nTextCxEx = 100;

            // Same geometry as the HK order book: height 310, width 220 and a row span of 2, so
            // the sell rows, the separator and the buy rows land at the same offsets.
            m_pTradePanel = new GarvilixPanel();
            m_pTradePanel.Height = 310;
            m_pTradePanel.Width = 220;
            m_pTradePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            GradientStopCollection mGradientStop = new GradientStopCollection();
            GradientStop mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);
            LinearGradientBrush mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;
            m_pTradePanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);
            VariableSizedWrapGrid.SetRowSpan(m_pTradePanel, 2);
            //卖五      
            nTextCx = 1000;

            // Unlike the HK rows, the price is formatted against the previous close with divisor
            // 1000 and the snapshot's decimal count.
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice5, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice5, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            // Counts here go through convertToStringHand with divisor 100 and 0 decimals, where
            // the HK rows show the raw count.
            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lSellCount5, nTextCxEx, 0);
            // The count colour comes from the converted text parsed back to a double, compared
            // with 0, so it follows the value that is displayed.
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖五：", strValue, clr, strValue1, clr1, m_pTradePanel);
        
            //卖四
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice4, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice4, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lSellCount4, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖四：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //卖三       
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice3, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice3, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lSellCount3, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖三：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //卖二
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice2, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice2, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lSellCount2, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖二：", strValue, clr, strValue1, clr1, m_pTradePanel);

            //卖一
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lSellPrice1, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lSellPrice1, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lSellCount1, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("卖一：", strValue, clr, strValue1, clr1, m_pTradePanel);

            // After the five sell rows BuySellRowHeight is 155, so the line is drawn at y = 157
            // and the offset then moves to 163 for buy level 1.
            Line mLine = new Line();
            mLine.X1 = 0;
            mLine.Y1 = BuySellRowHeight + 2;
            mLine.X2 = m_pTradePanel.Width;
            mLine.Y2 = BuySellRowHeight + 2;
            mLine.Stroke = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            mLine.StrokeThickness = 2;
            BuySellRowHeight += 8;
            m_pTradePanel.Children.Add(mLine);
            //买一 
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice1, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice1, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            
            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lBuyCount1, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买一：", strValue, clr, strValue1, clr1, m_pTradePanel);
        
            //买二      
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice2, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice2, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lBuyCount2, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买二：", strValue, clr, strValue1, clr1, m_pTradePanel);
        
            //买三       
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice3, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice3, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lBuyCount3, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买三：", strValue, clr, strValue1, clr1, m_pTradePanel);
        
            //买四       
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice4, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice4, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lBuyCount4, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买四：", strValue, clr, strValue1, clr1, m_pTradePanel);
        
            //买五
            strValue = CZZSystem.LongToString(m_pRealTimeData.StockRealTime.m_lBuyPrice5, StockRealTimePreclose, nTextCx, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.StockRealTime.m_lBuyPrice5, StockRealTimePreclose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);

            strValue1 = GarvilixConverter.convertToStringHand(m_pRealTimeData.StockRealTime.m_lBuyCount5, nTextCxEx, 0);
            clr1 = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue1, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue1 = CZZSystem.ZeroToString(strValue1, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawBuySell("买五：", strValue, clr, strValue1, clr1, m_pTradePanel);
        
            // The order book goes into the wrap grid before the summary panel.
            m_pWrapGridContainer.Children.Add(m_pTradePanel);

            // Fixed height of 210 with no scroll viewer. The seven rows below reach a top of 179,
            // and the counter ends at 208.
            m_pOtherRealTimePanel = new GarvilixPanel();
            m_pOtherRealTimePanel.Height = 210;
            m_pOtherRealTimePanel.Width = 220;
            m_pOtherRealTimePanel.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
            mGradientStop = new GradientStopCollection();
            mStop = new GradientStop();

            mStop.Color = GarvilixColors.ToColor("#FF20262F");
            mGradientStop.Add(mStop);

            mStop = new GradientStop();
            mStop.Color = GarvilixColors.ToColor("#FF2A3A4C");
            mStop.Offset = 1;
            mGradientStop.Add(mStop);
            mylgb = new LinearGradientBrush();
            mylgb.EndPoint = new Windows.Foundation.Point(1, 1);
            mylgb.StartPoint = new Windows.Foundation.Point(0, 0);
            mylgb.GradientStops = mGradientStop;
            m_pOtherRealTimePanel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);

            // The buy and sell counts of all five levels are summed for the order ratio, using the
            // same formula and fallbacks as the HK builder.
            long lTemp = m_pRealTimeData.StockRealTime.m_lBuyCount1 + m_pRealTimeData.StockRealTime.m_lBuyCount2 + m_pRealTimeData.StockRealTime.m_lBuyCount3 + m_pRealTimeData.StockRealTime.m_lBuyCount4 + m_pRealTimeData.StockRealTime.m_lBuyCount5;
            long lTemp1 = m_pRealTimeData.StockRealTime.m_lSellCount1 + m_pRealTimeData.StockRealTime.m_lSellCount2 + m_pRealTimeData.StockRealTime.m_lSellCount3 + m_pRealTimeData.StockRealTime.m_lSellCount4 + m_pRealTimeData.StockRealTime.m_lSellCount5;
            long lCha = lTemp - lTemp1;
            long lSum = lTemp + lTemp1;
            if (lSum != 0 && lCha != 0)
            {
                strValue = CZZSystem.LongToString((float)(10000.0 * lCha / lSum), 0, 100, 2);
                clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
                strValue += GarvilixString._GarvilixCommunity_PercentString;
            }
            else
            {
                // The fallback is built with divisor 1, where the HK builder passes 0.
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
                clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }

            DrawRealTime("委比：", strValue, clr, m_pOtherRealTimePanel);

            //委差
            lTemp = m_pRealTimeData.StockRealTime.m_lBuyCount1 + m_pRealTimeData.StockRealTime.m_lBuyCount2 + m_pRealTimeData.StockRealTime.m_lBuyCount3 + m_pRealTimeData.StockRealTime.m_lBuyCount4 + m_pRealTimeData.StockRealTime.m_lBuyCount5;
            lTemp1 = m_pRealTimeData.StockRealTime.m_lSellCount1 + m_pRealTimeData.StockRealTime.m_lSellCount2 + m_pRealTimeData.StockRealTime.m_lSellCount3 + m_pRealTimeData.StockRealTime.m_lSellCount4 + m_pRealTimeData.StockRealTime.m_lSellCount5;
            lCha = lTemp - lTemp1;
            lfvalue = lCha / (float)nTextCxEx;
            strValue = CZZSystem.LongToString((float)System.Math.Floor(lfvalue), 0, 1, 0);
            // The colour uses the unrounded quotient, so -0.5 is coloured as negative even though
            // Floor turns it into -1.
            clr = CZZSystem.ForegroundColor(lfvalue, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            DrawRealTime("委差：", strValue, clr, m_pOtherRealTimePanel);

            //内盘
            if (m_pRealTimeData.InSide != 0)
            {
                lfvalue = (double)(m_pRealTimeData.InSide) / nTextCxEx;
                if (lfvalue >= 1.0E+8)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 100000000, 2);
                    strValue += "亿";
                }
                else if (lfvalue >= 1.0E+4)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 10000, 2);
                    strValue += "万";
                }
                else
                {
                    double Hand = GarvilixConverter.convertToDoubleHand(lfvalue, 1, 0);
                    strValue = Hand.ToString();
                }
            }
            else
            {
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
            }
            clr = CZZSystem.ForegroundColor(m_pRealTimeData.InSide, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime("内盘：", strValue, clr, m_pOtherRealTimePanel);

            //外盘
            if (m_pRealTimeData.OutSide != 0)
            {
                lfvalue = (double)(m_pRealTimeData.OutSide) / nTextCxEx;
                if (lfvalue >= 1.0E+8)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 100000000, 2);
                    strValue += "亿";
                }
                else if (lfvalue >= 1.0E+4)
                {
                    strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 10000, 2);
                    strValue += "万";
                }
                else
                {
                    strValue = GarvilixConverter.convertToDoubleHand(lfvalue, 1, 0).ToString();
                }
            }
            else
            {
                strValue = CZZSystem.LongToString(0, 0, 1, GarvilixString._GarvilixDesignation);
            }

            clr = CZZSystem.ForegroundColor(m_pRealTimeData.OutSide, 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime("外盘：", strValue, clr, m_pOtherRealTimePanel);

            //总手

            lfvalue = (double)m_pRealTimeData.Total / nTextCxEx;
            if (lfvalue >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 100000000, 2);
                strValue += "亿";
            }
            else if (lfvalue >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 10000, 2);
                strValue += "万";
            }
            else
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 1, 0);
            }
            clr = GarvilixColorSetData.Instance.TotalHand_Color;
            DrawRealTime("总手：", strValue, clr, m_pOtherRealTimePanel);

            //现手
            lfvalue = (double)(m_pRealTimeData.StockRealTime.m_lNow) / nTextCxEx;

            if (lfvalue >= 1.0E+8)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 100000000, 2);
                strValue += "亿";
            }
            else if (lfvalue >= 1.0E+4)
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 10000, 2);
                strValue += "万";
            }
            else
            {
                strValue = GarvilixConverter.convertToStringHandEx((double)lfvalue, 1, 0);
            }
            clr = GarvilixColorSetData.Instance.Hand_Color;
            DrawRealTime("现手：", strValue, clr, m_pOtherRealTimePanel);

            // The volume ratio is formatted against the previous close with divisor 100. Its
            // colour comes from the parsed text against 0, and the percent string is appended.
            int nTextCxs = 100;
            strValue = CZZSystem.LongToString(m_pRealTimeData.RealTimeEx.LiangBi, StockRealTimePreclose, nTextCxs, StockRealTimeDecToIndex);
            clr = CZZSystem.ForegroundColor(GarvilixConverter.StringToDouble(strValue, 0), 0, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            strValue += GarvilixString._GarvilixCommunity_PercentString;
            DrawRealTime("量比：", strValue, clr, m_pOtherRealTimePanel);
            // Adding the summary panel last puts it after the order book in the wrap grid.
            m_pWrapGridContainer.Children.Add(m_pOtherRealTimePanel);
        }


        /// <summary>
        /// Grid overload that places a label/value pair by row and column margins instead of a
        /// running offset. It leaves both row counters unchanged.
        /// </summary>
        private void DrawRealTime(String strName, String strValue, Color pColor, Grid pGrid, int nRow, int nCol)
        {
            // Rows are 30 apart starting at 10, and columns are 150 apart. For example, row 2 and
            // column 1 give a top of 70 and a left of 150.
            double nTop = 30 * nRow + 10;
            double nleft = 150 * nCol;
            // A horizontal StackPanel keeps the label and the value side by side as one unit, so a
            // single margin positions both.
            StackPanel stackPanle = new StackPanel();
            stackPanle.Orientation = Windows.UI.Xaml.Controls.Orientation.Horizontal;

            TextBlock textblock;
            String tmeStr = strName;
            textblock = new TextBlock();
            textblock.FontSize = 20;
            textblock.Text = tmeStr;
            textblock.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            stackPanle.Children.Add(textblock);

            TextBlock textblock1;
            tmeStr = strValue;
            textblock1 = new TextBlock();
            textblock1.FontSize = 20;
            textblock1.Text = tmeStr;
            textblock1.Foreground = new SolidColorBrush(pColor);
            stackPanle.Children.Add(textblock1);

            stackPanle.Margin = new Windows.UI.Xaml.Thickness(nleft, nTop, 0, 0);
            pGrid.Children.Add(stackPanle);

        }

        /// <summary>
        /// Adds one label/value row at left 10 and top RealTimeRowHeightEx to the given panel, then
        /// moves the counter down 29. Callers must reset the counter before the first row, or rows
        /// from an earlier Draw's offset carry over.
        /// </summary>
        private void DrawRealTime(String strName, String strValue, Color pColor, GarvilixPanel pPanel)
        {
            StackPanel stackPanle = new StackPanel();
            stackPanle.Orientation = Windows.UI.Xaml.Controls.Orientation.Horizontal;

            TextBlock textblock;
            String tmeStr = strName;
            textblock = new TextBlock();
            textblock.FontSize = 20;
            textblock.Text = tmeStr;
            // Labels always use the same fixed grey brush, and only the value text takes the
            // caller's colour.
            textblock.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            stackPanle.Children.Add(textblock);

            TextBlock textblock1;
            tmeStr = strValue;
            textblock1 = new TextBlock();
            textblock1.FontSize = 20;
            textblock1.Text = tmeStr;
            textblock1.Foreground = new SolidColorBrush(pColor);
            stackPanle.Children.Add(textblock1);

            stackPanle.Margin = new Windows.UI.Xaml.Thickness(10, RealTimeRowHeightEx, 0, 0);
            pPanel.Children.Add(stackPanle);
            // The step of 29 is what the summary panel heights are sized against; changing it
            // changes where every later row lands.
            RealTimeRowHeightEx += 29;
        }

        /// <summary>
        /// Writes one order-book row with the label, then the price in its colour, then the volume
        /// in its own colour. The row goes at BuySellRowHeight, and the counter then moves down 30.
        /// </summary>
        private void DrawBuySell(String strName, String strPriceValue, Color pPriceColor, String strVolValue, Color pVolColor, GarvilixPanel pPanel)
        {
            StackPanel stackPanle = new StackPanel();
            stackPanle.Orientation = Windows.UI.Xaml.Controls.Orientation.Horizontal;

            TextBlock textblock;
            String tmeStr = strName;
            textblock = new TextBlock();
            textblock.FontSize = 20;
            textblock.Text = tmeStr;
            textblock.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            stackPanle.Children.Add(textblock);

            TextBlock textblock1;
            tmeStr = strPriceValue;
            textblock1 = new TextBlock();
            textblock1.FontSize = 20;
            textblock1.Text = tmeStr;
            textblock1.Foreground = new SolidColorBrush(pPriceColor);
            stackPanle.Children.Add(textblock1);

            TextBlock textblock2;
            tmeStr = strVolValue;
            textblock2 = new TextBlock();
            textblock2.FontSize = 20;
            // The left margin of 10 keeps the volume apart from the price inside the horizontal
            // row.
            textblock2.Margin = new Windows.UI.Xaml.Thickness(10, 0, 0, 0);
            textblock2.Text = tmeStr;
            textblock2.Foreground = new SolidColorBrush(pVolColor);
            stackPanle.Children.Add(textblock2);

            stackPanle.Margin = new Windows.UI.Xaml.Thickness(10, BuySellRowHeight, 0, 0);
            pPanel.Children.Add(stackPanle);
            // The step of 30, the start of 5 and the 8-unit separator gap together give the 313
            // end offset that the 310-high order book is sized against.
            BuySellRowHeight += 30;
        }
        /// <summary>
        /// 添加删除自选股
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddUserStockButtonTap(object sender, TappedRoutedEventArgs e)
        {
            const bool b = true;

            // The item carries the code, the market type and the name of the security currently
            // shown, taken untrimmed from the snapshot.
            UserStockItem item = new UserStockItem();
            item.Code = m_pRealTimeData.StockCode;
            item.CodeType = m_pRealTimeData.StockType;
            item.Name = m_pRealTimeData.StockName;
            TextButton mButton = sender as TextButton;
            //绑定自选股数据返回事件
            CGarvilixUserStockMgt.Instance.AddPostDtatHandler(OnUserStockCallback);
            // The Tag must hold a boxed bool: false means the security is not yet a user stock and
            // true means it is.
            bool bIsUserStock = (bool)mButton.Tag;
            // A false Tag sends Add and a true Tag sends Delete; the second test against the
            // constant true is the same as a plain else.
            if (!bIsUserStock)
                CGarvilixUserStockMgt.Instance.AddorDelUserStock(AddOrDelete.Add, item, 0);
            else if (bIsUserStock == b)
                CGarvilixUserStockMgt.Instance.AddorDelUserStock(AddOrDelete.Delete, item, 0);
        }

        /// <summary>
        /// 检查股票是否为自选股
        /// </summary>
        /// <returns></returns>
        private bool CheckUserStock()
        {
            UserStockItem item = new UserStockItem();

            // The code is trimmed here before the lookup, while the tap handler sends the code as
            // it is stored.
            item.Code = m_pRealTimeData.StockCode.Trim();
            item.CodeType = m_pRealTimeData.StockType;
            item.Name = m_pRealTimeData.StockName;


            if (CGarvilixUserStockMgt.Instance.UserStockMgt.CheckUserStock(0, item))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 自选股返回信息
        /// </summary>
        /// <param name="send">发送端</param>
        /// <param name="e">AsyncPostDataEventArgs返回对象</param>
        public async void OnUserStockCallback(object send, AsyncPostDataEventArgs e)
        {
            const bool b = true;
            // The reply may arrive off the UI thread, so the dialog and the button changes run
            // through m_pdispatcher at normal priority.
            await m_pdispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                string strResult;
                // The text shown to the user is whatever error message the reply data carries,
                // displayed under the fixed title from GarvilixErroMessage.
                strResult = e.AnsData.GetErrorMessage();
                NotificationsExtensions.SelberelToastMessageDialog mDialog = new SelberelToastMessageDialog();
                mDialog.Show(GarvilixErroMessage.NullPhoneTitle, strResult);
                // Detaching here pairs with the attach in the tap handler, so each request is
                // followed by exactly one callback subscription.
                CGarvilixUserStockMgt.Instance.DelPostDtatHandler(OnUserStockCallback);

                // The toggle button is looked up by name in the host control, so the button must
                // be named AddOrDelUserStock inside that control's name scope.
                TextButton mButton = m_pRealTimeDrawControl.FindName("AddOrDelUserStock") as TextButton;
                bool bIsUserStock = (bool)mButton.Tag;
                // The Tag and the image are flipped together. A false Tag becomes true with the
                // delete image, and a true Tag becomes false with the add image, which keeps the
                // next tap's Add or Delete choice in step with the icon.
                if (!bIsUserStock)
                {
                    mButton.MyImageSource = "ms-appx:///GarvilixData/Images/Details/DelStock-big.png";
                    mButton.Tag = true;
                }
                else if (bIsUserStock == b)
                {
                    mButton.MyImageSource = "ms-appx:///GarvilixData/Images/Details/AddStock-big.png";
                    mButton.Tag = false;
                }
                // Subscribers are told to refresh after the button state has changed, still on the
                // dispatcher thread.
                if (OnRefreshSort != null)
                    OnRefreshSort();
            });
        }
    }
}
