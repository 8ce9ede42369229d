namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 交易功能号
    /// </summary>
    public enum EnumJyOperator
    {
        ENM_BUY = 3803,             //买入
        ENM_SELL = 3804,            //卖出
        ENM_CD = 3805,              //撤单
        ENM_YH_ZZ = 3808,           //银行转证券
        ENM_YH_ZHMX = 3809,         //证券转银行
        ENM_ZZLS = 3810,            //转账流水
        ENM_YH_ZHYE = 3811,         //查询银行余额
        ENM_ZJCX_JY = 3821,         //查询资金
        ENM_GPCX_JY = 3822,         //查询股票
        ENM_DRWT = 3823,            //当日委托
        ENM_DRCJ = 3824,            //当日成交
        ENM_GDZL = 3825,            //股东资料
        ENM_LSCJ = 3826,            //历史成交
        ENM_PHCX = 3827,            //查询配号
        ENM_ZJLS = 3828,            //资金明细
        ENM_JGCX = 3829,            //查询交割
        ENM_XGMM = 3831,            //修改密码
        ENM_GJS_JY = 4204,          //贵金属(期货)交易
        ENM_BOND = 4350,            //债券
        ENM_DIRECT_REPAY = 4391,    //融资融券直接还款
        ENM_RZRQ_DBPHZ = 4395,      //融资融券担保品划转
    }
}
