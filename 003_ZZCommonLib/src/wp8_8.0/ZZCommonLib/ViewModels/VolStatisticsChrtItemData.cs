/*
 * One slice of the pie chart on the volume statistics view: a name, a volume as text, the slice's
 * share of the circle and its fill color. The class only stores these values and computes none of
 * them.
 */
using Windows.UI;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 成交量统计界面的饼状图统计数据
    /// </summary>
    public class VolStatisticsChrtItemData : GarvilixBindableBase
    {
        #region 属性

        /// <summary>
        /// 名字
        /// </summary>
        private string itemName = string.Empty;
        public string ItemName
        {
            get
            {
                return itemName;
            }
            set
            {
                SetProperty(ref itemName, value);
            }
        }

        /// <summary>
        /// 成交量
        /// </summary>
        private string itemVol = string.Empty;
        public string ItemVol
        {
            get
            {
                return itemVol;
            }
            set
            {
                SetProperty(ref itemVol, value);
            }
        }


        /// <summary>
        /// 数据在圆上占的比例
        /// </summary>
        private double itemPer;
        /// <summary>
        /// A plain double with no range check, so whoever fills it and whoever draws the chart must
        /// agree on its scale.
        /// </summary>
        public double ItemPer
        {
            get
            {
                return itemPer;
            }
            set
            {
                SetProperty(ref itemPer, value);
            }
        }

        /// <summary>
        /// 对应饼状图的颜色
        /// </summary>
        private Windows.UI.Color itemColor;
        /// <summary>
        /// Unlike the string colors in the other view items, this holds a Windows.UI.Color value;
        /// left unset it is the default struct, with every channel, alpha included, at zero.
        /// </summary>
        public Windows.UI.Color ItemColor
        {
            get
            {
                return itemColor;
            }
            set
            {
                SetProperty(ref itemColor, value);
            }
        }

       
        #endregion
    }
}
