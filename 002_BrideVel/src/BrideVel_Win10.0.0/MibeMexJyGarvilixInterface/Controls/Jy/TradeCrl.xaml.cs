/*
 * Runs an order-entry screen for ordinary and margin trade types, picked by the function-type
 * number given to the constructor and kept in m_nActionNum. Typing a six-character code, tapping
 * Refresh or choosing a row from the holdings popup leads to QueryStockData, which sends a query
 * through JySessionMgt. The reply comes back in OnRecvData on the UI thread, which fills
 * m_pBindData (the form's DataContext) and rebuilds the TradeOrderQueue control. For margin types
 * that reply starts follow-up queries whose answers ShowRZRQOtherInfo writes into one extra field.
 * The OK button validates and confirms through m_pBindData, then sends the order request that
 * matches m_nActionNum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.MS.Req;
using Windows.Graphics.Display;
using ALNOVIK.Garvilix.Common.UserControls;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using System.Text.RegularExpressions;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.CustomControls;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class TradeCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// Business type passed to every request builder in this class, both as a constructor
        /// argument and as the last argument of each Get... call.
        /// </summary>
        private const short Def_BussinessType_Jy = 2003;

        /// <summary>
        /// App-bar action IDs, compared against the button Tag in OnAppBarTapped. GoBack is also
        /// passed to OnMenuMsg when a reply reports a logout error.
        /// </summary>
        private const short Def_ActionID_GoBack = 3781;
        private const short Def_ActionID_OK = 3815;
        private const short Def_ActionID_Refresh = 3816;
        private const short Def_ActionID_ReSet = 3817;

        /// <summary>
        /// Function types. m_nActionNum holds one of them, and the switches below use it to choose
        /// the query request, the order request, the confirmation text and the follow-up margin
        /// queries.
        /// </summary>
        private const short Def_JYWTFuncType_Buy = 3803;
        private const short Def_JYWTFuncType_Sell = 3804;
        private const short Def_JYWTFuncType_IntentionBuy = 4301;
        private const short Def_JYWTFuncType_FixedPriceBuy = 4302;
        private const short Def_JYWTFuncType_ConfirmBuy = 4303;
        private const short Def_JYWTFuncType_IntentionSell = 4304;
        private const short Def_JYWTFuncType_FixedPriceSell = 4305;
        private const short Def_JYWTFuncType_ConfirmSell = 4306;
        private const short Def_JYWTFuncType_CreditBuy = 4369;
        private const short Def_JYWTFuncType_FinancingBuy = 4370;
        private const short Def_JYWTFuncType_BuyToReturn = 4371;
        private const short Def_JYWTFuncType_CreditSell = 4372;
        private const short Def_JYWTFuncType_ShortSell = 4373;
        private const short Def_JYWTFuncType_SellToRepay = 4374;
        private const short Def_JYWTFuncType_DirectRepay = 4390;

        /// <summary>
        /// Order-queue control shown in OrderQueueGrid. It is never updated in place: each reset or
        /// quote reply builds a new instance, wires OnPriceClick to it and swaps it into the grid.
        /// </summary>
        private TradeOrderQueue m_pOrderQueue = null;

        /// <summary>
        /// Raised from OnAppBarTapped when a buy/sell switch button is tapped, with the chosen
        /// function type and the current stock code; the subscriber decides how to switch screens.
        /// </summary>
        public event ClickHandler OnChangeBuySell;
        public delegate void ClickHandler(short nAction, string strCode);

        /// <summary>
        /// Stock code that QueryStockData validates and sends. It is set from the code text box,
        /// from the constructor argument and from a row picked in the holdings popup.
        /// </summary>
        private string m_strCode = string.Empty;

        /// <summary>
        /// Title row and content rows of the latest "117" reply. The title row is kept only from
        /// the first page (m_nReqStartPos 0) and reused for later pages.
        /// </summary>
        private string[] m_pTitleGrid = null;
        private List<string[]> m_pContentGrid = null;

        /// <summary>
        /// Form state bound to TradeStackPanel: account list and index, code, name, price, volume,
        /// order queue and the extra margin field.
        /// </summary>
        public GarvilixWTTradeData m_pBindData = new GarvilixWTTradeData();

        public TradeCrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the screen for one function type. Init(nActionNum) must run before
        /// IsSBAffirmanceTrade is read, because that flag decides whether the contract/seat panel
        /// shows. An empty order queue is placed first so the left side is never blank before data
        /// arrives.
        /// </summary>
        public TradeCrl(string strPageTitle, short nActionNum, string strCode)
        {
            InitializeComponent();

            PageTitle.Text = strPageTitle;

            m_nActionNum = nActionNum;

            m_pBindData.Init(nActionNum);

            // 数据绑定
            this.TradeStackPanel.DataContext = m_pBindData;
            // 股份确认委托（4303/4306）才需要合同号和席位号
            this.SBAffirmancePanel.Visibility = m_pBindData.IsSBAffirmanceTrade ? Visibility.Visible : Visibility.Collapsed;

            // 创建一个委买卖盘
            m_pOrderQueue = new TradeOrderQueue();
            m_pOrderQueue.PriceTextBlockTapped = OnPriceClick;

            // 将委买卖盘放在左边
            this.OrderQueueGrid.Children.Clear();
            this.OrderQueueGrid.Children.Add(m_pOrderQueue);

            // InitAppBarContent fills BottomBarcontent, so the add on the next line must come
            // after it.
            InitAppBarContent(m_nActionNum);
            this.BottomBar.Children.Add(this.BottomBarcontent);

            // Both side grids and the app-bar background get the same half-transparent background
            // colour.
            LeftGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            LeftGird.Opacity = 0.5;
            RightGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            RightGird.Opacity = 0.5;

            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;

            // A blank or whitespace code skips the initial query, leaving the form empty until the
            // user types.
            if ((!string.IsNullOrWhiteSpace(strCode)))
            {
                // The code assignment and query are posted to the dispatcher, so they run on the
                // UI thread after the constructor returns. The returned operation is stored only
                // to discard it, not awaited.
                var nill = this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                {
                    m_pBindData.StockCode = strCode;
                    m_strCode = strCode;
                    QueryStockData(m_nActionNum);
                });
            }
        }

        /// <summary>
        /// Gate for OnStockCodeTextChanged: text changes start a query only while this is false.
        /// </summary>
        bool m_bCanStockChanged = false;
        /// <summary>
        /// 证券代码变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStockCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            // Every change updates m_strCode, but a query is sent only when the trimmed text is
            // exactly six characters. For example "600000" queries, while "60000" or "6000001"
            // just store the text.
            if (!m_bCanStockChanged)
            {
                var textBox = sender as TextBox;

                // Ignores senders that are not TextBox instances.
                if (textBox == null)
                    return;

                m_strCode = textBox.Text;
                if (textBox.Text.Trim().Length == 6)
                {
                    QueryStockData(m_nActionNum);
                }
            }
        }

        /// <summary>
        /// 查询证券数据
        /// </summary>
        public async void QueryStockData(int nActionNum)
        {
            // Checks run in order: blank code shows the "need input" toast; a trimmed length under
            // 6 shows the length toast. Either way nothing is sent.
            if (string.IsNullOrWhiteSpace(m_strCode))
            {
                new SelberelToastMessageDialog().Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedInputStockCode);
                return;
            }

            if (m_strCode.Trim().Length < 6)
            {
                new SelberelToastMessageDialog().Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.StockCodeLengthWrong);
                return;
            }
            // Both builders are created, but each branch uses only one of them. Action numbers not
            // listed below send nothing.
            GarvilixReqJyBuild jyReq = new GarvilixReqJyBuild(Def_BussinessType_Jy);
            GarvilixReqMarginBuild marginReq = new GarvilixReqMarginBuild();

            switch(nActionNum)
            {
                // Ordinary and share-transfer buy types share one query with action code "150";
                // the sell types below use "151". OnRecvData handles both in one case.
                case Def_JYWTFuncType_Buy:
                case Def_JYWTFuncType_IntentionBuy:
                case Def_JYWTFuncType_FixedPriceBuy:
                case Def_JYWTFuncType_ConfirmBuy:
                        jyReq.GetQueryJyBuyVol(m_strCode, "150", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData,true);
                        break;
                case Def_JYWTFuncType_Sell:
                case Def_JYWTFuncType_IntentionSell:
                case Def_JYWTFuncType_FixedPriceSell:
                case Def_JYWTFuncType_ConfirmSell:
                        jyReq.GetQueryJySellVol(m_strCode, "151", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                        break;
                // Margin types use GetQueryBuyOrSell: "428" with side "B" for buy-side types and
                // "429" with side "S" for sell-side types. The per-type digit ("1" to "6", empty
                // for DirectRepay) tells the types apart, and the replies go to the shared 428/429
                // case in OnRecvData.
                case Def_JYWTFuncType_CreditBuy:
                        marginReq.GetQueryBuyOrSell("428", m_strCode, "", "", "B", "1", "0", "", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                        break;
                case Def_JYWTFuncType_CreditSell:
                        marginReq.GetQueryBuyOrSell("429", m_strCode, "", "", "S", "2", "0", "", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                        break;
                case Def_JYWTFuncType_FinancingBuy:
                        marginReq.GetQueryBuyOrSell("428", m_strCode, "", "", "B", "3", "0", "", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                        break;
                case Def_JYWTFuncType_ShortSell:
                        marginReq.GetQueryBuyOrSell("429", m_strCode, "", "", "S", "4", "0", "", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                        break;
                case Def_JYWTFuncType_BuyToReturn:
                        marginReq.GetQueryBuyOrSell("428", m_strCode, "", "", "B", "5", "0", "", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                        break;
                case Def_JYWTFuncType_SellToRepay:
                        marginReq.GetQueryBuyOrSell("429", m_strCode, "", "", "S", "6", "0", "", Def_BussinessType_Jy);
                        await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                        break;
                case Def_JYWTFuncType_DirectRepay:
                    marginReq.GetQueryBuyOrSell("428", m_strCode, "", "", "B", "", "0", "", Def_BussinessType_Jy);
                    await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                    break;
            }
        }

        /// <summary>
        /// Reply handler for every request this screen sends. The work is posted to the UI thread
        /// because it touches controls. Steps run in order: filter by action code, report errors,
        /// detect an unknown stock, show any message, then act on the action code.
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            await this.Dispatcher.RunAsync(
                   Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                   {
                       GarvilixJYAnaParseData resJyJson = e.AnaParseData;
                       int nErrorNo = resJyJson.GetErrorNo();
                       string strAction = resJyJson.GetAction();

                       // Replies with any other action code belong to other screens on the same
                       // session and are dropped without touching the UI.
                       if (strAction != "150" &&
                           strAction != "151" &&
                           strAction != "117" &&
                           strAction != "110" &&
                           strAction != "178" &&
                           strAction != "428" &&
                           strAction != "402" &&
                           strAction != "406" &&
                           strAction != "408" &&
                           strAction != "403" &&
                           strAction != "400" &&
                           strAction != "429" &&
                           strAction != "422")
                       {
                           return;
                       }

                       string strMsg = resJyJson.GetErrorMessage();
                       // A negative error number with a message shows the message and stops. If
                       // IsLoginOutError flags the number, the trade-login flag is cleared and the
                       // screen goes back via Def_ActionID_GoBack. A negative number with an empty
                       // message falls through to the steps below.
                       if (nErrorNo < 0 && (!string.IsNullOrWhiteSpace(strMsg)))
                       {
                           var messageDialog = new SelberelToastMessageDialog();
                           messageDialog.Show(GarvilixErroMessage.NullPhoneTitle, strMsg);
                           if (GarvilixJYAnaParseData.IsLoginOutError(nErrorNo))
                           {
                               CZZSystem.Instance.m_isLoginJY = false;
                               this.OnMenuMsg(Def_ActionID_GoBack);
                           }
                           return;
                       }

                       // For the four quote replies an empty "title" value means the code was not
                       // found: the form is reset, an empty order queue is shown and the
                       // NoStockCode toast appears instead of the data.
                       if (strAction == "150" || strAction == "151" || strAction == "428" || strAction == "429")
                       {
                           string sID = "title";
                           string sTitle = resJyJson.GetMapValueByKey(sID);
                           if(sTitle == null || sTitle.Length<1)
                           {
                               m_pBindData.RecoveryData();

                               m_pOrderQueue = new TradeOrderQueue();
                               m_pOrderQueue.PriceTextBlockTapped = OnPriceClick;

                               // 将委买卖盘放在左边
                               this.OrderQueueGrid.Children.Clear();
                               this.OrderQueueGrid.Children.Add(m_pOrderQueue);

                               var messageDialog = new SelberelToastMessageDialog();
                               messageDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoStockCode);
                               return;
                           }
                       }

                       // Any remaining message is shown, including on replies without an error.
                       // "110", "178", "400" and "422" (order results) pass the filter but have no
                       // case below, so this toast is all they produce.
                       if (!String.IsNullOrEmpty(strMsg))
                       {
                           var messageDialog = new SelberelToastMessageDialog();
                           messageDialog.Show(GarvilixErroMessage.NullPhoneTitle, strMsg);
                       }

                       switch (strAction)
                       {
                           case "150":
                           case "151":
                               {
                                   // Clearing SelectedIndex before ReadAccountData replaces the
                                   // items lets OnAccountSelectionChanged ignore the interim null
                                   // selection. The first account is then selected when the list
                                   // is not empty.
                                   List<string[]> pAccountList = resJyJson.GetGridValue();

                                   this.AccountComboBox.SelectedIndex = -1;
                                   this.m_pBindData.ReadAccountData(pAccountList, true);
                                   if (this.m_pBindData.AccountItems.Count > 0)
                                   {
                                       this.AccountComboBox.SelectedIndex = 0;
                                   }

                                   string sID = "title";
                                   this.m_pBindData.StockName = resJyJson.GetMapValueByKey(sID);
                                   sID = "volume";
                                   // "volume" is read as an integer with default 0 and stored as
                                   // PriceDecimal; "price" becomes the starting order price.
                                   this.m_pBindData.PriceDecimal = resJyJson.GetIntValue(sID, 0);
                                   sID = "price";
                                   this.m_pBindData.Price = resJyJson.GetMapValueByKey(sID);

                                   this.m_pBindData.OrderQueue = resJyJson.GetOrderQueue();

                                   //初始化数据
                                   this.m_pOrderQueue = new TradeOrderQueue();
                                   // The new queue receives the quote price and order queue before
                                   // it is shown. With a queue present, the caret in the price box
                                   // moves to the end of the text and the box gets focus. With no
                                   // queue, an empty control is shown instead.
                                   this.m_pOrderQueue.newPrice = m_pBindData.Price;
                                   this.m_pOrderQueue.Info = m_pBindData.OrderQueue;
                                   this.m_pOrderQueue.PriceTextBlockTapped = this.OnPriceClick;

                                   if (this.m_pBindData.OrderQueue != null)
                                   {
                                       this.OrderQueueGrid.Children.Clear();
                                       this.OrderQueueGrid.Children.Add(m_pOrderQueue);

                                       var tb = PriceUserControl.FindName("TextBoxView") as TextBox;
                                       if (tb != null)
                                       {
                                           tb.SelectionStart = tb.Text.Length;
                                           tb.Focus(FocusState.Pointer);
                                       }
                                   }
                                   else
                                   {
                                       this.m_pOrderQueue = new TradeOrderQueue();
                                       this.m_pOrderQueue.PriceTextBlockTapped = OnPriceClick;

                                       // 将委买卖盘放在左边
                                       this.OrderQueueGrid.Children.Clear();
                                       this.OrderQueueGrid.Children.Add(m_pOrderQueue);
                                   }
                               }
                               break;
                           case "117":
                               {
                                    //此处记录返回的请求
                                    string sTitleID = "ykindex";
                                    string sStartPosTitle = resJyJson.GetMapValueByKey(sTitleID);
                                       
                                    List<string[]> pResultList = resJyJson.GetGridValue();

                                    if (pResultList.Count < 1) break;

                                    if (m_nReqStartPos == 0)
                                    {
                                        m_pTitleGrid = pResultList[0];
                                        pResultList.RemoveAt(0);
                                        m_pContentGrid = pResultList;
                                    }
                                    else
                                    {
                                        //m_pTitleGrid和m_pContentGrid已经存在
                                        m_pContentGrid = pResultList;
                                    }

                                    int nColNum = m_pTitleGrid.Length;

                                    //返回为空
                                    if (string.IsNullOrWhiteSpace(sStartPosTitle)) break;

                                    if (nColNum <= 1)
                                    {
                                        break;
                                    }

                                    // A fixed 500×500 scroll area is centred with its top-left
                                    // margin. For example, a 1366×768 window gives a left margin
                                    // of 1366/2 − 250 = 433 and a top margin of 768/2 − 250 = 134.
                                    ScrollViewer pScrollViewer = new ScrollViewer();
                                    pScrollViewer.Width = 500.0;
                                    pScrollViewer.Height = 500.0;
                                    pScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                                    pScrollViewer.Background = new SolidColorBrush(GarvilixColors.ToColor("#ff005b8f"));

                                    Rect pCurRect = Windows.UI.Xaml.Window.Current.Bounds;
                                    pScrollViewer.Margin = new Thickness(pCurRect.Width / 2 - pScrollViewer.Width / 2, pCurRect.Height / 2 - pScrollViewer.Height / 2, 0, 0);

                                    //数据将覆盖原始存在的数据
                                    ListStackPanel pListStackPanel;
                                    // The selected account is passed to the list when the account
                                    // list is non-empty and AccountIndex is 0 or more; otherwise
                                    // an empty string is passed.
                                    if (this.m_pBindData.AccountItems == null || this.m_pBindData.AccountItems.Count < 1 ||
                                       this.m_pBindData.AccountIndex < 0)
                                    {
                                        pListStackPanel = new ListStackPanel(m_pTitleGrid, this.m_pContentGrid, resJyJson, "");
                                    }
                                    else
                                    {
                                        pListStackPanel = new ListStackPanel(m_pTitleGrid, m_pContentGrid, resJyJson, this.m_pBindData.AccountItems[this.m_pBindData.AccountIndex].Account);
                                    }
                                    pListStackPanel.VerticalAlignment = VerticalAlignment.Top;
                                    pListStackPanel.HorizontalAlignment = HorizontalAlignment.Left;
                                    // Tapping a row calls OnSelectionChanged, which copies the
                                    // row's code and closes this popup.
                                    pListStackPanel.OnJYLineClick = this.OnSelectionChanged;
                                    pListStackPanel.Margin = new Thickness(10, 10, 10, 10);

                                    pScrollViewer.Content = pListStackPanel;

                                    // Light dismiss lets a tap outside close the popup;
                                    // OnPopupClose is attached to PopupClosed before OpenAsync.
                                    PopupContainer.PopupContainer.IsLightDismissEnabled = true;
                                    PopupContainer.PopupClosed += this.OnPopupClose;
                                    PopupContainer.OpenAsync(pScrollViewer);
                               }
                               break;
                           case "428":
                           case "429":
                               {
                                   // 此处，所有的“融资融券-分析页面”均获取账号列表
                                   List<string[]> pAccountList = resJyJson.GetGridValue();

                                   this.AccountComboBox.SelectedIndex = -1;
                                   this.m_pBindData.ReadAccountData(pAccountList, true);
                                   if (this.m_pBindData.AccountItems.Count > 0)
                                   {
                                       this.AccountComboBox.SelectedIndex = 0;
                                   }

                                   string sID = "title";
                                   this.m_pBindData.StockName = resJyJson.GetMapValueByKey(sID);
                                   sID = "volume";
                                   this.m_pBindData.PriceDecimal = resJyJson.GetIntValue(sID, 0);
                                   sID = "price";
                                   this.m_pBindData.Price = resJyJson.GetMapValueByKey(sID);

                                   this.m_pBindData.OrderQueue = resJyJson.GetOrderQueue();

                                   // 买入数量
                                   this.CanBuyVolume = this.GetVolumeValue(this.m_pBindData.TotalVol.Trim());

                                   //初始化数据
                                   this.m_pOrderQueue = new TradeOrderQueue();
                                   this.m_pOrderQueue.newPrice = m_pBindData.Price;
                                   this.m_pOrderQueue.Info = m_pBindData.OrderQueue;
                                   this.m_pOrderQueue.PriceTextBlockTapped = OnPriceClick;

                                   if (this.m_pBindData.OrderQueue != null)
                                   {
                                       this.OrderQueueGrid.Children.Clear();
                                       this.OrderQueueGrid.Children.Add(m_pOrderQueue);

                                       var tb = PriceUserControl.FindName("TextBoxView") as TextBox;
                                       if (tb != null)
                                       {
                                           tb.SelectionStart = tb.Text.Length;
                                           tb.Focus(FocusState.Pointer);
                                       }
                                   }
                                   else
                                   {
                                       this.m_pOrderQueue = new TradeOrderQueue();
                                       this.m_pOrderQueue.PriceTextBlockTapped = OnPriceClick;

                                       // 将委买卖盘放在左边
                                       this.OrderQueueGrid.Children.Clear();
                                       this.OrderQueueGrid.Children.Add(m_pOrderQueue);
                                   } 

                                   //信用账号的新增字段查询
                                   this.ReqRZRQOtherInfo();
                               }
                               break;
                           // Each follow-up reply is applied only for the action types that
                           // requested it, with the map key that holds the wanted column index.
                           case "402":
                               if (this.m_nActionNum == Def_JYWTFuncType_CreditBuy)
                               {
                                   this.ShowRZRQOtherInfo(resJyJson, "usableindex");
                               }
                               break;
                           case "406":
                               switch (this.m_nActionNum)
                               {
                                   case Def_JYWTFuncType_FinancingBuy:
                                   case Def_JYWTFuncType_ShortSell:
                                       this.ShowRZRQOtherInfo(resJyJson, "creditbalanceindex");
                                       break;
                                   case Def_JYWTFuncType_SellToRepay:
                                       this.ShowRZRQOtherInfo(resJyJson, "financedebitindex");
                                       break;
                                   default:
                                       break;
                               }
                               break;
                           case "408":
                               switch (this.m_nActionNum)
                               {
                                   case Def_JYWTFuncType_BuyToReturn:
                                   case Def_JYWTFuncType_DirectRepay:
                                       this.ShowRZRQOtherInfo(resJyJson, "DebitAmountIndex");
                                       break;
                                   default:
                                       break;
                               }
                               break;
                           case "403":
                               switch (this.m_nActionNum)
                               {
                                   case Def_JYWTFuncType_SellToRepay:
                                   case Def_JYWTFuncType_DirectRepay:
                                       this.ShowRZRQOtherInfo(resJyJson, "kyindex");
                                       break;
                                   default:
                                       break;
                               }
                               break;
                           default:
                               break;
                       }
                   });
        }

        /// <summary>
        /// Pushes the combo box index into m_pBindData. A null selection (such as the -1 set before
        /// the account list is refilled) is ignored, and any exception ends the handler silently.
        /// </summary>
        private void OnAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var selectedAccount = ((ComboBox)sender).SelectedItem;
                if (selectedAccount == null)
                    return;
                this.m_pBindData.SetAcountIndex(this.AccountComboBox.SelectedIndex);
            }

            catch
            {
            }
        }

        /// <summary>
        /// 选中价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPriceClick(object sender, TappedRoutedEventArgs e)
        {
            //检测是否成功
            Regex regex = new Regex(@"^(-?\d+)(\.\d+)?$");
            // The tapped text becomes the price only when it is a plain signed decimal: "12.34"
            // and "-5" match, while "12.", ".5", "--" and empty text do not. The sender is assumed
            // to be a TextBlock.
            Match match = regex.Match((sender as TextBlock).Text);
            if (match.Success)
            {
                this.m_pBindData.Price = (sender as TextBlock).Text;
            }
        }
        /// <summary>
        /// The button Tag holds the numeric ID as text and is converted with StringToShort; buttons
        /// without a Tag are not handled here.
        /// </summary>
        public override async void OnAppBarTapped(object sender, TappedRoutedEventArgs e)
        {
            Button appBarTapped = sender as Button;
            if (appBarTapped == null)
                return;

            GarvilixReqJyBuild jyReq = new GarvilixReqJyBuild(Def_BussinessType_Jy);
            GarvilixReqMarginBuild marginReq = new GarvilixReqMarginBuild();
            string strInfo = string.Empty;
            bool ret = false;
            short nFuncID = GarvilixConverter.StringToShort(appBarTapped.Tag.ToString());
            switch (nFuncID)
            {
                case Def_JYWTFuncType_Buy:
                case Def_JYWTFuncType_Sell:
                case Def_JYWTFuncType_IntentionBuy:
                case Def_JYWTFuncType_FixedPriceBuy:
                case Def_JYWTFuncType_ConfirmBuy:
                case Def_JYWTFuncType_IntentionSell:
                case Def_JYWTFuncType_FixedPriceSell:
                case Def_JYWTFuncType_ConfirmSell:
                    //切换委托类型
                    if (this.OnChangeBuySell != null && this.m_pBindData != null)
                    {
                        this.OnChangeBuySell(nFuncID, this.m_pBindData.StockCode);
                    }

                    break;
                // Refresh re-runs the query for the current m_strCode and m_nActionNum; Reset
                // clears the form and shows an empty order queue, like the not-found path in
                // OnRecvData.
                case Def_ActionID_Refresh:
                    //刷新
                    this.QueryStockData(this.m_nActionNum);

                    break;
                case Def_ActionID_ReSet:
                    //重填
                    this.m_pBindData.RecoveryData();
                    // 创建一个委买卖盘
                    m_pOrderQueue = new TradeOrderQueue();
                    m_pOrderQueue.PriceTextBlockTapped = OnPriceClick;

                    // 将委买卖盘放在左边
                    this.OrderQueueGrid.Children.Clear();
                    this.OrderQueueGrid.Children.Add(m_pOrderQueue);
                    break;
                case Def_ActionID_OK:
                    {
                        // Sets the side flag passed to CheckPutIn and the first line of the
                        // confirmation text. DirectRepay reuses the SellToRepay text, and unknown
                        // types return before anything is checked or sent.
                        bool bBuy = false;
                        switch (this.m_nActionNum)
                        {
                            case Def_JYWTFuncType_Buy:
                                bBuy = true;
                                strInfo = "功能：买入股票\n";
                                break;
                            case Def_JYWTFuncType_Sell:
                                strInfo = "功能：卖出股票\n";
                                break;
                            case Def_JYWTFuncType_IntentionBuy:
                                bBuy = true;
                                strInfo = "功能：意向买入\n";
                                break;
                            case Def_JYWTFuncType_IntentionSell:
                                strInfo = "功能：意向卖出\n";
                                break;
                            case Def_JYWTFuncType_FixedPriceBuy:
                                bBuy = true;
                                strInfo = "功能：定价买入\n";
                                break;
                            case Def_JYWTFuncType_FixedPriceSell:
                                strInfo = "功能：定价卖出\n";
                                break;
                            case Def_JYWTFuncType_ConfirmBuy:
                                bBuy = true;
                                strInfo = "功能：确认买入\n";
                                break;
                            case Def_JYWTFuncType_ConfirmSell:
                                strInfo = "功能：确认卖出\n";
                                break;
                            case Def_JYWTFuncType_CreditBuy:
                                bBuy = true;
                                strInfo = "功能：信用买入\n";
                                break;
                            case Def_JYWTFuncType_CreditSell:
                                strInfo = "功能：信用卖出\n";
                                break;
                            case Def_JYWTFuncType_FinancingBuy:
                                bBuy = true;
                                strInfo = "功能：融资买入\n";
                                break;
                            case Def_JYWTFuncType_ShortSell:
                                strInfo = "功能：融券卖出\n";
                                break;
                            case Def_JYWTFuncType_BuyToReturn:
                                bBuy = true;
                                strInfo = "功能：买券还券\n";
                                break;
                            case Def_JYWTFuncType_SellToRepay:
                            case Def_JYWTFuncType_DirectRepay:
                                strInfo = "功能：卖券还款\n";
                                break;
                            default:
                                return;
                        }

                        // CheckPutIn validates the form for the given side and ConfirmTrade asks
                        // the user. A false result from either stops the handler before any order
                        // is sent.
                        ret = await this.m_pBindData.CheckPutIn(bBuy);
                        if (!ret)
                            return;

                        ret = await this.m_pBindData.ConfirmTrade(strInfo);
                        if (!ret)
                            return;

                        switch (this.m_nActionNum)
                        {
                            case Def_JYWTFuncType_Buy:
                                // Ordinary buy and sell both reply with "110". Share-transfer
                                // types use "178" with side B/S and mode a, b or c; only the c
                                // (confirm) types pass seat and contract numbers and the true
                                // flag.
                                jyReq.GetJyBuy(this.m_pBindData, "110", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_Sell:
                                jyReq.GetJySell(this.m_pBindData, "110", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_IntentionBuy:
                                jyReq.GetSBTradeData("B", "a", this.m_pBindData, "", "0", false, "0", "178", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_IntentionSell:
                                jyReq.GetSBTradeData("S", "a", this.m_pBindData, "", "0", false, "0", "178", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_FixedPriceBuy:
                                jyReq.GetSBTradeData("B", "b", this.m_pBindData, "", "0", false, "0", "178", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_FixedPriceSell:
                                jyReq.GetSBTradeData("S", "b", this.m_pBindData, "", "0", false, "0", "178", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_ConfirmBuy:
                                jyReq.GetSBTradeData("B", "c", this.m_pBindData, this.m_pBindData.SeatNumber, this.m_pBindData.ContractNumber, true, "0", "178", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_ConfirmSell:
                                jyReq.GetSBTradeData("S", "c", this.m_pBindData, this.m_pBindData.SeatNumber, this.m_pBindData.ContractNumber, true, "0", "178", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_CreditBuy:
                                // Margin orders use the shared margin account with the same side
                                // and type digits as the queries in QueryStockData and reply with
                                // "400"; DirectRepay uses its own request and replies with "422".
                                marginReq.GetEntrustStock(this.m_pBindData, CZZSystem.Instance.m_RZRQJyAccount, "B", "1", "0", "400", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_CreditSell:
                                marginReq.GetEntrustStock(this.m_pBindData, CZZSystem.Instance.m_RZRQJyAccount, "S", "2", "0", "400", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_FinancingBuy:
                                marginReq.GetEntrustStock(this.m_pBindData, CZZSystem.Instance.m_RZRQJyAccount, "B", "3", "0", "400", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_ShortSell:
                                marginReq.GetEntrustStock(this.m_pBindData, CZZSystem.Instance.m_RZRQJyAccount, "S", "4", "0", "400", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_BuyToReturn:
                                marginReq.GetEntrustStock(this.m_pBindData, CZZSystem.Instance.m_RZRQJyAccount, "B", "5", "0", "400", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_SellToRepay:
                                marginReq.GetEntrustStock(this.m_pBindData, CZZSystem.Instance.m_RZRQJyAccount, "S", "6", "0", "400", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            case Def_JYWTFuncType_DirectRepay:
                                marginReq.GetDirectRepayStock(CZZSystem.Instance.m_RZRQJyAccount, this.m_pBindData, "422", Def_BussinessType_Jy);
                                await this.JySessionMgt.SendDataAsync(marginReq.m_sRequestData, true);
                                break;
                            default: break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Maps the current display orientation to the "Landscape" or "Portrait" visual state;
            // other orientation values leave the state unchanged.
            switch (DisplayProperties.CurrentOrientation)
            {
                case DisplayOrientations.Landscape:
                case DisplayOrientations.LandscapeFlipped:
                    VisualStateManager.GoToState(this, "Landscape", false);
                    break;
                case DisplayOrientations.Portrait:
                case DisplayOrientations.PortraitFlipped:
                    VisualStateManager.GoToState(this, "Portrait", false);
                    break;

                default:
                    break;
            }
        }

        private async void OnSearchSellStock(object sender, TappedRoutedEventArgs e)
        {
            // Requests holdings rows 0 to 999 under action "117"; OnRecvData builds the pick-list
            // popup from the reply.
            GarvilixReqJyBuild jyReq = new GarvilixReqJyBuild(Def_BussinessType_Jy);
            jyReq.GetQueryStockIn(0, 999, "117", Def_BussinessType_Jy);
            await this.JySessionMgt.SendDataAsync(jyReq.m_sRequestData, true);
        }
        /// <summary>
        /// 克隆，并绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectionChanged(object sender, TappedRoutedEventArgs e)
        {
            var sltStock = sender as Button;
            if (sltStock == null)
                return;
            // The picked row's Tag holds the stock code. Both the bound code and m_strCode are
            // updated before the popup closes.
            m_pBindData.StockCode = sltStock.Tag.ToString();
            m_strCode = sltStock.Tag.ToString();

            PopupContainer.Close();
        }

        /// <summary>
        /// 价格变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPriceValueChanged(object sender, TextChangedEventArgs e)
        {
            // Only the five listed margin types recalculate the volume when the price changes;
            // SellToRepay, DirectRepay and ordinary types leave TotalVol as it is.
            switch(this.m_nActionNum)
            {
                case Def_JYWTFuncType_CreditBuy:
                case Def_JYWTFuncType_FinancingBuy:
                case Def_JYWTFuncType_BuyToReturn:
                case Def_JYWTFuncType_CreditSell:
                case Def_JYWTFuncType_ShortSell:
                        // 计算能买入或者卖出的数量
                        SetCanBuyOrSellVolume();
                        break;
                default:
                        break;
            }
        }

        /// <summary>
        /// CanBuyVolume is set from the 428/429 reply and is the base volume for the recalculation.
        /// </summary>
        private int CanBuyVolume = 0;   // 可以买入的数量
        private int CanSellVolume = 0;  // 可以卖出的数量

        // 获取volume
        private int GetVolumeValue(string oValue)
        {
            // Returns 0 for text that int.TryParse rejects, so callers cannot tell 0 from
            // unreadable text.
            var volume = 0;
            if (int.TryParse(oValue, out volume))
                return volume;
            return 0;
        }

        // 设置可以买入或者卖出的数量
        private void SetCanBuyOrSellVolume()
        {
            // Rescales the base volume from the quote price to the user's price, keeping roughly
            // the same amount of money. For example, with base 1000, quote price 10 and input 3:
            // 10000 / 3 = 3333.33, rounded down to whole hundreds gives 3300. The method does
            // nothing while the base is 0 or the input price is blank or 0.
            try
            {
                if (CanBuyVolume == 0)
                    return;

                if (m_pBindData.Price.Trim() == "" || GarvilixConverter.StringToDouble(m_pBindData.Price.Trim(), 0d) == 0)
                    return;

                // m_pOrderQueue.newPrice为委托单价    m_pBindData.Price为用户输入的价格
                // 默认金额
                double totle = CanBuyVolume * GarvilixConverter.StringToDouble(m_pOrderQueue.newPrice.Trim(), 0d);
                double tempCanBuyVolume = totle / GarvilixConverter.StringToDouble(m_pBindData.Price.Trim(), 0d);
                // A fractional part above 0.9999 is rounded up first, so a value like 299.99995
                // becomes 300 and keeps its full hundred; without that step it would floor to 200.
                double temp = tempCanBuyVolume % 1;

                if (temp > 0.9999)
                {
                    tempCanBuyVolume = Math.Floor(tempCanBuyVolume) + 1;
                }

                // Volume is rounded down to a multiple of 100. Any exception leaves TotalVol
                // unchanged.
                tempCanBuyVolume = Math.Floor(tempCanBuyVolume / 100) * 100;
                m_pBindData.TotalVol = Math.Floor(tempCanBuyVolume).ToString();
            }
            catch
            {
            }
        }

        #region 信用账号中需要进行刷新的代码

        /// <summary>
        /// 请求显示其他的字段
        /// </summary>
        private void ReqRZRQOtherInfo()
        {
            // Chooses the follow-up queries for the current margin type: CreditBuy and
            // FinancingBuy query funds or balance without a code, BuyToReturn and ShortSell pass
            // the code, and SellToRepay and DirectRepay also query positions. Other types send
            // nothing.
            switch (m_nActionNum)
            {
                case Def_JYWTFuncType_CreditBuy:
                case Def_JYWTFuncType_FinancingBuy:
                    {
                        QueryOtherData(m_nActionNum, "");
                        break;
                    }
                case Def_JYWTFuncType_SellToRepay:
                    {
                        QueryOtherData(m_nActionNum, "");
                        QueryChicangData(m_nActionNum, m_pBindData.StockCode);
                        break;
                    }
                case Def_JYWTFuncType_BuyToReturn:
                case Def_JYWTFuncType_ShortSell:
                    {
                        QueryOtherData(m_nActionNum, m_pBindData.StockCode);
                        break;
                    }
                case Def_JYWTFuncType_DirectRepay:
                    {
                        QueryOtherData(m_nActionNum, m_pBindData.StockCode);
                        QueryChicangData(m_nActionNum, m_pBindData.StockCode);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 显示信用账号返回的字段
        /// </summary>
        private void ShowRZRQOtherInfo(GarvilixJYAnaParseData resJyJson, string sIndexID)
        {
            // The map value under sIndexID gives the column to read; a missing or non-numeric
            // value gives -1 and nothing changes.
            int nIndex = GarvilixConverter.StringToInt32(resJyJson.GetMapValueByKey(sIndexID), -1);
            if (nIndex < 0)
                return;

            // Row 0 is the title row, so at least two rows are needed, and the value comes from
            // the first data row. SetVolumeValue cuts off any decimal part before it is shown.
            List<string[]> pResultList = resJyJson.GetGridValue();
            if (pResultList.Count < 2)
                return;

            this.m_pBindData.RZRQOtherInfoValue = this.SetVolumeValue(pResultList[1][nIndex]);
        }

        /// <summary>
        /// 获取资金和融资融券信息
        /// </summary>
        public async void QueryOtherData(int nActionNum, string strCode)
        {
            // Builds one query per call: "402" for CreditBuy, "406" for FinancingBuy, ShortSell
            // and SellToRepay, and "408" with the code for BuyToReturn and DirectRepay. Each asks
            // for rows 0 to 10 of the shared margin account.
            GarvilixReqMarginBuild reqMarginBuild = new GarvilixReqMarginBuild();

            switch (nActionNum)
            {
                case Def_JYWTFuncType_CreditBuy:
                    {
                        reqMarginBuild.GetRZRQInquireFund(CZZSystem.Instance.m_RZRQJyAccount, 0, 10, "402", Def_BussinessType_Jy);
                        break;
                    }
                case Def_JYWTFuncType_FinancingBuy:
                case Def_JYWTFuncType_ShortSell:
                    {
                        reqMarginBuild.GetInquireBalance(CZZSystem.Instance.m_RZRQJyAccount, 0, 10, "406", Def_BussinessType_Jy);
                        break;
                    }
                case Def_JYWTFuncType_SellToRepay:
                    {
                        reqMarginBuild.GetInquireBalance(CZZSystem.Instance.m_RZRQJyAccount, 0, 10, "406", Def_BussinessType_Jy);
                        break;
                    }
                case Def_JYWTFuncType_BuyToReturn:
                    {
                        reqMarginBuild.GetInquireMarginSituation(CZZSystem.Instance.m_RZRQJyAccount, 0, 10, "408", strCode, Def_BussinessType_Jy);
                        break;
                    }
                case Def_JYWTFuncType_DirectRepay:
                    {
                        reqMarginBuild.GetInquireMarginSituation(CZZSystem.Instance.m_RZRQJyAccount, 0, 10, "408", strCode, Def_BussinessType_Jy);
                        break;
                    }
                case Def_JYWTFuncType_CreditSell:
                    {
                        break;
                    }
                default:
                    break;
            }

            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData, true);
        }

        /// <summary>
        /// 获取持仓信息
        /// </summary>
        public async void QueryChicangData(int nActionNum, string strCode)
        {
            // Position query "403" for the stock code, used only by SellToRepay and DirectRepay;
            // OnRecvData reads the "kyindex" column from the reply.
            GarvilixReqMarginBuild reqMarginBuild = new GarvilixReqMarginBuild();

            switch (nActionNum)
            {
                case Def_JYWTFuncType_SellToRepay:
                case Def_JYWTFuncType_DirectRepay:
                    {
                        reqMarginBuild.GetInquireStock(CZZSystem.Instance.m_RZRQJyAccount, 0, 10, "403", strCode, Def_BussinessType_Jy);
                        break;
                    }
                default:
                    break;
            }

            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData, true);
        }

        /// <summary>
        /// Null or empty text gives "0". Otherwise everything from the first "." is cut off when it
        /// is not the first character, so "1234.56" becomes "1234" while ".5" stays as it is.
        /// </summary>
        private string SetVolumeValue(string oldValue)
        {
            try
            {
                if (string.IsNullOrEmpty(oldValue))
                    return "0";

                var index = oldValue.IndexOf(".");
                if (index > 0)
                    oldValue = oldValue.Substring(0, index);
            }
            catch
            {
            }
            return oldValue;
        }
        #endregion
    }
}
