/*
 * Request for one stock's historical intraday trend on a given date: the CodeInfo comes first,
 * then a 4-byte date. GetSBytes writes them in that order, and ReadData reads them back into an
 * existing instance and returns the next offset, or -1 for a null instance.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using ALNOVIK.Garvilix.Common.Help;

    public class ReqHisTrend
    {
        public int m_lDate;
        public CodeInfo m_ciStockCode = new CodeInfo();

        public static int size()
        {
            return 4 + CodeInfo.size();
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] destination = new byte[size()];
            int destinationIndex = 0;
            // The code is written before the date even though the date field is declared first.
            Array.Copy(this.m_ciStockCode.GetSBytes(), 0, destination, destinationIndex, CodeInfo.size());
            destinationIndex += CodeInfo.size();
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_lDate), 0, destination, destinationIndex, 4);
            return destination;
        }

        /// <summary>
        /// 读取历史分时数据
        /// </summary>
        public static int ReadData(ReqHisTrend pReqHisTrend, byte[] pData, int nBegin)
        {
            if (pReqHisTrend == null)
            {
                return -1;
            }
            // The code's returned offset is used directly as the start of the date.
            nBegin = CodeInfo.ReadData(pReqHisTrend.m_ciStockCode, pData, nBegin);
            pReqHisTrend.m_lDate = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            return nBegin;
        }
    }
}
