namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 图区类型(即GarvilixSeries的线类型)
    /// </summary>
    public enum ChartType
    {
        TREND_UPCHART = 0,          //分时价格、均价
        TREND_DOWNCHART = 2,        //分时成交量
        TREND_TIME = 3,             //分时时间轴
        INDEX_UPCHART = 4,          //K线
        TECH_ALZY_DOWNCHART = 5,    //技术指标
    }
}
