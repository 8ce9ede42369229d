/*
 * Shows the search results for the stock code given to the constructor and lets the user add or
 * remove a result from their own stock list. On load it registers a user-stock callback and sends
 * a search request; OnRecvData parses the reply on the UI thread into ResultsItems, which is bound
 * to the grid. ItemClick and the add/delete image's Tapped handler set shared flags, and the
 * grid's own Tapped handler reads them to either toggle the stock or raise OnNavigateToSort. The
 * callback shows the server's message and refreshes the selected item in the results.
 */
using System;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    public sealed partial class SearchCrl : GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// Search text passed in through the constructor and sent by ReqData; it is never changed
        /// afterwards.
        /// </summary>
        private string m_strStockCode = string.Empty;

        //查询到的结果
        private ALNOVIK.Garvilix.Common.ViewModel.UserStockItems ResultsItems = new UserStockItems();

        //一行单元格对应的股票
        private UserStockItem SelectStockItem = null;

        //是否为添加或者删除操作
        private bool IsAddOrDelItem = false;

        /// <summary>
        /// Set by ItemClick and cleared by the grid's Tapped handler, so a grid tap with no
        /// preceding item click does nothing.
        /// </summary>
        private bool IsSelectItem = false;

        /// <summary>
        /// 设置排序页面委托
        /// </summary>
        public delegate void EventHandel(UserStockItem pSelectStockItem);
        /// <summary>
        /// Raised with the clicked item when a row tap was not on the add/delete image; it is
        /// skipped when nobody has subscribed.
        /// </summary>
        public event EventHandel OnNavigateToSort;

        public SearchCrl(string strCode)
        {
            this.InitializeComponent();

            m_strStockCode = strCode;
        }

        /// <summary>
        /// 页面初始化完成
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            // Paired with DelPostDtatHandler in OnUnloaded, so the callback is registered only
            // between load and unload.
            CGarvilixUserStockMgt.Instance.AddPostDtatHandler(OnUserStockCallback);

            ReqData();
        }

        /// <summary>
        /// 页面完全卸载后调用
        /// </summary>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);

            // Drops the session cache entry keyed by this control's hash code.
            this.JySessionMgt.DelCashe(this.GetHashCode());

            //取消自选股位置修改的回调
            CGarvilixUserStockMgt.Instance.DelPostDtatHandler(OnUserStockCallback);
        }

        public async void ReqData()
        {
            GarvilixReqHqBuildEx pGarvilixReqHqBuildEx = new GarvilixReqHqBuildEx(2011);

            // Builds the search request for the stored code; the reply is matched in OnRecvData by
            // the same action string.
            pGarvilixReqHqBuildEx.GetSearchResult(m_strStockCode, 1, "32", 2011);

            // async void, so callers cannot await completion; the answer arrives later through
            // OnRecvData.
            await JySessionMgt.SendDataAsync(pGarvilixReqHqBuildEx.m_sRequestData, true);
        }

        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Marshals to the UI thread because the handler sets the grid's ItemsSource and closes
            // the progress bar.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                string strErrorNo = string.Empty;
                string strErrorInfo = string.Empty;
                string action = string.Empty;

                // Any exception in parsing is swallowed, including the one thrown when the cast
                // leaves data null; in that case the progress bar is not closed.
                try
                {
                    GarvilixJYAnaParseData data = e.AnaParseData as GarvilixJYAnaParseData;

                    strErrorNo = data.GetErrorNo().ToString();

                    action = data.GetAction();
                    // Only replies whose action is "32" are handled; every other reply is ignored.
                    if (action == "32")
                    {
                        data.GetGridValueEX(null, "|");


                        string sValue = string.Empty;

                        switch (action)
                        {
                            case "32"://查询
                                 sValue = "stocktype";
                                string strStockType = data.GetMapValueByKey(sValue.ToLower());
                                sValue = "DeviceType";
                                string[] DeviceType = null;
                                // DeviceType stays null when the key is missing or blank;
                                // otherwise it is split on '|', dropping empty parts, so "a||b"
                                // gives ["a", "b"].
                                if (data.m_pValueMap.ContainsKey(sValue.ToLower()))
                                {
                                    string strDeviceType = data.GetMapValueByKey(sValue.ToLower());
                                    if (!string.IsNullOrWhiteSpace(strDeviceType) && strDeviceType.Trim().Length >= 1)
                                    {
                                        DeviceType = strDeviceType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                    }
                                }
                                sValue = "BinData";
                                // Without BinData the list keeps its previous contents, but it is
                                // still rebound and the progress bar is still closed.
                                if (data.m_pValueBytesMap.ContainsKey(sValue))
                                {
                                    byte[] pValue = data.m_pValueBytesMap[sValue];

                                    ResultsItems.ReadData(pValue, 0, strStockType, DeviceType);
                                }

                                resultsGridView.ItemsSource = ResultsItems;

                                ProgressBarContainer.Instance.Close();
                                break;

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


        /// <summary>
        /// 点击查询结果GridView
        /// </summary>
        private void resultsGridView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only records the choice; the action itself happens in resultsGridView_Tapped.
            SelectStockItem = (UserStockItem)e.ClickedItem;
            IsAddOrDelItem = false;
            IsSelectItem = true;
        }


        /// <summary>
        /// 点击添加或者删除自选股
        /// </summary>
        private void AddOrDelImage_Tapped(object sender, TappedRoutedEventArgs e)
        {
            IsAddOrDelItem = true;

            Windows.Foundation.Point point = e.GetPosition(null);

            Image pImage = (Image)sender;
            UserStockItem pStock = (UserStockItem)pImage.DataContext;
            // The image shows the opposite of the current state: a stock already in the user's
            // list gets the add image, any other stock the delete image.
            pImage.Source = new BitmapImage(new Uri(pStock.IsUserStock ? "ms-appx:///GarvilixData/Images/Details/AddStock-big.png" : "ms-appx:///GarvilixData/Images/Details/DelStock-big.png", UriKind.Absolute));
        }

        private void resultsGridView_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (!IsSelectItem) return;

            IsSelectItem = false;

            // IsAddOrDelItem is true only when the add/delete image was tapped, so the same row
            // tap either toggles the stock or navigates, never both.
            if (IsAddOrDelItem)
            {
                AddOrDelUserStock(SelectStockItem);
            }
            else
            {
                if (OnNavigateToSort != null)
                {
                    OnNavigateToSort(SelectStockItem);
                }
            }
        }

        /// <summary>
        /// 添加或者删除自选股
        /// </summary>
        private void AddOrDelUserStock(UserStockItem pStock)
        {
            // A stock already in the user's list is deleted; any other is added. Position 0 is
            // passed in both cases.
            if (pStock.IsUserStock == true)
            {
                CGarvilixUserStockMgt.Instance.AddorDelUserStock(AddOrDelete.Delete, pStock, 0);
            }
            else
            {
                CGarvilixUserStockMgt.Instance.AddorDelUserStock(AddOrDelete.Add, pStock, 0);
            }
        }


        /// <summary>
        /// 自选股设置位置回调
        /// </summary>
        public async void OnUserStockCallback(object send, AsyncPostDataEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // The server's message is shown whether the add or delete succeeded or failed.
                string strErrorMessage = e.AnsData.GetErrorMessage();

                NotificationsExtensions.SelberelToastMessageDialog dlgInfo = new NotificationsExtensions.SelberelToastMessageDialog();
                dlgInfo.Show(GarvilixErroMessage.NullPhoneTitle, strErrorMessage);


                // Updates the last clicked item in the results list; SelectStockItem is whatever
                // ItemClick last stored.
                ResultsItems.SetUserStock(SelectStockItem);
            });
        }
    }
}
