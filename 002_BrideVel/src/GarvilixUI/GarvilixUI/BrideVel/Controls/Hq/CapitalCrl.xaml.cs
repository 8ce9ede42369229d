/*
 * Requests and displays data for one stock code. The constructor draws a six-row, two-column grid
 * of lines on VolStatisticPanalView and binds one CapitalSampleData to the list view and the
 * panel. Loading, or calling IniData, sends a request with action "20119". OnRecvData then runs on
 * the UI thread, refills the bound data from the reply and rebuilds the pie chart. The control's
 * hash code keys both the session cache and the refresh list, so OnLoaded, ReqData, OnUnloaded and
 * OnNavigatedFrom all pass that same value.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Foundation;

using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.UserControls;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.MS.Req;
using Windows.UI;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    public sealed partial class CapitalCrl : ALNOVIK.Garvilix.UI.Controls.Base.GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// Code sent with every request; IniData replaces it.
        /// </summary>
        string m_StcokCode = string.Empty;
        //参数控件
        private VariableSizedWrapGrid m_pParentControl;
        // 画图需要的点
        private Point m_point;
        /// <summary>
        /// m_point, m_point2 and m_line are scratch fields that the two drawing methods overwrite
        /// on every loop pass; no other method reads them.
        /// </summary>
        private Point m_point2;
        //画图需要的线
        private Line m_line;
        //画图所需数据
        // 行高
        private double m_RowHeight;
        // 列宽
        private double m_ColWidth;
        //绑定数据
        private CapitalSampleData m_pBindData;
        public CapitalCrl(string stockCode, VariableSizedWrapGrid pParentControl)
        {
            // Must run first, since the following lines read VolStatisticPanalView and
            // ContentGrid.
            this.InitializeComponent();
            m_StcokCode = stockCode;
            m_pParentControl = pParentControl;
            // Sizes come from the panel's declared Width and Height: a 300 by 200 panel gives rows
            // 50 high and columns 100 wide.
            m_RowHeight = VolStatisticPanalView.Height / 6;
            m_ColWidth = VolStatisticPanalView.Width / 2;
            this.DrawRowLine();
            this.DarwColLine();
            this.ContentGrid.Background = new SolidColorBrush(GarvilixColors.RealDataBackground);
            //请求数据
            m_pBindData = new CapitalSampleData();
            // m_pBindData is assigned only here, so the views stay bound to this one instance and
            // OnRecvData refills it rather than replacing it.
            this.itemListView.ItemsSource = m_pBindData.SingleStockRadarItems;
            this.VolStatisticPanalView.DataContext = this.m_pBindData.VolStatisticsItems;
        }
        /// <summary>
        /// Switches to another stock and requests at once, without waiting for the Loaded event.
        /// </summary>
        public void IniData(string stockCode)
        {
            m_StcokCode = stockCode;
            this.ReqData();
        }
        //画行的分界线
        private void DrawRowLine()
        {
            // Seven lines bound six rows, top and bottom edges included: with a height of 300 they
            // fall at y = 0, 50, 100, up to 300.
            for (int i = 0; i < 7; i++)
            {
                m_point = new Point();
                m_point2 = new Point();
                m_point.X = 0.0;
                m_point.Y = i * m_RowHeight;

                m_point2.X = this.VolStatisticPanalView.Width; ;
                m_point2.Y = i * m_RowHeight;

                // A new Line is built on each pass because a XAML element can have only one
                // parent, so reusing one instance could not be added again.
                m_line = new Line()
                {
                    X1 = m_point.X,
                    Y1 = m_point.Y,
                    X2 = m_point2.X,
                    Y2 = m_point2.Y,
                    Stroke = new SolidColorBrush(
                        Windows.UI.Color.FromArgb(0xff, 0x39, 0x39, 0x39)),
                    StrokeThickness = 2
                };
                VolStatisticPanalView.Children.Add(m_line);
            }
        }
        //画列的分界分
        private void DarwColLine()
        {
            // Three lines bound two columns: with a width of 200 they fall at x = 0, 100 and 200.
            for (int i = 0; i < 3; i++)
            {
                m_point = new Point();
                m_point2 = new Point();
                m_point.X = i * m_ColWidth;
                m_point.Y = 0.0;

                m_point2.X = i * m_ColWidth;
                m_point2.Y = this.VolStatisticPanalView.Height; ;

                m_line = new Line()
                {
                    X1 = m_point.X,
                    Y1 = m_point.Y,
                    X2 = m_point2.X,
                    Y2 = m_point2.Y,
                    Stroke = new SolidColorBrush(
                        Windows.UI.Color.FromArgb(0xff, 0x39, 0x39, 0x39)),
                    StrokeThickness = 2
                };
                VolStatisticPanalView.Children.Add(m_line);
            }
        }

        private async void ReqData()
        {
            GarvilixReqHqBuildEx garvilixCapitalBuild = new GarvilixReqHqBuildEx(2011);

            // The "20119" passed here is the action that OnRecvData compares against; replies
            // carrying any other action are ignored.
            garvilixCapitalBuild.GetCaptial(m_StcokCode, 10, "0", 0, "20119", 2011);
            garvilixCapitalBuild.m_sRequestData.RefreshType = CZZSystem.Instance.m_HQPageRefresh;
            // This is the same hash code that OnLoaded registers with AddRefreshHashCode.
            garvilixCapitalBuild.m_sRequestData.ParentHashCode = this.GetHashCode();//设置计时器的hashcode
            await this.JySessionMgt.SendDataAsync(garvilixCapitalBuild.m_sRequestData, true);
        }

        #region Overider
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // Registers this control's hash code, the one stamped on each request, before the
            // first request goes out; OnNavigatedFrom removes it.
            CZZSystem.Instance.AddRefreshHashCode(this.GetHashCode());
            this.ReqData();
        }
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            //注销会话In对象。即隔绝和会话层的通讯。
            this.JySessionMgt.DelCashe(this.GetHashCode());
        }
        /// <summary>
        /// Undoes both registrations made under this hash code: the session cache entry and the
        /// refresh list entry.
        /// </summary>
        public void OnNavigatedFrom()
        {

            //注销会话In对象。即隔绝和会话层的通讯。
            this.JySessionMgt.DelCashe(this.GetHashCode());
            CZZSystem.Instance.DelRefreshHashCode(this.GetHashCode());

        }

        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            base.OnRecvData(sender, e);
            // The handling goes through the Dispatcher because it changes the bound data and
            // PieGridView's children, which belong to the UI thread.
            await this.Dispatcher.RunAsync(
         Windows.UI.Core.CoreDispatcherPriority.Normal,
         () =>
         {
             string strerr = string.Empty;
             string straction = string.Empty;
             string message = string.Empty;
             try
             {
                 GarvilixJYAnaParseData pData = e.AnaParseData;
                 int retCode = pData.GetErrorNo();
                 string sAction = pData.GetAction();
                 if (sAction == "20119")
                 {
                     message = pData.GetErrorMessage();
                     // Parsing stops only on a negative code together with a non-blank message; a
                     // negative code with a blank message still goes on.
                     if (retCode < 0 && !string.IsNullOrWhiteSpace(message))
                     {
                         return;
                     }
                     // The grid rows are read here and later feed the pie chart data.
                     List<string[]> Captial = pData.GetGridValueEX();

                     string _s = string.Empty;
                     switch (sAction)
                     {
                         case "20119":
                             {
                                 int nCount = 0;
                                 _s = "MaxCount";
                                 if (pData.m_pValueMap.ContainsKey(_s.ToLower()))
                                 {
                                     // nCount stays 0 when the map has no such key.
                                     nCount = GarvilixConverter.StringToInt32(pData.GetMapValueByKey(_s));
                                 }

                                 _s = "Level2Bin";
                                 if (pData.m_pValueBytesMap.ContainsKey(_s))
                                 {
                                     byte[] data = pData.m_pValueBytesMap[_s];
                                     string str = string.Empty;
                                     str = GarvilixConverter.BytesToStringUnicode(data, 0, data.Length);
                                     // Splitting on both characters with RemoveEmptyEntries drops
                                     // the blank pieces between CR and LF: "a\r\nb\r\n" gives
                                     // ["a", "b"].
                                     string[] lines = str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                     // The radar list is refilled only when the reply carries
                                     // Level2Bin; otherwise the previous entries stay.
                                     m_pBindData.ReadStockRadarData(lines, nCount);
                                 }
                                 m_pBindData.ReadVolStatisticsChart(Captial);
                                 //返回的值处理
                                 PieChart chart = new PieChart(m_pBindData.VolStatisticsChartItems);
                                 // Clearing first leaves exactly one chart in PieGridView, built
                                 // from this reply.
                                 this.PieGridView.Children.Clear();
                                 this.PieGridView.Children.Add(chart);
                                 break;
                             }
                         default:
                             break;
                     }

                 }
             }
             catch
             {
             }
         });
        }
        #endregion
    }
}
