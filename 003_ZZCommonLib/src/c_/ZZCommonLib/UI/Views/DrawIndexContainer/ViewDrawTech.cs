/*
 * Declares the technical-analysis object that ViewDrawIndexContainer makes CurDrawObj when
 * PoridType leaves 0. As shown, its IShow OnRTShow is empty, and the container itself feeds K-line
 * data to the CFenShiObj objects.
 */
namespace ALNOVIK.Garvilix.UI.Views
{
    using System.Collections.Generic;
    using ALNOVIK.Garvilix.Common.Container;
    using ALNOVIK.Garvilix.Common.Draw;
    using ALNOVIK.Garvilix.Common.InterFace;
    using ALNOVIK.Garvilix.Common.Structs.Ans;
    using ALNOVIK.Garvilix.Common.Structs.Cashe;

    /// <summary>
    /// 技术分析绘图对象
    /// </summary>
    public class ViewDrawTech : ViewDrawIndexBase, IShow
    {

        #region IShow 成员

        private GarvilixDrawBase m_pPrice;

        private GarvilixDrawBase m_pAnaObj;
 
        public void OnRTShow(object sender, ALNOVIK.Garvilix.Common.InterFace.GarvilixRTDataArgs e)
        {
        }

        /// <summary>
        /// 绘图区域
        /// </summary>
        private IList<GarvilixDrawBase> DrawCells = new List<GarvilixDrawBase>();

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewDrawTech"/> class.
        /// </summary>
        public ViewDrawTech()
        {
        }
    }
}
