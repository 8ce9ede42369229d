/*
 * Defines request objects that turn stored parameters into a byte packet through GetRequest. The
 * common base keeps only the request type and returns null. The quote request stores a code list,
 * packet index and parent hash via SetParam, then passes them with the type to
 * GarvilixHqBuildData.GetCommonReq.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help.BuildData;
using ALNOVIK.Garvilix.Common.Structs;


namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    /// <summary>
    /// 请求基类
    /// </summary>
    public abstract class GarvilixReqComm : IGetReq
    {
        public UInt16 RType;

        protected void SetRtype(ushort nRType)
        {
            RType = nRType;
        }

        public virtual byte[] GetRequest()
        {
            // A null result lets GarvilixGetReqStrategy skip an item that builds no packet.
            return null;
        }
    }

    /// <summary>
    /// 请求基类(行情)
    /// </summary>
    public class GarvilixHqGetReq : GarvilixReqComm
    {
        protected List<CodeInfo> AyCodeInfo;
        protected int PacketIndex;
        protected int ParentHashCode;

        public override byte[] GetRequest()
        {
            byte[] bytes = GarvilixHqBuildData.GetCommonReq(AyCodeInfo, PacketIndex, ParentHashCode, RType);
            return bytes;
        }

        /// <summary>
        /// Call this before GetRequest; until then the fields hold their defaults, which are a null
        /// list and zero index, hash and type.
        /// </summary>
        public void SetParam(List<CodeInfo> ayCodeInfo, int nPacketIndex, int nParentHashCode, ushort nRType)
        {
            AyCodeInfo = ayCodeInfo;
            PacketIndex = nPacketIndex;
            ParentHashCode = nParentHashCode;
            SetRtype(nRType);
        }
    }

    /// <summary>
    /// 请求基类(检索)
    /// </summary>
    public class GarvilixSearchReq : GarvilixReqComm
    {
    }
}
