/*
 * Shows a paged table of results for one numbered query action and runs follow-up operations on
 * the row the user picks. The constructor sets up the bottom bar. OnLoaded may add a condition
 * control whose search taps copy parameters into base-class fields and call ReqData. OnRecvData
 * parses each reply on the UI thread into a header row, content rows and a key/value map that
 * names column positions, then redraws the table; tapping a row stores its index and lists its
 * cells in the info panel. OnMenuMsg routes menu IDs to paging, to Change (which raises
 * ChangeEvent), to popups, or to cancel and repo methods that read columns through the stored map,
 * ask for confirmation and send a request. The reply to such a request makes OnRecvData go back to
 * the first page and query again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics.Display;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    /// <summary>
    /// 查询页面
    /// </summary>
    public sealed partial class JyQueryCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// 查询列表标题
        /// </summary>
        private string[] m_pTitleGrid;

        /// <summary>
        /// 查询列表内容
        /// </summary>
        private List<string[]> m_pContentGrid;

        /// <summary>
        /// 列数
        /// </summary>
        private int m_nColCount;

        /// <summary>
        /// 选择的项目
        /// </summary>
        private int m_nSelectIndex;

        /// <summary>
        /// 解析数据
        /// </summary>
        private GarvilixJYAnaParseData m_pParseData;

        /// <summary>
        /// The parameterless constructor only loads the XAML; the action number, bottom-bar content
        /// and background brushes stay as the base class and markup leave them.
        /// </summary>
        public JyQueryCrl()
        {
            // Named XAML elements are null until InitializeComponent has run, so any setup that
            // touches them must come after this call.
            this.InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strPageTitle"></param>
        /// <param name="nActionNum"></param>
        public JyQueryCrl(string strPageTitle, short nActionNum)
        {
            // InitializeComponent comes first because every following line reaches a named element
            // such as PageTitle, BottomBar or one of the background grids.
            this.InitializeComponent();
            // The caller's title is shown as given; nothing else in this class changes PageTitle
            // afterwards.
            this.PageTitle.Text = strPageTitle;

            // This action number chooses the OnLoaded branch and the drawing branch in OnRecvData,
            // and it is passed to every ReqData call, so it fixes what the page queries for as
            // long as it exists.
            this.m_nActionNum = nActionNum;

            //初始化appbar
            this.InitAppBarContent(this.m_nActionNum);

            //添加
            this.BottomBar.Children.Add(this.BottomBarcontent);

            //查询列表页面背景
            this.ListBackgroundGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            // Half opacity lets whatever is behind the list grid show through its background
            // colour.
            this.ListBackgroundGrid.Opacity = 0.5;

            //信息页面背景
            this.InfoBackgroundGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            // The info panel background gets the same colour and opacity as the list, so the two
            // panels match.
            this.InfoBackgroundGrid.Opacity = 0.5;

            //底部栏背景
            this.AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            // The bottom-bar grid is styled the same way as the other two grids.
            this.AppBarBackGroungGrid.Opacity = 0.5;
        }

        /// <summary>
        /// 底部ButtonAppBar
        /// </summary>
        private Button m_pBottomAppBarButton;

        /// <summary>
        /// 加载数据
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The base load handler runs before this page picks its start-up path from the action
            // number.
            base.OnLoaded(sender, e);

            // Actions that need search input get a condition control here; only the default branch
            // and the two first groups send a query straight away.
            switch (this.m_nActionNum)
            {
                // For this group the condition control's search tap goes to OnSearchButtonTapped,
                // which reads a begin and end date.
                case 3826:
                case 3827:
                case 3828:
                case 3829:
                case 4010:
                case 4020:
                case 4220:
                case 4221:
                case 4227:
                case 4228:
                case 4375:
                case 4376:
                case 4383:
                case 4409:
                case 4521:
                    {
                        ConditionUserControl conditionControl = new ConditionUserControl(this.m_nActionNum);
                        conditionControl.OnSearchTapped = this.OnSearchButtonTapped;
                        this.ConditionStackPanel.Children.Add(conditionControl);
                        // The control's initial dates are copied into the base fields before the
                        // first ReqData, so the first query already uses the control's default
                        // date range.
                        this.m_strBeginDate = conditionControl.m_strBeginDate;
                        this.m_strEndDate = conditionControl.m_strEndDate;
                        // The first page is requested immediately; its reply is drawn by
                        // OnRecvData.
                        this.ReqData(this.m_nActionNum);
                    }
                    break;
                // 4009 uses a code-based condition instead of dates; its tap handler stores a code
                // in m_strJJCode.
                case 4009:
                    {
                        ConditionUserControl conditionControl = new ConditionUserControl(this.m_nActionNum);
                        conditionControl.OnSearchTapped = this.OnSearchJJButtonTapped;
                        this.ConditionStackPanel.Children.Add(conditionControl);
                        // The first query goes out with whatever m_strJJCode holds at this point,
                        // since this branch copies nothing from the control.
                        this.ReqData(this.m_nActionNum);
                    }
                    break;
                // 4308 sends no query on load; the table stays empty until the condition control's
                // search tap reaches OnSearchSBButtonTapped.
                case 4308:		//三板
                    {
                        ConditionUserControl conditionControl = new ConditionUserControl(this.m_nActionNum);
                        conditionControl.OnSearchTapped = this.OnSearchSBButtonTapped;
                        // Changing the control's combo selection swaps or removes the bottom-bar
                        // button through OnSearchConditionChanged.
                        conditionControl.OnSelectionChanged = this.OnSearchConditionChanged;
                        this.ConditionStackPanel.Children.Add(conditionControl);
                        // Starts the bottom bar with the button built for 4302, which is labelled
                        // "卖出" and tagged 4305.
                        this.ResetAppBar(4302, true);
                    }
                    break;
                // Every other action needs no condition input, so its query is sent at once.
                default:
                    this.ReqData(this.m_nActionNum);
                    break;
            }
        }

        /// <summary>
        /// 常规数据回包响应
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // XAML elements may only be touched on the UI thread, so the whole reply is parsed and
            // drawn inside a dispatcher callback.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // An exception anywhere in the handling is caught and dropped with no message; any
                // updates made before it, such as the page label, stay on screen.
                try
                {
                    // Starts empty and is filled only for listed actions, so the later check for a
                    // message only sees text from this reply.
                    string strErroMessage = string.Empty;

                    //解析数据包
                    GarvilixJYAnaParseData pJYAnaParseData = e.AnaParseData;

                    // The error number is read for every reply but acted on only after the action
                    // filter below.
                    int nErroNum = pJYAnaParseData.GetErrorNo();

                    // Only replies whose action string is in this list are handled; any other
                    // reply is ignored here. The list holds both query replies and the replies to
                    // the cancel and repo requests built further down, which the inner switch
                    // recognises again.
                    string strAction = pJYAnaParseData.GetAction();
                    if ((strAction == "152") ||
                        (strAction == "117") ||
                        (strAction == "116") ||
                        (strAction == "114") ||
                        (strAction == "113") ||
                        (strAction == "125") ||
                        (strAction == "121") ||
                        (strAction == "123") ||
                        (strAction == "115") ||
                        (strAction == "122") ||
                        (strAction == "127") ||
                        (strAction == "134") ||
                        (strAction == "157") ||
                        (strAction == "135") ||
                        (strAction == "136") ||
                        (strAction == "137") ||
                        (strAction == "154") ||
                        (strAction == "149") ||
                        (strAction == "145") ||
                        (strAction == "137") ||
                        (strAction == "179") ||
                        (strAction == "199") ||
                        (strAction == "404") ||
                        (strAction == "413") ||
                        (strAction == "405") ||
                        (strAction == "446") ||
                        (strAction == "411") ||
                        (strAction == "412") ||
                        (strAction == "406") ||
                        (strAction == "117") ||
                        (strAction == "403") ||
                        (strAction == "419") ||
                        (strAction == "442") ||
                        (strAction == "426") ||
                        (strAction == "407") ||
                        (strAction == "408") ||
                        (strAction == "441") ||
                        (strAction == "166") ||
                        (strAction == "165") ||
                        (strAction == "164") ||
                        (strAction == "170") ||
                        (strAction == "163") ||
                        (strAction == "162") ||
                        (strAction == "176") ||
                        (strAction == "361") ||
                        (strAction == "167") ||
                        (strAction == "174") ||
                        (strAction == "368") ||
                        (strAction == "197") ||
                        (strAction == "194") ||
                        (strAction == "380") ||
                        (strAction == "387") ||
                        (strAction == "393") ||
                        (strAction == "388") ||
                        (strAction == "390") ||
                        (strAction == "391") ||
                        (strAction == "392") ||
                        (strAction == "389") ||
                        (strAction == "120") ||
                        (strAction == "111") ||
                        (strAction == "141") ||
                        (strAction == "401") ||
                        (strAction == "431") ||
                        (strAction == "366") ||
                        (strAction == "383") ||
                        (strAction == "384") ||
                        (strAction == "385") ||
                        (strAction == "198") ||
                        (strAction == "195") ||
                        (strAction == "343"))
                    {
                        strErroMessage = pJYAnaParseData.GetErrorMessage();
                        // A negative error number with non-blank text stops handling after a
                        // toast. A negative number with blank text falls through and the reply is
                        // treated as data.
                        if ((nErroNum < 0) && (!string.IsNullOrWhiteSpace(strErroMessage)))
                        {
                            (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, strErroMessage);
                            //登录超时
                            if (GarvilixJYAnaParseData.IsLoginOutError(nErroNum))
                            {
                                // For a login-out error the login flag is cleared before menu 3781
                                // is raised; this class has no case for 3781, so only the base
                                // OnMenuMsg acts on it.
                                CZZSystem.Instance.m_isLoginJY = false;
                                this.OnMenuMsg(3781);
                            }
                            // Returning here keeps the stored parse data and the table, so row
                            // indexes used by later menu actions still match the last good query.
                            return;
                        }

                        // Every accepted reply replaces the stored parse data, replies to cancel
                        // requests included. The row actions read column positions such as
                        // AccountIndex and ContactIndex from this map, so until the refresh reply
                        // arrives they look those keys up in the cancel reply.
                        this.m_pParseData = pJYAnaParseData;

                        switch (pJYAnaParseData.GetAction())
                        {
                            // Apart from "111", these are the action strings passed to the request
                            // builders by the operation methods below, for example "120" from
                            // OnCancelOrder and "141" from OnCancelOrderFund. Their reply sends
                            // the view back to the first row and repeats this page's query so the
                            // table shows the new state.
                            case "111":
                            case "120":
                            case "141":
                            case "401":
                            case "431":
                            case "366":
                            case "383":
                            case "384":
                            case "385":
                            case "198":
                                {
                                    this.m_nReqStartPos = 0;
                                    // Text here comes with a non-negative error number, because
                                    // the negative case has already returned, so the server's
                                    // message for an accepted operation is shown before the
                                    // refresh.
                                    if (!string.IsNullOrEmpty(strErroMessage))
                                    {
                                        (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, strErroMessage);
                                    }
                                    this.ReqData(this.m_nActionNum);
                                }
                                break;
                            // "343" also goes back to the first row and queries again, but shows
                            // no toast.
                            case "343":
                                {
                                    this.m_nReqStartPos = 0;
                                    this.ReqData(this.m_nActionNum);
                                }
                                break;
                            // Any other listed action is a query reply that carries rows to draw.
                            default:
                                {
                                    //查最大行数
                                    string strKeyMsg = "maxcount";
                                    // maxcount is the total row count over all pages. A missing or
                                    // non-numeric value becomes 0, which blanks the page label and
                                    // makes both paging methods return without doing anything.
                                    this.m_nDataMaxCount = GarvilixConverter.StringToDouble(pJYAnaParseData.GetMapValueByKey(strKeyMsg), 0d);
                                    // The label is set before the rows are parsed and uses
                                    // m_nReqStartPos as it stood when the request was sent, so it
                                    // names the page that has just arrived.
                                    this.ShowPageMsg();

                                    // The reply's table comes back as rows of string cells. An
                                    // empty list leaves the current table, selection and detail
                                    // panel untouched.
                                    List<string[]> pList = pJYAnaParseData.GetGridValue(null, "|");
                                    if (pList.Count >= 1)
                                    {
                                        //获取列数
                                        if (this.m_nReqStartPos == 0)
                                        {
                                            // Only the first-page reply (start 0) carries the
                                            // header as its first row, and that row is split off
                                            // into m_pTitleGrid. Later pages reuse this saved
                                            // header, which the next lines need, so a later page
                                            // can be drawn only after the first page has loaded.
                                            this.m_pTitleGrid = pList[0];
                                            pList.RemoveAt(0);
                                            this.m_pContentGrid = pList;
                                        }
                                        else
                                        {
                                            // On later pages every row is content, because the
                                            // header exists only in the first page's reply.
                                            this.m_pContentGrid = pList;
                                        }

                                        // The column count is taken from the header, not from the
                                        // content rows; the row actions and paging refuse to work
                                        // when it is below 2.
                                        this.m_nColCount = this.m_pTitleGrid.Length;

                                        switch (this.m_nActionNum)
                                        {
                                            // 3822 redraws only when the reply names a ykindex
                                            // column and there are at least two columns; that
                                            // index goes to ListStackPanel as its third argument.
                                            // Without ykindex nothing is redrawn in this branch.
                                            case 3822:
                                                {
                                                    //盈亏序列
                                                    strKeyMsg = "ykindex";
                                                    string strIndex = pJYAnaParseData.GetMapValueByKey(strKeyMsg);
                                                    if (!string.IsNullOrWhiteSpace(strIndex) && this.m_nColCount > 1)
                                                    {
                                                        //绘制ListStackPanel
                                                        ListStackPanel listStackPanel = new ListStackPanel(this.m_pTitleGrid, this.m_pContentGrid, GarvilixConverter.StringToInt32(strIndex, 0));
                                                        listStackPanel.VerticalAlignment = VerticalAlignment.Top;
                                                        listStackPanel.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Left;
                                                        // Taps on table rows come back to
                                                        // OnSelectionChanged, which takes the row number
                                                        // from the sender's Tag.
                                                        listStackPanel.OnJYLineClick = this.OnSelectionChanged;
                                                        // Clearing before adding keeps a single table in
                                                        // ListGrid and replaces the one from the previous
                                                        // page or query.
                                                        this.ListGrid.Children.Clear();
                                                        this.ListGrid.Children.Add(listStackPanel);
                                                    }
                                                }
                                                break;
                                            // For these actions the column named by drawindex
                                            // holds a numeric flag that is rewritten before
                                            // drawing. Values above 0 become "是" and the rest
                                            // become "否", so "1" gives "是" and "0" gives "否";
                                            // cells that fail the number check keep their text.
                                            case 3805:
                                            case 3823:
                                            case 3824:
                                            case 4007:
                                            case 4008:
                                            case 4205:
                                            case 4224:
                                            case 4225:
                                            case 4307:
                                            case 4361:
                                            case 4364:
                                            case 4365:
                                            case 4377:
                                            case 4399:
                                            case 4514:
                                            case 4515:
                                                {
                                                    //撤单标志序列
                                                    strKeyMsg = "drawindex";
                                                    string strIndex = pJYAnaParseData.GetMapValueByKey(strKeyMsg);
                                                    if (!string.IsNullOrWhiteSpace(strIndex) && this.m_nColCount > 1)
                                                    {
                                                        // m_pContentGrid already refers to the same list as
                                                        // pList, so cells rewritten before any exception
                                                        // still show. The exception is dropped and the table
                                                        // is drawn below either way.
                                                        try
                                                        {
                                                            for (int i = 0; i < pList.Count; i++)
                                                            {
                                                                // The column position is read from the drawindex
                                                                // string in the reply each time a cell is accessed.
                                                                string strContent = pList[i][GarvilixConverter.StringToInt32(strIndex, 0)];
                                                                if (GarvilixCompare.CheckIsNumber(strContent, true))
                                                                {
                                                                    if ((GarvilixConverter.StringToInt32(strContent, 0) > 0))
                                                                    {
                                                                        pList[i][GarvilixConverter.StringToInt32(strIndex, 0)] = "是";
                                                                    }
                                                                    else
                                                                    {
                                                                        pList[i][GarvilixConverter.StringToInt32(strIndex, 0)] = "否";
                                                                    }
                                                                }
                                                            }

                                                            this.m_pContentGrid = pList;
                                                        }
                                                        catch { }
                                                    }

                                                    //绘制ListStackPanel
                                                    ListStackPanel listStackPanel = new ListStackPanel(this.m_pTitleGrid, this.m_pContentGrid);
                                                    // The table is drawn whether or not the flag column
                                                    // was rewritten.
                                                    listStackPanel.VerticalAlignment = VerticalAlignment.Top;
                                                    listStackPanel.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Left;
                                                    listStackPanel.OnJYLineClick = this.OnSelectionChanged;
                                                    this.ListGrid.Children.Clear();
                                                    this.ListGrid.Children.Add(listStackPanel);
                                                }
                                                break;
                                            // All other actions draw their rows unchanged.
                                            default:
                                                {
                                                    //绘制ListStackPanel
                                                    ListStackPanel listStackPanel = new ListStackPanel(this.m_pTitleGrid, this.m_pContentGrid);
                                                    // Like the other branches, this one anchors the
                                                    // table to the top-left corner and routes row taps
                                                    // to OnSelectionChanged.
                                                    listStackPanel.VerticalAlignment = VerticalAlignment.Top;
                                                    listStackPanel.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Left;
                                                    listStackPanel.OnJYLineClick = this.OnSelectionChanged;
                                                    this.ListGrid.Children.Clear();
                                                    this.ListGrid.Children.Add(listStackPanel);
                                                }
                                                break;
                                        }

                                        // A new table resets the selection to row 0 and clears the
                                        // detail panel, so until the user taps a row, menu actions
                                        // such as cancel act on the first row of the current page.
                                        this.m_nSelectIndex = 0;
                                        //清空详细信息
                                        this.InfoGrid.Children.Clear();
                                    }
                                }
                                break;
                        }
                    }
                }
                catch { }
            });
        }

        /// <summary>
        /// 选择变化响应
        /// </summary>
        private void OnSelectionChanged(object sender, TappedRoutedEventArgs e)
        {
            // Only a Button sender is handled; any other sender is ignored.
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            //获取选择的序列号
            int nSelectIndex = GarvilixConverter.StringToInt32(button.Tag.ToString(), -1);
            // The tapped button's Tag carries the row number, and a number below 0 is ignored.
            if (nSelectIndex < 0)
            {
                return;
            }
            // The row has to exist in the current content and a header has to be present, because
            // each detail line pairs a header cell with the cell at the same position in the
            // chosen row.
            if ((this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (nSelectIndex >= this.m_pContentGrid.Count) ||
                this.m_pTitleGrid == null)
            {
                return;
            }

            //设置选择项目
            List<string[]> pDataList = new List<string[]>();
            // One label/value pair is built for each non-blank header; for example header "Price"
            // with cell "10.5" gives "Price：" and "10.5". Columns with a blank header are left out
            // of the detail panel.
            for (int i = 0; i < this.m_pTitleGrid.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(this.m_pTitleGrid[i]))
                {
                    string[] strAddline = new string[2];
                    strAddline[0] = this.m_pTitleGrid[i] + "：";
                    strAddline[1] = this.m_pContentGrid[nSelectIndex][i];
                    pDataList.Add(strAddline);
                }
            }

            // The one-argument ListStackPanel shows the pairs, and taps on its lines are routed
            // back into this same method.
            ListStackPanel listStackPanel = new ListStackPanel(pDataList);
            listStackPanel.VerticalAlignment = VerticalAlignment.Top;
            listStackPanel.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Left;
            listStackPanel.OnJYLineClick = this.OnSelectionChanged;
            //显示详细信息
            this.InfoGrid.Children.Clear();
            // The info panel holds only the detail of the newest selection.
            this.InfoGrid.Children.Add(listStackPanel);

            // The index is stored only after the detail panel has been built, and every row action
            // below reads it from this field.
            this.m_nSelectIndex = nSelectIndex;
        }

        /// <summary>
        /// 前页响应
        /// </summary>
        private async void OnPrePage()
        {
            // Paging needs a table with at least two columns and a known total row count;
            // otherwise nothing moves.
            if ((this.m_nColCount < 2) || (this.m_nDataMaxCount < 1.0))
            {
                return;
            }

            // Going back mirrors OnNextPage: the step from page 1 to page 2 was page size + 1, so
            // that step is undone exactly, and every other step is one page size. With a page size
            // of 20 the start goes 41 → 21, then 21 → 0.
            if (this.m_nReqStartPos == (this.m_nReqMaxCount + 1))
            {
                this.m_nReqStartPos -= (this.m_nReqMaxCount + 1);
            }
            else
            {
                this.m_nReqStartPos -= this.m_nReqMaxCount;
            }

            // A negative start means there is no earlier page. The position is clamped to 0 and
            // only the first-page toast is shown, with no request; from 0 with a page size of 20
            // the step gives −20 and lands here.
            if (this.m_nReqStartPos < 0)
            {
                this.m_nReqStartPos = 0;
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsFirstPage);
                return;
            }
            // The query goes out with the new start position, and the reply is drawn by
            // OnRecvData.
            this.ReqData(this.m_nActionNum);
        }

        /// <summary>
        /// 后页响应
        /// </summary>
        private async void OnNextPage()
        {
            // The same preconditions as OnPrePage apply before any step is taken.
            if ((this.m_nColCount < 2) || (this.m_nDataMaxCount < 1.0))
            {
                return;
            }

            // From 0 the start jumps to page size + 1 and after that moves by whole pages, so with
            // a page size of 20 the starts run 0, 21, 41, 61.
            if (this.m_nReqStartPos == 0)
            {
                this.m_nReqStartPos += (this.m_nReqMaxCount + 1);
            }
            else
            {
                this.m_nReqStartPos += this.m_nReqMaxCount;
            }

            // If the new start passes the total row count, the step is undone by the same rule and
            // no request is sent. With 45 rows and a page size of 20: 41 → 61, 45 − 61 < 0, so the
            // start goes back to 41 and the last-page toast is shown. With exactly 20 rows: 0 →
            // 21, 20 − 21 < 0, so it returns to 0.
            if ((this.m_nDataMaxCount - this.m_nReqStartPos) < 0)
            {
                if (this.m_nReqStartPos == (this.m_nReqMaxCount + 1))
                {
                    this.m_nReqStartPos -= (this.m_nReqMaxCount + 1);
                }
                else
                {
                    this.m_nReqStartPos -= this.m_nReqMaxCount;
                }

                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsLastPage);
                return;
            }
            // The request is sent only when the new start lies within the total row count.
            this.ReqData(this.m_nActionNum);
        }

        /// <summary>
        /// 设置页面信息
        /// </summary>
        private void ShowPageMsg()
        {
            // With no rows, or an unknown total, the page label is blanked.
            if (this.m_nDataMaxCount < 1.0)
            {
                this.PageCountTextBlock.Text = "";
                return;
            }

            //显示最大页数
            double dMaxPage = Math.Ceiling(this.m_nDataMaxCount / this.m_nReqMaxCount);
            // The page count is the total divided by the page size, rounded up, so 45 rows at 20
            // per page give 3. Start 0 is page 1 and start page size + 1 is page 2; any other
            // start is divided by the page size and rounded up, so 41 gives ceil(41 / 20) = 3 and
            // the label reads "第3/3页".
            if (this.m_nReqStartPos == 0)
            {
                this.PageCountTextBlock.Text = "第" + 1 + "/" + dMaxPage + "页";
            }
            else if (this.m_nReqStartPos == (this.m_nReqMaxCount + 1))
            {
                this.PageCountTextBlock.Text = "第" + 2 + "/" + dMaxPage + "页";
            }
            else
            {
                // The start position is turned into a double through its string form, so the
                // division is done in floating point before rounding up.
                double dCurPage = Math.Ceiling(GarvilixConverter.StringToDouble(this.m_nReqStartPos.ToString(), 0.0) / this.m_nReqMaxCount);
                this.PageCountTextBlock.Text = "第" + dCurPage + "/" + dMaxPage + "页";
            }
        }

        /// <summary>
        /// 菜单项目响应
        /// </summary>
        protected override async void OnMenuMsg(short nID)
        {
            // The base handler sees every menu ID first; this switch adds the page's own actions,
            // and IDs with no case here, such as 3781 from OnRecvData, are handled by the base
            // alone.
            base.OnMenuMsg(nID);
            switch (nID)
            {
                case 3805:
                    {
                        //撤单操作
                        this.OnCancelOrder();
                    }
                    break;
                // 1738 moves one page forward and 1739 one page back; both only change the start
                // position and call ReqData.
                case 1738:
                    {
                        //后页
                        this.OnNextPage();
                    }
                    break;
                case 1739:
                    {
                        //前页
                        this.OnPrePage();
                    }
                    break;
                // These IDs pass a code from the selected row to ChangeEvent subscribers through
                // Change; 4302 and 4305 are also the Tags of the bottom-bar button built in
                // ResetAppBar.
                case 3804:
                case 4001:
                case 4002:
                case 4003:
                case 4302:
                case 4305:
                case 4502:
                    {
                        this.Change(nID);
                    }
                    break;
                case 4008:
                    {
                        //基金撤单
                        this.OnCancelOrderFund();
                    }
                    break;
                // 4014 and 4021 open popups for the selected row instead of sending a request.
                case 4014:
                    {
                        this.OnAddFundAccount();
                    }
                    break;
                case 4021:
                    {
                        this.OnFundTrans();
                    }
                    break;
                case 4307:
                    {
                        //三板撤单
                        this.OnCancelOrderSanBan();
                    }
                    break;
                case 4361:
                    {
                        //融资融券撤单
                        this.OnCancelOrderRZRQ();
                    }
                    break;
                case 4399:
                    {
                        //融资融券划转撤单
                        this.OnCancelOrderHZRZRQ();
                    }
                    break;
                case 4205:
                    {
                        //期货撤单
                        this.OnCancelOrderFUTURES();
                    }
                    break;
                // 4153 sends its request without a confirmation dialog.
                case 4153:
                    {
                        //资金归集
                        this.OnMoneyCollection();
                    }
                    break;
                case 4504:
                    {
                        //报价回购撤单
                        this.OnBJHGWithDraw();
                    }
                    break;
                case 4509:
                    {
                        //报价回购撤单
                        this.OnBJHGWithDrawEx();
                    }
                    break;
                case 4505:
                    {
                        //报价回购入库
                        this.OnBJHGBJHGProEntrust();
                    }
                    break;
                // 4506 and 4507 share one method, which uses the ID to choose both the dialog text
                // and the flag that is sent.
                case 4506:
                case 4507:
                    {
                        //报价回购正逆回购
                        this.OnBJHGBJHGReProEntrus(nID);
                    }
                    break;
            }
        }

        /// <summary>
        /// 撤单操作
        /// </summary>
        private async void OnCancelOrder()
        {
            // The outer catch takes any exception from the whole operation, the dialog included,
            // so a failure ends the cancel without a message.
            try
            {
                string strAccountIndex = string.Empty;
                string strContractIndex = string.Empty;
                string strAction = "";
                string strCDName, strCDCode;
                // The guard shared by the row actions: the selection must lie inside the current
                // content and the table must have at least two columns. Because m_nSelectIndex is
                // reset to 0 for each new table, this passes whenever a page with rows has loaded.
                if ((this.m_nSelectIndex < 0) ||
                    (this.m_nColCount < 2) ||
                    (this.m_pContentGrid == null) ||
                    (this.m_pContentGrid.Count < 1) ||
                    (this.m_nSelectIndex >= this.m_pContentGrid.Count))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                // The action string "120" goes to the request builder; OnRecvData matches the
                // reply with this string and returns to page 1 for a fresh query.
                strAction = "120";
                strAccountIndex = "AccountIndex";
                strContractIndex = "ContactIndex";

                string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

                // Column positions are not fixed: the last reply names them in its map under
                // AccountIndex and ContactIndex. A missing or unparsable entry gives −1 and, like
                // a position past the end of the row, stops the cancel with the selection-error
                // toast.
                int nAccountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strAccountIndex), -1);
                int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);

                if ((nAccountIndex < 0) ||
                    (nCodeIndex < 0) ||
                    (nAccountIndex >= strArray.Length) ||
                    (nCodeIndex >= strArray.Length))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                strCDName = this.m_pContentGrid[this.m_nSelectIndex][nAccountIndex];
                strCDCode = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];

                // Both cells must hold text; an empty account or contract cell stops the cancel
                // before the dialog appears.
                if (string.IsNullOrEmpty(strCDName) ||
                    string.IsNullOrEmpty(strCDCode))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }
                // Yes is the default command and No the cancel command, so Enter confirms and
                // Escape declines; the choice is judged by comparing the returned label with the
                // No button text.
                MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDraw, GarvilixErroMessage.NullPhoneTitle);
                dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
                dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
                dialog.DefaultCommandIndex = 0;
                dialog.CancelCommandIndex = 1;
                IUICommand command = await dialog.ShowAsync();
                if (command.Label == GarvilixErroMessage.NoButtonName)
                {
                    return;
                }

                // The request is built from the row's account cell, its contract cell and action
                // "120".
                GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
                pReq.GetRequestCancelOrderStr(strCDName, strCDCode, strAction, 2003);
                try
                {
                    // A failure while sending is caught here; the table is refreshed only when a
                    // "120" reply reaches OnRecvData.
                    await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
                }
                catch { }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// 查询查询条件改变
        /// </summary>
        public delegate void ClickHandler(short nAction, string strCode);
        /// <summary>
        /// Raised by Change with the menu ID and a code from the selected row; when no handler is
        /// attached, Change returns without doing anything.
        /// </summary>
        public event ClickHandler ChangeEvent;

        /// <summary>
        /// 查询查询条件改变
        /// </summary>
        private void OnSearchButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Only a ConditionUserControl sender is accepted; its current begin and end dates
            // replace the base fields before the query is sent again.
            ConditionUserControl pCondictionUserControl = sender as ConditionUserControl;
            if (pCondictionUserControl == null)
            {
                return;
            }
            this.m_strBeginDate = pCondictionUserControl.m_strBeginDate;
            this.m_strEndDate = pCondictionUserControl.m_strEndDate;
            this.ReqData(this.m_nActionNum);
        }

        /// <summary>
        /// 查询查询条件改变
        /// </summary>
        private void OnSearchJJButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // For the code-based condition only the entered code is copied, into m_strJJCode,
            // before the query is sent again.
            ConditionUserControl pCondictionUserControl = sender as ConditionUserControl;
            if (pCondictionUserControl == null)
            {
                return;
            }
            this.m_strJJCode = pCondictionUserControl.m_strCode;
            this.ReqData(this.m_nActionNum);
        }

        /// <summary>
        /// 查询查询条件改变
        /// </summary>
        private async void OnSearchSBButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            ConditionUserControl pCondictionUserControl = sender as ConditionUserControl;
            if (pCondictionUserControl == null)
            {
                return;
            }
            // The condition control's bound data is stored in m_pSBConditionBindData. For the 4308
            // page this sends the first query, because OnLoaded skips the initial request for it.
            this.m_pSBConditionBindData = pCondictionUserControl.m_pBindData;

            this.ReqData(this.m_nActionNum);
        }

        /// <summary>
        /// 查询查询条件改变
        /// </summary>
        private void OnSearchConditionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The sender is cast to ComboBox and the item to ThreeBoardHQConditionItem; a
                // failed cast throws and the catch drops it, leaving the bottom bar as it was.
                object oSel = ((ComboBox)sender).SelectedItem;
                if (oSel == null)
                {
                    return;
                }
                ThreeBoardHQConditionItem pitem = (ThreeBoardHQConditionItem)oSel;

                // The "定价买入" and "定价卖出" entries rebuild the bottom-bar button for the item's
                // action number, and the "意向买入" and "意向卖出" entries remove it. Any other name
                // leaves the bar unchanged.
                switch (pitem.ConditionName)
                {
                    case "定价买入":
                    case "定价卖出":
                        this.ResetAppBar(pitem.ConditionActionNum, true);
                        break;
                    case "意向买入":
                    case "意向卖出":
                        this.ResetAppBar(pitem.ConditionActionNum, false);
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// 改变响应
        /// </summary>
        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The visual state follows the current display orientation. Orientations that are
            // neither landscape nor portrait leave the state as it is, and false applies the state
            // without transitions.
            switch (DisplayProperties.CurrentOrientation)
            {
                case DisplayOrientations.Landscape:
                case DisplayOrientations.LandscapeFlipped:
                    //横屏适配
                    VisualStateManager.GoToState(this, "Landscape", false);
                    break;
                case DisplayOrientations.Portrait:
                case DisplayOrientations.PortraitFlipped:
                    //竖屏适配
                    VisualStateManager.GoToState(this, "Portrait", false);
                    break;
            }
        }

        /// <summary>
        /// 重新加载appbar
        /// </summary>
        /// <param name="nAction"></param>
        /// <param name="bAddOrDel"></param>
        private void ResetAppBar(short nAction, bool bAddOrDel)
        {
            // The button lives in the LeftPanel inside BottomBarcontent; if that panel cannot be
            // found, nothing changes.
            StackPanel pAppbarParent = this.BottomBarcontent.FindName("LeftPanel") as StackPanel;
            if (pAppbarParent == null)
            {
                return;
            }
            // false only removes the current button; removing a button that is not in the panel
            // changes nothing.
            if (!bAddOrDel)
            {
                pAppbarParent.Children.Remove(this.m_pBottomAppBarButton);
                return;
            }
            switch (nAction)
            {
                // 4302 builds the sell button tagged 4305 and 4305 builds the buy button tagged
                // 4302; any other action number adds nothing. The old button is taken out first so
                // the panel holds only one of them.
                case 4302:
                    {
                        if (pAppbarParent.Children.Contains(this.m_pBottomAppBarButton))
                        {
                            pAppbarParent.Children.Remove(this.m_pBottomAppBarButton);
                        }
                        this.m_pBottomAppBarButton = new Button();
                        this.m_pBottomAppBarButton.Tapped += this.OnAppBarTapped;
                        this.m_pBottomAppBarButton.Content = "卖出";
                        // The Tag is stored as a short, the same type as the menu IDs that
                        // OnMenuMsg takes.
                        this.m_pBottomAppBarButton.Tag = (short)4305;
                        this.m_pBottomAppBarButton.Style = Windows.UI.Xaml.Application.Current.Resources["GarvilixStockWTSaleAppBarButtonStyle"] as Windows.UI.Xaml.Style;
                        this.BottomBarcontent.AddLeftItem(this.m_pBottomAppBarButton, true);
                        // BottomBar is emptied and given BottomBarcontent again after the new
                        // button has been added to it.
                        this.BottomBar.Children.Clear();
                        this.BottomBar.Children.Add(this.BottomBarcontent);
                    }
                    break;
                case 4305:
                    {
                        if (pAppbarParent.Children.Contains(this.m_pBottomAppBarButton))
                        {
                            pAppbarParent.Children.Remove(this.m_pBottomAppBarButton);
                        }
                        this.m_pBottomAppBarButton = new Button();
                        this.m_pBottomAppBarButton.Tapped += this.OnAppBarTapped;
                        this.m_pBottomAppBarButton.Content = "买入";
                        this.m_pBottomAppBarButton.Tag = (short)4302;
                        this.m_pBottomAppBarButton.Style = Windows.UI.Xaml.Application.Current.Resources["GarvilixStockWTBuyAppBarButtonStyle"] as Windows.UI.Xaml.Style;
                        this.BottomBarcontent.AddLeftItem(this.m_pBottomAppBarButton, true);
                        this.BottomBar.Children.Clear();
                        this.BottomBar.Children.Add(this.BottomBarcontent);
                    }
                    break;
            }
        }

        /// <summary>
        /// 基金撤单操作
        /// </summary>
        private async void OnCancelOrderFund()
        {
            try
            {
                string strMessage = string.Empty;
                string strAccountIndex = string.Empty;
                string strContractIndex = string.Empty;
                string strCDName, strCDCode;

                // The same selection guard as OnCancelOrder is applied before any column is read.
                if ((this.m_nSelectIndex < 0) ||
                    (this.m_nColCount < 2) ||
                    (this.m_pContentGrid == null) ||
                    (this.m_pContentGrid.Count < 1) ||
                    (this.m_nSelectIndex >= this.m_pContentGrid.Count))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }
                string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

                // The account column comes from JJAccountIndex instead of AccountIndex; the
                // contract column still uses ContactIndex.
                strAccountIndex = "JJAccountIndex";
                strContractIndex = "ContactIndex";

                int nAccountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strAccountIndex), -1);
                int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);

                if ((nAccountIndex < 0) ||
                    (nCodeIndex < 0) ||
                    (nAccountIndex >= strArray.Length) ||
                    (nCodeIndex >= strArray.Length))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                strCDName = this.m_pContentGrid[this.m_nSelectIndex][nAccountIndex];
                strCDCode = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];

                if (string.IsNullOrEmpty(strCDName) ||
                    string.IsNullOrEmpty(strCDCode))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                // Three more column positions from the map supply the fund name, amount and share
                // amount that the confirmation text shows.
                int nJJMCIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("JJMCIndex"), -1);
                int nAmountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("AmountIndex"), -1);
                int nFEAmountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("FEAmountIndex"), -1);

                String strJJMC = strArray[nJJMCIndex];
                String strAmount = strArray[nAmountIndex];
                String strFEAmount = strArray[nFEAmountIndex];

                // The dialog text is a heading followed by one line per value, for example "基金名称："
                // with the fund name.
                strMessage = "基金撤单确认\n\n";
                String strAddition = "基金名称：" + strJJMC + "\n" +
                                     "撤单金额：" + strAmount + "\n" +
                                     "撤单份额：" + strFEAmount + "\n";

                strMessage += strAddition;
                MessageDialog withdrawdlg = new MessageDialog(strMessage, GarvilixErroMessage.NullPhoneTitle);
                withdrawdlg.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
                withdrawdlg.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
                withdrawdlg.DefaultCommandIndex = 0;
                withdrawdlg.CancelCommandIndex = 1;
                IUICommand withdrawCommand = await withdrawdlg.ShowAsync();
                if (withdrawCommand.Label == GarvilixErroMessage.NoButtonName)
                {
                    return;
                }

                // The request takes the cells named by account, JJDMIndex and dateIndex plus the
                // contract cell, with action "141"; the JJAccountIndex cell is only checked for
                // text and is not sent.
                GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);

                int nJJDMIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("JJDMIndex"), -1);
                int nDateIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("dateIndex"), -1);
                int nAccountNoIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("account"), -1);

                String strJJDM = strArray[nJJDMIndex];
                String strDate = strArray[nDateIndex];
                String strAccount = strArray[nAccountNoIndex];

                pReq.GetFundWithDraw(strAccount, strCDCode, strJJDM, strDate, "141", 2003);
                try
                {
                    await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
                }
                catch { }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// 融资融券撤单操作
        /// </summary>
        private async void OnCancelOrderRZRQ()
        {
            string strContractIndex = string.Empty;
            string strAction = "";
            string strCDName, strCDCode;

            // The same selection guard as the other row actions applies.
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // "401" is the string OnRecvData matches to refresh after this cancel.
            strAction = "401";
            strContractIndex = "AccountIndex";

            // The account position is looked up under AccountIndex and the contract position under
            // ContactIndex, and both must fall inside the row.
            int nAccountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);
            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("ContactIndex"), -1);

            if ((nAccountIndex < 0) ||
                (nAccountIndex >= strArray.Length) ||
                (nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strCDName = this.m_pContentGrid[this.m_nSelectIndex][nAccountIndex];
            strCDCode = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];

            if (string.IsNullOrEmpty(strCDName) ||
                string.IsNullOrEmpty(strCDCode))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDraw, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            // The row's account cell is only checked for text; the request uses the session's
            // m_RZRQJyAccount together with the contract cell.
            GarvilixReqMarginBuild pReq = new GarvilixReqMarginBuild();
            pReq.GetWithDraw(CZZSystem.Instance.m_RZRQJyAccount, strCDCode, strAction, 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 融资融券划转撤单操作
        /// </summary>
        private async void OnCancelOrderHZRZRQ()
        {
            string strContractIndex = string.Empty;
            string strAction = "";
            string strCDName, strCDCode;

            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // The transfer cancel follows the margin cancel step by step, but with action "431"
            // and GetTransferWithDraw.
            strAction = "431";
            strContractIndex = "AccountIndex";

            int nAccountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);
            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("ContactIndex"), -1);

            if ((nAccountIndex < 0) ||
                (nAccountIndex >= strArray.Length) ||
                (nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strCDName = this.m_pContentGrid[this.m_nSelectIndex][nAccountIndex];
            strCDCode = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];

            if (string.IsNullOrEmpty(strCDName) ||
                string.IsNullOrEmpty(strCDCode))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDraw, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqMarginBuild pReq = new GarvilixReqMarginBuild();
            // As in OnCancelOrderRZRQ, the session's margin account is sent rather than the row's
            // account cell.
            pReq.GetTransferWithDraw(CZZSystem.Instance.m_RZRQJyAccount, strCDCode, strAction, 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 期货撤单操作
        /// </summary>
        private async void OnCancelOrderFUTURES()
        {
            string strContractIndex = string.Empty;
            string strAction = "";
            string strCDName, strCDCode;
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // The cancel sent by this method carries the row's account cell and contract cell with
            // action "366".
            strAction = "366";
            strContractIndex = "AccountIndex";

            int nAccountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);
            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("ContactIndex"), -1);

            if ((nAccountIndex < 0) ||
                (nAccountIndex >= strArray.Length) ||
                (nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strCDName = this.m_pContentGrid[this.m_nSelectIndex][nAccountIndex];
            strCDCode = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];

            if (string.IsNullOrEmpty(strCDName) ||
                string.IsNullOrEmpty(strCDCode))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDraw, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqFutureBuild pReq = new GarvilixReqFutureBuild();
            // Unlike the two margin cancels, this request is built from the account cell of the
            // selected row.
            pReq.GetWithDraw(strCDName, strCDCode, strAction, 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 基金开户
        /// </summary>
        private async void OnAddFundAccount()
        {
            try
            {
                if ((this.m_nSelectIndex < 0) ||
                    (this.m_nColCount < 2) ||
                    (this.m_pContentGrid == null) ||
                    (this.m_pContentGrid.Count < 1) ||
                    (this.m_nSelectIndex >= this.m_pContentGrid.Count))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }
                string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

                // The fund company code and name positions come from the map keys jjgsdm and
                // jjgsmc; both must point inside the row and hold text.
                int nCompanyCIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("jjgsdm"), -1);
                int nJFCompany = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("jjgsmc"), -1);

                if ((nCompanyCIndex < 0) ||
                    (nCompanyCIndex >= strArray.Length) ||
                    (nJFCompany < 0) ||
                    (nJFCompany >= strArray.Length))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }
                string strCompanyCode = strArray[nCompanyCIndex];
                string strCompanyName = strArray[nJFCompany];

                if (string.IsNullOrEmpty(strCompanyCode) ||
                    string.IsNullOrEmpty(strCompanyName))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                // The account form opens with action 4013 for the selected company, and its Closed
                // event closes the popup child.
                FundInZheCeAccountCrl fitem = new FundInZheCeAccountCrl("基金开户", 4013, strCompanyName, strCompanyCode);
                fitem.Closed += this.PopupContainer.ClosePopupChild;
                fitem.Height = 800;
                fitem.Width = 500;
                Rect rc = Windows.UI.Xaml.Window.Current.Bounds;
                // The popup is centred through its top-left margin, which is half the window size
                // minus half the popup size. In a 1366 × 768 window the 500 × 800 popup gets left
                // 683 − 250 = 433 and top 384 − 400 = −16.
                fitem.Margin = new Thickness(rc.Width / 2.0 - fitem.Width / 2.0, rc.Height / 2.0 - fitem.Height / 2.0, 0, 0);
                // Light dismiss lets a tap outside close the popup, and OnPopupClose is attached
                // to PopupClosed each time a popup is opened.
                this.PopupContainer.PopupContainer.IsLightDismissEnabled = true;
                this.PopupContainer.PopupClosed += this.OnPopupClose;
                this.PopupContainer.OpenAsync(fitem);
            }
            catch { }
        }

        /// <summary>
        /// 打开基金转换窗口
        /// </summary>
        private async void OnFundTrans()
        {
            try
            {
                if ((this.m_nSelectIndex < 0) ||
                    (this.m_nColCount < 2) ||
                    (this.m_pContentGrid == null) ||
                    (this.m_pContentGrid.Count < 1) ||
                    (this.m_nSelectIndex >= this.m_pContentGrid.Count))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }
                string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

                // Only the fund code is needed here, taken from the column named by the lower-case
                // key jjdmindex, which is a different key from the JJDMIndex used in
                // OnCancelOrderFund.
                int nJJDMIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey("jjdmindex"), -1);

                if ((nJJDMIndex < 0) || (nJJDMIndex >= strArray.Length))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                string strJJDM = strArray[nJJDMIndex];

                if (string.IsNullOrEmpty(strJJDM))
                {
                    (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                    return;
                }

                // FundChangeCrl opens with action 4021 and the code, and it is sized and centred
                // like the account popup.
                FundChangeCrl fitem = new FundChangeCrl("基金转换", 4021, strJJDM);
                fitem.Closed += this.PopupContainer.ClosePopupChild;
                fitem.Height = 800;
                fitem.Width = 500;
                Rect rc = Windows.UI.Xaml.Window.Current.Bounds;
                fitem.Margin = new Thickness(rc.Width / 2.0 - fitem.Width / 2.0, rc.Height / 2.0 - fitem.Height / 2.0, 0, 0);
                this.PopupContainer.PopupContainer.IsLightDismissEnabled = true;
                this.PopupContainer.PopupClosed += this.OnPopupClose;
                this.PopupContainer.OpenAsync(fitem);
            }
            catch { }
        }

        /// <summary>
        /// 以选择项目的代码通知切换
        /// </summary>
        private async void Change(short nAction)
        {
            // Without a ChangeEvent subscriber, or before any reply has been stored, the method
            // returns without a message.
            if ((this.ChangeEvent == null) || (this.m_pParseData == null))
            {
                return;
            }
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string strKeyMsg = string.Empty;
            string strCode = string.Empty;
            int nKeyMsg = -1;
            // Each action reads its code through a different map key: stockindex for 3804, 4302
            // and 4305, JJDMIndex for 4001 and 4002, jjdmindex for 4003, and StockCodeIndex for
            // 4502.
            switch (nAction)
            {
                case 3804:
                case 4302:
                case 4305:
                    {
                        //买入卖出信息
                        strKeyMsg = "stockindex";
                        nKeyMsg = GarvilixConverter.StringToInt32(this.m_pParseData.GetMapValueByKey(strKeyMsg), -1);
                        if ((nKeyMsg < 0) ||
                            (nKeyMsg >= this.m_pContentGrid[this.m_nSelectIndex].Length))
                        {
                            (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                            return;
                        }
                        strCode = this.m_pContentGrid[this.m_nSelectIndex][nKeyMsg];
                    }
                    break;
                case 4001:
                case 4002:
                    {
                        //基金代码
                        strKeyMsg = "JJDMIndex";
                        nKeyMsg = GarvilixConverter.StringToInt32(this.m_pParseData.GetMapValueByKey(strKeyMsg), -1);
                        if ((nKeyMsg < 0) ||
                            (nKeyMsg >= this.m_pContentGrid[this.m_nSelectIndex].Length))
                        {
                            (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                            return;
                        }
                        strCode = this.m_pContentGrid[this.m_nSelectIndex][nKeyMsg];
                    }
                    break;
                case 4003:
                    {
                        //基金代码
                        strKeyMsg = "jjdmindex";
                        nKeyMsg = GarvilixConverter.StringToInt32(this.m_pParseData.GetMapValueByKey(strKeyMsg), -1);
                        if ((nKeyMsg < 0) ||
                            (nKeyMsg >= this.m_pContentGrid[this.m_nSelectIndex].Length))
                        {
                            (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                            return;
                        }
                        strCode = this.m_pContentGrid[this.m_nSelectIndex][nKeyMsg];
                    }
                    break;
                case 4502:
                    {
                        //证券代码
                        strKeyMsg = "StockCodeIndex";
                        nKeyMsg = GarvilixConverter.StringToInt32(this.m_pParseData.GetMapValueByKey(strKeyMsg), -1);
                        if ((nKeyMsg < 0) ||
                            (nKeyMsg >= this.m_pContentGrid[this.m_nSelectIndex].Length))
                        {
                            (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                            return;
                        }
                        strCode = this.m_pContentGrid[this.m_nSelectIndex][nKeyMsg];
                    }
                    break;
            }

            // A blank code, or an action with no case above, ends with the selection-error toast
            // and no event.
            if (string.IsNullOrWhiteSpace(strCode))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }

            // Subscribers receive the menu ID together with the code.
            this.ChangeEvent(nAction, strCode);
        }

        /// <summary>
        /// 三板撤单
        /// </summary>
        private async void OnCancelOrderSanBan()
        {
            string strAccountIndex = string.Empty;
            string strContractIndex = string.Empty;
            string strAction = "";
            string strCDName, strCDCode;
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // The cancel sends the account and contract cells through GetSBWithDraw with action
            // "198", which OnRecvData matches to refresh.
            strAction = "198";
            strAccountIndex = "AccountIndex";
            strContractIndex = "ContactIndex";

            int nAccountIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strAccountIndex), -1);
            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);

            if ((nAccountIndex < 0) ||
                (nCodeIndex < 0) ||
                (nAccountIndex >= strArray.Length) ||
                (nCodeIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }

            strCDName = strArray[nAccountIndex];
            strCDCode = strArray[nCodeIndex];

            if (string.IsNullOrEmpty(strCDName) || string.IsNullOrEmpty(strCDCode))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }

            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDraw, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
            pReq.GetSBWithDraw(strCDName, strCDCode, strAction, 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }


        /// <summary>
        /// 资金归集
        /// </summary>
        public async void OnMoneyCollection()
        {
            // This needs only a valid selection and shows no toast when it fails. The request uses
            // the current trade account and no cell from the row, and it is sent without
            // confirmation.
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                return;
            }

            GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
            pReq.GetFundTransCollection(CZZSystem.Instance.m_CurJyAccount, 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 报价回购撤单
        /// </summary>
        private async void OnBJHGWithDraw()
        {
            string strContractIndex;
            string strCDCode;
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // This cancel uses only the contract column, with action "383".
            strContractIndex = "ContactIndex";
            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strContractIndex), -1);

            if ((nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strCDCode = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];

            if (string.IsNullOrEmpty(strCDCode))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDraw, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
            pReq.GetBJHGWithDraw(strCDCode, "383", 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 报价回购撤单
        /// </summary>
        private async void OnBJHGWithDrawEx()
        {
            string strAccountIndex, strDateIndex;
            string strAccount, strAccountType, strApplyno, strApplydate;
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // Here account and accounttype are values read directly from the reply's map, not
            // column positions; the apply number and date come from the row's ContactIndex and
            // DateIndex columns.
            strAccount = "account";
            strAccountType = "accounttype";
            strAccountIndex = "ContactIndex";
            strDateIndex = "DateIndex";

            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strAccountIndex), -1);
            int nDateIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strDateIndex), -1);

            if ((nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length) ||
                (nDateIndex < 0) ||
                (nDateIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strAccount = this.m_pParseData.GetMapValueByKey(strAccount);
            strAccountType = this.m_pParseData.GetMapValueByKey(strAccountType);
            strApplyno = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];
            strApplydate = this.m_pContentGrid[this.m_nSelectIndex][nDateIndex];

            if (string.IsNullOrEmpty(strAccount) ||
                string.IsNullOrEmpty(strAccountType) ||
                string.IsNullOrEmpty(strApplyno) ||
                string.IsNullOrEmpty(strApplydate))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            // The dialog uses the ConfirmWithDrawEx text, and the request carries all four values
            // with action "383", the same string as OnBJHGWithDraw, so both replies trigger the
            // same refresh.
            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmWithDrawEx, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
            pReq.GetBJHGWithDrawEx(strAccount, strAccountType, strApplyno, strApplydate, "383", 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 报价回购入库
        /// </summary>
        private async void OnBJHGBJHGProEntrust()
        {
            string strAccountIndex, strDateIndex;
            string strAccount, strAccountType;
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // The cells at ContactIndex and DateIndex become the first two arguments of
            // GetBJHGProEntrust, which is sent with action "384".
            strAccountIndex = "ContactIndex";
            strDateIndex = "DateIndex";

            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strAccountIndex), -1);
            int nDateIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strDateIndex), -1);

            if ((nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length) ||
                (nDateIndex < 0) ||
                (nDateIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strAccount = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];
            strAccountType = this.m_pContentGrid[this.m_nSelectIndex][nDateIndex];

            if (string.IsNullOrEmpty(strAccount) ||
                string.IsNullOrEmpty(strAccountType))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmProEntrust, GarvilixErroMessage.NullPhoneTitle);
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
            pReq.GetBJHGProEntrust(strAccount, strAccountType, "384", 2003);
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }

        /// <summary>
        /// 报价回购正逆回购
        /// </summary>
        private async void OnBJHGBJHGReProEntrus(short nAction)
        {
            string strAccountIndex, strAccountTypeIndex, strApplynoIndex, strDateIndex;
            string strAccount, strAccountType, strApplyno, strApplydate;
            if ((this.m_nSelectIndex < 0) ||
                (this.m_nColCount < 2) ||
                (this.m_pContentGrid == null) ||
                (this.m_pContentGrid.Count < 1) ||
                (this.m_nSelectIndex >= this.m_pContentGrid.Count))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            string[] strArray = this.m_pContentGrid[this.m_nSelectIndex];

            // account and accounttype are read from the map and must hold text, but the request
            // below is built only from the flag, the apply number and the date.
            strAccountIndex = "account";
            strAccountTypeIndex = "accounttype";
            strApplynoIndex = "ContactIndex";
            strDateIndex = "DateIndex";

            int nCodeIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strApplynoIndex), -1);
            int nDateIndex = GarvilixConverter.StringToInt32(m_pParseData.GetMapValueByKey(strDateIndex), -1);

            if ((nCodeIndex < 0) ||
                (nCodeIndex >= strArray.Length) ||
                (nDateIndex < 0) ||
                (nDateIndex >= strArray.Length))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            strAccount = this.m_pParseData.GetMapValueByKey(strAccountIndex);
            strAccountType = this.m_pParseData.GetMapValueByKey(strAccountTypeIndex);
            strApplyno = this.m_pContentGrid[this.m_nSelectIndex][nCodeIndex];
            strApplydate = this.m_pContentGrid[this.m_nSelectIndex][nDateIndex];

            if (string.IsNullOrEmpty(strAccount) ||
                string.IsNullOrEmpty(strAccountType) ||
                string.IsNullOrEmpty(strApplyno) ||
                string.IsNullOrEmpty(strApplydate))
            {
                (new SelberelToastMessageDialog()).Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.SelectWrong);
                return;
            }
            MessageDialog dialog = null;
            // 4506 shows ConfirmBJHGYYGH; 4507 and any other ID show ConfirmBJHGYYQX.
            switch (nAction)
            {
                case 4506:
                    dialog = new MessageDialog(GarvilixErroMessage.ConfirmBJHGYYGH, GarvilixErroMessage.NullPhoneTitle);
                    break;
                case 4507:
                default:
                    dialog = new MessageDialog(GarvilixErroMessage.ConfirmBJHGYYQX, GarvilixErroMessage.NullPhoneTitle);
                    break;
            }
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            dialog.DefaultCommandIndex = 0;
            dialog.CancelCommandIndex = 1;
            IUICommand command = await dialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }

            GarvilixReqJyBuild pReq = new GarvilixReqJyBuild(2003);
            // 4506 sends flag "0" and 4507 sends flag "1", both with action "385".
            switch (nAction)
            {
                case 4506:
                    pReq.GetBJHGReProEntrust("0", strApplyno, strApplydate, "385", 2003);
                    break;
                case 4507:
                    pReq.GetBJHGReProEntrust("1", strApplyno, strApplydate, "385", 2003);
                    break;
            }
            await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData, true);
        }
    }
}
