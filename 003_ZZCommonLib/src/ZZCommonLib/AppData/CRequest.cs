namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 请求功能号
    /// </summary>
    public static class CRequest
    {
        public const string ActionNum_MARKETMENU = "20190";   //市场菜单
    }
}
