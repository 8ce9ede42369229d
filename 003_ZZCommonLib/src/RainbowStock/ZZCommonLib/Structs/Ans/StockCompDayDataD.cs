using System.Runtime.CompilerServices;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class StockCompDayDataD
    {
        /// <summary>
        /// 日期
        /// </summary>
        public int m_lDate { get; set; }

        /// <summary>
        /// 开盘
        /// </summary>
        public double m_lOpenPrice { get; set; }

        /// <summary>
        /// 最高
        /// </summary>
        public double m_lMaxPrice { get; set; }

        /// <summary>
        /// 最低
        /// </summary>
        public double m_lMinPrice { get; set; }

        /// <summary>
        /// 收盘
        /// </summary>
        public double m_lClosePrice { get; set; }

        /// <summary>
        /// 成交额
        /// </summary>
        public double m_lMoney { get; set; }
        /// <summary>
        /// 成交量
        /// </summary>
        public double m_lTotal { get; set; }

        /// <summary>
        /// 持仓量
        /// </summary>
        public int m_lNationalDebtRatio { get; set; }
    }

}
