namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 系统功能号
    /// </summary>
    public enum CSystemAction
    {
        Change_Trade_Password = 3831,                   //普通交易修改密码
        Rzrq_Trade_Account_Change_Password = 4397,      //融资融券修改密码
    }
}
