/*
 * One popup holding an indeterminate progress bar is shared by all callers. OpenAsync creates it
 * once and resizes it to the window width each time, while Close only hides it.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    /// <summary>
    /// 全程序共用的忙碌指示: 发出请求时在窗口顶部显示滚动的进度条, 收到应答或离开页面时关闭.
    /// 请求和应答在网络线程上, 所以显示与关闭都经页面设置的 m_pdispatcher 转到界面线程
    /// </summary>
    public class ProgressBarContainer
    {
        private static ProgressBarContainer _instance = new ProgressBarContainer();

        public static ProgressBarContainer Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 界面线程的 dispatcher, 由启动页和每个页面的 OnNavigatedTo 设置
        /// </summary>
        public CoreDispatcher m_pdispatcher;

        private Popup m_pPopup;

        /// <summary>
        /// 显示进度条
        /// </summary>
        public async Task OpenAsync()
        {
            // Until a page sets the dispatcher, both OpenAsync and Close do nothing.
            if (m_pdispatcher == null)
            {
                return;
            }
            await m_pdispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The popup is created on the UI thread inside the dispatched action and is reused
                // afterwards.
                if (m_pPopup == null)
                {
                    m_pPopup = new Popup();
                    m_pPopup.Child = new ProgressBar() { IsIndeterminate = true, Height = 10 };
                }
                ((ProgressBar)m_pPopup.Child).Width = Window.Current.Bounds.Width;
                // The width is set again on each open, so a resized window is still covered.
                m_pPopup.IsOpen = true;
            });
        }

        /// <summary>
        /// 关闭进度条
        /// </summary>
        public void Close()
        {
            if (m_pdispatcher == null)
            {
                return;
            }
            // The dispatch is not awaited, so Close returns before the popup is hidden; calls
            // queued at the same priority run in call order.
            var ignored = m_pdispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                if (m_pPopup != null)
                {
                    m_pPopup.IsOpen = false;
                }
            });
        }
    }
}
