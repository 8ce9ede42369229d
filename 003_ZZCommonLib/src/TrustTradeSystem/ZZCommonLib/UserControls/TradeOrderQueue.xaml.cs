/*
 * Fills a five-level buy/sell order book from a flat string array when the load handler runs,
 * colors each price against the previous close, and attaches a caller-supplied tap handler to
 * every price text block. Callers set Info, newPrice and PriceTextBlockTapped before loading. The
 * load handler copies closePrice out of Info before any coloring, because GetTextColor compares
 * each price with it, while GetTextZDColor colors the change field by its sign. Any exception
 * during loading is swallowed, so a short array leaves the display partly filled.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    /// <summary>
    /// 委托买卖队列
    /// </summary>
    public sealed partial class TradeOrderQueue : UserControl
    {
        public TradeOrderQueue()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 委托列表
        /// </summary>
        public string[] Info { set; get; }

        public string ss { set; get; }

        /// <summary>
        /// Not taken from Info; it is shown exactly as set before loading.
        /// </summary>
        public string newPrice { set; get; }

        /// <summary>
        /// Overwritten from Info[5] on load and used as the baseline in GetTextColor.
        /// </summary>
        public string closePrice { set; get; }

        /// <summary>
        /// Added to the Tapped event of each price block on load, so one handler serves all of
        /// them.
        /// </summary>
        public TappedEventHandler PriceTextBlockTapped { set; get; }

        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                
                // A missing or empty array returns early, leaving the XAML defaults untouched.
                if (Info == null || Info.Length < 1)
                {
                    return;
                }
                // "nil" in the first field also returns before any block is written.
                if (Info[0] == "nil")
                {
                    return;
                }

                // Must run before the first GetTextColor call below, which reads closePrice.
                closePrice = Info[5].ToString();
                GarvilixNew.Text = newPrice;
                GarvilixNewNum.Text = Info[0].ToString();
                GarvilixZT.Text = Info[6].ToString();
                GarvilixDT.Text = Info[7].ToString();
                GarvilixZD.Text = Info[25].ToString();
                // Example: "1.25%" parses as 1.25, above zero, so the change shows red.
                GarvilixZD.Foreground = new SolidColorBrush(GetTextZDColor(Info[25].ToString()));
                GarvilixBuyPrice1.Text = Info[1].ToString();
                GarvilixBuyPrice1.Foreground = new SolidColorBrush(GetTextColor(GarvilixBuyPrice1.Text));
                GarvilixBuyNum1.Text = Info[2].ToString();
                GarvilixBuyPrice2.Text = Info[8].ToString();
                GarvilixBuyPrice2.Foreground = new SolidColorBrush(GetTextColor(GarvilixBuyPrice2.Text));
                GarvilixBuyNum2.Text = Info[9].ToString();
                GarvilixBuyPrice3.Text = Info[10].ToString();
                GarvilixBuyPrice3.Foreground = new SolidColorBrush(GetTextColor(GarvilixBuyPrice3.Text));
                GarvilixBuyNum3.Text = Info[11].ToString();
                GarvilixBuyPrice4.Text = Info[12].ToString();
                GarvilixBuyPrice4.Foreground = new SolidColorBrush(GetTextColor(GarvilixBuyPrice4.Text));
                GarvilixBuyNum4.Text = Info[13].ToString();
                GarvilixBuyPrice5.Text = Info[14].ToString();
                GarvilixBuyPrice5.Foreground = new SolidColorBrush(GetTextColor(GarvilixBuyPrice5.Text));
                GarvilixBuyNum5.Text = Info[15].ToString();

                GarvilixSellPrice1.Text = Info[3].ToString();
                GarvilixSellPrice1.Foreground = new SolidColorBrush(GetTextColor(GarvilixSellPrice1.Text));
                GarvilixSellNum1.Text = Info[4].ToString();
                GarvilixSellPrice2.Text = Info[16].ToString();
                GarvilixSellPrice2.Foreground = new SolidColorBrush(GetTextColor(GarvilixSellPrice2.Text));
                GarvilixSellNum2.Text = Info[17].ToString();
                GarvilixSellPrice3.Text = Info[18].ToString();
                GarvilixSellPrice3.Foreground = new SolidColorBrush(GetTextColor(GarvilixSellPrice3.Text));
                GarvilixSellNum3.Text = Info[19].ToString();
                GarvilixSellPrice4.Text = Info[20].ToString();
                GarvilixSellPrice4.Foreground = new SolidColorBrush(GetTextColor(GarvilixSellPrice4.Text));
                GarvilixSellNum4.Text = Info[21].ToString();
                GarvilixSellPrice5.Text = Info[22].ToString();
                GarvilixSellPrice5.Foreground = new SolidColorBrush(GetTextColor(GarvilixSellPrice5.Text));
                GarvilixSellNum5.Text = Info[23].ToString();

                // Tap wiring comes after all text is set, so an index failure above skips it.
                GarvilixNew.Tapped += PriceTextBlockTapped;
                GarvilixZT.Tapped += PriceTextBlockTapped;

                GarvilixBuyPrice1.Tapped += PriceTextBlockTapped;
                GarvilixSellPrice1.Tapped += PriceTextBlockTapped;
                GarvilixDT.Tapped += PriceTextBlockTapped;

                GarvilixBuyPrice2.Tapped += PriceTextBlockTapped;
                GarvilixBuyPrice3.Tapped += PriceTextBlockTapped;
                GarvilixBuyPrice4.Tapped += PriceTextBlockTapped;
                GarvilixBuyPrice5.Tapped += PriceTextBlockTapped;

                GarvilixSellPrice2.Tapped += PriceTextBlockTapped;
                GarvilixSellPrice3.Tapped += PriceTextBlockTapped;
                GarvilixSellPrice4.Tapped += PriceTextBlockTapped;
                GarvilixSellPrice5.Tapped += PriceTextBlockTapped;
            }
            catch
            {
            }
        }

        private Windows.UI.Color GetTextColor(string currPrice)
        {
            Windows.UI.Color DefaultColor = Windows.UI.Colors.White;
            try
            {
                // Any price containing '-' turns green without comparing to the close.
                if (currPrice.Trim().IndexOf("-") > -1)
                {
                    return Windows.UI.Colors.Green;
                }
                // If the close contains '-', every remaining price is red.
                if (closePrice.Trim().IndexOf("-") > -1)
                {
                    return Windows.UI.Colors.Red;
                }
                // Both sides are parsed with GarvilixConverter.StringToDouble, passing 0 as its
                // second argument; with close "10.00", "10.05" is red, "9.98" is green, and
                // "10.00" stays white.
                if (GarvilixConverter.StringToDouble(currPrice.Trim(), 0) > GarvilixConverter.StringToDouble(closePrice.Trim(), 0))
                {
                    return Windows.UI.Colors.Red;
                }
                if (GarvilixConverter.StringToDouble(currPrice.Trim(), 0) < GarvilixConverter.StringToDouble(closePrice.Trim(), 0))
                {
                    return Windows.UI.Colors.Green;
                }
                return DefaultColor;
            }
            catch
            {
                // Any exception, such as closePrice still being null, yields white.
                return DefaultColor;
            }
        }


        private Windows.UI.Color GetTextZDColor(string currValue)
        {
            Windows.UI.Color DefaultColor = Windows.UI.Colors.White;
            try
            {
                // Only leading and trailing '%' characters are stripped; "-0.80%" becomes -0.80
                // and shows green, and zero stays white.
                if (GarvilixConverter.StringToDouble(currValue.Trim(new char[] { '%' }), 0) > 0)
                {
                    return Windows.UI.Colors.Red;
                }
                if (GarvilixConverter.StringToDouble(currValue.Trim(new char[] { '%' }), 0) < 0)
                {
                    return Windows.UI.Colors.Green;
                }
                return DefaultColor;
            }
            catch
            {
                return DefaultColor;
            }
        }
    }
}
