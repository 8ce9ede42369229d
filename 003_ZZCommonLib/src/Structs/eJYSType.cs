namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 实时行情证券类型(按指数结构解析的类型)
    /// </summary>
    public enum eJYSType
    {
        ZSStockType = 16,       //指数(同MarketDataSet.CG_SHIDX)
        HKStockType = 110,      //港股(同MarketDataSet.HK_Stk)
    }
}
