/*
 * Shows one market's stock ranking report as a sortable, paged list, with a tappable column header
 * and a selection-driven bottom app bar. LoadState restores or receives the market, binds the
 * SortItems collection and wires a chain of events: m_pReport sends requests through HqSessionMgt,
 * incoming data returns to m_pReport (acting as DataMgt), and results go to the report container
 * for display. Sorting, paging and market changes all follow the same sequence: adjust the fields
 * on m_pReport, call SetRequestData to rebuild the request, then RequestData to fetch it.
 * OnNavigatedFrom unhooks that chain and drops the cache keyed by this page's hash code.
 */
#region
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics.Display;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Automation.Provider;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls;
using ALNOVIK.Garvilix.UI.Pages.Base;
#endregion

namespace ALNOVIK.Garvilix.UI.Pages.HQPage
{
	public sealed partial class GarvilixReportPage : GarvilixReportBasePage
	{
		/// <summary>
		/// Header panel built most recently; the title tap handler walks its children to reset the
		/// other sort buttons.
		/// </summary>
		private StackPanel m_pStackPanel;
		private MarketItem m_pMarketItem;
		/// <summary>
		/// Holds the sort column, direction and paging fields; created with this page's hash code,
		/// and LoadState also installs it as DataMgt when none exists.
		/// </summary>
		private GarvilixSort m_pReport;
		/// <summary>
		/// Collection bound to the views as "Items"; LoadState replaces it with the saved instance
		/// when page state holds one.
		/// </summary>
		private SortItems ReportSourt = new SortItems();
		/// <summary>
		/// Column layout groups, loaded lazily by ReadCol and searched by GetCurrentCol.
		/// </summary>
		private SysColParaGroups m_pColGroups = null;
		/// <summary>
		/// Sort button currently marked as active, so a repeated tap on it toggles direction rather
		/// than resetting the others.
		/// </summary>
		private TextButton m_pButton;
		/// <summary>
		/// Captured from the current window at construction and handed to both m_pReport and
		/// ReportSourt.
		/// </summary>
		private Windows.UI.Core.CoreDispatcher dispatcher = Windows.UI.Xaml.Window.Current.Dispatcher;
		/// <summary>
		/// Code of the stock selected in either view; the 3803/3813/3804 menu actions refuse to run
		/// while it is blank.
		/// </summary>
		private String m_pSelectStockCode = String.Empty;

		public GarvilixReportPage()
		{
			InitializeComponent();
			// The hash code passed here is the same key later set on ReportSourt.HashCodeKey and
			// given to HqSessionMgt.DelCashe, which ties request, items and cache to this page
			// instance.
			m_pReport = new GarvilixSort(GetHashCode());
			m_pReport.m_pdispatcher = dispatcher;
            ReportSourt.m_pdispatcher = dispatcher;
			PageCountShow.DataContext = m_pReport.m_pShowPageMsg;
            // Registers this page with the shared app bar manager; the help and connection buttons
            // both route to OnBottomBarClick.
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddBottomAppBar(GarvilixAppBarID.AppBarHelpButton, OnBottomBarClick);
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.AppBarConnButton, OnBottomBarClick);
		}

		protected override void LoadState(Object navigationParameter, Dictionary<string, Object> pageState)
		{
			// Saved items and market are restored first, then a navigation parameter overrides the
			// market because it is assigned afterwards; with neither present, m_pMarketItem stays
			// null when passed to SetMarketInfo.
			if (pageState != null && pageState.ContainsKey("ReportData"))
			{
				ReportSourt = (SortItems) pageState["ReportData"];
			}
			if (pageState != null && pageState.ContainsKey("MarketType"))
			{
				m_pMarketItem = (MarketItem) pageState["MarketType"];
			}

			if (navigationParameter != null)
			{
				m_pMarketItem = (MarketItem) navigationParameter;
			}
			m_pReport.SetMarketInfo(m_pMarketItem);
			// Restored items are re-keyed to this instance's hash code, because the saved
			// collection may carry the key of an earlier page instance.
			ReportSourt.HashCodeKey = GetHashCode();
			DefaultViewModel["Items"] = ReportSourt;
			DefaultViewModel["MarketType"] = m_pMarketItem;

			// ShowMgt must exist before AddAnalysis and before InitDataMgt subscribes
			// ShowMgt.OnRTShow, so the show manager is set up first.
			InitShowMgt();
			ShowMgt.AddAnalysis(ReportSourt);

			InitDataMgt();
			SetRequestData();
			RequestData();
		}

