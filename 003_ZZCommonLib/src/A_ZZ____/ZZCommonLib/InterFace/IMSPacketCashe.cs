/*
 * Contract for a packet cache that sends a GarvilixJySendCashe, returns a bool result, and exposes
 * an OnCasheSend event.
 */
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IMSPacketCashe
    {
        event AsyncJyCasheSendEventHandler OnCasheSend;
        bool SendPacket(GarvilixJySendCashe sendCashe);
    }
}
