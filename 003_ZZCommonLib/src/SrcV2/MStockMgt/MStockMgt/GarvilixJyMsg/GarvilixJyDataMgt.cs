/*
 * Builds one send packet through a pluggable request builder and hands it out by event: GetPacket
 * calls the virtual GetJySendPacket, which asks GetReqStrategy for its request data, then wraps
 * the packet and raises OnCasheSend on the calling thread. GetReqStrategy must be assigned first.
 */
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.InterFace;

namespace ALNOVIK.Garvilix.Common.MS
{
    public class GarvilixJyDataMgt
    {
        public event AsyncJyCasheSendEventHandler OnCasheSend;
        public IGarvilixRequestDataBuild GetReqStrategy;

        public bool GetPacket()
        {
            GarvilixJySendCashe sendCashe = GetJySendPacket();
            bool bRet = OnGetPacket(sendCashe);
            return bRet;
        }

        protected bool OnGetPacket(GarvilixJySendCashe sendCashe)
        {
            GarvilixJySendCasheArgs sendArgs = new GarvilixJySendCasheArgs(sendCashe);
            // Needs at least one handler attached before GetPacket runs; the handlers finish
            // before this method returns.
            OnCasheSend(this, sendArgs);
            // Always true, so GetPacket reports true whenever no exception escapes.
            return true;
        }

        protected virtual GarvilixJySendCashe GetJySendPacket()
        {
            GarvilixJySendCashe sendCashe=GetRequestStrategy();
            return sendCashe;
        }

        public GarvilixJySendCashe GetRequestStrategy()
        {
            return GetReqStrategy.GetRequestData();
        }
    }

}