		/// <summary>
		/// Removes exactly the three subscriptions that InitDataMgt adds, so the next LoadState can
		/// add them again without doubling them and the session stops feeding this page once it is
		/// left.
		/// </summary>
		protected override void OnNavigatedFrom(NavigationEventArgs e)
		{
			base.OnNavigatedFrom(e);
			DataMgt.OnCasheSend -= HqSessionMgt.OnSendCashe;
			DataMgt.OnDataReturn -= ShowMgt.OnRTShow;
			HqSessionMgt.DataRecieved -= DataMgt.OnDataRec;
			HqSessionMgt.DelCashe(GetHashCode());
		}

		protected override void SaveState(Dictionary<string, Object> pageState)
		{
			base.SaveState(pageState);
			// Uses the same keys that LoadState reads back.
			pageState["ReportData"] = ReportSourt;
			pageState["MarketType"] = m_pMarketItem;
		}

		protected override void InitDataMgt()
		{
			// An existing DataMgt is kept; m_pReport becomes the data manager only when none is
			// set.
			if (DataMgt == null)
			{
				DataMgt = m_pReport;
			}
			// Chain: DataMgt's cache sends go to the session, session data comes back to
			// DataMgt.OnDataRec, and DataMgt passes results to ShowMgt.OnRTShow for display.
			DataMgt.OnCasheSend += HqSessionMgt.OnSendCashe;
			DataMgt.OnDataReturn += ShowMgt.OnRTShow;
			HqSessionMgt.DataRecieved += DataMgt.OnDataRec;
		}

		protected override void InitShowMgt()
		{
			base.InitShowMgt();
			// Replaces whatever the base class set with the report-specific container.
			ShowMgt = new GarvilixReportContainner();
		}

		public void SetRequestData()
		{
			// Rebuilds the request from m_pReport's current sort and paging fields; call it before
			// RequestData so the fetch uses the new values.
			m_pReport.RequestData();
		}

		protected override async void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Snapped and Filled return early, skipping the orientation pass; FullScreenLandscape
			// first loads the column layout, then falls through to choose the list view by
			// orientation.
			switch (ApplicationView.Value)
			{
				case ApplicationViewState.Snapped:
					itemGridView.Visibility = Visibility.Collapsed;
					HeaderGrid.Visibility = Visibility.Collapsed;
					itemVerticalGridView.Visibility = Visibility.Visible;
					VisualStateManager.GoToState(this, "Snapped", false);
					return;
				case ApplicationViewState.Filled:
					VisualStateManager.GoToState(this, "Fill", false);
					return;
				case ApplicationViewState.FullScreenLandscape:
                    await ReadCol();
					VisualStateManager.GoToState(this, "FullScreenLandscape", false);
					break;
			}

