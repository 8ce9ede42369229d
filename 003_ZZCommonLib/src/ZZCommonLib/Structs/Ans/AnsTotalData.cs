/*
 * Decodes a history reply: a 16-bit count and alignment word, then that many GarvilixTotalItem
 * records filled in sequence. Only reading is offered.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class AnsTotalData
    {
        /// <summary>
        /// 历史数据记录的条数
        /// </summary>
        public short m_nHisLen;
        /// <summary>
        /// 字节对齐数
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 历史数据
        /// </summary>
        public GarvilixTotalItem[] m_pHisData;

        public static int ReadData(AnsTotalData pAnsTrendData, byte[] pData, int nBegin)
        {
            if (pAnsTrendData == null)
                return -1;

            pAnsTrendData.m_nHisLen = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAnsTrendData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // A zero or negative count reads no records, leaves m_pHisData untouched and returns
            // the offset after the 4-byte header.
            if (pAnsTrendData.m_nHisLen > 0)
            {
                pAnsTrendData.m_pHisData = new GarvilixTotalItem[pAnsTrendData.m_nHisLen];
                for (int i = 0; i < pAnsTrendData.m_nHisLen; i++)
                {
                    pAnsTrendData.m_pHisData[i] = new GarvilixTotalItem();
                    nBegin = GarvilixTotalItem.ReadData(pAnsTrendData.m_pHisData[i], pData, nBegin);
                    // Any failed record makes the whole read return -1.
                    if (nBegin < 0)
                        return -1;
                }
            }
            return nBegin;
        }
    }
}
