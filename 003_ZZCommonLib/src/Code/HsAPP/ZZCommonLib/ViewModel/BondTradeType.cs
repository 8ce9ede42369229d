/*
 * Bindable bond trade entry that pairs a display name with a short ID; both properties raise
 * change notifications through SetProperty when assigned.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 债券交易数据结构体
    /// </summary>
    public class BondTradeType : GarvilixBindableBase
    {
        private string _bondTradeName = string.Empty;
        /// <summary>
        /// 债券交易名称
        /// </summary>
        public string BondTradeName
        {
            get
            {
                return _bondTradeName;
            }
            set
            {
                SetProperty(ref _bondTradeName, value, "BondTradeName");
            }
        }

        /// <summary>
        /// It has no access modifier, so C# makes it private by default, like the other backing
        /// field.
        /// </summary>
        short _bondTradeID;
        /// <summary>
        /// 债券交易ID
        /// </summary>
        public short BondTradeID
        {
            get
            {
                return _bondTradeID;
            }
            set
            {
                SetProperty(ref _bondTradeID, value, "BondTradeID");
            }
        }
    }
}
