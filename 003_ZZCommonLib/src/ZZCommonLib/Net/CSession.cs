/*
 * Manages one client connection. It points a CSock at the address in IpInfo and connects, sending
 * a login packet and moving on to the next address when the socket is not up. It sends byte
 * payloads framed by BuildHqPacket or string payloads framed by BuildJyPacket. Incoming chunks go
 * through OnRecievedAsync, which joins them with any leftover partial frame, splits them at a
 * separator with GetListRecvData, decompresses 0x8001 frames, unpacks 0x8FFE merged frames and
 * raises DataRecieved once per packet. The leftover buffer beforeZipBufferData is per-instance
 * state carried between calls and has no locking, so chunks must be fed one at a time in arrival
 * order.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Data;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.GZip;
using ALNOVIK.Garvilix.Common.Net.Socket;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// 表示与远程主机的连接。
    /// </summary>
    public class CSession
    {
        /// <summary>
        /// 计算接收流量
        /// </summary>
        public int m_CurRecvDataSize = 0;
        /// <summary>
        /// 只是记录总数
        /// </summary>
        public static int m_RecvDataVol = 0;
        public int m_CurSendDataSize = 0;
        /// <summary>
        /// 只是记录总数 
        /// </summary>
        public  static int m_SendDataVol = 0;
        /// <summary>
        /// 是否断线重连
        /// </summary>
        private bool bReconnect = true;

         #region 和 Socket 异步通讯类相关信息
        /// <summary>
        /// ConnectAsync and Connect copy their address from here, and TryGetNextIp walks its list
        /// of addresses. The parameterless constructor leaves it null, so a connect attempt then
        /// fails inside its try and returns false.
        /// </summary>
        public GarvilixAddrInfo IpInfo
        {
            get;
            set;
        }
        /// <summary>
        /// 断线重连
        /// </summary>
        public bool IsReconnect
        {
            get
            { return bReconnect; }
            set { bReconnect = value; }
        }
        /// <summary>
        /// 连接IP地址
        /// </summary>
        public string m_strIP = string.Empty;
        /// <summary>
        /// 连接端口号
        /// </summary>
        public string m_strPort = string.Empty;

        public int m_nHeartSendCount;
        public int m_nHeartRecvCount;

        /// <summary>
        /// OnRecievedAsync sets this to true when a short heartbeat packet with message 0x905
        /// arrives.
        /// </summary>
        public bool IsScoketHeartALive
        {
            get;
            set;
        }

        /// <summary>
        /// 通讯类型
        /// </summary>
        public ConnType ConnectType = ConnType.ConnNet;
        /// <summary>
        /// 通讯协议
        /// </summary>
        public ConnKind ConnectKind = ConnKind.ConnLong;

        /// <summary>
        /// 根据162版的修改，有些包体头发生变了，改静态变量为非静态变量
        /// </summary>
        public volatile short CurHead_Flag = 0x7d3;

        #endregion

        /// <summary>
        /// 构造函数,默认实例
        /// </summary>
        public CSession()
        {
            // The socket receives this session at construction, and ConnectAsync sets it again as
            // Parent before each attempt.
            Socket = new CSock(this);
        }

        public CSession(GarvilixAddrInfo info)
        {
            IpInfo = info;
            Socket = new CSock(this);
        }

        /// <summary>
        /// 是否是Http协议
        /// </summary>
        public bool IsHttp()
        {
            if (ConnectType == ALNOVIK.Garvilix.Common.Data.ConnType.ConnHttp)
                return true;
            return false;
        }

        /// <summary>
        /// 是否是长连接
        /// </summary>
        public bool IsLongConn()
        {
            if (ConnectKind == ALNOVIK.Garvilix.Common.Data.ConnKind.ConnLong)
                return true;
            return false;
        }

        private volatile bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; }
        }

        /// <summary>
        /// 套接字
        /// </summary>
        protected ALNOVIK.Garvilix.Common.Net.Socket.CSock Socket;

        /// <summary>
        /// 此连接的接收数据状态对象。
        /// </summary>
        public ALNOVIK.Garvilix.Common.Data.StateObject RecvDataState
        {
            get;
            set;
        }

        /// <summary>
        /// 建立异步 Connect 调用
        /// </summary>
        public virtual async Task<bool> ConnectAsync()
        {
            bool bconn = false;
            try
            {
                // The socket's address fields are refreshed on every attempt, so after
                // TryGetNextIp advances IpInfo the retry dials the new address.
                Socket.m_strIP = IpInfo.Ip;
                Socket.m_strPort = IpInfo.Port.ToString();
                Socket.Parent = this;
                bconn = await Socket.ConnectAsync();
                if (bconn)
                {
                    // The login packet goes out through the byte-array SendAsync. Its result is
                    // not checked, so a failed login send still reaches OnConnectAsync.
                    await SendAsync(ALNOVIK.Garvilix.Common.Help.BuildData.GarvilixHqBuildData.GetHqLogin());                    
                }
                // OnConnectAsync judges by the socket's live state, not by bconn, and may call
                // ConnectAsync again with the next address. This recursion ends when a connection
                // holds or TryGetNextIp returns false.
                bconn = await OnConnectAsync(bconn);
            }
            catch (Exception ex)
            {
                GarvilixLog.Write("CSession.ConnectAsync:" + ex.Message, TraceLevel.Off);
                bconn = false;
            }
            return bconn;
        }

        /// <summary>
        /// This is the blocking variant. It waits on the socket task's Result and, unlike
        /// ConnectAsync, does not set Parent, send the login packet or switch to another address.
        /// An exception from the task, wrapped by Result, is logged and yields false.
        /// </summary>
        public bool Connect()
        {
            Task<bool> ts = null;
            try
            {
                Socket.m_strIP = IpInfo.Ip;
                Socket.m_strPort = IpInfo.Port.ToString();
                ts = Socket.Connect();
                return ts.Result;
            }
            catch (Exception ex)
            {
                GarvilixLog.Write("CSession.Connect:" + ex.Message, TraceLevel.Off);
                return false;
            }
        }

        /// <summary>
        /// Socket Connect调用成功后的操作，在此处理连接成功后的操作
        /// 异步
        /// </summary>
        public async void OnConnect()
        {
            // Because this is async void, callers cannot await or observe the retry. ConnectAsync
            // catches its own exceptions, which keeps failures from escaping here.
            if (!Socket.IsSockConnected())
            {
                if (IsReconnect)
                {                    
                    if (TryGetNextIp())
                    {
                        await ConnectAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Socket Connect调用成功后的操作，在此处理连接成功后的操作
        /// </summary>
        public async Task<bool> OnConnectAsync(bool bConn)
        {
            // The bConn argument is not consulted. The result is true only when the socket reports
            // connected; otherwise it is false unless a reconnect to the next address succeeds.
            if (!Socket.IsSockConnected())
            {
                if (IsReconnect)
                {
                    if (TryGetNextIp())
                    {
                        return await ConnectAsync();
                    }
                    return false;
                }
                return false;
            }
            return true;
        }

        public async Task<bool> OnSendAsync(bool bSend,byte[] cashe)
        {
            if (bSend)
                return bSend;
            return true;
        }

        #region 网络发送包处理

        private bool TryGetNextIp()
        {
            return IpInfo.TryGetNextIp();
        }
        
        /// <summary>
        /// 发送行情停掉不了的，改为异步
        /// </summary>
        public bool Send(byte[] data)
        {
            // The work runs on a thread-pool task, but the caller still blocks on Result, so the
            // call stays synchronous. Nothing here catches, so an exception inside the task
            // reaches the caller wrapped in AggregateException.
            var task = Task<bool>.Factory.StartNew(() =>
            {
                // Without a network, the payload is neither framed nor sent, and the result is
                // false.
                if (!GarvilixNetInfo.IsHaveNetWork())
                    return false;
                byte[] cashe = GarvilixBuildPacket.BuildHqPacket(data);
                // Only the HTTP long-connection case goes through SendHttp; every other
                // combination uses Socket.Send.
                if (IsHttp() && IsLongConn())
                    return Socket.SendHttp(cashe);
                else if (IsHttp())
                    return Socket.Send(cashe);
                else if (IsLongConn())
                    return Socket.Send(cashe);
                else
                    return Socket.Send(cashe);
            });
            return task.Result;
        }

        /// <summary>
        /// 发送行情数据
        /// </summary>
        public async Task<bool> SendAsync(byte[] data)
        {
            // Unlike Send(byte[]), there is no network check and no catch, so exceptions from
            // framing or sending propagate to the awaiting caller. ConnectAsync catches them for
            // the login send.
            byte[] cashe = GarvilixBuildPacket.BuildHqPacket(data);
            bool b = await Socket.SendAsync(cashe);
            return b;
        }

        /// <summary>
        /// 发送交易类协议
        /// </summary>
        public bool Send(string data)
        {
            try
            {

                // String payloads are framed with this instance's CurHead_Flag, so changing that
                // field affects only later string sends.
                byte[] cashe = GarvilixBuildPacket.BuildJyPacket(data, CurHead_Flag);
                bool b = Socket.Send(cashe);
                return b;
            }
            catch (Exception ex)
            {
                GarvilixLog.Write("CSession.Send:" + ex.Message, TraceLevel.Off);
                return false;
            }
        }

        /// <summary>
        /// 发送交易类协议
        /// </summary>
        public async Task<bool> SendAsync(string data)
        {
            bool bSend = false;
            try
            {
                byte[] cashe = GarvilixBuildPacket.BuildJyPacket(data, CurHead_Flag);
                bSend = await Socket.SendAsync(cashe);
                return bSend;
            }
            catch (Exception ex)
            {
                GarvilixLog.Write("CSession.SendAsync:" + ex.Message, TraceLevel.Off);
                return false;
            }
        }

        public void OnSend()
        {

        }

        #endregion

        #region 接受网络数据包处理

        /// <summary>
        /// 返回到生成的 Packet 进行数据的显示与处理
        /// </summary>
        /// <param name="ayRec"></param>
        public virtual async void OnRecieved(byte[] ayRec)
        {
            
        }

        /// <summary>
        /// Raises DataRecieved on the calling thread. OnRecievedAsync invokes the event directly
        /// instead of going through this helper.
        /// </summary>
        protected void OnRecieved(AsyncNetEventArgs ce)
        {
            if (DataRecieved != null)
                DataRecieved.Invoke(this, ce);
        }

        /// <summary>
        /// 返回到生成的 Packet 进行数据的显示与处理
        /// </summary>
        /// <param name="ayRec"></param>
        public virtual async Task OnRecievedAsync(byte[] ayRec)
        {
            try
            {
                // 请求得到服务器发来的数据
                GarvilixLog.Write("Session:OnRecievedAsync Start", TraceLevel.Off);
                // Holds only the size of the latest chunk and is overwritten on each call.
                m_CurRecvDataSize = ayRec.Length;
                // A chunk of at most 12 bytes whose message word at offset 8 is 0x905 only marks
                // the connection alive; it is neither buffered nor passed on. Any other short
                // chunk falls through to normal framing.
                if (ayRec.Length <= 12)
                {
                    short nMsg = GarvilixConverter.BytesToInt16(ayRec, 8);
                    if (nMsg == 0x905)
                    {
                        #region 接收时长连接的心跳包
                        IsScoketHeartALive = true;
                        return;
                        #endregion
                    }
                }

                byte[] templast = null;
                // A partial frame kept from the previous call is placed in front of the new bytes
                // and then cleared, so it is consumed once.
                if (beforeZipBufferData == null)
                {
                    //组成新的数组
                    templast = new byte[ayRec.Length];
                    Array.Copy(ayRec, 0, templast, 0, ayRec.Length);
                }
                else
                {
                    templast = new byte[beforeZipBufferData.Length + ayRec.Length];
                    Array.Copy(beforeZipBufferData, 0, templast, 0, beforeZipBufferData.Length);
                    Array.Copy(ayRec, 0, templast, beforeZipBufferData.Length, ayRec.Length);
                    beforeZipBufferData = null;
                }
                #region 按照数据包切割网络数据的前提
                List<byte[]> li = new List<byte[]>();
                li = GetListRecvData(templast, templast.Length);
                // A null result means the split threw. The joined bytes, including the old
                // leftover already cleared above, are then dropped.
                if (li == null)
                {                    
                    return;
                }
                #endregion

                for (int i = 0; i < li.Count; i++)
                {
                    byte[] dest = new byte[li[i].Length];
                    int nLen = dest.Length;
                    #region 循环按照长度分析
                    Array.Copy(li[i], 0, dest, 0, li[i].Length);
                    // Frame layout read here: body length as Int32 at offset 4 and message id at
                    // offset 8. A complete frame is nPackLen + 8 bytes.
                    int nPackLen = GarvilixConverter.BytesToInt32(dest,4);
                    ushort nMsg = GarvilixConverter.BytesToUInt16(dest,8);
                    // This is an incomplete frame. For example, a 30-byte frame declaring nPackLen
                    // 40 needs 48 bytes, so it is appended to beforeZipBufferData and retried with
                    // the next chunk. Frames after it in the same list are still processed.
                    if (nPackLen + 8 > dest.Length)
                    {
                        byte[] dest1 = null;
                        if (beforeZipBufferData != null)
                        {
                            //判断数据包
                            dest1 = new byte[beforeZipBufferData.Length];
                            beforeZipBufferData.CopyTo(dest1,0);
                            beforeZipBufferData = new byte[dest1.Length + dest.Length];
                            Array.Copy(dest1, 0, beforeZipBufferData, 0, dest1.Length);
                            Array.Copy(dest, 0, beforeZipBufferData, dest1.Length, dest.Length);
                        }
                        else
                        {
                            beforeZipBufferData = new byte[dest.Length];
                            Array.Copy(dest, 0, beforeZipBufferData, 0, dest.Length);
                        }
                        //下一个数据
                        continue;
                    }

                    int nLast = 0;
                    //减去头部信息
                    GarvilixNetFlow.Instance.TotalFlow += (uint)(nPackLen + 8);
                    // 0x8001 marks a compressed frame. Alignment at offset 10, compressed length
                    // at 12 and original length at 16 are read. The result of JZlib.DealBytesData
                    // replaces dest, and the original length becomes the body length nLast.
                    if (nMsg == 0x8001)
                    {
                        TransZipData tzipHead = new TransZipData();
                        int ptr = 10;
                            
                        tzipHead.m_nType = nMsg;
                        tzipHead.m_nAlignment = GarvilixConverter.BytesToInt16(dest,ptr);
                        ptr += 2;
                        tzipHead.m_lZipLen = GarvilixConverter.BytesToInt32(dest,ptr);
                        ptr += 4;
                        tzipHead.m_lOrigLen = GarvilixConverter.BytesToInt32(dest,ptr);
                        ptr += 4;

                        dest = JZlib.DealBytesData(dest, 0x8001, 12);
                        nLast = tzipHead.m_lOrigLen;
                    }
                    else
                    {
                        nLast = nPackLen;
                    }
                    DataHead xOldHead = new DataHead();
                    if (dest != null)
                    {
                        DataHead.ReadData(xOldHead, dest, 8);
                    }
                    else
                    {
                        // Returning here also discards any later frames in this chunk.
                        return;
                    }

                    // A 0x8FFE merged frame holds an Int16 count at offset 24, then that many
                    // Int16 lengths, then the sub-packets back to back. For count 2 with lengths
                    // 30 and 40, the table ends at offset 30, the first sub-packet spans 30 to 59
                    // and the second 60 to 99. A negative count makes the array allocation throw,
                    // and the outer catch then logs it and ends this chunk's processing.
                    if (xOldHead.m_nType == 0x8FFE)
                    {
                        //合并包，要循环递归分析转包(合并包本身不再包含以上节点)
                        int ptr = 24;
                        
                        short num = GarvilixConverter.BytesToInt16(dest,ptr);
                        ptr += 2;
                        int[] ayLen = new int[num];
                        for (int j = 0; j < num; j++)
                        {
                            ayLen[j] = GarvilixConverter.BytesToInt16(dest, ptr);
                            ptr += 2;
                        }
                        for (int j = ptr, k = 0; k < num && j < dest.Length; k++)
                        {
                            DataHead head = new DataHead();
                            DataHead.ReadData(head, dest, j);
                            byte[] lpr = null;
                            // Each sub-packet is passed on whole, with its own DataHead read from
                            // its start. A length that is negative or runs past the frame stops
                            // unpacking, but sub-packets already raised stay delivered.
                            if (ayLen[k] >= 0 && ayLen[k] <= dest.Length - j)
                            {
                                lpr = new byte[ayLen[k]];
                                Array.Copy(dest, j, lpr, 0, ayLen[k]);
                                AsyncNetEventArgs ce = new AsyncNetEventArgs(lpr, head);
                                if (DataRecieved != null)
                                    DataRecieved.Invoke(this, ce);
                            }
                            else
                            {
                                lpr = null;
                                head = null;
                                break;
                            }

                            j += ayLen[k];
                            ptr = j;

                            head = null;
                            lpr = null;
                        }
                        GarvilixLog.Write("CSession.OnRecievedAsync.ReRecieved", TraceLevel.Off);

                        // A merged frame is not also delivered as a single packet.
                        continue;
                    }
                    else
                    {
                        // For an ordinary frame, the nLast bytes after the 8-byte prefix form the
                        // body, which is sent with the head read at offset 8. A length that does
                        // not fit is dropped without notice.
                        int ptr = 8;
                        int hLen = ptr;
                        byte[] dest2 = null;
                        if (nLast >= 0 && nLast <= dest.Length - hLen)
                        {
                            dest2 = new byte[nLast];
                            Array.Copy(dest, hLen, dest2, 0, nLast);
                            AsyncNetEventArgs ce1 = new AsyncNetEventArgs(dest2, xOldHead);
                            if (DataRecieved != null)
                                DataRecieved.Invoke(this, ce1);
                        }
                        else
                        {
                            dest2 = null;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a DataRecieved handler, ends processing
                // of the current chunk. Frames not yet handled are lost, and beforeZipBufferData
                // keeps whatever was stored before the throw.
                GarvilixLog.Write("CSession.OnRecievedAsync:" + ex.Message, TraceLevel.Off);
            }
        }

        /// <summary>
        /// 异步通信事件内存空间
        /// </summary>
        public event AsyncNetEventHandler DataRecieved;

        /// <summary>
        /// Holds the per-session leftover of frames whose declared length exceeded the bytes
        /// received; it is null when nothing is pending.
        /// </summary>
        private byte[] beforeZipBufferData;

        /// <summary>
        /// Splits RecvData into frames, each starting at an occurrence of the separator bytes from
        /// strSep and running to the next occurrence or to the end. Bytes before the first
        /// separator are dropped, and data with no separator gives an empty list. For input S a a S
        /// b b b, with S the separator, the result is [S a a] and [S b b b]. nLen is not read, and
        /// exceptions are logged and yield null.
        /// </summary>
        public static List<byte[]> GetListRecvData(byte[] RecvData, int nLen,string strSep = "2003")
        {
            try
            {
                List<byte[]> li = new List<byte[]>();
                bool boIsContinue = false;
                byte[] tmpSep = GarvilixConverter.StringToBytes(strSep);

                int nStart = 0;
                int nNextStart = 0;
                byte[] tmpRecv = new byte[4];
                byte[] tmpFirstBit = null;
                for (nStart = 0; nStart <= RecvData.Length; nStart++)
                {
                    if (nStart != RecvData.Length)
                    {
                        //标志位的位置
                        int nPre = Array.IndexOf(RecvData, tmpSep[0], nStart);
                        // A candidate is tested only when more than four bytes remain from its
                        // position, so a separator occupying the last four bytes is not treated as
                        // a frame start.
                        if (nPre >= 0 && (RecvData.Length - nPre) > tmpRecv.Length)
                        {
                            Array.Copy(RecvData, nPre, tmpRecv, 0, tmpSep.Length);
                            if (!GarvilixCompare.CompareArray(tmpRecv, tmpSep))
                            {
                                // After a mismatch the scan resumes one byte past the candidate,
                                // because the loop increments nStart.
                                nStart = nPre;
                                continue;
                            }
                            //判断是否开始
                            if (boIsContinue == false)
                            {
                                nNextStart = nPre;
                                boIsContinue = true;
                                nStart = nPre;
                                continue;
                            }
                            if (boIsContinue)
                            {
                                tmpFirstBit = new byte[nPre - nNextStart];
                                Array.Copy(RecvData, nNextStart, tmpFirstBit, 0, nPre - nNextStart);
                                li.Add(tmpFirstBit);
                                nNextStart = nPre;
                                nStart = nPre;
                            }
                        }
                        else
                        {
                            // With no further candidate, jumping to the last index makes the next
                            // increment reach RecvData.Length, which flushes the open frame.
                            nStart = RecvData.Length - 1;
                        }
                    }
                    else
                    {
                        if (boIsContinue)
                        {
                            tmpFirstBit = new byte[RecvData.Length - nNextStart];
                            Array.Copy(RecvData, nNextStart, tmpFirstBit, 0, RecvData.Length - nNextStart);
                            li.Add(tmpFirstBit);
                            boIsContinue = false;
                            // continue pushes nStart past Length, so the loop exits and li is
                            // returned below.
                            continue;
                        }
                        return li;
                    }

                }
                return li;
            }
            catch (Exception ex)
            {
                GarvilixLog.Write("CSession.GetListRecvData:" + ex.Message, TraceLevel.Off);
                return null;
            }
        }

        #endregion

    }
}
