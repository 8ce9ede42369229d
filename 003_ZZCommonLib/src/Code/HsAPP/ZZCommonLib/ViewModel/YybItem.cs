/*
 * Yyb list entry filled by ReadData: column 0 becomes UniqueId and column 1 becomes Title, while
 * null or empty rows change nothing.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 操作列表营业部数据项。参见上面 <see cref="AddAccountData"/>。
    /// </summary>
    public class YybItem: GroupItemCommon
    {
        public void ReadData(string[] ayData)
        {
            if (ayData != null && ayData.Length > 0)
            {
                this.UniqueId = ayData[0];
                this.Title = ayData[1];
            }
        }
    }
}
