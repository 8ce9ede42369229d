using System.Text;

namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    class GarvilixMSDecodeE : IMSDecodeAdapter
    {
        public bool GetDecodeData(byte[] pData, RecvHeadJy head, ref MSDecodeData decodeData)
        {
            byte[] srcData = pData;

            decodeData.StringData = Encoding.UTF8.GetString(srcData, 0, srcData.Length);

            return true;
        }
    }
}
