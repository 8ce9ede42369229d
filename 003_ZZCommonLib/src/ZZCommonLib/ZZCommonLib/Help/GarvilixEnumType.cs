namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 坐标轴所用的枚举
    /// </summary>
    public static class GarvilixEnumType
    {
        /// <summary>
        /// 坐标轴刻度类型(与ChartType的值对应)
        /// </summary>
        public enum LineType
        {
            CZZ_TOHIGH_HISEQUALLOW = 0,     //以昨收为中心上下对称(分时价格)
            CZZ_FUND_INDEX = 2,             //万、亿单位(分时成交量)
            CZZ_NORMALLINE = 4,             //普通价格(K线)
            CZZ_STANDARD = 5,               //技术指标
        }

        /// <summary>
        /// 技术指标类型
        /// </summary>
        public enum TechType
        {
            INDICATOR_CJE = 22,             //成交量(VOL)
        }
    }
}
