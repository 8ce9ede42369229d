/*
 * Declares an abstract Canvas base for chart views whose methods all have empty bodies.
 * RecalAxisScalePos and the separate vertical and horizontal recalculation methods are virtual, so
 * subclasses supply the real work. SetDrawPanelRect and AutoSetRecalAxisScalePos cannot be
 * overridden and do nothing.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.UI.Views
{
    /// <summary>
    /// 绘图Base
    /// </summary>
    public abstract class ViewDrawBase : Windows.UI.Xaml.Controls.Canvas
    {
        /// <summary>
        /// Public and never assigned in this class, so it stays null until other code sets it.
        /// </summary>
        public ALNOVIK.Garvilix.Common.Draw.GarvilixDrawPanel m_DrawCavas;

        /// <summary>
        /// 隐式绘图区域
        /// </summary>
        private Rect DrawRect = new Rect();

        /// <summary>
        /// 设置绘图区域,绝对坐标
        /// </summary>
        /// <param name="rect"></param>
        public void SetDrawPanelRect(Rect rect)
        {

        }

        /// <summary>
        /// 自动匹配绘图区大小，
        /// </summary>
        public virtual void RecalAxisScalePos()
        {

        }

        /// <summary>
        /// 界面重绘时调整绘图区大小
        /// </summary>
        /// <param name="nStockType"></param>
        public void AutoSetRecalAxisScalePos(ushort nStockType = 0x1000)
        {

        }

        /// <summary>
        /// 纵向坐标重计算，垂直方向
        /// </summary>
        public virtual void RecalVertAxisScalePos()
        {

        }

        /// <summary>
        /// 横向坐标重计算,横向坐标
        /// </summary>
        public virtual void RecalHortAxisScalePos()
        {

        }

    }
}
