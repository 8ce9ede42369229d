/*
 * Draws a chart's value scale: grid lines, horizontal scale lines and right-aligned value labels,
 * all added to the panel through AddFrameItem. Draw is the entry point. It sizes the panel below a
 * 25-pixel title band, then calls DrawGridLine and DrawAxis, and DrawAxis picks a drawer from
 * Location and Orientation. The value range lives in MaxMinValue and the cell count in
 * ShowCellCount; SetCellUnit turns them into CellValueUnit (value per cell) and CellScaleUnit
 * (pixels per cell), which DrawVLKAxis reads to place its lines and labels. Label text depends on
 * LineType, m_nTechType, nUnit and nDecimal, which the Set methods change, and on m_nConsult, a
 * reference value that centres the scale when it is not NaN. GetLeftMargin repeats the label text
 * logic to find how wide the widest label is.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.View;

namespace ALNOVIK.Garvilix.Common.Graphics.Axis
{
    /// <summary>
    /// 坐标刻度画线
    /// </summary>
    public class GarvilixAxis : GarvilixPanel
    {
        /// <summary>
        /// Pixels per cell along the axis, set by SetCellUnit or RenderOriented; DrawVLKAxis uses
        /// it as the y step between scale lines and labels.
        /// </summary>
        private double CellScaleUnit;
        /// <summary>
        /// Value per cell. SetCellUnit sets it to the range divided by ShowCellCount, and the
        /// reference branch of both label loops overwrites it with a half-range unit.
        /// </summary>
        private double CellValueUnit;
        /// <summary>
        /// Reference value stored by Draw. NaN means there is none; any other value switches the
        /// labels to the reference-centred layout when LineType is CZZ_TOHIGH_HISEQUALLOW.
        /// </summary>
        public double m_nConsult;
        /// <summary>
        /// Compared against GarvilixEnumType.LineType values cast to int to choose how labels are
        /// formatted.
        /// </summary>
        public int LineType = 0;
        /// <summary>
        /// Orientation chooses between width and height for the cell size, and between the grid
        /// line drawers; the default is None.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
       DependencyProperty.Register("Orientation",
                                   typeof(AxisOrientation),
                                   typeof(GarvilixAxis),
                                   new PropertyMetadata(AxisOrientation.None, OnOrientationPropertyChanged));

        /// <summary>
        /// 属性改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnOrientationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The static callback only casts and forwards to the instance virtual, so a subclass
            // can react by overriding it; Location, ShowCellCount and MaxMinValue follow the same
            // pattern.
            GarvilixAxis control = (GarvilixAxis)d;
            AxisOrientation oldvalue = (AxisOrientation)e.OldValue;
            AxisOrientation newvalue = (AxisOrientation)e.NewValue;
            control.OnOrientationPropertyChanged(oldvalue, newvalue);
        }

        /// <summary>
        /// For Internal Usage only.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnOrientationPropertyChanged(AxisOrientation oldValue, AxisOrientation newValue)
        {

            // The event is raised with the old and new values, and only when a handler is
            // attached.
            if (OrientationChanged != null)
            {
                OrientationChanged(this, new RoutedPropertyChangedEventArgs<AxisOrientation>(oldValue, newValue));
            }
        }

        public event RoutedPropertyChangedEventHandler<AxisOrientation> OrientationChanged;

        public AxisOrientation Orientation
        {
            get { return (AxisOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Location picks which axis drawer DrawAxis runs; Auto lets Orientation decide.
        /// </summary>
        public static readonly DependencyProperty LocationProperty =
   DependencyProperty.Register("Location",
                               typeof(AxisLocation),
                               typeof(GarvilixAxis),
                               new PropertyMetadata(AxisLocation.Auto, OnLocationPropertyChanged));

        /// <summary>
        /// 属性改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnLocationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GarvilixAxis control = (GarvilixAxis)d;
            AxisLocation oldvalue = (AxisLocation)e.OldValue;
            AxisLocation newvalue = (AxisLocation)e.NewValue;
            control.OnLocationPropertyChanged(oldvalue, newvalue);
        }

        /// <summary>
        /// For Internal Usage only.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnLocationPropertyChanged(AxisLocation oldValue, AxisLocation newValue)
        {

            if (LocationChanged != null)
            {
                LocationChanged(this, new RoutedPropertyChangedEventArgs<AxisLocation>(oldValue, newValue));
            }
        }

        public event RoutedPropertyChangedEventHandler<AxisLocation> LocationChanged;

        public AxisLocation Location
        {
            get { return (AxisLocation)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        /// <summary>
        /// 刻度格式化方式:0 默认 1 仅末位刻度 2 数值特殊 3 仅首冒位刻度
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _index = -1;

        /// <summary>
        /// Number of cells the scale is split into; N cells give N + 1 lines and N + 1 labels. The
        /// default is 2.
        /// </summary>
        public static readonly DependencyProperty ShowCellCountProperty = DependencyProperty.Register("ShowCellCount",
                                                                                               typeof(int),
                                                                                               typeof(GarvilixAxis),
                                                                                               new PropertyMetadata(2, OnShowCellCountPropertyChanged));

        /// <summary>
        /// 属性改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnShowCellCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GarvilixAxis control = (GarvilixAxis)d;
            int oldvalue = (int)e.OldValue;
            int newvalue = (int)e.NewValue;
            control.OnShowCellCountPropertyChanged(oldvalue, newvalue);
        }

        /// <summary>
        /// For Internal Usage only.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnShowCellCountPropertyChanged(int oldValue, int newValue)
        {

            if (ShowCellCountChanged != null)
            {
                ShowCellCountChanged(this, new RoutedPropertyChangedEventArgs<int>(oldValue, newValue));
            }
        }

        public event RoutedPropertyChangedEventHandler<int> ShowCellCountChanged;

        public int ShowCellCount
        {
            get { return (int)GetValue(ShowCellCountProperty); }
            set { SetValue(ShowCellCountProperty, value); }
        }

        /// <summary>
        /// Recomputes both cell units from the current range, size and ShowCellCount. Example:
        /// MaxValue 120, MinValue 20, ShowCellCount 4 and Height 300 with Y orientation give
        /// CellValueUnit 25 and CellScaleUnit 75. A count of 0 gives infinity or NaN rather than an
        /// exception, because the divisions are done in double.
        /// </summary>
        public void SetCellUnit()
        {
            CellValueUnit = (MaxMinValue.MaxValue - MaxMinValue.MinValue) / ShowCellCount;

            if (Orientation == AxisOrientation.Y)
            {
                CellScaleUnit = Height / ShowCellCount;
            }
            else if (Orientation == AxisOrientation.X)
            {
                CellScaleUnit = Width / ShowCellCount;
            }
            else
            {
                // Any orientation other than X, including None, uses the height.
                CellScaleUnit = Height / ShowCellCount;
            }
        }

        /// <summary>
        /// The default AxisValue in this metadata is one instance, shared by every axis that leaves
        /// the property unset.
        /// </summary>
        public static readonly DependencyProperty MaxMinValueProperty = DependencyProperty.Register("MaxMinValue",
                                                                                       typeof(AxisValue),
                                                                                       typeof(GarvilixAxis),
                                                                                       new PropertyMetadata(new AxisValue(), OnMaxMinValuePropertyChanged));

        /// <summary>
        /// 属性改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnMaxMinValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GarvilixAxis control = (GarvilixAxis)d;
            AxisValue oldvalue = (AxisValue)e.OldValue;
            AxisValue newvalue = (AxisValue)e.NewValue;
            control.OnMaxMinValuePropertyChanged(oldvalue, newvalue);
        }

        /// <summary>
        /// For Internal Usage only.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnMaxMinValuePropertyChanged(AxisValue oldValue, AxisValue newValue)
        {
            // Cell units are recomputed before handlers run, so handlers see units that match the
            // new range.
            SetCellUnit();
            if (MaxMinValueChanged != null)
            {
                MaxMinValueChanged(this, new RoutedPropertyChangedEventArgs<AxisValue>(oldValue, newValue));
            }
        }

        public event RoutedPropertyChangedEventHandler<AxisValue> MaxMinValueChanged;

        /// <summary>
        /// MaxMinValue reads and writes this field, not MaxMinValueProperty, so assigning it does
        /// not run SetCellUnit or raise MaxMinValueChanged; DrawVLKAxis calls SetCellUnit itself
        /// for that reason.
        /// </summary>
        private AxisValue _maxMinValue = new AxisValue();
        public AxisValue MaxMinValue
        {
            get { return _maxMinValue; }
            set { _maxMinValue = value; }
        }

        /// <summary>
        /// Checked by Draw and again inside DrawGridLine; false skips every grid line.
        /// </summary>
        public bool IsShowGridLine
        {
            get { return this.bShowGridLine; }
            set { this.bShowGridLine = value; }
        }
        private bool bShowGridLine = true;

        public bool IsShowAxis
        {
            get { return this.bShowAxis; }
            set { this.bShowAxis = value; }
        }
        private bool bShowAxis = true;

        /// <summary>
        /// MeasureOverride.
        /// </summary>
        /// <param name="availableSize">Size.</param>
        /// <returns>Value.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Each layout measure pass goes through RenderAxis before the base panel measures its
            // children.
            RenderAxis(availableSize);

            return base.MeasureOverride(availableSize);
        }

        private void RenderAxis(Size availableSize)
        {
            if (this.Orientation == AxisOrientation.X)
            {
                var v = this.Location;
            }
        }

        /// <summary>
        /// 坐标系刻度和线
        /// </summary>
        /// <param name="availableSize"></param>
        protected void Render(Size availableSize)
        {
            RenderOriented(availableSize);

        }

        /// <summary>
        /// 主程序界面绘图
        /// </summary>
        private void RenderOriented(Size availableSize)
        {
            // Unlike SetCellUnit, every orientation other than Y uses the width here, and
            // CellValueUnit is left unchanged.
            if (Orientation == AxisOrientation.Y)
            {
                CellScaleUnit = Height / ShowCellCount;
            }
            else
            {
                CellScaleUnit = Width / ShowCellCount;
            }
        }

        /// <summary>
        /// X position where grid and scale lines begin; the space to its left holds the value
        /// labels, each nLeft - 10 wide. SetLeftMargin changes it.
        /// </summary>
        private double nLeft = 50;
        /// <summary>
        /// Height of the title band. Draw subtracts it from the panel height and adds it to the top
        /// margin, and vertical grid lines for Y orientation start at this y.
        /// </summary>
        private double nTitle = 25;
        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="nWith">列表宽度</param>
        /// <param name="nHeight">列表高度</param>
        /// <param name="nMarginTop">距顶端高度</param>
        public void Draw(double nWith, double nHeight, double nMarginTop, double nConsult)
        {
            // Stored before drawing because the label loop in DrawVLKAxis reads the reference
            // value only through m_nConsult.
            m_nConsult = nConsult;

            this.Width = nWith;
            // Example: nHeight 325 gives a 300-pixel panel, which the margin set below moves down
            // by nMarginTop + 25.
            this.Height = nHeight - nTitle;

            ClearValueItems();
            ClearFrameItems();
            if (IsShowGridLine)
            {
                DrawGridLine();
            }
            if (IsShowAxis)
            {
                DrawAxis();
            }


            this.Margin = new Thickness(0, nMarginTop + nTitle, 0, 0);

            Background = new SolidColorBrush(GarvilixColors.DrawPanelBackground);
        }

        /// <summary>
        /// Y orientation draws vertical lines from the title band down; every other orientation
        /// draws the same lines from the top edge.
        /// </summary>
        private void DrawGridLine()
        {
            if (!IsShowGridLine)
            {
                return;
            }

            if (this.Orientation == AxisOrientation.Y)
            {
                DrawVGridLine();
            }
            else
            {
                DrawXGridLine();
            }
        }

        private void DrawVGridLine()
        {
            // Spaces ShowCellCount + 1 vertical lines across the width right of nLeft. Example:
            // Width 450, nLeft 50 and ShowCellCount 4 give nUnit 100 and lines at x 50, 150, 250,
            // 350 and 450.
            double nUnit = (Width - nLeft) / ShowCellCount;

            for (int i = 0; i <= ShowCellCount; i++)
            {
                Point p1 = new Point(nLeft + i * nUnit, nTitle);
                Point p2 = new Point(nLeft + i * nUnit, Height);

                Line line;
                if ((i > 0) && (i < ShowCellCount))
                {
                    line = new Line()
                    {
                        X1 = p1.X,
                        Y1 = p1.Y,
                        X2 = p2.X,
                        Y2 = p2.Y,
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    };
                }
                else
                {
                    line = new Line()
                    {
                        X1 = p1.X,
                        Y1 = p1.Y,
                        X2 = p2.X,
                        Y2 = p2.Y,
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    };
                }
                AddFrameItem(line);
            }
        }

        private void DrawXGridLine()
        {
            // Same spacing as DrawVGridLine, but these lines start at y 0 instead of below the
            // title band.
            double nUnit = (Width - nLeft) / ShowCellCount;

            for (int i = 0; i <= ShowCellCount; i++)
            {
                Point p1 = new Point(nLeft + i * nUnit, 0);
                Point p2 = new Point(nLeft + i * nUnit, Height);

                Line line;
                if ((i > 0) && (i < ShowCellCount))
                {
                    line = new Line()
                    {
                        X1 = p1.X,
                        Y1 = p1.Y,
                        X2 = p2.X,
                        Y2 = p2.Y,
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    };
                }
                else
                {
                    line = new Line()
                    {
                        X1 = p1.X,
                        Y1 = p1.Y,
                        X2 = p2.X,
                        Y2 = p2.Y,
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    };
                }
                AddFrameItem(line);
            }
        }

        private void DrawAxis()
        {
            if (!IsShowAxis)
            {
                return;
            }

            // Auto draws the bottom axis for X and the left axis for any other orientation; a
            // Location not listed here draws nothing.
            switch (this.Location)
            {
                case AxisLocation.Auto:
                    {
                        if (this.Orientation == AxisOrientation.X)
                        {
                            DrawHBAxis();
                        }
                        else
                        {
                            DrawVLKAxis();
                        }
                        break;
                    }
                case AxisLocation.Left:
                    {
                        DrawVLKAxis();
                        break;
                    }
                case AxisLocation.Right:
                    {
                        DrawVRKAxis();
                        break;
                    }
                case AxisLocation.Bottom:
                    {
                        DrawHBAxis();
                        break;
                    }
                case AxisLocation.Top:
                    {
                        DrawHTAxis();
                        break;
                    }
                default:
                    break;
            }
        }

        private void DrawVLKAxis()
        {
            // Refreshes both cell units so line and label positions match the current range and
            // size, since assigning MaxMinValue does not do this.
            SetCellUnit();
            for (int i = 0; i <= ShowCellCount; i++)
            {
                // Scale line i lies at y = i * CellScaleUnit and runs from nLeft to the right
                // edge; with Height 300 and 4 cells the lines sit at 0, 75, 150, 225 and 300.
                Point p1 = new Point(nLeft, i * CellScaleUnit);
                Point p2 = new Point(Width, i * CellScaleUnit);

                Line line;
                if ((i > 0) && (i < ShowCellCount))
                {
                    line = new Line()
                    {
                        X1 = p1.X,
                        Y1 = p1.Y,
                        X2 = p2.X,
                        Y2 = p2.Y,
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    };
                }
                else
                {
                    line = new Line()
                    {
                        X1 = p1.X,
                        Y1 = p1.Y,
                        X2 = p2.X,
                        Y2 = p2.Y,
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    };
                }
                AddFrameItem(line);
            }

            TextBlock Tb;
            string strText = String.Empty;
            float nValue;
            int nUnit = 1;
            // The larger bound becomes the top label value, and labels then step down by
            // CellValueUnit per row.
            double nRange = Math.Max(MaxMinValue.MaxValue, MaxMinValue.MinValue);
            for (int i = 0; i <= ShowCellCount; i++)
            {
                Tb = new TextBlock();
                // Each label starts in the neutral colour; the reference branch overrides it for
                // rows above and below the reference.
                Tb.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);

                if (!double.IsNaN(m_nConsult))//如果有参照值
                {
                    switch (LineType)
                    {
                        case (int)GarvilixEnumType.LineType.CZZ_TOHIGH_HISEQUALLOW:
                            {
                                // Reference mode centres the scale on m_nConsult, with half the
                                // cells above it and half below, sized by whichever bound lies
                                // farther away. Example: reference 10, MaxValue 12, MinValue 9 and
                                // 4 cells give nRange 2 and a unit of 1, so the labels read 12,
                                // 11, 10, 9, 8.
                                nRange = Math.Max(Math.Abs(m_nConsult - MaxMinValue.MaxValue), Math.Abs(m_nConsult - MaxMinValue.MinValue));
                                // ShowCellCount / 2 is integer division, so odd counts round down:
                                // 5 cells put the reference on row 2, leaving 2 rows above it and
                                // 3 below.
                                CellValueUnit = nRange / (ShowCellCount / 2);
                                if (i < ShowCellCount / 2)//涨幅
                                {
                                    nValue = (float)(m_nConsult + CellValueUnit * (ShowCellCount / 2 - i));
                                    strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);
                                    Tb.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                                    if (i == 0)
                                    {
                                        // The symmetric bounds are written back into MaxMinValue,
                                        // so later reads see the widened range; in the example
                                        // MaxValue stays 12 and MinValue becomes 10 + 1 * (2 - 4)
                                        // = 8.
                                        MaxMinValue.MaxValue = m_nConsult + CellValueUnit * (ShowCellCount / 2 - i);
                                    }
                                }
                                else if (i > ShowCellCount / 2)//跌幅
                                {
                                    nValue = (float)(m_nConsult - CellValueUnit * (i - ShowCellCount / 2));
                                    strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);
                                    Tb.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                                    if (i == ShowCellCount)
                                    {
                                        MaxMinValue.MinValue = m_nConsult + CellValueUnit * (ShowCellCount / 2 - i);
                                    }
                                }
                                else
                                {
                                    // The middle row shows the reference through ToString, not
                                    // through LongToString with nDecimal.
                                    strText = m_nConsult.ToString();
                                    Tb.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                                }
                                break;
                            }
                    }
                }
                else
                {
                    // Without a reference, values run down from the top bound; a top of 120 and a
                    // unit of 25 give 120, 95, 70, 45 and 20.
                    nValue = (float)(nRange - i * CellValueUnit);
                    switch (LineType)
                    {
                        case (int)GarvilixEnumType.LineType.CZZ_FUND_INDEX://万亿单位
                            {
                                // Values above 10^8 get the 亿 suffix and values above 10^4 get 万,
                                // each passed to LongToString with that power of ten and 2;
                                // smaller values are passed with 1 and 0.
                                if (nValue > 100000000)
                                {
                                    strText = CZZSystem.LongToString((float)nValue, 0, 100000000, 2);
                                    strText = strText + "亿";
                                }
                                else if (nValue > 10000)
                                {
                                    strText = CZZSystem.LongToString((float)nValue, 0, 10000, 2);
                                    strText = strText + "万";
                                }
                                else strText = CZZSystem.LongToString((float)nValue, 0, 1, 0);

                                // In this format the top and bottom labels are left blank.
                                if ((i == 0) || (i == ShowCellCount))
                                {
                                    strText = String.Empty;
                                }
                                break;
                            }
                        case (int)GarvilixEnumType.LineType.CZZ_STANDARD:
                            {
                                // Under the standard line type, only the INDICATOR_CJE tech type
                                // gets the 亿/万 format; any other tech type uses the configured
                                // unit and decimals.
                                switch (m_nTechType)
                                {
                                    case (int)GarvilixEnumType.TechType.INDICATOR_CJE:
                                        {
                                            if (nValue > 100000000)
                                            {
                                                strText = CZZSystem.LongToString((float)nValue, 0, 100000000, 2);
                                                strText = strText + "亿";
                                            }
                                            else if (nValue > 10000)
                                            {
                                                strText = CZZSystem.LongToString((float)nValue, 0, 10000, 2);
                                                strText = strText + "万";
                                            }
                                            else strText = CZZSystem.LongToString((float)nValue, 0, 1, 0);

                                            if ((i == 0) || (i == ShowCellCount))
                                            {
                                                strText = String.Empty;
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            // The local nUnit hides the field here; this.nUnit is
                                            // the field, used as an exponent, so a field value of
                                            // 2 passes 100.
                                            nUnit = (int)Math.Pow(10, this.nUnit);
                                            strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);//万单位;
                                            break;
                                        }
                                }
                                break;
                            }
                        case (int)GarvilixEnumType.LineType.CZZ_NORMALLINE:
                            {
                                nUnit = (int)Math.Pow(10, this.nUnit);
                                strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);//万单位;
                                break;
                            }
                    }
                }
                Tb.Text = strText;
                Tb.HorizontalAlignment = HorizontalAlignment.Center;
                Tb.VerticalAlignment = VerticalAlignment.Center;
                // Labels fill the left margin less 10 pixels and are right-aligned against the
                // scale lines.
                Tb.Width = nLeft - 10;
                Tb.TextAlignment = TextAlignment.Right;
                Tb.FontSize = 20;

                // Measured with unlimited space so that its height can be used to offset the label
                // from its line.
                Tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                double nTop;
                // The first label hangs below its line, the last sits fully above its line, and
                // the rest are centred on theirs, so the end labels stay inside the panel.
                if (i == 0)
                {
                    nTop = CellScaleUnit * i;
                    Tb.Margin = new Thickness(5, nTop, 5, 0);
                }
                else if (i == ShowCellCount)
                {
                    nTop = CellScaleUnit * i;
                    Tb.Margin = new Thickness(5, nTop - Tb.ActualHeight, 5, 0);
                }
                else
                {
                    nTop = CellScaleUnit * i;
                    Tb.Margin = new Thickness(5, nTop - Tb.ActualHeight / 2, 5, 0);
                }

                AddFrameItem(Tb);
            }
        }

        private void DrawVRKAxis()
        {
        }

        private void DrawHTAxis()
        {

        }

        private void DrawHBAxis()
        {

        }

        #region 外部接口函数
        /// <summary>
        /// 得到图形左边宽度
        /// </summary>
        /// <returns></returns>
        public double GetLeftMargin()
        {
            // Builds the same label texts as DrawVLKAxis at font size 20 and returns the widest
            // measured width. Unlike DrawVLKAxis, it keeps the end labels and sets no colours.
            double nMargin = 0;
            TextBlock Tb;
            string strText = String.Empty;
            float nValue;
            int nUnit = 1;
            // Like DrawVLKAxis, this reads the shared range and, in reference mode, overwrites
            // CellValueUnit.
            double nRange = Math.Max(MaxMinValue.MaxValue, MaxMinValue.MinValue);
            for (int i = 0; i <= ShowCellCount; i++)
            {
                // Fallback text for any LineType that the switches below do not handle.
                strText = (nRange - i * CellValueUnit).ToString();
                Tb = new TextBlock();
                if (!double.IsNaN(m_nConsult))//如果有参照值
                {
                    switch (LineType)
                    {
                        case (int)GarvilixEnumType.LineType.CZZ_TOHIGH_HISEQUALLOW:
                            {
                                nRange = Math.Max(Math.Abs(m_nConsult - MaxMinValue.MaxValue), Math.Abs(m_nConsult - MaxMinValue.MinValue));
                                CellValueUnit = nRange / (ShowCellCount / 2);
                                if (i < ShowCellCount / 2)//涨幅
                                {
                                    nValue = (float)(m_nConsult + CellValueUnit * (ShowCellCount / 2 - i));
                                    strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);
                                }
                                else if (i > ShowCellCount / 2)//跌幅
                                {
                                    nValue = (float)(m_nConsult - CellValueUnit * (i - ShowCellCount / 2));
                                    strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);
                                }
                                else
                                {
                                    strText = m_nConsult.ToString();
                                }
                                break;
                            }
                    }
                }
                else
                {
                    nValue = (float)(nRange - i * CellValueUnit);
                    switch (LineType)
                    {
                        case (int)GarvilixEnumType.LineType.CZZ_FUND_INDEX://万亿单位
                            {
                                if (nValue > 100000000)
                                {
                                    strText = CZZSystem.LongToString((float)nValue, 0, 100000000, 2);
                                    strText = strText + "亿";
                                }
                                else if (nValue > 10000)
                                {
                                    strText = CZZSystem.LongToString((float)nValue, 0, 10000, 2);
                                    strText = strText + "万";
                                }
                                else strText = CZZSystem.LongToString((float)nValue, 0, 1, 0);

                                break;
                            }
                        case (int)GarvilixEnumType.LineType.CZZ_STANDARD:
                            {
                                switch (m_nTechType)
                                {
                                    case (int)GarvilixEnumType.TechType.INDICATOR_CJE:
                                        {
                                            if (nValue > 100000000)
                                            {
                                                strText = CZZSystem.LongToString((float)nValue, 0, 100000000, 2);
                                                strText = strText + "亿";
                                            }
                                            else if (nValue > 10000)
                                            {
                                                strText = CZZSystem.LongToString((float)nValue, 0, 10000, 2);
                                                strText = strText + "万";
                                            }
                                            else strText = CZZSystem.LongToString((float)nValue, 0, 1, 0);

                                            break;
                                        }
                                    default:
                                        {
                                            nUnit = (int)Math.Pow(10, this.nUnit);
                                            strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);//万单位;
                                            break;
                                        }
                                }
                                break;
                            }
                        case (int)GarvilixEnumType.LineType.CZZ_NORMALLINE:
                            {
                                nUnit = (int)Math.Pow(10, this.nUnit);
                                strText = CZZSystem.LongToString((float)nValue, 0, nUnit, nDecimal);//万单位;
                                break;
                            }
                    }
                }
                Tb.Text = strText;
                Tb.FontSize = 20;
                Tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                // Keeps the widest label seen so far; the result is 0 if no label measures wider.
                if (Tb.ActualWidth > nMargin)
                {
                    nMargin = Tb.ActualWidth;
                }

            }
            return nMargin;
        }

        public void SetLeftMargin(double nWith)
        {
            // Moves where grid and scale lines start and sets the label width to nWith - 10; the
            // change shows on the next Draw.
            this.nLeft = nWith;
        }
        /// <param name="ndecimal">小数位</param>
        /// <param name="nunit">0 元；1 十；2 万/百万；3 千万 4 亿/十亿 5 万亿</param>
        public void SetDivide(int ndecimal, int nunit)
        {
            // Only stored here; the labels pick up the new values on the next Draw or
            // GetLeftMargin call.
            this.nDecimal = ndecimal;
            this.nUnit = nunit;
        }
        /// <summary>
        /// Decimal places and unit exponent used by label formatting; both default to 2.
        /// </summary>
        public int nDecimal = 2;
        public int nUnit = 2;
        public void SetLineType(int nType)
        {
            this.LineType = nType;
        }
        /// <summary>
        /// Defaults to INDICATOR_CJE, so the standard line type uses the 亿/万 format unless
        /// SetTechType changes it.
        /// </summary>
        public int m_nTechType = (int)GarvilixEnumType.TechType.INDICATOR_CJE;
        public void SetTechType(int nType)
        {
            m_nTechType = nType;
        }

        #endregion

    }
}
