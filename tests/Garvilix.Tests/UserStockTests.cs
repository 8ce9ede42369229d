/*
 * Watch-list tests that drive the manager and its group store, checking membership, the stored
 * items and the message raised after each change. Each manager test starts from an empty group
 * registered under index 0 and passes 0 as the group index on every call. The last test skips the
 * manager, parses stored text into a group by hand and looks it up by key.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// 自选股（watch list）: CGarvilixUserStockMgt and GarvilixUserStockGroup, without a logged-in phone account
    /// (no server sync), so every change is applied to the local group at once.
    /// </summary>
    public class UserStockTests
    {
        private static UserStockItem Stock(string name, string code, ushort codeType)
        {
            return new UserStockItem { Name = name, Code = code, CodeType = codeType };
        }

        private static CGarvilixUserStockMgt LoadedManager()
        {
            CGarvilixUserStockMgt mgt = new CGarvilixUserStockMgt();
            // Registers group 0 with an empty list, which is the index every change below targets.
            mgt.UserStockMgt.ReadData(0, new List<UserStockItem>());
            return mgt;
        }

        [Fact]
        public void AddTwoDeleteOne_ListHoldsTheOtherAndTellsTheCaller()
        {
            CGarvilixUserStockMgt mgt = LoadedManager();
            List<string> messages = new List<string>();
            // The handler collects one success message per add or delete, in call order, as the
            // expected array shows.
            mgt.AddPostDtatHandler((s, e) => messages.Add(e.AnsData.GetErrorMessage()));

            mgt.AddorDelUserStock(AddOrDelete.Add, Stock("浦发银行", "600000", 4353), 0);
            mgt.AddorDelUserStock(AddOrDelete.Add, Stock("平安银行", "000001", 4609), 0);
            // This code carries a trailing space, yet the assertions require it to remove the
            // stored entry, so the code match tolerates trailing blanks.
            mgt.AddorDelUserStock(AddOrDelete.Delete, Stock("浦发银行", "600000 ", 4353), 0);

            Assert.False(mgt.IsUserStock(0, "600000"));
            Assert.True(mgt.IsUserStock(0, "000001"));
            List<UserStockItem> items = mgt.UserStockMgt.UserStockData[0].Items;
            Assert.Single(items);
            Assert.Equal("平安银行", items[0].Name);
            Assert.Equal((ushort)4609, items[0].CodeType);
            Assert.Equal(new[] { "添加自选股浦发银行成功！", "添加自选股平安银行成功！", "删除自选股浦发银行成功！" }, messages);
        }

        [Fact]
        public void AddingAStockAlreadyThere_KeepsOneEntrySoOneDeleteRemovesIt()
        {
            CGarvilixUserStockMgt mgt = LoadedManager();
            mgt.AddorDelUserStock(AddOrDelete.Add, Stock("平安银行", "000001", 4609), 0);
            // The repeated add leaves a single item, so one delete is enough to end membership for
            // that code.
            mgt.AddorDelUserStock(AddOrDelete.Add, Stock("平安银行", "000001", 4609), 0);

            Assert.Single(mgt.UserStockMgt.UserStockData[0].Items);
            mgt.AddorDelUserStock(AddOrDelete.Delete, Stock("平安银行", "000001", 4609), 0);
            Assert.False(mgt.IsUserStock(0, "000001"));
        }

        [Fact]
        public void GroupIsReadBackFromTheStoredText()
        {
            SelberelStockUserInfos infos = null;
            // Records split on '|' and fields on ',' in the order name, code, code type. The
            // trailing '|' adds no item, which gives a count of 2. ReadData fills the null
            // reference passed by ref.
            SelberelStockUserInfos.ReadData(ref infos, "上证指数,1A0001,4352|深证成指,2A01,4608|", '|', ',');
            GarvilixUserStock stock = new GarvilixUserStock();
            stock.ReadData(infos);
            GarvilixUserStockGroup group = new GarvilixUserStockGroup();
            group.UserStockData.Add(1, stock);

            Assert.True(group.IsUserStock(1, "2A01"));
            // Only key 1 holds the group, so a lookup under key 0 answers false instead of
            // matching.
            Assert.False(group.IsUserStock(0, "2A01"));
            Assert.Equal(2, stock.Items.Count);
            Assert.Equal("上证指数", stock.Items[0].Name);
            Assert.Equal("1A0001", stock.Items[0].Code);
            Assert.Equal((ushort)4608, stock.Items[1].CodeType);
        }
    }
}
