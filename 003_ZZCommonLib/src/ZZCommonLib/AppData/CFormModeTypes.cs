/*
 * Holds numeric IDs for pop-up windows; it has one entry, 1507.
 */
namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 弹出窗口类型(即弹出框ID)
    /// </summary>
    public enum CFormModeTypes
    {
        TypeConvertibleBondsAnalysisTopWindow = 1507,    //热门关注分析弹出框(HotConcernDialog)
    }
}
