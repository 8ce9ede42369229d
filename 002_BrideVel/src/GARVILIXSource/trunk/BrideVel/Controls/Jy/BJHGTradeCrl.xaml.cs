/*
 * Drives a BJHG trading form. A six-character code that is typed in, passed to the constructor or
 * picked from a popup list triggers an info query, and the footer submit button validates the
 * bound form and sends an entrust request. RequstData builds each outgoing request and sends it
 * through JySessionMgt. OnRecvData handles replies on the UI thread, keyed by the action string
 * "380" for queries and "382" for entrusts. Both query kinds reply with "380", so the
 * m_bIsSearchAll flag set when the request was built decides whether a reply fills the form or
 * opens a selection popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.AppData;
using NotificationsExtensions;
using Windows.Foundation.Metadata;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.UserControls;


namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    /// <summary>
    /// 交易面板普通下单控件
    /// </summary>
    public sealed partial class BJHGTradeCrl
    {
        /// <summary>
        /// Set as the DataContext, so the form's fields bind to this object; Init is called on it
        /// before each single-code query and ReadData fills it from the reply.
        /// </summary>
        private BJHGTradeItem m_pBindData = new BJHGTradeItem(); //交易页面数据绑定
        /// <summary>
        /// Set true only by the query-all request and false by the single-code query; OnRecvData
        /// reads it to route the shared "380" reply.
        /// </summary>
        private bool m_bIsSearchAll;                             //当前查询是判断国家可回购各种信息
        /// <summary>
        /// Kept trimmed by text edits; RequstData sends a single-code query only when this holds at
        /// least six characters.
        /// </summary>
        private string m_strCode = string.Empty;                          //传递用的股票code

        /// <summary>
        /// Header row of the query-all grid, taken from the first reply row when m_nReqStartPos is
        /// 0 and reused for later pages.
        /// </summary>
        private string[] m_pTitleGrid;
        private List<string[]> m_pContentGrid;  //表格内容

        /// <summary>
        /// nAction is stored and passed to InitAppBarContent to set up the footer buttons before
        /// the bar content is attached.
        /// </summary>
        public BJHGTradeCrl(string strPageTitle, short nAction,string strCode)
        {
            this.InitializeComponent();

            PageTitle.Text = strPageTitle;
            this.DataContext = m_pBindData;
            m_nActionNum = nAction;
            InitAppBarContent(m_nActionNum);
            this.BottomBar.Children.Add(this.BottomBarcontent);
            this.BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.BackgroundGird.Opacity = 0.5;
            this.AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.AppBarBackGroungGrid.Opacity = 0.5;

            if(!string.IsNullOrWhiteSpace(strCode))
            {
                // Queued on the dispatcher rather than run inline, so the code assignment and
                // query happen after the constructor returns; the call is not awaited.
                Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        m_pBindData.StockCode = strCode;
                        m_strCode = strCode;
                        RequstData((short)EnumGarvilix2003RequestNumber.BjhgtradeQueryRequest);
                    });
            }
        }

        #region 功能函数

        /// <summary>
        /// 各种处理相应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Replies may arrive off the UI thread, so all parsing and control creation runs
            // inside the dispatcher callback; any exception thrown there is dropped silently by
            // the empty catch.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                {
                    try
                    {
                        string strMsg = string.Empty;
                        string strCaption = string.Empty;
                        string strErrMessage = string.Empty;

                        GarvilixJYAnaParseData pa = e.AnaParseData;

                        string nCount = pa.GetErrorNo().ToString();

                        string strAction = pa.GetAction();

                        // Only query ("380") and entrust ("382") replies are handled; for "382"
                        // nothing beyond the error dialog is done.
                        if (strAction == "380"
                            || strAction == "382")
                        {
                            //请求的错误信息
                            strErrMessage = pa.GetErrorMessage();
                            // The dialog does not stop processing: a "380" reply that carries an
                            // error message still goes on to the grid or form handling below.
                            if (!string.IsNullOrEmpty(strErrMessage))
                            {
                                //对话框
                                SelberelToastMessageDialog dialogshow = new SelberelToastMessageDialog();
                                dialogshow.Show(GarvilixErroMessage.NullPhoneTitle, strErrMessage);
                            }

                            switch (pa.GetAction())
                            {
                                    //带查询请求
                                case "380":
                                    {
                                        if (this.m_bIsSearchAll)
                                        {
                                            // Rows are split on "|"; an empty result returns
                                            // without opening a popup.
                                            List<string[]> pContent = pa.GetGridValue(null, "|");
                                            if (pContent.Count < 1)
                                            {
                                                return;
                                            }
                                            // On the first page (start position 0), row 0 holds
                                            // the column titles, so a three-row reply becomes one
                                            // title row and two content rows; later pages are all
                                            // content and keep the earlier titles.
                                            if (this.m_nReqStartPos == 0)
                                            {
                                                this.m_pTitleGrid = pContent[0];
                                                pContent.RemoveAt(0);
                                                this.m_pContentGrid = pContent;
                                            }
                                            else
                                            {
                                                this.m_pContentGrid = pContent;
                                            }

                                            ScrollViewer popupPanel = new ScrollViewer();
                                            popupPanel.Width = 500;
                                            popupPanel.Height = 500;
                                            popupPanel.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                                            popupPanel.Background = new SolidColorBrush(GarvilixColors.ToColor("#ff005b8f"));

                                            Rect windowBounds = Window.Current.Bounds;
                                            // The top and left margins centre the fixed 500x500
                                            // panel; for example, a window 1366 wide gives a left
                                            // margin of 683 - 250 = 433.
                                            popupPanel.Margin = new Thickness((windowBounds.Width / 2) - popupPanel.Width / 2, (windowBounds.Height / 2) - (popupPanel.Height / 2), 0, 0);
                                            ListStackPanel pListStackPanel = new ListStackPanel(m_pTitleGrid, m_pContentGrid, pa, "");

                                            pListStackPanel.VerticalAlignment = VerticalAlignment.Top;
                                            pListStackPanel.HorizontalAlignment = HorizontalAlignment.Left;
                                            // Tapping a row calls OnSelectionChanged, which copies
                                            // the row's code into the form and closes this popup.
                                            pListStackPanel.OnJYLineClick = new TappedEventHandler(this.OnSelectionChanged);
                                            pListStackPanel.Margin = new Thickness(10, 10, 10, 10);

                                            popupPanel.Content = pListStackPanel;

                                            PopupContainer.PopupContainer.IsLightDismissEnabled = true;
                                            // Light dismiss lets a tap outside the popup close it,
                                            // and the close is reported through PopupClosed to
                                            // OnPopupClose.
                                            PopupContainer.PopupClosed += this.OnPopupClose;
                                            PopupContainer.OpenAsync(popupPanel);
                                        }
                                        else
                                        {
                                            // For a single-code reply, the bound item parses its
                                            // fields from the reply.
                                            m_pBindData.ReadData(pa);
                                        }
                                    }
                                    break;
                            }

                        }
                    }
                    catch
                    {
                    }
                });
        }
        #endregion

        #region 事件处理

        //处理下方FooterBar
        public async override void OnAppBarTapped(Object sender, TappedRoutedEventArgs e)
        {
            Button pButton = sender as Button;
            if (pButton == null)
            {
                return;
            }

            // Each footer button's Tag must hold its request number as text.
            short nActionNum = GarvilixConverter.StringToShort(pButton.Tag.ToString());

            switch (nActionNum)
            {
                   //发送买入委托
                case (short)EnumGarvilix2003RequestNumber.EntrustBuyRequest:
                    // The button tagged EntrustBuyRequest submits through the EntrustSellRequest
                    // branch of RequstData, which validates the form before anything is sent.
                    RequstData((short)EnumGarvilix2003RequestNumber.EntrustSellRequest);
                    break;
            }
         }


        //当输入文本改变时触发
        private void OnStockCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox pTextBox = sender as TextBox;
            if (pTextBox == null)
            {
                return;
            }

            // Every edit updates the code, but a query is sent only when the trimmed text is
            // exactly six characters, so typing a seventh character does not send another query.
            this.m_strCode = pTextBox.Text.Trim();

            //输入6位代码联动
            if (pTextBox.Text.Trim().Length == 6)
            {
                RequstData((short)EnumGarvilix2003RequestNumber.BjhgtradeQueryRequest);
            }
        }

        /// <summary>
        /// Builds one request on a TZTJY2003 builder according to actionNum, then sends it; the
        /// single-code query and entrust branches return early without sending when their checks
        /// fail.
        /// </summary>
        protected async void RequstData(short actionNum)
        {
            GarvilixReqJyBuild pDLG = new GarvilixReqJyBuild(GarvilixMobileConst.TZTJY2003);
            switch (actionNum)
            {
                    //编辑查板块查询请求
                case (short)EnumGarvilix2003RequestNumber.BjhgtradeQueryRequest:
                    // Rejects empty, whitespace-only and shorter-than-six codes, whether typed in
                    // or passed to the constructor.
                    if (string.IsNullOrWhiteSpace(this.m_strCode) || this.m_strCode.Trim().Length < 6)
                    {
                        return;
                    }
                    this.m_bIsSearchAll = false;
                    this.m_pBindData.Init();
                    // Passes the paging window m_nReqStartPos/m_nReqMaxCount, "B" and the code,
                    // with "380" as the reply action.
                    pDLG.GetBJHGCodeInfoInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "B", this.m_strCode, "380", GarvilixMobileConst.TZTJY2003);
                    break;
                    //申购可回购预受
                case (short)EnumGarvilix2003RequestNumber.BjhgtradeQueryAllRequest:
                    this.m_bIsSearchAll = true;
                    // Same request with an empty code and the flag set, so OnRecvData shows the
                    // reply as a selection list instead of filling the form.
                    pDLG.GetBJHGCodeInfoInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "B", "", "380", GarvilixMobileConst.TZTJY2003);
                    break;
                    //检查当前数据是否正确
                case (short)EnumGarvilix2003RequestNumber.EntrustSellRequest:
                    // CheckData is awaited and must return true before any order fields are read;
                    // a false result sends nothing.
                    bool bCanBuy = await this.m_pBindData.CheckData();
                    if (!bCanBuy)
                    {
                        return;
                    }
                    // The reply action "382" routes the result to OnRecvData, which only shows its
                    // error message.
                    pDLG.GetBJHGEntrustAccept(this.m_pBindData.TradeDirection, this.m_pBindData.StockCode, this.m_pBindData.TradeAccount,
                                                this.m_pBindData.TradeAccountType, this.m_pBindData.TradeMoney, this.m_pBindData.EndDate, "382", GarvilixMobileConst.TZTJY2003);
                    break;
                default:
                    break;
            }

           
            await this.JySessionMgt.SendDataAsync(pDLG.m_sRequestData, true);
        }

        #endregion

        #region 命令响应
        
        /// <summary>
        /// 查询使用，显示查询结果选择菜单
        /// </summary>
        /// <param name="e"></param>
        private void OnSearchSellStock(object sender, TappedRoutedEventArgs e)
        {
            // Starts the popup path: the reply to this request is shown as a selectable list of
            // codes.
            this.RequstData((short)EnumGarvilix2003RequestNumber.BjhgtradeQueryAllRequest);
        }

        //国家可回购查询选择中使用
        private void OnSelectionChanged(object sender, TappedRoutedEventArgs e)
        {
            Button pButton = sender as Button;
            if (pButton == null)
            {
                return;
            }
            // Each row button's Tag holds that row's code; both the bound form and m_strCode take
            // it, so a later submit or query uses the chosen code.
            m_pBindData.StockCode = pButton.Tag.ToString();
            this.m_strCode = pButton.Tag.ToString();
            PopupContainer.Close();
        }

        #endregion

        
    }
}
