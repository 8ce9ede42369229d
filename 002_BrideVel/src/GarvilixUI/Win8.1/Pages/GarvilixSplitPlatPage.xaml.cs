using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.UI.Pages.Base;
using ALNOVIK.Garvilix.UI.Controls;
using ALNOVIK.Garvilix.UI.Controls.Jy;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;

// “页面模板 14”?项模板在 http://go.microsoft.com/fwlink/?LinkID=390556 上提供

namespace ALNOVIK.Garvilix.UI.Pages
{
    /// <summary>
    /// 显示分类项的页，其中右侧的列表指示分类内可用的详细项。
    /// </summary>
    public sealed partial class GarvilixSplitPlatPage : GarvilixCommonPage
    {
        private ObservableCollection<Item> m_pItem = null;
        private String m_strBuyCode = String.Empty;
        private String m_strSellCode = String.Empty;
        private String m_strFundCode = String.Empty;
        private String m_strSBCode = String.Empty;
        private String m_strRZRQCode = String.Empty;
        private String m_strBJHGCode = String.Empty;
        private Int32 m_nSelectIndex = -1;

        public GarvilixSplitPlatPage()
        {
            this.InitializeComponent();
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.ENM_JY_QUERY, OnBottomBarClick);
        }

        #region 页面导航

        /// <summary>
        /// 使用在导航过程中传递的内容填充页。  在从以前的会话
        /// 重新创建页时，也会提供任何已保存状态。
        /// </summary>
        /// <param name="navigationParameter">最初请求此页时传递给
        /// <see cref="Frame.Navigate(Type, Object)"/> 的参数值。
        /// </param>
        /// <param name="pageState">此页在以前会话期间保留的状态
        /// 字典。  首次访问页面时为 null。</param>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            GarvilixSplitCommand pCommand = null;

            if (navigationParameter != null)
            {
                if (navigationParameter is GarvilixSplitCommand)
                {
                    pCommand = (GarvilixSplitCommand)navigationParameter;

                    switch ((Int16)pCommand.Id)
                    {
                        case (Int16)EnumJyOperator.ENM_BUY:
                            this.m_strBuyCode = ((GarvilixSplitCommand)navigationParameter).StockCode;
                            break;
                        case (Int16)EnumJyOperator.ENM_SELL:
                            this.m_strSellCode = ((GarvilixSplitCommand)navigationParameter).StockCode;
                            break;
                    }
                    base.DefaultViewModel["SplitTitle"] = ((Group)((GarvilixSplitCommand)navigationParameter).Param).Title;
                    base.DefaultViewModel["Items"] = ((Group)((GarvilixSplitCommand)navigationParameter).Param).Items;
                    this.m_pItem = ((Group)((GarvilixSplitCommand)navigationParameter).Param).Items;
                }
            }

