/*
 * Base for series definitions, each of which draws a GarvilixSeries onto a GarvilixDraw area
 * through Draw.
 */
using ALNOVIK.Garvilix.Common.Graphics.Series;

namespace ALNOVIK.Garvilix.Common.Graphics
{
    /// <summary>
    /// 序列定义：由各类序列自行绘制到绘图区
    /// </summary>
    public abstract class GarvilixSeriesDenfine
    {
        public abstract void Draw(GarvilixDraw pDc, GarvilixSeries series);
    }
}
