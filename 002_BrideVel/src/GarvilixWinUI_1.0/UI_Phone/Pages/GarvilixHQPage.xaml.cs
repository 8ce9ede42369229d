/*
 * Drives a phone quote screen made of three panels: a market list, a sortable stock list and a
 * trend chart for one stock. The market control reports a chosen market to OnChangeMarket, which
 * builds or refills the sort control; the sort control reports stocks through OnSelectionChanged
 * and OnRequestTrend, which build or refill the trend control. Opening the trend panel is a
 * handshake: a handler sets m_bNeedDoneOpenStory and loads the trend control, and the open
 * animation plays only when the trend control later calls OnShowTrend. m_bCurOpen records whether
 * the panel is open and picks the storyboards that OnSizeChanged and the open/close button play,
 * while m_nWidth and m_nHeight, recomputed on each size change, feed the close animations. App bar
 * buttons switch markets or send commands through MenuMsg, and two menu actions open a web page
 * for the current stock.
 */
using Windows.Foundation;
using Windows.System.UserProfile;
using Windows.UI.Xaml;
using System;
using Windows.UI.Xaml.Controls;

using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;
using NotificationsExtensions;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using System.Collections.Generic;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.Resources.Core;
using Windows.Graphics.Display;
using Windows.UI.Xaml.Media.Imaging;
using ALNOVIK.Garvilix.UI.Controls.Hq;

using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.UI.Pages.Base;


namespace ALNOVIK.Garvilix.UI.Pages
{
    /// <summary>
    /// 行情页：市场列表、排序列表与走势图。
    /// </summary>
    public sealed partial class GarvilixHQPage : GarvilixCommonPage
    {
        /// <summary>
        /// Trend chart control for the current stock. It is created on the first selection or open
        /// click and added to TrendGrid, and it is set back to null only when OnRequestTrend
        /// receives null.
        /// </summary>
        TrendCrl m_pTrendCrl = null;

        /// <summary>
        /// Sort list control. The first OnChangeMarket creates it and later market changes refill
        /// it with IniData, so handlers check it for null before use.
        /// </summary>
        SortCrl m_pSortControl = null;

        /// <summary>
        /// Market list control. AddMarketControl replaces it with a fresh instance each time the
        /// market set changes.
        /// </summary>
        MarketCrl m_pMarketControl = null;

        /// <summary>
        /// True while the trend panel is open, meaning the market list is slid out and the sort
        /// list shrunk. It picks between the open and close storyboards and gates the arrow-key
        /// handlers and OnRequestTrend.
        /// </summary>
        bool m_bCurOpen = false;

        /// <summary>
        /// Set when a selection or the open button has just loaded the trend control. OnShowTrend
        /// plays the open animation only while this is set and then clears it, so a trend callback
        /// with no new request does not reopen the panel.
        /// </summary>
        bool m_bNeedDoneOpenStory = false;

        /// <summary>
        /// Width the sort list gets with the trend panel closed, recomputed in OnSizeChanged; the
        /// close storyboards animate back to it.
        /// </summary>
        double m_nWidth;
        /// <summary>
        /// Content height captured in OnSizeChanged; the portrait storyboards scale the sort list
        /// height from it.
        /// </summary>
        double m_nHeight;

        /// <summary>
        /// Stock last selected or requested. The open button, the 3813 command and actions 1406 and
        /// 1407 all do nothing while it is null.
        /// </summary>
        StockUserInfo m_pStockUserInfo = null;
        /// <summary>
        /// Detail item last delivered by OnRequestTrend, used to build or refill the trend control
        /// when the open button is pressed.
        /// </summary>
        StockDetailItem m_pStockDetailItem = null;

        /// <summary>
        /// Orientation seen by the last OnSizeChanged. It starts as Landscape so the open/close
        /// handlers pick the landscape storyboards before the first size change.
        /// </summary>
        DisplayOrientations m_pCurrentOrientation;
        /// <summary>
        /// One ease-out cubic function shared by every animation on this page.
        /// </summary>
        CubicEase _EasingFunction;

        /// <summary>
        /// Sets both shrink ratios to 0.3, so the open panel keeps 30% of the sort list's width or
        /// height. It then registers the page with the app bar manager and installs the trend
        /// bottom bar and the market top bar; LoadState may add another top bar for the requested
        /// market group.
        /// </summary>
        public GarvilixHQPage()
        {
            m_nSortWidthPer = 0.3;
            m_nSortHeightPer = 0.3;
            m_pCurrentOrientation = DisplayOrientations.Landscape;
            _EasingFunction = new CubicEase();
            _EasingFunction.EasingMode = EasingMode.EaseOut;

            this.InitializeComponent();

            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddBottomAppBar(GarvilixAppBarID.TrendBottomBar, OnBottomBarClick, null);
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_MARKET, OnBottomBarClick, null);
        }

