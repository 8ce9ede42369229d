/*
 * Wraps a password box and exposes its password through a plain Text property.
 */
using Windows.UI.Xaml.Controls;

namespace ALNOVIK.Garvilix.Common.CustomControls
{
    /// <summary>
    /// 密码输入框，Text 即所输入的密码
    /// </summary>
    public sealed partial class GarvilixHintPasswordBox : UserControl
    {
        public GarvilixHintPasswordBox()
        {
            this.InitializeComponent();
        }

        public string Text
        {
            get { return PasswordView.Password; }
            // A null assignment is stored as an empty string.
            set { PasswordView.Password = value ?? string.Empty; }
        }
    }
}
