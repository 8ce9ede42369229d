/*
 * Event data for the result of a favourite-stock upload or download; the answer property can be
 * replaced after construction.
 */
using System;

using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 自选股上传/下载结果通知的参数：服务器的应答数据（没有应答时为 null）
    /// </summary>
    public class AsyncPostDataEventArgs : EventArgs
    {
        public GarvilixJYAnaParseData AnsData { get; set; }

        public AsyncPostDataEventArgs(object sender, GarvilixJYAnaParseData ansData)
        {
            AnsData = ansData;
        }
    }
}
