namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 把字符串编成 GBK 字节(发给服务器的中文内容), 与 Gb2312Encoding 相对
    /// </summary>
    public static class UnicodetoGBKEncoder
    {
        /// <summary>
        /// 字符串转 GBK 字节
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>GBK 字节数组</returns>
        public static byte[] ToBytes(string str)
        {
            return Gb2312Encoding.GbkEncoding.GetBytes(str);
        }
    }
}
