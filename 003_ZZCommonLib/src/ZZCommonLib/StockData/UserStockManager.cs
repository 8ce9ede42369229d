/*
 * Manages watch-list changes through CGarvilixUserStockMgt, either via the trading session or
 * locally. When IsSurpportAsync holds, download, save and add/delete calls build a request, record
 * a pending GarvilixUserStockCashe under the current request number, subscribe DataRecievedEx to
 * the session and send. The reply's Reqno finds that record, and the handler applies it to the
 * GarvilixUserStockGroup, saves and raises PostDataEvent. Otherwise save and add/delete apply the
 * change locally at once, save, and raise the event directly. GarvilixUserStockCasheMgt holds the
 * pending records, keyed by request number.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.MS.Req;


namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// Pending requests are keyed by request number until their replies are handled; the dictionary
    /// is created on the first add.
    /// </summary>
    public class GarvilixUserStockCasheMgt
    {
        public Dictionary<int, GarvilixUserStockCashe> UserData { get; set; }
        public GarvilixUserStockCasheMgt()
        {
        }

        public GarvilixUserStockCashe GetUserInfo(int reqNoKey)
        {
            // Returns null both when nothing has been added yet and when the number is unknown;
            // callers treat both the same.
            if (UserData == null) return null;
            if (UserData.ContainsKey(reqNoKey))
            {
                return UserData[reqNoKey];
            }
            return null;
        }

        public void AddUserInfo(int reqNoKey, GarvilixUserStockCashe itemValue)
        {
            if (UserData == null)
            {
                UserData = new Dictionary<int, GarvilixUserStockCashe>();
            }
            // Dictionary.Add throws if a record with the same request number is already held.
            UserData.Add(reqNoKey, itemValue);
        }

        public void DelUserInfo(int reqNoKey)
        {
            if (UserData == null) return;
            if (UserData.ContainsKey(reqNoKey))
            {
                UserData.Remove(reqNoKey);
            }
        }
    }

    public class CGarvilixUserStockMgt
    {
        /// <summary>
        /// Backing field for Instance; it is created on the first read of that property.
        /// </summary>
        private static CGarvilixUserStockMgt userStockMgt;
        private GarvilixUserStockGroup useStockMgt = new GarvilixUserStockGroup();
        public int CurGroupIndex;
        private int CurDownGroupCount = 1;
        private int CurDownGroupIndex;
        private int SupportType = 2;
        private string sCodeType = "";
        public List<string[]> postList = new List<string[]>();
        /// <summary>
        /// SaveUserStockEdit stores the caller's list reference here, not a new list.
        /// </summary>
        public List<UserStockItem> CurEditStockList = new List<UserStockItem>();

        private AddOrDelete AddorDelFlag;
        public static CGarvilixUserStockMgt Instance
        {
            get
            {
                if (userStockMgt == null)
                {
                    userStockMgt = new CGarvilixUserStockMgt();
                }
                return userStockMgt;
            }
        }

        public GarvilixUserStockCasheMgt InUserInfoCasheMgt { get; set; }

        /// <summary>
        /// Replacing the group object swaps every in-memory list that this manager reads, edits and
        /// saves.
        /// </summary>
        public GarvilixUserStockGroup UserStockMgt
        {
            get { return useStockMgt; }
            set
            {
                if (useStockMgt != value)
                {
                    useStockMgt = value;
                }
            }
        }


        public CGarvilixUserStockMgt()
        {
            InUserInfoCasheMgt = new GarvilixUserStockCasheMgt();
        }

        /// <summary>
        /// Only group 0 is loaded here; other groups are loaded when GetUserStockAsync asks for
        /// them.
        /// </summary>
        public async Task Init()
        {
            await UserStockMgt.InitData();
        }

        #region Event

        /// <summary>
        /// Delegate list behind PostDataEvent; PostMessage invokes it directly.
        /// </summary>
        private AsyncPostDataEventHandler ic;

        public event AsyncPostDataEventHandler PostDataEvent
        {
            // Adds by compare-and-swap: the combined delegate is stored only if ic still holds the
            // value that was read. Otherwise the loop retries with the newer value, so concurrent
            // subscriptions are not lost.
            add
            {
                AsyncPostDataEventHandler tcHandler = this.ic;
                AsyncPostDataEventHandler a;

                do
                {
                    a = tcHandler;
                    AsyncPostDataEventHandler b = (AsyncPostDataEventHandler)Delegate.Combine(a, value);
                    tcHandler = System.Threading.Interlocked.CompareExchange<AsyncPostDataEventHandler>(ref this.ic, b, a);
                }
                while (tcHandler != a);
            }
            remove
            {
                // Removal uses the same compare-and-swap retry as add.
                AsyncPostDataEventHandler tcHandler = this.ic;
                AsyncPostDataEventHandler x;

                do
                {
                    x = tcHandler;
                    AsyncPostDataEventHandler y = (AsyncPostDataEventHandler)Delegate.Remove(x, value);
                    tcHandler = System.Threading.Interlocked.CompareExchange<AsyncPostDataEventHandler>(ref this.ic, y, x);
                }
                while (tcHandler != x);
            }
        }

        /// <summary>
        /// Subscribes a handler at most once. When ic is null the handler is added, and the second
        /// check then finds it in the invocation list and skips it. Otherwise it is added only when
        /// not already present.
        /// </summary>
        public void AddPostDtatHandler(AsyncPostDataEventHandler callBackEvent)
        {
            if (ic == null)
            {
                PostDataEvent += callBackEvent;
            }

            if (ic != null)
            {
                if (Array.IndexOf(ic.GetInvocationList(), callBackEvent) < 0)
                {
                    PostDataEvent += callBackEvent;
                }
            }
        }

        /// <summary>
        /// Returns at once when nothing is subscribed, and removes only a handler that is in the
        /// list.
        /// </summary>
        public void DelPostDtatHandler(AsyncPostDataEventHandler callBackEvent)
        {
            if (ic == null) return;

            if (Array.IndexOf(ic.GetInvocationList(), callBackEvent) >= 0)
            {
                PostDataEvent -= callBackEvent;
            }
        }

        /// <summary>
        /// Exceptions from subscribers are swallowed; with a multicast delegate, subscribers after
        /// the one that throws are not called for that message.
        /// </summary>
        private void PostMessage(Object send, AsyncPostDataEventArgs e)
        {
            try
            {
                if (ic != null)
                {
                    ic.Invoke(send, e);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region PublicInterface
        /// <summary>
        /// Loads the group from storage if it is absent, then returns its info. Because LoadData
        /// discards failures, the indexer throws KeyNotFoundException if loading failed.
        /// </summary>
        public async Task<SelberelStockUserInfos> GetUserStockAsync(int nGroup)
        {
            await UserStockMgt.LoadData(nGroup, false);
            return UserStockMgt.UserStockData[nGroup].GetStockUserInfo();
        }

        public List<UserStockItem> GetUserStock(int nGroup)
        {
            UserStockMgt.LoadData(nGroup, false);
            return UserStockMgt.UserStockData[nGroup].Items;
        }  

        /// <summary>
        /// Server mode needs both the system's async flag and a user code accepted by
        /// CheckUserCode.
        /// </summary>
        public bool IsSurpportAsync()
        {
            if (CZZSystem.Instance.IsSurpportAsync
                && CZZSystem.Instance.CheckUserCode(CZZSystem.Instance.m_Code))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 下载自选股
        /// </summary>
        /// <param name="state"></param>
        /// <param name="nCurGroup"></param>
        /// <returns></returns>
        public bool DownloadUserStock(UserStockState state, int nCurGroup)
        {
            // Without server mode this returns false and sends nothing; downloading has no local
            // path.
            bool isSurpport = IsSurpportAsync();
            if (!isSurpport)
            {
                return false;
            }

            GarvilixReqHqBuild pRequest = new GarvilixReqHqBuild(2003);
            // The "59" passed here is the action that DataRecievedEx routes to its download
            // branch.
            GarvilixJySendCashe sendData = pRequest.GetRequestDownUserStockStr(nCurGroup.ToString(), "59", 2003);
            // The pending record is keyed by CZZSystem.Instance.m_Reqno as read here; a reply is
            // handled only if its Reqno field equals this key.
            int reqno = CZZSystem.Instance.m_Reqno;

            GarvilixUserStockCashe userItem = new GarvilixUserStockCashe();
            userItem.ReqNo = reqno;
            userItem.State = state;
            userItem.nCurGroupIndex = nCurGroup;

            // The record is registered before sending so that the reply can find it; AddUserInfo
            // throws if that number is already pending.
            InUserInfoCasheMgt.AddUserInfo(reqno, userItem);
            RequestData(sendData);
            return true;
        }

        /// <summary>
        /// 保存自选股修改
        /// </summary>
        /// <param name="items"></param>
        /// <param name="nGroupIndex"></param>
        /// <returns></returns>
        public bool SaveUserStockEdit(List<UserStockItem> items, int nGroupIndex)
        {
            List<UserStockItem> list = new List<UserStockItem>();
            list = items;
            if (IsSurpportAsync())
            {
                // In server mode an empty list returns false. Codes are joined with a trailing
                // comma, so "600000" and "000001" become "600000,000001,".
                if (list == null || list.Count < 1) return false;
                string saveCode = "";
                for (int i = 0; i < list.Count; i++)
                {
                    saveCode += list[i].Code + ",";
                }

                CurEditStockList = list;

                GarvilixReqHqBuild pRequest = new GarvilixReqHqBuild(2003);
                GarvilixJySendCashe sendData = pRequest.GetRequestUpdateUserStockStr("30", nGroupIndex.ToString(), saveCode, "30", 2003);
                int reqno = CZZSystem.Instance.m_Reqno;

                GarvilixUserStockCashe userItem = new GarvilixUserStockCashe();
                // The list is kept in the pending record so the "30" reply can replace the group
                // with what was sent.
                userItem.ReadData(list);
                userItem.ReqNo = reqno;
                userItem.State = UserStockState.EditGroup;
                userItem.nCurGroupIndex = nGroupIndex;

                InUserInfoCasheMgt.AddUserInfo(reqno, userItem);
                RequestData(sendData);
                return true;
            }
            else
            {
                // Without server mode the group is replaced and saved at once, and subscribers
                // receive an empty GarvilixJYAnaParseData.
                UserStockMgt.ReadData(nGroupIndex, items);
                UserStockMgt.SaveData(nGroupIndex);

                GarvilixJYAnaParseData anaData = new GarvilixJYAnaParseData();
                AsyncPostDataEventArgs asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                PostMessage(this, asyncPostData);
                return true;
            }
            
        }

        /// <summary>
        /// 自选股增删功能
        /// </summary>
        /// <param name="type">操作类型</param>
        /// <param name="item">自选股数据</param>
        /// <param name="nGroupIndex">自选股分组</param>
        /// <returns></returns>
        public bool AddorDelUserStock(AddOrDelete type, UserStockItem item, int nGroupIndex)
        {
            UserStockItem saveItem = new UserStockItem(item);
            if (IsSurpportAsync())
            {
                //本地增删在服务器应答"47"时进行，此处只发请求，否则会做两次
                GarvilixReqHqBuild pRequest = new GarvilixReqHqBuild(2003);
                GarvilixJySendCashe sendData = pRequest.GetRequestAddorDelUserStockStr((int)type, saveItem.Code, nGroupIndex.ToString(), "47", 2003);
                int reqno = CZZSystem.Instance.m_Reqno;

                GarvilixUserStockCashe userItem = new GarvilixUserStockCashe();
                userItem.UserData.AddItem(saveItem);
                userItem.ReqNo = reqno;
                // Enum value 0 marks the record as an add, and any other value marks it as a
                // delete.
                if ((int)type == 0)
                {
                    userItem.State = UserStockState.Add;
                }
                else
                {
                    userItem.State = UserStockState.Delete;
                }
                userItem.nCurGroupIndex = nGroupIndex;

                InUserInfoCasheMgt.AddUserInfo(reqno, userItem);
                RequestData(sendData);
                return true;
            }
            else
            {
                List<UserStockItem> list = new List<UserStockItem>();
                list.Add(saveItem);
                string strData = string.Empty;
                // Locally only Delete removes; any other value adds.
                if (type == AddOrDelete.Delete)
                {
                    UserStockMgt.DeleteData(nGroupIndex, list);
                    strData = "ErrorMessage=删除自选股" + saveItem.Name + "成功！\r\n";
                }
                else
                {
                    UserStockMgt.AddData(nGroupIndex, list);
                    strData = "ErrorMessage=添加自选股" + saveItem.Name + "成功！\r\n";
                }
                // The outcome is reported as ErrorMessage and Action lines, which DealData parses
                // before the event is posted.
                strData = strData + "Action=1" + "\r\n";
                UserStockMgt.SaveData(nGroupIndex);

                GarvilixJYAnaParseData anaData = new GarvilixJYAnaParseData();
                anaData.DealData(strData);
                AsyncPostDataEventArgs asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                PostMessage(this, asyncPostData);
                return true;
            }
        }

        #endregion

        #region PrivateInterface

        public void RequestData(UserStockState state, string sendData)
        {
            switch (state)
            {
                case UserStockState.Add:
                    break;
                case UserStockState.Delete:
                    break;
                case UserStockState.DeleteAll:
                    break;
                case UserStockState.EditGroup:
                    break;
                case UserStockState.DownLoadCurOne:
                    break;
                case UserStockState.DownLoadAll:
                    break;
                default:
                    break;
            }


            GarvilixJySessionMgt.Instance.DataRecieved +=
               new AsyncJySessionEventHandler(DataRecievedEx);
            // The raw string is wrapped in a GarvilixJySendCashe with header flag 2003 before
            // sending.
            GarvilixJySendCashe cmdCashe = new GarvilixJySendCashe();
            cmdCashe.HeadFlag = 2003;
            cmdCashe.SendDataCashes = sendData;
            GarvilixJySessionMgt.Instance.SendDataAsync(cmdCashe);
        }

        public void RequestData(GarvilixJySendCashe sendData)
        {
            // Each send adds one DataRecievedEx subscription, and each reply carrying action 59,
            // 47 or 30 removes one.
            GarvilixJySessionMgt.Instance.DataRecieved +=
               new AsyncJySessionEventHandler(DataRecievedEx);
            GarvilixJySessionMgt.Instance.SendDataAsync(sendData);
        }

        public bool IsUserStock(int nGroupIndex, StockUserInfo pStock)
        {
            if (UserStockMgt == null) return false;
            // Reports false when the manager has no group object or the group is not loaded.
            return UserStockMgt.IsUserStock(nGroupIndex, pStock.GetCode());
        }

        public bool IsUserStock(int nGroupIndex, string sCode)
        {
            if (UserStockMgt == null) return false;
            return UserStockMgt.IsUserStock(nGroupIndex, sCode);
        }

        /// <summary>
        /// The default -1 asks about group -1, which is present only if that index was loaded.
        /// </summary>
        public bool IsContainsStock(int nGroupIndex = -1)
        {
            if (UserStockMgt == null) return false;

            return UserStockMgt.IsContainsStock(nGroupIndex);
        }
        #endregion

        #region Common
        protected void DataRecievedEx(Object sender, AsyncJySessionEventArgs e)
        {
            try
            {
                GarvilixJYAnaParseData anaData = e.AnaParseData;
                string sAction = anaData.GetAction();
                // Replies with other actions are ignored and leave this handler subscribed.
                if (sAction != "59" && sAction != "47" && sAction != "30") return;
                // Unsubscribing happens before validation, so a reply with a matching action uses
                // up the subscription even if it is then dropped.
                GarvilixJySessionMgt.Instance.DataRecieved -=
                    new AsyncJySessionEventHandler(DataRecievedEx);
                if (anaData == null
                   || anaData.m_pGridMap == null
                   || anaData.m_pGridValue == null
                   || anaData.m_pValueMap == null)
                {
                    return;
                }
                // Reqno defaults to 0 when missing. A negative error number drops the reply
                // without posting anything.
                int nReqno = anaData.GetIntValue("Reqno", 0);
                int nErrorNo = anaData.GetErrorNo();
                string szError = anaData.GetErrorMessage();
                if (nErrorNo < 0)
                {
                    return;
                }
                GarvilixUserStockCashe userStockItem = InUserInfoCasheMgt.GetUserInfo(nReqno);
                // Replies whose Reqno has no pending record are ignored.
                if (userStockItem == null) return;
                AsyncPostDataEventArgs asyncPostData = null;

                switch (anaData.GetAction())
                {
                    case "59"://行情指定方式：下载用户股票
                        {
                            try
                            {
                                // Rows are split on '|'; an empty result returns without posting.
                                List<string[]> retData = anaData.GetGridValue(string.Empty, "|");
                                if (retData == null || retData.Count < 1)
                                {
                                    return;
                                }
                                switch (userStockItem.State)
                                {
                                    case UserStockState.DownLoadCurOne:
                                        {
                                            // A single-group download replaces that group with the
                                            // parsed data, saves it and posts the reply.
                                            GarvilixUserStock file = GarvilixUserStock.ReadData(retData);
                                            userStockItem.UserData = file;
                                            UserStockMgt.ReadData(userStockItem.nCurGroupIndex, file.Items);
                                            //保存自选股
                                            UserStockMgt.SaveData(userStockItem.nCurGroupIndex);
                                            //发送广播消息到指定模块
                                            asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                                            PostMessage(this, asyncPostData);
                                            break;
                                        }
                                    case UserStockState.DownLoadAll:
                                        {
                                            // Download-all walks groups in turn: each reply stores
                                            // and saves its group, then requests the next.
                                            // Starting at 0, the reply for 0 requests 1 and the
                                            // reply for 1 requests 2. For the reply for 2, curde
                                            // is 3, so it stores, saves and posts, and only that
                                            // last reply raises the event.
                                            int curde = userStockItem.nCurGroupIndex + 1;

                                            if (curde > 2)
                                            {
                                                UserStockMgt.ReadData(userStockItem.nCurGroupIndex, CGarvilixUserStockFunc.GetUserStockItemList(retData));
                                                //保存自选股
                                                UserStockMgt.SaveData(userStockItem.nCurGroupIndex);
                                                //发送广播消息到指定模块
                                                asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                                                PostMessage(this, asyncPostData);
                                                return;
                                            }
                                            else
                                            {
                                                UserStockMgt.ReadData(userStockItem.nCurGroupIndex, CGarvilixUserStockFunc.GetUserStockItemList(retData));
                                                //保存自选股
                                                UserStockMgt.SaveData(userStockItem.nCurGroupIndex);
                                                // The next group goes out as a new request with its
                                                // own pending record, keyed by the m_Reqno current
                                                // at that point.
                                                DownloadUserStock(UserStockState.DownLoadAll, curde);
                                                break;
                                            }
                                        }
                                }
                                break;
                            }

                            catch (Exception)
                            {
                                //发送广播消息到指定模块
                                asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                                PostMessage(this, asyncPostData);
                                break;
                            }
                        }
                    case "47"://自选股增删
                        {
                            List<UserStockItem> list = new List<UserStockItem>();
                            // Applies the item recorded at send time. A Delete record removes it
                            // by trimmed code; otherwise it is added if absent. Either way the
                            // group is then saved and the reply posted.
                            list = userStockItem.UserData.Items;
                            if (userStockItem.State == UserStockState.Delete)
                            {
                                UserStockMgt.DeleteData(userStockItem.nCurGroupIndex, list);
                            }
                            else
                            {
                                UserStockMgt.AddData(userStockItem.nCurGroupIndex, list);
                            }
                            UserStockMgt.SaveData(userStockItem.nCurGroupIndex);
                            asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                            PostMessage(this, asyncPostData);
                            break;
                        }
                    case "30":
                        {
                            // A save reply replaces the whole group with the list stored when the
                            // edit was sent.
                            int nCurGroupIndex = userStockItem.nCurGroupIndex;
                            UserStockMgt.ReadData(nCurGroupIndex, userStockItem.UserData.Items);
                            UserStockMgt.SaveData(nCurGroupIndex);
                            asyncPostData = new AsyncPostDataEventArgs(this, anaData);
                            PostMessage(this, asyncPostData);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // Any other exception posts an event with null data, so subscribers must handle a
                // null parse result.
                AsyncPostDataEventArgs asyncPostData = new AsyncPostDataEventArgs(this, null);
                PostMessage(this, asyncPostData);
            }
        }

        protected void SendData(GarvilixJySendCashe sendData, bool b = false)
        {
            // Subscribes DataRecievedEx and sends, in the same way as RequestData.
            GarvilixJySessionMgt.Instance.DataRecieved +=
                new AsyncJySessionEventHandler(DataRecievedEx);
            GarvilixJySessionMgt.Instance.SendDataAsync(sendData);
        }

        #endregion
    }
}
