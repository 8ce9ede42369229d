/*
 * Frames outgoing packets as a head, a 4-byte body length and the body, and decrypts trade replies
 * with RC4 using the key held by GarvilixMSConfig. Quote packets use the text flag as their head,
 * and trade packets use the 2-byte type. The cache overload prefers binary data over text.
 */
using System;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// 组包：行情包、交易包加上包头，交易应答的RC4解密
    /// </summary>
    public class GarvilixBuildPacket
    {
        /// <summary>
        /// 行情包的包头标志，CSession.GetListRecvData 按此标志切包
        /// </summary>
        public const string HqPacketFlag = "2003";

        /// <summary>
        /// 行情包：[4字节标志"2003"][4字节包体长度][包体]
        /// </summary>
        public static byte[] BuildHqPacket(byte[] data)
        {
            return BuildPacket(GarvilixConverter.StringToBytes(HqPacketFlag), data);
        }

        /// <summary>
        /// 交易包(文本)：DataHeadJy{Flag, Length} + UTF-8包体
        /// </summary>
        public static byte[] BuildJyPacket(string data, short type)
        {
            return BuildPacket(GarvilixConverter.Int16ToBytes(type), GarvilixConverter.StringToBytes(data));
        }

        /// <summary>
        /// 交易包：DataHeadJy{Flag, Length} + 包体；二进制请求(2011)用 SendDataCashe，文本请求(2003)用 SendDataCashes
        /// </summary>
        public static byte[] BuildJyPacket(GarvilixJySendCashe cashe, short type)
        {
            // When SendDataCashe is set, SendDataCashes is ignored.
            if (cashe.SendDataCashe != null)
            {
                return BuildPacket(GarvilixConverter.Int16ToBytes(type), cashe.SendDataCashe);
            }
            return BuildJyPacket(cashe.SendDataCashes, type);
        }

        /// <summary>
        /// 用服务器的密钥(FormatReqAns.ini [Encrypt] RC4Key)进行RC4解密
        /// </summary>
        public static byte[] RC4(byte[] data, int len)
        {
            return GarvilixConverter.RC4(data, len, GarvilixMSConfig.Instance.RC4Key);
        }

        private static byte[] BuildPacket(byte[] head, byte[] body)
        {
            // Example: a 2-byte type head and a 10-byte body give 16 bytes, with the head at 0-1,
            // the length 10 at 2-5 and the body at 6-15.
            byte[] packet = new byte[head.Length + 4 + body.Length];
            Array.Copy(head, 0, packet, 0, head.Length);
            // The length counts only the body, not the head or the length field itself.
            Array.Copy(GarvilixConverter.Int32ToBytes(body.Length), 0, packet, head.Length, 4);
            Array.Copy(body, 0, packet, head.Length + 4, body.Length);
            return packet;
        }
    }
}
