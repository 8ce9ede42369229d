/*
 * Pairs a stock code with a reduced index snapshot for classified quotes and reads both from one
 * buffer, code first.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //专门给分类行情用的简化版
    public class SimplifyStockItem
    {
        public CodeInfo m_ciStockCode = new CodeInfo();
        public SimplifyIndexNowData m_sSimplifyIndexNowData = new SimplifyIndexNowData();

        public static int ReadData(SimplifyStockItem simplifyStockItem, byte[] pData, int nBegin)
        {
            if (simplifyStockItem == null)
            {
                return -1;
            }
            // A negative result from the code reader stops decoding and yields -1, so the snapshot
            // is read only after a valid code offset.
            nBegin = CodeInfo.ReadData(simplifyStockItem.m_ciStockCode, pData, nBegin);
            if (nBegin < 0)
            {
                return -1;
            }
            return SimplifyIndexNowData.ReadData(simplifyStockItem.m_sSimplifyIndexNowData, pData, nBegin);
        }
    }
}
