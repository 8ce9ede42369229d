/*
 * Decodes a real-time quote reply: a 16-bit count and alignment word, then that many
 * CommRealTimeData records read in order. ReadData returns the offset past the last record, or -1
 * if the target is null or any record fails.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class AnsRealTime
    {
        /// <summary>
        /// 实时行情报告
        /// </summary>
        public short m_nSize;
        /// <summary>
        /// 字节对齐
        /// </summary>
        public short m_nAlignment;

        /// <summary>
        /// Holds m_nSize records after a successful read; stays unchanged when the count is zero or
        /// negative.
        /// </summary>
        public CommRealTimeData[] m_pnowData;

        public static int size()
        {
            return 4 + CommRealTimeData.size();
        }

        public int Size()
        {
            int nSize = 4;
            // With records, sums each one's Size; without, returns the static minimum that
            // includes one record's size.
            if (m_nSize > 0)
            {
                for (int i = 0; i < m_nSize; i++)
                {
                    nSize += m_pnowData[i].Size();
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
            // Zero-filled; no field is written.
            byte[] strSendData = new byte[Size()];
            return strSendData;
        }

        public static int ReadData(AnsRealTime pAnsRealTime, byte[] pData, int nBegin)
        {
            if (pAnsRealTime == null)
                return -1;

            pAnsRealTime.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsRealTime.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            if (pAnsRealTime.m_nSize > 0)
            {
                pAnsRealTime.m_pnowData = new CommRealTimeData[pAnsRealTime.m_nSize];
                for (int i = 0; i < pAnsRealTime.m_nSize; i++)
                {
                    pAnsRealTime.m_pnowData[i] = new CommRealTimeData();
                    nBegin = CommRealTimeData.ReadData(pAnsRealTime.m_pnowData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }

            return nBegin;
        }
    }
}
