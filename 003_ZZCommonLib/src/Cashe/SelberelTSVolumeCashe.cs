/*
 * Decodes the same simplified trend reply into a volume series. ReadData parses with the given
 * stock's code type, or 0x1000 when no stock is given, and stores the history length. It updates
 * the stock's previous close and appends one value per history slot to m_pChengJiaoValues,
 * adjusting nonzero slots against a stored previous value.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    internal class SelberelTSVolumeCashe
    {
        public ushort CasheType;
        public object stock;
        public int m_nValueNum;// 成交量序列长度
        public IList<ulong> m_pChengJiaoValues; // 成交量序列

        //得到分时成交量数据
        public bool ReadData(StockUserInfo pStockS, byte[] pData, int nBeginPos)
        {
            AnsTrendDataSimple pTrend = new AnsTrendDataSimple();
            ushort nStockType = 0x1000;
            if (pStockS != null)
            {
                nStockType = pStockS.m_ciStockCode.m_cCodeType;
            }
            int nBegin = nBeginPos;
            // A negative return means the parse failed; the method stops before touching the
            // length or the stock.
            nBegin = AnsTrendDataSimple.ReadDataEx(pTrend, pData, nBegin, nStockType);
            if (nBegin < 0)
            {
                return false;
            }

            m_nValueNum = pTrend.m_nHisLen;
            // 设置stock的昨收
            if (pStockS != null)
            {
                pStockS.SetPreClose(pTrend);
            }
            stock = pStockS;

            ulong nPrevValue = 0;
            ulong nValue = 0;
            IList<uint> pHisDatas = pTrend.m_pHisDatas;
            if (pHisDatas == null)
                return false;

            // pHisDatas must hold at least m_nValueNum entries.
            for (int i = 0; i < m_nValueNum; ++i)
            {
                nValue = pHisDatas[i];
                // Zero slots are appended unchanged and leave nPrevValue alone. For a nonzero
                // slot, the stored value is subtracted and the difference becomes the new stored
                // value, so history 100, 250, 0, 400 yields 100, 150, 0, 250.
                if (nValue != 0)
                {
                    nValue -= nPrevValue;
                    nPrevValue = nValue;
                }
                m_pChengJiaoValues.Add(nValue); // 成交量序列+1
            }
            return true;
        }
    }
}
