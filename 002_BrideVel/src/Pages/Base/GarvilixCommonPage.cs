/*
 * Abstract page base that turns numeric menu and bottom-bar action codes into navigation, login
 * popups, searches or requests. Actions enter through MenuMsg, which first asks CZZSystem whether
 * a phone login is needed. If not, OnMenuMsg dispatches by code to helpers that check the matching
 * trading login flag and then either open a login popup or navigate the Frame. One popup container
 * serves all these paths: each opener subscribes OnPopupClose, which unsubscribes itself and feeds
 * the popup's returned action back into MenuMsg. Session managers are shared Instance objects, and
 * the virtual hooks do nothing until a subclass overrides them.
 */
#region

using System;
using Windows.ApplicationModel.Search;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls;

#endregion

namespace ALNOVIK.Garvilix.UI.Pages.Base
{
    public abstract partial class GarvilixCommonPage : GarvilixLayoutPage
    {
        #region 成员

        private short m_nPageType; //如技术分析界面等等

        public GarvilixHqDataMgt DataMgt;
        public GarvilixAnalysisContainer ShowMgt;
        /// <summary>
        /// Created once in the constructor; every login popup opened by this page goes through this
        /// one container.
        /// </summary>
        public GarvilixPopupContainer m_pPopupContainer;//统一的窗口容器

        #endregion
        /// <summary>
        /// SizeChanged is routed to the virtual OnSizeChanged, so subclasses react to resizing by
        /// overriding it rather than subscribing themselves.
        /// </summary>
        public GarvilixCommonPage()
        {
            m_pPopupContainer = new GarvilixPopupContainer();
            SizeChanged += OnSizeChanged;
        }

        #region 公有方法

        public virtual void InitBottomAppBar(short nType, Object lParam)
        {

        }


        #endregion


        #region 保护方法

        /// <summary>
        /// These three properties return shared Instance objects, so every page uses the same
        /// session managers; JySessionMgt is the one OnInfoShow sends through.
        /// </summary>
        public GarvilixHqSessionMgt HqSessionMgt
        {
            get { return GarvilixHqSessionMgt.Instance; }
        }

        public GarvilixJySessionMgt JySessionMgt
        {
            get { return GarvilixJySessionMgt.Instance; }
        }

        public GarvilixMsSessionMgt MSJySessionMgt
        {
            get { return GarvilixMsSessionMgt.Instance; }
        }



        /// <summary>
        /// InitDataMgt and InitShowMgt are empty hooks that nothing in this class calls, and
        /// DataMgt and ShowMgt are not assigned here.
        /// </summary>
        protected virtual void InitDataMgt()
        {
        }

        protected virtual void InitShowMgt()
        {
        }

        /// <summary>
        /// The handler is one-shot: it removes itself first, so each opener must subscribe again
        /// before calling OpenAsync.
        /// </summary>
        public void OnPopupClose(object sender, AsyncPopupEventArgs e)
        {
            //移除监听
            m_pPopupContainer.PopupClosed -= OnPopupClose;

            // An action of 0 ends here with no follow-up, and the handler is already detached.
            if (e.InOutAcion == 0)
                return;
           
            if (e.InOutAcion == 3783 || e.InOutAcion == 3782)
            {
                // 是否需要发送自选消息
                if (LoginMgt.Instane.m_bNeedReqUserStock&& Frame.CurrentSourcePageType == typeof(GarvilixGroupedItemsPage))
                {
                    // 重发
                    LoginMgt.Instane.m_bNeedReqUserStock = false;
                    // The flag is cleared before the request, so a set flag triggers a single
                    // resend even if later popups close with 3782 or 3783 again.
                    OnReqUserStock();
                }
            }

            // Routes back through MenuMsg, so the phone-login check runs again for the returned
            // action. For example, a close with 3782 while the flag is unset skips the resend and
            // goes straight to MenuMsg(3782, state).
            MenuMsg(e.InOutAcion, e.ActionState);
        }

        public virtual void OnReqUserStock()
        {
            
        }
        protected override void OnKeyPressed(int virtualKey)
        {
            // Replaces the layout base's empty handler by logging the key code, cast to a
            // character, at Info level; no other key handling happens.
            GarvilixLog.Write(Convert.ToChar(virtualKey).ToString(), TraceLevel.Info);
        }

