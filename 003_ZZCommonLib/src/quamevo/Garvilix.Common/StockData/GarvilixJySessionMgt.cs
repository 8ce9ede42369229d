/*
 * Sends trading request buffers over the session supplied by GarvilixSockSessionMgt and routes
 * parsed trading replies to subscribers. GarvilixJySendCashe carries one outgoing request.
 * SendData, SendDataAsync and Login each fetch the session with GetJySockSessionAsync and call
 * SendAsync on it. Replies arrive at OnDataRecHandle, which the constructor registers with the
 * socket manager; it parses them with ParseHelper.DealData and raises DataRecieved. SendDataAsync
 * opens a shared progress bar, which is closed when a send fails or when OnDataRecHandle rejects a
 * reply, fails to parse it, or finishes running subscribers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Net.Decode;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// Holds one outgoing trading request together with its refresh type, parent hash code, packet
    /// index and packet type.
    /// </summary>
    public class GarvilixJySendCashe
    {
        public int RefreshType;
        public int ParentHashCode;
        public int PacketIndex;
        public byte[] SendDataCashe { get; set; }
        public Int16 HeadFlag = 2003;
        public string SendDataCashes = string.Empty;
        public CommPacketType PacketType;
        public GarvilixJySendCashe()
        {

        }
    }

    /// <summary>
    /// Exposes a shared instance through Instance, but the constructor is public, and each
    /// constructed object registers its own OnDataRecHandle with the socket manager.
    /// </summary>
    public class GarvilixJySessionMgt
    {
        /// <summary>
        /// Created when the type is initialized, so the receive handler is registered before any
        /// code uses Instance.
        /// </summary>
        private static GarvilixJySessionMgt _instance = new GarvilixJySessionMgt();

        public static GarvilixJySessionMgt Instance
        {
            get { return _instance; }
            set
            {
                // Assigning the object that is already stored does nothing.
                if (_instance != value)
                {
                    _instance = value;
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this field is set by the time the
        /// constructor registers the handler.
        /// </summary>
        private GarvilixSockSessionMgt _stockSessionMgt = GarvilixSockSessionMgt.Instance;
        /// <summary>
        /// 与CC服务器连接会话
        /// </summary>
        public GarvilixSockSessionMgt SockSessionMgt
        {
            get { return _stockSessionMgt; }
        }

        public GarvilixJySessionMgt()
        {
            SockSessionMgt.SetJyRecvHandle(new AsyncNetEventHandler(this.OnDataRecHandle));
        }

        /// <summary>
        /// 发送数据缓存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSendCashe(object sender, GarvilixJySendCasheArgs e)
        {
            // Returns as soon as SendData starts, and the send outcome is not reported to the
            // event source.
            SendData(e.DataCashe);
        }

        /// <summary>
        /// 发送数据缓存
        /// </summary>
        /// <param name="cashe"></param>
        async void SendData(GarvilixJySendCashe cashe)
        {
            // The session is fetched again on every call, so each send uses whatever session the
            // manager returns at that moment.
            var sockSession = await this.SockSessionMgt.GetJySockSessionAsync();
            await sockSession.SendAsync(cashe);
        }


        public async Task<bool> SendDataAsync(GarvilixJySendCashe cashe)
        {
            // After a successful send the progress bar stays open, and OnDataRecHandle closes it
            // when the reply is handled; only a failed send closes it here.
            ProgressBarContainer.Instance.OpenAsync();
            var sockSession = await this.SockSessionMgt.GetJySockSessionAsync();
            bool result = await sockSession.SendAsync(cashe);
            if (!result)
            {
                ProgressBarContainer.Instance.Close();
            }
            return result;
        }

        /// <summary>
        /// Uses the same send path as SendDataAsync but leaves the progress bar alone.
        /// </summary>
        public async Task<bool> Login(GarvilixJySendCashe cashe)
        {
            var sockSession = await this.SockSessionMgt.GetJySockSessionAsync();
            return await sockSession.SendAsync(cashe);
        }

        /// <summary>
        /// 交易数据接收处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDataRecHandle(object sender, AsyncNetEventArgs e)
        {
            // A reply whose token is not a DataHeadJy is dropped after the progress bar is closed.
            if (!(e.UserToken is DataHeadJy))
            {
                ProgressBarContainer.Instance.Close();
                return;
            }
            GarvilixLog.Write("GarvilixJYSessionMgt" + e.Buffer.ToString(), TraceLevel.Off);
            if (IsNeedData((DataHeadJy)e.UserToken))
            {
                GarvilixJYAnaParseData jyCashe = new GarvilixJYAnaParseData();
                // The header is wrapped with the zlib object from CZZSystem for decoding. If
                // parsing fails, the progress bar closes and no event is raised.
                if (ParseHelper.DealData(e.Buffer, new RecvHeadJy((DataHeadJy)e.UserToken, CZZSystem.Instance.m_Zlib), out jyCashe))
                {
                    AsyncJySessionEventArgs arg = new AsyncJySessionEventArgs(jyCashe, e.UserToken);
                    if (ih != null)
                    {
                        // Subscribers run synchronously on this thread before the progress bar
                        // closes.
                        ih(this, arg);
                        ProgressBarContainer.Instance.Close();
                    }
                }
                else
                {
                    ProgressBarContainer.Instance.Close();
                }
            }
            else
            {
                ProgressBarContainer.Instance.Close();
            }
        }
        /// <summary>
        /// Backing delegate for DataRecieved, which changes only through the retry loops in the
        /// accessors below.
        /// </summary>
        private event AsyncJySessionEventHandler ih;
        public event AsyncJySessionEventHandler DataRecieved
        {
            // Reads the current list, builds a combined one, and stores it with CompareExchange
            // only if the field still holds the value it read. Otherwise another thread changed
            // the field and the loop retries, so concurrent subscriptions are not lost.
            add
            {
                AsyncJySessionEventHandler saveHandler;
                AsyncJySessionEventHandler prevHandler;
                do
                {
                    saveHandler = this.ih;
                    AsyncJySessionEventHandler newHandler = (AsyncJySessionEventHandler)Delegate.Combine(saveHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange<AsyncJySessionEventHandler>(ref ih, newHandler, saveHandler);
                }
                while (prevHandler != saveHandler);
            }

            // Uses the same retry loop. Removing a handler that is not subscribed leaves the list
            // unchanged, and removing the last handler sets the field to null.
            remove
            {
                AsyncJySessionEventHandler saveHandler;
                AsyncJySessionEventHandler prevHandler;
                do
                {
                    saveHandler = this.ih;
                    AsyncJySessionEventHandler newHandler = (AsyncJySessionEventHandler)Delegate.Remove(saveHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange<AsyncJySessionEventHandler>(ref ih, newHandler, saveHandler);
                }
                while (prevHandler != saveHandler);
            }
        }

        /// <summary>
        /// Returns true for every header, so every DataHeadJy reply goes on to parsing.
        /// </summary>
        bool IsNeedData(DataHeadJy head)
        {
            return true;
        }
    }

}
