/*
 * Shows one page of a sortable quote table, requests it from the session layer and rebuilds the
 * title row and content rows from each reply. ReqData picks a request shape from the action
 * string, tags it with this control's hash code and sends it. OnRecvData runs on the UI thread,
 * parses the reply grid and its key/value map, resolves which row is selected, raises
 * OnRequestTrend and OnShowPageMsg, and replaces the panels. Sort column and direction are read
 * from and written to the shared CZZSystem singleton, so ReqData always uses the global sort
 * state. Paging comes from the buttons, mouse wheel or touch drags, which adjust the start
 * position and call ReqData again.
 */
namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    using NotificationsExtensions;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Windows.Foundation;
    using Windows.Storage;
    using Windows.UI;
    using Windows.UI.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;
    using ALNOVIK.Garvilix.Common.AppData;
    using ALNOVIK.Garvilix.Common.Help;
    using ALNOVIK.Garvilix.Common.MS.Req;
    using ALNOVIK.Garvilix.Common.Net;
    using ALNOVIK.Garvilix.Common.StockData;
    using ALNOVIK.Garvilix.Common.Structs;
    using ALNOVIK.Garvilix.Common.UserControls;
    using ALNOVIK.Garvilix.Common.ViewModel;
    using ALNOVIK.Garvilix.UI.Controls.Base;

    public sealed partial class SortCrl : GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// Plain delegate fields rather than events, so an assignment replaces any previous
        /// handler.
        /// </summary>
        public HoldingEventHandler OnItemHolding;
        public RightTappedEventHandler OnItemRightTapped;
        /// <summary>
        /// Raised from OnItemSelectChanged when a row is tapped and the control is not in bank
        /// mode.
        /// </summary>
        public TappedEventHandler OnSelectionChanged;
        /// <summary>
        /// Column map parsed from the reply's "hsstring" value, such as "stockcodeindex" to a
        /// column number; it is rebuilt on every list reply.
        /// </summary>
        private Dictionary<string, string> m_pHsString = new Dictionary<string, string>();
        /// <summary>
        /// Row of m_pContentGrid that is selected; -1 means none is resolved yet.
        /// </summary>
        private int m_nSelectIndex = -1;
        /// <summary>
        /// Receives the page label text, which is empty when the reply reports no rows.
        /// </summary>
        public event ClickHandler OnShowPageMsg;
        /// <summary>
        /// Receives the item for the selected row, or null when a request fails or has nothing to
        /// show, so listeners can clear their detail view.
        /// </summary>
        public event EventHandler OnRequestTrend;
        /// <summary>
        /// Action string that selects the request form in ReqData and is sent with it.
        /// </summary>
        private string m_ReqActionNum = string.Empty;
        /// <summary>
        /// Comma-separated stock codes or group string sent as the request filter; ReqData rebuilds
        /// it for the "20193" and "60" actions.
        /// </summary>
        public string m_ReqStockType = string.Empty;
        /// <summary>
        /// Holds only the first reply row, which is the column titles.
        /// </summary>
        private List<string[]> m_pTitleGrid;
        /// <summary>
        /// Reply rows with the title row removed, so row i lines up with m_ayStockType[i] and with
        /// the DataContext index of the tapped row.
        /// </summary>
        public List<string[]> m_pContentGrid; 
        private int m_nColCount;
        /// <summary>
        /// Last reply accepted by OnRecvData.
        /// </summary>
        private GarvilixJYAnaParseData m_pParseData;
        /// <summary>
        /// Snapshot of every row's code, name and type plus the selected index, built by
        /// RecordSelectStockInfo; the next reply uses it to keep the same stock selected.
        /// </summary>
        public StockDetailGroup m_pStockDetails;
        /// <summary>
        /// Per-row code types from the reply's "devicetype" value, index-aligned with
        /// m_pContentGrid.
        /// </summary>
        private string[] m_ayStockType;
        /// <summary>
        /// True only after a "20196" reply; it makes a row tap reload the list with "20199" instead
        /// of raising OnSelectionChanged.
        /// </summary>
        private bool m_bIsBank = false;
        /// <summary>
        /// Either a StockUserInfo or a UserStockItem, which is why it is typed object and checked
        /// with "is" wherever it is read; it preselects a row once and is then cleared.
        /// </summary>
        private object m_pStockUserInfo;
        //是否恢复滚动条位置(数据重新刷新时)
        private bool m_bNeedRecoveryScrollBar = false;

        /// <summary>
        /// This nested EventHandler delegate hides System.EventHandler inside this class, so
        /// OnRequestTrend takes a StockDetailItem.
        /// </summary>
        public delegate void ClickHandler(string strValue);
        public delegate void EventHandler(StockDetailItem detailItem);

        #region 构造函数

        /// <summary>
        /// Each constructor stores the action and stock filter before base.IniData and sends
        /// nothing; the first request goes out from OnLoaded.
        /// </summary>
        public SortCrl(string nActionNum = "20191", string strStockType = "1101,1201,1206,120B", bool nIsShowPageCount = true)
            : base()
        {
            InitializeComponent();
            BankDataSourceCollentions.InitData();
            m_ReqActionNum = nActionNum;
            m_ReqStockType = strStockType;
            base.IniData();

            if (nIsShowPageCount)
            {
                PageCountTextBlock.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
            else
            {
                PageCountTextBlock.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same as the plain constructor, but keeps pStockUserInfo so the first reply selects that
        /// stock's row if it is found.
        /// </summary>
        public SortCrl(StockUserInfo pStockUserInfo, string nActionNum = "20191", string strStockType = "1101,1201,1206,120B", bool nIsShowPageCount = true)
            : base()
        {
            InitializeComponent();
            BankDataSourceCollentions.InitData();
            m_pStockUserInfo = pStockUserInfo;
            m_ReqActionNum = nActionNum;
            m_ReqStockType = strStockType;
            base.IniData();

            if (nIsShowPageCount)
            {
                PageCountTextBlock.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
            else
            {
                PageCountTextBlock.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// UserStockItem variant; under the "60" action its code is also put at the front of the
        /// request when the recent-view list lacks it.
        /// </summary>
        public SortCrl(UserStockItem pStockUserInfo, string nActionNum = "20191", string strStockType = "1101,1201,1206,120B", bool nIsShowPageCount = true)
            : base()
        {
            InitializeComponent();

            BankDataSourceCollentions.InitData();
            m_pStockUserInfo = pStockUserInfo;
            m_ReqActionNum = nActionNum;
            m_ReqStockType = strStockType;
            base.IniData();

            if (nIsShowPageCount)
            {
                PageCountTextBlock.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
            else
            {
                PageCountTextBlock.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Resets all reply-derived state and sends a new request right away. It clears
        /// m_pStockUserInfo and m_pStockDetails, so no earlier selection carries over and the first
        /// row will be selected.
        /// </summary>
        public void IniData(string nActionNum = "20191", string strStockType = "1101,1201,1206,120B")
        {
            base.IniData();
            m_ReqActionNum = nActionNum;
            m_ReqStockType = strStockType;
            m_pTitleGrid = null;
            m_pContentGrid = null;
            m_pHsString = new Dictionary<string, string>();

            m_nSelectIndex = -1;
            m_pParseData = null;
            m_pStockDetails = null;
            m_ayStockType = null;
            m_pStockUserInfo = null;
            this.ReqData();
        }

        /// <summary>
        /// 恢复界面显示
        /// </summary>
        public void RecoveryData(int nStartPos,int nReqMaxCount,int nSortIndex,string nSortDirection,string hsString,string actionNum)
        {
            // Restores a saved view: action, filter, paging and sort, then requests it.
            m_ReqActionNum = actionNum;
            m_ReqStockType = hsString;
            m_pTitleGrid = null;
            m_pContentGrid = null;
            m_pHsString = new Dictionary<string, string>();

            m_nSelectIndex = -1;
            m_pParseData = null;
            m_pStockDetails = null;
            m_ayStockType = null;
            m_pStockUserInfo = null;

            //恢复单页请求最大条数、起始位置、最大数据条数
            m_nReqStartPos = nStartPos;
            m_nReqMaxCount = nReqMaxCount;
            // Set to zero until the reply supplies the total through "maxcount".
            m_nDataMaxCount = 0;
            // The sort is written to CZZSystem first because ReqData reads the sort from there and
            // would overwrite m_nSortIndex and m_nSortDirection with the old global values.
            CZZSystem.Instance.m_nCurrentSortIndex = nSortIndex;
            CZZSystem.Instance.m_nCurrentSortDirection = nSortDirection;
            m_nSortIndex = CZZSystem.Instance.m_nCurrentSortIndex;
            m_nSortDirection = CZZSystem.Instance.m_nCurrentSortDirection;
            this.ReqData();
        }

        #endregion

        #region 请求数据

        /// <summary>
        /// Registers this control's hash code for refresh with CZZSystem and sends the first
        /// request.
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            CZZSystem.Instance.AddRefreshHashCode(this.GetHashCode());
            this.ReqData();

        }

        /// <summary>
        /// Drops the session cache keyed by this control's hash code; the refresh registration
        /// stays until OnNavigatedFrom.
        /// </summary>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            JySessionMgt.DelCashe(this.GetHashCode());
        }

        /// <summary>
        /// 跳到其他页面时 
        /// </summary>
        public void OnNavigatedFrom()
        {
            // Removes both the cache entry and the refresh registration, which are keyed by the
            // same hash code that ReqData stamps on each request.
            JySessionMgt.DelCashe(this.GetHashCode());
            CZZSystem.Instance.DelRefreshHashCode(this.GetHashCode());
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        public async void ReqData()
        {
            // This flag tells the next reply handled by OnRecvData to move the scroll viewers; it
            // is cleared after that reply is shown, so replies that do not follow a ReqData call
            // leave the scroll position alone.
            m_bNeedRecoveryScrollBar = true;
            // Sort always comes from the shared CZZSystem state, so OnSortChange and RecoveryData
            // must write there before calling here.
            m_nSortIndex = CZZSystem.Instance.m_nCurrentSortIndex;
            m_nSortDirection = CZZSystem.Instance.m_nCurrentSortDirection;
            // Forgets the current row index; OnRecvData resolves it again from m_pStockDetails or
            // m_pStockUserInfo.
            m_nSelectIndex = -1;
            GarvilixReqHqBuildEx pReq = new GarvilixReqHqBuildEx((short)2011);
            switch (m_ReqActionNum)
            {
                // "20193" uses GetStockSort when CGarvilixUserStockMgt supports async; otherwise
                // it builds the code list locally and sends it as a recent-view request under
                // "60".
                case "20193":
                    if (CGarvilixUserStockMgt.Instance.IsSurpportAsync())
                    {
                        pReq.GetStockSort(m_nReqStartPos, m_nReqMaxCount, m_nSortIndex, m_nSortDirection, m_ReqStockType, "1", m_ReqActionNum, "0", (short)2011);
                    }
                    else
                    {
                        // With no default user stock list, it shows a toast, clears the rows and
                        // tells listeners there is no selection, and sends nothing.
                        if (CZZSystem.Instance.m_ayDefaultUserStockList == null)
                        {
                            SelberelToastMessageDialog ZZToast = new SelberelToastMessageDialog();
                            ZZToast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoUserStock);
                            ContentListGrid.Children.Clear();
                            if (OnRequestTrend != null)
                            {
                                OnRequestTrend(null);
                            }
                            return;
                        }
                        m_ReqStockType = string.Empty;
                        var userStockDataManage = CGarvilixUserStockMgt.Instance;
                        // Codes are joined in list order with commas, so stocks A, B, C give
                        // "A,B,C"; an empty list gives an empty string.
                        SelberelStockUserInfos userStocks = await userStockDataManage.GetUserStockAsync(0);
                        for (int i = 0; i < userStocks.Count; i++)
                        {
                            m_ReqStockType += userStocks[i].m_ciStockCode.m_cCode;
                            if (i != userStocks.Count - 1)
                            {
                                m_ReqStockType += ",";
                            }
                        }
                        pReq.GetLastView(m_nReqStartPos, m_nReqMaxCount, m_ReqStockType, 1, "0", m_nSortIndex, m_nSortDirection, "1", "60", (short)2011);
                    }
                    break;
                case "20196":
                    pReq.GetStockSort(m_nReqStartPos, m_nReqMaxCount, m_nSortIndex, m_nSortDirection, m_ReqStockType, "1", m_ReqActionNum, "0", (short)2011);
                    // Passes the full request parameters to BankDataSourceCollentions, which the
                    // constructors initialise.
                    BankDataSourceCollentions.AddItem(m_nReqStartPos, m_nReqMaxCount, m_nSortIndex, m_nSortDirection, m_ReqStockType,m_ReqActionNum);
                    break;
                case "20199":
                    pReq.GetStockSort(m_nReqStartPos, m_nReqMaxCount, m_nSortIndex, m_nSortDirection, m_ReqStockType, "1", m_ReqActionNum, "0", (short)2011);

                    BankDataSourceCollentions.AddItem();
                    break;
                // "60" builds the request from CZZSystem's recent-view list, newest entry last in
                // the list but first in the string.
                case "60":
                    if (CZZSystem.Instance.m_ayLatestViewStockList == null)
                    {
                        SelberelToastMessageDialog ZZToast = new SelberelToastMessageDialog();
                        ZZToast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoLastView);
                        ContentListGrid.Children.Clear();
                        if (OnRequestTrend != null)
                        {
                            OnRequestTrend(null);
                        }
                        return;
                    }
                    //得到最近浏览股串
                    m_ReqStockType = string.Empty;
                    // Walks backwards, so a list [X, Y, Z] gives "Z,Y,X", with no comma after the
                    // final code.
                    for (int i = CZZSystem.Instance.m_ayLatestViewStockList.Count - 1; i >= 0; i--)
                    {
                        m_ReqStockType += CZZSystem.Instance.m_ayLatestViewStockList[i].m_ciStockCode.m_cCode;
                        if (i != 0)
                        {
                            m_ReqStockType += ",";
                        }
                    }

                    // Only a UserStockItem is checked here; a StockUserInfo passed to the
                    // constructor does not change the code list.
                    if (m_pStockUserInfo != null)
                    {
                        if (m_pStockUserInfo is UserStockItem)
                        {
                            // IsHaveStock is given a "Name,Code,CodeType|" record with '|' and ','
                            // as separators.
                            string stockinfo = ((UserStockItem)m_pStockUserInfo).Name + "," + ((UserStockItem)m_pStockUserInfo).Code + "," + ((UserStockItem)m_pStockUserInfo).CodeType + "|";
                            bool bIsExsit = SelberelStockUserInfos.IsHaveStock(CZZSystem.Instance.m_ayLatestViewStockList, stockinfo, '|', ',');
                            if (!bIsExsit)//判断是否已经存在
                            {
                                //没有，则加到最前面去
                                if (string.IsNullOrEmpty(m_ReqStockType))
                                {
                                    // If the recent list is empty, this code alone becomes the
                                    // request; otherwise it is put in front, so "P" plus "Z,Y,X"
                                    // gives "P,Z,Y,X".
                                    m_ReqStockType = ((UserStockItem)m_pStockUserInfo).Code;
                                }
                                else
                                {
                                    string strCode = ((UserStockItem)m_pStockUserInfo).Code;//切换股票
                                    m_ReqStockType = strCode + "," + m_ReqStockType;
                                }
                            }
                        }
                    }
                    pReq.GetLastView(m_nReqStartPos, m_nReqMaxCount, m_ReqStockType, 1, "0", m_nSortIndex, m_nSortDirection, "1", m_ReqActionNum, (short)2011);
                    break;
                // Every other action, including the constructors' default "20191", is sent as a
                // plain sort request.
                default:
                    pReq.GetStockSort(m_nReqStartPos, m_nReqMaxCount, m_nSortIndex, m_nSortDirection, m_ReqStockType, "1", m_ReqActionNum, "0", (short)2011);
                    break;
            }
            // ParentHashCode matches the key used by DelCashe and the refresh registration, so
            // cache and refresh entries for this request can be found by this control.
            pReq.m_sRequestData.RefreshType = CZZSystem.Instance.m_HQPageRefresh;
            pReq.m_sRequestData.ParentHashCode = this.GetHashCode();
            await JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// Requests the market menu, sending the stored version and CRC; the reply is handled by
        /// the "20190" case in OnRecvData.
        /// </summary>
        private async void ReqMarket()
        {
            GarvilixReqHqBuildEx pReq = new GarvilixReqHqBuildEx((short)2011);
            pReq.GetMarketMenu(CZZSystem.Instance.m_MarketMenuVersion, CZZSystem.Instance.m_MarketMenuCRC, 1, "0", "20190", (short)2011);
            pReq.m_sRequestData.RefreshType = CZZSystem.Instance.m_HQPageRefresh;
            pReq.m_sRequestData.ParentHashCode = this.GetHashCode(); 
            await JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        #endregion

        #region 接收数据

        /// <summary>
        /// Replies are marshalled onto the UI thread because handling them replaces XAML children
        /// and shows toasts. The whole handler is wrapped in a catch-all, so any parse or index
        /// error quietly stops processing that reply.
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                {
                    try
                    {
                    string strErrorMessage = string.Empty, strAction = string.Empty;
                    strErrorMessage = string.Empty;
                    GarvilixJYAnaParseData pGarvilixJYAnaParseData = e.AnaParseData;
                    int nErrorNo = pGarvilixJYAnaParseData.GetErrorNo();
                    strAction = pGarvilixJYAnaParseData.GetAction();
                    // Replies with any other action are ignored here.
                    if (strAction != "89" && strAction != "20191" && strAction != "20193"
                           && strAction != "60" && strAction != "20198" && strAction != "20192" && strAction != "20195"
                           && strAction != "20197" && strAction != "20196" && strAction != "20194" && strAction != "20600"
                           && strAction != "20190" && strAction != "20199")
                    {
                        return;
                    }

                    List<string[]> pGridValue;
                        //得到表格数据
                        pGridValue = pGarvilixJYAnaParseData.GetGridValueEX(null, "|");

                        string strName = string.Empty;
                        string strShowText = string.Empty;

                        switch (strAction)
                        {
                            case "89":
                            case "20191":
                            case "20193":
                            case "60":
                            case "20198":
                            case "20192":
                            case "20195":
                            case "20197":
                            case "20196":
                            case "20194":
                            case "20600":
                            case "20199":
                                // Bank mode is set again on each list reply, so only a "20196"
                                // reply turns it on.
                                if (strAction == "20196")
                                {
                                    this.m_bIsBank = true;
                                }
                                else
                                {
                                    this.m_bIsBank = false;
                                }
                                strShowText = pGarvilixJYAnaParseData.GetErrorMessage();
                                // Only a negative error number with a message counts as failure:
                                // the cache entry is dropped, the rows are cleared and
                                // OnRequestTrend gets null.
                                if (nErrorNo < 0 && !string.IsNullOrWhiteSpace(strShowText))
                                {
                                    SelberelToastMessageDialog ZZToast = new SelberelToastMessageDialog();
                                    ZZToast.Show(GarvilixErroMessage.NullPhoneTitle, strShowText);
                                    JySessionMgt.DelCashe(this.GetHashCode());
                                    ContentListGrid.Children.Clear();
                                    if (OnRequestTrend != null)
                                    {
                                        OnRequestTrend(null);
                                    }
                                    return;
                                }
                                m_pParseData = pGarvilixJYAnaParseData;
                                // A message without a negative error number is shown as a toast,
                                // but the data is still displayed.
                                if (!string.IsNullOrEmpty(strShowText))
                                {
                                    SelberelToastMessageDialog ZZToast = new SelberelToastMessageDialog();
                                    ZZToast.Show(GarvilixErroMessage.NullPhoneTitle, strShowText);
                                }
                                strName = "maxcount";
                                // A missing or non-numeric value falls back to 0, which makes
                                // ShowPageMsg show an empty label.
                                m_nDataMaxCount = GarvilixConverter.StringToDouble(pGarvilixJYAnaParseData.GetMapValueByKey(strName.ToLower()), 0);

                                //得到索引信息表
                                m_pHsString = new Dictionary<string, string>();
                                strName = "HsString";
                                string strHsString = pGarvilixJYAnaParseData.GetMapValueByKey(strName.ToLower());
                                // "stockcodeindex=3|stocknameindex=0" becomes two entries; parts
                                // without '=' or a value are skipped, and a repeated key makes Add
                                // throw, which the outer catch ends.
                                if (!string.IsNullOrWhiteSpace(strHsString) && strHsString.Trim().Length >= 1)
                                {
                                    string[] ayTemp = strHsString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (ayTemp != null)
                                    {
                                        for (int i = 0; i < ayTemp.Length; i++)
                                        {
                                            string[] ayTemp1 = ayTemp[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                            if (ayTemp1 != null && ayTemp1.Length >= 2)
                                            {
                                                m_pHsString.Add(ayTemp1[0], ayTemp1[1]);
                                            }
                                        }
                                    }
                                }
                                int nStockCodeIndex = -1;
                                strName = "stockcodeindex";
                                if (m_pHsString.ContainsKey(strName.ToLower()))
                                {
                                    // Column index of the stock code within each row; -1 when
                                    // absent, which ListStackPanel receives as is.
                                    nStockCodeIndex = GarvilixConverter.StringToInt32(m_pHsString[strName.ToLower()], -1);
                                }
                                //得到证券类型
                                strName = "devicetype";
                                // Code types arrive as one '|'-separated string, one entry per
                                // content row.
                                if (pGarvilixJYAnaParseData.m_pValueMap.ContainsKey(strName.ToLower()))
                                {
                                    string strDevicetype = pGarvilixJYAnaParseData.GetMapValueByKey(strName.ToLower());
                                    m_ayStockType = strDevicetype.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                }

                                // Updates the page label before the empty-grid check, so the count
                                // shows even when no rows come back.
                                ShowPageMsg();
                                if (pGridValue.Count < 1)
                                {
                                    return;
                                }

                                //得到列宽
                                double[] lsColwidth;
                                // For "20199" the widths are computed for long names.
                                if (strAction == "20199")//分类示图为长名
                                {
                                    lsColwidth = CZZSystem.GetColWidth(pGridValue, true);
                                }
                                else
                                {
                                    lsColwidth = CZZSystem.GetColWidth(pGridValue, false);
                                }


                                m_pTitleGrid = new List<string[]>();

                                m_pTitleGrid.Add(pGridValue[0]);

                                // Removing the title row shifts every later row down by one,
                                // aligning content indexes with m_ayStockType and the tapped row's
                                // DataContext.
                                pGridValue.RemoveAt(0);
                                m_pContentGrid = pGridValue;

                                strName = "colorlist";
                                string strColorList = pGarvilixJYAnaParseData.GetMapValueByKey(strName.ToLower());
                                string[] ayColor = strColorList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                Color[] colorList = GarvilixColors.GetColorList(ayColor);
                                // If GetColorList gives null, nothing is drawn and the old rows
                                // stay in place.
                                if (colorList == null || colorList.Length < 0)
                                {
                                    return;
                                }
                                int nFixedColCount = 0;
                                // The title panel is built with zero fixed columns; tapping a
                                // title calls OnSortChange.
                                ListStackPanel pCrl5 = new ListStackPanel(m_pTitleGrid, lsColwidth, true, colorList, nFixedColCount, nStockCodeIndex, -1, false);
                                pCrl5.VerticalAlignment = VerticalAlignment.Top;
                                pCrl5.HorizontalAlignment = HorizontalAlignment.Left;
                                pCrl5.OnTitleButtonTapped = new TappedEventHandler(OnSortChange);
                                pCrl5.Margin = new Thickness(15, 0, 0, 0);
                                TitleListGrid.Children.Clear();
                                TitleListGrid.Children.Add(pCrl5);

                                // The content panel below is built with the full title width as
                                // its fixed column count.
                                nFixedColCount = m_pTitleGrid[0].Length;
                                //计算出股票索引
                                m_nSelectIndex = -1;
                                // First it looks for the previously selected stock: a row matches
                                // when both its code and its code type equal the remembered item.
                                // This assumes SelectIndex is inside Items.
                                if (m_pStockDetails != null)
                                {
                                    StockDetailItem item = (StockDetailItem)m_pStockDetails.Items[m_pStockDetails.SelectIndex];
                                    string strCode = item.m_pStockUserInfo.m_ciStockCode.m_cCode;
                                    ushort usCodeType = item.m_pStockUserInfo.m_ciStockCode.m_cCodeType;
                                    strName = "stockcodeindex";
                                    string strValue = string.Empty;
                                    int nIndex = -1;
                                    if (m_pHsString.ContainsKey(strName))
                                    {
                                        nIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                                    }
                                    for (int i = 0; i < m_pContentGrid.Count; i++)
                                    {
                                        // A missing or negative stockcodeindex means the code is
                                        // read from the last column of the row.
                                        if (nIndex < 0)
                                        {
                                            strValue = m_pContentGrid[i][m_pContentGrid[i].Length - 1];
                                        }
                                        else
                                        {
                                            strValue = m_pContentGrid[i][nIndex];
                                        }
                                        int nCodeType = -1;
                                        // Rows beyond the devicetype list keep type -1 and so
                                        // never match.
                                        if (m_ayStockType != null && i < m_ayStockType.Length)
                                        {
                                            nCodeType = GarvilixConverter.StringToUshort(m_ayStockType[i]);
                                        }
                                        if (strCode.Trim() == strValue.Trim() && usCodeType == nCodeType)
                                        {
                                            m_nSelectIndex = i;
                                            break;
                                        }
                                    }
                                }
                                // A stock passed to a constructor is matched on code alone and
                                // takes precedence over the previous match; it is cleared after
                                // this reply, so it applies only once.
                                if (m_pStockUserInfo != null)
                                {
                                    strName = "stockcodeindex";
                                    string strValue = string.Empty;
                                    int nIndex = -1;
                                    if (m_pHsString.ContainsKey(strName))
                                    {
                                        nIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                                    }
                                    for (int i = 0; i < m_pContentGrid.Count; i++)
                                    {
                                        if (nIndex < 0)
                                        {
                                            strValue = m_pContentGrid[i][m_pContentGrid[i].Length - 1];
                                        }
                                        else
                                        {
                                            strValue = m_pContentGrid[i][nIndex];
                                        }
                                        if (m_pStockUserInfo is StockUserInfo)
                                        {
                                            // StockUserInfo codes are compared as is, while
                                            // UserStockItem codes are trimmed first; row values
                                            // are not trimmed in either case.
                                            if (((StockUserInfo)m_pStockUserInfo).m_ciStockCode.m_cCode == strValue)
                                            {
                                                m_nSelectIndex = i;
                                                RecordSelectStockInfo(m_nSelectIndex);
                                                break;
                                            }
                                        }
                                        else if (m_pStockUserInfo is UserStockItem)
                                        {
                                            if (((UserStockItem)m_pStockUserInfo).Code.Trim() == strValue)
                                            {
                                                m_nSelectIndex = i;
                                                RecordSelectStockInfo(m_nSelectIndex);
                                                break;
                                            }
                                        }
                                    }
                                    m_pStockUserInfo = null;
                                }
                                // With no match, the first row is selected and recorded in
                                // m_pStockDetails.
                                if (m_nSelectIndex < 0 || m_nSelectIndex >= m_pContentGrid.Count)
                                {
                                    m_nSelectIndex = 0;
                                    RecordSelectStockInfo(m_nSelectIndex);
                                }
                                string[] ayLable = m_pContentGrid[m_nSelectIndex];
                                StockDetailItem pStockDetailItem = new StockDetailItem();
                                strName = "stockcodeindex";
                                int nLabelIndex = -1;
                                if (m_pHsString.ContainsKey(strName))
                                {
                                    nLabelIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                                }
                                // The same column rules as above fill the item for the selected
                                // row, which is then sent to OnRequestTrend.
                                if (nLabelIndex < 0)
                                {
                                    pStockDetailItem.m_pStockUserInfo.m_ciStockCode.m_cCode = ayLable[ayLable.Length - 1];
                                }
                                else
                                {
                                    pStockDetailItem.m_pStockUserInfo.m_ciStockCode.m_cCode = ayLable[nLabelIndex];
                                }
                                strName = "stocknameindex";
                                nLabelIndex = -1;
                                if (m_pHsString.ContainsKey(strName))
                                {
                                    nLabelIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                                }
                                string strStockName = string.Empty;
                                if (nLabelIndex < 0)
                                {
                                    // A name such as "A.B" yields "B"; a name without a dot is
                                    // kept whole.
                                    string[] ayTempArray = ayLable[0].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);//如果是板块 的名称特殊处理
                                        if (ayTempArray != null)
                                        {
                                            if (ayTempArray.Length > 1)
                                            {
                                                strStockName = ayTempArray[1];
                                            }
                                            else
                                            {
                                                strStockName = ayTempArray[0];
                                            }
                                        }
                                }
                                else
                                {
                                    string[] ayTempArray = ayLable[nLabelIndex].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);//如果是板块 的名称特殊处理
                                        if (ayTempArray != null)
                                        {
                                            if (ayTempArray.Length > 1)
                                            {
                                                strStockName = ayTempArray[1];
                                            }
                                            else
                                            {
                                                strStockName = ayTempArray[0];
                                            }
                                        }
                                }
                                pStockDetailItem.m_pStockUserInfo.m_cStockName = strStockName;
                                if (m_ayStockType != null && m_ayStockType.Length >= 1)
                                {
                                    // Reads the type at the selected index whenever at least one
                                    // type is present.
                                    pStockDetailItem.m_pStockUserInfo.m_ciStockCode.m_cCodeType = GarvilixConverter.StringToUshort(m_ayStockType[m_nSelectIndex]);
                                }
                                if (OnRequestTrend != null && pStockDetailItem != null)
                                {
                                    OnRequestTrend(pStockDetailItem);
                                }
                                ListStackPanel pCrl;
                                if (strAction == "20199")
                                {
                                    // Both branches mark the selected row; only "20199" passes
                                    // true as the last argument.
                                    pCrl = new ListStackPanel(m_pContentGrid, lsColwidth, false, colorList, nFixedColCount, nStockCodeIndex, m_nSelectIndex, true);
                                }
                                else
                                {
                                    pCrl = new ListStackPanel(m_pContentGrid, lsColwidth, false, colorList, nFixedColCount, nStockCodeIndex, m_nSelectIndex, false);
                                }
                                pCrl.VerticalAlignment = VerticalAlignment.Top;
                                pCrl.HorizontalAlignment = HorizontalAlignment.Left;
                                // Tapping a row calls OnItemSelectChanged.
                                pCrl.OnJYLineClick = new TappedEventHandler(OnItemSelectChanged);
                                ContentListGrid.Children.Clear();
                                ContentListGrid.Children.Add(pCrl);

                                // Applied only to the first reply after a ReqData call.
                                if(m_bNeedRecoveryScrollBar)
                                {
                                    //恢复原有界面的上下左右滚动条
                                    this.ContentListScrollViewer.ScrollToVerticalOffset(-this.ContentListScrollViewer.VerticalOffset);
                                    this.AllListScrollViewer.ScrollToHorizontalOffset(-this.ContentListScrollViewer.HorizontalOffset);
                                }
                                m_bNeedRecoveryScrollBar = false;
                                break;
                            // Market menu reply: it stores the "bankindent" value as the menu
                            // version and the "volume" value as the CRC, saves both and the menu
                            // text, then rebuilds the market data. An empty grid leaves the stored
                            // menu alone.
                            case "20190":
                                strShowText = pGarvilixJYAnaParseData.GetGridValueToString("grid0", "|");
                                if (string.IsNullOrWhiteSpace(strShowText) || strShowText.Trim().Length < 1)
                                {
                                    return;
                                }

                                strName = "bankindent";
                                CZZSystem.Instance.m_MarketMenuVersion = pGarvilixJYAnaParseData.GetMapValueByKey(strName.ToLower());
                                strName = "Volume";
                                CZZSystem.Instance.m_MarketMenuCRC = pGarvilixJYAnaParseData.GetMapValueByKey(strName.ToLower());
                                await CZZSystem.SaveMarketMenuVersion();
                                await CZZSystem.SaveMarketMenu(strShowText);
                                await CZZSystem.InitMarket();
                                break;
                        }
                    }
                    catch
                    {

                    }
                });
        }

        #endregion

        #region 数据显示

        /// <summary>
        /// Builds the page label from the total row count and the page size, then passes it to
        /// OnShowPageMsg.
        /// </summary>
        private void ShowPageMsg()
        {
            if (m_nDataMaxCount < 1)
            {
                this.PageCountTextBlock.Text = "";
                if (OnShowPageMsg != null)
                {
                    OnShowPageMsg(this.PageCountTextBlock.Text);
                }
                return;
            }
            // With 45 rows and 20 per page, Math.Ceiling(2.25) gives 3 pages.
            double nPageCount = Math.Ceiling(m_nDataMaxCount / m_nReqMaxCount);
            if (m_nReqStartPos == 1)
            {
                this.PageCountTextBlock.Text = "第" + 1 + "/" + nPageCount + "页";
            }
            else
            {
                // Start position 21 with 20 per page gives Math.Ceiling(1.05) = 2, so the label
                // shows page 2 of 3.
                double nCurrentPage = Math.Ceiling(1.0 * double.Parse(m_nReqStartPos.ToString()) / m_nReqMaxCount);
                this.PageCountTextBlock.Text = "第" + nCurrentPage + "/" + nPageCount + "页";
            }
            if (OnShowPageMsg != null)
            {
                OnShowPageMsg(this.PageCountTextBlock.Text);
            }
        }

        #endregion

        #region 翻页操作

        /// <summary>
        /// Moves back one page and requests it; from the first page it wraps to the last.
        /// Exceptions are swallowed, so a failed parse leaves the position unchanged.
        /// </summary>
        public void OnPrePage()
        {
            try
            {
                m_bIsCanFlip = false;
                if (m_nDataMaxCount < 1)
                {
                    return;
                }
                double nPageCount = Math.Ceiling(double.Parse(m_nDataMaxCount.ToString()) / m_nReqMaxCount);
                // A single page or an empty list sends no request.
                if (nPageCount == 1)
                {
                    return;
                }
                m_nReqStartPos = m_nReqStartPos - m_nReqMaxCount;
                if (m_nReqStartPos < 1)
                {
                    // Starting at 1 with 20 per page and 3 pages, 1 − 20 = −19, so the start
                    // becomes (3 − 1) × 20 + 1 = 41. The value must parse as a short.
                    m_nReqStartPos = short.Parse((((nPageCount - 1) * m_nReqMaxCount) + 1).ToString());
                }
                this.ReqData();
            }
            catch
            { }
        }

        /// <summary>
        /// Moves forward one page and wraps to the first page after the last; it also hides both
        /// drag prompts.
        /// </summary>
        public void OnNextPage()
        {
            try
            {
                PreMsg.Visibility = Visibility.Collapsed;
                NextMsg.Visibility = Visibility.Collapsed;
                m_bIsCanFlip = false;
                if (m_nDataMaxCount < 1)
                {
                    return;
                }
                double nPageCount = Math.Ceiling(double.Parse(m_nDataMaxCount.ToString()) / m_nReqMaxCount);
                if (nPageCount == 1)
                {
                    return;
                }
                m_nReqStartPos = m_nReqStartPos + m_nReqMaxCount;
                // With 45 rows, 41 + 20 = 61 is past the total, so the start goes back to 1.
                if (m_nReqStartPos > m_nDataMaxCount)
                {
                    this.m_nReqStartPos = 1;
                }
                this.ReqData();
            }
            catch
            { }
        }

        #endregion

        #region 按键相应

        /// <summary>
        /// 标题点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSortChange(object sender, TappedRoutedEventArgs e)
        {
            // Title taps come from TextButton controls; any other sender is ignored.
            TextButton pbtn = sender as TextButton;
            if (pbtn == null)
            {
                return;
            }
            // The button Tag is split on '|', and its second part is used as the sort direction.
            string[] ayTemp = pbtn.Tag.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // The sort column id is looked up by the button's text; an unknown or non-numeric id
            // becomes 0.
            string strIndex = SortIndex.Instance.GetSortIndexIdByName(pbtn.MyText);
            this.m_nSortIndex = GarvilixConverter.StringToInt32(strIndex, 0);
            this.m_nSortDirection = ayTemp[1];
            // Stored in CZZSystem because ReqData reloads the sort from there; every control that
            // reads these values follows the new sort.
            CZZSystem.Instance.m_nCurrentSortIndex = this.m_nSortIndex;
            CZZSystem.Instance.m_nCurrentSortDirection = this.m_nSortDirection;
            this.ReqData();
        }

        /// <summary>
        /// 股票选择变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemSelectChanged(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                // The tapped button's DataContext holds the content row index.
                Button sPanel = sender as Button;
                if (this.m_pContentGrid == null)
                {
                    return;
                }
                m_nSelectIndex = (int)sPanel.DataContext;
                // Records the tapped row so the next reply keeps it selected.
                RecordSelectStockInfo(m_nSelectIndex);
                // In bank mode, tapping a row reloads this control with action "20199", using that
                // row's code column, or the last column without stockcodeindex, as the filter.
                // IniData resets all selection state.
                if (m_bIsBank)
                {
                    #region 加载该板块股票数据
                    string strName = "stockcodeindex";
                    int nIndex = -1;
                    if (m_pHsString.ContainsKey(strName))
                    {
                        nIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                    }
                    if (nIndex < 0)
                    {
                        this.IniData("20199", m_pContentGrid[(int)sPanel.DataContext][m_pContentGrid[(int)sPanel.DataContext].Length - 1]);
                    }
                    else
                    {
                        this.IniData("20199", m_pContentGrid[(int)sPanel.DataContext][nIndex]);
                    }
                    #endregion
                }
                else
                {
                    if (OnSelectionChanged != null)
                    {
                        OnSelectionChanged(this, e);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 记录选中股票信息
        /// </summary>
        /// <param name="nSelectIndex"></param>
        private void RecordSelectStockInfo(int nSelectIndex)
        {
            // Rebuilds m_pStockDetails from scratch with one item per content row and the given
            // selected index, using the same column rules as OnRecvData.
            m_pStockDetails = new StockDetailGroup();
            m_pStockDetails.SelectIndex = nSelectIndex;
            StockDetailItem item = null;
            for (int i = 0; i < m_pContentGrid.Count; i++)
            {
                string[] ayLable = m_pContentGrid[i];
                item = new StockDetailItem();
                string strName = "stockcodeindex";
                int nIndex = -1;
                if (m_pHsString.ContainsKey(strName))
                {
                    nIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                }
                if (nIndex < 0)
                {
                    item.m_pStockUserInfo.m_ciStockCode.m_cCode = ayLable[ayLable.Length - 1];
                }
                else
                {
                    item.m_pStockUserInfo.m_ciStockCode.m_cCode = ayLable[nIndex];
                }
                strName = "stocknameindex";
                nIndex = -1;
                if (m_pHsString.ContainsKey(strName))
                {
                    nIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                }
                strName = "stocknameindex";
                nIndex = -1;
                if (m_pHsString.ContainsKey(strName))
                {
                    nIndex = GarvilixConverter.StringToInt32(m_pHsString[strName], -1);
                }
                string[] ayTempArray;
                string strStockName = string.Empty;
                if (nIndex < 0)
                {
                    ayTempArray = ayLable[0].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);//如果是板块 的名称特殊处理
                    if (ayTempArray != null)
                    {
                        if (ayTempArray.Length > 1)
                        {
                            strStockName = ayTempArray[1];
                        }
                        else
                        {
                            strStockName = ayTempArray[0];
                        }
                    }
                }
                else
                {
                    ayTempArray = ayLable[nIndex].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);//如果是板块 的名称特殊处理
                    if (ayTempArray != null)
                    {
                        if (ayTempArray.Length > 1)
                        {
                            strStockName = ayTempArray[1];
                        }
                        else
                        {
                            strStockName = ayTempArray[0];
                        }
                    }
                }
                item.m_pStockUserInfo.m_cStockName = strStockName;
                // Rows without a matching devicetype entry keep the item's default code type.
                if (m_ayStockType != null && i < m_ayStockType.Length)
                {
                    item.m_pStockUserInfo.m_ciStockCode.m_cCodeType = GarvilixConverter.StringToUshort(m_ayStockType[i]);
                }
                m_pStockDetails.Items.Add(item);
            }
        }

        /// <summary>
        /// Mouse-wheel paging: only a delta of exactly 360 at the top or −360 at the bottom pages;
        /// any other wheel event hides the prompts and clears m_bIsCanFlip.
        /// </summary>
        private void ContentListScrollViewer_PointerWheelChanged(object sender, Windows.UI.Core.PointerEventArgs e)
        {
            int nValue = e.CurrentPoint.Properties.MouseWheelDelta; //大于零向上滚
            // A positive delta with the list at the top shows the upper prompt and pages back.
            if (nValue == 360 && this.ContentListScrollViewer.VerticalOffset <= 0)
            {
                this.PreMsg.Visibility = Visibility.Visible;
                this.PreMsg.Text = "释放翻页";
                if (!this.m_bIsCanFlip)
                {
                    this.m_bIsCanFlip = true;
                    this.OnPrePage();
                }
            }
            else if (nValue == -360 && this.ContentListScrollViewer.VerticalOffset >= this.ContentListScrollViewer.ScrollableHeight)
            {
                this.NextMsg.Visibility = Visibility.Visible;
                this.NextMsg.Text = "释放翻页";
                if (!this.m_bIsCanFlip)
                {
                    this.m_bIsCanFlip = true;
                    this.OnNextPage();
                }
            }
            else
            {
                this.PreMsg.Visibility = Visibility.Collapsed;
                this.NextMsg.Visibility = Visibility.Collapsed;
                this.m_bIsCanFlip = false;
            }
        }

        /// <summary>
        /// State for the wheel and drag paging below. m_pPoint is the drag's first position,
        /// ManipulationCount counts delta events in the current drag, and the two flip flags record
        /// which page move ContentListGrid_ManipulationCompleted should make.
        /// </summary>
        bool m_bIsCanFlip = false;
        Point m_pPoint = new Point();
        int ManipulationCount = 0;
        bool m_bIsCanPreFlip = false;
        bool m_bIsCanNextFlip = false;
        private void ContentListGrid_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            // Both tests hold only when the viewer cannot scroll at all, and then drags do not
            // page.
            if (this.ContentListScrollViewer.VerticalOffset <= 0 && this.ContentListScrollViewer.VerticalOffset >= this.ContentListScrollViewer.ScrollableHeight)
            {
                return;
            }
            // Only pure drags count: no rotation, no scaling, and at most 100 pixels of cumulative
            // horizontal movement.
            if (e.Cumulative.Rotation == 0f && e.Cumulative.Scale == 1f && e.Cumulative.Translation.X <= 100)
            {
                // The first delta event records the reference point; later events measure the
                // vertical distance from it.
                if (this.ManipulationCount == 0)
                {
                    this.m_pPoint = e.Position;
                }
                else
                {
                    // Moving down more than 50 pixels arms a move to the previous page; between 20
                    // and 50 only the prompt text is shown.
                    if (e.Position.Y - this.m_pPoint.Y > 50)
                    {
                        this.PreMsg.Visibility = Visibility.Visible;
                        this.NextMsg.Visibility = Visibility.Collapsed;
                        this.PreMsg.Text = "释放翻页";
                        if (!this.m_bIsCanFlip)
                        {
                            this.m_bIsCanPreFlip = true;
                            this.m_bIsCanNextFlip = false;
                        }
                    }
                    else if (e.Position.Y - this.m_pPoint.Y > 20)
                    {
                        this.PreMsg.Visibility = Visibility.Visible;
                        this.NextMsg.Visibility = Visibility.Collapsed;
                        this.PreMsg.Text = "上拉翻页";
                    }
                    else if (e.Position.Y - this.m_pPoint.Y < -50)
                    {
                        this.NextMsg.Visibility = Visibility.Visible;
                        this.PreMsg.Visibility = Visibility.Collapsed;
                        this.NextMsg.Text = "释放翻页";
                        if (!this.m_bIsCanFlip)
                        {
                            this.m_bIsCanPreFlip = false;
                            this.m_bIsCanNextFlip = true;
                        }
                    }
                    else if (e.Position.Y - this.m_pPoint.Y < -20)
                    {
                        this.NextMsg.Visibility = Visibility.Visible;
                        this.PreMsg.Visibility = Visibility.Collapsed;
                        this.NextMsg.Text = "下拉翻页";
                    }
                }
                this.ManipulationCount++;
            }
        }

        /// <summary>
        /// When the drag ends, at most one page move is made, previous taking precedence, and all
        /// drag state and prompts are reset for the next gesture.
        /// </summary>
        private void ContentListGrid_ManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            if (m_bIsCanPreFlip)
            {
                this.OnPrePage();
            }
            else if (m_bIsCanNextFlip)
            {
                this.OnNextPage();
            }
            this.ManipulationCount = 0;
            this.m_pPoint = new Point();
            m_bIsCanPreFlip = false;
            m_bIsCanNextFlip = false;
            this.PreMsg.Visibility = Visibility.Collapsed;
            this.NextMsg.Visibility = Visibility.Collapsed;
        }

        #endregion
    }
}
