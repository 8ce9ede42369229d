/*
 * Turns a received packet body into an MSDecodeData in two stages: it unpacks the bytes by the
 * header's Zlib string, then picks a decoder by the header's Flag and returns its result, or null
 * if decoding fails.
 */
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.GZip;
namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    /// <summary>
    /// 消息解析对象 对象适配器角色
    /// </summary>
    class GarvilixMSParseAdapter
    {
        /// <summary>
        /// 实际进行解析动作的对象
        /// </summary>
        private IMSDecodeAdapter Adaptee;
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="head"></param>
        /// <returns></returns>
        public MSDecodeData ParseData(byte[] pData, RecvHeadJy head)
        {
            // Starts as the raw bytes, and only modes "2" and "3" replace it, so any other Zlib
            // value passes the body through unchanged.
            var pZLibData = pData;
            //根据服务器端的头标志判断数据包是否经过了压缩&加密&加密和压缩,如果是则先进行解压处理
            switch (head.Zlib)
            {
                case "2":
                    //首先解压
                    pZLibData = JZlib.UnCompress(pZLibData, 0, 5, "Zlib!");
                    break;
                case "3":
                    //先进行RC4解密,然后再进行解压
                    var tmpData = GarvilixBuildPacket.RC4(pData, pData.Length);
                    pZLibData = JZlib.UnCompress(tmpData, 0, 5, "Zlib!");
                    break;
                default:
                    break;
            }
            var flag = head.Head.Flag;
            // Flag 2003 selects GarvilixMSDecodeE, 2011 selects GarvilixMSDecodeDatali, and any
            // other value falls back to GarvilixMSDecodeG, which reads the bytes as GBK text.
            switch (flag)
            {
                case 2003:
                    Adaptee = new GarvilixMSDecodeE();
                    break;
                case 2011:
                    Adaptee = new GarvilixMSDecodeDatali();
                    break;
                default:
                    Adaptee = new GarvilixMSDecodeG();
                    break;
            }
            var reData = new MSDecodeData();
            if (Adaptee.GetDecodeData(pZLibData, head, ref reData))
            {
                return reData;
            }
            // A false return discards reData, so callers must handle null.
            return null;
        }
    }
}
