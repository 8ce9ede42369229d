/*
 * Draws a horizontal axis strip by handing the work to a CDrawBase helper, which only the Rect
 * constructor creates. SetSize stores a valid rectangle and forwards it to the helper. Draw
 * derives the grid cell count from the stored height and then asks the helper to draw the axis
 * inside the helper's own drawing rectangle.
 */
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.Draw.HQFenshiBase
{
    public class CTime : CBase
    {
        /// <summary>
        /// The parameterless constructor leaves this null, and in that case Draw returns without
        /// drawing.
        /// </summary>
        public CDrawBase m_pTime;

        public CTime()
            : base()
        {

        }

        public CTime(Rect rect, ViewDrawIndexContainer pDataMgt)
            : base(rect, pDataMgt)
        {
            m_pTime = new CDrawBase(rect, pDataMgt);

        }

        public void SetLeftMergin(double nLeft)
        {
            m_pTime.SetLeftMergin(nLeft);
        }

        public override void SetSize(Rect rect)
        {
            // An empty or zero-sized rectangle is ignored, so the previous size is kept and the
            // helper is not resized.
            if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0)
            {
                this.m_DCRect = rect;
                m_pTime.SetSize(this.m_DCRect);
            }
        }

        public void Draw(Windows.UI.Xaml.Controls.Panel pDC)
        {
            if (pDC == null)
            {
                return;
            }

            if (m_pTime == null)
            {
                return;
            }
            //画横轴
            int nVertCellNum = (int)(m_DCRect.Height / 39);
            // There is one cell per 39 pixels of height, truncated, so a height under 39 gives 0,
            // which is raised to 1 here.
            if (nVertCellNum == 0)
            {
                nVertCellNum++;
            }

            // Odd counts are raised to the next even number: a height of 200 gives 5, drawn as 6,
            // and a height of 30 gives 0, then 1, then 2.
            if (nVertCellNum % 2 != 0)
            {
                nVertCellNum++;
            }
            Rect lRight = this.m_pTime.m_rectDraw;
            int nxGridCount = 4;
            // The axis lines use the helper's drawing rectangle, while only the cell count comes
            // from m_DCRect; there are four vertical divisions.
            m_pTime.DrawHAxis(pDC, (int)m_pTime.m_rectDraw.Left, (int)m_pTime.m_rectDraw.Top,
              (int)m_pTime.m_rectDraw.Right, (int)m_pTime.m_rectDraw.Bottom, nxGridCount,
              nVertCellNum, GarvilixColorSetData.Instance.Boder_Line_Color, 0x1101);
        }
    }
}
