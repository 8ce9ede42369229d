/*
 * With default numbering, NewAccount is 0 and AddCount is 1.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 新开户或追加资金
    /// </summary>
    public enum FundAddCountType
    {
        NewAccount,
        AddCount,
    }
}
