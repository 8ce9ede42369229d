namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 底栏按钮ID
    /// </summary>
    public enum GarvilixBottomBarId
    {
        DirectRepayMoneyJYSure = 3815,      //直接还款确定
    }
}
