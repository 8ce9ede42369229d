namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 报价回购(2003协议)请求号
    /// </summary>
    public enum EnumGarvilix2003RequestNumber
    {
        BjhgtradeQueryRequest = 380,        //报价回购单个代码查询
        EntrustSellRequest = 382,           //报价回购委托
        BjhgtradeQueryAllRequest = 4513,    //报价回购全部代码查询
        EntrustBuyRequest = 3815,           //确定按钮
    }
}
