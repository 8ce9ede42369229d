/*
 * Drives a fund trade screen: it keeps a FundDealWithItem as the data context, turns a
 * six-character fund code into query requests, fills the bound item from the replies, and sends a
 * trade request when the user confirms. The action number passed to the constructor selects one of
 * six modes. Modes 4001–4003 start with ReqData(4009), and a "145" reply then triggers a money
 * query. Modes 4004–4006 query directly and fill an account list to choose from. Replies come back
 * through OnRecvData on the UI dispatcher, and state is shared through m_strJJCode, m_nActionNum
 * and the bound item, so the code and mode must be set before RequestData runs.
 */
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.MS.Req;
using System;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.Graphics.Display;
using Windows.UI.Xaml.Controls;
using NotificationsExtensions;
using Windows.System;
using ALNOVIK.Garvilix.UI.Controls.Base;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class FundDealWithCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// Single bound item for the control's lifetime; it is set as DataContext and reset with
        /// Init or InitEx before each new query rather than replaced.
        /// </summary>
        private FundDealWithItem m_pBindData = new FundDealWithItem();
        /// <summary>
        /// nAction is stored in m_nActionNum and decides which request builders and reply branches
        /// apply for the whole life of the control; FundCode may be empty, in which case nothing is
        /// queried until the user types a code.
        /// </summary>
        public FundDealWithCrl(string strPageTitle, short nAction, string FundCode)
        {
            InitializeComponent();
            // The item is initialised with the mode before it becomes the DataContext, so the
            // first binding pass already sees mode-specific values.
            m_pBindData.Init(nAction);
            this.PageTitle.Text = strPageTitle;
            this.DataContext = m_pBindData;
            m_nActionNum = nAction;
            // The app bar content must be built before it is added to BottomBar on the next line.
            InitAppBarContent(m_nActionNum);
            BottomBar.Children.Add(BottomBarcontent);

            this.BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.BackgroundGird.Opacity = 0.5;
            this.AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.AppBarBackGroungGrid.Opacity = 0.5;

            // A preset code is applied through the dispatcher rather than inline, so the query
            // runs after construction has finished; the returned operation is not awaited.
            if (!string.IsNullOrWhiteSpace(FundCode))
            {
                var ignored2 = Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    this.m_strJJCode = FundCode;
                    m_pBindData.FundCodeValue = FundCode;
                    this.RequestData();
                });
            }
        }

        /// <summary>
        /// Handles every reply from the trade session, but acts only on the action strings listed
        /// below, which are the same strings RequestData and OnMenuMsg pass as the last argument to
        /// the request builders.
        /// </summary>
        async protected override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // All work, including toasts and writes to bound properties, is marshalled to the UI
            // thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                string strTitle = string.Empty;
                string strMsg = string.Empty;
                string strErroMsg = string.Empty;
                GarvilixJYAnaParseData AnaParseData = e.AnaParseData;
                int nCount = AnaParseData.GetErrorNo();
                string sAction = AnaParseData.GetAction();
                // Replies with any other action belong to other screens sharing the session and
                // are dropped here.
                if (sAction != "145"&&sAction != "137" && sAction != "132" &&sAction != "139" && sAction != "140"
                    && sAction != "144" && sAction != "150" && sAction != "151"
                    && sAction != "146" && sAction != "147" && sAction != "148")
                    return;

                switch (sAction)
                {
                    // For both query replies an empty "title" value is treated as an unknown fund
                    // code: a toast is shown and nothing further is read or sent.
                    case "150":
                    case"151":
                        {
                            strTitle = "title";
                            strMsg = AnaParseData.GetMapValueByKey(strTitle);
                            if (strMsg == null || strMsg.Length < 1)
                            {

                                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoFundStockCode);
                                return;
                            }

                        }
                        break;
                }


                // The error number and message are checked together: a negative number with a
                // non-blank message ends processing here, while a message with a non-negative
                // number is only shown as a toast and the reply is still processed below.
                strErroMsg = AnaParseData.GetErrorMessage();
                // 判断请求错误号
                if (nCount < 0 && !string.IsNullOrWhiteSpace(strErroMsg))
                {
                    SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                    dialog.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                    // A logout error clears the login flag and hands over to OnMenuMsg(3781)
                    // instead of reading any data.
                    if (GarvilixJYAnaParseData.IsLoginOutError(nCount))
                    {
                        CZZSystem.Instance.m_isLoginJY = false;
                        OnMenuMsg(3781);
                        return;
                    }
                    else
                    {
                        //get yue
                        switch (sAction)
                        {
                            case "132":
                                m_pBindData.ReadMoney(AnaParseData);
                                break;
                            case "137":
                                m_pBindData.ReadAbleMoney(AnaParseData, m_pBindData.FundCodeValue);
                                break;
                        }
                    }
                    return;
                }
                if (!string.IsNullOrEmpty(strErroMsg))
                {
                    SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                    dialog.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                }

                strTitle = string.Empty;
                strMsg = string.Empty;
                switch (sAction)
                {
                    // This reply is the first step in modes 4001–4003: after the fund data is
                    // read, a second request is chained for the balance that fits the mode.
                    case "145":
                        m_pBindData.ReadData(AnaParseData);
                        GarvilixReqJyBuild sendReq1 = new GarvilixReqJyBuild((short)2003);
                        // Subscription modes ask for cash via "132"; redemption (4003) asks for
                        // fund holdings via "137" with arguments 0 and 200. Any other mode adds no
                        // query and still sends the empty builder.
                        switch (m_nActionNum)
                        {
                            case 4001:
                            case 4002:
                                sendReq1.GetRequestFundQueryMoney("132");
                                break;
                            case 4003:
                                sendReq1.GetFundQueryFundYuE(0, 200, "137");
                                break;
                        }
                        await this.JySessionMgt.SendDataAsync(sendReq1.m_sRequestData, true);
                        break;
                    // Purchase query reply for modes 4004/4005: the account list is filled, the
                    // first account is preselected, and a "132" cash query follows.
                    case "150":
                        m_pBindData.ReadDataEx(AnaParseData);
                        if (m_pBindData.AccountItems.Count > 0)
                        {
                            this.m_pBindData.AccountSelectIndex = 0;
                        }
                        GarvilixReqJyBuild sendReq2 = new GarvilixReqJyBuild((short)2003);
                        sendReq2.GetRequestFundQueryMoney("132");
                        await this.JySessionMgt.SendDataAsync(sendReq2.m_sRequestData, true);
                        break;
                    case "151":
                        m_pBindData.ReadDataEx(AnaParseData);
                        // The index is reset to -1 first so an empty account list leaves nothing
                        // selected.
                        this.m_pBindData.AccountSelectIndex = -1;
                        if (m_pBindData.AccountItems.Count > 0)
                        {
                            this.m_pBindData.AccountSelectIndex = 0;
                        }
                        break;
                    case "132":
                        m_pBindData.ReadMoney(AnaParseData);
                        break;
                    case "137":
                        m_pBindData.ReadAbleMoney(AnaParseData, m_pBindData.FundCodeValue);
                        break;
                }
            });
        }

        /// <summary>
        /// Auto-query: once the trimmed text reaches exactly six characters, the code is taken and
        /// queried without waiting for a refresh command.
        /// </summary>
        private void OnFundCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox FundCodeTextBox = sender as TextBox;
            if (FundCodeTextBox == null)
                return;

            if (FundCodeTextBox.Text.Trim().Length == 6)
            {
                // Focus moves to the control itself, which takes it away from the text box.
                this.Focus(Windows.UI.Xaml.FocusState.Keyboard);
                this.m_strJJCode = FundCodeTextBox.Text.Trim();
                RequestData();
            }
        }
        /// <summary>
        /// Starts the query chain for the current mode, using m_strJJCode; it is called from the
        /// constructor, from code entry and from the refresh command.
        /// </summary>
        async private void RequestData()
        {
           
            // A blank or wrong-length code, for example "12345", shows a toast and sends nothing.
            if (string.IsNullOrWhiteSpace(m_strJJCode) || m_strJJCode.Trim().Length != 6)
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedFundCode);
                return;
            }
            switch (m_nActionNum)
            {
                case 4001:
                case 4002:
                case 4003:
                    // Init without arguments resets fields before the base-class request; the
                    // follow-up money query comes later from the "145" reply branch.
                    m_pBindData.Init();
                    this.ReqData(4009);
                    break;
                // Both purchase modes share one query tagged "150"; the reply branch in OnRecvData
                // then loads the accounts.
                case 4004:
                case 4005:
                    {
                        m_pBindData.InitEx();
                        GarvilixReqJyBuild sendReq = new GarvilixReqJyBuild((short)2003);
                        sendReq.GetFundQueryBuy(this.m_strJJCode, "150");
                        await this.JySessionMgt.SendDataAsync(sendReq.m_sRequestData, true);
                    }
                    break;
                // Redemption in this mode uses a separate sell query tagged "151", whose reply
                // does not chain a money query.
                case 4006:
                    {
                        m_pBindData.InitEx();
                        GarvilixReqJyBuild sendReq = new GarvilixReqJyBuild((short)2003);
                        sendReq.GetFundQuerySell(this.m_strJJCode, "151");
                        await this.JySessionMgt.SendDataAsync(sendReq.m_sRequestData, true);
                    }
                    break;

            }
        }

        /// <summary>
        /// Menu commands: 3815 confirms the trade for the current mode and 3816 reruns the query;
        /// other IDs only reach the base handler.
        /// </summary>
        async protected override void OnMenuMsg(short nID)
        {
            // The base handler runs first for every ID, including those handled below.
            base.OnMenuMsg(nID);
            // Starts as true, so for a mode outside 4001–4006 the empty builder is still sent when
            // 3815 arrives.
            bool bIsWillSend = true;
            string sZjzh = string.Empty;
            string sAccountType = string.Empty;
            GarvilixReqJyBuild sendReq = new GarvilixReqJyBuild((short)2003);
            switch (nID)
            {
                case 3815: // 确定交易
                    // ConfirmTrade or ConfirmTradeEx returns whether the user agreed and the
                    // inputs passed; false skips both building and sending.
                    switch (m_nActionNum)
                    {
                        case 4001://商品认购
                            bIsWillSend = await m_pBindData.ConfirmTrade(m_nActionNum);
                            if (bIsWillSend)
                            {
                                sendReq.GetFundRGorSG(m_pBindData.FundCodeValue, m_pBindData.FundCompanyValue, m_pBindData.FundDealMoneyValue, "144");
                            }
                            break;
                        case 4002://商品申购
                            bIsWillSend = await m_pBindData.ConfirmTrade(m_nActionNum);
                            if (bIsWillSend)
                            {
                                sendReq.GetFundRGorSG(m_pBindData.FundCodeValue, m_pBindData.FundCompanyValue, m_pBindData.FundDealMoneyValue, "139");
                            }
                            break;
                        case 4003://商品赎回
                            bIsWillSend = await m_pBindData.ConfirmTrade(m_nActionNum);
                            if (bIsWillSend)
                            {
                                sendReq.GetFundRedeem(m_pBindData.FundCodeValue, m_pBindData.FundCompanyValue, m_pBindData.FundDealMoneyValue, "140");
                            }
                            break;
                        // The Ex modes read the account and account type from the row at
                        // AccountSelectIndex, so the account list must already have been loaded by
                        // a "150" or "151" reply.
                        case 4004://认购
                            bIsWillSend = await m_pBindData.ConfirmTradeEx(m_nActionNum);
                            if (bIsWillSend)
                            {
                                sZjzh = this.m_pBindData.AccountItems[this.m_pBindData.AccountSelectIndex].Account;
                                sAccountType = this.m_pBindData.AccountItems[this.m_pBindData.AccountSelectIndex].AccountType;
                                sendReq.GetFundRGorSGEx(m_pBindData.FundCodeValue, sZjzh, sAccountType, m_pBindData.FundNetMoneyValue, m_pBindData.FundDealMoneyValue, "146");
                            }
                            break;
                        case 4005://申购
                            bIsWillSend = await m_pBindData.ConfirmTradeEx(m_nActionNum);
                            if (bIsWillSend)
                            {
                                sZjzh = this.m_pBindData.AccountItems[this.m_pBindData.AccountSelectIndex].Account;
                                sAccountType = this.m_pBindData.AccountItems[this.m_pBindData.AccountSelectIndex].AccountType;
                                // Purchase passes an empty string where subscription passes
                                // FundNetMoneyValue; the other arguments are the same.
                                sendReq.GetFundRGorSGEx(m_pBindData.FundCodeValue, sZjzh, sAccountType, "", m_pBindData.FundDealMoneyValue, "147");
                            }
                            break;
                        case 4006://赎回
                            bIsWillSend = await m_pBindData.ConfirmTradeEx(m_nActionNum);
                            if (bIsWillSend)
                            {
                                sZjzh = this.m_pBindData.AccountItems[this.m_pBindData.AccountSelectIndex].Account;
                                sAccountType = this.m_pBindData.AccountItems[this.m_pBindData.AccountSelectIndex].AccountType;
                                sendReq.GetFundRedeemEx(m_pBindData.FundCodeValue, sZjzh, sAccountType, m_pBindData.FundDealMoneyValue, "148");
                            }
                            break;
                    }

                    // One send point for all modes, reached only when confirmation succeeded.
                    if (bIsWillSend)
                    {
                        await this.JySessionMgt.SendDataAsync(sendReq.m_sRequestData, true);
                    }
                    break;
                // Refresh repeats the same query chain as entering the code.
                case 3816: // 刷新
                    RequestData();
                    break;
            }
        }

        /// <summary>
        /// Account changes matter only for redemption mode 4006, where the available amount shown
        /// is the selected account's Vol.
        /// </summary>
        private void OnAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox pAccountCombox = (ComboBox)sender;
                if (pAccountCombox.SelectedItem == null)
                {
                    return;
                }

                // Other modes ignore the selection change.
                switch (m_nActionNum)
                {
                    case 4006:
                        {
                            // The value is read through AccountSelectIndex, not the sender's
                            // SelectedItem, so it relies on the binding having already updated the
                            // index.
                            this.m_pBindData.FundAbleMoneyValue = m_pBindData.AccountItems[m_pBindData.AccountSelectIndex].Vol;
                        }
                        break;
                }
            }
            catch
            {
            }
        }

    }
}
