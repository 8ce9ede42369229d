/*
 * Builds outgoing trade requests as a GarvilixJySendCashe. A caller sets the action and header
 * flag, adds request-specific fields, then calls GetRequestData. That call adds the common fields
 * ahead of the request fields: action, request number, device code and type, channel ids, token
 * and compression flag, in an order chosen by the header flag. It then copies the collected data
 * into the send cache. The text form writes ID=value lines, while CReqBuildBaseEx writes
 * length-prefixed bytes. Device values and the token table are static and shared by every builder;
 * SetCommToken fills the table after login actions, and subclass GetToken overrides read it.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.MS.Req
{
    public abstract class CGarvilixRequestData
    {
        /// <summary>
        /// Send cache that GetRequestData fills and returns; a builder reuses this one instance, so
        /// repeated calls return the same object.
        /// </summary>
        public GarvilixJySendCashe m_sRequestData = new GarvilixJySendCashe();
    }

    public class CReqBuildBase : CGarvilixRequestData, IGarvilixRequestDataBuild
    {
        public static string CurLoginType = "100";//当前登录类型
        /// <summary>
        /// Token written into the base fields; it stays "0" unless an override of GetToken() finds
        /// a stored token.
        /// </summary>
        public string m_sToken = "0";
        /// <summary>
        /// 包头类型，默认2003
        /// </summary>
        public short Head_Flag = (short)CGarvilixNetFlag.FLAG_2003;
        /// <summary>
        /// 请求信息主体（非二进制格式）
        /// </summary>
        public string m_sMainData = string.Empty;

        /// <summary>
        /// 请求信息主体（二进制格式）
        /// </summary>
        public string m_sExtraData = string.Empty;

        /// <summary>
        /// Static, so one value is shared by all builders, and each call of the flag constructor
        /// overwrites it from CZZSystem.Instance.
        /// </summary>
        public static string m_sMobileType;
        public static string m_sCheckKEY;
        public static string m_sMobileCode;
        public static string m_Zlib = "2";

        /// <summary>
        /// Tokens keyed by action id; UpdateTokens writes them and GetToken(string) reads them.
        /// </summary>
        public static Dictionary<string, string> m_ayToken = new Dictionary<string, string>();

        private string m_sAction;

        /// <summary>
        /// Refreshes the shared device and compression values from CZZSystem.Instance on every
        /// construction; the action is set later through AddAction.
        /// </summary>
        public CReqBuildBase(short nFlag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            Head_Flag = nFlag;
            m_sMobileCode = CZZSystem.Instance.m_Code;
            m_sCheckKEY = CZZSystem.Instance.UserPhonePassWord;
            m_sMobileType = CZZSystem.Instance.m_strMobileType;
            m_Zlib = CZZSystem.Instance.m_Zlib;
        }

        /// <summary>
        /// Sets only the action; the header flag stays FLAG_2003, and the static device values keep
        /// whatever an earlier construction put there.
        /// </summary>
        public CReqBuildBase(string action)
        {
            m_sAction = action;
        }

        protected void AddAction(string action)
        {
            m_sAction = action;
        }

        protected void AddFlag(short nHeadFlag)
        {
            Head_Flag = nHeadFlag;
        }

        /// <summary>
        /// Appends one pair with a chosen terminator, e.g. AddString(ref s, "a", 1, ";") adds
        /// "a=1;".
        /// </summary>
        public static void AddString(ref string str, string sParamID, object sParamValue, string lastSymbol = "\r\n")
        {
            str += string.Format("{0}={1}{2}", sParamID, sParamValue, lastSymbol);
        }

        /// <summary>
        /// Request-specific fields go to m_sExtraData, which GetRequestData places after the base
        /// fields; e.g. AddParam("StartPos", 0) appends "StartPos=0\r\n".
        /// </summary>
        protected virtual void AddParam(string sParamID, object sParamValue)
        {
            m_sExtraData += string.Format("{0}={1}\r\n", sParamID, sParamValue);
        }

        protected virtual void AddMainParam(string sParamID, object sParamValue)
        {
            m_sMainData += string.Format("{0}={1}\r\n", sParamID, sParamValue);
        }

        /// <summary>
        /// Base and action fields go to m_sMainData; the binary subclass overrides these methods to
        /// write byte lists instead.
        /// </summary>
        public virtual void AddBaseParam(string sParamID, object sParamValue)
        {
            m_sMainData += string.Format("{0}={1}\r\n", sParamID, sParamValue);
        }

        public virtual void AddActionParam(string sParamID, object sParamValue)
        {
            m_sMainData += string.Format("{0}={1}\r\n", sParamID, sParamValue);
        }

        internal virtual void BuildReqData()
        {

        }

        /// <summary>
        /// 获取交易发送请求数据
        /// </summary>
        /// <returns></returns>
        public virtual GarvilixJySendCashe GetRequestData()
        {
            // The base fields are appended at send time, so each call adds them again; one builder
            // instance should therefore produce one request.
            BuildBaseReqData(Head_Flag);
            m_sRequestData.HeadFlag = Head_Flag;
            // Base text comes before request text in the body that is sent.
            m_sRequestData.SendDataCashes = m_sMainData + m_sExtraData;
            return m_sRequestData;
        }

        #region 构造数据包Base

        /// <summary>
        /// Only FLAG_2011 selects the layout that starts with action and request number; every
        /// other flag uses BuildReqData03.
        /// </summary>
        private void BuildBaseReqData(short nFlag)
        {
            switch (nFlag)
            {
                case (short)CGarvilixNetFlag.FLAG_2011:
                    BuildBaseReqData11(); break;//如果是交易的包头，则添加基础包数据
                default:
                    BuildReqData03(); break;
            }
        }
        protected void BuildBaseReqData11()
        {
            AddActionParam(CGarvilixRequestParamID.Action, m_sAction);
            // Pre-increments the shared counter, so each request gets the next number; e.g. a
            // counter at 7 sends 8 and stays at 8.
            AddBaseParam(CGarvilixRequestParamID.Reqno, ++CZZSystem.Instance.m_Reqno);
            AddBaseParam(CGarvilixRequestParamID.MobileCode, m_sMobileCode);
            AddBaseParam(CGarvilixRequestParamID.MobileType, m_sMobileType);
            // When ApplyCodeInnerVer is non-zero, the channel id goes in From, and CFrom and TFrom
            // are still sent, but empty.
            if ((short)CZZSystem.Instance.ApplyCodeInnerVer != 0)//新版帐号的渠道号归到主渠道号
            {
                AddBaseParam(CGarvilixRequestParamID.From, CZZSystem.Instance.m_CFrom);//渠道号。int
                //这俩字段给个空值，放在From里了
                AddBaseParam(CGarvilixRequestParamID.CFrom, "");
                AddBaseParam(CGarvilixRequestParamID.TFrom, "");
            }
            else
            {
                AddBaseParam(CGarvilixRequestParamID.CFrom, CZZSystem.Instance.m_CFrom);//渠道号。int
                AddBaseParam(CGarvilixRequestParamID.TFrom, CZZSystem.Instance.m_TFrom);//子渠道号。int
            }
            // Must run before the Token field is added, because overrides fill m_sToken here.
            GetToken();
            AddBaseParam(CGarvilixRequestParamID.Token, m_sToken);//验证字。string
            AddBaseParam("Zlib", m_Zlib);//启用压缩
        }


        /// <summary>
        /// Same fields as BuildBaseReqData11, but the request number comes after the token, and for
        /// new-version accounts only From is sent, without empty CFrom and TFrom.
        /// </summary>
        private void BuildReqData03()
        {
            AddBaseParam(CGarvilixRequestParamID.Action, m_sAction);
            AddBaseParam(CGarvilixRequestParamID.MobileCode, m_sMobileCode);
            AddBaseParam(CGarvilixRequestParamID.MobileType, m_sMobileType);
            if ((short)CZZSystem.Instance.ApplyCodeInnerVer != 0)
            {
                AddBaseParam(CGarvilixRequestParamID.From, CZZSystem.Instance.m_CFrom);
            }
            else
            {
                AddBaseParam(CGarvilixRequestParamID.CFrom, CZZSystem.Instance.m_CFrom);
                AddBaseParam(CGarvilixRequestParamID.TFrom, CZZSystem.Instance.m_TFrom);
            }
            GetToken();
            AddBaseParam(CGarvilixRequestParamID.Token, m_sToken.ToString());
            AddBaseParam(CGarvilixRequestParamID.Reqno, ++CZZSystem.Instance.m_Reqno);
            AddBaseParam("Zlib", m_Zlib);
        }

        #endregion

        /// <summary>
        /// True only for the five login action ids; SetCommToken stores tokens for these alone.
        /// </summary>
        protected static bool IsLoginTrade(string sAction)
        {
            if (sAction == CGarvilixRequestParamID.ZZ_ACTION_100 ||
                    sAction == CGarvilixRequestParamID.ZZ_ACTION_101 ||
                    sAction == CGarvilixRequestParamID.ZZ_ACTION_102 ||
                    sAction == CGarvilixRequestParamID.ZZ_ACTION_103 ||
                    sAction == CGarvilixRequestParamID.ZZ_ACTION_104)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recreates the table if it was set to null, then overwrites or adds the entry, so each
        /// action keeps only its latest token.
        /// </summary>
        protected static void UpdateTokens(string sToken, string sAction)
        {
            if (m_ayToken == null)
            {
                m_ayToken = new Dictionary<string, string>();
            }
            if (m_ayToken.ContainsKey(sAction))
            {
                m_ayToken[sAction] = sToken;
            }
            else
            {
                m_ayToken.Add(sAction, sToken);
            }
        }

        /// <summary>
        /// Non-login actions are ignored; a null, empty or whitespace token is stored as
        /// strDefault, which is "0" unless another value is given.
        /// </summary>
        public static void SetCommToken(string sToken, string sAction, string strDefault = "0")
        {
            if (IsLoginTrade(sAction))
            {
                if (string.IsNullOrWhiteSpace(sToken))
                {
                    sToken = strDefault;
                }
                UpdateTokens(sToken, sAction);
            }
        }

        /// <summary>
        /// Leaves m_sToken unchanged when no token is stored for the action.
        /// </summary>
        protected void GetToken(string action)
        {
            if (m_ayToken.ContainsKey(action))
            {
                m_sToken = m_ayToken[action];
            }
        }

        /// <summary>
        /// The base version does nothing, so m_sToken stays "0"; subclasses override it to pick a
        /// stored token.
        /// </summary>
        protected virtual void GetToken()
        {
        }


    }

    /// <summary>
    /// Binary variant: values are written as length-prefixed byte runs without their IDs and are
    /// sent through SendDataCashe rather than SendDataCashes.
    /// </summary>
    public class CReqBuildBaseEx : CReqBuildBase
    {
        public List<byte> m_sMainDatas = new List<byte>();
        public List<byte> m_sExtraDatas = new List<byte>();

        public CReqBuildBaseEx(short nFlag = (short)CGarvilixNetFlag.FLAG_2003)
            : base(nFlag)
        {
            Head_Flag = nFlag;
        }

        /// <summary>
        /// 获取交易发送请求数据
        /// </summary>
        /// <returns></returns>
        public override GarvilixJySendCashe GetRequestData()
        {
            // Uses the FLAG_2011 field layout whatever Head_Flag holds.
            BuildBaseReqData11();

            m_sRequestData.HeadFlag = Head_Flag;
            // Extra bytes are appended into m_sMainDatas itself, so that list grows again on every
            // call.
            m_sMainDatas.AddRange(m_sExtraDatas);
            m_sRequestData.SendDataCashe = m_sMainDatas.ToArray();
            return m_sRequestData;
        }

        protected override void AddParam(string sParamID, object sParamValue)
        {
            // Writes a 4-byte length from Int32ToBytes followed by the converted string bytes;
            // sParamID is not written.
            var buffer = GarvilixConverter.StringToBytes(sParamValue.ToString());
            var buffLength = buffer.Length;
            var buffLength4 = GarvilixConverter.Int32ToBytes(buffLength);
            m_sExtraDatas.AddRange(buffLength4);
            m_sExtraDatas.AddRange(buffer);
        }

        protected override void AddMainParam(string sParamID, object sParamValue)
        {
            var buffer = GarvilixConverter.StringToBytes(sParamValue.ToString());
            var buffLength = buffer.Length;
            var buffLength4 = GarvilixConverter.Int32ToBytes(buffLength);
            m_sMainDatas.AddRange(buffLength4);
            m_sMainDatas.AddRange(buffer);
        }

        public override void AddBaseParam(string sParamID, object sParamValue)
        {
            var buffer = GarvilixConverter.StringToBytes(sParamValue.ToString());
            var buffLength = buffer.Length;
            var buffLength4 = GarvilixConverter.Int32ToBytes(buffLength);
            m_sMainDatas.AddRange(buffLength4);
            m_sMainDatas.AddRange(buffer);
        }


        public override void AddActionParam(string sParamID, object sParamValue)
        {
            // The text body gets the value's byte count followed by the value, while the byte list
            // gets the value parsed as a 16-bit integer, so the action must be numeric and within
            // short range or Convert.ToInt16 throws.
            var s = (short)GarvilixConverter.StringToBytes(sParamValue.ToString()).Length;
            m_sMainData += string.Format("{0}{1}", s, sParamValue);

            var buffLength2 = GarvilixConverter.Int16ToBytes(Convert.ToInt16(sParamValue));
            m_sMainDatas.AddRange(buffLength2);
        }
    }
}
