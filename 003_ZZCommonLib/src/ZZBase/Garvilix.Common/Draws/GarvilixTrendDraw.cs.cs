/*
 * Attaches the trend chart's drawing area to a host panel, hooks its pointer, tap and
 * scale-manipulation handlers once per drawing area, then redraws: each series gets its line type
 * from its map key, the left margin is set, and each series draws its grid frame (skipped for the
 * time axis) and then its data.
 */
using System.Collections.Generic;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.Graphics;
using ALNOVIK.Garvilix.Common.Graphics.Series;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.UI.View;

namespace ALNOVIK.Garvilix.Common.Draws
{
    public partial class GarvilixTrendDraw
    {
        /// <summary>
        /// Holds the drawing area whose handlers are already attached, so repeated Draw calls do
        /// not subscribe the same handlers twice.
        /// </summary>
        private GarvilixDraw m_pEventDrawPanel = null;     // 已挂接事件的绘图区

        /// <summary>
        /// 把绘图区放入外部面板，按 SetSizeByDrawDC 算好的各区域画框架和数据
        /// </summary>
        public void Draw(GarvilixPanel panelDraw)
        {
            if (panelDraw == null || m_pDrawPanel == null)
            {
                return;
            }
            m_pPanelDraw = panelDraw;
            if (!panelDraw.Children.Contains(m_pDrawPanel))
            {
                // Emptying the host first leaves the drawing area as its only child.
                panelDraw.Children.Clear();
                panelDraw.Children.Add(m_pDrawPanel);
            }
            if (m_pEventDrawPanel != m_pDrawPanel)
            {
                m_pEventDrawPanel = m_pDrawPanel;
                m_pDrawPanel.Background = new SolidColorBrush(GarvilixColors.DrawPanelBackground);
                m_pDrawPanel.ManipulationMode = ManipulationModes.Scale;
                m_pDrawPanel.PointerMoved += OnDrawPanlePointerMoved;
                m_pDrawPanel.Tapped += OnDrawPanleTapped;
                m_pDrawPanel.ManipulationDelta += OnPanelManipulationDelta;
                m_pDrawPanel.ManipulationCompleted += OnPanelManipulationCompleted;
            }

            m_pDrawPanel.ClearAllItems();
            // 区域的 ChartType 即序列的线类型（0 价格、2 成交量、3 时间、4 K线、5 指标）
            foreach (KeyValuePair<int, GarvilixSeries> pair in m_pDrawPanel.SeriesListMap)
            {
                pair.Value.SetLineType(pair.Key);
            }
            // Called before the drawing loop, so the margin is in place when each series draws.
            SetLeftMargin();
            foreach (KeyValuePair<int, GarvilixSeries> pair in m_pDrawPanel.SeriesListMap)
            {
                if (pair.Key != (int)ChartType.TREND_TIME)
                {
                    pair.Value.DrawGridFrame(m_pDrawPanel);
                }
                pair.Value.Draw(m_pDrawPanel);
            }
        }
    }
}
