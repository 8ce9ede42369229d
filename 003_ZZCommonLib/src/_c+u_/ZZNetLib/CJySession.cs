using System;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// ×ªÌæ¹ú½»Ò×»á»°¡£Ä¿Ç°Ã»ÓÐÍ¨¹ýÒ»Ì¨·þÎñÆ÷À´½øÐÐ×ªÌæ¶øÈ¥ÒÑ·þÎñÆ÷ÖÐ¼ä·þÎñÆ÷¡£
    /// </summary>
    public class CJySession : CSession
    {
        public byte[] m_recvAllBuffer;
        public int m_recvAddedSize;
        public DataHeadJy m_recvHead;

        public CJySession()
        {
        }

        public CJySession(GarvilixAddrInfo info)
            : base(info)
        {
            CurHead_Flag = 2003;
        }

        public async Task<bool> SendAsync(GarvilixJySendCashe cashe)
        {
            try
            {
                bool isSendSuccess = false;
                bool bTrue = true;

                //应答解析(2011)要用FormatReqAns.ini的配置，发送前等它加载完
                await ALNOVIK.Garvilix.Common.AppData.GarvilixMSConfig.InitAsync();

                if (!Socket.IsSockConnected())
                {
                    bTrue = await ConnectAsync();
                    if (!bTrue)
                        return bTrue;
                }

                CurHead_Flag = cashe.HeadFlag;

                byte[] buffer = GarvilixBuildPacket.BuildJyPacket(cashe, CurHead_Flag);
                isSendSuccess = await Socket.SendAsync(buffer);
                return await OnSendAsync(isSendSuccess, buffer);
            }
            catch (Exception ex)
            {
                GarvilixLog.Write("CJySession.SendAsync:" + ex.Message, TraceLevel.Off);
            }

            return false;
        }

        public async override Task<bool> ConnectAsync()
        {
            Socket.m_strIP = IpInfo.Ip;
            Socket.m_strPort = IpInfo.Port.ToString();
            Socket.Parent = this;

            bool ret = await Socket.ConnectAsync();
            bool onRet = await OnConnectAsync(ret);

            return onRet;
        }

        public override async Task OnRecievedAsync(byte[] recvBytes)
        {
            try
            {
                int nIndex = 0;
                int datatype = CurHead_Flag;
                byte[] headBuffer = recvBytes;
                byte[] textBuffer = null;

                DataHeadJy headRecv = new DataHeadJy();
                nIndex = DataHeadJy.ReadData(headRecv, headBuffer, nIndex);

                if (headRecv.Flag == datatype ||
                    headRecv.Flag == 2003 ||
                    headRecv.Flag == 1974 ||
                    headRecv.Flag == 2011)
                {
                    //Èç¹ûÕýºÃÊÇÕâÑùµÄ£¬Ö±½ÓÉú³ÉÒ»¸ö°üÓÃÓÚ½âÎö¡£±£Ö¤ÔÚ²Ù×÷GarvilixRecvJyServerCache¶ÓÁÐÊ±æ¡ÊÖ»ÓÐÒ»¸öÏß³Ì¡£
                    m_recvAllBuffer = null;
                    m_recvAllBuffer = new byte[headRecv.Length];
                    m_recvAddedSize = recvBytes.Length - nIndex;
                    m_recvHead = headRecv;

                    if (headRecv.Length == recvBytes.Length - nIndex)
                    {
                        //ºÜ²»¿ÉÄÜµÄÊÂ¡£
                        Array.Copy(recvBytes, nIndex, m_recvAllBuffer, 0, headRecv.Length);
                    }
                    else if (headRecv.Length < recvBytes.Length - nIndex)
                    {
                        //ÈÏÎªÊé½á°ü¡£
                        Array.Copy(recvBytes, nIndex, m_recvAllBuffer, 0, headRecv.Length);

                        //Çå³ýÒÑ´¦ÀíµÄ°ü£¬»õÇ®·ÖÀë¡£
                        textBuffer = new byte[recvBytes.Length - nIndex - headRecv.Length];
                        Array.Copy(recvBytes, nIndex + headRecv.Length, textBuffer, 0, recvBytes.Length - nIndex - headRecv.Length);
                    }
                    else
                    {
                        //ÈÏÎªÊé½á°ü¡£
                        Array.Copy(recvBytes, nIndex, m_recvAllBuffer, 0, recvBytes.Length - nIndex);

                        //²»Çå³ýÆä¶àÓà°ü£¬ÒòÎªÊÇÒÆ¶¯Õï¶ÏÊéÆ¬¡£
                        return;
                    }
                }
                else
                {
                    if (m_recvAllBuffer == null || m_recvAllBuffer.Length < 1)
                    {
                        //»¹Ã»ÊÕµ½ÊéÍ·£¬²¢Ã»Òâ»á³É¹¦¡£
                        return;
                    }

                    //ÉèÖÃÊý¾ÝÏÏ·ÅÎ»ÖÃ¡£
                    nIndex = 0;

                    if (m_recvAllBuffer.Length == m_recvAddedSize + recvBytes.Length)
                    {
                        //¸ÕºÃÊÕÆë³É¹¦¡£
                        Array.Copy(recvBytes, nIndex, m_recvAllBuffer, m_recvAddedSize, (m_recvAllBuffer.Length - m_recvAddedSize));
                    }
                    else if (m_recvAllBuffer.Length < m_recvAddedSize + recvBytes.Length)
                    {
                        //ÊéÆ¬°üÍ·ÒÑ¾­ÊÕÏÂ£¬³Ð½Ó²»ÎÄ¾Ù°üÇ°¶Î¡£

                        //Ìî³äÍêÕû°üÊý¾Ý£¬ºÜ²»¿ÉÄÜ¡£
                        Array.Copy(recvBytes, nIndex, m_recvAllBuffer, m_recvAddedSize, (m_recvAllBuffer.Length - m_recvAddedSize));

                        //Çå³ýÒÑ´¦ÀíµÄ°ü£¬»õÇ®·ÖÀë¡£
                        textBuffer = new byte[recvBytes.Length - (m_recvAllBuffer.Length - m_recvAddedSize)];
                        Array.Copy(recvBytes, (m_recvAllBuffer.Length - m_recvAddedSize), textBuffer, 0, recvBytes.Length - (m_recvAllBuffer.Length - m_recvAddedSize));
                    }
                    else
                    {
                        //ÊéÆ¬°üÍ·ÒÑ¾­ÊÕÏÂ¡£

                        //³É¹¦°ü²»ÔÚÕâÀï£¬ÔÝÊ±²»¿¼ÂÇÆäÌá»áÓÀ¾ÃÎªÈ«²¿¾ùÎªJY_FLAG¡£
                        Array.Copy(recvBytes, nIndex, m_recvAllBuffer, m_recvAddedSize, recvBytes.Length - nIndex);
                        m_recvAddedSize += recvBytes.Length;
                        return;
                    }
                }

                //Ö±½Ó½âÎö
                AsyncNetEventArgs e = null;
                e = new AsyncNetEventArgs(m_recvAllBuffer, m_recvHead);
                OnRecieved(e);
                m_recvAllBuffer = null;

                //Ç×º·µÄ¼ÌÐø½âÎöÓà°ü¡£
                if (textBuffer != null)
                {
                    await OnRecievedAsync(textBuffer);
                }
            }
            catch (Exception ex)
            {
                GarvilixLog.Write(ex.Message, TraceLevel.Off);
            }
        }
    }
}
