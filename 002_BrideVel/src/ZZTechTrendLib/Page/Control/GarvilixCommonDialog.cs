/*
 * Hosts popups for login, market, quota, account and fund dialogs, and the flyouts opened from the
 * settings pane. GarvilixPopupContainer picks a child control by a numeric code in SetChild and
 * wires the child's Closed event to ClosePopupChild. ClosePopupChild hides the popup and stores
 * the child's result, and the popup's own Closed event then raises PopupClosed with that stored
 * state. GarvilixSettingsMgt adds the settings pane commands. When one is invoked, it sizes the
 * shared GarvilixSettingsPopupContainer to a strip on the pane's edge and then launches a URI,
 * opens a login popup, or shows a settings flyout built from the command.
 */
using Windows.UI.Popups;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;

using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.UI.Controls.Jy;

using System.Runtime.InteropServices.WindowsRuntime;

namespace ALNOVIK.Garvilix.UI.Controls {
    /// <summary>
    /// Wraps one Popup that is reused across opens. The three-argument OpenAsync must set
    /// PopupState before SetChild reads it for the dialog constructors.
    /// </summary>
    public class GarvilixPopupContainer {
        public Popup PopupContainer = new Popup();

        /// <summary>
        /// Stays null until the three-argument OpenAsync sets it. Codes 1513, 1507, 3801/4401/4201,
        /// 1302 and 4013, plus the default 1301 market handler, dereference it. ClosePopupChild
        /// later overwrites it with the child's result, which PopupClosed reports.
        /// </summary>
        private AsyncPopupEventArgs PopupState = null;
        public event AsyncPopupEventHandler PopupClosed;
        public TappedEventHandler OnSelectQuotaChanged;
        public ItemClickEventHandler OnSelectMarket;

        /// <summary>
        /// 设置弹出菜单内容
        /// </summary>
        /// <param name="childGUID">目标菜单类型</param>
        public async Task SetChild(short childGUID) {
            // Each call adds one subscription, and each popup close removes one in OnPopupClosed.
            // The subscription is added even when the switch matches no code.
            PopupContainer.Closed += OnPopupClosed;

            // An unmatched code leaves Child as it was, so the popup then opens with whatever
            // child it held before.
            switch (childGUID) {
                case 1513:
                    {
                        GarvilixLoginDialog popChild = new GarvilixLoginDialog(PopupState.InOutAcion, PopupState.ActionState);
                        popChild.Closed += ClosePopupChild;
                        PopupContainer.Child = popChild;
                        break;
                    }
                case 1301:
                    {
                        SelectMarketMenuDialog popChild = new SelectMarketMenuDialog();
                        popChild.Closed += ClosePopupChild;
                        // If the caller set OnSelectMarket, that handler is used and nothing here
                        // closes the popup. Otherwise the clicked item becomes the result, keeping
                        // the original InOutAcion.
                        popChild.OnSelectMarket = OnSelectMarket ?? ((sender, e) => ClosePopupChild(sender, new AsyncPopupEventArgs(PopupState.InOutAcion, e.ClickedItem)));
                        PopupContainer.Child = popChild;
                        break;
                    }
                case 2:
                    // The quota box reports through OnTapped rather than Closed, so PopupState is
                    // left unchanged and PopupClosed reports it as it was.
                    QuotaSelectBox popChild1 = new QuotaSelectBox(GarvilixTechTrendParam.Instace.IndexItems);
                    popChild1.OnTapped += OnSelectQuota;
                    PopupContainer.Child = popChild1;
                    break;
                case 1507: {
                        // ActionState must be a List<string[]>; any other non-null type makes this
                        // cast throw.
                        HotConcernDialog popChild = new HotConcernDialog((List<string[]>)PopupState.ActionState);
                        popChild.Closed += ClosePopupChild;
                        PopupContainer.Child = popChild;
                    }
                    break;
                case 3801:
                case 4401:
                case 4201:
                    {
                        // Three codes share one login dialog, and childGUID is passed through so
                        // the dialog can tell them apart.
                        GarvilixJyLoginDialog popChild = new GarvilixJyLoginDialog(childGUID, PopupState.InOutAcion, PopupState.ActionState);
                        popChild.Closed += ClosePopupChild;
                        PopupContainer.Child = popChild;
                        break;
                    }
                case 1302:
                    {
                        AddAccountCrl popChild = new AddAccountCrl(PopupState.InOutAcion, PopupState.ActionState);
                        popChild.Closed += ClosePopupChild;
                        ((FrameworkElement)popChild).Width = 500;
                        ((FrameworkElement)popChild).Height = 700;
                        // With light dismiss, a tap outside closes the popup without
                        // ClosePopupChild, so PopupClosed reports the arguments given to
                        // OpenAsync.
                        PopupContainer.IsLightDismissEnabled = true;

                        var viewBounds = Window.Current.Bounds;
                        ((FrameworkElement)popChild).Margin = new Thickness(viewBounds.Width / 2 - ((FrameworkElement)popChild).Width / 2, viewBounds.Height / 2 - ((FrameworkElement)popChild).Height / 2, 0, 0);
                        PopupContainer.Child = popChild;
                        break;
                    }
                case 4013:
                    {
                        // InOutAcion is narrowed to short for this control's constructor.
                        FundInZheCeAccountCrl popChild = new FundInZheCeAccountCrl("基金开户", (short)PopupState.InOutAcion, PopupState.ActionState);
                        popChild.Closed += ClosePopupChild;
                        ((FrameworkElement)popChild).Height = 600;
                        ((FrameworkElement)popChild).Width = 500;
                        var viewBounds = Window.Current.Bounds;
                        ((FrameworkElement)popChild).Margin = new Thickness(viewBounds.Width / 2 - ((FrameworkElement)popChild).Width / 2, viewBounds.Height / 2 - ((FrameworkElement)popChild).Height / 2, 0, 0);
                        PopupContainer.IsLightDismissEnabled = true;
                        PopupContainer.Child = popChild;
                        break;
                    }
            }
        }

