/*
 * Short-backed display mode where Block is 0, AllGrid is 1 and List is 2.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 显示选择方式
    /// </summary>
    public enum ShowGridType : short
    {
        Block = 0,
        AllGrid,
        List
    }
}
