using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    /// <summary>
    /// G消息解析器
    /// </summary>
    class GarvilixMSDecodeG : IMSDecodeAdapter
    {
        /// <summary>
        /// 方法实现
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="head"></param>
        /// <param name="decodeData"></param>
        /// <returns></returns>
        public bool GetDecodeData(byte[] pData, RecvHeadJy head, ref MSDecodeData decodeData)
        {
            byte[] data = pData;
            decodeData.StringData = GarvilixConverter.BytesToStringForGBK(data, 0, data.Length);
            return true;
        }
    }
}
