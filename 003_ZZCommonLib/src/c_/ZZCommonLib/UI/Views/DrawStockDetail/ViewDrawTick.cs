/*
 * Renders tick-by-tick trades as one fixed-width panel in a VariableSizedWrapGrid, with columns
 * for time, price, volume and a direction marker. ViewDrawIndexContainer stores the grid through
 * SetDrawRect, and on each tick reply it sets m_pStockInfo, calls SetData and then Draw. Draw
 * walks the cached SelberelTSCashe newest-first, scales prices by the stock's unit and decimals,
 * and turns cumulative volume into per-trade volume. Every Draw appends a new panel; removing the
 * old one is left to the caller.
 */
namespace ALNOVIK.Garvilix.Common.Draw.Views
{
    using ALNOVIK.Garvilix.Common.Structs;
    using ALNOVIK.Garvilix.Common.Structs.Cashe;
    using ALNOVIK.Garvilix.Common.AppData;
    using ALNOVIK.Garvilix.Common.Container;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Media;
    using ALNOVIK.Garvilix.Common.ViewModel;
    using ALNOVIK.Garvilix.UI.Views;
    using Windows.UI;
    using ALNOVIK.Garvilix.Common.Help;
    using ALNOVIK.Garvilix.UI.View;

    public class ViewDrawTick : ViewDrawIndexBase, IShow
    {
        public StockUserInfo m_pStockInfo;

        public SelberelTSCashe m_pTsCashe;

        public VariableSizedWrapGrid m_pWrapGridContainer;        

        /// <summary>
        /// Running top offset of the next row; Draw resets it to 4 at the start of each pass.
        /// </summary>
        private double TickRowHeight = 4;

        public void SetData(SelberelTSCashe pTsCashe)
        {
            this.m_pTsCashe = pTsCashe;
        }

        public void SetDrawRect(VariableSizedWrapGrid pWrapGridContainer)
        {
            this.m_pWrapGridContainer = pWrapGridContainer;
        }

        public void Draw()
        {
            // The grid, the data and the stock info must all be set, or Draw quietly does nothing.
            if (this.m_pWrapGridContainer == null || this.m_pTsCashe == null || m_pStockInfo == null)
            {
                return;
            }

            var pStockTickData = this.m_pTsCashe.m_ayStockTickData;
            if (pStockTickData == null || pStockTickData.Length < 1)
            {
                return;
            }
            // 算出当前股票的价格单位
            var nPriceUnit = CZZSystem.GetStockPriceUnit(this.m_pStockInfo.m_ciStockCode.m_cCodeType);
            // The decimal count depends on the stock code and its previous close.
            var nPriceDecimal = CZZSystem.GetStockPriceDecimal(this.m_pStockInfo.m_ciStockCode, this.m_pStockInfo.m_lPrevClose);
            var nHand = 100;
            try
            {
                var hsinfo = this.m_pTsCashe.m_pShareNowData.m_nowData;
                // If reading the share data throws, for example because m_pShareNowData is
                // missing, the lot size falls back to 100.
                nHand = CZZSystem.GetStockHand(this.m_pStockInfo.m_ciStockCode, hsinfo.m_nHand);
            }
            catch
            {
                nHand = 100;
            }

            ushort wType = this.m_pStockInfo.m_ciStockCode.m_cCodeType;
            
            StockType stockType = null;
            stockType = CZZSystem.GetStockType(wType);

            // The header sits at offset 4, and each row then adds 30 or 31. With 3 ticks the panel
            // ends up 4 + 30 + 3*31 = 127 high.
            TickRowHeight = 4;
            GarvilixPanel currItem = new GarvilixPanel();
            currItem.Width = 250;            
            currItem.VerticalAlignment = VerticalAlignment.Top;       

            GradientStopCollection gsc = new GradientStopCollection();
            GradientStop gs = new GradientStop() { Color = GarvilixColors.ToColor("#FF20262F") };
            gsc.Add(gs);
            gs = new GradientStop() { Color = GarvilixColors.ToColor("#FF2A3A4C"), Offset = 1 };
            gsc.Add(gs);
            LinearGradientBrush fill = new LinearGradientBrush() { EndPoint = new Windows.Foundation.Point() { X = 1, Y = 1 }, StartPoint = new Windows.Foundation.Point() { X = 0, Y = 0 }, GradientStops = gsc };

            currItem.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);         
            currItem.VerticalAlignment = VerticalAlignment.Top;
            
            var stackCurrentItem = new StackPanel();
            stackCurrentItem.Orientation = Orientation.Horizontal;
            string strValue = "时间";
            var color = GarvilixColors.ToColor("#FFBBBBBB");
            
            stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 50));
            strValue = "最新价";
            color = GarvilixColors.ToColor("#FFBBBBBB");
            
            stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 80));
            strValue = "现手";
            color = GarvilixColors.ToColor("#FFBBBBBB");
            
            stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 100));

            stackCurrentItem.Margin = new Thickness(0, TickRowHeight, 0, 0);
            TickRowHeight += 30;
            currItem.Children.Add(stackCurrentItem);

            // Iterates from the last element, so the newest trade is on top; null entries are
            // skipped without leaving a gap.
            for (int i = pStockTickData.Length - 1; i >= 0; i--)
            {
                if (pStockTickData[i] == null)
                {
                    continue;
                }

                stackCurrentItem = new StackPanel();
                stackCurrentItem.Orientation = Orientation.Horizontal;

                string datatime = stockType.GetTimeMarkEx(pStockTickData[i].m_nTime);

                // 时间
                if (i == pStockTickData.Length - 1)
                {                
                    strValue = datatime;
                }
                else
                {
                    // i+1 is the row drawn just above. When both trades share the same minute,
                    // only the seconds are shown, such as ".07".
                    if (pStockTickData[i].m_nTime == pStockTickData[i + 1].m_nTime) 
                    {
                        strValue = "." + pStockTickData[i].m_nSecond.ToString("00");
                    }
                    else
                    {
                        strValue = datatime;
                    }
                }

                color = GarvilixColors.ToColor("#FFBBBBBB");
                
                stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 50));

                // 最新价
                double dNewPrice = (pStockTickData[i].m_lNewPrice * 1.0) / nPriceUnit;
                // A raw price of 12345 with a unit of 1000 becomes 12.345, which is then rounded
                // to nPriceDecimal places.
                dNewPrice = GarvilixConverter.Round(dNewPrice, nPriceDecimal);
                strValue = dNewPrice.ToString();

                // The colour is chosen by comparing raw integer prices against the previous close,
                // before any scaling.
                if (pStockTickData[i].m_lNewPrice > this.m_pStockInfo.m_lPrevClose)
                {
                    color = GarvilixColorSetData.Instance.CapSwing_Up_Color;
                }
                else if (pStockTickData[i].m_lNewPrice < this.m_pStockInfo.m_lPrevClose)
                {
                    color = GarvilixColorSetData.Instance.CapSwing_Down_Color;
                }
                else
                {
                    color = GarvilixColorSetData.Instance.FlatPlate_Color;
                }
                
                stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 80));

                // 现手
                double dHand;
                // m_lCurrent is cumulative, so each row shows the difference from the older
                // element. For example, 5000 then 5300 shows 300; element 0 has no older entry and
                // shows its own total.
                if (i == 0)
                {
                    dHand = GarvilixConverter.convertToDoubleHandEx(pStockTickData[i].m_lCurrent, nHand, 0);
                    strValue = dHand.ToString();
                }
                else
                {
                    dHand = GarvilixConverter.convertToDoubleHandEx(pStockTickData[i].m_lCurrent - pStockTickData[i - 1].m_lCurrent, nHand, 0);
                    strValue = dHand.ToString();
                }

                color = GarvilixColorSetData.Instance.Hand_Color;
                
                stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 80));

                // 大单指示
                if (pStockTickData[i].m_lNewPrice <= pStockTickData[i].m_lBuyPrice)
                {
                    // The bid test runs first, so a price that meets both the bid and the ask
                    // tests gets ▼.
                    strValue = "▼";
                    color = GarvilixColorSetData.Instance.CapSwing_Down_Color;
                }
                else if (pStockTickData[i].m_lNewPrice >= pStockTickData[i].m_lSellPrice)
                {
                    strValue = "▲";
                    color = GarvilixColorSetData.Instance.CapSwing_Up_Color;
                }
                else
                {
                    strValue = "■";
                    color = GarvilixColorSetData.Instance.FlatPlate_Color;
                }
                
                // The marker column is added without the 5-pixel left margin.
                stackCurrentItem.Children.Add(this.DrawTextBlock(strValue, color, 20, false));

                // 添加Item
                stackCurrentItem.Margin = new Thickness(0, TickRowHeight, 0, 0);
                TickRowHeight += 31;
                currItem.Children.Add(stackCurrentItem);
            }
     
            // The final offset becomes the panel height, so the wrap grid reserves room for every
            // row.
            currItem.Height = TickRowHeight;
            this.m_pWrapGridContainer.Children.Add(currItem);
        }

        /// <summary>
        /// Builds a right-aligned, size 20 cell of fixed width; the 5-pixel left margin is added
        /// unless bNeedMargin is false.
        /// </summary>
        private TextBlock DrawTextBlock(string strValue, Color colorVlue, double nWidth, bool bNeedMargin = true)
        {
            TextBlock textTime = new TextBlock();
            textTime.FontSize = 20;
            textTime.TextAlignment = TextAlignment.Right;
            textTime.Text = strValue;
            textTime.Foreground = new SolidColorBrush(colorVlue);
            textTime.Width = nWidth;
            if (bNeedMargin)
            {
                textTime.Margin = new Thickness(5, 0, 0, 0);
            }
            return textTime;
        }
    }
}
