/*
 * Handles login replies from a trading server session and decides, through a dialog, what the app
 * does next. OnRecvDataAsync reads the reply's Action field: for action 206 it only shows the
 * server's error text, while for action 10000 it passes the error number and text to ShowUpdate,
 * whose returned button Id selects whether to open an update link, set IsOutSidePhone, or reset
 * the user code and stop. When processing continues it stores the returned password, update URL
 * and server list on the shared CZZSystem instance. It then starts a full stock download when the
 * current code differs from the latest code, and refreshes user info and the server list when the
 * code passes CheckUserCode.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.StockData;
using Windows.UI.Popups;
using ALNOVIK.Garvilix.Common.Net;
using Windows.UI.Core;
using System.Threading.Tasks;

namespace ALNOVIK.Garvilix.UI.Controls
{
    public class LoginMgt
    {
        /// <summary>
        /// Shared instance used in place of creating new managers.
        /// </summary>
        public static LoginMgt Instane = new LoginMgt();

        public CoreDispatcher DisPatcher;

        /// <summary>
        /// Set to true by OnRecvDataAsync whenever the current user code differs from the latest
        /// code, at the same time as a full stock download is started.
        /// </summary>
        public bool m_bNeedReqUserStock;

        /// <summary>
        /// Forwards to ShowUpdate and returns the Id of the chosen command, or the value ShowUpdate
        /// returns without showing a dialog.
        /// </summary>
        async private Task<int> ShowUpdateAsync(CoreDispatcher dispatcher, string msg, int erroNo, string updateUri)
        {
            int nRel = 0;
            nRel = await ShowUpdate(msg, erroNo, updateUri);
            return nRel;
        }

        public void SendLogin()
        {
        }

        /// <summary>
        /// Builds the dialog's buttons from the error number and returns the clicked command's Id.
        /// For example, -203009 gives Yes with Id 0 and No with Id -1, so choosing No returns -1
        /// and the caller resets the code and returns early.
        /// </summary>
        async static Task<int> ShowUpdate(string msg, int nErrNo, string updateUri)
        {
            int nRel = 0;


            MessageDialog msgdlg = new MessageDialog(msg, GarvilixErroMessage.NullPhoneTitle);
            // Both signs of 203007 give Yes with Id 0, which opens the update URL, and No with Id
            // 1, which sets IsOutSidePhone to true.
            if (nErrNo == -203007 || nErrNo == 203007)
            {
                msgdlg.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName, null, 0));
                msgdlg.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName, null, 1));

            }
            else if (nErrNo == -203009)
            {
                msgdlg.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName, null, 0));
                msgdlg.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName, null, -1));
            }
            else if (nErrNo >= 0)
            {
                // For a non-negative error number with m_bShowAD false, returns 1 without showing
                // any dialog.
                if (!CZZSystem.Instance.m_bShowAD)
                {
                    return 1;
                }
                msgdlg.Commands.Add(new UICommand(GarvilixErroMessage.OkButtonName, null, 1));
            }
            //service error
            else
            {
                // For any other negative error number, returns 2 without a dialog unless
                // IsOutSidePhone is set; the caller then resets the code.
                if (!CZZSystem.Instance.IsOutSidePhone)
                {
                    return 2;
                }
                msgdlg.Commands.Add(new UICommand(GarvilixErroMessage.OkButtonName, null, 2));
            }

            IUICommand command = await msgdlg.ShowAsync();

            // Each command was created with an int Id, so the Id converts back to that button's
            // value.
            nRel = Convert.ToInt32(command.Id);

            return nRel;
        }

        public void ClearLocalUserStock()
        {
        }

        public void DownloadUserStock()
        {
            CGarvilixUserStockMgt.Instance.DownloadUserStock(UserStockState.DownLoadAll, 0);
        }
        async public Task UpdateServerList()
        {
            await CZZSystem.UpdateServerList();
        }

        protected async Task UpDateUserInfo()
        {
            await CZZSystem.UpdateUserInfo();
        }
        /// <summary>
        /// 处理交易服务器返回的数据
        /// </summary>
        async public Task OnRecvDataAsync(object sender, AsyncJySessionEventArgs e, CoreDispatcher dispatcher)
        {
            GarvilixJYAnaParseData JYData = e.AnaParseData;
            // Action code of the login reply that carries update and server data.
            string sAction = "10000";
            string action = JYData.GetMapValueByKey("Action");
            if (GarvilixApplyLoginAction.CompareAction(action, "206"))
            {
                JYData.GetErrorNo();
                string szErroInfo = JYData.GetErrorMessage();
                MessageDialog msgdlg = new MessageDialog(szErroInfo, GarvilixErroMessage.NullPhoneTitle);
                await msgdlg.ShowAsync();
            }
            else
                if (GarvilixApplyLoginAction.CompareAction(action, sAction))
                {
                    int nErrNo = JYData.GetErrorNo();
                    string szErroInfo = JYData.GetErrorMessage();
                    if (nErrNo < 0 && !String.IsNullOrWhiteSpace(szErroInfo))
                    {
                        if (CZZSystem.Instance.CheckUserCode(CZZSystem.Instance.m_Code))
                        {
                            MessageDialog msgdlg = new MessageDialog(szErroInfo, GarvilixErroMessage.NullPhoneTitle);
                            await msgdlg.ShowAsync();
                        }
                    }
                    string sUpdateUrl = JYData.GetMapValueByKey("updateurl");
                    if (JYData.IsContainKey("passflag"))
                    {
                        // int.Parse throws if the flag is not an integer, which ends processing
                        // before anything is stored.
                        int i = int.Parse(JYData.GetMapValueByKey("passflag"));
                    }

                    if (JYData.IsContainKey("fromflag"))
                    {
                        int i = int.Parse(JYData.GetMapValueByKey("fromflag"));
                    }

                    int nAciton = await ShowUpdateAsync(dispatcher, szErroInfo, nErrNo, sUpdateUrl);

                    switch (nAciton)
                    {
                        case 1:
                            {
                                CZZSystem.Instance.IsOutSidePhone = true;
                            }
                            break;
                        case 0:
                            {
                                // The update URL is only launched when it is not blank.
                                if (!String.IsNullOrWhiteSpace(sUpdateUrl))
                                    await Windows.System.Launcher.LaunchUriAsync(new Uri(sUpdateUrl));
                            }
                            break;
                        case -1:
                            {
                                CZZSystem.Instance.m_Code = "default";
                                CZZSystem.Instance.IsOutSidePhone = false;
                            }
                            // Returns before the password, URL and server list are stored.
                            return;
                        case 2:
                            {
                                CZZSystem.Instance.m_Code = "default";
                                CZZSystem.Instance.IsOutSidePhone = false;
                            }
                            return;
                        case 3:
                            break;
                        default:
                            break;

                    }


                    string strPassWord = JYData.GetMapValueByKey("PassWord");
                    if (!String.IsNullOrEmpty(strPassWord))
                        CZZSystem.Instance.UserPhonePassWord = strPassWord;

                    if (!String.IsNullOrEmpty(sUpdateUrl))
                        CZZSystem.Instance.m_sUpdateUrl = sUpdateUrl;
                    CZZSystem.Instance.m_serverList.Clear();
                    // Clearing first drops any previous servers; empty entries are removed, so
                    // "a&&b" yields two servers.
                    CZZSystem.Instance.m_serverList.AddRange(JYData.GetMapValueByKey("server").Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries));


                    // A changed code means the local stock list belongs to another user, so it is
                    // cleared and downloaded again.
                    if (CZZSystem.Instance.m_Code != CZZSystem.Instance.m_latestCode)
                    {

                        ClearLocalUserStock();
                        DownloadUserStock();
                        m_bNeedReqUserStock = true;
                    }

                    if (CZZSystem.Instance.CheckUserCode(CZZSystem.Instance.m_Code))
                    {
                        // User info is refreshed before the server list, only for a code that
                        // passes CheckUserCode.
                        await UpDateUserInfo();
                        await UpdateServerList();
                    }
                }
        }
    }
}
