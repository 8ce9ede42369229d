/*
 * Composite request contract: an IGetReq that also holds a list of child IGetReq items and accepts
 * additions through AddReqItem.
 */
using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    public interface IGetReqStratery : IGetReq
    {
        IList<IGetReq> ReqItems { get; set; }
        void AddReqItem(IGetReq pReqItem);
    }
}
