/*
 * Builds chart series for a GarvilixDraw panel from either parallel price/average/volume/time
 * arrays or an array of StockCompDayData records, and re-lays them out against the size of a host
 * GarvilixPanel. SetData stores the input in fields. SetSizeByDrawDC then reads those fields into
 * series kept in m_pDrawPanel.SeriesListMap, keyed by ChartType, for the current PageType. The
 * GetMaxMin overloads attach data to each series and fill its value-axis range, and SetGridFrame
 * derives grid cells from that range. Pointer, tap, pinch and arrow-key handlers either redraw
 * through ClearAllItems, SetSizeByDrawDC and Draw, or raise OnZoomInOut and OpenQuota so
 * subscribers can supply more data or host a popup.
 */
using System;
using Windows.Foundation;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Graphics;
using ALNOVIK.Garvilix.Common.Graphics.Analaysis;
using ALNOVIK.Garvilix.Common.Graphics.Axis;
using ALNOVIK.Garvilix.Common.Graphics.Series;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.UI.View;


namespace ALNOVIK.Garvilix.Common.Draws
{
	public partial class GarvilixTrendDraw
	{
		/// <summary>
		/// Subscribers to OpenQuota receive a newly built QuotaSelectBox with its size, name and
		/// centring margin already set, and are expected to place it in the visual tree themselves.
		/// </summary>
		public delegate void ClickHandler(UIElement pControl);
		//客户定义事件
		public delegate void EventHandler(int nStep);

