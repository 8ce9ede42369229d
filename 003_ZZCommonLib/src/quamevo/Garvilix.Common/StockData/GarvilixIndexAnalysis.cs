/*
 * Builds and sends a batch of market-data requests for one stock code, then turns the replies into
 * parsed objects posted to listeners. The constructor stores the drawing container and the code,
 * then calls GetTrendTech at once. GetTrendTech collects request items into a
 * GarvilixGetReqStrategy and hands them to the base class with SetGetReqStrategy. Replies come
 * back through OnDealWithData, which switches on the header type, parses the buffer with a
 * SelberelTSCashe method, and posts the result under a normalized type. Split replies of types
 * 0x30b and 0x30c are held in RecvCasheMgt until their partner arrives.
 */
using System;
using System.Collections.Generic;

using ALNOVIK.Garvilix.UI.Views;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Req;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// ParentHashCode, PacketIndex, SetGetReqStrategy and PostReturnData are not declared in this
    /// class, so they come from GarvilixHqDataMgt.
    /// </summary>
    public class GarvilixIndexAnalysis : GarvilixHqDataMgt
    {
        /// <summary>
        /// Supplies the request type and day-data parameters for each code, so it must be set
        /// before any request builder runs.
        /// </summary>
        public ViewDrawIndexContainer m_pViewDrawIndexContainer = null;
        /// <summary>
        /// Taken from m_StockUserInfo.m_ciStockCode in the constructor, and every request built
        /// here names only this code.
        /// </summary>
        public CodeInfo m_pCodeInfo = null;
        public StockUserInfo m_StockUserInfo = null;

        public GarvilixIndexAnalysis(int hashCode,ViewDrawIndexContainer pViewDrawIndexContainer, StockUserInfo pCodeInfo)
            :base( hashCode)
        {
            this.m_pViewDrawIndexContainer = pViewDrawIndexContainer;
            this.m_StockUserInfo = pCodeInfo;
            // A null pCodeInfo throws here, before any request is built.
            this.m_pCodeInfo = pCodeInfo.m_ciStockCode;

            // Runs last so that the container and code fields it reads are already assigned, which
            // means constructing the object also queues the first request batch.
            GetTrendTech();
        }

        /// <summary>
        /// Queues up to five requests for m_pCodeInfo in a fixed order: the container-chosen
        /// request, a 0x40A request with the container's day parameters, an optional tick request,
        /// a 0x50c request, and an extra 1547 request for one market value.
        /// </summary>
        public void GetTrendTech()
        {
            IGetReqStratery pGetReqStratery = new GarvilixGetReqStrategy();

            // A fresh packet index is taken for each batch and shared by every item in it.
            PacketIndex = GarvilixPacketIndex.PacketIndex(1);
            SelberelCodeInfos codeInfos = new SelberelCodeInfos();
            codeInfos.Add(m_pCodeInfo);

            GarvilixHqGetReq hqGetReq = new GarvilixHqGetReq();

            // The container chooses the first request type for each code, so this item varies with
            // the view.
            ushort requestType = this.m_pViewDrawIndexContainer.GetRequestType(this.m_pCodeInfo);
            hqGetReq.SetParam(codeInfos, PacketIndex, ParentHashCode, requestType);

            pGetReqStratery.AddReqItem(hqGetReq);

            GarvilixTeachReq teachReq = new GarvilixTeachReq();
            // codeInfos[0] is the same object as m_pCodeInfo, because the list holds only that
            // code.
            ReqDayData reqDay = this.m_pViewDrawIndexContainer.GetReqDay(codeInfos[0]);

            // Its reply is handled by the 0x40a case in OnDealWithData.
            teachReq.SetParam(codeInfos, PacketIndex, ParentHashCode, 0x40A, reqDay);
            pGetReqStratery.AddReqItem(teachReq);

            // The tick request is added only when WhoMarket accepts the code type with 4096.
            if (CZZHsStruct.WhoMarket(this.m_pCodeInfo.m_cCodeType, 4096))
            {
                GarvilixTickReq tickReq = new GarvilixTickReq();
                ReqLimitTick reqLimitTick = new ReqLimitTick();
                reqLimitTick.m_pCode = this.m_pCodeInfo;
                // The tick count depends on MakeIndexMarket: 11 when it returns true, otherwise
                // 16, and the offset is 0 in both cases.
                if (CZZHsStruct.MakeIndexMarket(this.m_pCodeInfo.m_cCodeType))
                {
                    reqLimitTick.m_nCount = 11;
                }
                else
                {
                    reqLimitTick.m_nCount = 16;
                }
                reqLimitTick.m_nOffset = 0;

                // 1548 is 0x60C, the type that OnDealWithData parses as tick data.
                tickReq.SetParam(codeInfos, PacketIndex, ParentHashCode, 1548, reqLimitTick);
                pGetReqStratery.AddReqItem(tickReq);
            }

            // A new request object is made because the first one is already stored in the
            // strategy.
            hqGetReq = new GarvilixHqGetReq();
            requestType = 0x50c; //周期指标全部数据
  
            // Replies of this type go to the 0x50c case in OnDealWithData.
            hqGetReq.SetParam(codeInfos, PacketIndex, ParentHashCode, requestType);
            pGetReqStratery.AddReqItem(hqGetReq);

            // The extra request is added only when MakeMarket returns 16384 for the code type.
            if(CZZHsStruct.MakeMarket(this.m_pCodeInfo.m_cCodeType)==16384)//外盘指标
            {
                hqGetReq = new GarvilixHqGetReq();
                requestType = 1547; //指标个数

                // 1547 is 0x60B, which OnDealWithData parses with DealChiCangData.
                hqGetReq.SetParam(codeInfos, PacketIndex, ParentHashCode, requestType);
                pGetReqStratery.AddReqItem(hqGetReq);
            }

            // The strategy is handed over only after every item has been added, so the base class
            // receives the complete batch.
            SetGetReqStrategy(pGetReqStratery);
        }

        /// <summary>
        /// Builds the same batch as GetTrendTech, in the same order and under the same conditions,
        /// except that the 0x40A request takes its day parameters from GetReqDayEx.
        /// </summary>
        public void GetTrendTechEx()
        {
            IGetReqStratery pGetReqStratery = new GarvilixGetReqStrategy();

            PacketIndex = GarvilixPacketIndex.PacketIndex(1);
            SelberelCodeInfos codeInfos = new SelberelCodeInfos();
            codeInfos.Add(m_pCodeInfo);

            GarvilixHqGetReq hqGetReq = new GarvilixHqGetReq();

            ushort requestType = this.m_pViewDrawIndexContainer.GetRequestType(this.m_pCodeInfo);
            hqGetReq.SetParam(codeInfos, PacketIndex, ParentHashCode, requestType);

            pGetReqStratery.AddReqItem(hqGetReq);

            GarvilixTeachReq teachReq = new GarvilixTeachReq();
            // This is the only call that differs from GetTrendTech.
            ReqDayData reqDay = this.m_pViewDrawIndexContainer.GetReqDayEx(codeInfos[0]);

            teachReq.SetParam(codeInfos, PacketIndex, ParentHashCode, 0x40A, reqDay);
            pGetReqStratery.AddReqItem(teachReq);

            if (CZZHsStruct.WhoMarket(this.m_pCodeInfo.m_cCodeType, 4096))
            {
                GarvilixTickReq tickReq = new GarvilixTickReq();
                ReqLimitTick reqLimitTick = new ReqLimitTick();
                reqLimitTick.m_pCode = this.m_pCodeInfo;
                if (CZZHsStruct.MakeIndexMarket(this.m_pCodeInfo.m_cCodeType))
                {
                    reqLimitTick.m_nCount = 11;
                }
                else
                {
                    reqLimitTick.m_nCount = 16;
                }
                reqLimitTick.m_nOffset = 0;

                tickReq.SetParam(codeInfos, PacketIndex, ParentHashCode, 1548, reqLimitTick);
                pGetReqStratery.AddReqItem(tickReq);
            }

            hqGetReq = new GarvilixHqGetReq();
            requestType = 0x50c; //周期指标全部数据

            hqGetReq.SetParam(codeInfos, PacketIndex, ParentHashCode, requestType);
            pGetReqStratery.AddReqItem(hqGetReq);

            if (CZZHsStruct.MakeMarket(this.m_pCodeInfo.m_cCodeType) == 16384)//外盘指标
            {
                hqGetReq = new GarvilixHqGetReq();
                requestType = 1547; //指标个数

                hqGetReq.SetParam(codeInfos, PacketIndex, ParentHashCode, requestType);
                pGetReqStratery.AddReqItem(hqGetReq);
            }
            SetGetReqStrategy(pGetReqStratery);
        }

        /// <summary>
        /// 处理接收到的报文
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBeginPos"></param>
        public async override void OnDealWithData(DataHead head, byte[] pData, int nBeginPos = 0)
        {
            // Wraps the header and raw buffer together. Each case below stores its parsed result
            // in oBuffer and may overwrite head.m_nType, which becomes the key that listeners see.
            AnsCashe ansCashe = new AnsCashe();
            ansCashe.head = head;
            ansCashe.Buffer = pData;

            // Stays null for unknown types and for half of a split reply that is still waiting for
            // its partner, and that blocks the posting below.
            SelberelTSCashe od = null;

            GarvilixLog.Write("GarvilixIndexAnalysis.OnDealWithData:初步解析数据", TraceLevel.Off);
            int pos = nBeginPos;
            try
            {
                SelberelCashe oData = new SelberelCashe();

            
                    // Several input types are normalized: merged 0x30b/0x30c pairs, 0x702 and
                    // 0x703 are posted as 0x301, and 0x603 is posted as 0x60c.
                    switch (head.m_nType)
                    {
                        case 0x301:
                            od = new SelberelTSCashe();
                            od.DealData(ansCashe, nBeginPos);
                            ansCashe.head.m_nType = 0x301;
                            ansCashe.oBuffer = od;
                            break;
                        // A 0x30b reply needs a matching 0x030c reply. If that one is already
                        // cached the two are merged, otherwise this one is cached and nothing is
                        // posted yet.
                        case 0x30b:
                            {
                                AnsCashe ansTmpCashe = null;
                                if (RecvCasheMgt.TryGetAnsCashe(out ansTmpCashe, head, 0x030c))
                                {
                                    od = new SelberelTSCashe();
                                    od.DealData(ansCashe, ansTmpCashe, nBeginPos);

                                    ansCashe.head.m_nType = 0x301;
                                    ansCashe.oBuffer = od;
                                }
                                else
                                {
                                    // Waits in RecvCasheMgt until the partner reply arrives and
                                    // finds it through TryGetAnsCashe.
                                    RecvCasheMgt.Add(ansCashe);
                                }
                                break;
                            }
                        case 0x30c:
                            {
                                AnsCashe ansTmpCashe = null;
                                if (RecvCasheMgt.TryGetAnsCashe(out ansTmpCashe, head, 0x030b))
                                {
                                    od = new SelberelTSCashe();
                                    // The arguments are swapped relative to the 0x30b case, so
                                    // DealData always gets the 0x30b part first and the 0x30c part
                                    // second, whichever arrived first.
                                    od.DealData(ansTmpCashe, ansCashe, nBeginPos);

                                    ansCashe.head.m_nType = 0x301;
                                    ansCashe.oBuffer = od;
                                }
                                else
                                {
                                    RecvCasheMgt.Add(ansCashe);
                                }
                                break;
                            }
                        case 0x40a:
                            {
                                // The two bytes at pos give a length, and the payload is parsed
                                // from pos + 4. For example, with nBeginPos 0 the length is read
                                // from bytes 0 and 1 and the payload starts at byte 4.
                                short cashelen = GarvilixConverter.BytesToInt16(pData, pos);
                                od = new SelberelTSCashe();
                                od.DealData(pData, head, cashelen, pos + 4);

                                ansCashe.head.m_nType = 0x40a;
                                // Unlike the other cases, oBuffer holds od.m_pData rather than the
                                // SelberelTSCashe itself, so 0x40a listeners receive a different
                                // object type.
                                ansCashe.oBuffer = od.m_pData;
                                break;
                            }
                        // Both tick reply types are parsed the same way and posted under 0x60c.
                        case 0x603:
                        case 0x60c:
                            od = new SelberelTSCashe();
                            od.DealTickData(ansCashe, nBeginPos);
                            ansCashe.head.m_nType = 0x60c;
                            ansCashe.oBuffer = od;
                 
                            break;
                        case 0x50c:
                            od = new SelberelTSCashe();
                            od.DealCaiWuData(ansCashe, nBeginPos);
                            ansCashe.head.m_nType = 0x50c;
                            ansCashe.oBuffer = od;
                   
                            break;
                        case 0x060b:
                            {
                                od = new SelberelTSCashe();
                                od.DealChiCangData(ansCashe, nBeginPos);
                                ansCashe.head.m_nType = 0x060b;
                                ansCashe.oBuffer = od;

                                break;
                            }
                        case 0x702:
                            od = new SelberelTSCashe();
                            od.DealLEADData(ansCashe, nBeginPos);
                            ansCashe.head.m_nType = 0x301;
                            ansCashe.oBuffer = od;
                            break;
                        case 0x703:
                            od = new SelberelTSCashe();
                            od.DealMAJORINDEXData(ansCashe, nBeginPos);
                            ansCashe.head.m_nType = 0x301;
                            ansCashe.oBuffer = od;
                            break;
                        default:
                            break;
                    }
                    // Posts one entry keyed by the normalized type, with the whole AnsCashe as its
                    // value, so listeners read the parsed result from oBuffer.
                    if (od != null)
                    {
                        Dictionary<ushort, object> data = new Dictionary<ushort, object>();
                        data.Add(ansCashe.head.m_nType, ansCashe);
                        GarvilixRTDataArgs arg = new GarvilixRTDataArgs(data);
                        PostReturnData(this, arg);
                    }
                
            }
            catch (System.Exception exp)
            {
                // Any parse exception is logged and swallowed, and nothing is posted for that
                // reply.
                GarvilixLog.Write(exp.Message, TraceLevel.Off);
            }
        }
    }
}
