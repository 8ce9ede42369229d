namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 界面通知
    /// </summary>
    public enum GarvilixUINotify
    {
        GARVILIX_NOTIFY_SSWTLOGIN = 3781,   //重新登录交易
    }
}
