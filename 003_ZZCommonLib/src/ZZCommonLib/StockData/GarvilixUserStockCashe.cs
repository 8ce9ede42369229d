/*
 * Holds one pending watchlist request, namely its number, operation, group index and the stocks it
 * carries, so the reply can be matched and applied.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 自选股请求缓存：请求号、操作类型、分组及所带的自选股数据，应答时据此处理
    /// </summary>
    public class GarvilixUserStockCashe
    {
        public GarvilixUserStockCashe()
        {
            // UserData is set here, so ReadData can call into it right away.
            UserData = new GarvilixUserStock();
        }

        /// <summary>
        /// 请求号
        /// </summary>
        public int ReqNo { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public UserStockState State { get; set; }

        /// <summary>
        /// 请求所带的自选股
        /// </summary>
        public GarvilixUserStock UserData { get; set; }

        /// <summary>
        /// 自选股分组
        /// </summary>
        public int nCurGroupIndex { get; set; }

        public void ReadData(List<UserStockItem> items)
        {
            // Replaces UserData's items with the given entries; the list is new, but the item
            // objects are shared.
            UserData.ReadData(items);
        }
    }
}
