
/*
 * Represents one quote row for a stock list: ReportItem adds a grid display type and a container
 * style to StockCommon's fields. Its constructor forwards the six strings to the base, then sets
 * both extra values through their notifying setters, defaulting to ShowGridType.Block and 0.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 行情报价项
    /// </summary>
    public class ReportItem : StockCommon
    {
        private ShowGridType _showStyle;
        private int _containerStyle;

        public ShowGridType ShowType
        {
            get { return _showStyle; }
            set { this.SetProperty(ref _showStyle, value); }
        }

        public int ContainerStyle
        {
            get { return _containerStyle; }
            set { this.SetProperty(ref _containerStyle, value); }
        }

        public ReportItem() { }

        public ReportItem(string uId, string strName, string strCode, string strPrice, string strSwing, string strRatio,
            ShowGridType showType = ShowGridType.Block, int tmpTpye = 0)
            : base(uId, strName, strCode, strPrice, strSwing, strRatio)
        {
            ContainerStyle = tmpTpye;
            ShowType = showType;
        }

        public void ReadData()
        {
        }
    }
}