        /// <summary>
        /// PopupState is set before SetChild so the dialog constructors can read actionCashe and
        /// lParam, and IsOpen is set only after the child is attached. Being async void, it cannot
        /// be awaited by callers.
        /// </summary>
        public async void OpenAsync(short childGUID, int actionCashe, object lParam) {
            PopupState = new AsyncPopupEventArgs(actionCashe, lParam);

            await this.SetChild(childGUID);
            PopupContainer.IsOpen = true;
        }

        /// <summary>
        /// Does not reset PopupState, so it keeps whatever a previous open or close left there, or
        /// null.
        /// </summary>
        public async void OpenAsync(short childGUID) {
            await SetChild(childGUID);
            PopupContainer.IsOpen = true;
        }

        /// <summary>
        /// The caller's control gets no Closed wiring here, so only Close or the popup itself ends
        /// it. PopupClosed then reports the current PopupState. A null control is ignored.
        /// </summary>
        public void OpenAsync(UIElement pControl) {
            if (pControl == null) return;
            PopupContainer.Closed += OnPopupClosed;
            PopupContainer.Child = pControl;
            PopupContainer.IsOpen = true;
        }

        public void Close() {
            PopupContainer.IsOpen = false;
        }

        /// <summary>
        /// Stores the child's result so that OnPopupClosed hands it to PopupClosed subscribers.
        /// </summary>
        public void ClosePopupChild(object sender, AsyncPopupEventArgs e) {
            Close();
            this.PopupState = e;
        }

        /// <summary>
        /// Generic so it fits the Popup.Closed handler signature. It unsubscribes itself, which is
        /// why every SetChild or OpenAsync(UIElement) call subscribes it again.
        /// </summary>
        public void OnPopupClosed<T>(object sender, T e) {
            PopupContainer.Closed -= OnPopupClosed;
            if (PopupClosed != null) {
                PopupClosed(this, this.PopupState);
            }
        }

        #region Quota
        /// <summary>
        /// Hides the popup first and then forwards the tap to OnSelectQuotaChanged when one is set.
        /// </summary>
        void OnSelectQuota(object sender, TappedRoutedEventArgs e) {
            Close();
            if (OnSelectQuotaChanged != null)
                OnSelectQuotaChanged(sender, e);
        }

