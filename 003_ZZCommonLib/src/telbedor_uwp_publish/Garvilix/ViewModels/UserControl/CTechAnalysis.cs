/*
 * Draws a stock chart made of a K-line pane, a volume pane and an indicator pane, each a
 * CDrawPKLine built in the constructor, and keeps the three in step. SetSize gives the K-line pane
 * the top 65% of the bounds and the indicator pane the bottom 35%. SetLeftMarginWid pushes the
 * widest left axis of the three to every pane so their plot areas line up, and Draw clears the
 * panel and repaints all three. SetData puts each new batch of day records in front of the ones
 * already held and shifts the cursor index so it stays on the same day. The cursor methods turn a
 * pointer or key position into a data index, send it to all panes through SetCurrentPoint, and
 * draw crosshair lines plus a floating panel showing that day's prices, volume, amount and change.
 * The zoom level is the static CDrawPKLine.m_nZoomIndex, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Media.Imaging;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Structs;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Container;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Controls.Primitives;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.View;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.Container
{
    /// <summary>
    /// Inherits m_DCRect, m_rectDrawPanel, m_pDataMgt, m_prevx, m_prevy, m_point, m_point2,
    /// m_pPrePoint and m_nMarginLeftSpace from CBase, and uses them for layout and cursor state.
    /// </summary>
    public class CTechAnalysis : CBase
    {
        /// <summary>
        /// Price pane, using tech type 21 in normal mode and 23, 31 or 32 in the other KLineType
        /// modes; its m_pData supplies the dates and open prices shown at the cursor.
        /// </summary>
        public CDrawPKLine m_pKLineObj;

        /// <summary>
        /// Volume pane with tech type 22; it receives the shared left margin, cursor index and cell
        /// width along with the other panes.
        /// </summary>
        public CDrawPKLine m_pVolumeObj;
        /// <summary>
        /// Indicator pane placed in the lower 35% of the bounds; SetTechAnaObj attaches the chosen
        /// indicator to it, and its rectangle sets the bounds for pointer hit-testing.
        /// </summary>
        public CDrawPKLine m_pTechAnaObj;
        /// <summary>
        /// Day records read by the cursor info panel; each SetData call places the incoming batch
        /// at the front, so the panes' data must use the same indexing for the open, close and date
        /// values to belong to one day.
        /// </summary>
        public StockCompDayData[] m_pData;

        /// <summary>
        /// Indicator id last passed through the range check in SetTechAnaObj; it is stored before
        /// the attach, so it keeps the new id even if the attach fails.
        /// </summary>
        public short m_nTechIndex;

        protected KLineType m_nKLineType;
        /// <summary>
        /// Set to 6 again by the ZJLC and OutFund modes in SetKLineType.
        /// </summary>
        public ushort m_nPKLineType = 6;

        /// <summary>
        /// Number of records in m_pData; the cursor methods clamp m_nCursorPos to at most this
        /// minus one.
        /// </summary>
        public int m_nValueNum = 0;

        /// <summary>
        /// Pixel width to the left of the plot areas; SetLeftMarginWid recomputes it as the widest
        /// pane axis plus m_nMarginLeftSpace.
        /// </summary>
        public double m_nLeftMargin = 75;

        /// <summary>
        /// These references are kept so the next DrawCursorLine call can remove the previous
        /// crosshair from the panel before adding new lines.
        /// </summary>
        private Line m_CurVKLine, m_CurVTLine, m_CurVolLine, m_CurHKLine;    // 分时线光标线
        private TextBlock GarvilixTSTopTB = null;                          // 竖线顶端交叉信息

        /// <summary>
        /// Data index under the cursor; SetData only moves it when it is zero or above, so a
        /// negative value stays negative through data loads.
        /// </summary>
        public int m_nCursorPos = 0;                                  // 光标线当前位置
        public int m_nCurLine = 0;                                    // 光标线当前位置指示
        /// <summary>
        /// Floating info panel for the pointer cursor; each pointer move removes the old one from
        /// m_rectDrawPanel and builds a new one.
        /// </summary>
        GarvilixPanel m_pRealTimePanel;
        #region Login Option

        /// <summary>
        /// Each option is a single distinct bit, so several can be OR-ed into one short and tested
        /// separately.
        /// </summary>
        public const short Login_Option_DayChuQuan_left = 0x0020;       // 左复权
        public const short Login_Option_DayChuQuan_Back = 0x0040;       // 后复权
        public const short Login_Option_CalcTechData = 0x0080;
        public const short Login_Option_TechByPerioadData = 0x0100;
        #endregion
        #region Kline Type
        /// <summary>
        /// Aliases of the KLineType values, so callers can write CTechAnalysis.KLine_Normal and
        /// similar names.
        /// </summary>
        public const KLineType KLine_Normal = KLineType.KLine_Normal;
        public const KLineType KLine_SDLF = KLineType.KLine_SDLF; //散点流蜂线
        public const KLineType KLine_GYKK = KLineType.KLine_GYKK; //股友看空
        public const KLineType KLine_ZJLC = KLineType.KLine_ZJLC;
        public const KLineType KLine_OutFund = KLineType.KLine_OutFund;
        public const KLineType KLine_OutFundHB = KLineType.KLine_OutFundHB;
        #endregion
        /// <summary>
        /// All three panes start with the same rectangle and data container; SetSize later gives
        /// each pane its own sub-rectangle.
        /// </summary>
        public CTechAnalysis(Rect rect, ViewDrawIndexContainer pDataMgt)
            : base(rect, pDataMgt)
        {
            m_pKLineObj = new CDrawPKLine(rect, pDataMgt);
            m_pKLineObj.SetTechType(21);

            m_pVolumeObj = new CDrawPKLine(rect, pDataMgt);
            m_pVolumeObj.SetTechType(22);


            m_pTechAnaObj = new CDrawPKLine(rect, pDataMgt);
            m_pTechAnaObj.SetTechType(22);
        }
        #region public function
        /// <summary>
        /// A null stock is ignored. When WhoMarket does not place the code type in the 4096 group,
        /// the chart goes back to normal mode and is resized with Rect.Empty. Clearing m_prevx and
        /// m_prevy drops the old cursor x position in every case.
        /// </summary>
        public void SetStock(StockUserInfo pStock, bool bRequestData = false)
        {
            if (null == pStock)
                return;
            if (!CZZHsStruct.WhoMarket(pStock.m_ciStockCode.m_cCodeType, 4096))// 非大盘
            {
                if (m_nKLineType != KLineType.KLine_Normal)
                {
                    SetKLineType(KLineType.KLine_Normal);
                    SetSize(Rect.Empty);
                }
            }
            m_prevx = m_prevy = 0;
        }

        /// <summary>
        /// Returns at once if the type is unchanged. SDLF, GYKK and any value not listed fall into
        /// the normal branch and are stored as KLine_Normal. So calling this twice with KLine_SDLF
        /// reconfigures the panes both times, because the stored type never matches it.
        /// </summary>
        public void SetKLineType(KLineType nKLineType)
        {
            if (nKLineType == m_nKLineType)
            {
                return;
            }

            switch (nKLineType)
            {
                case KLineType.KLine_Normal:
                case KLineType.KLine_SDLF:
                case KLineType.KLine_GYKK:
                default:
                    // Each branch calls Delete on the price pane before it gives the pane a new
                    // tech type, so no drawing from the earlier mode stays behind.
                    m_pKLineObj.Delete();
                    m_pKLineObj.SetTechType(21); //画日线走势图
                    m_pKLineObj.SetDrawTitle(true);
                    // Draw replaces this divisor and decimal count with the current stock's price
                    // unit and decimals every time it runs.
                    m_pKLineObj.SetDivide(1000, 2);
                    m_pKLineObj.m_nForceInner = 1;
                    if (null != m_pVolumeObj)
                    {
                        m_pVolumeObj.Delete();
                        m_pVolumeObj.SetTechType(22);
                        m_pVolumeObj.SetDrawTitle(true);
                        m_pVolumeObj.m_nForceInner = 1;
                    }
                    if (null != m_pTechAnaObj)
                    {
                        m_pTechAnaObj.Delete();
                        m_pTechAnaObj.SetTechType(22);
                        m_pTechAnaObj.SetDrawTitle(true);
                        m_pTechAnaObj.m_nForceInner = 1;
                    }
                    m_nKLineType = KLineType.KLine_Normal;
                    // Because the zoom index is static, changing mode resets the zoom for every
                    // chart instance.
                    CDrawPKLine.m_nZoomIndex = 6;
                    break;
                // Only the price pane is rebuilt here; the volume and indicator panes keep the
                // state from the earlier mode.
                case KLineType.KLine_ZJLC:
                    m_nKLineType = KLineType.KLine_ZJLC;
                    m_pKLineObj.Delete();
                    m_pKLineObj.SetTechType(23);
                    m_pKLineObj.SetDivide(1000, 4);
                    m_pKLineObj.m_nForceInner = 1;
                    m_nPKLineType = 6;
                    CDrawPKLine.m_nZoomIndex = 1;
                    break;
                case KLineType.KLine_OutFund:
                    m_nKLineType = KLineType.KLine_OutFund;
                    m_pKLineObj.Delete();
                    m_pKLineObj.SetTechType(31);
                    m_pKLineObj.SetDivide(10000, 4);
                    m_pKLineObj.m_nForceInner = 1;
                    m_nPKLineType = 6;
                    CDrawPKLine.m_nZoomIndex = 1;
                    break;
                case KLineType.KLine_OutFundHB:
                    m_nKLineType = KLineType.KLine_OutFundHB;
                    m_pKLineObj.Delete();
                    m_pKLineObj.SetTechType(32);
                    m_pKLineObj.SetDivide(10000, 4);
                    m_pKLineObj.m_nForceInner = 1;
                    m_nPKLineType = 6;
                    CDrawPKLine.m_nZoomIndex = 1;
                    break;
            }
        }
        /// <summary>
        /// Example: if the left widths are 60, 48 and 70, the margin becomes 70 plus
        /// m_nMarginLeftSpace. SetSize then sends it to all three panes and lays them out again
        /// using the stored m_DCRect.
        /// </summary>
        public void SetLeftMarginWid(Panel pDC)
        {
            double leftkwid = m_pKLineObj.GetLeftWidth();
            double leftvwid = m_pVolumeObj.GetLeftWidth();
            double leftawid = m_pTechAnaObj.GetLeftWidth();
            m_nLeftMargin = leftkwid;
            if (m_nLeftMargin < leftvwid)
                m_nLeftMargin = leftvwid;
            if (m_nLeftMargin < leftawid)
                m_nLeftMargin = leftawid;
            m_nLeftMargin += m_nMarginLeftSpace;
            SetSize(m_DCRect);
        }

        /// <summary>
        /// Repaints into the panel held in m_rectDrawPanel when there is one; any exception is
        /// dropped and the paint is left as it stands.
        /// </summary>
        public void Draw()
        {
            try
            {
                if (null != m_rectDrawPanel)
                {
                    Draw(m_rectDrawPanel);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The order matters. The panel is cleared first, the price scale is taken from the current
        /// stock, and margins and sizes are set before the panes draw. Queue text is drawn last so
        /// it sits above the indicator pane. If GetCurrentStock gives null, reading its code throws
        /// and the catch leaves the panel empty.
        /// </summary>
        public void Draw(GarvilixPanel pDC)
        {
            try
            {
                pDC.Children.Clear();
                // A BitmapCache makes the panel's rendered content cache as a bitmap when it is
                // composed.
                pDC.CacheMode = new Windows.UI.Xaml.Media.BitmapCache();
                StockUserInfo CurStock = m_pDataMgt.GetCurrentStock();
                m_pKLineObj.SetDivide(CZZSystem.GetStockPriceUnit(CurStock.m_ciStockCode.m_cCodeType), CZZSystem.GetStockPriceDecimal(CurStock.m_ciStockCode));

                SetLeftMarginWid(pDC);

                m_pKLineObj.Draw(pDC);
                m_pVolumeObj.Draw(pDC);
                m_pTechAnaObj.Draw(pDC);
                m_pTechAnaObj.DrawQueueText(pDC);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 绘画时间标志
        /// </summary>
        /// <param name="pDC"></param>
        private void DrawTimeMark(GarvilixPanel pDC)
        {
            // Puts a start date label and an end date label below the indicator pane, and returns
            // early when that pane has no area or the price pane is null.
            try
            {
                if (m_pTechAnaObj.m_rectDraw.Width > 0 && m_pTechAnaObj.m_rectDraw.Height > 0)
                {
                    if (null == m_pKLineObj) return;
                    int FirstPoint = m_pKLineObj.GetFirstPoint();
                    Grid rectFirst = new Grid();
                    rectFirst.Height = 30.0;
                    rectFirst.Margin = new Thickness(m_pTechAnaObj.m_rectDraw.Left, m_pTechAnaObj.m_rectDraw.Bottom, 0, 0);
                    rectFirst.Background = new SolidColorBrush(GarvilixColors._garvilixFFBtnColor);
                    TextBlock FirstTextBlock = new TextBlock();
                    // The modulo keeps the last eight decimal digits of m_lDate; for example
                    // 123456789012 becomes 56789012.
                    FirstTextBlock.Text = (m_pKLineObj.m_pData[FirstPoint].m_lDate % 100000000).ToString();
                    FirstTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    FirstTextBlock.VerticalAlignment = VerticalAlignment.Center;
                    FirstTextBlock.Height = 30.0;
                    FirstTextBlock.Tag = "Begin";
                    rectFirst.Children.Add(FirstTextBlock);
                    pDC.Children.Add(rectFirst);

                    int LastPoint = m_pKLineObj.GetLastPoint();
                    Grid rectLast = new Grid();
                    rectLast.Height = 30.0;
                    rectLast.Background = new SolidColorBrush(GarvilixColors._garvilixFFBtnColor);
                    rectLast.Margin = new Thickness(m_pTechAnaObj.m_rectDraw.Right - FirstTextBlock.ActualWidth, m_pTechAnaObj.m_rectDraw.Bottom, 0, 0);
                    TextBlock LastTextBlock = new TextBlock();
                    // GetLastPoint is treated as one past the last visible record, so the label
                    // reads the element before it.
                    LastTextBlock.Text = (m_pKLineObj.m_pData[LastPoint - 1].m_lDate % 100000000).ToString();
                    LastTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    LastTextBlock.VerticalAlignment = VerticalAlignment.Center;
                    LastTextBlock.Height = 30.0;
                    LastTextBlock.Tag = "End";
                    rectLast.Children.Add(LastTextBlock);
                    pDC.Children.Add(rectLast);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Uses the panel's Width and Height properties, which are its set values and not its
        /// laid-out size.
        /// </summary>
        public void SetSizeByDC(Panel panelDraw)
        {
            Rect rect = new Rect(0, 0, panelDraw.Width, panelDraw.Height);

            SetSize(rect);
        }
        /// <summary>
        /// Example: with bounds 800×600, the price pane gets 0,0,800,390 and the indicator pane
        /// 0,390,800,210. The margin is applied first so each pane knows it before sizing, and
        /// m_DCRect is kept so SetLeftMarginWid can lay out again later.
        /// </summary>
        public override void SetSize(Rect rcBounds)
        {
            try
            {
                SetLeftMergin(m_nLeftMargin);
                m_DCRect = rcBounds;
                Rect rect = new Rect(0.0, 0.0, rcBounds.Width, rcBounds.Height * 0.65);

                // The 25 reserved at the top is also used by the pointer info panel as its top
                // offset.
                m_pKLineObj.HeightRV = 25;//添加tab
                m_pKLineObj.SetSize(rect);
                Rect area = new Rect(0.0, rcBounds.Height * 0.65, rcBounds.Width, rcBounds.Height * 0.35);

                m_pTechAnaObj.HeightRV = 25;//添加tab
                m_pTechAnaObj.SetSize(area);
            }
            catch
            {
            }
        }
        /// <summary>
        /// A null batch is ignored. The first batch is held as given and moves the cursor to its
        /// last index; an empty first batch leaves m_nValueNum at 0 and the cursor at -1. Later
        /// batches are copied in front of the held records. For example, 100 held records with the
        /// cursor at 99 plus 50 incoming give 150 records with the cursor at 149, the same day as
        /// before.
        /// </summary>
        public void SetData(StockCompDayData[] pData)
        {
            if (null == pData)
                return;
            if (null == m_pData)
            {
                m_pData = pData;
                m_nValueNum = pData.Length;
                if (m_nCursorPos >= 0)
                {
                    m_nCursorPos = m_nValueNum - 1;
                }
            }
            else
            {
                StockCompDayData[] pNewData = new StockCompDayData[m_pData.Length + pData.Length];
                int i;
                for (i = 0; i < pData.Length; i++)
                {
                    pNewData[i] = pData[i];
                }
                int j = 0;
                for (i = pData.Length; i < m_pData.Length + pData.Length; i++)
                {
                    pNewData[i] = m_pData[j];
                    j++;
                }
                m_pData = pNewData;
                m_nValueNum = pNewData.Length;
                if (m_nCursorPos >= 0)
                {
                    m_nCursorPos = m_nCursorPos + pData.Length;
                }
            }
        }
        /// <summary>
        /// Stores the margin and sends it to all three panes, so changing the margin anywhere else
        /// would let their plot areas drift apart.
        /// </summary>
        public void SetLeftMergin(double nLeft)
        {
            m_nLeftMargin = nLeft;
            m_pKLineObj.SetLeftMergin(nLeft);
            m_pVolumeObj.SetLeftMergin(nLeft);
            m_pTechAnaObj.SetLeftMergin(nLeft);
        }

        /// <summary>
        /// Key-mode call with (0,0): a zero Y keeps the current m_nCursorPos, so this only copies
        /// it into m_nCurLine, clamps it and sends it to the panes.
        /// </summary>
        public void DrawCursorLine()
        {
            Point pData = new Point();
            pData.X = 0;
            pData.Y = 0;
            DrawCursorLine(pData, true);
        }

        /// <summary>
        /// In pointer mode GetHoriPos turns the point into a data index. In key mode a non-zero Y
        /// means X is already an index, and a zero Y keeps the current one. An index at or past the
        /// count is set to the last one, and so is a negative index in key mode; for example X=150
        /// with 120 records becomes 119. A negative pointer result stays in m_nCursorPos, and the
        /// method returns without updating the panes.
        /// </summary>
        public void DrawCursorLine(Point point, bool bKey, bool bRefresh = false)
        {
            CDrawBase pDraw = m_pKLineObj;
            if (!bKey)
            {
                point.X = pDraw.GetHoriPos(point);
                if (point.X == -1)
                {
                    m_nCursorPos = 0;
                }
                else
                    m_nCursorPos = (int)(point.X);
                m_nCursorPos = (int)point.X;
                m_nCurLine = (int)point.X;
            }
            else
            {
                if (point.Y != 0)
                {
                    m_nCursorPos = (int)point.X;
                    m_nCurLine = (int)point.X;
                }
                else
                {
                    m_nCurLine = m_nCursorPos;
                }
            }
            if (m_nCursorPos >= m_nValueNum || bKey && m_nCursorPos < 0)
            {
                m_nCursorPos = m_nValueNum - 1;
            }
            if (m_nCursorPos < 0)
                return;
            SetCurrentPoint(m_nCursorPos);
        }

        /// <summary>
        /// Removes the previous crosshair, adds pPanel to pDC, sets the cursor on all panes, and
        /// then draws a vertical line through each pane at the data index's x position and a
        /// horizontal line in the price pane. It returns false if there is no current stock, after
        /// the lines are already drawn, or if any step throws.
        /// </summary>
        public bool DrawCursorLine(Panel pDC, int nPos, GarvilixPanel pPanel)
        {
            try
            {
                int nIndex = nPos;
                pDC.Children.Remove(m_CurVKLine);
                pDC.Children.Remove(m_CurVTLine);
                pDC.Children.Remove(m_CurVolLine);
                pDC.Children.Remove(m_CurHKLine);

                pDC.CacheMode = new Windows.UI.Xaml.Media.BitmapCache();
                pDC.Children.Add(pPanel);
                m_nCursorPos = nIndex;
                m_nCurLine = nIndex;
                SetCurrentPoint(m_nCursorPos);
                // GetDataPos gives the pixel x of the index; every vertical line and the saved
                // m_pPrePoint use it.
                m_prevx = m_pKLineObj.GetDataPos(m_nCursorPos);
                m_point = new Point();
                m_point2 = new Point();
                m_point.X = m_prevx;
                m_point.Y = m_pKLineObj.m_rectDraw.Top;;
                m_point2.X = m_prevx;
                m_point2.Y = m_pKLineObj.m_rectDraw.Bottom;
                Line hLine = new Line()
                {
                    X1 = m_point.X,
                    Y1 = m_point.Y,
                    X2 = m_point2.X,
                    Y2 = m_point2.Y,
                    Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                    StrokeThickness = 1
                };
                m_CurVKLine = hLine;
                pDC.Children.Add(m_CurVKLine);

                m_point = new Point();
                m_point2 = new Point();
                m_point.X = m_prevx;
                m_point.Y = m_pVolumeObj.m_rectDraw.Top;
                m_point2.X = m_prevx;
                m_point2.Y = m_pVolumeObj.m_rectDraw.Bottom;
                Line hLine1 = new Line()
                {
                    X1 = m_point.X,
                    Y1 = m_point.Y,
                    X2 = m_point2.X,
                    Y2 = m_point2.Y,
                    Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                    StrokeThickness = 1
                };
                m_CurVolLine = hLine1;
                pDC.Children.Add(m_CurVolLine);

                m_point = new Point();
                m_point2 = new Point();
                m_point.X = m_prevx;
                m_point.Y = m_pTechAnaObj.m_rectDraw.Top;;
                m_point2.X = m_prevx;
                m_point2.Y = m_pTechAnaObj.m_rectDraw.Bottom;
                Line hLine2 = new Line()
                {
                    X1 = m_point.X,
                    Y1 = m_point.Y,
                    X2 = m_point2.X,
                    Y2 = m_point2.Y,
                    Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                    StrokeThickness = 1
                };
                m_CurVTLine = hLine2;
                pDC.Children.Add(m_CurVTLine);

                // cy is pixels per price unit. For example, a height of 300 with max 2000 and min
                // 1000 gives 0.3. When max equals min, cy becomes 0 and the horizontal line sits
                // at the pane top.
                double cy = m_pKLineObj.m_rectDraw.Height / (m_pKLineObj.m_lMaxValue - m_pKLineObj.m_lMinValue);
                if (m_pKLineObj.m_lMaxValue - m_pKLineObj.m_lMinValue == 0)
                {
                    cy = 0;
                }
                // In both branches the horizontal line lands at the close price: ds cancels the
                // open term. With max 2000, close 1500, cy 0.3 and top 25, y is (2000−1500)×0.3+25
                // = 175 either way.
                if (m_pKLineObj.m_pData[nIndex].m_lOpenPrice > m_pData[nIndex].m_lClosePrice)
                {
                    double ds = (m_pKLineObj.m_lMaxValue - m_pKLineObj.m_pData[nIndex].m_lClosePrice) * cy
                        - (m_pKLineObj.m_lMaxValue - m_pData[nIndex].m_lOpenPrice) * cy;
                    m_point = new Point();
                    m_point2 = new Point();
                    m_point.X = m_pKLineObj.m_rectDraw.Left;
                    m_point.Y = (m_pKLineObj.m_lMaxValue - m_pData[nIndex].m_lOpenPrice) * cy + m_pKLineObj.m_rectDraw.Top + ds;
                    m_point2.X = m_pKLineObj.m_rectDraw.Right;
                    m_point2.Y = (m_pKLineObj.m_lMaxValue - m_pData[nIndex].m_lOpenPrice) * cy + m_pKLineObj.m_rectDraw.Top + ds;

                    Line pMarginLine = new Line()
                    {
                        X1 = m_point.X,
                        Y1 = m_point.Y,
                        X2 = m_point2.X,
                        Y2 = m_point2.Y,
                        Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                        StrokeThickness = 1
                    };
                    m_CurHKLine = pMarginLine;
                    pDC.Children.Add(m_CurHKLine);
                }
                else
                {
                    m_point = new Point();
                    m_point2 = new Point();
                    m_point.X = m_pKLineObj.m_rectDraw.Left;
                    m_point.Y = (m_pKLineObj.m_lMaxValue - m_pData[nIndex].m_lClosePrice) * cy + m_pKLineObj.m_rectDraw.Top;
                    m_point2.X = m_pKLineObj.m_rectDraw.Right;
                    m_point2.Y = (m_pKLineObj.m_lMaxValue - m_pData[nIndex].m_lClosePrice) * cy + m_pKLineObj.m_rectDraw.Top;

                    Line pMarginLine = new Line()
                    {
                        X1 = m_point.X,
                        Y1 = m_point.Y,
                        X2 = m_point2.X,
                        Y2 = m_point2.Y,
                        Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                        StrokeThickness = 1
                    };
                    m_CurHKLine = pMarginLine;
                    pDC.Children.Add(m_CurHKLine);
                }

                // 刷新光标
                m_pKLineObj.DrawValueNew(pDC, nIndex);
                m_pTechAnaObj.DrawValueNew(pDC, nIndex);

                StockUserInfo pStock = this.m_pDataMgt.GetCurrentStock();
                if (null == pStock)
                {
                    return false;
                }

                // The price unit and decimal count from the stock's code are passed to every
                // LongToString price call below.
                int nZoomi = CZZSystem.GetStockPriceUnit(pStock.m_ciStockCode.m_cCodeType);
                short nDecimal = CZZSystem.GetStockPriceDecimal(pStock.m_ciStockCode);

                double nFontSize = 18.0;
                // Clears and rebuilds the info panel as label and value rows 149 wide. The first
                // row is at top 5 and the next at 27, then each row is 20 lower, down to 167.
                pPanel.Children.Clear();
                StackPanel pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 5, 0, 0) };
                TextBlock pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "时间：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(Colors.White);
                pTextBlock.Text = (m_pKLineObj.m_pData[nIndex].m_lDate % 100000000).ToString();
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 27, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "开盘：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                // The reference price is the previous record's close; for the first record it is
                // its own open. So that record's open shows in the flat colour, for example pre
                // 1000 and open 1000.
                int pre = 0;
                if (nIndex > 0)
                {
                    pre = m_pData[nIndex - 1].m_lClosePrice;
                }
                else
                    pre = m_pData[nIndex].m_lOpenPrice;
                // Colouring rule used for every price row: above the reference uses the up colour,
                // equal uses the flat colour, and below uses the down colour.
                if (m_pData[nIndex].m_lOpenPrice - pre > 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                }
                else if (m_pData[nIndex].m_lOpenPrice - pre == 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                }
                else
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                }
                pTextBlock.Text = CZZSystem.LongToString(m_pData[nIndex].m_lOpenPrice, pre, nZoomi, nDecimal);
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 47, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "最高：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                if (m_pData[nIndex].m_lMaxPrice - pre > 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                }
                else if (m_pData[nIndex].m_lMaxPrice - pre == 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                }
                else
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                }
                pTextBlock.Text = CZZSystem.LongToString(m_pData[nIndex].m_lMaxPrice, pre, nZoomi, nDecimal);
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 67, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "最低：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                if (m_pData[nIndex].m_lMinPrice - pre > 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                }
                else if (m_pData[nIndex].m_lMinPrice - pre == 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                }
                else
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                }
                pTextBlock.Text = CZZSystem.LongToString(m_pData[nIndex].m_lMinPrice, pre, nZoomi, nDecimal);
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 87, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "收盘：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                if (m_pData[nIndex].m_lClosePrice - pre > 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                }
                else if (m_pData[nIndex].m_lClosePrice - pre == 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                }
                else
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                }
                pTextBlock.Text = CZZSystem.LongToString(m_pData[nIndex].m_lClosePrice, pre, nZoomi, nDecimal);
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 107, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "成交：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(Colors.Yellow);

                // Volume over 1,000,000,000 is passed with divisor 100000000 and the 亿 suffix.
                // Over 999,999 it uses divisor 10000 and 万; for example 2,500,000 becomes 250 with
                // 万. Smaller values are shown unscaled.
                float volum = m_pData[nIndex].m_lTotal;
                string s;
                if (volum > 1000000000f)
                {
                    s = CZZSystem.LongToString(volum, 0, 100000000, 2, 0);//除以1亿
                    s += "亿";
                }
                else if (volum > 999999f)
                {
                    s = CZZSystem.LongToString(volum, 0, 10000, 2);
                    s += "万";
                }
                else
                {
                    s = CZZSystem.LongToString(volum, 0, 1, 0);
                }
                pTextBlock.Text = s;
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 127, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "金额：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                // For each branch, the divisor times a thousand equals the suffix's unit: 10×1000
                // is one 万, 100000×1000 is one 亿, and 100000000×1000 is 1000 亿. Amounts of 10 or
                // less are shown unscaled.
                float volum1 = m_pData[nIndex].m_lMoney;
                if (volum1 > 100000000f)
                {
                    s = CZZSystem.LongToString(volum1, 0, 100000000, 2, 0);
                    s += "千亿";
                }
                else if (volum1 > 100000f)
                {
                    s = CZZSystem.LongToString(volum1, 0, 100000, 0);  //除以10万
                    s += "亿";
                }
                else if (volum1 > 10)
                {
                    s = CZZSystem.LongToString(volum1, 0, 10, 0);      //除以10
                    s += "万";
                }
                else
                {
                    s = CZZSystem.LongToString(volum1, 0, 1, 0);
                }
                pTextBlock.Foreground = new SolidColorBrush(Colors.Yellow);
                pTextBlock.Text = s;
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 147, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Text = "涨跌：";
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                // The change is close minus the reference price, formatted with a zero base so
                // only its sign and size show.
                pTextBlock.Text = CZZSystem.LongToString(m_pData[nIndex].m_lClosePrice - pre, 0, nZoomi, nDecimal);
                if (m_pData[nIndex].m_lClosePrice - pre > 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                }
                else if (m_pData[nIndex].m_lClosePrice - pre == 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                }
                else
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                }
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                pstext = new StackPanel() { Width = 149, Orientation = Orientation.Horizontal, Margin = new Thickness(5, 167, 0, 0) };
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.DragBoder_FixTextBlock_Color);
                pTextBlock.Text = "涨幅：";
                pstext.Children.Add(pTextBlock);
                pTextBlock = new TextBlock();
                pTextBlock.FontSize = nFontSize;
                // Example: reference 1000 and close 1050 give 5 with the decimals from
                // CheckCapRatioDecimal. A zero reference makes this float division give infinity
                // or NaN rather than throw.
                int nPer = (CZZSystem.CheckCapRatioDecimal(nDecimal));
                float fRate = (((float)m_pData[nIndex].m_lClosePrice - (float)(pre)) / (pre) * 100);
                pTextBlock.Text = CZZSystem.LongToString(fRate, 0, 1, nPer) + "%";

                if (m_pData[nIndex].m_lClosePrice - pre > 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Up_Color);
                }
                else if (m_pData[nIndex].m_lClosePrice - pre == 0)
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.FlatPlate_Color);
                }
                else
                {
                    pTextBlock.Foreground = new SolidColorBrush(GarvilixColorSetData.Instance.CapSwing_Down_Color);
                }
                pstext.Children.Add(pTextBlock);
                pPanel.Children.Add(pstext);

                // Records the cursor's pixel x for later cursor handling.
                m_pPrePoint.X = m_prevx;

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 绘制光标线
        /// </summary>
        /// <param name="pDC"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool DrawCursorLine(Panel pDC, Point point)
        {
            try
            {
                // Only reacts when the point is inside the box from the origin to the indicator
                // pane's right and bottom edges, which takes in the price pane above it.
                if (point.X > 0 && point.X < m_pTechAnaObj.m_rectDraw.Right && point.Y > 0 && point.Y < m_pTechAnaObj.m_rectDraw.Bottom)
                {
                    int pIndex = m_pKLineObj.GetHoriPos(point);
                    if (pIndex < 0)
                    {
                        return false;
                    }

                    // The old panel is removed from m_rectDrawPanel but the new one goes into pDC,
                    // so callers pass that same panel as pDC for the old one to be removed.
                    if (null != m_pRealTimePanel)
                    {
                        m_rectDrawPanel.Children.Remove(m_pRealTimePanel);
                    }
                    m_pRealTimePanel = new GarvilixPanel();
                    m_pRealTimePanel.Width = 155;
                    m_pRealTimePanel.Height = 200;
                    m_pRealTimePanel.Background = new SolidColorBrush(GarvilixColors.KLineDragBoderBackground);
                    m_pRealTimePanel.Children.Clear();
                    m_pRealTimePanel.Opacity = 0.85;
                    m_pRealTimePanel.Margin = new Thickness(0, 0, 0, 0);
                    // The 155-pixel panel goes to the side away from the pointer. For example,
                    // with a right edge of 800, a pointer at 500 puts it at x 0, and a pointer at
                    // 300 puts it at x 645. Its top is HeightRV.
                    if (point.X > m_pTechAnaObj.m_rectDraw.Right / 2)
                    {
                        m_pRealTimePanel.Margin = new Thickness(0, m_pKLineObj.HeightRV, 0, 0);
                    }
                    else
                    {
                        m_pRealTimePanel.Margin = new Thickness(m_pTechAnaObj.m_rectDraw.Right - m_pRealTimePanel.Width, m_pKLineObj.HeightRV, 0, 0);
                    }
                    return DrawCursorLine(pDC, pIndex, m_pRealTimePanel);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one index to each pane that is not null, so their value readouts all show the same
        /// day.
        /// </summary>
        public void SetCurrentPoint(int nPoint)
        {
            if (null != m_pKLineObj)
            {
                m_pKLineObj.SetCurrentPoint(nPoint);
            }
            if (null != m_pTechAnaObj)
            {
                m_pTechAnaObj.SetCurrentPoint(nPoint);
            }
            if (null != m_pVolumeObj)
            {
                m_pVolumeObj.SetCurrentPoint(nPoint);
            }
        }

        /// <summary>
        /// Builds the master indicator object for the given id and returns it as a CTechObj.
        /// </summary>
        private CTechObj GetTechAnalysisObj(short nIndex)
        {
            CTechObj pObj = null;
            pObj = (CTechObj)new CTechMasterObj((int)nIndex);
            if (null == pObj)
            {
                return null;
            }
            return pObj;
        }
        /// <summary>
        /// 设置指标
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public bool SetTechAnaObj(int nIndex)
        {
            if (nIndex < WeightMasterType.VOL || nIndex > WeightMasterType.BOLL)
                return false;
            m_nTechIndex = (short)nIndex;
            CTechObj pObj = GetTechAnalysisObj(m_nTechIndex);

            if (null == pObj)
                return false;

            if (null != m_pTechAnaObj)
            {
                if (!m_pTechAnaObj.SetTechAnaObj(pObj, 100, 2))
                {
                    pObj.DestroyObj();
                    pObj = null;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns an indicator id into its display label; VOL and any id not listed give "VOL".
        /// </summary>
        public string GetTechNameByIndex(int pPeriodType)
        {
            string techName = "VOL";
            switch (pPeriodType)
            {
                case (WeightMasterType.MACD):
                    techName = "MACD";
                    break;
                case (WeightMasterType.DMI):
                    techName = "DMI";
                    break;
                case (WeightMasterType.DMA):
                    techName = "DMA";
                    break;
                case (WeightMasterType.TRIX):
                    techName = "TRIX";
                    break;
                case (WeightMasterType.BRAR):
                    techName = "BRAR";
                    break;
                case (WeightMasterType.VR):
                    techName = "VR";
                    break;
                case (WeightMasterType.OBV):
                    techName = "OBV";
                    break;
                case (WeightMasterType.ASI):
                    techName = "ASI";
                    break;
                case (WeightMasterType.EMV):
                    techName = "EMV";
                    break;
                case (WeightMasterType.WVAD):
                    techName = "WVAD";
                    break;
                case (WeightMasterType.RSI):
                    techName = "RSI";
                    break;
                case (WeightMasterType.WR):
                    techName = "WR";
                    break;
                case (WeightMasterType.KDJ):
                    techName = "KDJ";
                    break;
                case (WeightMasterType.CCI):
                    techName = "CCI";
                    break;
                case (WeightMasterType.ROC):
                    techName = "ROC";
                    break;
                case (WeightMasterType.BOLL):
                    techName = "BOLL";
                    break;
                case (WeightMasterType.VOL):
                default:
                    techName = "VOL";
                    break;
            }
            return techName;
        }

        /// <summary>
        /// The new index is the current index plus the step, kept within 0 to KLineWidth.Length−1;
        /// for example, with length 10, 6 plus 5 becomes 9. Outside ZJLC mode a result of 0 is
        /// raised to 1. If the price pane then needs more data and more than 20 records are held,
        /// it returns false without repainting; otherwise it repaints, even when the index did not
        /// change, and returns true.
        /// </summary>
        public bool ZoomInOut(int nStep)
        {
            short nIndex = (short)(CDrawPKLine.m_nZoomIndex + nStep);
            if (nIndex >= CDrawPKLine.KLineWidth.Length - 1)
                nIndex = (short)(CDrawPKLine.KLineWidth.Length - 1);
            else if (nIndex < 0)
                nIndex = 0;
            if (nIndex != CDrawPKLine.m_nZoomIndex)
            {
                CDrawPKLine.m_nZoomIndex = nIndex;
                // 日线
                if (m_nKLineType != KLineType.KLine_ZJLC)
                {
                    if (CDrawPKLine.m_nZoomIndex == 0) CDrawPKLine.m_nZoomIndex = 1;
                }
                SetHoriCellWidth(CDrawPKLine.KLineWidth[CDrawPKLine.m_nZoomIndex]);
                if (null != m_pKLineObj)
                {
                    if ((m_pKLineObj.GetScreenNeedDataNumber() > 0 || m_pKLineObj.GetCalcNeedDataNumber() > 0))    //需要请求数据时
                    {
                        if (m_nValueNum > 20)
                        {
                            return false;
                        }


                    }
                }
            }
            Draw(m_rectDrawPanel);
            return true;
        }

        /// <summary>
        /// Moves forward by one screen of cells and clamps to the last record. For example, 30
        /// cells with the cursor at 100 and 120 records gives 119. The panes are then given the new
        /// index and repainted.
        /// </summary>
        public void OnKLineForward()
        {
            m_nCursorPos += m_pKLineObj.GetHoriCellNum();
            if (m_nCursorPos >= m_nValueNum)
            {
                m_nCursorPos = m_nValueNum - 1;
            }
            DrawCursorLine();
            Draw(m_rectDrawPanel);
        }

        /// <summary>
        /// Moves back by one screen less one cell. For example, 30 cells from 40 gives 11, while
        /// from 20 it gives −9, which becomes 0. At index 0 the panes get the cursor, but the
        /// method returns false without repainting.
        /// </summary>
        public bool OnKLineBackward()
        {
            m_nCursorPos -= m_pKLineObj.GetHoriCellNum() - 1;
            if (m_nCursorPos < 0)
            {
                m_nCursorPos = 0;
            }
            DrawCursorLine();
            if (m_nCursorPos <= 0)
            {
                return false;
            }
            Draw(m_rectDrawPanel);

            return true;
        }

        /// <summary>
        /// Applies the width to all three panes and returns the largest value they report. The
        /// volume and indicator results and the final maximum are cast to short, so the fraction is
        /// dropped; for example, three results of 7.5 return 7.
        /// </summary>
        public float SetHoriCellWidth(float nWidth)
        {
            float pWidth = m_pKLineObj.SetHoriCellWidth(nWidth);
            short volume = (short)m_pVolumeObj.SetHoriCellWidth(nWidth);
            short tech = (short)m_pTechAnaObj.SetHoriCellWidth(nWidth);
            pWidth = (short)Math.Max(Math.Max((float)pWidth, (float)volume), (float)tech);
            return pWidth;
        }
        #endregion

    }

}
