using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.AppData;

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
        /// 启动：读取配置文件，建立窗口的 Frame 并激活窗口
        /// </summary>
        protected override async void OnLaunched(LaunchActivatedEventArgs args)
        {
            Frame rootFrame = await InitRootFrame();
            Window.Current.Activate();
        }

        /// <summary>
        /// 首次激活时读取配置文件并建立窗口的 Frame
        /// </summary>
        private async Task<Frame> InitRootFrame()
        {
            Frame rootFrame = Window.Current.Content as Frame;
            if (rootFrame == null)
            {
                await CZZSystem.Instance.Init();
                rootFrame = new Frame();
                Window.Current.Content = rootFrame;
            }
            return rootFrame;
        }
    }
}
