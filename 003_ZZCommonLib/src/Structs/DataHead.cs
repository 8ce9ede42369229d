/*
 * Holds the 16-byte reply header that precedes response data: type, index, server, key and the
 * 8-byte CodeInfo, in the same order as the start of a CompAskData request. ReadData fills it from
 * a buffer, and the IsCurrent helpers each compare one field against a value the caller supplies.
 */
using System;

namespace ALNOVIK.Garvilix.Common.Structs
{
    public class DataHead
    {
        public UInt16 m_nType;           //通讯协议中用到的类型，表示需要哪些数据
        public Byte m_nIndex;          //请求的序列号唯一标志用来确定 请求的数据
        public Byte m_cSrv;            //请求的服务器允许有多个服务器，请求的是哪台服务器必须确定
        public Int32 m_lKey;           //用来区别同种请求但不同的计算 例如请求的是第几屏的数据，第几天的数据等等
        //Key的含义为:外盘使用--2个字节--时间间隔;
        //                              --3个字节--具体天数
        //                              --3个字节--具体时 分分钟数
        //                      港股使用--2个字节--时间间隔;
        //                              --4个字节--具体天数   
        public CodeInfo m_nPrivateKey;    //具体某个股票代码
        public DataHead()
        {
            // Created here so that ReadData can fill the code in place.
            m_nPrivateKey = new CodeInfo();
        }
        /// <summary>
        /// 静态方法size
        /// </summary>
        /// <returns>int</returns>
        public static int size()
        {
            // Two bytes of type, one of index, one of server, four of key, plus the 8-byte
            // CodeInfo: 16 in all.
            return (8 + CodeInfo.size());
        }

        public new int Size()
        {
            return size();
        }
        public static int ReadData(DataHead pDataHead, byte[] pData, int nBegin)
        {
            // Only a start past the end is rejected here; the fields before the code are read
            // without a length check, and the code part does its own check.
            if (pData.Length < nBegin) return -1;
            pDataHead.m_nType = Help.GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            pDataHead.m_nIndex = pData[nBegin];
            nBegin++;
            pDataHead.m_cSrv = pData[nBegin];
            nBegin++;
            pDataHead.m_lKey = Help.GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // Passes on CodeInfo.ReadData's result: the position 16 bytes past the original start
            // on success, or -1.
            return CodeInfo.ReadData(pDataHead.m_nPrivateKey, pData, nBegin);
        }

        /// <summary>
        /// 是否由当前的请求收到的
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public bool IsCurrentIndex(byte nIndex)
        {
            if (m_nIndex != nIndex)
            {
                return false;
            }
            return true;
        }

        public bool IsCurrentKey(Int32 key)
        {
            if (m_lKey != key)
            {
                return false;
            }
            return true;
        }

        public bool IsCurrentPrivateKey(CodeInfo stock)
        {
            if (m_nPrivateKey != stock)
            {
                return false;
            }
            return true;
        }

        public bool IsCurrentPrivateKeyEx(CodeInfo stock)
        {
            // Compares only the code strings and ignores the code type, so 0x1101 "600816" and
            // 0x1201 "600816" count as the same; a null stock throws.
            if (m_nPrivateKey.m_cCode != stock.m_cCode)
            {
                return false;
            }
            return true;
        }
    }
}
