namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 提示优先级别
    /// </summary>
    public enum TraceLevel : ushort
    {
        /// <summary>
        /// 关闭
        /// </summary>
        Off = 0,

        /// <summary>
        /// 出错
        /// </summary>
        Error = 1,

        /// <summary>
        /// 警告
        /// </summary>
        Warning = 2,

        /// <summary>
        /// 信息
        /// </summary>
        Info = 3,

        /// <summary>
        /// 详细
        /// </summary>
        Verbose = 4
    }
}
