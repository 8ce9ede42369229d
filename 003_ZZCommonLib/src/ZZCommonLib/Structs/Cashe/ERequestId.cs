/*
 * Names two quote reply types by reusing the codes from ZZHqHead, so each value equals its header
 * constant.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    /// <summary>
    /// 行情应答数据类型
    /// </summary>
    public enum ERequestId
    {
        E_RID_REPORT = ZZHqHead.RT_REPORTSORT_Simple,       //排名(简)
        E_RID_REPORTF1 = ZZHqHead.RT_REPORTSORT_Stock,      //排名
    }
}
