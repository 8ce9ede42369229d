/*
 * Application entry point for a normal launch and for search-charm activation, both of which first
 * get the window's root Frame from InitRootFrame. A normal launch navigates to ExtendedSplash only
 * when the frame is still empty. A search either reuses a search results page that is already
 * shown or navigates to one, and on a cold start it places that page above the home page.
 * InitRootFrame does its setup only when the window has no Frame yet, so later activations reuse
 * the same frame.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Activation;
using Windows.UI.ApplicationSettings;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.UI.Controls;
using ALNOVIK.Garvilix.UI.Pages;

namespace ALNOVIK.Garvilix.UI
{
    /// <summary>
    /// 应用程序入口
    /// </summary>
    sealed partial class App : Application
    {
        public App()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 启动：读取配置后进入扩展启动页，由它登录并进入首页
        /// </summary>
        protected override async void OnLaunched(LaunchActivatedEventArgs args)
        {
            Frame rootFrame = await InitRootFrame();
            if (rootFrame.Content == null)
            {
                rootFrame.Navigate(typeof(ExtendedSplash), args.SplashScreen);
            }
            Window.Current.Activate();
        }

        /// <summary>
        /// 搜索超级按钮：把查询交给搜索结果页
        /// </summary>
        protected override async void OnSearchActivated(SearchActivatedEventArgs args)
        {
            Frame rootFrame = await InitRootFrame();
            // Querying the page that is already shown keeps a second search results page off the
            // back stack.
            if (rootFrame.Content is GarvilixMSSearchResultsPage)
            {
                GarvilixMSSearchResultsPage.Current.QueryStock(args.QueryText);
            }
            else
            {
                // ExtendedSplash is not shown on this cold-start path; the home page is navigated
                // to directly with the same "AllGroups" parameter.
                if (rootFrame.Content == null)
                {
                    //程序未运行时：先进入首页（与正常启动相同），搜索结果页在其上
                    rootFrame.Navigate(typeof(GarvilixGroupedItemsPage), "AllGroups");
                }
                rootFrame.Navigate(typeof(GarvilixMSSearchResultsPage), args.QueryText);
            }
            Window.Current.Activate();
        }

        /// <summary>
        /// 首次激活时读取配置文件、注册设置超级按钮并建立窗口的 Frame
        /// </summary>
        private async Task<Frame> InitRootFrame()
        {
            Frame rootFrame = Window.Current.Content as Frame;
            if (rootFrame == null)
            {
                // This block runs only on the first activation, so the settings handler is
                // attached once and the configuration is loaded before any page is navigated to.
                await CZZSystem.Instance.Init();
                SettingsPane.GetForCurrentView().CommandsRequested += GarvilixSettingsMgt.Instance.OnSettingsCommandsRequested;
                rootFrame = new Frame();
                Window.Current.Content = rootFrame;
            }
            return rootFrame;
        }
    }
}
