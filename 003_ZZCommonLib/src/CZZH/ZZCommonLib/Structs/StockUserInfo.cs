/*
 * Keeps one stock's code, name, m_cStockPYJC text, previous close and five-day volume, and
 * converts them to and from a fixed-size byte record. GetSBytes writes the record in the order
 * code, name, m_cStockPYJC, previous close, volume. ReadData reads it back in the same order, so
 * both methods and size() must change together. The text getters cut stored strings at an embedded
 * NUL before trimming. SetPreClose fills the previous close from a trend answer, using fallbacks
 * when the answer has no usable value.
 */
using System;
using Windows.UI.Xaml.Data;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    ///  股票用户信息
    /// </summary>
    public class StockUserInfo : GarvilixBindableBase
    {

        public CodeInfo m_ciStockCode = new CodeInfo();

        public string m_cStockName = "";

        public string m_cStockPYJC = "";

        public int m_lPrevClose = 0;

        public int m_l5DayVol = 0;

        public StockUserInfo()
        {

        }

        /// <summary>
        /// Returns the raw code string of m_ciStockCode without trimming it or cutting it at a NUL,
        /// unlike GetCode. A null code is returned as null.
        /// </summary>
        public string GetKey()
        {
            return m_ciStockCode.m_cCode;
        }

        /// <summary>
        /// Returns the text before the first NUL, trimmed. The test is nIndex &gt; 0, so a NUL in
        /// the first position does not cut anything and the whole value is only trimmed. For
        /// example, "ABC" followed by a NUL and more text gives "ABC".
        /// </summary>
        public string GetName()
        {
            if (m_cStockName == null)
                return "";

            int nIndex = m_cStockName.IndexOf("\0");
            if (nIndex > 0)
            {
                return m_cStockName.Substring(0, nIndex).Trim();
            }

            return m_cStockName.Trim();
        }

        /// <summary>
        /// A non-empty m_cStockPYJC is returned as stored, and a null one gives an empty string
        /// whatever the name holds. When it is empty, the result is the part of m_cStockName from
        /// the first NUL onward (the NUL itself included), trimmed. If the name has no NUL past its
        /// first character, the result is an empty string.
        /// </summary>
        public string GetPyjc()
        {
            if (m_cStockPYJC == null)
                return "";

            if (m_cStockPYJC != "")
                return m_cStockPYJC;

            int nIndex = m_cStockName.IndexOf("\0");
            if (nIndex > 0)
            {
                return m_cStockName.Substring(nIndex).Trim();
            }

            return "";
        }

        /// <summary>
        /// Uses the same NUL-cut and trim rule as GetName, applied to the code string of
        /// m_ciStockCode. A null code gives an empty string.
        /// </summary>
        public string GetCode()
        {
            if (m_ciStockCode.m_cCode == null)
                return "";

            int nIndex = m_ciStockCode.m_cCode.IndexOf("\0");
            if (nIndex > 0)
            {
                return m_ciStockCode.m_cCode.Substring(0, nIndex).Trim();
            }

            return m_ciStockCode.m_cCode.Trim();
        }

        /// <summary>
        /// Keeps the existing CodeInfo instance and calls its own Empty rather than assigning a new
        /// one. All other fields go back to their initial values.
        /// </summary>
        public void Empty()
        {
            m_ciStockCode.Empty();
            m_cStockName = "";
            m_cStockPYJC = "";
            m_lPrevClose = 0;
            m_l5DayVol = 0;
        }

        public bool Compare(CodeInfo pCode)
        {
            return m_ciStockCode.CompareCodeInfo(pCode);
        }

        public int Compare(string strKey, int nStart, int nEnd)
        {
            return 0;
        }

        /// <summary>
        /// A null pStock leaves this object unchanged. Only m_cCode and m_cCodeType are copied into
        /// this object's own CodeInfo, so Copy does not make the two objects share one CodeInfo
        /// instance.
        /// </summary>
        public void Copy(StockUserInfo pStock)
        {
            if (pStock != null)
            {
                this.m_ciStockCode.m_cCode = pStock.m_ciStockCode.m_cCode;
                this.m_ciStockCode.m_cCodeType = pStock.m_ciStockCode.m_cCodeType;
                this.m_cStockName = pStock.m_cStockName;
                this.m_cStockPYJC = pStock.m_cStockPYJC;
                this.m_lPrevClose = pStock.m_lPrevClose;
                this.m_l5DayVol = pStock.m_l5DayVol;
            }
        }

        /// <summary>
        /// The record is CodeInfo.size() plus 16 name bytes, 16 m_cStockPYJC bytes and two 4-byte
        /// integers, i.e. CodeInfo.size() + 40.
        /// </summary>
        public static int size()
        {
            return CodeInfo.size() + 16 + 16 + 4 + 4;
        }

        public byte[] GetSBytes()
        {

            // A new array starts zeroed, so strings shorter than 16 bytes end up zero-padded and
            // longer ones are cut to 16 bytes by the Math.Min below.
            byte[] GetSBytes = new byte[size()];
            int nBegin = 0;
            Array.Copy(m_ciStockCode.GetSBytes(), 0, GetSBytes, 0, CodeInfo.size());
            nBegin = nBegin + CodeInfo.size();
            int nPos = 0;

            // If converting either string throws, the exception is caught and ignored. The bytes
            // not yet copied stay zero, and the two integers after the try block are still
            // written.
            try
            {
                if (m_cStockName != null)
                {
                    byte[] cTemp = GarvilixConverter.StringToBytes(m_cStockName);
                    nPos = Math.Min(cTemp.Length, 16);
                    if (nPos > 0)
                    {
                        Array.Copy(cTemp, 0, GetSBytes, nBegin, nPos);
                    }
                }
                nBegin += 16;
                nPos = 0;
                if (m_cStockPYJC != null)
                {
                    byte[] cTemp = GarvilixConverter.StringToBytes(m_cStockPYJC);
                    nPos = Math.Min(cTemp.Length, 16);
                    if (nPos > 0)
                    {
                        Array.Copy(cTemp, 0, GetSBytes, nBegin, nPos);
                    }
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
            nBegin += 16;

            Array.Copy(GarvilixConverter.Int32ToBytes(m_lPrevClose), 0, GetSBytes, nBegin, 4);
            nBegin += 4;

            Array.Copy(GarvilixConverter.Int32ToBytes(m_l5DayVol), 0, GetSBytes, nBegin, 4);
            nBegin += 4;

            return GetSBytes;
        }

        /// <summary>
        /// The answer's m_othData.m_lPreClose is used when positive; otherwise the current value is
        /// kept. If that still leaves zero, the open price from the real-time data is used. For
        /// code type 0x4000 the result is then always replaced by m_qhData.m_lPreJieSuanPrice. E.g.
        /// m_lPreClose 0, current value 0 and open 1050 give 1050.
        /// </summary>
        public void SetPreClose(AnsTrendDataSimple pAtsHisData)
        {
            if (pAtsHisData.m_othData.m_lPreClose > 0)
            {
                this.m_lPrevClose = pAtsHisData.m_othData.m_lPreClose;
            }

            // 可能是权证
            if (this.m_lPrevClose == 0)
            {
                this.m_lPrevClose = pAtsHisData.m_ShareRealTimeData.Getm_lOpen();
            }

            if (this.m_ciStockCode.m_cCodeType == 0x4000)
            {
                this.m_lPrevClose = pAtsHisData.m_ShareRealTimeData.m_qhData.m_lPreJieSuanPrice;
            }
        }

        /// <summary>
        /// Makes the same three-step choice as the AnsTrendDataSimple overload, reading the same
        /// members from an AnsTrendData answer.
        /// </summary>
        public void SetPreClose(AnsTrendData pAtsHisData)
        {
            if (pAtsHisData.m_othData.m_lPreClose > 0)
            {
                this.m_lPrevClose = pAtsHisData.m_othData.m_lPreClose;
            }

            // 可能是权证
            if (this.m_lPrevClose == 0)
            {
                this.m_lPrevClose = pAtsHisData.m_ShareRealTimeData.Getm_lOpen();
            }

            if (this.m_ciStockCode.m_cCodeType == 0x4000)
            {
                this.m_lPrevClose = pAtsHisData.m_ShareRealTimeData.m_qhData.m_lPreJieSuanPrice;
            }
        }

        /// <summary>
        /// Fills pStockUserInfo from pData at nBegin in GetSBytes order and returns the offset just
        /// past the record. This is nBegin + size() when CodeInfo.ReadData consumes CodeInfo.size()
        /// bytes. It returns -1 for a null target, and passes on a negative result from
        /// CodeInfo.ReadData without reading the remaining fields.
        /// </summary>
        public static int ReadData(StockUserInfo pStockUserInfo, byte[] pData, int nBegin)
        {
            if (pStockUserInfo == null)
            {
                return (-1);
            }

            nBegin = CodeInfo.ReadData(pStockUserInfo.m_ciStockCode, pData, nBegin);

            if (nBegin < 0)
            {
                return (nBegin);
            }

            pStockUserInfo.m_cStockName = GarvilixConverter.BytesToString(pData, nBegin, 16);
            nBegin += 16;
            pStockUserInfo.m_cStockPYJC = GarvilixConverter.BytesToString(pData, nBegin, 16);
            nBegin += 16;
            pStockUserInfo.m_lPrevClose = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockUserInfo.m_l5DayVol = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            return nBegin;
        }
    }
}
