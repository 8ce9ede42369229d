/*
 * Unit tests that pin the byte layout of quote requests, the little-endian converter and the text
 * form of a trading login packet. Each test builds a request through the library and reads the
 * bytes or text back at fixed offsets. A change to any field's order or size therefore shows up
 * here as a wrong length or a misread value.
 */
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Req;
using Xunit;

namespace Garvilix.Tests
{
    public class HqRequestTests
    {
        [Fact]
        public void AskDataWithCodesSerialisesToItsSizeAndReadsBack()
        {
            // m_nSize is never assigned here, yet it reads back as 2, so the count that gets
            // written follows the two code slots this constructor makes.
            AskData ask = new AskData(2);
            ask.m_nType = 0x0301;
            ask.m_lKey = 774;
            ask.m_nAlignment = -2;
            ask.m_pCode[0].m_cCodeType = 0x1101;
            ask.m_pCode[0].m_cCode = "600000";
            ask.m_pCode[1].m_cCodeType = 0x1201;
            ask.m_pCode[1].m_cCode = "000001";

            byte[] data = ask.GetBytes();
            // 8 字节头 + 私有代码 8 + 个数 2 + 对齐 2 + 2 个代码各 8
            Assert.Equal(36, ask.Size());
            Assert.Equal(ask.Size(), data.Length);

            AskData back = new AskData();
            // ReadData returns the offset just past the fixed part, 8 + 8 + 2 + 2 = 20, which is
            // where the first code entry starts.
            int pos = AskData.ReadData(back, data, 0);
            Assert.Equal(20, pos);
            Assert.Equal((ushort)0x0301, back.m_nType);
            Assert.Equal(774, back.m_lKey);
            Assert.Equal((short)2, back.m_nSize);
            Assert.Equal((short)-2, back.m_nAlignment);
            CodeInfo second = new CodeInfo();
            // Skipping one 8-byte entry from offset 20 lands on the second code at 28, and reading
            // it ends at 36, the full buffer length.
            Assert.Equal(36, CodeInfo.ReadData(second, data, pos + CodeInfo.size()));
            Assert.Equal((ushort)0x1201, second.m_cCodeType);
            Assert.Equal("000001", second.GetCode());
        }

        [Fact]
        public void HqLoginPutsTheUserAfterTheAskHead()
        {
            ReqLoginHQ login = new ReqLoginHQ(false);
            login.SetValue("13800000000", "pwd");
            byte[] data = login.GetReqData();

            // head is the ask header without its code entry. The login payload follows it
            // directly: the user field starts at head and the password 64 bytes later.
            int head = AskData.size() - CodeInfo.size();
            Assert.Equal(head + ReqLoginHQ.size(), data.Length);
            Assert.Equal((ushort)354, GarvilixConverter.BytesToUInt16(data, 0));
            Assert.Equal(774, GarvilixConverter.BytesToInt32(data, 4));
            Assert.Equal("13800000000", GarvilixConverter.BytesToString(data, head, 11));
            Assert.Equal("pwd", GarvilixConverter.BytesToString(data, head + 64, 3));
        }

        [Fact]
        public void ConverterNumbersRoundTripLittleEndian()
        {
            // In little-endian order -2 is 0xFFFE, so the low byte 0xFE comes first.
            Assert.Equal(new byte[] { 0xFE, 0xFF }, GarvilixConverter.Int16ToBytes(-2));
            Assert.Equal((short)-2, GarvilixConverter.BytesToInt16(GarvilixConverter.Int16ToBytes(-2), 0));
            Assert.Equal((ushort)65000, GarvilixConverter.BytesToUInt16(GarvilixConverter.UInt16ToBytes(65000), 0));
            Assert.Equal(-123456789, GarvilixConverter.BytesToInt32(GarvilixConverter.Int32ToBytes(-123456789), 0));
            // 服务器以 int.MaxValue 表示无数据，读出为 0；越界读也为 0
            Assert.Equal(0, GarvilixConverter.BytesToInt32(GarvilixConverter.Int32ToBytes(int.MaxValue), 0));
            Assert.Equal(0, GarvilixConverter.BytesToInt32(new byte[3], 0));
        }
    }

    public class JyRequestTests
    {
        [Fact]
        public void LoginRequestCarriesTheBaseFieldsThenItsOwnParams()
        {
            // The constructor's number becomes HeadFlag, and the two GetLogin arguments become the
            // Version and Direction lines.
            GarvilixJySendCashe cashe = new GarvilixReqJyBuild(2003).GetLogin("1.0.3", "1");

            Assert.Equal((short)2003, cashe.HeadFlag);
            string text = cashe.SendDataCashes;
            // 2003 包：先写基础参数（动作号、手机号、类型、渠道、验证字、请求号、压缩），再写登录参数
            Assert.StartsWith("Action=10000\r\nMobileCode=default\r\nMobileType=3\r\nCFrom=garvilix\r\nTFrom=Windows8\r\nToken=", text);
            // The request number varies, so only its shape is checked. Each line is key=value
            // ended by CRLF.
            Assert.Matches("\r\nReqno=[0-9]+\r\nZlib=3\r\n", text);
            Assert.EndsWith("\r\nCheckKEY=\r\nVersion=1.0.3\r\nDirection=1\r\n", text);
        }
    }
}
