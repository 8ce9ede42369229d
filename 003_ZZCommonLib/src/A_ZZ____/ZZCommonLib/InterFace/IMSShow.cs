/*
 * Contract for objects that take received session data through an OnRecvData handler.
 */
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IMSShow
    {
        void OnRecvData(object sender, AsyncJySessionEventArgs e);
    }
}
