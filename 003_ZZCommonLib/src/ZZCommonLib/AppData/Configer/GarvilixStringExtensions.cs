/*
 * Adds a string extension that converts text to an integer by passing 0 as the fallback value to
 * GarvilixConverter.StringToInt32.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.AppData.Configer
{
    /// <summary>
    /// 字符串配置值的扩展方法
    /// </summary>
    public static class GarvilixStringExtensions
    {
        /// <summary>
        /// 字符串转Int32，转换失败返回0
        /// </summary>
        public static int StringToInt32(this string s)
        {
            return GarvilixConverter.StringToInt32(s, 0);
        }
    }
}
