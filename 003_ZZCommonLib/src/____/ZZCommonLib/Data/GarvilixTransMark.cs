namespace ALNOVIK.Garvilix.Common.Data
{
    /// <summary>
    /// 数据包的包头和校验错误标记，出错时需要重发数据进行纠正
    /// </summary>
    public class GarvilixTransMark
    {
    }
}
