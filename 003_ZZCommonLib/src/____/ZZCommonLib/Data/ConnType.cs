/*
 * Short-backed transport choice; ConnHttp is 0 and so is the default value.
 */
namespace ALNOVIK.Garvilix.Common.Data
{
    /// <summary>
    /// 连接类别：0：Http，1，网络（TCP/IP）
    /// </summary>
    public enum ConnType : short
    {
        ConnHttp = 0,
        ConnNet,
    }
}
