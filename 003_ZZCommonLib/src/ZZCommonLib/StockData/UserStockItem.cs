/*
 * A watchlist entry with a name, a code, a market code type and a membership flag; the copy
 * constructor copies all four.
 */
namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 自选股数据项：名称、代码、代码类型
    /// </summary>
    public class UserStockItem
    {
        public UserStockItem()
        {
        }

        public UserStockItem(UserStockItem pItem)
        {
            if (pItem == null)
            {
                // A null source leaves the defaults: null strings, 0 and false.
                return;
            }
            this.Name = pItem.Name;
            this.Code = pItem.Code;
            this.CodeType = pItem.CodeType;
            this.IsUserStock = pItem.IsUserStock;
        }

        /// <summary>
        /// 股票名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 股票代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 代码类型（市场）
        /// </summary>
        public ushort CodeType { get; set; }

        /// <summary>
        /// 是否已在自选股中
        /// </summary>
        public bool IsUserStock { get; set; }
    }
}
