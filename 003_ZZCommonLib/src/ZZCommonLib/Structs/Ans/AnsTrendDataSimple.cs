/*
 * Holds and parses a simple trend response: a 4-byte header of two shorts, three fixed-size nested
 * blocks, then arrays of 4-byte values. ReadData and ReadDataEx walk one byte buffer from a start
 * offset. They hand the offset to each nested reader in turn and continue from the offset it
 * returns, and a negative offset anywhere means failure. m_nHisLen, read first, decides how many
 * history values follow, and the calc header's m_lTotal decides whether a second array follows.
 * ReadData fills the int arrays and ReadDataEx the uint lists, while Size and SizeEx report the
 * header plus the history length.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// Response for the simple stock trends. (And Read Data Tools)
    /// 简单分时走势应答数据. 以及读取数据的包
    /// </summary>
    public class AnsTrendDataSimple
    {
        /// <summary>
        /// Number of 4-byte history entries after the fixed part; a negative value means no arrays
        /// are read.
        /// </summary>
        public short m_nHisLen; //Length of the curve
        //曲线长度
        public short m_nAlignment;

        /// <summary>
        /// Nested blocks are created up front so the Read methods fill existing instances in place.
        /// </summary>
        public StockOtherData m_othData = new StockOtherData();
        //其它数据
        public ShareRealTimeData m_ShareRealTimeData = new ShareRealTimeData();
        //实时数据
        public PriceVolItem m_pCalcHeader = new PriceVolItem();

        /// <summary>
        /// Filled by ReadData; ReadDataEx sets these arrays to null and does not refill them.
        /// </summary>
        public int[] m_pHisData = null; //Store historical data
        //存储历史数据
        public int[] m_pRealInfo = null;

        /// <summary>
        /// Filled only by ReadDataEx; ReadData does not touch these lists.
        /// </summary>
        public IList<uint> m_pHisDatas; //Store historical data
        //存储历史数据
        public IList<uint> m_pRealInfos;

        public static int size()
        {
            // The 4 covers m_nHisLen and m_nAlignment, two bytes each; the rest is the fixed size
            // of the three nested blocks.
            return 4 + StockOtherData.size() + ShareRealTimeData.size() + PriceVolItem.size();
        }

        public int Size()
        {
            // Each history entry is 4 bytes, so m_nHisLen = 3 gives size() + 12; zero or negative
            // gives just size().
            if (m_nHisLen > 0)
                return size() + m_nHisLen*4;
            return size();
        }

        public int SizeEx()
        {
            // Adds 0 bytes when m_nHisLen is 0, so the result matches Size for every length.
            if (m_nHisLen >= 0)
                return size() + m_nHisLen*4;
            return size();
        }

        public byte[] GetSBytes()
        {
            // Returns a zero-filled array of Size() bytes; no field is written into it.
            var r = new byte[Size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Parses from nBegin and returns the offset just past the last byte consumed, or -1 on a
        /// null target, a failed nested read, or too few bytes for an array.
        /// </summary>
        public static int ReadData(AnsTrendDataSimple pAnsTrendDataSimple, byte[] pData, int nBegin, ushort nMarket)
        {
            if (pAnsTrendDataSimple == null)
                return -1;

            // Cleared first so that arrays from an earlier parse do not survive a response that
            // carries none.
            pAnsTrendDataSimple.m_pHisData = null;
            pAnsTrendDataSimple.m_pRealInfo = null;

            // m_nHisLen
            pAnsTrendDataSimple.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsTrendDataSimple.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;

            // Each nested reader takes the current offset and returns the next one, so the order
            // of these calls is the wire order.
            nBegin = StockOtherData.ReadData(pAnsTrendDataSimple.m_othData, pData, nBegin);
            if (nBegin < 0)
                return -1;

            nBegin = ShareRealTimeData.ReadData(pAnsTrendDataSimple.m_ShareRealTimeData, pData, nBegin, nMarket);
            if (nBegin < 0)
                return -1;

            nBegin = PriceVolItem.ReadData(pAnsTrendDataSimple.m_pCalcHeader, pData, nBegin);

            // A negative length ends parsing after the fixed part and leaves both arrays null.
            if (pAnsTrendDataSimple.m_nHisLen < 0)
                return nBegin;

            // Checks that m_nHisLen * 4 bytes remain, so a length larger than the rest of the
            // buffer returns -1 before any allocation.
            if (!HasRoom(pData, nBegin, pAnsTrendDataSimple.m_nHisLen))
                return -1;

            pAnsTrendDataSimple.m_pHisData = new int[pAnsTrendDataSimple.m_nHisLen];
            for (int i = 0; i < pAnsTrendDataSimple.m_nHisLen; ++i)
            {
                pAnsTrendDataSimple.m_pHisData[i] = GarvilixConverter.BytesToInt32(pData, nBegin);
                nBegin += 4;
            }

            // A negative m_lTotal in the calc header means no second array, and the offset after
            // the history is returned.
            if (pAnsTrendDataSimple.m_pCalcHeader.m_lTotal < 0)
                return nBegin;
            // The second array has the same m_nHisLen entries as the history.
            if (!HasRoom(pData, nBegin, pAnsTrendDataSimple.m_nHisLen))
                return -1;
            pAnsTrendDataSimple.m_pRealInfo = new int[pAnsTrendDataSimple.m_nHisLen];
            for (int i = 0; i < pAnsTrendDataSimple.m_nHisLen; ++i)
            {
                pAnsTrendDataSimple.m_pRealInfo[i] = GarvilixConverter.BytesToInt32(pData, nBegin);
                nBegin += 4;
            }

            return nBegin;
        }

        /// <summary>
        /// Same layout as ReadData up to the history, but stores unsigned values in lists and sizes
        /// the second list by m_lTotal instead of m_nHisLen.
        /// </summary>
        public static int ReadDataEx(AnsTrendDataSimple pAnsTrendDataSimple, byte[] pData, int nBegin, ushort nMarket)
        {
            if (pAnsTrendDataSimple == null)
                return -1;

            pAnsTrendDataSimple.m_pHisData = null;
            pAnsTrendDataSimple.m_pRealInfo = null;

            // m_nHisLen
            pAnsTrendDataSimple.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsTrendDataSimple.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;

            nBegin = StockOtherData.ReadData(pAnsTrendDataSimple.m_othData, pData, nBegin);
            if (nBegin < 0)
                return -1;

            nBegin = ShareRealTimeData.ReadData(pAnsTrendDataSimple.m_ShareRealTimeData, pData, nBegin, nMarket);
            if (nBegin < 0)
                return -1;

            nBegin = PriceVolItem.ReadData(pAnsTrendDataSimple.m_pCalcHeader, pData, nBegin);

            if (pAnsTrendDataSimple.m_nHisLen < 0)
                return nBegin;

            if (!HasRoom(pData, nBegin, pAnsTrendDataSimple.m_nHisLen))
                return -1;

            pAnsTrendDataSimple.m_pHisDatas = new List<uint>();
            for (int i = 0; i < pAnsTrendDataSimple.m_nHisLen; ++i)
            {
                pAnsTrendDataSimple.m_pHisDatas.Add(GarvilixConverter.BytesToUInt32(pData, nBegin));
                nBegin += 4;
            }

            if (pAnsTrendDataSimple.m_pCalcHeader.m_lTotal < 0)
                return nBegin;

            // Room is checked against m_lTotal entries here, so m_lTotal = 5 needs 20 bytes left.
            if (!HasRoom(pData, nBegin, pAnsTrendDataSimple.m_pCalcHeader.m_lTotal))
                return -1;

            pAnsTrendDataSimple.m_pRealInfos = new List<uint>();
            for (int i = 0; i < pAnsTrendDataSimple.m_pCalcHeader.m_lTotal; ++i)
            {
                pAnsTrendDataSimple.m_pRealInfos.Add(GarvilixConverter.BytesToUInt32(pData, nBegin));
                nBegin += 4;
            }
            return nBegin;
        }

        /// <summary>
        /// True when nCount 4-byte values fit between nBegin and the end of pData. The long casts
        /// keep nCount*4 and the subtraction from overflowing int. Example: with length 30, nBegin
        /// 18 and nCount 3, the check is 12 &lt;= 12, so it is true.
        /// </summary>
        private static bool HasRoom(byte[] pData, int nBegin, int nCount)
        {
            if (pData == null || nBegin < 0 || nCount < 0)
                return false;
            return (long) nCount*4 <= (long) pData.Length - nBegin;
        }

        #endregion
    }
}
