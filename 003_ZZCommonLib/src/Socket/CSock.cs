/*
 * Wraps a Windows Runtime StreamSocket as a TCP client that connects to a server, writes byte or
 * string payloads through one shared DataWriter and reads replies through one shared DataReader in
 * Partial mode. There are two connection paths. Connect sends a login packet through the blocking
 * Send(byte[]), and a successful send starts a PostSocketRead/OnDataReadCompletion chain.
 * ConnectAsync instead starts the RecvAsync loop, which passes every received block to
 * Parent.OnRecievedAsync. IsConnected gates every raw write and is cleared on connect failure,
 * empty loads or receive errors, while OnSendAsync reconnects through Parent and resends once.
 * Events use lock-free CompareExchange accessors, and heartbeat counters track writes and capped
 * replies.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Windows.Networking;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.Data;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Help.BuildData;
using System.Threading.Tasks;
using System.Diagnostics;
using TraceLevel = ALNOVIK.Garvilix.Common.Help.TraceLevel;
using System.Threading;
using Windows.Foundation;
using Windows.System.Threading;
using Windows.UI.Popups;
namespace ALNOVIK.Garvilix.Common.Net.Socket
{
    /// <summary>
    /// socket通信封装类
    /// </summary>
    public class CSock : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 单个SOCKET接收最大容量
        /// </summary>
        public const uint BufferSize_MAX = 8192;
        /// <summary>
        /// 单次接收超时时间
        /// </summary>
        public const int Send_WaitTime_Max = 15000;
        /// <summary>
        /// 连接超时时间
        /// </summary>
        private const int Conn_WaitTime_Max = 3 * 1000;
        /// <summary>
        /// 要发送的消息队列，发送是线程调用这个队列
        /// </summary>
        public  static ConcurrentQueue<string> messageQueue = null;
        /// <summary>
        /// 接收数据大小
        /// </summary>
        public int m_CurRecvDataSize = 0;
        /// <summary>
        /// 发送数据大小
        /// </summary>
        public int m_CurSendDataSize = 0;
        /// <summary>
        /// 接收数据大小 KB
        /// </summary>
        public static int m_RecvDataVol = 0;
        /// <summary>
        /// 发送数据大小KB
        /// </summary>
        public static int m_SendDataVol = 0;
        /// <summary>
        /// 发送心跳包的次数
        /// </summary>
        public int m_nHeartSendCount = 0;
        /// <summary>
        /// /接收心跳包的次数
        /// </summary>
        public int m_nHeartRecvCount = 0;
        /// <summary>
        /// Backing field for Client; InitSocket gets it by ref, so when CloseSocket nulls Client
        /// through the property, InitSocket sees null and builds a fresh socket in its place.
        /// </summary>
        private StreamSocket _client;
        /// <summary>
        /// StreamSocket 的客户端倾向用这个 StreamSocket 作为输入并收集数据
        /// </summary>
        private DataReader ReadPacket;
        /// <summary>
        /// StreamSocket 的客户端倾向用这个 StreamSocket 作为输出并发送数据
        /// </summary>
        private DataWriter WritePacket;
        /// <summary>
        /// 感知属性是否发生变化
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// 是否已连接
        /// </summary>
        public bool m_IsConnected = false;
        /// <summary>
        /// 接收到数据后处理异常通知
        /// </summary>
        private AsyncNetEventHandler NetDataRecieved;
        /// <summary>
        /// 发送数据后处理异常通知
        /// </summary>
        private AsyncNetEventHandler NetDataSend;
        /// <summary>
        /// 连接成功后处理异常通知
        /// </summary>
        private AsyncNetEventHandler NetConnected;
        /// <summary>
        /// 接收数据任务
        /// </summary>
        private Task RecvTask;
        /// <summary>
        /// 停止消息处理循环
        /// </summary>
        private CancellationTokenSource RecvCToken;
        /// <summary>
        /// Hq Scoket是否存活
        /// </summary>
        public bool IsScoketHeartALive { get; set; }
        /// <summary>
        /// Created by every constructor with BufferSize_MAX (8192) unless a buffer size is passed
        /// in.
        /// </summary>
        public StateObject RecvDataState { get; set; }
        /// <summary>
        /// 是否接收不到任何数据
        /// </summary>
        public bool IsReceiveNoData { get; set; }
        /// <summary>
        /// socket客户端
        /// </summary>
        public StreamSocket Client
        {
            get
            {
                return _client;
            }
            private set
            {
                // Assigns only when the reference differs; no change notification is raised for
                // Client.
                if (_client != value)
                {
                    _client = value;
                }
            }
        }
        /// <summary>
        /// 属性变化通知
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: snapshot the delegate, build the combined list, and publish
                // it with CompareExchange only if the field still holds the snapshot. If another
                // thread subscribed in between, the loop retries from that newer value, so no
                // handler is lost.
                var lastHandler = this.INotifyPropertyChanged_PropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler newHandler;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Combine(currentHandler, value);
                    // CompareExchange returns the value it found in the field; when that equals
                    // currentHandler the swap succeeded and the loop ends.
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.INotifyPropertyChanged_PropertyChanged, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that is not
                // subscribed gives back the same list, so the swap succeeds on the first pass with
                // nothing changed.
                var lastHandler = this.INotifyPropertyChanged_PropertyChanged;

                System.ComponentModel.PropertyChangedEventHandler newHandler;
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    // If value was the only handler, Remove yields null and the field goes back to
                    // null, which OnPropertyChanged treats as no subscribers.
                    newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Remove(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.INotifyPropertyChanged_PropertyChanged, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
        }
        /// <summary>
        /// 是否已连接
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return this.m_IsConnected;
            }

            private set
            {
                // Raises PropertyChanged only when the flag really flips, so repeated writes of
                // the same value stay silent.
                if (this.m_IsConnected != value)
                {
                    this.m_IsConnected = value;

                    this.OnPropertyChanged("IsConnecting");
                }
            }
        }
        /// <summary>
        /// 接收到数据后处理异常通知
        /// </summary>
        public event AsyncNetEventHandler DataRecieved
        {
            add
            {
                // Same CompareExchange retry loop as the PropertyChanged accessor, applied to
                // NetDataRecieved.
                var lastHandler = this.NetDataRecieved;
                AsyncNetEventHandler newHandler;
                AsyncNetEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (AsyncNetEventHandler)Delegate.Combine(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.NetDataRecieved, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
            remove
            {
                var lastHandler = this.NetDataRecieved;

                AsyncNetEventHandler newHandler;
                AsyncNetEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (AsyncNetEventHandler)Delegate.Remove(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.NetDataRecieved, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
        }
        /// <summary>
        /// 发送数据后处理异常通知
        /// </summary>
        public event AsyncNetEventHandler DataSend
        {
            add
            {
                // Same CompareExchange retry loop as the PropertyChanged accessor, applied to
                // NetDataSend.
                var lastHandler = this.NetDataSend;
                AsyncNetEventHandler newHandler;
                AsyncNetEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (AsyncNetEventHandler)Delegate.Combine(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.NetDataSend, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
            remove
            {
                var lastHandler = this.NetDataSend;

                AsyncNetEventHandler newHandler;
                AsyncNetEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (AsyncNetEventHandler)Delegate.Remove(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.NetDataSend, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
        }
        /// <summary>
        /// 连接成功异常通知
        /// </summary>
        public event AsyncNetEventHandler Connected
        {
            add
            {
                // Same CompareExchange retry loop as the PropertyChanged accessor, applied to
                // NetConnected.
                var lastHandler = this.NetConnected;
                AsyncNetEventHandler newHandler;
                AsyncNetEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (AsyncNetEventHandler)Delegate.Combine(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.NetConnected, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
            remove
            {
                var lastHandler = this.NetConnected;
                AsyncNetEventHandler newHandler;
                AsyncNetEventHandler currentHandler;
                do
                {
                    currentHandler = lastHandler;
                    newHandler = (AsyncNetEventHandler)Delegate.Remove(currentHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref this.NetConnected, newHandler, currentHandler);
                } while (lastHandler != currentHandler);
            }
        }
        /// <summary>
        /// 数据包的包头和校验错误，需要重发数据进行纠正
        /// </summary>
        private GarvilixTransMark RecvMark { get; set; }
        /// <summary>
        /// 所属的CNetClient连接
        /// </summary>
        public ALNOVIK.Garvilix.Common.Net.CSession Parent { get; set; }
        #region Fields
        /// <summary>
        /// Remote host and port as given to a constructor. The port is kept as text, parsed back to
        /// an int by the parameterless Connect and ConnectAsync, and written as-is into the HTTP
        /// headers.
        /// </summary>
        public string m_strIP = String.Empty;
        public string m_strPort = string.Empty;
        /// <summary>
        /// ConnHttp sends Connect and ConnectAsync to a fixed host on port 80. Combined with
        /// ConnectKind at ConnLong, it also makes Send(byte[]), SendAsync(byte[]) and ReSendAsync
        /// wrap payloads through SendHttp.
        /// </summary>
        public ConnType ConnectType = ConnType.ConnNet;
        public ConnKind ConnectKind = ConnKind.ConnLong;
        /// <summary>
        /// 同步锁
        /// </summary>
        public object m_lockobject = new object();
        #endregion
        #region Constructors
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSock()
        {
            // Only the receive state and flag are set here; Client stays null until InitSocket
            // runs during Connect or ConnectAsync.
            RecvDataState = new StateObject(BufferSize_MAX);
            this.IsConnected = false;

            var newclient = new StreamSocket();

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public CSock(CSession parent)
        {
            // Parent receives every block from the ConnectAsync receive loop and performs the
            // reconnect in OnSendAsync, so it must be set before either of those paths runs.
            this.Parent = parent;
            RecvDataState = new StateObject(BufferSize_MAX);
            this.IsConnected = false;

            var newclient = new StreamSocket();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strAdd"></param>
        /// <param name="nPort"></param>
        public CSock(string strAdd, Int32 nPort)
        {
            m_strIP = strAdd;
            // The port is stored as its decimal string, e.g. 26500 becomes "26500", and is
            // converted back when connecting.
            m_strPort = nPort.ToString();

            RecvDataState = new StateObject(BufferSize_MAX);
            var newclient = new StreamSocket();
            this.IsConnected = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="strAdd"></param>
        /// <param name="nPort"></param>
        public CSock(CSession parent, string strAdd, Int32 nPort)
        {
            this.Parent = parent;
            m_strIP = strAdd;
            m_strPort = nPort.ToString();

            RecvDataState = new StateObject(BufferSize_MAX);

            var newclient = new StreamSocket();
            this.IsConnected = false;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strAdd"></param>
        /// <param name="nPort"></param>
        public CSock(string strAdd, Int32 nPort, bool isHttp)
        {
            m_strIP = strAdd;
            m_strPort = nPort.ToString();
            // isHttp true selects ConnHttp; the given address and port are still kept, because
            // GetHttpHead writes them into the X-Online-Host and Host headers.
            this.ConnectType = isHttp == true ? ConnType.ConnHttp : ConnType.ConnNet;
            RecvDataState = new StateObject(BufferSize_MAX);

            var newclient = new StreamSocket();
            this.IsConnected = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="strAdd"></param>
        /// <param name="nPort"></param>
        public CSock(CSession parent, string strAdd, Int32 nPort, bool isHttp)
        {
            Parent = parent;
            m_strIP = strAdd;
            m_strPort = nPort.ToString();
            this.ConnectType = isHttp == true ? ConnType.ConnHttp : ConnType.ConnNet;
            RecvDataState = new StateObject(BufferSize_MAX);

            var newclient = new StreamSocket();
            this.IsConnected = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bufferSize"></param>
        public CSock(uint bufferSize)
        {
            // Only the receive buffer size differs from the default 8192.
            RecvDataState = new StateObject(bufferSize);
            var newclient = new StreamSocket();
            this.IsConnected = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="bufferSize"></param>
        public CSock(StreamSocket socket, uint bufferSize)
        {
            // Wraps an already created socket, and IsConnected keeps its default false, so raw
            // sends refuse to write until a connect path sets it. Any later Connect or
            // ConnectAsync disposes this socket through InitSocket and creates a new one.
            Client = socket;
            RecvDataState = new StateObject(bufferSize);
        }
        #endregion
        #region Public methods

        public bool IsHttp()
        {
            // True only for ConnHttp; together with IsLongConn it decides whether a byte send goes
            // through SendHttp.
            return this.ConnectType == ConnType.ConnHttp;
        }
        public bool IsLongConn()
        {
            return this.ConnectKind == ConnKind.ConnLong;
        }

        /// <summary>
        /// 获取对方是否断开
        /// 返回 true 表示没有断开
        /// </summary>
        /// <returns></returns>
        public bool IsSockConnected()
        {
            // Reports the local flag without probing the peer; the flag is set by a successful
            // connect and cleared by connect failure or by the receive loop.
            return IsConnected;
        }

        //异步连接 

        /// <summary>
        /// 异步连接（使用行情服务器的地址、端口号信息）
        /// </summary>
        /// <param name="address">行情服务器的网络地址，传入的地址是IPV4、IPV6或域名。</param>
        /// <param name="port">行情服务器端的端口号，TCP协议。</param>
        /// <returns></returns>
        public async Task<bool> Connect(string address, int port)
        {
            try
            {
                // On success this path sends the login packet through the blocking Send(byte[]),
                // and that send's success starts the PostSocketRead chain. The value returned is
                // the result of the login send, not of the connect alone.
                GarvilixLog.Write("CSock.Connect:Begin", TraceLevel.Off);
                string serverHostName = address;
                int serverPort = port;

                // In HTTP mode the socket goes to a fixed host on port 80; the real address stays
                // in m_strIP for the HTTP headers.
                if (IsHttp())
                {
                    serverHostName = "10.0.0.172";
                    serverPort = 80;
                }
                // CloseSocket inside InitSocket sets Client to null, which also nulls _client here
                // by ref, so every attempt gets a new socket, reader and writer.
                InitSocket(ref _client);

                // ConnectSocketHelper catches connect errors itself and reports them as false, so
                // a failed connect takes the branch below rather than the catch.
                bool completed = await ConnectSocketHelper(this.Client, serverHostName, serverPort);

                if (!completed)
                {
                    this.IsConnected = false;
                    GarvilixLog.DebugPrint("Connect failed", TraceLevel.Off);
                    return false;
                }
                else
                {

                    this.IsConnected = true;
                    // Returns whether the login packet was written; a false here leaves
                    // IsConnected true.
                    return this.Send(ALNOVIK.Garvilix.Common.Help.BuildData.GarvilixHqBuildData.GetHqLogin());
                }
            }
            catch (Exception e)
            {
                // Catches anything thrown while resetting the socket or sending the login, and
                // reports it as a failed connect.
                GarvilixLog.DebugPrint(e.Message, TraceLevel.Off);
                return false;
            }
        }

        /// <summary>
        /// 异步连接（使用行情服务器的地址、端口号信息）
        /// </summary>
        /// <param name="address">行情服务器的网络地址，传入的地址是IPV4、IPV6或域名。</param>
        /// <param name="port">行情服务器端的端口号，TCP协议。</param>
        /// <returns></returns>
        public async Task<bool> ConnectAsync(string address, int port)
        {
            try
            {
                // Unlike Connect, this path sends no login packet. OnConnectAsync marks the socket
                // connected and starts the RecvAsync loop, which forwards data to Parent.
                GarvilixLog.Write("CSock.ConnectAsync:Begin", TraceLevel.Off);
                string serverHostName = address;
                int serverPort = port;

                if (IsHttp())
                {
                    serverHostName = "10.0.0.172";
                    serverPort = 80;
                }
                InitSocket(ref _client);

                bool completed = await ConnectSocketHelper(this.Client , serverHostName, serverPort);
                return await OnConnectAsync(completed); 
            }
            catch (Exception e)
            {
                GarvilixLog.DebugPrint(e.Message, TraceLevel.Off);
                return false;
            }
        }

        /// <summary>
        /// 服务器发送握手包，建立连接
        /// </summary>
        //异步连接
        public Task<bool> Connect()
        {
            // Uses the stored address and port; m_strPort is turned back into an int, with 0 given
            // as the converter's second argument.
            return this.Connect(this.m_strIP,
                GarvilixConverter.StringToInt32(m_strPort, 0));
        }

        public Task<bool> ConnectAsync()
        {
            return this.ConnectAsync(this.m_strIP,
                GarvilixConverter.StringToInt32(m_strPort, 0));
        }

        private async Task<bool> ConnectSocketHelper(StreamSocket sock, string serverHostName, int serverPort)
        {
            bool retVal = false;
            // The port number is passed as its decimal string, which is the service-name form
            // StreamSocket.ConnectAsync accepts.
            string serviceName = serverPort.ToString();
            //serviceName 是服务名称 又可以称之为端口号 一般来讲就需要我们手动设定一个端口号 比如26500 那么就可以直接通过端口号访问服务进行通信

            try
            {
                // A bad host name or an unreachable server throws here or from ConnectAsync;
                // either lands in the catch and leaves retVal false.
                HostName serverHost = new HostName(serverHostName);
                //ConnectAsync方法需要两个参数，其中第一个参数是我们想要连接的服务器主机名即远程主机的 IP 地址，第二个参数是端口号，用于指定我们想要连接的服务
                await sock.ConnectAsync(serverHost, serviceName);
                retVal = true;
            }
            catch (Exception e)
            {
                GarvilixLog.DebugPrint("Connect failed with: " + e.Message, TraceLevel.Off);
            }

            return retVal;
        }
        /// <summary>
        /// 重置sock
        /// </summary>
        /// <param name="socket"></param>
        private void InitSocket(ref StreamSocket socket)
        {
            // Always closes first. Because Client and socket refer to the same field, socket is
            // null afterwards, and the block below always runs when called with ref _client.
            CloseSocket();
            if (socket == null)
            {
                socket = new StreamSocket();
                //Enable the KeepAlive property of the socket
                socket.Control.KeepAlive = true;
                // The reader and writer are bound to the new socket's streams, replacing the ones
                // CloseSocket disposed.
                ReadPacket = new DataReader(socket.InputStream);//使用指定的数据流创建新Windows.Storage.Streams.DataReader类的新实例
                //改变 InputStreamOptions 的状态将自上一个数据库调用开始生效。
                ReadPacket.InputStreamOptions = InputStreamOptions.Partial;//设置属性

                WritePacket = new DataWriter(socket.OutputStream);


            }
        }

        public void CloseSocket()
        {
            // Disposes the socket, writer and reader. Client is set to null so the next InitSocket
            // builds a fresh socket.
            if (Client != null)
            {
                //关闭socket
                Client.Dispose();
                Client = null;
            }

            if (WritePacket != null)
            {
                WritePacket.Dispose();
            }
            if (ReadPacket != null)
            {
                ReadPacket.Dispose();
            }
        }
        /// <summary>
        /// 发送字节流
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Send(byte[] data)
        {
            // The send runs on a pool task, but the caller blocks on Result, so this returns only
            // after the write finishes. With no network it returns false before touching the
            // socket.
            Task<bool> asyncSend = Task<bool>.Factory.StartNew(() =>
            {
                //没有可接收的网络，通讯失败
                if (!GarvilixNetInfo.IsHaveNetWork())
                {
                    return false;
                }

                // HTTP long connections prepend a POST header; every other combination writes the
                // raw bytes.
                if (this.IsHttp() && this.IsLongConn())//长连接HTTP
                {
                    return this.SendHttp(data);
                }
                else//有效单据
                {
                    return this.Send(data, 0, data.Length);
                }
            });
            // A successful send posts one read of up to 8192 bytes on another task;
            // OnDataReadCompletion then keeps re-posting reads from there.
            if (asyncSend.Result)
            {

                GarvilixLog.Write("CSock.Send:RecvTask.Begin", TraceLevel.Off);
                Task.Factory.StartNew(() => { this.PostSocketRead(CSock.BufferSize_MAX); });
            }
            // Reads the same completed task's cached result; the send is not repeated.
            return asyncSend.Result;
        }
        /// <summary>
        /// 发送字节流
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<bool> SendAsync(byte[] data)
        {
            // Same routing as Send(byte[]), but awaited, and it posts no read. The raw path goes
            // through OnSendAsync, which reconnects and resends once if the write failed.
            if (!GarvilixNetInfo.IsHaveNetWork())
            {
                return false;
            }

            if (this.IsHttp() && this.IsLongConn())//长连接HTTP
            {
                // The HTTP branch returns its result directly, with no reconnect attempt.
                return this.SendHttp(data);
            }
            else//有效单据
            {
                bool bSend = await this.SendAsync(data, 0, data.Length);
                return await this.OnSendAsync(bSend, data);
            }
        }
        /// <summary>
        /// 当包头和校验错误需要重发时调用
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<bool> ReSendAsync(byte[] data)
        {
            // Called by OnSendAsync after a reconnect. It does not go back through OnSendAsync, so
            // a failed resend returns false instead of reconnecting again.
            if (!GarvilixNetInfo.IsHaveNetWork())
            {
                return false;
            }

            if (this.IsHttp() && this.IsLongConn())//长连接HTTP
            {
                return this.SendHttp(data);
            }
            else//有效单据
            {
                return await this.SendAsync(data, 0, data.Length);
            }
        }

        public void OnDataReadCompletion(uint bytesRead, DataReader readPacket)
        {
            GarvilixLog.DebugPrint("OnDataReadCompletion Entry", TraceLevel.Off);
            // Called by PostSocketRead once LoadAsync completes, with the reader that was just
            // loaded.
            if (readPacket == null)
            {
                GarvilixLog.DebugPrint("DataReader is null", TraceLevel.Off);
                return;
            }

            // UnconsumedBufferLength counts bytes loaded and not yet read; in Partial mode it can
            // be fewer than the 8192 requested.
            uint sizeFieldCount = readPacket.UnconsumedBufferLength;
            GarvilixLog.DebugPrint("bytesRead: " + bytesRead + ", unconsumedbufflength: " + sizeFieldCount, TraceLevel.Off);

            // Zero bytes ends the read chain: no further read is posted, and IsConnected is left
            // unchanged here.
            if (sizeFieldCount == 0)
            {
                GarvilixLog.DebugPrint("Received zero bytes from the socket. Server must have closed the connection.", TraceLevel.Off);
                GarvilixLog.DebugPrint("Try disconnecting and reconnecting to the server", TraceLevel.Off);
                return;
            }

            //
            // Read the string.
            //
            byte[] buffer = new byte[sizeFieldCount];
            // ReadBytes fills the whole array, consuming every loaded byte so the next LoadAsync
            // starts on fresh data.
            readPacket.ReadBytes(buffer);

            GarvilixLog.DebugPrint("Received Buffer : " + buffer, TraceLevel.Off);
            // Posting the next read here makes PostSocketRead and this method a self-continuing
            // read loop. It runs until a load yields zero bytes or throws.
            PostSocketRead(BufferSize_MAX);
            GarvilixLog.DebugPrint("OnDataReadCompletion Exit", TraceLevel.Off);
        }

        private async void RecvDataThread(uint length, CancellationTokenSource recvCToken)
        {
            // Receive loop started by RecvAsync. Each pass loads up to length bytes and hands them
            // to OnRecvAsync, repeating until cancellation, an empty load or a socket error.
            uint bytesRead = 0;
            GarvilixLog.DebugPrint("Entering RecvAsyncCircle", TraceLevel.Off);
            do
            {
                // The token is checked only before each load; a LoadAsync already waiting is not
                // interrupted by it.
                if (recvCToken.IsCancellationRequested)
                {
                    GarvilixLog.Write("RecvAsync.Cancel", TraceLevel.Off);
                    break;
                }
                try
                {
                    GarvilixLog.DebugPrint("RecvAsync Begin", TraceLevel.Off);
                    bytesRead = await this.ReadPacket.LoadAsync(length);//获取成功读取并存储到流中的字节数
                    // An empty load is taken as the peer closing the connection: IsConnected is
                    // cleared and the loop returns.
                    if (ReadPacket.UnconsumedBufferLength <= 0)
                    {
                        GarvilixLog.DebugPrint("RecvAsync NoData", TraceLevel.Off);
                        IsConnected = false;
                        return;
                    }
                    // OnRecvAsync is awaited before the next load, so Parent handles blocks one at
                    // a time and in arrival order.
                    await this.OnRecvAsync(bytesRead, this.ReadPacket);
                    GarvilixLog.DebugPrint("RecvAsync Complete", TraceLevel.Off);
                }
                catch (Exception exception) // In the case of a failed receive it means that there was error on the socket.
                {
                    SocketError.GetStatus(exception.HResult);
                    GarvilixLog.DebugPrint("RecvAsync:failed to post a read failed with error:  " + exception.Message, TraceLevel.Off);
                    // An exception reaching here, such as one from LoadAsync, clears IsConnected
                    // and ends the loop.
                    IsConnected = false;
                    break;
                }
            }
            while (true);

            GarvilixLog.DebugPrint("Leaving RecvAsyncCircle", TraceLevel.Off);

        }

        private async void RecvAsync(uint length)
        {
            // Each call replaces RecvCToken and RecvTask with new ones for a new loop.
            this.RecvCToken = new CancellationTokenSource();
            // The task body calls the async void RecvDataThread, so RecvTask completes once the
            // loop reaches its first await, not when the loop ends.
            this.RecvTask = new Task(() => { this.RecvDataThread(length, this.RecvCToken); }, TaskCreationOptions.LongRunning);
            this.RecvTask.Start();
        }

        private async Task OnRecvAsync(uint bytesRead, DataReader readPacket)
        {
            try
            {
                GarvilixLog.DebugPrint("OnDataReadCompletion Entry", TraceLevel.Off);
                if (readPacket == null)
                {
                    GarvilixLog.DebugPrint("DataReader is null", TraceLevel.Off);
                    return;
                }

                // Same drain as OnDataReadCompletion, but the bytes go to Parent.OnRecievedAsync
                // instead of posting a new read. Errors, including those from Parent, are logged
                // and swallowed, so RecvDataThread keeps looping.
                uint sizeFieldCount = readPacket.UnconsumedBufferLength;
                GarvilixLog.DebugPrint("bytesRead: " + bytesRead + ", unconsumedbufflength: " + sizeFieldCount, TraceLevel.Off);

                if (sizeFieldCount == 0)
                {
                    GarvilixLog.DebugPrint("Received zero bytes from the socket. Server must have closed the connection.", TraceLevel.Off);
                    GarvilixLog.DebugPrint("Try disconnecting and reconnecting to the server", TraceLevel.Off);
                    return;
                }

                //Read the string.
            
                byte[] buffer = new byte[sizeFieldCount];
                readPacket.ReadBytes(buffer);
                GarvilixLog.DebugPrint("Received Buffer : " + buffer, TraceLevel.Off);
                //连接到请求总站的数据需要写入该连接数据缓冲区
                await this.Parent.OnRecievedAsync(buffer);
            }
            catch (Exception exception) // In the case of a failed receive it means that there was error on the socket.
            {
                GarvilixLog.Write(exception.Message, TraceLevel.Off);
            }

        }
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="bSend"></param>
        /// <param name="cashe"></param>
        /// <returns></returns>
        public async Task<bool> OnSendAsync(bool bSend, byte[] cashe)
        {
            // A failed write triggers Parent.ConnectAsync. Example: bSend false and reconnect
            // true, so ReSendAsync decides the result; if the reconnect returns false, this
            // returns false at once.
            if (bSend == false)
            {
                //发送失败时重新连接后再重发
                bSend = await this.Parent.ConnectAsync();
                if (bSend == false)
                {
                    return false;
                }
                else
                {
                    return await this.ReSendAsync(cashe);
                }

            }
            else
            {
                // A successful first write needs no further action.
                return true;
            }
        }
        /// <summary>
        /// 连接结果执行方法
        /// </summary>
        /// <param name="bConn"></param>
        public async Task<bool> OnConnectAsync(bool bConn)
        {
            // Only a successful connect starts the receive loop. IsConnected is set first, then
            // RecvAsync starts loading BufferSize_MAX (8192) bytes per pass.
            if (!bConn)
            {
                this.IsConnected = false;
                GarvilixLog.DebugPrint("Connect failed", TraceLevel.Off);
                return false;
            }
            else
            {
                this.IsConnected = true;
                this.RecvAsync(BufferSize_MAX);
                return true;
            }
        }
        /// <summary>
        /// 请求投递
        /// </summary>
        /// <param name="length"></param>
        private async void PostSocketRead(uint length)
        {
            GarvilixLog.DebugPrint("Entering PostSocketRead", TraceLevel.Off);
            try
            {
                // Creates a reader only when none exists, e.g. for a socket passed to the
                // StreamSocket constructor; a null Client makes this throw, and the catch below
                // logs it.
                if (this.ReadPacket == null)
                {
                    ReadPacket = new DataReader(Client.InputStream);//使用指定的数据流创建新Windows.Storage.Streams.DataReader类的新实例
                    //设置InputStreamOptions枚举值，该枚举指定当从流中读取的数据量小于调用方请求的数据量时，数据操作是否继续运行，如果InputStreamOptions设置为”Partial “,如下代码所示
                    //可通过读取ReadPacket.UnconsumedBufferLength属性来验证从来读取到的字节数量；
                    //或者设置InputStreamOptions.None属性不继续执行操作，直到整个请求的数据量完全被读取出来；
                    ReadPacket.InputStreamOptions = InputStreamOptions.Partial;
                }

                GarvilixLog.DebugPrint("Posting a read", TraceLevel.Off);
                // In Partial mode LoadAsync completes with whatever has arrived, up to length
                // bytes, rather than waiting for all of them.
                var bytesRead = ReadPacket.LoadAsync(length);
                //获取成功读取并存储到流中的字节数
                OnDataReadCompletion(await bytesRead, this.ReadPacket);
            }
            catch (Exception exception) // In the case of a failed receive it means that there was error on the socket.
            {
                // A failed load ends the read chain: nothing is re-posted, and IsConnected is not
                // changed.
                GarvilixLog.DebugPrint("failed to post a read failed with error:  " + exception.Message, TraceLevel.Off);
            }
            GarvilixLog.DebugPrint("Leaving PostSocketRead", TraceLevel.Off);
        }
        /// <summary>
        /// Http发送调用
        /// </summary>
        /// <returns></returns>
        public bool SendHttp(byte[] data)
        {
            //没有可接收的网络，通讯失败
            if (!GarvilixNetInfo.IsHaveNetWork())
            {
                return false;
            }

            // Builds header plus body into one buffer. A 20-byte body gives Content-Length: 20 and
            // a buffer of header length plus 20 bytes, with the header first.
            byte[] sendBuff = data;
            string sIP = this.m_strIP;
            string strPort = this.m_strPort;
            string strBodyLen = sendBuff.Length.ToString();
            string strHttpHead = GetHttpHead(sIP, strPort, strBodyLen);

            // The header is converted as ASCII text before being copied in front of the body.
            byte[] headSendBuff = GarvilixConverter.StringToAscii(strHttpHead);

            byte[] totalSendBuf = new byte[headSendBuff.Length + sendBuff.Length];
            headSendBuff.CopyTo(totalSendBuf, 0);
            sendBuff.CopyTo(totalSendBuf, headSendBuff.Length);
            // Written through the raw send, so IsConnected must already be true or nothing is
            // sent.
            return this.Send(totalSendBuf, 0,
                totalSendBuf.Length);
        }
        /// <summary>
        /// 通过主机地址及主机端口生成HTTP地址头
        /// </summary>
        /// <param name="sIP">主机地址</param>
        /// <param name="strPort">主机端口</param>
        /// <param name="strBodyLen">包体长度</param>
        /// <returns>生成好的HTTP地址头字符串</returns>
        protected string GetHttpHead(string sIP, string strPort, string strBodyLen)
        {
            // Builds a POST to path / with X-Online-Host and Host both set to ip:port. It adds
            // fixed content-type, accept, agent and login-type lines and the given Content-Length;
            // the final blank line separates the header from the body.
            string strHttpHead = "POST ";
            strHttpHead += "/ HTTP/1.1\r\n";

            strHttpHead += "X-Online-Host: ";
            strHttpHead += sIP;
            strHttpHead += ":";
            strHttpHead += strPort;
            strHttpHead += "\r\n";
            strHttpHead += "Content-Type: application/octet-stream\r\n";
            strHttpHead += "Accept: application/octet-stream, */*\r\n";
            strHttpHead += "User-Agent: Nokia6230i/2.0 (03.25) Profile/MIDP-2.0 Configuration/CLDC-1.1\r\n";
            strHttpHead += "LoginType:" + "type=0x0020,Option=0x8000,ver=774" + "\r\n";
            strHttpHead += "Content-Length: ";
            strHttpHead += strBodyLen;
            strHttpHead += "\r\n";
            strHttpHead += "Host: ";
            strHttpHead += sIP;
            strHttpHead += ":";
            strHttpHead += strPort;
            strHttpHead += "\r\n\r\n";
            return strHttpHead;
        }
        /// <summary>
        /// 发送字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Send(string data)
        {
            // Converts with StringToBytes and writes raw. This skips the network check, the HTTP
            // wrapping and the read posting that Send(byte[]) does.
            byte[] buf = GarvilixConverter.StringToBytes(data);
            return this.Send(buf, 0, buf.Length);
        }
        /// <summary>
        /// 发送字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<bool> SendAsync(string data)
        {
            // Awaited raw write of the converted string, with no HTTP wrapping and no reconnect or
            // resend through OnSendAsync.
            byte[] buf = GarvilixConverter.StringToBytes(data);
            return await this.SendAsync(buf, 0, buf.Length);
        }

        /// <summary>
        /// 投递
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public async Task<bool> SendMessageHelper(StreamSocket socket, string message)
        {
            try
            {
                // The writer is created on the given socket only when none exists; an existing
                // writer keeps writing to the stream it was built on.
                if (this.WritePacket == null)
                {
                    this.WritePacket = new DataWriter(socket.OutputStream);
                }

                // WriteString only buffers the text inside the writer; StoreAsync then flushes the
                // buffer to the socket and returns how many bytes were stored.
                this.WritePacket.WriteString(message);
                GarvilixLog.DebugPrint("sending message:  " + message, TraceLevel.Off);
                uint bytesWritten = await WritePacket.StoreAsync();

                // Zero stored bytes, e.g. for an empty string, counts as a failed send.
                if (bytesWritten > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception exception)
            {
                GarvilixLog.DebugPrint("Socket write failed with error:  " + exception.Message, TraceLevel.Off);
                return false;
            }
        }
        /// <summary>
        /// 投递
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public async Task<bool> SendMessageHelper(StreamSocket socket, byte[] message)
        {
            try
            {
                // Same lazy writer creation as the string overload.
                if (this.WritePacket == null)
                {
                    this.WritePacket = new DataWriter(socket.OutputStream);
                }

                // Buffers the raw bytes; StoreAsync below sends them and returns the stored count,
                // where zero means failure.
                this.WritePacket.WriteBytes(message);
                GarvilixLog.DebugPrint("sending message:  " + message, TraceLevel.Off);
                uint bytesWritten = await WritePacket.StoreAsync();

                if (bytesWritten > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception exception)
            {
                GarvilixLog.DebugPrint("Socket write failed with error:  " + exception.Message, TraceLevel.Off);
                return false;
            }
        }
        /// <summary>
        /// 派发HQClient发送的数据上行行情服务器
        /// HQClient判断发的网络通讯数据是否直接发送协议数据，如果是则通过socket直接进行通信并且以一定频率查询心跳包;如果是下载信息则通过HBDB分配文件进行文件下载
        /// 在调用此方法前，如果判断是协议而不是文件则缓存该协议一个发向服务器的缓存
        /// </summary>
        /// <param name="data">发送的数据</param>
        /// <param name="offset">数据偏移大小</param>
        /// <param name="size">数据大小</param>
        public bool Send(byte[] data, int offset, int size)
        {
            try
            {
                GarvilixLog.Write("CSock.Send:1", TraceLevel.Off);
                // Refuses before any write when not connected, or when data is null or empty.
                if (IsConnected == false) return false;
                bool bIsSend = false;
                if (data == null || data.Length == 0)
                    return false;

                // Blocks the caller on the async write's Result; exceptions from the wait fall
                // into the catch and return false.
                Task<bool> asyncSendMsg = SendMessageHelper(this.Client, data);
                bIsSend = asyncSendMsg.Result;
                // Every call that reaches the write bumps the heartbeat send counter, whether or
                // not bytes were stored, which raises the cap AddHeartRecvCount uses.
                AddHeartSendCount();
                return bIsSend;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 派发HQClient发送的数据上行行情服务器
        /// HQClient判断发的网络通讯数据是否直接发送协议数据，如果是则通过socket直接进行通信并且以一定频率查询心跳包;如果是下载信息则通过HBDB分配文件进行文件下载
        /// 在调用此方法前，如果判断是协议而不是文件则缓存该协议一个发向服务器的缓存
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public async Task<bool> SendAsync(byte[] data, int offset, int size)
        {
            GarvilixLog.Write("CSock.SendAsync:Begin", TraceLevel.Off);
            // Awaited counterpart of the three-argument Send. It refuses under the same conditions
            // and leaves the heartbeat counter unchanged.
            if (IsConnected == false)
            {
                return false;
            }

            bool bIsSend = false;
            if (data == null || data.Length == 0)
            {
                return false;
            }

            try
            {
                bIsSend = await this.SendMessageHelper(this.Client, data);
            }
            catch
            {
                return false;
            }
            return bIsSend;
        }
        /// <summary>
        /// 感知属性修改的辅助函数
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Invokes every subscribed handler with this as the sender; with no subscribers the
            // field is null and nothing happens.
            if (this.INotifyPropertyChanged_PropertyChanged != null)
            {
                INotifyPropertyChanged_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 获取发出心跳次数
        /// </summary>
        /// <returns></returns>
        public int GetHeartSendCount()
        {
            return m_nHeartSendCount;
        }
        /// <summary>
        /// 增加心跳次数计数
        /// </summary>
        public void AddHeartSendCount()
        {
            // Called from each three-argument Send that reaches the write, not only for heartbeat
            // packets.
            ++m_nHeartSendCount;
        }
        /// <summary>
        /// 获取接收心跳数
        /// </summary>
        /// <returns></returns>
        public int GetHeartRecvCount()
        {
            return m_nHeartRecvCount;
        }
        /// <summary>
        /// 增加接收心跳数
        /// </summary>
        public void AddHeartRecvCount()
        {
            //返回心跳包数比发送心跳包数还多
            if (m_nHeartRecvCount >= m_nHeartSendCount)
                return;
            // The receive count is capped at the send count. Example: with 3 sent and 3 received,
            // a further call is ignored, so counted replies never outnumber sends.
            ++m_nHeartRecvCount;
        }
        public bool IsHeartConnect()
        {
            // Always reports true, whatever the heartbeat counters hold.
            return true;
        }
        #endregion
        #region To be deleted

        /// <summary>
        /// 添加接收到数据后处理异常时通知调用方
        /// </summary>
        /// <param name="callBack"></param>
        public void AddRecievedHandle(AsyncNetEventHandler callBack)
        {
            // GetInvocationList needs a non-null delegate, so an empty list subscribes directly.
            // Otherwise the callback is added only if an equal delegate (same target and method)
            // is not already listed, keeping each handler at most once.
            if (NetDataRecieved == null)
            {
                DataRecieved += callBack;
                return;
            }


            if (Array.IndexOf(NetDataRecieved.GetInvocationList(), callBack) < 0)
                DataRecieved += callBack;
        }
        /// <summary>
        /// 移除接收到数据后处理异常时通知调用方
        /// </summary>
        /// <param name="callBack"></param>
        public void DelRecievedHandle(AsyncNetEventHandler callBack)
        {
            // Unsubscribes only when the callback is present; a null list means there is nothing
            // to remove.
            if (NetDataRecieved == null)
                return;
            if (Array.IndexOf(NetDataRecieved.GetInvocationList(), callBack) >= 0)
                DataRecieved -= callBack;
        }
        /// <summary>
        /// 增加连接成功后处理异常时通知调用方
        /// </summary>
        /// <param name="callBack"></param>
        public void AddConnectedHandle(AsyncNetEventHandler callBack)
        {
            // Same add-once rule as AddRecievedHandle, applied to the Connected event.
            if (NetConnected == null)
            {
                Connected += callBack;
                return;
            }
            if (Array.IndexOf(NetConnected.GetInvocationList(), callBack) < 0)
                Connected += callBack;
        }
        /// <summary>
        /// 移除连接成功后处理异常时通知调用方
        /// </summary>
        /// <param name="callBack"></param>
        public void DelConnectedHandle(AsyncNetEventHandler callBack)
        {
            // Same remove-if-present rule as DelRecievedHandle, applied to the Connected event.
            if (NetConnected == null)
                return;
            if (Array.IndexOf(NetConnected.GetInvocationList(), callBack) >= 0)
                Connected -= callBack;
        }
        /// <summary>
        /// 增加数据发送后处理异常时通知调用方
        /// </summary>
        /// <param name="callBack"></param>
        public void AddSendedHandle(AsyncNetEventHandler callBack)
        {
            // Same add-once rule as AddRecievedHandle, applied to the DataSend event.
            if (NetDataSend == null)
            {
                DataSend += callBack;
                return;
            }
            if (Array.IndexOf(NetDataSend.GetInvocationList(), callBack) < 0)
                DataSend += callBack;
        }
        /// <summary>
        /// 移除数据发送后处理异常时通知调用方
        /// </summary>
        /// <param name="callBack"></param>
        public void DelSendedHandle(AsyncNetEventHandler callBack)
        {
            // Same remove-if-present rule as DelRecievedHandle, applied to the DataSend event.
            if (NetDataSend == null)
                return;
            if (Array.IndexOf(NetDataSend.GetInvocationList(), callBack) >= 0)
                DataSend -= callBack;
        }
        #endregion
    }
}
