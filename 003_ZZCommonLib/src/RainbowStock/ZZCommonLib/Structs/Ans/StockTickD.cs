using System.Runtime.CompilerServices;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 分笔数据
    /// </summary>
    public class StockTickD
    {
        /// <summary>
        /// 成交时间 买
        /// </summary>
        public string m_nTime1 { get; set; }
        /// <summary>
        /// 成交价格 买
        /// </summary>
        public double m_lNewPrice1 { get; set; }

        /// <summary>
        /// 现量 买
        /// </summary>
        public int m_lCurrent1 { get; set; }

        /// <summary>
        /// 箭头变动 买
        /// </summary>
        public string m_change1 { get; set; }

        /// <summary>
        /// 颜色 买
        /// </summary>
        public string m_color1 { get; set; }

        /// <summary>
        /// 成交时间 卖
        /// </summary>
        public string m_nTime2 { get; set; }

        /// <summary>
        /// 成交价格 卖
        /// </summary>
        public double m_lNewPrice2 { get; set; }

        /// <summary>
        /// 现量 卖
        /// </summary>
        public int m_lCurrent2 { get; set; }

        /// <summary>
        /// 箭头变动 卖
        /// </summary>
        public string m_change2 { get; set; }

        /// <summary>
        /// 颜色 卖
        /// </summary>
        public string m_color2 { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public int m_key { get; set; }

        /// <summary>
        /// 涨幅
        /// </summary>
        public string m_nCapSwing { get; set; }

        /// <summary>
        /// 颜色1
        /// </summary>
        public string m_nColor1 { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string m_nTime { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double m_lNewPrice { get; set; }

        /// <summary>
        /// 颜色2
        /// </summary>
        public string m_nColor2 { get; set; }
        /// <summary>
        /// 现量
        /// </summary>
        public int m_lCurrent { get; set; }

        /// <summary>
        /// 涨幅
        /// </summary>
        public double m_lCapSwing { get; set; }

        /// <summary>
        /// 颜色3
        /// </summary>
        public string m_nColor3 { get; set; }
    }
}
