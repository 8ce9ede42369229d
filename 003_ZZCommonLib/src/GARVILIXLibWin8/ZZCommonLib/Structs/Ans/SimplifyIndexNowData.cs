/*
 * Holds a reduced index snapshot of three 32-bit values and six 16-bit values and decodes it from
 * a buffer. ReadData fills them in declaration order and returns nBegin + 24 (3 × 4 + 6 × 2), or
 * -1 for a null target. Unlike IndexNowData it starts at the latest price and carries no open,
 * high, low or reserved slots.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //本结构主要用于大盘股市实时行情的指标数据
    public class SimplifyIndexNowData
    {
        public int m_lNewPrice;     //最新价
        public int m_lTotal;          //成交总额
        public int m_fAvgPrice;     //均价(保留2位小数, 精确到分) 对于深圳指数就是 “最新价”  201310举行研讨决定标记为【记录，本版本之后弃用】
        public Int16 m_nRiseCount;         //上涨家数
        public Int16 m_nFallCount;         //下跌家数
        public Int16 m_nLead;           //领先指标
        public Int16 m_nRiseTrend;      //上涨趋势
        public Int16 m_nFallTrend;      //下跌趋势
        public Int16 m_nTotalStock2;      //家数  现只用到沪深两市的总家数  2011.09.28

        public static int ReadData(SimplifyIndexNowData simplifyIndexNowData, byte[] pData, int nBegin)
        {
            if (simplifyIndexNowData == null)
            {
                return -1;
            }
            simplifyIndexNowData.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            simplifyIndexNowData.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            simplifyIndexNowData.m_fAvgPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // The six counts and trend values are two bytes each; with nBegin = 0 they start at
            // offset 12 and the last ends at 23.
            simplifyIndexNowData.m_nRiseCount = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            simplifyIndexNowData.m_nFallCount = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            simplifyIndexNowData.m_nLead = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            simplifyIndexNowData.m_nRiseTrend = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            simplifyIndexNowData.m_nFallTrend = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            simplifyIndexNowData.m_nTotalStock2 = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            return nBegin;
        }
    }
}
