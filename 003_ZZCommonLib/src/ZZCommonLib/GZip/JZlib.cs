/*
 * Unpacks zlib-compressed server replies in two layouts using the framework's ZLibStream. Trade
 * replies are checked for a text tag at an offset, and the bytes after the tag are inflated. Quote
 * packets are checked for a type code at byte 8 and rebuilt with their flag and the inflated
 * length. Both methods return the input array unchanged when it does not match, so every packet
 * can be passed through them.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ALNOVIK.Garvilix.Common.GZip
{
    /// <summary>
    /// zlib解压（基于框架自带的 zlib）
    /// </summary>
    public class JZlib
    {
        /// <summary>
        /// 交易应答包解压：数据在 nOffset 处以标志 strTag（长度 nTagLen，如 "Zlib!"）开头时，
        /// 标志后面为 zlib 压缩数据，返回解压后的数据；没有标志时数据未压缩，原样返回
        /// </summary>
        public static byte[] UnCompress(byte[] pData, int nOffset, int nTagLen, string strTag)
        {
            // Data too short to hold the tag is returned as it is, rather than being read past its
            // end.
            if (pData == null || pData.Length < nOffset + nTagLen)
            {
                return pData;
            }
            byte[] tag = Encoding.UTF8.GetBytes(strTag);
            for (int i = 0; i < nTagLen; i++)
            {
                // The tag bytes are compared one by one, and the first mismatch means the data is
                // uncompressed.
                if (pData[nOffset + i] != tag[i])
                {
                    return pData;
                }
            }
            // Only the bytes after the tag are inflated and returned; anything before nOffset is
            // dropped.
            return Inflate(pData, nOffset + nTagLen, pData.Length - nOffset - nTagLen);
        }

        /// <summary>
        /// 行情压缩包(RT_ZIPDATA)解压：包为 [4字节标志][4字节长度][TransZipData(nZipHeadLen字节)][zlib数据]，
        /// 返回 [4字节标志][4字节解压后长度][解压后的数据]，与未压缩的包格式相同；不是 nZipType 类型的包原样返回
        /// </summary>
        public static byte[] DealBytesData(byte[] pData, int nZipType, int nZipHeadLen)
        {
            // The type code is the 16-bit value at byte 8, the start of the zip header.
            if (pData == null || pData.Length < 8 + nZipHeadLen || BitConverter.ToUInt16(pData, 8) != nZipType)
            {
                return pData;
            }
            // Example: with nZipHeadLen 8, a 100-byte packet has bytes 16 to 99 (84 bytes)
            // inflated.
            byte[] unZip = Inflate(pData, 8 + nZipHeadLen, pData.Length - 8 - nZipHeadLen);
            byte[] ret = new byte[8 + unZip.Length];
            // The 4-byte flag is kept, the length field is replaced by the inflated size, and the
            // zip header is dropped.
            Array.Copy(pData, 0, ret, 0, 4);
            Array.Copy(BitConverter.GetBytes(unZip.Length), 0, ret, 4, 4);
            Array.Copy(unZip, 0, ret, 8, unZip.Length);
            return ret;
        }

        private static byte[] Inflate(byte[] pData, int nBegin, int nLen)
        {
            // The input stream is a view over the given range. ZLibStream expects a zlib header,
            // so data without one throws, and the exception reaches the caller.
            using (MemoryStream input = new MemoryStream(pData, nBegin, nLen))
            using (ZLibStream zlib = new ZLibStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zlib.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
