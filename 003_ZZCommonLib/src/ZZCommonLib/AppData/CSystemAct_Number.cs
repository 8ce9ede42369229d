namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 通讯包头标志
    /// </summary>
    public enum CSystemAct_Number
    {
        ACTIONNO_SPLITSETS = 2011,      //带requestID的包头
    }
}
