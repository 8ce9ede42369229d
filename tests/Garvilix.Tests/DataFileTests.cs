/*
 * Checks the shipped INI data files by loading them into TelbeDorIniFile objects built without
 * their constructor, then reading them with the same calls and splits the app uses. FindSrcDir
 * locates the source tree once for the class, Open fills the parsed-content fields directly, and
 * Section returns one section as a key-to-value dictionary. Each test then asserts field counts,
 * numeric fields, cross-references between keys, and the existence of referenced images and XAML
 * styles. The FormatReqAns test goes through the shared GarvilixMSConfig instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Storage;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// The data files shipped under 002_BrideVel/src/GarvilixData/IniFile, read through the program's own
    /// INI parsing (TelbeDorIniFile.GetString/ReadDicData, ZZFileHelp) and split as each reader splits them.
    /// </summary>
    public class DataFileTests
    {
        /// <summary>
        /// Resolved once, on first use of the class, and every file path below is built from it.
        /// </summary>
        private static readonly string SrcDir = FindSrcDir();

        private static string FindSrcDir()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up the parent folders of the test output folder until one contains the data
            // tree; if none does, dir ends up null, reading FullName throws during type
            // initialization, and every test in the class fails.
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "002_BrideVel", "src", "GarvilixData")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "002_BrideVel", "src");
        }

        /// <summary>
        /// The file as ReadAllFileAsync leaves it: UTF-8 text (a BOM stays in), lines split on "\r\n".
        /// ZZFileBase reaches for the app's LocalFolder when constructed, so the object is made without its constructor.
        /// </summary>
        private static TelbeDorIniFile Open(string name)
        {
            // Creates the object with every field at its default and no constructor run, so each
            // field the readers rely on has to be set by hand below.
            var file = (TelbeDorIniFile)RuntimeHelpers.GetUninitializedObject(typeof(TelbeDorIniFile));
            // The false flag affects only writing; GetString keeps a leading BOM as the character
            // U+FEFF in the text.
            file.m_strFileContainer = new UTF8Encoding(false).GetString(File.ReadAllBytes(Path.Combine(SrcDir, "GarvilixData", "IniFile", name)));
            file.m_aystrFileContainer = new List<string>();
            ZZFileHelp.AnalyzeString(file.m_strFileContainer, ref file.m_aystrFileContainer, "\r\n");
            file.IsFileOpened = true;
            file.IsDataLoaded = true;
            return file;
        }

        private static Dictionary<string, string> Section(TelbeDorIniFile file, string section)
        {
            var keys = new List<string>();
            var dic = new Dictionary<string, string>();
            // The key list is thrown away; the tests use only the dictionary.
            file.ReadDicData(section, ref keys, ref dic, ';');
            return dic;
        }

        [Fact]
        public async Task GarvilixFrom_GivesTheVersionsSentAtLogin()
        {
            var file = Open("GarvilixFrom.ini");
            // A null default makes a missing key fail the equality instead of matching a fallback.
            Assert.Equal("garvilix", await file.GetString("From", "cfrom", null));
            Assert.Equal("1.01.004", await file.GetString("From", "fromver", null));
            Assert.Equal("行情通V1.4 For Windows 8", await file.GetString("From", "sysver", null));
            Assert.Equal("[20130118]001", await file.GetString("From", "innerver", null));
        }

        [Fact]
        public async Task SystemSet_GivesPhoneLoginActionsStockListsAndColours()
        {
            var file = Open("SystemSet.ini");
            Assert.Equal("1502|1507|1508|3813|3432|3590|3467", await file.GetString("SysSetting", "NeedPhoneLogin", null));
            Assert.True(await file.GetIntBoolean("SysSetting", "IsShowAD", false));

            // name,code,codeType|… as CZZSystem.GetIndexCodeList and ReadUserStock split it
            string[] index = (await file.GetString("StockSetting", "IndexStockList", null)).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Sixteen index entries, each with exactly three comma-separated fields; the last
            // entry is checked field by field.
            Assert.Equal(16, index.Length);
            Assert.All(index, s => Assert.Equal(3, s.Split(',').Length));
            Assert.Equal(new[] { "创业板指", "399006", "4608" }, index[15].Split(','));
            // This split keeps empty parts, and only the first entry's fields are pinned.
            string[] user = (await file.GetString("StockSetting", "DefaultUserStockList", null)).Split('|');
            Assert.Equal(new[] { "上证指数", "1A0001", "4352" }, user[0].Split(','));

            // Parsed colours are compared, so the file may write a colour in any form ToColor
            // accepts.
            Assert.Equal(Windows.UI.Color.FromArgb(255, 0xBB, 0xBB, 0xBB), GarvilixColors.ToColor(await file.GetString("SplashColor", "StockCodeColor", null)));
            Assert.Equal(Windows.UI.Color.FromArgb(255, 0x2A, 0x3A, 0x4C), GarvilixColors.ToColor(await file.GetString("SplashColor", "KLineDragBoderBackground", null)));
        }

        [Fact]
        public void FormatReqAns_GivesTheAnswerKeysOfEachMsAction()
        {
            GarvilixMSConfig.Instance.Init(Open("FormatReqAns.ini"));
            string[] keys;

            // Every listed action needs more than five answer keys, starting with Reqno, ErrorNo
            // and ErrorMessage; the action code is the failure message.
            foreach (string action in new[] { "20109", "64", "44", "32", "20119", "20190", "89", "60", "20191", "20193", "20196", "20199" })
            {
                Assert.True(GarvilixMSConfig.Instance.GetAnsKeys(action, out keys) > 5, action);
                Assert.Equal(new[] { "Reqno", "ErrorNo", "ErrorMessage" }, keys.Take(3));
            }
            GarvilixMSConfig.Instance.GetAnsKeys("20109", out keys);
            Assert.Contains("MaxCount", keys);
            Assert.Contains("WTAccount", keys);
            // Whether a key holds bytes depends on the action: Grid counts for 20109, MaxCount
            // does not.
            Assert.True(GarvilixMSConfig.Instance.IsBytesKey("Grid", "20109"));
            Assert.True(GarvilixMSConfig.Instance.IsBytesKey("BinData", "32"));
            Assert.False(GarvilixMSConfig.Instance.IsBytesKey("MaxCount", "20109"));
            // sort lists: Grid as a text grid, BinData as colour data
            Assert.True(GarvilixMSConfig.Instance.IsGridKey("Grid", "20191"));
            Assert.True(GarvilixMSConfig.Instance.IsBindDataKey("BinData", "20191"));
            Assert.True(GarvilixMSConfig.Instance.IsUnicodeKey("ErrorMessage"));
            Assert.True(GarvilixMSConfig.Instance.IsGBKKey("CheckKEY"));
        }

        [Fact]
        public async Task NineCellList_GroupsAndItemsSplitAsReadNineCellDoes()
        {
            var file = Open("NineCellList.ini");
            string[] groups = (await file.GetString("CommGroups", "IndexList", null)).Split('|');
            Assert.Equal(new[] { "功能列表", "自选股", "最新资讯", "委托交易" }, groups);

            var items = new Dictionary<string, List<string[]>>();
            foreach (string group in groups)
            {
                // index|uid|tmpType
                string[] info = (await file.GetString("CommGroups", group, string.Empty)).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // Group headers hold index, uid and tmpType; index and tmpType must be integers,
                // and uid becomes the key in items.
                Assert.True(info.Length >= 3, group);
                Assert.True(int.TryParse(info[0], out _) && int.TryParse(info[2], out _), group);
                // title|uid|imagePath|paramEx|contentType|tmpType|?|parentIndex
                var list = Section(file, group).Values.Select(v => v.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
                Assert.NotEmpty(list);
                Assert.All(list, f =>
                {
                    Assert.True(f.Length >= 8, string.Join("|", f));
                    Assert.True(short.TryParse(f[1], out _) && int.TryParse(f[4], out _) && int.TryParse(f[5], out _) && int.TryParse(f[7], out _));
                    // Image paths are rooted at the app, so the leading slash is trimmed before
                    // the file is looked for under the source folder.
                    Assert.True(File.Exists(Path.Combine(SrcDir, f[2].TrimStart('/'))), f[2]);
                });
                items[info[1]] = list;
            }
            // The group with uid 1500 must hold exactly nine entries.
            Assert.Equal(9, items["1500"].Count);
            // the trading group (uid 3783, the top bar's trading action): GarvilixSplitPlatPage's list, 3803 buy first
            Assert.Equal(new[] { "3803", "3804", "3805" }, items["3783"].Take(3).Select(f => f[1]));
        }

        [Fact]
        public async Task AppBar_GroupsSplitAsReadDataDoes_AndEveryStyleIsInAppXaml()
        {
            var file = Open("AppBar.ini");
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Collects every x:Key in App.xaml; elements without one add null, which no resource
            // key equals.
            var appKeys = XDocument.Load(Path.Combine(SrcDir, "App.xaml")).Descendants().Select(e => (string)e.Attribute(x + "Key")).ToList();

            string[] bars = (await file.GetString("CommGroups", "AppBarList", "")).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains("3803", bars);
            Assert.Contains("3805", bars);
            foreach (string bar in bars)
            {
                // Each bar id must fit in a short and have a header of at least two fields.
                Assert.True(short.TryParse(bar, out _), bar);
                Assert.True((await file.GetString("CommGroups", bar, string.Empty)).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length >= 2, bar);
                // name|actionId|resourceKey|appBarType|appBarPos
                var list = Section(file, bar).Values.Select(v => v.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
                Assert.NotEmpty(list);
                Assert.All(list, f =>
                {
                    Assert.Equal(5, f.Length);
                    Assert.True(short.TryParse(f[1], out _) && int.TryParse(f[3], out _) && int.TryParse(f[4], out _), string.Join("|", f));
                    Assert.Contains(f[2], appKeys);
                });
            }
            // TradeCrl's OK button carries the screen's own action; JyQueryCrl pages with 1739/1738
            Assert.Contains(Section(Open("AppBar.ini"), "3803").Values, v => v.StartsWith("买入|3803|"));
            Assert.Contains(Section(file, "3823").Values, v => v.Split('|')[1] == "1738");
        }

        [Fact]
        public void MarketMemu_LinesSplitAsInitMarketDoes()
        {
            var file = Open("MarketMemu.ini");
            // Works on raw lines rather than sections: any line that doesn't start with '[' or ';'
            // is a menu entry, split with empty fields kept.
            var menu = file.m_aystrFileContainer.Where(l => l[0] != '[' && l[0] != ';').Select(l => l.Split(new[] { "|" }, StringSplitOptions.None)).ToList();
            // id|parentId|name|actionNum|nextReqParam (MarketGroup.GetMarketMenu skips shorter lines)
            Assert.All(menu, f => Assert.True(f.Length >= 5, string.Join("|", f)));
            var ids = menu.Select(f => f[0]).ToList();
            // Ids must be unique, and every parent must be 0 or an existing id, so no entry points
            // at a missing parent.
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Assert.All(menu, f => Assert.True(f[1] == "0" || ids.Contains(f[1]), f[0]));
            // CZZSystem.m_nCurrentMarketId's default, and the level-one markets GarvilixHQPage opens
            Assert.Contains("302", ids);
            foreach (string id in new[] { "1", "2", "3", "4", "9", "12" })
            {
                // Single throws unless the id appears exactly once, and its parent must be 0.
                Assert.Equal("0", menu.Single(f => f[0] == id)[1]);
            }
        }

        [Fact]
        public async Task SysColParam_AndMarketList_SplitAsTheirReadersDo()
        {
            var cols = Open("SysColParam.ini");
            foreach (string group in (await cols.GetString("CommGroups", "SysColParamList", null)).Split('|'))
            {
                // idx|ActionNum|ShowTitle|ColWidth|R,G,B|FontSize|IsShow|IsSupportAscend
                var list = Section(cols, group).Values.Select(v => v.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
                Assert.All(list, f =>
                {
                    Assert.Equal(8, f.Length);
                    // The colour field must be three byte values such as "255,0,0"; 256 or a
                    // missing part fails.
                    Assert.Equal(3, f[4].Split(',').Count(c => byte.TryParse(c, out _)));
                });
                // GarvilixReportPage.GetCurrentCol sorts by 10057 (or 10178 / 10050): the column must be there
                Assert.Contains(list, f => f[1] == "10057");
            }

            var markets = Open("MarketList.ini");
            foreach (string group in (await markets.GetString("CommGroups", "MarketList", null)).Split('|'))
            {
                // Market group headers need at least four fields and each entry at least eight,
                // counting only non-empty parts.
                Assert.True((await markets.GetString("CommGroups", group, string.Empty)).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length >= 4, group);
                Assert.All(Section(markets, group).Values, v => Assert.True(v.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length >= 8, v));
            }
        }
    }
}
