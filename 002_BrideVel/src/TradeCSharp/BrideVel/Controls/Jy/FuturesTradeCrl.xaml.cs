/*
 * Drives a futures order screen: the user types a contract code and picks buy/sell and open/close
 * directions, which sends a "360" request whose reply fills the bound FuturesTradeItem, and an app
 * bar button sends a "365" order built from that same bound data. Replies come back through
 * OnRecvData, which runs on the UI thread and handles only those two action codes. m_strCode and
 * m_pBindData are shared by the handlers, and the action number passed to the constructor decides
 * which inquiry RequstData builds.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.Common.MS.Req;
using Windows.UI.Xaml.Media.Animation;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class FuturesTradeCrl : GarvilixJyBaseCrl
    {
        public FuturesTradeCrl(string strPageTitle, short nAction)
        {
            this.InitializeComponent();
            this.PageTitle.Text = strPageTitle;
            // m_pBindData is created by its field initializer before this body runs, so the XAML
            // bindings attach to the same instance that OnRecvData later fills.
            DataContext = m_pBindData;
            // Kept for the text and selection handlers, which pass it to RequstData; only the
            // inquire-available-volume value makes RequstData add a request.
            m_nActionNum = nAction;
            this.InitAppBarContent(m_nActionNum);
            this.BottomBar.Children.Add(this.BottomBarcontent);
            BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            BackgroundGird.Opacity = 0.5;
            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;
        }

        FuturesTradeItem m_pBindData = new FuturesTradeItem();
        /// <summary>
        /// Holds the trimmed contract text from every keystroke, so the combo box handlers can tell
        /// whether a full code has been entered.
        /// </summary>
        string m_strCode = string.Empty;
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Replies arrive on the session's thread; the work is moved to the dispatcher because
            // it shows dialogs and updates bound properties.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    string strErroMsg = string.Empty;
                    string strInfo = string.Empty;
                    string strResult = string.Empty;
                    GarvilixJYAnaParseData GarvilixWTAnaParseData = e.AnaParseData;
                    int nErrorNo = GarvilixWTAnaParseData.GetErrorNo();
                    string strAction = GarvilixWTAnaParseData.GetAction();
                    if (strAction == "360" || strAction == "365")
                    {
                        strErroMsg = GarvilixWTAnaParseData.GetErrorMessage();
                        // A negative error with a real message ends handling here, so a failed
                        // "360" reply never overwrites the bound data.
                        if (nErrorNo < 0 && !string.IsNullOrWhiteSpace(strErroMsg))
                        {
                            SelberelToastMessageDialog cToastDialg = new SelberelToastMessageDialog();
                            cToastDialg.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                            // When the error number means the trading session ended, the login
                            // flag is cleared before the login notification, so later requests see
                            // the logged-out state.
                            if (GarvilixJYAnaParseData.IsLoginOutError(nErrorNo))
                            {
                                CZZSystem.Instance.m_isLoginJY = false;
                                this.OnMenuMsg((int)GarvilixUINotify.GARVILIX_NOTIFY_SSWTLOGIN);
                            }
                            return;
                        }

                        // Also reached with a non-negative error that carries a message, or with a
                        // negative error whose message is only whitespace, e.g. nErrorNo -1 and "
                        // ": the first check fails, this one shows the blank toast, and a "360"
                        // reply still goes on to ReadData.
                        if (!string.IsNullOrEmpty(strErroMsg))
                        {
                            SelberelToastMessageDialog cToastDialg = new SelberelToastMessageDialog();
                            cToastDialg.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                        }

                        switch (strAction)
                        {
                            // Only inquiry replies update the screen; a "365" order reply ends
                            // after any toast above.
                            case "360":
                                {
                                    this.m_pBindData.ReadData(GarvilixWTAnaParseData);
                                    break;
                                }
                        }
                    }
                }
                catch
                {
                }
            });
        }

        public async override void OnAppBarTapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            GarvilixReqFutureBuild reqData = new GarvilixReqFutureBuild();
            string time_now = string.Empty;
            string time_hm = string.Empty;
            // Each app bar button carries its action number in Tag, set up by InitAppBarContent.
            short actionNum = GarvilixConverter.StringToShort((button.Tag).ToString());
            switch (actionNum)
            {
                case (short)GarvilixTradeActionNumValue.FUTURES_OPEN:               // 买卖期货开平仓
                    {
                        //判断委托数据
                        if (true == await m_pBindData.CheckData())
                        {
                            // The selected indices are read without the range checks RequstData
                            // makes, so this relies on CheckData having passed.
                            string strBuySell = m_pBindData.TradeBuySellDirectionData[m_pBindData.TradeBuySellSelectIndex].TradeId;
                            string strMMFlag = m_pBindData.TradeFuturesDirectionData[m_pBindData.TradeFuturesSelectIndex].TradeId;
                            reqData.GetEntrustStock(m_pBindData.TradeAccount, m_pBindData.TradeAccountType, m_pBindData.Contract,
                                m_pBindData.YYBCode, strBuySell, strMMFlag, m_pBindData.TradePrice,
                                m_pBindData.TradeVol, "365",
                                (short)GarvilixReqType.REQ_TYPE_NO_CACHE);

                            // The result is not awaited here; the reply is handled by OnRecvData
                            // under action "365".
                            await JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
                        }
                        break;

                    }
                default:
                    break;
            }
        }

        private void OnCotractTextChanged(object sender, TextChangedEventArgs e)
        {
            var tbx = sender as TextBox;
            if (tbx == null)
                return;
            m_strCode = tbx.Text.Trim();
            // Sends only at exactly six characters, so typing a seventh does not send again; a
            // trimmed code of 6 such as " 123456" still qualifies.
            if (tbx.Text.Trim().Length == 6)
            {
                RequstData(m_nActionNum);
            }
        }

        /// <summary>
        /// Changing a direction re-queries the available volume once a code of at least six
        /// characters exists, since the result depends on both directions.
        /// </summary>
        private void OnBuySellSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var BuySell = (sender as ComboBox).SelectedItem;
            if (BuySell == null)
                return;
            if (m_strCode.Trim().Length > 5)
            {
                RequstData(m_nActionNum);
            }
        }

        private void OnFuturesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var FuturesBuySell = (sender as ComboBox).SelectedItem;
            if (FuturesBuySell == null)
                return;
            if (m_strCode.Trim().Length > 5)
            {
                RequstData(m_nActionNum);
            }
        }

        protected async void RequstData(short actionNum)
        {
            // Shows a contract error toast and sends nothing when the code is blank or shorter
            // than six characters after trimming.
            if (string.IsNullOrWhiteSpace(m_strCode) || m_strCode.Trim().Length < 6)
            {
                SelberelToastMessageDialog cToastDialg = new SelberelToastMessageDialog();
                cToastDialg.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.CotractWrong);
                return;
            }

            // The two direction lists are each checked for existence, emptiness and an index past
            // the end before indexing, each with its own message.
            if (m_pBindData == null || m_pBindData.TradeBuySellDirectionData == null ||
                m_pBindData.TradeBuySellDirectionData.Count < 1 ||
                m_pBindData.TradeBuySellSelectIndex >= m_pBindData.TradeBuySellDirectionData.Count)
            {
                SelberelToastMessageDialog cToastDialg = new SelberelToastMessageDialog();
                cToastDialg.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeBuySellDirectionWrong);
                return;
            }
            if (m_pBindData == null || m_pBindData.TradeFuturesDirectionData == null ||
                m_pBindData.TradeFuturesDirectionData.Count < 1 ||
                m_pBindData.TradeFuturesSelectIndex >= m_pBindData.TradeFuturesDirectionData.Count)
            {
                SelberelToastMessageDialog cToastDialg = new SelberelToastMessageDialog();
                cToastDialg.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeFuturesDirectionWrong);
                return;
            }

            string strBuySell = m_pBindData.TradeBuySellDirectionData[m_pBindData.TradeBuySellSelectIndex].TradeId;
            string strFutureOpenClose = m_pBindData.TradeFuturesDirectionData[m_pBindData.TradeFuturesSelectIndex].TradeId;
            GarvilixReqFutureBuild reqData = new GarvilixReqFutureBuild();
            switch (actionNum)
            {
                case (short)GarvilixTradeActionNumValue.FUTUTRE_INQUIRE_AVIL_VOL:
                    {
                        // The reply comes back as action "360" and is loaded into m_pBindData by
                        // OnRecvData.
                        reqData.GetInquireBuySellVol(m_strCode, strBuySell, strFutureOpenClose, "360", (short)GarvilixReqType.REQ_TYPE_NO_CACHE);
                        break;
                    }
                default:
                    break;
            }
            //发送请求
            await JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
        }
    }
}
