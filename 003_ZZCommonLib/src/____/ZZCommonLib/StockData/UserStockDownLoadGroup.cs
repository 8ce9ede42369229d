/*
 * Download scope choice where DownLoadCurOne is 0 and DownLoadAll is 1.
 */
namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 下载当前组和下载所有
    /// </summary>
    public enum UserStockDownLoadGroup
    {
        DownLoadCurOne,
        DownLoadAll
    }
}
