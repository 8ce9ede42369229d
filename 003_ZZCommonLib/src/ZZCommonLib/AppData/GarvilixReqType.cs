namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 请求类型(包头标志)
    /// </summary>
    public enum GarvilixReqType
    {
        REQ_TYPE_NO_CACHE = 2003,       //不带requestID的交易请求
    }
}
