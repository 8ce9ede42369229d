/*
 * Holds technical-analysis settings in one shared instance reached through Instace: the periods of
 * three moving averages for the main chart and the list of indicators that can be chosen for the
 * sub-chart. The constructor sets all of these values. The periods can be changed later, while
 * IndexItems can only be edited in place because its setter is private.
 */
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// K线技术分析参数：可选的副图指标和主图三条均线的周期
    /// </summary>
    public class GarvilixTechTrendParam
    {
        /// <summary>
        /// Created when the class is first used, so Instace never returns null.
        /// </summary>
        private static GarvilixTechTrendParam _instance = new GarvilixTechTrendParam();

        /// <summary>
        /// 获取实例化对象
        /// </summary>
        public static GarvilixTechTrendParam Instace
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 副图指标列表，PeriodIndex 为指标类型号（与 TechIndexHelper.GetTechNameByIndex 一致）
        /// </summary>
        public ObservableCollection<GarvilixTechIndexItem> IndexItems { get; private set; }

        /// <summary>
        /// 均线周期
        /// </summary>
        public int TechMovingAveLine0 { get; set; }
        public int TechMovingAveLine1 { get; set; }
        public int TechMovingAveLine2 { get; set; }

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public GarvilixTechTrendParam()
        {
            // Each new instance starts from 5, 10 and 20, whatever values have been set on
            // Instace.
            TechMovingAveLine0 = 5;
            TechMovingAveLine1 = 10;
            TechMovingAveLine2 = 20;

            // The 17 indicators keep this order in the collection, with VOL first.
            IndexItems = new ObservableCollection<GarvilixTechIndexItem>();
            IndexItems.Add(new GarvilixTechIndexItem("VOL", 22));
            IndexItems.Add(new GarvilixTechIndexItem("MACD", 1677));
            IndexItems.Add(new GarvilixTechIndexItem("DMI", 1678));
            IndexItems.Add(new GarvilixTechIndexItem("DMA", 1679));
            IndexItems.Add(new GarvilixTechIndexItem("TRIX", 1680));
            IndexItems.Add(new GarvilixTechIndexItem("BRAR", 1681));
            IndexItems.Add(new GarvilixTechIndexItem("VR", 1682));
            IndexItems.Add(new GarvilixTechIndexItem("OBV", 1683));
            IndexItems.Add(new GarvilixTechIndexItem("ASI", 1684));
            IndexItems.Add(new GarvilixTechIndexItem("EMV", 1685));
            IndexItems.Add(new GarvilixTechIndexItem("WVAD", 1686));
            IndexItems.Add(new GarvilixTechIndexItem("RSI", 1687));
            IndexItems.Add(new GarvilixTechIndexItem("WR", 1688));
            IndexItems.Add(new GarvilixTechIndexItem("KDJ", 1689));
            IndexItems.Add(new GarvilixTechIndexItem("CCI", 1690));
            IndexItems.Add(new GarvilixTechIndexItem("ROC", 1691));
            IndexItems.Add(new GarvilixTechIndexItem("BOLL", 1692));
        }
        #endregion
    }
}