			switch (DisplayProperties.CurrentOrientation)
			{
				case DisplayOrientations.Landscape:
					itemGridView.Visibility = Visibility.Visible;
					HeaderGrid.Visibility = Visibility.Visible;
					itemVerticalGridView.Visibility = Visibility.Collapsed;
					// GetCurrentCol resets m_nSortID before the header is built, and
					// CreateGridViewrHeader relies on that value to mark the default sort column.
					SysColParaGroup pGroup = GetCurrentCol();
					HeaderGrid.Children.Add(CreateGridViewrHeader(pGroup));
					break;
				case DisplayOrientations.LandscapeFlipped:
					itemGridView.Visibility = Visibility.Visible;
					HeaderGrid.Visibility = Visibility.Visible;
					itemVerticalGridView.Visibility = Visibility.Collapsed;
					pGroup = GetCurrentCol();
					HeaderGrid.Children.Add(CreateGridViewrHeader(pGroup));
					break;
				case DisplayOrientations.Portrait:
					itemGridView.Visibility = Visibility.Collapsed;
					HeaderGrid.Visibility = Visibility.Collapsed;
					itemVerticalGridView.Visibility = Visibility.Visible;
					break;
				case DisplayOrientations.PortraitFlipped:
					itemGridView.Visibility = Visibility.Collapsed;
					HeaderGrid.Visibility = Visibility.Collapsed;
					itemVerticalGridView.Visibility = Visibility.Visible;
					break;
				case DisplayOrientations.None:
					break;
			}
		}

		protected override void OnRefresh()
		{
			base.OnRefresh();
			SetRequestData();
			if (DataMgt != null)
			{
				DataMgt.GetPacket();
			}
		}

		public void RequestData()
		{
			// DataMgt is m_pReport unless the base class supplied another manager, so this fetches
			// with the request that SetRequestData prepared.
			if (DataMgt != null)
			{
				DataMgt.GetPacket();
			}
		}

		private StackPanel CreateGridViewrHeader(SysColParaGroup pGroup)
		{
			// Always returns a new panel; when pGroup is null the panel is empty.
			m_pStackPanel = new StackPanel()
			{
				Orientation = Orientation.Horizontal,
				Margin = new Thickness(0, 5, 0, 0),
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center
			};
			if (pGroup == null)
			{
				return m_pStackPanel;
			}
			else
			{
				//表头的定义，开始
				TextButton pButton;
				TextBlock pTextBlock;
				Grid pGrid;
				for (int k = 0; k < pGroup.Items.Count; k++)
				{
					// Sortable columns become buttons whose Tag is
					// "state|ActionNum|IsSupportAscend". State 0 means unsorted, 1 means
					// descending and 2 means ascending.
					if (pGroup.Items[k].IsSupportAscend == true)
					{
						pButton = new TextButton()
						{
							MyText = pGroup.Items[k].ShowTitle,
							MyButtonWidth = pGroup.Items[k].ColWidth,
							MyButtonHeight = 40,
							Margin = new Thickness(0, 0, 5, 0),
							MyFontSize = pGroup.Items[k].FontSize
						};

						// The column whose ActionNum equals the current sort id starts in state 1
						// with m_nAscending set to 1, and becomes m_pButton.
						if (pGroup.Items[k].ActionNum == m_pReport.m_nSortID.ToString())
						{
							pButton.Tag = "1" + "|" + pGroup.Items[k].ActionNum + "|" + pGroup.Items[k].IsSupportAscend;
							m_pReport.m_nAscending = 1;
							m_pButton = pButton;
							pButton.MyImageSource = "ms-appx:///GarvilixData/Images/Details/Descending.png";
						}
						else
						{
							pButton.Tag = "0" + "|" + pGroup.Items[k].ActionNum + "|" + pGroup.Items[k].IsSupportAscend;
						}
						pButton.HorizontalAlignment = HorizontalAlignment.Left;
						pButton.Tapped += OnTitleButtonTap;
						m_pStackPanel.Children.Add(pButton);
					}
					else
					{
						// Columns that cannot be sorted get a plain bold label of the same width,
						// which keeps the header aligned with the rows.
						pGrid = new Grid()
						{
							Width = pGroup.Items[k].ColWidth,
							Height = 40,
							Margin = new Thickness(0, 3, 5, 0),
							VerticalAlignment = VerticalAlignment.Center
						};
						pTextBlock = new TextBlock();
						pTextBlock.Text = pGroup.Items[k].ShowTitle;
						pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
						pTextBlock.VerticalAlignment = VerticalAlignment.Center;
						pTextBlock.FontSize = pGroup.Items[k].FontSize;
						pTextBlock.FontWeight = FontWeights.Bold;
						pGrid.Children.Add(pTextBlock);
						m_pStackPanel.Children.Add(pGrid);
					}
				}
			}

			return m_pStackPanel;
		}

		//GridView标题，点击
		private async void OnTitleButtonTap(object sender, TappedRoutedEventArgs e)
		{
			TextButton btn = null; //点击的button控件
			string[] pStr;
			btn = sender as TextButton;
			if (btn == null)
				return;
			// Tag fields: [0] state, [1] sort id, [2] whether sorting is allowed.
			pStr = btn.Tag.ToString().Split(new char[] {'|'}, StringSplitOptions.RemoveEmptyEntries);
			if (GarvilixConverter.StringToBool(pStr[2]) == false) //不支持降序
			{
				return;
			}
			for (int k = 0; k < m_pStackPanel.Children.Count; k++)
			{
				if (m_pStackPanel.Children[k] as TextButton != null)
				{
					pStr = ((TextButton) (m_pStackPanel.Children[k])).Tag.ToString().Split(new char[] {'|'}, StringSplitOptions.RemoveEmptyEntries);
					// Other active buttons are reset only when the tapped button differs from the
					// last active one; a repeated tap on the same column leaves the others alone.
					if (pStr[0] != "0" && m_pButton != btn)
					{
						((TextButton) (m_pStackPanel.Children[k])).Tag = "0" + "|" + pStr[1] + "|" + pStr[2];
						((TextButton) (m_pStackPanel.Children[k])).MyImageSource =
                            "ms-appx:///GarvilixData/Images/Details/SortTransparent.png";
					}
				}
			}
			m_pButton = btn;
			pStr = ((TextButton) (btn)).Tag.ToString().Split(new char[] {'|'}, StringSplitOptions.RemoveEmptyEntries);
			// Cycle example: an unsorted column tapped goes 0→1 (descending, m_nAscending 1),
			// tapped again 1→2 (ascending, m_nAscending 0), and again 2→1. The sort id is parsed
			// from ActionNum, passing 10057, the same id GetCurrentCol uses by default.
			if (pStr[0] == "1") //状态为首排序，切换为向大的排序
			{
				((TextButton) (btn)).Tag = "2" + "|" + pStr[1] + "|" + pStr[2];
				m_pReport.m_nAscending = 0;
				m_pReport.m_nSortID = GarvilixConverter.StringToInt32(pStr[1], 10057);
                ((TextButton)(btn)).MyImageSource = "ms-appx:///GarvilixData/Images/Details/Ascending.png";
			}
			else //首次排序
			{
				((TextButton) (btn)).Tag = "1" + "|" + pStr[1] + "|" + pStr[2];
				m_pReport.m_nAscending = 1;
				m_pReport.m_nSortID = GarvilixConverter.StringToInt32(pStr[1], 10057);
                ((TextButton)(btn)).MyImageSource = "ms-appx:///GarvilixData/Images/Details/Descending.png";
			}
			// Every sort change rebuilds and reissues the request immediately.
			SetRequestData();
			RequestData();
		}

		/// <summary>
		/// 处理点击报表进入详情的函数，创建StockDetailGroup组，and创建StockDetailItem项
		/// </summary>
		private void OnReportItemsView_ItemClick(object sender, ItemClickEventArgs e)
		{
            StockDetailGroup pItemDetail = new StockDetailGroup();
			// The detail group receives every row of the report, with SelectIndex pointing at the
			// clicked row, so the trend page can move between all of them.
			pItemDetail.SelectIndex = ReportSourt.IndexOf((ReportItem) (e.ClickedItem));
			StockDetailItem pItem = null;
			foreach (ReportItem item in ReportSourt)
			{
				pItem = new StockDetailItem(item.m_pStockUserInfo.m_ciStockCode.m_cCodeType);
				// Each detail item shares the row's stock info object rather than copying its
				// fields.
				pItem.m_pStockUserInfo = item.m_pStockUserInfo;
				pItemDetail.Items.Add(pItem);
			}
            this.Frame.Navigate(typeof(GarvilixTrendPage), pItemDetail);
		}

		/// <summary>
		/// 上一页按钮的处理函数，主要处理的任务是计算当前页与请求的请求数据开始位置以及ShowItems的应填充位置
		/// </summary>
		private void OnPrePageButtonTapped(object sender, TappedRoutedEventArgs e)
		{
			try
			{
				if (m_pReport == null || DataMgt == null)
				{
					return;
				}
				// Steps back one page when not on the first page, for example begin 40 with 20 per
				// page becomes 20.
				if (m_pReport.m_nCurBeginIndex >= m_pReport.m_nReqCount)
				{
					m_pReport.m_nCurBeginIndex = (short) (m_pReport.m_nCurBeginIndex - m_pReport.m_nReqCount);
				}
				else
				{
					// On the first page it wraps to the last page: 95 rows at 20 per page gives
					// ceil(4.75)=5 pages, so begin becomes 80. With only one page nothing is
					// requested.
					double dMaxPage = Math.Ceiling((GarvilixConverter.StringToDouble(m_pReport.m_nRowCount.ToString(), 0d)/m_pReport.m_nReqCount));
					if (dMaxPage == 1)
					{
						return;
					}
					// Any exception in this handler, such as short.Parse failing when the value is
					// out of short range, is swallowed and no request is sent.
					m_pReport.m_nCurBeginIndex = short.Parse(((dMaxPage - 1)*m_pReport.m_nReqCount).ToString());
				}
				SetRequestData();
				RequestData();
			}
			catch
			{
			}
		}

		/// <summary>
		/// 下一页按钮的处理函数，主要处理的任务是计算当前页与请求的请求数据开始位置以及ShowItems的应填充位置
		/// </summary>
		private void OnNextPageButtonTapped(object sender, TappedRoutedEventArgs e)
		{
			try
			{
				// Same page count as the previous-page handler; with a single page nothing
				// happens.
				double dMaxPage = Math.Ceiling((GarvilixConverter.StringToDouble(m_pReport.m_nRowCount.ToString(), 0d)/m_pReport.m_nReqCount));
				if (dMaxPage == 1)
				{
					return;
				}
				// Integer division gives the one-based current page: 95 rows at 20 per page with
				// begin 80 is page 5 of 5, so it wraps to 0; with begin 40 it is page 3, so it
				// advances to 60.
				int nCurPage = ((m_pReport.m_nCurBeginIndex/m_pReport.m_nReqCount) + 1);
				if (dMaxPage == nCurPage)
				{
					m_pReport.m_nCurBeginIndex = (short) (0);
				}
				else
				{
					m_pReport.m_nCurBeginIndex = (short) (m_pReport.m_nCurBeginIndex + m_pReport.m_nReqCount);
				}
				SetRequestData();
				RequestData();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads the column layout only once per page instance.
		/// </summary>
		private async Task ReadCol()
		{
			if (m_pColGroups == null)
			{
                // The field is set before the await, so a second call made while reading is in
                // progress sees it as non-null and returns at once.
                m_pColGroups = new SysColParaGroups();
				await SysColParaGroups.ReadCol(m_pColGroups);
			}
		}

		/// <summary>
		/// 获取当前列
		/// </summary>
		/// <returns></returns>
		private SysColParaGroup GetCurrentCol()
		{
			// Needs ReadCol to have run first, since it indexes m_pColGroups directly; an empty
			// group list leaves m_nSortID unchanged and returns null.
			for (int k = 0; k < m_pColGroups.Count; k++)
			{
				// The market code comes from the market item's UniqueId and picks the default sort
				// id, overwriting any sort the user chose earlier.
				ushort nMarketType = (ushort) (CZZHsStruct.MakeMarket(GarvilixConverter.StringToUshort(m_pMarketItem.UniqueId)));
				switch (nMarketType)
				{
                        //沪市
					case ((ushort)0x1000):
						m_pReport.m_nSortID = 10057;
						break;
                        //港股
					case ((ushort)0x4000):
						m_pReport.m_nSortID = 10178;
						break;
                        //权证
					case ((ushort)0x8000):
						m_pReport.m_nSortID = 10050;
						break;
                        //三板
					case ((ushort)0x5000):
						m_pReport.m_nSortID = 10178;
						break;
                        //深市
					case ((ushort)0x2000):
						m_pReport.m_nSortID = 10057;
						break;
					default:
						m_pReport.m_nSortID = 10057;
						break;
				}
				// Matches a group by the decimal text of the market code, so 0x1000 must appear as
				// "4096" in ActionNum.
				if (m_pColGroups[k].ActionNum == (nMarketType).ToString())
				{
					return m_pColGroups[k];
				}
			}
			return null;
		}

		/// <summary>
		/// 设置MyTitle的标题
		/// </summary>
		private void SetPageTitle()
		{
			// Clearing first lets repeated calls replace the title instead of adding to it;
			// m_pMarketItem must not be null.
			pageTitle.Inlines.Clear();
			Run pRun = new Run();
			pRun.Text = "综合排名";
			pRun.FontSize = 56;
			pRun.FontWeight = FontWeights.Medium;
			pageTitle.Inlines.Add(pRun);
			pRun = new Run();
			pRun.Text = "—" + m_pMarketItem.MarketName;
			pRun.FontSize = 40;
			pRun.FontWeight = FontWeights.Light;
			pageTitle.Inlines.Add(pRun);
		}

		///<summary>
		///　市场点击弹出popup
		///</summary>
		private void pageSubTitle_Tapped(object sender, TappedRoutedEventArgs e)
		{
            // The 1201 passed here is the same action number that OnMenuMsg treats as a market
            // change.
            m_pPopupContainer.PopupClosed += OnPopupClose;
			m_pPopupContainer.OpenAsync((Int16) 1301, 1201, (Int16) 1301);
		}

		protected override async void OnMenuMsg(int action, object lParam = null)
		{
			switch (action)
			{
				case 1201:
                    // Saves the last market as "name|id" and waits for it to be persisted before
                    // switching the report.
                    CZZSystem.Instance.m_LastMarket = ((MarketItem)lParam).MarketName + "|" + ((MarketItem)lParam).UniqueId;
					await CZZSystem.UpdateLastMarket();
					// Copies the new name and id into the existing market object instead of
					// replacing it, then re-keys and refetches; the page offset and sort id are
					// left as they were.
					m_pMarketItem.MarketName = ((MarketItem) lParam).MarketName;
					m_pMarketItem.UniqueId = ((MarketItem) lParam).UniqueId;
					m_pReport.SetMarketInfo(m_pMarketItem);
					ReportSourt.HashCodeKey = GetHashCode();
					SetRequestData();
					RequestData();
					break;
				case 3803:
				case 3813:
					// With no stock selected, a dialog is shown and nothing is forwarded.
					if (String.IsNullOrWhiteSpace(m_pSelectStockCode))
					{
						SelberelToastMessageDialog pDialog = new SelberelToastMessageDialog();
						pDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
						break;
					}
					// Both 3803 and 3813 forward a command with Id 3803, carrying the selected
					// code and the system's m_JyNineCell value.
					GarvilixSplitCommand pCommand = new GarvilixSplitCommand()
						{
							Id = 3803,
							Param = CZZSystem.Instance.m_JyNineCell,
							StockCode = m_pSelectStockCode
						};
					lParam = pCommand;
					base.OnMenuMsg(action, lParam);
					break;
				case 3804:
					// Unlike 3803, a missing selection here returns silently with no dialog.
					if (string.IsNullOrWhiteSpace(m_pSelectStockCode))
					{
						return;
					}
					pCommand = new GarvilixSplitCommand()
						{
							Id = 3804,
							Param = CZZSystem.Instance.m_JyNineCell,
							StockCode = m_pSelectStockCode
						};
					lParam = pCommand;
					base.OnMenuMsg(action, lParam);
					break;
				default:
					base.OnMenuMsg(action, lParam);
					break;
			}
		}

		private void SubButton_Click(object sender, RoutedEventArgs e)
		{
		}

        private void itemGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (BottomAppBar == null)
                {
                    return;
                }
                // Clearing the selection also clears the stored code and closes the app bar;
                // selecting a row stores its code and opens the app bar.
                object selectIndex = ((ListView)(sender)).SelectedItem;
                if (selectIndex == null)
                {
                    m_pSelectStockCode = String.Empty;
                    BottomAppBar.IsOpen = false;
                    return;
                }
                // A selection that is not a ReportItem keeps the previously stored code.
                ReportItem item = selectIndex as ReportItem;
                if (item == null)
                {
                    return;
                }
                m_pSelectStockCode = item.m_pStockUserInfo.m_ciStockCode.m_cCode;
                BottomAppBar.IsOpen = true;
            }
            catch
            {
            }

        }

        private void itemVerticalGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (BottomAppBar == null)
                {
                    return;
                }
                // Same logic as the horizontal view handler, with the sender cast to GridView; any
                // exception is swallowed.
                object selectIndex = ((GridView)(sender)).SelectedItem;
                if (selectIndex == null)
                {
                    m_pSelectStockCode = String.Empty;
                    BottomAppBar.IsOpen = false;
                    return;
                }
                ReportItem item = selectIndex as ReportItem;
                if (item == null)
                {
                    return;
                }
                m_pSelectStockCode = item.m_pStockUserInfo.m_ciStockCode.m_cCode;
                BottomAppBar.IsOpen = true;
            }
            catch
            {
            }
        }
	}
}