            if (pageState == null)
            {
                // 创建分类组时未选择项的新页。
                if (pCommand == null || this.m_pItem == null)
                {
                    this.itemListView.SelectedItem = null;
                    // 如果未应用页，则会自动选择第一项(use=false)，则在未应用页导航情况下显示详细信息。
                    if (!UsingLogicalPageNavigation() && this.itemsViewSource.View != null)
                    {
                        this.itemsViewSource.View.MoveCurrentToFirst();
                    }
                }
                else
                {
                    String strId = pCommand.Id.ToString();

                    SetSelectIndex(this.m_pItem, strId);
                }
            }
            else
            {
                // 返回其已保存状态下的页。
                if (pageState.ContainsKey("SelectedItem"))
                {
                    // 在框架导航进行动画设置时开启更新 UI 可改善逻辑页面导航体验。
                    var selectedItem = this.itemsViewSource.View;
                }
            }
        }

        /// <summary>
        /// 保留与此页关联的状态，以防挂起应用程序或
        /// 从导航缓存中放弃此页。  值必须符合
        /// <see cref="SuspensionManager.SessionState"/> 的序列化要求。
        /// </summary>
        /// <param name="pageState">要使用可序列化状态填充的空字典。</param>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            if (this.itemsViewSource.View != null)
            {
                var selectedItem = this.itemsViewSource.View.CurrentItem;
            }
        }

        #endregion

        #region 逻辑页导航
        // GarvilixSplitPage 旨在用于窗口足够宽，可以并排显示分类页和详细信息页的
        // 显示状态。  以这种方式使用此页时，
        // 会为这些视图状态出现两个单独的子页：
        //
        // - Primary - 只显示分类页和列表视图，即使详细信息
        //   区域呈现为一直可见。
        // - Secondary - 只显示分类详细信息页。该页包括一个
        //   用于显示分类列表的后退按钮。
        //
        // 当处于“已贴靠”显示状态和窄版“全屏”显示状态时，逻辑页图形正确
        // 若要停留在每个页上。  其他显示状态显示组合的较大视图，并且
        // 此页的两个局部视图将继续显示。此外还设置
        // 窗口模式，以便用户可从分类视图自主导航到
        // 详细信息视图(且无需触摸“返回”按钮)。

        /// <summary>
        /// 调用以确定页是应该充当逻辑页导航结构
        /// 的主页还是辅助页。
        ///
        /// 逻辑页导航体系结构用于创建页出现的单一“转换”
        /// 体验，该体验匹配混合用户界面所使用的分类/详细信息链接。
        /// </summary>
        /// <param name="viewState">要为其选择导航逻辑的视图状态(可选)。</param>
        /// <returns>如果使用逻辑导航，则为 True，否则为 False。</returns>
        private Boolean UsingLogicalPageNavigation(Windows.UI.ViewManagement.ApplicationViewState? viewState = null)
        {
            if (viewState == null) viewState = Windows.UI.ViewManagement.ApplicationView.Value;

            return (viewState == Windows.UI.ViewManagement.ApplicationViewState.FullScreenPortrait) ||
                (viewState == Windows.UI.ViewManagement.ApplicationViewState.Snapped);
        }

        #endregion

        #region 事件处理
        /// <summary>
        /// 在选择改变后调用。
        /// </summary>
        private async void ItemListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                object pSelItem = ((ListView)sender).SelectedItem;
                if (pSelItem == null)
                {
                    return;
                }
                Item pItem = e.AddedItems.FirstOrDefault() as Item;
                if (pItem == null)
                {
                    return;
                }
                Int16 nActionNum = GarvilixConverter.StringToShort(pItem.UniqueId);
                switch (nActionNum)
                {
                    case (Int16)EnumJyOperator.ENM_RZRQ_DBPHZ:
                        if (!CZZSystem.Instance.m_isLoginJY)
                        {
                            if (this.m_nSelectIndex >= 0)
                            {
                                this.itemListView.SelectedIndex = this.m_nSelectIndex;
                            }
                            this.m_pPopupContainer.PopupClosed += new AsyncPopupEventHandler(OnPopupClose);
                            this.m_pPopupContainer.OpenAsync(3801,
                                (Int16)EnumJyOperator.ENM_RZRQ_DBPHZ, null);
                            return;
                        }
                        else
                        {
                            ChangeContent(GarvilixConverter.StringToShort(pItem.UniqueId));
                        }
                        break;
                    case 3802:
                    case 4402:
                        if (await CZZSystem.LoginOutJY(nActionNum))
                        {
                            //退回到登录界面
                            this.GoBack(this, new RoutedEventArgs());
                            break;
                        }
                        if (this.m_nSelectIndex >= 0)
                        {
                            this.itemListView.SelectedIndex = this.m_nSelectIndex;
                        }
                        break;
                    default:
                        ChangeContent(GarvilixConverter.StringToShort(pItem.UniqueId));
                        break;
                }

                this.m_nSelectIndex = this.itemListView.SelectedIndex;
            }
            catch (Exception)
            {
            }
        }

        private void ItemGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                object pSelItem = ((GridView)sender).SelectedItem;
                if (pSelItem == null)
                {
                    return;
                }

                this.itemListView.SelectedIndex = this.itemGridView.SelectedIndex;
            }
            catch (Exception)
            {
            }
        }

        protected override void GoBack(object sender, RoutedEventArgs e)
        {
            base.GoBack(sender, e);
        }

        /// <summary>
        /// 调用以确定组视图是否应该充当逻辑页导航
        /// 结构中的主页或辅助页。
        ///
        /// 逻辑页导航体系结构用于创建页出现的单一“转换”
        /// 体验，该体验匹配混合用户界面所使用的分类/详细信息链接。
        /// </summary>
        /// <param name="viewState">确定页应显示为
        /// 主页还是辅助页的当前视图状态。</param>
        /// <returns>要应用的视觉状态的名称。</returns>
        protected override String DetermineVisualState(Windows.UI.ViewManagement.ApplicationViewState viewState)
        {
            // 根据显示状态更新后退按钮可用性。
            var pageState = UsingLogicalPageNavigation(viewState) && this.itemListView.SelectedItem != null? "Detail" : "Master";
            this.DefaultViewModel["CanGoBack"] = pageState == "Detail" || this.Frame != null && this.Frame.CanGoBack;
            if (viewState == Windows.UI.ViewManagement.ApplicationViewState.FullScreenLandscape ||
                viewState == Windows.UI.ViewManagement.ApplicationViewState.Filled)
            {
                // 重新格式化以供大视图使用。
                double nWidth = Window.Current.Bounds.Width;
                if (nWidth >= 1366)
                {
                    return "FullScreenLandscapeOrWide";
                }
                return "FilledOrNarrow";
            }

            // 返回上述视图状态，并根据哪个视图正在显示逻辑页
            // 导航(主页或辅助页)。
            var defaultStateName = base.DetermineVisualState(viewState);
            return defaultStateName + (pageState == "Detail" ? "_Detail" : "");
        }

        /// <summary>
        /// 执行右侧操作
        /// </summary>
        /// <param name="nActionNum"></param>
        private void ChangeContent(Int16 nActionNum)
        {
            switch (nActionNum)
            {
                case (Int16)EnumJyOperator.ENM_BUY:
                    this.contentViewGrid.Children.Clear();
                    TradeCrl pTradeCrlBuy = new TradeCrl("买入", nActionNum, this.m_strBuyCode);
                    pTradeCrlBuy.OnChangeBuySell += new TradeCrl.ClickHandler(OnChangeEvent);
                    this.contentViewGrid.Children.Add(pTradeCrlBuy);
                    this.m_strBuyCode = String.Empty;
                    break;
                case (Int16)EnumJyOperator.ENM_SELL:
                    this.contentViewGrid.Children.Clear();
                    TradeCrl pTradeCrlSell = new TradeCrl("卖出", nActionNum, this.m_strSellCode);
                    pTradeCrlSell.OnChangeBuySell += new TradeCrl.ClickHandler(OnChangeEvent);
                    this.contentViewGrid.Children.Add(pTradeCrlSell);
                    this.m_strSellCode = String.Empty;
                    break;
                case (Int16)EnumJyOperator.ENM_CD:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pCdCrl = new JyQueryCrl("撤单", nActionNum);
                    this.contentViewGrid.Children.Add(pCdCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_GPCX_JY:
                case 4513:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pGpcxCrl = new JyQueryCrl("查询股票", nActionNum);
                    pGpcxCrl.ChangeEvent += new JyQueryCrl.ClickHandler(OnChangeEvent);
                    this.contentViewGrid.Children.Add(pGpcxCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_ZJCX_JY:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pZjcxCrl = new JyQueryCrl("查询资金", nActionNum);
                    this.contentViewGrid.Children.Add(pZjcxCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_DRWT:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pDRWTCrl = new JyQueryCrl("当日委托", nActionNum);
                    this.contentViewGrid.Children.Add(pDRWTCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_DRCJ:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pDRCJCrl = new JyQueryCrl("当日成交", nActionNum);
                    this.contentViewGrid.Children.Add(pDRCJCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_ZJLS:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pZJLSCrl = new JyQueryCrl("资金明细", nActionNum);
                    this.contentViewGrid.Children.Add(pZJLSCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_JGCX:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pJGCXCrl = new JyQueryCrl("查询交割", nActionNum);
                    this.contentViewGrid.Children.Add(pJGCXCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_PHCX:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pPHCXCrl = new JyQueryCrl("查询配号", nActionNum);
                    this.contentViewGrid.Children.Add(pPHCXCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_LSCJ:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pLSCJCrl = new JyQueryCrl("历史成交", nActionNum);
                    this.contentViewGrid.Children.Add(pLSCJCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_GDZL:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pGDZLCrl = new JyQueryCrl("股东资料", nActionNum);
                    this.contentViewGrid.Children.Add(pGDZLCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_XGMM:
                case 4202:
                case 4397:
                    this.contentViewGrid.Children.Clear();
                    ChangePasswordCrl pChuangePasswordCrl = new ChangePasswordCrl("修改密码", nActionNum);
                    pChuangePasswordCrl.GoBack += new ChangePasswordCrl.ClickHandler(GoBack);
                    this.contentViewGrid.Children.Add(pChuangePasswordCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_ZZLS:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pZZLSCrl = new JyQueryCrl("转账流水", nActionNum);
                    this.contentViewGrid.Children.Add(pZZLSCrl);
                    break;
                case (Int16)EnumJyOperator.ENM_YH_ZHYE:
                case (Int16)EnumJyOperator.ENM_YH_ZHMX:
                case (Int16)EnumJyOperator.ENM_YH_ZZ:
                case 4151:
                case 4206:
                case 4207:
                case 4385:
                case 4386:
                case 4387:
                    this.contentViewGrid.Children.Clear();
                    CapitalTransCrl pCapital = new CapitalTransCrl(nActionNum);
                    this.contentViewGrid.Children.Add(pCapital);
                    break;

                case 4001:
                case 4002:
                case 4003:
                case 4004:
                case 4005:
                case 4006:
                    this.contentViewGrid.Children.Clear();
                    FundDealWithCrl pFundDealWithCrl = new FundDealWithCrl("", nActionNum, this.m_strFundCode);
                    this.contentViewGrid.Children.Add(pFundDealWithCrl);
                    this.m_strFundCode = String.Empty;
                    break;

                case 4023:
                    this.contentViewGrid.Children.Clear();
                    FundRiskLevelCrl pFundRiskLevelCrl = new FundRiskLevelCrl("", nActionNum);
                    this.contentViewGrid.Children.Add(pFundRiskLevelCrl);
                    break;

                case 4009:
                case 4011:
                case 4308:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pChangeQuery = new JyQueryCrl("", nActionNum);
                    pChangeQuery.ChangeEvent += new JyQueryCrl.ClickHandler(OnChangeEvent);
                    this.contentViewGrid.Children.Add(pChangeQuery);
                    break;

                case 4301:
                case 4302:
                case 4303:
                case 4304:
                case 4305:
                case 4306:
                    this.contentViewGrid.Children.Clear();
                    TradeCrl pSBCrl = new TradeCrl("", nActionNum, this.m_strSBCode);
                    pSBCrl.OnChangeBuySell += new TradeCrl.ClickHandler(OnChangeEvent);
                    this.contentViewGrid.Children.Add(pSBCrl);
                    this.m_strSBCode = String.Empty;
                    break;

                case 4369:
                case 4370:
                case 4371:
                case 4372:
                case 4373:
                case 4374:
                case 4390:
                    this.contentViewGrid.Children.Clear();
                    TradeCrl pRZRQ = new TradeCrl("", nActionNum, this.m_strRZRQCode);
                    pRZRQ.OnChangeBuySell += new TradeCrl.ClickHandler(OnChangeEvent);
                    this.contentViewGrid.Children.Add(pRZRQ);
                    this.m_strRZRQCode = String.Empty;
                    break;
                //直接还款
                case (Int16)EnumJyOperator.ENM_DIRECT_REPAY:
                    this.contentViewGrid.Children.Clear();
                    RZRQDirectRepayMoneyXBCrl pRZRQDirectPay = new RZRQDirectRepayMoneyXBCrl("", nActionNum);
                    this.contentViewGrid.Children.Add(pRZRQDirectPay);
                    break;
                //担保品划转
                case (Int16)EnumJyOperator.ENM_RZRQ_DBPHZ:
                    this.contentViewGrid.Children.Clear();
                    RZRQTransferCollateralCrl pRZRQTransferCollateralCrl = new RZRQTransferCollateralCrl("", nActionNum);
                    this.contentViewGrid.Children.Add(pRZRQTransferCollateralCrl);
                    break;
                //贵金属
                case (Int16)EnumJyOperator.ENM_GJS_JY:
                    this.contentViewGrid.Children.Clear();
                    FuturesTradeCrl pFutures = new FuturesTradeCrl("", nActionNum);
                    this.contentViewGrid.Children.Add(pFutures);
                    break;
                //债券
                case (Int16)EnumJyOperator.ENM_BOND:
                    this.contentViewGrid.Children.Clear();
                    BondTradeCrl pBondTrade = new BondTradeCrl("", nActionNum);
                    this.contentViewGrid.Children.Add(pBondTrade);
                    break;
                case 4502:
                    this.contentViewGrid.Children.Clear();
                    BJHGTradeCrl pBJHGTrade = new BJHGTradeCrl("", nActionNum, this.m_strBJHGCode);
                    this.contentViewGrid.Children.Add(pBJHGTrade);
                    this.m_strBJHGCode = String.Empty;
                    break;

                case 4007:
                case 4008:
                case 4010:
                case 4012:
                case 4013:
                case 4020:
                case 4021:
                case 4152:
                case 4153:
                case 4205:
                case 4219:
                case 4220:
                case 4221:
                case 4222:
                case 4223:
                case 4224:
                case 4225:
                case 4226:
                case 4227:
                case 4228:
                case 4229:
                case 4307:
                case 4309:
                case 4361:
                case 4363:
                case 4364:
                case 4365:
                case 4366:
                case 4367:
                case 4368:
                case 4375:
                case 4376:
                case 4377:
                case 4383:
                case 4388:
                case 4399:
                case 4400:
                case 4407:
                case 4409:
                case 4514:
                case 4515:
                case 4516:
                case 4517:
                case 4518:
                case 4519:
                case 4521:
                case 4522:
                    this.contentViewGrid.Children.Clear();
                    JyQueryCrl pQuery = new JyQueryCrl("", nActionNum);
                    this.contentViewGrid.Children.Add(pQuery);
                    break;
            }
        }

        /// <summary>
        /// 选取'ListView'或者'GridView'列表对应项
        /// </summary>
        /// <param name="pItem">数据源</param>
        /// <param name="strId">action值</param>
        private void SetSelectIndex(ObservableCollection<Item> pItem, String strId)
        {
            for (int index = 0; index < pItem.Count; index++)
            {
                if (pItem[index].UniqueId == strId)
                {
                    this.itemListView.SelectedIndex = index;
                    this.Dispatcher.RunAsync(CoreDispatcherPriority.Low, () =>
                    {
                        this.itemListView.UpdateLayout();
                        this.itemListView.ScrollIntoView(this.itemListView.SelectedItem);
                    });
                    return;
                }
            }
        }

        /// <summary>
        /// 执行委托的交易操作
        /// </summary>
        /// <param name="nAction">action值</param>
        /// <param name="strCode">股票Code</param>
        private void OnChangeEvent(Int16 nAction, String strCode)
        {
            if (this.m_pItem == null || this.m_pItem.Count < 1)
            {
                return;
            }
            switch (nAction)
            {
                case (Int16)EnumJyOperator.ENM_BUY:
                    this.m_strBuyCode = strCode;
                    this.SetSelectIndex(this.m_pItem, nAction.ToString());
                    break;
                case (Int16)EnumJyOperator.ENM_SELL:
                    this.m_strSellCode = strCode;
                    this.SetSelectIndex(this.m_pItem, nAction.ToString());
                    break;
                case 4001:
                case 4002:
                case 4003:
                    this.m_strFundCode = strCode;
                    this.SetSelectIndex(this.m_pItem, nAction.ToString());
                    break;
                case 4301:
                case 4302:
                case 4303:
                case 4304:
                case 4305:
                case 4306:
                    this.m_strSBCode = strCode;
                    this.SetSelectIndex(this.m_pItem, nAction.ToString());
                    break;
                case 4369:
                case 4370:
                case 4371:
                case 4372:
                case 4373:
                case 4374:
                case 4390:
                    this.m_strRZRQCode = strCode;
                    this.SetSelectIndex(this.m_pItem, nAction.ToString());
                    break;
                case 4502:
                    this.m_strBJHGCode = strCode;
                    this.SetSelectIndex(this.m_pItem, nAction.ToString());
                    break;
            }
        }

        protected override void ShowMarginDBZH()
        {
            this.itemGridView.SelectedIndex = -1;
            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                String strId = ((Int16)EnumJyOperator.ENM_RZRQ_DBPHZ).ToString();
                this.SetSelectIndex(this.m_pItem, strId);
            });
        }

        #endregion
    }
}
