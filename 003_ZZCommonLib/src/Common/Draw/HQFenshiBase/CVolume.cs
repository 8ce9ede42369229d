/*
 * Draws a volume panel in two passes. First, DrawGridVolume lays down a background canvas, the
 * grid and right-aligned volume labels; then a CDrawBase helper draws the volume bars.
 * SetUnitValue supplies the data by keeping references to the caller's volume and price arrays and
 * updating the maximum. RecalAxisScalePos derives the pixels per point and rescales that maximum,
 * and Draw uses both. GetLeftWidth repeats Draw's cell count and label rule to measure the widest
 * label, and DrawCursorData shows one volume readout for the point under the cursor on a panel
 * reached through the data manager.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.Draw.HQFenshiBase
{
    public class CVolume : CBase
    {
        /// <summary>
        /// This helper owns the drawing rectangle, the axis scaling and the bar drawing; only the
        /// Rect constructor creates it.
        /// </summary>
        public CDrawBase m_pVolume;
        /// <summary>
        /// Largest volume, truncated to int; it sets both the label scale in DrawGridVolume and the
        /// maximum passed to DrawVolumeBar.
        /// </summary>
        private int m_lMaxValue;
        public int m_nValueNum;
        /// <summary>
        /// Assigned by reference in SetUnitValue, so later changes the caller makes to the array
        /// are seen at the next draw.
        /// </summary>
        private Int64[] m_pValues;
        private double[] m_pPriceValues;
        /// <summary>
        /// Width in pixels given to each data point; RecalAxisScalePos keeps it at 1 or more.
        /// </summary>
        private int m_nPixelsPerPoint;  //每点象素数

        public double[] m_Volume;

        public int m_nMaxLength = 0;

        public int m_nLeftMargin;

        /// <summary>
        /// The readout DrawCursorData is currently showing, kept so the next call can remove it
        /// first.
        /// </summary>
        private StackPanel m_pStackPanel;

        public CVolume() : base()
        {
        }

        public CVolume(Rect rect, ViewDrawIndexContainer pDataMgt)
            : base(rect, pDataMgt)
        {
            m_lMaxValue = 0;
            m_nValueNum = 0;
            m_pValues = null;
            m_pPriceValues = null;
            m_nPixelsPerPoint = 0;
            m_nLeftMargin = 50;

            m_pVolume = new CDrawBase(rect, pDataMgt);
        }

        public void Clear()
        {
            m_lMaxValue = 0;
            m_nValueNum = 0;
            m_nPixelsPerPoint = 0;
            // The array references stay assigned here, unlike SetUnitValue with a size of 0, which
            // sets both to null and so stops Draw from drawing bars.
            CZZSystem.SetayZero(m_pValues, 0);
            CZZSystem.SetayZero(m_pPriceValues, 0);

        }

        public void Draw(Panel pDC)
        {
            // Any exception during drawing is caught and dropped, leaving whatever had already
            // been added to pDC.
            try
            {
                if (pDC == null)
                {
                    return;
                }
                // A panel for which IsShow returns false draws nothing.
                if (!this.IsShow())
                {
                    return;
                }
                if (m_pVolume == null)
                {
                    return;
                }
                //画横轴
                int nVertCellNum = (int)(m_DCRect.Height / 39);
                // Same cell rule as GetLeftWidth; the two must stay in step so the measured label
                // width matches the labels drawn here.
                if (nVertCellNum == 0)
                {
                    nVertCellNum++;
                }

                if (nVertCellNum % 2 != 0)
                {
                    nVertCellNum++;
                }

                // Rescaling runs before the drawing rectangle is read, so the grid and the bars
                // use the updated layout.
                this.m_pVolume.AutoSetRecalAxisScalePos();
                Rect lRight = this.m_pVolume.m_rectDraw; int nxGridCount = 4;
                // The grid goes onto pDC before the bars, so the bars are added later and appear
                // above it.
                this.DrawGridVolume(pDC, (int)lRight.Left, (int)lRight.Top, (int)lRight.Right, (int)lRight.Bottom, nxGridCount, nVertCellNum, GarvilixColorSetData.Instance.Boder_Line_Color);

                // Both arrays are set only after SetUnitValue received a non-zero size; until then
                // only the grid is drawn.
                if (m_pValues != null && m_pPriceValues != null)
                {
                    m_pVolume.DrawVolumeBar(pDC, m_nPixelsPerPoint, m_pValues, m_pPriceValues, m_lMaxValue, 0, m_nValueNum);
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// 绘制成交量的坐标
        /// </summary>
        /// <param name="pDC"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        /// <param name="nXGridCount"></param>
        /// <param name="nYGridCount"></param>
        /// <param name="LineCol"></param>
        public void DrawGridVolume(Panel pDC, int left, int top, int right, int bottom, int nXGridCount, int nYGridCount, Color LineCol)
        {
            // Zero rows would divide by zero in the row step and label computations below.
            if (nYGridCount == 0)
            {
                return;
            }

            // The background canvas is added first so every line and label drawn after it sits on
            // top; its position comes from the helper's value rectangle plus HeightRV, not from
            // left and top.
            Canvas canvas = new Canvas();
            canvas.Width = right;
            canvas.Height = bottom - top;

            canvas.Margin = new Thickness(m_pVolume.m_rectValue.Left, m_pVolume.m_rectValue.Top + m_pVolume.HeightRV, 0, 0);
            canvas.Background = new SolidColorBrush(GarvilixColors.DrawPanelBackground);
            pDC.Children.Add(canvas);

            float stepy = (float)(bottom - top) / nYGridCount;
            // With left 50, right 450 and four columns, stepx is 100 and the vertical lines fall
            // at 50, 150, 250 and 350; the right edge is drawn later as a border.
            float stepx = (float)(right - left) / nXGridCount;

            Line line;
            for (int i = 0; i < nXGridCount; i++)
            {
                line = new Line()
                {
                    X1 = left + i * stepx,
                    Y1 = top,
                    X2 = left + i * stepx,
                    Y2 = bottom,
                    Stroke = new SolidColorBrush(LineCol),
                    StrokeThickness = 1
                };

                pDC.Children.Add(line);
            }
            //获取市场代码
            StockUserInfo stkInfo = this.m_pDataMgt.GetCurrentStock();
            // GetCurrentStock must return a stock, because its code type is read on this line.
            bool bIsPriceDrawAsFloat = ((stkInfo.m_ciStockCode.m_cCodeType & 0xF) == 0);
            ushort stockType1 = 0x1000;
            if (stkInfo != null)
            {
                stockType1 = (ushort)CZZHsStruct.MakeMarket(stkInfo.m_ciStockCode.m_cCodeType);
            }


            int VolMax;

            // Labels show the raw volume when the low four bits of the code type are zero, the
            // market is 0x4000 or the sub-market is 3; otherwise the volume is divided by 100. The
            // integer division truncates: a maximum of 120000 over 6 rows gives 20000 per row, or
            // 200 in the divided case.
            if (bIsPriceDrawAsFloat || stockType1 == 0x4000 || CZZHsStruct.MakeSubMarket(stkInfo.m_ciStockCode.m_cCodeType) == 3)
            {
                VolMax = m_lMaxValue / nYGridCount;
            }
            else
            {
                VolMax = m_lMaxValue / nYGridCount / 100;
            }

            // Labels count down from the top: with 6 rows, the five inner lines show 5, 4, 3, 2
            // and 1 times VolMax, and neither the top nor the bottom edge gets a label.
            int nVolDesc = nYGridCount - 1;
            for (int i = 1; i < nYGridCount; i++)
            {
                Line lineGrid = new Line()
                {
                    X1 = left,
                    Y1 = top + i * stepy,
                    X2 = right,
                    Y2 = top + i * stepy,
                    Stroke = new SolidColorBrush(LineCol),
                    StrokeThickness = 1
                };

                pDC.Children.Add(lineGrid);
                // When truncation gives 0, for example a maximum of 500 over 6 rows with the
                // division by 100, the grid lines are drawn without labels.
                if (VolMax > 0)
                {
                    // The label's top sits 8 pixels above its grid line, and its width ends at the
                    // helper's left margin; right alignment makes the digits end just left of the
                    // chart.
                    TextBlock text = new TextBlock()
                    {
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FENSHI_VolumeAxis_Color),
                        FontSize = m_pVolume.m_nFontSize,
                        Margin = new Thickness(0, top + i * stepy - 8, 0, 0),
                        Width = m_pVolume.m_nLeftMargin - m_nMarginLeftSpace / 2d,
                        TextAlignment = TextAlignment.Right
                    };
                    string strVolMax = (VolMax * nVolDesc).ToString();
                    text.Text = strVolMax;
                    nVolDesc--;
                    pDC.Children.Add(text);
                }

            }


            // Top and bottom border lines span the full grid width.
            Line line0 = new Line()
            {
                X1 = left,
                Y1 = top,
                X2 = right,
                Y2 = top,
                Stroke = new SolidColorBrush(LineCol),
                StrokeThickness = 1
            };
            line = line0;
            pDC.Children.Add(line);
            line = null;

            Line line1 = new Line()
            {
                X1 = left,
                Y1 = bottom,
                X2 = right,
                Y2 = bottom,
                Stroke = new SolidColorBrush(LineCol),
                StrokeThickness = 1
            };
            line = line1;
            pDC.Children.Add(line);
            line = null;

            // The two vertical border lines run to bottom + 1 so the lower corners are filled.
            Line line2 = new Line()
            {
                X1 = right,
                Y1 = top,
                X2 = right,
                Y2 = bottom + 1,
                Stroke = new SolidColorBrush(LineCol),
                StrokeThickness = 1
            };
            line = line2;
            pDC.Children.Add(line);
            line = null;

            Line line3 = new Line()
            {
                X1 = left,
                Y1 = top,
                X2 = left,
                Y2 = bottom + 1,
                Stroke = new SolidColorBrush(LineCol),
                StrokeThickness = 1
            };
            line = line3;
            pDC.Children.Add(line);
        }

        public void SetLeftMergin(double nLeft)
        {
            m_pVolume.SetLeftMergin(nLeft);
        }

        public override void SetSize(Rect rect)
        {
            // Empty or zero-sized rectangles are ignored, and the previous size is kept.
            if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0)
            {
                this.m_DCRect = rect;
                m_pVolume.SetSize(this.m_DCRect);
            }
        }

        public void RecalAxisScalePos()
        {
            // There is nothing to scale until the helper exists and has a drawing rectangle.
            if (m_pVolume == null || (this.m_pVolume.m_rectDraw.IsEmpty))
            {
                return;
            }

            m_pVolume.RecalAxisScalePos();
            // The cast applies to the width before the division, so this is integer division: a
            // width of 482 over 241 points gives 2, and a width of 200 gives 0, which is raised to
            // 1 below.
            this.m_nPixelsPerPoint = (int)this.m_pVolume.m_rectDraw.Width / m_pVolume.m_nHoriPoints;
            if (this.m_nPixelsPerPoint <= 0)
            {
                this.m_nPixelsPerPoint = 1;
            }

            // The maximum is rescaled only when the helper has vertical cells, and the result is
            // truncated to int.
            if (m_pVolume.m_nVertCellNum > 0)
            {
                this.m_lMaxValue = (int)m_pVolume.RecalUnitMaxValue(this.m_lMaxValue);
            }
        }

        public void SetUnitValue(Int64[] pData, double[] pPriceValues, int nStart, int nSize)
        {
            // A null array leaves the previous data and maximum unchanged.
            if (pData == null || pPriceValues == null)
            {
                return;
            }

            this.m_nValueNum = nSize;
            // An empty series resets the maximum and drops both arrays, so Draw skips the bars and
            // DrawCursorData returns at once.
            if (m_nValueNum == 0)
            {
                m_lMaxValue = 0;
                m_nValueNum = 0;
                m_pValues = null;
                m_pPriceValues = null;
                return;
            }

            this.m_pValues = pData;
            m_pPriceValues = pPriceValues;
            double nMaxV = (double)m_lMaxValue;
            double nMinV = 0;

            // A start of 0 seeds the search with 0, so the maximum comes from this data alone; any
            // other start passes the current maximum as the seed.
            if (nStart == 0)
            {
                nMaxV = 0;
            }

            this.m_lMaxValue = (int)m_pVolume.GetMaxMinValue(m_pValues, nStart, nSize, nMaxV, nMinV, true);
            // nMaxV is passed by value, so this compares the result with the seed; rescaling is
            // skipped when the maximum did not change.
            if (nMaxV != this.m_lMaxValue)
            {
                this.m_lMaxValue = (int)m_pVolume.RecalUnitMaxValue(this.m_lMaxValue);
            }
        }

        /// <summary>
        /// 得到成交量左侧宽度
        /// </summary>
        /// <returns></returns>
        public double GetLeftWidth()
        {
            double dblWidth = 0;

            // Same cell count and label rule as Draw, so the widths measured here belong to the
            // labels DrawGridVolume will create.
            int nVertCellNum = (int)(m_DCRect.Height / 39);
            if (nVertCellNum == 0)
            {
                nVertCellNum++;
            }

            if (nVertCellNum % 2 != 0)
            {
                nVertCellNum++;
            }
            int useCellNum = nVertCellNum - 1;

            StockUserInfo stkInfo = this.m_pDataMgt.GetCurrentStock();
            bool bIsPriceDrawAsFloat = ((stkInfo.m_ciStockCode.m_cCodeType & 0xF) == 0);
            ushort stockType1 = 0x1000;
            if (stkInfo != null)
            {
                stockType1 = (ushort)CZZHsStruct.MakeMarket(stkInfo.m_ciStockCode.m_cCodeType);
            }

            int VolMax;

            if (bIsPriceDrawAsFloat || stockType1 == 0x4000 || CZZHsStruct.MakeSubMarket(stkInfo.m_ciStockCode.m_cCodeType) == 3)
            {
                VolMax = m_lMaxValue / nVertCellNum;
            }
            else
            {
                VolMax = m_lMaxValue / nVertCellNum / 100;
            }

            // Each label is measured without limits and the widest is kept; when VolMax truncates
            // to 0, no labels exist and the result stays 0.
            for (int i = 1; i < nVertCellNum; i++)
            {
                if (VolMax > 0)
                {
                    TextBlock txtbk = new TextBlock();
                    string volMax = (VolMax * useCellNum).ToString();
                    txtbk.Text = volMax;
                    txtbk.FontSize = m_pVolume.m_nFontSize;
                    txtbk.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (dblWidth < txtbk.ActualWidth)
                    {
                        dblWidth = txtbk.ActualWidth;
                    }

                    useCellNum--;
                }
            }
            return dblWidth;
        }


        /// <summary>
        /// 在成交量画板中的固定区域显示当前光标所在位置的成交量值
        /// </summary>
        /// <param name="point"></param>
        public void DrawCursorData(Point point)
        {
            // A result of -1 means the point has no horizontal data position, and nothing is
            // shown.
            int nPos = m_pVolume.GetHoriPos(point);

            if (nPos == -1 || m_pPriceValues == null)
            {
                return;
            }

            // A cursor past the last data point shows the last value instead.
            if (nPos > this.m_nValueNum - 1)
            {
                nPos = this.m_nValueNum - 1;
            }

            Rect lRect = m_pVolume.m_rectDraw;

            //获取市场代码
            StockUserInfo stkInfo = this.m_pDataMgt.GetCurrentStock();
            bool bIsPriceDrawAsFloat = ((stkInfo.m_ciStockCode.m_cCodeType & 0xF) == 0);
            ushort stockType1 = 0x1000;

            if (stkInfo != null)
            {
                stockType1 = (ushort)CZZHsStruct.MakeMarket(stkInfo.m_ciStockCode.m_cCodeType);
            }

            int nPrecise;
            // The same condition as the axis labels picks a precision of 1 or 100, which is passed
            // to LongToString with the volume.
            if (bIsPriceDrawAsFloat || stockType1 == 0x4000 || CZZHsStruct.MakeSubMarket(stkInfo.m_ciStockCode.m_cCodeType) == 3)
            {
                nPrecise = 1;
            }
            else
            {
                nPrecise = 100;
            }

            // The old readout is removed before a new one is added, so repeated cursor moves leave
            // a single readout.
            if (this.m_pStackPanel != null)
            {
                m_pDataMgt.m_pPrice.m_pFenSelObj.m_rectDrawPanel.Children.Remove(this.m_pStackPanel);
            }
            // The readout sits 5 pixels from the left and 3 pixels below lRect.Top minus HeightRV.
            m_pStackPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(5, lRect.Top - m_pVolume.HeightRV + 3, 0, 0)

            };

            TextBlock txtbkxx = new TextBlock()
            {
                Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color),
                Text = "成交量:",
                FontSize = 16,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left
            };
            this.m_pStackPanel.Children.Add(txtbkxx);
            txtbkxx = new TextBlock()
            {
                Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color),
                FontSize = 16,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left
            };

            string strPos = CZZSystem.LongToString(this.m_pValues[nPos], 1, nPrecise);
            txtbkxx.Text = strPos;
            this.m_pStackPanel.Children.Add(txtbkxx);

            // The readout goes onto the draw panel reached through the data manager's price
            // object, not onto the pDC used by Draw.
            m_pDataMgt.m_pPrice.m_pFenSelObj.m_rectDrawPanel.Children.Add(this.m_pStackPanel);
        }

    }
}
