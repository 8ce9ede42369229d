namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 菜单消息定义
    /// </summary>
    public enum GarvilixMenuMsgDef
    {
        GARVILIX_MENURZRQZJZHZHZ = 2003,    //担保品划转请求所用的包头标志
        GARVILIX_MENUTRADEBASE = 3781,      //普通交易(未登录时弹出登录框)
    }
}
