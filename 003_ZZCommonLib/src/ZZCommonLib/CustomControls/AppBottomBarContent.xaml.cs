/*
 * Hosts two rows of buttons for a bottom bar. Callers add buttons to the left or right panel, and
 * a left button can be placed at the front instead of the end.
 */
using Windows.UI.Xaml.Controls;

namespace ALNOVIK.Garvilix.Common.CustomControls
{
    /// <summary>
    /// 底部AppBar的内容：左侧、右侧各一排按钮
    /// </summary>
    public sealed partial class AppBottomBarContent : UserControl
    {
        public AppBottomBarContent()
        {
            // LeftPanel and RightPanel exist only after this runs, so the Add methods must not be
            // called before the constructor finishes.
            this.InitializeComponent();
        }

        /// <summary>
        /// 左侧增加按钮
        /// </summary>
        /// <param name="pButton"></param>
        /// <param name="bFirst">为true时放在最前面</param>
        public void AddLeftItem(Button pButton, bool bFirst = false)
        {
            if (bFirst)
            {
                // Inserting at 0 moves the existing buttons one place right, so the button from
                // the latest bFirst call ends up leftmost.
                LeftPanel.Children.Insert(0, pButton);
            }
            else
            {
                LeftPanel.Children.Add(pButton);
            }
        }

        /// <summary>
        /// 右侧增加按钮
        /// </summary>
        /// <param name="pButton"></param>
        public void AddRightItem(Button pButton)
        {
            RightPanel.Children.Add(pButton);
        }
    }
}
