/*
 * Bindable item for one entry of the single-stock radar view: a title, a value and a time, all as
 * display text, plus a color for the value and one for the time, both held as strings. Nothing is
 * computed here; callers set every property.
 */
using Windows.UI;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 个股雷达界面的数据项
    /// </summary>
    public class SingleStockRadarItemData : GarvilixBindableBase
    {
        #region 属性

        /// <summary>
        /// 标题
        /// </summary>
        private string itemTitle = string.Empty;
        public string ItemTitle
        {
            get
            {
                return itemTitle;
            }
            set
            {
                SetProperty(ref itemTitle, value);
            }
        }

        /// <summary>
        /// 数据
        /// </summary>
        private string itemValue = string.Empty;
        /// <summary>
        /// The value is held as finished text, so any number formatting is done by whoever sets it.
        /// </summary>
        public string ItemValue
        {
            get
            {
                return itemValue;
            }
            set
            {
                SetProperty(ref itemValue, value);
            }
        }

        /// <summary>
        /// 数据颜色
        /// </summary>
        private string itemColor = Windows.UI.Colors.White.ToString();
        /// <summary>
        /// Stored as the string form of a Windows.UI.Color rather than as the color itself, and
        /// white until a caller sets it.
        /// </summary>
        public string ItemColor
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

        /// <summary>
        /// 时间
        /// </summary>
        private string itemTime = string.Empty;
        public string ItemTime
        {
            get
            {
                return itemTime;
            }
            set
            {
                SetProperty(ref itemTime, value);
            }
        }

        /// <summary>
        /// 时间颜色
        /// </summary>
        private string itemTimeColor = Windows.UI.Colors.White.ToString();
        /// <summary>
        /// Like ItemColor, the time's color starts as the string form of white and is never derived
        /// from ItemTime.
        /// </summary>
        public string ItemTimeColor
        {
            get
            {
                return itemTimeColor;
            }
            set
            {
                SetProperty(ref itemTimeColor, value);
            }
        }
     

        

        #endregion
    }
}
