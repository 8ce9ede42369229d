/*
 * Holds a fixed array of m_nCount (39) financial figures as floats. SetAllFinanceData fills it
 * position by position from an AnsCaiWuOtherData reply, converting each raw integer with
 * GarvilixConverter.IntBitsToFloat. GetDataByPos reads a slot back by index.
 */
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 财务数据
    /// </summary>
    public class CGarvilixFinanceData
    {
        public float[] m_fFinanceData;

        public CGarvilixFinanceData()
        {
            // m_nCount is a static field, so it is already 39 when this constructor runs.
            m_fFinanceData = new float[m_nCount];
        }

        public void SetAllFinanceData(AnsCaiWuOtherData pCaiWuData)
        {
            // A null reply or a size below 1 leaves the array unchanged. Slots beyond m_nSize keep
            // their previous values, and m_nSize may not exceed the 39 slots.
            if (pCaiWuData == null || pCaiWuData.m_nSize < 1)
            {
                return;
            }
            for (int i = 0; i < pCaiWuData.m_nSize; ++i)
            {
                m_fFinanceData[i] = GarvilixConverter.IntBitsToFloat(pCaiWuData.m_cData[i]);
            }
        }

        public float GetDataByID(short nID)
        {
            return 0;
        }

        public float GetDataByPos(int nPos)
        {
            // There is no range check: nPos must be 0 to 38, or the array access throws.
            return m_fFinanceData[nPos];
        }

        private void SetDataByPos(float fData, int nPos)
        {
            m_fFinanceData[nPos] = fData;
        }

        private static long GetDataIndex(short nID)
        {
            return 0;
        }

        private static int m_nCount = 39; //财务数据个数
    }
}
