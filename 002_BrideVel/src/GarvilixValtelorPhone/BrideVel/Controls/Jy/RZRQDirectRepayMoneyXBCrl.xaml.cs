/*
 * Shows margin-account balance data and submits a direct cash repayment. The constructor binds a
 * DirectRepayMoneyItem as the data context, builds the app bar and queues RequstData on the
 * dispatcher. RequstData sends an account query when the action number is DirectRepayMoney.
 * OnRecvData handles replies with action "406" or "421" on the UI thread: errors are shown in a
 * toast, "406" fills the bound item and "421" sends the query again. Tapping the confirm button
 * validates the bound item, then sends the repayment request.
 */
using System;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;
using NotificationsExtensions;
using Windows.UI;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
     //融资融券直接还款
    public sealed partial class RZRQDirectRepayMoneyXBCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// One instance for the life of the control: ReadData fills it from replies, and CheckValue
        /// and RepayMoney are read from it when confirming.
        /// </summary>
        DirectRepayMoneyItem m_pBindData = new DirectRepayMoneyItem();
        public RZRQDirectRepayMoneyXBCrl(string strPageTitle,short nAction)
        {
            this.InitializeComponent();
            this.PageTitle.Text = strPageTitle;
            this.DataContext = m_pBindData;
            // Set before the queued RequstData runs, because that method reads this field to pick
            // its request.
            this.m_nActionNum = nAction;
            InitAppBarContent(this.m_nActionNum);
            this.BottomBar.Children.Add(BottomBarcontent);

            BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            BackgroundGird.Opacity = 0.5;
            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;

            // Queued instead of called directly, so the query runs after the constructor returns;
            // the returned operation is not awaited.
            this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, ()=>
                {
                    RequstData();
                });
        }

        private async void RequstData()
        {
            GarvilixReqMarginBuild reqHisOrder = new GarvilixReqMarginBuild();
            string requestData = string.Empty;
            short nActionNum = this.m_nActionNum;
            // Only the DirectRepayMoney action fills in a request here.
            switch (nActionNum)
            {       
                case (short)GarvilixJyActionType.DirectRepayMoney:
                    //查询最大可取
                    reqHisOrder.GetInquireBalance(CZZSystem.Instance.m_RZRQJyAccount, this.m_nReqStartPos, this.m_nReqMaxCount,
                        ((short)ALNOVIK.Garvilix.Common.GarvilixReqAction.RZ_RQ_ZhangHuJiben).ToString(), (short)eGarvilixReqType.Sytavo_Type);
                    break;
            }
            // The request text is taken from the builder after the switch has filled it.
            await JySessionMgt.SendDataAsync(reqHisOrder.m_sRequestData);
        }

        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Marshalled to the dispatcher because handling touches controls and the bound item;
            // the empty catch drops any exception from parsing or display.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async () =>
            {
                try
                {
                    string strErroMessage = string.Empty;
                    string strPhoneTitle = string.Empty;
                    string strErroNum = string.Empty;
                    GarvilixJYAnaParseData anaParseData = e.AnaParseData;
                    int nErroNo = anaParseData.GetErrorNo();
                    string action = anaParseData.GetAction();
                    // Replies with any other action code match no case and are ignored.
                    switch (action)
                    {
                        case "406":
                        case "421":
                            strErroMessage = anaParseData.GetErrorMessage();
                            strPhoneTitle = GarvilixErroMessage.NullPhoneTitle;
                            strErroNum = string.Empty;
                            // A negative error number with a non-blank message counts as failure:
                            // the toast is shown, and for errors IsLoginOutError accepts, the
                            // trading login flag is cleared and a login command is raised. The
                            // break skips the data handling below.
                            if (nErroNo < 0 && !string.IsNullOrWhiteSpace(strErroMessage))
                            {
                                SelberelToastMessageDialog originalDialog = new SelberelToastMessageDialog();
                                originalDialog.Show(strPhoneTitle, strErroMessage);
                                if (GarvilixJYAnaParseData.IsLoginOutError(nErroNo))
                                {
                                    CZZSystem.Instance.m_isLoginJY = false;
                                    OnMenuMsg((int)ALNOVIK.Garvilix.Common.GarvilixMenuOnCommand.GeneralLoginJY);
                                }
                                break;
                            }
                            // Reached when the error number is zero or above, or the message is
                            // blank. For example, error -1 with a whitespace-only message fails
                            // the test above, so it is shown here and the data is still processed.
                            if (!string.IsNullOrEmpty(strErroMessage))
                            {
                                SelberelToastMessageDialog originalDialog = new SelberelToastMessageDialog();
                                originalDialog.Show(strPhoneTitle, strErroMessage);
                            }
                            switch (action)
                            {
                                //查询最大可取
                                case "406":
                                    m_pBindData.ReadData(anaParseData);
                                    break;
                                //委托确定
                                case "421":
                                    // After the repayment reply the balance query is sent again,
                                    // and its "406" reply refreshes m_pBindData.
                                    RequstData();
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
            Button barBtn = sender as Button;
            if (barBtn != null)
            {
                GarvilixReqMarginBuild reqHisOrder = new GarvilixReqMarginBuild();
                // The bottom-bar id comes from the button's Tag string, so the Tag must be
                // non-null or ToString throws.
                short nIndex = GarvilixConverter.StringToShort(barBtn.Tag.ToString());
                switch (nIndex)
                {
                    case (short)GarvilixBottomBarId.DirectRepayMoneyJYSure:
                        bool Check = await m_pBindData.CheckValue();
                        // Nothing is sent when validation fails.
                        if (!Check)
                            return;
                        reqHisOrder.GetDirectRepayMoneyStrXB(CZZSystem.Instance.m_RZRQJyAccount, m_pBindData.RepayMoney,
                        ((short)ALNOVIK.Garvilix.Common.GarvilixReqAction.RZ_RQ_DirectRepayMoney).ToString(), (short)eGarvilixReqType.Sytavo_Type);
                        break;
                }
                // Runs for any button after the switch; the builder is filled only on the confirm
                // id.
                await JySessionMgt.SendDataAsync(reqHisOrder.m_sRequestData);
            }
        }
    }
}
