/*
 * Hosts one stock's intraday view: a trend index control, a tick list and a capital control, laid
 * out in two grids. The first load creates the three children and subscribes to the trend
 * control's events. Later loads or IniData calls reuse the same children and pass them the new
 * stock code. Arrow keys go to the trend control, its events are relayed to this control's own
 * subscribers, and OnNavigatedFrom cascades to every child that has been created.
 */
using System;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    public sealed partial class TrendCrl : GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// The three children stay null until the first AddDrawControl call and are never recreated
        /// after that.
        /// </summary>
        TrendIndexCrl pTrendIndexCrl;
        TickCrl pTickCrl;
        CapitalCrl pCapitalCrl;
        StockUserInfo m_pStockUserInfo;
        /// <summary>
        /// The title text is always set, but it is shown only when bIsShowTitle is true.
        /// </summary>
        public TrendCrl(StockDetailItem pStockUserInfo,bool bIsShowTitle = false)
        {
            this.InitializeComponent();
            m_pStockUserInfo = pStockUserInfo.m_pStockUserInfo;
            if (bIsShowTitle)
            {
                PageTitle.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
            else
            {
                PageTitle.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }

            PageTitle.Text = m_pStockUserInfo.m_cStockName + "    " + m_pStockUserInfo.m_ciStockCode.m_cCode;
        }

        /// <summary>
        /// If the control is unloaded and loaded again, AddDrawControl finds the children already
        /// built and only reloads their data.
        /// </summary>
        protected override  void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            if (m_pStockUserInfo != null)
            {
                SaveLastViewStock();

                AddDrawControl(m_pStockUserInfo);

            }
        }

        /// <summary>
        /// Unlike the constructor, this also refreshes the title; bNeedRecoveryScrollBar reaches
        /// only the trend index control.
        /// </summary>
        public void IniData(StockDetailItem pStockUserInfo, bool bNeedRecoveryScrollBar)
        {
          
            m_pStockUserInfo = pStockUserInfo.m_pStockUserInfo;
            if (m_pStockUserInfo != null)
            {
                SaveLastViewStock();

                AddDrawControl(m_pStockUserInfo, bNeedRecoveryScrollBar);

                PageTitle.Text = m_pStockUserInfo.m_cStockName + "    " + m_pStockUserInfo.m_ciStockCode.m_cCode;
            }
        }
        /// <summary>
        /// This is started without being awaited, so callers go on while the save runs, and any
        /// failure is silently dropped.
        /// </summary>
        private async void SaveLastViewStock()
        {
            try
            {
                // Record format is name,code,codeType followed by "|"; for example, name X, code
                // 600000 and type 1 give "X,600000,1|".
                string text = m_pStockUserInfo.m_cStockName + "," + m_pStockUserInfo.m_ciStockCode.m_cCode + "," + m_pStockUserInfo.m_ciStockCode.m_cCodeType + "|";
                await CZZSystem.SaveLastViewStock(text);

            }
            catch
            { 
            }
        }
        private void AddDrawControl(StockUserInfo stockUserInfo,bool bNeedRecoveryScrollBar = false)
        {
            if (pTrendIndexCrl == null)
            {
                // The trend control also gets TrendRealTime and the shared wrap grid, so it works
                // with the same container as the other two children.
                pTrendIndexCrl = new TrendIndexCrl(stockUserInfo.m_ciStockCode.m_cCode, TrendRealTime, OtherDataWrapGridContainer);
                // Handlers are attached only when the child is created, so repeated loads never
                // add duplicate subscriptions.
                pTrendIndexCrl.OnRefreshSort += new TrendIndexCrl.EventHandlerWlz(OnReFreshSort);
                pTrendIndexCrl.OnShowTrend += new TrendIndexCrl.EventHandler(OnShowTrendCrl);
                // Clearing first ensures the trend control is the only child of TrendDrawGrid.
                TrendDrawGrid.Children.Clear();
                TrendDrawGrid.Children.Add(pTrendIndexCrl);
            }
            else
            {
                pTrendIndexCrl.IniData(stockUserInfo.m_ciStockCode.m_cCode, bNeedRecoveryScrollBar);
            }
            if (pTickCrl == null)
            {
                pTickCrl = new TickCrl(stockUserInfo.m_ciStockCode.m_cCode, OtherDataWrapGridContainer);
                // The tick list spans three rows of the wrap grid. It is added before the capital
                // control, so it comes first in the layout.
                VariableSizedWrapGrid.SetRowSpan(pTickCrl, 3);
                OtherDataWrapGridContainer.Children.Add(pTickCrl);
            }
            else
            {
                pTickCrl.IniData(stockUserInfo.m_ciStockCode.m_cCode);
            }
            if (pCapitalCrl == null)
            {
                pCapitalCrl = new CapitalCrl(stockUserInfo.m_ciStockCode.m_cCode, OtherDataWrapGridContainer);
                OtherDataWrapGridContainer.Children.Add(pCapitalCrl);
            }
            else
            {
                pCapitalCrl.IniData(stockUserInfo.m_ciStockCode.m_cCode);
            }
        }


        

        /// <summary>
        /// Before the first load the trend control is null, and key presses do nothing.
        /// </summary>
        public void OnLeftKeyDown()
        {
            if (pTrendIndexCrl != null)
            {
                pTrendIndexCrl.OnLeftKeyDown();
            }
        }

        public void OnRightKeyDown()
        {
            if (pTrendIndexCrl != null)
            {
                pTrendIndexCrl.OnRightKeyDown();
            }
        }

        public void OnUpKeyDown()
        {
            if (pTrendIndexCrl != null)
            {
                pTrendIndexCrl.OnUpKeyDown();
            }
        }

        public void OnDownKeyDown()
        {
            if (pTrendIndexCrl != null)
            {
                pTrendIndexCrl.OnDownKeyDown();
            }
        }

        public delegate void EventHandler(bool bValue);
        public event EventHandler OnShowTrend;
        /// <summary>
        /// Relays the trend control's event to this control's subscribers; the null check covers
        /// the case where nobody has subscribed.
        /// </summary>
        private void OnShowTrendCrl(bool bValue)
        {
            if (OnShowTrend != null)
                OnShowTrend(bValue);
        }

        public delegate void EventHandlerWlz();
        public event EventHandlerWlz OnRefreshSort;
        private void OnReFreshSort()
        {
            if (OnRefreshSort != null)
                OnRefreshSort();
        }
        
        /// <summary>
        /// Owners should call this when leaving the page, because TickCrl's own OnUnloaded does not
        /// remove its refresh registration; that only happens here.
        /// </summary>
        public void OnNavigatedFrom()
        {
            if (pTrendIndexCrl != null)
            {
                pTrendIndexCrl.OnNavigatedFrom();
            }
            if (pTickCrl != null)
            {
                pTickCrl.OnNavigatedFrom();
            }
            if (pCapitalCrl != null)
            {
                pCapitalCrl.OnNavigatedFrom();
            }
        }
    }

}
