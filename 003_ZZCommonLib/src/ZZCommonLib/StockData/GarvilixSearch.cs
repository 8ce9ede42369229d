/*
 * Sends a lookup for the text held in SearchText and posts the parsed reply. Nothing is prepared
 * at construction. Each RequestData call rebuilds the strategy with a fresh packet index and
 * message type 3330 under ParentHashCode, so SearchText must be set before that call.
 * OnDealWithData parses replies of that type into AnsStockInitData and posts them keyed by type,
 * and it only logs exceptions.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.Structs.Req;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using Windows.UI.Core;
namespace ALNOVIK.Garvilix.Common.StockData
{
    public class GarvilixSearch : GarvilixHqDataMgt
    {
        /// <summary>
        /// Defaults to empty, so calling RequestData before setting it sends an empty code.
        /// </summary>
        public string SearchText = string.Empty;   //查找内容

        /// <summary>
        /// Only hands the hash code to the base class; no request exists until RequestData runs.
        /// </summary>
        public GarvilixSearch(int hashCode)
            : base(hashCode)
        {

        }

        public void RequestData()
        {
            IGetReqStratery garvilixGetReqStrategy = new GarvilixGetReqStrategy();
            PacketIndex = GarvilixPacketIndex.PacketIndex(1);
            SelberelCodeInfos selberelCodeInfos = new SelberelCodeInfos();
            GarvilixHqGetReq garvilixHqGetReq = new GarvilixHqGetReq();
            // Only the code field is filled in; the code type keeps whatever default CodeInfo
            // gives it.
            CodeInfo info = new CodeInfo();
            info.m_cCode = SearchText;
            selberelCodeInfos.Add(info);
            // 3330 is the only message type that OnDealWithData handles.
            garvilixHqGetReq.SetParam(selberelCodeInfos, PacketIndex, ParentHashCode, 3330);
            garvilixGetReqStrategy.AddReqItem(garvilixHqGetReq);
            SetGetReqStrategy(garvilixGetReqStrategy);
        }

        public override void OnDealWithData(DataHead head, byte[] pData, int nBeginPos = 0)
        {
            AnsCashe cashe = new AnsCashe();
            cashe.head = head;
            cashe.Buffer = pData;

            GarvilixLog.Write("GarvilixReport.OnDealWithData初步解析数据", TraceLevel.Off);
            int iPos = nBeginPos;

            try
            {
                SelberelCashe selberel = new SelberelCashe();
                switch (head.m_nType)
                {
                    case 3330://根据股票名称代码获取数据
                        AnsStockInitData initData = new AnsStockInitData();
                        AnsStockInitData.ReadData(initData, pData, iPos);
                        // The parsed data is posted as is, with no size or null check on its
                        // contents.
                        cashe.oBuffer = initData;
                        Dictionary<ushort, object> dic = new Dictionary<ushort, object>();
                        dic.Add(cashe.head.m_nType, cashe);
                        GarvilixRTDataArgs arg = new GarvilixRTDataArgs(dic);
                        PostReturnData(this, arg);
                        break;
                }
            }
            catch (Exception e)
            {
                GarvilixLog.Write(e.Message, TraceLevel.Off);
            }
        }
    }
}
