/*
 * Shows a hierarchical market-source menu as one flat, bound list view and keeps the menu data
 * current with the server. On load, a market-menu request goes out carrying the cached menu
 * version and CRC. OnRecvData stores any new menu and rebuilds the list through
 * GetCurrentItemSource. Clicks and selection changes both go through ChangeMarket. That method
 * either collapses an expanded entry or inserts its children under it. When the entry has no
 * children, it sets the shared sort index and direction on CZZSystem.Instance and raises
 * OnChangeMarket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage.Streams;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;

namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    /// <summary>
    /// 行情源界面
    /// </summary>
    public sealed partial class MarketCrl : GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// Raised only when the chosen entry adds no child rows, with that entry's market name,
        /// action number and next request parameter.
        /// </summary>
        public delegate void ClickHandler(string MarketName, string ReqActionNum, string ReqParameter);
        public event ClickHandler OnChangeMarket;
        /// <summary>
        /// OnShowLogin is raised from ChangeMarket with action 1522 instead of opening the entry.
        /// </summary>
        public delegate void EventHandler(int action, object lParam = null);
        public event EventHandler OnShowLogin;    

        /// <summary>
        /// Holds every shown menu level in one list; a parent's children are inserted right after
        /// the parent's row.
        /// </summary>
        private MarketGroup m_pBindData = null;

        /// <summary>
        /// Goes up by one for each expansion and down by one for each level removed on collapse;
        /// GetCurrentItemSource resets it to the number of restored levels.
        /// </summary>
        private int m_nShowLevel = 1;//当前显示的市场菜单数

        //通知同级市场菜单退栈的标志位
        private bool m_MoreThanLevelOne = false;

        /// <summary>
        /// Cleared when a rebuild starts and set again only after the deferred selection has been
        /// applied.
        /// </summary>
        private bool m_bNeedDoSelectionChanged = false;

        //是否已经执行选中效果
        private bool m_bIsDoneSelectionChanged = false;

        /// <summary>
        /// Starts at -1.
        /// </summary>
        private int m_nListViewSelectIndex = -1;

        public MarketCrl()
            : base()
        {
            InitializeComponent();

            m_pBindData = new MarketGroup();
            // The list view is bound once to this collection; later changes go through MarketGroup
            // methods on the same Items.
            this.itemListView.ItemsSource = m_pBindData.Items;
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            // Each load sends a fresh request, so the reply decides whether stored menu data is
            // replaced.
            ReqMarket();
        }

        private async void ReqMarket()
        {
            // The same split-sets action number is passed to the builder and to GetMarketMenu.
            GarvilixReqHqBuildEx reqHq = new GarvilixReqHqBuildEx((short)CSystemAct_Number.ACTIONNO_SPLITSETS);//2011
            // The cached version and CRC go with the request; the reply's map values under
            // "bankindent" and "volume" become the new cached pair.
            reqHq.GetMarketMenu(CZZSystem.Instance.m_MarketMenuVersion, CZZSystem.Instance.m_MarketMenuCRC, 1, "0", CRequest.ActionNum_MARKETMENU, (short)CSystemAct_Number.ACTIONNO_SPLITSETS);

            await JySessionMgt.SendDataAsync(reqHq.m_sRequestData);
        }

        /// <summary>
        /// The reply arrives off the UI thread, so all parsing and list changes are marshalled to
        /// the dispatcher.
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    async () =>
                    {
                        // Any exception thrown while parsing or saving is caught here and ends
                        // processing of this reply.
                        try
                        {
                            string username = string.Empty;
                            string userid = string.Empty;
                            string reserved = string.Empty;
                            // 对数据进行有效性的检查
                            GarvilixJYAnaParseData pAnaParseData = e.AnaParseData;
                            // 错误检测
                            pAnaParseData.GetErrorNo();
                            // 返回的功能号
                            string strActionNum = pAnaParseData.GetAction();

                            // Replies to other actions are ignored by this control.
                            if (strActionNum == CRequest.ActionNum_MARKETMENU)
                            {
                                pAnaParseData.GetGridValueEX(null, CConstant.RESPONSE_SPLIT);
                                string version = string.Empty;
                                switch (strActionNum)
                                {
                                    case CRequest.ActionNum_MARKETMENU://市场菜单
                                        string strdata = pAnaParseData.GetGridValueToString("grid0", CConstant.RESPONSE_SPLIT);
                                        // With an empty or whitespace grid, the stored version,
                                        // CRC and menu stay as they are, and the list is only
                                        // rebuilt.
                                        if (string.IsNullOrWhiteSpace(strdata) || strdata.Trim().Length < 1)
                                        {
                                            GetCurrentItemSource();
                                            break;
                                        }
                                        version = "bankindent";
                                        // The keys are lowercased before lookup, so "Volume" is
                                        // looked up as "volume".
                                        CZZSystem.Instance.m_MarketMenuVersion = pAnaParseData.GetMapValueByKey(version.ToLower());
                                        version = "Volume";
                                        CZZSystem.Instance.m_MarketMenuCRC = pAnaParseData.GetMapValueByKey(version.ToLower());

                                        // Saving and InitMarket are awaited in turn, so
                                        // GetCurrentItemSource runs only after all three have
                                        // finished.
                                        await CZZSystem.SaveMarketMenuVersion();
                                        await CZZSystem.SaveMarketMenu(strdata);
                                        await CZZSystem.InitMarket();
                                        GetCurrentItemSource();
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                );
        } 

        /// <summary>
        /// 市场菜单变化点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMarketItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Clicks on an empty list are ignored.
                if (m_pBindData.Items == null || m_pBindData.Items.Count < 1)
                {
                    return;
                }

                MarketItem pItem = e.ClickedItem as MarketItem;
                if (pItem == null)
                {
                    return;
                }
                //重选行时候导致序号更改
                int index = this.m_pBindData.GetInsertStarPpos(pItem.UniqueId, false);
                // The clicked item's position is looked up again, because earlier inserts and
                // removals shift row indexes.
                if (index >= this.m_pBindData.Items.Count || index<0)
                {
                    return;
                }

                // Setting a different index raises SelectionChanged, which runs ChangeMarket and
                // sets m_bIsDoneSelectionChanged. Clicking the already-selected row raises
                // nothing, so the click below calls ChangeMarket itself; this lets a second click
                // collapse an open entry.
                this.itemListView.SelectedIndex = index;
                //使用点击事件则添加
                if (!m_bIsDoneSelectionChanged)
                {
                    ChangeMarket(pItem);
                }
                // The flag is reset after every click, so the next click starts clean.
                m_bIsDoneSelectionChanged = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 市场菜单变化选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMarketSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (m_pBindData.Items == null || m_pBindData.Items.Count < 1)
                {
                    return;
                }

                //获取选中的item
                MarketItem pItem = e.AddedItems.FirstOrDefault() as MarketItem;
                // Deselection-only events have no added item and are skipped.
                if (pItem == null)
                {
                    return;
                }

                // Runs for user selection and also for the programmatic index changes made in
                // ChangeMarket and GetCurrentItemSource.
                ChangeMarket(pItem);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 改变当前选中的市场源
        /// </summary>
        /// <param name="pItem"></param>
        private void ChangeMarket(MarketItem pItem)
        {
            //非客户端行情 - 二级市场
            if (!CZZSystem.Instance.IsOutSidePhone && pItem.UniqueId == "4")
            {
                // Applies only when IsOutSidePhone is false and the entry's id is "4"; the menu is
                // left unchanged.
                OnShowLogin(1522);
                return;
            }

            // Tells OnMarketItemClick that this selection has already been handled.
            m_bIsDoneSelectionChanged = true;
            // An entry that is both selected and visible counts as expanded, so choosing it again
            // collapses it.
            if (this.m_pBindData.Items[this.itemListView.SelectedIndex].IsSelect && this.m_pBindData.Items[this.itemListView.SelectedIndex].IsShow == Visibility.Visible)
            {
                //菜单退栈
                if (pItem.LevelIndex < m_nShowLevel)
                {
                    // Example: with m_nShowLevel 3 and an item at level 1, levels 3 and 2 are
                    // removed and m_nShowLevel ends at 1.
                    for (int i = m_nShowLevel; i > pItem.LevelIndex; i--)
                    {
                        this.m_pBindData.RemoveMarketMenu(i);
                        m_nShowLevel--;
                    }
                }
                if (m_nShowLevel == 1)
                {
                    m_MoreThanLevelOne = false;
                }

                // Clearing IsSelect means the next choice of this row expands it again.
                this.m_pBindData.Items[this.itemListView.SelectedIndex].IsSelect = false;
            }
            else
            {
                // Only level-one picks update the stored top-level id, which later drives the
                // default sort.
                if (pItem.LevelIndex == 1)
                {
                    //保存上次选中脉络
                    CZZSystem.Instance.m_nCurrentMarketLevelOneID = pItem.UniqueId;
                }

                //生成下面菜单数据
                MarketGroup pData = new MarketGroup();
                // Loads the selected entry's children into a scratch group only to learn whether
                // any exist; the bound list is not touched.
                pData.GetMarketMenu(this.m_pBindData.Items[this.itemListView.SelectedIndex].UniqueId, 0, pItem.LevelIndex);
                if (m_MoreThanLevelOne)
                {
                    // Open deeper levels are closed first only if the new entry has children or is
                    // at level one; otherwise a leaf is shown without closing its siblings'
                    // levels.
                    if (pData.Items.Count > 0 || pItem.LevelIndex == 1)
                    {
                        //菜单退栈
                        for (int i = m_nShowLevel; i > pItem.LevelIndex; i--)
                        {
                            // These removals do not lower m_nShowLevel; the loop below reuses the
                            // same range to clear the select flags and lower the level count.
                            this.m_pBindData.RemoveMarketMenu(i);
                        }
                        if (m_nShowLevel == 1)
                        {
                            m_MoreThanLevelOne = false;
                        }

                        //修改之前选中的菜单
                        for (int i = m_nShowLevel; i > pItem.LevelIndex; i--)
                        {
                            this.m_pBindData.ChangSelectFlag(i);
                            m_nShowLevel--;
                        }

                        if (pItem.LevelIndex == 1)
                        {
                            this.m_pBindData.ChangSelectFlag(1);
                        }
                    }
                }

                // Leaves never get IsSelect, so choosing one again does not go into the collapse
                // branch.
                if (pData.Items.Count > 0)
                {
                    this.m_pBindData.Items[this.itemListView.SelectedIndex].IsSelect = true;
                }
                this.m_pBindData.Items[this.itemListView.SelectedIndex].IsShow = Visibility.Visible;
                int nCur = this.m_pBindData.Items.Count;
                // Inserts the entry's children into the bound list after the selected row;
                // comparing with nCur tells whether anything was added.
                this.m_pBindData.GetMarketMenu(pItem.UniqueId, this.itemListView.SelectedIndex, pItem.LevelIndex);

                //如果菜单数量没变化则为最底层
                if (this.m_pBindData.Items.Count == nCur)
                {
                    // Sort settings and the current market id change only when a handler is
                    // attached.
                    if (this.OnChangeMarket != null)
                    {
                        if (string.IsNullOrWhiteSpace(pItem.OtherCondition))
                        {
                            // With no OtherCondition, top-level ids "4", "12", "1", "2" and "7"
                            // sort by index 9 and all others by index 0, all with direction "1".
                            if (CZZSystem.Instance.m_nCurrentMarketLevelOneID == "4" || CZZSystem.Instance.m_nCurrentMarketLevelOneID == "12" || CZZSystem.Instance.m_nCurrentMarketLevelOneID == "1" || CZZSystem.Instance.m_nCurrentMarketLevelOneID == "2")
                            {
                                CZZSystem.Instance.m_nCurrentSortIndex = 9;
                                CZZSystem.Instance.m_nCurrentSortDirection = "1";
                            }
                            else if (CZZSystem.Instance.m_nCurrentMarketLevelOneID == "7")
                            {
                                CZZSystem.Instance.m_nCurrentSortIndex = 9;
                                CZZSystem.Instance.m_nCurrentSortDirection = "1";
                            }
                            else
                            {
                                CZZSystem.Instance.m_nCurrentSortIndex = 0;
                                CZZSystem.Instance.m_nCurrentSortDirection = "1";
                            }
                        }
                        else
                        {
                            int nSortParam = 9;
                            string nSortDirection = string.Empty;
                            // An unparsable value becomes -1 and falls back to index 7, direction
                            // "1".
                            int nSortTrans = GarvilixConverter.StringToInt32(pItem.OtherCondition, -1);
                            if (nSortTrans < 0)
                            {
                                nSortParam = 7;
                                nSortDirection = "1";
                            }
                            else
                            {
                                // The value packs the sort column and direction: "5" gives index 2
                                // and direction "1"; "4" gives index 2 and direction "0".
                                nSortParam = nSortTrans / 2;
                                nSortDirection = (nSortTrans % 2).ToString();
                            }

                            CZZSystem.Instance.m_nCurrentSortIndex = nSortParam;
                            CZZSystem.Instance.m_nCurrentSortDirection = nSortDirection;
                        }
                        //生成对应市场行情
                        this.OnChangeMarket(pItem.MarketName, pItem.MarketActionNum, pItem.NextReqParameter);

                        // Set after the event is raised, so handlers still see the previous market
                        // id.
                        CZZSystem.Instance.m_nCurrentMarketId = pItem.UniqueId;
                    }
                }

                // Counts up on every expansion, leaves included.
                m_nShowLevel++;
                m_MoreThanLevelOne = true;

                //有下层菜单时跳转选中
                if (pData.Items.Count > 0)
                {
                    // Moving to the first child raises SelectionChanged again, so expansion
                    // repeats down the first children while entries have children.
                    itemListView.SelectedIndex = itemListView.SelectedIndex + 1;
                }
            }

            // Scrolling is queued on the dispatcher so it runs after the inserted rows have been
            // laid out.
            Window.Current.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
            {
                this.itemListView.UpdateLayout();
                this.itemListView.ScrollIntoView(this.itemListView.SelectedItem);

            });
        }

        /// <summary>
        /// Restores the saved menu path. The ids from GetSelectMarketMenu are walked from last to
        /// first, and each is passed to GetMarketMenu at the row position found for the next id.
        /// </summary>
        private void GetCurrentItemSource()
        {
            m_bNeedDoSelectionChanged = false;
            m_nShowLevel = 0;
            List<string> marketArray = CZZSystem.GetSelectMarketMenu();

            int indent = 0;
            int nSelectIndex = -1;
            for (int i = 0; i < marketArray.Count; i++)
            {
                m_nShowLevel++;
                // Example with ids [a, b, c]: c is loaded at position 0 as level 0, then b at c's
                // found position of b, then a; m_nShowLevel ends at 3.
                this.m_pBindData.GetMarketMenu(marketArray[marketArray.Count - 1 - i], indent, i);

                if (i == marketArray.Count - 1)
                {
                    // At the deepest level, the row to select is the one for the stored current
                    // market id.
                    nSelectIndex = this.m_pBindData.GetInsertStarPpos(CZZSystem.Instance.m_nCurrentMarketId,false);
                }
                else
                {
                    // GetInsertStarPpos is called here with true, unlike the selection lookups,
                    // which pass false.
                    indent = this.m_pBindData.GetInsertStarPpos(marketArray[marketArray.Count - 2 - i], true);
                }
            }

            // Selection is applied on a later dispatcher pass, after all levels have been
            // inserted.
            Window.Current.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                delegate
                {
                    this.itemListView.SelectedIndex = nSelectIndex;

                    // With more than one restored level, ChangeMarket later closes the open levels
                    // before expanding another branch.
                    if (m_nShowLevel > 1)
                    {
                        m_MoreThanLevelOne = true;
                    }

                    m_bNeedDoSelectionChanged = true;
                }
            );
        }
    }
}
