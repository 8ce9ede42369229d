using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 沪深香港股票实时数据-For read from server
    /// </summary>
    public class HSHKStockRealTime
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
        public int m_lYield; //Range
        //涨幅
        public int m_lBuyCount1; //Bid volume
        //买入1量
        public int m_lBuyCount2; //Bid volume
        //买入2量
        public int m_lBuyCount3; //Bid volume
        //买入3量
        public int m_lBuyCount4; //Bid volume
        //买入4量
        public int m_lBuyCount5; //Bid volume
        //买入5量
        public int m_lSellCount1; //Offer volume
        //卖出1量
        public int m_lSellCount2; //Offer volume
        //卖出2量
        public int m_lSellCount3; //Offer volume
        //卖出3量
        public int m_lSellCount4; //Offer volume
        //卖出4量
        public int m_lSellCount5; //Offer volume
        //卖出5量
        public short m_lSellOrder1; //Offer volume order
        //卖出委托
        public short m_lSellOrder2; //Offer volume order
        //卖出委托
        public short m_lSellOrder3; //Offer volume order
        //卖出委托
        public short m_lSellOrder4; //Offer volume order
        //卖出委托
        public short m_lSellOrder5; //Offer volume order
        //卖出委托
        public short m_lBuyOrder1; //Bid volume order
        //买入委托
        public short m_lBuyOrder2; //Bid volume order
        //买入委托
        public short m_lBuyOrder3; //Bid volume order
        //买入委托
        public short m_lBuyOrder4; //Bid volume order
        //买入委托
        public short m_lBuyOrder5; //Bid volume order
        //买入委托
        public int m_lIEP; //Buy and sell balanced price - Foreign balance price
        //买卖平衡价-外平衡价
        public int m_lIEV; //Buy and sell balanced volume - Foreign balance volume
        //买卖平衡量-外平衡量
        public int m_lMatchType; //Transaction type (i.e. inner matching, extra matching)
        //成交类型(即内成交,外成交)

        public static int size()
        {
            return 108;
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            var r = new byte[size()];

            return r;
        }

        #region Read Data

        public static int ReadData(HSHKStockRealTime pHSHKStockRealTime, byte[] pData, int nBegin)
        {
            if (pHSHKStockRealTime == null)
                return -1;

            pHSHKStockRealTime.m_lOpen = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_fAvgPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lBuyPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lYield = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lBuyCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lBuyCount2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lBuyCount3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lBuyCount4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lBuyCount5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellCount1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellCount2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellCount3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellCount4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellCount5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lSellOrder1 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lSellOrder2 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lSellOrder3 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lSellOrder4 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lSellOrder5 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lBuyOrder1 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lBuyOrder2 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lBuyOrder3 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lBuyOrder4 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lBuyOrder5 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pHSHKStockRealTime.m_lIEP = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lIEV = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pHSHKStockRealTime.m_lMatchType = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            nBegin += 4;

            return nBegin;
        }

        #endregion
    }
}
