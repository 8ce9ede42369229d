/*
 * A combo box that is editable from construction, so the user can pick an item or type free text.
 */
using Windows.UI.Xaml.Controls;

namespace ALNOVIK.Garvilix.Common.CustomControls
{
    /// <summary>
    /// 可输入的下拉框：可从列表选择，也可直接输入（Text）
    /// </summary>
    public class GarvilixHintComboBox : ComboBox
    {
        public GarvilixHintComboBox()
        {
            this.IsEditable = true;
        }
    }
}
