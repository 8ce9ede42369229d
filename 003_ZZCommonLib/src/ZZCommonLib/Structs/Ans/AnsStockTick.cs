/*
 * Holds a tick reply: a 32-bit count with no alignment word, then that many StockTick records.
 * ReadData fills it from a buffer and returns the next offset, while the sizing members treat
 * ticks as fixed-size.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 分笔数据
    /// </summary>
    public class AnsStockTick
    {
        /// <summary>
        /// 分笔历史数据个数
        /// </summary>
        public int m_nSize;

        /// <summary>
        /// 分笔数据
        /// </summary>
        public StockTick[] m_traData;

        public AnsStockTick() { }

        /// <summary>
        /// Allocates the array but leaves every slot null.
        /// </summary>
        public AnsStockTick(int nSize)
        {
            m_nSize = nSize;
            m_traData = new StockTick[nSize];
        }


        public static int size()
        {
            return 4 + StockTick.size();
        }

        public int Size()
        {
            if (m_nSize > 0)
            {
                return size() + (m_nSize - 1) * StockTick.size();
            }
            else
            {
                return size();
            }
        }

        public byte[] GetSBytes()
        {
            // Uses the static one-record size, not Size(), so the length does not grow with
            // m_nSize.
            byte[] strSendData = new byte[size()];
            return strSendData;
        }


        public static int ReadData(AnsStockTick pAnsStockTick, byte[] pData, int nBegin)
        {
            if (pAnsStockTick == null)
                return -1;

            pAnsStockTick.m_nSize = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // Rejects a negative count or one above the remaining byte count; a count of 0 yields
            // an empty array, not null.
            if (pAnsStockTick.m_nSize < 0 || pAnsStockTick.m_nSize > pData.Length - nBegin)
                return -1;
            pAnsStockTick.m_traData = new StockTick[pAnsStockTick.m_nSize];
            for (int i = 0; i < pAnsStockTick.m_nSize; i++)
            {
                pAnsStockTick.m_traData[i] = new StockTick();
                nBegin = StockTick.ReadData(pAnsStockTick.m_traData[i], pData, nBegin);
                // Passes the item's negative result through unchanged instead of returning -1.
                if (nBegin < 0)
                    return nBegin;
            }
            return nBegin;
        }
    }

}
