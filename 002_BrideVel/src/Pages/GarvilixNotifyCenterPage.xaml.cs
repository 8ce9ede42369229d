/*
 * Notification center page that requests the section list on load and, when a section is clicked,
 * that section's notices, both through the trading session. m_pCurSection records which request
 * was sent last, and the shared receive handler uses it to decide whether a 41035 reply fills the
 * section list or the clicked section's SectionItems. The receive handler is attached in LoadState
 * and detached in SaveState, so replies reach the page only while it is shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Pages.Base;

namespace ALNOVIK.Garvilix.UI.Pages
{
    /// <summary>
    /// 通知中心（3710）：公告栏目列表，及所选栏目下的公告（公告请求 41035）
    /// </summary>
    public sealed partial class GarvilixNotifyCenterPage : GarvilixCommonPage
    {
        //公告应答的列：编号、标题、内容（与资讯 InfoItemGroup 的 IdIndex/ContentIndex 同序）
        private static int IdIndex = 0;
        private static int TitleIndex = 1;
        private static int ContentIndex = 2;

        private NotifyGroup m_pNotifyGroup = new NotifyGroup();
        private NotifySection m_pCurSection;//当前请求公告的栏目，null 为请求栏目列表

        public GarvilixNotifyCenterPage()
        {
            this.InitializeComponent();

            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.ZST_APPBARID_DEFAULT_INFOCENTER, OnBottomBarClick, null);
        }

        protected override async void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            // The list is bound once, and later replies refill the same collection in place.
            this.DefaultViewModel["Items"] = m_pNotifyGroup.Items;
            this.JySessionMgt.DataRecieved += OnRecvData;
            await ReqNotify(null);
        }

        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            this.JySessionMgt.DataRecieved -= OnRecvData;
        }

        private async Task ReqNotify(NotifySection pSection)
        {
            // Set before sending, so a reply arriving after this point is filed under this
            // section.
            m_pCurSection = pSection;
            GarvilixReqHqBuild reqBuild = new GarvilixReqHqBuild(2003);
            if (pSection == null)
            {
                // Both requests pass 0 and 15 as their first two arguments; a section request also
                // passes its MenuID, "0" and its CustomID.
                reqBuild.GetReqNotify(0, 15);
            }
            else
            {
                reqBuild.GetReqNotify(0, 15, pSection.MenuID, "0", pSection.CustomID);
            }
            await this.JySessionMgt.SendDataAsync(reqBuild.m_sRequestData);
        }

        private async void OnSectionClick(object sender, ItemClickEventArgs e)
        {
            NotifySection pSection = e.ClickedItem as NotifySection;
            if (pSection == null)
            {
                return;
            }
            // Binds the section's list before requesting it, so the reply's rows appear in a
            // collection that is already bound.
            this.DefaultViewModel["SectionItems"] = pSection.SectionItems;
            await ReqNotify(pSection);
        }

        private void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Handling is queued on the page's dispatcher because it changes bound collections;
            // the returned operation is discarded and not awaited.
            var _ = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                GarvilixJYAnaParseData parseData = e.AnaParseData;
                // Replies to other actions on the same session are ignored.
                if (parseData.GetAction() != "41035")
                {
                    return;
                }
                // A negative error number shows a message dialog and leaves both lists untouched.
                if (parseData.GetErrorNo() < 0)
                {
                    var pDialog = new NotificationsExtensions.SelberelToastMessageDialog();
                    pDialog.Show(GarvilixErroMessage.NullPhoneTitle, parseData.GetErrorMessage());
                    return;
                }
                FillItems(m_pNotifyGroup, m_pCurSection, parseData.GetGridValue());
            });
        }

        /// <summary>
        /// 应答行填入通知中心：无当前栏目时为栏目列表，否则为该栏目下的公告
        /// </summary>
        private static void FillItems(NotifyGroup pGroup, NotifySection pSection, List<string[]> aRows)
        {
            var pItems = pSection == null ? pGroup.Items : pSection.SectionItems;
            // The target list is cleared before filling, so a null grid leaves it empty.
            pItems.Clear();
            if (aRows == null)
            {
                return;
            }
            foreach (string[] aRow in aRows)
            {
                // Rows with fewer than two columns have no title and are skipped; a third column,
                // when present, becomes ChildTitle.
                if (aRow.Length <= TitleIndex)
                {
                    continue;
                }
                NotifySection pItem = new NotifySection();
                pItem.MenuID = aRow[IdIndex];
                // Column 0 fills both MenuID and Key.
                pItem.Key = aRow[IdIndex];
                pItem.Title = aRow[TitleIndex];
                if (aRow.Length > ContentIndex)
                {
                    pItem.ChildTitle = aRow[ContentIndex];
                }
                pItems.Add(pItem);
            }
        }
    }
}
