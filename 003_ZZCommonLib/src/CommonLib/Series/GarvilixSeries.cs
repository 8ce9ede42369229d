/*
 * Turns intraday price, average-price, volume and session-time arrays, or daily candlestick
 * records with indicator curves, into WinRT XAML shapes and text blocks added to a GarvilixDraw
 * panel. Draw first lays out one horizontal slot per visible point in ItemSource
 * (AutoSetRecalAxisScalePos) and builds per-position time labels (AutoSetTimePos), then either
 * hands off to SeriesDenfine or dispatches on LineType to the line, volume, time-axis, candle or
 * indicator drawers. Every drawer maps values to Y from ValueAxis.MaxMinValue and ScaleRect and
 * takes X from ItemSource, so the layout must be rebuilt before drawing whenever the window or
 * size changes. The crosshair methods reuse the same slots and swap out one stored line, panel or
 * grid per call. Paging and zoom methods shift the K-line window fields, which the next layout
 * call reads.
 */
using System;
using System.Collections.ObjectModel;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Graphics.Analaysis;
using ALNOVIK.Garvilix.Common.Graphics.Axis;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;


namespace ALNOVIK.Garvilix.Common.Graphics.Series
{
    /// <summary>
    /// One series on a chart pane; its public fields are set directly by callers, and most drawing
    /// methods remove the element they created last time before adding a new one.
    /// </summary>
    public class GarvilixSeries
    {
        public string Title;
        public int LimitMaxShowCount = 1000;
        /// <summary>
        /// Caps the loops in the intraday drawers and the intraday hit test; in zoom mode the
        /// K-line layout copies it into m_nHoriCellNum, and CanZoomInOut raises or lowers it.
        /// </summary>
        public int VacteShowCount = 1000;

        /// <summary>
        /// Starts as double.NaN; when set to a number, both DrawLine overloads scale the Y axis
        /// symmetrically around it, and DrawFSPriceCurrentData uses it as the base for change and
        /// percent figures.
        /// </summary>
        public double NaN = double.NaN;

        public double LimitMinScaleUnit = 1;
        public double VacteScaleUnit = 1;

        public double ValueUnit = 1;

        /// <summary>
        /// When non-null, Draw passes the whole drawing step to this object instead of using the
        /// LineType switch below.
        /// </summary>
        public GarvilixSeriesDenfine SeriesDenfine;
        /// <summary>
        /// Supplies MaxMinValue for every value-to-Y mapping; GetValueAxis replaces it with an axis
        /// taken from the draw panel.
        /// </summary>
        public GarvilixAxis ValueAxis;
        public GarvilixAxis RangeAxis;

        /// <summary>
        /// Plot area in panel coordinates; it starts empty and most drawers return without drawing
        /// until it is set.
        /// </summary>
        public Rect ScaleRect = Rect.Empty;
        /// <summary>
        /// Number of intraday positions laid out by Draw, the length of pTimePos, and the upper
        /// clamp for the crosshair slot.
        /// </summary>
        public int ShowCount;

        public double XRange = 3;
        public double YRange = 5;

        /// <summary>
        /// Chooses the drawing branch: 0 price and average lines, 2 volume bars, 3 time-axis
        /// labels, 4 candles with curves, 5 indicator panel.
        /// </summary>
        public int LineType;
        public int ValueIndex;

        //分时数据.数据暂时保存在这里
        public double[] pPriceValue;
        /// <summary>
        /// Indexed by the same position as ItemSource; the line drawers skip entries equal to 0 or
        /// Int32.MaxValue.
        /// </summary>
        public double[] pAvePriceValue;
        public long[] pVolume;
        public string[] pTime;
        /// <summary>
        /// Filled by AutoSetTimePos with ShowCount labels and read by the intraday crosshair
        /// readout at the hovered slot.
        /// </summary>
        string[] pTimePos; //用于解决第二天开始时间的时间坐标显示问题

        //K线数据
        public StockCompDayData[] pKData;

        /// <summary>
        /// Indicator parameters; GetMaxParam takes their largest value when working out how many
        /// extra bars a calculation needs.
        /// </summary>
        public int[] m_pParamValue;
        /// <summary>
        /// Parallel arrays: one name, one value array and one colour index per curve, with each
        /// value array indexed by absolute K-line position, not by slot.
        /// </summary>
        public string[] m_strCurvesName;
        public int[][] m_ppCurveValue;
        public int[] m_pColorValue;

        /// <summary>
        /// The visible K-line window is the half-open range [m_nDrawKStartPos, m_nDrawKEndPos) of
        /// pKData.
        /// </summary>
        public int m_nDrawKStartPos;
        public int m_nDrawKEndPos;

        /// <summary>
        /// Passed as the end bound to the K-line crosshair readouts; positions at or beyond it show
        /// no value.
        /// </summary>
        public int m_nKLineCurrentPos;

        /// <summary>
        /// Selects the indicator branch in Draw and the number format in DrawKLineCurrentData; the
        /// value 22 adds volume bars and large-number suffixes.
        /// </summary>
        public int m_nTechType = 22;
        /// <summary>
        /// nDecimal is the number of decimals shown; nUnit is an exponent, so prices are divided by
        /// 10 to the power nUnit (2 gives 100).
        /// </summary>
        public int nDecimal = 2;
        public int nUnit = 2;
        /// <summary>
        /// Left margin reserved for the value axis; the first slot starts at ScaleRect.Left + nLeft
        /// + 1, and SetLeftMargin keeps it in step with the axis.
        /// </summary>
        double nLeft = 50;
        /// <summary>
        /// Height reserved at the top of ScaleRect for titles and readouts; vertical scaling uses
        /// ScaleRect.Height - nTitle.
        /// </summary>
        double nTitle = 25;

        /// <summary>
        /// Number of candle slots that fit the window after width clamping; it bounds every K-line
        /// drawing loop and sets the page size for forward and backward moves.
        /// </summary>
        int m_nHoriCellNum;

        /// <summary>
        /// Once true, the K-line layout anchors the window end at pKData.Length and takes its width
        /// from VacteShowCount instead of the stored start and end.
        /// </summary>
        public bool m_bIsZoomInOut;

        /// <summary>
        /// Candle width is clamped to [MinKLineWidth, MaxKLineWidth]; KLineWidth is recomputed on
        /// every K-line layout.
        /// </summary>
        double MaxKLineWidth = 100;
        double MinKLineWidth = 1;
        double KLineWidth = 15;

        /// <summary>
        /// Slot count used when the stored window is empty or inverted.
        /// </summary>
        private int NormalShowCount = 82;
        /// <summary>
        /// Fraction of the visible slot count added or removed per zoom step; with 100 slots a step
        /// is 20 bars.
        /// </summary>
        private double nZoomInOutPer = 0.2;

        #region 图形绘制区域
        /// <summary>
        /// Indicator name button; DrawTeahType removes the previous instance before adding a new
        /// one, so repeated draws do not stack buttons.
        /// </summary>
        private TextButton pKQuotaImageButton;
        #endregion

        #region 控荷
        /// <summary>
        /// Each of these holds the element added last so that the next call can remove it from the
        /// panel first. m_pStackPanel is shared by DrawTime and the crosshair readouts, so
        /// whichever of them runs last replaces the other's panel.
        /// </summary>
        private Line m_pPricelineDown = null;
        private StackPanel m_pStackPanel = null;
        private Grid m_pGrid = null;
        #endregion

        #region 数据相关
        /// <summary>
        /// One entry per visible slot, with index 0 as the leftmost: PointValue is the slot's
        /// centre X, and in K-line modes BeginValue and width give its left edge and width.
        /// </summary>
        ObservableCollection<SeriesItem> ItemSource = new ObservableCollection<SeriesItem>();

        #endregion

        #region 种种绘制函数
        public GarvilixSeries()
        {
            // Creates the two axes so the drawers and setters find a non-null ValueAxis before any
            // axis is fetched from a panel.
            IniData();
        }

        /// <summary>
        /// Resets the axes to new empty ones and drops the intraday arrays; K-line data and curve
        /// arrays are left as they are.
        /// </summary>
        public void IniData()
        {
            ValueAxis = new GarvilixAxis();
            RangeAxis = new GarvilixAxis();

            pPriceValue = null;
            pAvePriceValue = null;
            pVolume = null;
        }

        public GarvilixAxis GetValueAxis(int index, GarvilixDraw pDc)
        {
            // Replaces the stored axis with the one at index in the panel's list; because of the
            // as-cast, an entry of another type leaves ValueAxis null, and the drawers that test
            // for null then skip drawing.
            ValueAxis = pDc.AxisValueList[index] as GarvilixAxis;
            return ValueAxis;
        }

        public GarvilixAxis GetTimeAxis(int index, GarvilixDraw pDc)
        {
            // Same as GetValueAxis, but for the time axis list, storing the result in RangeAxis.
            RangeAxis = pDc.AxisTimeList[index] as GarvilixAxis;
            return RangeAxis;
        }

        //画框架
        public void DrawGridFrame(GarvilixDraw pDc)
        {
            // Sizes the value axis to the current plot rectangle, then registers the axis with the
            // panel as a frame item.
            this.Draw(ScaleRect.Width, ScaleRect.Height, ScaleRect.Y);
            pDc.AddFrameItem(ValueAxis);
        }

        /// <summary>
        /// The order matters: the slot layout and time labels must exist before any drawer reads
        /// ItemSource or pTimePos.
        /// </summary>
        public void Draw(GarvilixDraw pDc)
        {
            // ShowCount is the point count for intraday types; in LineType 4 and 5 the argument is
            // not used and the window fields decide the layout.
            AutoSetRecalAxisScalePos(ShowCount);
            AutoSetTimePos();
            if (SeriesDenfine == null)
            {
                this.Draw(pDc, LineType);
                return;
            }
            SeriesDenfine.Draw(pDc, this);
        }

