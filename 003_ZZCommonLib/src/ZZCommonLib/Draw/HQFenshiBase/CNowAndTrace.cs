/*
 * Builds the quote panel shown beside an intraday chart and drives the add-to or remove-from
 * watch-list button for the current stock. A host panel is attached with SetDrawRect and the
 * time-sharing cache with SetData. Draw then hands the work to a GarvilixDrawRealTime instance,
 * passing a layout type picked from the current page and stock kind. Private helpers build
 * horizontal rows of 20-point TextBlocks and advance row-offset fields, so consecutive calls stack
 * downward. The tap handler registers a callback and posts an add or delete. The callback, run on
 * the UI dispatcher, shows the reply text, unregisters itself and flips the button's image and
 * bool Tag.
 */
using System;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Draws;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.View;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.Draw.HQFenshiBase
{
    public class CNowAndTrace : CBase
    {
        private GarvilixPanel m_pRealTimeDrawControl = null;
        private SelberelTSCashe m_pTSCashe = null;
        private GarvilixDrawRealTime m_pDrawRealTime = new GarvilixDrawRealTime();    // 各市场五档等数据的绘制

        //最新价、涨幅、开盘价等TextBox的Margin.Y坐标
        private double RealTimeRowHeight = 5;
        /// <summary>
        /// Top offset for rows appended by the DrawRealTime overload that takes a GarvilixPanel; it
        /// starts at 5 and grows by 30 per row.
        /// </summary>
        private double RealTimeRowHeightEx = 5;
        /// <summary>
        /// Shared by both DrawBuySell overloads, so rows from either one advance the same counter
        /// by 30.
        /// </summary>
        private double BuySellRowHeight = 5;

        /// <summary>
        /// Forwards the rectangle and the data manager to CBase with a null third argument; the
        /// fields keep their initialisers.
        /// </summary>
        public CNowAndTrace(Rect rect, ViewDrawIndexContainer pDataMgt)
            : base(rect, pDataMgt, null)
        {

        }

        //设置绘制面板
        public void SetDrawRect(GarvilixPanel pRealTimePanel)
        {
            // Exceptions are swallowed. With a null panel the assignment succeeds but setting
            // Background throws, so m_pRealTimeDrawControl stays null and no error surfaces.
            try
            {
                m_pRealTimeDrawControl = pRealTimePanel;
                m_pRealTimeDrawControl.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);
            }
            catch
            {
            }
        }

        //设置分时数据
        public void SetData(SelberelTSCashe pTSCashe)
        {
            m_pTSCashe = pTSCashe;
        }

        //画分钟数据
        public void Draw(UIElement pDC)
        {
            if (IsShow() == false)
                return;

            // This reads m_pTSCashe.stock, so SetData must have been called before Draw.
            m_pDataMgt.m_pPrice.OnMenuMsg(2675, m_pTSCashe.stock);

            // Type is 0 by default, 1 on a tech page, and 2 when the price object says the stock
            // is not CFenshiAnalysis.GeneralStock. The tech-page test wins: a non-general stock on
            // a tech page still gives 1.
            int Type = 0;
            if(m_pDataMgt.GetFenShiObj().IsTechPage())
            {
                Type = 1;
            }
            else if(m_pDataMgt.GetFenShiObj().GetFenshiPrice().IsStockType(CFenshiAnalysis.GeneralStock) == false)
            {
                Type = 2;
            }
            // The target is rebound on every Draw, so a panel set later through SetDrawRect takes
            // effect. Each of the six market-specific draw calls then gets the same Type cast to
            // byte.
            m_pDrawRealTime.SetDrawRect(m_pRealTimeDrawControl, m_pDataMgt.m_pWrapGridContainer);
            m_pDrawRealTime.DrawGridNowDataForeignNew((byte)Type);
            m_pDrawRealTime.DrawGridNowDataHKNew((byte)Type);
            m_pDrawRealTime.DrawGridNowDataWPNew((byte)Type);
            m_pDrawRealTime.DrawGridNowDataFuturesNew((byte)Type);
            m_pDrawRealTime.DrawGridNowDataIndexNew((byte)Type);
            m_pDrawRealTime.DrawGridNowDataStockNew((byte)Type);
        }

        //画实时数据
        private void DrawRealTime(string strName, string strValue, Color pColor
            , bool bIsOrderQueue = false, string strVolValue = "")
        {
            // The label takes its colour from the shared colour set and the value uses pColor. A
            // third block with a 10-pixel left gap is added only when bIsOrderQueue is true;
            // otherwise strVolValue is ignored.
            StackPanel pPanel = new StackPanel();
            pPanel.Orientation = Orientation.Horizontal;

            
            TextBlock tb = null;
            String strText;
            strText = strName;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Text = strText;
            tb.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pPanel.Children.Add(tb);
            

            strText = strValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Text = strText;
            tb.Foreground = new SolidColorBrush(pColor);
            pPanel.Children.Add(tb);


            if (bIsOrderQueue == true)
            {
                strText = strVolValue;
                tb = new TextBlock();
                tb.FontSize = 20;
                tb.Margin = new Thickness(10, 0, 0, 0);
                tb.Text = strText;
                pPanel.Children.Add(tb);
            }


            // Rows are placed by top margin. With the initial value of 5, the first row sits at 5
            // and the second at 25, since each call adds 20.
            pPanel.Margin = new Thickness(0, RealTimeRowHeight, 0, 0);
            m_pRealTimeDrawControl.Children.Add(pPanel);

            RealTimeRowHeight += 20;
        }

        //画实时数据
        private void DrawRealTime(string strName, string strValue, Color pColor
            , Grid pGrid, int nRow, int nCol)
        {
            // Position comes from the grid cell, not from a counter, so call order does not
            // matter. For example, nRow 2 and nCol 1 give y = 30*2+10 = 70 and x = 150.
            double y = 30 * nRow + 10;
            double x = 150 * nCol;

            StackPanel pPanel = new StackPanel();
            pPanel.Orientation = Orientation.Horizontal;

            
            TextBlock tb = null;
            string strText;
            strText = strName;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            tb.Text = strText;
            pPanel.Children.Add(tb);            

            strText = strValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(pColor);
            tb.Text = strText;
            pPanel.Children.Add(tb);

            pPanel.Margin = new Thickness(x, y, 0, 0);
            pGrid.Children.Add(pPanel);
        }

        //画实时数据
        private void DrawRealTime(string strName, string strValue, Color pColor, GarvilixPanel pPanel)
        {
            // Appends to the caller's panel with a 10-pixel indent. Successive rows land at 5, 35,
            // 65 as RealTimeRowHeightEx grows by 30.
            StackPanel pPanelx = new StackPanel();
            pPanelx.Orientation = Orientation.Horizontal;

            
            TextBlock tb = null;
            string strText;
            strText = strName;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            tb.Text = strText;
            pPanelx.Children.Add(tb);            

            strText = strValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(pColor);
            tb.Text = strText;
            pPanelx.Children.Add(tb);

            pPanelx.Margin = new Thickness(10, RealTimeRowHeightEx, 0, 0);
            pPanel.Children.Add(pPanelx);

            RealTimeRowHeightEx += 30+0;
        }


        //画买卖盘
        private void DrawBuySell(string strName, string strPriceValue
            , Color pPriceColor, string strVolValue, Color pVolColor)
        {
            // Builds a label, price and volume row. The volume block has its own colour and a
            // 10-pixel left gap.
            StackPanel pPanel = new StackPanel();
            pPanel.Orientation = Orientation.Horizontal;

            
            TextBlock tb = null;
            string strText;
            strText = strName;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            tb.Text = strText;
            pPanel.Children.Add(tb);
            

            strText = strPriceValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(pPriceColor);
            tb.Text = strText;
            pPanel.Children.Add(tb);


            strText = strVolValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(pVolColor);
            tb.Margin = new Thickness(10, 0, 0, 0);
            tb.Text = strText;
            pPanel.Children.Add(tb);


            // The top margin comes from BuySellRowHeight, which then grows by 30, so calls from
            // either overload interleave on one vertical sequence.
            pPanel.Margin = new Thickness(0, BuySellRowHeight, 0, 0);
            BuySellRowHeight += 30;
        }

        //画买卖盘
        private void DrawBuySell(string strName, string strPriceValue, Color pPriceColor
            , string strVolValue, Color pVolColor, GarvilixPanel pPanel)
        {
            // Same row layout as the other DrawBuySell overload, but it is added to the given
            // panel with a 10-pixel indent.
            StackPanel pPanelx = new StackPanel();
            pPanelx.Orientation = Orientation.Horizontal;

            
            TextBlock tb = null;
            string strText;
            strText = strName;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(GarvilixColors.ToColor("#FFBBBBBB"));
            tb.Text = strText;
            pPanelx.Children.Add(tb);
            

            strText = strPriceValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(pPriceColor);
            tb.Text = strText;
            pPanelx.Children.Add(tb);


            strText = strVolValue;
            tb = new TextBlock();
            tb.FontSize = 20;
            tb.Foreground = new SolidColorBrush(pVolColor);
            tb.Margin = new Thickness(10, 0, 0, 0);
            tb.Text = strText;
            pPanelx.Children.Add(tb);


            pPanelx.Margin = new Thickness(10, BuySellRowHeight, 0, 0);
            pPanel.Children.Add(pPanelx);

            BuySellRowHeight += 30;
        }

        /// <summary>
        /// Returns the cached m_lMatchType only when pCode is non-null, its market from
        /// CZZHsStruct.MakeMarket equals 8192, and the value is positive. A null code or a match
        /// type of 0 yields 1.
        /// </summary>
        public int GetStockHKHand(CodeInfo pCode, int nHand)
        {
            if (pCode != null && CZZHsStruct.MakeMarket(pCode.m_cCodeType) == 8192)
            {
                if (m_pTSCashe.m_pShareNowData.m_hkData.m_lMatchType > 0)
                {
                    return (int)m_pTSCashe.m_pShareNowData.m_hkData.m_lMatchType;
                }
            }

            return 1;
        }

        private void OnAddUserStockButtonTap(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // b is always true, so the else-if below amounts to "Tag is true".
            bool b = true;

            StockUserInfo m_pStockInfo = m_pDataMgt.GetCurrentStock();            
            UserStockItem item = new UserStockItem();
            item.Code = m_pStockInfo.m_ciStockCode.m_cCode;
            item.CodeType = m_pStockInfo.m_ciStockCode.m_cCodeType;
            item.Name = m_pStockInfo.m_cStockName;

            TextButton pAddButton = sender as TextButton;
            // The handler is registered before the request is posted so the reply is caught.
            // OnUserStockCallback removes it again.
            CGarvilixUserStockMgt.Instance.AddPostDtatHandler(OnUserStockCallback); 
            // The button's Tag must hold a bool: false means the stock is not yet in the list, so
            // it is added, and true means it is deleted. A null or non-bool Tag makes this cast
            // throw.
            bool bFlag = (bool)pAddButton.Tag;
            
            if (!bFlag)
            {
                CGarvilixUserStockMgt.Instance.AddorDelUserStock(AddOrDelete.Add, item, 0);
            }
            else if(bFlag==b)
            {
                CGarvilixUserStockMgt.Instance.AddorDelUserStock(AddOrDelete.Delete, item, 0);
            }
        }
        

        async public void OnUserStockCallback(object send, AsyncPostDataEventArgs e)
        {

            // Marshalled to the UI thread through the data manager's dispatcher, because the body
            // creates a dialog and changes a button.
            await m_pDataMgt.m_pdispatcher.RunAsync(
                    Windows.UI.Core.CoreDispatcherPriority.Normal,
                    new Windows.UI.Core.DispatchedHandler(() =>
                    {
                        bool b = true;
                        string strShow = e.AnsData.GetErrorMessage();
                        SelberelToastMessageDialog mf = new SelberelToastMessageDialog();
                        mf.Show(GarvilixErroMessage.NullPhoneTitle, strShow);                       
                        // Unregistering here means each registration made by a tap serves a single
                        // reply.
                        CGarvilixUserStockMgt.Instance.DelPostDtatHandler(OnUserStockCallback);
                        // The button is looked up by the name "AddOrDelUserStock" inside the host
                        // panel, so that panel must contain a TextButton with that name.
                        TextButton pAddButton = m_pRealTimeDrawControl.FindName("AddOrDelUserStock") as TextButton;                             
                        bool bFlag = (bool)pAddButton.Tag;
                        // The Tag and image flip without inspecting e, so the toast text is the
                        // only place the reply's content appears.
                        if (!bFlag)
                        {
                            pAddButton.MyImageSource = "ms-appx:///GarvilixData/Images/Details/DelStock-big.png";
                            pAddButton.Tag = true;
                        }
                        else if (bFlag== b)
                        {
                            pAddButton.MyImageSource = "ms-appx:///GarvilixData/Images/Details/AddStock-big.png";
                            pAddButton.Tag = false;
                        }
                    })
                );       
        }

        /// <summary>
        /// Builds the same item as the tap handler and asks the user-stock manager, with the same
        /// first argument 0, whether it is already listed. The method returns that answer
        /// unchanged.
        /// </summary>
        private bool CheckUserStock()
        {

            StockUserInfo m_pStockInfo = m_pDataMgt.GetCurrentStock();
            UserStockItem item = new UserStockItem();
            item.Code = m_pStockInfo.m_ciStockCode.m_cCode;
            item.CodeType = m_pStockInfo.m_ciStockCode.m_cCodeType;
            item.Name = m_pStockInfo.m_cStockName;
            if (CGarvilixUserStockMgt.Instance.UserStockMgt.CheckUserStock(0, item))
            {
                return true;
            }
            return false;

        }
    }



}
