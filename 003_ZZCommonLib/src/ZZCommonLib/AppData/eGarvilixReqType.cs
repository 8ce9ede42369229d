namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 请求包头类型
    /// </summary>
    public enum eGarvilixReqType
    {
        Sytavo_Type = 2003,     //交易包头标志
    }
}
