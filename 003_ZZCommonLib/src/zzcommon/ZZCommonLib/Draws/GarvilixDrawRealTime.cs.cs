/*
 * Rebuilds the quote panel. It clears the control, fixes its size at 220 by 320, fills an
 * eight-row grid with prices coloured against the previous close, and adds an add-or-remove
 * favourite button whose image and Tag follow CheckUserStock. Each price goes through DrawPrice,
 * which formats it, swaps in the no-data dash and picks the colour before DrawRealTime places the
 * cell.
 */
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.UserControls;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ALNOVIK.Garvilix.Common.Draws
{
    public partial class GarvilixDrawRealTime
    {
        /// <summary>
        /// 绘制各市场共有的报价（最新、涨跌、涨幅、开盘、最高、最低、昨收、均价）和加删自选股按钮，
        /// 五档和其他数据由各市场的 DrawGridNowData*New 按证券类型绘制
        /// </summary>
        /// <param name="stockType">证券类型</param>
        public void DrawGridNowData(byte stockType)
        {
            // Clearing first means repeated calls replace the grid and button instead of stacking
            // them.
            m_pRealTimeDrawControl.Children.Clear();
            m_pRealTimeDrawControl.Width = 220;
            m_pRealTimeDrawControl.Height = 320;
            int nTextCx = 1000;
            // Decimal and the previous close are read once and shared by every row, so all prices
            // use one scale.
            int nDecimal = m_pRealTimeData.Decimal;
            int nPreClose = m_pRealTimeData.PreClose;
            Grid pGrid = new Grid();

            DrawPrice("最新：", m_pRealTimeData.NewPrice, nPreClose, nTextCx, nDecimal, pGrid, 0, 0);
            DrawPrice("昨收：", nPreClose, nPreClose, nTextCx, nDecimal, pGrid, 1, 0);

            //涨跌、涨幅
            string strValue = GarvilixString._GarvilixCommunity_NoNumberString;
            string strRatio = GarvilixString._GarvilixCommunity_NoNumberString;
            // The colour is chosen even when a value is missing, so the dash cells still take the
            // up, flat or down colour.
            Color clr = CZZSystem.ForegroundColor(m_pRealTimeData.NewPrice, nPreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            // If either price is zero, both cells keep the dash, which also avoids dividing by a
            // zero close.
            if (m_pRealTimeData.NewPrice != 0 && nPreClose != 0)
            {
                strValue = CZZSystem.LongToString((long)m_pRealTimeData.NewPrice - nPreClose, 0, nTextCx, nDecimal);
                // Computed in double: a latest price of 10500 against a close of 10000 gives 500 *
                // 100 / 10000 = 5, shown with two decimals and the percent sign.
                strRatio = CZZSystem.LongToString((float)((m_pRealTimeData.NewPrice - (double)nPreClose) * 100 / nPreClose), 0, 1, 2) + GarvilixString._GarvilixCommunity_PercentString;
            }
            DrawRealTime("涨跌：", strValue, clr, pGrid, 2, 0);
            DrawRealTime("涨幅：", strRatio, clr, pGrid, 3, 0);

            DrawPrice("开盘：", m_pRealTimeData.OpenPrice, nPreClose, nTextCx, nDecimal, pGrid, 4, 0);
            DrawPrice("均价：", m_pRealTimeData.AvgPrice, nPreClose, nTextCx, nDecimal, pGrid, 5, 0);
            DrawPrice("最高：", m_pRealTimeData.MaxPrice, nPreClose, nTextCx, nDecimal, pGrid, 6, 0);
            DrawPrice("最低：", m_pRealTimeData.MinPrice, nPreClose, nTextCx, nDecimal, pGrid, 7, 0);
            m_pRealTimeDrawControl.Children.Add(pGrid);

            //加删自选股
            bool bIsUserStock = CheckUserStock();
            TextButton pAddButton = new TextButton();
            pAddButton.Name = "AddOrDelUserStock";
            pAddButton.MyButtonWidth = 60;
            pAddButton.MyButtonHeight = 60;
            pAddButton.MyImageSource = bIsUserStock ? "ms-appx:///GarvilixData/Images/Details/DelStock-big.png" : "ms-appx:///GarvilixData/Images/Details/AddStock-big.png";
            // Tag records whether the stock was a favourite when the button was drawn, for the tap
            // handler to read.
            pAddButton.Tag = bIsUserStock;
            pAddButton.Margin = new Thickness(10, 255, 0, 0);
            pAddButton.Tapped += OnAddUserStockButtonTap;
            m_pRealTimeDrawControl.Children.Add(pAddButton);
        }

        private void DrawPrice(string strName, int nPrice, int nPreClose, int nTextCx, int nDecimal, Grid pGrid, int nRow, int nCol)
        {
            string strValue = CZZSystem.LongToString(nPrice, nPreClose, nTextCx, nDecimal);
            strValue = CZZSystem.ZeroToString(strValue, GarvilixString._GarvilixCommunity_NoNumberString);
            // The row's colour compares this row's price with the previous close.
            Color clr = CZZSystem.ForegroundColor(nPrice, nPreClose, GarvilixColorSetData.Instance.CapSwing_Up_Color, GarvilixColorSetData.Instance.FlatPlate_Color, GarvilixColorSetData.Instance.CapSwing_Down_Color);
            DrawRealTime(strName, strValue, clr, pGrid, nRow, nCol);
        }
    }
}
