namespace ALNOVIK.Garvilix.Common.Container
{
    /// <summary>
    /// K线类型,依次增加1
    /// </summary>
    public enum KLineType
    {
        /// <summary>
        /// 普通K线
        /// </summary>
        KLine_Normal = 1,
        /// <summary>
        /// 随大流分析
        /// </summary>
        KLine_SDLF = 2,
        /// <summary>
        /// 顾院km线
        /// </summary>
        KLine_GYKK = 3,
        /// <summary>
        /// 轧展临出K线
        /// </summary>
        KLine_ZJLC = 4,
        /// <summary>
        /// 外围提示,出为¥，货币符号
        /// </summary>
        KLine_OutFund = 5,
        /// <summary>
        /// 外围持货,出为占位符
        /// </summary>
        KLine_OutFundHB = 6,
        /// <summary>
        /// 任务催放K线,隐多出空
        /// </summary>
        KLine_RWCF = 7,
        /// <summary>
        /// 多空线
        /// </summary>
        Kline_BS = 8,
        /// <summary>
        /// 建议止盈止损(搜狐7月14
        /// </summary>
        Kline_ZZ = 9,
        /// <summary>
        /// 金钢王
        /// </summary>
        Kline_JGW = 10,
        /// <summary>
        /// K线类型最大值
        /// </summary>
        KLine_End = 11
    }
}
