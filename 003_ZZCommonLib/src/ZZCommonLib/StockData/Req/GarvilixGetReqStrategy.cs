/*
 * Bundles several requests into one packet. Items are collected with AddReqItem. GetRequest asks
 * each item for its bytes, drops null results, and hands the rest to
 * GarvilixHqBuildData.GetUnionPacket to merge. Because the class itself implements IGetReq, one
 * strategy can be added as an item of another.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help.BuildData;

namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    /// <summary>
    /// 打包方式
    /// </summary>
    public class GarvilixGetReqStrategy : Req.IGetReqStratery, IGetReq
    {
        public IList<IGetReq> ReqItems
        {
            get;
            set;
        }

        public GarvilixGetReqStrategy()
        {
            ReqItems = new List<IGetReq>();
        }

        public virtual byte[] GetRequest()
        {
            IList<byte[]> plJoinPackect = new List<byte[]>();
            foreach (IGetReq reqItem in ReqItems)
            {
                byte[] plData = reqItem.GetRequest();
                if (plData != null)
                {
                    plJoinPackect.Add(plData);
                }
            }
            return GetUnionPacket(plJoinPackect);
        }

        public void AddReqItem(IGetReq pReqItem)
        {
            // ReqItems has a public setter, so it may have been set to null; it is recreated
            // before adding.
            if (ReqItems == null)
            {
                ReqItems = new List<IGetReq>();
            }

            ReqItems.Add(pReqItem);
        }

        protected static byte[] GetUnionPacket(IList<byte[]> ayData)
        {
            return GarvilixHqBuildData.GetUnionPacket(ref ayData);
        }
    }
}
