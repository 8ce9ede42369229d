/*
 * Shows the chart and tick list for one stock picked from a group, lets the user step back and
 * forth through that group, and routes app bar and menu commands. LoadState takes the group from
 * saved page state or the navigation parameter. GetCurrentCodeInfo then picks the selected item
 * and rewrites the title. AddDrawControl creates the two controls on first use and reloads them
 * with the new code afterwards. GroupInfo and its SelectIndex are the shared state that every
 * handler reads, so the group must be set before any handler looks up the current stock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Hq;
using ALNOVIK.Garvilix.UI.Pages.Base;
using Windows.UI.Text;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.UI.Pages
{
    public sealed partial class GarvilixTrendPage : GarvilixCommonPage
    {
        /// <summary>
        /// Created once by AddDrawControl and reused for later stocks; it stays null until the
        /// first stock loads, which is why the refresh and key handlers check it first.
        /// </summary>
        private TrendIndexCrl pTrendIndexCrl;

        /// <summary>
        /// Follows the same create-once lifecycle as the chart, but lives inside
        /// OtherDataWrapGridContainer instead of TrendDrawGrid.
        /// </summary>
        private TickCrl pTickCrl;

        /// <summary>
        /// Holds the stock items and the selected index; LoadState replaces it, and the previous
        /// and next handlers move its SelectIndex.
        /// </summary>
        private StockDetailGroup GroupInfo = new StockDetailGroup();
        public GarvilixTrendPage()
        {
            this.InitializeComponent();

            // Registers this page as the current one so app bar callbacks reach it; the bottom bar
            // and the top bar both route to OnBottomBarClick.
            GarvilixAppBarMgt.Instance.CurrectPage = this;
           
            GarvilixAppBarMgt.Instance.AddBottomAppBar(GarvilixAppBarID.FiveBottomBar, this.OnBottomBarClick);
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.TopTrendBar, OnBottomBarClick);

        }

        protected override void LoadState(object navigationParameter, Dictionary<string, object> pageState)
        {
            // Saved page state takes priority over the navigation parameter, so returning to the
            // page restores the group and selection stored by SaveState.
            if (pageState != null && pageState.ContainsKey("DetailGroup"))
            {
                navigationParameter = pageState["DetailGroup"];
            }


            if (navigationParameter != null)
            {
                // The parameter must be a StockDetailGroup, because the cast throws for any other
                // type.
                this.GroupInfo = (StockDetailGroup)navigationParameter;
                var s = GetCurrentCodeInfo();

                if (s == null)
                    return;

                this.AddDrawControl(s);
            }
        }

        protected override void SaveState(Dictionary<string, object> pageState)
        {
            // Stored under the same key that LoadState reads back.
            pageState["DetailGroup"] = this.GroupInfo;
            m_pPopupContainer.Close();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }
      

        /// <summary>
        /// Because this is async void, callers do not wait for it, and the empty catch drops any
        /// failure, so a failed save never interrupts the page.
        /// </summary>
        private async void SaveLastViewStock()
        {
            try
            {
                var stockdetail = GetCurrentCodeInfo();
                // Builds one entry as name, code and code type joined by commas and ending in a
                // bar; for example, name A, code 123 and type 4 give "A,123,4|".
                string stockname =
                    string.Format("{0},{1},{2}|", stockdetail.m_cStockName, stockdetail.m_ciStockCode.m_cCode,
                        stockdetail.m_ciStockCode.m_cCodeType);

                await CZZSystem.SaveLastViewStock(stockname);
            }
            catch
            {
            }

        }
        /// <summary>
        /// On the first call it builds and places both controls; on later calls it only
        /// reinitialises them with the new code, so switching stocks adds no duplicate children.
        /// </summary>
        private void AddDrawControl(StockUserInfo stockUserInfo)
        {
            SaveLastViewStock();

            if (pTrendIndexCrl == null)
            {
                pTrendIndexCrl = new TrendIndexCrl(stockUserInfo.m_ciStockCode.m_cCode, TrendRealTime, OtherDataWrapGridContainer);
                // Clearing first leaves the chart as the only child of the grid.
                this.TrendDrawGrid.Children.Clear();
                this.TrendDrawGrid.Children.Add(pTrendIndexCrl);
            }
            else
            {
                pTrendIndexCrl.IniData(stockUserInfo.m_ciStockCode.m_cCode, false);
            }
            if (pTickCrl == null)
            {
                pTickCrl = new TickCrl(stockUserInfo.m_ciStockCode.m_cCode, OtherDataWrapGridContainer);
       
       
                // Lets the tick list span three rows of the wrap grid.
                VariableSizedWrapGrid.SetRowSpan(pTickCrl, 3);
          
                OtherDataWrapGridContainer.Children.Add(pTickCrl); 
                
            }
            else
            {
                this.pTickCrl.IniData(stockUserInfo.m_ciStockCode.m_cCode);
            }
        }

        private StockUserInfo GetCurrentCodeInfo()
        {
            // SelectIndex must fall inside Items, and the item there must be a StockDetailItem.
            var StockItem = ((ObservableCollection<object>) GroupInfo.Items)[GroupInfo.SelectIndex] as StockDetailItem;
            // Rebuilding the title here means every caller (navigation, refresh, menu commands)
            // also redraws the title as a side effect.
            this.pageTitle.Inlines.Clear();
            var run = new Run();
            run.Text = StockItem.m_pStockUserInfo.m_cStockName;
            run.FontSize = 56;
            run.FontWeight = FontWeights.Medium;
            this.pageTitle.Inlines.Add(run);
            run = new Run();
            run.Text = "  " + StockItem.m_pStockUserInfo.m_ciStockCode.m_cCode;
            run.FontSize = 46;
            run.FontWeight = FontWeights.Light;
            this.pageTitle.Inlines.Add(run);

            return StockItem.m_pStockUserInfo;
        }

        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The scroll viewer fills the window minus its own horizontal margins; a window 1366
            // wide with margins of 40 on each side gives 1286.
            TrendDrawScrollViewer.Width = Window.Current.Bounds.Width - TrendDrawScrollViewer.Margin.Left
                -
                TrendDrawScrollViewer.Margin.Right;

        }

        private void OnPreStockButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            if (GroupInfo == null)
                return;

            // The index moves first and is then checked; at index 0 it becomes -1, is put back to
            // 0, and a toast is shown with no redraw.
            GroupInfo.SelectIndex = GroupInfo.SelectIndex - 1;

            if (GroupInfo.SelectIndex < 0)
            {
                GroupInfo.SelectIndex = GroupInfo.SelectIndex + 1;
                var erromsage = new SelberelToastMessageDialog();
                erromsage.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsFirstStock);
            }
            else
            {
                var s = GetCurrentCodeInfo();

                if (s == null)
                    return;

                this.AddDrawControl(s);
            }
        }

        private void OnNextStockButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            if (GroupInfo == null)
                return;

            GroupInfo.SelectIndex = GroupInfo.SelectIndex + 1;

            // The same step-then-undo pattern applies at the upper bound: with 5 items at index 4,
            // the index goes to 5, equals Count, and returns to 4.
            if (GroupInfo.SelectIndex >= ((ObservableCollection<object>) GroupInfo.Items).Count)
            {
                GroupInfo.SelectIndex = GroupInfo.SelectIndex - 1;
                var erromsage = new SelberelToastMessageDialog();
                erromsage.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsLastSstock);
            }
            else
            {
                var s = GetCurrentCodeInfo();

                if (s == null)
                    return;

                this.AddDrawControl(s);
            }
        }

        public override void OnBottomBarClick(object sender, RoutedEventArgs e)
        {
            object param = null;
            // The button Tag is parsed as the command id, with 0 passed as the fallback value.
            int Id = GarvilixConverter.StringToInt32(((Button) sender).Tag.ToString(), 0);

            switch (Id)
            {
                case 3783:
                {
                    // Both handled ids build a command with Id 3803 and the same Param; case 3813
                    // also adds the current stock code.
                    param = new GarvilixSplitCommand {Id = 3803, Param = CZZSystem.Instance.m_JyNineCell};
                    break;
                }
                case 3813:
                {
                    var pstock = GetCurrentCodeInfo();


                    if (pstock == null)
                        return;

                    param = new GarvilixSplitCommand
                    {
                        Id = 3803,
                        Param = CZZSystem.Instance.m_JyNineCell,
                        StockCode = pstock.m_ciStockCode.m_cCode
                    };
                    break;
                }
            }

            // Ids outside the switch still reach MenuMsg, but with a null param.
            base.MenuMsg(Id, param);
        }

        protected override void OnMenuMsg(int action, object lParam = null)
        {
            // The base handler runs first; this override then handles only actions 1406 and 1407.
            base.OnMenuMsg(action, lParam);

            Type pagetype = null;
            var frame = Frame;
            // Looked up before the switch, so this runs (and rewrites the title) for every action.
            var pstock = GetCurrentCodeInfo();
            switch (action)
            {
                case 1406:
                {
                    pagetype = typeof (GarvilixWebViewFullPage);
                    string strUrl = CZZSystem.GetFnineUrlNew(pstock);

                    // When the URL is empty or whitespace, a toast is shown and the method returns
                    // without navigating.
                    if (string.IsNullOrWhiteSpace(strUrl))
                    {
                        var erromsage = new SelberelToastMessageDialog();
                        erromsage.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoInfo);
                        return;
                    }
                    else
                        lParam = new[] {"F9", strUrl, pstock.m_cStockName, pstock.m_ciStockCode.m_cCode};

                    NavigateToHelp(frame, pagetype, lParam);
                    break;
                }
                case 1407:
                {
                    pagetype = typeof (GarvilixWebViewFullPage);

                    string strUrl = CZZSystem.GetFTenUrlNew(pstock);

                    if (string.IsNullOrWhiteSpace(strUrl))
                    {
                        var erromsage = new SelberelToastMessageDialog();
                        erromsage.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoInfo);
                        return;
                    }
                    else
                        lParam = new[] {"F10", strUrl, pstock.m_cStockName, pstock.m_ciStockCode.m_cCode};

                    NavigateToHelp(frame, pagetype, lParam);
                    break;
                }
            }
        }

        protected override void OnRefresh()
        {
            // Reloads both existing controls with the current code without recreating them; a
            // control not yet built is skipped.
            var s = GetCurrentCodeInfo();

            if (s == null)
                return;

            if (pTrendIndexCrl != null)
                pTrendIndexCrl.IniData(s.m_ciStockCode.m_cCode, false);

            if (pTickCrl != null)
                pTickCrl.IniData(s.m_ciStockCode.m_cCode);
        }

        /// <summary>
        /// Arrow keys go only to the chart control; the tick list receives none of them.
        /// </summary>
        protected override void OnLeftKeyDown()
        {
            if (pTrendIndexCrl != null)
                pTrendIndexCrl.OnLeftKeyDown();

          
        }

        protected override void OnRightKeyDown()
        {
            if (pTrendIndexCrl != null)
                pTrendIndexCrl.OnRightKeyDown();

       
        }

        protected override void OnUpKeyDown()
        {
            if (pTrendIndexCrl != null)
                pTrendIndexCrl.OnUpKeyDown();
       
        }

        protected override void OnDownKeyDown()
        {
            if (pTrendIndexCrl != null)
                pTrendIndexCrl.OnDownKeyDown();
       
        }
    }
}
