/*
 * Holds a six-field real-time quote (open, high, low, latest, best bid and best ask prices) and
 * decodes it as six consecutive 32-bit integers. size() is 6 × 4 = 24 bytes, and ReadData returns
 * the offset just past them.
 */
using ALNOVIK.Garvilix.Common.Help;

//挂牌市场，挂牌规格品种等与现券相同品种的实时行情数据。
namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class HSWHRealTime
    {
        public int m_lOpen;                            //今日开盘价
        public int m_lMaxPrice;                        //今日成交最高价
        public int m_lMinPrice;                        //今日成交最低价
        public int m_lNewPrice;                        //最新价
        public int m_lBuyPrice;                        //买一价
        public int m_lSellPrice;                       //卖一价

        public HSWHRealTime()
        {
        }

        public static int size()
        {
            return 24;
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] arry = new byte[size()];

            return arry;
        }

        /// <summary>
        /// Returns -1 for a null target; otherwise reads the six fields in declaration order and
        /// returns nBegin + 24, for example 40 becomes 64.
        /// </summary>
        public static int ReadData(HSWHRealTime pHSWHRealTime, byte[] pData, int nBegin)
        {
            if (pHSWHRealTime == null)
            {
                return -1;
            }
            pHSWHRealTime.m_lOpen = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pHSWHRealTime.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pHSWHRealTime.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pHSWHRealTime.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            // ShareRealTimeData.Getm_lValue hands out these two fields for its Total and Avg
            // positions.
            pHSWHRealTime.m_lBuyPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pHSWHRealTime.m_lSellPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            return nBegin;
        }
    }
}
