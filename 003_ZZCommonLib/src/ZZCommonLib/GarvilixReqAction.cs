namespace ALNOVIK.Garvilix.Common
{
    /// <summary>
    /// 融资融券请求功能号
    /// </summary>
    public enum GarvilixReqAction
    {
        RZ_RQ_ZhangHuJiben = 406,           //融资融券账户基本信息(最大可还)
        RZ_RQ_DirectRepayMoney = 421,       //融资融券直接还款
    }
}
