using ALNOVIK.Garvilix.Common.Help;
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 操作列表账户类型数据项。参见上面 <see cref="AddAccountData"/>。
    /// </summary>
    public class AccountTypeItem: GroupItemCommon
    {
    }
}
