/*
 * Pop-up IDs for the three trade login dialogs: stock, futures and margin trading.
 */
namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 交易登录弹出框ID
    /// </summary>
    public static class GarvilixMenuMsg
    {
        public const int MsgA_StockJy = 3801;       //普通交易登录
        public const int MsgA_FutureJy = 4201;      //期货交易登录
        public const int MsgA_RzrqJy = 4401;        //融资融券登录
    }
}
