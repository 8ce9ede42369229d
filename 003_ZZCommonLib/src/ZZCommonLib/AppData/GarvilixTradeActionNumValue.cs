namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 期货交易功能号
    /// </summary>
    public enum GarvilixTradeActionNumValue
    {
        FUTURES_OPEN = 3815,                //确定按钮(期货开平仓委托)
        FUTUTRE_INQUIRE_AVIL_VOL = 4204,    //期货交易(查询可买卖数量)
    }
}
