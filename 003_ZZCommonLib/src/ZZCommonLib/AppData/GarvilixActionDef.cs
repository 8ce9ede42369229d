/*
 * Lists trade request action numbers for the sellable quantity, margin-account holdings and margin
 * buy/sell collateral information.
 */
namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 交易请求功能号
    /// </summary>
    public enum GarvilixActionDef
    {
        GARVILIX_QUERYJYSELLVOL = 151,              //查询可卖数量
        TCP_QUERYINQUIRESTOCK = 403,                //融资融券查询持仓
        GARVILIX_RZRQ_BUY_OR_SELL_STKINFO = 429,    //融资融券可买卖信息(担保品数量)
    }
}
