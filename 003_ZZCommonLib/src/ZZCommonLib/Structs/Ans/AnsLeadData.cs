/*
 * Decodes a linked-quote reply: an IndexNowData block, then a 16-bit count and a 16-bit alignment
 * word, then that many StockLeadData records. ReadData must fill m_indData first because the count
 * sits after it in the buffer; it returns the next offset, or -1.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 挂钩应答数据
    /// </summary>
    public class AnsLeadData
    {
        /// <summary>
        /// 大盘数据
        /// </summary>
        public IndexNowData m_indData
            = new IndexNowData();
        /// <summary>
        /// 挂钩历史数据个数
        /// </summary>
        public short m_nHisLen;
        /// <summary>
        /// 字节对齐数
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 挂钩历史数据
        /// </summary>
        public StockLeadData[] m_pHisData;

        public static int size()
        {
            // Counts one record even when none are present.
            return IndexNowData.size() + 4 + StockLeadData.size();
        }

        public int Size()
        {
            if (m_nHisLen > 0)
            {
                // Treats records as fixed-size: for 3 records this is IndexNowData.size() + 4 + 3
                // * StockLeadData.size().
                return size() + (m_nHisLen - 1) * StockLeadData.size();
            }
            else
            {
                return size();
            }
        }

        public byte[] GetSBytes()
        {
            // Zero-filled buffer of Size() bytes; nothing is serialized into it.
            byte[] strSendData = new byte[Size()];
            return strSendData;
        }

        public static int ReadData(AnsLeadData pAnsLeadData, byte[] pData, int nBegin)
        {
            if (pAnsLeadData == null)
                return -1;

            // m_indData is created with the instance, so it is filled in place here.
            nBegin = IndexNowData.ReadData(pAnsLeadData.m_indData, pData, nBegin);
            if (nBegin < 0)
                return -1;

            pAnsLeadData.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsLeadData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            if (pAnsLeadData.m_nHisLen > 0)
            {
                pAnsLeadData.m_pHisData = new StockLeadData[pAnsLeadData.m_nHisLen];
                for (int i = 0; i < pAnsLeadData.m_nHisLen; i++)
                {
                    pAnsLeadData.m_pHisData[i] = new StockLeadData();
                    nBegin = StockLeadData.ReadData(pAnsLeadData.m_pHisData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }
            return nBegin;
        }
    }
}
