/*
 * Bindable item that pairs a technical-indicator name with an integer period index, and sets both
 * properties through GarvilixBindableBase.SetProperty.
 */
using System.Runtime.CompilerServices;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Animation;

namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 技术指标的周期值和名称结构项
    /// </summary>
    public class GarvilixTechIndexItem : GarvilixBindableBase
    {

        //技术指标名称
        public string PeriodName
        {
            get { return periodName; }
            set
            {
                // Assignments go through the base class's SetProperty with a ref to the backing
                // field.
                SetProperty(ref periodName, value);
            }
        }

        //技术指标的周期索引
        public int PeriodIndex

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
       public GarvilixTechIndexItem(string name, short index)
        {
            this.periodName = name;
            // The short argument widens to int; the constructor writes the backing fields directly
            // instead of going through the property setters.
            this.periodIndex=index;
        }
        #endregion

        private string periodName = string.Empty;
        private int periodIndex = 0;
    }
}
