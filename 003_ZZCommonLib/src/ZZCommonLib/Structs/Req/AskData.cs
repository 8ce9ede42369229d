/*
 * Request header that precedes the request bodies: a 2-byte type, index and server bytes, a 4-byte
 * key, a private CodeInfo, a 2-byte code count and a 2-byte alignment word, optionally followed by
 * CodeInfo entries. size() is this header plus one code slot, Size() grows with m_nSize and
 * SizeEx() with the actual m_pCode array. GetSBytes writes only the header, GetBytes writes the
 * header plus m_nSize codes, and ReadData parses just the header back into an existing instance
 * and returns the next offset.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ALNOVIK.Garvilix.Common.Help;

    public class AskData
    {
        public ushort m_nType;
        public byte m_nIndex;
        public byte m_cSrv;
        public int m_lKey;
        public short m_nSize;
        public short m_nAlignment;
        public CodeInfo[] m_pCode;
        public CodeInfo m_nPrivateKey = new CodeInfo();
        /// <summary>
        /// Holds the list handed to ReadCodeInfo; serialisation reads m_pCode, not this list.
        /// </summary>
        public List<CodeInfo> CodeInfoItems =new List<CodeInfo>();

        public AskData()
        {
        }
        /// <summary>
        /// Fills m_pCode with nSize blank CodeInfo objects; a zero count leaves it null.
        /// </summary>
        public AskData(int nSize)
        {
            if (nSize != 0)
            {
                this.m_pCode = new CodeInfo[nSize];
                for (int i = 0; i < nSize; i++)
                {
                    this.m_pCode[i] = new CodeInfo();
                }
            }
            else
            {
                this.m_pCode = null;
            }
            this.m_nSize = (short)nSize;
            this.m_nPrivateKey = new CodeInfo();
        }

        /// <summary>
        /// Unlike the int overload, this records the count but allocates no codes, so GetBytes
        /// leaves the code area of its buffer zero until m_pCode is set.
        /// </summary>
        public AskData(short nSize)
        {
            this.m_pCode = null;
            this.m_nSize = nSize;
            this.m_nPrivateKey = new CodeInfo();
        }

        public static int size()
        {
            // 8 bytes of type, index, server and key, the private key, count and alignment, and
            // one CodeInfo slot.
            return 8 + CodeInfo.size() + 2 + 2 + CodeInfo.size();
        }

        /// <summary>
        /// m_nSize 3 gives size() plus two more slots, that is header plus three codes, because
        /// size() already holds one.
        /// </summary>
        public int Size()
        {
            if (this.m_nSize > 0)
            {
                return size() + ((this.m_nSize - 1) * CodeInfo.size());
            }

            return size();
        }
        /// <summary>
        /// Counts codes from m_pCode.Length rather than m_nSize, so it follows the array set by
        /// ReadCodeInfo.
        /// </summary>
        public int SizeEx()
        {
            if (m_pCode == null)
            {
                return 8 + CodeInfo.size() + 2 + 2;
            }
            else
            {
                return 8 + CodeInfo.size() + 2 + 2 + m_pCode.Length * CodeInfo.size();
            }
        }

        public byte[] GetSBytes()
        {
            // Drops the trailing code slot of size(), so the buffer is exactly the header: 12
            // bytes plus the private key.
            byte[] bySrc = new byte[size() - CodeInfo.size()];
            int nIndex = 0;
            Array.Copy(GarvilixConverter.UInt16ToBytes(this.m_nType), 0, bySrc, nIndex, 2);
            nIndex += 2;
            bySrc[nIndex] = this.m_nIndex;
            nIndex++;
            bySrc[nIndex] = this.m_cSrv;
            nIndex++;
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_lKey), 0, bySrc, nIndex, 4);
            nIndex += 4;
            Array.Copy(this.m_nPrivateKey.GetSBytes(), 0, bySrc, nIndex, CodeInfo.size());
            nIndex += CodeInfo.size();

            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nSize), 0, bySrc, nIndex, 2);
            nIndex += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nAlignment), 0, bySrc, nIndex, 2);
            return bySrc;
        }

        public byte[] GetBytes()
        {
            byte[] destination = new byte[Size()];
            int destinationIndex = 0;
            Array.Copy(GarvilixConverter.UInt16ToBytes(this.m_nType), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            destination[destinationIndex] = this.m_nIndex;
            destinationIndex++;
            destination[destinationIndex] = this.m_cSrv;
            destinationIndex++;
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_lKey), 0, destination, destinationIndex, 4);
            destinationIndex += 4;
            Array.Copy(this.m_nPrivateKey.GetSBytes(), 0, destination, destinationIndex, CodeInfo.size());
            destinationIndex += CodeInfo.size();

            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nSize), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nAlignment), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            // The loop runs to m_nSize, so a non-null m_pCode must hold at least m_nSize entries.
            if (this.m_pCode != null)
            {
                for (int i = 0; i < this.m_nSize; i++)
                {
                    Array.Copy(this.m_pCode[i].GetSBytes(), 0, destination, destinationIndex, CodeInfo.size());
                    destinationIndex += CodeInfo.size();
                }
            }
            return destination;
        }
        /// <summary>
        /// 读取股票代码数组
        /// </summary>
        public void ReadCodeInfo(List<CodeInfo> ayCodeInfo)
        {
            // A null or empty list leaves CodeInfoItems and m_pCode as they were.
            if (ayCodeInfo == null || ayCodeInfo.Count < 1)
            {
                return;
            }
            // m_nSize is not changed here, so the caller must set it to the list's count before
            // GetBytes.
            this.CodeInfoItems = ayCodeInfo;
            // ToArray copies the element references into a new array, so the list and m_pCode
            // share the same CodeInfo objects.
            m_pCode = ayCodeInfo.ToArray();
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        public static int ReadData(AskData pAskData, byte[] pData, int nBegin)
        {
            if (pAskData == null)
            {
                return -1;
            }
            pAskData.m_nType = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            pAskData.m_nIndex = pData[nBegin];
            nBegin++;
            pAskData.m_cSrv = pData[nBegin];
            nBegin++;
            pAskData.m_lKey = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            
            // The private key comes right after the 8 fixed bytes; code entries after the header
            // are not read by this method.
            nBegin = CodeInfo.ReadData(pAskData.m_nPrivateKey, pData, nBegin);
            
            pAskData.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pAskData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            return nBegin;
        }
    }
}
