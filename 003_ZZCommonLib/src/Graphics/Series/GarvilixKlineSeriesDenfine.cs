/*
 * Defines series data items: a base item with begin and point values and a width defaulting to 1,
 * and a candlestick item that adds min and max. Also defines a K-line series definition whose Draw
 * passes drawing to the series.
 */
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.Graphics.Series
{  /// <summary>
   /// 序列中的数据项
   /// </summary>
    public class SeriesItem
    {
        public double BeginValue;
        public double PointValue;
        public double width = 1f;
    }

    public class KlineSeriesItem:SeriesItem
    {
        public double MinValue;
        public double MaxValue;
    }

    /// <summary>
    /// K线图序列定义
    /// </summary>
    class GarvilixKlineSeriesDenfine : GarvilixSeriesDenfine
    {
        ObservableCollection<KlineSeriesItem> ItemSource = new ObservableCollection<KlineSeriesItem>();

        public override void Draw(GarvilixDraw pDc, GarvilixSeries series)
        {
            // Draws only between the series' own start and end positions.
            series.DrawKLine(pDc, series.m_nDrawKStartPos, series.m_nDrawKEndPos);
        }
    }
}
