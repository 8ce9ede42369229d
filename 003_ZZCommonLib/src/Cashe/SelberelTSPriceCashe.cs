/*
 * Decodes a simplified intraday trend reply into a price series for one stock. ReadData builds a
 * fresh StockUserInfo from the reply head's code and lets AnsTrendDataSimple.ReadDataEx parse the
 * buffer using that code's type. It then copies the history length and the other and real-time
 * blocks, sets the stock's previous close, and appends one price per history slot to
 * m_pPriceValues, carrying values forward over zero slots.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    public class SelberelTSPriceCashe
    {
        public DataHead Head = null;
        public StockUserInfo stock = null;
        public  int m_nValueNum;// 价格序列长度
        public  StockOtherData m_pOtherData;//其它数据
        public  ShareRealTimeData m_pShareNowData;//最新成交数据
        /// <summary>
        /// ReadData appends to this list and does not clear it first.
        /// </summary>
        public IList<int> m_pPriceValues; // 价格序列

        //得到分时成交数据
        public bool ReadData(DataHead head, byte[] pData, int nBeginPos)
        {
            GarvilixLog.Write(String.Format("OnDealWithData RT_TRENDSimple_price"), TraceLevel.Off);

            int nBegin = nBeginPos;
            AnsTrendDataSimple pTrend = new AnsTrendDataSimple();
            StockUserInfo t = new StockUserInfo();
            t.m_ciStockCode = head.m_nPrivateKey;
            // 对价格取小数位
            ushort nStockType = 0x1000;
            if (t != null)
            {
                nStockType = t.m_ciStockCode.m_cCodeType;
            }
            // ReadDataEx returns the next read position, or a negative value when parsing fails;
            // in that case the method returns false and the fields keep their earlier values.
            nBegin = AnsTrendDataSimple.ReadDataEx(pTrend, pData, nBegin, nStockType);

            if (nBegin < 0)
            {
                return false;
            }

            m_nValueNum = pTrend.m_nHisLen;
            m_pOtherData = pTrend.m_othData;
            m_pShareNowData = pTrend.m_ShareRealTimeData;

            // 设置stock的昨收
            t.SetPreClose(pTrend);
            stock = t;

            IList<int> pHisData = pTrend.m_pHisData;
            if (pHisData == null)
                return false;

            // m_nValueNum bounds the loop, so pHisData must hold at least that many entries.
            for (int i = 0; i < m_nValueNum; ++i)
            {
                int vPrice = pHisData[i]; // 取价格
                int currdate = vPrice;
                // A zero slot has no price of its own: the first slot takes the previous close,
                // and later ones repeat the value just appended. With a previous close of 1000 and
                // history 0, 1050, 0, 1060, the series becomes 1000, 1050, 1050, 1060.
                if (currdate == 0)
                {
                    if (i == 0)
                    {
                        currdate = t.m_lPrevClose;
                    }
                    else
                    {
                        currdate = m_pPriceValues[i - 1];
                    }
                }
                m_pPriceValues.Add(currdate); // 价格序列+1
            }
            return true;

        }


    }
}
