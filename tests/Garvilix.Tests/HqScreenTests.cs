/*
 * Feeds hand-built answer bytes and grids to two view-model readers and checks the fields they
 * fill: UserStockItems for search matches, and CapitalSampleData for the capital table and its pie
 * slices. No network or Windows Runtime is involved. Each test builds its input, calls the reader
 * and compares fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ALNOVIK.Garvilix.Common.ViewModel;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// 行情界面的应答处理中不依赖 Windows Runtime 的部分：搜索结果（SearchCrl，功能 32）和资金统计表与饼图（CapitalCrl，功能 20119；个股雷达列表项用 Windows.UI.Colors，不在此）。
    /// </summary>
    public class HqScreenTests
    {
        // 一条搜索结果：6 字节代码 + 16 字节 Unicode 名称（不足补 0）
        private static byte[] Match(string code, string name)
        {
            // Each record is a fixed 22 bytes: the code's UTF-8 bytes at offset 0 and the name's
            // UTF-16LE bytes from offset 6. A four-character name fills all 16 name bytes, and
            // shorter names leave trailing zeros.
            byte[] rec = new byte[22];
            Encoding.UTF8.GetBytes(code).CopyTo(rec, 0);
            Encoding.Unicode.GetBytes(name).CopyTo(rec, 6);
            return rec;
        }

        [Fact]
        public void SearchAnswer_GivesCodeNameAndMarketOfEachMatch()
        {
            // 多条结果：市场取 DeviceType 的逐条值
            UserStockItems items = new UserStockItems();
            byte[] data = Match("600000", "浦发银行").Concat(Match("000001", "平安银行")).ToArray();
            // With two records, each match takes its market from the array entry at the same
            // position. So the second match gets 4609 even though the stocktype argument is 4353.
            items.ReadData(data, 0, "4353", new[] { "4353", "4609" });

            Assert.Equal(2, items.Count);
            Assert.Equal("600000", items[0].Code);
            Assert.Equal("浦发银行", items[0].Name);
            Assert.Equal((ushort)4353, items[0].CodeType);
            Assert.Equal("000001", items[1].Code);
            Assert.Equal("平安银行", items[1].Name);
            Assert.Equal((ushort)4609, items[1].CodeType);
            // ReadData alone does not mark a match as a user stock.
            Assert.False(items[1].IsUserStock);

            // 只有一条：市场取 stocktype，再次搜索时覆盖原来的第一项
            items.ReadData(Match("000002", "万科A"), 0, "4609", null);
            // The same object is read again without clearing, so these asserts show the new single
            // match sitting in slot 0.
            Assert.Equal("000002", items[0].Code);
            Assert.Equal("万科A", items[0].Name);
            Assert.Equal((ushort)4609, items[0].CodeType);
        }

        [Fact]
        public void CapitalAnswer_FillsTheTableAndTheEightPieSlices()
        {
            // 网格：买入标题、买入合计、超大/大/中/小单，卖出同样六行
            List<string[]> grid = new List<string[]>
            {
                new[] { "买入" }, new[] { "合计", "1000", "50%" },
                new[] { "超大单", "400", "20%" }, new[] { "大单", "300", "15%" },
                new[] { "中单", "200", "10%" }, new[] { "小单", "100", "5%" },
                new[] { "卖出" }, new[] { "合计", "1000", "50%" },
                new[] { "超大单", "100", "5%" }, new[] { "大单", "200", "10%" },
                new[] { "中单", "300", "15%" }, new[] { "小单", "400", "20%" },
            };
            CapitalSampleData data = new CapitalSampleData();
            // The test expects twelve rows to yield eight slices: the four buy sizes at indices
            // 0-3 and the four sell sizes at 4-7. Each slice is named by prefixing 买 or 卖 to the
            // row label, and its percent column is read as a number, so "20%" becomes 20.
            data.ReadVolStatisticsChart(grid);

            Assert.Equal("买入", data.VolStatisticsItems.BuyText);
            // The sell total comes from the volume column of the second 合计 row, the first row
            // after the 卖出 header.
            Assert.Equal("1000", data.VolStatisticsItems.SellTotalVol);
            Assert.Equal(8, data.VolStatisticsChartItems.Count);
            Assert.Equal("买超大单", data.VolStatisticsChartItems[0].ItemName);
            Assert.Equal(20d, data.VolStatisticsChartItems[0].ItemPer);
            Assert.Equal("买小单", data.VolStatisticsChartItems[3].ItemName);
            Assert.Equal("卖超大单", data.VolStatisticsChartItems[4].ItemName);
            Assert.Equal("100", data.VolStatisticsChartItems[4].ItemVol);
            Assert.Equal(20d, data.VolStatisticsChartItems[7].ItemPer);
        }
    }
}
