/*
 * Display constants: the dash shown for a missing value, the percent sign for ratios, and zero
 * decimal places for counts.
 */
namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 行情显示用字符串常量
    /// </summary>
    public static class GarvilixString
    {
        public const string _GarvilixCommunity_NoNumberString = "-";    //无数据
        public const string _GarvilixCommunity_PercentString = "%";     //百分号
        public const int _GarvilixDesignation = 0;                      //计数(家数)的小数位数
    }
}
