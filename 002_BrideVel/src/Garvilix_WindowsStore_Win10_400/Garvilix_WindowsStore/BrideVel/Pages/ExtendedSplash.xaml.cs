/*
 * Shows an extended splash page that copies the system splash image's position, then logs in to
 * the trading session and connects the quote session once the system splash is dismissed.
 * OnNavigatedTo takes the SplashScreen from the navigation parameter and places the image, and the
 * resize handler re-reads its location. The first login response goes to OnRecvData, which
 * unsubscribes and passes it to LoginMgt on the UI thread. The app moves to the grouped items page
 * only when both login and connect return true.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Push;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.UI.Controls;

namespace ALNOVIK.Garvilix.UI.Pages
{
    public partial class ExtendedSplash : Page
    {
        internal Rect splashImageRect; // Rect to store splash screen image coordinates.
        internal bool dismissed = false; // Variable to track splash screen dismissal status.
        private SplashScreen splash; // Variable to hold the splash screen object.


        public ExtendedSplash()
        {
            this.InitializeComponent();
            // Gives the progress bar singleton the UI dispatcher so it can run work on the UI
            // thread.
            ProgressBarContainer.Instance.m_pdispatcher = Window.Current.Dispatcher; //!< singleton 进度条需要 dispatcher
            Window.Current.SizeChanged += new WindowSizeChangedEventHandler(ExtendedSplash_OnResize);
        }

        /// <summary>
        /// Copies splashImageRect into the image's Canvas position and size, so the rect must
        /// already hold the splash location.
        /// </summary>
        void PositionImage()
        {
            extendedSplashImage.SetValue(Canvas.LeftProperty, splashImageRect.X);
            extendedSplashImage.SetValue(Canvas.TopProperty, splashImageRect.Y);
            extendedSplashImage.Height = splashImageRect.Height;
            extendedSplashImage.Width = splashImageRect.Width;
        }

        void ExtendedSplash_OnResize(Object sender, WindowSizeChangedEventArgs e)
        {
            // splash stays null until OnNavigatedTo receives a SplashScreen, so any resize before
            // then is ignored.
            if (splash != null)
            {
                // Update the coordinates of the splash screen image.
                splashImageRect = splash.ImageLocation;
                PositionImage();
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The as-cast gives null for any other parameter, and then no dismissal handler is
            // registered and login never starts.
            splash = e.Parameter as SplashScreen;
            if (splash != null)
            {
                // Register an event handler to be executed when the splash screen has been dismissed.
                // Retrieve the window coordinates of the splash screen image.
                SelberelProgressRing.IsActive = true;
                splash.Dismissed += new TypedEventHandler<SplashScreen, object>(DismissedEventHandler);
                splashImageRect = splash.ImageLocation;
                PositionImage();
            }
        }

        async void DismissedEventHandler(SplashScreen sender, object e)
        {
            dismissed = true;
            

            GarvilixReqJyBuild reqBuild = new GarvilixReqJyBuild(2003);
            GarvilixJySendCashe jySendCache = reqBuild.GetLogin(CZZSystem.Instance.m_UpdateVer, "1", "10000", 2003);
            // Subscribing before awaiting Login means a response raised during the login call
            // still reaches OnRecvData.
            GarvilixJySessionMgt.Instance.DataRecieved += OnRecvData;
            bool bLoginSucc = await GarvilixJySessionMgt.Instance.Login(jySendCache);
            // Runs after Login completes, even when login has failed.
            bool bConnect = await GarvilixHqSessionMgt.Instance.ConnectAsync();
            // If either step fails, nothing more happens: the ring keeps spinning and the page
            // stays.
            if(bConnect && bLoginSucc)
            {   //登录行情服务器成功
                GarvilixPushNotifier.GetInstance().InitChannel(); //连接成功后 开启推送
                // Routes the control change and navigation through the page's dispatcher so they
                // run on the UI thread.
                Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.High, 
                    () => 
                    {
                        //进入初始页面
                        SelberelProgressRing.IsActive = false;
                        Frame.Navigate(typeof(GarvilixGroupedItemsPage), "AllGroups");
                    });
            }
        }

        protected async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            // Unsubscribing first makes this handler act only on the first data received.
            GarvilixJySessionMgt.Instance.DataRecieved -= OnRecvData;
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async () =>
              {
                  // 响应成功登陆
                  await LoginMgt.Instane.OnRecvDataAsync(sender, e, this.Dispatcher);
              }
            );
        }
    }
}
