/*
 * Backed by short, and ConnShort is 0, so it is also default(ConnKind).
 */
namespace ALNOVIK.Garvilix.Common.Data
{
    /// <summary>
    ///  连接种类：0：短连接，1：长连接
    /// </summary>
    public enum ConnKind : short
    {
        ConnShort = 0,
        ConnLong
    }
}