        /// <summary>
        /// This is the single entry point for actions. When CZZSystem says the action needs a phone
        /// login, popup 1513 opens with the action and parameter, and OnMenuMsg is not called now;
        /// otherwise dispatch happens at once.
        /// </summary>
        protected void MenuMsg(int action, Object lParam = null)
        {
            if (CZZSystem.Instance.IsNeedPhoneLogin(action))
            {
                m_pPopupContainer.PopupClosed += OnPopupClose;
                m_pPopupContainer.OpenAsync(1513, action, lParam);
            }
            else
            {
                OnMenuMsg(action, lParam);
            }
        }

        protected void OnMenuMsgNagitiveTo(int action, Object param = null)
        {
            Type type = null;
            Object lParam = param;
            var frame = Frame;
            // Maps the action to a target page. The HQ cases also write the current market id into
            // CZZSystem, and that write stays even when navigation is skipped below.
            switch (action)
            {
                case 1501: //A股行情
                    type = typeof(GarvilixHQPage);
                    CZZSystem.Instance.m_nCurrentMarketId = "3";
                    break;

                case 1502: //基金行情
                    type = typeof(GarvilixHQPage);
                    CZZSystem.Instance.m_nCurrentMarketId = "1";
                    // 1502 and 3406 keep a caller's parameter and only default to the action code
                    // as a short. 1503 and 1504 always replace it; for example, 1503 with param
                    // "x" navigates with (short)1503.
                    if (param == null) lParam = (short)1502;
                    break;
                case 1503: //指数行情
                    type = typeof(GarvilixHQPage);
                    CZZSystem.Instance.m_nCurrentMarketId = "12";
                    lParam = (short)1503;
                    break;
                case 1504:
                    type = typeof(GarvilixHQPage);
                    CZZSystem.Instance.m_nCurrentMarketId = "9";
                    lParam = (short)1504;
                    break;
                case 1507:
                    type = typeof(GarvilixHQPage);
                    CZZSystem.Instance.m_nCurrentMarketId = "4";
                    break;
                case 3406:
                    type = typeof(GarvilixHQPage);
                    CZZSystem.Instance.m_nCurrentMarketId = "2";
                    if (param == null) lParam = (short)3406;
                    break;
                case 3701: //资讯中心
                    type = typeof(GarvilixInfoCenterPage);
                    break;
                case 3710: //通知中心
                    type = typeof(GarvilixNotifyCenterPage);
                    break;

                case 3702: // 公司资料
                    type = typeof(GarvilixWebViewFullPage);
                    break;

                case 3401: //走势
                    type = typeof(GarvilixTrendPage);
                    break;

                // Any other code, including trading actions forwarded here after the login checks,
                // targets GarvilixSplitPlatPage.
                default:
                    type = typeof(GarvilixSplitPlatPage);
                    break;
            }

            // Navigating to the page already shown is skipped. Only 4395 gets handling there,
            // through ShowMarginDBZH; for example, 4395 while on GarvilixSplitPlatPage calls
            // ShowMarginDBZH instead of navigating again. Other codes on the same page do nothing
            // further.
            if (frame.CurrentSourcePageType == type)
            {
                switch (action)
                {
                    case 4395:
                        ShowMarginDBZH();
                        break;
                }
                return;
            }

            NavigateToHelp(frame, type, lParam);
        }

        protected void OnMenuMsgStockJy(int action, Object param = null)
        {
            // CurLoginType is set on every call, even when already logged in. When m_isLoginJY is
            // false, the action and parameter go with popup 3801 instead of navigating now.
            CReqBuildBase.CurLoginType = "100";
            if (!CZZSystem.Instance.m_isLoginJY)
            {
                m_pPopupContainer.PopupClosed += OnPopupClose;
                m_pPopupContainer.OpenAsync(3801, action, param);
            }
            else
            {
                OnMenuMsgNagitiveTo(action, param);
            }
        }

        /// <summary>
        /// The method is async void, so OnMenuMsg returns before the logout finishes.
        /// </summary>
        protected async void OnMenuMsgLoginOutJY(short nAction)
        {
            var bResult = await CZZSystem.LoginOutJY(nAction);
        }

        protected void OnMenuMsgMarginFinance(int action, Object param = null)
        {
            // Same pattern as OnMenuMsgStockJy, but with flag m_isLoginRZRQ, popup 4401 and login
            // type "104".
            CReqBuildBase.CurLoginType = "104";
            if (!CZZSystem.Instance.m_isLoginRZRQ)
            {
                m_pPopupContainer.PopupClosed += OnPopupClose;
                m_pPopupContainer.OpenAsync(4401, action, param);
            }
            else
            {
                OnMenuMsgNagitiveTo(action, param);
            }
        }

