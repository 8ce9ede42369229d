/*
 * Home page that loads the nine-cell groups, gives the cells of the user-stock group their stock
 * names, and binds the result to DefaultViewModel["Groups"]. LoadState also stores the group with
 * Def_JyGroupId in CZZSystem.Instance.m_JyNineCell, and ItemView_ItemClick later reads it to
 * decide which clicks carry the trading group. A click turns the item's UniqueId into a function
 * number and passes it to MenuMsg, together with a parameter chosen by that number or by group
 * membership.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Pages.Base;

namespace ALNOVIK.Garvilix.UI.Pages
{
    /// <summary>
    /// 首页：显示 NineCellList.ini 的九宫格分组，点击项发送其功能号
    /// </summary>
    public sealed partial class GarvilixGroupedItemsPage : GarvilixCommonPage
    {
        /// <summary>
        /// 委托交易分组的ID（与顶栏“交易”按钮的功能号相同）
        /// </summary>
        private const string Def_JyGroupId = "3783";

        /// <summary>
        /// 自选股分组的ID
        /// </summary>
        private const string Def_UserStockGroupId = "1502";

        public GarvilixGroupedItemsPage()
        {
            this.InitializeComponent();
            // Makes this page the app bar manager's current page and adds the home top bar, whose
            // clicks go to OnBottomBarClick.
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.FirstPageTopBar, OnBottomBarClick);
        }

        /// <summary>
        /// 读取九宫格分组并绑定
        /// </summary>
        /// <param name="navigationParameter">分组集合的ID："AllGroups"</param>
        /// <param name="pageState">以前保存的状态</param>
        protected override async void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            //首页是导航的根：去掉启动页，返回与首页按钮(GoHome)不再回到启动页
            if (this.Frame.BackStack.Count > 0 && this.Frame.BackStack[0].SourcePageType == typeof(ExtendedSplash))
            {
                // Only the oldest back stack entry is checked, because App navigates to
                // ExtendedSplash first on launch.
                this.Frame.BackStack.RemoveAt(0);
            }

            Groups pGroups = GroupsFactory.GetGroups();
            await Groups.ReadNineCell(pGroups);
            //交易页左侧的功能列表取自委托交易分组
            CZZSystem.Instance.m_JyNineCell = pGroups.GetGroup(Def_JyGroupId);
            // User-stock titles are filled in before the groups are bound, so the page shows stock
            // names from its first display.
            await FillUserStocks(pGroups);
            // The cast needs a String parameter, such as the "AllGroups" passed by App.
            this.DefaultViewModel["Groups"] = pGroups.GetGroups((String)navigationParameter);
        }

        /// <summary>
        /// 自选股分组：前几格换成自选股(功能号3401，点击进入走势)
        /// </summary>
        private async Task FillUserStocks(Groups pGroups)
        {
            Group pUserGroup = pGroups.GetGroup(Def_UserStockGroupId);
            // If no group has Def_UserStockGroupId, nothing is fetched or renamed.
            if (pUserGroup != null)
            {
                await pUserGroup.GetUserStocks();
                foreach (Item pUserItem in pUserGroup.Items)
                {
                    if (pUserItem.IsUserStock)
                    {
                        // Only cells flagged IsUserStock are renamed; other cells in the group
                        // keep their titles.
                        pUserItem.Title = pUserItem.UserStockEx.m_pStockUserInfo.m_cStockName;
                    }
                }
            }
        }

        /// <summary>
        /// 首页上手机号登录后（换了用户）：按载入时的方式重填自选股格子
        /// </summary>
        public override async void OnReqUserStock()
        {
            await FillUserStocks(GroupsFactory.GetGroups());
        }

        /// <summary>
        /// 点击九宫格项：发送其功能号，交易功能带上交易分组
        /// </summary>
        private void ItemView_ItemClick(object sender, ItemClickEventArgs e)
        {
            Item pItem = e.ClickedItem as Item;
            if (pItem == null)
            {
                return;
            }

            int nAction = GarvilixConverter.StringToInt32(pItem.UniqueId, 0);
            Object param = null;
            Group pJyGroup = CZZSystem.Instance.m_JyNineCell as Group;
            // This number is checked first, so it is always sent as a split command with Id 3803,
            // even when the item also belongs to the trading group.
            if (3783 == nAction)
            {
                param = new GarvilixSplitCommand()
                {
                    Id = 3803,
                    Param = pJyGroup,
                };
            }
            else if (3401 == nAction)
            {
                //自选股：走势页可在整组自选股间前后切换
                Group pUserGroup = GroupsFactory.GetGroups().GetGroup(Def_UserStockGroupId);
                StockDetailGroup pDetail = new StockDetailGroup();
                foreach (Item pUserItem in pUserGroup.Items)
                {
                    if (pUserItem.IsUserStock)
                    {
                        StockDetailItem pDetailItem = new StockDetailItem(pUserItem.UserStockEx.m_pStockUserInfo.m_ciStockCode.m_cCodeType);
                        pDetailItem.m_pStockUserInfo = pUserItem.UserStockEx.m_pStockUserInfo;
                        pDetail.Items.Add(pDetailItem);
                    }
                }
                // SelectIndex is the clicked cell's position in the group's full Items list.
                pDetail.SelectIndex = pUserGroup.Items.IndexOf(pItem);
                param = pDetail;
            }
            else if (pJyGroup != null && pJyGroup.Items.Contains(pItem))
            {
                param = new GarvilixSplitCommand()
                {
                    Id = nAction,
                    Param = pJyGroup,
                };
            }

            // Cells that match none of the cases are sent with a null parameter.
            MenuMsg(nAction, param);
        }
    }
}
