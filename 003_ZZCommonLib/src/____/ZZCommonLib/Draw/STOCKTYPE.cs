namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// 股票类型枚举类型
    /// </summary>
    public enum STOCKTYPE : short
    {
        //一般个股
        GeneralStock=0,
        //指数股
        IndexStock,
        //沪深基金
        ShSzStock
    }
}