        /// <summary>
        /// Both accessors update the backing delegate without a lock: they read the current list,
        /// build a combined or reduced copy, and publish it only if the field still holds the value
        /// that was read.
        /// </summary>
        public event GarvilixTrendDraw.EventHandler OnZoomInOut
        {
            add
            {
                GarvilixTrendDraw.EventHandler eventHandler = this.m_pZoomInOutHandler;
                GarvilixTrendDraw.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    GarvilixTrendDraw.EventHandler eventHandler3 = (GarvilixTrendDraw.EventHandler)System.Delegate.Combine(eventHandler2, value);
                    // CompareExchange returns the value found in the field; if another thread
                    // swapped in a different list meanwhile, the loop retries with that fresh
                    // value so neither subscription is lost.
                    eventHandler = System.Threading.Interlocked.CompareExchange<GarvilixTrendDraw.EventHandler>(ref this.m_pZoomInOutHandler, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                GarvilixTrendDraw.EventHandler eventHandler = this.m_pZoomInOutHandler;
                GarvilixTrendDraw.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    GarvilixTrendDraw.EventHandler value2 = (GarvilixTrendDraw.EventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<GarvilixTrendDraw.EventHandler>(ref this.m_pZoomInOutHandler, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        /// <summary>
        /// Uses the same retry-until-unchanged publication as OnZoomInOut, applied to
        /// m_pOpenQuotaHandler.
        /// </summary>
        public event GarvilixTrendDraw.ClickHandler OpenQuota
        {
            add
            {
                GarvilixTrendDraw.ClickHandler clickHandler = this.m_pOpenQuotaHandler;
                GarvilixTrendDraw.ClickHandler clickHandler2;
                do
                {
                    clickHandler2 = clickHandler;
                    GarvilixTrendDraw.ClickHandler value2 = (GarvilixTrendDraw.ClickHandler)System.Delegate.Combine(clickHandler2, value);
                    clickHandler = System.Threading.Interlocked.CompareExchange<GarvilixTrendDraw.ClickHandler>(ref this.m_pOpenQuotaHandler, value2, clickHandler2);
                }
                while (clickHandler != clickHandler2);
            }
            remove
            {
                GarvilixTrendDraw.ClickHandler clickHandler = this.m_pOpenQuotaHandler;
                GarvilixTrendDraw.ClickHandler clickHandler2;
                do
                {
                    clickHandler2 = clickHandler;
                    GarvilixTrendDraw.ClickHandler value2 = (GarvilixTrendDraw.ClickHandler)System.Delegate.Remove(clickHandler2, value);
                    clickHandler = System.Threading.Interlocked.CompareExchange<GarvilixTrendDraw.ClickHandler>(ref this.m_pOpenQuotaHandler, value2, clickHandler2);
                }
                while (clickHandler != clickHandler2);
            }
        }

		/// <summary>
		/// The host panel from the last SetSizeByDrawDC call; zoom and key handlers reuse it to
		/// recompute the layout and redraw at the same size.
		/// </summary>
		private GarvilixPanel m_pPanelDraw;
		public GarvilixDraw m_pDrawPanel;
		/// <summary>
		/// m_pNewPrice, m_pAverPrice and m_pVolume are rebuilt together by the array SetData
		/// overload, so all three have length nCount.
		/// </summary>
		private double[] m_pNewPrice;
		private double[] m_pAverPrice;
		private long[] m_pVolume;
		/// <summary>
		/// NaN means no reference value; otherwise it holds the converted nConsult and is given to
		/// the upper series both as its NaN value and as the grid's m_nConsult.
		/// </summary>
		private double m_nConsult;
		/// <summary>
		/// Set to the full record count by the day-data SetData; copied into each series on every
		/// layout.
		/// </summary>
		public int m_nShowCount = 0;
		/// <summary>
		/// Starts at 1000 and is overwritten with the series' value after each accepted zoom, so
		/// the next rebuild keeps the zoom level.
		/// </summary>
		public int m_nVacteShowCount = 1000;
		private string[] m_pTime;
		/// <summary>
		/// Both are overwritten by either SetData overload and passed to SetDivide on every layout.
		/// </summary>
		public int m_nDecimal = 2;
		public int m_nUnit = 2;
		private short m_nStockType;//证券品种
		private PageType m_nCurrentPageType;
		private EventHandler m_pZoomInOutHandler;//客户回调数据请求方法

		/// <summary>
		/// Technique type handed to CTechMasterObj and SetTechType for the lower chart of
		/// TeachPage; the upper chart always uses TechType.KLINE.
		/// </summary>
		public int m_nTechType = 22;
		//盘后分析
		public int m_nKLineCurrentPos = 0;
		public int m_nKLineStartPos = 0;
		public int m_nKLineEndPos = 0;
		public bool m_bIsZoomInOut = false;
		public StockCompDayData[] m_pKData = null;
		private ClickHandler m_pOpenQuotaHandler;//做外部回调

		/// <summary>
		/// IniData runs first and needs only the page number; the stock type and page are stored
		/// afterwards and are read when the layout is built.
		/// </summary>
		public GarvilixTrendDraw(short nStockType,PageType pCurPage)
		{
			IniData((int)pCurPage);
			this.m_nStockType = nStockType;
			this.m_nCurrentPageType = pCurPage;
		}
			
			
		/// <summary>
		/// Replaces the draw panel with a fresh GarvilixDraw for the given page, discarding earlier
		/// series, and clears the day records, so the day-data SetData must run again before a
		/// TeachPage layout.
		/// </summary>
		public void IniData(int nPageType)
		{
			m_pDrawPanel = new GarvilixDraw(nPageType);
			m_pKData = null;
		}

		//被设置为DrawDC的大小
		public void SetSizeByDrawDC(GarvilixPanel panelDraw)
		{
			// Kept so later redraws can repeat this layout without the caller passing the panel
			// again.
			m_pPanelDraw = panelDraw;
			//根据DrawDC的大小进行坐标轴的设置
			m_pDrawPanel.Width = panelDraw.ActualWidth ;
			m_pDrawPanel.Height = panelDraw.ActualHeight ;

			//**k线分页
			switch (m_nCurrentPageType)
			{
				// Splits the height into a fixed 15-unit time strip at the bottom and a 65/35
				// split of the rest; for a height of 415 the upper chart spans 0 to 260, the lower
				// chart 260 to 400 and the time strip 400 to 415.
				case PageType.FenShiPage:
                    {
                        double nTimeHeight = 15;
                        // 时间区域
                        GarvilixSeries pSeriesTime = new GarvilixSeries();
                        // An existing series is reused rather than replaced, so state kept inside
                        // it from earlier layouts carries over; only a missing key gets a new
                        // GarvilixSeries.
                        if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_TIME))
                        {
                            pSeriesTime = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_TIME];
                        }
                            pSeriesTime.ScaleRect = new Rect(0,
                                panelDraw.ActualHeight - nTimeHeight,
                                panelDraw.ActualWidth ,
                                nTimeHeight);
                        // For a time series only the string overload's nTime case acts, which just
                        // attaches the time labels.
                        GetMaxMin(m_pTime, RectValueType.nTime, pSeriesTime);
                        pSeriesTime.ValueAxis.ShowCellCount = 4;
                        if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_TIME))
                        {
                            m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_TIME] = pSeriesTime;
                        }
                        else
                        {
                            m_pDrawPanel.SeriesListMap.Add((int)ChartType.TREND_TIME, pSeriesTime);
                        }


                        // 上半部分苏区
                        GarvilixSeries pSeriesTrend = new GarvilixSeries();
                        if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_UPCHART))
                        {
                            pSeriesTrend = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_UPCHART];
                        }
                            pSeriesTrend.ScaleRect = new Rect(0,
                                0,
                                panelDraw.ActualWidth,
                                (panelDraw.ActualHeight - nTimeHeight) * 0.65);
                            // Properties must be set before the GetMaxMin calls below, because the
                            // ranges are written into this same series' ValueAxis.
                            pSeriesTrend.NaN = m_nConsult;
                            pSeriesTrend.VacteShowCount = m_nVacteShowCount;
                            pSeriesTrend.ShowCount = m_nShowCount;
                            pSeriesTrend.SetDivide(m_nDecimal, m_nUnit);
                            // This call requires m_pNewPrice to be non-null, so the array SetData
                            // overload must have run before a FenShiPage layout.
                            GetMaxMin(m_pNewPrice, RectValueType.nPrice, pSeriesTrend);
                        //多加了AVERPRICE
                        if (m_nStockType == 17 || m_nStockType == 18 ||
                            m_nStockType == 19 || m_nStockType == 33 ||
                            m_nStockType == 14 || m_nStockType == 15 ||
                            m_nStockType == 20 || m_nStockType == 21 ||
                            m_nStockType == 22 || m_nStockType == 23 ||
                            m_nStockType == 24 || m_nStockType == 25 ||
                            m_nStockType == 36 || m_nStockType == 37 ||
                            m_nStockType == 38 || m_nStockType == 39 ||
                            m_nStockType == 40 || m_nStockType == 41 ||
                            m_nStockType == 210 || m_nStockType == 211 ||
                            m_nStockType == 26 || m_nStockType == 42
                           )
                        {
                            // Only the listed stock-type codes also feed the average-price array
                            // into the upper chart; both calls write into the same AxisValue
                            // fields by ref, so how the average range combines with the price
                            // range is decided by TechIndexHelper.GetMaxMinValue.
                            GetMaxMin(m_pAverPrice, RectValueType.nAvePrice, pSeriesTrend);
                        }
                        GetMaxMin(m_pTime, RectValueType.nTime, pSeriesTrend);
                        if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_UPCHART))
                        {
                            m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_UPCHART] = pSeriesTrend;
                        }
                        else
                        {
                            m_pDrawPanel.SeriesListMap.Add((int)ChartType.TREND_UPCHART, pSeriesTrend);
                        }


                        // Grid setup follows the range calculation because SetCellUnit works from
                        // the axis maximum and minimum; only the upper chart receives m_nConsult.
                        SetGridFrame(4, 4, (int)ChartType.TREND_UPCHART, m_nConsult);

                        // 下半部分区域
                        GarvilixSeries pSeriesRange = new GarvilixSeries();
                        if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_DOWNCHART))
                        {
                            pSeriesRange = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_DOWNCHART];
                        }
                            pSeriesRange.ScaleRect = new Rect(0,
                                (panelDraw.ActualHeight - nTimeHeight) * 0.65,
                                panelDraw.ActualWidth,
                                (panelDraw.ActualHeight - nTimeHeight) * 0.35);
                            pSeriesRange.VacteShowCount = m_nVacteShowCount;
                            pSeriesRange.ShowCount = m_nShowCount;
                            pSeriesRange.SetDivide(m_nDecimal, m_nUnit);
                            // The price array is attached here, but the volume call that follows
                            // overwrites both MaxValue and MinValue, so the lower axis ends up
                            // spanning from 0 to the volume maximum.
                            GetMaxMin(m_pNewPrice, RectValueType.nPrice, pSeriesRange);
                            GetMaxMin(m_pVolume, RectValueType.nVolume, pSeriesRange);
                            GetMaxMin(m_pTime, RectValueType.nTime, pSeriesRange);
                        if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_DOWNCHART))
                        {
                            m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_DOWNCHART] = pSeriesRange;
                        }
                        else
                        {
                            m_pDrawPanel.SeriesListMap.Add((int)ChartType.TREND_DOWNCHART, pSeriesRange);
                        }


                        // No reference value is passed, so the lower grid uses the default NaN.
                        SetGridFrame(4, 4, (int)ChartType.TREND_DOWNCHART);
                        break;
                    }

				// Uses the full height split 65/35 with no time strip; for a height of 400 the
				// K-line chart spans 0 to 260 and the technique chart 260 to 400.
				case PageType.TeachPage:

					// The indicator is computed over every record from 0 to Length, not just the
					// visible window; m_pKData must be set, since Length on null throws.
					CTechObj pKLineDataObj = new CTechMasterObj((int)TechType.KLINE);
					pKLineDataObj.SetValueNumber(m_pKData.Length);
					pKLineDataObj.CalculateValue(m_pKData, 0, m_pKData.Length);
                    GarvilixSeries pTeachSeriesK = new GarvilixSeries();
                    if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
                    {
                        pTeachSeriesK = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
                    }
					pTeachSeriesK.SetLineType((int)ChartType.INDEX_UPCHART);
					
					pTeachSeriesK.ScaleRect = new Rect(0,
						0,
						panelDraw.ActualWidth,
						panelDraw.ActualHeight  * 0.65);
					pTeachSeriesK.VacteShowCount = m_nVacteShowCount;
					pTeachSeriesK.ShowCount = m_nShowCount;
					// The draw positions are assigned before GetMaxMin, because the K-line and
					// technique range calculations read m_nDrawKStartPos and m_nDrawKEndPos from
					// the series.
					pTeachSeriesK.m_nKLineCurrentPos = m_nKLineCurrentPos;
					pTeachSeriesK.m_nDrawKEndPos = m_nKLineEndPos;
					pTeachSeriesK.m_nDrawKStartPos = m_nKLineStartPos;
					pTeachSeriesK.m_bIsZoomInOut = m_bIsZoomInOut;
					pTeachSeriesK.SetDivide(m_nDecimal, m_nUnit);
					// Attaches the computed curves and day records and sets the axis range over
					// the visible window only.
					GetMaxMin(pKLineDataObj, RectValueType.nKLine, pTeachSeriesK);
					
					GetMaxMin(m_pTime, RectValueType.nTime, pTeachSeriesK);
                    if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
                    {
                        m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART] = pTeachSeriesK;
                    }
                    else
                    {
                        m_pDrawPanel.SeriesListMap.Add((int)ChartType.INDEX_UPCHART, pTeachSeriesK);
                    }

					SetGridFrame(4, 4, (int)ChartType.INDEX_UPCHART);

					// The lower chart repeats the upper chart's steps with m_nTechType in place of
					// the K-line type.
					CTechObj pKLineTechObj = new CTechMasterObj((int)m_nTechType);
					pKLineTechObj.SetValueNumber(m_pKData.Length);
					pKLineTechObj.CalculateValue(m_pKData, 0, m_pKData.Length);
                    GarvilixSeries pTeachSeriesTech = new GarvilixSeries();
                    if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
                    {
                        pTeachSeriesTech = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
                    }
					pTeachSeriesTech.SetLineType((int)ChartType.TECH_ALZY_DOWNCHART);
					
					pTeachSeriesTech.ScaleRect = new Rect(0,
						panelDraw.ActualHeight  * 0.65,
						panelDraw.ActualWidth,
						panelDraw.ActualHeight * 0.35);

					// SetTechType is applied before the ranges are computed, alongside the same
					// position and zoom fields as the upper chart.
					pTeachSeriesTech.SetTechType(m_nTechType);
					pTeachSeriesTech.VacteShowCount = m_nVacteShowCount;
					pTeachSeriesTech.ShowCount = m_nShowCount;
					pTeachSeriesTech.m_nKLineCurrentPos = m_nKLineCurrentPos;
					pTeachSeriesTech.m_nDrawKEndPos = m_nKLineEndPos;
					pTeachSeriesTech.m_nDrawKStartPos = m_nKLineStartPos;
					pTeachSeriesTech.m_bIsZoomInOut = m_bIsZoomInOut;
					pTeachSeriesTech.SetDivide(m_nDecimal, m_nUnit);
					GetMaxMin(pKLineTechObj, RectValueType.nTechAna, pTeachSeriesTech);
					
					GetMaxMin(m_pTime, RectValueType.nTime, pTeachSeriesTech);
                    if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
                    {
                        m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART] = pTeachSeriesTech;
                    }
                    else
                    {
                        m_pDrawPanel.SeriesListMap.Add((int)ChartType.TECH_ALZY_DOWNCHART, pTeachSeriesTech);
                    }

					SetGridFrame(4, 4, (int)ChartType.TECH_ALZY_DOWNCHART);
					break;
			}
		}

		//刷新数据显示
		private void GetMaxMin(double[] ayValue, RectValueType nType, GarvilixSeries pSeries)
		{
			// The double overload acts only for nPrice and nAvePrice; any other type leaves the
			// series untouched.
			switch (nType)
			{
				case RectValueType.nPrice:
					pSeries.pPriceValue = ayValue;
                    AxisValue MaxMinValueP;
					// An existing AxisValue is reused so that several arrays can write into one
					// range; a new one is created only when the axis has none yet.
					if (pSeries.ValueAxis.MaxMinValue == null)
					{
						MaxMinValueP = new ALNOVIK.Garvilix.Common.Graphics.Axis.AxisValue();
					}
					else
					{
						MaxMinValueP = pSeries.ValueAxis.MaxMinValue;
					}
					// ayValue must be non-null, because its Length is read; the min and max are
					// written straight into the AxisValue fields by ref.
					TechIndexHelper.GetMaxMinValue(ayValue, 0, ayValue.Length, ref MaxMinValueP.MaxValue, ref MaxMinValueP.MinValue);
					pSeries.ValueAxis.MaxMinValue = MaxMinValueP;
					break;
				case RectValueType.nAvePrice:
					pSeries.pAvePriceValue = ayValue;
                    AxisValue MaxMinValueAP;
					if (pSeries.ValueAxis.MaxMinValue == null)
					{
						MaxMinValueAP = new ALNOVIK.Garvilix.Common.Graphics.Axis.AxisValue();
					}
					else
					{
						MaxMinValueAP = pSeries.ValueAxis.MaxMinValue;
					}
					TechIndexHelper.GetMaxMinValue(ayValue, 0, ayValue.Length, ref MaxMinValueAP.MaxValue, ref MaxMinValueAP.MinValue);
					pSeries.ValueAxis.MaxMinValue = MaxMinValueAP;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The long overload handles only nVolume; volume ranges always start at 0 and only the
		/// maximum comes from the data.
		/// </summary>
		private void GetMaxMin(long[] ayValue, RectValueType nType, GarvilixSeries pSeries)
		{
			switch (nType)
			{
				case RectValueType.nVolume:
					pSeries.pVolume = ayValue;
                    AxisValue MaxMinValueV;
					if (pSeries.ValueAxis.MaxMinValue == null)
					{
						MaxMinValueV = new ALNOVIK.Garvilix.Common.Graphics.Axis.AxisValue();
					}
					else
					{
						MaxMinValueV = pSeries.ValueAxis.MaxMinValue;
					}
					MaxMinValueV.MaxValue = TechIndexHelper.GetMaxMinValue(ayValue, 0, ayValue.Length,0, 0,true);//处理最大值为0的情况
					MaxMinValueV.MinValue = 0;
					pSeries.ValueAxis.MaxMinValue = MaxMinValueV;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Only attaches the time labels, and only for nTime; it computes no range.
		/// </summary>
		private void GetMaxMin(string[] ayValue, RectValueType nType, GarvilixSeries pSeries)
		{
			switch (nType)
			{
				case RectValueType.nTime:
					pSeries.pTime = ayValue;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The series gets the class's day records and every curve, colour, name and parameter
		/// array of the technique object, whatever the requested type.
		/// </summary>
		private void GetMaxMin(CTechObj pTechObj, RectValueType nType, GarvilixSeries pSeries)
		{
			pSeries.pKData = m_pKData;
			pSeries.m_ppCurveValue = pTechObj.m_ppCurveValue;
			pSeries.m_pColorValue = pTechObj.m_pColorValue;
			pSeries.m_strCurvesName = pTechObj.m_strCurvesName;
			pSeries.m_pParamValue = pTechObj.m_pParamValue;
			pSeries.AutoSetRecalAxisScalePos(0);
			AxisValue axis = new AxisValue();
			switch (nType)
			{
				// A new AxisValue replaces any earlier range, so each K-line layout recomputes
				// from scratch over the series' start and end draw positions.
				case RectValueType.nKLine:

					TechIndexHelper.GetMaxMinValue(m_pKData, pTechObj, (int)TechType.KLINE, pSeries.m_nDrawKStartPos, pSeries.m_nDrawKEndPos, ref axis.MaxValue, ref axis.MinValue);
					pSeries.ValueAxis.MaxMinValue = axis;
					break;
				case RectValueType.nTechAna:

					// For technique charts the series itself is passed by ref, so the helper sets
					// the axis range on it directly instead of returning a range here.
					TechIndexHelper.GetMaxMinValue(m_pKData, pTechObj, (int)m_nTechType, pSeries.m_nDrawKStartPos, pSeries.m_nDrawKEndPos, ref pSeries);

					break;
				default:
					break;
			}

		}

		// -------------------------------设置数据，连接Draw-------------------------------------
		public void SetData(double[] pNewPrice, double[] pAverPrice, long[] pVolume, int nCount, byte nDecimal, byte nUnits, string[] pTime, double nConsult = double.NaN)
		{
			// Incoming values are scaled integers stored in doubles; each is cast to long,
			// dropping any fraction, and formatted back to a decimal string using a divisor of 10
			// to the power nUnits, where 2 gives 100 and 0 gives 1.
			m_nDecimal = nDecimal;
			m_nUnit = nUnits;
			//传进来的数据进行了放大
			int n10Units = (int)Math.Pow((double)10, nUnits);
			// Each input array must hold at least nCount elements, or indexing throws; nCount of 0
			// yields empty arrays, which later give empty ranges.
			m_pNewPrice = new Double[nCount];
			m_pAverPrice = new Double[nCount];
			m_pVolume = new Int64[nCount];

			for (int i = 0; i < nCount; i++)
			{
				// A string that fails to parse falls back to 0.0, so a bad value is drawn as zero
				// rather than raising an error.
				m_pNewPrice[i] = GarvilixConverter.StringToDouble(CZZSystem.LongToString((long)pNewPrice[i], 0, n10Units, m_nDecimal), 0.0);
				m_pAverPrice[i] = GarvilixConverter.StringToDouble(CZZSystem.LongToString((long)pAverPrice[i], 0, n10Units, m_nDecimal), 0.0);
				m_pVolume[i] = (long)pVolume[i];
			}

			m_nConsult = nConsult;
			// A value differs from itself only when it is NaN, so the conversion runs only for a
			// real reference value and NaN stays as the marker for none.
			if (!(nConsult != nConsult))//如果NaN,则NaN为未定义数
			{
				m_nConsult = GarvilixConverter.StringToDouble(CZZSystem.LongToString((long)nConsult, 0, n10Units, m_nDecimal), 0.0);
			}

			// The time labels are kept by reference, not copied.
			m_pTime = pTime;
		}

		/// <summary>
		/// The time array holds just the begin and end labels, and the day records are stored
		/// without copying.
		/// </summary>
		public void SetData(StockCompDayData[] pData, string beginDate, string endDate, byte nDecimal, byte nUnits)
		{
			m_pTime = new string[2];
            m_pTime[0] = beginDate;
            m_pTime[1] = endDate;
			m_nDecimal = nDecimal;
			m_nUnit = nUnits;
			this.m_pKData = pData;
			// Both the current position and the show count become the record count, so pData must
			// be non-null; the start and end draw positions keep their previous values.
			m_nKLineCurrentPos = this.m_pKData.Length;
			//显示数量无论如何都是所有的数据
			m_nShowCount = this.m_pKData.Length;
		}

		/// <summary>
		/// Silently does nothing when the chart key is absent from the map.
		/// </summary>
		public void SetGridFrame(int nGridLineIndex, int nVAxisIndex, int nType, double Consult = double.NaN)
		{
			if (!m_pDrawPanel.SeriesListMap.ContainsKey(nType))
			{
				return;
			}
			m_pDrawPanel.SeriesListMap[nType].ValueAxis.ShowCellCount = nGridLineIndex;	//行距
			m_pDrawPanel.SeriesListMap[nType].ValueAxis.m_nConsult = Consult;
			m_pDrawPanel.SeriesListMap[nType].ValueAxis.SetCellUnit();//根据最大最小值设置行单位
		}

		/// <summary>
		/// Gives every chart of the page the same left margin, the largest any chart reports plus
		/// 10; for margins of 42 and 50 all charts get 60, and when none reports a positive margin
		/// nothing changes.
		/// </summary>
		void SetLeftMargin()//盘后不需要
		{
			double fValue = 0;
			switch (m_nCurrentPageType)
			{
				case PageType.FenShiPage:
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_UPCHART))
					{
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_UPCHART];
						if (fValue < pSeries.GetLeftMargin())
						{
							fValue = pSeries.GetLeftMargin();
						}
					}
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_DOWNCHART))
					{
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_DOWNCHART];
						if (fValue < pSeries.GetLeftMargin())
						{
							fValue = pSeries.GetLeftMargin();
						}
					}
					//如果存在区域边距才需设置，否则会影响GetNewAxisScalePos()方法
					if (fValue > 0)
					{
						// In FenShiPage the time strip receives the margin too, but its own margin
						// is never read when picking the largest value.
						fValue += 10;
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_UPCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_UPCHART];
							pSeries.SetLeftMargin(fValue);
						}
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_DOWNCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_DOWNCHART];
							pSeries.SetLeftMargin(fValue);
						}
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_TIME))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_TIME];
							pSeries.SetLeftMargin(fValue);
						}
					}
					break;
				case PageType.TeachPage:
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
					{
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
						if (fValue < pSeries.GetLeftMargin())
						{
							fValue = pSeries.GetLeftMargin();
						}
					}
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
					{
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
						if (fValue < pSeries.GetLeftMargin())
						{
							fValue = pSeries.GetLeftMargin();
						}
					}
					//如果存在区域边距才需设置，否则会影响GetNewAxisScalePos()方法
					if (fValue > 0)
					{
						fValue += 10;
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
							pSeries.SetLeftMargin(fValue);
						}
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
							pSeries.SetLeftMargin(fValue);
						}
					}
					break;
				default:
					break;
			}
		}
		#region 事件
		/// <summary>
		/// Converts the pointer to coordinates relative to the sending GarvilixDraw and has each
		/// chart of the page draw its current line at that point, so the marker runs through both
		/// charts; the sender must be a GarvilixDraw, otherwise nothing happens.
		/// </summary>
		private void OnDrawPanlePointerMoved(object sender, PointerRoutedEventArgs e)
		{
			try
			{
				GarvilixDraw pControl = sender as GarvilixDraw;				
				if (pControl == null)
				{
					return;
				}
				PointerPoint currentPoint = e.GetCurrentPoint(pControl);
				Point p = currentPoint.Position;
				switch (m_nCurrentPageType)
				{
					case PageType.FenShiPage:
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_UPCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_UPCHART];
							pSeries.DrawCurrentLine(p, m_pDrawPanel);
						}
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TREND_DOWNCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TREND_DOWNCHART];
							pSeries.DrawCurrentLine(p, m_pDrawPanel);
						}
						break;
					case PageType.TeachPage:
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
							pSeries.DrawCurrentLine(p, m_pDrawPanel);
						}
						if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
						{
							GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
							pSeries.DrawCurrentLine(p, m_pDrawPanel);
						}
						break;
					default:
						break;
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// A tap inside the KQuotaText button opens the quota selector and stops there; any other
		/// tap is checked against the ChuQuanStackPanel.
		/// </summary>
		private void OnDrawPanleTapped(object sender, TappedRoutedEventArgs e)
		{
			try
			{
				QuotaSelectBox pSelectBox;
				Point p;
				TextButton pText = m_pDrawPanel.FindName("KQuotaText") as TextButton;
				if (pText != null)
				{
					p = e.GetPosition(pText);
					// The bounds test is strict, so a tap exactly on an edge of the button does
					// not count as a hit.
					if (p.X > 0 && p.X < pText.ActualWidth && p.Y > 0 && p.Y < pText.ActualHeight)
					{
						pSelectBox = new QuotaSelectBox(GarvilixTechTrendParam.Instace.IndexItems);
						pSelectBox.Name = "QuotaSelectBox";
						pSelectBox.Width = 300f;
						pSelectBox.Height = 485f;
						// Centres the 300 by 485 box over the draw panel in window coordinates;
						// for a panel at window offset (100, 50) sized 800 by 600, the margin
						// becomes left 350 and top 107.5.
						GeneralTransform g = m_pDrawPanel.TransformToVisual(Window.Current.Content);
						Point off = g.TransformPoint(new Point(0, 0));
						//偏移使其居中显示
                        pSelectBox.Margin = new Thickness(off.X + m_pDrawPanel.ActualWidth / 2 - pSelectBox.Width / 2,
                            off.Y + m_pDrawPanel.ActualHeight / 2 - pSelectBox.Height / 2, 0, 0);

						//通过事件委托将add方法交由客户来完成
						m_pOpenQuotaHandler(pSelectBox);
						return;
					}
				}
				// A tap inside the stack panel keeps it open, a tap anywhere else removes it; its
				// set Width and Height are used for the test, not ActualWidth and ActualHeight.
				var pStackPanel = m_pDrawPanel.FindName("ChuQuanStackPanel") as StackPanel;
				if (pStackPanel != null)
				{
					p = e.GetPosition(pStackPanel);
					if (p.X > 0 && p.X < pStackPanel.Width && p.Y > 0 && p.Y < pStackPanel.Height)
					{
						return;
					}
					else
					{
						m_pDrawPanel.Children.Remove(pStackPanel);
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// bCanZoomInOut latches once a gesture has picked a direction, and nInOut holds that
		/// direction, +1 for spreading and -1 for pinching.
		/// </summary>
		private bool bCanZoomInOut = false;
		private int nInOut = 0;
		private void OnPanelManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
		{
			// After the first delta whose scale differs from 1, later deltas are ignored, so one
			// gesture gives a single zoom step however far it goes.
			if (this.bCanZoomInOut)
			{
				return;
			}
			switch (m_nCurrentPageType)
			{
				// Only TeachPage reacts to pinching; a delta with scale exactly 1 leaves the latch
				// unset.
				case PageType.TeachPage:
					if (e.Delta.Scale > 1f)
					{
						this.nInOut = 1;
						this.bCanZoomInOut = true;
						return;
					}
					if (e.Delta.Scale < 1f)
					{
						this.nInOut = -1;
						this.bCanZoomInOut = true;
						return;
					}
					break;
				default:
					return;
			}
		}
		/// <summary>
		/// The zoom runs once when the gesture ends, and the latch is cleared on every page so the
		/// next gesture starts fresh.
		/// </summary>
		private void OnPanelManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
		{
			switch (m_nCurrentPageType)
			{
				case PageType.TeachPage:
					{
						if (this.bCanZoomInOut)
						{
							this.ZoomInOut(this.nInOut);
						}
						break;
					}
				default:
					break;
			}
			this.bCanZoomInOut = false;
		}
		//根据手势收缩图像
		private void ZoomInOut(int nStep)
		{
			// bReCalc must turn true for each chart in turn, or the method returns without
			// redrawing; when the upper chart is absent from the map it stays false and nothing
			// happens.
			bool bReCalc = false;
			bool bNeedReq = false;
			GarvilixSeries pSeries;
			if (nStep > 0)
			{
				if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
				{
					pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
					bReCalc = pSeries.CanZoomInOut(nStep);
					// The zoom level and zoom flag are copied back from the series, so the
					// SetSizeByDrawDC rebuild below keeps them.
					m_nVacteShowCount = pSeries.VacteShowCount;
					m_bIsZoomInOut = pSeries.m_bIsZoomInOut;
				}
				if (!bReCalc)
				{
					return;
				}
				if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
				{
					pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
					bReCalc = pSeries.CanZoomInOut(nStep);
					m_nVacteShowCount = pSeries.VacteShowCount;
					m_bIsZoomInOut = pSeries.m_bIsZoomInOut;
				}
				if (!bReCalc)
				{
					return;
				}
			}
			else if (nStep < 0)
			{
				if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
				{
					pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
					bReCalc = pSeries.CanZoomInOut(nStep);
					// When zooming out, a chart may report that it needs more data; subscribers
					// are then asked for it and this redraw is skipped.
					bNeedReq = pSeries.NeedZoomInOutReq();
					m_nVacteShowCount = pSeries.VacteShowCount;
					m_bIsZoomInOut = pSeries.m_bIsZoomInOut;
				}
				if (!bReCalc)
				{
					return;
				}
				if (bNeedReq)
				{
					m_pZoomInOutHandler(nStep);
					return;
				}
				if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
				{
					pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
					bReCalc = pSeries.CanZoomInOut(nStep);
					bNeedReq = pSeries.NeedZoomInOutReq();
					m_nVacteShowCount = pSeries.VacteShowCount;
					m_bIsZoomInOut = pSeries.m_bIsZoomInOut;
				}
				if (!bReCalc)
				{
					return;
				}
				if (bNeedReq)
				{
					m_pZoomInOutHandler(nStep);
					return;
				}
			}
			// A step of 0 skips both branches and comes straight here; otherwise both charts have
			// accepted the step before the panel is cleared, rebuilt from the fields and drawn
			// with the stored host panel.
			m_pDrawPanel.ClearAllItems();
			//重算及画图
			SetSizeByDrawDC(m_pPanelDraw);
			Draw(m_pPanelDraw);
		}
		//根据手势移动图像
		public void OnLeftKeyDown()
		{
			// Only TeachPage reacts; on other pages the switch has no matching case and the method
			// does nothing.
			bool bReCalc = false;
			switch (m_nCurrentPageType)
			{
				case PageType.TeachPage:
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
					{
                        GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
						bReCalc = pSeries.OnKLineBackward();
						// The new window positions are saved before the rebuild, since
						// SetSizeByDrawDC copies the fields back into the series.
						m_nKLineEndPos = pSeries.m_nDrawKEndPos;
						m_nKLineStartPos = pSeries.m_nDrawKStartPos;
					}
					if (!bReCalc)
					{
						m_pZoomInOutHandler(-1);
						return;//手机上K线图左键只能在历史数据移动，如果移动不了则请求历史数据
					}
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
					{
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
						bReCalc = pSeries.OnKLineBackward();
						m_nKLineEndPos = pSeries.m_nDrawKEndPos;
						m_nKLineStartPos = pSeries.m_nDrawKStartPos;
					}
					if (!bReCalc)
					{
						m_pZoomInOutHandler(-1);
						return;//手机上K线图左键只能在历史数据移动，如果移动不了则请求历史数据
					}
					m_pDrawPanel.ClearAllItems();
					//重算及画图
					this.SetSizeByDrawDC(m_pPanelDraw);
					this.Draw(m_pPanelDraw);
					break;
			}
		}
		
                
		//根据手势移动图像
		public void OnRightKeyDown()
		{
			bool bReCalc = false;
			switch (m_nCurrentPageType)
			{
				case PageType.TeachPage:
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.INDEX_UPCHART))
					{
						// Mirrors OnLeftKeyDown with OnKLineForward, but a move that cannot happen
						// simply returns without raising OnZoomInOut.
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.INDEX_UPCHART];
						bReCalc = pSeries.OnKLineForward();
						m_nKLineEndPos = pSeries.m_nDrawKEndPos;
						m_nKLineStartPos = pSeries.m_nDrawKStartPos;
					}
					if (!bReCalc)
					{
						return;//手机上K线图右键只能在历史数据移动，如果移动不了则什么都不做
					}
					if (m_pDrawPanel.SeriesListMap.ContainsKey((int)ChartType.TECH_ALZY_DOWNCHART))
					{
						GarvilixSeries pSeries = m_pDrawPanel.SeriesListMap[(int)ChartType.TECH_ALZY_DOWNCHART];
						bReCalc = pSeries.OnKLineForward();
						m_nKLineEndPos = pSeries.m_nDrawKEndPos;
						m_nKLineStartPos = pSeries.m_nDrawKStartPos;
					}
					if (!bReCalc)
					{
						return;//手机上K线图右键只能在历史数据移动，如果移动不了则什么都不做
					}
					m_pDrawPanel.ClearAllItems();
					//重算及画图
					this.SetSizeByDrawDC(m_pPanelDraw);
					this.Draw(m_pPanelDraw);
					break;
				default:
					return;
			}
		}
		
		/// <summary>
		/// Zooms in by one step; ZoomInOut consults only the INDEX_UPCHART and TECH_ALZY_DOWNCHART
		/// series and does not check the page type.
		/// </summary>
		public void OnUpKeyDown()
		{
			ZoomInOut(1);
		}
		
		/// <summary>
		/// Zooms out by one step, which may raise OnZoomInOut instead of redrawing when a chart
		/// needs more data.
		/// </summary>
		public void OnDownKeyDown()
		{
			ZoomInOut(-1);
		}

		#endregion

	}
}
