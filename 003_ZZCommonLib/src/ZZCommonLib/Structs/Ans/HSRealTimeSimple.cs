/*
 * Holds a simplified real-time quote of 11 integer fields, read as consecutive 4-byte values into
 * a fixed 44-byte block. Two string fields sit alongside but take no part in reading or sizing.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 沪深实时数据-For read from server
    /// </summary>
    public class HSRealTimeSimple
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
        public int m_fAvgPrice; //Transaction price
        //成交金额
        public int m_lBuyPrice; //Bid price 
        //买入价
        public int m_lSellPrice; //Offer price
        //卖出价
        public int m_nHand; //Hand
        //每手
        public int m_lNationalDebtRatio; //Position
        //持仓
        public int m_l5DayVol; //5 days average volume
        //5日均量
        public string m_StockCode;

        /// <summary>
        /// Neither this nor m_StockCode is read by ReadData or counted in size(); both hold
        /// whatever is assigned to them directly, null by default.
        /// </summary>
        public string m_StockName;

        public static int size()
        {
            // Eleven 4-byte ints from m_lOpen to m_l5DayVol; the string fields add nothing.
            return 44;
        }

        public int Size()
        {
            // Constant, which lets CommRealTimeDataSimple.Size() equal its static size().
            return size();
        }

        public byte[] GetSBytes()
        {
            var r = new byte[size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Returns nBegin + 44, or -1 for a null target, reading fields in declaration order;
        /// starting at 0 ends at 44.
        /// </summary>
        public static int ReadData(HSRealTimeSimple pHSRealTimeSimple, byte[] pData, int nBegin)
        {
            if (pHSRealTimeSimple == null)
                return -1;

            pHSRealTimeSimple.m_lOpen = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_fAvgPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lBuyPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lSellPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_nHand = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSRealTimeSimple.m_lNationalDebtRatio = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // Last of the 11 values; the returned offset points to the byte after the block.
            pHSRealTimeSimple.m_l5DayVol = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            return nBegin;
        }

        #endregion
    }
}
