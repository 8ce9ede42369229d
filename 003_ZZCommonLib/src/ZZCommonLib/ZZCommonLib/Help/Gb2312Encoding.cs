using System.Text;

namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// GB2312/GBK 解码: 服务器应答中的中文文本(股票名称、提示信息等)是 GBK 字节,
    /// 由运行库的代码页 936 (CodePagesEncodingProvider) 转成字符串
    /// </summary>
    public class Gb2312Encoding
    {
        private static Encoding m_pEncoding;

        /// <summary>
        /// 代码页 936 (GBK, 兼容 GB2312)
        /// </summary>
        internal static Encoding GbkEncoding
        {
            get
            {
                if (m_pEncoding == null)
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    m_pEncoding = Encoding.GetEncoding(936);
                }
                return m_pEncoding;
            }
        }

        /// <summary>
        /// 把 GBK 字节转成字符串
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">字节数</param>
        /// <returns>字符串</returns>
        public string GetString(byte[] bytes, int index, int count)
        {
            return GbkEncoding.GetString(bytes, index, count);
        }
    }
}
