/*
 * Checks the display and input helpers that need no Windows UI. It covers price, percentage and
 * volume text for quote list rows, GBK text from answers, colour strings from SystemSet.ini, and
 * the number, lot, price-above-zero and date checks behind the order form. Each test builds its
 * inputs directly and compares the helper's output with text worked out by hand. Price cases first
 * ask CZZSystem for the unit and decimal count of the market type, then hand both to LongToString.
 */
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Views;
using System.Threading.Tasks;
using Windows.UI;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// 行情列表的价格与成交量文本、应答中的 GBK 文本、SystemSet.ini 的颜色、交易表单的价格与数量检查
    /// </summary>
    public class FormatAndCheckTests
    {
        /// <summary>
        /// Both sign-suppress flags are ORed together, so the price text comes out without a
        /// leading sign, e.g. 10.24 rather than +10.24.
        /// </summary>
        private static readonly int PriceFlag = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
        private static readonly int PercentFlag = ViewDrawIndexContainer.DRAWTEXT_ADD_Percent;

        /// <summary>
        /// 如 ReportItems.OnRTShow: 现价按价格单位和小数位, 总手按每手股数, 过万加 "万"
        /// </summary>
        [Theory]
        [InlineData((ushort)0x1101, "600000", 10000, 10236, 123456700L, "10.24", "123.46万")]   // 沪A股票: 2位小数, 100股一手
        [InlineData((ushort)0x1100, "1A0001", 3100000, 3123456, 98765432L, "3123.46", "9876.54万")] // 上证指数: 成交量已按手计
        [InlineData((ushort)0x1104, "510050", 2300, 2345, 876500L, "2.345", "8765")]           // 沪基金: 3位小数
        [InlineData((ushort)0x8100, "USDJPY", 1103456, 1105678, 0L, "110.57", "0")]           // 外汇: 价格单位10000, 小数位按昨收
        public void ListRowPriceAndVolumeText(ushort nCodeType, string strCode, int nPrevClose, long lNewPrice, long lTotal, string strPrice, string strTotalHand)
        {
            // The code type alone picks the price unit, while the code plus the previous close
            // pick the decimal count; the fund row is expected at three decimals and the others at
            // two.
            CodeInfo pCode = new CodeInfo() { m_cCodeType = nCodeType, m_cCode = strCode };
            int nUnit = CZZSystem.GetStockPriceUnit(nCodeType);
            short nDecimal = CZZSystem.GetStockPriceDecimal(pCode, nPrevClose);

            // First row: 10236 with a previous close of 10000 is expected as 10.24, so the scaled
            // value is rounded to two places.
            Assert.Equal(strPrice, CZZSystem.LongToString(lNewPrice, nPrevClose, nUnit, nDecimal, PriceFlag));

            // The total is divided by the shares per lot in long arithmetic before it becomes a
            // float, so any remainder is dropped. First row: 123456700 / 100 = 1234567 lots.
            int nHand = CZZSystem.GetStockHand(pCode, 0);
            float fHand = lTotal / nHand;
            // At 10000 lots or more the value is shown in units of 10000 with two decimals plus 万,
            // so 1234567 becomes 123.46万. Below that it is a whole number: the fund row gives
            // 876500 / 100 = 8765.
            string strHand = fHand >= 10000 ? GarvilixConverter.convertToStringHandEx(fHand, 10000, 2) + "万" : GarvilixConverter.convertToStringHandEx(fHand, 1, 0);
            Assert.Equal(strTotalHand, strHand);
        }

        [Fact]
        public void RiseRatioAndSwingCarryTheirSign()
        {
            ushort nCodeType = 0x1101;
            int nPrevClose = 10000;
            int nUnit = CZZSystem.GetStockPriceUnit(nCodeType);
            // This overload takes the bare code type instead of a CodeInfo. CheckCapRatioDecimal
            // then derives the ratio's decimal count from it.
            short nDecimal = CZZSystem.GetStockPriceDecimal(nCodeType, nPrevClose);

            // 涨幅: (现价-昨收)*100, 以昨收为单位, 上涨加 "+"
            long lRise = (10236 - nPrevClose) * 100;
            // The rise is scaled by 100 and then divided by the previous close: (10236-10000)*100
            // = 23600, and 23600 / 10000 = 2.36, shown with a plus. The fall gives -15500 / 10000
            // = -1.55.
            Assert.Equal("+2.36", CZZSystem.LongToString(lRise, 0, nPrevClose, CZZSystem.CheckCapRatioDecimal(nDecimal), PercentFlag));
            long lFall = (9845 - nPrevClose) * 100;
            Assert.Equal("-1.55", CZZSystem.LongToString(lFall, 0, nPrevClose, CZZSystem.CheckCapRatioDecimal(nDecimal), PercentFlag));
            // 涨跌: 不加 "+", 下跌带 "-", 平盘为 0
            int nSwingFlag = ViewDrawIndexContainer.nBottomMargin;
            // The change is the raw difference in price units at two decimals: 236 gives 0.24, and
            // -155 gives -0.155, which rounds away from zero to -0.16.
            Assert.Equal("0.24", CZZSystem.LongToString((long)(10236 - nPrevClose), 0, nUnit, nDecimal, nSwingFlag));
            Assert.Equal("-0.16", CZZSystem.LongToString((long)(9845 - nPrevClose), 0, nUnit, nDecimal, nSwingFlag));
            Assert.Equal("0.00", CZZSystem.LongToString(0L, 0, nUnit, nDecimal, PercentFlag));
            // 五档委比无数据时单位为0: 显示 0 而不是非数字
            Assert.Equal("0.00", CZZSystem.LongToString(0L, 0, 0, 2));
        }

        /// <summary>
        /// 分时图的横轴点数取自市场类型的交易分钟数(CDrawBase、CFenshiAnalysis)
        /// </summary>
        [Theory]
        [InlineData((ushort)0x1101, 240)]   // 沪A: 9:30-11:30, 13:00-15:00
        [InlineData((ushort)0x2100, 330)]   // 港股: 9:30-12:00, 13:00-16:00
        public void TradingMinutesComeFromTheMarketType(ushort nCodeType, int nMinutes)
        {
            // The market is looked up by code type. Its m_nTotalTime holds the trading minutes,
            // e.g. 120 + 120 = 240 for the first row.
            StockType pType = CZZSystem.GetStockType(nCodeType);

            Assert.Equal(nMinutes, (int)pType.m_nTotalTime);
        }

        // "浦发银行" 的 GBK 编码: 浦 C6D6, 发 B7A2, 银 D2F8, 行 D0D0
        private static readonly byte[] m_ayGbkName = { 0xC6, 0xD6, 0xB7, 0xA2, 0xD2, 0xF8, 0xD0, 0xD0 };

        /// <summary>
        /// BytesToStringForGBK takes a start offset and a byte count. StringToGbkBytes is checked
        /// to be its exact reverse. Eight bytes from offset 4 of a ten-byte answer would read past
        /// the end, and the expected result is an empty string, not an exception.
        /// </summary>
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
            // ToColor reads #AARRGGBB with alpha first, and lowercase hex digits are accepted too.
            Color pColor = GarvilixColors.ToColor("#FF20262F");

            Assert.Equal(Color.FromArgb(0xFF, 0x20, 0x26, 0x2F), pColor);
            // 写回 SystemSet.ini 的默认值用 Color.ToString(), 读回后不变
            Assert.Equal(pColor, GarvilixColors.ToColor(pColor.ToString()));
            Assert.Equal(Color.FromArgb(0x80, 0x00, 0x5B, 0x8F), GarvilixColors.ToColor("#80005b8f"));
            // 不是颜色的文本得到透明色
            Assert.Equal(Color.FromArgb(0, 0, 0, 0), GarvilixColors.ToColor("red"));
            // Only six hex digits after # is treated like a colour word, giving transparent black
            // instead of an opaque colour.
            Assert.Equal(Color.FromArgb(0, 0, 0, 0), GarvilixColors.ToColor("#FF2026"));
        }

        /// <summary>
        /// 委托表单 GarvilixWTTradeData.CheckPutIn: 正确的价格和数量通过全部检查
        /// (检查不通过时弹出提示框, 那需要 Windows 运行时, 所以错误的输入在下面直接检查)
        /// </summary>
        [Fact]
        public async Task OrderFormAcceptsAValidPriceAndQuantity()
        {
            // CheckPutIn needs an account chosen by index into AccountItems, a code, a price and a
            // volume. 1500 is a multiple of 100, so the default call passes.
            GarvilixWTTradeData pForm = new GarvilixWTTradeData();
            pForm.AccountItems.Add(new GarvilixGdAccountInfo() { Account = "A123456789" });
            pForm.AccountIndex = 0;
            pForm.StockCode = "600000";
            pForm.Price = "12.50";
            pForm.TradeVol = "1500";

            Assert.True(await pForm.CheckPutIn());
            // 融券卖出不要求100股的整数倍, 只要求整数
            pForm.TradeVol = "150";
            Assert.True(await pForm.CheckPutIn(false));
        }

        /// <summary>
        /// The true argument allows a decimal point, and a letter anywhere makes the check fail.
        /// </summary>
        [Theory]
        [InlineData("12.50", true)]
        [InlineData("12.5a", false)]
        public void TradePriceIsChecked(string strPrice, bool bValid)
        {
            // GarvilixWTTradeData.CheckPutIn: 价格可带小数点
            Assert.Equal(bValid, GarvilixCompare.CheckIsNumber(strPrice, true));
        }

        [Fact]
        public void TradePriceMustBeAboveZero()
        {
            // StringToDouble of an empty string is expected to give a value not above zero; this
            // is what lets an empty price pass the number check but fail here.
            Assert.True(GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble("12.50"), 0));
            Assert.False(GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble("0.00"), 0));
            // 空价格先通过数字检查, 再由 "请输入价格" 的检查拦下
            Assert.True(GarvilixCompare.CheckIsNumber("", true));
            Assert.False(GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(""), 0));
        }

        [Theory]
        [InlineData("1500", true, true)]
        [InlineData("150", true, false)]
        [InlineData("1o0", false, false)]
        public void TradeVolumeIsCheckedInWholeHundreds(string strVol, bool bNumber, bool bHundred)
        {
            // Volume is checked with decimals disallowed. A letter o in place of a zero fails the
            // number check, and the hundred check only counts when the number check passed.
            Assert.Equal(bNumber, GarvilixCompare.CheckIsNumber(strVol, false));
            Assert.Equal(bHundred, bNumber && GarvilixCompare.CheckIsHundred(GarvilixConverter.StringToDouble(strVol)));
        }

        [Theory]
        [InlineData("20240229", true)]
        [InlineData("20230229", false)]
        public void QueryDateIsChecked(string strDate, bool bValid)
        {
            // CheckIsDate reads an eight-digit year-month-day string and must reject a day that
            // does not exist in that year, as the second row shows.
            Assert.Equal(bValid, GarvilixCompare.CheckIsDate(strDate));
        }
    }
}