        /// <summary>
        /// Stock passed in by navigation. It is held only until OnChangeMarket hands it to the
        /// first SortCrl and is then cleared, so it affects only that first sort list.
        /// </summary>
        object m_pUserStock = null;

        /// <summary>
        /// An Int16 parameter only chooses which top app bar is shown; a boxed integer of any other
        /// type does not match and falls to the last branch. A StockUserInfo or UserStockItem
        /// parameter starts the page with the trend panel marked open and the button showing the
        /// open image, and the stock is kept for the first sort list. Every branch ends by
        /// rebuilding the market control.
        /// </summary>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {

            if (navigationParameter != null && navigationParameter is Int16)
            {
                m_pUserStock = null;

                Int16 nParam = (Int16)navigationParameter;
                switch (nParam)
                {
                    case 1503:
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_ALLA, OnBottomBarClick, null);
                        break;
                    case 1502:
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_STOCK, OnBottomBarClick, null);
                        break;
                    case 3406:
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_USER, OnBottomBarClick, null);
                        break;
                    case 1504:
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_GLOBAL, OnBottomBarClick, null);
                        break;
                }
            }
            else if (navigationParameter != null && navigationParameter is StockUserInfo)
            {
                GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_STOCK, OnBottomBarClick, null);
                m_pUserStock = navigationParameter;
                m_bCurOpen = true;

                ImageBrush back = new ImageBrush();
                back.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/Details/HQOpen.png", UriKind.RelativeOrAbsolute));
                OpenCloseButton.Background = back;

            }
            else if (navigationParameter != null && navigationParameter is UserStockItem)
            {
                GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_STOCK, OnBottomBarClick, null);

                m_pUserStock = navigationParameter;
                m_bCurOpen = true;

                ImageBrush back = new ImageBrush();
                back.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/Details/HQOpen.png", UriKind.RelativeOrAbsolute));
                OpenCloseButton.Background = back;
            }
            else
            {
                m_pUserStock = null;
            }

            AddMarketControl();
            return;

        }

        /// <summary>
        /// Back steps through saved sort-list states before leaving the page. While
        /// BankDataSourceCollentions holds entries, the last entry's paging start, count, sort
        /// column, direction and request strings are restored into the sort control and DelItem is
        /// then called. Base navigation runs only when the collection or its list is null or empty.
        /// </summary>
        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            if (BankDataSourceCollentions.Instance == null || BankDataSourceCollentions.Instance.Items == null || BankDataSourceCollentions.Instance.Items.Count < 1)
            {
                base.GoBack(sender, e);
                return;
            }

            // Index of the newest saved entry. Count is at least 1 here, so the index is never
            // negative; for example, Count 3 gives index 2.
            int nCount = BankDataSourceCollentions.Instance.Items.Count - 1;
            int ReqStartPos = (int)BankDataSourceCollentions.Instance.Items[nCount].ReqStartPos;
            int MaxCount = (int)BankDataSourceCollentions.Instance.Items[nCount].MaxCount;
            int SortIndex = BankDataSourceCollentions.Instance.Items[nCount].SortIndex;
            string SortDirection = BankDataSourceCollentions.Instance.Items[nCount].SortDirection;
            string HsString = BankDataSourceCollentions.Instance.Items[nCount].HsString;
            string ReqActionNum = BankDataSourceCollentions.Instance.Items[nCount].ReqActionNum;

            m_pSortControl.RecoveryData(ReqStartPos, MaxCount, SortIndex, SortDirection, HsString, ReqActionNum);
            BankDataSourceCollentions.DelItem();
        }

        /// <summary>
        /// Nothing is written to pageState, so what the page shows on entry comes only from the
        /// navigation parameter handled in LoadState.
        /// </summary>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {

        }

        /// <summary>
        /// Forwards the page exit to the sort and trend controls, each only if it has been created.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            if( m_pSortControl != null)
            {
                m_pSortControl.OnNavigatedFrom();
            }

            if( m_pTrendCrl != null)
            {
                m_pTrendCrl.OnNavigatedFrom();
            }
        }

        /// <summary>
        /// Takes the previous market control out of MarketGrid if it is there and adds a new one
        /// with a 10-pixel top margin. The new control's login request is wired to MenuMsg and its
        /// market change to OnChangeMarket. LoadState, the market buttons and OnSortHotConcern call
        /// this after choosing the market group.
        /// </summary>
        private void AddMarketControl()
        {
            if (MarketGrid.Children.Contains(m_pMarketControl))
            {
                MarketGrid.Children.Remove(m_pMarketControl);
            }

            m_pMarketControl = new MarketCrl();
            m_pMarketControl.Margin = new Thickness(0d, 10d, 0d, 0d);
            m_pMarketControl.OnShowLogin += MenuMsg;
            m_pMarketControl.OnChangeMarket += OnChangeMarket;

            MarketGrid.Children.Add(m_pMarketControl);
        }

        /// <summary>
        /// Handles a market chosen in the market control. It shows the market name as the subtitle,
        /// then either builds the sort list on first use or reloads the existing one with the new
        /// request action and parameter.
        /// </summary>
        private void OnChangeMarket(string MarketName, string ReqAction, string ReqParameter)
        {
            // Calls DelItem on the saved sort states before switching; GoBack reads the same
            // collection.
            BankDataSourceCollentions.DelItem();

            pageSubTitle.Content = MarketName;

            if (m_pSortControl == null)
            {
                // With no stock from navigation, the list is built from the request alone.
                // Otherwise the matching constructor overload receives the stock, and m_pUserStock
                // is cleared so it is used only once.
                if (m_pUserStock == null)
                {
                    m_pSortControl = new SortCrl(ReqAction, ReqParameter, true);
                }
                else
                {
                    if (m_pUserStock is StockUserInfo)
                    {
                        m_pSortControl = new SortCrl((StockUserInfo)m_pUserStock, ReqAction, ReqParameter, true);
                    }
                    else if (m_pUserStock is UserStockItem)
                    {
                        m_pSortControl = new SortCrl((UserStockItem)m_pUserStock, ReqAction, ReqParameter, true);
                    }
                    m_pUserStock = null;
                }
                // Events are wired only here, at creation, so later markets reloaded through
                // IniData keep the same subscriptions.
                m_pSortControl.Margin = new Thickness(10d, 10d, 0d, 0d);
                m_pSortControl.OnSelectionChanged = OnSelectionChanged;
                m_pSortControl.OnRequestTrend += OnRequestTrend;

                // SortGrid is cleared first so it holds only this sort control.
                SortGrid.Children.Clear();
                SortGrid.Children.Add(m_pSortControl);
            }
            else
            {
                m_pSortControl.IniData(ReqAction, ReqParameter);
            }
        }

        /// <summary>
        /// Called by the sort control with the stock to chart. Null clears the remembered stock,
        /// drops the trend control and empties TrendGrid. Otherwise the item is remembered even
        /// while the panel is closed, so a later open click can show it. With the panel open, the
        /// trend control is built on first use, or refilled with IniData(item, false) only when the
        /// stock code differs from the previous one.
        /// </summary>
        private void OnRequestTrend(StockDetailItem detailItem)
        {
            if (detailItem == null)
            {
                m_pStockDetailItem = null;
                m_pStockUserInfo = null;
                m_pTrendCrl = null;

                TrendGrid.Children.Clear();
                return;
            }

            // Worked out before the fields are overwritten. With no previous stock, this counts as
            // a change. If CompareCodeInfo finds the same code, the result is false and an
            // existing trend control is left as it is.
            bool bStockChanged = m_pStockUserInfo == null || !m_pStockUserInfo.m_ciStockCode.CompareCodeInfo(detailItem.m_pStockUserInfo.m_ciStockCode);
            m_pStockDetailItem = detailItem;
            m_pStockUserInfo = detailItem.m_pStockUserInfo;
            if (!m_bCurOpen)
            {
                return;
            }

            if (m_pTrendCrl == null)
            {
                m_pTrendCrl = new TrendCrl(detailItem, true);

                m_pTrendCrl.OnRefreshSort += OnRefreshSort;
                m_pTrendCrl.OnShowTrend += OnShowTrend;
                m_pTrendCrl.Margin = new Thickness(10d, 10d, 0d, 0d);
                TrendGrid.Children.Add(m_pTrendCrl);
            }
            else if (bStockChanged)
            {
                m_pTrendCrl.IniData(detailItem, false);
            }
        }

        /// <summary>
        /// Handles a tap in the sort list. It reads the item at the list's SelectIndex, remembers
        /// its stock, and sets m_bNeedDoneOpenStory so the panel opens when the trend control
        /// reports back through OnShowTrend. Unlike OnRequestTrend, it loads the trend control
        /// whether or not the panel is open and refills it with IniData(item, true).
        /// m_pStockDetailItem is left unchanged here.
        /// </summary>
        private void OnSelectionChanged(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            SortCrl pSortControl = sender as SortCrl;
            // The sender must be a SortCrl with loaded details; otherwise the tap is ignored.
            if (pSortControl == null || pSortControl.m_pStockDetails == null)
            {
                return;
            }
            StockDetailItem pStockDetailItem = (StockDetailItem)pSortControl.m_pStockDetails.Items[pSortControl.m_pStockDetails.SelectIndex];
            if (pStockDetailItem == null) return;

            m_bNeedDoneOpenStory = true;

            m_pStockUserInfo = pStockDetailItem.m_pStockUserInfo;
            if (m_pTrendCrl == null)
            {
                m_pTrendCrl = new TrendCrl(pStockDetailItem, true);

                m_pTrendCrl.OnRefreshSort += OnRefreshSort;
                m_pTrendCrl.OnShowTrend += OnShowTrend;
                m_pTrendCrl.Margin = new Thickness(10d, 10d, 0d, 0d);
                TrendGrid.Children.Add(m_pTrendCrl);
            }
            else
            {
                m_pTrendCrl.IniData(pStockDetailItem, true);
            }
        }

        /// <summary>
        /// Toggles the trend panel. Closing plays the current orientation's close storyboard at
        /// once and switches the button to the close image; with orientation None, only the flag is
        /// cleared. Opening needs a remembered stock and does not animate here. It sets
        /// m_bNeedDoneOpenStory and loads the trend control, and OnShowTrend runs the open
        /// storyboard afterwards.
        /// </summary>
        private void OnOpenCloseClick(object sender, RoutedEventArgs e)
        {
            if (m_bCurOpen)
            {
                switch(m_pCurrentOrientation)
                {
                    case DisplayOrientations.Landscape:
                    case DisplayOrientations.LandscapeFlipped:
                        {
                            Storyboard mOpenStoryboard = PrepareCloseStory();
                            mOpenStoryboard.Begin();

                            ImageBrush back = new ImageBrush();
                            back.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/Details/HQClose.png", UriKind.RelativeOrAbsolute));
                            OpenCloseButton.Background = back;
                        }
                        break;
                    case DisplayOrientations.Portrait:
                    case DisplayOrientations.PortraitFlipped:
                        {
                            Storyboard mOpenStoryboard = PrepareCloseStoryEx();
                            mOpenStoryboard.Begin();

                            ImageBrush back = new ImageBrush();
                            back.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/Details/HQClose.png", UriKind.RelativeOrAbsolute));
                            OpenCloseButton.Background = back;
                        }
                        break;
                    case DisplayOrientations.None:
                        break;
                }

                
                // Cleared after the close animation starts, for every orientation including None.
                m_bCurOpen = false;
            }
            else
            {
                if (m_pStockUserInfo == null)
                {
                    return;
                }

                m_bNeedDoneOpenStory = true;

                if (m_pTrendCrl == null)
                {
                    // Built from m_pStockDetailItem, the item last passed to OnRequestTrend.
                    m_pTrendCrl = new TrendCrl(m_pStockDetailItem, true);

                    m_pTrendCrl.OnRefreshSort += OnRefreshSort;
                    m_pTrendCrl.OnShowTrend += OnShowTrend;
                    m_pTrendCrl.Margin = new Thickness(10d, 10d, 0d, 0d);
                    TrendGrid.Children.Add(m_pTrendCrl);
                }
                else
                {
                    m_pTrendCrl.IniData(m_pStockDetailItem, true);
                }
            }
        }

        /// <summary>
        /// Callback from the trend control. When bValue is true, it scrolls the control's
        /// TrendDrawScrollViewer, if the control has one under that name. It then plays the open
        /// storyboard only for a pending open request while the panel is closed and marks the panel
        /// open. The pending flag is always cleared, so one request opens the panel at most once.
        /// </summary>
        private void OnShowTrend(bool bValue)
        {
            if (m_pTrendCrl != null)
            {
                if (bValue)
                {
                    ScrollViewer scroll = m_pTrendCrl.FindName("TrendDrawScrollViewer") as ScrollViewer;
                    if (scroll != null)
                    {
                        scroll.ScrollToHorizontalOffset(-scroll.HorizontalOffset);
                    }
                }
            }

            if (m_bNeedDoneOpenStory && !m_bCurOpen)
            {
                switch (m_pCurrentOrientation)
                {
                    case DisplayOrientations.Landscape:
                    case DisplayOrientations.LandscapeFlipped:
                        {
                            Storyboard mOpenStoryboard = OpenStoryboard();
                            mOpenStoryboard.Begin();

                            ImageBrush back = new ImageBrush();
                            back.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/Details/HQOpen.png", UriKind.RelativeOrAbsolute));
                            OpenCloseButton.Background = back;
                        }
                        break;
                    case DisplayOrientations.Portrait:
                    case DisplayOrientations.PortraitFlipped:
                        {
                            Storyboard mOpenStoryboard = OpenStoryboardEx();
                            mOpenStoryboard.Begin();

                            ImageBrush back = new ImageBrush();
                            back.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/Details/HQOpen.png", UriKind.RelativeOrAbsolute));
                            OpenCloseButton.Background = back;
                        }
                        break;
                    case DisplayOrientations.None:
                        break;
                }
                m_bCurOpen = true;
            }

            m_bNeedDoneOpenStory = false;
        }
        /// <summary>
        /// Landscape open runs three 300 ms animations together. The market list slides left by its
        /// width, the market list width shrinks from 200 to 0, and the sort list narrows to
        /// m_nSortWidthPer of its width. For example, a SortGrid width of 1006 goes to 301.8.
        /// </summary>
        private Storyboard OpenStoryboard()
        {
            Storyboard mOpenStoryboard = new Storyboard();
            DoubleAnimation mOpenStoryAnimation = OpenMarketTranslateXAnimation();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = OpenMarketGridAnimation();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = OpenSortGridAnimation();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            return mOpenStoryboard;
        }

        private DoubleAnimation OpenMarketTranslateXAnimation()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = 0;
            // Uses MarketGrid.Width as read when the storyboard is built; with the list already at
            // width 0, the slide goes from 0 to 0.
            mOpenStoryAnimation.To = - MarketGrid.Width;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;

            Storyboard.SetTarget(mOpenStoryAnimation, MarketTransform);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, new PropertyPath("TranslateX").Path);
            return mOpenStoryAnimation;
        }
        private DoubleAnimation OpenMarketGridAnimation()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = 200; // 宽度
            mOpenStoryAnimation.To = 0;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            // Width is a layout property, so it animates only with EnableDependentAnimation set.
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, MarketGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }
        private DoubleAnimation OpenSortGridAnimation()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            // From is the width read when the storyboard is built; OnSizeChanged sets
            // SortGrid.Width to m_nWidth just before it plays this storyboard.
            mOpenStoryAnimation.From = SortGrid.Width; // 宽度
            mOpenStoryAnimation.To = SortGrid.Width * m_nSortWidthPer; // 宽度

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, SortGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }

        /// <summary>
        /// Landscape close reverses the open storyboard with fixed market values. The market list
        /// slides in from -200 and grows from 0 to 200, and the sort list widens from m_nWidth ×
        /// m_nSortWidthPer back to m_nWidth. For example, with m_nWidth 1006 the sort list animates
        /// from 301.8 to 1006.
        /// </summary>
        private Storyboard PrepareCloseStory()
        {           
            Storyboard mOpenStoryboard = new Storyboard();
            DoubleAnimation mOpenStoryAnimation = CloseMarketTranslateXAnimation();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = CloseMarketGridAnimation();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = CloseSortGridAnimation();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            return mOpenStoryboard;
        }

        private DoubleAnimation CloseMarketTranslateXAnimation()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            // Fixed at -200, matching the 200-pixel market width used by the width animations and
            // by OnSizeChanged.
            mOpenStoryAnimation.From = -200;
            mOpenStoryAnimation.To = 0;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;

            Storyboard.SetTarget(mOpenStoryAnimation, MarketTransform);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, new PropertyPath("TranslateX").Path);
            return mOpenStoryAnimation;
        }
        private DoubleAnimation CloseMarketGridAnimation()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = 0; // 宽度
            mOpenStoryAnimation.To = 200;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, MarketGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }
        private DoubleAnimation CloseSortGridAnimation()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = m_nWidth * m_nSortWidthPer; // 宽度
            mOpenStoryAnimation.To = m_nWidth;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, SortGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }

        /// <summary>
        /// Portrait open moves the market list out as in landscape. The sort list's height shrinks
        /// to m_nSortHeightPer of its height, and its width grows by the 200 pixels the market list
        /// gives up. For example, height 1000 goes to 300 and width 800 goes to 1000, while
        /// OnSizeChanged gives TrendGrid 700 in the row below.
        /// </summary>
        private Storyboard OpenStoryboardEx()
        {
            Storyboard mOpenStoryboard = new Storyboard();
            DoubleAnimation mOpenStoryAnimation = OpenMarketTranslateXAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = OpenMarketGridAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = OpenSortGridHeightAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = OpenSortGridWidthAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            return mOpenStoryboard;
        }

        private DoubleAnimation OpenMarketTranslateXAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = 0;
            mOpenStoryAnimation.To = -MarketGrid.Width;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;

            Storyboard.SetTarget(mOpenStoryAnimation, MarketTransform);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, new PropertyPath("TranslateX").Path);
            return mOpenStoryAnimation;
        }
        private DoubleAnimation OpenMarketGridAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = 200; // 宽度
            mOpenStoryAnimation.To = 0;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, MarketGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }
        private DoubleAnimation OpenSortGridHeightAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = SortGrid.Height; // 高度
            // From is the height read now; OnSizeChanged sets SortGrid.Height to m_nHeight just
            // before it runs this storyboard.
            mOpenStoryAnimation.To = SortGrid.Height * m_nSortHeightPer; // 高度

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, SortGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Height");
            return mOpenStoryAnimation;
        }
        private DoubleAnimation OpenSortGridWidthAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = m_nWidth; // 宽度
            // Grows by 200, the width the market list gives up in the same storyboard.
            mOpenStoryAnimation.To = m_nWidth+200;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, SortGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }

        /// <summary>
        /// Portrait close brings the market list back to 200 pixels and slides it in. The sort
        /// list's height returns from m_nHeight × m_nSortHeightPer to m_nHeight, and its width
        /// returns from m_nWidth + 200 to m_nWidth. For example, with m_nHeight 1000 and m_nWidth
        /// 800, the height goes from 300 to 1000 and the width from 1000 to 800.
        /// </summary>
        private Storyboard PrepareCloseStoryEx()
        {
            Storyboard mOpenStoryboard = new Storyboard();
            DoubleAnimation mOpenStoryAnimation = CloseMarketTranslateXAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = CloseMarketGridAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = CloseSortGridHeightAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            mOpenStoryAnimation = CloseSortGridWidthAnimationEx();
            mOpenStoryboard.Children.Add(mOpenStoryAnimation);

            return mOpenStoryboard;
        }

        private DoubleAnimation CloseMarketTranslateXAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = -200;
            mOpenStoryAnimation.To = 0;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;

            Storyboard.SetTarget(mOpenStoryAnimation, MarketTransform);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, new PropertyPath("TranslateX").Path);
            return mOpenStoryAnimation;
        }
        private DoubleAnimation CloseMarketGridAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = 0; // 宽度
            mOpenStoryAnimation.To = 200;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, MarketGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }
        private DoubleAnimation CloseSortGridHeightAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            // Uses the stored m_nHeight rather than SortGrid.Height, so the close starts from the
            // height an open at the same size would reach.
            mOpenStoryAnimation.From = m_nHeight * m_nSortHeightPer; // 高度
            mOpenStoryAnimation.To = m_nHeight;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, SortGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Height");
            return mOpenStoryAnimation;
        }
        private DoubleAnimation CloseSortGridWidthAnimationEx()
        {
            DoubleAnimation mOpenStoryAnimation = new DoubleAnimation();
            mOpenStoryAnimation.From = m_nWidth + 200; // 宽度
            mOpenStoryAnimation.To = m_nWidth;

            mOpenStoryAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300)); //动画的时长
            mOpenStoryAnimation.EasingFunction = _EasingFunction;
            mOpenStoryAnimation.EnableDependentAnimation = true;
            Storyboard.SetTarget(mOpenStoryAnimation, SortGrid);
            Storyboard.SetTargetProperty(mOpenStoryAnimation, "Width");
            return mOpenStoryAnimation;
        }

        /// <summary>
        /// Fraction of the sort list's width (landscape) or height (portrait) kept while the trend
        /// panel is open; the constructor sets both to 0.3.
        /// </summary>
        private double m_nSortWidthPer;
        private double m_nSortHeightPer;

        /// <summary>
        /// Recomputes the sort list size, places the sort and trend grids for the orientation, and
        /// replays the open or close storyboard to match m_bCurOpen at the new size. With
        /// orientation None, only SortGrid.Width and the two size fields change.
        /// </summary>
        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Width left after the window margins, the first column and the market list. When the
            // list is collapsed to 0, its 200 pixels are still subtracted, so the result is the
            // same open or closed. For example, a window of 1366 with margins of 20 and 20 and a
            // first column of 120 gives 1366 - 40 - 120 - 200 = 1006 either way.
            m_nWidth = Window.Current.Bounds.Width - ContentGrid.Margin.Left - ContentGrid.Margin.Right - ContentGrid.ColumnDefinitions[0].Width.Value - MarketGrid.Width;
            if (MarketGrid.Width == 0)
            {
                m_nWidth -= 200;
            }
            SortGrid.Width = m_nWidth;
            m_nHeight = ContentGrid.ActualHeight;

            switch (DisplayProperties.CurrentOrientation)
            {
                case DisplayOrientations.Landscape:
                case DisplayOrientations.LandscapeFlipped:
                    {
                        // In landscape, the sort list spans both rows in column 2 and the trend
                        // grid spans both rows in column 3, side by side at full height.
                        m_pCurrentOrientation = DisplayProperties.CurrentOrientation;
                        Grid.SetRow(SortGrid, 0);
                        Grid.SetRowSpan(SortGrid, 2);
                        Grid.SetColumn(SortGrid, 2);
                        Grid.SetColumnSpan(SortGrid, 1);
                        SortGrid.Height = m_nHeight;
                        if (m_nHeight <= 0)
                        {
                            SortGrid.Height = ContentGrid.ActualHeight;
                        }

                        Grid.SetRow(TrendGrid, 0);
                        Grid.SetRowSpan(TrendGrid, 2);
                        Grid.SetColumn(TrendGrid, 3);
                        Grid.SetColumnSpan(TrendGrid, 1);
                        TrendGrid.Height = m_nHeight;
                        if (m_nHeight <= 0)
                        {
                            TrendGrid.Height = ContentGrid.ActualHeight;
                        }

                        // Replaying the storyboard recomputes the animated sizes from the width
                        // and height just measured.
                        if (m_bCurOpen)
                        {                            
                            Storyboard mOpenStoryboard = OpenStoryboard();
                            mOpenStoryboard.Begin();
                        }
                        else
                        {
                            Storyboard mOpenStoryboard = PrepareCloseStory();
                            mOpenStoryboard.Begin();
                        }
                    }
                    break;
                case DisplayOrientations.Portrait:
                case DisplayOrientations.PortraitFlipped:                    
                    {
                        // In portrait, the sort list takes row 0 and the trend grid row 1, each
                        // spanning columns 2 and 3. The trend grid gets the height the open sort
                        // list gives up: with m_nHeight 1000 and ratio 0.3, that is 700.
                        m_pCurrentOrientation = DisplayProperties.CurrentOrientation;
                        SortGrid.Height = m_nHeight;
                        Grid.SetRow(SortGrid, 0);
                        Grid.SetRowSpan(SortGrid, 1);
                        Grid.SetColumn(SortGrid, 2);
                        Grid.SetColumnSpan(SortGrid, 2);

                        TrendGrid.Height = m_nHeight * (1-m_nSortHeightPer);
                        Grid.SetRow(TrendGrid, 1);
                        Grid.SetRowSpan(TrendGrid, 1);
                        Grid.SetColumn(TrendGrid, 2);
                        Grid.SetColumnSpan(TrendGrid, 2);

                        if (m_bCurOpen)
                        {
                            Storyboard mOpenStoryboard = OpenStoryboardEx();
                            mOpenStoryboard.Begin();
                        }
                        else
                        {
                            Storyboard mOpenStoryboard = PrepareCloseStoryEx();
                            mOpenStoryboard.Begin();
                        }
                    }
                    break;
                case DisplayOrientations.None:
                    break;
            }
        }

        /// <summary>
        /// Actions 3813 and 3783 build a split command with Id 3803 and the nine-cell parameter;
        /// 3813 also adds the current stock code and does nothing without a stock. The market
        /// buttons close both app bars, swap the top bar, set CZZSystem's current market id and
        /// rebuild the market control. All market buttons return at once except 3406, which breaks
        /// and so also reaches MenuMsg with a null lParam. Any other action goes to MenuMsg with a
        /// null lParam.
        /// </summary>
        public override void OnBottomBarClick(object sender, RoutedEventArgs e)
        {
            object lParam = null;

            // The sender is cast to Button and its Tag parsed as the action number; a sender of
            // another type throws InvalidCastException.
            int action = GarvilixConverter.StringToInt32(((Button)(sender)).Tag.ToString());

            GarvilixSplitCommand pGarvilixSplitCommand;
            switch (action)
            {
                case 3813:
                    if (m_pStockUserInfo == null)
                    {
                        return;
                    }
                    pGarvilixSplitCommand = new GarvilixSplitCommand();
                    pGarvilixSplitCommand.Id = 3803;
                    pGarvilixSplitCommand.Param = CZZSystem.Instance.m_JyNineCell;
                    pGarvilixSplitCommand.StockCode = m_pStockUserInfo.m_ciStockCode.m_cCode;
                    lParam = pGarvilixSplitCommand;
                    break;
                case 3783:
                    pGarvilixSplitCommand = new GarvilixSplitCommand();
                    pGarvilixSplitCommand.Id = 3803;
                    pGarvilixSplitCommand.Param = CZZSystem.Instance.m_JyNineCell;
                    lParam = pGarvilixSplitCommand;
                    break;
                case 1503:
                    {
                        this.TopAppBar.IsOpen = false;
                        this.BottomAppBar.IsOpen = false;
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_ALLA, OnBottomBarClick, null);
                        CZZSystem.Instance.m_nCurrentMarketId = "12";
                        this.AddMarketControl();
                    }
                    return;
                case 1502:
                    {
                        this.TopAppBar.IsOpen = false;
                        this.BottomAppBar.IsOpen = false;
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_STOCK, OnBottomBarClick, null);
                        CZZSystem.Instance.m_nCurrentMarketId = "1";
                        this.AddMarketControl();
                    }
                    return;
                case 3406:
                    {
                        this.TopAppBar.IsOpen = false;
                        this.BottomAppBar.IsOpen = false;
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_USER, OnBottomBarClick, null);
                        CZZSystem.Instance.m_nCurrentMarketId = "2";
                        this.AddMarketControl();
                    }
                    break;
                case 1504:
                    {
                        this.TopAppBar.IsOpen = false;
                        this.BottomAppBar.IsOpen = false;
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_GLOBAL, OnBottomBarClick, null);
                        CZZSystem.Instance.m_nCurrentMarketId = "9";
                        this.AddMarketControl();
                    }
                    return;
                case 1501:
                    {
                        this.TopAppBar.IsOpen = false;
                        this.BottomAppBar.IsOpen = false;
                        GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.GARVILIX_APPBAR_SYSTEM_MENU_HQ_MARKET, OnBottomBarClick, null);
                        CZZSystem.Instance.m_nCurrentMarketId = "3";
                        this.AddMarketControl();
                    }
                    return;
            }
            MenuMsg(action, lParam);
        }

        /// <summary>
        /// Base handling runs first. Actions 1406 and 1407 need a current stock and fetch a URL
        /// from CZZSystem. A blank or whitespace URL shows the no-info toast; otherwise the page
        /// navigates to GarvilixWebViewFullPage with an array of a tag string, the URL, the stock
        /// name and the stock code. Other actions get only the base handling.
        /// </summary>
        protected override async void OnMenuMsg(int action, object lParam = null)
        {
            base.OnMenuMsg(action, lParam);

            Type pageType = null;

            Windows.UI.Xaml.Controls.Frame pFrame = this.Frame;

            switch (action)
            {
                case 1406:
                    if (m_pStockUserInfo == null)
                    {
                        break;
                    }
                    pageType = typeof(GarvilixWebViewFullPage);
                    string fnineLocation = CZZSystem.GetFnineUrlNew(m_pStockUserInfo);

                    if (string.IsNullOrWhiteSpace(fnineLocation))
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoInfo);
                        break;
                    }
                    string[] fnineParam = new string[] { "F9", fnineLocation, m_pStockUserInfo.m_cStockName, m_pStockUserInfo.m_ciStockCode.m_cCode };
                    lParam = fnineParam;
                    GarvilixCommonPage.NavigateToHelp(pFrame, pageType, lParam);
                    break;
                case 1407:
                    if (m_pStockUserInfo == null)
                    {
                        break;
                    }
                    pageType = typeof(GarvilixWebViewFullPage);
                    string location = CZZSystem.GetFTenUrlNew(m_pStockUserInfo);

                    if (string.IsNullOrWhiteSpace(location))
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoInfo);
                        break;
                    }
                    string[] param = new string[] { "F10", location, m_pStockUserInfo.m_cStockName, m_pStockUserInfo.m_ciStockCode.m_cCode };
                    lParam = param;
                    GarvilixCommonPage.NavigateToHelp(pFrame, pageType, lParam);
                    break;
            }
        }

        /// <summary>
        /// Re-requests the sort list's data; nothing happens before the first market has created
        /// it.
        /// </summary>
        protected override void OnRefresh()
        {
            if (m_pSortControl != null)
            {
                m_pSortControl.ReqData();
            }
        }

        /// <summary>
        /// Paging is passed to the sort control and ignored until that control exists.
        /// </summary>
        private void OnPrePageClick(object sender, RoutedEventArgs e)
        {
            if (m_pSortControl == null)
            {
                return;
            }
            m_pSortControl.OnPrePage();
        }

        private void OnNextPageClick(object sender, RoutedEventArgs e)
        {
            if (m_pSortControl == null)
            {
                return;
            }
            m_pSortControl.OnNextPage();
        }

        /// <summary>
        /// Arrow keys reach the trend control only while the panel is open, so they have no effect
        /// on a closed or never-built trend view.
        /// </summary>
        protected override void OnLeftKeyDown()
        {
            if (m_pTrendCrl != null && m_bCurOpen)
            {
                m_pTrendCrl.OnLeftKeyDown();
            }
        }

        protected override void OnRightKeyDown()
        {
            if (m_pTrendCrl != null && m_bCurOpen)
            {
                m_pTrendCrl.OnRightKeyDown();
            }
        }

        protected override void OnUpKeyDown()
        {
            if (m_pTrendCrl != null && m_bCurOpen)
            {
                m_pTrendCrl.OnUpKeyDown();
            }
        }

        protected override void OnDownKeyDown()
        {
            if (m_pTrendCrl != null && m_bCurOpen)
            {
                m_pTrendCrl.OnDownKeyDown();
            }
        }

        /// <summary>
        /// Acts only when CZZSystem reports IsOutSidePhone, setting market id "4" and rebuilding
        /// the market control; otherwise the call does nothing.
        /// </summary>
        protected override void OnSortHotConcern()
        {
            if (CZZSystem.Instance.IsOutSidePhone)
            {
                CZZSystem.Instance.m_nCurrentMarketId = "4";
                this.AddMarketControl();
            }
        }
        /// <summary>
        /// Callback from the trend control. When the level-one market id is "1", it reloads the
        /// sort list with request "20193" and parameter "0". Any exception from the reload is
        /// caught and ignored.
        /// </summary>
        private void OnRefreshSort()
        {
            try
            {
                if (CZZSystem.Instance.m_nCurrentMarketLevelOneID == "1")
                {
                    m_pSortControl.IniData("20193", "0");
                }
            }
            catch
            {

            }
        }

    }
}
