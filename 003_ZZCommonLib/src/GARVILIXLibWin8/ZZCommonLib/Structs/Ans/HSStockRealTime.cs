/*
 * Holds one Shanghai/Shenzhen real-time quote for a stock as 28 consecutive 32-bit integers and
 * decodes it from a message buffer. ReadData fills the fields in declaration order, four bytes
 * each, starting at the given offset. It returns the offset just past the last field, so the
 * caller can pass it on to the next structure's reader. size() fixes the layout length at 112
 * bytes (28 × 4), and Size() and GetSBytes use that same figure. ShareRealTimeData also uses it as
 * its fixed record stride.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //沪深市场，股票指数实时行情数据
    public class HSStockRealTime
    {
        public int m_lOpen;                        //今日开盘价
        public int m_lMaxPrice;                    //今日最高价
        public int m_lMinPrice;                    //今日最低价
        public int m_lNewPrice;                    //最新价  对于指数：今日收盘价
        public int m_lTotal;                       //总成交量（股），形成该价格的总成交量

        //指数分时图没这个数据，指数分时图可用这个数据补充代码“PreClose”
        public int m_fAvgPrice;                    //均价(保留2位小数, 精确到分)

        /// <summary>
        /// Five bid levels follow, each a price then a count, and ReadData reads them in this same
        /// interleaved order. Moving a field here without the matching change there shifts every
        /// later value.
        /// </summary>
        public int m_lBuyPrice1;                    //申买价格1
        public int m_lBuyCount1;                    //申买数量1
        public int m_lBuyPrice2;                    //申买价格2
        public int m_lBuyCount2;                    //申买数量2
        public int m_lBuyPrice3;                    //申买价格3
        public int m_lBuyCount3;                    //申买数量3
        public int m_lBuyPrice4;                    //申买价格4
        public int m_lBuyCount4;                    //申买数量4
        public int m_lBuyPrice5;                    //申买价格5
        public int m_lBuyCount5;                    //申买数量5
        /// <summary>
        /// Five ask levels, laid out like the bid levels; with nBegin = 0, ask price 1 sits at
        /// offset 64 (sixteen earlier fields × 4).
        /// </summary>
        public int m_lSellPrice1;                   //申卖价格1
        public int m_lSellCount1;                   //申卖数量1
        public int m_lSellPrice2;                   //申卖价格2
        public int m_lSellCount2;                   //申卖数量2
        public int m_lSellPrice3;                   //申卖价格3
        public int m_lSellCount3;                   //申卖数量3
        public int m_lSellPrice4;                   //申卖价格4
        public int m_lSellCount4;                   //申卖数量4
        public int m_lSellPrice5;                   //申卖价格5
        public int m_lSellCount5;                   //申卖数量5

        //指数分时图没这个数据
        public int m_nHand;                       //现手(每一笔交易的股数)

        //深证上市券种，现券二级市场的实时行情增加五档买卖单、现手、国债回购加权利率
        public int m_lNationalDebtRatio;             //国债回购加权利率

        public HSStockRealTime()
        {
        }

        /// <summary>
        /// Must equal the byte count ReadData consumes: 28 fields × 4 = 112.
        /// ShareRealTimeData.size() returns this value too, so changing it changes that stride.
        /// </summary>
        public static int size()
        {
            return 112;
        }

        /// <summary>
        /// Instance form of size(), for callers that ask an object rather than the type for its
        /// length.
        /// </summary>
        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] arry = new byte[size()];

            return arry;
        }

        //辅助功能，用于从系统的报文来读取当前的结构信息
        public static int ReadData(HSStockRealTime pHSStockRealTime, byte[] pData, int nBegin)
        {
            // A null target returns -1 instead of an offset, so callers test for a negative result
            // before using the value as the next position.
            if (pHSStockRealTime == null)
            {
                return -1;
            }
            // Each step reads four bytes at nBegin and then moves on by four; starting at 10, the
            // open price comes from bytes 10–13 and 122 is returned at the end.
            pHSStockRealTime.m_lOpen = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pHSStockRealTime.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pHSStockRealTime.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_fAvgPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyPrice2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyCount2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyPrice3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyCount3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyPrice4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyCount4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyPrice5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lBuyCount5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellPrice2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellCount2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellPrice3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellCount3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellPrice4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellCount4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellPrice5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lSellCount5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // The last two fields sit at offsets 104 and 108 from the record start.
            pHSStockRealTime.m_nHand = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSStockRealTime.m_lNationalDebtRatio = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            return nBegin;
        }

    }
}
