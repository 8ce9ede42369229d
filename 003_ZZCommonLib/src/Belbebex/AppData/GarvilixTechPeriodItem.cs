/*
 * Bindable item that pairs a moving-average indicator name with an unsigned 16-bit period index.
 * It has the same shape as GarvilixTechIndexItem, but uses a ushort index and also offers a
 * parameterless constructor.
 */
using System.Runtime.CompilerServices;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Animation;

namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 移动平均技术指标的周期值和名称结构项
    /// </summary>
    public class GarvilixTechPeriodItem : GarvilixBindableBase
    {

        //技术指标名称
        public string PeriodName
        {
            get { return periodName; }
            set
            {
                SetProperty(ref periodName, value);
            }
        }

        //技术指标的周期索引
        public ushort PeriodIndex

        {
            get { return periodIndex; }
            set
            {
                SetProperty(ref periodIndex, value);
            }
        }

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public GarvilixTechPeriodItem()
        {

        }

       /// <summary>
       /// Sets the backing fields directly, bypassing the SetProperty setters.
       /// </summary>
       public GarvilixTechPeriodItem(string name, ushort index)
        {
            this.periodName = name;
            this.periodIndex=index;
        }
        #endregion

        /// <summary>
        /// These initial values are what the parameterless constructor leaves in place: an empty
        /// name and index 0.
        /// </summary>
        private string periodName = string.Empty;
        private ushort periodIndex = 0;
    }
}
