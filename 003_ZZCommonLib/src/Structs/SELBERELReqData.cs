/*
 * Holds one block of extra request data, written as a 2-byte length followed by the raw bytes.
 * GetBytes serializes it for CompAskData.GetBytesEx, and ReadData fills the bytes from a copy of a
 * given array.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 请求附带的数据
    /// </summary>
    public class SELBERELReqData
    {
        public Int16 m_nLen;          //数据长度
        public byte[] m_ayReqData;    //数据内容

        public SELBERELReqData()
        {
        }

        public int Size()
        {
            // Requires m_ayReqData to be set; the value of m_nLen plays no part in this count.
            return 2 + m_ayReqData.Length;
        }

        public byte[] GetBytes()
        {
            byte[] sBytes = new byte[Size()];
            int nPos = 0;
            // m_nLen is written as stored; it is not derived from m_ayReqData.Length.
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nLen), 0, sBytes, nPos, 2);
            nPos += 2;
            Array.Copy(m_ayReqData, 0, sBytes, nPos, m_ayReqData.Length);
            return sBytes;
        }

        public void ReadData(byte[] reqData)
        {
            // A null array keeps the current data.
            if (reqData == null)
            {
                return;
            }
            m_ayReqData = new byte[reqData.Length];
            // The bytes are copied, so later changes to reqData do not show here; m_nLen is left
            // as it was.
            Array.Copy(reqData, m_ayReqData, reqData.Length);
        }
    }
}
