/*
 * Shows a title and message in a system MessageDialog from any thread by dispatching the work to
 * the main view's UI thread. A static one-slot semaphore, shared by every instance, makes each
 * dialog wait until the previous one closes.
 */
using System;
using System.Threading;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.UI.Popups;

namespace NotificationsExtensions
{
    /// <summary>
    /// 本程序自己的提示框: 在界面线程上用 MessageDialog 显示标题和内容;
    /// 系统同一时间只能显示一个 MessageDialog, 所以多个提示依次显示
    /// </summary>
    public class SelberelToastMessageDialog
    {
        private static readonly SemaphoreSlim m_pShowLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// 显示提示(可在任何线程调用)
        /// </summary>
        /// <param name="strTitle">标题</param>
        /// <param name="strMessage">内容</param>
        public void Show(string strTitle, string strMessage)
        {
            CoreDispatcher pDispatcher = CoreApplication.MainView.CoreWindow.Dispatcher;
            // The dispatch result is discarded, so Show returns before the dialog appears or
            // closes.
            var ignored = pDispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                MessageDialog pDialog = new MessageDialog(strMessage ?? string.Empty, strTitle ?? string.Empty);
                await m_pShowLock.WaitAsync();
                try
                {
                    await pDialog.ShowAsync();
                }
                finally
                {
                    // The release sits in finally so a failing ShowAsync cannot block the dialogs
                    // queued after it.
                    m_pShowLock.Release();
                }
            });
        }
    }
}
