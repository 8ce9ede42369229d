/*
 * Central point that sends quote packets over a session, records them for refresh, and turns
 * received buffers into parsed events. The constructor hooks the receive handler into the socket
 * session manager and the refresh handler into the refresh manager. Those are shared instances
 * captured by the field initializers together with the send cache. SendDataAsync registers the
 * refresh type, sends, caches the packet and restarts the refresh item. OnRefreshHandle resends
 * cached packets of a refresh type, or removes the type when none remain. DelCashe removes an
 * owner's packets and their refresh types. OnDataRecHandle parses incoming buffers and raises
 * DataRecieved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.UserControls;

namespace ALNOVIK.Garvilix.Common.StockData
{
    public class GarvilixMsSessionMgt
    {
        private static GarvilixMsSessionMgt _instance = new GarvilixMsSessionMgt();
        private volatile int PacketIndex;
        private volatile int ParentHashCode;

        public static GarvilixMsSessionMgt Instance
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

        /// <summary>
        /// 刷屏管理
        /// </summary>
        public GarvilixRefreshMgt RefreshMgt
        {
            get { return _refreshMgt; }
        }

        /// <summary>
        /// 行情连接Session管理
        /// </summary>
        public GarvilixSockSessionMgt SockSessionMgt
        {
            get { return _stockSessionMgt; }
        }

        /// <summary>
        /// 行情发送包缓存管理
        /// </summary>
        public GarvilixMsSendCasheMgt StockCasheMgt
        {
            get { return _stockCasheMgt; }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the handlers set in the
        /// constructor attach to these captured instances.
        /// </summary>
        private GarvilixRefreshMgt _refreshMgt = GarvilixRefreshMgt.Instance;
        private GarvilixSockSessionMgt _stockSessionMgt = GarvilixSockSessionMgt.Instance;
        private GarvilixMsSendCasheMgt _stockCasheMgt = GarvilixMsSendCasheMgt.Instance;

        public event AsyncJySessionEventHandler DataRecieved;

        public GarvilixMsSessionMgt()
        {
            SockSessionMgt.SetJyRecvHandle(new AsyncNetEventHandler(OnDataRecHandle));
            RefreshMgt.SetRefreshHandle(new AsyncRefreshHandler(OnRefreshHandle));
        }

        /// <summary>
        /// 行情数据接收处理(只负责将收到的数据进行初步解析)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDataRecHandle(object sender, AsyncNetEventArgs e)
        {
            GarvilixLog.Write("GarvilixMsSessionMgt" + e.Buffer , TraceLevel.Off);
            GarvilixJYAnaParseData parseData = new GarvilixJYAnaParseData();
            // The header is built from UserToken cast to DataHeadJy plus the system's Zlib object;
            // a token of another type makes the cast throw InvalidCastException.
            bool bRest = ALNOVIK.Garvilix.Common.Net.Decode.ParseHelper.DealData(e.Buffer, new RecvHeadJy((DataHeadJy)e.UserToken, CZZSystem.Instance.m_Zlib), out parseData);
            // On a parse failure the progress indicator is closed and no event is raised.
            if (!bRest)
            {
                ProgressBarContainer.Instance.Close();
                return;
            }
            AsyncJySessionEventArgs arg = new AsyncJySessionEventArgs(parseData, e.UserToken);
            // The progress indicator is closed only after subscribers have run; with no subscriber
            // it is not closed here.
            if (DataRecieved != null)
            {
                DataRecieved(this, arg);
                ProgressBarContainer.Instance.Close();
            }
        }

        private bool IsNeedData(DataHeadJy head)
        {
            return true;
        }

        /// <summary>
        /// 异步发送数据
        /// </summary>
        /// <param name="cashe"></param>
        /// <returns></returns>
        public async Task<bool> SendDataAsync(GarvilixJySendCashe cashe, bool bNeedRecoredCashe = true)
        {
            // The refresh type is handed to RefreshMgt before the session is fetched or anything
            // is sent.
            RefreshMgt.ParseItem(cashe.RefreshType);
            ProgressBarContainer.Instance.OpenAsync();
            CJySession seesion = await SockSessionMgt.GetJySockSessionAsync();

            bool bret = await seesion.SendAsync(cashe);
            // Refresh resends pass false so they do not touch the cache. A refresh type is
            // registered only when AddCashe reports a new entry, not a replacement.
            if (bNeedRecoredCashe)
            {
                if (StockCasheMgt.AddCashe(cashe))
                {
                    RefreshMgt.AddItem(cashe.RefreshType);
                }
            }
            // The restart runs whether or not the send succeeded or anything was cached.
            RefreshMgt.ReStartItem(cashe.RefreshType);
            // After a successful send the indicator stays open until OnDataRecHandle closes it on
            // receipt.
            if (!bret)
            {
                ProgressBarContainer.Instance.Close();
            }
            return bret;
        }

        /// <summary>
        /// 刷新数据事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnRefreshHandle(object sender, AsyncRefreshEventArgs e)
        {
            List<GarvilixJySendCashe> ayCashe = null;
            bool haveCashe = StockCasheMgt.GetSendCashe(e.RefreshType, out ayCashe);
            if (haveCashe)
            {
                foreach (GarvilixJySendCashe cashe in ayCashe)
                {
                    // Only owners that CZZSystem reports as refreshable are resent. The call is
                    // not awaited, so every resend starts without waiting and its result is
                    // discarded.
                    if (CZZSystem.Instance.HaveRefreshHashCode(cashe.ParentHashCode))
                    {
                        SendDataAsync(cashe, false);
                    }
                }
            }
            else
            {
                // No cached packet has this type, so the type is removed from RefreshMgt.
                RefreshMgt.DelItem(e.RefreshType);
            }

        }

        /// <summary>
        /// 删除发送缓存
        /// </summary>
        /// <param name="hashCode"></param>
        public void DelCashe(int hashCode)
        {
            List<GarvilixJySendCashe> ayCashe = new List<GarvilixJySendCashe>();
            if (StockCasheMgt.RemoveCashe(hashCode, out  ayCashe))
            {
                foreach (GarvilixJySendCashe cashe in ayCashe)
                {
                    // DelItem is called once per removed packet, so a type shared by several
                    // packets is deleted several times, even if other owners still cache packets
                    // of that type.
                    RefreshMgt.DelItem(cashe.RefreshType);
                }
            }
        }
    }
}
