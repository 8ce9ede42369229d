/*
 * Identifiers for app bars, one top and one bottom bar per page, numbered 0 to 33. The sort, trend
 * and report pages also get add and delete variants. Members after the alias comment reuse
 * existing values, so each alias equals its target, and Enum.ToString on a shared value may return
 * either name.
 */
namespace ALNOVIK.Garvilix.Common.Container
{
    /// <summary>
    /// 底栏资源ID，且对应命令ID
    /// </summary>
    public enum GarvilixAppBarID
    {
        FirstPageBottomBar = 0,			//首页底栏
        FirstPageTopBar = 1,			//首页顶栏

        /// <summary>
        /// The sort, trend and report pages each take four consecutive ids in the order bottom,
        /// add, delete, top; for example, the report bars are 10 to 13.
        /// </summary>
        SortPageBottomBar = 2,			//分类页底栏
        SortPageAddBottomBar = 3,		//分类页追加的底栏项目
        SortPageDelBottomBar = 4,		//分类页少了的底栏项目
        SortPageTopBar = 5,				//分类页顶栏

        TrendBottomBar = 6,				//分时页底栏
        TrendAddBottomBar = 7,			//分时页追加的底栏项目
        TrendDelBottomBar = 8,			//分时页少了的底栏项目
        TrendTopBar = 9,				//分时页顶栏

        ReportBottomBar = 10,			//K线页底栏
        ReportAddBottomBar = 11,		//K线页追加的底栏项目
        ReportDelBottomBar = 12,		//K线页少了的底栏项目
        ReportTopBar = 13,				//K线页顶栏	

        FullWebBottomBar = 14,			//全屏资讯底栏
        FullWebTopBar = 15,				//全屏资讯顶栏

        /// <summary>
        /// Top and bottom order varies by page: FirstPage, FullWeb and Web give the bottom bar the
        /// lower id, while every other page gives it to the top bar.
        /// </summary>
        HotConcernTopBar = 16,			//热门关注顶栏
        HotConcernBottomBar = 17,		//热门关注底栏

        InfoCenterTopBar = 18,			//资讯中心顶栏
        InfoCenterBottomBar = 19,		//资讯中心底栏

        LastViewTopBar = 20,			//查看最近顶栏
        LastViewBottomBar = 21,			//查看最近底栏

        UserStockTopBar = 22,			//自选股顶栏
        UserStockBottomBar = 23,		//自选股底栏

        DaPanTopBar = 24,				//大盘走势顶栏
        DaPanBottomBar = 25,			//大盘走势底栏

        GlobalTopBar = 26,				//环球财经顶栏
        GlobalBottom = 27,				//环球财经底栏

        TradeTopBar = 28,				//交易顶栏
        TradeBottomBar = 29,			//交易底栏

        WebBottomBar	= 30,			//网页底栏
        WebTopBar = 31,					//网页顶栏

        SearchTopBar = 32,				//搜索模块顶栏
        SearchBottomBar = 33,			//搜索模块底栏

        //界面使用的别名
        GARVILIX_APPBAR_SYSTEM_MENU_HQ = SortPageBottomBar,
        GARVILIX_APPBAR_SYSTEM_MENU_HQ_MARKET = SortPageTopBar,
        GARVILIX_APPBAR_SYSTEM_MENU_HQ_ALLA = DaPanTopBar,
        GARVILIX_APPBAR_SYSTEM_MENU_HQ_STOCK = LastViewTopBar,
        GARVILIX_APPBAR_SYSTEM_MENU_HQ_USER = UserStockTopBar,
        GARVILIX_APPBAR_SYSTEM_MENU_HQ_GLOBAL = GlobalTopBar,
        FiveBottomBar = TrendBottomBar,
        TopTrendBar = TrendTopBar,
        /// <summary>
        /// Aliases map across pages: for example, AppBarHelpButton is ReportBottomBar (10) and
        /// AppBarConnButton is ReportTopBar (13), so an alias and its target cannot be separate
        /// switch cases.
        /// </summary>
        AppBarHelpButton = ReportBottomBar,
        AppBarConnButton = ReportTopBar,
        RightMenu = FullWebTopBar,
        Common = HotConcernBottomBar,
        CommonSort = HotConcernTopBar,
        ZST_APPBARID_DEFAULT_INFOCENTER = InfoCenterTopBar,
        ENM_JY_QUERY = TradeTopBar,
        MS_SEARCH = SearchTopBar,
    };
}
