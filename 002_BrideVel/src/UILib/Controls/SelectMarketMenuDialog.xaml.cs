/*
 * Drives a multi-level market picker: the grid shows one level of MarketItem entries, and a row of
 * breadcrumb buttons above it shows the path taken. The shared stack
 * SortDataSourceCollentions._instance.Items holds one DataSourceItem per level left behind, each
 * with a copy of that level's items, its breadcrumb string and its selected index. A grid click
 * pushes the current level and loads the clicked item's children, raising OnSelectMarket when
 * there are none. GoBack, a breadcrumb tap and the constructor each restore the top level and pop
 * it; they read SourceData, SubTitleCollection and SelectedIndex before RemoveAt, so that order
 * must be kept.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Windows.Foundation;

using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Pages.Base;
using ALNOVIK.Garvilix.UI.Pages;

namespace ALNOVIK.Garvilix.UI.Controls
{
    public sealed partial class SelectMarketMenuDialog : GarvilixJyBasePage
    {
        #region 注册事件
        // 为用户控件定义命名事件
        private AsyncPopupEventHandler _closedEventHandler;
        /// <summary>
        /// Raised from GoBack with AsyncPopupEventArgs.PopupEmpty when back is pressed at the root
        /// level with nothing left on the shared stack.
        /// </summary>
        public event AsyncPopupEventHandler Closed
        {
            add
            {
                AsyncPopupEventHandler _handler = _closedEventHandler;
                AsyncPopupEventHandler _prevHandler;
                // Lock-free subscribe: combine onto a snapshot, and CompareExchange stores the
                // result only if the field still holds that snapshot; otherwise the loop retries
                // with the newer value, so concurrent adds are not lost.
                do
                {
                    _prevHandler = _handler;
                    AsyncPopupEventHandler _newHandler = (AsyncPopupEventHandler)Delegate.Combine(_prevHandler, value);
                    _handler = System.Threading.Interlocked.CompareExchange(ref _closedEventHandler, _newHandler, _prevHandler);
                } while (_handler != _prevHandler);
            }

            remove
            {
                AsyncPopupEventHandler _handler = _closedEventHandler;
                AsyncPopupEventHandler _prevHandler;
                // Same retry loop with Delegate.Remove; removing a handler that was never added
                // leaves the delegate as it was.
                do
                {
                    _prevHandler = _handler;
                    AsyncPopupEventHandler _newHandler = (AsyncPopupEventHandler)Delegate.Remove(_prevHandler, value);
                    _handler = System.Threading.Interlocked.CompareExchange(ref _closedEventHandler, _newHandler, _prevHandler);
                } while (_handler != _prevHandler);
            }
        }
        #endregion
        #region 变量定义

        MarketGroup m_pBindData = null;
        /// <summary>
        /// Invoked with the grid's sender and click args when the clicked item has no child items,
        /// meaning a final market was picked.
        /// </summary>
        public ItemClickEventHandler OnSelectMarket = null;
        DataSourceItem pDataSourceItem = null;
        #endregion
        public SelectMarketMenuDialog()
        {
            this.InitializeComponent();
            // Fills the window width, and subtracts the root's own top and bottom margins so that
            // root plus margins fit the window height.
            this.LayoutRoot.Width = Window.Current.Bounds.Width;
            this.LayoutRoot.Height = Window.Current.Bounds.Height - this.LayoutRoot.Margin.Top - this.LayoutRoot.Margin.Bottom;
            m_pBindData = new MarketGroup();
            // A non-empty stack means levels were left behind earlier; the top one is restored and
            // popped instead of loading the root menu "0".
            if (SortDataSourceCollentions.Instance.Items.Count > 0)
            { 
                int nIndex = SortDataSourceCollentions._instance.Items.Count;
                nIndex = SortDataSourceCollentions._instance.Items.Count - 1;
                m_pBindData.GetMarketMenu((ObservableCollection<MarketItem>)SortDataSourceCollentions._instance.Items[nIndex].SourceData);
                DefaultViewModel["Items"] = m_pBindData.Items;
                SetTitle(SortDataSourceCollentions._instance.Items[nIndex].SubTitleCollection);
                SetSelectIndex();
                SortDataSourceCollentions._instance.Items.RemoveAt(nIndex);
            }
            else
            {
                m_pBindData.GetMarketMenu("0");
                DefaultViewModel["Items"] = m_pBindData.Items;
                SetTitle("选择市场");
            }

        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
           
        }
        /// <summary>
        /// Breadcrumb path as '|'-separated names, for example "root|A|"; SetTitle appends to it
        /// and rebuilds the title bar from it.
        /// </summary>
        public string m_SubTitle = string.Empty;
        /// <summary>
        /// Name of the last clicked item; it becomes the SubTitle of the next pushed entry, which
        /// is the text OnSelectMarketLevel matches against.
        /// </summary>
        string strMarketName = string.Empty;

        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            // At the root with nothing stacked, back closes the dialog instead of changing level.
            if (SortDataSourceCollentions._instance.Items.Count < 1)
            {
                if (_closedEventHandler != null)
                {
                    _closedEventHandler(this, AsyncPopupEventArgs.PopupEmpty);
                }
                SortDataSourceCollentions.SaveCounterEx();
                return;
            }
            // Restore the top entry: its items, its breadcrumb (after clearing m_SubTitle so the
            // stored path is not appended twice) and its selection, then pop it.
            int nIndex = SortDataSourceCollentions._instance.Items.Count;
            nIndex = SortDataSourceCollentions._instance.Items.Count - 1;
            m_pBindData.GetMarketMenu((ObservableCollection<MarketItem>)SortDataSourceCollentions._instance.Items[nIndex].SourceData);
            m_SubTitle = string.Empty;
            SetTitle(SortDataSourceCollentions._instance.Items[nIndex].SubTitleCollection);
            SetSelectIndex();
            SortDataSourceCollentions._instance.Items.RemoveAt(nIndex);
        }
        private void OnGridViewItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.itemGridView.Items == null || this.itemGridView.Items.Count < 1)
            { return; }
            var item = e.ClickedItem as MarketItem;
            if (item == null)
            { return; }
            // Snapshot of the level being left, pushed before the clicked item's children are
            // loaded.
            pDataSourceItem = new DataSourceItem();
            // With the stack empty the level left is the root, labelled with the fixed root title;
            // otherwise it is labelled with the previously clicked name. Example: root, click A,
            // then click B pushes {SubTitle root, path "root|"}, then {SubTitle A, path
            // "root|A|"}.
            if (SortDataSourceCollentions._instance.Items.Count > 0)
            {
                pDataSourceItem.SubTitle = strMarketName;
            }
            else
            {
                pDataSourceItem.SubTitle = "选择市场";
            }
            // Updated only after SubTitle has used the previous value.
            strMarketName = item.MarketName;
            // Taken before SetTitle below appends the clicked name, so the entry stores the path
            // up to the level being left.
            pDataSourceItem.SubTitleCollection = m_SubTitle;
            pDataSourceItem.SelectedIndex = GetSelectedIndex(item);
            pDataSourceItem.HsString = item.NextReqParameter;

            pDataSourceItem.ReqActionNum = item.MarketActionNum;
            // SourceData must be an ObservableCollection<MarketItem>, since every restore casts it
            // back to that type.
            pDataSourceItem.SourceData = GetCurrentItemsource();
            SortDataSourceCollentions._instance.Items.Add(pDataSourceItem);
            SetTitle(item.MarketName);  
            m_pBindData.GetMarketMenu(item.UniqueId);
            // No children means a leaf: the entry has already been pushed and the title extended
            // before OnSelectMarket runs.
            if (m_pBindData.Items == null || m_pBindData.Items.Count < 1)
            {
              
                if (OnSelectMarket != null)
                {
                    OnSelectMarket(sender, e);
                }
            }
        }
        private void SetTitle(string strValue)
        {
            // Empty entries are dropped on split, so restoring "root|A|" into an empty m_SubTitle
            // gives "root|A||" and still yields two names.
            m_SubTitle += strValue + "|";
            String[] SubTitle = m_SubTitle.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

            this.pageTitleScrollViewer.Content = null;
            StackPanel pStackPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
            };

            for (int i = 0; i < SubTitle.Length; i++)
            {
                // A "-->" separator goes before every name except the first.
                if (i > 0)
                {
                    TextBlock pTextBlock = new TextBlock()
                    {
                        FontSize = 40,
                        Text = "-->",
                        VerticalAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(0, 0, 0, 30),
                    };
                    pStackPanel.Children.Add(pTextBlock);
                }
                Button pButton = new Button()
                {
                    Content = SubTitle[i],
                    FontSize = 40,
                    BorderThickness = new Thickness(0),
                    Margin = new Thickness(0, 0, 15, 20),
                    Tag = i,
                    VerticalAlignment = VerticalAlignment.Center,
                    Style = Application.Current.Resources["PressButton"] as Style,
                };
                pButton.Tapped += new TappedEventHandler(OnSelectMarketLevel);
                // The last button is the level currently shown, so it is disabled rather than
                // tappable.
                if (i == (SubTitle.Length - 1))
                {
                    pButton.IsEnabled = false;
                }
                pStackPanel.Children.Add(pButton);
            }
            this.pageTitleScrollViewer.Content = pStackPanel;
        }
        /// <summary>
        /// Matches by reference against the current level's items and returns -1 when absent or
        /// when the item is null.
        /// </summary>
        private int GetSelectedIndex(MarketItem pItem)
        {
            if (pItem == null || m_pBindData == null)
            { return -1; }
            for (int i = 0; i < m_pBindData.Items.Count; i++)
            {
                if (pItem == m_pBindData.Items[i])
                {
                    return i;
                }
            }
            return -1;
        }
        private void SetSelectIndex()
        {
            // Reads the top entry, so callers must call this before popping it.
            int nIndex = SortDataSourceCollentions._instance.Items.Count - 1;
            if (nIndex < 0)
            { return; }
            this.itemGridView.SelectedIndex = SortDataSourceCollentions._instance.Items[nIndex].SelectedIndex;
        }
        private ObservableCollection<MarketItem> GetCurrentItemsource()
        {
            // Builds new MarketItem objects with the five copied properties, so the stored level
            // keeps its own list apart from m_pBindData.Items.
            ObservableCollection<MarketItem> pCollentions = new ObservableCollection<MarketItem>();
            for (int i = 0; i < m_pBindData.Items.Count; i++)
            {
                MarketItem pItem = new MarketItem()
                {
                    UniqueId = m_pBindData.Items[i].UniqueId,
                     ParentID=m_pBindData.Items[i].ParentID, 
                    MarketName = m_pBindData.Items[i].MarketName,
                    MarketActionNum = m_pBindData.Items[i].MarketActionNum,
                    NextReqParameter = m_pBindData.Items[i].NextReqParameter
                };
                pCollentions.Add(pItem);
            }
            return pCollentions;
        }
        private void OnSelectMarketLevel(object sender, TappedRoutedEventArgs e)
        {
            Button pButton = sender as Button;
            if (pButton == null)
            { return; }
          
            int nCount = SortDataSourceCollentions._instance.Items.Count;
            // Pops entries from the top until one whose SubTitle equals the tapped name; with the
            // example path root|A|B, tapping A removes nothing and stops at the entry labelled A.
            for (int i = nCount - 1; i >= 0; i--)
            {
                if (pButton.Content.ToString() != SortDataSourceCollentions._instance.Items[i].SubTitle)
                {
                    SortDataSourceCollentions._instance.Items.RemoveAt(i);
                    continue;
                }
                else if (pButton.Content.ToString() == SortDataSourceCollentions._instance.Items[i].SubTitle)
                { break; }
            }
            // The matched entry is restored the same way as in GoBack and then popped.
            nCount = SortDataSourceCollentions._instance.Items.Count - 1;
            m_pBindData.GetMarketMenu((ObservableCollection<MarketItem>)SortDataSourceCollentions._instance.Items[nCount].SourceData);
            m_SubTitle = string.Empty;
            SetTitle(SortDataSourceCollentions._instance.Items[nCount].SubTitleCollection);
            SetSelectIndex();
            SortDataSourceCollentions._instance.Items.RemoveAt(nCount);
        }
    }
}
