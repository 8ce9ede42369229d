/*
 * Connects quote data managers to the socket session and the refresh timer. A request raised by a
 * data manager reaches OnSendCashe, which registers its refresh type, starts an asynchronous send
 * and stores the request in the send cache. When a refresh type fires, OnRefreshHandle resends
 * every stored request of that type, or drops the type when none remain. Incoming packets pass
 * through OnDataRecHandle, which raises DataRecieved only for packets whose header key is an owner
 * with stored requests.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.UserControls;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 单会话的会话管理，使用时要保证是App唯一
    /// </summary>
    public class GarvilixHqSessionMgt
    {
        private volatile int PacketIndex;       //包序号
        private volatile int ParentHashCode;    //父窗口哈希码
        
        private GarvilixRefreshMgt _refreshMgt = GarvilixRefreshMgt.Instance;              //负责刷新的类
        private GarvilixSockSessionMgt _stockSessionMgt = GarvilixSockSessionMgt.Instance; //会话类

        /// <summary>
        /// These fields capture the singletons when the instance is built; swapping
        /// GarvilixHqSendCasheMgt.Instance later does not change _stockCasheMgt.
        /// </summary>
        private GarvilixHqSendCasheMgt _stockCasheMgt = GarvilixHqSendCasheMgt.Instance; //会话类的缓冲管理

        /// <summary>
        /// The static initializer builds the instance, so the constructor binds the receive and
        /// refresh handlers to the shared managers as soon as the class is initialized.
        /// </summary>
        private static GarvilixHqSessionMgt _instance = new GarvilixHqSessionMgt();
        /// <summary>
        /// 行情通信的唯一会话管理实例
        /// </summary>
        public static GarvilixHqSessionMgt Instance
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
        /// 此会话管理的刷新管理类
        /// 在此会话为行情设计的，所以其中刷新方式都是适合刷出K线和当前分钟线，不同于分时图而言
        /// 由会话分刷新和不刷新，然后刷新管理器添加附加时刷新
        /// </summary>
        public GarvilixRefreshMgt RefreshMgt
        {
            get { return _refreshMgt; }
        }
        /// <summary>
        /// 会话类的实现
        /// </summary>
        public GarvilixSockSessionMgt SockSessionMgt
        {
            get { return _stockSessionMgt; }
            set
            {
                if (_stockSessionMgt != value)
                {
                    _stockSessionMgt = value;
                }
            }
        }
        /// <summary>
        /// Hq会话管理中的缓冲管理
        /// </summary>
        public GarvilixHqSendCasheMgt StockCasheMgt
        {
            get { return this._stockCasheMgt; }
        }

        /// <summary>
        /// HQ会话中使用的会话管理构造函数
        /// </summary>
        public GarvilixHqSessionMgt()
        {
            #region 接收数据事件的绑定
            //接收数据事件的绑定
            this.SockSessionMgt.SetHqRecvHandle(this.OnDataRecHandle);
            //发送函数的绑定（由行情刷新管理器引出）
            this.RefreshMgt.SetRefreshHandle(this.OnRefreshHandle);
            #endregion
        }

        #region 接收数据的函数

        /// <summary>
        /// 行情数据缓冲发出需要格式化发送行情数据包的事件
        /// 此函数做两件事：
        /// 1：发送数据
        /// 2：根据推送方式的不同，设置不同的缓冲管理类，当数据返回时在缓冲管理类中接收数据
        /// 格式化数据包由行情数据管理类来实现！
        /// HQ通信会话管理从数据缓冲管理类的数据发送请求来触发，再判断不同的数据推送类型，来根本判断使用具体的管理类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSendCashe(object sender, GarvilixSendCasheArgs e)
        {
            // Order matters: the refresh type is handed to the refresh manager, the send starts
            // without being awaited, then the request is cached; only a newly cached request adds
            // a refresh item, and the type's timer is restarted either way so the next resend
            // counts from now.
            ProgressBarContainer.Instance.OpenAsync();
            this.RefreshMgt.ParseItem(e.DataCashe.RefreshType);       //刷新管理类中添加此时间类型到请求池中，当到达时间后会请求此数据
            SendData(e.DataCashe);                                    //发送数据
            if (this.StockCasheMgt.OnAddCashe(sender, e))
            {
                this.RefreshMgt.AddItem(e.DataCashe.RefreshType);     //将此发送的数据缓冲添加到发送缓冲管理类中！很有必要！！！
            }
            //刷新管理类中刷新此时间类型的缓冲体时间
            this.RefreshMgt.ReStartItem(e.DataCashe.RefreshType);
        }

        public void DelCashe(int hashCode)
        {
            // RemoveCashe replaces this list with its own output; each removed request releases
            // one refresh item of its type, matching the AddItem made when that request was first
            // cached.
            List<GarvilixHqSendCashe> ayRefreshSendCashe = new List<GarvilixHqSendCashe>();   //不能删除刷新管理器
            if (this.StockCasheMgt.RemoveCashe(hashCode, out ayRefreshSendCashe))
            {
                foreach (GarvilixHqSendCashe cashe in ayRefreshSendCashe)
                {
                    this.RefreshMgt.DelItem(cashe.RefreshType);
                }
            }
        }

        /// <summary>
        /// 实现板块单次请求数据的发送
        /// 一次包序号时请求相关包的某一次发送，而对于不同的页面 包序号
        /// 解决同一个包刷新时间不同的请求问题
        /// </summary>
        /// <param name="cashe"></param>
        private async void SendData(GarvilixHqSendCashe cashe)
        {
            // Waits for a session to be obtained before sending; callers such as OnSendCashe and
            // OnRefreshHandle do not wait for the send to finish.
            CSession pSession = await this.SockSessionMgt.GetHqSockSessionAsync();

            await pSession.SendAsync(cashe.SendDataCashes);
        }
        public bool SendData(Byte[] sendData)
        {
            return true;
        }
        public async Task<bool> ConnectAsync()
        {
           return await this.SockSessionMgt.ConnectAsync();
           
        }
        public void OnDataRecHandle(object sender, AsyncNetEventArgs e)
        {
            //行情管理类中的数据缓冲管理中调用此函数，可以作为缓冲性数据发送的请求日志
            GarvilixLog.Write("GarvilixHqSessionMgt" + e.Buffer.ToString(), TraceLevel.Off);

            // Packets whose key has no stored request are dropped, and nothing is raised when no
            // handler is attached to DataRecieved.
            if (!IsNeedData((DataHead)e.UserToken)) return;
            if (DataRecieved == null) return;
            DataRecieved(this, e);
        }
        public event AsyncNetEventHandler DataRecieved;

        private bool IsNeedData(DataHead head)
        {
            return this.StockCasheMgt.IsNeedData(head);
        }
        #endregion

        #region 刷新数据的函数

        /// <summary>
        /// 刷新管理器中池超时后在此处调用发送数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnRefreshHandle(object sender, AsyncRefreshEventArgs e)
        {
            List<GarvilixHqSendCashe> ayRefreshSendCashe = null;
            // No request of this type remains, for example after every owner using it called
            // DelCashe, so the refresh type is removed from the refresh manager.
            if (this.StockCasheMgt.GetSendCashe(e.RefreshType, out ayRefreshSendCashe))
            {
                foreach (GarvilixHqSendCashe cashe in ayRefreshSendCashe)
                {
                    SendData(cashe);
                }
            }
            else
            {
                //在刷新管理池中有连锁关系需要作相应的删除操作，当然了，它本就只与数据缓冲管理池有联系
                this.RefreshMgt.DelItem(e.RefreshType);
            }
        }
        #endregion
    }
}
