/*
 * Decodes an auto-push reply: a 32-bit record count with no alignment word, then that many
 * CommRealTimeData records in sequence. ReadData returns the offset after the last record, or -1.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class AnsHSAutoPushData
    {
        /// <summary>
        /// 数据个数
        /// </summary>
        public int m_nSize;
        /// <summary>
        /// 返回数据结构
        /// </summary>
        public CommRealTimeData[] m_pstData;

        public static int size()
        {
            return 4 + CommRealTimeData.size();
        }

        public int Size()
        {
            // Starts from the 4-byte count; with no records the result stays 4 rather than the
            // larger static size().
            int nSize = 4;
            if (m_nSize > 0)
            {
                for (int i = 0; i < m_nSize; i++)
                {
                    nSize += m_pstData[i].Size();
                }
            }
            return nSize;
        }

        public byte[] GetSBytes()
        {
            byte[] strSendData = new byte[Size()];
            return strSendData;
        }

        public static int ReadData(AnsHSAutoPushData pAnsHSAutoPushData, byte[] pData, int nBegin)
        {
            if (pAnsHSAutoPushData == null)
                return -1;

            pAnsHSAutoPushData.m_nSize = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // A coarse bound: a count above the number of remaining bytes cannot fit, so it fails
            // before anything is allocated.
            if (pAnsHSAutoPushData.m_nSize > pData.Length - nBegin)
                return -1;

            // Zero or negative counts read nothing and keep the previous m_pstData.
            if (pAnsHSAutoPushData.m_nSize > 0)
            {
                pAnsHSAutoPushData.m_pstData = new CommRealTimeData[pAnsHSAutoPushData.m_nSize];
                for (int i = 0; i < pAnsHSAutoPushData.m_nSize; i++)
                {
                    pAnsHSAutoPushData.m_pstData[i] = new CommRealTimeData();
                    nBegin = CommRealTimeData.ReadData(pAnsHSAutoPushData.m_pstData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }

            return nBegin;
        }
    }
}
