/*
 * Log categories where Exception is 0, then Message and Debug.
 */
using System;
namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    ///   表示异常信息处理内容
    /// </summary>
    public enum LogType
    {
        Exception = 0,
        Message,
        Debug
    }
}
