/*
 * Holds the first 11 fields of the futures quote and reads them as 11 consecutive 4-byte integers.
 * This gives a fixed 44-byte block laid out like the start of HSQHRealTime.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 沪深期货实时数据-For read from server
    /// </summary>
    public class HSQHRealTime_Min
    {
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

        public static int size()
        {
            // 11 fields x 4 bytes; must change with any field added to or removed from ReadData.
            return 44;
        }

        public int Size()
        {
            return size();
        }

        /// <summary>
        /// Gives a zero-filled 44-byte array without writing any fields.
        /// </summary>
        public byte[] GetSBytes()
        {
            var r = new byte[size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Returns nBegin + 44, or -1 for a null target. Fields are read strictly in declaration
        /// order, ending with the previous settlement price.
        /// </summary>
        public static int ReadData(HSQHRealTime_Min pHSQHRealTime_Min, byte[] pData, int nBegin)
        {
            if (pHSQHRealTime_Min == null)
                return -1;

            pHSQHRealTime_Min.m_lOpen = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lChiCangLiang = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lBuyPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lBuyCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lSellPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSQHRealTime_Min.m_lSellCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // Last field read; the offset now points just past this 44-byte block.
            pHSQHRealTime_Min.m_lPreJieSuanPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            return nBegin;
        }

        #endregion
    }
}
