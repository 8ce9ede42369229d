/*
 * Converts server reply rows into watchlist items, and writes a group's items back as one
 * delimited string through CZZSystem.SaveUserStock.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 自选股的转换与保存
    /// </summary>
    public class CGarvilixUserStockFunc
    {
        /// <summary>
        /// 服务器应答的各行（名称|代码|代码类型）转为自选股列表
        /// </summary>
        /// <param name="pRows"></param>
        /// <returns></returns>
        public static List<UserStockItem> GetUserStockItemList(List<string[]> pRows)
        {
            List<UserStockItem> list = new List<UserStockItem>();
            if (pRows == null)
            {
                // Null rows give an empty list, not null.
                return list;
            }
            UserStockItem item;
            foreach (string[] ayValue in pRows)
            {
                // Rows with fewer than three fields or a blank code are skipped, and extra fields
                // are ignored. Example: {" Foo ", " 600000 ", "1"} gives Name "Foo", Code "600000"
                // and CodeType 1.
                if (ayValue == null || ayValue.Length < 3 || string.IsNullOrWhiteSpace(ayValue[1]))
                {
                    continue;
                }
                item = new UserStockItem();
                item.Name = ayValue[0].Trim();
                item.Code = ayValue[1].Trim();
                item.CodeType = GarvilixConverter.StringToUInt16(ayValue[2]);
                // Every item taken from the server is marked as already in the watchlist.
                item.IsUserStock = true;
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 按分组保存自选股到 UserStock.xml，格式：名称,代码,代码类型|...
        /// </summary>
        /// <param name="items"></param>
        /// <param name="nGroupNo"></param>
        public static void SaveUserStockByGroupNo(List<UserStockItem> items, int nGroupNo)
        {
            // A null list saves an empty string for the group.
            List<string> ayStock = new List<string>();
            if (items != null)
            {
                foreach (UserStockItem item in items)
                {
                    // Example: Name "Foo", Code "600000" and CodeType 1 give "Foo,600000,1", and
                    // items are then joined with '|'.
                    ayStock.Add(item.Name + "," + item.Code + "," + item.CodeType);
                }
            }
            // The task is not awaited, so this method returns before the save completes and does
            // not see its outcome.
            var task = CZZSystem.SaveUserStock(nGroupNo, string.Join("|", ayStock));
        }
    }
}
