namespace ALNOVIK.Garvilix.Common.Graphics.Axis
{
    /// <summary>
    /// specifies the orientation of an axis in the parent host panel
    /// </summary>
    public enum AxisOrientation
    {
        /// <summary>
        /// 未初始化
        /// </summary>
        None,

        /// <summary>
        /// x
        /// </summary>
        X,

        /// <summary>
        /// y
        /// </summary>
        Y
    }
}
