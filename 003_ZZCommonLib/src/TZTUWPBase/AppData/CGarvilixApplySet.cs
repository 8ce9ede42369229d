/*
 * Holds compile-time defaults for one application build: login and apply codes, multi-account
 * switches, trade and quote server hosts and ports, web page URL fragments and page subtitle text.
 * Every member is a public const, so there is no shared state or call order.
 */
using Windows.Storage;

namespace ALNOVIK.Garvilix.Common.AppData
{
    public class CGarvilixApplySet
    {
        /// <summary>
        /// Const values are copied into referencing assemblies at compile time, so changing one
        /// here needs those callers rebuilt.
        /// </summary>
        public const string LoginActionDefault = "10000";
        public const string PhoneCodeDefault = "default";
        public const GarvilixApplyCode ApplyCodeDefault = GarvilixApplyCode.Inner_ApplyCode_Self;
        public const bool IsSuportMultiAccount = false;
        public const bool IsSuportMultiAccountRZRQ = false;

        /// <summary>
        /// Entries are separated by '|' and end with a trailing '|', so a plain Split on '|' yields
        /// an empty last entry. The current host default below is this list's first entry.
        /// </summary>
        public const string m_JyIpListDefault = "trade.stockinfo.example|203.0.113.100|203.0.113.101|";
        public const string m_HqIpListDefault = "trade.stockinfo.example|203.0.113.100|203.0.113.101|";

        public const string m_JyPortListDefault = "7778|8001|";
        public const string m_HqPortListDefault = "7778|8001|";

        public const string m_CurJyIpDefault = "trade.stockinfo.example";
        public const string m_CurHqIpDefault = "trade.stockinfo.example";

        /// <summary>
        /// The trade port default is the first port list entry (7778), while the quote port default
        /// is the second (8001).
        /// </summary>
        public const string m_CurJyPortDefault = "7778";
        public const string m_CurHqPortDefault = "8001";

        public const string PageNameDefault = "股易宝";

        /// <summary>
        /// Each Left part ends in '/' and its Right part starts with ".html", leaving room for a
        /// file-name segment between them.
        /// </summary>
        public const string StockFNineWebUrlLeft = @"http://news.stockinfo.example/ycpj/cachehtml/stockf9/";
        public const string StockFNineWebUrlRight = @".html?user=YOUR_USER_ID&gudi=YOUR_APP_ID&type=VIP";

        public const string KindFundFNineWebUrlLeft = @"http://news.stockinfo.example/ycpj/cachehtml/jjstock/";
        public const string KindFundFNineWebUrlRight = @".html";

        public const string HKFNineWebUrlLeft = @"http://news.stockinfo.example/ycpj/cachehtml/VSATHKStockF9/";
        public const string HKFNineWebUrlRight = @".html?user=YOUR_HK_USER_ID&gudi=YOUR_HK_APP_ID&type=VIP";

        public const string StockFTenWebUrlLeft = @"http://f10.stockinfo.example/ycpj/cachehtml/StockF10/CPBD/";
        public const string StockFTenWebUrlRight = @".html";

        /// <summary>
        /// Subtitles are literal display strings.
        /// </summary>
        public const string PageSubTitle_WTBUY = "买入";
        public const string PageSubTitle_WTSELL = "卖出";
        public const string PageSubTitle_WITHDRAW = "撤单";

        public const string PageSubTitle_QUERYGP = "查询股票";
        public const string PageSubTitle_QUERYFUNE = "查询资金";

        public const string PageSubTitle_QUERYDRWT = "当日委托";
        public const string PageSubTitle_QUERYDRCJ = "当日成交";
        public const string PageSubTitle_QUERYLS = "资金明细";

        public const string PageSubTitle_QUERYJG = "查询交割";
        public const string PageSubTitle_QUERYPH = "查询配号";

        public const string PageSubTitle_QUERYLSCJ = "历史成交";
        public const string PageSubTitle_QUERYGDZL = "股东资料";

        public const string PageSubTitle_ChangeDealPW = "修改密码";

        public const string PageSubTitle_TransHistory = "转账流水";

    }
}
