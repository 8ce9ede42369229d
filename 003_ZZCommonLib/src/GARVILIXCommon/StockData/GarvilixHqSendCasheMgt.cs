/*
 * Holds outgoing quote requests so they can be resent on a timer. Requests are stored two levels
 * deep, by owner hash code and then by packet type, so each owner keeps one request per type and a
 * newer one replaces the older. AddCashe reports whether an entry is new, GetSendCashe collects
 * stored requests of one refresh type for a periodic resend, and RemoveCashe drops an owner's
 * requests and hands them back so their refresh items can be released. IsNeedData accepts a reply
 * only while its header key is a stored owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.AppData;

//用于管理请求数据包的缓冲类
namespace ALNOVIK.Garvilix.Common.StockData
{
    public class GarvilixHqSendCashe
    {
        public CommPacketType PacketType;      //用它能判断出此缓冲包的来源
        public int ParentHashCode;     //此数据包所属窗口
        public int PacketIndex;        //包序号
        /// <summary>
        /// 包刷新的时机
        /// </summary>
        public int RefreshType = CZZSystem.Instance.m_HQPageRefresh;
        /// <summary>
        /// 发送的数据
        /// </summary>
        public Byte[] SendDataCashes;   //发送的数据包转换成的byte[]
    }
    public sealed class GarvilixHqSendCasheMgt
    {
        /// <summary>
        /// 先解决单包请求的缓冲管理
        /// 整个管理结构是有序的，“现象级”的无序
        /// 根据发送顺序是有序的，根据序列化是无序的
        /// </summary>
        private Dictionary<int, Dictionary<CommPacketType, GarvilixHqSendCashe>> _hqSendCasheList = new Dictionary<int, Dictionary<CommPacketType, GarvilixHqSendCashe>>();

        /// <summary>
        /// 获取系统唯一的行情请求缓冲包管理单位
        /// </summary>
        public static GarvilixHqSendCasheMgt _instance = new GarvilixHqSendCasheMgt();
        /// <summary>
        /// The setter swaps the shared instance, but code that captured the old one in a field,
        /// such as the session manager's _stockCasheMgt, keeps using the old one.
        /// </summary>
        public static GarvilixHqSendCasheMgt Instance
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
        /// 当前行情数据缓冲体，由行情管理分页面管理某单个页面的发送需求
        /// 对于请求行情数据的时候，将行情数据管理器的HqSendCasheList放进HqSendCasheList中
        /// 按行情管理管理分页面的发送申请
        /// </summary>
        public Dictionary<int, Dictionary<CommPacketType, GarvilixHqSendCashe>> HqSendCasheList
        {
            get { return _hqSendCasheList; }
            private set { _hqSendCasheList = value; }
        }

        /// <summary>
        /// 为了方便把数据发送给具体的服务器，行情缓冲管理类的驱动方式必须依赖于组织缓存数据类（此类），否则没办法发给指定的服务器公司
        /// 通知管理类对数据进行管理缓存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool OnAddCashe(object sender, GarvilixSendCasheArgs e)
        {
            // Event-shaped wrapper; its result decides whether the session manager adds a new
            // refresh item for this request.
            GarvilixHqSendCashe cashe = e.DataCashe;
            return AddCashe(cashe);
        }

        /// <summary>
        /// 当前数据缓冲体挂在数据缓冲集合中
        /// 根据当前分页面父窗口的HashCode查找窗体数据缓冲集合中是否保存了此此缓冲体的父窗口缓冲
        /// 1：没有此父窗口的缓冲，直接添加此缓冲体
        /// 2：父窗口有此都站的缓冲，判断当前缓冲子体有无同类型的子体窗口缓冲
        ///    2.1：有，移除老缓冲体，存储新缓冲体；
        ///    2.2：无，直接添加缓冲子体
        /// </summary>
        /// <param name="cashe"></param>
        /// <returns></returns>
        protected bool AddCashe(GarvilixHqSendCashe cashe)
        {
            // Runs only if the store was set to null; it builds both levels from scratch, just
            // like the new-owner branch below.
            if (this._hqSendCasheList == null)
            {
                this._hqSendCasheList = new Dictionary<int, Dictionary<CommPacketType, GarvilixHqSendCashe>>();
                Dictionary<CommPacketType, GarvilixHqSendCashe> tHCSC = new Dictionary<CommPacketType, GarvilixHqSendCashe>();
                tHCSC.Add(cashe.PacketType, cashe);
                this._hqSendCasheList.Add(cashe.ParentHashCode, tHCSC);
                return true;
            }
            else
            {
                //存在父窗口
                if (this._hqSendCasheList.ContainsKey(cashe.ParentHashCode))
                {
                    // Same owner and same type: the old request is replaced but false is returned,
                    // so the caller adds no second refresh item. Example: owner 42 sends type A
                    // twice; the first call returns true, the second false.
                    if (this._hqSendCasheList[cashe.ParentHashCode].ContainsKey(cashe.PacketType))
                    {
                        this._hqSendCasheList[cashe.ParentHashCode].Remove(cashe.PacketType);
                        this._hqSendCasheList[cashe.ParentHashCode].Add(cashe.PacketType, cashe);
                        return false;
                    }
                    else
                    {
                        this._hqSendCasheList[cashe.ParentHashCode].Add(cashe.PacketType, cashe);
                        return true;
                    }
                }
                else
                {
                    Dictionary<CommPacketType, GarvilixHqSendCashe> tHCSC = new Dictionary<CommPacketType, GarvilixHqSendCashe>();
                    tHCSC.Add(cashe.PacketType, cashe);
                    this._hqSendCasheList.Add(cashe.ParentHashCode, tHCSC);
                    return true;
                }
            }
        }

        /// <summary>
        /// Scans every owner and every type. Returns false with a null list when the store is
        /// empty, false with an empty list when nothing has this refresh type, and true otherwise.
        /// </summary>
        public bool GetSendCashe(int refreshtype,out List<GarvilixHqSendCashe> ayRefreshSendCashe)
        {
            ayRefreshSendCashe = null;
            if (this._hqSendCasheList == null || this._hqSendCasheList.Count <= 0)
            {
                return false;
            }
            ayRefreshSendCashe = new List<GarvilixHqSendCashe>();
            foreach (Dictionary<CommPacketType,GarvilixHqSendCashe> value in this._hqSendCasheList.Values)
            {
                if (value != null && value.Count > 0)
                {
                    foreach (GarvilixHqSendCashe tValue in value.Values)
                    {
                        if (tValue.RefreshType == refreshtype)
                        {
                            ayRefreshSendCashe.Add(tValue);
                        }
                    }
                }
            }
            if (ayRefreshSendCashe.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 移除此父窗口下的集合（没有子体）
        /// </summary>
        /// <param name="hashCode"></param>
        /// <param name="ayRefreshSendCashe"></param>
        /// <returns></returns>
        public bool RemoveCashe(int hashCode, out List<GarvilixHqSendCashe> ayRefreshSendCashe)
        {
            // The three early returns leave the output null: no store, an unknown owner, or an
            // owner with no entries, which then stays in the store.
            ayRefreshSendCashe = null;
            if (this._hqSendCasheList == null)
            {
                return false;
            }
            if (!this._hqSendCasheList.ContainsKey(hashCode))
            {
                return false;
            }
            if (this._hqSendCasheList[hashCode].Count <= 0)
            {
                return false;
            }
            ayRefreshSendCashe = new List<GarvilixHqSendCashe>();
            ayRefreshSendCashe.AddRange(this._hqSendCasheList[hashCode].Values);
            // The list was filled before Clear, so callers still get the removed requests.
            this._hqSendCasheList[hashCode].Clear();
            this._hqSendCasheList.Remove(hashCode);
            return true;
        }

        public bool IsNeedData(DataHead head)
        {
            bool bNeed = true;
            // Matches on header key alone, the same owner hash code that GarvilixHqDataMgt stamps
            // on each request.
            if (!this.HqSendCasheList.ContainsKey(head.m_lKey))
            {
                bNeed = false;
            }
            return bNeed;
        }

    }
}
