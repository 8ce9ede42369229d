/*
 * Stores an opening and a closing time as two 16-bit values and serializes them as four bytes,
 * open first. ReadData reads them back in the same order and returns the next position, and
 * GetDist gives close minus open.
 */
using System;

namespace ALNOVIK.Garvilix.Common.Structs
{
    public class HSTypeTime : GarvilixBaseClass
    {
        public Int16 m_nOpenTime; //开盘时间
        public Int16 m_nCloseTime;//收盘时间
        public HSTypeTime()
        {

        }
        /// <summary>
        /// 方法GetDist，计算开盘时间与收盘时间差
        /// </summary>
        /// <returns></returns>
        public Int16 GetDist()
        {
            try
            {
                // The difference is computed as int and cast back to Int16: open 570 and close 900
                // give 330.
                return (Int16)(m_nCloseTime - m_nOpenTime);
            }
            catch
            {
                return 0;
            }
        }
        public static new int size()
        {
            return 2 + 2;
        }

        public override int Size()
        {
            return size();
        }

        public override byte[] GetSBytes()
        {
            byte[] sBytes = new byte[Size()];
            int nPos = 0;

            Array.Copy(Help.GarvilixConverter.Int16ToBytes((Int16)m_nOpenTime), 0, sBytes, nPos, 2);
            nPos += 2;
            Array.Copy(Help.GarvilixConverter.Int16ToBytes((Int16)m_nCloseTime), 0, sBytes, nPos, 2);

            return sBytes;
        }

        public static int ReadData(HSTypeTime pHSTypeTime, byte[] pData, int nBegin)
        {
            // A null target gives -1; the buffer length is not checked.
            if (pHSTypeTime == null) return -1;
            pHSTypeTime.m_nOpenTime = Help.GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSTypeTime.m_nCloseTime = Help.GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // Position after the 4 bytes.
            return nBegin;
        }
    }
}
