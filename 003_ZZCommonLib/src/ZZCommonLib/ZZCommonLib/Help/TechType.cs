namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 技术分析类型
    /// </summary>
    public enum TechType
    {
        KLINE = 21,     //K线(价格及均线)
    }
}
