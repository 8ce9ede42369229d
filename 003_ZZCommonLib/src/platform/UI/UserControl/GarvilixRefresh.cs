/*
 * Runs a repeating thread-pool timer for one kind of market-data refresh and raises the Refresh
 * event on each tick. It is reference-counted: AddCount starts the timer when the count first
 * reaches 1, and DelCount, or a tick that finds the count at zero, stops it through CloseRefresh.
 * Each tick passes through several gates first: the global refresh setting, the trading-time
 * windows from NeedRefresh, and the IsParse pause flag.
 */
using System;
using System.Threading;
using Windows.UI.Xaml;
using Windows.System.Threading;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.UserControls;

namespace ALNOVIK.Garvilix.Common.Net
{
    public class GarvilixRefresh
    {
        /// <summary>
        /// Both interval fields are copied from CZZSystem when the object is constructed.
        /// StartRefresh reads CZZSystem again instead of using them, so a later change to the
        /// global setting affects only timers started afterwards.
        /// </summary>
        public int m_nRefreshTime = CZZSystem.Instance.m_HQPageRefresh;

        public event AsyncRefreshHandler Refresh;

        private int m_nCount = 0;//默认没有引用   count+1 -1
        //行情刷新中的时间设定
        public int m_nCurRefreshTime = CZZSystem.Instance.m_HQPageRefresh;
        public ThreadPoolTimer RefreshTimer = null;
        public bool IsNeedProcess = true;

        /// <summary>
        /// While this is true, ticks keep firing but do not raise Refresh; GarvilixRefreshMgt sets
        /// and clears it.
        /// </summary>
        public bool IsParse = false;
        protected void InitRefresh()
        {

        }

        /// <summary>
        /// The timer period is m_HQPageRefresh in seconds. Run receives each tick on a thread-pool
        /// thread, not on the UI thread.
        /// </summary>
        protected void StartRefresh()
        {
            RefreshTimer = ThreadPoolTimer.CreatePeriodicTimer(Run, TimeSpan.FromSeconds(CZZSystem.Instance.m_HQPageRefresh));
            
        }

        /// <summary>
        /// The count is reset before the timer is cancelled, so a tick that is already running sees
        /// zero and does nothing more.
        /// </summary>
        protected void CloseRefresh()
        {
            m_nCount = 0;
            RefreshTimer.Cancel();
        }

        protected void ParseRefresh()
        {

        }

        public bool AddCount()
        {
            if (m_nCount < 0)
            {
                m_nCount = 0;
            }

            // Only the change from 0 to 1 starts a timer; later calls just raise the count.
            Interlocked.Increment(ref m_nCount);

            if (m_nCount == 1)
            {
                StartRefresh();
            }

            return true;
        }

        /// <summary>
        /// Returns true when no references remain: either the count was already zero, or this call
        /// brought it to zero and stopped the timer. The caller uses true as the signal to drop
        /// this instance.
        /// </summary>
        public bool DelCount()
        {
            if (m_nCount == 0)
            {
                return true;
            }
            Interlocked.Decrement(ref m_nCount);

            if (m_nCount <= 0)
            {
                CloseRefresh();

                return true;
            }

            return false;
        }

        protected void Run(ThreadPoolTimer RefreshTimer)
        {
            if (CZZSystem.Instance.m_HQPageRefresh == 0)
            {
                return;
            }

            if (!NeedRefresh())
            {//闭市时间不刷网络请求。
                return;
            }

            if (IsParse)
            {

                return;
            }

            if (m_nCount <= 0)
            {
                CloseRefresh();
                return;
            }

            if (Refresh!=null)
            {
                // The event arguments carry the timer period in whole seconds.
                AsyncRefreshEventArgs e = new AsyncRefreshEventArgs((int)RefreshTimer.Period.TotalSeconds, null);
                Refresh(this, e);
            }
        }

        protected void ShowProcess(bool bNeedProcess)
        {
            if (!bNeedProcess)
            {
                return;
            }
            ProgressBarContainer.Instance.OpenAsync();
        }

        protected void SendData()
        {

        }

        /// <summary>
        /// Returns true when the current time lies inside any trading window of the current
        /// first-level market. The window list is an array of minutes since midnight read in pairs
        /// [start, end], inclusive. Example: with {570, 690, 780, 900}, 600 (10:00) falls inside
        /// the first pair and returns true, while 720 (12:00) falls in no pair and returns false.
        /// An odd final element has no partner and is ignored.
        /// </summary>
        protected bool NeedRefresh()
        {
            if (RefreshTimer == null)
            {
                return false;
            }

            GarvilixRefreshTime garvilixRefreshtime = new GarvilixRefreshTime();
            int[] times = null;
            if (string.IsNullOrEmpty(CZZSystem.Instance.m_nCurrentMarketLevelOneID))
            {
                // An empty market ID is replaced with "1" in the shared CZZSystem state, not only
                // for this check.
                CZZSystem.Instance.m_nCurrentMarketLevelOneID = "1";
            }

            if (garvilixRefreshtime.m_pTime.ContainsKey(CZZSystem.Instance.m_nCurrentMarketLevelOneID))
            {
                times = garvilixRefreshtime.m_pTime[CZZSystem.Instance.m_nCurrentMarketLevelOneID];
            }

            if (times == null)
            {//注：必须要有最小值和最大值，否则返回是开市的状态
                if (DateTime.Now.TimeOfDay.TotalMinutes >= 0 && DateTime.Now.TimeOfDay.TotalMinutes <= 24 * 60)
                {
                    return true;
                }
            }

            for (int i = 0; i < times.Length; i++)
            {
                if (i % 2 != 0)
                {
                    if (DateTime.Now.TimeOfDay.TotalMinutes >= times[i - 1])
                    {
                        if (DateTime.Now.TimeOfDay.TotalMinutes <= times[i])
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
