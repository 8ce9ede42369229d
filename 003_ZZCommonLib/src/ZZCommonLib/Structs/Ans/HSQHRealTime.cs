/*
 * Holds a futures real-time quote of 24 integer fields and reads them from a byte buffer. ReadData
 * consumes one 4-byte integer per field in declaration order, so the field list doubles as the
 * wire layout. The fixed size() of 96 bytes is 24 x 4. Prices, volumes, settlement values, limits
 * and position counts all arrive as plain ints, with no scaling applied here.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 沪深期货实时数据-For read from server
    /// </summary>
    public class HSQHRealTime
    {
        /// <summary>
        /// Field order matches the read order in ReadData; inserting or moving a field without
        /// changing ReadData and size() shifts every later value.
        /// </summary>
        public int m_lOpen; //Open price
        //开盘价
        public int m_lMaxPrice; //Highest price
        //最高价
        public int m_lMinPrice; //Lowest price
        //最低价
        public int m_lNewPrice; //Last price
        //最新价
        public int m_lTotal; //Total volume
        //总手
        public int m_lChiCangLiang;
        //持仓量	
        public int m_lBuyPrice1; //Bid price 
        //买入价
        public int m_lBuyCount1; //Bid volume
        //买入量
        public int m_lSellPrice1; //Offer price
        //卖出价
        public int m_lSellCount1; //Offer volume
        //卖出量
        public int m_lPreJieSuanPrice; //Last settle price
        //上一结算价	
        public int m_lJieSuanPrice; //Settle price
        //结算价	
        public int m_lCurrentCLOSE;
        //今收盘
        public int m_lHIS_HIGH;
        //历史最高	
        public int m_lHIS_LOW;
        //历史最低	
        public int m_lUPPER_LIM;
        //涨停板	
        public int m_lLOWER_LIM;
        //跌停板
        public int m_nHand;
        //每手
        public int m_lPreCloseChiCang;
        //昨持仓
        public int m_lInt64PositionOpen;
        //开仓
        public int m_lInt64PositionFlat;
        //平仓
        public int m_lNominalOpen;
        //名义开仓
        public int m_lNominalFlat;
        //名义平仓
        public int m_lPreClose;
        //前收盘


        public static int size()
        {
            // Stays correct only while the class keeps exactly 24 four-byte fields read by
            // ReadData.
            return 96;
        }

        public int Size()
        {
            // Instance size equals the fixed size, because no part of this block varies in length.
            return size();
        }

        public byte[] GetSBytes()
        {
            // Returns a zero-filled 96-byte array; no field values are written into it.
            var r = new byte[size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Returns nBegin + 96, so 10 becomes 106, or -1 for a null target. The offset advances
        /// after every read, so each field lands on the next 4 bytes.
        /// </summary>
        public static int ReadData(HSQHRealTime pHSQHRealTime, byte[] pData, int nBegin)
        {
            if (pHSQHRealTime == null)
                return -1;

            pHSQHRealTime.m_lOpen = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lChiCangLiang = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lBuyPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lBuyCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lSellPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lSellCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // From here the fields go past the 11 shared with HSQHRealTime_Min, whose layout
            // matches the first 44 bytes of this block.
            pHSQHRealTime.m_lPreJieSuanPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lJieSuanPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lCurrentCLOSE = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lHIS_HIGH = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lHIS_LOW = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lUPPER_LIM = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lLOWER_LIM = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_nHand = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lPreCloseChiCang = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lInt64PositionOpen = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lInt64PositionFlat = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lNominalOpen = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lNominalFlat = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime.m_lPreClose = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // The returned offset is where the next data in the buffer begins.
            return nBegin;
        }

        #endregion
    }
}
