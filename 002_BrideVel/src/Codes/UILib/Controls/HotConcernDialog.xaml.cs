/*
 * Shows a grid of hot-concern items that the user can drill into level by level, with each level's
 * state kept as an entry in the shared DataSourceCollentions._instance.Items stack. The
 * constructor loads the first rows, subscribes to session data and restores paging, breadcrumb and
 * selection from the top stack entry. Clicking an item rewrites the top entry with that choice and
 * requests the first page of the child level. A matching response reloads the grid and pushes a
 * new entry. GoBack and the breadcrumb buttons pop entries and restore an earlier level, and
 * GoBack on the last entry raises Closed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Pages.Base;

namespace ALNOVIK.Garvilix.UI.Controls
{
    public sealed partial class HotConcernDialog : GarvilixJyBasePage
    {
        /// <summary>
        /// Backing delegate for the Closed event; GoBack invokes it directly instead of going
        /// through the event.
        /// </summary>
        private AsyncPopupEventHandler closedHandler;

        /// <summary>
        /// The constructor binds this group's Items to the view model once, so later ReadData calls
        /// refill this same group instead of replacing it.
        /// </summary>
        private HotConcernGroup pItemGroup;
        /// <summary>
        /// Breadcrumb text in which every segment is followed by "|", e.g. "A|B|". SetTitle appends
        /// to it, so callers that restore a saved collection reset it to empty first.
        /// </summary>
        public string m_SubTitle = string.Empty;

        public event AsyncPopupEventHandler Closed
        {
            // Lock-free subscribe: it combines the handler with the current delegate and stores
            // the result only if the field still holds the value it read, otherwise it retries
            // with the newer value, so concurrent subscriptions are not lost.
            add
            {
                AsyncPopupEventHandler i;
                AsyncPopupEventHandler j = this.closedHandler;
                do
                {
                    i = j;
                    AsyncPopupEventHandler value2 = (AsyncPopupEventHandler)Delegate.Combine(i, value);
                    j = Interlocked.CompareExchange<AsyncPopupEventHandler>(ref this.closedHandler, value2, i);
                }
                while (j != i);
            }
            // Lock-free unsubscribe using the same compare-and-retry loop as add.
            remove
            {
                AsyncPopupEventHandler i;
                AsyncPopupEventHandler j = this.closedHandler;
                do
                {
                    i = j;
                    AsyncPopupEventHandler value2 = (AsyncPopupEventHandler)Delegate.Remove(i, value);
                    j = Interlocked.CompareExchange<AsyncPopupEventHandler>(ref this.closedHandler, value2, i);
                }
                while (j != i);
            }
        }

        public HotConcernDialog(List<string[]> ayGrid)
        {
            this.InitializeComponent();
            // Fits the layout root to the window, taking the root's own top and bottom margins off
            // the height.
            this.LayoutRoot.Width = Windows.UI.Xaml.Window.Current.Bounds.Width;
            this.LayoutRoot.Height = Windows.UI.Xaml.Window.Current.Bounds.Height - this.LayoutRoot.Margin.Top - this.LayoutRoot.Margin.Bottom;
            pItemGroup = new HotConcernGroup();
            pItemGroup.ReadData(ayGrid);
            this.DefaultViewModel["Items"] = pItemGroup.Items;
            
            // Removed again in GoBack on close and in OnUserControlUnloaded.
            this.JySessionMgt.DataRecieved += new AsyncJySessionEventHandler(this.OnRecvData);
            // Default start position, used when the stack is empty.
            this.m_nReqStartPos = 0x1;
            int num = DataSourceCollentions._instance.Items.Count - 1;
            // With an empty stack the grid keeps the rows passed in, and title, page text and
            // selection are left unset.
            if (num < 0)
            {
                return;
            }
            // Restores the view from the top stack entry.
            this.SetShowPage(DataSourceCollentions._instance.Items[num].PageMsg);
            this.SetTitle(DataSourceCollentions._instance.Items[num].SubTitleCollection);
            this.SetSelectIndex();
            this.m_nReqStartPos = DataSourceCollentions._instance.Items[num].ReqStartPos;
            this.m_nMaxCount = DataSourceCollentions._instance.Items[num].MaxCount;
            this.m_PreHsString = DataSourceCollentions._instance.Items[num].PreHsString;
          
        }

        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Runs on the UI dispatcher because the handler updates controls and the view-model
            // group.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    GarvilixJYAnaParseData garvilixJYAnaParseData = e.AnaParseData;
                    int num = garvilixJYAnaParseData.GetErrorNo();
                    string value = garvilixJYAnaParseData.GetAction();
                    int num2 = garvilixJYAnaParseData.GetIntValue(CGarvilixRequestParamID.GarvilixDirection, 0);
                    // Only action "80" responses are handled, which is the action ReqData sends.
                    if (value != "80")
                    {
                        return;
                    }
                    // A negative error number or any non-blank error message shows a toast and
                    // leaves the grid as it is.
                    if (num < 0 || !string.IsNullOrWhiteSpace(garvilixJYAnaParseData.GetErrorMessage()))
                    {
                        NotificationsExtensions.SelberelToastMessageDialog selberelToastMessageDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                        selberelToastMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, garvilixJYAnaParseData.GetErrorMessage());
                        return;
                    }
                    int num3 = num2;
                    // Only direction 1 responses reload the grid.
                    if (num3 != 1)
                    {
                        return;
                    }
                    List<string[]> list = garvilixJYAnaParseData.GetGridValue(null, "|");
                    if (list == null)
                    {
                        return;
                    }
                    this.pItemGroup.ReadData(list);
                    // Takes the total from the response's "maxcount" entry, with 0 as the
                    // converter's fallback argument. SetShowPage("") then recomputes the page text
                    // from it and the current start position.
                    this.m_nMaxCount = GarvilixConverter.StringToInt32(garvilixJYAnaParseData.GetMapValueByKey("maxcount"), 0);
                    this.SetShowPage("");
                    // Pushes a new level entry that captures this page's rows, paging state and
                    // page text. The paging handlers also land here after calling
                    // DataSourceCollentions.DelCounter.
                    DataSourceItem dataSourceItem = new DataSourceItem();
                    dataSourceItem.ReqStartPos = this.m_nReqStartPos;
                    dataSourceItem.MaxCount = this.m_nMaxCount;
                    dataSourceItem.PreHsString = this.m_PreHsString;
                    dataSourceItem.SourceData = list;
                    // The parent title is the SubTitle that OnGridViewItemClick wrote into the
                    // previous top entry. If the stack is empty this index throws and the catch
                    // below discards the exception.
                    dataSourceItem.FatherTitle = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].SubTitle;
                    dataSourceItem.SubTitleCollection = this.m_SubTitle;
                    dataSourceItem.PageMsg = this.PageCountShow.Text;
                    DataSourceCollentions._instance.Items.Add(dataSourceItem);
                }
                catch (Exception ex)
                {
                    // Any exception is discarded, so a failed response leaves the view unchanged.
                    ex.ToString();
                }
            });
        }
        private async void OnGridViewItemClick(object sender, ItemClickEventArgs e)
        {
            // Ignores clicks while the grid has no items.
            if (this.itemGridView.Items == null || this.itemGridView.Items.Count < 1)
            {
                return;
            }
            HotConcernItem pItem = e.ClickedItem as HotConcernItem;
            if (pItem == null)
            {
                return;
            }
            // Copies the top entry but records the clicked item's title, grid index and next key,
            // then replaces the top entry with it. The top entry therefore remembers which choice
            // was made at this level, and GoBack can reselect it.
            DataSourceItem datasouceitem = new DataSourceItem();
            datasouceitem.ReqStartPos = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].ReqStartPos;
            datasouceitem.MaxCount = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].MaxCount;
            datasouceitem.PreHsString = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].PreHsString;
            datasouceitem.SourceData = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].SourceData;
            datasouceitem.FatherTitle = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].FatherTitle;
            datasouceitem.PageMsg = DataSourceCollentions._instance.Items[DataSourceCollentions._instance.Items.Count - 1].PageMsg;
            datasouceitem.SubTitle = pItem.ShowContent;
            // Index is found by reference in pItemGroup.Items, or -1 if the item is not there.
            datasouceitem.SelectedIndex = GetSelectedIndex(pItem);
            datasouceitem.HsString = pItem.NextHsString;
            datasouceitem.SubTitleCollection = this.m_SubTitle;
            DataSourceCollentions._instance.Items.RemoveAt(DataSourceCollentions._instance.Items.Count - 1);
            DataSourceCollentions._instance.Items.Add(datasouceitem);
            this.SetTitle(pItem.ShowContent);
            // The child level starts at its first page and is keyed by the clicked item's
            // NextHsString.
            this.m_nReqStartPos = 1;
            this.m_PreHsString = pItem.NextHsString;
            await this.ReqData();
        }

        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            // With at most one entry left, going back closes the dialog. When Closed has a
            // subscriber, it removes the last entry, unsubscribes and raises Closed with
            // PopupEmpty. SaveCounterEx runs in either case.
            if (DataSourceCollentions._instance.Items.Count <= 1)
            {
                if (this.closedHandler != null)
                {
                    DataSourceCollentions._instance.Items.RemoveAt(0);
                    this.JySessionMgt.DataRecieved -= new AsyncJySessionEventHandler(this.OnRecvData);
                    this.closedHandler(this, AsyncPopupEventArgs.PopupEmpty);
                }
                DataSourceCollentions.SaveCounterEx();
                return;
            }
            // Pops the current level and restores the one below it: base data, rows, breadcrumb,
            // page text, selection and paging fields.
            int num = DataSourceCollentions._instance.Items.Count;
            DataSourceCollentions._instance.Items.RemoveAt(num - 1);
            num = DataSourceCollentions._instance.Items.Count - 1;
            base.SetData(DataSourceCollentions._instance.Items[num]);
            this.pItemGroup.ReadData((List<string[]>)DataSourceCollentions._instance.Items[num].SourceData);
            // Cleared because SetTitle appends to it.
            this.m_SubTitle = string.Empty;
            this.SetTitle(DataSourceCollentions._instance.Items[num].SubTitleCollection);
            this.SetShowPage(DataSourceCollentions._instance.Items[num].PageMsg);
            this.SetSelectIndex();
            this.m_nReqStartPos = DataSourceCollentions._instance.Items[num].ReqStartPos;
            this.m_nMaxCount = DataSourceCollentions._instance.Items[num].MaxCount;
            this.m_PreHsString = DataSourceCollentions._instance.Items[num].PreHsString;
            
        }
        /// <summary>
        /// Builds request 2003 for action "80" from the current start position, page size (passed
        /// twice) and parent key, then sends it. The reply arrives through OnRecvData.
        /// </summary>
        private async Task ReqData()
        {
            GarvilixReqJyBuild garvilixReqJyBuild = new GarvilixReqJyBuild(2003);
            garvilixReqJyBuild.GetHotConcernAnalysisInfo(this.m_nReqStartPos, this.m_nReqNum, this.m_PreHsString, this.m_nReqNum, "0", "80", 2003);
            await this.JySessionMgt.SendDataAsync(garvilixReqJyBuild.m_sRequestData);
        }

        /// <summary>
        /// Appends strValue and "|" to the breadcrumb, splits it while dropping empty segments, and
        /// rebuilds the title row. Each segment becomes a button tagged with its index, with
        /// "--&gt;" separators between buttons, and the last button is disabled as the current
        /// level. E.g. "A|" plus "B" gives "A|B|", which shows A --&gt; B with B disabled.
        /// </summary>
        private void SetTitle(string strValue)
        {
            this.m_SubTitle = this.m_SubTitle + strValue + "|";
            string[] array = this.m_SubTitle.Split(new string[]
            {
                "|"
            }, StringSplitOptions.RemoveEmptyEntries);
            // Detaches the old panel before the new one is built.
            this.pageTitleScrollViewer.Content = null;
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Windows.UI.Xaml.Controls.Orientation.Horizontal;
            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0)
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.FontSize = 40.0;
                    textBlock.Text = "-->";
                    textBlock.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Bottom;
                    textBlock.Margin = new Thickness(0.0, 0.0, 0.0, 30.0);
                    stackPanel.Children.Add(textBlock);
                }
                Button button = new Button();
                button.Content = array[i];
                button.FontSize = 40.0;
                button.BorderThickness = new Thickness(0.0);
                button.Margin = new Thickness(0.0, 0.0, 15.0, 20.0);
                button.Tag = i;
                button.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Bottom;
                button.Style = (Windows.UI.Xaml.Application.Current.Resources["PressButton"] as Windows.UI.Xaml.Style);
                // Breadcrumb taps are handled by OnSelectMarketLevel, which matches on the button
                // text rather than the Tag.
                button.Tapped += new TappedEventHandler(this.OnSelectMarketLevel);
                if (i == array.Length - 1)
                {
                    button.IsEnabled = false;
                }
                stackPanel.Children.Add(button);
            }
            this.pageTitleScrollViewer.Content = stackPanel;
        }

        private async void OnPreButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Steps back one page. If that goes below 1, the step is undone and a first-page toast
            // is shown. E.g. start 1 with page size 10 gives -9, which is restored to 1.
            this.m_nReqStartPos -= this.m_nReqNum;
            if (this.m_nReqStartPos < 1.0)
            {
                this.m_nReqStartPos += this.m_nReqNum;
                NotificationsExtensions.SelberelToastMessageDialog selberelToastMessageDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                selberelToastMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsFirstPage);
                return;
            }
            DataSourceCollentions.DelCounter();
            await this.ReqData();
        }

        private async void OnNextButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Steps forward one page. Past m_nMaxCount the step is undone and a last-page toast is
            // shown. E.g. start 21, size 10, max 25 gives 31 > 25, so the start goes back to 21.
            this.m_nReqStartPos += this.m_nReqNum;
            if (this.m_nReqStartPos > this.m_nMaxCount)
            {
                this.m_nReqStartPos -= this.m_nReqNum;
                NotificationsExtensions.SelberelToastMessageDialog selberelToastMessageDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                selberelToastMessageDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.IsLastPage);
                return;
            }
            DataSourceCollentions.DelCounter();
            await this.ReqData();
        }

        /// <summary>
        /// A non-blank argument is shown as is (saved page text). Otherwise the text is built as
        /// "第current/total页", with total from Math.Ceiling(m_nMaxCount / m_nReqNum).
        /// </summary>
        private void SetShowPage(string strValue = "")
        {
            if (!string.IsNullOrWhiteSpace(strValue))
            {
                this.PageCountShow.Text = strValue;
                return;
            }
            strValue = "";
            // With no total the method returns here without touching PageCountShow, so the
            // previous text stays.
            if (this.m_nMaxCount < 1.0)
            {
                strValue = "";
                return;
            }
            double num = Math.Ceiling(this.m_nMaxCount / this.m_nReqNum);
            double num2;
            if (this.m_nReqStartPos == 1.0)
            {
                num2 = 1.0;
                strValue = "第1/" + num + "页";
            }
            else
            {
                // Current page is the ceiling of start divided by page size, computed as a double.
                // E.g. start 11 and size 10 give ceiling(1.1) = 2.
                num2 = Math.Ceiling(GarvilixConverter.StringToDouble(this.m_nReqStartPos.ToString(), 0.0) / this.m_nReqNum);
                strValue = string.Concat(new object[]
                {
                    "第",
                    num2,
                    "/",
                    num,
                    "页"
                });
            }
            PageCountShow.Text = strValue;
        }
        /// <summary>
        /// Selects the grid index saved in the top stack entry, and does nothing when the stack is
        /// empty.
        /// </summary>
        private void SetSelectIndex()
        {
            int num = DataSourceCollentions._instance.Items.Count - 1;
            if (num < 0)
            {
                return;
            }
            this.itemGridView.SelectedIndex = DataSourceCollentions._instance.Items[num].SelectedIndex;
        }
        /// <summary>
        /// Returns the item's position by reference equality, or -1 for a null item, no group or no
        /// match.
        /// </summary>
        private int GetSelectedIndex(HotConcernItem pItem)
        {
            if (pItem == null || this.pItemGroup == null)
            {
                return -1;
            }
            for (int i = 0; i < this.pItemGroup.Items.Count; i++)
            {
                if (pItem == this.pItemGroup.Items[i])
                {
                    return i;
                }
            }
            return -1;
        }

        private void OnUserControlUnloaded(object sender, RoutedEventArgs e)
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            this.JySessionMgt.DataRecieved -= new AsyncJySessionEventHandler(this.OnRecvData);
        }

        /// <summary>
        /// Walks the stack from the top and removes entries until one whose FatherTitle equals the
        /// tapped button's text, which becomes the top. Its rows, breadcrumb and selection are
        /// restored, but the paging fields are not changed.
        /// </summary>
        private void OnSelectMarketLevel(object sender, TappedRoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            int num = DataSourceCollentions._instance.Items.Count;
            for (int i = num - 1; i >= 0; i--)
            {
                if (button.Content.ToString() != DataSourceCollentions._instance.Items[i].FatherTitle)
                {
                    DataSourceCollentions._instance.Items.RemoveAt(i);
                }
                else if (button.Content.ToString() == DataSourceCollentions._instance.Items[i].FatherTitle)
                {
                    break;
                }
            }
            num = DataSourceCollentions._instance.Items.Count - 1;
            // Reloads the grid with the rows stored in the surviving top entry.
            this.pItemGroup.ReadData((List<string[]>)DataSourceCollentions._instance.Items[num].SourceData);
            this.m_SubTitle = string.Empty;
            this.SetTitle(DataSourceCollentions._instance.Items[num].SubTitleCollection);
            this.SetSelectIndex();
        }
    }
}
