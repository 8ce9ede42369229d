/*
 * Builds the outgoing request header for one query. GetSBytes writes a fixed 18-byte block: type
 * (2), index (1), server (1), key (4), the 8-byte CodeInfo and the 2-byte count m_nAsk. GetBytesEx
 * writes the same block followed by every SELBERELReqData in m_ayReqData, sized by SizeEx, and
 * ReadDataEx wraps raw byte arrays into that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 在请求的时候造成各个股票压缩序列号
    /// </summary>
    public class CompAskData : GarvilixBaseClass
    {
        public UInt16 m_nType;          //请求的类型
        public Byte m_nIndex;          //请求的序列号
        public Byte m_cSrv;            //储存的服务器类型
        public Int32 m_lKey;           //需要计算的值
        //当只需要一个数据时用到这个
        public CodeInfo m_nPrivateKey = new CodeInfo();  //请求股票代码
        //需要多组数据时用到      
        public Int16 m_nAsk;//数量
        //给请求去附带的数据
        public IList<SELBERELReqData> m_ayReqData = null;//数组列表
        public CompAskData()
        {


        }

        public static new int size()
        {
            // Type, index, server and key take 2 + 1 + 1 + 4 bytes, then CodeInfo.size() adds 8
            // and m_nAsk adds 2, for 18 in all.
            return 8 + CodeInfo.size() + 2;
        }

        public override byte[] GetSBytes()
        {
            var sBytes = new byte[size()];
            var nPos = 0;
            Array.Copy(GarvilixConverter.UInt16ToBytes(m_nType), 0, sBytes, nPos, 2);
            nPos += 2;
            sBytes[nPos] = m_nIndex;
            nPos++;
            sBytes[nPos] = m_cSrv;
            nPos++;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lKey), 0, sBytes, nPos, 4);
            nPos += 4;
            // m_nPrivateKey is created with the object, and CodeInfo.GetSBytes always returns 8
            // bytes, matching this copy length.
            Array.Copy(m_nPrivateKey.GetSBytes(), 0, sBytes, nPos, CodeInfo.size());
            nPos += CodeInfo.size();
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nAsk), 0, sBytes, nPos, 2);

            return sBytes;
        }

        public override int Size()
        {
            return size();
        }



        public int SizeEx()
        {
            // Each appended item adds its own Size(), two length bytes plus its data: items of 3
            // and 5 data bytes give 18 + 5 + 7 = 30.
            var nSize = 8 + CodeInfo.size() + 2;
            if (m_ayReqData != null)
            {
                foreach (var selberelReqData in m_ayReqData)
                {
                    nSize += selberelReqData.Size();
                }
            }
            return nSize;
        }

        public byte[] GetBytesEx()
        {
            byte[] sBytes = new byte[SizeEx()];
            int nPos = 0;
            Array.Copy(GarvilixConverter.UInt16ToBytes(m_nType), 0, sBytes, nPos, 2);
            nPos += 2;
            sBytes[nPos] = m_nIndex;
            nPos++;
            sBytes[nPos] = m_cSrv;
            nPos++;
            Array.Copy(GarvilixConverter.Int32ToBytes(m_lKey), 0, sBytes, nPos, 4);
            nPos += 4;
            Array.Copy(m_nPrivateKey.GetSBytes(), 0, sBytes, nPos, CodeInfo.size());
            nPos += CodeInfo.size();
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nAsk), 0, sBytes, nPos, 2);
            if (m_ayReqData != null)
            {
                // The position moves past m_nAsk only when items follow, since nothing else is
                // written after it otherwise.
                nPos += 2;
                foreach (var selberelReqData in m_ayReqData)
                {
                    Array.Copy(selberelReqData.GetBytes(), 0, sBytes, nPos, selberelReqData.Size());
                    nPos += selberelReqData.Size();
                }
            }

            return sBytes;

        }

        /// <summary>
        /// 请求的数组
        /// </summary>
        /// <param name="ayReqData"></param>
        public void ReadDataEx(IList<byte[]> ayReqData)
        {
            // A null or empty list keeps the current m_ayReqData; otherwise it is replaced by a
            // new list.
            if (ayReqData == null || ayReqData.Count <= 0)
            {
                return;
            }
            m_ayReqData = new List<SELBERELReqData>();
            foreach (var bytes in ayReqData)
            {
                var selberelReqData = new SELBERELReqData();
                // Each SELBERELReqData copies the bytes it is given.
                selberelReqData.ReadData(bytes);
                m_ayReqData.Add(selberelReqData);
            }
        }



    }
}
