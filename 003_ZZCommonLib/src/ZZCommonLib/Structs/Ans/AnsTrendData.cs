/*
 * Decodes a trend chart reply. The buffer holds a 16-bit count and alignment word, then a
 * StockOtherData block, then a ShareRealTimeData block, then count PriceVolItem records; ReadData
 * must keep that order because the records start only after both blocks. It returns the next
 * offset, or -1.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 走势图响应结构
    /// </summary>
    public class AnsTrendData
    {
        /// <summary>
        /// 返回9：30分以后的分时数据个数
        /// </summary>
        public short m_nHisLen;
        /// <summary>
        /// 字节对齐数
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 其他数据
        /// </summary>
        public StockOtherData m_othData
            = new StockOtherData();
        /// <summary>
        /// Created with the instance, like m_othData, so ReadData fills both blocks in place.
        /// </summary>
        public ShareRealTimeData m_ShareRealTimeData
            = new ShareRealTimeData();
        /// <summary>
        /// 分时数据数组
        /// </summary>
        public PriceVolItem[] m_pHisData;

        public static int size()
        {
            // Static minimum: the header, both blocks at their static sizes, and one record.
            return 4 + StockOtherData.size() + ShareRealTimeData.size() + PriceVolItem.size();
        }

        public int Size()
        {
            // Uses the two blocks' current sizes; with no records it falls back to size() and
            // drops this per-instance sizing.
            int nSize = 4 + m_othData.Size()+m_ShareRealTimeData.Size();
            if (m_nHisLen > 0)
            {
                for (short i = 0; i < m_nHisLen; i++)
                {
                    nSize += m_pHisData[i].Size();
                }
                return nSize;
            }
            else
            {
                return size();
            }
        }

        public byte[] GetSBytes()
        {
            byte[] strSendData = new byte[Size()];
            return strSendData;
        }

        public static int ReadData(AnsTrendData pAnsTrendData, byte[] pData, int nBegin, ushort nMarket)
        {
            if (pAnsTrendData == null)
                return -1;

            pAnsTrendData.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsTrendData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            nBegin = StockOtherData.ReadData(pAnsTrendData.m_othData, pData, nBegin);
            if (nBegin < 0)
                return -1;
            // nMarket is used only here, passed through to the shared real-time block.
            nBegin = ShareRealTimeData.ReadData(pAnsTrendData.m_ShareRealTimeData, pData, nBegin, nMarket);
            if (nBegin < 0)
                return -1;
            if (pAnsTrendData.m_nHisLen > 0)
            {
                pAnsTrendData.m_pHisData = new PriceVolItem[pAnsTrendData.m_nHisLen];
                for (int i = 0; i < pAnsTrendData.m_nHisLen; i++)
                {
                    pAnsTrendData.m_pHisData[i] = new PriceVolItem();
                    nBegin = PriceVolItem.ReadData(pAnsTrendData.m_pHisData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }
            return nBegin;
        }
    }
}
