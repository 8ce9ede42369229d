/*
 * Holds one market index's real-time snapshot (prices, totals, rise/fall counts, trend indicators
 * and reserved slots) and converts it to and from an 80-byte layout of mixed 32-bit and 16-bit
 * integers. ReadData decodes a buffer at a given offset into an existing instance and returns the
 * next offset. GetSBytes encodes an instance into a new 80-byte array in the same field order, and
 * SetIndexNowData copies another instance's values field by field. All three must agree with
 * size() on field order and widths: changing a field's type or position in one without the others
 * shifts every later field.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //本结构主要用于大盘股市实时行情的指标数据
    public class IndexNowData
    {
        public int m_lOpen;               //开盘价
        public int m_lMaxPrice;           //最高价
        public int m_lMinPrice;           //最低价
        public int m_lNewPrice;           //最新价
        public int m_lTotal;              //成交总额
        public int m_fAvgPrice;       //均价(保留2位小数, 精确到分) 对于深圳指数就是 “最新价”  201310举行研讨决定标记为【记录，本版本之后弃用】
        /// <summary>
        /// Declared Int16 because the layout gives each of these counts two bytes; widening them
        /// would change size() and both converters.
        /// </summary>
        public Int16 m_nRiseCount;         //上涨家数
        public Int16 m_nFallCount;         //下跌家数
        public int m_nTotalStock1;        //家数
        public int m_lBuyCount;           //委买笔数
        public int m_lSellCount;          //委卖笔数
        public Int16 m_nType;           //类型(前5位)+品种类型(后11位)：bit11非品种数据，0为指数品种数据
        public Int16 m_nLead;           //领先指标
        public Int16 m_nRiseTrend;      //上涨趋势
        public Int16 m_nFallTrend;      //下跌趋势
        public int m_lPreClose;           //昨收
        /// <summary>
        /// Reserved slots, three 16-bit values taking 6 bytes of the layout. The array is created
        /// here so GetSBytes and SetIndexNowData can index it, while ReadData skips these bytes
        /// rather than storing them.
        /// </summary>
        public Int16[] m_nNo2 = new Int16[3];       //保留
        public Int16 m_nTotalStock2;      //家数
        public int m_lADL;                //ADL线

        /// <summary>
        /// Three reserved 32-bit values taking 12 bytes, treated like m_nNo2: written by GetSBytes,
        /// copied by SetIndexNowData, skipped by ReadData.
        /// </summary>
        public int[] m_lNo3 = new int[3];            //保留
        public int m_nHand;              //现手(每一笔交易的股数)

        public IndexNowData()
        {

        }

        /// <summary>
        /// Copies every field from another instance into this one; a null source leaves this
        /// instance unchanged.
        /// </summary>
        public void SetIndexNowData(IndexNowData pIndexNowData)
        {
            if (pIndexNowData == null)
            {
                return;
            }
            m_lOpen = pIndexNowData.m_lOpen;
            m_lMaxPrice = pIndexNowData.m_lMaxPrice;
            m_lMinPrice = pIndexNowData.m_lMinPrice;
            m_lNewPrice = pIndexNowData.m_lNewPrice;
            m_lTotal = pIndexNowData.m_lTotal;
            m_fAvgPrice = pIndexNowData.m_fAvgPrice;
            m_nRiseCount = pIndexNowData.m_nRiseCount;
            m_nFallCount = pIndexNowData.m_nFallCount;
            m_nTotalStock1 = pIndexNowData.m_nTotalStock1;
            m_lBuyCount = pIndexNowData.m_lBuyCount;
            m_lSellCount = pIndexNowData.m_lSellCount;
            m_nType = pIndexNowData.m_nType;
            m_nLead = pIndexNowData.m_nLead;
            m_nRiseTrend = pIndexNowData.m_nRiseTrend;
            m_nFallTrend = pIndexNowData.m_nFallTrend;
            m_lPreClose = pIndexNowData.m_lPreClose;
            // Reserved values are copied element by element into this instance's own arrays, so
            // the two objects do not share an array and a later edit to one does not show in the
            // other.
            m_nNo2[0] = pIndexNowData.m_nNo2[0];
            m_nNo2[1] = pIndexNowData.m_nNo2[1];
            m_nNo2[2] = pIndexNowData.m_nNo2[2];
            m_nTotalStock2 = pIndexNowData.m_nTotalStock2;
            m_lADL = pIndexNowData.m_lADL;
            m_lNo3[0] = pIndexNowData.m_lNo3[0];
            m_lNo3[1] = pIndexNowData.m_lNo3[1];
            m_lNo3[2] = pIndexNowData.m_lNo3[2];
            m_nHand = pIndexNowData.m_nHand;
        }

        /// <summary>
        /// Layout length: six ints (24) + two shorts (4) + three ints (12) + four shorts (8) + one
        /// int (4) + three reserved shorts (6) + one short (2) + one int (4) + three reserved ints
        /// (12) + one int (4) = 80.
        /// </summary>
        public static int size()
        {
            return 80;
        }

        public int Size()
        {
            return size();
        }

        /**
         * 获取一个字节数据串
         * @return
         */
        public byte[] GetSBytes()
        {
            // Writes the fields in the same order and widths that ReadData reads them, advancing i
            // by 4 for Int32 fields and by 2 for Int16 fields. After the last field i reaches 80,
            // matching the allocated length.
            byte[] arry = new byte[Size()];
            int i = 0;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lOpen), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lMaxPrice), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lMinPrice), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lNewPrice), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lTotal), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_fAvgPrice), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nRiseCount), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nFallCount), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_nTotalStock1), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lBuyCount), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lSellCount), 0, (System.Array)arry, i, 4);
            i += 4;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nType), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nLead), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nRiseTrend), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nFallTrend), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lPreClose), 0, (System.Array)arry, i, 4);
            i += 4;
            // The loops run over the reserved arrays' current length, 3 each as initialized,
            // giving 6 and 12 bytes.
            for (int j = 0; j < m_nNo2.Length; j++)
            {
                Array.Copy(GarvilixConverter.Int16ToBytes(m_nNo2[j]), 0, (System.Array)arry, i, 2);
                i += 2;
            }
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nTotalStock2), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lADL), 0, (System.Array)arry, i, 4);
            i += 4;
            for (int j = 0; j < m_lNo3.Length; j++)
            {
                Array.Copy(GarvilixConverter.Int32ToBytes(m_lNo3[j]), 0, (System.Array)arry, i, 4);
                i += 4;
            }
            Array.Copy(GarvilixConverter.Int32ToBytes(m_nHand), 0, (System.Array)arry, i, 4);
            i += 4;

            return arry;
        }

        /**
         * 辅助功能，用于从系统的报文来读取当前的结构信息
         * @param pData
         * @param nBegin
         * @return
         */
        public static int ReadData(IndexNowData pIndexNowData, byte[] pData, int nBegin)
        {
            // Returns -1 for a null target; otherwise the return is nBegin + 80.
            if (pIndexNowData == null)
            {
                return -1;
            }
            pIndexNowData.m_lOpen = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_lTotal = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_fAvgPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            // The rise and fall counts are two bytes each; with nBegin = 0 they occupy offsets
            // 24–25 and 26–27.
            pIndexNowData.m_nRiseCount = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_nFallCount = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_nTotalStock1 = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_lBuyCount = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_lSellCount = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pIndexNowData.m_nType = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_nLead = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_nRiseTrend = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_nFallTrend = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_lPreClose = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            // Skips the three reserved 16-bit slots (3 × 2 = 6 bytes) without storing them, so
            // m_nNo2 keeps whatever it already held. A later GetSBytes therefore writes those
            // values, not the buffer's reserved bytes.
            nBegin += 6;
            pIndexNowData.m_nTotalStock2 = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pIndexNowData.m_lADL = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            // Skips the three reserved 32-bit slots (3 × 4 = 12 bytes) the same way, leaving
            // m_lNo3 untouched; with nBegin = 0, m_nHand is then read at offset 76.
            nBegin += 12;
            pIndexNowData.m_nHand = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            return nBegin;
        }
    }
}
