/*
 * Renders a list of ticks as rows of time, price, volume and a direction marker inside a XAML
 * Grid. SetData and SetDrawRect must both be called before Draw; otherwise Draw returns without
 * drawing. Draw builds a fixed-width panel with a header row, then one horizontal row per tick.
 * Each row is placed below the previous one by a top margin that grows in TickRowHeight. Finally
 * the Grid's children are replaced with that panel.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.UI.View;
using Windows.UI.Xaml.Media;
using Windows.UI;
using Windows.UI.Xaml.Automation;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.Draws
{
    public class GarvilixDrawTick
    {
        private List<MSTick> m_pData;
        /// <summary>
        /// Indexed in step with m_pData, so it needs at least as many entries as there are ticks.
        /// </summary>
        private byte[] m_pSeconds;
        private Grid m_pGrid;
        private int m_nDecimal;
        private int m_nPreColose;
        /// <summary>
        /// Running top offset for the next row; at the end of Draw it becomes the panel height.
        /// </summary>
        private double TickRowHeight = 4.0;

        public void SetData(List<MSTick> pData, byte[] pSeconds, int preColsePrice, byte ndecimal)
        {
            m_pData = pData;
            m_pSeconds = pSeconds;
            m_nDecimal = ndecimal;
            m_nPreColose = preColsePrice;
        }

        public void SetDrawRect(Grid pGrid)
        {
            m_pGrid = pGrid;
        }

        public void Draw()
        {
            // The count check keeps m_pSeconds[i] in range for every tick index used in the loop.
            if (null == m_pData || null == m_pSeconds || null == m_pGrid || m_pData.Count > m_pSeconds.Length)
                return;

            int nReDenomi = 1000;
            int nDecimal = m_nDecimal;
            int nMt = 100;

            // Reset so that repeated Draw calls start from the top instead of growing from the
            // last height.
            TickRowHeight = 4.0;

            GarvilixPanel panel = new GarvilixPanel();
            panel.Width = 250;
            panel.VerticalAlignment = VerticalAlignment.Top;
            panel.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);

            StackPanel pStackPanel = new StackPanel() { Orientation = Orientation.Horizontal };
            string text = "时间";
            Color strColor = GarvilixColors.ToColor("#FFBBBBBB");
            pStackPanel.Children.Add(DrawTextBlock(text, strColor, 50));
            text = "最新价";
            strColor = GarvilixColors.ToColor("#FFBBBBBB");
            pStackPanel.Children.Add(DrawTextBlock(text, strColor, 95));
            text = "现手";
            strColor = GarvilixColors.ToColor("#FFBBBBBB");
            pStackPanel.Children.Add(DrawTextBlock(text, strColor, 65));
            pStackPanel.Margin = new Thickness(0, TickRowHeight, 0, 0);
            // The header sits at offset 4 and the first tick row at 34; each tick adds 31, so
            // three ticks give a panel height of 4 + 30 + 3*31 = 127.
            TickRowHeight += 30;

            panel.Children.Add(pStackPanel);

            for (int i = 0; i < m_pData.Count; i++)
            {
                pStackPanel = new StackPanel() { Orientation = Orientation.Horizontal };
                if (0 == i)
                {
                    text = m_pData[i].Hour.ToString("00") + ":" + m_pData[i].Minutes.ToString("00");
                }
                else
                {
                    string sHourMinute1 = m_pData[i].Hour.ToString("00") + ":" + m_pData[i].Minutes.ToString("00");
                    string sHourMinute2 = m_pData[i - 1].Hour.ToString("00") + ":" + m_pData[i - 1].Minutes.ToString("00");
                    // A tick in the same hour:minute as the previous one shows only its seconds,
                    // for example ".07", instead of repeating the time.
                    if (0 == String.Compare(sHourMinute1, sHourMinute2))
                        text = "." + m_pSeconds[i].ToString("00");
                    else
                        text = sHourMinute1;
                }
                strColor = GarvilixColors.ToColor("#FFBBBBBB");
                pStackPanel.Children.Add(DrawTextBlock(text, strColor, 50));
                nReDenomi = 1000;
                // Drops the last digit of the raw price before formatting, e.g. 12345 becomes
                // 12340; the price is then formatted with divisor 1000 and m_nDecimal places.
                double dblPrice = Math.Floor(m_pData[i].Price / 10.0) * 10.0;
                text = CZZSystem.LongToString((float)dblPrice, 0, nReDenomi, nDecimal);
                // Colour is chosen from the unrounded price compared with the previous close:
                // above, below or equal.
                if (m_pData[i].Price > m_nPreColose)
                    strColor = GarvilixColorSetData.Instance.CapSwing_Up_Color;
                else if (m_pData[i].Price < m_nPreColose)
                    strColor = GarvilixColorSetData.Instance.CapSwing_Down_Color;
                else
                    strColor = GarvilixColorSetData.Instance.FlatPlate_Color;
                pStackPanel.Children.Add(DrawTextBlock(text, strColor, 95));
                text = GarvilixConverter.convertToDoubleHandEx(m_pData[i].Volum, nMt, 0).ToString();
                strColor = GarvilixColorSetData.Instance.Hand_Color;
                pStackPanel.Children.Add(DrawTextBlock(text, strColor, 65));
                // Flag 2 gives a down marker, flag 1 an up marker, and any other value a flat
                // square.
                if (2 == m_pData[i].Flag)
                {
                    text = "▼";
                    strColor = GarvilixColorSetData.Instance.CapSwing_Down_Color;
                }
                else if ((1 == m_pData[i].Flag))
                {
                    text = "▲";
                    strColor = GarvilixColorSetData.Instance.CapSwing_Up_Color;
                }
                else 
                {
                    text = "■";
                    strColor = GarvilixColorSetData.Instance.FlatPlate_Color;
                }
                // The marker column is 20 wide and has no left margin, unlike the three text
                // columns.
                pStackPanel.Children.Add(DrawTextBlock(text, strColor, 20, false));
                pStackPanel.Margin = new Thickness(0, TickRowHeight, 0, 0);
                TickRowHeight += 31;

                panel.Children.Add(pStackPanel);  
            }

            panel.Height = TickRowHeight;
            // Clearing first leaves the Grid holding only the newest panel.
            m_pGrid.Children.Clear();
            m_pGrid.Children.Add(panel);
        }

        /// <summary>
        /// Builds a right-aligned, font-size-20 text cell of fixed width; a 5-pixel left margin is
        /// added unless bNeedMargin is false.
        /// </summary>
        private TextBlock DrawTextBlock(string strValue, Color colorVlue, double nWidth, bool bNeedMargin=true)
        {
            TextBlock pTextBlock = new TextBlock();
            pTextBlock.FontSize = 20;
            pTextBlock.TextAlignment = TextAlignment.Right;
            pTextBlock.Text = strValue;
            pTextBlock.Foreground = new SolidColorBrush(colorVlue);
            pTextBlock.Width = nWidth;
            if (bNeedMargin)
                pTextBlock.Margin = new Thickness(5, 0, 0, 0);

            return pTextBlock;
        }
    }
}
