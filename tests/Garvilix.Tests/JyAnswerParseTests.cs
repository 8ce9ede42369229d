/*
 * Checks how ParseHelper.DealData reads text trade answers and what the returned
 * GarvilixJYAnaParseData exposes: key lookup, error number and message, grids by name and by row,
 * and the logged-out check. Parse wraps each answer in a trade head and asserts whether parsing
 * succeeded.
 */
using System.Text;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Net.Decode;
using ALNOVIK.Garvilix.Common.Structs;
using Xunit;

namespace Garvilix.Tests
{
    // 交易应答文本：key=value 行，表格放在 <GRIDn>…</GRIDn> 之间，第一行是标题行
    public class JyAnswerParseTests
    {
        private static GarvilixJYAnaParseData Parse(string answer, bool expectOk = true)
        {
            // 与 GarvilixJySessionMgt 相同：收到的包体和包头交给 ParseHelper（2003 为普通交易数据包，UTF-8，不压缩）
            var head = new RecvHeadJy(new DataHeadJy { Flag = 2003, Length = answer.Length }, "0");
            GarvilixJYAnaParseData data;
            Assert.Equal(expectOk, ParseHelper.DealData(Encoding.UTF8.GetBytes(answer), head, out data));
            return data;
        }

        [Fact]
        public void AnswerWithValuesGridAndErrorNo()
        {
            var data = Parse("Action=151\r\nErrorNo=0\r\nTitle=浦发银行\r\n"
                + "<GRID0>证券代码|证券名称|可卖数量|\r\n600000|浦发银行|1200|\r\n000001|平安银行|300|\r\n</GRID0>\r\n"
                + "MaxCount=2\r\n");

            Assert.Equal("151", data.GetAction());
            Assert.Equal(0, data.GetErrorNo());
            // Keys match case-insensitively, so title finds Title; a key that is absent gives an
            // empty string, not null.
            Assert.Equal("浦发银行", data.GetMapValueByKey("title"));
            Assert.Equal("2", data.GetMapValueByKey("MaxCount"));
            Assert.Equal("", data.GetMapValueByKey("account"));

            // Every row ends with |, so splitting keeps a trailing empty cell and three columns
            // become four strings. A grid name not in the answer gives null.
            var grid = data.GetGridValue("grid0");
            Assert.Equal(3, grid.Count);
            Assert.Equal(new[] { "证券代码", "证券名称", "可卖数量", "" }, grid[0]);
            Assert.Equal(new[] { "000001", "平安银行", "300", "" }, grid[2]);
            Assert.Null(data.GetGridValue("grid1"));

            // 行号不含标题行
            Assert.Equal("600000", data.GetGridValueByIndex("grid0", 0, 0));
            Assert.Equal("300", data.GetGridValueByIndex("grid0", 1, 2));
            Assert.Equal("", data.GetGridValueByIndex("grid0", 2, 0));
        }

        [Fact]
        public void ErrorAnswersAndLoggedOut()
        {
            var data = Parse("Action=117\r\nErrorNo=-207001\r\nErrorMessage=用户未登录或登录超时\r\n");
            Assert.Equal(-207001, data.GetErrorNo());
            Assert.Equal("用户未登录或登录超时", data.GetErrorMessage());
            // -207001 counts as logged out, while -1 with a business message does not.
            Assert.True(GarvilixJYAnaParseData.IsLoginOutError(data.GetErrorNo()));

            data = Parse("Action=117\r\nErrorNo=-1\r\nErrorMessage=委托数量不足\r\n");
            Assert.False(GarvilixJYAnaParseData.IsLoginOutError(data.GetErrorNo()));

            // 没有 ErrorNo 时为 -1；没有 Action 的文本不是应答
            Assert.Equal(-1, Parse("Action=100\r\n").GetErrorNo());
            // With expectOk false, Parse asserts that DealData returns false for text lacking an
            // Action line.
            Parse("ErrorNo=0\r\n", false);
        }
    }
}
