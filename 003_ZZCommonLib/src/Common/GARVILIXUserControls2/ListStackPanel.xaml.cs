/*
 * Builds a table out of rows of strings. Each row becomes a Button whose content is a horizontal
 * StackPanel of fixed-width TextBlocks, or a Grid of TextButtons for sortable headers, appended to
 * LayoutRoot in row order. Every constructor calls InitializeComponent and then one matching
 * SetData overload, which measures column widths with GetColWidth, picks per-row colours with
 * GetColor or takes a per-cell colour array, and wires the row buttons to handlers. The tap, hold
 * and right-tap handlers move a background highlight among the Buttons in LayoutRoot and pass the
 * event on to the public delegate fields the owner sets. Header TextButtons carry "column|state"
 * tags that OnTitleButtonTap cycles while it places a sort arrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using System.Runtime.InteropServices.WindowsRuntime;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    /// <summary>
    /// 可显示表格的面板
    /// </summary>
    public sealed partial class ListStackPanel : UserControl
    {
        /// <summary>
        /// 点击表格中的单行自选股事件
        /// </summary>
        public TappedEventHandler OnJYLineClick = null;
        /// <summary>
        /// 按住时触发的事件
        /// </summary>
        public HoldingEventHandler OnButtonHolding = null;
        /// <summary>
        /// 右键事件
        /// </summary>
        public RightTappedEventHandler OnButtonRightTapped = null;
        /// <summary>
        /// 标题按钮点击事件
        /// </summary>
        public TappedEventHandler OnTitleButtonTapped = null;
        /// <summary>
        /// 排序标记
        /// </summary>
        TextBlock m_pSortDirection = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ayValue">数据源</param>
        /// <param name="stockIndex">代码的索引值</param>
        public ListStackPanel(List<string[]> ayValue, int stockIndex)
        {
            // InitializeComponent must run first because it creates LayoutRoot from the XAML, and
            // SetData appends every row to LayoutRoot.
            this.InitializeComponent();
            // In this overload ayValue[0] is the header row and must exist, because both
            // GetColWidth and GetColor index it directly.
            SetData(ayValue, stockIndex);
        }

        /// <summary>
        /// 自选股界面初始化
        /// </summary>
        /// <param name="ayValue">数据</param>
        /// <param name="stockIndex">股票代码列的编号</param>
        private void SetData(List<string[]> ayValue, int stockIndex)
        {
            //定义按钮
            Button btn;
            StackPanel sp;
            // Widths are measured once over all rows, so every cell in column j shares Width[j]
            // and the columns line up. Each row must have exactly as many cells as ayValue[0]: a
            // shorter row fails while widths are measured, and a longer one fails at Width[j].
            double[] Width = GetColWidth(ayValue);
            // One colour per row, index-aligned with ayValue; row 0, the header, is white.
            Color[] colorTemp = GetColor(ayValue);
            // Row order in ayValue becomes top-to-bottom order in LayoutRoot, because each Button
            // is appended as it is built.
            for (int i = 0; i < ayValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                // The fixed 50-pixel height keeps every row the same height whatever its text.
                sp.Height = 50;
                string[] str = ayValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    //生成内容
                    TextBlock tblock = new TextBlock();
                    tblock.Width = Width[j];
                    tblock.Text = str[j];
                    tblock.FontSize = 20;
                    // Every cell of a row uses that row's colour, so the rise/fall tint covers the
                    // whole line, not only the change column.
                    tblock.Foreground = new SolidColorBrush(colorTemp[i]);
                    tblock.HorizontalAlignment = HorizontalAlignment.Left;
                    tblock.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    // The 10-pixel right margin is the gap between columns; the widths from
                    // GetColWidth do not include it.
                    tblock.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tblock);
                }
                // Row 0 is the header. It is built like a data row but disabled, so it cannot be
                // tapped.
                if (i == 0)
                {
                    btn.IsEnabled = false;
                }
                btn.Content = sp;
                // Tag holds the cell at stockIndex so whoever receives OnJYLineClick can read it
                // from the sender Button; stockIndex must be a valid column in every row, header
                // included.
                btn.Tag = str[stockIndex];//存放股票代码
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                // This overload routes taps through OnButtonTapped, which only passes the tap on
                // and does not move any highlight.
                btn.Tapped += new TappedEventHandler(OnButtonTapped);
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }
        /// <summary>
        /// 按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // OnJYLineClick is a plain delegate field, not an event; while the owner has not set
            // it, taps do nothing.
            if (OnJYLineClick != null)
            {
                OnJYLineClick(sender, e);
            }
        }

        /// <summary>
        /// 获取每列的宽度
        /// </summary>
        /// <param name="ayValue">每列的内容</param>
        /// <returns>每列的宽度</returns>
        private double[] GetColWidth(List<string[]> ayValue)
        {
            // One width per column of the first row; ayValue must have at least one row for this
            // indexing to succeed.
            double[] Width = new double[ayValue[0].Length];
            //计算第一列中的最大宽度
            for (int i = 0; i < ayValue[0].Length; i++)
            {
                // Running maximum for column i across all rows, the header row included.
                double larWidth = 0;//计算第一列中各行中的最大宽度。
                foreach (string[] st in ayValue)
                {
                    // A throwaway TextBlock with the same font size as the real cells (20) is
                    // measured with unbounded space, so its width covers the whole text with no
                    // wrapping. If the font size here and the one in SetData ever differ, the
                    // columns will be sized wrongly.
                    TextBlock tb = new TextBlock();
                    tb.Text = st[i];
                    tb.FontSize = 20;
                    tb.Measure(new Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (larWidth < tb.ActualWidth)
                    {
                        larWidth = tb.ActualWidth;
                    }
                }
                // No padding is added here, unlike the header-aware overload, which adds 5; the
                // cells' right margin supplies the gap.
                Width[i] = larWidth;
            }
            return Width;
        }

        /// <summary>
        /// Picks a colour for each row from the sign of its change value. Row 0 is the header and
        /// stays white, and the change column is found by searching the header for the first cell
        /// that contains 幅.
        /// </summary>
        private Color[] GetColor(List<string[]> ayValue)
        {
            /*找到“涨幅”这个字符串在几列，获取涨幅列的值是涨还是跌来设置字体颜色*/
            Color[] colors = new Color[ayValue.Count];
            colors[0] = Colors.White;
            string[] str = ayValue[0];
            int column = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // The first match wins. If no header cell contains 幅, column stays 0, and the
                // first column's text decides every row's colour.
                if (str[i].Contains("幅"))
                {
                    column = i;
                    break;
                }

            }
            string strTemp;
            string[] strTest;
            Color color = Colors.White;
            // Starts at 1 so the header row keeps the white set above.
            for (int i = 1; i < ayValue.Count; i++)
            {
                strTest = ayValue[i];
                strTemp = strTest[column];
                // Any hyphen means down, except the placeholder -.-%, which counts as flat.
                // Example: -1.25% is down, 0.00% is flat, 3.40% is up, and -0.00% is down because
                // it contains a hyphen.
                if (strTemp.IndexOf("-") > -1 && strTemp != "-.-%")//跌
                {
                    color = GarvilixColorSetData.Instance.CapSwing_Down_Color;
                }
                else if (strTemp == "0.00" || strTemp == "0.00%" || strTemp == "-.-%")//平盘
                {
                    // Flat only on these exact strings, so other zero spellings such as 0.0% or 0
                    // fall through to the up colour.
                    color = GarvilixColorSetData.Instance.FlatPlate_Color;
                }
                else//涨（无正数）
                {
                    color = GarvilixColorSetData.Instance.CapSwing_Up_Color;
                }
                colors[i] = color;
            }
            return colors;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        public ListStackPanel(string[] titleValue, List<string[]> contentValue)
        {
            // Here the header comes separately, so contentValue holds only data rows, and a row's
            // index in contentValue is what goes into its Tag.
            this.InitializeComponent();
            SetData(titleValue, contentValue);
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        private void SetData(string[] titleValue, List<string[]> contentValue)
        {
            Button btn;
            TextBlock tb;
            StackPanel sp;
            // Widths take both the header text and the data cells into account, plus 5 pixels
            // each.
            double[] Width = GetColWidth(titleValue, contentValue);
            btn = new Button();
            btn.BorderThickness = new Thickness(0);
            //生成水平面板
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
            sp.Height = 50;
            // The Width array is sized from the first data row when there is one, so titleValue
            // must not have more cells than the data rows.
            for (int i = 0; i < titleValue.Length; i++)
            {
                //生成内容
                tb = new TextBlock();
                tb.Width = Width[i];
                tb.Text = titleValue[i];
                tb.FontSize = 20;
                tb.Foreground = new SolidColorBrush(Colors.White);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                tb.Margin = new Thickness(0, 0, 10, 0);
                sp.Children.Add(tb);
            }
            btn.Content = sp;
            // The header is disabled, so it neither reacts to taps nor takes the tap highlight.
            btn.IsEnabled = false;
            LayoutRoot.Children.Add(btn);//把按钮放到布局文件中

            //do data
            for (int i = 0; i < contentValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                string[] str = contentValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    //生成内容
                    tb = new TextBlock();
                    tb.Width = Width[j];
                    tb.Text = str[j];
                    tb.FontSize = 20;
                    tb.Foreground = new SolidColorBrush(Colors.White);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                }
                // The first data row starts highlighted in UserStockBackground. OnJYButtonTapped
                // searches for exactly this colour when it moves the selection, so this row is the
                // initial selection.
                if (i == 0)
                {
                    btn.Background = new SolidColorBrush((Windows.UI.Color)GarvilixColors.UserStockBackground);
                }
                btn.Content = sp;
                // Tag is the 0-based data row index, not counting the header; a receiver of
                // OnJYLineClick can read it from sender.
                btn.Tag = i;//存放行索引
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                // OnJYButtonTapped passes the tap on and then moves the highlight to this row.
                btn.Tapped += OnJYButtonTapped;
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        /// <param name="nKey">涨幅列索引</param>
        public ListStackPanel(string[] titleValue, List<string[]> contentValue, int nKey)
        {
            this.InitializeComponent();
            SetData(titleValue, contentValue, nKey);
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        /// <param name="nKey">涨幅列索引</param>
        private void SetData(string[] titleValue, List<string[]> contentValue, int nKey)
        {
            Button btn;
            TextBlock tb;
            StackPanel sp;
            // Widths are measured exactly as in the overload without a change column.
            double[] Width = GetColWidth(titleValue, contentValue);
            // The change column is given by the caller as nKey instead of being searched for; nKey
            // must be a valid column in every data row.
            Color[] colorTemp = GetColor(contentValue, nKey);
            btn = new Button();
            btn.BorderThickness = new Thickness(0);
            //生成水平面板
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
            sp.Height = 50;
            for (int i = 0; i < titleValue.Length; i++)
            {
                //生成内容
                tb = new TextBlock();
                tb.Width = Width[i];
                tb.Text = titleValue[i];
                tb.FontSize = 20;
                tb.Foreground = new SolidColorBrush(Colors.White);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                tb.Margin = new Thickness(0, 0, 10, 0);
                sp.Children.Add(tb);
            }
            btn.Content = sp;
            btn.IsEnabled = false;
            LayoutRoot.Children.Add(btn);//把按钮放到布局文件中

            //do data
            for (int i = 0; i < contentValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                string[] str = contentValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    //生成内容
                    tb = new TextBlock();
                    tb.Width = Width[j];
                    tb.Text = str[j];
                    tb.FontSize = 20;
                    // Each data row takes its own colour from colorTemp, index-aligned with
                    // contentValue, while the header above stays white.
                    tb.Foreground = new SolidColorBrush(colorTemp[i]);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                }
                if (i == 0)
                {
                    btn.Background = new SolidColorBrush((Windows.UI.Color)GarvilixColors.UserStockBackground);
                }
                btn.Content = sp;
                btn.Tag = i;//存放行索引
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                btn.Tapped += OnJYButtonTapped;
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }

        /// <summary>
        /// 获取每行的字体颜色
        /// </summary>
        /// <param name="contentValue">具体内容</param>
        /// <param name="nKey">涨幅所在索引</param>
        /// <returns>每行的字体颜色</returns>
        private Color[] GetColor(List<string[]> contentValue, int nKey)
        {
            /*获取涨幅列的值是涨还是跌来设置字体颜色*/
            Color[] colors = new Color[contentValue.Count];
            colors[0] = Colors.White;
            string strTemp;
            string[] strTest;
            Color color = Colors.White;
            // The loop starts at 0 because contentValue holds no header here, so row 0's colour
            // also comes from its own change value.
            for (int i = 0; i < contentValue.Count; i++)
            {
                strTest = contentValue[i];
                strTemp = strTest[nKey];
                // Same rules as the other GetColor: -0.50 is down, 0.00 and -.-% are flat, 1.20%
                // is up.
                if (strTemp.IndexOf("-") > -1 && strTemp != "-.-%")//跌
                {
                    color = GarvilixColorSetData.Instance.CapSwing_Down_Color;
                }
                else if (strTemp == "0.00" || strTemp == "0.00%" || strTemp == "-.-%")//平盘
                {
                    color = GarvilixColorSetData.Instance.FlatPlate_Color;
                }
                else//涨（无正数）
                {
                    color = GarvilixColorSetData.Instance.CapSwing_Up_Color;
                }
                colors[i] = color;
            }

            return colors;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="contentValue">具体内容</param>
        public ListStackPanel(List<string[]> contentValue)
        {
            // A read-only table: every row, the first included, becomes a disabled Button with
            // white text and no Tag.
            this.InitializeComponent();
            SetData(contentValue);
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="contentValue">具体内容</param>
        private void SetData(List<string[]> contentValue)
        {
            Button btn;
            TextBlock tb;
            StackPanel sp;
            // contentValue must hold at least one row, because GetColWidth indexes
            // contentValue[0].
            double[] Width = GetColWidth(contentValue);
            btn = new Button();
            btn.BorderThickness = new Thickness(0);
            //生成水平面板
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
            sp.Height = 50;
            // Each row gets its own Button. None is wired to a handler, so the public delegates
            // are never called for this layout.
            for (int i = 0; i < contentValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                string[] str = contentValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    //生成内容
                    tb = new TextBlock();
                    tb.Text = str[j];
                    tb.Width = Width[j];
                    tb.FontSize = 20;
                    tb.Foreground = new SolidColorBrush(Colors.White);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                }
                btn.Content = sp;
                // Disabled because these rows are for display only.
                btn.IsEnabled = false;
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        public ListStackPanel(string[] titleValue, List<string[]> contentValue, GarvilixJYAnaParseData pParseData, string strAccount)
        {
            // The parse data maps named keys to column numbers that decide which columns appear.
            // When strAccount is not blank, only rows whose account column matches it are shown.
            this.InitializeComponent();
            SetData(titleValue, contentValue, pParseData, strAccount);
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        private void SetData(string[] titleValue, List<string[]> contentValue, GarvilixJYAnaParseData pParseData, string strAccount)
        {
            Button btn;
            TextBlock tb;
            StackPanel sp;
            // Widths are measured over all columns even though only some are shown, so each
            // visible column keeps the width it would have in the full table.
            double[] Width = GetColWidth(titleValue, contentValue);	
            //初始化列表属性
            int nColIndexStockName = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("stockname"), -1);//股票名称列索引
            int nColIndexKLine = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("requestykl"), -1);//K线列索引 
            int nIndexStockCode = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("stocknumindex"), -1);//股票代码索引
            int nIndexSetIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("stockindex"), -1);
            int nAccountIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("accountindex"), -1);
            btn = new Button();
            btn.BorderThickness = new Thickness(0);
            //生成水平面板
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
            sp.Height = 50;
            for (int i = 0; i < titleValue.Length; i++)
            {
                // The header and the data rows use the same four-way test, so header cells stay
                // aligned with data cells; a column named by two keys still appears only once.
                if (i == nColIndexStockName
                    || i == nColIndexKLine
                    || i == nIndexStockCode
                    || i == nIndexSetIndex)
                {
                    //生成内容
                    tb = new TextBlock();
                    tb.Width = Width[i];
                    tb.Text = titleValue[i];
                    tb.FontSize = 20;
                    tb.Foreground = new SolidColorBrush(Colors.White);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                }
            }
            btn.Content = sp;
            btn.IsEnabled = false;
            LayoutRoot.Children.Add(btn);//把按钮放到布局文件中

            //do data
            for (int i = 0; i < contentValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                string[] str = contentValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    if (j == nColIndexStockName
                        || j == nColIndexKLine
                        || j == nIndexStockCode
                        || j == nIndexSetIndex)
                    {
                        //生成内容
                        tb = new TextBlock();
                        tb.Width = Width[j];
                        tb.Text = str[j];
                        tb.FontSize = 20;
                        tb.Foreground = new SolidColorBrush(Colors.White);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                        tb.Margin = new Thickness(0, 0, 10, 0);
                        sp.Children.Add(tb);
                    }
                }
                btn.Content = sp;
                // Tag holds the cell in the column given by the stockindex key (nIndexSetIndex),
                // which must be a valid column in every row.
                btn.Tag = str[nIndexSetIndex];//存放股票代码
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                // Every row is built and wired even when the account filter below leaves it out;
                // only the rows that are added appear.
                btn.Tapped += OnJYButtonTapped;
                // With a blank account, every row is shown.
                if (string.IsNullOrWhiteSpace(strAccount))
                {
                    LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
                }
                if (!string.IsNullOrWhiteSpace(strAccount))
                {
                    // Exact, case-sensitive comparison against the column from the accountindex
                    // key, which must be valid whenever strAccount is given. No row in this
                    // overload starts highlighted.
                    if (strAccount == str[nAccountIndex])
                    {
                        LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
                    }
                }
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        public ListStackPanel(string[] titleValue, List<string[]> contentValue, GarvilixJYAnaParseData pParseData, short nAction)
        {
            // Shows only the stock name and stock code columns, which it locates through the
            // StockNameIndex and StockCodeIndex keys of the parse data.
            this.InitializeComponent();
            SetData(titleValue, contentValue, pParseData, nAction);
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        private void SetData(string[] titleValue, List<string[]> contentValue, GarvilixJYAnaParseData pParseData, short nAction)
        {
            Button btn;
            TextBlock tb;
            StackPanel sp;
            double[] Width = GetColWidth(titleValue, contentValue);
            //初始化列表属性
            int nIndexStockName = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("StockNameIndex"), -1);//股票名称列索引
            int nIndexStockCode = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("StockCodeIndex"), -1);//股票代码索引
            btn = new Button();
            btn.BorderThickness = new Thickness(0);
            //生成水平面板
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
            sp.Height = 50;
            for (int i = 0; i < titleValue.Length; i++)
            {
                if (i == nIndexStockName || i == nIndexStockCode)
                {
                    //生成内容
                    tb = new TextBlock();
                    tb.Width = Width[i];
                    tb.Text = titleValue[i];
                    tb.FontSize = 20;
                    tb.Foreground = new SolidColorBrush(Colors.White);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                }
            }
            btn.Content = sp;
            btn.IsEnabled = false;
            LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            //do data
            for (int i = 0; i < contentValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                string[] str = contentValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    if (j == nIndexStockName || j == nIndexStockCode)
                    {
                        //生成内容
                        tb = new TextBlock();
                        tb.Width = Width[j];
                        tb.Text = str[j];
                        tb.FontSize = 20;
                        tb.Foreground = new SolidColorBrush(Colors.White);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                        tb.Margin = new Thickness(0, 0, 10, 0);
                        sp.Children.Add(tb);
                    }
                }
                btn.Content = sp;
                // StockCodeIndex must be a column that every row has. The -1 fallback, which only
                // hides a column above, would fail here.
                btn.Tag = str[nIndexStockCode];//存放股票代码
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                btn.Tapped += OnJYButtonTapped;
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }
        /// <summary>
        /// 获取每列的宽度
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="ContentValue">每列的内容</param>
        /// <returns>每列的宽度</returns>
        private double[] GetColWidth(string[] titleValue, List<string[]> ContentValue)
        {
            // The length comes from the first data row when there is one, otherwise from the
            // header. The loop runs over the header, so every data row needs at least
            // titleValue.Length cells.
            double[] Width = new double[ContentValue.Count > 0 ? ContentValue[0].Length : titleValue.Length];
            //计算第一列中的最大宽度
            for (int i = 0; i < titleValue.Length; i++)
            {
                double larWidth = 0;//计算第一列中各行中的最大宽度。
                // An empty contentValue skips this loop, and the column is then sized by its
                // header alone.
                foreach (string[] st in ContentValue)
                {
                    TextBlock tb = new TextBlock();
                    tb.Text = st[i];
                    tb.FontSize = 20;
                    tb.Measure(new Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (larWidth < tb.ActualWidth)
                    {
                        larWidth = tb.ActualWidth;
                    }
                }

                // The header is measured too, so a long title widens its column.
                TextBlock tblock = new TextBlock();
                tblock.Text = titleValue[i];
                tblock.FontSize = 20;
                tblock.Measure(new Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
                if (larWidth < tblock.ActualWidth)
                {
                    larWidth = tblock.ActualWidth;
                }

                // 5 pixels of padding on top of the widest text. Example: a header measuring 40
                // and a widest cell of 62 give a width of 67.
                Width[i] = larWidth + 5;
            }
            return Width;
        }

        /// <summary>
        /// Shared tap handler for data rows. It passes the tap to OnJYLineClick first and only then
        /// moves the highlight, so the receiver runs while the previously selected row still holds
        /// the highlight.
        /// </summary>
        private void OnJYButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            if (OnJYLineClick != null)
            {
                OnJYLineClick(sender, e);
            }
            // Clears every direct child Button whose background is UserStockBackground. Grids
            // (sortable headers) and Buttons in other colours, such as the blue hold marker, are
            // left alone.
            for (int i = 0; i < LayoutRoot.Children.Count; i++)
            {
                Button temp = LayoutRoot.Children[i] as Button;
                if (temp != null)
                {
                    SolidColorBrush brush = temp.Background as SolidColorBrush;
                    if (brush != null)
                    {
                        // Colours are compared by value, so a row counts as selected only when its
                        // brush colour equals UserStockBackground exactly.
                        if (brush.Color == (Windows.UI.Color)GarvilixColors.UserStockBackground)
                        {
                            temp.Background = new SolidColorBrush(Colors.Transparent);
                        }
                    }
                }
            }
            // Since all others were just cleared, the tapped row becomes the only row in the
            // selection colour.
            btn.Background = new SolidColorBrush((Windows.UI.Color)GarvilixColors.UserStockBackground);
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        /// <param name="bNeedOpreateTitle">是否需要处理标题</param>
        public ListStackPanel(string[] titleValue, List<string[]> contentValue, bool bNeedOpreateTitle)
        {
            // Builds the same table as the two-argument header overload, except that data rows
            // also respond to press-and-hold and right-tap.
            this.InitializeComponent();
            SetData(titleValue, contentValue, bNeedOpreateTitle);
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="titleValue">标题内容</param>
        /// <param name="contentValue">全部内容</param>
        /// <param name="bNeedOpreateTitle">是否需要处理标题</param>
        private void SetData(string[] titleValue, List<string[]> contentValue, bool bNeedOpreateTitle)
        {
            Button btn;
            TextBlock tb;
            StackPanel sp;
            double[] Width = GetColWidth(titleValue, contentValue);
            btn = new Button();
            btn.BorderThickness = new Thickness(0);
            //生成水平面板
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
            sp.Height = 50;

            for (int i = 0; i < titleValue.Length; i++)
            {
                //生成内容
                tb = new TextBlock();
                tb.Width = Width[i];
                tb.Text = titleValue[i];
                tb.FontSize = 20;
                tb.Foreground = new SolidColorBrush(Colors.White);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                tb.Margin = new Thickness(0, 0, 10, 0);
                sp.Children.Add(tb);
            }
            btn.Content = sp;
            btn.IsEnabled = false;
            LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            // No row starts highlighted here, unlike the two-argument header overload.
            for (int i = 0; i < contentValue.Count; i++)
            {
                //生成按钮
                btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                string[] str = contentValue[i];
                for (int j = 0; j < str.Length; j++)
                {
                    //生成内容
                    tb = new TextBlock();
                    tb.Width = Width[j];
                    tb.Text = str[j];
                    tb.FontSize = 20;
                    tb.Foreground = new SolidColorBrush(Colors.White);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;//新加
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                }
                btn.Content = sp;
                // Tag is the 0-based data row index, not counting the header.
                btn.Tag = i;//存放行索引
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                btn.Tapped += OnJYButtonTapped;
                // Hold and right-tap go through OnButtonHold and OnButtonRightTap, which mark the
                // row blue, apart from the tap selection colour.
                btn.Holding += OnButtonHold;//添加按钮的按住事件
                btn.RightTapped += OnButtonRightTap;//添加右击事件
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }

        /// <summary>
        /// 可设置字体颜色的创建列表面板
        /// </summary>
        /// <param name="ayValue">数据集</param>
        /// <param name="ayWidth">每列的宽度</param>
        /// <param name="bTitle">是否有标题</param>
        /// <param name="ayColor">每行的字体颜色</param>
        /// <param name="colorBeginPos">第几列开始设置字体颜色</param>
        /// <param name="stcokCodeIndex">股票代码列索引</param>
        /// <param name="nSelectIndex">被选中的行索引（没有被选中为-1）</param>
        /// <param name="bNeedDoneFirstItem">是否需要禁用第一行按钮（默认需要禁用）</param>
        public ListStackPanel(List<string[]> ayValue, double[] ayWidth, bool bTitle, Color[] ayColor, int colorBeginPos, int stcokCodeIndex, int nSelectIndex = -1, bool bNeedDoneFirstItem = false)
        {
            // The caller supplies the widths and colours, so this overload measures nothing; every
            // argument goes straight to SetData.
            this.InitializeComponent();
            SetData(ayValue, ayWidth, bTitle, ayColor, colorBeginPos, stcokCodeIndex, nSelectIndex, bNeedDoneFirstItem);
        }

        /// <summary>
        /// 设置数据集（可设置字体颜色）
        /// </summary>
        /// <param name="ayValue">数据集</param>
        /// <param name="ayWidth">每列的宽度</param>
        /// <param name="bTitle">是否是标题（标题可点击排序）</param>
        /// <param name="ayColor">各单元格的字体颜色（按行依次排列）</param>
        /// <param name="colorBeginPos">本面板第一个单元格在颜色表中的位置</param>
        /// <param name="stcokCodeIndex">股票代码列索引</param>
        /// <param name="nSelectIndex">被选中的行索引（没有被选中为-1）</param>
        /// <param name="bNeedDoneFirstItem">是否需要禁用第一行按钮</param>
        private void SetData(List<string[]> ayValue, double[] ayWidth, bool bTitle, Color[] ayColor, int colorBeginPos, int stcokCodeIndex, int nSelectIndex, bool bNeedDoneFirstItem)
        {
            // nColor counts cells across all rows, starting at colorBeginPos, so ayColor is read
            // one entry per cell, row by row. Example: colorBeginPos 6 with 3 cells per row gives
            // row 0 colours 6 to 8 and row 1 colours 9 to 11, so a panel can start partway into a
            // larger colour table.
            int nColor = colorBeginPos;
            for (int i = 0; i < ayValue.Count; i++)
            {
                string[] str = ayValue[i];
                // With bTitle set, every row in ayValue becomes a sortable Grid header instead of
                // a Button, and continue skips the Button code below.
                if (bTitle)
                {
                    //标题：每列一个按钮，Tag为“列号|排序状态”
                    Grid grid = new Grid();
                    grid.Height = 50;
                    for (int j = 0; j < str.Length; j++)
                    {
                        // Each column is ayWidth[j] plus 10, which matches the 10-pixel right
                        // margin of data cells, so headers line up with the cells below them.
                        grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(ayWidth[j] + 10) });
                        TextButton textBtn = new TextButton();
                        textBtn.MyText = str[j];
                        textBtn.MyFontSize = 20;
                        // A null or too-short colour array falls back to white instead of failing.
                        textBtn.MyForeground = (ayColor != null && nColor < ayColor.Length) ? ayColor[nColor] : Colors.White;
                        textBtn.HorizontalAlignment = HorizontalAlignment.Left;
                        textBtn.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                        //当前排序列保留排序方向，其余列为未排序
                        bool bSortCol = SortIndex.Instance.GetSortIndexIdByName(str[j]) == CZZSystem.Instance.m_nCurrentSortIndex.ToString();
                        // The tag format is column|state, for example 3|1. A header is the current
                        // sort column when the sort id looked up by its text equals the stored
                        // current sort index as a string; only that column keeps the stored
                        // direction, and every other column gets -1 (unsorted).
                        textBtn.Tag = j.ToString() + "|" + (bSortCol ? CZZSystem.Instance.m_nCurrentSortDirection : "-1");
                        textBtn.Tapped += OnTitleButtonTap;
                        Grid.SetColumn(textBtn, j);
                        grid.Children.Add(textBtn);
                        // Header cells also use up colour entries, which keeps nColor in step for
                        // the rows that follow.
                        nColor++;
                    }
                    LayoutRoot.Children.Add(grid);
                    continue;
                }
                //生成按钮
                Button btn = new Button();
                btn.BorderThickness = new Thickness(0);
                //生成水平面板
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                sp.Height = 50;
                for (int j = 0; j < str.Length; j++)
                {
                    //生成内容
                    TextBlock tb = new TextBlock();
                    tb.Width = ayWidth[j];
                    tb.Text = str[j];
                    // With bNeedDoneFirstItem set, the first row gets the larger font size 22 and
                    // is disabled below.
                    tb.FontSize = (bNeedDoneFirstItem && i == 0) ? 22 : 20;
                    tb.Foreground = new SolidColorBrush((ayColor != null && nColor < ayColor.Length) ? ayColor[nColor] : Colors.White);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                    tb.Margin = new Thickness(0, 0, 10, 0);
                    sp.Children.Add(tb);
                    nColor++;
                }
                if (bNeedDoneFirstItem && i == 0)
                {
                    btn.IsEnabled = false;
                }
                // nSelectIndex is 0-based over ayValue; -1 matches no row, so no row starts
                // highlighted.
                if (i == nSelectIndex)
                {
                    btn.Background = new SolidColorBrush((Windows.UI.Color)GarvilixColors.UserStockBackground);
                }
                btn.Content = sp;
                // The row index goes into DataContext here, which leaves Tag free for the stock
                // code.
                btn.DataContext = i;//存放行索引
                // A negative or out-of-range stcokCodeIndex leaves Tag unset instead of failing.
                if (stcokCodeIndex >= 0 && stcokCodeIndex < str.Length)
                {
                    btn.Tag = str[stcokCodeIndex];//存放股票代码
                }
                btn.Style = Application.Current.Resources["PressButton"] as Style;//按钮样式
                btn.Tapped += OnJYButtonTapped;
                LayoutRoot.Children.Add(btn);//把按钮放到布局文件中
            }
        }

        /// <summary>
        /// 按钮的按住事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonHold(object sender, HoldingRoutedEventArgs e)
        {
            // Hold handler: it passes the event to OnButtonHolding first, then moves the blue hold
            // marker to this row.
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            if (OnButtonHolding != null)
            {
                OnButtonHolding(sender, e);
            }
            // Only blue backgrounds are cleared, so the UserStockBackground tap selection on
            // another row stays; one row can be blue while another shows the selection colour.
            for (int i = 0; i < LayoutRoot.Children.Count; i++)
            {
                Button temp = LayoutRoot.Children[i] as Button;
                if (temp != null)
                {
                    SolidColorBrush brush = temp.Background as SolidColorBrush;
                    if (brush != null)
                    {
                        if (brush.Color == Colors.Blue)
                        {
                            temp.Background = new SolidColorBrush(Colors.Transparent);
                        }
                    }
                }
            }
            // OnButtonHold and OnButtonRightTap both search for this blue, so hold and right-tap
            // share a single marker.
            btn.Background = new SolidColorBrush(Colors.Blue);
        }
        /// <summary>
        /// 右击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonRightTap(object sender, RightTappedRoutedEventArgs e)
        {
            // Mirrors the hold handler: passes the event to OnButtonRightTapped first, then moves
            // the same blue marker.
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            if (OnButtonRightTapped != null)
            {
                OnButtonRightTapped(sender, e);
            }
            for (int i = 0; i < LayoutRoot.Children.Count; i++)
            {
                Button temp = LayoutRoot.Children[i] as Button;
                if (temp != null)
                {
                    SolidColorBrush brush = temp.Background as SolidColorBrush;
                    if (brush != null)
                    {
                        if (brush.Color == Colors.Blue)
                        {
                            temp.Background = new SolidColorBrush(Colors.Transparent);
                        }
                    }
                }
            }
            btn.Background = new SolidColorBrush(Colors.Blue);
        }
        /// <summary>
        /// 标题按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTitleButtonTap(object sender, TappedRoutedEventArgs e)
        {
            // The cast is not null-checked. This handler is subscribed only to the TextButtons
            // built in the bTitle branch, whose Tag always has the column|state form.
            TextButton btn = sender as TextButton;
            string[] strTags = btn.Tag.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string strStatus = strTags[1];
            //首先清空上次排序的标记
            for (int i = 0; i < LayoutRoot.Children.Count; i++)
            {
                // Visits every header Grid; data-row Buttons fail the cast and are skipped.
                Grid grid = LayoutRoot.Children[i] as Grid;
                if (grid != null)
                {
                    //清除上次排序标记
                    if (grid.Children.Contains(m_pSortDirection))
                    {
                        // m_pSortDirection is the arrow placed by the previous tap; removing it
                        // from the Grid that holds it clears the old arrow before a new one goes
                        // in.
                        grid.Children.Remove(m_pSortDirection);
                    }
                    // A new arrow is created for each Grid visited, so after the loop the field
                    // holds the arrow made for the last Grid.
                    m_pSortDirection = new TextBlock();
                    int nColIndex = -1;
                    for (int j = 0; j < grid.Children.Count; j++)
                    {
                        TextButton textBtn = grid.Children[j] as TextButton;
                        if (textBtn != null)
                        {
                            string[] strTempTags = textBtn.Tag.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);//日期+状态
                            // Columns are matched by header text, not by column number, so the
                            // tapped text selects the matching column in every Grid.
                            if (textBtn.MyText == btn.MyText)
                            {
                                nColIndex = j;
                                string strSortStyle = strTempTags[1];//状态
                                // State cycle: -1 (unsorted) and 0 both move to 1 and show a
                                // descending arrow, while 1 moves to 0 and shows an ascending
                                // arrow. Example: the first tap on a column tagged 2|-1 makes it
                                // 2|1 (descending), and the next tap makes it 2|0 (ascending).
                                switch (strSortStyle)
                                {
                                    case "0":
                                        m_pSortDirection.Style = Application.Current.Resources["SortDescending"] as Style;
                                        textBtn.Tag = strTempTags[0] + "|1";
                                        break;
                                    case "1":
                                        m_pSortDirection.Style = Application.Current.Resources["SortAscending"] as Style;
                                        textBtn.Tag = strTempTags[0] + "|0";
                                        break;
                                    case "-1":
                                        m_pSortDirection.Style = Application.Current.Resources["SortDescending"] as Style;
                                        textBtn.Tag = strTempTags[0] + "|1";
                                        break;
                                    default:
                                        // An unknown state leaves both the tag and the arrow style
                                        // unchanged.
                                        break;
                                }
                            }
                            else
                            {
                                // Every other column is reset to -1, so a later tap on it starts
                                // again at descending.
                                textBtn.Tag = strTempTags[0] + "|-1";
                            }

                        }
                    }
                    // The tapped title is measured at font size 20, and the arrow's left margin is
                    // set to that width so it sits just right of the text in the same Grid column.
                    // Example: a title measuring 48 wide puts the 10-wide arrow at x = 48 within
                    // its column.
                    if (nColIndex >= 0)//添加排序标记，确定箭头的方向
                    {
                        TextBlock temptb = new TextBlock();
                        temptb.Text = btn.MyText;
                        temptb.FontSize = 20;
                        temptb.Measure(new Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
                        m_pSortDirection.Margin = new Thickness(temptb.ActualWidth, 0, 0, 0);
                        m_pSortDirection.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                        m_pSortDirection.HorizontalAlignment = HorizontalAlignment.Left;
                        m_pSortDirection.Width = 10;

                        Grid.SetColumn(m_pSortDirection, nColIndex);
                        grid.Children.Add(m_pSortDirection);
                    }
                }
            }
            // The owner is notified after the tags are rewritten, so sender.Tag already holds the
            // new column|state.
            if (OnTitleButtonTapped != null)
            {
                OnTitleButtonTapped(sender, e);
            }
        }
    }
}
