using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.Help.TechTrend
{
    /// <summary>
    /// 市场信息: 一个主市场下各子市场的类型(交易时间段等), 按子市场序号存放
    /// </summary>
    public class CommBourseInfo
    {
        /// <summary>
        /// 子市场个数
        /// </summary>
        public int m_cCount;

        /// <summary>
        /// 各子市场类型
        /// </summary>
        public StockType[] m_stNewType;
    }
}
