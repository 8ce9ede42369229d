/*
 * Carries one security's quote row as display-ready values: type, code, name and pinyin short
 * name, numeric prices and volumes as doubles, a block of preformatted text figures, and a run of
 * color strings. Every member is an auto-property with no checks, defaults or change notification,
 * so whatever fills a row must set each value, colors included, itself. Reference properties start
 * as null and numeric ones start at zero.
 */
using ALNOVIK.Garvilix.Common.Help;
using System.Runtime.CompilerServices;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class HSRealTimeSimpleAll
    {

        #region 属性集合

        /// <summary>
        /// Plain text; nothing in the class derives it from the price fields, so it must be set
        /// alongside them, as must m_ImageName.
        /// </summary>
        public string m_ImageSource { get; set; }//箭头图片

        public string m_ImageName { get; set; }//箭头名字

        /// <summary>
        /// Unsigned 16-bit here, while the older row type declares the same-named field as a signed
        /// short, so copying between the two needs a cast.
        /// </summary>
        public ushort m_cCodeType //股票类别
        {
            get;
            set;
        }
        public string m_cCode // 股票代码
        {
            get;
            set;
        }
        public string m_cStockName // 股票名称
        {
            get;
            set;
        }
        public string m_cStockPYJC // 拼音简称
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as an int, unlike the double m_lPreClose further down; the two are separate
        /// storage and setting one leaves the other unchanged.
        /// </summary>
        public int m_lPrevClose //昨收盘
        {
            get;
            set;
        }
        public int m_l5DayVol //5日成交量
        {
            get;
            set;
        }
        /// <summary>
        /// The color strings m_color0 to m_color12 are independent text values; the class enforces
        /// no link between any color and a figure and fills none of them.
        /// </summary>
        public string m_color0
        {
            get;
            set;
        }
        /// <summary>
        /// The three m_lNewPrice fields are separate doubles, and the class keeps no relation
        /// between them.
        /// </summary>
        public double m_lNewPrice1
        {
            get;
            set;
        }
        public string m_color1
        {
            get;
            set;
        }
        public double m_lNewPrice2
        {
            get;
            set;
        }
        public string m_color2
        {
            get;
            set;
        }
        public double m_lNewPrice3
        {
            get;
            set;
        }
        public string m_color3
        {
            get;
            set;
        }
        public double m_lTotal // 成交量
        {
            get;
            set;
        }
        public string m_color4
        {
            get;
            set;
        }
        public double m_lNationalDebtRatio {
            get;
            set;
        }
        public string m_color5
        {
            get;
            set;
        }
        public double m_lMaxPrice // 最高价
        {
            get;
            set;
        }
        public string m_color6
        {
            get;
            set;
        }
        public double m_lMinPrice // 最低价
        {
            get;
            set;
        }
        public string m_color7
        {
            get;
            set;
        }
        public double m_lBuyPrice // 买价
        {
            get;
            set;
        }
        public string m_color8
        {
            get;
            set;
        }
        public double m_lSellPrice // 卖价
        {
            get;
            set;
        }
        public string m_color9
        {
            get;
            set;
        }
        public double m_lOpen // 开盘价
        {
            get;
            set;
        }
        public string m_color10
        {
            get;
            set;
        }
        public double m_nHand // 现量
        {
            get;
            set;
        }
        public string m_color11
        {
            get;
            set;
        }
        public double m_fAvgPrice //均价
        {
            get;
            set;
        }
        public string m_color12
        {
            get;
            set;
        }
        /// <summary>
        /// These five buy levels and the five sell levels below are independent of the single
        /// m_lBuyPrice and m_lSellPrice above; none is computed from another.
        /// </summary>
        public double m_lBuyPrice1// 买价
        {
            get;
            set;
        }
        public double m_lBuyPrice2// 买价
        {
            get;
            set;
        }
        public double m_lBuyPrice3// 买价
        {
            get;
            set;
        }
        public double m_lBuyPrice4// 买价
        {
            get;
            set;
        }
        public double m_lBuyPrice5// 买价
        {
            get;
            set;
        }
        public double m_lSellPrice1// 卖价
        {
            get;
            set;
        }
        public double m_lSellPrice2// 卖价
        {
            get;
            set;
        }
        public double m_lSellPrice3// 卖价
        {
            get;
            set;
        }
        public double m_lSellPrice4// 卖价
        {
            get;
            set;
        }
        public double m_lSellPrice5// 卖价
        {
            get;
            set;
        }
        /// <summary>
        /// Only stores a number; the class neither sets it from another field nor sorts by it, so
        /// code that sorts rows must assign it first.
        /// </summary>
        public double m_lSortValue //排序数值
        {
            get;
            set;
        }
        public double m_lPreClose //昨收盘
        {
            get;
            set;
        }
        public double m_lCapSwing //振幅价格
        {
            get;
            set;
        }
        public double m_lCapRatio //换手率
        {
            get;
            set;
        }

        /// <summary>
        /// An int, not a market figure; nothing in the class reads it.
        /// </summary>
        public int m_Width  //宽度
        {
            get;
            set;
        }

        /// <summary>
        /// Every field from here to the end of the region is a string, so these figures arrive
        /// already formatted and cannot be compared numerically without parsing.
        /// </summary>
        public string m_lZS //涨速
        {
            get;
            set;
        }

        public string m_lWC
        {
            get;
            set;
        }
        public string m_lWBuyCo
        {
            get;
            set;
        }
        public string m_lWBuyPrice //委买价
        {
            get;
            set;
        }
        public string m_lWSellCo
        {
            get;
            set;
        }
        public string m_lWSellPrice //委卖价
        {
            get;
            set;
        }
        public string m_lZF //涨幅
        {
            get;
            set;
        }

        public string m_lXU
        {
            get;
            set;
        }

        public string m_lNP //内盘
        {
            get;
            set;
        }

        public string m_lWP //外盘
        {
            get;
            set;
        }

        /// <summary>
        /// Text form, kept separate from the double m_fAvgPrice; neither updates the other.
        /// </summary>
        public string m_lJJ //均价
        {
            get;
            set;
        }
        public string m_lSYL //市盈率
        {
            get;
            set;
        }
        /// <summary>
        /// Text form of a figure that m_lCapRatio also holds as a double; the two are not kept in
        /// step.
        /// </summary>
        public string m_lHSL //换手率
        {
            get;
            set;
        }
        public string m_lJE //金额
        {
            get;
            set;
        }
        public string m_lWB
        {
            get;
            set;
        }
        public string m_lLB //量比
        {
            get;
            set;
        }


        #endregion

        /// <summary>
        /// The colors after the region, m_color13 to m_color28, are further independent strings
        /// with no figure declared next to them.
        /// </summary>
        public string m_color13
        {
            get;
            set;
        }

        public string m_color14
        {
            get;
            set;
        }

        public string m_color15
        {
            get;
            set;
        }

        public string m_color16
        {
            get;
            set;
        }

        public string m_color17
        {
            get;
            set;
        }

        public string m_color18
        {
            get;
            set;
        }

        public string m_color19
        {
            get;
            set;
        }

        public string m_color20
        {
            get;
            set;
        }

        public string m_color21
        {
            get;
            set;
        }

        public string m_color22
        {
            get;
            set;
        }

        public string m_color23
        {
            get;
            set;
        }

        public string m_color24
        {
            get;
            set;
        }

        public string m_color25
        {
            get;
            set;
        }

        public string m_color26
        {
            get;
            set;
        }

        public string m_color27
        {
            get;
            set;
        }

        public string m_color28
        {
            get;
            set;
        }
    }
}
