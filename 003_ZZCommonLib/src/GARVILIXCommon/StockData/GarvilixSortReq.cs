/*
 * Defines three request builders that a request strategy can hold; each stores its parameters
 * through SetParam and turns them into bytes in GetRequest with a GarvilixHqBuildData call.
 * GarvilixSortReq builds the sort query from a ReqAnyReport, GarvilixTeachReq sends a code list
 * with a ReqDayData, and GarvilixTickReq sends a code list with a ReqLimitTick; each request is
 * stamped with packet index, owner hash code and the RType set through SetRtype. SetParam must run
 * before GetRequest, because the fields start unset.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Req;
using ALNOVIK.Garvilix.Common.Help.BuildData;

namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    public class GarvilixSortReq : GarvilixReqComm
    {
        //排序查询
        //pAnyReportDataReq参数
        //l_Key: 市场   l_Key2: 0时 为降序, 1 表上升
        //szZB: 字段名    (bFromH2L 为 1 时 bFromH2L 传入的起始字段也要包含在 szZB中)
        //Start: 起始位置  End: 终点位置 主推或先注册的时
        //      ( End -Start >= stock->lsStockIDs.count)时，会主推市场全部个股（不提倡，太多了）。建议查询栏位的时候， End - Start < lsCount
        //arrayField: 其他参数
        //返回分组推的包
        protected int PacketIndex;         //包序号
        protected int ParentHashCode;    //父窗口哈西码
        protected ReqAnyReport AnyReportDataReq;
        /// <summary>
        /// Reads the current fields on every call, so a later SetParam changes the next request
        /// that is built.
        /// </summary>
        public override byte[] GetRequest()
        {
            byte[] data = GarvilixHqBuildData.GetReportReq(AnyReportDataReq, PacketIndex, ParentHashCode, RType);
            return data;
        }
        /// <summary>
        /// RType is stored through the base class's SetRtype rather than in a field of this class.
        /// </summary>
        public void SetParam(ReqAnyReport pAnyReportDataReq, int nPacketIndex, int nParentHashCode, ushort nRType)
        {
            this.AnyReportDataReq = pAnyReportDataReq;
            this.PacketIndex = nPacketIndex;
            this.ParentHashCode = nParentHashCode;
            SetRtype(nRType);
        }
    }
}

namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    public class GarvilixTeachReq : GarvilixReqComm
    {
        protected List<CodeInfo> AyCodeInfo;     //个股代码结构
        protected int PacketIndex;         //包序号
        protected int ParentHashCode;    //父窗口哈希码
        protected ReqDayData m_pReqDayData;//请求数据
        /// <summary>
        /// Same pattern as the sort request; the code list and ReqDayData go to GetTeachReq as
        /// given.
        /// </summary>
        public override byte[] GetRequest()
        {
            byte[] data = GarvilixHqBuildData.GetTeachReq(AyCodeInfo, PacketIndex, ParentHashCode, m_pReqDayData, RType);
            return data;
        }
        /// <summary>
        /// Parameter order differs from the sort request: RType comes before the ReqDayData.
        /// </summary>
        public void SetParam(List<CodeInfo> ayCodeInfo, int nPacketIndex, int nParentHashCode, ushort nRType, ReqDayData pReqDayData)
        {
            this.AyCodeInfo = ayCodeInfo;
            this.PacketIndex = nPacketIndex;
            this.ParentHashCode = nParentHashCode;
            SetRtype(nRType);
            this.m_pReqDayData = pReqDayData;
        }
    }
}

namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    public class GarvilixTickReq : GarvilixReqComm
    {
        protected List<CodeInfo> AyCodeInfo;     //个股代码结构
        protected int PacketIndex;         //包序号
        protected int ParentHashCode;    //父窗口哈希码
        protected ReqLimitTick m_pReqDayData;//请求数据
        /// <summary>
        /// Same shape as GarvilixTeachReq, but the stored ReqLimitTick goes to GetTickReq.
        /// </summary>
        public override byte[] GetRequest()
        {
            byte[] data = GarvilixHqBuildData.GetTickReq(AyCodeInfo, PacketIndex, ParentHashCode, m_pReqDayData, RType);
            return data;
        }
        /// <summary>
        /// Stores the code list, index, owner hash code and ReqLimitTick; RType goes through
        /// SetRtype as in the other builders.
        /// </summary>
        public void SetParam(List<CodeInfo> ayCodeInfo, int nPacketIndex, int nParentHashCode, ushort nRType, ReqLimitTick pReqDayData)
        {
            this.AyCodeInfo = ayCodeInfo;
            this.PacketIndex = nPacketIndex;
            this.ParentHashCode = nParentHashCode;
            SetRtype(nRType);
            this.m_pReqDayData = pReqDayData;
        }
    }
}
