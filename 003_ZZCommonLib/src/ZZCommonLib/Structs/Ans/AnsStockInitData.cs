/*
 * Decodes a security initialization reply: a 16-bit count and alignment word, then that many
 * StockInitInfo records collected into a List. ReadData returns the offset after the last record,
 * or -1.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 证券初始化返回结构体
    /// </summary>
    public class AnsStockInitData
    {
        /// <summary>
        /// 返回数据个数
        /// </summary>
        public short m_nLen;

        public short m_nAlignment;

        public List<StockInitInfo> m_pStockInitData;

        public static int size()
        {
            return 4 + StockInitInfo.size();
        }

        public int Size()
        {
            int nSize = 4;
            // With a count, sums each item's Size, so the list must hold at least m_nLen items;
            // otherwise returns the one-record minimum.
            if (m_nLen > 0)
            {
                for (int i = 0; i < m_nLen; i++)
                {
                    nSize += m_pStockInitData[i].Size();
                }
                return nSize;
            }

            return size();
        }

        public static int ReadData(AnsStockInitData pStockInitData, byte[] pData, int nBegin)
        {
            if (pStockInitData == null)
                return -1;

            pStockInitData.m_nLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockInitData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            if (pStockInitData.m_nLen > 0)
            {
                // A fresh list replaces any earlier one; with no records the old list is kept.
                pStockInitData.m_pStockInitData = new List<StockInitInfo>();
                StockInitInfo item = null;

                for (int i = 0; i < pStockInitData.m_nLen; i++)
                {
                    item = new StockInitInfo();
                    nBegin = StockInitInfo.ReadData(item, pData, nBegin);
                    // An item is added only after it reads successfully; on failure the list keeps
                    // the items read so far and -1 is returned.
                    if (nBegin < 0)
                        return -1;
                    pStockInitData.m_pStockInitData.Add(item);
                }
            }
            return nBegin;
        }
    }
}
