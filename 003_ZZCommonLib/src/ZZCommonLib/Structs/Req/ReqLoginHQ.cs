/*
 * Builds the quote-server login request: a 128-byte body with the ASCII user name at offset 0 and
 * the password at offset 64, behind an AskData header. The header carries the request type, a
 * version key and push flags. GetReqData puts header and body into one buffer, so SetValue must
 * run before it for the chosen user and password to be sent.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using System.Text;
    using ALNOVIK.Garvilix.Common.Help;

    public class ReqLoginHQ
    {
        public string m_szUser = "10000000000";// 验证数据
        public string m_szPWD = "PASSWORD";

        public ushort m_nHQReqType = 290;
        public int m_nHqReqVer = 774;
        public ushort m_nWinceAutoPush = 64;


        public ReqLoginHQ()
        {
            m_nHQReqType = 290;
            m_nHqReqVer = 774;
            // Replaces the field initializer's 64, so every instance built by a constructor here
            // sends 32832.
            m_nWinceAutoPush = 32832;
        }
        /// <summary>
        /// 是否采用数据压缩
        /// </summary>
        public ReqLoginHQ(bool bZip)
        {
            // bZip true selects request type 290 and false selects 354; the version and push
            // values are the same for both.
            if (bZip)
            {
                m_nHQReqType = 290;
            }
            else
            {
                m_nHQReqType = 354;
            }
            m_nHqReqVer = 774;
            m_nWinceAutoPush = 32832;
        }

        public static int size()
        {
            return 128;
        }

        public byte[] GetBytes()
        {
            byte[] by = new byte[size()];
            // Copies m_szUser.Length bytes, so each value must encode to one byte per character
            // and fit in its 64-byte area; unused bytes stay zero.
            Array.Copy(GarvilixConverter.StringToAscii(m_szUser), 0, by, 0, m_szUser.Length);
            Array.Copy(GarvilixConverter.StringToAscii(m_szPWD), 0, by, 64, m_szPWD.Length);
            return by;
        }
        public void SetValue(string userID, string userPwd)
        {
            m_szUser = userID;
            m_szPWD = userPwd;
        }
        /// <summary>
        /// 获取请求数据
        /// </summary>
        public byte[] GetReqData()
        {
            AskData askData = new AskData();
            askData.m_nType = this.m_nHQReqType;
            // Count 16 makes AskData.GetBytes size its buffer for 16 code slots, but only the
            // header part is copied below.
            askData.m_nSize = 16;
            askData.m_lKey = this.m_nHqReqVer;
            // The cast keeps the bit pattern: 32832 reads as -32704 in a short and is written as
            // the same two bytes.
            askData.m_nAlignment = (short)m_nWinceAutoPush;
            //创建数据缓存区
            Int16 askCount = (Int16)(AskData.size() - CodeInfo.size());
            Byte[] buffer = new Byte[ReqLoginHQ.size() + askCount];
            //写入头
            Array.Copy(askData.GetBytes(), 0, buffer, 0, askCount);
            // The 128-byte body follows the header directly.
            Array.Copy(GetBytes(), 0, buffer, askCount, ReqLoginHQ.size());

            return buffer;
        }
    }

}
