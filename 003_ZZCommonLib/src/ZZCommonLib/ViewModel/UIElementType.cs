namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 界面项类型(即点击后的功能号)
    /// </summary>
    public enum UIElementType
    {
        HqUserBlockStock = 3401,        //自选股项(点击进入走势)
    }
}
