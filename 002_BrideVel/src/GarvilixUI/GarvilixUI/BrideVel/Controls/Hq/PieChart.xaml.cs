/*
 * Draws a volume-statistics pie chart and its legend in one pass, called from the constructor.
 * Every item gets a legend line, but a slice is drawn only for an item with a positive ItemPer,
 * sized by its share of the sum of all positive ItemPer values. Slices are laid end to end
 * clockwise from the top of PieCanvas, and the width of PieCanvas sets the diameter.
 */
using System;
using System.Collections.ObjectModel;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    /// <summary>
    /// 成交量统计的饼状图：每项按 ItemPer 占圆的比例，用 ItemColor 着色，旁边列出名称、成交量和比例
    /// </summary>
    public sealed partial class PieChart : UserControl
    {
        public PieChart(ObservableCollection<VolStatisticsChrtItemData> items)
        {
            this.InitializeComponent();
            Draw(items);
        }

        private void Draw(ObservableCollection<VolStatisticsChrtItemData> items)
        {
            if (items == null)
            {
                return;
            }
            // Non-positive ItemPer values are left out of the total, so they take no space and do
            // not shrink the other slices.
            double dTotal = 0;
            foreach (VolStatisticsChrtItemData item in items)
            {
                if (item.ItemPer > 0)
                {
                    dTotal += item.ItemPer;
                }
            }

            double dRadius = PieCanvas.Width / 2;
            Point center = new Point(dRadius, dRadius);
            double dStart = 0;
            foreach (VolStatisticsChrtItemData item in items)
            {
                SolidColorBrush brush = new SolidColorBrush(item.ItemColor);
                TextBlock pText = new TextBlock();
                pText.Text = item.ItemName + "  " + item.ItemVol + "  " + item.ItemPer.ToString("F2") + "%";
                pText.Foreground = brush;
                LegendPanel.Children.Add(pText);

                // Legend lines are added before this check, so skipped items still appear in the
                // legend.
                if (dTotal <= 0 || item.ItemPer <= 0)
                {
                    continue;
                }
                // Example: ItemPer values of 30, 50 and 20 give a total of 100 and sweeps of 108,
                // 180 and 72 degrees, starting at 0, 108 and 288.
                double dSweep = item.ItemPer / dTotal * 360;
                Path pSlice = new Path();
                pSlice.Fill = brush;
                // A slice covering the whole circle would start and end its arc at the same point
                // and draw nothing, so it is drawn as a full ellipse instead; the 0.01 margin
                // absorbs rounding.
                if (dSweep >= 359.99)
                {
                    pSlice.Data = new EllipseGeometry { Center = center, RadiusX = dRadius, RadiusY = dRadius };
                }
                else
                {
                    PathFigure figure = new PathFigure { StartPoint = center, IsClosed = true };
                    figure.Segments.Add(new LineSegment { Point = GetArcPoint(center, dRadius, dStart) });
                    // IsLargeArc is set only for sweeps above 180 degrees; at exactly 180 either
                    // arc is a half circle.
                    figure.Segments.Add(new ArcSegment
                    {
                        Point = GetArcPoint(center, dRadius, dStart + dSweep),
                        Size = new Size(dRadius, dRadius),
                        IsLargeArc = dSweep > 180,
                        SweepDirection = SweepDirection.Clockwise
                    });
                    PathGeometry geometry = new PathGeometry();
                    geometry.Figures.Add(figure);
                    pSlice.Data = geometry;
                }
                PieCanvas.Children.Add(pSlice);
                dStart += dSweep;
            }
        }

        /// <summary>
        /// 圆上的点，角度从正上方起顺时针计
        /// </summary>
        private static Point GetArcPoint(Point center, double dRadius, double dAngle)
        {
            double dRad = dAngle * Math.PI / 180;
            // Screen y grows downward, so an angle of 0 gives (cx, cy - r) at the top and 90 gives
            // (cx + r, cy) on the right.
            return new Point(center.X + dRadius * Math.Sin(dRad), center.Y - dRadius * Math.Cos(dRad));
        }
    }
}
