/*
 * Exposes the stock name byte size from CZZHsStruct as an enum value.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    /// <summary>
    /// 股票信息字节长度
    /// </summary>
    public enum ETZTStockByteLen
    {
        defGARVILIXStockNameByteLen = CZZHsStruct.STOCK_NAME_SIZE,     //股票名
    }
}
