/*
 * Request for one block list by name: a 4-byte CRC followed by a 40-byte name field. GetSBytes
 * writes the CRC and the GBK-encoded name and zero-fills the rest. ReadData reads both back into
 * an existing instance and returns the offset after the 44 bytes, or -1 for a null instance.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using ALNOVIK.Garvilix.Common.Help;

    public class ReqOneBlock
    {
        const int BLOCK_NAME_LENGTH = 40;//板块名称 

        public int m_lCRC;
        public string m_szBlockName = string.Empty;
        private char[] ayBlockName = new char[BLOCK_NAME_LENGTH]; 


        public ReqOneBlock()
        {
        }

        public static int size()
        {
            return 4 + 40;
        }

        public int Size()
        {
            return size();
        }

        public byte[] GetSBytes()
        {
            byte[] destination = new byte[size()];
            int destinationIndex = 0;

            Array.Copy(GarvilixConverter.IntToBytes(this.m_lCRC), 0, destination, destinationIndex, 4);
            destinationIndex += 4;
            byte[] arrbyte = GarvilixConverter.StringToGbkBytes(m_szBlockName);
            // The encoded name is not cut to length here, so it must be 40 bytes or fewer to fit
            // the buffer.
            Array.Copy(arrbyte, 0, destination, destinationIndex, arrbyte.Length);
            destinationIndex += arrbyte.Length;
            // The new array is already zero, so this loop only states the padding of the name area
            // explicitly.
            for (int i = destinationIndex; i < size(); ++i)
            {
                destination[i] = 0;
            }

            return destination;
        }

        public static int ReadData(ReqOneBlock pReqOneBlock, byte[] pData, int nBegin)
        {
            if (pReqOneBlock == null)
            {
                return -1;
            }
            pReqOneBlock.m_lCRC = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // Always consumes the full 40-byte field, whatever the length of the name inside it.
            pReqOneBlock.m_szBlockName = GarvilixConverter.BytesToString(pData, nBegin, BLOCK_NAME_LENGTH);
            nBegin += BLOCK_NAME_LENGTH;
            return nBegin;
        }
    }
}
