/*
 * Shows a full-page web view that loads a URL passed in by navigation, or a default start page
 * when none is given, and shrinks and shifts the web view while the bottom app bar is open. The
 * constructor registers the page with the app bar manager and subscribes to the bar's open and
 * close events, which OnNavigatedFrom later detaches.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.UI.Pages.Base;

namespace ALNOVIK.Garvilix.UI.Pages
{
    public class WebViewParam
    {
        public object ExParan;
        public string Title = string.Empty;
        public string SubTitle = string.Empty;
        public string Action = string.Empty;
        public string Uri = string.Empty;
    }

    public sealed partial class GarvilixWebViewFullPage : GarvilixWebViewBasePage
    {
        public GarvilixWebViewFullPage()
        {
            this.InitializeComponent();
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.RightMenu, this.OnBottomBarClick, null);
            this.BottomAppBar.Opened += BottomAppBar_Opened;
            this.BottomAppBar.Closed += BottomAppBar_Closed;
        }

        void BottomAppBar_Opened(object sender, object e)
        {
            var appBar = sender as AppBar;
            if (appBar == null)
                return;

            // Forces a layout pass so the app bar's ActualHeight is measured before it is used.
            this.UpdateLayout();
            var fBarHeight = appBar.ActualHeight;

            // Example: a web view 800 high with a 60-high bar becomes 740 high, and the animation
            // target is -30, moving content up by half the bar.
            this.WebViewFull.Height = this.WebViewFull.ActualHeight - fBarHeight;
            TranslateYOpen.To = -fBarHeight / 2;

            OpenAppBar.Begin();
        }

        void BottomAppBar_Closed(object sender, object e)
        {
            var appBar = sender as AppBar;
            if (appBar == null)
                return;

            this.UpdateLayout();
            var fBarHeight = appBar.ActualHeight;

            // Reverses the open step: the height grows back by the bar height and
            // TranslateYOpen.To becomes plus half the bar height before CloseAppBar runs.
            this.WebViewFull.Height = this.WebViewFull.ActualHeight + fBarHeight;
            TranslateYOpen.To = fBarHeight / 2;

            CloseAppBar.Begin();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.Parameter == null)
            { //to first page
                // With no parameter the default start page is loaded.
                WebViewFull.Navigate(new Uri("http://3g.portal.example/"));
            }
            else
            {
                string aUri = e.Parameter as string;
                // A string array carries the URL at index 1; a shorter array or any other
                // parameter type leaves aUri null, so nothing is loaded.
                string[] aF9F10 = e.Parameter as string[];  // F9/F10、公司资料: {"F9"|"F10", url, 名称, 代码}
                if (aF9F10 != null && aF9F10.Length > 1) aUri = aF9F10[1];
                if (!string.IsNullOrWhiteSpace(aUri))
                {
                    WebViewFull.Navigate(new Uri(aUri));
                }
            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Detaches the constructor's handlers so the bar no longer resizes this page after it
            // is left.
            this.BottomAppBar.Opened -= BottomAppBar_Opened;
            this.BottomAppBar.Closed -= BottomAppBar_Closed;
        }
    }
}
