/*
 * Builds a one-row search bar whose controls depend on the action number passed to the
 * constructor. It passes button taps and combo selection changes on to whoever set the public
 * handler fields. Date-range actions get begin and end date boxes, code-only actions get a code
 * box, and the three-board action gets a category combo box and a code box bound two-way to a
 * ThreeBoardHQItem. Unbound text boxes copy their text into the public string fields on every
 * change, so a search handler reads current values from those fields or from m_pBindData.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    public sealed partial class ConditionUserControl : UserControl
    {
        /// <summary>
        /// These are public delegate fields rather than events, so a subscriber may assign or
        /// combine them. Each is invoked only when non-null.
        /// </summary>
        public TappedEventHandler OnSearchTapped;
        public SelectionChangedEventHandler OnSelectionChanged;

        /// <summary>
        /// A field stays empty when the layout has no matching box. Only the date-range layout sets
        /// defaults for the two dates, and m_strCode is updated only in the code-only layout.
        /// </summary>
        public String m_strBeginDate = String.Empty;
        public String m_strEndDate = String.Empty;
        public String m_strCode = String.Empty;

        /// <summary>
        /// Created only in the three-board layout and null otherwise. There the code is read from
        /// its Code property, because that box has no TextChanged handler feeding m_strCode.
        /// </summary>
        public ThreeBoardHQItem m_pBindData;

        public ConditionUserControl(Int16 nActionNum)
        {
            this.InitializeComponent();
            // Children declared in the XAML are removed before the layout for the action is added.
            // An action number matching no case leaves the panel empty.
            this.ContainerStackPanel.Children.Clear();

            SetLayoutRoot(nActionNum);
        }

        private void SetLayoutRoot(Int16 nActionNum)
        {
            switch (nActionNum)
            {
                case ActionKeyDefine.Action_SelectStockForBlock:  //选股板块
                case ActionKeyDefine.Action_AddStockToBlock:  //添加板块
                case ActionKeyDefine.Action_UpdateBlockInfo://修改板块
                case ActionKeyDefine.Action_StockListCondition://条件选股,等权重
                case ActionKeyDefine.Action_RemovingBlockStock:
                case ActionKeyDefine.Action_AddUserStock: //加入预警,等权重
                case ActionKeyDefine.Action_AddStockToCollect:
                case ActionKeyDefine.Action_AddUserCollect:
                case ActionKeyDefine.Action_ChangeStockInCollect:
                case ActionKeyDefine.Action_SelectStock:
                case ActionKeyDefine.Action_SortIntoSectorBlock:
                case ActionKeyDefine.Action_DeleteBlockInfo:
                case ActionKeyDefine.Action_SelectStockForUseColBox:
                case ActionKeyDefine.Action_RZRQHistoryEntrust:
                case ActionKeyDefine.Action_BJHGHistory:
                    // Every date-range action builds the same row: begin box, dash, end box and
                    // search button.
                    TextBox tb = null;
                    tb = new TextBox();
                    tb.TextChanged += OnBeginDateChanged;
                    // The default begin date is one month and one day before today, as yyyyMMdd.
                    // AddMonths clamps to the end of a shorter month, so from the 31st of a month
                    // following a 30-day month it lands on the 30th, then the 29th.
                    tb.Text = DateTime.Now.AddMonths(-1).AddDays(-1).Date.ToString("yyyyMMdd");
                    // The field is assigned directly as well, so it holds the default whether or
                    // not TextChanged has been raised for the initial text.
                    m_strBeginDate = DateTime.Now.AddMonths(-1).AddDays(-1).Date.ToString("yyyyMMdd");
                    tb.Width = 150;
                    tb.FontSize = 20;
                    ContainerStackPanel.Children.Add(tb);

                    TextBlock tbk = new TextBlock() { Text = "——" };
                    tbk.Margin = new Thickness(10, 0, 10, 0);
                    tbk.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                    ContainerStackPanel.Children.Add(tbk);

                    tb = new TextBox(); tb.Width = 150;
                    tb.FontSize = 20;
                    tb.TextChanged += OnEndDateChanged;
                    // The default end date is yesterday, so the range spans about one month ending
                    // the day before today.
                    tb.Text = DateTime.Now.AddDays(-1).Date.ToString("yyyyMMdd");
                    m_strEndDate = DateTime.Now.AddDays(-1).Date.ToString("yyyyMMdd");
                    ContainerStackPanel.Children.Add(tb);

                    Button btn = new Button();
                    btn.Content = "查询";
                    btn.FontSize = 20;
                    btn.Width = 100;
                    btn.Margin = new Thickness(10, 0, 0, 0);
                    btn.BorderBrush = new SolidColorBrush(GarvilixColors.UserStockBackground);
                    btn.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
                    btn.Tapped += OnSearchButtonTapped;
                    ContainerStackPanel.Children.Add(btn);

                    ContainerStackPanel.Margin = new Thickness(0, 0, 0, 10);
                    break;
                //条件选股 增加个股功能 为了和原来的功能 保持一致，只存在 个股代码功能
                case ActionKeyDefine.Action_DomainStockList:  //版块 增加个股功能
                case ActionKeyDefine.Action_BlockRanking:
                case ActionKeyDefine.Action_IndexRanking:
                case ActionKeyDefine.Action_ConceptClassify:
                    // In this code-only row the box has no default text, so m_strCode stays empty
                    // until the user types.
                    TextBox txbx = new TextBox();
                    txbx.TextChanged += OnCodeChanged;
                    txbx.Width = 150;
                    txbx.FontSize = 20;
                    ContainerStackPanel.Children.Add(txbx);

                    Button btn1 = new Button();
                    btn1.Content = "查询";
                    btn1.FontSize = 20;
                    btn1.Width = 100;
                    btn1.Margin = new Thickness(10, 0, 0, 0);
                    btn1.BorderBrush = new SolidColorBrush(GarvilixColors.UserStockBackground);
                    btn1.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
                    btn1.Tapped += OnSearchButtonTapped;
                    ContainerStackPanel.Children.Add(btn1);

                    ContainerStackPanel.Margin = new Thickness(0, 0, 0, 10);
                    break;
                case ActionKeyDefine.Action_ThreeBoardHot://3板块

                    // The item becomes this control's DataContext and is also the explicit source
                    // of every binding below.
                    m_pBindData = new ThreeBoardHQItem();
                    this.DataContext = m_pBindData;

                    TextBlock textBlock = new TextBlock() { Text = "查询类别" ,FontSize=20};
                    textBlock.Margin = new Thickness(0, 0, 10, 0);
                    textBlock.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                    ContainerStackPanel.Children.Add(textBlock);

                    ComboBox confitems = new ComboBox();
                    confitems.Width = 150;
                    confitems.FontSize = 20;
                    confitems.ItemTemplate = Application.Current.Resources["ThreeBoardHQTaskTemplate"] as DataTemplate;
                    confitems.SelectionChanged += OnComboxSelectionChanged;
                    // A binding with no Path uses ConditionGroup itself as the items source. The
                    // item template comes from application resources, and the as cast gives null
                    // if that resource is not a DataTemplate.
                    Binding bing = new Binding();
                    bing.Source = m_pBindData.ConditionGroup;
                    confitems.SetBinding(ItemsControl.ItemsSourceProperty, bing);

                    // TwoWay keeps the combo's SelectedIndex and the item's SelectIndex in step in
                    // both directions.
                    bing = new Binding();
                    bing.Source = m_pBindData;
                    bing.Path = new PropertyPath("SelectIndex");
                    bing.Mode = BindingMode.TwoWay;
                    confitems.SetBinding(Selector.SelectedIndexProperty, bing);

                    ContainerStackPanel.Children.Add(confitems);

                    textBlock = new TextBlock() { Text = "股票代码", FontSize = 20 };
                    textBlock.Margin = new Thickness(10, 0, 10, 0);
                    textBlock.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                    ContainerStackPanel.Children.Add(textBlock);

                    // tb and btn were declared in the first switch section. All sections share one
                    // scope, so they are assigned afresh here rather than redeclared.
                    tb = new TextBox();

                    bing = new Binding();
                    bing.Source = m_pBindData;
                    bing.Path = new PropertyPath("Code");
                    bing.Mode = BindingMode.TwoWay;
                    // The code text flows into m_pBindData.Code through the two-way binding, and
                    // MaxLength caps it at six characters.
                    tb.SetBinding(TextBox.TextProperty, bing);

                    tb.Width = 150;
                    tb.FontSize = 20;
                    tb.MaxLength = 6;
                    tb.Margin = new Thickness(10, 0, 0, 0);
                    ContainerStackPanel.Children.Add(tb);

                    btn = new Button();
                    btn.Content = "查询";
                    btn.FontSize = 20;
                    btn.Width = 100;
                    btn.BorderBrush = new SolidColorBrush(GarvilixColors.UserStockBackground);
                    btn.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
                    btn.Margin = new Thickness(10, 0, 0, 0);
                    btn.Tapped += OnSearchButtonTapped;
                    ContainerStackPanel.Children.Add(btn);

                    ContainerStackPanel.Margin = new Thickness(0, 0, 0, 10);
                    break;
            }

        }

        /// <summary>
        /// Forwards the tap with this control as sender, so the subscriber can read the date and
        /// code fields or m_pBindData from it.
        /// </summary>
        private async void OnSearchButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            if (OnSearchTapped != null)
                OnSearchTapped(this, e);
        }

        /// <summary>
        /// Each edit overwrites the field with the box's full current text, and no date or code
        /// format check is made here.
        /// </summary>
        private void OnBeginDateChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            m_strBeginDate = tb.Text;
        }

        private void OnEndDateChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            m_strEndDate = tb.Text;
        }

        private void OnCodeChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            m_strCode = tb.Text;
        }

        /// <summary>
        /// Forwards with the combo box as sender, unlike the search tap, which passes this control.
        /// </summary>
        private void OnComboxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OnSelectionChanged == null)
                return;
            OnSelectionChanged(sender, e);
        }
    }
}
