/*
 * Runs a popup for adding a trading account. On load it asks the session for the securities-firm
 * list (action "200"). Choosing a firm asks for that firm's branches and account types (action
 * "201"). The confirm button sends the account details (action "208"). Every reply arrives in
 * OnRecvData, which fills the bound AddAccountData and preselects the first entries. Those
 * selections fire the picker handlers that set CurYybCode and CurAccountType, so these must run
 * before OkBtn_Click can pass CheckInput.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.UI.Controls.Base;
using NotificationsExtensions;
using Windows.UI.Xaml.Markup;
using Windows.UI.Core;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class AddAccountCrl : GarvilixJyBaseCrl, IComponentConnector
    {
        /// <summary>
        /// Raised when a "208" reply arrives, carrying Action and ActionState. GoBack also raises
        /// it, with empty arguments.
        /// </summary>
        public event AsyncPopupEventHandler Closed;
        private AddAccountData AddAccountData = new AddAccountData();
        /// <summary>
        /// Holds the chosen branch id. It stays empty until YybCodesPicker reports a selection, and
        /// CheckInput rejects it while empty.
        /// </summary>
        private string CurYybCode = string.Empty;
        private string CurAccountType = string.Empty;
        /// <summary>
        /// Action and ActionState are only handed back through Closed after a "208" reply. The
        /// parameterless constructor leaves them as 0 and null.
        /// </summary>
        private int Action; 
        private object ActionState;

        public AddAccountCrl()
        {
            this.InitializeComponent();
            // Binds the XAML to AddAccountData, so the lists that OnRecvData fills show up in the
            // pickers.
            this.DataContext = AddAccountData;
        }
        public AddAccountCrl(int action, object actionstate)
        {
            this.InitializeComponent();
            this.DataContext = AddAccountData;
            Action = action;
            ActionState = actionstate;
        }
        protected override async  void OnLoaded(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            
            //获取证券列表
            GarvilixReqJyBuild reqData = new GarvilixReqJyBuild(2003);
            // "200" is the action code that OnRecvData matches to recognise the firm-list reply.
            reqData.GetSecurities("200", 2003);
            await this.JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
        }
        protected override void OnUnloaded(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
           
        }
        private async void SecuritiesListPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early when a change adds no item, for example when the selection is cleared.
            if (e.AddedItems == null || e.AddedItems.Count <= 0) return;
            SecurityItem item = e.AddedItems.FirstOrDefault() as SecurityItem;
            GarvilixReqJyBuild reqData = new GarvilixReqJyBuild(2003);
            // Requests branches for the chosen firm's UniqueId. The "201" reply then refills the
            // branch and account-type pickers.
            reqData.GetYybList(item.UniqueId, "201", 2003);
            await this.JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
        }

        /// <summary>
        /// Runs synchronously and returns an already-completed task. The communication password is
        /// required only while TBCommPassword.Opacity is exactly 1. Example: a "201" reply with
        /// Commpassword 0 sets the opacity to 0, and an empty communication password then passes.
        /// </summary>
        private Task<bool> CheckInput()
        {
            //券商|营业部|交易账号|交易密码
            if (string.IsNullOrEmpty(CurYybCode) || string.IsNullOrEmpty(CurAccountType) || 
                string.IsNullOrEmpty(TBAccount.Text) || string.IsNullOrEmpty(TBPassword.Password)
                || (this.TBCommPassword.Opacity == 1 && string.IsNullOrEmpty(TBCommPassword.Password))) 
            { 
                NotificationsExtensions.SelberelToastMessageDialog toastDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullUserPsw);
                return Task.FromResult<bool>(false);
            }
            return Task.FromResult<bool>(true);
        }

        private void YybCodesPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count <= 0) return;
            YybItem item = e.AddedItems.FirstOrDefault() as YybItem;
            // Stores the branch id that OkBtn_Click sends with the add-account request.
            CurYybCode = item.UniqueId;
        }

        private void AccountTypeListPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count <= 0) return;
            AccountTypeItem item = e.AddedItems.FirstOrDefault() as AccountTypeItem;
            CurAccountType = item.UniqueId;
        }
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Moves all reply handling onto the UI thread, because it updates pickers and shows
            // dialogs.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                async () =>
                {
                    base.OnRecvData(sender, e);
                    GarvilixJYAnaParseData NetMess = e.AnaParseData;
                    int nErrorNo = NetMess.GetErrorNo();
                    string strAction = (string)NetMess.GetAction();
                    string strErroMsg = (string)NetMess.GetErrorMessage();

                    // Drops replies to any other action, since the session delivers every reply to
                    // this handler.
                    if (strAction != "200" && strAction != "201" && strAction != "208") return;

                    // Shows an error only when the server sent a message. The check after this
                    // stops processing of any negative error number either way.
                    if (nErrorNo < 0 && !string.IsNullOrEmpty(strErroMsg))
                    {
                        await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                            () =>
                            {
                                NotificationsExtensions.SelberelToastMessageDialog toastDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                                toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                                return;
                            });
                    }
                    if (nErrorNo < 0) return;

                    if (strAction == "200")
                    {
                        await this.SecuritiesListPicker.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                            () =>
                            {
                                List<string[]> List = new List<string[]>();
                                List = NetMess.GetGridValue(null, "|");
                                AddAccountData.ReadSecurityData(List);
                                if (AddAccountData.SecurityItems != null && AddAccountData.SecurityItems.Count > 0)
                                {
                                    // Setting the first firm fires
                                    // SecuritiesListPicker_SelectionChanged, which requests that
                                    // firm's branches automatically.
                                    SecuritiesListPicker.SelectedItem = AddAccountData.SecurityItems[0];
                                }
                            });
                    }
                    else if (strAction == "201")
                    {
                        await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                     () =>
                     {
                         List<string[]> List = new List<string[]>();
                         List = NetMess.GetGridValue(null, "|");
                         // Account types come from a named value, separate from the "|"-split grid
                         // rows that list the branches.
                         string AccountTypeData = NetMess.GetValueByName(CGarvilixRequestParamID.AccountType);
                         AddAccountData.ReadYybTypeData(List, AccountTypeData);
                         if (AddAccountData.AccountTypeItems != null && AddAccountData.AccountTypeItems.Count > 0)
                         {
                             // Setting the selection fires AccountTypeListPicker_SelectionChanged,
                             // which fills CurAccountType.
                             AccountTypeListPicker.SelectedItem = AddAccountData.AccountTypeItems[0];
                         }
                         if (AddAccountData.YybItemItems != null && AddAccountData.YybItemItems.Count > 0)
                         {
                             // Likewise fires YybCodesPicker_SelectionChanged, which fills
                             // CurYybCode.
                             YybCodesPicker.SelectedItem = AddAccountData.YybItemItems[0];
                         }
                         int Commpassword = NetMess.GetIntValue(CGarvilixRequestParamID.Commpassword, 0);
                         // Uses the integer flag directly as opacity. 1 shows the field and makes
                         // it mandatory in CheckInput, and 0 hides it.
                         this.TBCommPassword.Opacity = Commpassword;
                     });
                    }
                    else if (strAction == "208")
                    {
                        // Errors have already returned above, so any message here comes with a
                        // non-negative error number and is shown before closing.
                        if (!string.IsNullOrEmpty(strErroMsg))
                        {
                            NotificationsExtensions.SelberelToastMessageDialog toastDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                            toastDialog.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                        }

                        AsyncPopupEventArgs PopEvArgs = new AsyncPopupEventArgs(Action, ActionState);
                        if (Closed != null)
                        {
                            Closed(this, PopEvArgs);
                        }
                    }
                });
        }

        private async void OkBtn_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (!await CheckInput()) return;
            if (CurYybCode != null)
            {
                GarvilixReqJyBuild reqData = new GarvilixReqJyBuild(2003);
                // Sends the communication password even when the field is hidden; it is then
                // whatever the box holds, possibly empty.
                reqData.GetAddAccount(CurAccountType, TBAccount.Text, CurYybCode, TBPassword.Password, TBCommPassword.Password, "208", 2003);
                await this.JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
            }
        }

        protected void GoBack(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Uses PopupEmpty, so a subscriber receives none of the constructor's Action or
            // ActionState.
            if (Closed != null) Closed(this, AsyncPopupEventArgs.PopupEmpty);
        }
    }
}
