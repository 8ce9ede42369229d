/*
 * Request for a limited run of ticks for one stock, written by GetSBytes as the CodeInfo followed
 * by a 2-byte count and a 2-byte unsigned offset, 4 + CodeInfo.size() bytes in all.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using ALNOVIK.Garvilix.Common.Help;

    public class ReqLimitTick
    {
        public short m_nCount;
        public ushort m_nOffset;
        public CodeInfo m_pCode = new CodeInfo();

        public static int size()
        {
            return 2+2+CodeInfo.size();
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] destination = new byte[size()];
            int destinationIndex = 0;
            // The code goes first in the bytes even though the count and offset are declared
            // before it.
            Array.Copy(this.m_pCode.GetSBytes(), 0, destination, destinationIndex, CodeInfo.size());
            destinationIndex += CodeInfo.size();
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nCount), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.UInt16ToBytes(this.m_nOffset), 0, destination, destinationIndex, 2);
            return destination;
        }
    }
}
