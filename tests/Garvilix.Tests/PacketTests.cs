/*
 * Exercises the quote and trade wire formats without sockets: framing requests, splitting received
 * bytes into packets, unzipping and parsing answers. Requests go through the builders and
 * GarvilixBuildPacket, and their frames are checked byte by byte. Answers are built by hand and
 * fed to a session's OnRecievedAsync in one or more reads. Whatever the session raises through
 * DataRecieved is collected in order and often passed on to ParseHelper.DealData. The last test
 * loads FormatReqAns.ini into the shared GarvilixMSConfig instance before decoding binary answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Net.Decode;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Req;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// 行情/交易包的组包、收包切包、解压与应答解析（不建立Socket）。
    /// CSession/CJySession 的构造函数会创建 WinRT 的 StreamSocket，Linux 上不能运行，
    /// 所以会话对象用 GetUninitializedObject 得到，只走它的收包方法。
    /// </summary>
    public class PacketTests
    {
        /// <summary>
        /// Writes a zlib stream (header, deflate data, Adler-32 trailer). The ZLibStream is
        /// disposed before ToArray so its final block and checksum are flushed into output.
        /// </summary>
        private static byte[] Zip(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (ZLibStream zlib = new ZLibStream(output, CompressionLevel.Optimal))
                {
                    zlib.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] p in parts)
            {
                all.AddRange(p);
            }
            return all.ToArray();
        }

        /// <summary>
        /// One binary field: a 4-byte length in machine byte order (little-endian on usual
        /// hardware) followed by the bytes, the shape of each value in a 2011 answer.
        /// </summary>
        private static byte[] LenBytes(byte[] data)
        {
            return Concat(BitConverter.GetBytes(data.Length), data);
        }

        /// <summary>
        /// 交易应答按 CJySession 收包（可分几次到达），返回它交出的包体和包头
        /// </summary>
        private static async Task<List<AsyncNetEventArgs>> ReceiveHq(params byte[][] reads)
        {
            // GetUninitializedObject skips the constructor, so the receive path runs on default
            // fields. The handler is attached before any read, so every raised packet is kept in
            // order.
            CSession session = (CSession)RuntimeHelpers.GetUninitializedObject(typeof(CSession));
            List<AsyncNetEventArgs> got = new List<AsyncNetEventArgs>();
            session.DataRecieved += (s, e) => got.Add(e);
            foreach (byte[] read in reads)
            {
                // Reads are awaited one after another, so a packet split across reads has to be
                // joined by the session's own buffering.
                await session.OnRecievedAsync(read);
            }
            return got;
        }

        private static async Task<List<AsyncNetEventArgs>> ReceiveJy(params byte[][] reads)
        {
            // Same capture pattern for the trade session.
            CJySession session = (CJySession)RuntimeHelpers.GetUninitializedObject(typeof(CJySession));
            List<AsyncNetEventArgs> got = new List<AsyncNetEventArgs>();
            session.DataRecieved += (s, e) => got.Add(e);
            foreach (byte[] read in reads)
            {
                await session.OnRecievedAsync(read);
            }
            return got;
        }

        [Fact]
        public void JyTextRequest_IsFramedWithDataHeadJyFlagAndBodyLength()
        {
            // A text request frame is a 2-byte flag, a 4-byte body length and the UTF-8 body, 6 +
            // body bytes in all; 0xD3 0x07 is the flag read little-endian.
            GarvilixJySendCashe cashe = new GarvilixReqHqBuild(2003).GetOrderNotify("m1", 5);
            byte[] packet = GarvilixBuildPacket.BuildJyPacket(cashe, cashe.HeadFlag);

            byte[] body = Encoding.UTF8.GetBytes(cashe.SendDataCashes);
            Assert.Equal(new byte[] { 0xD3, 0x07 }, new byte[] { packet[0], packet[1] });   // 2003
            Assert.Equal(body.Length, BitConverter.ToInt32(packet, 2));
            Assert.Equal(6 + body.Length, packet.Length);
            string text = Encoding.UTF8.GetString(packet, 6, packet.Length - 6);
            Assert.StartsWith("Action=41033\r\n", text);
            Assert.Contains("menu_id=m1\r\ncustom_id=5\r\n", text);
        }

        [Fact]
        public void JyBinaryRequest_CarriesTheBuilderBytesUnder2011()
        {
            // Under flag 2011 the builder's bytes follow the same 6-byte head unchanged, beginning
            // with the 2-byte action.
            GarvilixJySendCashe cashe = new GarvilixReqHqBuildEx().GetTrend("600000", 0, "1", 0);
            byte[] packet = GarvilixBuildPacket.BuildJyPacket(cashe, cashe.HeadFlag);

            Assert.Equal(2011, BitConverter.ToUInt16(packet, 0));
            Assert.Equal(cashe.SendDataCashe.Length, BitConverter.ToInt32(packet, 2));
            Assert.Equal(20109, BitConverter.ToInt16(packet, 6));                           // 先是 action
            Assert.Equal(cashe.SendDataCashe, packet[6..]);
        }

        [Fact]
        public async Task JyPlainAnswer_SplitOverTwoReads_IsParsed()
        {
            byte[] body = Encoding.UTF8.GetBytes("Action=41033\r\nErrorNo=0\r\nErrorMessage=ok\r\n<GRID0>代码|名称|\r\n600000|浦发银行|\r\n</GRID0>\r\n");
            // Hand-built in the same layout BuildJyPacket produces.
            byte[] packet = Concat(new byte[] { 0xD3, 0x07 }, BitConverter.GetBytes(body.Length), body);

            // The first read carries the 6-byte head plus 14 body bytes. The session must hold
            // them until the rest arrives, and only one packet is expected.
            List<AsyncNetEventArgs> got = await ReceiveJy(packet[..20], packet[20..]);

            Assert.Single(got);
            // The raised buffer is the body without its head, and UserToken carries the
            // DataHeadJy.
            Assert.Equal(body, got[0].Buffer);
            Assert.Equal(2003, ((DataHeadJy)got[0].UserToken).Flag);
            GarvilixJYAnaParseData parse;
            Assert.True(ParseHelper.DealData(got[0].Buffer, new RecvHeadJy((DataHeadJy)got[0].UserToken, "0"), out parse));
            Assert.Equal("41033", parse.GetAction());
            Assert.Equal(0, parse.GetErrorNo());
            Assert.Equal("浦发银行", parse.GetGridValueByIndex("grid0", 0, 1));
        }

        [Fact]
        public async Task JyZlibAnswer_FollowedByASecondPacketInTheSameRead_IsParsed()
        {
            byte[] text = Encoding.UTF8.GetBytes("Action=10000\r\nErrorNo=-207001\r\nErrorMessage=未登录\r\n");
            // A compressed body starts with the ASCII marker Zlib! before the zlib stream, and the
            // head's length counts the marker too.
            byte[] body = Concat(Encoding.ASCII.GetBytes("Zlib!"), Zip(text));
            byte[] packet = Concat(new byte[] { 0xD3, 0x07 }, BitConverter.GetBytes(body.Length), body);

            // Two whole frames in one read must come out as two packets.
            List<AsyncNetEventArgs> got = await ReceiveJy(Concat(packet, packet));

            Assert.Equal(2, got.Count);
            GarvilixJYAnaParseData parse;
            Assert.True(ParseHelper.DealData(got[1].Buffer, new RecvHeadJy((DataHeadJy)got[1].UserToken, "2"), out parse));
            Assert.Equal("10000", parse.GetAction());
            Assert.Equal("未登录", parse.GetErrorMessage());
            // -207001 from the unzipped answer is treated as logged out.
            Assert.True(GarvilixJYAnaParseData.IsLoginOutError(parse.GetErrorNo()));
        }

        [Fact]
        public void HqRequest_ComesOutOfTheSplitterWhole_AlsoTwoInOneBuffer()
        {
            // Quote frames differ from trade ones: four ASCII characters 2003 and then a 4-byte
            // length, 8 bytes before the body.
            byte[] login = new ReqLoginHQ().GetReqData();
            byte[] frame = GarvilixBuildPacket.BuildHqPacket(login);

            Assert.Equal(148, login.Length);                                               // 20字节请求头 + 128字节用户/密码
            Assert.Equal("2003", Encoding.ASCII.GetString(frame, 0, 4));
            Assert.Equal(148, BitConverter.ToInt32(frame, 4));

            // GetListRecvData splits a buffer into whole frames with their heads kept, so two
            // frames back to back give two equal entries.
            List<byte[]> one = CSession.GetListRecvData(frame, frame.Length);
            Assert.Single(one);
            Assert.Equal(frame, one[0]);

            byte[] two = Concat(frame, frame);
            List<byte[]> both = CSession.GetListRecvData(two, two.Length);
            Assert.Equal(2, both.Count);
            Assert.Equal(frame, both[0]);
            Assert.Equal(frame, both[1]);
        }

        [Fact]
        public async Task HqZippedAnswer_IsUnzippedByTheSession()
        {
            // 应答：DataHead(type 0x201, key 1234) + 4字节数据
            byte[] answer = Concat(BitConverter.GetBytes((ushort)0x201), new byte[] { 7, 0 }, BitConverter.GetBytes(1234), new byte[8], new byte[] { 1, 2, 3, 4 });
            // The answer is 20 bytes: 2-byte type, 2 more bytes, 4-byte key, 8 zero bytes and 4
            // data bytes; it is zipped whole.
            byte[] zip = Zip(answer);
            // TransZipData：type 0x8001, alignment, zipLen, origLen
            byte[] zipBody = Concat(BitConverter.GetBytes((ushort)0x8001), new byte[2], BitConverter.GetBytes(zip.Length), BitConverter.GetBytes(answer.Length), zip);
            // Layout of zipBody: type 0x8001, 2 padding bytes, zipped length, original length,
            // then the zlib stream; the frame wraps it in the usual 8-byte quote head.
            byte[] frame = Concat(Encoding.ASCII.GetBytes("2003"), BitConverter.GetBytes(zipBody.Length), zipBody);

            // The session is expected to unzip and raise the inner answer byte for byte, with its
            // DataHead giving type and key.
            List<AsyncNetEventArgs> got = await ReceiveHq(frame);

            Assert.Single(got);
            Assert.Equal(answer, got[0].Buffer);
            DataHead head = (DataHead)got[0].UserToken;
            Assert.Equal(0x201, head.m_nType);
            Assert.Equal(1234, head.m_lKey);
        }

        [Fact]
        public async Task HqZippedCombinedAnswer_HandsOnEverySubAnswerAndThePacketAfterIt()
        {
            // 合并包(0x8FFE)：DataHead + num + num个长度 + 各子应答(各带DataHead)；压缩后比解压后短
            byte[] sub1 = Concat(BitConverter.GetBytes((ushort)0x201), new byte[2], BitConverter.GetBytes(1), new byte[8], new byte[40]);
            byte[] sub2 = Concat(BitConverter.GetBytes((ushort)0x201), new byte[2], BitConverter.GetBytes(2), new byte[8], new byte[40]);
            // Each sub-answer is 56 bytes (16-byte head plus 40). The combined answer is a 16-byte
            // head (type plus 14 bytes), a 2-byte count, one 2-byte length per sub, then the subs.
            byte[] comb = Concat(BitConverter.GetBytes((ushort)0x8FFE), new byte[14], BitConverter.GetBytes((short)2),
                BitConverter.GetBytes((short)sub1.Length), BitConverter.GetBytes((short)sub2.Length), sub1, sub2);
            byte[] zip = Zip(comb);
            byte[] zipBody = Concat(BitConverter.GetBytes((ushort)0x8001), new byte[2], BitConverter.GetBytes(zip.Length), BitConverter.GetBytes(comb.Length), zip);
            byte[] frame = Concat(Encoding.ASCII.GetBytes("2003"), BitConverter.GetBytes(zipBody.Length), zipBody);

            // 同一次读到的合并包后面还跟着一个普通应答
            byte[] plain = Concat(BitConverter.GetBytes((ushort)0x201), new byte[2], BitConverter.GetBytes(3), new byte[8], new byte[] { 1, 2, 3, 4 });
            byte[] plainFrame = Concat(Encoding.ASCII.GetBytes("2003"), BitConverter.GetBytes(plain.Length), plain);

            // Three packets are expected in order: both sub-answers from the combined one, then
            // the plain frame that followed it in the same read.
            List<AsyncNetEventArgs> got = await ReceiveHq(Concat(frame, plainFrame));

            Assert.Equal(3, got.Count);
            Assert.Equal(sub2, got[1].Buffer);
            Assert.Equal(2, ((DataHead)got[1].UserToken).m_lKey);
            // The plain frame after the combined one comes out unchanged, so the split resumed at
            // the right offset.
            Assert.Equal(plain, got[2].Buffer);
        }

        [Fact]
        public async Task HqAnswer_ReadEndingInItsLastEightBytes_IsKeptForTheNextRead()
        {
            byte[] answer = Concat(BitConverter.GetBytes((ushort)0x201), new byte[] { 7, 0 }, BitConverter.GetBytes(1234), new byte[8], new byte[] { 1, 2, 3, 4 });
            byte[] frame = Concat(Encoding.ASCII.GetBytes("2003"), BitConverter.GetBytes(answer.Length), answer);

            // The frame is 8 + 20 = 28 bytes. The first read lacks its last 4 bytes, so the
            // session keeps the partial frame and raises it once those 4 arrive.
            List<AsyncNetEventArgs> got = await ReceiveHq(frame[..^4], frame[^4..]);

            Assert.Single(got);
            Assert.Equal(answer, got[0].Buffer);
        }

        [Fact]
        public void BinaryAnswer2011_IsDecodedWithTheKeysOfFormatReqAnsIni()
        {
            // 程序发的 FormatReqAns.ini；[20119] ans=Reqno|ErrorNo|ErrorMessage|Token|OnLineMessage|MaxCount|Grid|Level2Bin，Bytes=Level2Bin
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder until the repository's FormatReqAns.ini is
            // found.
            while (!File.Exists(Path.Combine(dir.FullName, "002_BrideVel", "src", "GarvilixData", "IniFile", "FormatReqAns.ini")))
            {
                dir = dir.Parent;
            }
            // The ini object skips its constructor; content, split lines and the opened and loaded
            // flags are set by hand before Init reads them. The config instance keeps this setup
            // for the rest of the process.
            TelbeDorIniFile file = (TelbeDorIniFile)RuntimeHelpers.GetUninitializedObject(typeof(TelbeDorIniFile));
            file.m_strFileContainer = File.ReadAllText(Path.Combine(dir.FullName, "002_BrideVel", "src", "GarvilixData", "IniFile", "FormatReqAns.ini"));
            ZZFileHelp.AnalyzeString(file.m_strFileContainer, ref file.m_aystrFileContainer, "\r\n");
            file.IsFileOpened = true;
            file.IsDataLoaded = true;
            GarvilixMSConfig.Instance.Init(file);

            // The binary body holds a 4-byte zero and the 2-byte action, then one length-prefixed
            // field per key of the ini's ans list in that order. The test expects UTF-8 or UTF-16
            // decoding per key, with Level2Bin kept as raw bytes.
            byte[] body = Concat(BitConverter.GetBytes(0), BitConverter.GetBytes((ushort)20119),
                LenBytes(Encoding.UTF8.GetBytes("17")),                                     // Reqno
                LenBytes(Encoding.UTF8.GetBytes("0")),                                      // ErrorNo
                LenBytes(Encoding.Unicode.GetBytes("成功")),                                 // ErrorMessage，Unicode
                LenBytes(Encoding.UTF8.GetBytes("T1")),                                     // Token
                LenBytes(Encoding.Unicode.GetBytes("")),                                    // OnLineMessage，Unicode
                LenBytes(Encoding.UTF8.GetBytes("25")),                                     // MaxCount
                LenBytes(Encoding.Unicode.GetBytes("代码|名称|\r\n600000|浦发银行|\r\n")),   // Grid，Unicode表格
                LenBytes(new byte[] { 9, 8, 7 }));                                          // Level2Bin，原样字节
            DataHeadJy head = new DataHeadJy();
            // Flag 2011 in the head is what separates this binary body from the text answers
            // parsed with 2003.
            head.Flag = 2011;
            head.Length = body.Length;

            GarvilixJYAnaParseData parse;
            Assert.True(ParseHelper.DealData(body, new RecvHeadJy(head, "0"), out parse));
            Assert.Equal("20119", parse.GetAction());
            Assert.Equal(0, parse.GetErrorNo());
            Assert.Equal("成功", parse.GetErrorMessage());
            Assert.Equal("25", parse.GetMapValueByKey("MaxCount"));
            Assert.Equal("浦发银行", parse.GetGridValueByIndex("grid0", 0, 1));
            // Fields listed under Bytes land in m_pValueBytesMap instead of the text map.
            Assert.Equal(new byte[] { 9, 8, 7 }, parse.m_pValueBytesMap["Level2Bin"]);

            // [20109] 分时：BeginDate（交易时段，TrendIndexCrl 的时间轴）在 MaxCount 之后
            body = Concat(BitConverter.GetBytes(0), BitConverter.GetBytes((ushort)20109),
                LenBytes(Encoding.UTF8.GetBytes("18")), LenBytes(Encoding.UTF8.GetBytes("0")), LenBytes(Encoding.Unicode.GetBytes("")),
                LenBytes(Encoding.UTF8.GetBytes("T1")), LenBytes(Encoding.Unicode.GetBytes("")),
                LenBytes(Encoding.UTF8.GetBytes("241")),                                    // MaxCount
                LenBytes(Encoding.UTF8.GetBytes("09:30|11:30|13:00|15:00")),                // BeginDate
                LenBytes(Encoding.UTF8.GetBytes("4353")),                                   // StockType
                LenBytes(Encoding.UTF8.GetBytes("1")),                                      // AccountIndex
                LenBytes(new byte[12]), LenBytes(new byte[0]), LenBytes(new byte[0]), LenBytes(new byte[0]));   // Grid|BinData|Level2Bin|WTAccount
            // The head is reused with the new length. For 20109 the grid field is kept as 12 raw
            // bytes, and lower-case lookups still find BeginDate and StockType.
            head.Length = body.Length;
            Assert.True(ParseHelper.DealData(body, new RecvHeadJy(head, "0"), out parse));
            Assert.Equal("09:30|11:30|13:00|15:00", parse.GetMapValueByKey("begindate"));
            Assert.Equal("4353", parse.GetMapValueByKey("stocktype"));
            Assert.Equal(12, parse.m_pValueBytesMap["Grid"].Length);
        }
    }
}
