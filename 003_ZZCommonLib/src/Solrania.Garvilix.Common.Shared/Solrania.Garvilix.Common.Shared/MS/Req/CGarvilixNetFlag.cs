namespace ALNOVIK.Garvilix.Common.MS.Req
{
    /// <summary>
    /// 通讯包头标志
    /// </summary>
    public enum CGarvilixNetFlag
    {
        FLAG_2003 = 2003,       //不带requestID
        FLAG_2011 = 2011,       //带requestID
    }
}
