/*
 * Provides a trade password change form and sends the change request for one of three account
 * kinds, chosen by the action code given to the constructor. The constructor builds a
 * ChagePasswordItem, binds it as DataContext and sets up the app bar and half-transparent
 * backgrounds. Menu command 3815 calls SendQueryData, which validates input through the item's
 * ConfirmEdit, builds a request with the matching builder and sends it on JySessionMgt. OnRecvData
 * handles replies tagged "112", "432" or "173" on the UI thread: it shows any error text, clears
 * the matching login flag for the first two and raises GoBack through the js delegate.
 */
using NotificationsExtensions;
using System;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class ChangePasswordCrl : GarvilixJyBaseCrl
    {
        public delegate void ClickHandler(object sender, RoutedEventArgs e);
        //用一个全局变量 来做点击系统事件的引用。
        private ClickHandler js;

        /// <summary>
        /// View model bound as DataContext; supplies the password type list, the selected index and
        /// the old and new values that SendQueryData reads.
        /// </summary>
        private ChagePasswordItem pContent;

        /// <summary>
        /// Creates the password change control for the given page title and action code.
        /// </summary>
        /// <param name="strPageTitle">The page title.</param>
        /// <param name="nAction">The action code for this page.</param>
        public ChangePasswordCrl(string strPageTitle, short nAction)
        {
            this.InitializeComponent();
            this.PageTitle.Text = strPageTitle;
            this.pContent = new ChagePasswordItem(nAction);
            this.DataContext = this.pContent;
            // Stored so OnMenuMsg and the selection handler can later pass the same action code
            // on.
            this.m_nActionNum = nAction;
            base.InitAppBarContent(this.m_nActionNum);

             this.BottomBar.Children.Add(BottomBarcontent);

          
            // Both grids get the same color at 0.5 opacity so the form and app bar look alike.
            this.BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.BackgroundGird.Opacity = 0.5;
            this.AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.AppBarBackGroungGrid.Opacity = 0.5;
        }

        /// <summary>
        /// When changing password type, notifies the view model.
        /// </summary>
        void OnPasswordTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var ctl = sender as ComboBox;
                var item = ctl.SelectedItem;
                // A cleared selection is ignored; if sender is not a ComboBox, ctl is null and the
                // resulting exception is swallowed by the empty catch.
                if (item == null) return;

                // Passes the action code rather than the selected item, so the view model reads
                // its own selection state.
                pContent.OnPasswordTypeChanged(m_nActionNum);
            }
            catch { }
        }

        protected async override void OnMenuMsg(short nID)
        {
            switch (nID)
            {
                // Command 3815 submits the form; every other ID goes to the base handler.
                case 3815:
                    this.SendQueryData(this.m_nActionNum);
                    break;
                default:
                    base.OnMenuMsg(nID);
                    break;
            }

        }

        #region action
        public async void SendQueryData(int nActionNum)
        {
            // All three builders are created up front, but only the one matching the action code
            // is filled and sent.
            var pJy = new GarvilixReqJyBuild(2003);
            var pRzrqData = new GarvilixReqMarginBuild();
            var pqihuo = new GarvilixReqFutureBuild();

            try
            {
                var bPassed = false;
                var strType = string.Empty;
                var strOld = string.Empty;
                var strNew = string.Empty;

                // An action code outside these three cases sends nothing.
                switch (nActionNum)
                {
                    case (int)CSystemAction.Change_Trade_Password:
                        // With no view model, bPassed stays false, so the break below skips
                        // sending; a false ConfirmEdit stops it the same way.
                        if (this.pContent != null) { bPassed = await this.pContent.ConfirmEdit(); }
                        if (!bPassed) break;

                        // SelectIndex indexes PasswordTypeGroup directly; an out-of-range index
                        // throws and is swallowed by the outer catch.
                        strType = this.pContent.PasswordTypeGroup[this.pContent.SelectIndex].PasswordTypeValue;
                        strOld = this.pContent.OldPasswordValue;
                        strNew = this.pContent.NewPasswordValue;
                        // The "112" tag is what OnRecvData later matches to recognise this reply.
                        pJy.GetChangePasword(strType, strOld, strNew, "112", 2003);
                        await this.JySessionMgt.SendDataAsync(pJy.m_sRequestData, true);
                        break;
                    case (int)CSystemAction.Rzrq_Trade_Account_Change_Password:
                        if (this.pContent != null) { bPassed = await this.pContent.ConfirmEdit(); }
                        if (!bPassed) break;

                        strType = this.pContent.PasswordTypeGroup[this.pContent.SelectIndex].PasswordTypeValue;
                        strOld = this.pContent.OldPasswordValue;
                        strNew = this.pContent.NewPasswordValue;
                        // The margin request uses the stored margin account and the "432" tag.
                        pRzrqData.GetModifyPassWord(CZZSystem.Instance.m_RZRQJyAccount, strType, strOld, strNew, "432", 2003);
                        await this.JySessionMgt.SendDataAsync(pRzrqData.m_sRequestData, true);

                        break;
                    case (int)GarvilixUserFunctionType.UFuzEditPasswordPhone:
                        if (this.pContent != null) { bPassed = await this.pContent.ConfirmEdit(); }
                        if (!bPassed) break;

                        strType = this.pContent.PasswordTypeGroup[this.pContent.SelectIndex].PasswordTypeValue;
                        strOld = this.pContent.OldPasswordValue;
                        strNew = this.pContent.NewPasswordValue;
                        // The futures request uses the stored futures account and the "173" tag.
                        pqihuo.GetModifyPassWord(CZZSystem.Instance.m_FutureJyAccount, strType, strOld, strNew, "173", 2003);
                        await this.JySessionMgt.SendDataAsync(pqihuo.m_sRequestData, true);
                        break;
                }
            }
            catch (Exception ex) { }
        }

        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            try
            {
                // The reply is handled on the UI thread because it shows a dialog and raises
                // GoBack, which touches page state.
                await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                  new Windows.UI.Core.DispatchedHandler(async () =>
                  {
                      var errorMessage = string.Empty;
                      var action = string.Empty;

                      var pAnaly = e.AnaParseData;
                      var error = pAnaly.GetErrorNo();
                      action = pAnaly.GetAction();
                      // Replies with any other action tag return without doing anything.
                      if (action == "112"
                          || action == "432"
                          || action == "173")
                       {
                          errorMessage = pAnaly.GetErrorMessage();
                          // The toast appears only for non-empty error text; processing continues
                          // either way.
                          if (!string.IsNullOrEmpty(errorMessage))
                          {
                              SelberelToastMessageDialog zd = new SelberelToastMessageDialog();
                              zd.Show(GarvilixErroMessage.NullPhoneTitle, errorMessage);
                            }
                        }
                      else
                      {
                          return;
                      }
                      // The login flag is cleared and GoBack raised whether or not an error
                      // message was shown.
                      switch (action)
                      {
                          case "112":
                              CZZSystem.Instance.m_isLoginJY = false;
                              if (js != null)
                              {
                                  js(this, new RoutedEventArgs());
                              }
                              break;
                          case "432":
                              CZZSystem.Instance.m_isLoginRZRQ = false;
                              if (js != null)
                              {
                                  js(this, new RoutedEventArgs());
                              }
                              break;
                          // The "173" reply clears no login flag and only raises GoBack.
                          case "173":
                              if (js != null)
                              {
                                  js(this, new RoutedEventArgs());
                              }
                              break;
                      }
                  }));
            }
            catch (Exception ex) { }
        }

        #endregion

        //添加页面返回委托事件
        public event ClickHandler GoBack
        {
            // Add and remove forward to js, so every subscriber is invoked when OnRecvData calls
            // it.
            add
            {
                this.js += value;
            }
            remove
            {
                this.js -= value;
            }
        }
    }

}
