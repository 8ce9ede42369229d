/*
 * Holds one price level's latest price and volume as two 32-bit integers. ReadData decodes them
 * from 8 bytes at the given offset and returns the offset after them, or -1 for a null target.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //表明某一价位上的成交量
    public class PriceVolItem
    {
        public int m_lNewPrice;
        public int m_lTotal;

        public PriceVolItem()
        {
        }

        public static int size()
        {
            return 8;
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] arry = new byte[Size()];

            return arry;
        }

        /**
  * 辅助功能，用于从系统的报文来读取当前的结构信息
  * @param pData
  * @param nBegin
  * @return
  */
        public static int ReadData(PriceVolItem pPriceVolItem, byte[] pData, int nBegin)
        {
            if (pPriceVolItem == null)
            {
                return -1;
            }
            // With nBegin = 16 the price comes from bytes 16–19 and the volume from 20–23, and 24
            // is returned.
            pPriceVolItem.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            pPriceVolItem.m_lTotal = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            return nBegin;
        }
    }
}
