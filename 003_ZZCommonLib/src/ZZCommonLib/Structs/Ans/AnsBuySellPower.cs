/*
 * Decodes a buying and selling power reply: a 4-byte header of two 16-bit values, count then
 * alignment, followed by that many BuySellPowerData records read in sequence. ReadData fills an
 * existing instance and returns the offset just past the last byte it consumed, or -1 on failure,
 * so callers can chain further reads from the same buffer.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 买卖力道响应数据
    /// </summary>
    public class AnsBuySellPower
    {
        /// <summary>
        /// 买卖力道历史数据个数
        /// </summary>
        public short m_nHisLen;
        /// <summary>
        /// 字节对齐数
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 买卖力道历史数据
        /// </summary>
        public BuySellPowerData[] m_pHisData;

        public static int size()
        {
            // Minimum size: the 4-byte header plus one record, used when there are no records.
            return 4 + BuySellPowerData.size();
        }

        public int Size()
        {
            int nSize = 4;
            if (m_nHisLen > 0)
            {
                // Sums each record's own Size, so m_pHisData must hold at least m_nHisLen non-null
                // entries.
                for (int i = 0; i < m_nHisLen; i++)
                {
                    nSize += m_pHisData[i].Size();
                }
                return nSize;
            }
            else
            {
                return size();
            }
        }

        public byte[] GetSBytes()
        {
            // Returns a zero-filled buffer of the computed length; no field is written into it.
            byte[] strSendData = new byte[Size()];
            return strSendData;
        }

        public static int ReadData(AnsBuySellPower pAnsBuySellPower, byte[] pData, int nBegin)
        {
            if (pAnsBuySellPower == null)
                return -1;

            pAnsBuySellPower.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsBuySellPower.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // A zero or negative count reads no records and leaves m_pHisData as it was.
            if (pAnsBuySellPower.m_nHisLen > 0)
            {
                pAnsBuySellPower.m_pHisData = new BuySellPowerData[pAnsBuySellPower.m_nHisLen];
                for (int i = 0; i < pAnsBuySellPower.m_nHisLen; i++)
                {
                    pAnsBuySellPower.m_pHisData[i] = new BuySellPowerData();
                    nBegin = BuySellPowerData.ReadData(pAnsBuySellPower.m_pHisData[i], pData, nBegin);
                    if (nBegin < 0)
                        return -1;
                }
            }
            return nBegin;
        }
    }
}
