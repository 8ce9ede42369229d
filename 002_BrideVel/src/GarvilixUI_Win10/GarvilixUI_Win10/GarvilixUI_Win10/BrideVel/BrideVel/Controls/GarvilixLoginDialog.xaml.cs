/*
 * Presents a full-window page that sends a login or registration request for the entered user text
 * and reports the outcome through the Closed event. Each button checks the text, subscribes
 * OnRecvData to the session manager's DataRecieved event, gives LoginMgt this page's dispatcher
 * and then sends a request built with code 2003, so the handler is attached before any reply
 * arrives. OnRecvData detaches itself and, on the UI dispatcher, passes the reply to LoginMgt
 * before raising Closed with the stored Action and ActionState. OnRecvDataAsync handles register
 * and login replies, reading and writing the shared CZZSystem.Instance state such as the current
 * and previous user codes.
 */
using System;
using Windows.UI;
using Windows.Foundation;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.StockData;

using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.UI.ViewManagement;
using ALNOVIK.Garvilix.UI.Common; 
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.MS.Req;
using NotificationsExtensions;
namespace ALNOVIK.Garvilix.UI.Controls
{
    public sealed partial class GarvilixLoginDialog : LayoutAwarePage
    {
        /// <summary>
        /// Raised with the stored Action and ActionState after a reply is handled, or with empty
        /// args when the user goes back.
        /// </summary>
        public event AsyncPopupEventHandler Closed;
        /// <summary>
        /// Caller-supplied values that are only passed back in the Closed event args; they stay 0
        /// and null with the parameterless constructor.
        /// </summary>
        int Action = 0;
        object ActionState = null;
        public GarvilixLoginDialog()
        {
            this.InitializeComponent();

            // Sizes the root panel to the current window bounds so the page covers the whole
            // window.
            Rect rect = Window.Current.Bounds;
            RootPanel.Width = rect.Width;
            RootPanel.Height = rect.Height;
        }
        public GarvilixLoginDialog(int action, object actionstate)
        {
            // Stores the caller's action and state before building the UI; the window sizing
            // matches the parameterless constructor.
            Action = action;
            ActionState = actionstate;
            this.InitializeComponent();

            Rect rect = Window.Current.Bounds;
            RootPanel.Width = rect.Width;
            RootPanel.Height = rect.Height;
        }
        /// <summary>当此页将要在 Frame 中显示时调用。</summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
        }
        /// <summary>在此页将要从 Frame 中移除时调用。</summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Detaches the reply handler so a reply that arrives after the page leaves the frame
            // is not handled here.
            GarvilixJySessionMgt.Instance.DataRecieved -= this.OnRecvData;
        }
        /// <summary>
        /// Rejects a null, empty or whitespace user text with a toast and returns false. When
        /// bNeedRecordNum is true, the previous m_Code is kept in m_latestCode before the typed
        /// text replaces it; the success path later compares the two to detect an account switch.
        /// </summary>
        async Task<bool> CheckUserName(Boolean bNeedRecordNum)
        {
            bool bRet = true;
            SelberelToastMessageDialog dlgM;
            if (String.IsNullOrWhiteSpace(UserName.Text))
            {
                dlgM = new NotificationsExtensions.SelberelToastMessageDialog();
                dlgM.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullPhoneMsg);
                return false;
            }
            if (bNeedRecordNum)
            {
                CZZSystem.Instance.m_latestCode = CZZSystem.Instance.m_Code;
                CZZSystem.Instance.m_Code = UserName.Text;
            }
            return bRet;
        }
        private async void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            if (await CheckUserName(true))
            {
                // Subscribes before sending so the reply cannot arrive with no handler attached;
                // OnRecvData removes the subscription after one reply.
                GarvilixJySessionMgt.Instance.DataRecieved += this.OnRecvData;
                GarvilixReqJyBuild req = new GarvilixReqJyBuild(2003);
                // The "10000" value matches the action that OnRecvDataAsync treats as a login
                // reply.
                GarvilixJySendCashe sendcashe = req.GetLogin(CZZSystem.Instance.m_UpdateVer, "1", "10000", 2003);
                // Set before sending so the dispatcher is already in place when the reply comes
                // back.
                LoginMgt.Instane.DisPatcher = this.Dispatcher;
                await GarvilixJySessionMgt.Instance.SendDataAsync(sendcashe);
            }
        }
        // Summary:
        //      The base screen back key metho.
        // Parameter:
        //      sender.
        //      e.
        // Return:
        //      N/A.
        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            // Going back closes the dialog with empty args, so the caller's Action and ActionState
            // are not passed back.
            if (Closed != null)
            {
                AsyncPopupEventArgs popupArgs = AsyncPopupEventArgs.PopupEmpty;
                Closed(this, popupArgs);
            }
        }
        private async void RegistBtn_Click(object sender, RoutedEventArgs e)
        {
            // Passes false, so registering leaves m_Code and m_latestCode unchanged.
            if (await CheckUserName(false))
            {
                GarvilixJySessionMgt.Instance.DataRecieved += this.OnRecvData;
                GarvilixReqJyBuild req = new GarvilixReqJyBuild(2003);
                // The "206" value matches the register branch of OnRecvDataAsync.
                GarvilixJySendCashe sendcashe = req.GetRegister(CZZSystem.Instance.m_UpdateVer, "1", "206", 2003);
                LoginMgt.Instane.DisPatcher = this.Dispatcher;
                await GarvilixJySessionMgt.Instance.SendDataAsync(sendcashe);
            }
        }

        /// <summary>
        /// Returns the id of the button the user picks in ShowUpdate.
        /// </summary>
        static async Task<int> ShowUpdateAsync(CoreDispatcher dispatcher, string msg, int erroNo, string updateUri)
        {
            return await ShowUpdate(msg, erroNo, updateUri);
        }

        /// <summary>
        /// Builds a message dialog whose button ids encode the choice, and returns the picked id as
        /// an int. For example, errors 203007 or -203007 give Yes=0 and No=1, and -203009 gives
        /// Yes=0 and No=-1. Any other error shows a single OK button with id 1 for zero or positive
        /// numbers (such as 0) and id 2 for negative ones (such as -5).
        /// </summary>
        static async Task<int> ShowUpdate(string msg, int nErrNo, string updateUri)
        {
            MessageDialog dialog = new MessageDialog(msg, GarvilixErroMessage.NullPhoneTitle);
            if (nErrNo == -203007 || nErrNo == 203007)
            {
                dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName, null, 0));
                dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName, null, 1));
            }
            else if (nErrNo == -203009)
            {
                dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName, null, 0));
                dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName, null, -1));
            }
            else
            {
                if (nErrNo >= 0)
                {
                    dialog.Commands.Add(new UICommand(GarvilixErroMessage.OkButtonName, null, 1));
                }
                else
                {
                    dialog.Commands.Add(new UICommand(GarvilixErroMessage.OkButtonName, null, 2));
                }
            }

            // The command id is the object passed as the third UICommand argument, so
            // Convert.ToInt32 recovers the int set above.
            IUICommand commd = await dialog.ShowAsync();
            return Convert.ToInt32(commd.Id);
        }
        public void ClearLocalUserStock()
        {
        }
        /// <summary>更新本地用户的信息</summary>
        protected async Task UpDateUserInfo()
        {
            await CZZSystem.UpdateUserInfo();
        }
        public void UpdateServerList()
        {
        }

        /// <summary>返回消息的回调</summary>
        protected async Task OnRecvDataAsync(Object sender, AsyncJySessionEventArgs e)
        {
            // Reads the reply's Action value and handles only the register ("206") and login
            // ("10000") actions; replies with any other action are ignored.
            GarvilixJYAnaParseData parse = e.AnaParseData;
            //用户登陆回调
            int errorno = 0;
            string loginAction = "10000";
            string action = parse.GetMapValueByKey("Action");
            //注册
            if (GarvilixApplyLoginAction.CompareAction(action, "206"))
            {
                // A register reply only shows the server's error message as a toast and stops,
                // with no state changes.
                errorno = parse.GetErrorNo();
                string message = "";
                message = parse.GetErrorMessage();
                SelberelToastMessageDialog dlgM = new NotificationsExtensions.SelberelToastMessageDialog();
                dlgM.Show(GarvilixErroMessage.NullPhoneTitle, message);
                return;
            }
            //走的登陆的任务路线
            if (GarvilixApplyLoginAction.CompareAction(action, loginAction))
            {
                errorno = parse.GetErrorNo();
                string message = "";
                message = parse.GetErrorMessage();
                string sUpdateUrl = parse.GetMapValueByKey("updateurl");
                int nPassFlag = 0;
                int nFromFlag = 0;
                // Each flag defaults to 0 when its key is absent; int.Parse throws on text that is
                // not a whole number.
                if (parse.IsContainKey("passflag"))
                {
                    nPassFlag = int.Parse(parse.GetMapValueByKey("passflag"));
                }
                if (parse.IsContainKey("fromflag"))
                {
                    nFromFlag = int.Parse(parse.GetMapValueByKey("fromflag"));
                }
                // The picked button id drives the switch below. For example, error 0 gives OK with
                // id 1, which marks an outside phone and then continues into the success path.
                int result = await GarvilixLoginDialog.ShowUpdateAsync(this.Dispatcher, message, errorno, sUpdateUrl);
                switch (result)
                {
                    // Id 1 sets IsOutSidePhone and then jumps into the default success path with
                    // goto.
                    case 1:
                        CZZSystem.Instance.IsOutSidePhone = true;
                        //设置为外地手机
                        goto default;
                    // Id 0, the Yes button for the 203007 and -203009 errors, leaves all state
                    // unchanged.
                    case 0:
                        //退出
                        break;
                    // Ids -1 and 2 reset the user code to "default" and clear IsOutSidePhone
                    // without running the success path.
                    case -1:
                        //设置为默认 本地手机
                        CZZSystem.Instance.m_Code = "default";
                        CZZSystem.Instance.IsOutSidePhone = false;
                        break;
                    case 2:
                        CZZSystem.Instance.m_Code = "default";
                        CZZSystem.Instance.IsOutSidePhone = false;
                        break;
                    // In the success path, the password and update URL overwrite the stored values
                    // only when they are non-empty.
                    default:
                        // 登录成功
                        string password = parse.GetMapValueByKey("PassWord");
                        if (!string.IsNullOrEmpty(password))
                            CZZSystem.Instance.UserPhonePassWord = password;
                        if (!string.IsNullOrEmpty(sUpdateUrl))
                            CZZSystem.Instance.m_sUpdateUrl = sUpdateUrl;
                        //解析服务器列表
                        CZZSystem.Instance.m_serverList.Clear();
                        // Rebuilds the server list from '&'-separated text and drops empty parts,
                        // so "a&&b" yields two entries.
                        string[] aServerList = parse.GetMapValueByKey("server").Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                        CZZSystem.Instance.m_serverList.AddRange(aServerList);

                        //切换帐户清除本地数据.
                        if (CZZSystem.Instance.m_Code != CZZSystem.Instance.m_latestCode)
                        {
                            // Runs only when the current code differs from the one recorded before
                            // the last login click.
                            this.ClearLocalUserStock();
                        }


                        // 记录登录状态
                        if (CZZSystem.Instance.CheckUserCode(CZZSystem.Instance.m_Code))
                        {
                            // When the user code fails CheckUserCode, the method returns without
                            // calling UpdateServerList or raising Closed.
                            await this.UpDateUserInfo();
                        }
                        else
                        {
                            return;
                        }
                        //记录服务器地址
                        this.UpdateServerList();

                        // Closes with the caller's Action and ActionState.
                        AsyncPopupEventArgs popupArgs = new AsyncPopupEventArgs(Action, ActionState);
                        if (Closed != null)
                        {
                            Closed(this, popupArgs);
                        }
                        break;
                }

            }
        }

        /// <summary>返回消息的回调</summary>
        protected async void OnRecvData(Object sender, AsyncJySessionEventArgs e)
        {
            // Detaches first so that only one reply reaches this dialog per send.
            GarvilixJySessionMgt.Instance.DataRecieved -= this.OnRecvData;
            // Runs on this page's UI dispatcher. LoginMgt handles the reply first, and Closed is
            // then raised with the stored action whatever the reply contained.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                await LoginMgt.Instane.OnRecvDataAsync(sender, e, this.Dispatcher);
                AsyncPopupEventArgs popupArgs = new AsyncPopupEventArgs(Action, ActionState);
                if (Closed != null)
                {
                    Closed(this, popupArgs);
                }
            });
        }

    }
}
