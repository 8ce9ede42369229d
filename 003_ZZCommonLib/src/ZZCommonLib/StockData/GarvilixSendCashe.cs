/*
 * Keeps the latest send packet of each packet type for each owner hash code, so periodic refreshes
 * can resend them. The table has two levels: the outer key is ParentHashCode and the inner key is
 * PacketType. AddCashe inserts a packet or replaces the one already stored. GetSendCashe collects,
 * across every owner, the packets with a given RefreshType. RemoveCashe drops one owner's entries
 * and hands them back, so the caller can undo their refresh registrations. IsNeedData tells
 * whether a reply header's key belongs to an owner that has cached packets. One shared instance is
 * exposed through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.Structs.Req;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.StockData
{
    public sealed class GarvilixMsSendCasheMgt
    {
        public static GarvilixMsSendCasheMgt _instance = new GarvilixMsSendCasheMgt();
        public static GarvilixMsSendCasheMgt Instance
        {
            get { return _instance; }
            set
            {
                // Assigning a new instance changes what later Instance reads return; references
                // already taken, such as the one held by GarvilixMsSessionMgt, keep the old table.
                if (_instance != value)
                {
                    _instance = value;
                }
            }
        }

        /// <summary>
        /// 行情发送缓存包管理列表
        /// </summary>
        public Dictionary<int, Dictionary<CommPacketType, GarvilixJySendCashe>> HqSendCasheList
        {
            get { return _hqSendCasheList; }
            private set { _hqSendCasheList = value; }
        }

        private Dictionary<int, Dictionary<CommPacketType, GarvilixJySendCashe>> _hqSendCasheList = new Dictionary<int, Dictionary<CommPacketType, GarvilixJySendCashe>>();

        /// <summary>
        /// 添加发送缓存包
        /// </summary>
        /// <param name="cashe"></param>
        /// <returns></returns>
        public bool AddCashe(GarvilixJySendCashe cashe)
        {
            // If the outer table is null, it is recreated holding only this packet, and true is
            // returned as for any new entry.
            if (_hqSendCasheList == null)
            {
                _hqSendCasheList = new Dictionary<int, Dictionary<CommPacketType, GarvilixJySendCashe>>();
                Dictionary<CommPacketType, GarvilixJySendCashe> sendCasheTypeList = new Dictionary<CommPacketType, GarvilixJySendCashe>();
                sendCasheTypeList.Add(cashe.PacketType, cashe);
                _hqSendCasheList.Add(cashe.ParentHashCode, sendCasheTypeList);
                return true;
            }
            if (_hqSendCasheList.ContainsKey(cashe.ParentHashCode))
            {
                // Same owner and same type means replace and return false. For example, adding two
                // type-A packets for owner 5 returns true and then false, leaving only the second.
                // The session manager registers a refresh type only on a true result.
                if (_hqSendCasheList[cashe.ParentHashCode].ContainsKey(cashe.PacketType))
                {
                    _hqSendCasheList[cashe.ParentHashCode].Remove(cashe.PacketType);
                    _hqSendCasheList[cashe.ParentHashCode].Add(cashe.PacketType, cashe);
                    return false;
                }
                else
                {
                    _hqSendCasheList[cashe.ParentHashCode].Add(cashe.PacketType, cashe);
                    return true;
                }
            }
            else
            {
                Dictionary<CommPacketType, GarvilixJySendCashe> sendCasheTypeList = new Dictionary<CommPacketType, GarvilixJySendCashe>();
                sendCasheTypeList.Add(cashe.PacketType, cashe);
                _hqSendCasheList.Add(cashe.ParentHashCode, sendCasheTypeList);
                return true;
            }
        }

        /// <summary>
        /// Event-handler shaped wrapper that unpacks the packet from the args and defers to
        /// AddCashe.
        /// </summary>
        public bool OnAddCashe(object sender, GarvilixJySendCasheArgs e)
        {
            GarvilixJySendCashe cashe = e.DataCashe;
            return AddCashe(cashe);
        }

        /// <summary>
        /// 获得刷屏包缓存
        /// </summary>
        /// <param name="refreshtype"></param>
        /// <param name="ayRefreshSendCashe"></param>
        /// <returns></returns>
        public bool GetSendCashe(int refreshtype, out List<GarvilixJySendCashe> ayRefreshSendCashe)
        {
            // The out list stays null when the table is empty. Otherwise it is a new list, which
            // may still be empty.
            ayRefreshSendCashe = null;
            if (_hqSendCasheList == null || _hqSendCasheList.Count <= 0)
            {
                return false;
            }
            ayRefreshSendCashe = new List<GarvilixJySendCashe>();
            // Every owner is scanned, so a matching packet from any owner is returned.
            foreach (Dictionary<CommPacketType, GarvilixJySendCashe> typeList in _hqSendCasheList.Values)
            {
                if (typeList != null && typeList.Count > 0)
                {
                    foreach (GarvilixJySendCashe cashe in typeList.Values)
                    {
                        if (cashe.RefreshType == refreshtype)
                        {
                            ayRefreshSendCashe.Add(cashe);
                        }
                    }
                }
            }

            // With matches the result is true; with none it is false, but the out list is empty
            // rather than null.
            if (ayRefreshSendCashe.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除行情与自选股缓存
        /// </summary>
        /// <param name="hashCode"></param>
        /// <param name="ayRefreshSendCashe"></param>
        /// <returns></returns>
        public bool RemoveCashe(int hashCode, out List<GarvilixJySendCashe> ayRefreshSendCashe)
        {
            ayRefreshSendCashe = null;
            if (_hqSendCasheList == null || !_hqSendCasheList.ContainsKey(hashCode))
            {
                return false;
            }
            // An owner whose inner table is empty returns false, and its empty entry is left in
            // place.
            if (_hqSendCasheList[hashCode].Count <= 0)
            {
                return false;
            }
            ayRefreshSendCashe = new List<GarvilixJySendCashe>();
            // The values are copied into the list before Clear, so the returned packets survive
            // the clearing of the inner table.
            ayRefreshSendCashe.AddRange(_hqSendCasheList[hashCode].Values);
            _hqSendCasheList[hashCode].Clear();
            _hqSendCasheList.Remove(hashCode);
            return true;
        }

        public bool IsNeedData(DataHead head)
        {
            bool bret = true;
            // The header's m_lKey is compared against owner hash codes; the result is true only if
            // some packet was cached under that key.
            if (!HqSendCasheList.ContainsKey(head.m_lKey))
            {
                bret = false;
            }
            return bret;
        }
    }
}
