/*
 * Describes the 6-byte header of the trading interface: a 2-byte flag and a 4-byte body length.
 * The constructor sets the default flag, and ReadData overwrites both fields from a buffer using
 * BitConverter, so the byte order follows the machine.
 */
using System;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 交易接口包头定义
    /// </summary>
    public class DataHeadJy
    {
        /// <summary>
        /// 标记
        /// </summary>
        public ushort Flag;

        /// <summary>
        /// 包体长度
        /// </summary>
        public int Length;

        public DataHeadJy()
        {
            Flag = 0x7B6;
            this.Length = 0;
        }

        /// <summary>
        /// 静态方法size
        /// </summary>
        /// <returns>int</returns>
        public static int size()
        {
            return 6;
        }

        public new int Size()
        {
            return size();
        }
        public static int ReadData(DataHeadJy pDataHead, byte[] pData, int nBegin = 0)
        {
            pDataHead.Flag = BitConverter.ToUInt16(pData, nBegin); nBegin += 2;
            // The flag value and buffer length are not checked; BitConverter throws if fewer than
            // 6 bytes remain.
            pDataHead.Length = BitConverter.ToInt32(pData, nBegin);
            nBegin += 4;
            // Returns the position just past the header, nBegin + 6.
            return nBegin;
        }
    }
}
