/*
 * Lays out and draws a minute-by-minute price and volume chart into a XAML Panel. SetSize takes
 * the outer bounds, removes the left margin and, through SetDrawRect, a title strip of HeightRV
 * pixels. It then calls RecalAxisScalePos, which turns the plot rectangle into three pixel arrays:
 * m_pPointPos holds one x per data point, m_pHoriScalePos holds the vertical grid columns and
 * m_pVertScalePos the horizontal grid rows. The GetMaxMinValue and RecalUnitMaxValue helpers store
 * the value range and the value per row in fields that DrawVAxis reads. The curve and bar methods
 * map values into that range and use m_pPointPos for x, so the arrays must be rebuilt after any
 * change of size or point count.
 */
using System;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Media;
using Windows.Foundation;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common;
using Windows.UI.Xaml.Controls;
using Windows.UI;
using System.Globalization;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Help.TechTrend;

namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// Keeps the chart geometry in public fields that derived views and callers read and adjust
    /// directly. The arrays are rebuilt only by RecalAxisScalePos, and m_lMaxValue and m_lMinValue
    /// change as a side effect of each GetMaxMinValue call.
    /// </summary>
    public class CDrawBase : CBase
    {
        /// <summary>
        /// DrawHAxis falls back to this as the label width when its computed width is negative.
        /// </summary>
        public const int FontHeiht = 20;//默认文字高度

		#region 绘图成员变量
		/// <summary>
		/// Plot area: m_DCRect with m_nLeftMargin removed on the left and, when m_bIsDrawTitle is
		/// set, HeightRV removed at the top. Every pixel array is derived from it.
		/// </summary>
		public Rect m_rectDraw;				// 绘图矩形坐标
		/// <summary>
		/// Set by RecalUnitMaxValue to the maximum divided by m_nVertCellNum, so 600 over 8 rows
		/// gives 75. DrawVAxis takes its row step as a parameter instead.
		/// </summary>
		public double m_fUnitValue;			// 分层刻度单位数值
		/// <summary>
		/// When the row count is not fixed, RecalAxisScalePos divides the plot height by this to
		/// get the count. Default sets it to 40.
		/// </summary>
		public double m_nVertCellHeight;		// 一个格子的高度
		public int m_nVertCellNum;			// 竖向格子数目
		/// <summary>
		/// One x pixel per data point, with length m_nHoriPoints. It stays null until
		/// RecalAxisScalePos runs with a non-empty plot and at least two points.
		/// </summary>
		public int[] m_pPointPos;			// 点位位置数组
		/// <summary>
		/// Written by every GetMaxMinValue call and read by DrawVAxis for its top label;
		/// m_lMinValue below feeds the bottom and middle labels.
		/// </summary>
		public double m_lMaxValue;          // 最大值
		public double m_lMinValue;          // 最小值
		/// <summary>
		/// True keeps m_nVertCellNum and derives the row height from it; false derives the count
		/// from m_nVertCellHeight.
		/// </summary>
		public bool m_bVertCellNumFixed;    // 竖格数目是否固定？
        public double m_nLeftMargin = 60;        // 左边距，默认60个象素点
        /// <summary>
        /// AutoSetRecalAxisScalePos and DrawHAxis overwrite this count from the current security's
        /// trading time.
        /// </summary>
        public int m_nHoriPoints = 241;      // 横坐标点数，默认241
		public int m_nHoriCellNum;			// 横向格子数目
		/// <summary>
		/// Holds y pixels of the horizontal grid lines, from Bottom at index 0 up to Top at index
		/// m_nVertCellNum.
		/// </summary>
		public int[] m_pVertScalePos;		// 横轴格子刻度
		/// <summary>
		/// Holds x pixels of the vertical grid lines, from Left at index 0 to Right at index
		/// m_nHoriCellNum.
		/// </summary>
		public int[] m_pHoriScalePos;		// 纵轴格子刻度
        public int m_nAxisLineWidth = 1;      // 座标轴线宽度,默认为1个象素点
        /// <summary>
        /// A value of 2 makes RecalAxisScalePos round an odd row count down to an even one.
        /// </summary>
        public int m_nAxisStyle = 1;          // 座标轴线形状
        /// <summary>
        /// Stored by SetDivide; DrawVAxis divides by its own nDiv argument.
        /// </summary>
        public int m_nDivide = 1000;          // 单位换算 1000,1000000
        public int m_nDecimal = 2;            // 小数位数 2,1,0
        /// <summary>
        /// A new zh-CN culture instance, so its digit counts can be changed. Default sets the
        /// currency digits, and DrawVAxis sets both the number and currency digits before it
        /// formats labels with "N".
        /// </summary>
        public NumberFormatInfo m_numFormatDecimal = new System.Globalization.CultureInfo("zh-CN").NumberFormat;              // 数字格式化
        /// <summary>
        /// When false, DrawVAxis still draws the grid rows but adds no value labels.
        /// </summary>
        public bool m_bIsDrawVerScale;       // 是否绘制横向轴刻度，默认绘制
        public int m_nFundFlowNotDrawCount = 15;    // 资金流表视图绘图时，左框中不绘制的名称数目
        public int m_nUint;      // 默认单位数量
        public int m_nHand;      // 默认交易数量
        /// <summary>
        /// Height of the title strip that SetDrawRect takes off the plot and SetSize leaves out of
        /// the double-tap area.
        /// </summary>
        public int HeightRV = 30;    // RectValue高度

        /// <summary>
        /// Set by SetSize to the left-margin column below the title strip.
        /// </summary>
        public Rect m_pDoubleTapRect;       // 用于手势放大的矩形
        /// <summary>
        /// The title strip, the top HeightRV pixels of m_DCRect across its full width including the
        /// margin. It is Rect.Empty when no title is drawn.
        /// </summary>
        public Rect m_rectValue;    // 值矩形
        public bool m_bIsDrawTitle = true;     // 是否绘制标题矩形
		#endregion
		#region 构造函数
		/// <summary>
		/// Default zeroes m_DCRect and clears the arrays, so SetSize must run before anything is
		/// drawn.
		/// </summary>
		public CDrawBase(Rect rect, ALNOVIK.Garvilix.UI.Views.ViewDrawIndexContainer pDataMgt)
			: base(rect, pDataMgt)
		{
            // Runs after the base constructor, so the values set here replace any that the base
            // set for these fields.
            Default();
		}

        /// <summary>
        /// 恢复默认设置
        /// </summary>
        public void Default()
        {
            // Resets only the scale state. m_nLeftMargin, HeightRV, m_bIsDrawTitle and m_rectDraw
            // keep their values.
            m_fUnitValue = 0;
            m_lMaxValue = 0;
            m_lMinValue = 0;
            m_nVertCellHeight = 40;
            m_nVertCellNum = 0;
            m_bVertCellNumFixed = false;
            m_nHoriPoints = 241;
            m_nHoriCellNum = 0;
            m_pVertScalePos = null;
            m_pHoriScalePos = null;
            m_pPointPos = null;
            m_nAxisLineWidth = 1;
            m_nAxisStyle = 1;
            m_nDivide = 1000;
            m_nDecimal = 2;
            // Only the currency digits are synced here; DrawVAxis sets the number digits that the
            // "N" format actually uses.
            m_numFormatDecimal.CurrencyDecimalDigits = m_nDecimal;
            m_bIsDrawVerScale = true;
            m_nUint = 1000;
            m_nHand = 100;
            // Until the next SetSize, GetRect returns this empty rectangle.
            m_DCRect = new Rect(0, 0, 0, 0);
        }
		#endregion
		#region 虚函数
        /// <summary>
        /// 删除函数，释放内存
        /// </summary>
        public virtual void Delete()
        {
            // Drops the three arrays so that a later RecalAxisScalePos rebuilds them. Every other
            // field keeps its value.
            if (m_pVertScalePos != null)
                m_pVertScalePos = null;
            if (m_pHoriScalePos != null)
                m_pHoriScalePos = null;
            if (m_pPointPos != null)
                m_pPointPos = null;
        }

        /// <summary>
        /// 设置整个区域大小，并且计算出绘图区域和真正显示信息区域（绘图区域+左边栏，可能是上边栏）坐标
        /// </summary>
        /// <param name="rcBounds"></param>
        public virtual void SetSize(Rect rcBounds)
        {
            // m_DCRect is set first because SetDrawRect copies it into m_rectValue. For bounds
            // (0,0,600,400) and a margin of 60, m_rectDraw becomes X=60, Width=540; with the
            // title, SetDrawRect then makes it Y=30, Height=370 and rebuilds the axes.
            m_DCRect = rcBounds;
            m_rectDraw = rcBounds;
            m_rectDraw.X += m_nLeftMargin;
            m_rectDraw.Width -= m_nLeftMargin;
            SetDrawRect(m_rectDraw);

            // SetDrawRect does not change the width, so the width difference equals the margin. In
            // the example the double-tap area is (0,30,60,370): the margin column below the title
            // strip.
            if (m_DCRect.Height >= HeightRV && m_DCRect.Width >= m_rectDraw.Width)
            {
                m_pDoubleTapRect.X = m_DCRect.X;
                m_pDoubleTapRect.Y = m_DCRect.Y + HeightRV;
                m_pDoubleTapRect.Width = m_DCRect.Width - m_rectDraw.Width;
                m_pDoubleTapRect.Height = m_DCRect.Height - HeightRV;

            }
        }

        /// <summary>
        /// 获取绘图区域的区域范围
        /// </summary>
        /// <returns></returns>
        public virtual Rect GetRect()
        {
            // Returns the whole bounds including margin and title strip, not the plot area.
            return m_DCRect;
        }

        /// <summary>
        /// Matches m_nHoriPoints to the current security's trading span and rebuilds the axes only
        /// when the count changes, so repeated calls are cheap.
        /// </summary>
        public void AutoSetRecalAxisScalePos()
        {
            try
            {
             

                StockUserInfo sInfo = m_pDataMgt.GetCurrentStock();
                // Fallback code type used when no current security is selected.
                ushort m_StockType = 0x1000;
                if (sInfo != null)
                {
                    m_StockType = sInfo.m_ciStockCode.m_cCodeType;
                }
                // A market result of 0 falls back to the default 241 points.
                short nDataType = (short)CZZHsStruct.MakeMarket(m_StockType);
                if (nDataType == 0)
                {
                    if (m_nHoriPoints != 241)
                    {
                        m_nHoriPoints = 241;
                        RecalAxisScalePos();
                    }
                    return;
                }
                //判断个股还是板块
                StockType stockType = TechTrendComm.GetStockType(m_StockType);
                // When no StockType is known, the point count and arrays are left as they are.
                if (stockType == null)
                {
                    return;
                }
                // One point more than m_nTotalTime, so both ends of the span get a position; 240
                // gives 241.
                int curHorPoints = stockType.m_nTotalTime + 1;

                if (m_nHoriPoints != curHorPoints)
                {
                    m_nHoriPoints = curHorPoints;
                    RecalAxisScalePos();
                }

            }
            catch (Exception er)
            {
                // The failure is only logged, and m_nHoriPoints may already hold the new count.
                ALNOVIK.Garvilix.Common.Help.GarvilixLog.Write("AutoSetRecalAxisScalePos" + er.Message, Help.TraceLevel.Off);
            }
        }

        /// <summary>
        /// 重新计算坐标轴刻度位置
        /// </summary>
        public void RecalAxisScalePos()
        {
            // Rebuilds m_pPointPos, m_pHoriScalePos and m_pVertScalePos from m_rectDraw and
            // m_nHoriPoints. SetDrawRect, AutoSetRecalAxisScalePos and DrawHAxis call it. Any
            // exception is swallowed, which can leave the arrays partly rebuilt.
            try
            {
                // With no plot area, the arrays from the previous call stay in place.
                if (m_rectDraw.IsEmpty)
                {
                    return;
                }
                
                if (m_nHoriPoints <= 0)
                {
                    return;
                }

                if (m_pHoriScalePos != null)
                {
                    m_pHoriScalePos = null;
                }
                if (m_pPointPos != null)
                {
                    m_pPointPos = null;
                }

                // With one point the x arrays were just cleared and stay null, so GetMinutePos and
                // GetHoriPos return -1 and the curve methods draw nothing.
                if (m_nHoriPoints == 1)//时间段设置错误
                {
                    return;
                }
                //1。横坐标个数 = 时间坐标 + 1
                m_pPointPos = new int[m_nHoriPoints];
                int i;
                double fWidth = 0;
                if (m_nHoriPoints != 1)
                {
                    // Spreads the points over the width minus one pixel at each edge. For Width
                    // 540 and 241 points the step is 538 / 240 ≈ 2.2417, so point 0 lands at
                    // Left+1 = 61 and point 240 at 599, which is Right-1.
                    fWidth = (m_rectDraw.Width - 2) / (m_nHoriPoints - 1);
                }
                else
                {
                    fWidth = 0;
                }
                    double nPos = m_rectDraw.Left + 1;

                    // 设置绘图矩形左界坐标
                    for (i = 0; i < m_nHoriPoints; i++)
                    {
                        // Adding 0.5 before truncating rounds each position to the nearest pixel.
                        m_pPointPos[i] = (int)(nPos + 0.5);
                        // 点坐标不可以超出右界
                        if (m_pPointPos[i] >= m_rectDraw.Right)
                        {
                            // Any position that rounds onto or past Right is pulled back to
                            // Right-1.
                            m_pPointPos[i] = (int)m_rectDraw.Right - 1;
                        }
                        nPos += fWidth;
                    }

                // 理论上 pPointPos[0] = (int)m_rectDraw.Left + 1; pPointPos[m_nHoriPoints-1] = (int)m_rectDraw.Right-1;

                /// 设置分割格数 以30格为一个格子
                m_nHoriCellNum = m_nHoriPoints / 30;
                m_pHoriScalePos = new int[m_nHoriCellNum + 1];
                // 横向矩形界限

                m_pHoriScalePos[0] = (int)m_rectDraw.Left;
                for (i = 1; i < m_nHoriCellNum; i++)
                {
                    // Interior boundaries sit on every 30th point (30, 60 … 210 for 241 points),
                    // while the two outer ones use the rectangle edges.
                    m_pHoriScalePos[i] = m_pPointPos[i * 30];
                }
                m_pHoriScalePos[m_nHoriCellNum] = (int)m_rectDraw.Right;


                // 设置纵向格子数目
                if (m_bVertCellNumFixed)
                {
                    m_nVertCellHeight = m_rectDraw.Height / m_nVertCellNum;
                }
                else
                {
                    // Free mode: a height of 370 with a row height of 40 gives 9 rows, truncated.
                    m_nVertCellNum = (int)(m_rectDraw.Height / m_nVertCellHeight);
                }
                /// 格子数目必须为偶数 以后会根据最大格子调整最小格子 
                if (m_nAxisStyle == 2 && (m_nVertCellNum % 2 != 0))/// 分割成五格
                {
                    // Style 2 drops an odd count by one, for example 9 to 8. In free mode
                    // m_nVertCellHeight stays 40, but the rows below are spaced from the count, so
                    // the 8 rows still fill the height.
                    m_nVertCellNum--;

                    //如果调整的格子大于零，并且已经确定，重新调高度
                    if (m_nVertCellNum > 0 && m_bVertCellNumFixed)
                    {
                        m_nVertCellHeight = m_rectDraw.Height / m_nVertCellNum;
                    }
                }
                if (m_nVertCellNum <= 0)
                {
                    // Returns before m_pVertScalePos is replaced, so it keeps the array from the
                    // previous call. DrawVAxis checks m_nVertCellNum for this case.
                    return;
                }
                // 设置分割线数组
                if (m_pVertScalePos != null)
                {
                    m_pVertScalePos = null;
                }
                m_pVertScalePos = new int[m_nVertCellNum + 1];

                // Rows are spaced evenly upward from Bottom. For height 370 and 8 rows the step is
                // 46.25, so with Bottom 400 index 1 is (int)(353.75 + 0.5) = 354, and the last
                // index is exactly Top.
                double fHeight = (m_rectDraw.Height) / m_nVertCellNum;
                double nTop = m_rectDraw.Bottom;                ///  设置高度
                m_pVertScalePos[0] = (int)m_rectDraw.Bottom;
                for (i = 1; i < m_nVertCellNum; i++)
                {
                    nTop -= fHeight;
                    m_pVertScalePos[i] = (int)(nTop + 0.5);
                }
                m_pVertScalePos[m_nVertCellNum] = (int)m_rectDraw.Top;

            }
            catch
            {

            }
        }

        /// <summary>
        /// 获取指定数组在指定范围内的最大差值,用于获取封闭图形时的最大差值
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="nStart"></param>
        /// <param name="nEnd"></param>
        /// <param name="lReference"></param>
        /// <param name="lOldMaxDiff"></param>
        /// <returns></returns>
        public int GetMaxDiff(int[] pValues, int nStart, int nEnd, int lReference, int lOldMaxDiff)
        {
            // Returns the largest |value − lReference| over [nStart, nEnd), skipping zero entries
            // and starting from lOldMaxDiff so several series can be chained. With reference 100,
            // values {0, 90, 130} and an old maximum of 5, the result is 30. Any exception, such
            // as a bad range or a null array, returns 0 and loses the old maximum.
            try
            {
                int lMaxDiff = lOldMaxDiff;
                for (int i = nStart; i < nEnd; i++)
                {
                    if (pValues[i] != 0 && Math.Abs(pValues[i] - lReference) > lMaxDiff)
                    {
                        lMaxDiff = Math.Abs(pValues[i] - lReference);
                    }
                }
                return lMaxDiff;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Compares in double but stores the result truncated to int, so a difference of 30.7
        /// becomes 30.
        /// </summary>
        public int GetMaxDiff(double[] pValues, int nStart, int nEnd, int lReference, int lOldMaxDiff)
        {
            try
            {
                int lMaxDiff = lOldMaxDiff;
                for (int i = nStart; i < nEnd; i++)
                {
                    if (pValues[i] != 0 && Math.Abs(pValues[i] - lReference) > lMaxDiff)
                    {
                        lMaxDiff = (int)Math.Abs(pValues[i] - lReference);
                    }
                }
                return lMaxDiff;
            }
            catch
            {
                return 0;
            }
        }

      
        /// <summary>
        /// 获取非闭合图形最大差值
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="nStart"></param>
        /// <param name="nEnd"></param>
        /// <param name="lReference"></param>
        /// <param name="lOldMaxDiff"></param>
        /// <returns></returns>
        public int GetMaxDiff(long[] pValues, int nStart, int nEnd, int lReference, int lOldMaxDiff)
        {
            // Skips every non-positive entry, not only zeros. It has no try block, so a bad range
            // or null array throws to the caller. The difference is cast to int before Abs, so
            // differences beyond the int range wrap.
            int lMaxDiff = lOldMaxDiff;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] > 0 && Math.Abs(pValues[i] - lReference) > lMaxDiff)
                {
                    lMaxDiff = Math.Abs((int)(pValues[i] - lReference));
                }
            }
            return lMaxDiff;
        }

        /// <summary>
        ///计算单位数值
        /// </summary>
        /// <param name="lMaxValue"></param>
        /// <returns></returns>
        public double RecalUnitMaxValue(double lMaxValue)
        {
            // Returns its argument unchanged; its only effect is setting m_fUnitValue. It divides
            // the maximum alone, not the range, so 600 over 8 rows gives 75. With no rows,
            // m_fUnitValue keeps its old value.
            if (m_nVertCellNum <= 0)
            {
                return lMaxValue;
            }
            m_fUnitValue = lMaxValue / m_nVertCellNum;

            return lMaxValue;
        }
        /// <summary>
        /// 计算单位数
        /// </summary>
        /// <param name="lMaxValue"></param>
        /// <returns></returns>
        public long RecalUnitMaxValue(long lMaxValue)
        {
            // Same as the double overload; the division is done in double, so 601 over 8 gives
            // 75.125.
            if (m_nVertCellNum <= 0)
            {
                return lMaxValue;
            }
            m_fUnitValue = (double)lMaxValue / (double)m_nVertCellNum;
            return lMaxValue;
        }
        /// <summary>
        ///获取整型最大最小,
        /// </summary>
        /// <param name="pValues">整型数组地址</param>
        /// <param name="nStart">循环起始</param>
        /// <param name="nEnd">循环结束</param>
        /// <param name="lOldMaxValue">初始最大</param>
        /// <param name="lMinValue">初始最小</param>
        /// <param name="bMax">是否要求返回最大</param>
        /// <returns>返回最大/最小</returns>
        public double GetMaxMinValue(int[] pValues, int nStart, int nEnd, double lOldMaxValue, double lMinValue, bool bMax)
        {
            // A null array returns 0 and leaves the fields untouched. Entries equal to
            // int.MaxValue are skipped. The running maximum starts from lOldMaxValue truncated to
            // int and the minimum from lMinValue, so the results can only widen the given range.
            // Values {5, int.MaxValue, -3}, an old maximum of 0 and a minimum of 10 give 5 and -3.
            if (pValues == null)
            {
                return 0;
            }
            int lMaxValue = (int)lOldMaxValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] != int.MaxValue)
                {
                    if (pValues[i] > lMaxValue)
                    {
                        lMaxValue = pValues[i];
                    }
                    if (pValues[i] < lMinValue)
                    {
                        lMinValue = pValues[i];
                    }
                }
            }
            // Both fields are written whatever bMax selects, so a call for the minimum also
            // replaces m_lMaxValue.
            m_lMaxValue = lMaxValue;
            m_lMinValue = lMinValue;
            if (bMax)
            {
                return lMaxValue;
            }
            return lMinValue;
        }
        /// <summary>
        /// 获取长整型最大最小
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="nStart"></param>
        /// <param name="nEnd"></param>
        /// <param name="lOldMaxValue"></param>
        /// <param name="lMinValue"></param>
        /// <param name="bMax"></param>
        /// <returns></returns>
        public double GetMaxMinValue(long[] pValues, int nStart, int nEnd, double lOldMaxValue, double lMinValue, bool bMax)
        {
            if (pValues == null)
            {
                return 0;
            }
            // The long values are cast to int for the maximum, so the maximum is limited to the
            // int range, while the minimum compares the full long value as a double. Entries equal
            // to int.MaxValue are skipped.
            int lMaxValue = (int)lOldMaxValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] != int.MaxValue)
                {
                    if ((int)(pValues[i]) > lMaxValue)
                    {
                        lMaxValue = (int)(pValues[i]);
                    }
                    if (pValues[i] < lMinValue)
                    {
                        lMinValue = pValues[i];
                    }
                }
            }
            m_lMaxValue = lMaxValue;
            m_lMinValue = lMinValue;
            if (bMax)
            {
                return lMaxValue;
            }
            return lMinValue;
        }
        /// <summary>
        /// Sentinel that the double overload skips.
        /// </summary>
        private static double DBL_MAX = double.MaxValue;
        /// <summary>
        /// 获取单精度浮点数最大最小
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="nStart"></param>
        /// <param name="nEnd"></param>
        /// <param name="lOldMaxValue"></param>
        /// <param name="lMinValue"></param>
        /// <param name="bMax"></param>
        /// <returns></returns>
        private double GetMaxMinValue(double[] pValues, int nStart, int nEnd, double lOldMaxValue, double lMinValue, bool bMax)
        {
            if (pValues == null)
            {
                return 0;
            }
            // The running maximum is kept as an int, so a value of 12.9 leaves a maximum of 12;
            // the minimum keeps its fraction.
            int lMaxValue = (int)lOldMaxValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] != DBL_MAX)
                {
                    if (pValues[i] > lMaxValue)
                    {
                        lMaxValue = (int)pValues[i];
                    }
                    if (pValues[i] < lMinValue)
                    {
                        lMinValue = pValues[i];
                    }
                }
            }
            m_lMaxValue = lMaxValue;
            m_lMinValue = lMinValue;
            if (bMax)
            {
                return lMaxValue;
            }
            return lMinValue;
        }
        /// <summary>
        /// 获取对应分钟数水平位置
        /// </summary>
        /// <param name="nMinute"></param>
        /// <returns></returns>
        public int GetMinutePos(int nMinute)
        {
            // Returns -1 for an index outside [0, m_nHoriPoints) or before the x array exists.
            if (nMinute >= 0 && nMinute < m_nHoriPoints && m_pPointPos != null)
            {
                return m_pPointPos[nMinute];
            }
            return -1;
        }

        public virtual int GetHoriPos(Point point)
        {
            // Returns -1 only when the x array is missing or m_nHoriPoints is not positive.
            if (m_pPointPos == null)
            {
                return -1;
            }
            // Scans adjacent point pairs for the one that encloses X. An X on a shared pixel goes
            // to the left index, and any X not enclosed by an earlier pair, on either side of the
            // plot, yields the last index.
            for (int i = 0; i < m_nHoriPoints; i++)
            {
                if (i == m_nHoriPoints-1)
                {
                    return i;
                }
                if (point.X >= m_pPointPos[i] && point.X <= m_pPointPos[i + 1])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取分钟数对应时间
        /// </summary>
        /// <param name="nMintue"></param>
        /// <returns></returns> 
        public string GetPosTime(int nMinute)
        {
            // Returns null for an invalid index but "" when there is no current security or the
            // time lookup fails, so callers can tell these apart.
            if (nMinute >= 0 && nMinute < m_nHoriPoints && m_pPointPos != null)
            {
                StockUserInfo pStock = m_pDataMgt.GetCurrentStock();
                if (pStock == null)
                {
                    return "";
                }
                DateTime time = new DateTime();
                if (m_pDataMgt.GetTimer(out time, pStock.m_ciStockCode.m_cCodeType, nMinute) == false)
                {
                    return "";
                }
                // Formats on the 24-hour clock, so 13:05 stays "13:05".
                String strTime = time.ToString("HH:mm");
                return strTime;
            }
            return null;
        }

        #endregion

        #region 非虚函数

        /// <summary>
        /// 得到左侧绘图的宽度（默认为左侧栏）
        /// </summary>
        /// <returns></returns>
        public int DrawLeftMarginWidth()
        {
            return 0;
        }

       /// <summary>
        /// 设置单位换算 默认 1000,2
       /// </summary>
       /// <param name="nDiv"></param>
       /// <param name="nDecimal"></param>
        public void SetDivide(int nDiv, int nDecimal)
        {
            // Only stores the values; neither m_numFormatDecimal nor the labels change until a
            // caller passes them on to DrawVAxis.
            m_nDivide = nDiv;
            m_nDecimal = nDecimal;
        }

        /// <summary>
        /// 设置成交量 默认 100
        /// </summary>
        /// <param name="nUnit"></param>
        /// <param name="nHand"></param>
        public void SetUnit(int nUnit, int nHand)
        {
            // Only stores the unit and hand counts; the drawing methods shown here do not read
            // them.
            m_nUint = nUnit;
            m_nHand = nHand;
        }

        /// <summary>
        /// 设置左边距
        /// </summary>
        /// <param name="nLeft"></param>
        public void SetLeftMergin(double nLeft)
        {
            // Takes effect at the next SetSize, which subtracts the margin again from fresh
            // bounds.
            m_nLeftMargin = nLeft;
        }

        /// <summary>
        /// 设置刻度矩形
        /// </summary>
        /// <param name="rect"></param>
        public virtual void SetDrawRect(Rect rect)
        {
            try
            {
                // m_rectValue is copied from m_DCRect, so SetSize must have set m_DCRect first.
                // The title strip spans the full bounds, margin included.
                m_rectDraw = rect;
                m_rectValue = m_DCRect;

                if(m_bIsDrawTitle)
                {
                    m_rectDraw.Y += HeightRV;
                    m_rectDraw.Height -= HeightRV;
                    
                    m_rectValue.Height = HeightRV;
                }
                else
                {
                    // Without a title the plot keeps its full height and no value strip exists.
                    m_rectValue = Rect.Empty;
                }
                
                // Rebuilds every pixel array for the new plot rectangle.
                RecalAxisScalePos();
            }
            catch
            {
                
            }
            
        }
        #endregion
        #region 绘图函数
       public virtual void DrawFrame(Panel pDC, Color colFrameLine)
       {
       }



        /// <summary>
        /// 绘制横向坐标轴
        /// </summary>
        /// <param name="pDC"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        /// <param name="nXGridCount"></param>
        /// <param name="nYGridCount"></param>
        /// <param name="LineCol"></param>
        /// <returns></returns>
        public void DrawHAxis(Panel pDC, int left, int top, int right, int bottom,
                                  int nXGridCount, int nYGridCount, Color LineCol,ushort nMarketType = 0x1101)
        {
            // A grid count of 0 returns before it is used as a divisor.
            try
            {
                if (nXGridCount == 0)
                {
                    return;
                }
                /// 重新计算格子数
                ushort m_StockType = 0x1000;
                StockUserInfo sInfo = m_pDataMgt.GetCurrentStock();
                if (sInfo != null)
                {
                    // The current security's code type overrides any nMarketType passed in.
                    nMarketType = sInfo.m_ciStockCode.m_cCodeType;
                }
                m_StockType = nMarketType;
                //判断个股还是板块
                StockType stockType = null;
                stockType = TechTrendComm.GetStockType(m_StockType);
                if (stockType == null)
                {
                    return;
                }
                int dNumofMin = 241;
                int mAheadOpenTime;
                int mAheadCloseTime;
                int mAfterOpenTime;
                int mAfterCloseTime;



                mAheadOpenTime = stockType.m_nAheadOpenTime;
                mAheadCloseTime = stockType.m_nAheadCloseTime;
                mAfterOpenTime = stockType.m_nAfterOpenTime;
                mAfterCloseTime = stockType.m_nAfterCloseTime;
                // The point count is the sum of the two session spans, so spans of 120 and 120
                // give 240. This replaces m_nHoriPoints and rebuilds the axes as a side effect, so
                // later curve drawing uses this count.
                dNumofMin = mAheadCloseTime - mAheadOpenTime + mAfterCloseTime - mAfterOpenTime;
                m_nHoriPoints = dNumofMin;//20151210 更改分时横坐标起始与结束显示问题
                RecalAxisScalePos();


                /// 绘制水平刻度
                String strLable;
                double HPos = 0;
                // Width of one label slot: a span of 540 over 4 slots gives 135 pixels.
                float xPos = (float)((right - left) / (float)nXGridCount);
                // The width is always 1 × 5 × 10 = 50, so nOffSet is 25 and centres each label on
                // its slot edge.
                int nWidth = "0".Length * 5 * 10;
                if (nWidth < 0)
                {
                    nWidth = FontHeiht;
                }
                int nOffSet = nWidth / 2;
                int nFirstPos = 0;
                {
                    
                    for (int i = 0; i < nXGridCount; i++)
                    {
                        HPos = left + i * xPos;
                        // Slot 0 only computes its label; TextBlocks are added for slots 1, 2 and
                        // 3, and slots from 4 on draw nothing.
                        if (i == 0)
                        {
                          

                            // Integer division picks the point index for each slot: 240 points
                            // over 4 slots gives 0, 60, 120 and 180.
                            strLable = stockType.GetTimeMark(i * dNumofMin / nXGridCount);
                            nFirstPos =(int)HPos + nWidth;
                        }
                        else if (i == 1)
                        {
                            TextBlock tbText = new TextBlock();
                            tbText.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
                            tbText.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                            tbText.Height = 35;
                            // With left 60 and a step of 135, slot 1 has HPos 195, so the label's
                            // left margin is 170. Its width is that left position plus 50, which
                            // is 220.
                            tbText.Margin = new Thickness(HPos - nOffSet, top, 0, 0);
                            nFirstPos = (int)(HPos - nOffSet) + nWidth;
                            tbText.Width = nFirstPos;
                            strLable = stockType.GetTimeMark(i * dNumofMin / nXGridCount);
                            tbText.Text = strLable;
                            tbText.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FENSHI_PrePrice_Color);
                            pDC.Children.Add(tbText);
                        }
                        else if (i == 2)
                        {
                            TextBlock tbText = new TextBlock();
                            tbText.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
                            tbText.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                            tbText.Height = 35;
                            tbText.Margin = new Thickness(HPos - nOffSet, top, 0, 0);
                            nFirstPos = (int)(HPos - nOffSet) + nWidth;
                            tbText.Width = nFirstPos;
                            strLable = stockType.GetTimeMark(i * dNumofMin / nXGridCount);
                            tbText.Text = strLable;
                            tbText.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FENSHI_PrePrice_Color);
                            pDC.Children.Add(tbText);
                        }
                        else if (i == 3)
                        {
                            TextBlock tbText = new TextBlock();
                            tbText.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
                            tbText.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                            tbText.Height = 35;
                            tbText.Margin = new Thickness(HPos - nOffSet, top, 0, 0);
                            nFirstPos = (int)(HPos - nOffSet) + nWidth;
                            tbText.Width = nFirstPos;
                            strLable = stockType.GetTimeMark(i * dNumofMin / nXGridCount);
                            tbText.Text = strLable;
                            tbText.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FENSHI_PrePrice_Color);
                            pDC.Children.Add(tbText);
                        }

                    }
                }
            }
            catch(Exception er)
            {
                // Failures are logged; labels already added stay on the panel.
                GarvilixLog.Write("DrawHAxis" + er.Message, Help.TraceLevel.Off);
            }
        }

        /// <summary>
        /// 绘制纵向坐标轴
        /// </summary>
        /// <param name="pDC"></param> 图面板
        /// <param name="lMinValue"></param> 最小值
        /// <param name="fUnitValue"></param>  单位数量
        /// <param name="nDiv">单位换算 默认 1000</param>
        /// <param name="nDecimal">默认 2</param>
        /// <param name="lineColor">线框颜色</param>
        /// <param name="strColor">字体颜色</param>
        public void DrawVAxis(Panel pDC, int lMinValue, double fUnitValue, int nDiv, int nDecimal,
                            Color lineColor, Color strColor)
        {
            // Needs the rows from RecalAxisScalePos and the range from GetMaxMinValue. The check
            // on m_pVertScalePos keeps the loops below in bounds.
            try
            {
                if (m_nVertCellNum <= 0 || m_nHoriPoints <= 0 || m_pVertScalePos == null)
                {
                    return;
                }
                int i;              // 循环变量
                // Only interior rows get a line, each across the full plot width; the bottom and
                // top edges are skipped.
                for (i = 1; i < m_nVertCellNum; i++)
                {
                    m_line = new Line()
                    {
                        X1 = m_rectDraw.Left,
                        Y1 = m_pVertScalePos[i],
                        X2 = m_rectDraw.Right,
                        Y2 = m_pVertScalePos[i],
                        Stroke = new SolidColorBrush(GarvilixColorSetData.Instance.Boder_Line_Color),
                        StrokeThickness = 1
                    }; 

                    pDC.Children.Add(m_line);
                }
                if (!m_bIsDrawVerScale) /// 不绘制刻度，直接返回
                {
                    return;
                }
                string String = null;
                double value = 0.0;
                /// 设置小数格式
                m_numFormatDecimal.NumberDecimalDigits = nDecimal;
                m_numFormatDecimal.CurrencyDecimalDigits = nDecimal;
                {
                    for (i = 0; i <= m_nVertCellNum; i++)
                    {
                        // 最底部刻度
                        if (i == 0)
                        {
                            TextBlock tbText = new TextBlock();
                            tbText.Foreground = new SolidColorBrush(strColor);
                            // Bottom label: 12000 with nDiv 1000 and 2 decimals prints "12.00".
                            // The "N" format adds group separators, so 1234.5 prints "1,234.50".
                            value = m_lMinValue / nDiv;
                            String = value.ToString("N", m_numFormatDecimal);
                            tbText.Text = String;
                            tbText.FontSize = m_nFontSize;
                            tbText.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
                            tbText.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                            // The bottom label is raised its own 20-pixel height so it sits above
                            // the bottom line. Its width is the margin minus half of
                            // m_nMarginLeftSpace, and it is right-aligned.
                            tbText.Margin = new Thickness(0, (m_pVertScalePos[i] - 20), 0, 0);
                            tbText.Height = 20;
                            tbText.Width = m_nLeftMargin - m_nMarginLeftSpace / 2.0;
                            tbText.TextAlignment = Windows.UI.Xaml.TextAlignment.Right;
                            pDC.Children.Add(tbText);
                        }
                        //中间区域
                        else if(i > 0 && i < m_nVertCellNum)
                        {
                            TextBlock tbText = new TextBlock();
                            tbText.Foreground = new SolidColorBrush(strColor);
                            // Middle labels step from m_lMinValue by fUnitValue: a minimum of
                            // 12000, a step of 500 and row 2 with nDiv 1000 give "13.00". Each is
                            // shifted up 10 pixels to centre on its row.
                            value = (m_lMinValue + fUnitValue * (i)) / nDiv;
                            String = value.ToString("N", m_numFormatDecimal);
                            tbText.Text = String;
                            tbText.FontSize = m_nFontSize;
                            tbText.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
                            tbText.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                            tbText.Margin = new Thickness(0, (m_pVertScalePos[i] - 10), 0, 0);
                            tbText.Height = 20;
                            tbText.Width = m_nLeftMargin - m_nMarginLeftSpace / 2.0;
                            tbText.TextAlignment = Windows.UI.Xaml.TextAlignment.Right;
                            pDC.Children.Add(tbText);
                        }
                        //最上面
                        else if (i == m_nVertCellNum)
                        {
                            TextBlock tbText = new TextBlock();
                            tbText.Foreground = new SolidColorBrush(strColor);
                            // The top label shows m_lMaxValue itself, not the minimum plus n
                            // steps, so it can differ from the last middle step.
                            value = m_lMaxValue / nDiv;
                            String = value.ToString("N", m_numFormatDecimal);
                            tbText.Text = String;
                            tbText.FontSize = m_nFontSize;
                            tbText.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
                            tbText.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
                            tbText.Margin = new Thickness(0, (m_pVertScalePos[i] + (m_nMarginLeftSpace / 2.0)), 0, 0);
                            tbText.Height = 20;
                            tbText.Width = m_nLeftMargin - m_nMarginLeftSpace / 2.0;
                            tbText.TextAlignment = Windows.UI.Xaml.TextAlignment.Right;
                            pDC.Children.Add(tbText);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        public void DrawCurveStyle1(Panel pDC, int nLineWidth, int crLineColor,
                            int[] pValues, int lMaxValue, int lMinValue, int nValueNum)
        {
        }
        /// <summary>
        /// 绘制普通曲线 
        /// </summary>
        /// <param name="pDC"></param>	// 绘制图像CDC指针
        /// <param name="nLineWidth"></param>		//点的宽度
        /// <param name="crLineColor"></param>		// 折线图颜色
        /// <param name="pValues"></param>		// 指向数值的指针
        /// <param name="fMaxValue"></param>		// 绘制数值的最大可能值，确定Y轴变换比例
        /// <param name="fMinValue"></param>		// 绘制数值的最小可能值，确定Y轴变换比例
        /// <param name="nValueNum"></param>		// 绘制数值的个数
        public void DrawCurveStyle1(Panel pDC, int nLineWidth, int crLineColor,
                            int[] pValues, double lMaxValue, double lMinValue, int nValueNum)
        {
            // Maps each value linearly so lMinValue sits on Bottom and lMaxValue on Top, using
            // ×10000 fixed point with +5000 for rounding. For height 370, range 100..200 and
            // Bottom 400, distance is 37000, and 150 gives (1,850,000 + 5000) / 10000 = 185.5 →
            // 185, so y = 215.
            try
            {
                if ((lMaxValue - lMinValue == 0) || pValues == null || m_rectDraw.IsEmpty)
                {
                    return;
                }
                int i;
                int nPosY;
                double distance;
                // 创建一条折现条
                Polyline frame = new Polyline() { Stroke = new SolidColorBrush(GarvilixColors.GetColor(crLineColor)), StrokeThickness = 2 };
                Polyline figure = frame;

                figure.StrokeLineJoin = PenLineJoin.Round;
                distance = m_rectDraw.Height * 10000 / (lMaxValue - lMinValue);
                Point ponit;
                // The loop also stops at the length of the x array. If that array is null, the
                // exception is caught and nothing is drawn.
                for (i = 0; i < nValueNum && i < m_pPointPos.Length; i++)
                {
                    // Entries equal to int.MaxValue or 0 are skipped, so the polyline joins their
                    // neighbours directly across the gap.
                    if (pValues[i] != int.MaxValue && pValues[i] != 0)
                    {
                        // 注意 都转换为高位	
                        nPosY = (int)m_rectDraw.Bottom - (int)((distance * (pValues[i] - lMinValue) + 5000) / 10000);
                        if (nPosY < m_rectDraw.Top)
                            nPosY = (int)(m_rectDraw.Top + (-0.5));
                        if (nPosY > m_rectDraw.Bottom)
                            nPosY = (int)(m_rectDraw.Bottom + (-0.5));
                        ponit = new Point(m_pPointPos[i], nPosY);
                        figure.Points.Add(ponit);

                    }
                }
                pDC.Children.Add(figure);
            }
            catch
            {

            }
        }
        /// <summary>
        /// 绘制普通曲线 
        /// </summary>
        /// <param name="pDC"></param>	// 绘制图像CDC指针
        /// <param name="nLineWidth"></param>		//点的宽度
        /// <param name="crLineColor"></param>		// 折线图颜色
        /// <param name="pValues"></param>		// 指向数值的指针
        /// <param name="fMaxValue"></param>		// 绘制数值的最大可能值，确定Y轴变换比例
        /// <param name="fMinValue"></param>		// 绘制数值的最小可能值，确定Y轴变换比例
        /// <param name="nValueNum"></param>		// 绘制数值的个数
        public void DrawCurveStyle1(Panel pDC, int nLineWidth, int crLineColor,
                            double[] pValues, double lMaxValue, double lMinValue, int nValueNum)
        {
            // Same mapping as the int overload; the int.MaxValue and 0 sentinels are compared as
            // doubles.
            try
            {
                if ((lMaxValue - lMinValue == 0) || pValues == null || m_rectDraw.IsEmpty)
                {
                    return;
                }
                int nPosY;
                double distance;
                // 创建一条折现条

                Polyline frame = new Polyline() { Stroke = new SolidColorBrush(GarvilixColors.GetColor(crLineColor)), StrokeThickness = 2 };
                Polyline figure = frame;

                figure.StrokeLineJoin = PenLineJoin.Round;
                distance = ((double)(m_rectDraw.Height * 10000)) / (lMaxValue - lMinValue);
                Point ponit;
                for (int i = 0; i < nValueNum && i < m_pPointPos.Length; i++)
                {
                    if (pValues[i] != int.MaxValue && pValues[i] != 0)
                    {
                        // 注意 都转换为高位	
                        nPosY = (int)m_rectDraw.Bottom - (int)((distance * (pValues[i] - lMinValue) + 5000) / 10000);
                        if (nPosY < m_rectDraw.Top)
                            nPosY = (int)(m_rectDraw.Top + (-0.5));
                        if (nPosY > m_rectDraw.Bottom)
                            nPosY = (int)(m_rectDraw.Bottom + (-0.5));
                        ponit = new Point(m_pPointPos[i], nPosY);
                        figure.Points.Add(ponit);

                    }
                }
                pDC.Children.Add(figure);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 绘制平滑曲线
        /// </summary>
        /// <param name="pDC"></param>	// 绘制图像CDC指针
        /// <param name="nLineWidth"></param>		//点的宽度
        /// <param name="crLineColor"></param>		// 折线图颜色
        /// <param name="pValues"></param>		// 指向数值的指针
        /// <param name="nValueNum"></param>		// 绘制数值的个数
        /// <param name="lMaxValue"></param>		// Y刻度最大值
        /// <param name="lMinValue"></param>		// Y刻度最小值
        public void DrawCurveStyle2(Panel pDC, int nLineWidth, int crLineColor,
                            int[] pValues, int lMaxValue, int lMinValue, int nValueNum)
        {

            try
            {
                if ((lMaxValue - lMinValue == 0) || pValues == null || m_rectDraw.IsEmpty)
                {
                    return;
                }

                Point point2 = new Point();
                long distance = (long)(m_rectDraw.Height * 10000 / (lMaxValue - lMinValue));
                for (int i = 0; i < nValueNum; i++)
                {
                    point2.X = m_pPointPos[i];
                    if (pValues[i] != int.MaxValue)
                    {
                        point2.Y = m_rectDraw.Bottom - (int)((distance * (pValues[i] - lMinValue) + 5000) / 10000);
                    }
                }


                return;
            }
            catch
            {

            }
        }
       
        /// <summary>
        /// 绘制成交量平底柱形图
        /// </summary>
        /// <param name="pDC"></param>	// 绘制图像CDC指针
        /// <param name="nLineWidth"></param>		// 柱形图宽度
        /// <param name="pValues"></param>		// 量值
        /// <param name="pPriceValues"></param>		// 价格走势
        /// <param name="lMaxValue"></param>		// 最大值，用于确定Y坐标变换
        /// <param name="lMinValue"></param>		// 最小值，用于确定Y坐标变换
        /// <param name="nValueNum"></param>		// 数值个数
        public void   DrawVolumeBar(Panel pDC, int nLineWidth, long[] pValues, double[] pPriceValues, int lMaxValue,
                            int lMinValue, int nValueNum)
        {
            // Draws a 2-pixel vertical bar per point from just above Bottom to a height
            // proportional to value − lMinValue. Bars are coloured by whether the price rose or
            // fell against the previous point. An lMaxValue that is not above lMinValue draws
            // nothing.
            try
            {

                if (lMaxValue <= lMinValue || pPriceValues == null || pValues == null)
                {
                    return;
                }

                Color LineRise = GarvilixColors.GarvilixLineUpColor;
                //线的颜色
                Color oldLineRise = GarvilixColors.GarvilixLineUpColor;		// 上次线的颜色 上涨的颜色
                Color LineDown = GarvilixColors.GarvilixLineDownColor;        //下降的颜色
                bool bRised = true;							// 是否处于上涨趋势
                Line figure = null;
                ////减法的主要是为了获得最大高度 
                double distance = (double)m_rectDraw.Height * 1 / (lMaxValue - lMinValue);
                // Bars start one axis-line width above Bottom.
                double bottom = m_rectDraw.Bottom - m_nAxisLineWidth;
                for (int i = 0; i < nValueNum; i++)
                {
                    if (i >= 1)
                    {
                        //判断是第一个 价格是否上涨
                        if (pPriceValues[i] >= pPriceValues[i - 1])
                        {
                            if (!bRised)
                            {
                                LineRise = oldLineRise;
                                bRised = true;
                            }
                        }
                        else //下降
                        {
                            if (bRised)
                            {
                                LineRise = LineDown;
                                bRised = false;
                            }
                        }
                    }

                    // A value equal to lMinValue has zero height and gets no bar.
                    if (pValues[i] - lMinValue != 0)
                    {
                        //这个二个计算之差为柱状的高度
                        double nPosY = m_rectDraw.Bottom - distance * (pValues[i] - lMinValue);   // 绝对不可以为⊙，必须显示！
                        //柱状高度超过上面，设置的位置为顶端
                        if (nPosY <= m_rectDraw.Top)
                        {
                            nPosY = m_rectDraw.Top + m_nAxisLineWidth;
                        }
                        else if (nPosY > bottom)
                        {
                            nPosY = m_rectDraw.Bottom - m_nAxisLineWidth;
                        }
                        // pPriceValues is indexed alongside pValues. If it is shorter than
                        // nValueNum, the caught exception ends drawing, but bars already added
                        // stay.
                        if (i < m_pPointPos.Length)
                        {
                            figure = new Line()
                            {
                                X1 = m_pPointPos[i],
                                Y1 = bottom,
                                X2 = m_pPointPos[i],
                                Y2 = nPosY-1,
                                Stroke = new SolidColorBrush(LineRise),
                                StrokeThickness = 2
                            };

                            pDC.Children.Add(figure);
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 绘制成交量反转黑柱形图
        /// </summary>
        /// <param name="pDC"></param>	// 绘制图像CDC指针
        /// <param name="nLineWidth"></param>		// 柱形图宽度
        /// <param name="crLineRiseColor"></param>		// 上涨线颜色
        /// <param name="crLineDownColor"></param>		// 下跌线颜色
        /// <param name="pValues"></param>		// 量值
        /// <param name="lMaxValue"></param>		// 最大差值，用于确定Y坐标变换
        /// <param name="nRefPos"></param>		// 参考点坐标
        /// <param name="nValueNum"></param>		// 数值个数
        public void DrawBarStyle2(Panel pDC, int nLineWidth, Color crLineRiseColor, Color crLineDownColor,
                            int[] pValues, double lMaxDiff, int nRefPos, int nValueNum)
        {

            // Draws signed bars from the reference y nRefPos: positive values go up in the rise
            // colour, negative values go down in the down colour, and zeros and int.MaxValue are
            // skipped. lMaxDiff is the value that spans the full plot height, which fits the
            // result of GetMaxDiff.
            try
            {
                Line figure = null;
                if (m_rectDraw.IsEmpty || pValues == null)
                {
                    return;
                }
                for (int i = 0; i < nValueNum; i++)
                {
                    figure = new Line();
                    if (pValues[i] != int.MaxValue && pValues[i] != 0)
                    {
                        // Height 370, lMaxDiff 200 and value 50 give (int)(92.5 + 0.5) = 93 pixels
                        // above nRefPos. A value of −50 gives (int)(−92.0) = −92, which is 92
                        // pixels below.
                        int nPosY = nRefPos - (int)(m_rectDraw.Height * pValues[i] / lMaxDiff + 0.5);
                        // Clamped bars stop one axis-line width inside the plot edges.
                        if (nPosY <= m_rectDraw.Top)
                        {
                            nPosY = (int)m_rectDraw.Top + m_nAxisLineWidth;
                        }
                        else if (nPosY >= m_rectDraw.Bottom)
                        {
                            nPosY = (int)m_rectDraw.Bottom - m_nAxisLineWidth;
                        }
                        if (pValues[i] > 0)
                        {
                            figure.X1 = m_pPointPos[i];
                            figure.Y1 = nRefPos;
                            figure.X2 = m_pPointPos[i];
                            // The far end is extended by one pixel beyond nPosY, up for rising
                            // bars and down for falling ones.
                            figure.Y2 = nPosY - 1;
                            figure.Stroke = new SolidColorBrush(crLineRiseColor);
                            figure.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(figure);
                        }
                        else if (pValues[i] < 0)
                        {
                            figure.X1 = m_pPointPos[i];
                            figure.Y1 = nRefPos;
                            figure.X2 = m_pPointPos[i];
                            figure.Y2 = nPosY + 1;
                            figure.Stroke = new SolidColorBrush(crLineDownColor);
                            figure.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(figure);
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 绘制成交量反转黑柱形图
        /// </summary>
        /// <param name="pDC"></param>	// 绘制图像CDC指针
        /// <param name="nLineWidth"></param>		// 柱形图宽度
        /// <param name="crLineRiseColor"></param>		// 上涨线颜色
        /// <param name="crLineDownColor"></param>		// 下跌线颜色
        /// <param name="pValues"></param>		// 量值
        /// <param name="lMaxValue"></param>		// 最大差值，用于确定Y坐标变换
        /// <param name="nRefPos"></param>		// 参考点坐标
        /// <param name="nValueNum"></param>		// 数值个数
        public void DrawBarStyle2(Panel pDC, int nLineWidth, Color crLineRiseColor, Color crLineDownColor,
                            double[] pValues, double lMaxDiff, int nRefPos, int nValueNum)
        {

            // Same as the int overload, with the int.MaxValue and 0 sentinels compared as doubles.
            try
            {
                Line figure = null;
                if (m_rectDraw.IsEmpty || pValues == null)
                {
                    return;
                }
                for (int i = 0; i < nValueNum; i++)
                {
                    figure = new Line();
                    if (pValues[i] != int.MaxValue && pValues[i] != 0)
                    {
                        int nPosY = nRefPos - (int)(m_rectDraw.Height * pValues[i] / lMaxDiff + 0.5);
                        if (nPosY <= m_rectDraw.Top)
                        {
                            nPosY = (int)m_rectDraw.Top + m_nAxisLineWidth;
                        }
                        else if (nPosY >= m_rectDraw.Bottom)
                        {
                            nPosY = (int)m_rectDraw.Bottom - m_nAxisLineWidth;
                        }
                        if (pValues[i] > 0)
                        {
                            figure.X1 = m_pPointPos[i];
                            figure.Y1 = nRefPos;
                            figure.X2 = m_pPointPos[i];
                            figure.Y2 = nPosY - 1;
                            figure.Stroke = new SolidColorBrush(crLineRiseColor);
                            figure.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(figure);
                        }
                        else if (pValues[i] < 0)
                        {
                            figure.X1 = m_pPointPos[i];
                            figure.Y1 = nRefPos;
                            figure.X2 = m_pPointPos[i];
                            figure.Y2 = nPosY + 1;
                            figure.Stroke = new SolidColorBrush(crLineDownColor);
                            figure.StrokeThickness = GarvilixColors.GarvilixKlWidth;
                            pDC.Children.Add(figure);
                        }
                    }
                }
            }
            catch
            {

            }
        }


        public int GetTotalTime()
        {
            return 0;
        }

        #endregion


    }
}
