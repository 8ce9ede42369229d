/*
 * Transfer direction where NormalToCredit is 0 and CreditToNormal is implicitly 1.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 资金调拨类型
    /// </summary>
    public enum TransferTypeId
    {
        NormalToCredit = 0,
        CreditToNormal
    }
}
