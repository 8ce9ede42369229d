namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 通用常量
    /// </summary>
    public static class CConstant
    {
        public const string RESPONSE_SPLIT = "|";        //应答数据列分隔符
    }
}
