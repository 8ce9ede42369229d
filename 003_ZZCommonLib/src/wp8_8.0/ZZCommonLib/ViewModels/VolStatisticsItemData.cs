/*
 * Holds the buy and sell figures for the volume statistics view, split into total, super, big,
 * middle and small tiers, each with a volume and a percentage. Every figure is a preformatted
 * string that starts as "-", so a dash stands in until a caller fills it; nothing here parses,
 * sums or checks the figures. Each size tier also has a color, kept as the string form of an
 * opaque Windows.UI.Color, and a second group of *Text strings starts empty instead. The class is
 * pure storage, so totals and percentages agree only if the caller sets them together.
 */
using Windows.UI;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 成交量统计界面的统计数据
    /// </summary>
    public class VolStatisticsItemData : GarvilixBindableBase
    {
        #region 属性

        /// <summary>
        /// 买入总量
        /// </summary>
        private string buyTotalVol = "-";
        /// <summary>
        /// This class never checks that the total equals the sum of the four tier volumes below it.
        /// </summary>
        public string BuyTotalVol
        {
            get
            {
                return buyTotalVol;
            }
            set
            {
                SetProperty(ref buyTotalVol, value);
            }
        }

        /// <summary>
        /// 买入总量百分比
        /// </summary>
        private string buyTotalPercent = "-";
        /// <summary>
        /// Percentages are held as finished text, so any rounding or percent sign comes from the
        /// caller.
        /// </summary>
        public string BuyTotalPercent
        {
            get
            {
                return buyTotalPercent;
            }
            set
            {
                SetProperty(ref buyTotalPercent, value);
            }
        }

        /// <summary>
        /// 买入特大单量
        /// </summary>
        private string buySuperVol = "-";
        /// <summary>
        /// The buy tiers run super, big, middle and small, and each tier's Vol and Percent pair is
        /// set independently.
        /// </summary>
        public string BuySuperVol
        {
            get
            {
                return buySuperVol;
            }
            set
            {
                SetProperty(ref buySuperVol, value);
            }
        }

        /// <summary>
        /// 买入特大单百分比
        /// </summary>
        private string buySuperPercent = "-";
        /// <summary>
        /// Nothing links this to BuySuperVol; a caller that updates one has to update the other.
        /// </summary>
        public string BuySuperPercent
        {
            get
            {
                return buySuperPercent;
            }
            set
            {
                SetProperty(ref buySuperPercent, value);
            }
        }

        /// <summary>
        /// 买入大单量
        /// </summary>
        private string buyBigVol = "-";
        /// <summary>
        /// Together with BuyBigPercent and BuyBigColor, this forms the Vol, Percent and Color
        /// triple that repeats for every tier on both sides. A new tier needs all three plus its
        /// *VolText member.
        /// </summary>
        public string BuyBigVol
        {
            get
            {
                return buyBigVol;
            }
            set
            {
                SetProperty(ref buyBigVol, value);
            }
        }

        /// <summary>
        /// 买入大单百分比
        /// </summary>
        private string buyBigPercent = "-";
        public string BuyBigPercent
        {
            get
            {
                return buyBigPercent;
            }
            set
            {
                SetProperty(ref buyBigPercent, value);
            }
        }

        /// <summary>
        /// 买入中单量
        /// </summary>
        private string buyMiddleVol = "-";
        /// <summary>
        /// Starts as a dash like every other figure, so a half-filled update leaves a dash next to
        /// real numbers.
        /// </summary>
        public string BuyMiddleVol
        {
            get
            {
                return buyMiddleVol;
            }
            set
            {
                SetProperty(ref buyMiddleVol, value);
            }
        }

        /// <summary>
        /// 买入中单百分比
        /// </summary>
        private string buyMiddlePercent = "-";
        /// <summary>
        /// Same rule as the other percentages: text only, with no range check.
        /// </summary>
        public string BuyMiddlePercent
        {
            get
            {
                return buyMiddlePercent;
            }
            set
            {
                SetProperty(ref buyMiddlePercent, value);
            }
        }

        /// <summary>
        /// 买入小单量
        /// </summary>
        private string buySmallVol = "-";
        /// <summary>
        /// The last and smallest buy tier; its color is the lightest of the buy colors.
        /// </summary>
        public string BuySmallVol
        {
            get
            {
                return buySmallVol;
            }
            set
            {
                SetProperty(ref buySmallVol, value);
            }
        }

        /// <summary>
        /// 买入小单百分比
        /// </summary>
        private string buySmallPercent = "-";
        /// <summary>
        /// Nothing requires the four buy tier percentages to add up to BuyTotalPercent.
        /// </summary>
        public string BuySmallPercent
        {
            get
            {
                return buySmallPercent;
            }
            set
            {
                SetProperty(ref buySmallPercent, value);
            }
        }

        /// <summary>
        /// 卖出总量
        /// </summary>
        private string sellTotalVol = "-";
        /// <summary>
        /// The sell side mirrors the buy side member for member, with the same dash defaults.
        /// </summary>
        public string SellTotalVol
        {
            get
            {
                return sellTotalVol;
            }
            set
            {
                SetProperty(ref sellTotalVol, value);
            }
        }

        /// <summary>
        /// 卖出总量百分比
        /// </summary>
        private string sellTotalPercent = "-";
        /// <summary>
        /// No rule ties this to BuyTotalPercent; whether the two add up to 100 depends entirely on
        /// the caller.
        /// </summary>
        public string SellTotalPercent
        {
            get
            {
                return sellTotalPercent;
            }
            set
            {
                SetProperty(ref sellTotalPercent, value);
            }
        }

        /// <summary>
        /// 卖出特大单量
        /// </summary>
        private string sellSuperVol = "-";
        /// <summary>
        /// First sell tier, paired with SellSuperPercent and SellSuperColor.
        /// </summary>
        public string SellSuperVol
        {
            get
            {
                return sellSuperVol;
            }
            set
            {
                SetProperty(ref sellSuperVol, value);
            }
        }

        /// <summary>
        /// 卖出特大单百分比
        /// </summary>
        private string sellSuperPercent = "-";
        /// <summary>
        /// Set independently of SellSuperVol, like every percentage here.
        /// </summary>
        public string SellSuperPercent
        {
            get
            {
                return sellSuperPercent;
            }
            set
            {
                SetProperty(ref sellSuperPercent, value);
            }
        }

        /// <summary>
        /// 卖出大单量
        /// </summary>
        private string sellBigVol = "-";
        /// <summary>
        /// Paired with SellBigPercent and SellBigColor.
        /// </summary>
        public string SellBigVol
        {
            get
            {
                return sellBigVol;
            }
            set
            {
                SetProperty(ref sellBigVol, value);
            }
        }

        /// <summary>
        /// 卖出大单百分比
        /// </summary>
        private string sellBigPercent = "-";
        /// <summary>
        /// Held as text, so any formatting is done before it is set.
        /// </summary>
        public string SellBigPercent
        {
            get
            {
                return sellBigPercent;
            }
            set
            {
                SetProperty(ref sellBigPercent, value);
            }
        }

        /// <summary>
        /// 卖出中单量
        /// </summary>
        private string sellMiddleVol = "-";
        /// <summary>
        /// Paired with SellMiddlePercent and SellMiddleColor.
        /// </summary>
        public string SellMiddleVol
        {
            get
            {
                return sellMiddleVol;
            }
            set
            {
                SetProperty(ref sellMiddleVol, value);
            }
        }

        /// <summary>
        /// 卖出中单百分比
        /// </summary>
        private string sellMiddlePercent = "-";
        /// <summary>
        /// Same dash default and lack of checks as the other sell percentages.
        /// </summary>
        public string SellMiddlePercent
        {
            get
            {
                return sellMiddlePercent;
            }
            set
            {
                SetProperty(ref sellMiddlePercent, value);
            }
        }

        /// <summary>
        /// 卖出小单量
        /// </summary>
        private string sellSmallVol = "-";
        /// <summary>
        /// The last and smallest sell tier; its color is the lightest of the sell colors.
        /// </summary>
        public string SellSmallVol
        {
            get
            {
                return sellSmallVol;
            }
            set
            {
                SetProperty(ref sellSmallVol, value);
            }
        }

        /// <summary>
        /// 卖出小单百分比
        /// </summary>
        private string sellSmallPercent = "-";
        /// <summary>
        /// Last of the figure properties; everything after it is a color or a *Text string.
        /// </summary>
        public string SellSmallPercent
        {
            get
            {
                return sellSmallPercent;
            }
            set
            {
                SetProperty(ref sellSmallPercent, value);
            }
        }

        /// <summary>
        /// 买入特大单颜色
        /// </summary>
        private string buySuperColor = Color.FromArgb(0xFF, 80, 15, 42).ToString();
        /// <summary>
        /// Each color is built from fixed ARGB values with alpha 0xFF, so it is fully opaque, and
        /// it is stored as its string form rather than as a Color.
        /// </summary>
        public string BuySuperColor
        {
            get
            {
                return buySuperColor;
            }
            set
            {
                SetProperty(ref buySuperColor, value);
            }
        }

        /// <summary>
        /// 买入大单颜色
        /// </summary>
        private string buyBigColor = Color.FromArgb(0xFF, 129, 26, 63).ToString();
        /// <summary>
        /// Buy colors grow in every channel from super to small; red, for example, runs 80, 129,
        /// 181, 216 across the four tiers, so each smaller tier is lighter.
        /// </summary>
        public string BuyBigColor
        {
            get
            {
                return buyBigColor;
            }
            set
            {
                SetProperty(ref buyBigColor, value);
            }
        }

        /// <summary>
        /// 买入中单颜色
        /// </summary>
        private string buyMiddleColor = Color.FromArgb(0xFF, 181, 47, 105).ToString();
        /// <summary>
        /// Third buy shade: each channel lies between those of BuyBigColor and BuySmallColor.
        /// </summary>
        public string BuyMiddleColor
        {
            get
            {
                return buyMiddleColor;
            }
            set
            {
                SetProperty(ref buyMiddleColor, value);
            }
        }

        /// <summary>
        /// 买入小单颜色
        /// </summary>
        private string buySmallColor = Color.FromArgb(0xFF, 216, 67, 131).ToString();
        public string BuySmallColor
        {
            get
            {
                return buySmallColor;
            }
            set
            {
                SetProperty(ref buySmallColor, value);
            }
        }

        /// <summary>
        /// 卖出特大单颜色
        /// </summary>
        private string sellSuperColor = Color.FromArgb(0xFF, 6, 52, 49).ToString();
        /// <summary>
        /// Sell colors follow the same pattern: green runs 52, 106, 168, 207 from super to small.
        /// </summary>
        public string SellSuperColor
        {
            get
            {
                return sellSuperColor;
            }
            set
            {
                SetProperty(ref sellSuperColor, value);
            }
        }

        /// <summary>
        /// 卖出大单颜色
        /// </summary>
        private string sellBigColor = Color.FromArgb(0xFF, 19, 106, 101).ToString();
        public string SellBigColor
        {
            get
            {
                return sellBigColor;
            }
            set
            {
                SetProperty(ref sellBigColor, value);
            }
        }

        /// <summary>
        /// 卖出中单颜色
        /// </summary>
        private string sellMiddleColor = Color.FromArgb(0xFF, 31, 168, 156).ToString();
        /// <summary>
        /// Third sell shade, between SellBigColor and SellSmallColor in every channel.
        /// </summary>
        public string SellMiddleColor
        {
            get
            {
                return sellMiddleColor;
            }
            set
            {
                SetProperty(ref sellMiddleColor, value);
            }
        }

        /// <summary>
        /// 卖出小单颜色
        /// </summary>
        private string sellSmallColor = Color.FromArgb(0xFF, 44, 207, 186).ToString();
        /// <summary>
        /// The setters accept any string, and nothing here checks the format of a replacement
        /// color.
        /// </summary>
        public string SellSmallColor
        {
            get
            {
                return sellSmallColor;
            }
            set
            {
                SetProperty(ref sellSmallColor, value);
            }
        }

        /// <summary>
        /// 买入
        /// </summary>
        private string buyText = string.Empty;
        /// <summary>
        /// Unlike the figures, this and the other *Text properties start as an empty string, not a
        /// dash, so they show nothing until set.
        /// </summary>
        public string BuyText
        {
            get
            {
                return buyText;
            }
            set
            {
                SetProperty(ref buyText, value);
            }
        }

        /// <summary>
        /// 买入总量
        /// </summary>
        private string buyTotalVolText = string.Empty;
        /// <summary>
        /// Separate from BuyTotalVol, which holds the figure; this is its own string, set by the
        /// caller.
        /// </summary>
        public string BuyTotalVolText
        {
            get
            {
                return buyTotalVolText;
            }
            set
            {
                SetProperty(ref buyTotalVolText, value);
            }
        }

        /// <summary>
        /// 买入特大单量
        /// </summary>
        private string buySuperVolText = string.Empty;
        /// <summary>
        /// Paired by name with BuySuperVol but never filled from it.
        /// </summary>
        public string BuySuperVolText
        {
            get
            {
                return buySuperVolText;
            }
            set
            {
                SetProperty(ref buySuperVolText, value);
            }
        }

        /// <summary>
        /// 买入大单量
        /// </summary>
        private string buyBigVolText = string.Empty;
        public string BuyBigVolText
        {

            get
            {
                return buyBigVolText;
            }
            set
            {
                SetProperty(ref buyBigVolText, value);
            }
        }

        /// <summary>
        /// 买入中单量
        /// </summary>
        private string buyMiddleVolText = string.Empty;
        /// <summary>
        /// Like the other buy *Text members, this starts empty and is set only from outside.
        /// </summary>
        public string BuyMiddleVolText
        {
            get
            {
                return buyMiddleVolText;
            }
            set
            {
                SetProperty(ref buyMiddleVolText, value);
            }
        }

        /// <summary>
        /// 买入小单量
        /// </summary>
        private string buySmallVolText = string.Empty;
        public string BuySmallVolText
        {
            get
            {
                return buySmallVolText;
            }
            set
            {
                SetProperty(ref buySmallVolText, value);
            }
        }

        /// <summary>
        /// 卖出
        /// </summary>
        private string sellText = string.Empty;
        /// <summary>
        /// Sell counterpart of BuyText; after it come the same five total and tier members as on
        /// the buy side.
        /// </summary>
        public string SellText
        {
            get
            {
                return sellText;
            }
            set
            {
                SetProperty(ref sellText, value);
            }
        }

        /// <summary>
        /// 卖出总量
        /// </summary>
        private string sellTotalVolText = string.Empty;
        /// <summary>
        /// Separate from SellTotalVol; setting one leaves the other unchanged.
        /// </summary>
        public string SellTotalVolText
        {
            get
            {
                return sellTotalVolText;
            }
            set
            {
                SetProperty(ref sellTotalVolText, value);
            }
        }

        /// <summary>
        /// 卖出特大单量
        /// </summary>
        private string sellSuperVolText = string.Empty;
        public string SellSuperVolText
        {
            get
            {
                return sellSuperVolText;
            }
            set
            {
                SetProperty(ref sellSuperVolText, value);
            }
        }

        /// <summary>
        /// 卖出大单量
        /// </summary>
        private string sellBigVolText = string.Empty;
        public string SellBigVolText
        {
            get
            {
                return sellBigVolText;
            }
            set
            {
                SetProperty(ref sellBigVolText, value);
            }
        }

        /// <summary>
        /// 卖出中单量
        /// </summary>
        private string sellMiddleVolText = string.Empty;
        public string SellMiddleVolText
        {
            get
            {
                return sellMiddleVolText;
            }
            set
            {
                SetProperty(ref sellMiddleVolText, value);
            }
        }

        /// <summary>
        /// 卖出小单量
        /// </summary>
        private string sellSmallVolText = string.Empty;
        /// <summary>
        /// Last *Text member, matching SellSmallVol, SellSmallPercent and SellSmallColor by name
        /// only.
        /// </summary>
        public string SellSmallVolText
        {
            get
            {
                return sellSmallVolText;
            }
            set
            {
                SetProperty(ref sellSmallVolText, value);
            }
        }

        #endregion
    }
}
