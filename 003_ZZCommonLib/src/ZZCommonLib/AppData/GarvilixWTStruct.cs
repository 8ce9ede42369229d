namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 委托结构常量
    /// </summary>
    public static class GarvilixWTStruct
    {
        public const short TZTREQ_MS_2003_JYTYPE = 2003;    //交易包头标志
    }
}