        /// <summary>
        /// Adds no Closed handler on this path, and each call adds OnSelectQuota to the given box
        /// again.
        /// </summary>
        public void OpenQuotaAsync(QuotaSelectBox pControl) {
            pControl.OnTapped += OnSelectQuota;
            PopupContainer.Child = pControl;
            PopupContainer.IsOpen = true;
        }
        #endregion
    }

    /// <summary>
    /// Must be constructed where Window.Current exists, since the constructor reads its bounds and
    /// subscribes to SizeChanged. The constructor is public, so every extra instance adds its own
    /// subscription.
    /// </summary>
    public class GarvilixSettingsMgt {
        /// <summary>
        /// Width of the settings strip, also used to place it against the right edge.
        /// </summary>
        private static double SettingsWidth = 346;
        private GarvilixSettingsPopupContainer SettingsPopup;
        public static GarvilixSettingsMgt Instance {
            get {
                if (_instance == null) {
                    _instance = new GarvilixSettingsMgt();
                }
                return GarvilixSettingsMgt._instance;
            }
        }

        /// <summary>
        /// Created when the type is first used. Nothing shown resets it, so the null check in
        /// Instance does not trigger.
        /// </summary>
        private static GarvilixSettingsMgt _instance = new GarvilixSettingsMgt();
        private Rect windowBounds;

        public GarvilixSettingsMgt() {
            SettingsPopup = GarvilixSettingsPopupContainer.Instance;
            windowBounds = Rect.Empty;

            windowBounds = Window.Current.Bounds;
            // Keeps windowBounds current, although OnSettingsCommand reads the bounds again
            // anyway.
            Window.Current.SizeChanged += new WindowSizeChangedEventHandler(OnWindowSizeChanged);
        }

        void OnWindowSizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e) {
            windowBounds = Window.Current.Bounds;
        }

        /// <summary>
        /// Adds six commands whose short ids are the keys OnSettingsCommand switches on. All six
        /// share one handler.
        /// </summary>
        public void OnSettingsCommandsRequested(Windows.UI.ApplicationSettings.SettingsPane settingsPane, Windows.UI.ApplicationSettings.SettingsPaneCommandsRequestedEventArgs eventArgs) {
            UICommandInvokedHandler handler = OnSettingsCommand;

            eventArgs.Request.ApplicationCommands.Add(new Windows.UI.ApplicationSettings.SettingsCommand((short)3601, "隐私声明", handler));
            eventArgs.Request.ApplicationCommands.Add(new Windows.UI.ApplicationSettings.SettingsCommand((short)3606, "重新登陆", handler));
            eventArgs.Request.ApplicationCommands.Add(new Windows.UI.ApplicationSettings.SettingsCommand((short)3620, "行情设置", handler));
            eventArgs.Request.ApplicationCommands.Add(new Windows.UI.ApplicationSettings.SettingsCommand((short)3610, "服务器设置", handler));
            eventArgs.Request.ApplicationCommands.Add(new Windows.UI.ApplicationSettings.SettingsCommand((short)3602, "免责声明", handler));
            eventArgs.Request.ApplicationCommands.Add(new Windows.UI.ApplicationSettings.SettingsCommand((short)3603, "关于", handler));
        }

        private void OnSettingsCommand(IUICommand command) {
            GarvilixPopupContainer popupContainer;

            windowBounds = Window.Current.Bounds;
            var popSettingsBounds = new Rect();
            popSettingsBounds.Width = SettingsWidth;
            popSettingsBounds.Height = windowBounds.Height;
            // Places the strip on the pane's edge. For a 1366-wide window with the edge on the
            // right, X = 1366-346 = 1020; with the edge on the left, X = 0.
            popSettingsBounds.X = Windows.UI.ApplicationSettings.SettingsPane.Edge == Windows.UI.ApplicationSettings.SettingsEdgeLocation.Right ? windowBounds.Width - SettingsWidth : 0;
            popSettingsBounds.Y = 0;

            SettingsPopup.SetSize(windowBounds, popSettingsBounds);
            // Id holds a boxed short, because the commands were created with short ids, so
            // unboxing as short succeeds.
            int Id = (short)command.Id;

            switch (Id) {
                case 3601:
                    // Opens the policy page in the system handler; the returned operation is not
                    // awaited.
                    global::Windows.System.Launcher.LaunchUriAsync(new Uri("http://www.vendor.example/soft/windowsphone/policy_win8.html "));
                    break;
                case 3606:
                    // Re-login uses a fresh container and the login dialog code 1513, with the
                    // command id as the action and no state.
                    popupContainer = new GarvilixPopupContainer();
                    popupContainer.OpenAsync(1513, Id, null);
                    break;
                default:
                    // Handles 3620, 3610, 3602, 3603 and any other id. PopupClosed is subscribed
                    // on every invocation and not removed here, so after n opens OnPopupClosed
                    // runs n times per close.
                    SettingsPopup.PopupClosed += OnPopupClosed;
                    Window.Current.Activated += OnWindowActivated;
                    SettingsPopup.OpenAsync(command);
                    break;
            }
        }