        protected void OnMenuMsgMarginDBZH(int action, Object param = null)
        {
            //先集成JY，在集成RZRQ 在集成DBZH
            CReqBuildBase.CurLoginType = "100";
            // Logins are checked in order, and each missing one opens its popup and returns. The
            // RZRQ check is only reached after the JY login, so navigation happens only once both
            // flags are true.
            if (!CZZSystem.Instance.m_isLoginJY)
            {
                m_pPopupContainer.PopupClosed += OnPopupClose;
                m_pPopupContainer.OpenAsync(3801, action, param);
                return;
            }

            if (!CZZSystem.Instance.m_isLoginRZRQ)
            {
                // The login type switches to "104" only for this second popup.
                CReqBuildBase.CurLoginType = "104";
                m_pPopupContainer.PopupClosed += OnPopupClose;
                m_pPopupContainer.OpenAsync(4401, action, param);
                return;
            }

            OnMenuMsgNagitiveTo(action, param);
        }

        protected virtual void ShowMarginDBZH()
        {}

        /// <summary>
        /// Capital transfer, SB and BJHG trades all reuse OnMenuMsgStockJy, so they share its JY
        /// login check, popup 3801 and login type "100".
        /// </summary>
        protected void OnMenuMsgCapitalTrans(int action, Object param = null)
        {
            OnMenuMsgStockJy(action, param);
        }

        protected void OnMenuMsgSBTrade(int action, Object param = null)
        {
            OnMenuMsgStockJy(action, param);
        }

        protected void OnMenuMsgFuturesJy(int action, Object param = null)
        {
            // Futures variant of the same pattern: flag m_isLoginFuture, popup 4201, login type
            // "101".
            CReqBuildBase.CurLoginType = "101";
            if (!CZZSystem.Instance.m_isLoginFuture)
            {
                m_pPopupContainer.PopupClosed += OnPopupClose;
                m_pPopupContainer.OpenAsync(4201, action, param);
            }
            else
            {
                OnMenuMsgNagitiveTo(action, param);
            }
        }

        protected void OnMenuMsgBJHGTrade(int action, Object param = null)
        {
            OnMenuMsgStockJy(action, param);
        }

        static protected void NavigateToHelp(Frame frame, Type type, Object lParam = null)
        {
            // The parameter is passed unchanged to Frame.Navigate; being static, the method works
            // with any Frame it is given.
            frame.Navigate(type, lParam);
        }

        #endregion

        #region 虚方法