        /// <summary>
        /// Dispatches on LineType; types 1 and any value above 5 draw nothing.
        /// </summary>
        private void Draw(GarvilixDraw pDc, int type)
        {
            switch (type)
            {
                case 0:
                    // Each array is drawn only when present and non-empty, so the price line can
                    // appear without the average line.
                    if (pPriceValue != null && pPriceValue.Length >= 1)
                    {
                        DrawLine(pDc, pPriceValue, 0);
                    }
                    if (pAvePriceValue != null && pAvePriceValue.Length >= 1)
                    {
                        DrawLine(pDc, pAvePriceValue, 1);
                    }
                    break;
                case 2:
                    if (pPriceValue != null && pPriceValue.Length >= 1 && pVolume != null && pVolume.Length >= 1)
                    {
                        DrawGridVolume(pDc, pVolume, pPriceValue, 1);
                    }
                    break;
                case 3:
                    if (pTime != null && pTime.Length >= 1)
                    {
                        DrawTime(pDc, pTime);
                    }
                    break;
                case 4:
                    // Candles come first so the curves, drawn over the same window, sit on top of
                    // them.
                    DrawKLine(pDc, m_nDrawKStartPos, m_nDrawKEndPos);
                    for (int i = 0; i < m_strCurvesName.Length; i++)
                    {
                        DrawLine(pDc, m_ppCurveValue[i], m_pColorValue[i], m_nDrawKStartPos, m_nDrawKEndPos);
                    }
                    break;
                case 5:
                    // Adds the indicator name button before the indicator shapes, then picks the
                    // shapes by m_nTechType.
                    DrawTeahType(pDc);
                    switch (m_nTechType)
                    {
                        case 1677:
                            // Y of the value 0, clamped inside ScaleRect by LongToVertPos; the
                            // bars of curve 2 grow up or down from this baseline.
                            int nRefPos = (int)LongToVertPos(0);
                            // Curve 2 is drawn as bars, scaled by the full axis range, in the rise
                            // colour for positive values and the K-line body colour for negative
                            // ones.
                            DrawBarStyle2(pDc, GarvilixColors.GarvilixLineUpColor, GarvilixColorSetData.Instance.KL_Rectangular_Color, m_ppCurveValue[2],
                                ValueAxis.MaxMinValue.MaxValue - ValueAxis.MaxMinValue.MinValue, nRefPos, m_nDrawKStartPos, m_nDrawKEndPos);
                            for (int i = 0; i < m_strCurvesName.Length; i++)
                            {
                                // Curve 2 is skipped here because it was just drawn as bars.
                                if (i != 2)
                                {
                                    DrawLine(pDc, m_ppCurveValue[i], m_pColorValue[i], m_nDrawKStartPos, m_nDrawKEndPos);
                                }
                            }
                            break;
                        case 22:
                            // Volume bars are drawn under the curves for m_nTechType 22.
                            DrawVolume(pDc, 0, m_nDrawKEndPos);
                            for (int i = 0; i < m_strCurvesName.Length; i++)
                            {
                                DrawLine(pDc, m_ppCurveValue[i], m_pColorValue[i], m_nDrawKStartPos, m_nDrawKEndPos);
                            }
                            break;
                        default:
                            for (int i = 0; i < m_strCurvesName.Length; i++)
                            {
                                DrawLine(pDc, m_ppCurveValue[i], m_pColorValue[i], m_nDrawKStartPos, m_nDrawKEndPos);
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws the value axis into a rectangle of the given size, passing NaN through as the axis
        /// reference value.
        /// </summary>
        public void Draw(double nWith, double nHeight, double nMarginTop)
        {
            ValueAxis.Draw(nWith, nHeight, nMarginTop, NaN);
        }

        #region 这是为了重新设置每个时间画点坐标轴的
        /// <summary>
        /// Rebuilds ItemSource. Intraday example: ScaleRect.Width 500, nLeft 50, 241 points gives a
        /// step of (500 - 50 - 2) / 240 = 1.867, with the first X at Left + 51. K-line example:
        /// nWidth 800 and a 100-bar window give KLineWidth 798 / 100 = 7.98.
        /// </summary>
        public void AutoSetRecalAxisScalePos(int m_nHoriPoints)
        {
            SeriesItem pKeyValue;
            switch (LineType)
            {
                case 0:
                case 2:
                case 3:
                    double beginX = 0;
                    // With a single point the step would divide by zero, so the point is placed at
                    // the start with no step; with zero points the loop adds nothing and
                    // ItemSource ends up empty.
                    if (m_nHoriPoints != 1)
                    {
                        beginX = (ScaleRect.Width - nLeft - 2) / (m_nHoriPoints - 1);
                    }
                    else
                    {
                        beginX = 0;
                    }

                    double nCurX = ScaleRect.Left + nLeft + 1;
                    ItemSource.Clear();
                    for (int i = 0; i < m_nHoriPoints; i++)
                    {
                        pKeyValue = new SeriesItem();
                        pKeyValue.PointValue = nCurX;
                        // Points that would fall on or past the right edge are pinned to Right -
                        // 1, so rounding never puts a point outside the plot.
                        if (pKeyValue.PointValue >= ScaleRect.Right)
                        {
                            pKeyValue.PointValue = ScaleRect.Right - 1;
                        }
                        nCurX += beginX;
                        ItemSource.Add(pKeyValue);
                    }
                    break;
                case 4:
                case 5:
                    KLineWidth = 15;

                    double nWidth = 0;
                    double nHeight = 0;
                    nWidth = ScaleRect.Width - nLeft;
                    nHeight = ScaleRect.Height;
                    // A negative stored start is treated as 0 before the window width is worked
                    // out.
                    if (m_nDrawKStartPos <= 0)
                    {
                        m_nDrawKStartPos = 0;
                    }
                    // Zoom mode always shows the newest bars: end = pKData.Length and start = end
                    // - VacteShowCount, which can go negative until the clamp below.
                    if (m_bIsZoomInOut)
                    {
                        m_nDrawKEndPos = pKData.Length;
                        m_nHoriCellNum = VacteShowCount;
                        m_nDrawKStartPos = m_nDrawKEndPos - m_nHoriCellNum;
                    }
                    else
                    {
                        m_nHoriCellNum = m_nDrawKEndPos - m_nDrawKStartPos;
                        // An empty or inverted window falls back to NormalShowCount slots.
                        if (m_nHoriCellNum <= 0)
                        {
                            m_nHoriCellNum = NormalShowCount;
                        }
                    }
                    KLineWidth = (nWidth - 2) / m_nHoriCellNum;

                    // Too many bars for the width: the width is fixed at the minimum and the slot
                    // count becomes what fits, rounded; with nWidth 800, (798 / 1 + 0.5) gives 798
                    // slots, and the start is moved back from the end by that many.
                    if (KLineWidth < MinKLineWidth)
                    {
                        KLineWidth = MinKLineWidth;
                        m_nHoriCellNum = (int)((nWidth - 2) / MinKLineWidth + 0.5);
                        m_nDrawKStartPos = m_nDrawKEndPos - m_nHoriCellNum;
                    }
                    else if (KLineWidth > MaxKLineWidth)
                    {
                        KLineWidth = MaxKLineWidth;
                        m_nHoriCellNum = (int)((nWidth - 2) / MaxKLineWidth + 0.5);
                        m_nDrawKStartPos = m_nDrawKEndPos - m_nHoriCellNum;
                    }

                    if (m_nDrawKStartPos < 0)
                    {
                        m_nDrawKStartPos = 0;
                    }

                    // With no slots, the previous ItemSource is left untouched.
                    if (m_nHoriCellNum <= 0)
                    {
                        return;
                    }

                    ItemSource.Clear();
                    double curX = ScaleRect.Left + nLeft + 1;
                    // One slot per bar in [start, end); after the start is clamped to 0 this can
                    // be fewer than m_nHoriCellNum, so the drawers bound their loops by both the
                    // end and start + m_nHoriCellNum.
                    for (int i = m_nDrawKStartPos; i < m_nDrawKEndPos; i++)
                    {
                        pKeyValue = new SeriesItem();
                        pKeyValue.BeginValue = curX;
                        pKeyValue.PointValue = curX + KLineWidth / 2;
                        pKeyValue.width = KLineWidth;
                        curX += KLineWidth;
                        ItemSource.Add(pKeyValue);
                    }
                    break;

            }
        }

        /// <summary>
        /// Builds one label per intraday position from pTime, which holds begin/end pairs, or one
        /// date label per position in the K-line modes.
        /// </summary>
        public void AutoSetTimePos()
        {
            if (this.pTime == null || this.pTime.Length < 1 || this.ValueAxis == null || this.ValueAxis.ShowCellCount < 1 || this.ShowCount < 1)
            {
                return;
            }
            // Positions per session. Example: ShowCount 241 with two pairs gives 240 / 2 = 120, so
            // pair i fills positions i*120+1 through i*120+120; because nTimeStep times the pair
            // count is at most ShowCount - 1, the highest index written stays inside the array.
            int nTimeStep = (int)((ShowCount-1)/(pTime.Length / 2));

            switch (LineType)
            {
                case 0:
                case 2:
                case 3:
                    {
                        this.pTimePos = new string[ShowCount];
                        // Position 0 always shows the first session's start time.
                        this.pTimePos[0] = DateTime.Parse(pTime[0]).ToString("HH:mm");
                        // For more than 241 positions the labels are produced minute by minute,
                        // jumping to the next session's start whenever the running time passes the
                        // current session's end.
                        if (ShowCount > 241)
                        {
                            DateTime beginTime = DateTime.Parse(pTime[0]);
                            int interval = 0;
                            int j = 0;
                            for (int i = 0; i < ShowCount; i++)
                            {
                                pTimePos[i] = beginTime.AddMinutes(j).ToString("HH:mm");
                                j++;
                                if (i > 0)
                                {
                                    for (int k = interval; k < pTime.Length; k++)
                                    {
                                        // Odd entries of pTime are session ends; scanning starts
                                        // at interval so sessions already passed are not checked
                                        // again.
                                        if (k % 2 != 0)
                                        {
                                            DateTime endTime;
                                            // "24:00" is replaced by 23:59 so that DateTime.Parse
                                            // can read it.
                                            if (pTime[k] == "24:00")
                                            {
                                                endTime = DateTime.Parse("23:59");
                                            }
                                            else
                                            {
                                                endTime = DateTime.Parse(pTime[k]);
                                            }

                                            // The running time beginTime + (j - 1) minutes has
                                            // passed this session's end, so the label moves on to
                                            // the following session.
                                            if (beginTime.AddMinutes(j - 1) > endTime)
                                            {
                                                // No session follows: the base time is reset to
                                                // pTime[k - 3] and scanning resumes from k - 2.
                                                if (k + 1 >= pTime.Length)
                                                {
                                                    beginTime = DateTime.Parse(pTime[k - 3]);
                                                    interval = k - 2;
                                                    break;
                                                }
                                                else
                                                {
                                                    // The next session's start becomes the base; this
                                                    // position shows start + 1 minute and j = 2 so the
                                                    // next position shows start + 2.
                                                    beginTime = DateTime.Parse(pTime[k + 1]);
                                                    pTimePos[i] = beginTime.AddMinutes(1).ToString("HH:mm");
                                                    interval = k + 2;
                                                    j = 2;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Up to 241 positions: each session's start fills its block of
                            // nTimeStep positions with start + 1 through start + nTimeStep
                            // minutes.
                            for (int i = 0; i < (pTime.Length / 2); i++)
                            {
                                DateTime dtTempTime = DateTime.Parse(pTime[i * 2]);
                                for (int j = 1; j <= nTimeStep; j++)
                                {
                                    pTimePos[j + i * nTimeStep] = dtTempTime.AddMinutes(j).ToString("HH:mm");
                                }
                            }
                        }
                        break;
                    }
                case 4:
                case 5:
                    {
                        // K-line modes use the same block layout, but step in days from dates
                        // parsed by GarvilixConverter.StringToDate and format them as yyyyMMdd.
                        this.pTimePos = new string[ShowCount];
                        this.pTimePos[0] = GarvilixConverter.StringToDate(pTime[0]).ToString("yyyyMMdd");
                        for (int i = 0; i < (pTime.Length / 2); i++)
                        {
                            DateTime dtTempTime = GarvilixConverter.StringToDate(pTime[i * 2]);
                            for (int j = 1; j <= nTimeStep; j++)
                            {
                                pTimePos[j + i * nTimeStep] = dtTempTime.AddDays(j).ToString("yyyyMMdd");
                            }
                        }
                        break;
                    }
            }
        }
        #endregion

        //画技术指标
        void DrawTeahType(GarvilixDraw pDC)
        {
            // The old button is removed whatever the LineType, so switching away from type 5
            // leaves no button on the panel.
            if (pDC.Children.Contains(pKQuotaImageButton))
            {
                pDC.Children.Remove(pKQuotaImageButton);
            }
            switch (LineType)
            {
                case 5:
                    pKQuotaImageButton = new TextButton();
                    pKQuotaImageButton.MyText = TechIndexHelper.GetTechNameByIndex(m_nTechType);
                    pKQuotaImageButton.MyButtonWidth = 60;
                    pKQuotaImageButton.MyButtonHeight = this.nTitle;
                    pKQuotaImageButton.Name = "KQuotaText";
                    // Right-aligned in the title strip: its left margin is ScaleRect.Right minus
                    // the button width, and its top is ScaleRect.Top.
                    pKQuotaImageButton.Margin = new Thickness(this.ScaleRect.Right - pKQuotaImageButton.MyButtonWidth, ScaleRect.Top,0,0);
                    pKQuotaImageButton.MyBackground = GarvilixColors._garvilixFFBtnColor;

                    pDC.Children.Add(pKQuotaImageButton);
                    break;

                default:
                    break;
            }
        }

        //画线
        void DrawLine(GarvilixDraw pDc, double[] pValues, int lineColor)
        {
            // Plots pValues[i] at the centre of slot i for i below both VacteShowCount and
            // ItemSource.Count, so pValues must be at least that long. Example: Height 300, nTitle
            // 25, max 12, min 10 give a factor of 137.5, and a value of 11 lands at Bottom - 137.
            if (this.ValueAxis == null || pValues == null || ScaleRect.IsEmpty)
            {
                return;
            }

            double nMax = this.ValueAxis.MaxMinValue.MaxValue;
            double nMin = this.ValueAxis.MaxMinValue.MinValue;

            Point pt;
            int y;
            double nFactor;
            Polyline polyline = new Polyline();
            polyline.Stroke = new SolidColorBrush(GarvilixColors.GetColor(lineColor));
            polyline.StrokeThickness = 2;
            polyline.StrokeLineJoin = PenLineJoin.Round;
            nFactor = (ScaleRect.Height - nTitle) / (nMax - nMin);
            // With NaN set to a reference value the span is twice the larger distance to max or
            // min: NaN 10.5 with max 12 and min 10 gives a factor of 275 / 3 = 91.67, while Y is
            // still measured from nMin.
            if (!double.IsNaN(NaN))
            {
                nFactor = (ScaleRect.Height - nTitle) / (Math.Max(Math.Abs(NaN - nMax), Math.Abs(NaN - nMin)) * 2);
            }

            for (int i = 0; i < VacteShowCount && i < ItemSource.Count; i++)
            {
                // Entries equal to 0 or Int32.MaxValue add no point, so the polyline joins the
                // neighbouring points straight across the gap.
                if (pValues[i] != Int32.MaxValue && pValues[i] != 0)
                {
                    y = (int)this.ScaleRect.Bottom - (int)(nFactor * (pValues[i] - nMin));
                    // A flat range makes the factor infinite; the computed y is replaced by a line
                    // at Top + nTitle.
                    if (nMax - nMin == 0)
                    {
                        y = (int)(this.ScaleRect.Top + nTitle);
                    }
                    // Points outside the plot are pinned just inside the top or bottom edge.
                    if (y < this.ScaleRect.Top)
                    {
                        y = (int)(this.ScaleRect.Top - 0.5);
                    }
                    else if (y > this.ScaleRect.Bottom)
                    {
                        y = (int)(this.ScaleRect.Bottom - 0.5);
                    }

                    pt = new Point(ItemSource[i].PointValue, y);
                    polyline.Points.Add(pt);
                }
            }

            pDc.AddFrameItem(polyline);
        }

        //画成交量
        void DrawGridVolume(GarvilixDraw pDc, long[] pValues, double[] pPrice, int lineColor)
        {
            // Draws one vertical bar per slot from just above the bottom edge up to the scaled
            // volume; a zero axis range or a missing array draws nothing.
            if (this.ValueAxis == null || ((ValueAxis.MaxMinValue.MaxValue - ValueAxis.MaxMinValue.MinValue) == 0) || pValues == null ||
                this.ScaleRect.IsEmpty)
            {
                return;
            }

            double width = 1;

            double nMax = this.ValueAxis.MaxMinValue.MaxValue;
            double nMin = this.ValueAxis.MaxMinValue.MinValue;

            Color crUp = GarvilixColors.GarvilixLineUpColor;
            Color crNoUp = GarvilixColors.GarvilixLineUpColor;
            Color crDown = GarvilixColors.GarvilixLineDownColor;
            bool bFlagUp = true;

            Line pLine = null;
            double yLayer = this.ScaleRect.Bottom - width;
            // Example: Height 200, nTitle 25, range 0 to 10000 gives a factor of 0.0175, so a
            // volume of 4000 reaches Bottom - 70.
            double nFactor = (this.ScaleRect.Height - nTitle) * 1 / (nMax - nMin);

            for (int i = 0; i < VacteShowCount && i < ItemSource.Count; i++)
            {
                // The bar colour follows the price: rising or unchanged against the previous
                // position uses the up colour, falling uses the down colour; the first bar always
                // uses the up colour.
                if (i >= 1)
                {
                    if (pPrice[i] >= pPrice[i - 1])
                    {
                        if (!bFlagUp)
                        {
                            crUp = crNoUp;
                            bFlagUp = true;
                        }
                    }
                    else
                    {
                        if (bFlagUp)
                        {
                            crUp = crDown;
                            bFlagUp = false;
                        }
                    }
                }

                // Volumes equal to the axis minimum give zero-height bars and are skipped.
                if (pValues[i] - (long)nMin != 0)
                {
                    double y = this.ScaleRect.Bottom - nFactor * (pValues[i] - (long)nMin);

                    // Bars reaching the top are pinned one unit below it, and very short bars are
                    // given a one-unit height above the bottom.
                    if (y <= this.ScaleRect.Top)
                    {
                        y = this.ScaleRect.Top + width;
                    }
                    else if (y > yLayer)
                    {
                        y = this.ScaleRect.Bottom - width;
                    }

                    if (i < ItemSource.Count)
                    {
                        pLine = new Line();
                        pLine.X1 = ItemSource[i].PointValue;
                        pLine.Y1 = yLayer;

                        pLine.X2 = ItemSource[i].PointValue;
                        pLine.Y2 = y - 1;

                        pLine.Stroke = new SolidColorBrush(crUp);
                        pLine.StrokeThickness = 2;

                        pDc.AddFrameItem(pLine);
                    }
                }
            }
        }

        //画时间
        void DrawTime(GarvilixDraw pDc, string[] pValues)
        {
            // Lays out time-axis labels in a horizontal StackPanel starting at nLeft. The first
            // loop totals the session minutes: pairs 09:30-11:30 and 13:00-15:00 give 120 + 120,
            // plus 1 = 241.
            if (pValues == null || this.ScaleRect.IsEmpty || this.ValueAxis == null || this.ValueAxis.ShowCellCount < 1)
            {
                return;
            }
            // Removes the previous label panel, which may also be a crosshair readout since both
            // use m_pStackPanel.
            if (pDc.Children.Contains(m_pStackPanel))
            {
                pDc.Children.Remove(m_pStackPanel);
            }

            m_pStackPanel = new StackPanel();
            m_pStackPanel.Orientation = Orientation.Horizontal;
            m_pStackPanel.Margin = new Thickness(nLeft, ScaleRect.Top,0,0);

            double nMinute = 0;
            for (int i = 0; i < pValues.Length; i++)
            {
                if (i % 2 != 0)
                {
                    DateTime dtBeginTime = DateTime.Parse(pValues[i - 1]);
                    DateTime dtEndTime;
                    if (pValues[i] == "24:00")
                    {
                        dtEndTime = DateTime.Parse("23:59");
                        // A "24:00" end was parsed as 23:59, so one minute is added back.
                        nMinute += (dtEndTime - dtBeginTime).TotalMinutes + 1;
                    }
                    else
                    {
                        dtEndTime = DateTime.Parse(pValues[i]);
                        nMinute += (dtEndTime - dtBeginTime).TotalMinutes;
                    }
                }
            }
            nMinute++;

            TextBlock pTextBlock;
            double nCellLength;
            // Width of one axis cell; nSponsor is the number of cells per session, so 4 cells with
            // 2 sessions gives 2.
            nCellLength = (this.ScaleRect.Width - nLeft) / this.ValueAxis.ShowCellCount;
            int nSponsor = this.ValueAxis.ShowCellCount / (pValues.Length / 2);
            // More than 241 minutes: ShowCellCount + 1 evenly spaced labels, each converted from a
            // minute offset to a clock time by GetTime.
            if (nMinute > 241)
            {
                for (int i = 0; i <= this.ValueAxis.ShowCellCount; i++)
                {
                    pTextBlock = new TextBlock();
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                    if (i != this.ValueAxis.ShowCellCount)
                    {
                        pTextBlock.Text = GetTime((int)(i * (nMinute / this.ValueAxis.ShowCellCount)));
                    }
                    pTextBlock.FontSize = 20;
                    pTextBlock.VerticalAlignment = VerticalAlignment.Top;
                    pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;

                    pTextBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                    // In the horizontal stack, the first label takes a full cell. Each middle
                    // label is shifted left by half its width and widened by the same amount, so
                    // the next label still starts one cell later: -w/2 + nCellLength + w/2 =
                    // nCellLength.
                    if (i == 0)
                    {
                        pTextBlock.Width = nCellLength;

                    }
                    else if (i == this.ValueAxis.ShowCellCount)
                    {
                        pTextBlock.Text = pValues[i-1];
                        pTextBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        pTextBlock.Margin = new Thickness(-(pTextBlock.ActualWidth), 0, 0, 0);
                    }
                    else
                    {
                        pTextBlock.Margin = new Thickness(-pTextBlock.ActualWidth / 2, 0, 0, 0);
                        pTextBlock.Width = nCellLength + pTextBlock.ActualWidth / 2;
                    }

                    m_pStackPanel.Children.Add(pTextBlock);
                }
            }
            else
            {
                DateTime dtBeginTime;
                DateTime dtEndTime;
                double nMinFactor;
                // Otherwise each session gets nSponsor + 1 labels at equal steps: 09:30-11:30 with
                // nSponsor 2 gives 09:30, 10:30 and 11:30.
                for (int i = 0; i < pValues.Length; i++)
                {
                    if (i % 2 != 0)
                    {
                        dtBeginTime = DateTime.Parse(pValues[i - 1]);
                        nMinute = 0;
                        if (pValues[i] == "24:00")
                        {
                            dtEndTime = DateTime.Parse("23:59");
                            nMinute = (dtEndTime - dtBeginTime).TotalMinutes + 1;
                        }
                        else
                        {
                            dtEndTime = DateTime.Parse(pValues[i]);
                            nMinute = (dtEndTime - dtBeginTime).TotalMinutes;
                        }

                        nMinFactor = nMinute / nSponsor;
                        {
                            for (int j = 0; j <= nSponsor; j++)
                            {
                                pTextBlock = new TextBlock();
                                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                                pTextBlock.Text = dtBeginTime.AddMinutes(nMinFactor * j).ToString("HH:mm");
                                pTextBlock.FontSize = 20;
                                pTextBlock.VerticalAlignment = VerticalAlignment.Top;
                                pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;

                                pTextBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                                if (j == 0)
                                {
                                    pTextBlock.Width = nCellLength;
                                }
                                else if (j == nSponsor && i == pValues.Length - 1)
                                {
                                    // A session ending at midnight would show its last label as
                                    // 00:00; it is rewritten as 24:00. Example: 22:00-"24:00"
                                    // gives 120 minutes, with labels 22:00, 23:00 and then 24:00.
                                    if (pTextBlock.Text == "00:00" && dtBeginTime.AddMinutes(nMinFactor * j) > dtBeginTime.AddMinutes(nMinFactor * (j - 1)))
                                    {
                                        pTextBlock.Text = "24:00";
                                    }
                                    pTextBlock.Margin = new Thickness(-pTextBlock.ActualWidth, 0, 0, 0);
                                }
                                else if (j == nSponsor)
                                {
                                    if (pTextBlock.Text == "00:00" && dtBeginTime.AddMinutes(nMinFactor * j) > dtBeginTime.AddMinutes(nMinFactor * (j - 1)))
                                    {
                                        pTextBlock.Text = "24:00";
                                    }
                                    pTextBlock.Margin = new Thickness(-pTextBlock.ActualWidth - 5, 0, 5, 0);
                                }
                                else
                                {
                                    pTextBlock.Margin = new Thickness(-pTextBlock.ActualWidth / 2, 0, 0, 0);
                                    pTextBlock.Width = nCellLength + pTextBlock.ActualWidth / 2;
                                }

                                m_pStackPanel.Children.Add(pTextBlock);
                            }
                        }
                    }
                }
            }
            pDc.Children.Add(m_pStackPanel);
        }

        //画K线
        public void DrawKLine(GarvilixDraw pDC, int nStart, int nValueNum)
        {
            // Everything runs inside a try whose catch is empty, so any exception stops the
            // drawing without an error, keeping the shapes already added.
            try
            {
                if (pKData == null)
                {
                    return;
                }

                int nEnd = nValueNum;
                // The window must satisfy 0 <= nStart < nEnd <= pKData.Length; anything else draws
                // nothing.
                if (nStart >= nEnd || nStart < 0 || nEnd > pKData.Length)
                {
                    return;
                }

                double nMax = this.ValueAxis.MaxMinValue.MaxValue;
                double nMin = this.ValueAxis.MaxMinValue.MinValue;
                int index = 0;
                // With a zero price range every bar would map to the same height, so one white
                // polyline is drawn across the slot left edges at Top + nTitle.
                if (nMax - nMin == 0)//只画一条横线
                {
                    //画多边形
                    Point ptTemp;
                    Polyline polyLine = new Polyline();
                    polyLine.Stroke = new SolidColorBrush(Colors.White);
                    polyLine.StrokeThickness = 2;
                    polyLine.StrokeLineJoin = PenLineJoin.Round;
                    for (int i = nStart; i < nEnd; i++)
                    {
                        index = i - nStart;
                        ptTemp = new Point(ItemSource[index].BeginValue, this.ScaleRect.Top + nTitle);
                        polyLine.Points.Add(ptTemp);
                    }
                    pDC.Children.Add(polyLine);
                }
                else
                {
                    for (int i = nStart; (i < nEnd) && i < (nStart + m_nHoriCellNum); i++)
                    {
                        index = i - nStart;
                        // Open above close: a filled body in KL_Rectangular_Color from the open Y
                        // down to the close Y (a higher price has a smaller Y, so the height is
                        // positive), plus a wick from the high to the open and one from the close
                        // to the low.
                        if (pKData[i].m_lOpenPrice > pKData[i].m_lClosePrice)
                        {
                            double left = ItemSource[index].BeginValue;
                            double right = left + ItemSource[index].width;
                            double top = LongToVertPos(pKData[i].m_lMaxPrice);
                            double bottom = LongToVertPos(pKData[i].m_lMinPrice);
                            double openY = LongToVertPos(pKData[i].m_lOpenPrice);
                            double closeY = LongToVertPos(pKData[i].m_lClosePrice);

                            Rectangle pRectBody = new Rectangle();
                            // The body is placed through its margin, with its left edge at the
                            // slot's BeginValue and its top at the open Y.
                            pRectBody.Margin = new Thickness(left, openY, 0, 0);
                            pRectBody.Height = closeY - openY;
                            pRectBody.Width = KLineWidth;
                            pRectBody.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.KL_Rectangular_Color);
                            pRectBody.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pRectBody.Fill = pRectBody.Stroke;

                            pDC.Children.Add(pRectBody);

                            Point ptTop = new Point(), ptBottom = new Point();
                            ptTop.X = ItemSource[index].PointValue;
                            ptTop.Y = top;
                            ptBottom.X = ItemSource[index].PointValue;
                            ptBottom.Y = openY;
                            Line pLine;
                            pLine = new Line();
                            pLine.X1 = ptTop.X;
                            pLine.Y1 = ptTop.Y;
                            pLine.X2 = ptBottom.X;
                            pLine.Y2 = ptBottom.Y;
                            pLine.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.KL_Rectangular_Color);
                            pLine.StrokeThickness = 1;
                            pDC.Children.Add(pLine);

                            Point ptTop2 = new Point(), ptBottom2 = new Point();
                            ptTop2.X = ItemSource[index].PointValue;
                            ptTop2.Y = closeY;
                            ptBottom2.X = ItemSource[index].PointValue;
                            ptBottom2.Y = bottom;
                            Line pLine2;
                            pLine2 = new Line();
                            pLine2.X1 = ptTop2.X;
                            pLine2.Y1 = ptTop2.Y;
                            pLine2.X2 = ptBottom2.X;
                            pLine2.Y2 = ptBottom2.Y;
                            pLine2.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.KL_Rectangular_Color);
                            pLine2.StrokeThickness = 1;
                            pDC.Children.Add(pLine2);

                        }
                        // Open below close: an outlined body in the rise colour with its top at
                        // the close Y, and wicks from the high to the close and from the open to
                        // the low.
                        if (pKData[i].m_lOpenPrice < pKData[i].m_lClosePrice)
                        {
                            double left = ItemSource[index].BeginValue;
                            double right = left + ItemSource[index].width;
                            double top = LongToVertPos(pKData[i].m_lMaxPrice);
                            double bottom = LongToVertPos(pKData[i].m_lMinPrice);
                            double closeY = LongToVertPos(pKData[i].m_lClosePrice);
                            double openY = LongToVertPos(pKData[i].m_lOpenPrice);
                            closeY = LongToVertPos(pKData[i].m_lClosePrice);

                            Rectangle pRectBody = new Rectangle();
                            pRectBody.Margin = new Thickness(left, closeY, 0, 0);
                            pRectBody.Height = openY - closeY;
                            pRectBody.Width = KLineWidth;
                            pRectBody.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                            pRectBody.StrokeThickness = GarvilixColors.GarvilixKlWidth;

                            pDC.Children.Add(pRectBody);

                            Point ptTop = new Point(), ptBottom = new Point();
                            ptTop.X = ItemSource[index].PointValue;
                            ptTop.Y = top;
                            ptBottom.X = ItemSource[index].PointValue;
                            ptBottom.Y = closeY;
                            Line pLine;
                            pLine = new Line();
                            pLine.X1 = ptTop.X;
                            pLine.Y1 = ptTop.Y;
                            pLine.X2 = ptBottom.X;
                            pLine.Y2 = ptBottom.Y;
                            pLine.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                            pLine.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine);

                            Point ptTop2 = new Point(), ptBottom2 = new Point();
                            ptTop2.X = ItemSource[index].PointValue;
                            ptTop2.Y = openY;
                            ptBottom2.X = ItemSource[index].PointValue;
                            ptBottom2.Y = bottom;
                            Line pLine2;
                            pLine2 = new Line();
                            pLine2.X1 = ptTop2.X;
                            pLine2.Y1 = ptTop2.Y;
                            pLine2.X2 = ptBottom2.X;
                            pLine2.Y2 = ptBottom2.Y;
                            pLine2.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                            pLine2.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine2);
                        }
                        // Open equal to close: a horizontal stroke across the slot at the close
                        // price, with wicks above and below it.
                        if (pKData[i].m_lOpenPrice == pKData[i].m_lClosePrice)
                        {
                            double left = ItemSource[index].BeginValue;
                            double right = left + ItemSource[index].width;
                            double top = LongToVertPos(pKData[i].m_lMaxPrice);
                            double bottom = LongToVertPos(pKData[i].m_lMinPrice);
                            double closeY = LongToVertPos(pKData[i].m_lClosePrice);
                            double openY = LongToVertPos(pKData[i].m_lOpenPrice);
                            closeY = LongToVertPos(pKData[i].m_lClosePrice);

                            Point ptStart = new Point(), ptEnd = new Point();
                            ptStart.X = left;
                            ptStart.Y = closeY;
                            ptEnd.X = right;
                            ptEnd.Y = closeY;
                            Line pLine = new Line();
                            pLine.X1 = ptStart.X;
                            pLine.Y1 = ptStart.Y;
                            pLine.X2 = ptEnd.X;
                            pLine.Y2 = ptEnd.Y;
                            pLine.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                            pLine.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine);

                            Point ptTop = new Point(), ptBottom = new Point();
                            ptTop.X = ItemSource[index].PointValue;
                            ptTop.Y = top;
                            ptBottom.X = ItemSource[index].PointValue;
                            ptBottom.Y = closeY;
                            Line pLine2;
                            pLine2 = new Line();
                            pLine2.X1 = ptTop.X;
                            pLine2.Y1 = ptTop.Y;
                            pLine2.X2 = ptBottom.X;
                            pLine2.Y2 = ptBottom.Y;
                            pLine2.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                            pLine2.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine2);

                            Point ptTop2 = new Point(), ptBottom2 = new Point();
                            ptTop2.X = ItemSource[index].PointValue;
                            ptTop2.Y = openY;
                            ptBottom2.X = ItemSource[index].PointValue;
                            ptBottom2.Y = bottom;
                            Line pLine3;
                            pLine3 = new Line();
                            pLine3.X1 = ptTop2.X;
                            pLine3.Y1 = ptTop2.Y;
                            pLine3.X2 = ptBottom2.X;
                            pLine3.Y2 = ptBottom2.Y;
                            pLine3.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                            pLine3.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine3);
                        }
                    }
                }

            }
            catch
            {

            }
        }

        //画线
        void DrawLine(GarvilixDraw pDc, int[] pValues, int lineColor, int nStartPos, int nEndPos)
        {
            // Same mapping as the array overload above, but the values are indexed by absolute
            // position i and X comes from slot i - nStartPos, which lets one curve array serve any
            // window.
            if (this.ValueAxis == null || pValues == null || this.ScaleRect.IsEmpty)
            {
                return;
            }

            double nMax = this.ValueAxis.MaxMinValue.MaxValue;
            double nMin = this.ValueAxis.MaxMinValue.MinValue;

            Point pt;
            int y, index;
            double nFactor;
            Polyline polyline = new Polyline();
            polyline.Stroke = new SolidColorBrush(GarvilixColors.GetColor(lineColor));
            polyline.StrokeThickness = 2;
            polyline.StrokeLineJoin = PenLineJoin.Round;
            nFactor = (this.ScaleRect.Height - this.nTitle) / (nMax - nMin);
            if (!double.IsNaN(NaN))
            {
                nFactor = (this.ScaleRect.Height - this.nTitle) / (Math.Max(Math.Abs(NaN - nMax), Math.Abs(NaN - nMin)) * 2);
            }
            // The loop stops at the window end or after m_nHoriCellNum slots, whichever comes
            // first.
            for (int i = nStartPos; i < nEndPos && i < nStartPos + m_nHoriCellNum; i++)
            {
                if (pValues[i] != Int32.MaxValue && pValues[i] != 0)
                {
                    index = i - nStartPos;
                    y = (int)this.ScaleRect.Bottom - (int)(nFactor * (pValues[i] - nMin));
                    if (nMax - nMin == 0)
                    {
                        y = (int)(this.ScaleRect.Top + nTitle);
                    }
                    if (y < this.ScaleRect.Top)
                    {
                        y = (int)(this.ScaleRect.Top - 0.5);
                    }
                    else if (y > this.ScaleRect.Bottom)
                    {
                        y = (int)(this.ScaleRect.Bottom - 0.5);
                    }
                    pt = new Point(ItemSource[index].PointValue, y);
                    polyline.Points.Add(pt);
                }
            }
            pDc.AddFrameItem(polyline);
        }

        //画柱状图
        public void DrawVolume(GarvilixDraw pDC, int nStart, int nValueNum)
        {
            // Draws volume bars scaled from zero rather than from the axis minimum. Example:
            // Height 225, nTitle 25, nMax 5000 and a total of 2500 give a bar height of 100, so
            // its top is at Top + 225 - 100.
            try
            {
                if (pKData == null)
                {
                    return;
                }
                double nMax = this.ValueAxis.MaxMinValue.MaxValue;
                double nMin = this.ValueAxis.MaxMinValue.MinValue;
                if (nMax - nMin == 0)
                {
                    return;
                }
                int nEnd = nValueNum;
                // Draws nothing for an empty or negative window, or when the end is past
                // ShowCount.
                if (nStart >= nEnd || nStart < 0 || nEnd > ShowCount)
                {
                    return;
                }

                Rectangle pRectBody = null;
                int index;
                double y;
                y = 0;
                for (int i = nStart; (i < nEnd) && i < (nStart + m_nHoriCellNum); i++)
                {
                    index = i - nStart;

                    // Bars for falling candles are filled with the body colour; all other bars are
                    // outlined in the rise colour.
                    if (pKData[i].m_lOpenPrice > pKData[i].m_lClosePrice)
                    {
                        double top = 0;
                        top = (this.ScaleRect.Height - this.nTitle) / nMax * pKData[i].m_lTotal;
                        y = this.ScaleRect.Top + this.ScaleRect.Height - top;
                        double left = ItemSource[index].BeginValue;
                        pRectBody = new Rectangle();
                        pRectBody.Margin = new Thickness(left, y, 0, 0);
                        pRectBody.Height = top;
                        pRectBody.Width = KLineWidth;
                        pRectBody.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.KL_Rectangular_Color);
                        pRectBody.Fill = pRectBody.Stroke;
                        pRectBody.StrokeThickness = 1;
                        pDC.Children.Add(pRectBody);
                    }
                    else
                    {
                        double down = 0;
                        down = (this.ScaleRect.Height - this.nTitle) / nMax * pKData[i].m_lTotal;
                        y = this.ScaleRect.Top + this.ScaleRect.Height - down;
                        double left = ItemSource[index].BeginValue;
                        pRectBody = new Rectangle();
                        pRectBody.Margin = new Thickness(left, y, 0, 0);
                        pRectBody.Height = down;
                        pRectBody.Width = KLineWidth;
                        pRectBody.Stroke = new SolidColorBrush(GarvilixColors.GarvilixLineUpColor);
                        pRectBody.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                        pDC.Children.Add(pRectBody);
                    }
                }
            }
            catch
            {

            }
        }

        //画柱状
        public void DrawBarStyle2(GarvilixDraw pDC, Color crLineRiseColor, Color crLineDownColor, int[] pValues,
                                                            double lMaxDiff, int nRefPos, int nStart, int nValueNum)
        {
            // Draws one vertical line per slot from the baseline nRefPos to the scaled value.
            // Example: Height 225, nTitle 25, lMaxDiff 400 and a value of 100 give y = nRefPos -
            // 50.
            try
            {
                Line pLine = null;
                if (this.ScaleRect.IsEmpty || pValues == null)
                {
                    return;
                }
                int tempTab = 0;
                for (int i = nStart; i < nValueNum && i < nStart + m_nHoriCellNum; i++)
                {
                    pLine = new Line();
                    // Entries equal to 0 or Int32.MaxValue draw nothing, so no line starts at the
                    // baseline for them.
                    if (pValues[i] != Int32.MaxValue && pValues[i] != 0)
                    {
                        tempTab = i - nStart;
                        int y = nRefPos - (int)((this.ScaleRect.Height - this.nTitle) * pValues[i] / lMaxDiff);
                        if (y <= ScaleRect.Top)
                        {
                            y = (int)ScaleRect.Top + 1;
                        }
                        else if (y >= ScaleRect.Bottom)
                        {
                            y = (int)ScaleRect.Bottom + 1;
                        }
                        // Positive values rise above the baseline in the rise colour and stop at y
                        // - 1; negative values go below it in the fall colour and stop at y + 1.
                        if (pValues[i] > 0)
                        {
                            pLine.X1 = ItemSource[tempTab].PointValue;
                            pLine.Y1 = nRefPos;

                            pLine.X2 = ItemSource[tempTab].PointValue;
                            pLine.Y2 = y - 1;
                            pLine.Stroke = new SolidColorBrush(crLineRiseColor);
                            pLine.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine);
                        }
                        else if (pValues[i] < 0)
                        {
                            pLine.X1 = ItemSource[tempTab].PointValue;
                            pLine.Y1 = nRefPos;

                            pLine.X2 = ItemSource[tempTab].PointValue;
                            pLine.Y2 = y + 1;
                            pLine.Stroke = new SolidColorBrush(crLineDownColor);
                            pLine.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(pLine);
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        #region 绘制当前横坐标线
        public void DrawCurrentLine(Point point, GarvilixDraw pDrawPanel)
        {
            //绘制现价横坐标线
            if (pDrawPanel.Children.Contains(m_pPricelineDown))
            {
                pDrawPanel.Children.Remove(m_pPricelineDown);
            }

            // Finds the slot under the pointer; the previous crosshair line has already been
            // removed, so a miss (-1) leaves no line on screen.
            int curPos = GetHoriPos(point);
            if (curPos > ShowCount - 1) curPos = ShowCount - 1;
            if (curPos == -1)
            {
                return;
            }

            // A full-height vertical line through the centre of the slot, from under the title
            // strip down to the bottom edge.
            Line pPricelineDown = new Line();
            pPricelineDown.X1 = ItemSource[curPos].PointValue;
            pPricelineDown.Y1 = this.ScaleRect.Top + this.nTitle;
            pPricelineDown.X2 = ItemSource[curPos].PointValue;
            pPricelineDown.Y2 = this.ScaleRect.Bottom;
            pPricelineDown.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            pPricelineDown.StrokeThickness = 1;
            m_pPricelineDown = pPricelineDown;

            pDrawPanel.Children.Add(m_pPricelineDown);

            // Each type adds its own readout; type 3 shows only the line. Type 4 also shows the
            // OHLC popup, and both K types pass m_nKLineCurrentPos as the end bound.
            switch (LineType)
            {
                case 0:
                    DrawFSPriceCurrentData(curPos, pDrawPanel);
                    break;
                case 2:
                    DrawFSVolumCurrentData(curPos, pDrawPanel);
                    break;
                case 4:
                    DrawKLineCurrentData(curPos, pDrawPanel, m_nDrawKStartPos, m_nKLineCurrentPos);
                    DrawKLineBoderCurrentData(point, curPos, m_nDrawKStartPos, m_nKLineCurrentPos, pDrawPanel);
                    break;
                case 5:
                    DrawKLineCurrentData(curPos, pDrawPanel, m_nDrawKStartPos, m_nKLineCurrentPos);
                    break;
            }
        }

        //取横坐标
        public virtual int GetHoriPos(Point point)
        {
            // Maps a pointer X to a slot index, or -1 when there are no slots or no match.
            if (ItemSource == null || ItemSource.Count < 1)
            {
                return -1;
            }
            switch (LineType)
            {
                case 0:
                case 2:
                    {
                        // Intraday: a linear scan for the pair of neighbouring slot centres that
                        // brackets X, returning the last slot once the scan reaches it; this reads
                        // ItemSource[i + 1], so ItemSource needs at least VacteShowCount entries.
                        for (int i = 0; i < VacteShowCount; i++)
                        {
                            if (i == VacteShowCount - 1)
                            {
                                return i;
                            }
                            if (point.X >= ItemSource[i].PointValue)
                            {
                                if (point.X <= ItemSource[i + 1].PointValue)
                                {
                                    return i;
                                }
                            }
                        }
                    }
                    break;
                case 4:
                case 5:
                    {
                        if (point.X < ScaleRect.Left)//如果十字光标横坐标不在坐标系内，返回-1
                        {
                            return -1;
                        }
                        if (point.X > ScaleRect.Right)//如果大于右边界，则返回最后一个KLine的索引值
                        {
                            return VacteShowCount - 1;
                        }
                        int index;
                        // K-line: starts from an estimate one slot left of the arithmetic
                        // position, then scans forward. Example: first BeginValue 51, width 8, X
                        // 100 gives (49 / 8) - 1 = 5; slot 5 has centre 95 and right edge 99,
                        // which is below 100, so slot 6 (99 to 107) is returned.
                        index = (int)((point.X - ItemSource[0].BeginValue) / KLineWidth - 1);
                        if (index < 0)
                        {
                            index = 0;
                        }
                        if (index >= m_nHoriCellNum - 1)
                        {
                            index = m_nHoriCellNum - 1;
                        }

                        int left = (int)ItemSource[index].BeginValue;
                        // The test pairs the left edge from the previous iteration with the
                        // current slot's right edge, so a point on a shared edge matches the
                        // earlier slot.
                        for (int i = index; i < ShowCount && i < m_nHoriCellNum; i++)
                        {
                            if (left <= point.X && (ItemSource[i].PointValue + KLineWidth / 2) >= point.X)
                            {
                                return i;
                            }
                            left = (int)ItemSource[i].BeginValue;
                        }
                    }
                    break;
            }
            return -1;
        }

        /// <summary>
        /// Replaces m_pStackPanel with a one-row readout of label/value pairs: the time from
        /// pTimePos, then price, percent change, change and average price at the hovered position.
        /// </summary>
        private void DrawFSPriceCurrentData(int nCurPos, GarvilixDraw pDrawPanel)
        {
            if (pDrawPanel.Children.Contains(m_pStackPanel))
            {
                pDrawPanel.Children.Remove(m_pStackPanel);
            }

            m_pStackPanel = new StackPanel();
            m_pStackPanel.Orientation = Orientation.Horizontal;
            m_pStackPanel.Margin = new Thickness(5, ScaleRect.Top,0,0);

            TextBlock pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "时间:";
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(Colors.White);
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            pTextBlock.Text = pTimePos[nCurPos];

            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "现价:";
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;

            pTextBlock.Text = CZZSystem.LongToString((float)pPriceValue[nCurPos], 0, 1, this.nDecimal);
            // The colour follows the sign of price - NaN; while NaN is still double.NaN both
            // comparisons are false, so the flat colour is used.
            if (pPriceValue[nCurPos] - NaN > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pPriceValue[nCurPos] - NaN < 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "涨幅:";
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            // Percent change against NaN: a price of 10.5 with NaN 10 gives (0.5 * 100) / 10 = 5,
            // formatted with nDecimal places and followed by "%".
            string strTemp=CZZSystem.LongToString((float)(pPriceValue[nCurPos] - NaN) * 100f / (float)NaN, 0, 1, this.nDecimal);
            pTextBlock.Text = strTemp + "%";

            // The sign is read back from the formatted text, so a change that rounds to zero at
            // nDecimal places shows "-" in the flat colour.
            if (Convert.ToDouble(strTemp)>0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (Convert.ToDouble(strTemp) < 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            else
            {
                pTextBlock.Text = "-";
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "涨跌:";
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;

            pTextBlock.Text = CZZSystem.LongToString((float)(pPriceValue[nCurPos] - NaN), 0, 1, this.nDecimal);
            if (pPriceValue[nCurPos] - NaN > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pPriceValue[nCurPos] - NaN < 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            else
            {
                pTextBlock.Text = "-";
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "均价:";
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            // Without average data the value 0 is formatted so the row keeps its layout; the
            // colour still follows the price, not the average.
            if (pAvePriceValue == null || pAvePriceValue.Length < 1)
            {
                pTextBlock.Text = CZZSystem.LongToString(0L, 0, 1, this.nDecimal);
            }
            else
            {
                pTextBlock.Text = CZZSystem.LongToString((float)pAvePriceValue[nCurPos], 0, 1, this.nDecimal);
            }
            if (pPriceValue[nCurPos] - NaN > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pPriceValue[nCurPos] - NaN < 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            m_pStackPanel.Children.Add(pTextBlock);

            pDrawPanel.Children.Add(m_pStackPanel);
        }

        /// <summary>
        /// Replaces m_pStackPanel with the volume at the hovered position, formatted with no
        /// decimals.
        /// </summary>
        private void DrawFSVolumCurrentData(int nCurPos, GarvilixDraw pDrawPanel)
        {
            if (pDrawPanel.Children.Contains(m_pStackPanel))
            {
                pDrawPanel.Children.Remove(m_pStackPanel);
            }

            m_pStackPanel = new StackPanel();
            m_pStackPanel.Orientation = Orientation.Horizontal;
            m_pStackPanel.Margin = new Thickness(5, ScaleRect.Top,0,0);

            TextBlock pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "成交量:";
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(pTextBlock);

            pTextBlock = new TextBlock();
            pTextBlock.Foreground = new SolidColorBrush(Colors.White);
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            string textValue = CZZSystem.LongToString(pVolume[nCurPos], 1, 1, 0);
            pTextBlock.Text = textValue;

            m_pStackPanel.Children.Add(pTextBlock);

            pDrawPanel.Children.Add(m_pStackPanel);
        }

        private void DrawKLineBoderCurrentData(Point point, int nCurPos, int nStartPos, int nEndPos, GarvilixDraw pDrawPanel)
        {
            // nCurPos arrives as a slot index; it is turned into an absolute bar index, and
            // positions beyond nEndPos show no popup.
            if (nCurPos + nStartPos > nEndPos)
            {
                return;
            }
            nCurPos += nStartPos;
            if (pDrawPanel.Children.Contains(m_pGrid))
            {
                pDrawPanel.Children.Remove(m_pGrid);
            }

            m_pGrid = new Grid();

            StackPanel pStackPanel = new StackPanel();
            pStackPanel.Width = 180;
            pStackPanel.Orientation = Orientation.Vertical;

            // The z-index is set above the current child count so the popup covers the candles and
            // lines already on the panel.
            Canvas.SetZIndex(m_pGrid, pDrawPanel.Children.Count + 1);
            Grid pGridBack = new Grid();
            pGridBack.Background = new SolidColorBrush(GarvilixColors.KLineDragBoderBackground);
            pGridBack.Opacity = 0.7;
            m_pGrid.Children.Add(pGridBack);
            // The popup goes to the side away from the pointer: near nLeft when the pointer is in
            // the right half, otherwise at the right side, 180 units in from ScaleRect.Width.
            if (point.X > (int)(ScaleRect.Width + nLeft) / 2)
            {
                m_pGrid.Margin = new Thickness(nLeft, (ScaleRect.Top + nTitle),0,0);
            }
            else
            {
                m_pGrid.Margin = new Thickness((ScaleRect.Width - pStackPanel.Width), (ScaleRect.Top + nTitle),0,0);
            }

            // Prices are stored as integers scaled by 10 to the power nUnit; with nUnit 2 the
            // divisor is 100.
            int base_unit = (int)Math.Pow(10, nUnit);
            int decimals = nDecimal;

            StackPanel pSubStackPanel;
            TextBlock pTextBlock;

            double fontsize = 20;

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "时间：";
            pSubStackPanel.Children.Add(pTextBlock);            
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(Colors.White);
            pTextBlock.Text = pKData[nCurPos].m_lDate.ToString();
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "开盘：";
            pSubStackPanel.Children.Add(pTextBlock);            
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            //计算当前价格与前一价格关系，得到颜色值
            int nPreValue = 0;
            // The reference price is the previous bar's close, or this bar's own open for the
            // first bar; every price row is coloured by its difference from it.
            if (nCurPos > 0)
            {
                nPreValue = pKData[nCurPos - 1].m_lClosePrice;
            }
            else
            {
                nPreValue = pKData[nCurPos].m_lOpenPrice;
            }
            if (pKData[nCurPos].m_lOpenPrice - nPreValue > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pKData[nCurPos].m_lOpenPrice - nPreValue == 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }

            pTextBlock.Text = CZZSystem.LongToString((long)pKData[nCurPos].m_lOpenPrice, nPreValue, base_unit, decimals);

            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "最高：";
            pSubStackPanel.Children.Add(pTextBlock);            
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            if (pKData[nCurPos].m_lMaxPrice - nPreValue > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pKData[nCurPos].m_lMaxPrice - nPreValue == 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }

            pTextBlock.Text = CZZSystem.LongToString((long)pKData[nCurPos].m_lMaxPrice, nPreValue, base_unit, decimals);
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "最低：";
            pSubStackPanel.Children.Add(pTextBlock);            
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            if (pKData[nCurPos].m_lMinPrice - nPreValue > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pKData[nCurPos].m_lMinPrice - nPreValue == 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            pTextBlock.Text = CZZSystem.LongToString((long)pKData[nCurPos].m_lMinPrice, nPreValue, base_unit, decimals);
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "收盘：";
            pSubStackPanel.Children.Add(pTextBlock);            
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            if (pKData[nCurPos].m_lClosePrice - nPreValue > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pKData[nCurPos].m_lClosePrice - nPreValue == 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            pTextBlock.Text = CZZSystem.LongToString((long)pKData[nCurPos].m_lClosePrice, nPreValue, base_unit, decimals);
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "成交：";
            pSubStackPanel.Children.Add(pTextBlock);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(Colors.Yellow);
            float nValue = (float)(pKData[nCurPos].m_lTotal);
            string strValue;
            // Large volumes are shortened: above 1e9 the value is divided by 100000000 with the
            // suffix 亿, and above 999999 it is divided by 10000 with the suffix 万.
            if (nValue > 1e+9f)
            {
                strValue = CZZSystem.LongToString(nValue, 0, 100000000, 2, 0);
                strValue += "亿";
            }
            else if (nValue > 999999f)
            {
                strValue = CZZSystem.LongToString(nValue, 0, 10000, 2);
                strValue += "万";
            }
            else
            {
                strValue = CZZSystem.LongToString(nValue, 0, 1, 0);
            }
            pTextBlock.Text = strValue;
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "金额：";
            pSubStackPanel.Children.Add(pTextBlock);            
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            float nMoneyValue = (float)(pKData[nCurPos].m_lMoney);
            // Amounts use their own thresholds and divisors: above 1e8 divided by 100000000, above
            // 100000 divided by 100000, above 10 divided by 10, each with its own suffix.
            if (nMoneyValue > 1e+8f)
            {
                strValue = CZZSystem.LongToString(nMoneyValue, 0, 100000000, 2, 0);
                strValue += "千亿";
            }
            else if (nMoneyValue > 100000f)
            {
                strValue = CZZSystem.LongToString(nMoneyValue, 0, 100000, 0);
                strValue += "亿";
            }
            else if (nMoneyValue > 10f)
            {
                strValue = CZZSystem.LongToString(nMoneyValue, 0, 10, 0);
                strValue += "万";
            }
            else
            {
                strValue = CZZSystem.LongToString(nMoneyValue, 0, 1, 0);
            }
            pTextBlock.Foreground = new SolidColorBrush(Colors.Yellow);
            pTextBlock.Text = strValue;
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Text = "涨跌：";
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pSubStackPanel.Children.Add(pTextBlock);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Text = CZZSystem.LongToString((long)(pKData[nCurPos].m_lClosePrice - nPreValue), 0, base_unit, decimals);

            if (pKData[nCurPos].m_lClosePrice - nPreValue > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pKData[nCurPos].m_lClosePrice - nPreValue == 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }

            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            pSubStackPanel = new StackPanel();
            pSubStackPanel.Orientation = Orientation.Horizontal;
            pSubStackPanel.Margin = new Thickness(5, 5, 5, 0);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pTextBlock.Text = "涨幅：";
            pSubStackPanel.Children.Add(pTextBlock);
            pTextBlock = new TextBlock();
            pTextBlock.FontSize = fontsize;
            int capRatioDecimal = CZZSystem.CheckCapRatioDecimal(decimals);
            // Percent change from the reference: a close of 1050 against 1000 gives 5. The
            // division is in floating point, so a zero reference gives an infinite or NaN ratio
            // rather than an exception.
            float nCapRatio = (float)(((float)pKData[nCurPos].m_lClosePrice - (float)nPreValue) / nPreValue * 100d);
            pTextBlock.Text = CZZSystem.LongToString(nCapRatio, 0, 1, capRatioDecimal)+"%";

            if (pKData[nCurPos].m_lClosePrice - nPreValue > 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (pKData[nCurPos].m_lClosePrice - nPreValue == 0)
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            else
            {
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            pSubStackPanel.Children.Add(pTextBlock);
            pStackPanel.Children.Add(pSubStackPanel);

            m_pGrid.Children.Add(pStackPanel);
            pDrawPanel.Children.Add(m_pGrid);
        }

        /// <summary>
        /// Replaces m_pStackPanel with a single TextBlock holding one coloured Run per curve: the
        /// name followed by the value at absolute position nStartPos + nCurPos.
        /// </summary>
        private void DrawKLineCurrentData(int nCurPos, GarvilixDraw pDrawPanel, int nStartPos, int nEndPos)
        {
            if (pDrawPanel.Children.Contains(m_pStackPanel))
            {
                pDrawPanel.Children.Remove(m_pStackPanel);
            }
            m_pStackPanel = new StackPanel();
            m_pStackPanel.Orientation = Orientation.Horizontal;
            m_pStackPanel.Margin = new Thickness(5, ScaleRect.Top,0,0);
            TextBlock pTextBlock = new TextBlock();
            pTextBlock.FontSize = 20;
            pTextBlock.VerticalAlignment = VerticalAlignment.Top;
            pTextBlock.HorizontalAlignment = HorizontalAlignment.Left;

            Run inlineRun;
            for (int i = 0; i < m_strCurvesName.Length; i++)
            {
                string tmpStr = "";
                // Missing values (Int32.MaxValue) and positions at or beyond nEndPos show the
                // curve name alone.
                if (m_ppCurveValue[i][nStartPos + nCurPos] != Int32.MaxValue && (nStartPos + nCurPos < nEndPos))
                {
                    tmpStr = m_strCurvesName[i] + " ";
                    long tmpValue = m_ppCurveValue[i][nStartPos + nCurPos];

                    switch (this.m_nTechType)
                    {
                        // Tech type 22 values are counts: above 100000000 they are divided by that
                        // with the suffix 亿, above 10000 divided by 10000 with the suffix 万, and
                        // otherwise shown whole.
                        case 22:
                            if (tmpValue > 100000000)
                            {
                                tmpStr += CZZSystem.LongToString(tmpValue, 0, 100000000, 2);
                                tmpStr += "亿";
                            }
                            else if (tmpValue > 10000)
                            {
                                tmpStr += CZZSystem.LongToString(tmpValue, 0, 10000, 2);
                                tmpStr += "万";
                            }
                            else
                            {
                                tmpStr += CZZSystem.LongToString(tmpValue, 0, 1, 0);
                            }
                            break;
                        default:
                            // Other indicators use the price scaling: divided by 10 to the power
                            // nUnit and shown with nDecimal places.
                            int base_unit = (int)Math.Pow(10, this.nUnit);
                            tmpStr += CZZSystem.LongToString(tmpValue, 0, base_unit, this.nDecimal);
                            break;
                    }
                }
                else
                {
                    tmpStr = m_strCurvesName[i];
                }
                tmpStr += " ";
                inlineRun = new Run();
                inlineRun.Text = tmpStr;
                inlineRun.Foreground = new SolidColorBrush(GarvilixColors.GetColor(m_pColorValue[i]));
                pTextBlock.Inlines.Add(inlineRun);
            }
            m_pStackPanel.Children.Add(pTextBlock);
            pDrawPanel.Children.Add(m_pStackPanel);
        }
        #endregion

        //取得左边的框架
        public double GetLeftMargin()
        {
            // Returns 0 when there is no value axis, otherwise the axis' own margin.
            double nWith = 0;
            if (this.ValueAxis == null)
            {
                return nWith;
            }
            nWith = this.ValueAxis.GetLeftMargin();
            return nWith;
        }

        //设置左边的框架
        public void SetLeftMargin(double nWith)
        {
            // Without an axis nothing changes, not even nLeft, so the layout margin and the axis
            // margin never disagree.
            if (this.ValueAxis == null)
            {
                return;
            }
            this.nLeft = nWith;
            this.ValueAxis.SetLeftMargin(nWith);
        }

        public void SetDivide(int ndecimal, int nunit)
        {
            // Stored even when there is no axis, because the popup and readouts read nDecimal and
            // nUnit directly.
            this.nDecimal = ndecimal;
            this.nUnit = nunit;
            if (this.ValueAxis != null)
            {
                this.ValueAxis.SetDivide(ndecimal, nunit);
            }
        }

        public void SetLineType(int nType)//设置线类型
        {
            // The axis is told too, so it formats its scale for the same chart type.
            this.LineType = nType;
            if (this.ValueAxis != null)
            {
                this.ValueAxis.SetLineType(this.LineType);
            }
        }

        public void SetTechType(int nType)//设置技术指标
        {
            this.m_nTechType = nType;
            if (this.ValueAxis != null)
            {
                this.ValueAxis.SetTechType(this.m_nTechType);
            }
        }

        /// <summary>
        /// Converts a value to a Y inside ScaleRect, clamped to [Top + 1, Bottom - 1]. Example:
        /// Height 300, nTitle 25, range 1000 to 1100 and a value of 1050 give 275 * 50 / 100 =
        /// 137.5, so Y = Bottom - 137.5.
        /// </summary>
        public double LongToVertPos(double lValue)
        {
            try
            {
                double max = ValueAxis.MaxMinValue.MaxValue;
                double min = ValueAxis.MaxMinValue.MinValue;
                double y = (this.ScaleRect.Height - this.nTitle) * (lValue - min) / (max - min);
                // With a flat range y is set to Bottom, so Bottom - y = 0, which the clamp below
                // turns into Top + 1 when Top is not negative.
                if (max - min == 0)
                {
                    y = ScaleRect.Bottom;
                }
                y = this.ScaleRect.Bottom - y;
                if (y <= ScaleRect.Top)
                {
                    y = ScaleRect.Top + 1;
                }
                else if (y >= ScaleRect.Bottom)
                {
                    y = ScaleRect.Bottom - 1;
                }

                return y;
            }
            catch
            {
                return 0;
            }
        }

        public bool CanZoomInOut(int nStep)
        {
            // Bounds on the bar count: with Width 800, at least 8 bars at the maximum width and at
            // most 800 at the minimum width.
            int nMinNum = (int)(this.ScaleRect.Width / MaxKLineWidth + 0.5);
            int nMaxNum = (int)(this.ScaleRect.Width / MinKLineWidth + 0.5);
            // A positive step shrinks VacteShowCount by nZoomInOutPer of the visible slots and
            // undoes the change, returning false, if it would fall below the minimum; a negative
            // step grows it the same way against the maximum; a zero step changes nothing and
            // returns true.
            if (nStep > 0)
            {
                VacteShowCount -= (int)(m_nHoriCellNum * nZoomInOutPer);
                if (VacteShowCount < nMinNum)
                {
                    VacteShowCount += (int)(m_nHoriCellNum * nZoomInOutPer);
                    return false;
                }
                m_nDrawKStartPos += (int)(m_nHoriCellNum * nZoomInOutPer);
                m_nDrawKEndPos = (int)(m_nHoriCellNum * nZoomInOutPer);
                if (m_nDrawKEndPos > pKData.Length)
                {
                    m_nDrawKEndPos = pKData.Length;
                }
                // Zoom mode makes the next layout anchor the window at the newest bar.
                m_bIsZoomInOut = true;
            }
            else if (nStep < 0)
            {
                VacteShowCount += (int)(m_nHoriCellNum * nZoomInOutPer);
                if (VacteShowCount > nMaxNum)
                {
                    VacteShowCount -= (int)(m_nHoriCellNum * nZoomInOutPer);
                    return false;
                }
                m_bIsZoomInOut = true;
            }
            return true;
        }

        public bool NeedZoomInOutReq()
        {
            // True when the zoomed-out view wants more bars than are loaded.
            if (VacteShowCount > pKData.Length)
            {
                return true;
            }
            return false;
        }

        public int GetScreenNeedDataNumber()
        {
            // Runs the layout first so m_nHoriCellNum is current; a positive result is how many
            // more bars the screen could show than are loaded. In intraday modes the 0 argument
            // clears ItemSource instead.
            AutoSetRecalAxisScalePos(0);
            int nValueNum = this.m_nHoriCellNum - pKData.Length;
            return nValueNum;
        }

        public int GetCalcNeedDataNumber()
        {
            // Loaded bars beyond what the screen and the longest indicator parameter need: 300
            // bars, 100 slots and a largest parameter of 60 give 140.
            int nValueNum = pKData.Length - (this.m_nHoriCellNum + GetMaxParam());
            return nValueNum;
        }

        public int GetMaxParam()
        {
            // Largest parameter value; an empty array or all-negative values give 0, and a null
            // array is caught and also gives 0.
            try
            {
                int nValue = 0;
                for (int i = 0; i < m_pParamValue.Length; i++)
                {
                    if (nValue < m_pParamValue[i])
                    {
                        nValue = m_pParamValue[i];
                    }
                }
                return nValue;
            }
            catch
            {
                return 0;
            }
        }

        public bool OnKLineForward()
        {
            // Moves one page forward; past the data end, the window is pinned to the last full
            // page and false is returned. Example: 500 bars, 100 slots, window 350-450 moves to
            // 450-550 and is pinned to 400-500.
            this.m_nDrawKStartPos += this.m_nHoriCellNum;
            this.m_nDrawKEndPos += this.m_nHoriCellNum;
            if (this.m_nDrawKEndPos > pKData.Length)
            {
                this.m_nDrawKStartPos = pKData.Length - this.m_nHoriCellNum;
                this.m_nDrawKEndPos = pKData.Length;
                return false;
            }
            return true;
        }

        public bool OnKLineBackward()
        {
            // Moves one page back with the start clamped at 0; window 50-150 becomes 0-50 and
            // returns true. Only when the end drops to 0 or below is it reset to one page and
            // false returned.
            this.m_nDrawKStartPos -= this.m_nHoriCellNum;
            if (this.m_nDrawKStartPos < 0)
            {
                this.m_nDrawKStartPos = 0;
            }
            this.m_nDrawKEndPos -= this.m_nHoriCellNum;
            if (this.m_nDrawKEndPos <= 0)
            {
                this.m_nDrawKEndPos = m_nHoriCellNum;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts a minute offset on the time axis to an "HH:mm" label using the first two
        /// sessions in pTime, which therefore needs at least four entries; with fewer than two
        /// entries it returns "".
        /// </summary>
        private string GetTime(int nMinute)
        {
            int hour, minute;
            for (int i = 0; i < pTime.Length; i++)
            {
                if (i == pTime.Length - 1)
                {
                    break;
                }
                // Only i = 0 is ever processed, because this block always returns.
                if (i % 2 == 0)
                {
                    DateTime timeBegin = DateTime.Parse(pTime[i]);
                    double nBeginTime = timeBegin.TimeOfDay.TotalMinutes;
                    double nEndTime;
                    // A "24:00" end is parsed as 23:59 and then advanced by one minute, giving
                    // 1440.
                    if (pTime[i + 1] == "24:00")
                    {
                        DateTime timeEnd = DateTime.Parse("23:59");
                        nEndTime = timeEnd.TimeOfDay.TotalMinutes;
                        nEndTime++;
                    }
                    else
                    {
                        DateTime timeEnd = DateTime.Parse(pTime[i + 1]);
                        nEndTime = timeEnd.TimeOfDay.TotalMinutes;
                    }
                    DateTime tempBegin = DateTime.Parse(pTime[i + 2]);
                    double nTempBeginTime = tempBegin.TimeOfDay.TotalMinutes;
                    double nTempEndTime;
                    if (pTime[i + 3] == "24:00")
                    {
                        nTempEndTime = DateTime.Parse("23:59").TimeOfDay.TotalMinutes;
                        nTempEndTime++;
                    }
                    else
                    {
                        nTempEndTime = DateTime.Parse(pTime[3]).TimeOfDay.TotalMinutes;
                    }
                    double nSubValue = nEndTime - nBeginTime;
                    // Offsets inside the first session add to its start; later ones continue from
                    // the second session's start. With 09:30-11:30 and 13:00-15:00, an offset of
                    // 60 gives 10:30, and 150 gives 780 + 30 = 13:30.
                    if (nMinute <= nSubValue)
                    {
                        // The hour wraps past midnight with % 24, and single-digit parts are
                        // padded with a leading zero below.
                        hour = (int)(nBeginTime + nMinute) / 60 % 24;
                        minute = (int)(nBeginTime + nMinute) % 60;
                    }
                    else
                    {
                        hour = (int)(nTempBeginTime + nMinute - nSubValue) / 60 % 24;
                        minute = (int)(nTempBeginTime + nMinute - nSubValue) % 60;
                    }

                    string strHour = hour + "";
                    string strMinute = minute + "";

                    strHour = (strHour.Length != 2 ? "0" + strHour : strHour);
                    strMinute = (strMinute.Length != 2 ? "0" + strMinute : strMinute);

                    return strHour + ":" + strMinute;
                }
            }
            return "";
        }
    }
}
