/*
 * Serves as the abstract base for trading query controls: it turns an action number into a paged
 * request, sends it through the shared GarvilixMsSessionMgt instance, and routes replies back to a
 * derived class. A control subscribes to the session's DataRecieved event while loaded and
 * unsubscribes when unloaded, so each loaded control receives every reply and relies on its own
 * m_nActionNum to decide how to react. Replies pass through OnRecvDataJY on the UI dispatcher.
 * There, error replies are shown as toasts, and logout errors also clear a login flag in CZZSystem
 * and raise a menu message; other replies reach the virtual OnRecvData through
 * BeginInvokeWithUpdateEx. ReqData reads the paging fields and, for date-range queries, the begin
 * and end date strings, which CheckDate validates before anything is sent.
 */
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.MS;
using NotificationsExtensions;
using ALNOVIK.Garvilix.UI.Controls;
using Windows.UI.Core;
namespace ALNOVIK.Garvilix.UI.Controls.Base
{
    /// <summary>
    /// 交易的基控件封装
    /// </summary>
    public abstract class GarvilixJyBaseCrl : GarvilixCommCrl, IJySession
    {
        /// <summary>
        /// 分页起始位置
        /// </summary>
        public int m_nReqStartPos = 0;
        /// <summary>
        /// 请求数据最大个数
        /// </summary>
        public int m_nReqMaxCount = 10;
        /// <summary>
        /// 开始日期
        /// </summary>
        public string m_strBeginDate = string.Empty;
        /// <summary>
        /// 结束日期
        /// </summary>
        public string m_strEndDate = string.Empty;

        /// <summary>
        /// Resets the paging and date fields to the same values their initializers give: paging
        /// starts at position 0 with pages of 10 rows, and both dates are empty. With empty dates,
        /// any date-range query fails CheckDate until a derived control fills them in.
        /// </summary>
        public GarvilixJyBaseCrl()
        {
            m_nReqStartPos = 0;
            m_nReqMaxCount = 10;
            m_strBeginDate = string.Empty;
            m_strEndDate = string.Empty;
            // m_nDataMaxCount is declared as a double, not an int like the paging fields, and
            // starts at 0. This class only sets it here; derived controls are the ones that read
            // or update it.
            this.m_nDataMaxCount = 0;
        }
        /// <summary>
        /// Total data count as a double; this class only assigns it in the constructor.
        /// </summary>
        public double m_nDataMaxCount;

        /// <summary>
        /// Every control of this type shares the one GarvilixMsSessionMgt.Instance, so requests
        /// from all trading controls go out on the same session and all replies come back through
        /// the same event.
        /// </summary>
        public GarvilixMsSessionMgt JySessionMgt
        {
            get
            {
                return GarvilixMsSessionMgt.Instance;
            }
        }
        /// <summary>
        /// Runs the base load handling first, then starts listening for trading replies, so a
        /// control receives data only while it is in the visual tree.
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // Because the session manager is shared, each loaded control gets every reply,
            // including replies to other controls' requests; filtering is left to m_nActionNum in
            // OnRecvDataJY and to derived OnRecvData.
            this.JySessionMgt.DataRecieved += OnRecvDataJY;
        }

