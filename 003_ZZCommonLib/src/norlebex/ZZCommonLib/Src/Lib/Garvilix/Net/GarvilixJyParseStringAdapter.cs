/*
 * Turns a received trading packet body into text. GarvilixJyParseStringAdapter first undoes
 * compression, and in one mode RC4 decryption, according to head.Zlib, then picks a decoder by
 * head.Head.Flag. Flag 2003 bodies are read as UTF-8, 2011 bodies go to
 * GarvilixJyParseStringDatali, and any other flag is read as GBK through GarvilixConverter.
 */
using System.Text;
using ALNOVIK.Garvilix.Common.GZip;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// 交易解析包
    /// </summary>
    public class GarvilixJyParseStringAdapter : IJyParseString
    {
        /// <summary>
        /// Replaced on every GetString call, so it holds only the decoder picked for the most
        /// recent packet.
        /// </summary>
        IJyParseString Adaptee;
        public string GetString(byte[] pData, RecvHeadJy head)
        {
            byte[] zlibData = null;

            // Zlib "2" means compressed data, and "3" means RC4 decryption followed by
            // decompression; any other value passes the bytes through unchanged.
            switch (head.Zlib)
            {
                case "2":
                    zlibData = JZlib.UnCompress(pData, 0, 5, "Zlib!");
                    break;
                case "3":
                    byte[] decodeData = GarvilixBuildPacket.RC4(pData, pData.Length);
                    zlibData = JZlib.UnCompress(decodeData, 0, 5, "Zlib!");
                    break;
                default:
                    zlibData = pData;
                    break;
            }

            switch (head.Head.Flag)
            {
                case 2011://推送数据
                    {
                        Adaptee = new GarvilixJyParseStringDatali();
                        break;
                    }
                case 2003://普通交易数据包
                    {
                        Adaptee = new GarvilixJyParseStringE();
                        break;
                    }
                default:
                    {
                        Adaptee = new GarvilixJyParseStringG();
                        break;
                    }
            }
            return Adaptee.GetString(zlibData, head);
        }
    }

    public class GarvilixJyParseStringE : IJyParseString
    {
        public string GetString(byte[] pData, RecvHeadJy head)
        {
            byte[] zlibData = pData;
            return Encoding.UTF8.GetString(zlibData, 0, zlibData.Length);
        }
    }
    public class GarvilixJyParseStringG : IJyParseString
    {
        public string GetString(byte[] pData, RecvHeadJy head)
        {
            byte[] zlibData = pData;
            return GarvilixConverter.BytesToStringForGBK(zlibData, 0, zlibData.Length);
        }
    }
}
