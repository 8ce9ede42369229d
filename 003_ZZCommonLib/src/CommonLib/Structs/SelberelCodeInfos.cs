namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 股票代码列表，请求行情时按此顺序发送
    /// </summary>
    public class SelberelCodeInfos : System.Collections.Generic.List<CodeInfo>
    {
    }
}
