/*
 * A trading-screen control that looks up a fund by its code and shows the fund's company, name and
 * risk level. The constructor makes a RiskLevelItem the DataContext, builds the bottom bar, and
 * then queues RequstData with the action it was given. Typing a six-character code sends a fund
 * query ("145"). Action 4015 sends a dividend-type change ("142"), and action 4023 queries the
 * risk level ("189"). Replies come back through OnRecvData, which shows errors as toasts and
 * writes successful "145" and "189" results into the bound item.
 */
using System;
using System.Collections.Generic;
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
using Windows.Storage;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.UI.Controls.Base;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class FundRiskLevelCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// Bound item for the page; because it is the DataContext, values written to it in
        /// OnRecvData are what the bindings read.
        /// </summary>
        private RiskLevelItem m_pBindData = new RiskLevelItem();
        /// <summary>
        /// Trimmed text of the code box; RequstData(4009) reads it and refuses anything shorter
        /// than six characters.
        /// </summary>
        private string m_strCode = string.Empty;

        public FundRiskLevelCrl(string strPageTitle,short nAction)
        {
            this.InitializeComponent();
            // Init runs before the item becomes the DataContext, so the first binding pass sees
            // the initialized values.
            m_pBindData.Init(nAction);
            PageTitle.Text = strPageTitle;
            this.DataContext = this.m_pBindData;
            m_nActionNum = nAction;
            //--创建附加按钮--此处写程序为C#创建XAML附加栏里面的按钮
            InitAppBarContent(m_nActionNum);
            BottomBar.Children.Add(BottomBarcontent);

            BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            BackgroundGird.Opacity = 0.5;
            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;

            // The request is queued on the dispatcher rather than run inline, so it starts after
            // the constructor has returned; the returned operation is not awaited.
            this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                   {
                        RequstData(nAction);
                   });
        }

        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Parsing and the bound-item updates run on the UI thread through the dispatcher, and
            // toasts are raised there too.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async delegate()
            {
                GarvilixJYAnaParseData RevDataNotice;
                string strErrorMessage = string.Empty;
                int nError;
                string strAction;
                try
                {
                    RevDataNotice = e.AnaParseData;
                    nError = RevDataNotice.GetErrorNo();
                    switch (RevDataNotice.GetAction())
                    {
                        // Only these three reply actions are handled; any other action falls
                        // through the switch untouched.
                        case "145":
                        case "142":
                        case "189":
                            strAction = RevDataNotice.GetAction();
                            strErrorMessage = RevDataNotice.GetErrorMessage();
                            // A negative error number with a message shows a toast and stops
                            // before parsing; a login-out error also clears the login flag and
                            // raises menu message 3781.
                            if (nError < 0 && !string.IsNullOrWhiteSpace(strErrorMessage))
                            {
                                SelberelToastMessageDialog garvilixErrorDg = new SelberelToastMessageDialog();
                                garvilixErrorDg.Show(GarvilixErroMessage.NullPhoneTitle, strErrorMessage);
                                if (GarvilixJYAnaParseData.IsLoginOutError(nError))
                                {
                                    CZZSystem.Instance.m_isLoginJY = false;
                                    OnMenuMsg(3781);
                                }
                                return;
                            }
                            else if (!String.IsNullOrEmpty(strErrorMessage))
                            {
                                SelberelToastMessageDialog garvilixErrorDg = new SelberelToastMessageDialog();
                                garvilixErrorDg.Show(GarvilixErroMessage.NullPhoneTitle, strErrorMessage);
                            }

                            switch (strAction)
                            {
                                case "145":
                                    // Grid rows are split on "|", and only the first row is used.
                                    List<string[]> strGridFundValue = RevDataNotice.GetGridValue(null, "|");
                                    if (strGridFundValue == null || (strGridFundValue.Count < 1))
                                    {
                                        return;
                                    }
                                    string strParam = string.Empty;
                                    int nIndex = -1;
                                    m_pBindData.Account = RevDataNotice.GetMapValueByKey("account");
                                    strParam = "JJGSDM";
                                    // The column index comes from the reply map, and a missing or
                                    // non-numeric value gives -1, so the field is skipped. For
                                    // example, if JJGSDM is "2" and the row has 5 columns,
                                    // FundCompanyCode becomes row[2].
                                    nIndex = GarvilixConverter.StringToInt32(RevDataNotice.GetMapValueByKey(strParam), -1);
                                    if (-1 < nIndex && nIndex < strGridFundValue[0].Length)
                                    {
                                        m_pBindData.FundCompanyCode = strGridFundValue[0][nIndex];
                                    }
                                    strParam = "JJMCIndex";
                                    nIndex = GarvilixConverter.StringToInt32(RevDataNotice.GetMapValueByKey(strParam), -1);
                                    if (-1 < nIndex && nIndex < strGridFundValue[0].Length)
                                    {
                                        m_pBindData.StockName = strGridFundValue[0][nIndex];
                                    }
                                    // CanTrade becomes true once any grid row exists, even if
                                    // neither column index was valid.
                                    m_pBindData.CanTrade = true;
                                    break;
                                case "189":
                                    // The risk level is read from the "ErrorNo" map key of the
                                    // "189" reply.
                                    m_pBindData.RiskLevel = RevDataNotice.GetMapValueByKey("ErrorNo");
                                    break;
                            }
                            break;
                    }
                }
                catch
                {

                }
            });
        }

        public override async void OnAppBarTapped(object sender, TappedRoutedEventArgs e)
        {
            Button but = sender as Button;
            if (but == null)
                return;
            GarvilixReqFutureBuild reqCmdFutureBuild = new GarvilixReqFutureBuild();
            string strMessage, strTitle;
            strMessage = string.Empty;
            strTitle = string.Empty;
            // The button Tag is parsed to a short that selects the case; a null Tag would throw
            // here.
            short nTag = GarvilixConverter.StringToShort(but.Tag.ToString());
            switch (nTag)
            {
                case (short)0:
                    break;
            }
        }

        private void OnCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            // A query fires only when the trimmed text is exactly six characters long, so typing a
            // seventh character sends nothing.
            m_strCode = tb.Text.Trim();
            if (tb.Text.Trim().Length == 6)
            {
                RequstData(4009);
            }
        }
        protected async void RequstData(short actionNum)
        {
            // Action 4023 takes the account, code and branch from the CZZSystem singleton, not
            // from m_strCode. It sends the "189" query and returns without using the path below.
            if (actionNum == 4023)
            {
                GarvilixReqJyBuild reqDataBuild = new GarvilixReqJyBuild((short)2003);
                reqDataBuild.GetFundQueryFXLevel(CZZSystem.Instance.m_CurJyAccount, CZZSystem.Instance.m_Code, CZZSystem.Instance.m_RZRQYybCode, "189",(short)2003);
                if (!(await this.JySessionMgt.SendDataAsync(reqDataBuild.m_sRequestData, true)))
                {
                }
                return;
            }

       
            #region 普通版
            GarvilixReqJyBuild reqCmdData;
            bool isOk = false;
            reqCmdData = new GarvilixReqJyBuild((short)2003);
            switch (actionNum)
            {
                case 4009:	// 查询股票
                    // Guards against being called directly with a code shorter than six
                    // characters.
                    if ((string.IsNullOrWhiteSpace(this.m_strCode)) || (this.m_strCode.Trim().Length < 6))
                        return;

                    // The name and trade flag are cleared first so the previous fund is not shown
                    // while the query is pending; the "145" reply sets them again.
                    this.m_pBindData.StockName = string.Empty;
                    this.m_pBindData.CanTrade = false;

                    // Paging uses m_nReqStartPos and m_nReqMaxCount from the base control.
                    reqCmdData.GetRequestFundQueryFundEx(this.m_strCode, "", this.m_nReqStartPos, this.m_nReqMaxCount, "145", (short)2003);
                    break;
                case 4015://确定修改
                    // Nothing is sent unless CheckData passes.
                    isOk = await this.m_pBindData.CheckData();
                    if (!isOk)
                        return;
                    // The trade id comes from FHTypeData at FHTypeSelectIndex, so that index must
                    // be within the list.
                    reqCmdData.GetFundFHTypeChange(this.m_pBindData.Account, this.m_pBindData.StockCode, this.m_pBindData.FundCompanyCode, this.m_pBindData.FHTypeData[this.m_pBindData.FHTypeSelectIndex].TradeId, "142", (short)2003);
                    break;
            }
            // A failed send is not reported; the method simply returns.
            if (!(await this.JySessionMgt.SendDataAsync(reqCmdData.m_sRequestData, true)))
            {
                return;
            }
            #endregion
            return;

           
        }
    }
}