        protected virtual void OnMenuMsg(int action, Object lParam = null)
        {
            // Codes not listed fall through with no effect, including 0 from a bottom-bar tag that
            // fails to parse.
            switch (action)
            {
                case 3703:
                case 3704:
                    OnInfoShow(action, lParam);
                    break;
                case 1401: //【刷新】
                    OnRefresh();
                    break;
                case 1403: //【首页】
                    GoHome();
                    break;
                case 1501:
                case 1502:
                case 1503:
                case 1504:
                case 1507:
                case 3401:
                case 3406:
                case 3701:
                case 3702:
                case 3710:
                    OnMenuMsgNagitiveTo(action, lParam);
                    break;
                case 1521: //【搜索】
                    // Search is not shown in the snapped view.
                    if (ApplicationView.Value == ApplicationViewState.Snapped)
                        break;
                    try
                    {
                        // lParam is passed as query text through Convert.ToString; if Show with
                        // text throws, the pane is opened again without a query.
                        SearchPane.GetForCurrentView().Show(Convert.ToString(lParam));
                    }
                    catch (Exception)
                    {
                        SearchPane.GetForCurrentView().Show();
                    }

                    break;
                case 1522: //综合排序按钮处理
                    OnSortHotConcern();
                    break;
                // 3782 and 3783 follow the stock trading path here; these are the same codes
                // OnPopupClose checks before resending the user-stock request.
                case 3782:
                case 3783:
                case 3803:
                case 3804:
                case 3805:
                case 3813:
                case 3821:
                case 3822:
                case 3823:
                case 3824:
                case 3825:
                case 3826:
                case 3827:
                case 3828:
                case 3829:
                case 3831:
                case 4350:
                    OnMenuMsgStockJy(action, lParam);
                    break;
                case 3802:
                case 4402:
                    // 3802 and 4402 both log out through the same call, with the code cast to
                    // short.
                    OnMenuMsgLoginOutJY((short)action);
                    break;
                case 3784:
                case 4001:
                case 4002:
                case 4003:
                case 4004:
                case 4005:
                case 4006:
                case 4007:
                case 4008:
                case 4009:
                case 4010:
                case 4011:
                case 4012:
                case 4013:
                case 4015:
                case 4020:
                case 4021:
                case 4023:
                case 4025:
                    OnMenuMsgStockJy(action, lParam);
                    break;
                case 3785:
                case 4361:
                case 4362:
                case 4363:
                case 4364:
                case 4365:
                case 4366:
                case 4367:
                case 4368:
                case 4369:
                case 4370:
                case 4371:
                case 4372:
                case 4373:
                case 4374:
                case 4375:
                case 4376:
                case 4377:
                case 4378:
                case 4379:
                case 4380:
                case 4381:
                case 4382:
                case 4383:
                case 4384:
                case 4385:
                case 4386:
                case 4387:
                case 4388:
                case 4389:
                case 4390:
                case 4391:
                case 4392:
                case 4393:
                case 4394:
                case 4397:
                case 4398:
                case 4399:
                case 4400:
                case 4403:
                case 4404:
                case 4409:
                    OnMenuMsgMarginFinance(action, lParam);
                    break;
                case 4395:
                    // 4395 needs both the JY and RZRQ logins before it reaches
                    // OnMenuMsgNagitiveTo, where it may call ShowMarginDBZH instead of navigating.
                    OnMenuMsgMarginDBZH(action, lParam);
                    break;
                case 3808:
                case 3809:
                case 3810:
                case 3811:
                case 4151:
                case 4152:
                case 4153:
                    OnMenuMsgCapitalTrans(action, lParam);
                    break;
                case 3789:
                case 4301:
                case 4302:
                case 4303:
                case 4304:
                case 4305:
                case 4306:
                case 4307:
                case 4308:
                case 4309:
                    OnMenuMsgSBTrade(action, lParam);
                    break;                                           
                case 3793:
                case 4202:
                case 4204:
                case 4205:
                case 4206:
                case 4207:
                case 4219:
                case 4220:
                case 4221:
                case 4222:
                case 4223:
                case 4224:
                case 4225:
                case 4226:
                case 4227:
                case 4228:
                case 4229:
                    OnMenuMsgFuturesJy(action, lParam);
                    break;               
                case 4501:
                case 4502:
                case 4503:
                case 4504:
                case 4505:
                case 4506:
                case 4508:
                case 4511:
                case 4512:
                case 4513:
                case 4514:
                case 4515:
                case 4516:
                case 4517:
                case 4518:
                case 4519:
                case 4520:
                case 4521:
                case 4522:
                    OnMenuMsgBJHGTrade(action, lParam);
                    break;
            }
        }



        public virtual void OnBottomBarClick(object sender, RoutedEventArgs e)
        {
            Object param = null;
            // The action code comes from the button's Tag text, with 0 given as the fallback to
            // StringToInt32.
            var nAction = GarvilixConverter.StringToInt32(((Button)sender).Tag.ToString(), 0);

            // 3783 is sent with a GarvilixSplitCommand that carries id 3803 and CZZSystem's
            // nine-cell setting; other buttons send a null parameter.
            if (3783 == nAction)
            {
                param = new GarvilixSplitCommand()
                {
                    Id = 3803,
                    Param = CZZSystem.Instance.m_JyNineCell,
                };
            }


            MenuMsg(nAction, param);

        }

        public void OnTopBarClick(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void OnRefresh()
        {
        }

        protected virtual void OnSortHotConcern()
        {
        }

        protected virtual void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// 用户离开了此Page
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // The shared progress bar is closed whenever this page is left.
            ProgressBarContainer.Instance.Close();
        }

        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            // The progress bar's dispatcher is set to the current window's before base navigation
            // handling runs through OnNavigatedToEx.
            ProgressBarContainer.Instance.m_pdispatcher = Window.Current.Dispatcher;
            OnNavigatedToEx(e);
        }


        protected virtual async void OnInfoShow(int action, object lParam)
        {
            // Any parameter that is not an InfoItem is ignored.
            if (lParam == null)  return;
      
            var item = lParam as InfoItem;
            if (item == null)  return;
            switch (action)
            {
                case 3703:
                case 3704:

                    // For 3703 and 3704, a type 2003 request is built from the item's HsString and
                    // its request data is sent through the JY session; this method handles no
                    // reply.
                    GarvilixReqJyBuild req = new GarvilixReqJyBuild(2003);
               
                    req.GetRealAnalysisInfo(1, 1, item.HsString, 5, "0", "80", 2003);
             
                    await JySessionMgt.SendDataAsync(req.m_sRequestData);
              
                     break;
            }
        }

        private void OnNavigatedToEx(NavigationEventArgs e)
        {
            // Calls base.OnNavigatedTo through a separate method so the async override reaches the
            // base implementation.
            base.OnNavigatedTo(e);
        }

        #endregion
    }
}
