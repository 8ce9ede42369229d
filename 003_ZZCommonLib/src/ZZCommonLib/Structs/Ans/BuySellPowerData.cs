/*
 * Holds a bid and offer volume pair, read as two consecutive 4-byte integers with the bid first.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// BuySellPowerData
    /// </summary>
    public class BuySellPowerData
    {
        public int m_lBuyCount; //Bid volume 
        //买入量
        public int m_lSellCount; //Offer volume
        //卖出量

        public static int size()
        {
            // Two 4-byte integers give a fixed 8 bytes.
            return 4 + 4;
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            var r = new byte[Size()];

            return r;
        }

        #region Read Data

        /// <summary>
        /// Returns nBegin + 8 after reading bid then offer volume, or -1 for a null target.
        /// </summary>
        public static int ReadData(BuySellPowerData pBuySellPowerData, byte[] pData, int nBegin)
        {
            if (pBuySellPowerData == null)
                return -1;

            pBuySellPowerData.m_lBuyCount = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pBuySellPowerData.m_lSellCount = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            return nBegin;
        }

        #endregion
    }
}
