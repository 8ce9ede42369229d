/*
 * Holds a market type name as a fixed 20-byte field. GetSBytes writes the converted string
 * truncated or zero-padded to 20 bytes. ReadData decodes 20 bytes back and returns the offset just
 * past them.
 */
using System.Security;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 市场类型名称
    /// </summary>
    [SecurityCritical]
    public class StockTypeName : GarvilixBaseClass
    {
        public string m_szName;

        public StockTypeName()
        {
            m_szName = "";
        }

        /// <summary>
        /// 给所占字节数 
        /// </summary>
        /// <returns>所占字节数</returns>
        public static int size()
        {
            return 20;
        }

        public override int Size()
        {
            return size();
        }
        /// <summary>
        ///  得到该类的字节数组
        /// </summary>
        /// <returns> 字节数组 </returns>
        public override byte[] GetSBytes()
        {
            byte[] p_byData = new byte[Size()];
            byte[] buf = GarvilixConverter.StringToBytes(m_szName);
            // Positions past the end of the converted string are set to 0. A string that converts
            // to more than 20 bytes keeps only its first 20.
            for (int i = 0; i < Size(); i++)
            {
                if (i >= buf.Length)
                {
                    p_byData[i] = 0x00;
                }
                else
                {
                    p_byData[i] = buf[i];
                }
            }
            return p_byData;
        }
        /// <summary>
        ///  读取数据
        /// </summary>
        /// <param name="pStockTypeName">股票类型名称</param>
        /// <param name="pData">数据</param>
        /// <param name="nBegin">起始位置</param>
        /// <returns>int 读取位置</returns>

        [SecurityCritical]
        public static int ReadData(StockTypeName pStockTypeName, byte[] pData, int nBegin)
        {
            if (pStockTypeName == null)
            {
                return -1;
            }
            // The next line overwrites this value, so the name kept is the GBK decoding. Either
            // way 20 bytes are consumed, and -1 comes back only for a null target.
            pStockTypeName.m_szName = GarvilixConverter.BytesToString(pData, nBegin, pStockTypeName.Size());
            pStockTypeName.m_szName = GarvilixConverter.BytesToStringForGBK(pData, nBegin, pStockTypeName.Size());
            nBegin += pStockTypeName.Size();
            return nBegin;
        }
    }
}
