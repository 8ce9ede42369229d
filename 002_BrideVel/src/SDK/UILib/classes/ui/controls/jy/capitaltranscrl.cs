/*
 * A form control that collects a currency, bank, account, amount and passwords, then sends one
 * transfer or balance request chosen by the action number passed to the constructor. The
 * constructor binds the pickers to m_pCapitalTransData and picks a ZZCardBankTrans instance for
 * the action. OnLoaded relabels and rearranges the grid through SetLayout. It then either fills
 * the first picker from that instance or sends a query ("340" or "176"); OnRecvData stores the
 * reply in the instance before filling the picker. Each selection handler narrows the next picker
 * from the earlier choice, and OnOkClick validates the input with CheckInputCardToSecurities
 * before building and sending the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Net;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.MS.Req;
using Windows.UI.Core;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.UI.Controls.Base;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class CapitalTransCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// Set in OnLoaded from TZTquoteres.IsMultiAccount for the current action. It decides
        /// whether OnLoaded sends the "340" account query first, and whether
        /// CheckInputCardToSecurities requires an account to be selected.
        /// </summary>
        private bool IsMultiAccount = false;
        /// <summary>
        /// Holds every label text, visibility flag, item list and selected index the form shows. It
        /// is the DataContext, so the SetLayout and Read* calls change the screen through it rather
        /// than through the controls.
        /// </summary>
        private GarvilixCapitalTransData m_pCapitalTransData = new GarvilixCapitalTransData();
        /// <summary>
        /// Supplies the currency, bank and account lists and the name-to-code maps for the current
        /// action. It stays null for actions the constructor's switch does not list, and OnLoaded
        /// then sends nothing and fills nothing.
        /// </summary>
        private ZZCardBankTrans m_pCurZZCardBankTrans = null;
        /// <summary>
        /// Chooses which picker leads the cascade. When true (the starting value), the currency is
        /// picked first and filters the banks. When false, SetLayout moves the bank row above the
        /// currency row, and the bank choice filters the currencies.
        /// </summary>
        private bool m_bIsCurrencyToBank = true;

        /// <summary>
        /// Leaves m_nActionNum at whatever the base class holds and never sets
        /// m_pCurZZCardBankTrans. OnLoaded therefore skips all list filling and all requests for a
        /// control built this way.
        /// </summary>
        public CapitalTransCrl()
        {
            this.InitializeComponent();
            DataContext = m_pCapitalTransData;
            // The pickers keep references to the collection instances that exist at this point.
            // Later ReadCurrencyData, ReadBankData and ReadAccountData calls reach the screen only
            // through these collections.
            this.CurrencyListPicker.ItemsSource = m_pCapitalTransData.CurrencyItems;
            this.BankListPicker.ItemsSource = m_pCapitalTransData.BankItems;
            this.AccountListPicker.ItemsSource = m_pCapitalTransData.AccountItems;
            // Runs with m_nActionNum as inherited, since this constructor assigns no action.
            InitAppBarContent(m_nActionNum);
            this.BottomBar.Children.Add(BottomBarcontent);
            this.ContentPanel.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            ContentPanel.Opacity = 0.5;
            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but it records the action and picks the
        /// data source for it.
        /// </summary>
        public CapitalTransCrl(short nAction)
        {
            this.InitializeComponent();
            DataContext = m_pCapitalTransData;
            this.CurrencyListPicker.ItemsSource = m_pCapitalTransData.CurrencyItems;
            this.BankListPicker.ItemsSource = m_pCapitalTransData.BankItems;
            this.AccountListPicker.ItemsSource = m_pCapitalTransData.AccountItems;

            // Assigned before InitAppBarContent so the app bar is built for this action rather
            // than for the inherited value.
            m_nActionNum = nAction;
            InitAppBarContent(m_nActionNum);
            this.BottomBar.Children.Add(BottomBarcontent);
            this.ContentPanel.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            ContentPanel.Opacity = 0.5;
            AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            AppBarBackGroungGrid.Opacity = 0.5;
            // Groups actions by data source. For example, 3809 and 4151 both use
            // GetInstance(3801), 4206 and 4207 use GetInstance(4201), and 4385 to 4387 use
            // GetInstance(4401). Actions 3850 to 3853 and any other value fall to default, which
            // leaves the field null.
            switch (nAction)
            {
                case 3808:
                case 3809:
                case 3811:
                case 4151:
                    m_pCurZZCardBankTrans = ZZCardBankTrans.GetInstance(3801);
                    break;
                case 4206:
                case 4207:
                    m_pCurZZCardBankTrans = ZZCardBankTrans.GetInstance(4201);
                    break;
                case 4385:
                case 4386:
                case 4387:
                    m_pCurZZCardBankTrans = ZZCardBankTrans.GetInstance(4401);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs after the control is in the tree. SetLayout goes first so the labels and rows are
        /// in place before any list is filled. Then, unless m_pCurZZCardBankTrans is null, it
        /// either requests data or fills the lead picker straight from the instance.
        /// </summary>
        protected async override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            SetLayout(m_nActionNum);
            IsMultiAccount = TZTquoteres.IsMultiAccount(m_nActionNum);
            if (m_pCurZZCardBankTrans != null)
            {
                switch (m_nActionNum)
                {
                    // Actions 4206 and 4207 always start with the "176" bank-account query built
                    // by GarvilixReqFutureBuild, whatever IsMultiAccount says. The lists are
                    // filled only when OnRecvData handles the "176" reply.
                    case 4206:
                    case 4207:
                        GarvilixReqFutureBuild reqData = new GarvilixReqFutureBuild();
                        reqData.GetInquireBank("", "", "176", 2003);
                        await JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
                        break;
                    default:
                        // In the multi-account case the lists are filled later from the "340"
                        // reply in OnRecvData. Otherwise the instance already holds the lists, and
                        // the lead picker is filled at once.
                        if (IsMultiAccount)
                        {
                            InquireMoreAccount();
                        }
                        else
                        {
                            // Fills only the lead picker. The other pickers stay empty until their
                            // selection handlers run.
                            if (m_bIsCurrencyToBank)
                            {
                                m_pCapitalTransData.ReadCurrencyData(m_pCurZZCardBankTrans.CurrencyList);
                            }
                            else
                            {
                                m_pCapitalTransData.ReadBankData(m_pCurZZCardBankTrans.BankList);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the label texts and visibility flags on the data object, and for some actions moves
        /// controls to other grid rows. Actions it does not list keep the XAML layout and labels
        /// unchanged.
        /// </summary>
        private void SetLayout(short nActionNum)
        {
            switch (nActionNum)
            {
                case 3808:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "转账币种";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转账银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Visible;
                    // In bank-first mode, the bank label and picker move to row 0 and the currency
                    // pair to row 1, so the screen order matches the filtering order.
                    if (!m_bIsCurrencyToBank)
                    {
                        Grid.SetRow(CurrencyTextBlock, 1);
                        Grid.SetRow(CurrencyListPicker, 1);
                        Grid.SetRow(BankTextBlock, 0);
                        Grid.SetRow(BankListPicker, 0);
                    }
                    break;
                case 3809:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "转账币种";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转账银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Visible;
                    if (!m_bIsCurrencyToBank)
                    {
                        Grid.SetRow(CurrencyTextBlock, 1);
                        Grid.SetRow(CurrencyListPicker, 1);
                        Grid.SetRow(BankTextBlock, 0);
                        Grid.SetRow(BankListPicker, 0);
                    }
                    break;
                case 3811:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "币种类型";
                    this.m_pCapitalTransData.BankTypeTextBlock = "银行列表";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Collapsed;
                    break;
                // Action 4151 shows the transfer-in area (IsCapitalTrac visible) and hides both
                // password inputs. It stacks account in row 1, bank in row 2, ChangeIntoGrid in
                // row 3 and amount in row 4. Of all the actions this method lists, only 4151 makes
                // IsCapitalTrac visible.
                case 4151:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "币种类型";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转出银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "转出账号";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Visible;
                    this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Collapsed;
                    Grid.SetRow(AccountListPicker, 1);
                    Grid.SetRow(AccountTypeTextBlock, 1);
                    Grid.SetRow(BankTextBlock, 2);
                    Grid.SetRow(BankListPicker, 2);
                    Grid.SetRow(ChangeIntoGrid, 3);
                    Grid.SetRow(MoneyTextBlock, 4);
                    Grid.SetRow(TBMoneyAmount, 4);
                    break;
                // Hides the account picker and its label directly on the controls, then moves
                // amount to row 2 and passwords to row 3 to close the gap.
                // CheckInputCardToSecurities skips the account check for 4206 and 4207 to match.
                case 4206:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "转账币种";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转账银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.AccountListPicker.Visibility = Visibility.Collapsed;
                    this.AccountTypeTextBlock.Visibility = Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Visible;
                    if (!m_bIsCurrencyToBank)
                    {
                        Grid.SetRow(CurrencyTextBlock, 1);
                        Grid.SetRow(CurrencyListPicker, 1);
                        Grid.SetRow(BankTextBlock, 0);
                        Grid.SetRow(BankListPicker, 0);
                    }
                    Grid.SetRow(MoneyTextBlock, 2);
                    Grid.SetRow(TBMoneyAmount, 2);
                    Grid.SetRow(PasswordBlockPanel, 3);
                    Grid.SetRow(PasswordTextPanel, 3);
                    break;
                case 4207:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "转账币种";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转账银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.AccountListPicker.Visibility = Visibility.Collapsed;
                    this.AccountTypeTextBlock.Visibility = Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Visible;
                    if (!m_bIsCurrencyToBank)
                    {
                        Grid.SetRow(CurrencyTextBlock, 1);
                        Grid.SetRow(CurrencyListPicker, 1);
                        Grid.SetRow(BankTextBlock, 0);
                        Grid.SetRow(BankListPicker, 0);
                    }
                    Grid.SetRow(MoneyTextBlock, 2);
                    Grid.SetRow(TBMoneyAmount, 2);
                    Grid.SetRow(PasswordBlockPanel, 3);
                    Grid.SetRow(PasswordTextPanel, 3);
                    break;
                case 4385:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "转账币种";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转账银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Visible;
                    if (!m_bIsCurrencyToBank)
                    {
                        Grid.SetRow(CurrencyTextBlock, 1);
                        Grid.SetRow(CurrencyListPicker, 1);
                        Grid.SetRow(BankTextBlock, 0);
                        Grid.SetRow(BankListPicker, 0);
                    }
                    break;
                // Unlike 4385, this case sets only PwdTextBlock, with different text, and leaves
                // PwdTextBlockFund as it was.
                case 4386:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "转账币种";
                    this.m_pCapitalTransData.BankTypeTextBlock = "转账银行";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Visible;
                    if (!m_bIsCurrencyToBank)
                    {
                        Grid.SetRow(CurrencyTextBlock, 1);
                        Grid.SetRow(CurrencyListPicker, 1);
                        Grid.SetRow(BankTextBlock, 0);
                        Grid.SetRow(BankListPicker, 0);
                    }
                    break;
                // Like 3811, action 4387 collapses the amount field. CheckInputCardToSecurities
                // tests the amount only when TBMoneyAmount is visible, so no amount is needed for
                // these actions.
                case 4387:
                    this.m_pCapitalTransData.CurrentcyTextBlock = "币种类型";
                    this.m_pCapitalTransData.BankTypeTextBlock = "银行列表";
                    this.m_pCapitalTransData.AccountTypeTextBlock = "资金账号";
                    this.m_pCapitalTransData.PwdTextBlock = "银行密码";
                    this.m_pCapitalTransData.PwdTextBlockFund = "资金密码";
                    this.m_pCapitalTransData.IsCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
                    this.m_pCapitalTransData.IsShowMoneyAmount = Windows.UI.Xaml.Visibility.Collapsed;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 查多账号
        /// </summary>
        private async void InquireMoreAccount()
        {
            // Sends the "340" account query for the listed actions. The reply comes back through
            // OnRecvData, which saves it and then fills the lead picker.
            GarvilixReqJyBuild reqData = new GarvilixReqJyBuild(2003);
            switch (m_nActionNum)
            {
                case 3808:
                case 3809:
                case 3811:
                case 4151:
                case 4385:
                case 4386:
                case 4387:
                    reqData.GetQueryMoreAcount(CZZSystem.Instance.m_CurJyAccount, "340", 2003);
                    await JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
                    break;
                // No request is sent for 3850 to 3853 or for any other action, so those never
                // receive a "340" reply.
                case 3850:
                case 3851:
                case 3852:
                case 3853:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the picker that follows the currency choice. Any exception, such as an
        /// out-of-range selected index or a null m_pCurZZCardBankTrans, is only logged by its
        /// message, and the handler returns.
        /// </summary>
        private void OnCurrencyListPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Deselection alone raises the event with no added items. The guard skips that
                // case so a cleared selection does not rebuild the lists.
                if (e.AddedItems == null || e.AddedItems.Count <= 0)
                {
                    return;
                }
                List<String> lstBank = null;
                switch (m_nActionNum)
                {
                    case 3808:
                    case 3809:
                    case 3811:
                    case 4206:
                    case 4207:
                    case 4385:
                    case 4386:
                    case 4387:
                        // Currency-first mode: the bank list becomes the banks offered for the
                        // chosen currency.
                        if (m_bIsCurrencyToBank)
                        {
                            lstBank = m_pCurZZCardBankTrans.GetBankListByCurrency(m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue);
                            m_pCapitalTransData.ReadBankData(lstBank);
                        }
                        else
                        {
                            // Bank-first mode: the currency is the second choice, so accounts are
                            // narrowed to those matching both. For example, if the bank yields
                            // accounts {A, B} and the currency yields {B, C}, GetSameItems gives
                            // the account list it computes from the two.
                            List<String> lstOutBanks = m_pCurZZCardBankTrans.GetAccountListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue);
                            List<String> lstCurrencys = m_pCurZZCardBankTrans.GetAccountListByCurrency(m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue);
                            lstBank = GarvilixCompare.GetSameItems(lstOutBanks, lstCurrencys);
                            m_pCapitalTransData.ReadAccountData(lstBank);
                           
                        }
                        break;
                    // For 4151, the same currency-filtered list fills both the out-account and the
                    // in-account pickers. The in-side bank list then follows from
                    // OnInAccountListPickerSelectionChanged.
                    case 4151:
                        lstBank = m_pCurZZCardBankTrans.GetAccountListByCurrency(m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue);
                        m_pCapitalTransData.ReadAccountData(lstBank);
                        m_pCapitalTransData.ReadInAccountData(lstBank);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged without telling the user, so the dependent picker simply
                // keeps its previous contents.
                GarvilixLog.Write(ex.Message);
            }
        }

        /// <summary>
        /// Refills the dependent list after a bank choice and sets the two password visibilities
        /// from the bank's flags. For 4151 it queries the balance instead. It is async only because
        /// the 4151 branch awaits a send.
        /// </summary>
        private async void OnOutBankListPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems == null || e.AddedItems.Count <= 0)
                {
                    return;
                }
                switch (m_nActionNum)
                {
                    // For 3811 and 4387, flag "5" controls the bank password and flag "6" the fund
                    // password, each checked against the selected bank name through
                    // IsShowPassWordByFlag.
                    case 3811:
                    case 4387:
                        List<String> lstAccount = null;
                        if (m_bIsCurrencyToBank)
                        {
                            lstAccount = m_pCurZZCardBankTrans.GetAccountListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue);
                            List<String> lstCurrency = m_pCurZZCardBankTrans.GetAccountListByCurrency(m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue);
                            List<String> lstRes = GarvilixCompare.GetSameItems(lstAccount, lstCurrency);
                            m_pCapitalTransData.ReadAccountData(lstRes);
                        }
                        else
                        {
                            List<String> currencyList = (m_pCurZZCardBankTrans.GetCurrencyListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue));
                            m_pCapitalTransData.ReadCurrencyData(currencyList);
                        }
                        // Both visibilities are recomputed on every bank change, so switching
                        // banks can show or hide the password boxes even after the user typed into
                        // them.
                        if (m_pCurZZCardBankTrans.IsShowPassWordByFlag(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue, "5", true))
                        {
                            this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Visible;
                        }
                        else
                        {
                            this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Collapsed;
                        }
                        if (m_pCurZZCardBankTrans.IsShowPassWordByFlag(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue, "6", true))
                        {
                            this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Visible;
                        }
                        else
                        {
                            this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Collapsed;
                        }
                        break;
                    // Same account or currency narrowing as above, but these actions check flags
                    // "3" (bank password) and "4" (fund password).
                    case 3808:
                    case 4206:
                    case 4385:
                        List<String> lstAccount1 = null;
                        if (m_bIsCurrencyToBank)
                        {
                            lstAccount1 = m_pCurZZCardBankTrans.GetAccountListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue);
                            List<String> lstCurrency1 = m_pCurZZCardBankTrans.GetAccountListByCurrency(m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue);
                            List<String> lstRes1 = GarvilixCompare.GetSameItems(lstAccount1, lstCurrency1);
                            m_pCapitalTransData.ReadAccountData(lstRes1);
                        }
                        else
                        {
                            List<String> currencyList = (m_pCurZZCardBankTrans.GetCurrencyListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue));
                            m_pCapitalTransData.ReadCurrencyData(currencyList);
                        }
                        if (m_pCurZZCardBankTrans.IsShowPassWordByFlag(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue, "3", true))
                        {
                            this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Visible;
                        }
                        else
                        {
                            this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Collapsed;
                        }
                        if (m_pCurZZCardBankTrans.IsShowPassWordByFlag(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue, "4", true))
                        {
                            this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Visible;
                        }
                        else
                        {
                            this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Collapsed;
                        }
                        break;
                    // These actions check flags "1" (bank password) and "2" (fund password).
                    // Otherwise they follow the same steps as the two groups above.
                    case 3809:
                    case 4207:
                    case 4386:
                        List<String> lstAccount2 = null;
                        if (m_bIsCurrencyToBank)
                        {
                            lstAccount2 = m_pCurZZCardBankTrans.GetAccountListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue);
                            List<String> lstCurrency2 = m_pCurZZCardBankTrans.GetAccountListByCurrency(m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue);
                            List<String> lstRes2 = GarvilixCompare.GetSameItems(lstAccount2, lstCurrency2);
                            m_pCapitalTransData.ReadAccountData(lstRes2);
                        }
                        else
                        {
                            List<String> currencyList = (m_pCurZZCardBankTrans.GetCurrencyListByBank(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue));
                            m_pCapitalTransData.ReadCurrencyData(currencyList);
                        }
                        if (m_pCurZZCardBankTrans.IsShowPassWordByFlag(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue, "1", true))
                        {
                            this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Visible;
                        }
                        else
                        {
                            this.m_pCapitalTransData.IsShowPassWordBank = Visibility.Collapsed;
                        }
                        if (m_pCurZZCardBankTrans.IsShowPassWordByFlag(m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue, "2", true))
                        {
                            this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Visible;
                        }
                        else
                        {
                            this.m_pCapitalTransData.IsShowPassWordFund = Visibility.Collapsed;
                        }
                        break;
                    // Queries the balance for the chosen out-account and currency with action
                    // "194". OnRecvData writes the reply into TotalMoneyAmount.
                    case 4151:
                        String strAccount = String.Empty;
                        strAccount = m_pCapitalTransData.AccountItems[m_pCapitalTransData.AccountSelectIndex].ItemValue;
                        if (strAccount == null || strAccount.Trim().Length < 1)
                        {
                            return;
                        }
                        String strCurrency = m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue;
                        String strNoCurrency = String.Empty;
                        // The request needs the currency's code, not its display name. If the name
                        // is missing from CurrencyNameToNoMap, strNoCurrency stays empty and the
                        // next check returns without sending.
                        if (m_pCurZZCardBankTrans.CurrencyNameToNoMap.ContainsKey(strCurrency))
                        {
                            strNoCurrency = m_pCurZZCardBankTrans.CurrencyNameToNoMap[strCurrency];
                        }
                        if (strNoCurrency == null || strNoCurrency.Trim().Length < 1)
                        {
                            return;
                        }
                        // A fresh builder is made for each bank change, so each balance query
                        // carries only this account and currency.
                        GarvilixReqJyBuild reqData = new GarvilixReqJyBuild(2003);
                        //查询余额
                        reqData.GetQueryCapitalBalance(CZZSystem.Instance.m_CurJyAccount, strAccount, strNoCurrency, "194", 2003);
                        await JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GarvilixLog.Write(ex.Message);
            }
        }

        private void OnInBankListPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Only 4151 acts here: the bank list is replaced with the banks tied to the chosen
        /// out-account. The other listed cases do nothing.
        /// </summary>
        private void OnOutAccountListPickerSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems == null || e.AddedItems.Count <= 0)
                {
                    return;
                }
                switch (m_nActionNum)
                {
                    case 3808:
                    case 3809:
                        break;
                    case 3810:
                        break;
                    case 3811:
                        break;
                    // This calls ReadBankData, which triggers the bank selection handler. For 4151
                    // that handler then sends the "194" balance query.
                    case 4151:
                        List<String> lstRes = m_pCurZZCardBankTrans.GetBankListByAccount(m_pCapitalTransData.AccountItems[m_pCapitalTransData.AccountSelectIndex].ItemValue);
                        m_pCapitalTransData.ReadBankData(lstRes);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GarvilixLog.Write(ex.Message);
            }
        }

        /// <summary>
        /// Only 4151 acts here, filling the transfer-in bank list from the account chosen in the
        /// transfer-in picker.
        /// </summary>
        private void OnInAccountListPickerSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems == null || e.AddedItems.Count <= 0)
                {
                    return;
                }
                switch (m_nActionNum)
                {
                    case 3808:
                    case 3809:
                        break;
                    case 3810:
                        break;
                    case 3811:
                        break;
                    case 4151:
                        // Reads from AccountTracItems and AccountTracSelectIndex, the in-side list
                        // that OnCurrencyListPicker_SelectionChanged filled alongside the out-side
                        // accounts.
                        List<String> lstRes = m_pCurZZCardBankTrans.GetBankListByAccount(m_pCapitalTransData.AccountTracItems[m_pCapitalTransData.AccountTracSelectIndex].ItemValue);
                        m_pCapitalTransData.ReadInBankData(lstRes);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GarvilixLog.Write(ex.Message);
            }
        }

        /// <summary>
        /// Handles every reply in two passes. The first shows any server error message for the
        /// actions this form sends. The second applies the data for "340", "194" and "176". Replies
        /// with other action codes are ignored.
        /// </summary>
        protected async override void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            base.OnRecvData(sender, e);
            GarvilixJYAnaParseData pAnaParseData = e.AnaParseData;
            String func = pAnaParseData.GetErrorNo().ToString();
            String action = pAnaParseData.GetAction();
            String strErroMsg = pAnaParseData.GetErrorMessage();
            // Covers every action code this form sends, so an error on any of its own requests
            // reaches the user as a toast. The toast goes through the Dispatcher so it is shown on
            // the UI thread.
            switch (action)
            {
                case "340":
                case "344":
                case "345":
                case "194"://查询资金帐户
                case "176"://查银行账户余额
                case "126":
                case "425":
                case "367":
                case "128":
                case "427":
                case "341":
                    if (!String.IsNullOrEmpty(strErroMsg))
                    {
                        //显示错误信息
                        await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
                        {
                            NotificationsExtensions.SelberelToastMessageDialog toast = new NotificationsExtensions.SelberelToastMessageDialog();
                            toast.Show(GarvilixErroMessage.NullPhoneTitle, strErroMsg);
                        });
                    }
                    break;
                default:
                    break;
            }
            // The second pass runs even after an error toast, so a failed "340" or "176" reply is
            // still saved and the lists are rebuilt from whatever it held.
            switch (action)
            {
                // The reply must be saved into m_pCurZZCardBankTrans before the lists are read,
                // because the Read* calls below take their data from that instance.
                case "340":
                    SaveMultiAccountInfo(pAnaParseData);
                    switch (m_nActionNum)
                    {
                        case 3808:
                        case 3809:
                        case 3811:
                        case 4385:
                        case 4386:
                        case 4387:
                            if (m_bIsCurrencyToBank)
                            {
                                m_pCapitalTransData.ReadCurrencyData(m_pCurZZCardBankTrans.CurrencyList);
                            }
                            else
                            {
                                m_pCapitalTransData.ReadBankData(m_pCurZZCardBankTrans.BankList);
                            }
                            break;
                        // For 4151 the currency always leads, whatever m_bIsCurrencyToBank holds.
                        case 4151:
                            m_pCapitalTransData.ReadCurrencyData(m_pCurZZCardBankTrans.CurrencyList);
                            break;
                        default:
                            break;
                    }
                    break;
                // Takes the balance from the column whose index the reply names under
                // "usableindex".
                case "194"://查询资金帐户
                    List<String[]> lstRes = pAnaParseData.GetGridValue(null, true);
                    int nCurrencyIndex = Convert.ToInt32(pAnaParseData.GetMapValueByKey("usableindex"));
                    foreach (String[] strs in lstRes)
                    {
                        // Each row overwrites the value, so with several rows only the last one
                        // stays. For example, rows "100" then "250" leave "250".
                        m_pCapitalTransData.TotalMoneyAmount = strs[nCurrencyIndex];
                    }
                    break;
                // Reply to the query that OnLoaded sends for 4206 and 4207. It is saved first, and
                // then the lead picker is filled for those two actions only.
                case "176":
                    SaveFutureaBankAccountInfo(pAnaParseData);
                    switch (m_nActionNum)
                    {
                        case 4206:
                        case 4207:
                            if (m_bIsCurrencyToBank)
                            {
                                m_pCapitalTransData.ReadCurrencyData(m_pCurZZCardBankTrans.CurrencyList);
                            }
                            else
                            {
                                m_pCapitalTransData.ReadBankData(m_pCurZZCardBankTrans.BankList);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Stores the multi-account reply in m_pCurZZCardBankTrans, where the later list and map
        /// lookups find it.
        /// </summary>
        private void SaveMultiAccountInfo(GarvilixJYAnaParseData pAnaParseData)
        {
            m_pCurZZCardBankTrans.SaveAccountInfoEX(pAnaParseData);
        }

        /// <summary>
        /// Stores the "176" bank-account reply for the 4206 and 4207 actions.
        /// </summary>
        private void SaveFutureaBankAccountInfo(GarvilixJYAnaParseData pAnaParseData)
        {
            m_pCurZZCardBankTrans.SaveFuturesBankAccount(pAnaParseData);
        }

        /// <summary>
        /// Validates the input, resolves the selected names to codes, and builds one request for
        /// the action. Every branch leaves its data in reqData.m_sRequestData for the single send
        /// at the end.
        /// </summary>
        protected async override void OnOkClick()
        {
            // Returns at once if validation fails. The validator has already shown the reason.
            Boolean bRet = await CheckInputCardToSecurities();
            if (!bRet)
            {
                return;
            }
            //准备数据
            GarvilixReqJyBuild reqData = new GarvilixReqJyBuild(2003);
            String strAccount = String.Empty;
            // These two values come from the login account of m_pCurZZCardBankTrans, not from any
            // input on this form.
            String strJyPassword = m_pCurZZCardBankTrans.CurLoginAccount;
            String strJyPasswordType = m_pCurZZCardBankTrans.CurLoginAccountType;
            String strBankPassword = String.Empty;
            String strFundPassword = String.Empty;
            String strBankCode = String.Empty;
            String strCurrency = String.Empty;
            String strFundInputType = String.Empty;
            
            // strAccount is reused for lookups: first it holds the currency name, then the bank
            // name. A name missing from a map leaves the matching code as an empty string, which
            // is sent as is.
            strAccount = m_pCapitalTransData.CurrencyItems[m_pCapitalTransData.CurrencySelectIndex].ItemValue;
            if (m_pCurZZCardBankTrans.CurrencyNameToNoMap.ContainsKey(strAccount))
            {
                strCurrency = m_pCurZZCardBankTrans.CurrencyNameToNoMap[strAccount];
            }
            strAccount = m_pCapitalTransData.BankItems[m_pCapitalTransData.BankSelectIndex].ItemValue;
            if (m_pCurZZCardBankTrans.BankNameToNoMap.ContainsKey(strAccount))
            {
                strBankCode = m_pCurZZCardBankTrans.BankNameToNoMap[strAccount];
            }
            // The bank's password-flag value is passed only to the 3808 and 3850 builders.
            if (m_pCurZZCardBankTrans.BankNameToPWFlag.ContainsKey(strAccount))
            {
                strFundInputType = m_pCurZZCardBankTrans.BankNameToPWFlag[strAccount];
            }
            // Passwords and amount are read straight from the controls, even when those controls
            // are collapsed. For 4151 the hidden password boxes are not used.
            switch (m_nActionNum)
            {
                case 3808:
                    reqData.GetBankToSecurities(strJyPasswordType, strJyPassword, TBPassWordBank.Password, TBMoneyAmount.Text, strBankCode, strCurrency,
                        strFundInputType, TBPassWordFund.Password, "126", 2003);
                    break;
                case 3809:
                    reqData.GetSecuritiesToBank(strJyPasswordType, strJyPassword, TBPassWordBank.Password, TBMoneyAmount.Text, strBankCode, strCurrency,
                        TBPassWordFund.Password, "126", 2003);
                    break;
                case 3811:
                    // Balance queries take the selected out-account in addition to the codes. They
                    // use response codes "128" (3811) and "341" (3853).
                    String strOutAccount1 = m_pCapitalTransData.AccountItems[m_pCapitalTransData.AccountSelectIndex].ItemValue;
                    reqData.GetQueryBankBalances(TBPassWordBank.Password, strBankCode, strCurrency, TBPassWordFund.Password, strOutAccount1, "128", 2003);
                    break;
                case 3850:
                    reqData.GetBankToSecuritiesMulti(strJyPasswordType, strJyPassword, TBPassWordBank.Password, TBMoneyAmount.Text, strBankCode, strCurrency,
                        strFundInputType, TBPassWordFund.Password, "345", 2003);
                    break;
                case 3851:
                    reqData.GetSecuritiesToBankMulti(strJyPasswordType, strJyPassword, TBPassWordBank.Password, TBMoneyAmount.Text, strBankCode, strCurrency,
                        TBPassWordFund.Password, "345", 2003);
                    break;
                // For 3852, and for any action this switch does not list, no builder method is
                // called before the send below.
                case 3852:
                    break;
                case 3853:
                    String strOutAccount3 = m_pCapitalTransData.AccountItems[m_pCapitalTransData.AccountSelectIndex].ItemValue;
                    reqData.GetQueryBankBalances(TBPassWordBank.Password, strBankCode, strCurrency, TBPassWordFund.Password, strOutAccount3, "341", 2003);
                    break;
                // Sends the amount, currency code, and the out and in accounts from the two
                // account pickers with action "344". No bank code is passed.
                case 4151:
                    String strOutAccount = m_pCapitalTransData.AccountItems[m_pCapitalTransData.AccountSelectIndex].ItemValue;
                    String strInAccount = m_pCapitalTransData.AccountTracItems[m_pCapitalTransData.AccountTracSelectIndex].ItemValue;
                    reqData.GetCapitalTransferEx(TBMoneyAmount.Text, strCurrency, strOutAccount, strInAccount, "344", 2003);
                    break;
                // For 4206 and 4207 the request differs only in the "0" or "1" argument. The bank
                // password box is passed in two argument positions.
                case 4206:
                    GarvilixReqFutureBuild reqDataFuture1 = new GarvilixReqFutureBuild();
                    reqDataFuture1.GetFuturesBankExchange(strJyPasswordType, strJyPassword, TBPassWordBank.Password, String.Empty, strBankCode, TBMoneyAmount.Text,
                        TBPassWordBank.Password, strCurrency, TBPassWordFund.Password, "0", "367", 2003);
                    // The futures and margin builders are separate types. Copying their request
                    // data into reqData lets the one send at the end cover every branch.
                    reqData.m_sRequestData = reqDataFuture1.m_sRequestData;
                    break;
                case 4207:
                    GarvilixReqFutureBuild reqDataFuture2 = new GarvilixReqFutureBuild();
                    reqDataFuture2.GetFuturesBankExchange(strJyPasswordType, strJyPassword, TBPassWordBank.Password, String.Empty, strBankCode, TBMoneyAmount.Text,
                        TBPassWordBank.Password, strCurrency, TBPassWordFund.Password, "1", "367", 2003);
                    reqData.m_sRequestData = reqDataFuture2.m_sRequestData;
                    break;
                // 4385 passes "1" as an extra argument, while 4386 uses a different builder method
                // without it. Both use response code "425".
                case 4385:
                    GarvilixReqMarginBuild reqDataMargin1 = new GarvilixReqMarginBuild();
                    reqDataMargin1.GetMarginBankToDealer(strJyPassword, strJyPasswordType, TBPassWordBank.Password, TBMoneyAmount.Text,
                        strBankCode, strCurrency, TBPassWordFund.Password, "1", "425", 2003);
                    reqData.m_sRequestData = reqDataMargin1.m_sRequestData;
                    break;
                case 4386:
                    GarvilixReqMarginBuild reqDataMargin2 = new GarvilixReqMarginBuild();
                    reqDataMargin2.GetMarginDealerToBank(strJyPassword, strJyPasswordType, TBPassWordBank.Password, TBMoneyAmount.Text,
                        strBankCode, strCurrency, TBPassWordFund.Password, "425", 2003);
                    reqData.m_sRequestData = reqDataMargin2.m_sRequestData;
                    break;
                case 4387:
                    GarvilixReqMarginBuild reqDataMargin3 = new GarvilixReqMarginBuild();
                    reqDataMargin3.GetQueryBankBalance(strJyPassword, TBPassWordBank.Password, strBankCode, strCurrency, TBPassWordFund.Password, "427", 2003);
                    reqData.m_sRequestData = reqDataMargin3.m_sRequestData;
                    break;
                default:
                    break;
            }
            // The reply comes back through OnRecvData. For transfer actions only an error message
            // is acted on there.
            await JySessionMgt.SendDataAsync(reqData.m_sRequestData, true);
        }


        /// <summary>
        /// 输入检查
        /// </summary>
        /// <returns></returns>
        private async Task<Boolean> CheckInputCardToSecurities()
        {
            // Checks run in a fixed order, and only the first failure is reported: currency, then
            // bank, then account in the multi-account case, then the amount. A selected index
            // below 0 counts as no selection.
            if (m_pCapitalTransData.CurrencyItems == null || m_pCapitalTransData.CurrencyItems.Count < 1
                || m_pCapitalTransData.CurrencySelectIndex < 0)
            {
                //显示错误信息
                NotificationsExtensions.SelberelToastMessageDialog toast = new NotificationsExtensions.SelberelToastMessageDialog();
                toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullCurrency);
                return false;
            }
            if (m_pCapitalTransData.BankItems == null || m_pCapitalTransData.BankItems.Count < 1
                || m_pCapitalTransData.BankSelectIndex < 0)
            {
                //显示错误信息
                NotificationsExtensions.SelberelToastMessageDialog toast = new NotificationsExtensions.SelberelToastMessageDialog();
                toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullBankSel);
                return false;
            }
            // The account is required only when several accounts exist. Actions 4206 and 4207 are
            // exempt because their account picker is hidden.
            if (IsMultiAccount)
            {
                if (m_nActionNum != 4206 && m_nActionNum != 4207)
                {
                    if (m_pCapitalTransData.AccountItems == null || m_pCapitalTransData.AccountItems.Count < 1
                        || m_pCapitalTransData.AccountSelectIndex < 0)
                    {
                        //显示错误信息
                        NotificationsExtensions.SelberelToastMessageDialog toast = new NotificationsExtensions.SelberelToastMessageDialog();
                        toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullFundAccountSel);
                        return false;
                    }
                }
            }
            // Checks the amount only when the amount box is visible, so 3811 and 4387, which hide
            // it through IsShowMoneyAmount, skip this check.
            if (this.TBMoneyAmount.Visibility == Visibility.Visible)
            {
                // The text must pass CheckIsNumber, and its value from StringToDouble (with 0.00
                // passed as the fallback) must pass CheckIsGreater against 0. For example, "abc"
                // is rejected by the number check.
                if (!GarvilixCompare.CheckIsNumber(this.TBMoneyAmount.Text, true) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(this.TBMoneyAmount.Text, 0.00), 0))
                {
                    NotificationsExtensions.SelberelToastMessageDialog toast = new NotificationsExtensions.SelberelToastMessageDialog();
                    toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NullMoney);
                    return false;
                }
            }
            // True only when every check above passed, which lets OnOkClick go on to build and
            // send the request.
            return true;
        }
    }
}
