/*
 * Keeps one quote session and one trade session built from the current server settings in
 * CZZSystem, and forwards each received packet to the handlers registered for that kind. The quote
 * session is created once, and its connect task is stored so GetHqSockSessionAsync can await it.
 * The trade session is rebuilt whenever the current trade address changes. The handlers are
 * multicast delegates held here, so they stay attached when a session is rebuilt, and each one
 * sees every packet.
 */
using System;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// Socket会话管理：持有行情会话(CSession)和交易会话(CJySession)，连接CZZSystem中的当前服务器，
    /// 并把收到的数据交给设置的接收处理（交易数据同时交给GarvilixJySessionMgt和GarvilixMsSessionMgt）
    /// </summary>
    public class GarvilixSockSessionMgt
    {
        /// <summary>
        /// Created eagerly. Setting Instance only swaps the reference and does nothing else to the
        /// previous manager.
        /// </summary>
        private static GarvilixSockSessionMgt _instance = new GarvilixSockSessionMgt();
        /// <summary>
        /// 唯一实例，更换服务器后替换为新的实例
        /// </summary>
        public static GarvilixSockSessionMgt Instance
        {
            get { return _instance; }
            set
            {
                if (_instance != value)
                {
                    _instance = value;
                }
            }
        }

        private CSession m_pHqSession;          //行情会话
        private CJySession m_pJySession;        //交易会话
        /// <summary>
        /// Stored as "ip:port" and compared on each GetJySockSessionAsync call to detect a changed
        /// server.
        /// </summary>
        private string m_strJyAddr;             //交易会话建立时的交易服务器和端口
        private Task<bool> m_pHqConnectTask;    //行情连接
        /// <summary>
        /// These stay null until a handler is set, which is why the forwarding methods check for
        /// null.
        /// </summary>
        private AsyncNetEventHandler m_pHqRecvHandle;
        private AsyncNetEventHandler m_pJyRecvHandle;

        public GarvilixSockSessionMgt()
        {
        }

        /// <summary>
        /// 设置行情数据的接收处理
        /// </summary>
        public void SetHqRecvHandle(AsyncNetEventHandler handler)
        {
            // += adds rather than replaces, so setting the same handler twice makes it run twice
            // per packet.
            m_pHqRecvHandle += handler;
        }

        /// <summary>
        /// 设置交易数据的接收处理，每个处理都收到每个应答
        /// </summary>
        public void SetJyRecvHandle(AsyncNetEventHandler handler)
        {
            m_pJyRecvHandle += handler;
        }

        /// <summary>
        /// 连接行情服务器，连接成功后CSession发送行情登录包
        /// </summary>
        public Task<bool> ConnectAsync()
        {
            if (m_pHqSession == null)
            {
                // The session is created only on the first call; later calls reconnect the same
                // object, so a later change of quote server in CZZSystem does not reach it.
                m_pHqSession = new CSession(GetAddrInfo(CZZSystem.Instance.m_HqIpList, CZZSystem.Instance.m_CurHqIp, CZZSystem.Instance.m_CurHqPort));
                // Reconnecting is turned off when a fixed server is forced.
                m_pHqSession.IsReconnect = !CZZSystem.Instance.m_bForcedUseServer;
                m_pHqSession.DataRecieved += OnHqDataRecieved;
            }
            // Each call starts a new connect and replaces the stored task.
            m_pHqConnectTask = m_pHqSession.ConnectAsync();
            return m_pHqConnectTask;
        }

        /// <summary>
        /// 行情会话，还没有连接时先连接
        /// </summary>
        public async Task<CSession> GetHqSockSessionAsync()
        {
            // Only the first caller triggers ConnectAsync; later callers await the same stored
            // task. The returned task is not needed here because ConnectAsync stores it.
            if (m_pHqConnectTask == null)
            {
                ConnectAsync();
            }
            // A connect that ends with false still returns the session; a faulted task throws
            // here.
            await m_pHqConnectTask;
            return m_pHqSession;
        }

        /// <summary>
        /// 交易会话，发送时(CJySession.SendAsync)没有连接则自行连接；设置中换了交易服务器后按新地址重建
        /// </summary>
        public Task<CJySession> GetJySockSessionAsync()
        {
            if (m_pJySession == null || m_strJyAddr != CZZSystem.Instance.m_CurJyIp + ":" + CZZSystem.Instance.m_CurJyPort)
            {
                m_strJyAddr = CZZSystem.Instance.m_CurJyIp + ":" + CZZSystem.Instance.m_CurJyPort;
                m_pJySession = new CJySession(GetAddrInfo(CZZSystem.Instance.m_JyIpList, CZZSystem.Instance.m_CurJyIp, CZZSystem.Instance.m_CurJyPort));
                m_pJySession.IsReconnect = !CZZSystem.Instance.m_bForcedUseServer;
                m_pJySession.DataRecieved += OnJyDataRecieved;
            }
            // The session is returned synchronously; this method itself never connects.
            return Task.FromResult(m_pJySession);
        }

        private void OnHqDataRecieved(object sender, AsyncNetEventArgs e)
        {
            // The local copy makes the null check and the call use the same delegate, even if the
            // field changes in between.
            AsyncNetEventHandler handler = m_pHqRecvHandle;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void OnJyDataRecieved(object sender, AsyncNetEventArgs e)
        {
            AsyncNetEventHandler handler = m_pJyRecvHandle;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// 由服务器列表("ip1|ip2|")、当前服务器和端口生成地址信息，连接失败时依次尝试后面的服务器
        /// </summary>
        private static GarvilixAddrInfo GetAddrInfo(string strIpList, string strCurIp, string strCurPort)
        {
            GarvilixAddrInfo info = new GarvilixAddrInfo();
            // Example: list "A|B|" with current "C" gives [C, A, B] and index 0, while current "B"
            // gives [A, B] and index 1. The empty entry after the trailing bar is dropped.
            info.ListAllIPs.AddRange(strIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            if (!info.ListAllIPs.Contains(strCurIp))
            {
                info.ListAllIPs.Insert(0, strCurIp);
            }
            info.CurIpIndex = info.ListAllIPs.IndexOf(strCurIp);
            info.Ip = strCurIp;
            info.Port = GarvilixConverter.StringToInt32(strCurPort);
            return info;
        }
    }
}
