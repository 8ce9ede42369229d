/*
 * Decodes a major-index trend reply: an IndexNowData block, a 16-bit count and alignment word,
 * then four 32-bit values per counted entry, stored in m_pRet. ReadData does not fill m_pHisData;
 * getPriceVolItem reads whatever PriceVolItem objects the caller placed there.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 大盘走势应答数据
    /// </summary>
    public class AnsMajorIndexTrend
    {
        /// <summary>
        /// 大盘数据
        /// </summary>
        public IndexNowData m_indData
            = new IndexNowData();
        /// <summary>
        /// 对比股票个数
        /// </summary>
        public short m_nHisLen;
        /// <summary>
        /// 字节对齐数
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 对比股票数组
        /// </summary>
        public PriceVolItem[] m_pHisData;
        /// <summary>
        /// 对比返回字段数组 m_nHisLen*4
        /// </summary>
        public int[] m_pRet;

        /// <summary>
        /// Flattens m_pHisData into pairs, price at 2i and total at 2i+1, so two items give [p0,
        /// t0, p1, t1]. A null item leaves its pair at 0, and the array must hold at least
        /// m_nHisLen entries.
        /// </summary>
        public int[] getPriceVolItem()
        {
            int[] pReserved = new int[m_nHisLen * 2];
            for (int i = 0; i < m_nHisLen; i++ )
            {
                if (m_pHisData[i] != null)
                {
                    pReserved[i * 2] = m_pHisData[i].m_lNewPrice;
                    pReserved[i * 2 + 1] = m_pHisData[i].m_lTotal;
                }
            }
            return pReserved;

        }
        public static int size()
        {
            // The two 16-bit header values plus one PriceVolItem, even with no entries.
            return IndexNowData.size() + 2 + 2 + PriceVolItem.size();
        }

        public int Size()
        {
            if (m_nHisLen > 0)
            {
                // Counts entries at PriceVolItem.size() each, e.g. 3 entries add two more item
                // sizes to size().
                return size() + (m_nHisLen - 1) * PriceVolItem.size();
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

        public static int ReadData(AnsMajorIndexTrend pAnsMajorIndexTrend, byte[] pData, int nBegin)
        {
            if (pAnsMajorIndexTrend == null)
                return -1;

            nBegin = IndexNowData.ReadData(pAnsMajorIndexTrend.m_indData, pData, nBegin);
            if (nBegin < 0)
                return -1;

            pAnsMajorIndexTrend.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsMajorIndexTrend.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            if (pAnsMajorIndexTrend.m_nHisLen > 0)
            {
                // Room for four ints per entry, all starting at 0.
                pAnsMajorIndexTrend.m_pRet = new int[pAnsMajorIndexTrend.m_nHisLen * 4];
                for (int i = 0; i < pAnsMajorIndexTrend.m_nHisLen; i++)
                {

                    //堆几次判断 防止数据异常
                    pAnsMajorIndexTrend.m_pRet[i * 4] = GarvilixConverter.BytesToInt32(pData, nBegin);
                    nBegin += 4;
                    // Each check runs after its read, so the loop stops as soon as the offset
                    // reaches the buffer end and later slots stay 0. Example: 2 entries with 20
                    // bytes left fill m_pRet[0..4], then break with m_pRet[5..7] at 0 and the
                    // offset at pData.Length.
                    if (nBegin >= pData.Length)
                    {
                        break;
                    }
                    pAnsMajorIndexTrend.m_pRet[i * 4 + 1] = GarvilixConverter.BytesToInt32(pData, nBegin);
                    nBegin += 4;
                    if (nBegin >= pData.Length)
                    {
                        break;
                    }
                    pAnsMajorIndexTrend.m_pRet[i * 4 + 2] = GarvilixConverter.BytesToInt32(pData, nBegin);
                    nBegin += 4;
                    if (nBegin >= pData.Length)
                    {
                        break;
                    }
                    pAnsMajorIndexTrend.m_pRet[i * 4 + 3] = GarvilixConverter.BytesToInt32(pData, nBegin);
                    nBegin += 4;
                    if (nBegin >= pData.Length)
                    {
                        break;
                    }
                }
            }
            return nBegin;
        }
    }
}
