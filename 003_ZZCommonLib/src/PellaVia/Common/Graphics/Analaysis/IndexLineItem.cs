namespace ALNOVIK.Garvilix.Common.Graphics.Analaysis
{
    using System.Collections.Generic;
    using Windows.UI;

    /// <summary>
    /// 描述一个待画线条
    /// </summary>
    public class IndexLineItem
    {
        /// <summary>
        /// 存放指标线上的值
        /// </summary>
        private IList<double[]> m_ayValues;

        /// <summary>
        /// 线名
        /// </summary>
        private IList<string> m_ayName;

        /// <summary>
        /// 画笔颜色
        /// </summary>
        private IList<Color> m_ayColor;

        /// <summary>
        /// 该指标线中的数据的最大值
        /// </summary>
        private double MaxValue;

        /// <summary>
        /// 该指标线中的数据的最小值
        /// </summary>
        private double MinValue;

        public void CalMaxMin()
        {
        }
    }
}
