/*
 * Holds the older form of a quote row, where every price, volume and time figure is an int and the
 * code type is a signed short. All members are auto-properties with no validation, and nothing
 * here converts between this type and the newer double-based row, so any mapping between them must
 * be written by the caller.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 实时数据简版
    /// </summary>
    public class HSRealTimeSimpleAllold
    {
        /// <summary>
        /// 股票类别
        /// </summary>
        public short m_cCodeType
        {
            get;
            set;
        }
        /// <summary>
        /// 股票代码
        /// </summary>
        public string m_cCode
        {
            get;
            set;
        }
        /// <summary>
        /// 股票名称
        /// </summary>
        public string m_cStockName
        {
            get;
            set;
        }
        /// <summary>
        /// 拼音简称
        /// </summary>
        public string m_cStockPYJC
        {
            get;
            set;
        }
        /// <summary>
        /// 昨收盘
        /// </summary>
        public int m_lPrevClose
        {
            get;
            set;
        }
        /// <summary>
        /// 5日成交量
        /// </summary>
        public int m_l5DayVol
        {
            get;
            set;
        }

        public int m_nTime
        {
            get;
            set;
        }

        public int m_lCurrent
        {
            get;
            set;
        }

        public int m_lOutside
        {
            get;
            set;
        }

        public int m_lInside
        {
            get;
            set;
        }

        /// <summary>
        /// Both m_lPrevClose and this field are ints; they are stored apart and nothing keeps them
        /// equal.
        /// </summary>
        public int m_lPreClose
        {
            get;
            set;
        }

        /// <summary>
        /// Stores a sort key only; nothing in this class assigns it.
        /// </summary>
        public int m_lSortValue
        {
            get;
            set;
        }
        public int m_lOpen
        {
            get;
            set; 
        }

        /// <summary>
        /// 最高价
        /// </summary>
        public int m_lMaxPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 最低价
        /// </summary>
        public int m_lMinPrice
        {
            get;
            set;
        }
       
        public int m_lNewPrice
        {
            get;
            set; 
        }
       
        public int m_lTotal
        {
            get;
            set;
        }

        /// <summary>
        /// An int like every other figure here, so it holds no fractional part.
        /// </summary>
        public int m_fAvgPrice
        {
            get;
            set; 
        }
       
        public int m_lBuyPrice
        {
            get;
            set;
        }
      
        public int m_lSellPrice
        {
            get;
            set;
        }

        public int m_nHand
        {
            get;
            set; 
        }

        public int m_lNationalDebtRatio
        {
            get;
            set;
        }

        /// <summary>
        /// Width is stored as an int next to the market data; nothing in this class uses it.
        /// </summary>
        public int m_Width
        {
            get;
            set;
        }
    }
}
