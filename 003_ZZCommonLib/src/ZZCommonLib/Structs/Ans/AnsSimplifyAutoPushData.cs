using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// Decodes a simplified auto-push reply: a 16-bit count and alignment word, then that many
    /// SimplifyStockItem records. Only reading is offered, with no sizing or serialization.
    /// </summary>
    public class AnsSimplifyAutoPushData
    {
        /// <summary>
        /// 数据个数
        /// </summary>
        public short m_nSize;
        /// <summary>
        /// 字节对齐
        /// </summary>
        public short m_nAlignment;
        /// <summary>
        /// 返回数据结构
        /// </summary>
        public SimplifyStockItem[] m_pstData;

        public static int ReadData(AnsSimplifyAutoPushData ansSimplifyAutoPushData, byte[] pData, int nBegin)
        {
            if (ansSimplifyAutoPushData == null)
                return -1;

            ansSimplifyAutoPushData.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            ansSimplifyAutoPushData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // Unlike the other replies here, an empty or negative count is a failure and returns
            // -1.
            if (ansSimplifyAutoPushData.m_nSize <= 0)
                return -1;

            ansSimplifyAutoPushData.m_pstData = new SimplifyStockItem[ansSimplifyAutoPushData.m_nSize];
            for (int i = 0; i < ansSimplifyAutoPushData.m_nSize; i++)
            {
                ansSimplifyAutoPushData.m_pstData[i] = new SimplifyStockItem();
                // Each returned offset is fed straight into the next read and returned at the end,
                // with no check in between.
                nBegin = SimplifyStockItem.ReadData(ansSimplifyAutoPushData.m_pstData[i], pData, nBegin);
            }

            return nBegin;
        }  
    }
}
