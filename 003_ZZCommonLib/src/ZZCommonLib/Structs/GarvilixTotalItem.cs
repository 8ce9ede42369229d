/*
 * Holds one 32-bit count. ReadData fills it from the four bytes at nBegin and returns nBegin+4, or
 * -1 when the target is null.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class GarvilixTotalItem
    {
        public int m_nTotal;
        public static int ReadData(GarvilixTotalItem totalItem, byte[] pData, int nBegin)
        {
            if (totalItem == null)
            {
                return (-1);
            }
            totalItem.m_nTotal = ALNOVIK.Garvilix.Common.Help.GarvilixConverter.BytesToInt32(pData, nBegin); nBegin += 4;
            return nBegin;
        }
    }
}
