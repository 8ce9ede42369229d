/*
 * Holds a real-time quote made of code info, other data and share real-time data. It reads them in
 * that order from one buffer, and each reader continues at the offset the previous one returned.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 通用，实时行情数据--For Read from server
    /// </summary>
    public class CommRealTimeData
    {
        public CodeInfo m_ciStockCode = new CodeInfo(); //Stock Code Info
        //股票代码信息
        public StockOtherData m_othData = new StockOtherData();
        public ShareRealTimeData m_ShareRealTimeData = new ShareRealTimeData();

        public static int size()
        {
            return CodeInfo.size() + StockOtherData.size()
                   + ShareRealTimeData.size();
        }

        public int Size()
        {
            // Swaps the static size of the share block for this instance's Size(), so the total
            // follows what the share block reports for the data it holds.
            return size() - ShareRealTimeData.size() + m_ShareRealTimeData.Size();
        }

        public byte[] GetSBytes()
        {
            var r = new byte[Size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Returns the offset past the last block, or -1 when the target is null or any nested read
        /// fails.
        /// </summary>
        public static int ReadData(CommRealTimeData pCommRealTimeData, byte[] pData, int nBegin)
        {
            if (pCommRealTimeData == null)
                return -1;
            nBegin = CodeInfo.ReadData(pCommRealTimeData.m_ciStockCode, pData, nBegin);
            if (nBegin < 0)
                return -1;
            nBegin = StockOtherData.ReadData(pCommRealTimeData.m_othData, pData, nBegin);
            if (nBegin < 0)
                return -1;
            // The code type just read into m_ciStockCode is passed as the market, so CodeInfo must
            // be read before this call.
            nBegin = ShareRealTimeData.ReadData(pCommRealTimeData.m_ShareRealTimeData, pData, nBegin,
                pCommRealTimeData.m_ciStockCode.m_cCodeType);
            if (nBegin < 0)
                return -1;

            return nBegin;
        }

        #endregion
    }
}