        private void OnPopupClosed(object sender, object e) {
            // We are no longer listening for the Window Activated event
            Window.Current.Activated -= OnWindowActivated;
        }

        /// <summary>
        /// Closes the settings flyout when the app window loses activation.
        /// </summary>
        private void OnWindowActivated(object sender, WindowActivatedEventArgs e) {
            if (e.WindowActivationState == CoreWindowActivationState.Deactivated) {
                this.SettingsPopup.Close();
            }
        }
    }
    /// <summary>
    /// Holds the one Popup that every settings flyout is shown in.
    /// </summary>
    public sealed class GarvilixSettingsPopupContainer {
        private static GarvilixSettingsPopupContainer _instance = new GarvilixSettingsPopupContainer();
        public event AsyncPopupEventHandler PopupClosed;
        public static GarvilixSettingsPopupContainer Instance {
            get {
                if (_instance == null) {
                    _instance = new GarvilixSettingsPopupContainer();
                }
                return GarvilixSettingsPopupContainer._instance;
            }
        }

        public Rect WindowBounds = Rect.Empty;
        public Rect PopupBounds = Rect.Empty;
        private Popup SettingsPopup = new Popup();

        public GarvilixSettingsPopupContainer() {

        }

        /// <summary>
        /// Stores the bounds for SetChild and sizes the popup to the strip, with its top fixed at
        /// 0.
        /// </summary>
        public void SetSize(Rect windowBounds, Rect bounds) {
            WindowBounds = windowBounds;
            PopupBounds = bounds;

            SettingsPopup.IsLightDismissEnabled = true;
            ((FrameworkElement)SettingsPopup).Width = bounds.Width;
            ((FrameworkElement)SettingsPopup).Height = bounds.Height;
            SettingsPopup.SetValue(Canvas.LeftProperty, bounds.Left);
            SettingsPopup.SetValue(Canvas.TopProperty, 0);
        }

        /// <summary>
        /// 设置弹出菜单内容
        /// </summary>
        /// <param name="command">目标菜单命令</param>
        public async void SetChild(IUICommand command) {
            // Content is awaited before the flyout is sized and attached. OpenAsync cannot await
            // this async void method, so IsOpen is set while the content is still loading.
            var settingsFlyout = new ApplicationSettings.SettingsFlyout();
            await settingsFlyout.SetFlyoutContent(command);

            // Closing the flyout runs ClosePopupChild, which raises PopupClosed, the event
            // GarvilixSettingsMgt listens on.
            settingsFlyout.Closed += ClosePopupChild;
            ((FrameworkElement)settingsFlyout).Width = PopupBounds.Width;
            ((FrameworkElement)settingsFlyout).Height = PopupBounds.Height;
            settingsFlyout.SetValue(Canvas.LeftProperty, PopupBounds.Left);
            settingsFlyout.SetValue(Canvas.TopProperty, 0);
            SettingsPopup.Child = settingsFlyout;
        }

        public void OpenAsync(IUICommand command) {
            this.SetChild(command);
            SettingsPopup.IsOpen = true;
        }

        public void Close() {
            SettingsPopup.IsOpen = false;
        }

        /// <summary>
        /// Hides the popup and then passes the flyout's arguments to PopupClosed subscribers.
        /// </summary>
        public void ClosePopupChild(object sender, AsyncPopupEventArgs e) {
            Close();
            if (this.PopupClosed != null) {
                this.PopupClosed(this, e);
            }
        }
    }
}
