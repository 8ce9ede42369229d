/*
 * Drives a bond trading form. Typing a six-character code sends a query, and replies arriving
 * through OnRecvData fill a shared BondTradeItem that the XAML binds to, while an app bar button
 * submits an entrust request. m_pBindData is the only state the handlers share, and because it is
 * the DataContext, setting its properties updates the view. Responses are chained: a "151" reply
 * with a non-empty "title" fills the accounts and code name, then calls ReqData(3821), whose "116"
 * reply sets AbleMoney. A "351" reply comes from the submit and only has its error message shown.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.Graphics.Display;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Popups;
using NotificationsExtensions;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class BondTradeCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// Trimmed text of the code box, kept for ReqData(4350) to send; it is updated on every
        /// text change, even when the text is not six characters long.
        /// </summary>
        string m_strCode = string.Empty;

        /// <summary>
        /// Single bound model, created once and reused, so ClearData is what resets it between
        /// queries.
        /// </summary>
        BondTradeItem m_pBindData = new BondTradeItem();

        public BondTradeCrl(string strPageTitle,short nAction)
        {
            this.InitializeComponent();
            PageTitle.Text = strPageTitle;
            // Setting the binding here lets every later property write on m_pBindData reach the
            // XAML.
            DataContext = m_pBindData;

            // The action number also decides what ReqData sends when the code box reaches six
            // characters; for example, 4350 runs the sellable query.
            m_nActionNum = nAction;
            InitAppBarContent(m_nActionNum);
            BottomBar.Children.Add(BottomBarcontent);

            BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            BackgroundGird.Opacity = 0.5;
            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;
        }

        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Replies are marshalled onto the UI thread because the handler writes bound
            // properties and shows dialogs. Any exception inside is caught and ignored, leaving
            // the model as it was.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    GarvilixJYAnaParseData pJyParse = e.AnaParseData;

                    string strErrorMessage = string.Empty;
                    string strTitle = string.Empty;
                    int nErrorNo = pJyParse.GetErrorNo();
                    string strAction = pJyParse.GetAction();
                    // Replies for any other action are dropped without showing their error
                    // message.
                    if (strAction != "151" &&
                        strAction != "116" &&
                        strAction != "351")
                    {
                        return;
                    }
                    strErrorMessage = pJyParse.GetErrorMessage();

                    if (strAction == "151")//可委卖查询
                    {
                        strTitle = "title";
                        // An empty "title" in a 151 reply shows a toast and stops parsing, so that
                        // reply's error message is not shown and the model keeps its cleared
                        // state.
                        string sRes = pJyParse.GetMapValueByKey(strTitle);
                        if (sRes == null || sRes.Length < 1)
                        {
                            SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                            dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoStockCode);
                            return;
                        }
                    }
                    // Reached for 116, 351 and 151 replies with a non-empty title; 351 has no case
                    // below, so this dialog is all it produces.
                    if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                        dialog.Show(GarvilixErroMessage.NullPhoneTitle, strErrorMessage);
                    }
                    switch (strAction)
                    {
                        case "116":
                            m_pBindData.AbleMoney = pJyParse.GetUsedMoney("UsableIndex");
                            break;
                        case "151":
                            // Each grid row is split on "|" into a string array before
                            // ReadAccountData fills the account list that the selection handlers
                            // index.
                            List<string[]> lsData = pJyParse.GetGridValue(null, "|");

                            m_pBindData.ReadAccountData(lsData, true);

                            strTitle = "title";
                            m_pBindData.StockCodeName = pJyParse.GetMapValueByKey(strTitle);
                            // Chains the funds query: a 151 reply leads to ReqData(3821), whose
                            // 116 reply then sets AbleMoney, so funds are refreshed each time a
                            // code resolves.
                            ReqData(3821);
                            break;
                        default:
                            break;
                    }
                }
                catch
                { }

                return;
            });
        }

        public override async void OnAppBarTapped(object sender, TappedRoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null) return;

            // The Tag must hold a number; this call sits outside any try, so a failure here is not
            // caught.
            short nTag =  GarvilixConverter.StringToShort(btn.Tag.ToString());
            switch (nTag)
            {
                case 3815:
                    {
                        // The account lookups below index Account with AccountSelectIndex, so they
                        // rely on CheckData returning true only for a selected account in range.
                        bool bret = await m_pBindData.CheckData();

                        if (bret)
                        {
                            GarvilixReqJyBuild pReqJyBuild = new GarvilixReqJyBuild(2003);

                            string sStockCode = m_pBindData.StockCode;
                            string sAccount = m_pBindData.Account[m_pBindData.AccountSelectIndex].Account;
                            string sAccountType = m_pBindData.Account[m_pBindData.AccountSelectIndex].AccountType;
                            string sVol = m_pBindData.TradeVol;

                            // The entrust is sent with action "351", so its reply returns through
                            // OnRecvData.
                            pReqJyBuild.GetEntrustZQStr(sStockCode, "B", sAccount, sAccountType, sVol, "351", 2003);

                            bool bJyState = await JySessionMgt.SendDataAsync(pReqJyBuild.m_sRequestData, true);
                        }  
                    }
                    break;
                default:
                    break;
            }

            return;
        }

        /// <summary>
        /// 输入股票代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStockCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) return;

            m_strCode = textBox.Text.Trim();

            // Only a six-character trimmed code sends a query; for example, typing 12345 and then
            // 6 sends one request, and each later edit that still leaves six characters sends
            // another.
            if (textBox.Text.Trim().Length == 6)
            {
                ReqData(m_nActionNum);
            }
        }

        /// <summary>
        /// 数据请求
        /// </summary>
        /// <param name="nActionNum"></param>
        public async void ReqData(int nActionNum)
        {
            GarvilixReqJyBuild pReqJyBuild = new GarvilixReqJyBuild(2003);

            // Only 3821 and 4350 add query fields; the request is sent after the switch either
            // way.
            switch (nActionNum)
            {
                case 3821:
                    pReqJyBuild.GetQueryMoney(m_nReqStartPos, m_nReqMaxCount, "116", 2003);
                    break;
                case 4350:
                    // The model is cleared before the sellable query, so the previous code's
                    // accounts and volumes are gone while the reply is awaited.
                    m_pBindData.ClearData();
                    pReqJyBuild.GetQueryJySellVol(m_strCode, "151", 2003);
                    break;
                default:
                    break;
            }

            // The returned state is not checked; results arrive later through OnRecvData.
            bool bJyState = await JySessionMgt.SendDataAsync(pReqJyBuild.m_sRequestData, true);

            return;
        }

        /// <summary>
        /// 账号选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var datacontext = (sender as ComboBox).SelectedItem;
                if (datacontext == null) return;

                // MaxVol follows the chosen account's Vol, read through AccountSelectIndex rather
                // than the selected item, and any exception here, such as an index outside
                // Account, is swallowed.
                m_pBindData.MaxVol = (m_pBindData.Account[m_pBindData.AccountSelectIndex].Vol);
            }
            catch
            { }

            return;
        }

        /// <summary>
        /// 交易类型选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTradeTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var datacontext = (sender as ComboBox).SelectedItem;
                if (datacontext == null) return;

                // SetShowText runs only when a trade type is actually selected; a null selection
                // leaves the shown text unchanged.
                m_pBindData.SetShowText();
            }
            catch
            { }

            return;
        }
    }
}
