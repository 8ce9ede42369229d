namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 实时行情证券类型(MSRealTime.StockType)
    /// 已知的值取自CZZSystem.GetFnineUrlNew和GarvilixTrendDraw(0x1X上海、0x2X深圳、110~112港股)，
    /// 其余市场按序编号。
    /// </summary>
    public enum MarketDataSet
    {
        CG_SHIDX = 0x10,        //上证指数
        CG_SZIDX = 0x20,        //深证指数

        DL_Fud = 0x50,          //大连商品期货
        ZZ_Fud = 0x51,          //郑州商品期货
        SH_Fud = 0x52,          //上海期货
        GD_Fud = 0x53,          //广东期货
        SQ_Fud = 0x54,          //上期所
        JR_Fud = 0x55,          //金融期货
        CF_Fud = 0x56,          //中金所

        SH_Fgn = 0x60,          //上海外盘
        SH_Gld = 0x61,          //上海黄金
        SH_Silv = 0x62,         //上海白银
        SH_Bsc = 0x63,          //上海基本金属
        SH_Civp = 0x64,         //上海民品
        SH_Bew = 0x65,          //上海能源
        SH_Oth = 0x66,          //上海其他
        SZ_Fgn = 0x67,          //深圳外盘
        SZ_Silv = 0x68,         //深圳白银
        SZ_Bsc = 0x69,          //深圳基本金属

        HK_Stk = 110,           //港股
        HKA_Stk = 111,          //港股A
        HKB_Stk = 112,          //港股B

        UK_Stk = 0x78,          //伦敦股票
        N_Stk = 0x79,           //纽约股票
        ZJK_Stk = 0x7A,         //芝加哥股票
    }
}
