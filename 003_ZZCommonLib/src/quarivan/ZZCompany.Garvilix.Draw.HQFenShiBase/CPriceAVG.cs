/*
 * Draws the price panel of an intraday chart: a grid centred on a reference price, price labels in
 * the left margin, a price curve, an average curve and, for one stock type, trend bars.
 * SetUnitValue takes the price and average arrays with the reference and range, finds the largest
 * distance of any value from the reference and hands twice that span to the CDrawBase helper,
 * which works out a per-cell unit from it. Draw then lays out the grid through DrawGridPrice,
 * which also records the middle line's y position, before any curve or bar is drawn against the
 * resulting maximum and minimum. DrawCursorData reads the same stored arrays at the cursor's index
 * to fill an info panel and a one-line summary strip. SetSize and SetLeftMergin keep the helper's
 * geometry in step with this object's rectangle and margin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Media;
using Windows.Foundation;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Help.TechTrend;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Draw.HQFenshiBase;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.UI.View;
using ALNOVIK.Garvilix.UI.Views;


namespace ALNOVIK.Garvilix.Common.Draw.HQFenshiBase
{
	/// <summary>
	/// Price-and-average layer over a CDrawBase: this class holds the scale state (reference,
	/// maximum distance, stored arrays), while the helper does the axis arithmetic, curve drawing
	/// and the mapping from position to index and from index to time.
	/// </summary>
	public class CPriceAVG : CBase
	{
		/// <summary>
		/// Drawing helper for the axis scale and curves. It is null only after the parameterless
		/// constructor, and Draw, SetUnitValue and SetSize then return early.
		/// </summary>
		public CDrawBase m_pPrice;
		public Int16 m_StockType;
		/// <summary>
		/// Sub type value: IsLiangBi treats 1 through 5 as its set, and Clear resets it to 0.
		/// </summary>
		public Int16 m_nLiangBi;      //量比
		public double m_fUnitValue;
		/// <summary>
		/// Largest distance of any shown value from m_lReference, set by SetUnitValue. Twice this
		/// value is the full span passed to RecalUnitMaxValue, so the scale covers it on both sides
		/// of the reference.
		/// </summary>
		public int m_lMaxDiff;
		/// <summary>
		/// Centre value of the scale: grid labels are this reference plus whole units, and the
		/// cursor panel colours values by their sign relative to it.
		/// </summary>
		public int m_lReference;
		/// <summary>
		/// Count of valid points. Curve drawing is limited to it, and DrawCursorData clamps the
		/// cursor index to it.
		/// </summary>
		public int m_nValueNum;
		public int m_nCurveWidth;
		public int m_bShowRate;
		/// <summary>
		/// Y position of the middle grid line. DrawGridPrice writes it and Draw uses it as the base
		/// for trend bars, so it is only current after the grid has been drawn.
		/// </summary>
		public int m_nRefPos;
		public Boolean m_bShowRateLeft;
		public int m_nVertCellNum;		//坐标数量

		/// <summary>
		/// The price, average and trend arrays are array references kept as passed in, so values
		/// the caller changes afterwards appear on the next draw.
		/// </summary>
		private Double[] m_pPriceValues;
		private Double[] m_pAvePriceValues;
		private Double[] m_pTrendValues;

		public int m_nMaxLength = 10;
		/// <summary>
		/// Height of one vertical grid cell, recomputed by each DrawGridPrice call and used to
		/// place the labels.
		/// </summary>
		public double m_nVertCellHeight = 35;
		/// <summary>
		/// The summary strip last added by DrawCursorData, kept so that the next call can remove it
		/// before adding a new one.
		/// </summary>
		private StackPanel m_pStackPanel = null;

		public double m_nLeftMargin;


		/// <summary>
		/// Leaves m_pPrice null, so Draw, SetUnitValue and SetSize do nothing for an instance built
		/// this way.
		/// </summary>
		public CPriceAVG()
		{
			this.m_nMaxLength = 0;
		}

		public CPriceAVG(Rect rect, ViewDrawIndexContainer pDataMgt)
		:base(rect, pDataMgt)
		{
			// The helper shares the rectangle and data manager. Clear then puts every scale field
			// in its empty state, with the stock type set to general stock.
			m_pPrice = new CDrawBase(rect, pDataMgt);
			m_pPrice.m_nAxisStyle = 2;
			Clear();
		}

        /// <summary>
        /// 设置十字光标
        /// </summary>
        /// <param name="nCursorPos"></param>
        public void SetCurrentPoint(int nCursorPos)
        {

        }
		
		/// <summary>
		/// 判断是否为量比
		/// </summary>
		public Boolean IsLiangBi()
		{
			// True for sub type values 1 to 5 inclusive; 0 (the value after Clear) and every other
			// value give false.
			return m_nLiangBi == 1 || m_nLiangBi == 2 || m_nLiangBi == 3|| m_nLiangBi == 4 || m_nLiangBi == 5;
		}
		
        public void SetStockType(Int16 nType)
        {
          // The stock type picks the branch in Draw: general stock gets the average curve only,
          // while ShSz stock also gets the trend bars.
          m_StockType = (Int16)nType;
        }

       public Int16 GetStockType()
        {
          return m_StockType;
        }

        public Boolean IsStockType(Int16 nType)
        {
          return m_StockType == nType;
        }

		public void SetLiangBi(Int16 nType)
		{
			m_nLiangBi = (Int16)nType;
		}
		
		public Int32 GetSubType()
		{
			return m_nLiangBi;
		}
		
		public Boolean IsSubType(Int16 subType)
		{
			return m_nLiangBi == subType;
		}

        /// <summary>
        /// 获取m_pPrice
        /// </summary>
        /// <returns></returns>
        public CDrawBase GetObj()
        {
            return m_pPrice;
        }
        /// <summary>
        /// Resets scale and data to an empty state; with the arrays null, Draw adds no curves and
        /// DrawCursorData returns at once.
        /// </summary>
        public void Clear()
        {
            m_lMaxDiff = 0;
            m_lReference = 0;
            m_nValueNum = 0;
            m_pPriceValues = null;
            m_pAvePriceValues = null;
            m_pTrendValues = null;
            m_fUnitValue = 0;
            m_nCurveWidth = 1;
            m_bShowRate = 0;
            m_nRefPos = 0;
            m_StockType = CFenshiAnalysis.GeneralStock;
            m_nLiangBi = 0;
            m_bShowRateLeft = false;
        }

		/// <summary>
		/// The order of steps matters: the grid is laid out first, then the maximum and minimum are
		/// fixed from the reference, and only then are the curves and bars drawn, since they need
		/// those limits and m_nRefPos.
		/// </summary>
		public void Draw(GarvilixPanel pDC)
		{
			if (m_pPrice == null)
			{
				return;
			}

			int cellNum = 0;
			
			//画坐标，获取上下限
			if (m_pPrice.m_nVertCellNum == 0)
			{
				var rect = GetRect();
				// When the helper has no cell count, one cell is taken per 80 units of height,
				// using integer division. A height of 330 gives 4 cells; a height of 250 gives 3,
				// which is then cut to 2 so the count is even and the middle line lands on the
				// reference.
				cellNum = (int)rect.Height / 80;
				// 让单元数量为偶数
				if (cellNum % 2 != 0)
				{
					cellNum--;
				}
			}
			else
			{
				// 让单元数量为偶数
				if (m_pPrice.m_nVertCellNum % 2 != 0)
				{
					// The same even rule applies to a count that was already set, and the result
					// is written back to the helper so its own unit arithmetic uses the even value
					// too.
					m_pPrice.m_nVertCellNum--;
				}
				cellNum = m_pPrice.m_nVertCellNum;
			}
			// Only a count already set on the helper triggers RecalUnitMaxValue here; a count
			// derived from the height is used for the grid alone.
			if (m_pPrice.m_nVertCellNum > 0)
			{
				m_pPrice.RecalUnitMaxValue(m_lMaxDiff * 2);
			}

			var rectDraw = m_pPrice.m_rectDraw;
			var horiGridCnt = 4;

			// Four vertical columns. DrawGridPrice also sets m_nRefPos and m_nVertCellHeight, both
			// read later in this method.
			DrawGridPrice(pDC, rectDraw.Left, rectDraw.Top, rectDraw.Right, rectDraw.Bottom, horiGridCnt, cellNum, 1);
			
			m_pPrice.AutoSetRecalAxisScalePos();
			// The limits are the reference plus or minus half the cells in units, where the half
			// uses integer division. With reference 1000, 4 cells and unit 12.5: max 1000 + 2 ×
			// 12.5 + 0.5 = 1025.5 and min 1000 − 25 + 0.5 = 975.5.
			m_pPrice.m_lMaxValue = m_lReference + m_pPrice.m_nVertCellNum / 2 * m_pPrice.m_fUnitValue + 0.5;
			m_pPrice.m_lMinValue = m_lReference - m_pPrice.m_nVertCellNum / 2 * m_pPrice.m_fUnitValue + 0.5;

			// Code type used when there is no current stock, so the market checks below still have
			// a value to test.
			ushort cType = 0x1000;
			StockUserInfo key = m_pDataMgt.GetCurrentStock();
			if (key != null)
			{
				cType = key.m_ciStockCode.m_cCodeType;
			}

			// A nonzero sub market sends the code into the average-only branch even when the stock
			// type is not general stock.
			bool bShZsDone = CZZHsStruct.MakeSubMarket(cType) != 0;
			//求的均价，而不是指数
			if (IsStockType(CFenshiAnalysis.GeneralStock) || bShZsDone )
			{
                if (m_pAvePriceValues != null)
                {
                    // The average curve is drawn only for these three market values of the code
                    // type; other markets get no average line in this branch.
                    if (CZZHsStruct.MakeMarket(cType) == 0x1000 || CZZHsStruct.MakeMarket(cType) == 0x4000 || CZZHsStruct.MakeMarket(cType) == 0x2000)
                    {
                        m_pPrice.DrawCurveStyle1(pDC, 1, 1, m_pAvePriceValues, m_pPrice.m_lMaxValue, m_pPrice.m_lMinValue, m_nValueNum);
                    }
                }
			}
			//如果是上海或者深圳的>指数
			else if (IsStockType(CFenshiAnalysis.ShSzStock))
			{
                if (m_pAvePriceValues != null)
				{
                    if (m_pTrendValues != null)
                    {
                        // Trend bars use m_nRefPos, the middle grid line's y, as their base, which
                        // is why DrawGridPrice must run before this call. They are drawn only when
                        // an average array is also present.
                        m_pPrice.DrawBarStyle2(pDC, (int)GarvilixColors.GarvilixKlWidth, GarvilixColors.GarvilixLineUpColor, GarvilixColors.GarvilixKLineDownColor, m_pTrendValues, 200, m_nRefPos, m_nValueNum);
                    }
                    m_pPrice.DrawCurveStyle1(pDC, 1, 1, m_pAvePriceValues, m_pPrice.m_lMaxValue, m_pPrice.m_lMinValue, m_nValueNum);
				}
			}

            if (m_pPriceValues != null)
            {
                // The price curve is drawn last, after the average curve and bars, and is the only
                // one not gated on stock type.
                m_pPrice.DrawCurveStyle1(pDC, 1, 0, m_pPriceValues, m_pPrice.m_lMaxValue, m_pPrice.m_lMinValue, m_nValueNum);
            }
		}
		
		/// <summary>
		/// Builds the grid as separate shapes added to pDC: a background canvas, nXGridCount + 1
		/// vertical lines, horizontal lines, and one label per row in the left margin. Row i is
		/// labelled reference + unit × (nYGridCount / 2 − i), so 4 rows with reference 1000 and
		/// unit 12.5 read 1025, 1012.5, 1000, 987.5 and 975. Any exception is caught and ignored,
		/// leaving whatever was already added.
		/// </summary>
		public void DrawGridPrice(Panel pDC, double left, double top, double right, double bottom, int nXGridCount, int nYGridCount, int LineCol)
		{		   
			try
			{
				// With no rows nothing is added, not even the background; the return also avoids a
				// division by zero below.
				if (nYGridCount == 0)
				{
					return;
				}

				// The background canvas is offset by the helper's value rectangle and HeightRV
				// rather than by left and top.
				Canvas GridCanvas = new Canvas();
				GridCanvas.Width = right;
				GridCanvas.Height = bottom - top;
                GridCanvas.Margin = new Thickness(m_pPrice.m_rectValue.Left, m_pPrice.m_rectValue.Top + m_pPrice.HeightRV, 0, 0);
				GridCanvas.Background = new SolidColorBrush(GarvilixColors.DrawPanelBackground);
				pDC.Children.Add(GridCanvas);

				double dHeightAvgValue = (bottom - top) / nYGridCount; //每个cell的高度

				double dWidthAvgValue = (right - left) / nXGridCount;	//每个cell的宽度

				// Stored for label placement; it equals dHeightAvgValue.
				m_nVertCellHeight = (bottom - top) / nYGridCount;

				//创建横坐标
				for (int i = 0; i < nXGridCount + 1; i++)
				{
					// Outer and inner vertical lines are built the same way, and i runs from 0 to
					// nXGridCount so both edges are included.
					Point point1 = new Point(left + i * dWidthAvgValue, top);
					Point point2 = new Point(left + i * dWidthAvgValue, bottom);

					point1.X = left + i * dWidthAvgValue;
					point1.Y = top;
					point2.X = left + i * dWidthAvgValue;
					point2.Y = bottom;
					Shape lineRow;
					if (i > 0 && i < nXGridCount)
					{
						lineRow = new Line();
						((Line)lineRow).X1 = point1.X;
						((Line)lineRow).Y1 = point1.Y;
						((Line)lineRow).X2 = point2.X;
						((Line)lineRow).Y2 = point2.Y;
						((Line)lineRow).Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
						((Line)lineRow).StrokeThickness = 1;
						pDC.Children.Add(lineRow);
                    }
                    else
                    {
                        lineRow = new Line();
                        ((Line)lineRow).X1 = point1.X;
                        ((Line)lineRow).Y1 = point1.Y;
                        ((Line)lineRow).X2 = point2.X;
                        ((Line)lineRow).Y2 = point2.Y;
                        ((Line)lineRow).Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
                        ((Line)lineRow).StrokeThickness = 1;
                        pDC.Children.Add(lineRow);
                    }
				}
				// Reads the current stock without a null check. If GetCurrentStock returns null,
				// the member access throws, the catch ends the method, and only the vertical lines
				// remain.
				int nUnit = TechTrendComm.GetStockPriceUnit(m_pDataMgt.GetCurrentStock().m_ciStockCode.m_cCodeType);

				// Rows fall into top, bottom, upper half, lower half and middle. Labels above the
				// middle use the up colour, labels below it the down colour, and the middle label
				// the previous-price colour.
				for (int i = 0; i <= nYGridCount; i++)
				{
					if (i == 0)
					{
						Point point1 = new Point(left, top + i * dHeightAvgValue);
						Point point2 = new Point(right, top + i * dHeightAvgValue);
						
						Line line = new Line();
						line.X1 = point1.X;
						line.Y1 = point1.Y;
						line.X2 = point2.X;
						line.Y2 = point2.Y;
						line.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
						line.StrokeThickness = 1;


						Shape lineColumn;
						lineColumn = line;
						pDC.Children.Add(lineColumn);
			
						// A zero unit, as SetUnitValue leaves it for empty data, suppresses every
						// label while keeping the lines.
						if (m_pPrice != null && m_pPrice.m_fUnitValue != 0)
						{
							TextBlock tbL = new TextBlock();
							tbL.Text = CZZSystem.LongToString((float)(m_lReference + m_pPrice.m_fUnitValue * (nYGridCount / 2 - i)), m_lReference, nUnit, m_pPrice.m_nDecimal);
							tbL.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
							tbL.HorizontalAlignment = HorizontalAlignment.Center;
							tbL.VerticalAlignment = VerticalAlignment.Center;
							tbL.Width = m_pPrice.m_nLeftMargin - m_nMarginLeftSpace / 2;
							tbL.TextAlignment = TextAlignment.Right;
							tbL.FontSize = m_pPrice.m_nFontSize;
							// The top label is pushed down by half the margin space instead of
							// being centred on its line, so it stays inside the grid's upper edge.
							double topSpace = top+ m_nVertCellHeight*i;
							tbL.Margin = new Thickness(0, topSpace + m_nMarginLeftSpace / 2, 0, 0);
							pDC.Children.Add(tbL);
						}
					}
					else if (i == nYGridCount)
					{
						// The bottom row adds only a label; its line is drawn after the loop. The
						// label is raised by its own measured height so it sits above the bottom
						// edge.
						if (m_pPrice != null && m_pPrice.m_fUnitValue != 0)
						{
							TextBlock tbL = new TextBlock();
							tbL.Text = CZZSystem.LongToString((float)(m_lReference + m_pPrice.m_fUnitValue * (nYGridCount / 2 - i)), m_lReference, nUnit, m_pPrice.m_nDecimal);
							tbL.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
							tbL.HorizontalAlignment = HorizontalAlignment.Center;
							tbL.VerticalAlignment = VerticalAlignment.Center;
							tbL.Width = m_pPrice.m_nLeftMargin - m_nMarginLeftSpace / 2;
							tbL.TextAlignment = TextAlignment.Right;
							tbL.FontSize = m_pPrice.m_nFontSize;
							tbL.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
							double topSpace = top + m_nVertCellHeight*i - tbL.ActualHeight;
							tbL.Margin = new Thickness(0, topSpace, 0, 0);
							pDC.Children.Add(tbL);


						}
					}
					else if (i < nYGridCount / 2)
					{
						Point point1 = new Point(left, top + i * dHeightAvgValue);
						Point point2 = new Point(right, top + i * dHeightAvgValue);
						
						Line line = new Line();
						line.X1 = point1.X;
						line.Y1 = point1.Y;
						line.X2 = point2.X;
						line.Y2 = point2.Y;
						line.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
						line.StrokeThickness = 1;
						
						Shape lineColumn;
						lineColumn = line;
						pDC.Children.Add(lineColumn);

						if (m_pPrice != null && m_pPrice.m_fUnitValue != 0)
						{
							TextBlock tbL = new TextBlock();
							tbL.Text = CZZSystem.LongToString((float)(m_lReference + m_pPrice.m_fUnitValue * (nYGridCount / 2 - i)), m_lReference, nUnit, m_pPrice.m_nDecimal);
							tbL.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
							tbL.HorizontalAlignment = HorizontalAlignment.Center;
							tbL.VerticalAlignment = VerticalAlignment.Center;
							tbL.Width = m_pPrice.m_nLeftMargin - m_nMarginLeftSpace / 2;
							tbL.TextAlignment = TextAlignment.Right;
							tbL.FontSize = m_pPrice.m_nFontSize;
							tbL.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
							// Half the measured height is subtracted so that the label is
							// vertically centred on its line.
							double delt = tbL.ActualHeight/2;
							double topSpace = top + m_nVertCellHeight * i - delt;
							tbL.Margin = new Thickness(0, topSpace, 0, 0);
							pDC.Children.Add(tbL);
						}


					}
					else if (i > nYGridCount / 2)
					{
						Point point1 = new Point(left, top + i * dHeightAvgValue);
						Point point2 = new Point(right, top + i * dHeightAvgValue);
						
						Line line = new Line();
						line.X1 = point1.X;
						line.Y1 = point1.Y;
						line.X2 = point2.X;
						line.Y2 = point2.Y;
						line.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
						line.StrokeThickness = 1;


						Shape lineColumn;
						lineColumn = line;
						pDC.Children.Add(lineColumn);
						if (m_pPrice != null && m_pPrice.m_fUnitValue != 0)
						{
							TextBlock tbL = new TextBlock();
							tbL.Text = CZZSystem.LongToString((float)(m_lReference + m_pPrice.m_fUnitValue * (nYGridCount / 2 - i)), m_lReference, nUnit, m_pPrice.m_nDecimal);
							tbL.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
							tbL.HorizontalAlignment = HorizontalAlignment.Center;
							tbL.VerticalAlignment = VerticalAlignment.Center;
							tbL.Width = m_pPrice.m_nLeftMargin - m_nMarginLeftSpace / 2;
							tbL.TextAlignment = TextAlignment.Right;
							tbL.FontSize = m_pPrice.m_nFontSize;
							tbL.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
							double delt = tbL.ActualHeight / 2;
							double topSpace = top + m_nVertCellHeight * i - delt;
							tbL.Margin = new Thickness(0, topSpace, 0, 0);
							pDC.Children.Add(tbL);
						}

					}
                    else if (i == nYGridCount / 2)
                    {
                        Point point1 = new Point(left, top + i * dHeightAvgValue);
                        Point point2 = new Point(right, top + i * dHeightAvgValue);
                        // The middle row's y is stored as the reference position for Draw's trend
                        // bars. With an even row count, this row carries exactly the reference
                        // value.
                        m_nRefPos = (int)(top + i * dHeightAvgValue);	//y轴参考点

                        Line line = new Line();
                        line.X1 = point1.X;
                        line.Y1 = point1.Y;
                        line.X2 = point2.X;
                        line.Y2 = point2.Y;
                        line.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
                        line.StrokeThickness = 1;

                        Shape lineColumn = null;
                        lineColumn = line;
                        pDC.Children.Add(lineColumn);

                        //  刻度
                        if (m_pPrice != null && m_pPrice.m_fUnitValue != 0)
                        {
                            TextBlock tbL = new TextBlock();
                            tbL.Text = CZZSystem.LongToString((float)(m_lReference + m_pPrice.m_fUnitValue * (nYGridCount / 2 - i)), m_lReference, nUnit, m_pPrice.m_nDecimal);
                            tbL.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FENSHI_PrePrice_Color);
                            tbL.HorizontalAlignment = HorizontalAlignment.Center;
                            tbL.VerticalAlignment = VerticalAlignment.Center;
                            tbL.Width = m_pPrice.m_nLeftMargin - m_nMarginLeftSpace / 2;
                            tbL.TextAlignment = TextAlignment.Right;
                            tbL.FontSize = m_pPrice.m_nFontSize;
                            tbL.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                            double delt = tbL.ActualHeight / 2;
                            double topSpace = top + m_nVertCellHeight * i - delt;
                            tbL.Margin = new Thickness(0, topSpace, 0, 0);
                            pDC.Children.Add(tbL);
                        }
                    }
				}
				// Bottom border, drawn after the loop because the last row adds only a label.
				Point point3 = new Point(left, bottom);
				Point point4 = new Point(right, bottom);
				
				Line line5 = new Line();
				line5.X1 = point3.X;
				line5.Y1 = point3.Y;
				line5.X2 = point4.X;
				line5.Y2 = point4.Y;
				line5.Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color);
				line5.StrokeThickness = 1;


				Shape lineColumn1 = null;
				lineColumn1 = line5;
				pDC.Children.Add(lineColumn1);
			}

			catch (Exception e)
			{
				// The exception text is discarded, so drawing errors never reach the caller.
				e.ToString();
			}
		}
		
		/// <summary>
		/// Shows the values at the cursor: the point is mapped to a data index, and the time,
		/// price, percent change, change and average at that index are written into pPanel as
		/// stacked rows in a larger font, and into a horizontal strip above the chart in a smaller
		/// font. Both use the same arrays and m_lReference that Draw used.
		/// </summary>
		public void DrawCursorData(Point point, GarvilixPanel pPanel)
		{
			int posOfx = m_pPrice.GetHoriPos(point);
			// GetHoriPos returns -1 when the point is outside the data area; without a price array
			// there is nothing to show.
			if (posOfx == -1 || m_pPriceValues == null)
			{
				return;
			}

			// The index is clamped to both the valid count and the array length, so a cursor past
			// the last point shows the last point.
			if (posOfx > m_nValueNum - 1)
			{
				posOfx = m_nValueNum - 1;
			}
			Rect rectDraw = m_pPrice.m_rectDraw;
			if (posOfx >= 0)
			{
				if (posOfx >= m_pPriceValues.Length)
				{
					posOfx = m_pPriceValues.Length - 1;
				}

                // Past index 120 the panel moves to the left edge of the drawing area. Otherwise
                // it is right-aligned, with its left edge at the area's right minus its width.
                if (posOfx > 120)
                {
                    pPanel.Margin = new Thickness(0, rectDraw.Top, 0, 0);
                }
                else
                {
                    pPanel.Margin = new Thickness(rectDraw.Right - pPanel.Width, rectDraw.Top, 0, 0);
                }


			}
			// Panel rows are 30 apart, from y 0 to 120, with captions at x 0 and values at x 50.
			int nUnit = TechTrendComm.GetStockPriceUnit(m_pDataMgt.GetCurrentStock().m_ciStockCode.m_cCodeType);
			TextBlock tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(0, 0, 0, 0);
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "时间:";
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			pPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(50, 0, 0, 0);
			tblFixTitle.Foreground = new SolidColorBrush(Colors.White);
            tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			string smPoStime = m_pPrice.GetPosTime(posOfx);
			tblFixTitle.Text = smPoStime;
			pPanel.Children.Add(tblFixTitle);
			
			
			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(0, 30, 0, 0);
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "现价:";
            tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			pPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(50, 30, 0, 0);
            tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			// The price is truncated to a whole value for formatting. Its colour follows its sign
			// against the reference: up, down or flat.
			tblFixTitle.Text = CZZSystem.LongToString((Int64)m_pPriceValues[posOfx], m_lReference, nUnit, m_pPrice.m_nDecimal);
			if (m_pPriceValues[posOfx] - m_lReference > 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
			}
			else if (m_pPriceValues[posOfx] - m_lReference < 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
			}
			else
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
			}
			pPanel.Children.Add(tblFixTitle);

			
			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(0, 60, 0, 0);
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "涨幅:";
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			pPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(50, 60, 0, 0);
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
            int nCapRatio = CZZSystem.CheckCapRatioDecimal(m_pPrice.m_nDecimal);
            // Percent change is (price − reference) × 100 / reference, with decimals taken from
            // CheckCapRatioDecimal; a price of 1025 against 1000 gives 2.5. The colour is chosen
            // by parsing the formatted string, so a change that rounds to zero shows "-" in the
            // flat colour.
            string sDetData = CZZSystem.LongToString((float)(m_pPriceValues[posOfx] - m_lReference) * 100 / m_lReference, 0, 1, nCapRatio);
			tblFixTitle.Text = sDetData + "%";
			if (Convert.ToDouble(sDetData) > 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
			}
			else if (Convert.ToDouble(sDetData) < 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
			}
			else
			{
				tblFixTitle.Text = "-";
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
			}
			pPanel.Children.Add(tblFixTitle);

			
			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(0, 90, 0, 0);
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "涨跌:";
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			pPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(50, 90, 0, 0);
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			// The absolute change is formatted against a reference of 0, and a zero change is
			// shown as "-".
			tblFixTitle.Text = CZZSystem.LongToString((Int64)(m_pPriceValues[posOfx] - m_lReference), 0, nUnit, m_pPrice.m_nDecimal);
			if (m_pPriceValues[posOfx] - m_lReference > 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
			}
			else if (m_pPriceValues[posOfx] - m_lReference < 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
			}
			else
			{
				tblFixTitle.Text = "-";
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
			}
			pPanel.Children.Add(tblFixTitle);

			
			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(0, 120, 0, 0);
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "均价:";
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			pPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Margin = new Thickness(50, 120, 0, 0);
			tblFixTitle.FontSize = 20;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			// The average at the same index is coloured by its own sign against the reference.
			string sAvgPrice = CZZSystem.LongToString((Int64)m_pAvePriceValues[posOfx], m_lReference, nUnit, m_pPrice.m_nDecimal);
			tblFixTitle.Text = sAvgPrice;
			if (m_pAvePriceValues[posOfx] - m_lReference > 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
			}
			else if (m_pAvePriceValues[posOfx] - m_lReference < 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
			}
			else
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
			}
			pPanel.Children.Add(tblFixTitle);
		
			// Removing the previous strip before adding the new one keeps a single strip on the
			// shared panel across cursor moves.
			if (m_pStackPanel != null)
			{
                m_pDataMgt.m_pPrice.m_pFenSelObj.m_rectDrawPanel.Children.Remove(m_pStackPanel);
			}

			m_pStackPanel = new StackPanel();
			m_pStackPanel.Orientation = Orientation.Horizontal;
            // The strip sits HeightRV above the drawing area's top, plus 3, and starts 5 from the
            // left.
            m_pStackPanel.Margin = new Thickness(5, rectDraw.Top- m_pPrice.HeightRV + 3, 0, 0);
			
			tblFixTitle = new TextBlock();
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "时间:";
            tblFixTitle.FontSize = 16;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			m_pStackPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Foreground = new SolidColorBrush(Colors.White);
            tblFixTitle.FontSize = 16;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			// The strip repeats the panel's five items in the same order and with the same colour
			// rules, laid out side by side.
			string smPoStime2 = m_pPrice.GetPosTime(posOfx);
			tblFixTitle.Text = smPoStime2;
			m_pStackPanel.Children.Add(tblFixTitle);
			
            tblFixTitle = new TextBlock();
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "现价:";
            tblFixTitle.FontSize = 16;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			m_pStackPanel.Children.Add(tblFixTitle);

            tblFixTitle = new TextBlock();
            tblFixTitle.FontSize = 16;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			tblFixTitle.Text = CZZSystem.LongToString((Int64)m_pPriceValues[posOfx], m_lReference, nUnit, m_pPrice.m_nDecimal);
			if (m_pPriceValues[posOfx] - m_lReference > 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
			}
			else if (m_pPriceValues[posOfx] - m_lReference < 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
			}
			else
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
			}
			m_pStackPanel.Children.Add(tblFixTitle);


            tblFixTitle = new TextBlock();
            tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            tblFixTitle.Text = "涨幅:";
            tblFixTitle.FontSize = 16;
            tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
            tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(tblFixTitle);

            tblFixTitle = new TextBlock();
            tblFixTitle.FontSize = 16;
            tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
            tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
            nCapRatio = CZZSystem.CheckCapRatioDecimal(m_pPrice.m_nDecimal);
            sDetData = CZZSystem.LongToString((float)(m_pPriceValues[posOfx] - m_lReference) * 100 / m_lReference, 0, 1, nCapRatio);
            tblFixTitle.Text = sDetData + "%";
            if (Convert.ToDouble(sDetData) > 0)
            {
                tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }

            else if (Convert.ToDouble(sDetData) < 0)
            {
                tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            else
            {
                tblFixTitle.Text = "-";
                tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            m_pStackPanel.Children.Add(tblFixTitle);


            tblFixTitle = new TextBlock();
            tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
            tblFixTitle.Text = "涨跌:";
            tblFixTitle.FontSize = 16;
            tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
            tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
            m_pStackPanel.Children.Add(tblFixTitle);

            tblFixTitle = new TextBlock();
            tblFixTitle.FontSize = 16;
            tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
            tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
            tblFixTitle.Text = CZZSystem.LongToString((Int64)(m_pPriceValues[posOfx] - m_lReference), 0, nUnit, m_pPrice.m_nDecimal);
            if (m_pPriceValues[posOfx] - m_lReference > 0)
            {
                tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
            }
            else if (m_pPriceValues[posOfx] - m_lReference < 0)
            {
                tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
            }
            else
            {
                tblFixTitle.Text = "-";
                tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
            }
            m_pStackPanel.Children.Add(tblFixTitle);

			tblFixTitle = new TextBlock();
			tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
			tblFixTitle.Text = "均价:";
            tblFixTitle.FontSize = 16;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			m_pStackPanel.Children.Add(tblFixTitle);

            tblFixTitle = new TextBlock();
            tblFixTitle.FontSize = 16;
			tblFixTitle.VerticalAlignment = VerticalAlignment.Top;
			tblFixTitle.HorizontalAlignment = HorizontalAlignment.Left;
			sAvgPrice = CZZSystem.LongToString((Int64)m_pAvePriceValues[posOfx], m_lReference, nUnit, m_pPrice.m_nDecimal);
			tblFixTitle.Text = sAvgPrice;
			if (m_pAvePriceValues[posOfx] - m_lReference > 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
			}
			else if (m_pAvePriceValues[posOfx] - m_lReference < 0)
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
			}
			else
			{
				tblFixTitle.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
			}
			m_pStackPanel.Children.Add(tblFixTitle);

            // The strip is added to the panel held by the data manager's price object rather than
            // to pPanel, and it stays there until the next call replaces it.
            this.m_pDataMgt.m_pPrice.m_pFenSelObj.m_rectDrawPanel.Children.Add(m_pStackPanel);
		}
		/// <summary>
		/// Takes new data and sets the vertical scale. It stores the arrays and reference, finds
		/// the largest distance of any value from the reference, raises that distance to a minimum
		/// span tied to the price decimals, and passes twice it to RecalUnitMaxValue.
		/// </summary>
		public void SetUnitValue(Double[] pPrice, Double[] pPriceAVE, int nStart, int nSize, int lMaxPrice, int lMinPrice, int lReference)
		{
			// With no helper or a null array, all previous state is left unchanged.
			if (m_pPrice == null || pPrice == null || pPriceAVE == null)
			{
				return;
			}

			StockUserInfo key = m_pDataMgt.GetCurrentStock();
			if (key == null)
			{
				return;
			}
			// The decimals come from the current stock's code and feed every label format as well
			// as the minimum span below.
			m_pPrice.m_nDecimal = CZZSystem.GetStockPriceDecimal(key.m_ciStockCode, 0);
			// An empty rect keeps the stored rectangle, so this call re-applies it to the helper
			// before the scale is recomputed.
			this.SetSize(Rect.Empty);
			// Empty data resets the scale, and the zeroed unit makes DrawGridPrice omit all
			// labels. The previous arrays stay stored and are passed to SetayZero.
			if (nSize == 0)
			{
				m_lMaxDiff = 0;
				m_lReference = 0;
				CZZSystem.SetayZero(m_pPriceValues, 0);
				CZZSystem.SetayZero(m_pAvePriceValues, 0);

				m_pPrice.m_fUnitValue = 0;
				return;
			}
            m_nValueNum = nSize;
			m_pPriceValues = pPrice;
			m_pAvePriceValues = pPriceAVE;
			m_lReference = lReference;
			
			int nMinDif = 0; //最小差

			// The minimum distance is half the cells times m_nDivide scaled down by the decimals.
			// With m_nDivide 1000, 2 decimals and 4 cells, Divide is 10 and nMinDif is (int)(ref +
			// 20 + 0.5) − ref = 20. With no decimals, nMinDif stays 0.
			if (m_pPrice.m_nDecimal > 0)
			{
				double Divide = 10;
				Divide = m_pPrice.m_nDivide / Math.Pow(10, m_pPrice.m_nDecimal);
				int nMax = (int)(m_lReference + (m_pPrice.m_nVertCellNum / 2) * Divide + 0.5);
				nMinDif = nMax - m_lReference;
			}
            // Equal max and min mean no usable range was given, so the distance is taken from the
            // data itself through GetMaxDiff over both arrays.
            if (lMaxPrice == lMinPrice)
            {
                m_lMaxDiff = Math.Max(m_pPrice.GetMaxDiff(m_pPriceValues, 0, m_nValueNum, m_lReference, 0), m_pPrice.GetMaxDiff(m_pAvePriceValues, 0, m_nValueNum, m_lReference, 0));
                // A distance equal to the reference itself is halved.
                if (m_lMaxDiff == m_lReference)
                {
                    m_lMaxDiff /= 2;
                }
            }
            else
            {
                // Otherwise the larger side of the given range wins unless the average line strays
                // further: reference 1000, max 1030, min 980 and an average distance of 25 give
                // max(30, 20, 25) = 30.
                m_lMaxDiff = Math.Max(Math.Max(lMaxPrice - m_lReference, m_lReference - lMinPrice), m_pPrice.GetMaxDiff(m_pAvePriceValues, 0, m_nValueNum, m_lReference, 0));
            }
			if (m_lMaxDiff < nMinDif)
			{
				m_lMaxDiff = nMinDif;
			}
			// Twice the distance spans the scale from top to bottom, with half above and half
			// below the reference.
			m_pPrice.RecalUnitMaxValue(m_lMaxDiff * 2);
		}
		
		/// <summary>
		/// Trend data is drawn only for ShSz stock, and only when an average array is also set.
		/// </summary>
		public void SetTrendValue(Double[] pData)
		{
			m_pTrendValues = pData;
		}
		
		///<summary>
        /// 设置左边坐标宽度
        ///</summary>
		public void SetLeftMergin(double nLeft)
		{
			m_nLeftMargin = nLeft;
			// The margin is stored here and forwarded to the helper, which lays out the left
			// scale.
			m_pPrice.SetLeftMergin(nLeft);
		}
		
		/// <summary>
		/// A non-empty rect replaces the stored one, while an empty rect reuses it; this is how
		/// SetUnitValue refreshes the helper without a new size. The unit is then recomputed from
		/// the current m_lMaxDiff when the helper has a cell count.
		/// </summary>
		public override void SetSize(Rect rect)
		{

			if (!(rect.IsEmpty))
			{
            	m_DCRect = rect;
			}

			if (this.m_pPrice == null)
			{
				return;
			}

			rect = m_DCRect;
            m_pPrice.SetSize(rect);
			if (m_pPrice.m_nVertCellNum > 0)
			{
                m_pPrice.RecalUnitMaxValue(m_lMaxDiff * 2);
			}
		}
		
		///<summary>
        /// 获取左边坐标宽度
        ///</summary>
        public double GetLeftWidth()
        {
            // Width needed for the left scale: formats the top, bottom and reference labels with
            // the same formulas as Draw and returns the widest measured width. With reference
            // 1000, 4 cells and unit 12.5, it measures the LongToString texts for 1025.5, 975.5
            // and 1000.
            double ndrawW = 0;
            int nUnit = TechTrendComm.GetStockPriceUnit(m_pDataMgt.GetCurrentStock().m_ciStockCode.m_cCodeType);
            string sMax = CZZSystem.LongToString((float)(m_lReference + m_pPrice.m_nVertCellNum / 2 * m_pPrice.m_fUnitValue + 0.5), m_lReference, nUnit, m_pPrice.m_nDecimal);
            string sMin = CZZSystem.LongToString((float)(m_lReference - m_pPrice.m_nVertCellNum / 2 * m_pPrice.m_fUnitValue + 0.5), m_lReference, nUnit, m_pPrice.m_nDecimal);
            string sRef = CZZSystem.LongToString((float)(m_lReference), m_lReference, nUnit, m_pPrice.m_nDecimal);

            TextBlock tb = new TextBlock();
            tb.Text = sMax;
            tb.FontSize = m_pPrice.m_nFontSize;
            tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            ndrawW = tb.ActualWidth;

            tb = new TextBlock();
            tb.Text = sMin;
            tb.FontSize = m_pPrice.m_nFontSize;
            tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            if (ndrawW < tb.ActualWidth) ndrawW = tb.ActualWidth;

            tb = new TextBlock();
            tb.FontSize = m_pPrice.m_nFontSize;
            tb.Text = sRef;
            tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            if (ndrawW < tb.ActualWidth) ndrawW = tb.ActualWidth;
            return ndrawW;
        }
	}
}
