/*
 * A price entry control that keeps the Text dependency property and the inner text box in sync in
 * both directions. When OnTextBoxViewChanged runs, it copies the box into Text and raises
 * ValueChanged. Setting Text from code writes into the box. The up and down buttons change the
 * typed value by one unit of its last decimal place.
 */
using System;
using System.Globalization;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ALNOVIK.Garvilix.Common.CustomControls
{
    /// <summary>
    /// 带加减按钮的价格输入框，按钮按当前小数位的最小单位增减
    /// </summary>
    public sealed partial class GarvilixUpDownTextBox : UserControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(GarvilixUpDownTextBox), new PropertyMetadata(string.Empty, OnTextPropertyChanged));

        /// <summary>
        /// 输入框的值改变
        /// </summary>
        public event TextChangedEventHandler ValueChanged;

        public GarvilixUpDownTextBox()
        {
            this.InitializeComponent();
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GarvilixUpDownTextBox pBox = (GarvilixUpDownTextBox)d;
            string strValue = (string)e.NewValue ?? string.Empty;
            // It writes only when the strings differ, so a Text value that came from the box
            // itself is not written back into it.
            if (pBox.TextBoxView.Text != strValue)
            {
                pBox.TextBoxView.Text = strValue;
            }
        }

        private void OnTextBoxViewChanged(object sender, TextChangedEventArgs e)
        {
            Text = TextBoxView.Text;
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        private void OnUpClick(object sender, RoutedEventArgs e)
        {
            Step(1);
        }

        private void OnDownClick(object sender, RoutedEventArgs e)
        {
            Step(-1);
        }

        /// <summary>
        /// 按小数位增减一个最小单位，无小数时按两位小数（0.01）
        /// </summary>
        /// <param name="nDirection"></param>
        private void Step(int nDirection)
        {
            string strValue = TextBoxView.Text.Trim();
            int nPos = strValue.IndexOf('.');
            // Example: "12.5" gives nDecimal 1 and a step of 0.1, and "12.500" gives 3 and 0.001.
            // "12" has no dot, so its step is 0.01.
            int nDecimal = nPos < 0 ? 2 : strValue.Length - nPos - 1;
            double dValue;
            // Empty or unparsable text counts as 0, so Up on an empty box gives "0.01".
            if (!double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                dValue = 0;
            }
            dValue += nDirection * Math.Pow(10, -nDecimal);
            // The value is clamped at zero, so Down on "0.00" stays "0.00".
            if (dValue < 0)
            {
                dValue = 0;
            }
            // Formatting with the same decimal count keeps trailing zeros and rounds away floating
            // error. For example, "1.10" minus 0.01 gives "1.09".
            TextBoxView.Text = dValue.ToString("F" + nDecimal, CultureInfo.InvariantCulture);
        }
    }
}
