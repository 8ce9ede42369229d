/*
 * Holds a financial data block made of a 32-bit mask, a 32-bit count and that many 32-bit values,
 * and converts it both ways. GetSBytes writes mask, count and values in that order, and ReadData
 * reads the same layout back, returning the next offset or -1.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class AnsCaiWuOtherData
    {
        /// <summary>
        /// 掩码
        /// </summary>
        public int m_nMask;
        /// <summary>
        /// 个数
        /// </summary>
        public int m_nSize;
        /// <summary>
        /// 数据
        /// </summary>
        public int[] m_cData;

        public static int size()
        {
            // 12 bytes: mask, count and room for one value.
            return 12;
        }

        public int Size()
        {
            int nSize;
            if (m_nSize > 0)
            {
                // For a count n above zero this is 8 + 4n, e.g. n = 3 gives 12 + 2*4 = 20; a count
                // of 0 still gives 12, of which GetSBytes fills only the first 8.
                nSize = size() + (m_nSize-1)*4;
            }
            else
            {
                nSize = size();
            }

            return nSize;
        }

        public byte[] GetSBytes()
        {
            byte[] strSendData = new byte[Size()];
            int nBegin = 0;

            System.Array.Copy(GarvilixConverter.Int32ToBytes(m_nMask), 0, strSendData, nBegin, 4);
            nBegin += 4;

            System.Array.Copy(GarvilixConverter.Int32ToBytes(m_nSize), 0, strSendData, nBegin, 4);
            nBegin += 4;

            // m_cData must have at least m_nSize entries.
            for (int i = 0; i < m_nSize; i++)
            {
                System.Array.Copy(GarvilixConverter.Int32ToBytes(m_cData[i]), 0, strSendData, nBegin, 4);
                nBegin += 4;
            }
            return strSendData;
        }

        public static int ReadData(AnsCaiWuOtherData pAnsCaiWuOtherData, byte[] pData, int nBegin)
        {
            if (pAnsCaiWuOtherData == null)
                return -1;

            pAnsCaiWuOtherData.m_nMask = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pAnsCaiWuOtherData.m_nSize = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // Rejects counts the remaining bytes cannot hold: with 20 bytes in total and the
            // offset at 8, 12/4 = 3 values fit, so a count of 4 returns -1. A negative count
            // passes this check and reads nothing.
            if (pAnsCaiWuOtherData.m_nSize > (pData.Length - nBegin) / 4)
                return -1;
            if (pAnsCaiWuOtherData.m_nSize > 0)
            {
                pAnsCaiWuOtherData.m_cData = new int[pAnsCaiWuOtherData.m_nSize];
                for (int i = 0; i < pAnsCaiWuOtherData.m_nSize; i++)
                {
                    pAnsCaiWuOtherData.m_cData[i] = GarvilixConverter.BytesToInt32(pData, nBegin);
                    nBegin += 4;
                }
            }
            return nBegin;
        }
    }
}
