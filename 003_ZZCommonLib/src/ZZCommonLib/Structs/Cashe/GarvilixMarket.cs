/*
 * Market mask constants in which zero means no market and the others are taken directly from the
 * CZZHsStruct market values.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    /// <summary>
    /// 市场掩码
    /// </summary>
    public static class GarvilixMarket
    {
        public const ushort MARKET_NOTEXIST = 0;                        //无市场
        public const ushort MARKETLX = CZZHsStruct.FUTURES_MARKET;      //国内期货
        public const ushort MARKETHH = CZZHsStruct.WP_MARKET;           //外盘
        public const ushort WJBOARD = CZZHsStruct.FOREIGN_MARKET;       //外汇(无成交量)
    }
}
