using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using Windows.Foundation;

namespace ALNOVIK.Garvilix.UI.Views
{
    /// <summary>
    /// 索引类视图基类
    /// </summary>
    public class ViewDrawIndexBase : ViewDrawBase, IShow
    {
        /// <summary>
        /// 价格基类绘图
        /// </summary>
        private GarvilixDrawBase m_pPrice;

        /// <summary>
        /// 指标基类绘图
        /// </summary>
        private GarvilixDrawBase m_pAnaObj;

        /// <summary>
        /// 绘图列表(叠加)
        /// </summary>
        private IList<GarvilixDrawBase> DrawCells = new List<GarvilixDrawBase>();

        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {

        }

        /// <summary>
        /// 设置画板大小
        /// </summary>
        /// <param name="rect"></param>
        public void SetPriceSize(Rect rect)
        {

        }

        /// <summary>
        /// 线条添加到列表中，并在画板上显示
        /// </summary>
        /// <param name="pObj"></param>
        public void AddObj(GarvilixDrawBase pObj)
        {
            DrawCells.Add(pObj);
        }


    }
}
