using ALNOVIK.Garvilix.Common.Help;
using Windows.UI;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// 应答中的 GBK 文本、SystemSet.ini 的颜色、交易表单的价格与数量检查
    /// </summary>
    public class FormatAndCheckTests
    {
        // "浦发银行" 的 GBK 编码: 浦 C6D6, 发 B7A2, 银 D2F8, 行 D0D0
        private static readonly byte[] m_ayGbkName = { 0xC6, 0xD6, 0xB7, 0xA2, 0xD2, 0xF8, 0xD0, 0xD0 };

        [Fact]
        public void GbkAnswerTextIsDecodedAndEncoded()
        {
            // 应答中名称前有两个字节的其他内容
            byte[] pAnswer = { 0x31, 0x32, 0xC6, 0xD6, 0xB7, 0xA2, 0xD2, 0xF8, 0xD0, 0xD0 };

            Assert.Equal("浦发银行", GarvilixConverter.BytesToStringForGBK(pAnswer, 2, 8));
            Assert.Equal("浦发银行", GarvilixConverter.BytesToStringForGBK(m_ayGbkName, 0, 8));
            Assert.Equal(m_ayGbkName, GarvilixConverter.StringToGbkBytes("浦发银行"));
            // 长度超出应答时不解码
            Assert.Equal("", GarvilixConverter.BytesToStringForGBK(pAnswer, 4, 8));
        }

        [Fact]
        public void SystemSetColourTextBecomesColour()
        {
            Color pColor = GarvilixColors.ToColor("#FF20262F");

            Assert.Equal(Color.FromArgb(0xFF, 0x20, 0x26, 0x2F), pColor);
            // 写回 SystemSet.ini 的默认值用 Color.ToString(), 读回后不变
            Assert.Equal(pColor, GarvilixColors.ToColor(pColor.ToString()));
            Assert.Equal(Color.FromArgb(0x80, 0x00, 0x5B, 0x8F), GarvilixColors.ToColor("#80005b8f"));
            // 不是颜色的文本得到透明色
            Assert.Equal(Color.FromArgb(0, 0, 0, 0), GarvilixColors.ToColor("red"));
            Assert.Equal(Color.FromArgb(0, 0, 0, 0), GarvilixColors.ToColor("#FF2026"));
        }

        [Theory]
        [InlineData("12.50", true)]
        [InlineData("12.5a", false)]
        [InlineData("1.2.3", false)]
        [InlineData("-12.5", false)]
        public void TradePriceIsChecked(string strPrice, bool bValid)
        {
            // GarvilixWTTradeData.CheckPutIn: 价格可带小数点
            Assert.Equal(bValid, GarvilixCompare.CheckIsNumber(strPrice, true));
        }

        [Fact]
        public void TradePriceMustBeAboveZero()
        {
            Assert.True(GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble("12.50"), 0));
            Assert.False(GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble("0.00"), 0));
            // 空价格先通过数字检查, 再由 "请输入价格" 的检查拦下
            Assert.True(GarvilixCompare.CheckIsNumber("", true));
            Assert.False(GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(""), 0));
        }

        [Theory]
        [InlineData("1500", true, true)]
        [InlineData("150", true, false)]
        [InlineData("15.5", false, false)]
        [InlineData("1o0", false, false)]
        public void TradeVolumeIsCheckedInWholeHundreds(string strVol, bool bNumber, bool bHundred)
        {
            Assert.Equal(bNumber, GarvilixCompare.CheckIsNumber(strVol, false));
            Assert.Equal(bHundred, bNumber && GarvilixCompare.CheckIsHundred(GarvilixConverter.StringToDouble(strVol)));
        }

        [Theory]
        [InlineData("20240229", true)]
        [InlineData("20230229", false)]
        [InlineData("2024-02-01", false)]
        public void QueryDateIsChecked(string strDate, bool bValid)
        {
            Assert.Equal(bValid, GarvilixCompare.CheckIsDate(strDate));
        }
    }
}
