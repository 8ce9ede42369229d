/*
 * Runs a login dialog for stock, margin or futures trading accounts, with the product chosen by
 * the login type passed to the constructor. On construction it binds a LoginJYItem, listens for
 * replies on the shared JySessionMgt and sends an account-list query, whose reply fills the
 * account picker. Login takes the picked account and the typed passwords, builds a request for the
 * current product and security mode, and sends it on the same session. OnRecvData routes each
 * reply by its action code. A login reply updates the global CZZSystem state and raises Closed,
 * and a delete reply triggers a fresh account query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.UI.Pages.Base;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Help;
using Windows.UI.Popups;
using Windows.UI.Core;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.UI.Controls
{
    public sealed partial class GarvilixJyLoginDialog : GarvilixJyBasePage
    {
        /// <summary>
        /// Raised in two cases: with PopupEmpty when the user goes back, or with the stored Action
        /// and ActionState after a successful login, so the opener can carry on with whatever
        /// needed the login.
        /// </summary>
        public event AsyncPopupEventHandler Closed;
        /// <summary>
        /// Account that the next login or delete acts on. A picker selection sets it, and Login
        /// replaces it at its start with the account resolved from the picker text.
        /// </summary>
        private GarvilixZjAccountInfo m_pCurZjAccountInfo = new GarvilixZjAccountInfo();
        //当前绑定数据
        private LoginJYItem m_pBindData = new LoginJYItem();
        /// <summary>
        /// Action and ActionState are not read here. They are only handed back in the Closed
        /// arguments after a successful login.
        /// </summary>
        private Int32 Action;
        private Object ActionState;
        /// <summary>
        /// Login type, compared against MsgA_StockJy, MsgA_RzrqJy and MsgA_FutureJy to pick the
        /// request builder and the account slot. It is stored as Int32 and cast back to Int16 for
        /// DealAccount.
        /// </summary>
        private Int32 m_nCurPageType;

        public GarvilixJyLoginDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// nLoginActionNum selects the product. The order matters: the bind data is initialised for
        /// that product before it becomes the DataContext, and the reply handler is subscribed
        /// before RequstAccount sends the query, so the handler is already attached when the
        /// account list comes back.
        /// </summary>
        public GarvilixJyLoginDialog(Int16 nLoginActionNum, Int32 action, Object actionstate)
            : this()
        {
            Action = action;
            ActionState = actionstate;
            
            //设置外部区域边界
            Rect rect = Window.Current.Bounds;
            // Sizes the root panel to the whole window so that the dialog covers the page it opens
            // over.
            this.RootPanel.Width = rect.Width;
            this.RootPanel.Height = rect.Height;

            m_nCurPageType = nLoginActionNum;
            m_pBindData.Init(nLoginActionNum);
            this.DataContext = m_pBindData;
            this.JySessionMgt.DataRecieved += OnRecvData;
            this.RequstAccount();
        }
        #region Base event
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            
        }

        protected override void SaveState(Dictionary<String, Object> pageState)
        {
           
        }

        /// <summary>
        /// Detaches from the session first, so later replies no longer reach this dialog. It then
        /// reports PopupEmpty, which gives the opener no action to resume.
        /// </summary>
        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            this.JySessionMgt.DataRecieved -= OnRecvData;
            // 触发返回到前一页面的请求
            if (this.Closed != null)
            {
                this.Closed(this, AsyncPopupEventArgs.PopupEmpty);
            }
        }

        /// <summary>
        /// Also detaches on Unloaded, so a dialog removed without GoBack stops reacting to session
        /// replies.
        /// </summary>
        private void OnLoginUnloaded(object sender, RoutedEventArgs e)
        {
            this.JySessionMgt.DataRecieved -= OnRecvData;
        }
        #endregion

        //增加账户
        private void OnAddAccountBtn_Click(object sender, RoutedEventArgs e)
        {
            // The second argument, 1202, is the same value that OnMenuMsg handles by re-querying
            // the account list.
            this.m_pPopupContainer.PopupClosed += OnPopupClose;
            this.m_pPopupContainer.OpenAsync((Int16)1302, 1202, (Int16)1301);

        }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Login();
        }
        #region Page function
        //检测输入
        private async Task<Boolean> CheckInput()
        {
            // Rejects the input when there is no account, the account or password is empty, or the
            // account needs a communication password and that box is empty. It shows a toast and
            // returns false, and Login then sends nothing.
            if (this.m_pCurZjAccountInfo == null || this.m_pCurZjAccountInfo.Account == "" || this.UserPassword.Text == "" ||
                (this.m_pCurZjAccountInfo.IsNeedComPwd && this.UserCommPassword.Text == ""))
            {
                SelberelToastMessageDialog tmd = new SelberelToastMessageDialog();
                tmd.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullUserPsw);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the fallback account used by Login, filled from the cell index and account type
        /// stored on CZZSystem.
        /// </summary>
        private GarvilixZjAccountInfo GetDefaultAccountInfo(Int32 loginType = GarvilixMenuMsg.MsgA_StockJy)
        {
            GarvilixZjAccountInfo zjAccountInfo = new GarvilixZjAccountInfo();
            zjAccountInfo.CellIndex = CZZSystem.Instance.m_JyYybCode;
            zjAccountInfo.AccountType = CZZSystem.Instance.m_JyAccountType;
            return zjAccountInfo;
        }
        
        //登录
        private async void Login()
        {
            // Resolves the account from the picker's typed text, with the CZZSystem-based defaults
            // as the fallback, and overwrites any earlier picker selection.
            m_pCurZjAccountInfo = m_pBindData.Accounts.GetCurZjAccountInfo(LoginAccountPickerBox.Text, GetDefaultAccountInfo(m_nCurPageType));
            //检害输入
            var bCheck = await CheckInput();
            if (!bCheck)
            {
                return;
            }

            // The same cell index and account type are read again inside every branch below. The
            // branches differ only in the builder, the security mode number and the action code.
            String sYingWuBu = m_pCurZjAccountInfo.CellIndex;
            GarvilixReqJyBuild reqJyBuild = new GarvilixReqJyBuild(GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
            GarvilixReqMarginBuild reqMarginBuild = new GarvilixReqMarginBuild();
            GarvilixReqFutureBuild reqFutureBuild = new GarvilixReqFutureBuild();
            String aAccountType = String.Empty;
            SafeTypeIndex aSafeType;
            // Falls back to SafeTypeIndex.none whenever the selection cannot be indexed. For
            // example, with two SafeTypeData entries and a SelectIndex of 2 or -1, the none value
            // sends the request through the default branch.
            if (this.m_pBindData == null || this.m_pBindData.SafeTypeData == null ||
                this.m_pBindData.SafeTypeData.Count < 1 ||
                this.m_pBindData.SafeTypeSelectIndex < 0 ||
                this.m_pBindData.SafeTypeSelectIndex >= this.m_pBindData.SafeTypeData.Count)
            {
                aSafeType = SafeTypeIndex.none;
            }
            else
            {
                aSafeType = (this.m_pBindData.SafeTypeData[this.m_pBindData.SafeTypeSelectIndex]).Index;
            }
            // Mode numbers passed to the builders: password sends 0, soft keyboard and certificate
            // send 1, and verification code and the default send 2. Action codes: futures uses
            // "101", margin "104" and stock "100", and OnRecvData matches its replies on these
            // codes.
            switch (aSafeType)
            {
                case SafeTypeIndex.password:
                    switch (m_nCurPageType)
                    {
                        //期货
                        case GarvilixMenuMsg.MsgA_FutureJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            // The futures request carries the account type, account, cell index
                            // and both passwords, and is sent as raw bytes on the shared session.
                            reqFutureBuild.GetLoginFuture(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 0, "101", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqFutureBuild.m_sRequestData);
                            break;
                        //融资融券
                        case GarvilixMenuMsg.MsgA_RzrqJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            // The margin request does not take aAccountType. It passes the fixed
                            // type "RZRQZJACCOUNT" with action "104", which matches the type
                            // SaveSingleAccountInfo records for margin logins.
                            reqMarginBuild.GetLoginMargin(m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 0, "RZRQZJACCOUNT", "104", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData);
                            break;
                        //证券
                        case GarvilixMenuMsg.MsgA_StockJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqJyBuild.GetLoginJy(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 0, "100", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);
                            break;
                    };
                    break;
                case SafeTypeIndex.verificationCode:
                    //验证码
                    if (UserCommPassword.Text != this.TBVerifyCode.Text) 
                    {
                        SelberelToastMessageDialog tmd = new SelberelToastMessageDialog();
                        tmd.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullVerifyMsg);
                        break;
                    }
                    switch (m_nCurPageType)
                    {
                        //期货
                        case GarvilixMenuMsg.MsgA_FutureJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            // Same builders as the password branch, with mode 2 for the
                            // verification-code login.
                            reqFutureBuild.GetLoginFuture(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 2, "101", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqFutureBuild.m_sRequestData);
                            break;
                        //融资融券
                        case GarvilixMenuMsg.MsgA_RzrqJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqMarginBuild.GetLoginMargin(m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 2, "RZRQZJACCOUNT", "104", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData);
                            break;
                        //证券
                        case GarvilixMenuMsg.MsgA_StockJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqJyBuild.GetLoginJy(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 2, "100", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);
                            break;
                    };
                    break;
                // Soft-keyboard logins use mode 1 for every product.
                case SafeTypeIndex.softKeyborad:
                    switch (m_nCurPageType)
                    {
                        //期货
                        case GarvilixMenuMsg.MsgA_FutureJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqFutureBuild.GetLoginFuture(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 1, "101", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqFutureBuild.m_sRequestData);
                            break;
                        //融资融券
                        case GarvilixMenuMsg.MsgA_RzrqJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqMarginBuild.GetLoginMargin(m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 1, "RZRQZJACCOUNT", "104", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData);
                            break;
                        //证券
                        case GarvilixMenuMsg.MsgA_StockJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            // Only the stock soft-keyboard path empties the communication password
                            // box before building. Its request therefore carries an empty
                            // communication password, while futures and margin send whatever was
                            // typed.
                            this.UserCommPassword.Text = String.Empty;
                            reqJyBuild.GetLoginJy(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 1, "100", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);
                            break;
                    };
                    break;
                // Certificate logins build the same requests as soft-keyboard logins, mode 1
                // included, except that the communication password box is not cleared.
                case SafeTypeIndex.instanceCertificate:
                    switch (m_nCurPageType)
                    {
                        //期货
                        case GarvilixMenuMsg.MsgA_FutureJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqFutureBuild.GetLoginFuture(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 1, "101", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqFutureBuild.m_sRequestData);
                            break;
                        //融资融券
                        case GarvilixMenuMsg.MsgA_RzrqJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqMarginBuild.GetLoginMargin(m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 1, "RZRQZJACCOUNT", "104", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData);
                            break;
                        //证券
                        case GarvilixMenuMsg.MsgA_StockJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqJyBuild.GetLoginJy(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 1, "100", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);
                            break;
                    };
                    break;
                // Reached for SafeTypeIndex.none, including the out-of-range fallback above. It
                // sends mode 2 like the verification-code branch but does not compare any code.
                default:
                    switch (m_nCurPageType)
                    {
                        //期货
                        case GarvilixMenuMsg.MsgA_FutureJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqFutureBuild.GetLoginFuture(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 2, "101", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqFutureBuild.m_sRequestData);
                            break;
                        //融资融券
                        case GarvilixMenuMsg.MsgA_RzrqJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqMarginBuild.GetLoginMargin(m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 2, "RZRQZJACCOUNT", "104", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqMarginBuild.m_sRequestData);
                            break;
                        //证券
                        case GarvilixMenuMsg.MsgA_StockJy:
                            sYingWuBu = m_pCurZjAccountInfo.CellIndex;
                            aAccountType = m_pCurZjAccountInfo.AccountType;
                            reqJyBuild.GetLoginJy(aAccountType, m_pCurZjAccountInfo.Account, sYingWuBu, this.UserPassword.Text, this.UserCommPassword.Text, 2, "100", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
                            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);
                            break;
                    };
                    break;
            };
        }
        //请求交易上网账户密码
        private async void RequstAccount()
        {
            GarvilixReqJyBuild reqJyBuild = new GarvilixReqJyBuild(GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
            reqJyBuild.GetQueryAccount("207", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);
        }


        //接收数据
        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // All reply handling runs on the page's dispatcher, so the toasts, the bind data and
            // the Closed handlers run on the UI thread.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                try
                {
                    GarvilixJYAnaParseData pParseData = e.AnaParseData;
                    Int32 nError = pParseData.GetErrorNo();
                    String pAction = pParseData.GetAction();

                    String error = pParseData.GetErrorMessage();
                    // Replies with any other action code are ignored by this dialog.
                    if (pAction == "207" || pAction == "100" || pAction == "209" || pAction == "104" || pAction == "101")
                    {
                        // A non-positive error number with a non-empty message shows that message.
                        // Both checks are on the same string, so an empty or null message shows
                        // nothing.
                        if (nError <= 0 && error != String.Empty && String.IsNullOrEmpty(error) == false)
                        {
                            SelberelToastMessageDialog tmd = new SelberelToastMessageDialog();
                            tmd.Show(GarvilixErroMessage.NullPhoneTitle, error);
                        }

                        // Any non-positive error number clears m_isLoginJY and stops here, even
                        // for the "207" query or a "209" delete. For example, nError 0 with the
                        // message "x" shows "x" and then returns without touching the account
                        // list.
                        if (nError <= 0)
                        {
                            CZZSystem.Instance.m_isLoginJY = false;
                            return;
                        }

                        //提示登录回显
                        String strLogin = pParseData.GetMapValueByKey("loginecho");
                        if (String.IsNullOrEmpty(strLogin) == false)
                        {
                            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                            {
                                //提示登录回显
                                SelberelToastMessageDialog tmd = new SelberelToastMessageDialog();
                                tmd.Show(GarvilixErroMessage.NullPhoneTitle, strLogin);
                            });

                        }
                        //提示异常信息
                        String strYlxx = pParseData.GetMapValueByKey("ylxx");
                        if (String.IsNullOrEmpty(strYlxx) == false)
                        {
                            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                            {
                                SelberelToastMessageDialog tmd = new SelberelToastMessageDialog();
                                tmd.Show(GarvilixErroMessage.NullPhoneTitle, strYlxx);
                            });
                        }

                        switch (pAction)
                        {
                            //证券登录
                            case "100":
                                // Stock login success: the current account is recorded, the reply
                                // is saved for bank transfers, and the login flag and user code
                                // are set. UpdateJYAccount is awaited before Closed is raised, so
                                // listeners see the updated state.
                                CZZSystem.Instance.m_CurJyAccount = m_pCurZjAccountInfo.Account;
                                SaveSingleAccountInfo(pParseData, GarvilixMenuMsg.MsgA_StockJy);
                                CZZSystem.Instance.m_JyAccount = m_pCurZjAccountInfo.Account;
                                
                                CZZSystem.Instance.m_isLoginJY = true;
                                CZZSystem.Instance.m_UserCode = pParseData.GetMapValueByKey("usercode");
                                await CZZSystem.UpdateJYAccount(GarvilixMenuMsg.MsgA_StockJy);
                                
                                // The arguments are built before dispatching, so the closure
                                // captures the stored Action and ActionState.
                                AsyncPopupEventArgs args = new AsyncPopupEventArgs(this.Action, this.ActionState);
                                await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    if (this.Closed != null)
                                    {
                                        this.Closed(this, args);
                                    }
                                });
                                
                                break;
                            //查询账户
                            case "207":
                                // The account-list reply is applied to the bound Accounts view
                                // model on the picker's dispatcher. DealAccount then selects which
                                // account the picker shows.
                                var awaitDispatch = this.LoginAccountPickerBox.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    GarvilixZjAccountInfoViewModel accounts = m_pBindData.Accounts;
                                    DealAccount(ref accounts, pParseData, (Int16)m_nCurPageType);
                                });
                                break;
                            //删除账户后重新请求
                            case "209":
                                // A successful delete re-queries the list, so the picker drops the
                                // removed account when the "207" reply arrives.
                                this.RequstAccount();
                                break;
                            //融资融券登录
                            case "104":
                                // Margin login success follows the same order as the stock case
                                // but sets m_isLoginRZRQ, and it does not set the user code.
                                CZZSystem.Instance.m_RZRQJyAccount = m_pCurZjAccountInfo.Account;
                                SaveSingleAccountInfo(pParseData, GarvilixMenuMsg.MsgA_RzrqJy);
                                CZZSystem.Instance.m_RZRQJyAccount = m_pCurZjAccountInfo.Account;
                                
                                CZZSystem.Instance.m_isLoginRZRQ = true;

                                await CZZSystem.UpdateJYAccount(GarvilixMenuMsg.MsgA_RzrqJy);
                               
                                AsyncPopupEventArgs pArgs = new AsyncPopupEventArgs(this.Action, this.ActionState);
                                await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    if (this.Closed != null)
                                    {
                                        this.Closed(this, pArgs);
                                    }
                                });
                                
                                break;
                            //期货登录
                            case "101":
                                // Futures login success also stores the account's cell index in
                                // m_FutureYybCode before updating the account and closing.
                                CZZSystem.Instance.m_FutureJyAccount = m_pCurZjAccountInfo.Account;
                                SaveSingleAccountInfo(pParseData, GarvilixMenuMsg.MsgA_FutureJy);
                                CZZSystem.Instance.m_isLoginFuture = true;
                                CZZSystem.Instance.m_FutureYybCode = m_pCurZjAccountInfo.CellIndex;
                                await CZZSystem.UpdateJYAccount(GarvilixMenuMsg.MsgA_FutureJy);
                                AsyncPopupEventArgs pargs = new AsyncPopupEventArgs(this.Action, this.ActionState);
                                await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    if (this.Closed != null)
                                    {
                                        this.Closed(this, pargs);
                                    }
                                });
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while handling a reply is only logged by its message. The
                    // dialog stays open and the state set before the failure is kept.
                    GarvilixLog.Write(ex.Message);
                }
            });

        }
        /// <summary>
        /// Records the last-used account in the CZZSystem slot for the login type. Any type other
        /// than futures or margin writes to the stock slot.
        /// </summary>
        private void SetLastAccount(String loginAccount, Int16 loginType)
        {
            switch (loginType)
            {
                case GarvilixMenuMsg.MsgA_FutureJy:
                    CZZSystem.Instance.m_FutureJyAccount = loginAccount;
                    break;
                case GarvilixMenuMsg.MsgA_RzrqJy:
                    CZZSystem.Instance.m_RZRQJyAccount = loginAccount;
                    break;
                default:
                    CZZSystem.Instance.m_JyAccount = loginAccount;
                    break;
            }
        }

        /// <summary>
        /// Reads the slot that SetLastAccount writes, using the same mapping, where any other type
        /// falls to the stock account.
        /// </summary>
        private String GetAccount(Int16 loginType)
        {
            String sAccount = String.Empty;
            switch (loginType)
            {
                case GarvilixMenuMsg.MsgA_FutureJy:
                    sAccount = CZZSystem.Instance.m_FutureJyAccount;
                    break;
                case GarvilixMenuMsg.MsgA_RzrqJy:
                    sAccount = CZZSystem.Instance.m_RZRQJyAccount;
                    break;
                default:
                    sAccount = CZZSystem.Instance.m_JyAccount;
                    break;
            }
            return sAccount;
        }

        /// <summary>
        /// Chooses the current account after a query reply. If no last account is stored, the first
        /// item becomes current and is recorded. Otherwise the item with the matching account
        /// becomes current, and if none matches, the first item is chosen and recorded. For
        /// example, with stored "A2" and items [A1, A2], A2 is selected; with stored "A9", A1 is
        /// selected and saved as the last account.
        /// </summary>
        private void DealAccount(ref GarvilixZjAccountInfoViewModel pZjAccountInfoViewModel, GarvilixJYAnaParseData pParseData, Int16 loginType)
        {
            List<String[]> aRowData = pParseData.GetGridValue();
            if (aRowData != null && aRowData.Count > 0)
            {
                // Rows are read only when the reply has any, so an empty grid leaves the existing
                // items in place.
                pZjAccountInfoViewModel.ReadData(aRowData);
            }
            // With no items there is nothing to select, and the stored last account is left
            // unchanged.
            if (pZjAccountInfoViewModel.Items.Count < 1)
            {
                return;
            }

            String sAccount = GetAccount(loginType);
            if (String.IsNullOrEmpty(sAccount))//说明首次登录
            {
                SetLastAccount(pZjAccountInfoViewModel.Items[0].Account, loginType);
                pZjAccountInfoViewModel.CurAccountInfo = pZjAccountInfoViewModel.Items[0];
            }
            else
            {
                Int32 index = 0;
                Boolean bFlag = false;
                foreach (GarvilixZjAccountInfo item in pZjAccountInfoViewModel.Items)
                {
                    if (sAccount == item.Account)
                    {
                        pZjAccountInfoViewModel.CurAccountInfo = item;
                        bFlag = true;
                        break;
                    }
                    index++;
                }
                if (!bFlag)
                {
                    SetLastAccount(pZjAccountInfoViewModel.Items[0].Account, loginType);
                    pZjAccountInfoViewModel.CurAccountInfo = pZjAccountInfoViewModel.Items[0];//更新为第一个值
                }
            }
        }

        /// <summary>
        /// Saves the login reply into the bank-transfer helper for this login type. The helper also
        /// gets the account used for this login, so transfers later run against the account that
        /// just logged in.
        /// </summary>
        private void SaveSingleAccountInfo(GarvilixJYAnaParseData pAnaParseData, Int32 loginType)
        {
            ZZCardBankTrans pCardBankTrans = ZZCardBankTrans.GetInstance(loginType);
            pCardBankTrans.SaveAccountInfo(pAnaParseData);
            // 银证转账用当前登录的资金账号；融资融券登录时账号类别固定为 RZRQZJACCOUNT
            pCardBankTrans.CurLoginAccount = m_pCurZjAccountInfo.Account;
            pCardBankTrans.CurLoginAccountType = (loginType == GarvilixMenuMsg.MsgA_RzrqJy) ? "RZRQZJACCOUNT" : m_pCurZjAccountInfo.AccountType;
        }

        //账户框编辑响应
        private void LoginAccountPickerBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared, and m_pCurZjAccountInfo then
            // becomes null.
            m_pCurZjAccountInfo = e.AddedItems.FirstOrDefault() as GarvilixZjAccountInfo;
        }

        /// <summary>
        /// 1202 re-queries the account list. Every other action goes to the base page.
        /// </summary>
        protected override void OnMenuMsg(int action, object lParam = null)
        {
            switch (action)
            {
                case 1202:
                    this.RequstAccount();
                    break;
                default:
                    base.OnMenuMsg(action, lParam);
                    break;
            }
        }

        //删除账户
        private async void DelAccountBtn_Click(object sender, RoutedEventArgs e)
        {
            // Deletion needs at least one listed account and a current selection in the view
            // model, otherwise a toast asks for a trading account.
            if (this.m_pBindData.Accounts.Items.Count < 1 || this.m_pBindData.Accounts.CurAccountInfo == null)
            {
                SelberelToastMessageDialog tmd = new SelberelToastMessageDialog();
                tmd.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedJYAccount);
                return;
            }
            
            // The confirmation text shows the account and its cell name joined by "--".
            String aStrTitle = m_pCurZjAccountInfo.Account + "--" + m_pCurZjAccountInfo.CellName;
            var messageDialog = new MessageDialog("你确定要删除" + aStrTitle + "账号吗?", GarvilixErroMessage.NullPhoneTitle);
            messageDialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
            messageDialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
            // Yes is the default command and No is the cancel command, so dismissing the dialog
            // returns the No command and deletion stops.
            messageDialog.DefaultCommandIndex = 0;
            messageDialog.CancelCommandIndex = 1;
            var command = await messageDialog.ShowAsync();
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return;
            }
            
            GarvilixReqJyBuild reqJyBuild = new GarvilixReqJyBuild(GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
            // Sends the "209" delete for the current account's type, account and cell index. The
            // reply handler then re-queries the account list.
            reqJyBuild.GetDeleteAccount(m_pCurZjAccountInfo.AccountType, m_pCurZjAccountInfo.Account, m_pCurZjAccountInfo.CellIndex, "209", GarvilixWTStruct.TZTREQ_MS_2003_JYTYPE);
            await this.JySessionMgt.SendDataAsync(reqJyBuild.m_sRequestData);

        }
        #endregion
    }
}
