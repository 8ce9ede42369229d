namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 交易功能类型
    /// </summary>
    public enum GarvilixJyActionType
    {
        DirectRepayMoney = 4391,        //融资融券直接还款
    }
}