        /// <summary>
        /// Mirrors OnLoaded: the handler is removed when the control leaves the tree. Without this,
        /// the shared singleton would keep a reference to the unloaded control and keep calling
        /// into it.
        /// </summary>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            // Uses the same method group that OnLoaded added, so removal matches the earlier
            // subscription.
            this.JySessionMgt.DataRecieved -= OnRecvDataJY;


        }

        /// <summary>
        /// Handles every reply from the shared session. The work runs on this control's dispatcher
        /// at normal priority, so the toast and menu calls it makes happen on the UI thread. A
        /// reply is handled only when its parse data and all three of its maps are present;
        /// otherwise nothing happens. An exception inside the block is caught and discarded, so
        /// handling of that reply simply stops.
        /// </summary>
        protected virtual async void OnRecvDataJY(object sender, AsyncJySessionEventArgs e)
        {
            // The event can be raised off the UI thread, and the dialogs and OnMenuMsg calls below
            // touch UI, so the whole body is marshalled to the dispatcher.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                try
                {
                    //此处对数据进行过滤可以节省，页面Callback函数数据过滤代码。 

                    var pAnaParseData = e.AnaParseData;
                    // A reply missing m_pGridMap, m_pGridValue or m_pValueMap is dropped entirely;
                    // it is neither treated as an error nor passed to OnRecvData.
                    if (pAnaParseData != null && pAnaParseData.m_pGridMap != null && pAnaParseData.m_pGridValue != null && pAnaParseData.m_pValueMap != null)
                    {
                        int pErrorNo = pAnaParseData.GetErrorNo();
                        string pErrorMsg = pAnaParseData.GetErrorMessage();
                        // A reply counts as an error only when its error number is negative and
                        // its message has visible text. A negative number with a blank message, or
                        // any non-negative number, falls through to the normal path at the end and
                        // reaches OnRecvData.
                        if (pErrorNo < 0 && !string.IsNullOrWhiteSpace(pErrorMsg))
                        {
                            switch (m_nActionNum)
                            {
                                // For action numbers 4013 and 4021, error replies are not shown as
                                // a toast here. They go to BeginInvokeWithUpdateEx like normal
                                // data, so the derived OnRecvData can check the error itself.
                                case 4013:
                                case 4021:
                                    this.BeginInvokeWithUpdateEx(this, e);
                                    return;
                                default:
                                    // For every other action number, the server's error text is
                                    // shown under the NullPhoneTitle heading. The reply is then
                                    // consumed and never reaches OnRecvData.
                                    SelberelToastMessageDialog toastDialog = new SelberelToastMessageDialog();
                                    toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, pErrorMsg);
                                    // Only errors that GarvilixJYAnaParseData.IsLoginOutError
                                    // classifies as logouts go further. The action number then
                                    // picks which CZZSystem login flag to clear and which menu ID
                                    // to raise through OnMenuMsg.
                                    if (GarvilixJYAnaParseData.IsLoginOutError(pErrorNo))
                                    {

                                        //处理登出函数
                                        switch (m_nActionNum)
                                        {
                                            // Groups the plain trading query actions. A logout on
                                            // any of them clears m_isLoginJY and raises menu 3781.
                                            // Several of these numbers also have request cases in
                                            // ReqData.
                                            case 3804:
                                            case 3803:
                                            case 3805:
                                            case 3808:
                                            case 3809:
                                            case 3810:
                                            case 3811:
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
                                            case 4152:
                                            case 4153:
                                            case 4350:
                                                // The flag is cleared before the menu message is
                                                // sent, so code that runs from OnMenuMsg already
                                                // sees the session as logged out.
                                                CZZSystem.Instance.m_isLoginJY = false;
                                                this.OnMenuMsg(3781);
                                                break;
                                            // Same pattern for the 4001 to 4012 actions and 4020:
                                            // m_isLoginJY is cleared as well, but menu 3784 is
                                            // raised.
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
                                            case 4020:
                                                CZZSystem.Instance.m_isLoginJY = false;
                                                this.OnMenuMsg(3784);
                                                break;
                                            // Actions 4301 to 4309 clear m_isLoginJY and raise
                                            // menu 3789.
                                            case 4301:
                                            case 4302:
                                            case 4303:
                                            case 4304:
                                            case 4305:
                                            case 4306:
                                            case 4307:
                                            case 4308:
                                            case 4309:
                                                CZZSystem.Instance.m_isLoginJY = false;
                                                this.OnMenuMsg(3789);
                                                break;
                                            // This group is the only one that clears m_isLoginRZRQ
                                            // instead of m_isLoginJY. It matches the actions that
                                            // ReqData serves with GarvilixReqMarginBuild and the
                                            // m_RZRQJyAccount account.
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
                                            case 4361:
                                            case 4375:
                                            case 4376:
                                            case 4383:
                                            case 4377:
                                            case 4388:
                                            case 4390:
                                            case 4391:
                                            case 4395:
                                            case 4397:
                                            case 4399:
                                            case 4400:
                                            case 4407:
                                            case 4409:
                                                CZZSystem.Instance.m_isLoginRZRQ = false;
                                                this.OnMenuMsg(3785);
                                                break;
                                            // Actions 4502 and 4513 to 4522 clear m_isLoginJY and
                                            // raise menu 4501.
                                            case 4502:
                                            case 4513:
                                            case 4514:
                                            case 4515:
                                            case 4516:
                                            case 4517:
                                            case 4518:
                                            case 4519:
                                            case 4521:
                                            case 4520:
                                            case 4522:
                                                CZZSystem.Instance.m_isLoginJY = false;
                                                this.OnMenuMsg(4501);
                                                break;
                                            // This group clears m_isLoginFuture and raises 3793.
                                            // It lines up with the actions that ReqData serves
                                            // with GarvilixReqFutureBuild.
                                            case 4202:
                                            case 4204:
                                            case 4205:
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
                                                // An action number outside every listed group still
                                                // gets the toast, but no login flag changes and no
                                                // menu message is sent.
                                                CZZSystem.Instance.m_isLoginFuture = false;
                                                this.OnMenuMsg(3793);
                                                break;

                                        }
                                    }
                                    // Leaves the outer switch after the toast; the return below
                                    // then keeps the error reply away from OnRecvData.
                                    break;
                            }

                            // Every error reply ends here except those for 4013 and 4021, which
                            // returned earlier after being forwarded.
                            return;
                        }
                        // Normal path: a reply with all maps present and no visible error goes to
                        // the derived control through BeginInvokeWithUpdateEx.
                        this.BeginInvokeWithUpdateEx(this, e);

                    }
                }
                catch
                {

                }


            }
            );
        }

        /// <summary>
        /// Calls OnRecvData on the thread that owns element p. If the caller already has access to
        /// p's dispatcher, the call runs at once; otherwise it is queued at normal priority. From
        /// OnRecvDataJY, p is this control and the call comes from its own dispatcher, so the
        /// direct branch is the one taken there.
        /// </summary>
        public async virtual void BeginInvokeWithUpdateEx(UIElement p, AsyncJySessionEventArgs pAnaParseData)
        {
            DispatchedHandler pHandler = null;
            // HasThreadAccess is true only on the thread bound to p's dispatcher, which is the
            // thread allowed to touch p's UI.
            if (p.Dispatcher.HasThreadAccess)
                OnRecvData(p, pAnaParseData);
            else
            {
                // The closure keeps p and pAnaParseData, so the queued call gets the same
                // arguments as a direct call would.
                pHandler = delegate
                {
                    OnRecvData(p, pAnaParseData);
                };
                // Being async void, the method returns to its caller before the queued OnRecvData
                // runs, and callers cannot await completion.
                await p.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, pHandler);
            }
        }

        /// <summary>
        /// 响应交易数据请求
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
        }

        /// <summary>
        /// 请求数据服务器返回
        /// </summary>
        /// <param name="nActionNum"></param>
        public virtual async void ReqData(int nActionNum)
        {
            // All three builders are created on every call, although each branch uses only one.
            // GarvilixReqJyBuild serves the plain trading actions, GarvilixReqMarginBuild the
            // m_RZRQJyAccount actions, and GarvilixReqFutureBuild the actions from 4205 to 4229.
            GarvilixReqJyBuild jyBuild = new GarvilixReqJyBuild(2003);
            GarvilixReqMarginBuild pInquireEntrustBuild = new GarvilixReqMarginBuild();
            GarvilixReqFutureBuild pFutureBuild = new GarvilixReqFutureBuild();
            // Each case fills the chosen builder's m_sRequestData and then awaits SendDataAsync
            // with it. Paging always comes from m_nReqStartPos and m_nReqMaxCount; with the
            // defaults, the first request asks for rows starting at 0 with at most 10 rows. An
            // action number with no case sends nothing.
            switch (nActionNum)
            {
                case 3805:
                    {
                        // Each builder call takes a string code and the number 2003 along with the
                        // paging values. These are passed as given and differ from case to case.
                        jyBuild.GetQueryWithDraw(this.m_nReqStartPos, this.m_nReqMaxCount, "152", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 3821:
                    {
                        jyBuild.GetQueryMoney(this.m_nReqStartPos, this.m_nReqMaxCount, "116", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 3822:
                    {
                        jyBuild.GetQueryStockIn(this.m_nReqStartPos, this.m_nReqMaxCount, "117", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 3823:
                    {
                        jyBuild.GetQueryEntrusted(this.m_nReqStartPos, this.m_nReqMaxCount, "113", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 3824:
                    {
                        jyBuild.GetQueryDeal(this.m_nReqStartPos, this.m_nReqMaxCount, "114", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //资金流水
                case 3828:
                    {
                        // Date-range queries validate m_strBeginDate and m_strEndDate first. If
                        // CheckDate fails, it has already shown a toast, and the method returns
                        // without building or sending a request.
                        if (!await CheckDate()) return;
                        jyBuild.GetQueryMoneyDetail(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "125", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //交割流水
                case 3829:
                    {
                        if (!await CheckDate()) return;
                        jyBuild.GetQueryDelivery(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "121", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 3827:
                    {
                        if (!await CheckDate()) return;
                        jyBuild.GetQueryMatchNum(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "123", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //查询历史成交
                case 3826:
                    {
                        if (!await CheckDate()) return;
                        jyBuild.GetQueryHistoryDeal(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "115", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //账户信息 
                case 3825:
                    {
                        jyBuild.GetQueryAccountInfo(this.m_nReqStartPos, this.m_nReqMaxCount, "122", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //银证流水
                case 3810:
                    {
                        // This case ignores m_strBeginDate and m_strEndDate. It builds its own
                        // window from the day before the current local date to the current date,
                        // both formatted as yyyyMMdd, so the window always spans two calendar
                        // days.
                        DateTime dt = DateTime.Now;
                        string sBeginDate = dt.AddDays(-1).ToString("yyyyMMdd");
                        string sEndDate = dt.ToString("yyyyMMdd");
                        // The request needs the bank transfer instance for 3801. If that instance
                        // is absent, the case breaks and nothing is sent.
                        if (ZZCardBankTrans.GetInstance(3801) == null) break;
                        // A missing or all-blank SingleAccountBankCode also stops the request, and
                        // so does a blank SingleAccountCurrentcyType just below; neither shows any
                        // message.
                        if (ZZCardBankTrans.GetInstance(3801).SingleAccountBankCode == null ||
                            ZZCardBankTrans.GetInstance(3801).SingleAccountBankCode.Trim().Length < 1)
                        {
                            break;
                        }

                        if (ZZCardBankTrans.GetInstance(3801).SingleAccountCurrentcyType == null ||
                            ZZCardBankTrans.GetInstance(3801).SingleAccountCurrentcyType.Trim().Length < 1)
                        {
                            break;
                        }
                        // SingleAccountCurrentcyType is passed in both the first and fourth
                        // arguments, with the current trading account and the bank code between
                        // them, followed by paging, the computed dates and the request code.
                        jyBuild.GetQueryTransferFlow(
                            ZZCardBankTrans.GetInstance(3801).SingleAccountCurrentcyType,
                            CZZSystem.Instance.m_CurJyAccount,
                            ZZCardBankTrans.GetInstance(3801).SingleAccountBankCode,
                            ZZCardBankTrans.GetInstance(3801).SingleAccountCurrentcyType,
                            this.m_nReqStartPos, this.m_nReqMaxCount, sBeginDate, sEndDate, "127", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //银证转账多银行
                case 3852:
                    {
                        // This variant takes only paging, so it is sent without the single-account
                        // checks used by 3810.
                        jyBuild.GetQueryTransferFlowMulti(this.m_nReqStartPos, this.m_nReqMaxCount, "341", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                //当日委托
                case 4007:
                    {
                        jyBuild.GetFundQueryDayEntrust(this.m_nReqStartPos, this.m_nReqMaxCount, "134", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);

                        break;
                    }
                case 4008:
                    {
                        jyBuild.GetFundQueryWithDraw(this.m_nReqStartPos, this.m_nReqMaxCount, "157", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4009:
                    {
                        // Only this case uses m_strJJCode, which defaults to empty; the derived
                        // control is expected to set it before requesting 4009.
                        jyBuild.GetRequestFundQueryFundEx(m_strJJCode, "", this.m_nReqStartPos, this.m_nReqMaxCount, "145", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                // 4020 and 4010 are the date-checked requests in this block; 4007, 4008, 4009,
                // 4011, 4012, 4013 and 4021 are sent without date checks.
                case 4020:
                    {
                        if (!await CheckDate()) return;
                        jyBuild.GetFundQueryHisWT(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "135", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4010:
                    {
                        if (!await CheckDate()) return;
                        jyBuild.GetFundQueryHisCJ(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "136", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4011:
                    {
                        jyBuild.GetFundQueryFundYuE(this.m_nReqStartPos, this.m_nReqMaxCount, "137", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                // 4021 builds exactly the same request as 4011. The two differ only in how
                // OnRecvDataJY treats their errors: 4021 error replies still reach OnRecvData.
                case 4021:
                    {
                        jyBuild.GetFundQueryFundYuE(this.m_nReqStartPos, this.m_nReqMaxCount, "137", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);

                        break;
                    }
                case 4013:
                    {
                        jyBuild.GetFundQueryGSEx("", this.m_nReqStartPos, this.m_nReqMaxCount, "154", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4012:
                    {
                        jyBuild.GetFundQueryAccount("", this.m_nReqStartPos, this.m_nReqMaxCount, "149", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4307:
                    {
                        // 4307 and 4309 call the same builder with the current trading account and
                        // differ only in the flag argument, "1" here and "0" in 4309.
                        jyBuild.GetQuerySBWithDraw(CZZSystem.Instance.m_CurJyAccount, this.m_nReqStartPos, this.m_nReqMaxCount, "1", "SBACCOUNT", "179", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4308:
                    {
                        // Without m_pSBConditionBindData, the case breaks and nothing is sent.
                        if (this.m_pSBConditionBindData == null) break;
                        string sCode = m_pSBConditionBindData.Code;
                        // The condition type comes from ConditionGroup at SelectIndex. An index
                        // outside the list would throw here, before any request is built.
                        string sType = m_pSBConditionBindData.ConditionGroup[m_pSBConditionBindData.SelectIndex].ConditionType;
                        if (!string.IsNullOrWhiteSpace(sCode))
                        {
                            // A non-blank code shorter than six characters after trimming, such as
                            // "1234", shows the StockCodeWrong toast and sends nothing. A code of
                            // six or more characters goes on to the request below.
                            if (sCode.Trim().Length < 6)
                            {
                                SelberelToastMessageDialog toast = new SelberelToastMessageDialog();
                                toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.StockCodeWrong);
                                break;
                            }
                        }
                        else
                        {
                            jyBuild.GetQuerySBHQ(this.m_nReqStartPos, this.m_nReqMaxCount, CZZSystem.Instance.m_CurJyAccount, sType, "", "SBACCOUNT", "199", 2003);
                        }
                        // This call runs for both blank and non-blank codes and passes sCode as it
                        // stands. For a blank code, it replaces the request from the else branch.
                        jyBuild.GetQuerySBHQ(this.m_nReqStartPos, this.m_nReqMaxCount, CZZSystem.Instance.m_CurJyAccount, sType, sCode, "SBACCOUNT", "199", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4309:
                    {

                        // Same request as 4307, with the flag set to "0".
                        jyBuild.GetQuerySBWithDraw(CZZSystem.Instance.m_CurJyAccount, this.m_nReqStartPos, this.m_nReqMaxCount, "0", "SBACCOUNT", "179", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                // Every margin case passes CZZSystem.Instance.m_RZRQJyAccount, not m_CurJyAccount,
                // and sends the margin builder's m_sRequestData.
                case 4361:
                    {
                        // 4361 and 4364 both use GetInquireEntrust with code "404" and differ only
                        // in the flag argument, "1" versus "0".
                        pInquireEntrustBuild.GetInquireEntrust(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                            "1", "404", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4399:
                    {
                        pInquireEntrustBuild.GetInquireCollateralTransferFlow(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                            "413", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4364:
                    {
                        pInquireEntrustBuild.GetInquireEntrust(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                            "0", "404", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4365:
                    {
                        pInquireEntrustBuild.GetInquireDeal(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                            "405", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        // 4399 and 4377 build the same collateral transfer request with code
                        // "413".
                        break;
                    }
                case 4409:
                    {

                        // The margin history, money flow, delivery and shortage flow cases run
                        // CheckDate before building, like the plain date-range queries.
                        if (!await CheckDate()) return;
                        pInquireEntrustBuild.GetInquireEntrustHistory(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount, m_strBeginDate, m_strEndDate,
                                    "446", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4375:
                    {
                        if (!await CheckDate()) return;
                        pInquireEntrustBuild.GetInquireMoneyFlow(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount, m_strBeginDate, m_strEndDate,
                                            "411", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4376:
                    {
                        if (!await CheckDate()) return;
                        pInquireEntrustBuild.GetInquireDelivery(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount, m_strBeginDate, m_strEndDate,
                                            "412", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4366:
                    {
                        pInquireEntrustBuild.GetInquireBalance(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                            "406", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4377:
                    {
                        pInquireEntrustBuild.GetInquireCollateralTransferFlow(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                           "413", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                // GetInquireStock takes an extra empty string after the request code, and
                // GetInquireMarginSituation in 4368 does the same.
                case 4363:
                    {
                        pInquireEntrustBuild.GetInquireStock(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                                            "403", "", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4383:
                    {
                        if (!await CheckDate()) return;
                        pInquireEntrustBuild.GetInquireShortageFlow(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount, m_strBeginDate, m_strEndDate,
                                         "419", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4407:
                    {
                        pInquireEntrustBuild.GetInquireCreditLimit(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount, "442", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4367:
                    {
                        pInquireEntrustBuild.GetInquireFinanceSituation(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                        "407", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4368:
                    {
                        pInquireEntrustBuild.GetInquireMarginSituation(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount,
                        "408", "", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4388:
                    {
                        // The margin transfer flow takes only the account and paging, unlike the
                        // plain 3810 case, which needs bank data.
                        pInquireEntrustBuild.GetQueryTransferFlow(
                          CZZSystem.Instance.m_RZRQJyAccount,
                          this.m_nReqStartPos, this.m_nReqMaxCount, "426", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                case 4400:
                    {
                        pInquireEntrustBuild.GetInquireAccountInfo(
                            CZZSystem.Instance.m_RZRQJyAccount,
                            this.m_nReqStartPos, this.m_nReqMaxCount, "441", 2003);
                        await JySessionMgt.SendDataAsync(pInquireEntrustBuild.m_sRequestData);
                        break;
                    }
                // Futures requests take no account argument. 4205 and 4225 differ only in the "1"
                // versus "0" flag.
                case 4205:
                    {
                        pFutureBuild.GetInquireEntrust(
                            this.m_nReqStartPos, this.m_nReqMaxCount, "1", "166", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4225:
                    {
                        pFutureBuild.GetInquireEntrust(
                            this.m_nReqStartPos, this.m_nReqMaxCount, "0", "166", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4224:
                    {
                        pFutureBuild.GetInquireDeal(
                            this.m_nReqStartPos, this.m_nReqMaxCount, "165", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4223:
                    {
                        pFutureBuild.GetInquireFund(
                            this.m_nReqStartPos, this.m_nReqMaxCount, "164", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4226:
                    {
                        pFutureBuild.GetInquireStockHold(
                            this.m_nReqStartPos, this.m_nReqMaxCount, "170", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4222:
                    {
                        pFutureBuild.GetInquireTransferFlow(
                        this.m_nReqStartPos, this.m_nReqMaxCount, "163", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4219:
                    {
                        pFutureBuild.GetInquireAccount(
                            this.m_nReqStartPos, this.m_nReqMaxCount, "162", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4229:
                    {
                        // 4229 takes no paging values; it passes two empty strings in their place.
                        pFutureBuild.GetInquireBank(
                          "", "", "176", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4220:
                    {
                        // The futures reckoning, reckoning confirmation, capital flow and deal
                        // history cases run CheckDate before building.
                        if (!await CheckDate()) return;
                        pFutureBuild.GetInquireReckoning(
                            this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "361", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4221:
                    {
                        if (!await CheckDate()) return;
                        pFutureBuild.GetInquireReckoningAffirm(
                        this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "167", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4227:
                    {
                        if (!await CheckDate()) return;
                        pFutureBuild.GetInquireCapitalFlow(
                            this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "174", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                case 4228:
                    {
                        if (!await CheckDate()) return;
                        pFutureBuild.GetInquireDealHistory(
                            this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "368", 2003);
                        await JySessionMgt.SendDataAsync(pFutureBuild.m_sRequestData);
                        break;
                    }
                // 4152 and 4153 go back to the plain trading builder; a logout error on either
                // clears m_isLoginJY in OnRecvDataJY.
                case 4152:
                    {
                        jyBuild.GetQueryCapitalFlow(this.m_nReqStartPos, this.m_nReqMaxCount, "197", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4153:
                    {
                        jyBuild.GetQueryCapitalBalance("", this.m_nReqStartPos, this.m_nReqMaxCount, "194", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                // Cases 4513 to 4522 use the plain builder; none of them applies the date check
                // except 4521.
                case 4513:
                    {
                        jyBuild.GetBJHGCodeInfoInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "", "", "380", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4514:
                    {
                        jyBuild.GetBJHGEntrustInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "387", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4515:
                    {
                        jyBuild.BJHGEntrustInquireDraw(this.m_nReqStartPos, this.m_nReqMaxCount, "393", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4516:
                    {
                        jyBuild.GetBJHGUnexpiredInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "388", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4517:
                    {
                        jyBuild.GetBJHGXZZZInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "390", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4518:
                    {
                        jyBuild.GetBJHGDEYYZZCX(this.m_nReqStartPos, this.m_nReqMaxCount, "391", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4519:
                    {
                        jyBuild.GetBJHGYYZZCXCX(this.m_nReqStartPos, this.m_nReqMaxCount, "392", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4521:
                    {
                        if (!await CheckDate()) return;
                        jyBuild.GetBJHGHistoryInquire(this.m_nReqStartPos, this.m_nReqMaxCount, m_strBeginDate, m_strEndDate, "389", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                case 4522:
                    {
                        // 4522 sends the same request as 4516, code "388".
                        jyBuild.GetBJHGUnexpiredInquire(this.m_nReqStartPos, this.m_nReqMaxCount, "388", 2003);
                        await JySessionMgt.SendDataAsync(jyBuild.m_sRequestData);
                        break;
                    }
                // An unlisted action number ends the method without sending anything and without
                // feedback.
                default:
                    break;
            }
        }

        /// <summary>
        /// The base class handles the menu message first. Then 3816 repeats the current action's
        /// request with the present paging and dates, and 3815 calls the OnOkClick hook.
        /// </summary>
        protected override void OnMenuMsg(short nID)
        {
            base.OnMenuMsg(nID);
            switch (nID)
            {
                // Re-requesting relies on m_nActionNum, a short, which widens to ReqData's int. A
                // derived control can change m_nReqStartPos before raising 3816 to fetch another
                // page.
                case 3816:
                    ReqData(m_nActionNum);
                    break;
                // OnOkClick is empty here, so 3815 does nothing unless a derived control overrides
                // it.
                case 3815:
                    OnOkClick();
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Hook for menu 3815; derived controls override it to act on confirmation.
        /// </summary>
        protected virtual void OnOkClick()
        {

        }

        /// <summary>
        /// 日期查询的时候检查日期是否OK，返回true检查后继续查询
        /// </summary>
        /// <returns></returns>
        protected virtual async Task<bool> CheckDate()
        {
            // First check: both dates must be non-blank and must pass GarvilixCompare.CheckIsDate,
            // or the DataWrong toast is shown and false returned. The method contains no await, so
            // it completes before returning its task.
            if (String.IsNullOrWhiteSpace(m_strBeginDate) || String.IsNullOrWhiteSpace(m_strEndDate) ||
                !GarvilixCompare.CheckIsDate(m_strBeginDate) || !GarvilixCompare.CheckIsDate(m_strEndDate))
            {
                SelberelToastMessageDialog toastDialog = new SelberelToastMessageDialog();
                toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.DataWrong);
                return false;
            }
            // Second check: a begin date after the end date shows BeginDataWrong. Equal dates
            // pass.
            if (GarvilixConverter.StringToDate(m_strBeginDate) > GarvilixConverter.StringToDate(m_strEndDate))
            {
                SelberelToastMessageDialog toastDialog = new SelberelToastMessageDialog();
                toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.BeginDataWrong);
                return false;
            }
            // Third check: the range must be shorter than one month plus one day. The cutoff is
            // the end date minus one month, then minus one day. With an end on the 15th of a
            // month, the cutoff is the 14th of the previous month: a begin on that 14th or earlier
            // shows DateMidWrong, while a begin on the previous month's 15th passes.
            if (GarvilixConverter.StringToDate(m_strEndDate).AddMonths(-1).AddDays(-1).Date >= GarvilixConverter.StringToDate(m_strBeginDate))
            {
                SelberelToastMessageDialog toastDialog = new SelberelToastMessageDialog();
                toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.DateMidWrong);
                return false;
            }
            // Only a range that passes all three checks lets ReqData build and send its request.
            return true;
        }

        /// <summary>
        /// Code used only by action 4009 in ReqData, where it is passed as the first argument of
        /// GetRequestFundQueryFundEx; it stays empty unless a derived control sets it.
        /// </summary>
        public string m_strJJCode = string.Empty;
        /// <summary>
        /// 行动号
        /// </summary>
        public short m_nActionNum;

        /// <summary>
        /// 上市公司异动提醒、配股延期信息公告的查询实例
        /// </summary>
        public ThreeBoardHQItem m_pSBConditionBindData;

    }
}
