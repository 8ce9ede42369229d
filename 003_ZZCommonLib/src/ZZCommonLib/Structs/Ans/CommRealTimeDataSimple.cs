/*
 * Holds a simplified real-time quote of code info, other data and an HSRealTimeSimple block. It
 * reads the three in that order, each continuing at the offset the previous one returned.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 通用，实时行情数据--For Read from server
    /// </summary>
    public class CommRealTimeDataSimple
    {
        public CodeInfo m_ciStockCode = new CodeInfo(); //Stock Code Info
        //股票代码信息
        public StockOtherData m_othData = new StockOtherData();
        public HSRealTimeSimple m_RealTimeSimple = new HSRealTimeSimple();

        public static int size()
        {
            return CodeInfo.size() + StockOtherData.size()
                   + HSRealTimeSimple.size();
        }

        public int Size()
        {
            // HSRealTimeSimple.Size() always returns its fixed 44, so this equals size().
            return size() - HSRealTimeSimple.size() + m_RealTimeSimple.Size();
        }

        public byte[] GetSByte()
        {
            var r = new byte[Size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Returns the offset past the three blocks, or -1 on a null target or any failed nested
        /// read.
        /// </summary>
        public static int ReadData(CommRealTimeDataSimple pRealTimeSimple, byte[] pData, int nBegin)
        {
            if (pRealTimeSimple == null)
                return -1;
            nBegin = CodeInfo.ReadData(pRealTimeSimple.m_ciStockCode, pData, nBegin);
            if (nBegin < 0)
                return -1;
            nBegin = StockOtherData.ReadData(pRealTimeSimple.m_othData, pData, nBegin);
            if (nBegin < 0)
                return -1;
            nBegin = HSRealTimeSimple.ReadData(pRealTimeSimple.m_RealTimeSimple, pData, nBegin);
            if (nBegin < 0)
                return -1;
            return nBegin;
        }

        #endregion
    }
}
