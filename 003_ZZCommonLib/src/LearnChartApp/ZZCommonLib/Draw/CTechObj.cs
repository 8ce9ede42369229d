/*
 * Base class for a chart indicator: it holds integer parameters, one integer value buffer per
 * curve, per-curve colour indexes and a vertical range, and draws the curves and a value legend.
 * Subclasses call Create to size the arrays, SetValueNumber to size each curve buffer, and
 * override CalculateValue to fill the buffers from day data. CalcMaxMinValue then folds a visible
 * window into m_lMaxValue and m_lMinValue through CDrawPKLine, and Draw reads that range to plot
 * each curve, so the range must be computed before drawing. The DrawExplainText variants show each
 * curve's value at one position, divided by the caller's nDiv, with Int32.MaxValue marking an
 * empty point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using Structs = ALNOVIK.Garvilix.Common.Structs;
using System.Globalization;


namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// 指标对象类,所有用到的指标都继承于此
    /// </summary>
    public class CTechObj
    {
        //----------------------------------------------------------------------------------
        // 成员变量定义
        //----------------------------------------------------------------------------------
        public byte m_nAxisStyle;                                   // 副图的指标标线显示平均分布的标线如60.40.20. == 0 上中下 == 1表示平均分布的  
        public int m_nVertCellNum;                                  // 对于指标刻度绘制时，尺子的刻度划分期间数量，用于分析、交易中的指标扩展             
        protected string m_strName;								    // the Name of the object
        public string[] m_strCurvesName;							// The Name of the Curves
        protected int m_nParams;									// the number of params buffer
        public int[] m_pParamValue;								    // the params buffer		
        /// <summary>
        /// Length of every allocated curve buffer; set only by SetValueNumber and reset by
        /// DestroyObj, and used as the upper bound in every range and position check.
        /// </summary>
        protected int m_nValueNum;									// The Number of Values
        public int m_nCurves;										// The Number of CurveS		                               
        /// <summary>
        /// Jagged array with one row per curve; each row stays null after Create until
        /// SetValueNumber allocates it with m_nValueNum entries.
        /// </summary>
        public int[][] m_ppCurveValue;                            // the CurveS Values Buffer		
        /// <summary>
        /// Colour indexes passed to GarvilixColors.GetColor, one per curve, used for both the
        /// plotted line and its legend text.
        /// </summary>
        public int[] m_pColorValue;                               // the color buffer
        protected int m_nDefLines;									// the number of default lines
        protected int[] m_plDefValue;								// the default lines buffer
        /// <summary>
        /// Written by CalcMaxMinValue and read by Draw; an empty indicator leaves them at the
        /// sentinels Int32.MinValue and Int32.MaxValue.
        /// </summary>
        protected double m_lMaxValue, m_lMinValue;				 // the max and min value of the Curves 
        public int m_iDiv;                                        // 除去的数  
        public int m_nType;                                       // 附加分类类型，用于交易csbode中使用 == 1,主图指标,== 2,副图里的量价跑马灯 == 3, 副图里的VOL == 4, 副图里的反向的VOL == 5, 副图里的单点波形图, == 6 副图里的波形图
        //----------------------------------------------------------------------------------
        // 构造函数
        //----------------------------------------------------------------------------------      
        public CTechObj()
        {
            m_nAxisStyle = 0;
            m_nVertCellNum = 0;
            m_strName = "";
            m_strCurvesName = null;
            m_nParams = 0;
            m_pParamValue = null;
            m_nValueNum = 0;
            m_nCurves = 0;
            m_ppCurveValue = null;
            m_pColorValue = null;
            m_nDefLines = 0;
            m_plDefValue = null;
            m_iDiv = 1;
            m_lMaxValue = 0;
            m_lMinValue = 0;
        }

        /// <summary>
        /// Copies the three moving-average periods from the shared trend settings into parameters 0
        /// to 2, and uses the same numbers as curve names. Create must already have made at least
        /// three parameters and three curves, because this method has no catch and indexes both
        /// arrays directly.
        /// </summary>
        public void SetAvePriceParam()
        {
            m_pParamValue[0] = GarvilixTechTrendParam.Instace.TechMovingAveLine0;
            m_pParamValue[1] = GarvilixTechTrendParam.Instace.TechMovingAveLine1;
            m_pParamValue[2] = GarvilixTechTrendParam.Instace.TechMovingAveLine2;

            m_strCurvesName[0] = GarvilixTechTrendParam.Instace.TechMovingAveLine0.ToString();
            m_strCurvesName[1] = GarvilixTechTrendParam.Instace.TechMovingAveLine1.ToString();
            m_strCurvesName[2] = GarvilixTechTrendParam.Instace.TechMovingAveLine2.ToString();
        }

        /// <summary>
        /// 摧毁指标对象
        /// </summary>
        public void DestroyObj()
        {
            try
            {
                if (m_pParamValue != null)
                {
                    m_pParamValue = null;
                }
                if (m_pColorValue != null)
                {
                    m_pColorValue = null;
                }
                if (m_plDefValue != null)
                {
                    m_plDefValue = null;
                }
                // Curve rows are cleared one by one before the outer array is dropped below;
                // m_strName, m_nAxisStyle, m_nVertCellNum and m_nType are not reset here.
                for (int i = 0; i < m_nCurves; i++)
                {
                    if (m_ppCurveValue[i] != null)
                    {
                        m_ppCurveValue[i] = null;
                    }
                }
                if (m_strCurvesName != null)
                {
                    m_strCurvesName = null;
                }

                m_nParams = 0;
                m_pParamValue = null;
                m_nCurves = 0;
                m_ppCurveValue = null;
                m_nDefLines = 0;
                m_nValueNum = 0;
                m_iDiv = 1;
                m_lMaxValue = 0;
                m_lMinValue = 0;
            }
            catch
            {
            }
        }

        /// <param name="strName">指标名称</param>
        protected void Create(string strName, int nParamNum, int nCurves, int nDefLines)
        {
            try
            {
                // Clearing first sets every count back to zero, so a count that is zero or
                // negative here leaves its array null and its count at zero.
                DestroyObj();
                m_strName = strName;
                if (nParamNum > 0)
                {
                    m_nParams = nParamNum;
                    m_pParamValue = new int[m_nParams];
                }
                if (nCurves > 0)
                {
                    m_nCurves = nCurves;
                    m_strCurvesName = new string[m_nCurves];
                    m_ppCurveValue = new int[m_nCurves][];
                    m_pColorValue = new int[m_nCurves];
                    for (int i = 0; i < m_nCurves; i++)
                    {
                        // 默认指标颜色个数和个股详情图走势图颜色个数保持一致，才显示正确
                        m_pColorValue[i] = 2 + i;
                    }
                }
                if (nDefLines > 0)
                {
                    m_nDefLines = nDefLines;
                    m_plDefValue = new int[m_nDefLines];
                }
            }
            catch
            {
            }
        }

        /// <returns>返回最大参数值</returns>
        public virtual int GetMaxParam()
        {
            try
            {
                // Starting at 0 means an indicator with no parameters, or with only negative ones,
                // reports 0; parameters {5, 10, 20} give 20.
                int nMaxParam = 0;
                for (int i = 0; i < m_nParams; i++)
                {
                    if (nMaxParam < m_pParamValue[i])
                    {
                        nMaxParam = m_pParamValue[i];
                    }
                }
                return nMaxParam;
            }
            catch
            {
                return 0;
            }
        }

        public void SetValueNumber(int nNumber)
        {
            try
            {
                // A size of zero or less drops every curve row and marks the indicator empty, and
                // later position checks against m_nValueNum then reject every index.
                if (nNumber <= 0)
                {
                    for (int i = 0; i < m_nCurves; i++)
                    {
                        if (m_ppCurveValue[i] != null)
                        {
                            m_ppCurveValue[i] = null;
                        }
                    }
                    m_nValueNum = 0;
                    return;
                }
                // An unchanged size returns at once, so the existing values are kept rather than
                // reallocated.
                if (nNumber == m_nValueNum)
                {
                    return;
                }
                // Growing keeps the old values and pads with zeros: 100 values resized to 120 copy
                // 100 and leave 20 zeros. Shrinking from 120 to 80 keeps the first 80. The loop
                // needs m_ppCurveValue to exist, which Create guarantees only when it was given at
                // least one curve.
                int nFill = Math.Min(nNumber, m_nValueNum);
                for (int i = 0; i < m_nCurves; i++)
                {
                    int[] ppValueNew = new int[nNumber];
                    if (m_ppCurveValue[i] != null)
                    {
                        Array.Copy((Array)m_ppCurveValue[i], 0, (Array)ppValueNew, 0, nFill);
                        m_ppCurveValue[i] = null;
                    }
                    m_ppCurveValue[i] = ppValueNew;
                }
                m_nValueNum = nNumber;
            }
            catch
            {
            }
        }

        public virtual void CalcMaxMinValue(CDrawPKLine pPK, int nStart, int nEnd, bool bRefresh)
        {
            try
            {
                // With no values the range becomes the sentinels, so GetMaxValue returns
                // Int32.MinValue and GetMinValue returns Int32.MaxValue.
                if (m_nValueNum == 0)
                {
                    m_lMaxValue = Int32.MinValue;
                    m_lMinValue = Int32.MaxValue;
                    return;
                }
                // A bad window returns without touching the range, so the values from the previous
                // call stay in effect; nEnd may equal m_nValueNum.
                if (nStart >= nEnd || nStart < 0 || nEnd > m_nValueNum)
                {
                    return;
                }
                m_lMaxValue = Int32.MinValue;
                m_lMinValue = Int32.MaxValue;
                for (int i = 0; i < m_nCurves; i++)
                {
                    // GetMaxMinValue returns the new maximum and leaves the new minimum in
                    // pPK.m_lMinValue. The minimum must be read back after each curve so that the
                    // next call widens the running range instead of restarting it.
                    m_lMaxValue = pPK.GetMaxMinValue(m_ppCurveValue[i], nStart, nEnd, m_lMaxValue, m_lMinValue, true);
                    m_lMinValue = pPK.m_lMinValue;
                }
            }
            catch
            {
            }
        }

        public virtual void Draw(Panel pDC, CDrawPKLine pPK, int nStart, int nValueNum)
        {
            try
            {
                // The window is nStart up to nStart + nValueNum, exclusive at the end: nStart 40
                // with 60 values needs at least 100 stored values.
                int nEnd = nStart + nValueNum;
                if (nStart >= nEnd || nStart < 0 || nEnd > m_nValueNum)
                {
                    return;
                }
                // A flat range (equal max and min) gives no vertical span to scale against, so
                // nothing is drawn.
                if (m_lMaxValue == m_lMinValue)
                {
                    return;
                }
                for (int i = 0; i < m_nCurves; i++)
                {
                    int[] nValue = new int[nValueNum];
                    // Each row is m_nValueNum long and the window check has passed, so the copy
                    // length equals nValueNum; the slice is plotted in that curve's colour against
                    // the shared range.
                    Array.Copy((Array)m_ppCurveValue[i], nStart, (Array)nValue, 0, Math.Min(nValueNum, m_ppCurveValue[i].Length - nStart));
                    pPK.DrawCurveStyle1(pDC, 1, m_pColorValue[i], nValue, m_lMaxValue, m_lMinValue, nValueNum);
                    nValue = null;
                }
            }
            catch
            {
            }
        }

        public void DrawExplainText(Panel pDC, Rect rect, int nPos, int nDiv, int nDecimal, CDrawPKLine pPK)
        {
        }


        public void DrawExplainText(Panel pDC, ScrollViewer selberelSView, StackPanel selberelPanel, Rect valueRect, int nPos, int nDiv, int nDecimal, CDrawPKLine pPK)
        {
            // Shown after the position check, the legend uses the value at nPos from every curve.
            if (nPos < 0 || nPos >= m_nValueNum || m_nCurves < 1)
            {
                return;
            }
            try
            {
                // Both the scroll viewer and the panel are taken out of pDC first. A XAML element
                // can have only one parent, so re-adding the viewer below, or setting the panel as
                // its content, would fail if either were still a child of pDC.
                pDC.Children.Remove(selberelSView);

                pDC.Children.Remove(selberelPanel);

                selberelPanel.Children.Clear();
                if (selberelSView.Content != selberelPanel)
                {
                    selberelSView.Content = selberelPanel;
                }

                selberelSView.Margin = new Thickness(valueRect.Left, valueRect.Top, 0, 0);
                selberelSView.Height = valueRect.Height;
                selberelSView.Width = valueRect.Width;

                // Lines stack vertically at a fixed height of 35 each, so when there are more
                // curves than valueRect.Height holds, the viewer scrolls vertically instead of
                // overflowing sideways.
                selberelSView.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                selberelSView.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                selberelPanel.Margin = new Thickness(0,0,0,0);
                selberelPanel.Height = valueRect.Height;
                selberelPanel.HorizontalAlignment = HorizontalAlignment.Left;
                selberelPanel.Orientation = Orientation.Vertical;

                TextBlock selberelTextblock;

                string strValueShow;
                NumberFormatInfo selberelNumFormt = new CultureInfo("zh-CN").NumberFormat;
                selberelNumFormt.CurrencyDecimalDigits = nDecimal;

                double doubleRealShow;
                for (int i = 0; i < m_nCurves; i++)
                {
                    // Int32.MaxValue marks a position with no value, and only the curve name is
                    // shown for it. Otherwise the stored integer is scaled down: 1234 with nDiv
                    // 100 shows 12.34 through the fixed-point "F" format of the zh-CN culture.
                    if (m_ppCurveValue[i][nPos] != Int32.MaxValue)
                    {
                        doubleRealShow = (double)m_ppCurveValue[i][nPos] / nDiv;
                        strValueShow = m_strCurvesName[i] + " " + doubleRealShow.ToString("F", selberelNumFormt) + " ";
                    }
                    else
                    {
                        strValueShow = m_strCurvesName[i] + " ";
                    }

                    selberelTextblock = new TextBlock();
                    selberelTextblock.HorizontalAlignment = HorizontalAlignment.Left;
                    selberelTextblock.VerticalAlignment = VerticalAlignment.Top;
                    selberelTextblock.Foreground = new SolidColorBrush(GarvilixColors.GetColor(m_pColorValue[i]));
                    selberelTextblock.Height = 35;
                    selberelTextblock.Text = strValueShow;
                    selberelPanel.Children.Add(selberelTextblock);
                }

                pDC.Children.Add(selberelSView);
               
            }
            catch (Exception selberelE)
            {
                // Any failure ends the call; the exception text is built and discarded.
                selberelE.ToString();
            }
        }

        public void DrawExplainText(Panel pDC, TextBlock selberelTextBlock, Rect valueRect, int nPos, int nDiv, int nDecimal, CDrawPKLine pPK)
        {
            if (nPos < 0 || nPos >= m_nValueNum || m_nCurves < 1)
            {
                return;
            }
            try
            {
                // Clearing the inlines lets the same block be refilled on every cursor move. The
                // block is added to pDC at the end without first being removed, so it must have no
                // parent when this runs, or Add throws and the catch ends the call.
                selberelTextBlock.Inlines.Clear();
                selberelTextBlock.Margin = new Thickness(valueRect.Left, valueRect.Top, 0, 0);
                selberelTextBlock.FontSize = 16;
                selberelTextBlock.VerticalAlignment = VerticalAlignment.Center;
                selberelTextBlock.Height = 35;
                // BitmapCache renders the block once to a bitmap, which avoids redrawing the text
                // on every layout pass while it is unchanged.
                selberelTextBlock.CacheMode = new BitmapCache();

                Run selberelRun;

                string strValueShow;
                NumberFormatInfo selberelNumFormt = new CultureInfo("zh-CN").NumberFormat;
                selberelNumFormt.CurrencyDecimalDigits = nDecimal;

                double doubleRealShow;
                for (int i = 0; i < m_nCurves; i++)
                {
                    if (m_ppCurveValue[i][nPos] != Int32.MaxValue)
                    {
                        doubleRealShow = (double)m_ppCurveValue[i][nPos] / nDiv;
                        strValueShow = m_strCurvesName[i] + " " + doubleRealShow.ToString("F", selberelNumFormt) + " ";
                    }
                    else
                    {
                        strValueShow = m_strCurvesName[i] + " ";
                    }

                    // Each curve becomes one coloured Run, so the whole legend sits on a single
                    // line inside the one TextBlock.
                    selberelRun = new Run();
                    selberelRun.Text = strValueShow;
                    selberelRun.Foreground = new SolidColorBrush(GarvilixColors.GetColor(m_pColorValue[i]));

                    selberelTextBlock.Inlines.Add(selberelRun);
                }

                pDC.Children.Add(selberelTextBlock);
            }
            catch (Exception selberelE)
            {
                selberelE.ToString();
            }
        }

        /// <summary>
        /// 根据股票相关日行情计算值
        /// </summary>
        public virtual void CalculateValue(Structs.Ans.StockCompDayDataD[] pData, int nBegin, int nEnd)
        {

        }

        /// <summary>
        /// 根据股票相关日行情计算值
        /// </summary>
        public virtual void CalculateValue(Structs.Ans.StockCompDayData[] pData, int nBegin, int nEnd)
        {

        }

        /// <summary>
        /// Both branches add or subtract 0.0 before the int cast, so the result truncates toward
        /// zero: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public int trimdouble(double fValue)
        {
            if (fValue > 0)
            {
                return (int)(fValue + 0.0);
            }
            else
            {
                return (int)(fValue - 0.0);
            }
        }

        /// <summary>
        /// 获取指标名
        /// </summary>
        public String GetName()
        {
            return m_strName;
        }

        public Boolean IsDrawName()
        {
            // Exact matches only: indicators named KLINE, ZJLC, OutFund or OutFundHB return false,
            // and every other name returns true.
            return !(m_strName.CompareTo("KLINE") == 0 || m_strName.CompareTo("ZJLC") == 0 || m_strName.CompareTo("OutFund") == 0 || m_strName.CompareTo("OutFundHB") == 0);
        }

        /// <summary>
        /// 画图的时候根据指标类型是否都画线
        /// </summary>
        /// <returns>==true 画大盒子 ==false画小盒子</returns>
        public Boolean IsDrawBoxEx()
        {
            // IndexOf equal to 0 tests for a prefix, so names such as VOL5 also return true. The
            // OutFund test already matches every name that starts with OutFundHB.
            if (m_strName.IndexOf("KLINE") == 0 || m_strName.IndexOf("VOL") == 0 || m_strName.IndexOf("ZJLC") == 0 || m_strName.IndexOf("OutFund") == 0 || m_strName.IndexOf("OutFundHB") == 0)
            {
                return true;
            }
            return false;
        }

        public int GetMaxValue()
        {
            // The double range is truncated to int; for an empty indicator this returns the
            // Int32.MinValue sentinel.
            return (int)m_lMaxValue;
        }

        public int GetMinValue()
        {
            // For an empty indicator this returns the Int32.MaxValue sentinel.
            return (int)m_lMinValue;
        }

        /// <summary>
        /// 是否显示平均百分比的标线
        /// </summary>
        public byte GetAxisStyle()
        {
            return m_nAxisStyle;
        }

        /// <summary>
        /// 获取对于刻度的划分期间数，用于分析、交易里的指标扩展内容
        /// </summary>
        public int GetVertCellNum()
        {
            return m_nVertCellNum;
        }


        public void DrawExplainTextNew(Panel pDC, TextBlock selberelTextBlock, Rect valueRect, int nPos, int nDiv, int nDecimal, CDrawPKLine pPK)
        {
            if (nPos < 0 || nPos >= m_nValueNum || m_nCurves < 1)
            {
                return;
            }
            try
            {
                selberelTextBlock.Inlines.Clear();
                // It behaves like the TextBlock overload of DrawExplainText, but the legend is
                // shifted 5 right and 3 down inside valueRect, and any exception is swallowed
                // without being inspected.
                selberelTextBlock.Margin = new Thickness(valueRect.Left + 5, valueRect.Top + 3, 0, 0);
                selberelTextBlock.FontSize = 16;
                selberelTextBlock.VerticalAlignment = VerticalAlignment.Center;
                selberelTextBlock.Height = 35;
                selberelTextBlock.CacheMode = new BitmapCache();

                Run selberelRun;

                string strValueShow;
                NumberFormatInfo selberelNumFormt = new CultureInfo("zh-CN").NumberFormat;
                selberelNumFormt.CurrencyDecimalDigits = nDecimal;

                double doubleRealShow;
                for (int i = 0; i < m_nCurves; i++)
                {
                    // The same rule applies: Int32.MaxValue shows the name alone, and any other
                    // value is divided by nDiv before it is formatted.
                    if (m_ppCurveValue[i][nPos] != Int32.MaxValue)
                    {
                        doubleRealShow = (double)m_ppCurveValue[i][nPos] / nDiv;
                        strValueShow = m_strCurvesName[i] + " " + doubleRealShow.ToString("F", selberelNumFormt) + " ";
                    }
                    else
                    {
                        strValueShow = m_strCurvesName[i] + " ";
                    }

                    selberelRun = new Run();
                    selberelRun.Text = strValueShow;
                    selberelRun.Foreground = new SolidColorBrush(GarvilixColors.GetColor(m_pColorValue[i]));

                    selberelTextBlock.Inlines.Add(selberelRun);
                }

                // As in the other TextBlock overload, the block must not already be a child of
                // pDC, or Add throws and the catch ends the call.
                pDC.Children.Add(selberelTextBlock);
            }
            catch
            {
            }
        }
    }
}
