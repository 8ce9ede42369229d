/*
 * Small types for futures trade screens: string codes for buy or sell direction, the codes
 * TradeKC, TradePC and TradePJC, and a bindable name and id pair for list items.
 */
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Has no members beyond an empty constructor.
    /// </summary>
    class FuturesTradeSampleData
    {
        public FuturesTradeSampleData()
        {
        }
    }

    public class TradeBuySellType
    {
        public TradeBuySellType()
        {
        }
        /// <summary>
        /// The fields are static, so callers read "B" and "S" through the class name without
        /// creating an instance.
        /// </summary>
        public static string BuyTrade = "B";
        public static string SellTrade = "S";
    }

    public class TradeFuturesType
    {
        public TradeFuturesType()
        {
        }

        public static string TradeKC = "KC";
        public static string TradePC = "PC";
        public static string TradePJC = "PJC";

    }

    /// <summary>
    /// Each setter raises change notification through SetProperty. TradeId starts as null, while
    /// TradeName starts empty.
    /// </summary>
    public class TradeTypeItem : GarvilixBindableBase
    {
        private string _tradeName = string.Empty;
        public string TradeName
        {
            get { return _tradeName; }
            set { SetProperty<string>(ref _tradeName, value, "TradeName"); }
        }

        private string _tradeId;
        public string TradeId
        {
            get { return _tradeId; }
            set { SetProperty<string>(ref _tradeId, value, "TradeId"); }
        }
    }
}
