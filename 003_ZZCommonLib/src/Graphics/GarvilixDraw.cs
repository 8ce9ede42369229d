using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Graphics.Axis;
using ALNOVIK.Garvilix.Common.Graphics.Series;
using ALNOVIK.Garvilix.UI.View;

namespace ALNOVIK.Garvilix.Common.Graphics
{
    /// <summary>
    /// 走势图绘图区：在 GarvilixPanel 上保存各区域（以 ChartType 为键）的序列和坐标轴
    /// </summary>
    public class GarvilixDraw : GarvilixPanel
    {
        /// <summary>
        /// 页面类型（PageType）
        /// </summary>
        public int m_nPageType;

        /// <summary>
        /// 各区域的序列
        /// </summary>
        public Dictionary<int, GarvilixSeries> SeriesListMap = new Dictionary<int, GarvilixSeries>();

        /// <summary>
        /// 数值坐标轴
        /// </summary>
        public List<GarvilixAxis> AxisValueList = new List<GarvilixAxis>();

        /// <summary>
        /// 时间坐标轴
        /// </summary>
        public List<GarvilixAxis> AxisTimeList = new List<GarvilixAxis>();

        public GarvilixDraw(int nPageType)
        {
            m_nPageType = nPageType;
        }
    }
}
