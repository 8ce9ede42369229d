/*
 * Carries a refresh kind as an integer plus any caller-supplied token object, both stored by the
 * constructor and left writable.
 */
using System;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// 异步通知事件
    /// </summary>
    public class AsyncRefreshEventArgs
    {
        public int RefreshType { get; set; }
        public Object UserToken { get; set; }

        public AsyncRefreshEventArgs(int type, Object token)
        {
            RefreshType = type;
            UserToken = token;
        }
    }

}
