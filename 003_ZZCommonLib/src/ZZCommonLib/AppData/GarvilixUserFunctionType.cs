namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 用户功能类型(修改密码)
    /// </summary>
    public enum GarvilixUserFunctionType
    {
        UFuzEditJyPassword = 3831,          //普通交易修改密码
        UFuzEditPasswordPhone = 4202,       //期货修改密码
        UFuzEditJyPasswordPhone = 4397,     //融资融券修改密码
    }
}
