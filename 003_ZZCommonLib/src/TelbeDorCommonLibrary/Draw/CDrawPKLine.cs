/*
 * Draws candlesticks, volume bars or a sub-chart indicator for daily bars inside a rectangle, one
 * fixed-width cell per bar. OnUpdate stores the bars, has the indicator object recompute its
 * curves, and scrolls so the newest bars fill the screen. m_nStart and the cell width then decide
 * which bars are visible, and SetCurrentPoint and SetHoriCellWidth move that window. Draw
 * recomputes bar positions, finds the visible value range, then draws the axis, frame, candles or
 * volume bars, every curve, and the value caption at the cursor bar.
 */
using System;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.UI.View;

namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// K线/成交量/副图指标绘图对象：按 K 线宽度把日线数据排在绘图矩形内，曲线由 CTechObj 计算
    /// </summary>
    public class CDrawPKLine : CDrawBase
    {
        /// <summary>
        /// 可选的 K 线宽度（象素），m_nZoomIndex 为当前档位
        /// </summary>
        public static float[] KLineWidth = { 1f, 2f, 3f, 4f, 5f, 7f, 9f, 11f, 13f, 17f, 21f };
        /// <summary>
        /// Static, so the zoom step is shared by every instance, and only the constructor reads it.
        /// Step 6 gives 9-pixel bars.
        /// </summary>
        public static short m_nZoomIndex = 6;

        public StockCompDayData[] m_pData;      // 日线数据
        public CTechObj m_pTechObj;             // 指标对象

        /// <summary>
        /// With 21 or 22, Draw also paints candles or volume bars and widens the value range with
        /// them. Any other value draws only the curves.
        /// </summary>
        protected int m_nTechType;              // 指标编号 21 K线，22 成交量，其余为副图指标
        protected int m_nValueNum;              // 数据个数
        protected int m_nStart;                 // 屏幕第一根 K 线的数据位置
        protected int m_nCurrentPoint = -1;     // 光标所在数据位置
        protected float m_fHoriCellWidth;       // 每根 K 线占的宽度
        /// <summary>
        /// When this is above 0, GetShowDiv and GetShowDecimal use it and m_nTechDecimal instead of
        /// m_nDivide and m_nDecimal.
        /// </summary>
        protected int m_nTechDiv = 0;           // 指标显示的除数，0 表示用 m_nDivide
        protected int m_nTechDecimal = 2;       // 指标显示的小数位
        private TextBlock m_pValueText;         // 标题栏的指标值

        public CDrawPKLine(Rect rect, ALNOVIK.Garvilix.UI.Views.ViewDrawIndexContainer pDataMgt)
            : base(rect, pDataMgt)
        {
            m_fHoriCellWidth = KLineWidth[m_nZoomIndex];
        }

        /// <summary>
        /// 设置指标类型并建立对应的指标对象
        /// </summary>
        public void SetTechType(int nType)
        {
            // Resetting the display divisor sends captions and axis labels back to m_nDivide. The
            // new CTechMasterObj is then filled at once from the current bars.
            m_nTechType = nType;
            m_nTechDiv = 0;
            m_pTechObj = new CTechMasterObj(nType);
            CalcTechValue();
        }

        /// <summary>
        /// 换成外部建立的指标对象，nDiv、nDecimal 为其数值的显示除数和小数位
        /// </summary>
        public bool SetTechAnaObj(CTechObj pObj, int nDiv, int nDecimal)
        {
            if (pObj == null)
            {
                return false;
            }
            if (m_pTechObj != null && m_pTechObj != pObj)
            {
                // The previous object's volume divisor is carried over before it is destroyed, so
                // volume-based curves keep the same units.
                pObj.m_iDiv = m_pTechObj.m_iDiv;
                m_pTechObj.DestroyObj();
            }
            m_pTechObj = pObj;
            // The type is inferred from the object's name, so a custom object named "KLINE" or
            // "VOL" also gets candles or volume bars drawn under it.
            m_nTechType = pObj.GetName() == "KLINE" ? 21 : (pObj.GetName() == "VOL" ? 22 : 0);
            m_nTechDiv = nDiv;
            m_nTechDecimal = nDecimal;
            CalcTechValue();
            return true;
        }

        public void SetDrawTitle(bool bDraw)
        {
            m_bIsDrawTitle = bDraw;
        }

        public override void Delete()
        {
            base.Delete();
            if (m_pTechObj != null)
            {
                m_pTechObj.DestroyObj();
            }
        }

        /// <summary>
        /// 更新日线数据并重算指标，屏幕显示最后的数据
        /// </summary>
        public void OnUpdate(StockCompDayData[] pData, int nBegin, short nSize)
        {
            m_pData = pData;
            m_nValueNum = pData == null ? 0 : pData.Length;
            // A positive nSize smaller than the array limits how many bars are used. For example,
            // 500 bars with nSize 300 use only the first 300.
            if (nSize > 0 && nSize < m_nValueNum)
            {
                m_nValueNum = nSize;
            }
            if (m_nVertCellNum > 0)
            {
                m_bVertCellNumFixed = true;
            }
            // Curves are recomputed before the window is positioned. For example, 300 bars at 9
            // pixels in a 450-pixel rectangle give 50 cells, m_nStart 250 and the cursor on bar
            // 299.
            CalcTechValue();
            m_nStart = Math.Max(0, m_nValueNum - GetHoriCellNum());
            m_nCurrentPoint = m_nValueNum - 1;
        }

        private void CalcTechValue()
        {
            if (m_pTechObj == null || m_pData == null || m_nValueNum <= 0)
            {
                return;
            }
            // Recomputes every curve from bar 0 over all m_nValueNum bars, not just the visible
            // ones.
            m_pTechObj.SetValueNumber(m_nValueNum);
            m_pTechObj.CalculateValue(m_pData, 0, m_nValueNum);
        }

        #region 位置计算
        /// <summary>
        /// 屏幕可以放下的 K 线根数
        /// </summary>
        public int GetHoriCellNum()
        {
            if (m_fHoriCellWidth <= 0 || m_rectDraw.IsEmpty)
            {
                return 1;
            }
            // Never less than 1, even for an empty rectangle or zero width. For example, 450 / 9
            // gives 50 cells.
            return Math.Max(1, (int)(m_rectDraw.Width / m_fHoriCellWidth));
        }

        /// <summary>
        /// 设置 K 线宽度，保持屏幕最右一根不变，返回实际宽度
        /// </summary>
        public float SetHoriCellWidth(float nWidth)
        {
            if (nWidth <= 0)
            {
                return m_fHoriCellWidth;
            }
            // The exclusive right end is read before the width changes, so the right edge stays
            // put. With right end 300, widening from 9 to 13 in 450 pixels gives 34 cells and
            // m_nStart 266.
            int nLast = GetLastPoint();
            m_fHoriCellWidth = nWidth;
            m_nStart = Math.Max(0, nLast - GetHoriCellNum());
            return m_fHoriCellWidth;
        }

        /// <summary>
        /// 第一根显示的数据位置
        /// </summary>
        public int GetFirstPoint()
        {
            return m_nStart;
        }

        /// <summary>
        /// 最后一根显示的数据位置之后
        /// </summary>
        public int GetLastPoint()
        {
            // Exclusive end of the visible bars, capped at the data count when the screen is wider
            // than the data.
            return Math.Min(m_nStart + GetHoriCellNum(), m_nValueNum);
        }

        /// <summary>
        /// 填满屏幕还缺的数据个数
        /// </summary>
        public int GetScreenNeedDataNumber()
        {
            // For example, 50 cells with 30 bars gives 20; the result is 0 when there are enough
            // bars.
            return Math.Max(0, GetHoriCellNum() - m_nValueNum);
        }

        /// <summary>
        /// 计算屏幕第一根的指标还缺的前面数据个数
        /// </summary>
        public int GetCalcNeedDataNumber()
        {
            if (m_pTechObj == null)
            {
                return 0;
            }
            // The gap between the object's GetMaxParam and the number of bars before the first
            // visible one, never below 0.
            return Math.Max(0, m_pTechObj.GetMaxParam() - m_nStart);
        }

        /// <summary>
        /// 数据位置对应的 K 线中心横坐标
        /// </summary>
        public double GetDataPos(int nPos)
        {
            // Cell centre: with left 0, width 9 and the third visible bar (offset 2), x = 18 + 4.5
            // = 22.5.
            return m_rectDraw.Left + (nPos - m_nStart) * m_fHoriCellWidth + m_fHoriCellWidth / 2;
        }

        /// <summary>
        /// 横坐标对应的数据位置，不在绘图区或无数据时为 -1
        /// </summary>
        public override int GetHoriPos(Point point)
        {
            if (m_nValueNum <= 0 || point.X < m_rectDraw.Left || m_fHoriCellWidth <= 0)
            {
                return -1;
            }
            // Truncation maps any x within a cell to that cell. Points right of the last bar are
            // clamped to the last visible bar, so only points left of the rectangle give -1.
            int nPos = m_nStart + (int)((point.X - m_rectDraw.Left) / m_fHoriCellWidth);
            return Math.Min(nPos, GetLastPoint() - 1);
        }

        /// <summary>
        /// 设置光标位置，光标移出屏幕时平移显示区
        /// </summary>
        public void SetCurrentPoint(int nPos)
        {
            if (m_nValueNum <= 0)
            {
                m_nCurrentPoint = -1;
                return;
            }
            // The position is clamped to the data, and the window scrolls only as far as needed.
            // With 50 cells and m_nStart 250, a cursor at 310 sets m_nStart to 261.
            nPos = Math.Max(0, Math.Min(nPos, m_nValueNum - 1));
            m_nCurrentPoint = nPos;
            int nCells = GetHoriCellNum();
            if (nPos < m_nStart)
            {
                m_nStart = nPos;
            }
            else if (nPos >= m_nStart + nCells)
            {
                m_nStart = nPos - nCells + 1;
            }
        }

        /// <summary>
        /// 数值对应的纵坐标
        /// </summary>
        public double GetVertPos(double lValue)
        {
            // Equal bounds would divide by zero, so every value is placed on the bottom edge.
            if (m_lMaxValue == m_lMinValue)
            {
                return m_rectDraw.Bottom;
            }
            // Linear mapping with m_lMaxValue at the top edge and m_lMinValue at the bottom.
            return m_rectDraw.Bottom - (lValue - m_lMinValue) * m_rectDraw.Height / (m_lMaxValue - m_lMinValue);
        }

        /// <summary>
        /// 计算屏幕上 K 线中心位置和刻度
        /// </summary>
        private void RecalKLinePos()
        {
            // m_pPointPos holds one truncated pixel centre for each visible bar, starting at
            // m_nStart.
            RecalAxisScalePos();
            int nCount = GetLastPoint() - m_nStart;
            m_nHoriCellNum = GetHoriCellNum();
            m_pPointPos = new int[Math.Max(nCount, 0)];
            for (int i = 0; i < nCount; i++)
            {
                m_pPointPos[i] = (int)GetDataPos(m_nStart + i);
            }
        }

        /// <summary>
        /// 屏幕数据范围内的最大最小值
        /// </summary>
        private void CalcMaxMinValue(int nStart, int nEnd)
        {
            // The bounds start inverted so that any real value replaces them. The curve range from
            // CTechObj comes first, and bar highs and lows or volumes then widen it.
            double lMax = Int32.MinValue, lMin = Int32.MaxValue;
            if (m_pTechObj != null && m_pTechObj.m_nCurves > 0)
            {
                m_pTechObj.CalcMaxMinValue(this, nStart, nEnd, true);
                lMax = m_pTechObj.GetMaxValue();
                lMin = m_pTechObj.GetMinValue();
            }
            for (int i = nStart; i < nEnd; i++)
            {
                if (m_nTechType == 21)
                {
                    lMax = Math.Max(lMax, m_pData[i].m_lMaxPrice);
                    lMin = Math.Min(lMin, m_pData[i].m_lMinPrice);
                }
                else if (m_nTechType == 22)
                {
                    lMax = Math.Max(lMax, GetVolume(i));
                    // The volume axis always starts at 0, whatever the curves hold.
                    lMin = 0;
                }
            }
            // Still inverted means nothing set the range, so both bounds become 0 and GetVertPos
            // puts everything on the bottom edge.
            if (lMax < lMin)
            {
                lMax = lMin = 0;
            }
            m_lMaxValue = lMax;
            m_lMinValue = lMin;
            // Value per vertical grid cell for the axis, or 0 when no cell count is set.
            m_fUnitValue = m_nVertCellNum > 0 ? (m_lMaxValue - m_lMinValue) / m_nVertCellNum : 0;
        }

        private double GetVolume(int nPos)
        {
            // Uses the same divisor as CTechMasterObj applies to volume, so the bars and the VOL
            // averages share one scale.
            int nDiv = (m_pTechObj != null && m_pTechObj.m_iDiv > 0) ? m_pTechObj.m_iDiv : 1;
            return (double)m_pData[nPos].m_lTotal / nDiv;
        }

        private int GetShowDiv()
        {
            return m_nTechDiv > 0 ? m_nTechDiv : m_nDivide;
        }

        private int GetShowDecimal()
        {
            return m_nTechDiv > 0 ? m_nTechDecimal : m_nDecimal;
        }
        #endregion

        #region 绘图
        public void Draw(GarvilixPanel pDC)
        {
            // Any exception while drawing is caught and dropped, leaving on pDC whatever was added
            // before it.
            try
            {
                if (pDC == null || m_rectDraw.IsEmpty || m_rectDraw.Width <= 0 || m_rectDraw.Height <= 0)
                {
                    return;
                }
                // Positions must be recomputed before m_nStart and GetLastPoint are read. The
                // range must be known before the axis and GetVertPos are used.
                RecalKLinePos();
                int nStart = m_nStart;
                int nEnd = GetLastPoint();
                if (m_pData == null || nEnd <= nStart)
                {
                    return;
                }
                CalcMaxMinValue(nStart, nEnd);
                DrawVAxis(pDC, (int)m_lMinValue, m_fUnitValue, GetShowDiv(), GetShowDecimal(),
                    GarvilixColorSetData.Instance.Boder_Line_Color, GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);

                Rectangle pFrame = new Rectangle();
                pFrame.Margin = new Thickness(m_rectDraw.Left, m_rectDraw.Top, 0, 0);
                pFrame.Width = m_rectDraw.Width;
                pFrame.Height = m_rectDraw.Height;
                pFrame.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
                pFrame.StrokeThickness = 1;
                pDC.Children.Add(pFrame);

                int nCount = nEnd - nStart;
                if (m_nTechType == 21)
                {
                    DrawKLine(pDC, nStart, nEnd);
                }
                else if (m_nTechType == 22)
                {
                    DrawVolume(pDC, nStart, nEnd);
                }
                if (m_pTechObj != null)
                {
                    for (int i = 0; i < m_pTechObj.m_nCurves; i++)
                    {
                        int[] pValues = new int[nCount];
                        // Only the visible slice of each curve is copied, so pValues[0] belongs to
                        // bar m_nStart.
                        Array.Copy(m_pTechObj.m_ppCurveValue[i], nStart, pValues, 0, nCount);
                        // The third MACD curve is drawn as bars growing from the zero line instead
                        // of as a line.
                        if (m_pTechObj.GetName() == "MACD" && i == 2)
                        {
                            DrawBarStyle2(pDC, 1, GarvilixColors.GarvilixLineUpColor, GarvilixColorSetData.Instance.KL_Rectangular_Color,
                                pValues, m_lMaxValue - m_lMinValue, (int)GetVertPos(0), nCount);
                            continue;
                        }
                        DrawCurveStyle1(pDC, 1, m_pTechObj.m_pColorValue[i], pValues, m_lMaxValue, m_lMinValue, nCount);
                    }
                }
                if (m_bIsDrawTitle && m_nCurrentPoint >= 0)
                {
                    DrawValueNew(pDC, m_nCurrentPoint);
                }
            }
            catch
            {
            }
        }

        //画K线：阳线空心，阴线实心
        private void DrawKLine(Panel pDC, int nStart, int nEnd)
        {
            // The body leaves a 1-pixel gap on each side of the cell and is never narrower than 1
            // pixel.
            double fBody = Math.Max(1, m_fHoriCellWidth - 2);
            for (int i = nStart; i < nEnd; i++)
            {
                StockCompDayData pDay = m_pData[i];
                double x = GetDataPos(i);
                bool bUp = pDay.m_lClosePrice >= pDay.m_lOpenPrice;
                Color clr = bUp ? GarvilixColors.GarvilixLineUpColor : GarvilixColorSetData.Instance.KL_Rectangular_Color;

                Line pLine = new Line();
                pLine.X1 = x;
                pLine.Y1 = GetVertPos(pDay.m_lMaxPrice);
                pLine.X2 = x;
                pLine.Y2 = GetVertPos(pDay.m_lMinPrice);
                pLine.Stroke = new SolidColorBrush(clr);
                pLine.StrokeThickness = 1;
                pDC.Children.Add(pLine);

                double yTop = GetVertPos(Math.Max(pDay.m_lOpenPrice, pDay.m_lClosePrice));
                double yBottom = GetVertPos(Math.Min(pDay.m_lOpenPrice, pDay.m_lClosePrice));
                Rectangle pBody = new Rectangle();
                pBody.Margin = new Thickness(x - fBody / 2, yTop, 0, 0);
                pBody.Width = fBody;
                // A minimum height of 1 keeps a bar whose open equals its close visible as a flat
                // line.
                pBody.Height = Math.Max(1, yBottom - yTop);
                pBody.Stroke = new SolidColorBrush(clr);
                pBody.StrokeThickness = 1;
                // A bar whose close is at or above its open is drawn hollow by filling it with the
                // panel background; a falling bar is filled with its line colour.
                pBody.Fill = bUp ? new SolidColorBrush(GarvilixColors.DrawPanelBackground) : new SolidColorBrush(clr);
                pDC.Children.Add(pBody);
            }
        }

        //画成交量柱
        private void DrawVolume(Panel pDC, int nStart, int nEnd)
        {
            double fBody = Math.Max(1, m_fHoriCellWidth - 2);
            for (int i = nStart; i < nEnd; i++)
            {
                bool bUp = m_pData[i].m_lClosePrice >= m_pData[i].m_lOpenPrice;
                Color clr = bUp ? GarvilixColors.GarvilixLineUpColor : GarvilixColorSetData.Instance.KL_Rectangular_Color;
                double yTop = GetVertPos(GetVolume(i));
                Rectangle pBody = new Rectangle();
                pBody.Margin = new Thickness(GetDataPos(i) - fBody / 2, yTop, 0, 0);
                pBody.Width = fBody;
                // Each volume bar reaches from the bottom edge up to its volume, with at least 1
                // pixel of height.
                pBody.Height = Math.Max(1, m_rectDraw.Bottom - yTop);
                pBody.Stroke = new SolidColorBrush(clr);
                pBody.StrokeThickness = 1;
                pBody.Fill = bUp ? new SolidColorBrush(GarvilixColors.DrawPanelBackground) : new SolidColorBrush(clr);
                pDC.Children.Add(pBody);
            }
        }

        /// <summary>
        /// 在标题栏右侧画指标名称和参数
        /// </summary>
        public void DrawQueueText(GarvilixPanel pDC)
        {
            if (pDC == null || m_pTechObj == null || m_rectValue.IsEmpty)
            {
                return;
            }
            string strText = m_pTechObj.GetName();
            if (m_pTechObj.m_pParamValue != null && m_pTechObj.m_pParamValue.Length > 0)
            {
                // For example, MACD with parameters 12, 26 and 9 shows "MACD(12,26,9)".
                strText += "(" + string.Join(",", m_pTechObj.m_pParamValue) + ")";
            }
            TextBlock pText = new TextBlock();
            pText.Text = strText;
            pText.FontSize = m_nFontSize;
            pText.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            pText.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // The text is measured first so it can be right-aligned inside m_rectValue,
            // m_nMarginLeftSpace in from the right edge.
            pText.Margin = new Thickness(m_rectValue.Right - pText.ActualWidth - m_nMarginLeftSpace, m_rectValue.Top + 3, 0, 0);
            pDC.Children.Add(pText);
        }

        /// <summary>
        /// 在标题栏画 nPos 处的各曲线值
        /// </summary>
        public void DrawValueNew(Panel pDC, int nPos)
        {
            if (pDC == null || m_pTechObj == null || m_rectValue.IsEmpty)
            {
                return;
            }
            if (m_pValueText == null)
            {
                m_pValueText = new TextBlock();
            }
            // A single TextBlock is reused. It is detached from its previous panel first, because
            // a XAML element can have only one parent.
            Panel pParent = m_pValueText.Parent as Panel;
            if (pParent != null)
            {
                pParent.Children.Remove(m_pValueText);
            }
            m_pTechObj.DrawExplainTextNew(pDC, m_pValueText, m_rectValue, nPos, GetShowDiv(), GetShowDecimal(), this);
        }

        /// <summary>
        /// 左侧刻度需要的宽度
        /// </summary>
        public double GetLeftWidth()
        {
            double dblWidth = 0;
            double nDiv = GetShowDiv();
            m_numFormatDecimal.NumberDecimalDigits = GetShowDecimal();
            foreach (double lValue in new double[] { m_lMaxValue, m_lMinValue })
            {
                TextBlock txtbk = new TextBlock();
                // The max and min bounds are formatted with the display divisor and decimals the
                // axis uses, and the wider of the two widths is returned.
                txtbk.Text = (lValue / nDiv).ToString("N", m_numFormatDecimal);
                txtbk.FontSize = m_nFontSize;
                txtbk.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                dblWidth = Math.Max(dblWidth, txtbk.ActualWidth);
            }
            return dblWidth;
        }
        #endregion
    }
}
