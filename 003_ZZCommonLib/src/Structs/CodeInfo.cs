/*
 * Represents a security code as a 16-bit type plus a code string, and converts it to and from an
 * 8-byte wire form: two bytes of type followed by six bytes of code. ReadData fills an instance
 * from a buffer and trims the code at its first NUL. GetSBytes builds the fixed 8 bytes from
 * getSBytes, cutting or zero-padding as needed. GetCode and CompareCodeInfo apply the same NUL
 * trimming, so padded and trimmed codes compare equal.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 保存股票代码的数据之间的数据
    /// 服务器的计算结果
    /// </summary>
    public class CodeInfo : GarvilixBaseClass
    {
        public UInt16 m_cCodeType;               //代码类型
        public String m_cCode = "";                 //具体股票码，例如‘600816’
        public CodeInfo()
        {
        }

        public void Copy(CodeInfo pSourceCode)
        {
            // A null source leaves this instance unchanged.
            if (pSourceCode == null) return;
            this.m_cCodeType = pSourceCode.m_cCodeType;
            this.m_cCode = pSourceCode.m_cCode;
        }
        public void Empty()
        {
            m_cCodeType = 0;
            m_cCode = "";
        }

        public string GetCode()
        {
            if (m_cCode == null) return "";
            //去除\0，因为C++比较方式为 strcmp，会从头一直比较到尾或者为0
            int nIndex = m_cCode.IndexOf('\0');
            // Only a NUL after the first character trims: "6008\0\0" gives "6008", while a code
            // that starts with NUL is returned whole.
            if (nIndex > 0)
            {
                return m_cCode.Substring(0, nIndex);
            }
            else
            {
                return m_cCode;
            }
        }

        /// <summary>
        /// Concatenates the type bytes and the code bytes with no fixed width. The length follows
        /// whatever StringToBytes returns, and GetSBytes then fits the result to 8 bytes.
        /// </summary>
        private byte[] getSBytes()
        {
            var ushortBytes = GarvilixConverter.UInt16ToBytes(m_cCodeType);
            byte[] strBytes = null;
            if (m_cCode != null)
            {
                strBytes = GarvilixConverter.StringToBytes(m_cCode);
            }

            var ushortBytesLength = 0;
            var strBytesLength = 0;
            if (ushortBytes != null)
            {
                ushortBytesLength = ushortBytes.Length;
            }
            if (strBytes != null)
            {
                strBytesLength = strBytes.Length;
            }

            var newByts = new byte[ushortBytesLength + strBytesLength];
            if (ushortBytes != null)
            {
                Array.Copy(ushortBytes, 0, newByts, 0, ushortBytes.Length);
            }
            if (strBytes != null)
            {
                Array.Copy(strBytes, 0, newByts, ushortBytesLength, strBytes.Length);
            }

            return newByts;
        }

        public static int size()
        {
            // Two bytes of type plus six of code; DataHead and CompAskData build their sizes on
            // this.
            return 2 + 6;
        }

        public override int Size()
        {
            return size();
        }

        public override byte[] GetSBytes()
        {
            // Copies at most Size() bytes from getSBytes and zero-fills the rest, so the output is
            // always 8 bytes. A 6-byte result leaves bytes 6 and 7 as 0, and a longer one is cut
            // at 8.
            byte[] sBytes = new byte[this.Size()];

            byte[] getBytes = getSBytes();
            int nPos = 0;
            int nSize = sBytes.Length;
            if (getBytes != null)
            {
                nPos = getBytes.Length;
                if (nPos > nSize) nPos = nSize;
                Array.Copy(getBytes, 0, sBytes, 0, nPos);
            }
            for (int i = 0; i < nSize - nPos; ++i)
            {
                sBytes[nPos + i] = 0;
            }
            return sBytes;
        }

        public static int ReadData(CodeInfo pCodeInfo, byte[] pData, int nBegin)
        {
            if (pCodeInfo == null) return -1;
            // Only checks that the start lies inside the buffer, not that all 8 bytes are present.
            if (pData.Length <= nBegin) return -1;
            pCodeInfo.m_cCodeType = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            pCodeInfo.m_cCode = GarvilixConverter.BytesToString(pData, nBegin, 6);
            if (pCodeInfo.m_cCode == null) return -1; //字符串为NULL
            int nIndex = pCodeInfo.m_cCode.IndexOf('\0');
            if (nIndex > 0)
            {
                pCodeInfo.m_cCode = pCodeInfo.m_cCode.Substring(0, nIndex);
            }
            nBegin += 6;
            // Returns the position after the 8 bytes, or -1 for a null target, a start past the
            // end, or a null string.
            return nBegin;
        }


        /// <summary>
        /// 比较股票 类型和NAME是否一致
        /// </summary>
        /// <param name="pCode">需要比较的股票</param>
        /// <returns>true 一致 false 不一致</returns>
        public bool CompareCodeInfo(CodeInfo pCode)
        {
            if (pCode == null) return false;
            // Both sides go through GetCode, so trailing NUL padding does not affect the result;
            // the type must match exactly.
            return pCode.m_cCodeType == m_cCodeType && pCode.GetCode().CompareTo(GetCode()) == 0 ? true : false;
        }
    }
}
