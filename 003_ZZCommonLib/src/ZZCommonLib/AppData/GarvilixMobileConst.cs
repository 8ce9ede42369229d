namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 移动端常量
    /// </summary>
    public static class GarvilixMobileConst
    {
        public const short TZTJY2003 = 2003;        //交易包头标志
    }
}
