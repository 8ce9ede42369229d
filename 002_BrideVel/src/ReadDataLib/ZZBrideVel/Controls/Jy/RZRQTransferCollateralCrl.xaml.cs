/*
 * Drives a margin-account collateral transfer screen by sending trade-session queries and loading
 * the replies into one bound TransferCollateralItem. Typing a code that trims to exactly six
 * characters, or changing the direction combo once such a code exists, calls ReqData, which sends
 * two queries and a third only for the Normal transfer type. Replies arrive in OnRecvData on the
 * UI dispatcher, where they are filtered by action code, reported in a toast when they carry a
 * message, and handed to the item's matching reader. The confirm button validates through
 * CheckTrade and then builds a transfer request from the selected list entries, while the account
 * combos only recompute the bank volume locally.
 */
using NotificationsExtensions;
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;

namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    public sealed partial class RZRQTransferCollateralCrl : GarvilixJyBaseCrl
    {
        /// <summary>
        /// Set as the DataContext and shared by every reader, handler and request builder here, so
        /// replacing this instance would leave the bindings showing stale data.
        /// </summary>
        private TransferCollateralItem m_pBindData = new TransferCollateralItem();

        /// <summary>
        /// Trimmed text of the code box, updated on every keystroke whatever its length; every
        /// query in RequstData sends this value, so a query started from a combo change uses the
        /// last text typed.
        /// </summary>
        private string m_strCode = string.Empty;

        public RZRQTransferCollateralCrl(string strPageTitle, short nAction)
        {
            InitializeComponent();

            PageTitle.Text = strPageTitle;

            DataContext = m_pBindData;

            // Stored in the base field before InitAppBarContent, which receives it as its
            // argument.
            m_nActionNum = nAction;
            this.InitAppBarContent(m_nActionNum);
            BottomBar.Children.Add(BottomBarcontent);
            this.BackgroundGird.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.BackgroundGird.Opacity = 0.5;
            this.AppBarBackGroungGrid.Background = new SolidColorBrush(GarvilixColors.UserStockBackground);
            this.AppBarBackGroungGrid.Opacity = 0.5;
        }

        /// <summary>
        /// The handler work is queued on the dispatcher because it shows dialogs and changes bound
        /// data; any exception inside is caught and dropped, so a reply that fails to parse leaves
        /// the screen as it was.
        /// </summary>
        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async delegate
            {
                try
                {
                    string strABFlag = string.Empty;
                    string strStockCode = string.Empty;
                    string strMsg = string.Empty;
                    GarvilixJYAnaParseData pAnaParseData = e.AnaParseData;
                    int nErrorNo = pAnaParseData.GetErrorNo();
                    string strActionNo = pAnaParseData.GetAction();
                    // Only these four action codes are handled and all others are ignored; the
                    // switch below has no case for "430", so a reply to the confirm request only
                    // ever shows its message.
                    if ((strActionNo == "151") || (strActionNo == "429") || (strActionNo == "403") || (strActionNo == "430"))
                    {
                        strMsg = pAnaParseData.GetErrorMessage();
                        // A negative error number with a non-blank message shows that message,
                        // clears the login flag and sends the menu message when IsLoginOutError
                        // holds, and then stops before any data is read; a negative number with a
                        // blank message falls through to the checks below.
                        if (nErrorNo < 0)
                        {
                            if (!string.IsNullOrWhiteSpace(strMsg))
                            {
                                var dialog = new SelberelToastMessageDialog();
                                dialog.Show(GarvilixErroMessage.NullPhoneTitle, strMsg);
                                if (GarvilixJYAnaParseData.IsLoginOutError(nErrorNo))
                                {
                                    CZZSystem.Instance.m_isLoginJY = false;
                                    OnMenuMsg((int)GarvilixMenuMsgDef.GARVILIX_MENUTRADEBASE);
                                }
                                return;
                            }
                        }
                        // For these two replies the value under the "title" key must be non-empty;
                        // otherwise the NoStockCode toast is shown and nothing is read.
                        if ((strActionNo == "429") || (strActionNo == "151"))
                        {
                            strStockCode = "title";
                            strABFlag = pAnaParseData.GetMapValueByKey(strStockCode);
                            if ((strABFlag == null) || (strABFlag.Length < 1))
                            {
                                var dialog = new SelberelToastMessageDialog();
                                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NoStockCode);
                                return;
                            }
                        }



                        // Any non-empty message is shown even when the error number is zero or
                        // positive, and the data below is still read afterwards.
                        if (!string.IsNullOrEmpty(strMsg))
                        {
                            var dialog = new SelberelToastMessageDialog();
                            dialog.Show(GarvilixErroMessage.NullPhoneTitle, strMsg);
                        }

                        // Each query reply feeds a different reader: "429" goes to ReadDataEx,
                        // "403" to ReadDataBankVol and "151" to ReadData.
                        switch (strActionNo)
                        {
                            case "429":
                                m_pBindData.ReadDataEx(pAnaParseData);
                                break;
                            case "403":
                                m_pBindData.ReadDataBankVol(pAnaParseData);
                                break;
                            case "151":
                                m_pBindData.ReadData(pAnaParseData);
                                break;
                        }
                    }
                }
                catch
                {
                }
            });
        }

        public override async void OnAppBarTapped(object sender, TappedRoutedEventArgs e)
        {
            Button pBtn = sender as Button;
            if (pBtn != null)
            {
                GarvilixReqMarginBuild pJyBuild = new GarvilixReqMarginBuild();
                // The button Tag is parsed as a short; only 3815 builds a transfer request in the
                // switch below.
                short nMsgType = GarvilixConverter.StringToShort(pBtn.Tag.ToString());
                switch (nMsgType)
                {
                    //confirm button
                    case 3815:
                        // CheckTrade is awaited first so that a failed check returns before the
                        // selected indices are read; the indices into AccountItems, AccountItemsEx
                        // and TransferTypeItems are used without bounds checks and must be in
                        // range.
                        bool bCheck = await m_pBindData.CheckTrade();
                        if (!bCheck) { 
                            return;
                        }
                        string sCode = m_pBindData.StockCode;//证券代码
                        string maccount = m_pBindData.AccountItems[m_pBindData.AccountIndex].Account;
                        string maccountType = m_pBindData.AccountItems[m_pBindData.AccountIndex].AccountType;

                        string sVol = m_pBindData.BankVolume; 
                        string sAccount1 = m_pBindData.AccountItemsEx[m_pBindData.AccountIndexEx].Account;

                        int nDirectionID = m_pBindData.TransferTypeItems[m_pBindData.TransferTypeIndex].TransferTypeID;



                        // Franchise sends "1" and Normal sends "2" as the second argument; any
                        // other type ID builds nothing. The request carries action code "430", the
                        // one OnRecvData accepts for this reply.
                        switch (nDirectionID)
                        {
                            case (int)TransferType.TransferTypeEnum.Franchise:  //特许
                                pJyBuild.GetTransferCollateral(CZZSystem.Instance.m_RZRQJyAccount, "1", maccountType, maccount, sCode, m_pBindData.BankVolume, sAccount1, CZZSystem.Instance.m_UserCode, "", "430", (short)GarvilixMenuMsgDef.GARVILIX_MENURZRQZJZHZHZ);
                                break;
                            case (int)TransferType.TransferTypeEnum.Normal:  //普通
                                pJyBuild.GetTransferCollateral(CZZSystem.Instance.m_RZRQJyAccount,"2", maccountType, maccount, sCode, m_pBindData.BankVolume, sAccount1, CZZSystem.Instance.m_UserCode, "","430", (short)GarvilixMenuMsgDef.GARVILIX_MENURZRQZJZHZHZ);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                await this.JySessionMgt.SendDataAsync(pJyBuild.m_sRequestData, true);


            }
        }

        /// <summary>
        /// A query starts only when the trimmed text is exactly six characters: "123456" sends,
        /// while "12345" or "1234567" only update m_strCode.
        /// </summary>
        private void OnStockCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox pBox = sender as TextBox;
            if (pBox == null)
            {
                return;
            }

            m_strCode = pBox.Text.Trim();
            if (pBox.Text.Trim().Length == 6)
            {
                ReqData();
            }
        }

        /// <summary>
        /// Both calls here and the conditional one below are async void, so they do not wait for
        /// each other and their replies can arrive in any order in OnRecvData.
        /// </summary>
        public void ReqData()
        {
            RequstData((short)GarvilixActionDef.GARVILIX_RZRQ_BUY_OR_SELL_STKINFO, "");
            RequstData((short)GarvilixActionDef.GARVILIX_QUERYJYSELLVOL, "");
            // The third query depends on the selected transfer type; a null or empty list, or an
            // index past its end, skips it without error.
            if (m_pBindData.TransferTypeItems != null)
            {
                if (m_pBindData.TransferTypeItems.Count < 1)
                {
                    return;
                }
                if (m_pBindData.TransferTypeIndex >= m_pBindData.TransferTypeItems.Count)
                {
                    return;
                }
                if (m_pBindData.TransferTypeItems[m_pBindData.TransferTypeIndex].TransferTypeID == (int)TransferType.TransferTypeEnum.Normal)
                {
                    RequstData((short)GarvilixActionDef.TCP_QUERYINQUIRESTOCK, "");
                }
            }
        }

        /// <summary>
        /// Each case stamps the action code that OnRecvData's switch expects for its reply, so
        /// changing a code here means changing it there too.
        /// </summary>
        protected async void RequstData(short actionNum, string WTAccountType)
        {
            string sCode = string.Empty;

            GarvilixReqJyBuild pJyBuild = new GarvilixReqJyBuild((short)GarvilixMenuMsgDef.GARVILIX_MENURZRQZJZHZHZ);
            GarvilixReqMarginBuild m_pBuid = new GarvilixReqMarginBuild();
            switch (actionNum)
            {
                case (short)GarvilixActionDef.GARVILIX_RZRQ_BUY_OR_SELL_STKINFO://读取担保品数量
                    {
                        m_pBuid.GetQueryBuyOrSell("429", m_strCode, "", "", "S", "0", "0", "", (short)GarvilixMenuMsgDef.GARVILIX_MENURZRQZJZHZHZ);
                        await this.JySessionMgt.SendDataAsync(m_pBuid.m_sRequestData, true);
                    }
                    break;
                case (short)GarvilixActionDef.TCP_QUERYINQUIRESTOCK:
                    {
                        // The start position and maximum count come from base-class fields.
                        m_pBuid.GetInquireStock(CZZSystem.Instance.m_RZRQJyAccount, m_nReqStartPos, m_nReqMaxCount, "403", m_strCode, (short)GarvilixMenuMsgDef.GARVILIX_MENURZRQZJZHZHZ);
                        await this.JySessionMgt.SendDataAsync(m_pBuid.m_sRequestData, true);
                    }
                    break;
                case (short)GarvilixActionDef.GARVILIX_QUERYJYSELLVOL:
                    {
                        pJyBuild.GetQueryJySellVol(m_strCode, "151", (short)GarvilixMenuMsgDef.GARVILIX_MENURZRQZJZHZHZ);
                        await this.JySessionMgt.SendDataAsync(pJyBuild.m_sRequestData, true);
                    }
                    break;

            }
        }

        /// <summary>
        /// The direction decides whether ReadDataBankVol gets data, so a change re-runs ReqData,
        /// but only once the code holds at least six characters after trimming.
        /// </summary>
        private void OnDirectionComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A sender that is not a ComboBox makes the cast throw, which the catch below
                // absorbs.
                object selected = ((ComboBox)sender).SelectedItem;
                if (selected == null)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(m_strCode) || m_strCode.Trim().Length < 6)
                {
                    return;
                }
                ReqData();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Changing this selection sends no request; SetBankVolume recomputes the bound volume from
        /// data already loaded.
        /// </summary>
        private void OnNormalComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                object selected = ((ComboBox)sender).SelectedItem;
                if (selected == null)
                {
                    return;
                }

                m_pBindData.SetBankVolume();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Works the same way as the normal-account handler, so either account combo refreshes the
        /// volume locally.
        /// </summary>
        private void OnCreditComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                object selected = ((ComboBox)sender).SelectedItem;
                if (selected == null)
                {
                    return;
                }

                m_pBindData.SetBankVolume();
            }
            catch
            {

            }
        }

    }
}
