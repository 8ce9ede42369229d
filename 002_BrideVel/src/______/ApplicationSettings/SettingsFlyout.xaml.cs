/*
 * Builds the content of a settings flyout page and handles closing it. The constructor adds an
 * entrance transition so the content slides in from whichever screen edge the settings pane uses.
 * The public SetFlyoutContent takes a command, shows its label as the title, builds a control
 * chosen by the command's Id, and passes it to the private overload, which sizes it and places it
 * in FlyoutContent. The back handler closes the hosting Popup, reopens the settings pane unless
 * the app is snapped, and then raises Closed.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.UI.Common;
using ALNOVIK.Garvilix.UI.Controls;
using System.Collections.Generic;
using Windows.UI;
using Windows.UI.ApplicationSettings;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;

// The Settings Flyout item template is documented at http://go.microsoft.com/fwlink/?LinkId=273769
namespace ApplicationSettings
{
    public sealed partial class SettingsFlyout : LayoutAwarePage
    {
        private const int ContentAnimationOffset = 100;

        public event AsyncPopupEventHandler Closed;
        IList<IUICommand> MenuCommandList = new List<IUICommand>();
        public SettingsFlyout()
        {
            this.InitializeComponent();

            this.FlyoutContent.Transitions = new TransitionCollection();
            TransitionCollection collection = this.FlyoutContent.Transitions;
            EntranceThemeTransition theme = new EntranceThemeTransition();
            // With the pane on the right the content starts 100 pixels to the right; with the pane
            // on the left it starts at -100, so it always slides in from the pane's edge.
            theme.FromHorizontalOffset = (SettingsPane.Edge == SettingsEdgeLocation.Right ? ContentAnimationOffset : -ContentAnimationOffset);
            collection.Add(theme);
        }

        public async Task SetFlyoutContent(IUICommand command)
        {
            MenuCommandList.Add(command);
            // The title is set before the switch, so it changes even when the Id matches no case
            // and the content stays as it was.
            DefaultViewModel["Title"] = command.Label;

            // Id is an object, so this unboxing cast succeeds only when the Id holds a boxed
            // short; any other boxed type throws InvalidCastException.
            switch ((short)command.Id)
            {
                case 3603:
                {
                    TextBox contentBlock = new TextBox()
                    {
                        FontSize = 20,
                        TextWrapping = TextWrapping.Wrap,
                        IsReadOnly = true
                    };
                    // The about text is awaited while this array is built. m_UpdateVer and
                    // m_InnerVer are placed next to each other with no separator.
                    string[] strcurVer = {"版本号：", CZZSystem.Instance.m_ShowVer, "\r\n内部版本号：", CZZSystem.Instance.m_UpdateVer,
                                         CZZSystem.Instance.m_InnerVer, "\r\n", await CZZSystem.ReadAboutAsync()};
                    contentBlock.Text = String.Concat(strcurVer);
                    // A TextBox is not a short, so this resolves to the private FrameworkElement
                    // overload.
                    SetFlyoutContent(contentBlock);
                }
                    break;
                case 3602:
                {
                    TextBox duteBlock = new TextBox()
                    {
                        FontSize = 20,
                        TextWrapping = TextWrapping.Wrap,
                        IsReadOnly = true,
                        Foreground = new SolidColorBrush(Colors.Black)
                    };
                    duteBlock.Text = await CZZSystem.ReadDutyAsync();
                    SetFlyoutContent(duteBlock);
                }
                    break;
                case 3610:
                {
                    var btn = new SetSystermServer();
                    SetFlyoutContent(btn);
                    break;
                }
                case 3620:
                {
                    var btn = new SystermSetting();
                    SetFlyoutContent(btn);
                    break;
                }
            }
        }

        public void SetFlyoutContent(short nId)
        {
        }

        private void SetFlyoutContent(FrameworkElement control)
        {
            // The height leaves an 80-pixel margin below the window height, so a 768-pixel window
            // gives a height of 688.
            this.FlyoutContent.Height = Windows.UI.Xaml.Window.Current.Bounds.Height - 80;
            this.FlyoutContent.Content = control;
        }

        private void MySettingsBackClicked(object sender, RoutedEventArgs e)
        {
            // First close our Flyout.
            Popup parent = this.Parent as Popup;
            if (parent != null)
            {
                parent.IsOpen = false;
            }

            // If the app is not narrow restore Settings
            if (ApplicationView.Value != ApplicationViewState.Snapped)
            {
                // The settings pane is reopened only when the app is not snapped.
                SettingsPane.Show();
            }

            if (this.Closed != null)
            {
                // Listeners receive PopupEmpty, so they get no result from this close.
                this.Closed(this, AsyncPopupEventArgs.PopupEmpty);
            }
        }
        
        private void FlyoutButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
