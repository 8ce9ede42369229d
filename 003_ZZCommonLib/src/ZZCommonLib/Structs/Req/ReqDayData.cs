/*
 * Request for day or minute bar data for one stock: period number, count, begin position, day
 * count, period type and a CodeInfo, 12 fixed bytes followed by the code. GetSBytes writes these
 * in that order into a size() buffer. ReadData reads the same order back into an existing instance
 * and returns the offset after the code, or -1 for a null instance.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using ALNOVIK.Garvilix.Common.Help;

    public class ReqDayData
    {
        public short m_nPeriodNum;
        public short m_nSize;
        public int m_lBeginPosition;
        public short m_nDay;
        public ushort m_cPeriod;
        public CodeInfo m_ciCode;

        public ReqDayData()
        {
            this.m_ciCode = new CodeInfo();
        }

        public static int size()
        {
            return 12 + CodeInfo.size();
        }

        /// <summary>
        /// m_nSize 3 gives size() plus two more CodeInfo sizes; GetSBytes still writes only size()
        /// bytes.
        /// </summary>
        public int Size()
        {
            if (this.m_nSize > 0)
            {
                return (size() + ((this.m_nSize - 1) * CodeInfo.size()));
            }
            return size();
        }

        public byte[] GetSBytes()
        {
            // Always exactly 12 bytes plus one code, whatever m_nSize holds.
            byte[] destination = new byte[size()];
            int destinationIndex = 0;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nPeriodNum), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nSize), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_lBeginPosition), 0, destination, destinationIndex, 4);
            destinationIndex += 4;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nDay), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.UInt16ToBytes(this.m_cPeriod), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(this.m_ciCode.GetSBytes(), 0, destination, destinationIndex, CodeInfo.size());
            return destination;
        }

        /// <summary>
        /// 读取日线（分钟）数据
        /// </summary>
        public static int ReadData(ReqDayData pReqDayData, byte[] pData, int nBegin)
        {
            if (pReqDayData == null)
            {
                return -1;
            }
            pReqDayData.m_nPeriodNum = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pReqDayData.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pReqDayData.m_lBeginPosition = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pReqDayData.m_nDay = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pReqDayData.m_cPeriod = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            // The offset returned by CodeInfo.ReadData is passed back unchecked, so a negative
            // result reaches the caller as is.
            nBegin = CodeInfo.ReadData(pReqDayData.m_ciCode, pData, nBegin);
            return nBegin;
        }
    }
}
