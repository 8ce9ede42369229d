/*
 * Local stock-list operations numbered 0 to 6. DownLoadCurOne and DownLoadAll are 5 and 6 here,
 * not 0 and 1 as in UserStockDownLoadGroup.
 */
namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 本地自选股管理操作选项
    /// </summary>
    public enum UserStockState
    {
        Read,
        Add,
        Delete,
        DeleteAll,
        EditGroup,
        DownLoadCurOne,
        DownLoadAll
    }
}
