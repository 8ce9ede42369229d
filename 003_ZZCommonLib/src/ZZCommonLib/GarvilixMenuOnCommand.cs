namespace ALNOVIK.Garvilix.Common
{
    /// <summary>
    /// 菜单命令
    /// </summary>
    public enum GarvilixMenuOnCommand
    {
        GeneralLoginJY = 3781,      //普通交易登录
    }
}
