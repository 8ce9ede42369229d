/*
 * Keeps, in one process-wide instance, the latest reply of each data type so that two related
 * replies, such as the 779 and 780 pair, can be matched. AnsCashes is keyed by the header type, so
 * each type holds at most one waiting reply and Add replaces an older one. TryGetAnsCashe looks up
 * a given type and reports a match only when the stored header agrees with the new header on key,
 * index and private key.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.StockData.Req;

//用于分发数据的缓冲管理类 主要是缓存两个包的数据，比如有序分价表，集合竞价
namespace ALNOVIK.Garvilix.Common.StockData
{
    public sealed class GarvilixHqRecvCasheMgt
    {
        /// <summary>
        /// Created once by the static initializer; every user of Instance shares these
        /// dictionaries, and this class takes no locks around them.
        /// </summary>
        private static GarvilixHqRecvCasheMgt _instance = new GarvilixHqRecvCasheMgt();
        public Dictionary<ushort, AnsCashe> AnsCashes = new Dictionary<ushort, AnsCashe>();
        public Dictionary<ushort, Object> AnsDealCashes = new Dictionary<ushort, Object>(); 

        public static GarvilixHqRecvCasheMgt Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Three outcomes: no entry for nRTTypeKey gives false and null; an entry whose header does
        /// not match gives false and null and stays cached; a match gives true with the stored
        /// reply and removes the entry keyed by the incoming header's type.
        /// </summary>
        public bool TryGetAnsCashe(out AnsCashe pRetCashe,DataHead head,ushort nRTTypeKey)
        {
            if (this.AnsCashes == null)
            {
                pRetCashe = null;
                return false;
            }
            if (!this.AnsCashes.ContainsKey(nRTTypeKey))
            {
                //此时已经创建，但是中途没有接收到数据
                pRetCashe = null;
                return false;
            }

            pRetCashe = this.AnsCashes[nRTTypeKey];

            //是否当前返回的数据
            if (head.IsCurrentKey( pRetCashe.head.m_lKey) 
                && head.IsCurrentIndex( pRetCashe.head.m_nIndex)
                && head.IsCurrentPrivateKeyEx(pRetCashe.head.m_nPrivateKey))
            {
                this.AnsCashes.Remove(head.m_nType);
                return true;
            }
            pRetCashe = null;
            return false;
        }
        public void Add(AnsCashe _ansCashe)
        {
            // Removing first turns a duplicate type into a replacement, since Dictionary.Add would
            // throw ArgumentException on an existing key.
            if (this.AnsCashes.ContainsKey(_ansCashe.head.m_nType))
            {
                this.AnsCashes.Remove(_ansCashe.head.m_nType);
            }

            this.AnsCashes.Add(_ansCashe.head.m_nType, _ansCashe);
        }

        /// <summary>
        /// Parses a 779 buffer starting at nBeginPos; 780 and every other type do nothing, and any
        /// exception ends the call silently.
        /// </summary>
        public void OnDealWithData(DataHead head, Byte[] pData, int nBeginPos = 0)
        {
            try
            {
                SelberelCashe tCashe = new SelberelCashe();
                switch (head.m_nType)
                {
                    case 779:          //分价表
                        SelberelTSPriceCashe tScache = new SelberelTSPriceCashe();
                        if (tScache.ReadData(head, pData, nBeginPos))
                        {
                            tCashe.CasheType = 779;
                            tCashe.stock = tScache;
                        }
                        break;
                    case 780:  //集合竞价
                        break;

                }
            }
            catch (Exception)
            {
                return;
            }
             
        }
    }
}
