/*
 * Narrower form of a price-level item: the price is a 16-bit integer and the volume a 32-bit one,
 * for a 6-byte layout. GetSBytes writes price then volume, and ReadData reads them back in the
 * same order, returning the offset after them or -1 for a null target.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //表明某一价位上的成交量:成交价格和成交量基础数据类型
    public class PriceVolItemSimple
    {
        /// <summary>
        /// Only two bytes wide, so a price outside the Int16 range of -32768 to 32767 cannot be
        /// carried in this form.
        /// </summary>
        public Int16 m_lNewPrice;
        public int m_lTotal;

        public PriceVolItemSimple()
        {
        }

        public static int size()
        {
            return 6;
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] arry = new byte[Size()];

            int i = 0;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_lNewPrice), 0, (System.Array)arry, i, 2);
            i += 2;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lTotal), 0, (System.Array)arry, i, 4);
            i += 4;

            return arry;
        }

        /**
* 辅助功能，用于从系统的报文来读取当前的结构信息
* @param pData
* @param nBegin
* @return
*/
        public static int ReadData(PriceVolItemSimple pPriceVolItemSimple, byte[] pData, int nBegin)
        {
            if (pPriceVolItemSimple == null)
            {
                return -1;
            }
            pPriceVolItemSimple.m_lNewPrice = GarvilixConverter.BytesToInt16(pData, (nBegin));
            nBegin += 2;
            pPriceVolItemSimple.m_lTotal = GarvilixConverter.BytesToInt32(pData, (nBegin));
            nBegin += 4;
            return nBegin;
        }
    }
}
