/*
 * Decodes a report reply in one of two forms that share one header: a 16-bit count and alignment
 * word followed by either simple records (ReadData into m_pSimpleData) or full records (ReadDataEx
 * into m_pstData). Each reader reads records only when nMode is 1; any other mode consumes just
 * the 4-byte header and returns the offset after it. Size follows whichever array is set.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class AnsReportData
    {
        /// <summary>
        /// 股票个数
        /// </summary>
        public short m_nSize;
        /// <summary>
        /// 字节对齐
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 实时行情指针
        /// </summary>
        public CommRealTimeData[] m_pstData;

        /// <summary>
        /// Filled only by ReadData; m_pstData is filled only by ReadDataEx.
        /// </summary>
        public CommRealTimeDataSimple[] m_pSimpleData;

        public static int size()
        {
            return 4 + CommRealTimeData.size();
        }

        public int Size()
        {
            int nSize = 4;
            // Prefers m_pstData when it is set. Neither reader clears the other array, so on an
            // instance read both ways Size follows m_pstData. With both arrays null the result is
            // 4, not size().
            if (m_nSize > 0 && m_pstData != null)
            {
                for (int i = 0; i < m_nSize; i++)
                {
                    nSize += m_pstData[i].Size();
                }
            }
            else if (m_nSize > 0 && m_pSimpleData != null)//简版
            {
                for (int i = 0; i < m_nSize; i++)
                {
                    nSize += m_pSimpleData[i].Size();
                }
            }
            return nSize;
        }

        public byte[] GetSBytes()
        {
            // Zero-filled; no field is written.
            byte[] strSendData = new byte[Size()];
            return strSendData;
        }
        /// <summary>
        /// 简版数据读取
        /// </summary>
        /// <param name="pReportData"></param>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <param name="nMode"></param>
        /// <returns></returns>
        public static int ReadData(AnsReportData pReportData, byte[] pData, int nBegin, int nMode)
        {
            if (pReportData == null)
                return -1;

            pReportData.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pReportData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // Both conditions are needed; with nMode 0 and a count of 5 the records are left
            // unread and the returned offset points at the first one.
            if (pReportData.m_nSize > 0 && nMode == 1)
            {
                pReportData.m_pSimpleData = new CommRealTimeDataSimple[pReportData.m_nSize];
                for (int i = 0; i < pReportData.m_nSize; i++)
                {
                    pReportData.m_pSimpleData[i] = new CommRealTimeDataSimple();
                    nBegin = CommRealTimeDataSimple.ReadData(pReportData.m_pSimpleData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }

            return nBegin;
        }

        /// <summary>
        /// 完整数据读取
        /// </summary>
        /// <param name="pReportData"></param>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <param name="nMode"></param>
        /// <returns></returns>
        public static int ReadDataEx(AnsReportData pReportData, byte[] pData, int nBegin, int nMode)
        {
            if (pReportData == null)
                return -1;

            pReportData.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pReportData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // Same gating as ReadData, but builds full CommRealTimeData records.
            if (pReportData.m_nSize > 0 && nMode == 1)
            {
                pReportData.m_pstData = new CommRealTimeData[pReportData.m_nSize];
                for (int i = 0; i < pReportData.m_nSize; i++)
                {
                    pReportData.m_pstData[i] = new CommRealTimeData();
                    nBegin = CommRealTimeData.ReadData(pReportData.m_pstData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }

            return nBegin;
        }
    }
}
