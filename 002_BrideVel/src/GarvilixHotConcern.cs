/*
 * Shows a paged list of hot-concern stocks and opens a stock's trend page when a row is tapped.
 * LoadState subscribes to the trade session and calls ReqData. OnRecvData keeps only replies with
 * action "80". A direction 2 reply is drawn as the list, and a direction 1 reply is stored as a
 * DataSourceCollentions history item and shown in a popup. The paging buttons move m_nReqStartPos
 * by m_nReqNum and request again, and SetPageMsg turns that position and m_nMaxCount into the page
 * label. A row tap sends the row's code through m_pSearch on the quote session, OnRTShow navigates
 * with the results, and SaveState removes the subscriptions.
 */
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls;
using NotificationsExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.Help;
using Windows.UI.Xaml.Media.Animation;
using ALNOVIK.Garvilix.UI.Pages.Base;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.UI.Pages
{
    /// <summary>
    /// 机构大单资金选股功能
	/// 热门关注
    /// </summary>
    public sealed partial class GarvilixHotConcern : GarvilixJyBasePage
    {
        /// <summary>
        /// Built with the page's hash code, the same key SaveState passes to HqSessionMgt.DelCashe
        /// when it clears this page's quote cache.
        /// </summary>
        private GarvilixSearch m_pSearch;
        /// <summary>
        /// Receives the quote results in OnRTShow; its items become the StockDetailGroup handed to
        /// the trend page.
        /// </summary>
        private UserStockItems ResultsItems = new UserStockItems();

        public GarvilixHotConcern()
        {
            this.InitializeComponent();
            // Request positions start at 1; ReqData(false) sends 0 instead of this value.
            m_nReqStartPos = 1;
            m_pSearch = new GarvilixSearch(this.GetHashCode());
            // The page is registered as current before its bars are added, and both the bottom and
            // the top bar route clicks to OnBottomBarClick.
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddBottomAppBar(GarvilixAppBarID.Common, this.OnBottomBarClick);
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.CommonSort, this.OnBottomBarClick);
        }

        protected override async void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            this.DefaultViewModel["SplitTitle"] = "热门关注";
            // This is only the starting paging key; ReqData replaces it with the last history
            // item's HsString whenever any history exists.
            m_PreHsString = "DDZJ.0.0.14.";
            //获得行情通讯类的数据回调
            this.JySessionMgt.DataRecieved += OnRecvData;
            // The handler is attached before the request is sent, so the reply reaches OnRecvData.
            await ReqData();
        }

        /// <summary>
        /// 构造请求数据包
        /// </summary>
        /// <param name="bNeedRequestFixData">是否需要加载已经加载的数据</param>
        /// <returns>Task</returns>
        private async Task ReqData(bool bNeedRequestFixData = true)
        {
            //取得窗口中还没有加载的数据（补最后一条)
            if (DataSourceCollentions.Instance.Items.Count > 0)
            {
                // The last history item wins, so a list opened from the popup pages with that
                // item's key rather than the initial one.
                this.m_PreHsString = DataSourceCollentions.Instance.Items[DataSourceCollentions.Instance.Items.Count - 1].HsString;
            }

            //请求数据
            GarvilixReqJyBuild l_reqPacket = new GarvilixReqJyBuild(2003);
			if (bNeedRequestFixData == true)
            {
                // Action "80" and request id 2003 here must match the filter in OnRecvData, or the
                // reply is ignored.
                l_reqPacket.GetHotConcernAnalysisInfo(m_nReqStartPos, m_nReqNum, m_PreHsString, m_nReqNum, "0", "80", (short)2003);
            }
            else
            {
                // Start position 0 is sent in place of m_nReqStartPos; OnChangeButtonTapped uses
                // this path for the first fetch.
                l_reqPacket.GetHotConcernAnalysisInfo(0, m_nReqNum, m_PreHsString, m_nReqNum, "0", "80", (short)2003);
            }
            await JySessionMgt.SendDataAsync(l_reqPacket.m_sRequestData);
        }

        /// <summary>
        ///  当使用此网格视图导航到离开此页时调用，通过保持页面状态来保存内存页面. 
        /// </summary>
        /// <param name="pageState">pageState 要使用可与 LoadState 中的 serializableState 兼容的序列化
        /// 要保持的空白词典</param>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            // Any exception is swallowed, so if one step throws, the removals after it do not run.
            try
            {
                //移除行情通讯类的数据回调
                this.JySessionMgt.DataRecieved -= OnRecvData;
                // The popup is closed before leaving the page, so it does not stay open over the
                // next page.
                if (m_pPopupContainer.PopupContainer.IsOpen)
                {
                    m_pPopupContainer.Close();
                }
                // These three removals undo the wiring that InitDataMgt adds when a row is tapped.
                DataMgt.OnCasheSend -= HqSessionMgt.OnSendCashe;
                DataMgt.OnDataReturn -= OnRTShow;
                HqSessionMgt.DataRecieved -= DataMgt.OnDataRec;
                // The cache is keyed by the same hash code that m_pSearch was built with.
                HqSessionMgt.DelCashe(this.GetHashCode());
            }
            catch
            {
            }
        }
        /// <summary>
        /// 收到JyBaseSession完整的数据包以后的处理函数
        /// </summary>
        /// <param name="sender">数据来源</param>
        /// <param name="e">事件参数</param>
        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            //切换到主线程执行对调用方的回调处理，为了处理好UI数据更新的问题。
            //可以保护调用方不用管是否需要发起更新UI的主线程了
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    GarvilixJYAnaParseData l_anaParser = e.AnaParseData;
                    int l_errorNo = l_anaParser.GetErrorNo();
                    //错误号<0 表示出错
                    String l_sAction = l_anaParser.GetAction();
                    //只处理自己的Action消息
                    int l_nDirection = l_anaParser.GetIntValue(CGarvilixRequestParamID.GarvilixDirection, 0);
                    // Replies for other actions on the shared session are dropped before the error
                    // check, so their errors are not shown here.
                    if (l_sAction != "80")
                    {
                        return;
                    }
                    // Either a negative error number or any non-blank message counts as a failure;
                    // the message is shown and nothing is drawn.
                    if ((l_errorNo < 0) || (!string.IsNullOrWhiteSpace(l_anaParser.GetErrorMessage())))
                    {
                        //错误消息提示框 MessageErroBox.Show 
                        SelberelToastMessageDialog l_messageDilog = new SelberelToastMessageDialog();
                        l_messageDilog.Show(GarvilixErroMessage.NullPhoneTitle ,l_anaParser.GetErrorMessage());
                        return;
                    }
                    // Direction 2 carries the list to draw on the page, and direction 1 carries a
                    // grid to show in the popup.
                    switch (l_nDirection)
                    {
                        case 2:
                            {
                                // When history exists, this reply came from a choice made in the
                                // popup, so the popup closes and paging restarts at position 1.
                                if (DataSourceCollentions._instance.Items.Count > 0)
                                {
                                    if (m_pPopupContainer.PopupContainer.IsOpen)
                                    {
                                        m_pPopupContainer.Close();
                                        m_nReqStartPos = 1;
                                    }
                                    DataSourceCollentions.SaveCounter();
                                    //取得SubTitle
                                    SubPageTitle.MyText = DataSourceCollentions.Instance.Items[DataSourceCollentions.Instance.Items.Count - 1].SubTitle;
                                }
                                else
                                {
                                    SubPageTitle.MyText = "大单资金选股";
                                }
                                // The grid rows become the list rows of the ListStackPanel.
                                List<string[]> l_grid = l_anaParser.GetGridValue();
                                //股票列索引
                                int l_nStockIndex = GarvilixConverter.StringToInt32(l_anaParser.GetMapValueByKey("stockindex"), -1);
                                if (l_nStockIndex < 0)
                                {
                                    // This looks for the column headed "代码" in grid0; when neither
                                    // lookup finds it, nothing is drawn and the page label is not
                                    // updated.
                                    l_nStockIndex = l_anaParser.GetColIndex("代码", 0, "grid0");
                                }
                                if (l_nStockIndex < 0)
                                {
                                    return;
                                }
                                //构建并显示分栏式列表视图
                                ListStackPanel l_Panel = new ListStackPanel(l_grid, l_nStockIndex);
                                l_Panel.VerticalAlignment = VerticalAlignment.Top;
                                l_Panel.HorizontalAlignment = HorizontalAlignment.Left;
                                // Each row tap goes to OnItemClick, which reads the stock code
                                // from the row button's Tag.
                                l_Panel.OnJYLineClick += OnItemClick;
                                InfoListScrollViewer.Content = l_Panel;
                                //设置页码信息
                                this.m_nMaxCount = GarvilixConverter.StringToInt32(l_anaParser.GetMapValueByKey("maxcount"), 0);
                                SetPageMsg();
                            }
                            break;
                        case 1:
                            {
                                // While the popup is open, a new direction 1 reply is ignored
                                // rather than replacing the grid on screen.
                                if (m_pPopupContainer.PopupContainer.IsOpen)
                                {
                                    return;
                                }
                                List<string[]> l_grid4 = l_anaParser.GetGridValue();
                                if (l_grid4 == null)
                                {
                                    return;
                                }
                                this.m_nMaxCount = GarvilixConverter.StringToInt32(l_anaParser.GetMapValueByKey("maxcount"), 0);
                                //添加历史
                                DataSourceItem l_DataSourceItem = new DataSourceItem();
                                // The history item keeps the paging state and grid at the time of
                                // the reply; OnChangeButtonTapped later reopens the popup from its
                                // SourceData.
                                l_DataSourceItem.ReqStartPos = m_nReqStartPos;
                                l_DataSourceItem.MaxCount = m_nMaxCount;
                                l_DataSourceItem.PreHsString = m_PreHsString;
                                l_DataSourceItem.SourceData = l_grid4;
                                l_DataSourceItem.FatherTitle = "热门关注";
                                l_DataSourceItem.SubTitleCollection = "热门关注";
                                l_DataSourceItem.PageMsg = "第1/1页";
                                DataSourceCollentions._instance.Items.Add(l_DataSourceItem);
                                // The close handler is attached on each opening.
                                this.m_pPopupContainer.PopupClosed += OnPopupClose;
                                this.m_pPopupContainer.OpenAsync((short)CFormModeTypes.TypeConvertibleBondsAnalysisTopWindow, (int)CFormModeTypes.TypeConvertibleBondsAnalysisTopWindow, l_grid4);
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
            });
        }

        /// <summary>
        /// 图形化切换按钮鼠标点中的响应函数
        /// </summary>
        /// <param name="sender">事件来源处理对象</param>
        /// <param name="e">鼠标事件参数</param>
        private void OnTopAppBarTapped(object sender, TappedRoutedEventArgs e)
        {
            // The popup content comes from this new button's Tag and not from the sender.
            Button button = new Button();
            if (button == null)
            {
                return;
            }
            //弹出信息按类型进行，主要的处理是页
            m_pPopupContainer.PopupClosed += OnPopupClose;
            this.m_pPopupContainer.OpenAsync((short)CFormModeTypes.TypeConvertibleBondsAnalysisTopWindow, (int)CFormModeTypes.TypeConvertibleBondsAnalysisTopWindow, button.Tag);
        }

        /// <summary>
        /// 列表切换按钮鼠标点中的响应函数
        /// </summary>
        /// <param name="sender">事件来源处理对象</param>
        /// <param name="e">鼠标事件参数</param>
        private async void OnChangeButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Taps are ignored while the popup is showing.
            if (m_pPopupContainer.PopupContainer.IsOpen)
            {
                return;
            }
            // With no history yet, the popup has nothing to show, so a fresh fetch is made with
            // key "block" and start 0. Because the history is empty, ReqData keeps this key.
            if (DataSourceCollentions.Instance.Items.Count < 1)
            {
                this.m_PreHsString = "block";
                await this.ReqData(false);
            }
            else
            {
                // The last history item's grid is shown again without a new request.
                List<string[]> l_grid4 = DataSourceCollentions.Instance.Items[DataSourceCollentions.Instance.Items.Count - 1].SourceData as List<string[]>;
                this.m_pPopupContainer.PopupClosed += OnPopupClose;
                this.m_pPopupContainer.OpenAsync((short)CFormModeTypes.TypeConvertibleBondsAnalysisTopWindow, (int)CFormModeTypes.TypeConvertibleBondsAnalysisTopWindow, l_grid4);
                DataSourceCollentions.SaveCounterEx();       //恢复历史数据
            }
        }

        /// <summary>
        /// 上一页按钮鼠标点中的响应函数
        /// </summary>
        /// <param name="sender">事件来源处理对象</param>
        /// <param name="e">鼠标事件参数</param>
        private async void OnPreButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            //按左键
            m_nReqStartPos -= m_nReqNum;
            // With m_nReqNum 20, stepping back from 21 gives 1 and a request is sent; stepping
            // back from 1 gives -19, so the step is undone and a first-page toast is shown.
            if (m_nReqStartPos < 1.0)
            {
                m_nReqStartPos += m_nReqNum;
                SelberelToastMessageDialog l_messageDilog = new SelberelToastMessageDialog();
                l_messageDilog.Show(GarvilixErroMessage.NullPhoneTitle,GarvilixErroMessage.IsFirstPage);
                return;
            }
            await ReqData();
        }

        /// <summary>
        ///下一页按钮鼠标点中的响应函数
        /// </summary>
        /// <param name="sender">事件来源处理对象</param>
        /// <param name="e">鼠标事件参数</param>
        private async void OnNextButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            //按右键
            m_nReqStartPos += m_nReqNum;
            // A start position past m_nMaxCount means there is no next page; the position is moved
            // back, a last-page toast is shown, and no request is sent.
            if (((m_nMaxCount - m_nReqStartPos) < 0))
            {
                if (m_nReqStartPos == (m_nReqNum + 1))
                {
                    m_nReqStartPos -= (m_nReqNum + 1);
                }
                else
                {
                    m_nReqStartPos -= m_nReqNum;
                }
                SelberelToastMessageDialog l_messageDilog = new SelberelToastMessageDialog();
                l_messageDilog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsLastPage);
                return;
            }
            await ReqData();
        }

        /// <summary>
        /// 页码信息显示
        /// </summary>
        private void SetPageMsg()
        {
            string l_message = "";
            // A total below 1, including the 0 left by a missing "maxcount", shows an empty label.
            if ((this.m_nMaxCount < 1))
            {
                l_message = "";
            }
            else
            {
                //总页数
                double l_nMaxPage = Math.Ceiling(this.m_nMaxCount / m_nReqNum);
                double l_nCurrentPage = 1;
                //当前页
                if (this.m_nReqStartPos == 1)
                {
                    l_nCurrentPage = 1;
                    l_message = "第" + 1 + "/" + l_nMaxPage + "页";
                }
                else
                {
                    // The position goes through StringToDouble, so the division keeps its fraction
                    // before rounding up. With m_nReqNum 20, position 21 gives 21/20 = 1.05, so
                    // page 2; position 41 gives page 3.
                    l_nCurrentPage = Math.Ceiling(GarvilixConverter.StringToDouble(this.m_nReqStartPos.ToString(), 0) / m_nReqNum);
                    l_message = "第" + l_nCurrentPage + "/" + l_nMaxPage + "页";
                }
            }
            this.PageCountShow.Text = l_message;
        }

        /// <summary>
        /// 列表行的鼠标点中的响应函数
        /// </summary>
        /// <param name="sender">事件来源处理对象</param>
        /// <param name="e">鼠标事件参数</param>
        private void OnItemClick(object sender, TappedRoutedEventArgs e)
        {
            // Only a Button sender with a Tag is handled; the Tag text is used as the stock code
            // to search.
            Button button = sender as Button;
            //button.Tag中保存的是第几个按钮
            if ((button == null) || (button.Tag == null))
            {
                return;
            }
            // The search object is created again if it is missing, keeping the page's hash code as
            // its cache key.
            if (m_pSearch == null)
            {
                m_pSearch = new GarvilixSearch(this.GetHashCode());
            }
            String l_strCode = button.Tag.ToString();
            if (string.IsNullOrWhiteSpace(l_strCode))
            {
                return;
            }
            m_pSearch.SearchText = button.Tag.ToString();
            // The order matters: DataMgt is wired to the quote session before the request is built
            // and sent, so the reply reaches OnRTShow.
            InitShowMgt();
            InitDataMgt();
            SetRequestData();
            RequestData();
        }

        protected override void InitDataMgt()
        {
            // DataMgt is set only when empty, so an earlier data manager is kept over m_pSearch.
            if (DataMgt == null)
            {
                DataMgt = m_pSearch;
            }
            // Each call adds these handlers, and SaveState removes them when the page is left.
            DataMgt.OnCasheSend += HqSessionMgt.OnSendCashe;
            DataMgt.OnDataReturn += OnRTShow;
            HqSessionMgt.DataRecieved += DataMgt.OnDataRec;
        }

        protected override void InitShowMgt()
        {
            base.InitShowMgt();
        }

        public void RequestData()
        {
            // The packet is built by the current DataMgt, which InitDataMgt sets to m_pSearch when
            // it was empty.
            this.DataMgt.GetPacket();
        }

        public void SetRequestData()
        {
            // This prepares the search request from the SearchText set in OnItemClick.
            this.m_pSearch.RequestData();
        }

        public async void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            // Quote replies arrive off the UI thread, so the result handling and navigation run on
            // the dispatcher.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async () =>
            {
                // ResultsItems takes in the quote reply first; navigation happens only if that
                // leaves at least one item.
                ResultsItems.OnRTShow(this, e);

                if (ResultsItems.Count >= 1)
                {
                    UserStockItem l_stock = ResultsItems[0];
                    StockDetailGroup l_stockDetailGroup = new StockDetailGroup();

                    // The first item is selected, so the index is 0.
                    l_stockDetailGroup.SelectIndex = ResultsItems.IndexOf(l_stock);

                    StockDetailItem l_stockDetailItem = null;
                    // Each result is copied into a StockDetailItem with its name, code and code
                    // type.
                    foreach (UserStockItem item in ResultsItems)
                    {
                        l_stockDetailItem = new StockDetailItem(item.CodeType);
                        l_stockDetailItem.m_pStockUserInfo.m_cStockName = item.Name;
                        l_stockDetailItem.m_pStockUserInfo.m_ciStockCode.m_cCode = item.Code;
                        l_stockDetailItem.m_pStockUserInfo.m_ciStockCode.m_cCodeType = item.CodeType;
                        l_stockDetailGroup.Items.Add(l_stockDetailItem);
                    }
                    // The trend page receives the whole group, with the selected index pointing at
                    // the first result.
                    this.Frame.Navigate(typeof(GarvilixTrendPage), l_stockDetailGroup);                    
                }
            });
        }

    }
}
