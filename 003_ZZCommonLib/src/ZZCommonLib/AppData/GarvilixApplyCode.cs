namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 应用版本代码
    /// </summary>
    public enum GarvilixApplyCode
    {
        Inner_ApplyCode_Self = 0,       //内部自有版本
    }
}
