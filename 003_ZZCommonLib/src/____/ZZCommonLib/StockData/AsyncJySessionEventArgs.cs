/*
 * Event data that pairs a parsed trading answer with the caller's token; the constructor sets
 * both, they stay settable afterwards, and the token is typed only as object.
 */
using System;

using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 交易应答到达事件的参数：解析好的应答数据和请求时的包头
    /// </summary>
    public class AsyncJySessionEventArgs : EventArgs
    {
        public GarvilixJYAnaParseData AnaParseData { get; set; }
        public object UserToken { get; set; }

        public AsyncJySessionEventArgs(GarvilixJYAnaParseData anaParseData, object userToken)
        {
            AnaParseData = anaParseData;
            UserToken = userToken;
        }
    }
}
