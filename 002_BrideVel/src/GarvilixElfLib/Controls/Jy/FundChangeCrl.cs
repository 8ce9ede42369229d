/*
 * A popup form that moves an amount of money from one fund into another. The constructor binds a
 * FundChangeItem to the view and queues request 4009. OnRecvData takes the replies to actions 145
 * and 143. The 145 reply fills in the account and the fund company code, which the Add button
 * needs before it sends a request 2003 with action "143". GoBack raises Closed so the owner can
 * dismiss the popup.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.ViewModel;
using Windows.UI.Core;

 
namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class FundChangeCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// The XAML bindings read and write this shared state, and both OnRecvData and the Add
        /// click handler use it.
        /// </summary>
        private FundChangeItem m_pBindData = new FundChangeItem();    //绑定的数据
        
        public event AsyncPopupEventHandler Closed;                           //关闭的时候调用        
        public FundChangeCrl(string strPageTitle, short nActionNum, string FundCode)
            : base()
        {
            this.InitializeComponent();
            this.DataContext = this.m_pBindData;            
            this.m_pBindData.Init(FundCode);
            this.PageTitle.Text = strPageTitle;
            this.m_nActionNum = nActionNum;
            this.m_strJJCode = FundCode;
            // The request is queued on the dispatcher and is not awaited, so the constructor
            // returns before the request is sent.
            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.ReqData(4009);
            });
        }
        /// <summary>
        /// The reply is handled on the UI thread because it updates bound data and text blocks.
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    string strValue = string.Empty;
                    string strErrorMessage = string.Empty;
                    string strErrorNo = string.Empty;
                    GarvilixJYAnaParseData pData = e.AnaParseData;
                    int nErrorNo = pData.GetErrorNo();
                    string strActioon = pData.GetAction();
                    // Only replies to actions 145 and 143 are handled, and all others are ignored.
                    if (strActioon == "145" || strActioon == "143")
                    {
                        strErrorMessage = pData.GetErrorMessage();
                        // A negative error number with a message shows the message and stops. A
                        // non-negative one with a message shows it and goes on to the switch. For
                        // example, -1 with "x" shows "x" and returns.
                        if (nErrorNo < 0 && !string.IsNullOrWhiteSpace(strErrorMessage))
                        {
                            this.ShowMessage(strErrorMessage);
                            // Logout-type errors clear the global login flag and send menu message
                            // 3784.
                            if (GarvilixJYAnaParseData.IsLoginOutError(nErrorNo))
                            {
                                CZZSystem.Instance.m_isLoginJY = false;
                                this.OnMenuMsg(3784);
                            }
                            return;
                        }
                        else if (!string.IsNullOrEmpty(strErrorMessage))
                        {
                            this.ShowMessage(strErrorMessage);
                        }
                        // Only 145 fills in data. The 143 reply to the Add request only shows its
                        // message.
                        switch (strActioon)
                        {
                            case "145":
                                this.m_pBindData.Account = pData.GetMapValueByKey("account");
                                string ssdm = pData.GetMapValueByKey("JJGSDM");
                                // The JJGSDM value is parsed as the column index and read from row
                                // 0 with a "|" separator. A non-numeric value makes int.Parse
                                // throw into the empty catch, leaving Account set but the company
                                // code unchanged.
                                this.m_pBindData.FundCompanyCode = pData.GetGridValueByIndex("", 0, int.Parse(ssdm), "|");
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
        private void ShowMessage(string strValue)
        {
            if (!string.IsNullOrWhiteSpace(strValue))
            {
                this.MessageTextBlock.Text = strValue;
                this.ShowMessageStoryboard.Begin();
                // StoryboardCompleted clears the text when the animation ends.
                this.ShowMessageStoryboard.Completed += StoryboardCompleted;
            }
        }
        private void StoryboardCompleted(object sender, object e)
        {
            this.MessageTextBlock.Text = "";
        }        
        /// <summary>
        /// The checks run in order: first old fund code, company code and account, then new fund
        /// code, then amount. For example, "abc" fails the number check and "0" fails the
        /// greater-than-zero check.
        /// </summary>
        private async void OnAddFundChangeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.m_pBindData == null || string.IsNullOrWhiteSpace(this.m_pBindData.OldFundCode)
                    || string.IsNullOrWhiteSpace(this.m_pBindData.FundCompanyCode)
                    || string.IsNullOrWhiteSpace(this.m_pBindData.Account))
                {
                    this.ShowMessage(GarvilixErroMessage.OldFundCodeWrong);
                    return;
                }
                else if (string.IsNullOrWhiteSpace(this.m_pBindData.NewFundCode))
                {
                    this.ShowMessage(GarvilixErroMessage.NewFundCodeWrong);
                    return;
                }
                else if (string.IsNullOrWhiteSpace(this.m_pBindData.ChangeMoney) || !GarvilixCompare.CheckIsNumber(this.m_pBindData.ChangeMoney, true)
                    || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(this.m_pBindData.ChangeMoney, 0), 0)
                    )
                {
                    this.ShowMessage(GarvilixErroMessage.FundChangeMoneyWrong);
                    return;
                }
                GarvilixReqJyBuild pReq = new GarvilixReqJyBuild((short)2003);
                // Action "143" here matches the reply branch in OnRecvData that shows the result
                // message.
                pReq.GetFundChange(this.m_pBindData.Account, this.m_pBindData.FundCompanyCode, this.m_pBindData.OldFundCode,
                        this.m_pBindData.NewFundCode, this.m_pBindData.ChangeMoney, "143", (short)2003);
                bool bCallBack = await this.JySessionMgt.SendDataAsync(pReq.m_sRequestData,true);
            }
            catch
            {
            }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Event handlers can only be static if the Blank app project targets .NET Framework 4.5.1 or higher")]
        protected void GoBack(object sender, RoutedEventArgs e)
        {
            // Closed is raised only when a handler is attached.
            if (this.Closed != null)
            {
                this.Closed(this, AsyncPopupEventArgs.PopupEmpty);
            }
        }
    }
}
