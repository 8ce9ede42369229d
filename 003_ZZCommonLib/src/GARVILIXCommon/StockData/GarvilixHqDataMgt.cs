/*
 * Manages the quote data of one view: it holds the stock list and current selection, builds
 * outgoing requests through a pluggable request strategy, and takes in replies addressed to its
 * owner. GetPacket asks the strategy for request bytes, stamps them with the owner hash code,
 * packet type and packet index, and raises OnCasheSend so a send-cache manager can store and send
 * them. Incoming packets arrive through OnDataRec, are filtered by header key against the owner
 * hash code, and go to OnDealWithData, which parks 779 and 780 replies in the shared receive
 * cache. A strategy must be set before GetPacket or AddReqStrategyItem is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 行情数据管理类
    /// </summary>
    public class GarvilixHqDataMgt
    {
        //单个股票数据管理类
        //向服务器请求数据以及把返回数据包分配到个具体股票的数据类中
        public SelberelStockUserInfos AyStockInfo; //个股代码结构
        /// <summary>
        /// Set only through SetParam and copied into every send cache that GetPacket builds.
        /// </summary>
        protected int PacketIndex;         //包序号
        /// <summary>
        /// Identifies the owner: IsNeedData accepts a reply only when its header key equals this
        /// value, and GetPacket stamps it on each request so the send cache groups requests under
        /// it.
        /// </summary>
        protected int ParentHashCode;     //父窗口哈希码
        /// <summary>
        /// 当前选中的索引
        /// </summary>
        public int CurSelectedIndex = 0;   //个股代理结构数组当前索引
        /// <summary>
        /// 这个管理类需要的数据接口管理类
        /// 解决每个管理类对于数据的不同
        /// </summary>
        public IGetReqStratery GetReqStrategy; //请求类策略具体如何发送

        /// <summary>
        /// GetReqStrategy has no default value, so SetGetReqStrategy or a direct assignment must
        /// come first.
        /// </summary>
        public byte[] GetRequestStrategy()
        {
            return this.GetReqStrategy.GetRequest();
        }

        public void SetGetReqStrategy(IGetReqStratery pGetReqStrategy)
        {
            this.GetReqStrategy = pGetReqStrategy;
        }

        /// <summary>
        /// Replaces the stock list, packet index and owner hash code together; the hash code given
        /// here overrides the one from the constructor, so later replies must carry the new value
        /// to pass IsNeedData.
        /// </summary>
        public void SetParam(SelberelStockUserInfos ayStockInfo, int nPacketIndex, int nParentHashCode)
        {
            this.AyStockInfo = ayStockInfo;

            this.PacketIndex = nPacketIndex;

            this.ParentHashCode = nParentHashCode;

        }

        /// <summary>
        /// Adds to whatever strategy is current; later GetPacket calls pick the item up when they
        /// ask the strategy for bytes.
        /// </summary>
        public void AddReqStrategyItem(IGetReq reqItem)
        {
            GetReqStrategy.AddReqItem(reqItem);
        }

        /// <summary>
        /// Not assigned in this class, so GetPacket stamps the default value unless a subclass sets
        /// it; the send-cache manager keys an owner's requests by this value, so two requests of
        /// one owner with the same type replace each other.
        /// </summary>
        protected CommPacketType PacketType;        //用于区分数据的来源 保证包序唯一性 

        #region 个股数据

        //当前选中个股的数据
        public CGarvilixFinanceData m_fFinaceData;
        public StockOtherData m_pOtherData;
        public ShareRealTimeData m_pShareNowData;

        public StockUserInfo m_stockInfo = null;//个股的Key StockCode

        public int m_nValueNum = 0;
        public IList<double> m_pNowData = null;//m_nValueNum大小
        /// <summary>
        /// Only this list starts as an empty list; the other value lists start null and must be
        /// assigned before use.
        /// </summary>
        public IList<int> m_pPriceValues = new List<int>();
        public IList<int> m_pChengJiaoValues;
        public IList<int> m_pAvePriceValues;
        public IList<int> m_pLiangBiValues;
        public IList<int> m_pBuyValues;
        public IList<int> m_pSellValues;
        public IList<int> m_pADLValues;
        public IList<int> m_pDuoKongValues;
        public IList<int> m_pRealInfoFlag = null;
        public IList<int> m_pChiCangValue = null;

        #endregion

        /// <summary>
        /// Every instance shares the one receive cache, so 779 and 780 replies for different owners
        /// meet in the same dictionary.
        /// </summary>
        private GarvilixHqRecvCasheMgt _recvCasheMgt = GarvilixHqRecvCasheMgt.Instance;

        /// <summary>
        /// Only the owner hash code and an empty StockUserInfo are set here; the stock list, packet
        /// index and strategy come later.
        /// </summary>
        public GarvilixHqDataMgt(int hashCode)
        {
            this.ParentHashCode = hashCode;
            this.m_stockInfo = new StockUserInfo();
        }


        /// <summary>
        /// 返回当前选中的个股
        /// </summary>
        /// <returns></returns>
        public StockUserInfo GetCurrentStock()
        {
            // Returns null rather than throwing when there is no list or the index is past its
            // end; for example, a list of 3 with CurSelectedIndex 3 gives null.
            if (this.AyStockInfo == null)
            {
                return null;
            }
            if (this.CurSelectedIndex >= this.AyStockInfo.Count)
            {
                return null;
            }
            return this.AyStockInfo[this.CurSelectedIndex];
        }

        public bool IsNeedData(DataHead head)
        {
            bool bNeed = true;
            // Only the header key is compared; type, index and private key play no part here.
            if (head.m_lKey != ParentHashCode)
            {
                bNeed = false;
            }
            return bNeed;
        }

        public void OnDataRec(object sender, AsyncNetEventArgs e)
        {
            // The user token must be a DataHead, and the body is read from offset 16, so the first
            // 16 bytes of the buffer are skipped.
            if (!IsNeedData((DataHead)e.UserToken)) return;
            OnDealWithData((DataHead)e.UserToken, e.Buffer, 16);
        }

        public event AsyncDataReturnEventHandler OnDataReturn;
        protected void PostReturnData(object sender, GarvilixRTDataArgs cee)
        {
            // Returns quietly when no handler is attached; handlers receive this instance as
            // sender, not the sender argument.
            if (this.OnDataReturn == null) return;
            OnDataReturn(this, cee);
        }


        public GarvilixHqRecvCasheMgt RecvCasheMgt
        {
            get
            {
                return this._recvCasheMgt;
            }
        }

        public object GetCurrentInfoCashe()
        {
            return null;
        }
        //处理服务器返回的请求数据
        public virtual void OnDealWithData(DataHead head, Byte[] pData, int nBeginPos = 0)
        {
            // The whole buffer is wrapped with its header, and this wrapper is what the receive
            // cache stores.
            AnsCashe ansCashe = new AnsCashe();
            ansCashe.head = head;
            ansCashe.Buffer = pData;

            GarvilixLog.Write("GarvilixHqDataMgt:初步解析数据", TraceLevel.Off);
            try
            {
                SelberelCashe tCashe = new SelberelCashe();
                // Types other than 779 and 780 match no case and are not cached.
                switch (head.m_nType)
                {
                    case 779:          //分价表
                        SelberelTSPriceCashe tScache = new SelberelTSPriceCashe();
                        if (tScache.ReadData(head, pData, nBeginPos))
                        {
                            tCashe.CasheType = 779;
                            tCashe.stock = tScache;
                        }
                        //数据缓存，发送事件，让界面去取缓存的数据
                        {
                            // 779 and 780 form a pair: when a 780 reply with the same key, index
                            // and private key is already cached, this reply is not stored;
                            // otherwise it is stored, replacing any older 779 entry, to wait for
                            // its partner.
                            AnsCashe tAnsCashe = null;
                            //检测缓存中有无集合竞价
                            if (!RecvCasheMgt.TryGetAnsCashe(out tAnsCashe, head, 780))
                            {
                                RecvCasheMgt.Add(ansCashe);
                            }
                        }
                        break;
                    // Mirror of the 779 case with the roles swapped, checking the cache for a
                    // matching 779 reply.
                    case 780:  //集合竞价
                        //数据缓存，发送事件，让界面去取缓存的数据
                        {
                            AnsCashe tAnsCashe = null;
                            //检测缓存中有无分价表
                            if (!RecvCasheMgt.TryGetAnsCashe(out tAnsCashe, head, 779))
                            {
                                RecvCasheMgt.Add(ansCashe);
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception during parsing or caching ends the call silently, with nothing
                // cached by the failing step.
                return;
            }
        }

        /// <summary>
        /// 初次发送网络请求的事件
        /// 事件挂在此类中，将TztHqDataMgt中数据请求包添加到SendManage中
        /// 由TztHqDataMgt中的事件函数实现申请数据（此管理类是网络数据的管理者，实现数据请求，接收以及分配是有该类负责）
        /// </summary>
        public event AsyncCasheSendEventHandler OnCasheSend;
        /// <summary>
        /// Returns true whether or not a handler is attached, so callers cannot tell from the
        /// result whether anyone took the request.
        /// </summary>
        protected bool OnGetPacket(GarvilixHqSendCashe sendCashe)
        {
            GarvilixSendCasheArgs hqSendArgs = new GarvilixSendCasheArgs(sendCashe);
            if (this.OnCasheSend != null)
            {
                this.OnCasheSend(this, hqSendArgs);
            }
            return true;
        }

        /// <summary>
        /// 初次网络请求数据
        /// </summary>
        /// <returns></returns>
        public bool GetPacket()
        {
            // The bytes are built first through the overridable GetHqSendPacket, then the owner,
            // type and index are stamped, then OnCasheSend is raised; RefreshType keeps the value
            // set when the send cache was created.
            GarvilixHqSendCashe tSendCashe = GetHqSendPacket();
            tSendCashe.ParentHashCode = this.ParentHashCode;
            tSendCashe.PacketType = this.PacketType;
            tSendCashe.PacketIndex = this.PacketIndex;
            return OnGetPacket(tSendCashe);
        }

        /// <summary>
        /// 获取请求数据的缓存
        /// </summary>
        /// <returns></returns>
        protected virtual GarvilixHqSendCashe GetHqSendPacket()
        {
            // Subclasses override this to build a different send cache; this version fills only
            // the request bytes from the strategy.
            GarvilixHqSendCashe sendCashe = new GarvilixHqSendCashe()
            {
                SendDataCashes = GetRequestStrategy()
            };
            return sendCashe;
        }
    }
}
