/*
 * Drives an information-center page: a list of sections, the items of the chosen section, and each
 * item's text. Every fetch is a type-2003 request built by GarvilixReqJyBuild and sent through the
 * shared JySessionMgt. Replies arrive asynchronously in OnRecvData, which LoadState subscribes and
 * SaveState removes. Selection handlers store the clicked section or item in fields before
 * sending, and OnRecvData reads those fields to decide where a reply goes, so they must not change
 * between a request and its reply. The reply's direction value picks the target: 0 fills one
 * item's text, and 1 builds section rows or a section's item list.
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
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Pages.Base;
using Windows.UI.ViewManagement;
using ALNOVIK.Garvilix.UI.Common;
using System.Runtime.CompilerServices;

// “基本页”项模板在 http://go.microsoft.com/fwlink/?LinkId=234237 上提供

namespace ALNOVIK.Garvilix.UI.Pages
{
    /// <summary>
    /// 显示模型项集合的页。
    /// </summary>
    public sealed partial class GarvilixInfoCenterPage : GarvilixCommonPage
    {
        /// <summary>
        /// Its Items collection is the one bound to the view in LoadState, so rows inserted or
        /// cleared here show up directly.
        /// </summary>
        private InfoItemGroup infoGroup;
        /// <summary>
        /// This is the section whose children or items were last requested. OnRecvData uses its
        /// position, Deep and Level to place replies, and null means top level.
        /// </summary>
        private InfoSection CurInfoSection;
        /// <summary>
        /// Target of a direction-0 reply; OnRecvData writes Title and Content into it.
        /// </summary>
        private InfoItem CurInfoItem;//记录当前点击的内容栏
        /// <summary>
        /// When false, the next direction-1 reply clears the whole list instead of inserting into
        /// it. Only the branch for an already selected section sets it false.
        /// </summary>
        private bool m_bNeedInsert = true;

        public GarvilixInfoCenterPage()
        {
            this.InitializeComponent();
            this.infoGroup = new InfoItemGroup();

            // Registers this page with the app bar manager and adds the default info-center top
            // bar, routing its clicks to OnBottomBarClick.
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.ZST_APPBARID_DEFAULT_INFOCENTER, OnBottomBarClick, null);
        }

        /// <summary>
        /// 使用在导航过程中传递的内容填充页。在从以前的会话
        /// 重新创建页时，也会提供任何已保存状态。
        /// </summary>
        /// <param name="navigationParameter">最初请求此页时传递给
        /// <see cref="Frame.Navigate(Type, Object)"/> 的参数值。
        /// </param>
        /// <param name="pageState">此页在以前会话期间保留的
        /// 状态的字典。首次访问页面时为 null。</param>
        protected async override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            this.DefaultViewModel["SplitTitle"] = "资讯中心";
            this.DefaultViewModel["Items"] = this.infoGroup.Items;

            // Subscribed before the first request is sent, so its reply has a handler.
            this.JySessionMgt.DataRecieved += new AsyncJySessionEventHandler(OnRecvData);

            GarvilixReqJyBuild reqBuild = new GarvilixReqJyBuild((short)2003);

            // Every request on this page uses this call shape and changes only the third argument:
            // empty here, or a section's HsString or Index, or an item's Index. OnRecvData ignores
            // replies whose action is not "80", the same value passed here.
            reqBuild.GetRealAnalysisInfo(0, 15, "", 15, "0", "80", (short)2003);
            bool bSend = await this.JySessionMgt.SendDataAsync(reqBuild.m_sRequestData);
        }

        #region Register
        /// <summary>
        /// 保留对应用程序所做的任何基本页特定的更改。
        /// </summary>
        /// <param name="pageState">要使用可序列化状态填充的空字典。</param>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            // Removing a new delegate instance still detaches the LoadState handler, because
            // delegates compare equal by target and method.
            this.JySessionMgt.DataRecieved -= new AsyncJySessionEventHandler(OnRecvData);
        }
        #endregion

        /// <summary>
        /// 确定是否应使用逻辑页导航。
        /// </summary>
        /// <param name="viewState">请求的应用程序视图状态。</param>
        /// <returns>如果应使用逻辑页导航，则为 True。</returns>
        private bool UsingLogicalPageNavigation(ApplicationViewState? viewState = null)
        {
            // 默认从当前视图状态确定值，但是，如果指定了请求的视图状态，则使用它。
            viewState = viewState ?? Windows.UI.ViewManagement.ApplicationView.Value;
            // 最大化视图使用与其他视图不同的逻辑页导航方法。
            return viewState == ApplicationViewState.Snapped;
        }

        /// <summary>
        /// Handles a click in the section list, either reopening an already expanded section or
        /// asking for the children or items of a new one.
        /// </summary>
        private async void ItemListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.infoGroup.Items == null || this.infoGroup.Items.Count < 1)
            {
                return;
            }
            // Only the first newly selected row is used; a pure deselection leaves AddedItems
            // empty and stops here.
            this.CurInfoSection = e.AddedItems.FirstOrDefault() as InfoSection;
            if (this.CurInfoSection == null)
            {
                return;
            }
            GarvilixReqJyBuild reqBuild = new GarvilixReqJyBuild((short)2003);
            // OnRecvData sets Selected on a section once its children are inserted beneath it, so
            // a second click on it takes this branch.
            if (this.CurInfoSection.Selected)
            {
                // Asks by HsString. With CurInfoSection cleared and m_bNeedInsert false, the
                // direction-1 reply wipes the list and rebuilds it from index 0 as top-level rows.
                reqBuild.GetRealAnalysisInfo(0, 15, this.CurInfoSection.HsString, 15, "0", "80", (short)2003);
                this.CurInfoSection = null;
                this.m_bNeedInsert = false;
                await this.JySessionMgt.SendDataAsync(reqBuild.m_sRequestData);
            }
            else
            {
                // Asks by the section's own Index. The reply either inserts child rows directly
                // after this section or, for leaf rows, fills this section's Items.
                reqBuild.GetRealAnalysisInfo(0, 15, this.CurInfoSection.Index, 15, "0", "80", (short)2003);
                this.m_bNeedInsert = true;
                // In the snapped layout only one pane shows, so the visual state is recomputed and
                // DetermineVisualState can switch to the detail state.
                if (UsingLogicalPageNavigation())
                {
                    this.InvalidateVisualState();
                }
                await this.JySessionMgt.SendDataAsync(reqBuild.m_sRequestData);
            }
        }

        /// <summary>
        /// Requests text only for items that have none yet, so revisiting a loaded item sends
        /// nothing.
        /// </summary>
        private async void ContentItemListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CurInfoItem = e.AddedItems.FirstOrDefault() as InfoItem;
            if (CurInfoItem == null || !string.IsNullOrWhiteSpace(CurInfoItem.Content))
            {
                return;//说明已经有值
            }
            // Keeps the vertical grid on the same row as the list;
            // VerticalGridView_SelectionChanged copies the index the other way.
            this.itemVerticalGridView.SelectedIndex = this.contentListView.SelectedIndex;
            GarvilixReqJyBuild reqBuild = new GarvilixReqJyBuild((short)2003);
            // The reply comes back with direction 0 and is written into CurInfoItem, so that field
            // must still point at this item when it arrives.
            reqBuild.GetRealAnalysisInfo(0, 15, CurInfoItem.Index, 15, "0", "80", (short)2003);
            await this.JySessionMgt.SendDataAsync(reqBuild.m_sRequestData);
        }

        private void VerticalGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting the list's index can in turn raise ContentItemListView_SelectionChanged and
            // its text request.
            this.contentListView.SelectedIndex = this.itemVerticalGridView.SelectedIndex;
        }

        #region PageHeader
        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            base.GoBack(sender, e);
        }
        #endregion

        protected override String DetermineVisualState(ApplicationViewState viewState)
        {
            //更新 back 按钮和页面标题
            var logicalPageBack = this.UsingLogicalPageNavigation(viewState) && this.itemListView.SelectedItem != null;
            // Back is enabled either for a logical step (snapped with a section selected) or for
            // real frame history.
            var physicalPageBack = this.Frame != null && this.Frame.CanGoBack;
            this.DefaultViewModel["CanGoBack"] = logicalPageBack || physicalPageBack;

            // Filled and full-screen landscape are split by window width alone. A window 1366
            // pixels or wider gets "FullScreenLandscapeOrWide"; one 1024 pixels wide gets
            // "FilledOrNarrow".
            if (viewState == ApplicationViewState.Filled || viewState == ApplicationViewState.FullScreenLandscape)
            {
                var viewWidth = Window.Current.Bounds.Width;
                if (viewWidth >= 1366)
                {
                    return "FullScreenLandscapeOrWide";
                }
                return "FilledOrNarrow";
            }

            var defaultStateName = base.DetermineVisualState(viewState);
            // Other states use the base name, with "_Detail" appended when a section is selected
            // in the snapped view.
            return logicalPageBack ? defaultStateName + "_Detail" : defaultStateName;
        }

        /// <summary>
        /// Picks a layout from the view state and, outside filled and snapped, from display
        /// orientation. Both landscape orientations map to "Fill" and both portrait ones to
        /// "VerticalScreen"; any other orientation leaves the state as it was.
        /// </summary>
        protected async override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            switch (Windows.UI.ViewManagement.ApplicationView.Value)
            {
                case ApplicationViewState.Filled:
                    VisualStateManager.GoToState(this, "Fill", false);
                    break;
                case ApplicationViewState.Snapped:
                    VisualStateManager.GoToState(this, "Snapped", false);
                    break;
                default:
                    switch (Windows.Graphics.Display.DisplayProperties.CurrentOrientation)
                    {
                        case Windows.Graphics.Display.DisplayOrientations.Landscape:
                            VisualStateManager.GoToState(this, "Fill", false);
                            break;
                        case Windows.Graphics.Display.DisplayOrientations.LandscapeFlipped:
                            VisualStateManager.GoToState(this, "Fill", false);
                            break;
                        case Windows.Graphics.Display.DisplayOrientations.Portrait:
                            VisualStateManager.GoToState(this, "VerticalScreen", false);
                            break;
                        case Windows.Graphics.Display.DisplayOrientations.PortraitFlipped:
                            VisualStateManager.GoToState(this, "VerticalScreen", false);
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

        #region “接收数据”函数
        protected void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // The update changes bound collections and controls, so it is queued on the page's
            // dispatcher. The returned operation is discarded, so this handler returns before the
            // update runs.
            var _ = this.Dispatcher.RunAsync(
                Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    try
                    {
                        GarvilixJYAnaParseData parseData = e.AnaParseData;
                        // The error number doubles as the row count for the loops below; a
                        // negative value is treated as an error.
                        int iCount = parseData.GetErrorNo();
                        string action = parseData.GetAction();
                        int Direction = parseData.GetIntValue(CGarvilixRequestParamID.GarvilixDirection, 0);
                        // Replies to other actions on the shared session are skipped.
                        if (action != "80")
                        {
                            return;
                        }
                        // Either a negative count or any error text shows a toast with that text
                        // and stops.
                        if (iCount < 0 || !string.IsNullOrWhiteSpace(parseData.GetErrorMessage()))
                        {
                            var nullPhoneMessage = new NotificationsExtensions.SelberelToastMessageDialog();
                            nullPhoneMessage.Show(GarvilixErroMessage.NullPhoneTitle, parseData.GetErrorMessage());
                            return;
                        }
                        int ContentIndex = InfoItemGroup.ContentIndex;
                        int IdIndex = InfoItemGroup.IdIndex;
                        int ChildIndex = InfoItemGroup.ChildIndex;
                        switch (Direction)
                        {
                            // When the reply has a non-blank "title" entry, the title is replaced
                            // and the grid is joined with GetGridValueToStringEx. Otherwise only
                            // Content is set, using GetGridValueToString.
                            case 0:
                                {
                                    if (!string.IsNullOrWhiteSpace(parseData.GetMapValueByKey("title")))
                                    {
                                        this.CurInfoItem.Title = parseData.GetMapValueByKey("title");
                                        this.CurInfoItem.Content = parseData.GetGridValueToStringEx(string.Empty, "|");
                                    }
                                    else
                                    {
                                        this.CurInfoItem.Content = parseData.GetGridValueToString(string.Empty, "|");
                                    }
                                }
                                break;
                            case 1:
                                {
                                    if (!this.m_bNeedInsert)
                                    {
                                        this.infoGroup.Items.Clear();
                                    }
                                    ObservableCollection<InfoSection> addGroup = this.infoGroup.Items;
                                    List<string[]> argvs = parseData.GetGridValue(null, "|");
                                    InfoSection infoSection = null;

                                    // The first row's child column decides the shape of the whole
                                    // reply. "1" means section rows to insert into the list;
                                    // anything else means leaf items for CurInfoSection.
                                    if (argvs[0][ChildIndex] == "1")
                                    {
                                        int index = 0;
                                        if (CurInfoSection == null)
                                        {
                                            index = 0;
                                        }
                                        else
                                        {
                                            // Children go right after their parent. If
                                            // CurInfoSection is not in the list, IndexOf gives -1,
                                            // index becomes 0 and the rows are formatted as top
                                            // level.
                                            index = this.infoGroup.Items.IndexOf(CurInfoSection) + 1;
                                        }

                                        int range = index;
                                        for (int i = 0; i < iCount; i++)
                                        {
                                            InfoSection childItem = new InfoSection();

                                            // Example: a parent at Deep 1 with Level "2." gives
                                            // its second child (i = 1) Deep 2, Level "2.2." and a
                                            // title of eight spaces followed by "  ∟  2.2." and
                                            // the row text.
                                            if (index > 0)
                                            {
                                                childItem.Deep = CurInfoSection.Deep + 1;
                                                string empty = "";
                                                for (int j = 0; j < childItem.Deep; j++)
                                                {
                                                    empty = empty + "    ";
                                                    if (j == childItem.Deep - 1)
                                                    {
                                                        empty = empty + "  ∟  " + CurInfoSection.Level + (i + 1) + "." + argvs[i][ContentIndex];
                                                    }
                                                }
                                                childItem.Title = empty;
                                                childItem.Level = CurInfoSection.Level + (i + 1) + ".";
                                                // Children share the parent's HsString. The row
                                                // selected in the section list is then flagged
                                                // Selected, so the next click on it takes the
                                                // HsString branch of ItemListView_SelectionChanged.
                                                childItem.HsString = CurInfoSection.HsString;
                                                ((InfoItem)this.infoGroup.Items[itemListView.SelectedIndex]).Selected = true;
                                            }
                                            else
                                            {
                                                // Top-level rows are numbered from 1; for example,
                                                // the third row becomes "3." plus its text, with
                                                // Level "3.".
                                                childItem.Title = (i + 1) + "." + argvs[i][ContentIndex];
                                                childItem.Deep = 1;
                                                childItem.Level = (i + 1) + ".";
                                                childItem.HsString = "";
                                            }
                                            childItem.Index = argvs[i][IdIndex];
                                            childItem.Content = argvs[i][ContentIndex];
                                            // range starts at index and grows by one each pass, so
                                            // rows keep the reply's order below the parent.
                                            addGroup.Insert(range, childItem);
                                            range++;
                                        }
                                        // Outside the snapped layout, the current position moves
                                        // to index, the first inserted row.
                                        if (!UsingLogicalPageNavigation() && this.itemsViewSource.View != null)
                                        {
                                            this.itemsViewSource.View.MoveCurrentToPosition(index);
                                        }
                                    }
                                    else
                                    {
                                        // Leaf items need a target section; without one the reply
                                        // is dropped, after any Clear above has already run.
                                        if (this.CurInfoSection == null)
                                        {
                                            return;
                                        }
                                        // Items are replaced rather than appended, so a repeated
                                        // request does not duplicate them.
                                        this.CurInfoSection.Items.Clear();
                                        int contentIndex = 0;
                                        for (int i = 0; i < iCount; i++)
                                        {
                                            infoSection = new InfoSection();
                                            infoSection.Title = argvs[i][ContentIndex];
                                            infoSection.Index = argvs[i][IdIndex];
                                            this.CurInfoSection.Items.Add(infoSection);
                                        }

                                        // Selecting the first item raises
                                        // ContentItemListView_SelectionChanged, which then
                                        // requests that item's text.
                                        if (!UsingLogicalPageNavigation() && contentListView.Items.Count > 0)
                                        {
                                            contentListView.SelectedIndex = contentIndex;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from parsing or indexing, such as fewer rows than the
                        // count, ends the update here without a message.
                        string error = ex.ToString();
                    }
                });
        }
        #endregion
    }
}
