namespace ALNOVIK.Garvilix.Common.Graphics.Axis
{
    /// <summary>
    /// specifies the location of the axis in the parent series host element.
    /// </summary>
    public enum AxisLocation
    {
        /// <summary>
        /// the axis appears on the side defined by the orientation property of the axis.
        /// For example, if an x axis is oriented to the top edge of the series surface,
        /// Auto specifies that the tic marks and labels appear on the top edge of the
        /// series surface. See the orientation enumeration for more information.
        /// </summary>
        Auto,

        /// <summary>
        /// the axis must be oriented parrallel to the y axis. the axis appears along
        /// the left edge of the parent host panel. tic marks and labels appear on the left side of
        /// each tick position. This is the default setting for vertical axes.
        /// </summary>
        Left,

        /// <summary>
        /// the axis must be oriented parrallel to the x axis. the axis appears along
        /// the top edge of the parent host panel. tic marks and labels appear on the above
        /// each tick position. This is the default setting for horizontal axes.
        /// </summary>
        Top,

        /// <summary>
        /// the axis must be oriented parrallel to the y axis. the axis appears along
        /// the right edge of the parent host panel. tic marks and labels appear on the right side of
        /// each tick position. 
        /// </summary>
        Right,

        /// <summary>
        /// the axis must be oriented parrallel to the x axis. the axis appears along
        /// the bottom edge of the parent host panel. tic marks and labels appear on the below
        /// each tick position. 
        /// </summary>
        Bottom
    }
}
