/*
 * Builds one fixed real-time quote request when the object is created, and turns matching replies
 * into a posted result. The constructor wraps a single CodeInfo in a request item tagged with
 * message type 0x201. It puts that item in a request strategy and registers the strategy, and
 * GetHqSendPacket later reads the request data back out of that strategy. OnDealWithData reads
 * replies of the same type into an AnsRealTime, drops any that have no size or no current data,
 * and posts the rest keyed by message type. Any exception raised while doing this is only logged.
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
using ALNOVIK.Garvilix.Common.UserControls;


namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 行情资讯
    /// </summary>
    public class GarvilixReport : GarvilixHqDataMgt
    {
        private SelberelStockUserInfos AyStockUserInfos;
        public short ReportType;

        public GarvilixReport(int hashCode)
            : base(hashCode)
        {
            IGetReqStratery garvilixGetReqStrategy = new GarvilixGetReqStrategy();
            // A fresh packet index is taken for each object and passed into the request parameters
            // together with the caller's hash code.
            PacketIndex = GarvilixPacketIndex.PacketIndex(1);
            GarvilixHqGetReq garvilixHqGetReq = new GarvilixHqGetReq();
            SelberelCodeInfos pSelberelCodeInfos = new SelberelCodeInfos();
            CodeInfo pTmpCodeInfo = new CodeInfo();
            pTmpCodeInfo.m_cCode = "600000";
            pTmpCodeInfo.m_cCodeType = 6234;
            pSelberelCodeInfos.Add(pTmpCodeInfo);
            // 0x201 is also the only message type that OnDealWithData handles.
            garvilixHqGetReq.SetParam(pSelberelCodeInfos, PacketIndex, hashCode, 0x201);
            garvilixGetReqStrategy.AddReqItem(garvilixHqGetReq);
            SetGetReqStrategy(garvilixGetReqStrategy);
        }

        public void GetStockUserInfos(short ReportType)
        {

        }

        protected override GarvilixHqSendCashe GetHqSendPacket()
        {
            GarvilixHqSendCashe sendPacket = new GarvilixHqSendCashe();
            // The packet carries whatever the strategy registered in the constructor returns.
            sendPacket.SendDataCashes = GetReqStrategy.GetRequest();
            return sendPacket;
        }

        public override void OnDealWithData(DataHead head, byte[] pData, int nBeginPos = 0)
        {
            AnsCashe Cashe = new AnsCashe();
            Cashe.head = head;
            Cashe.Buffer = pData;

            GarvilixLog.Write("GarvilixReport.OnDealWithData初步解析数据", TraceLevel.Off);
            // Parsing starts at nBeginPos, which defaults to 0, so the payload can sit after other
            // bytes in pData.
            int iPos = nBeginPos;

            try
            {
                SelberelCashe selberel = new SelberelCashe();
                switch (head.m_nType)
                {
                    case 0x201:
                        AnsRealTime pTmp = new AnsRealTime();
                        AnsRealTime.ReadData(pTmp, pData, iPos);
                        // A reply with no size or no current data returns early, so nothing is
                        // posted for it.
                        if (pTmp == null || pTmp.m_nSize <= 0 || pTmp.m_pnowData == null)
                        {
                            return;
                        }
                        Cashe.oBuffer = pTmp;
                        // The dictionary holds one entry, keyed by the reply's message type, so
                        // listeners can pick out the payload by that type.
                        Dictionary<ushort, object> dic = new Dictionary<ushort, object>();
                        dic.Add(Cashe.head.m_nType, Cashe);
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
