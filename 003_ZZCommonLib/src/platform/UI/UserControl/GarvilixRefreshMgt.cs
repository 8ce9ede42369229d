/*
 * Keeps one shared registry of refresh timers keyed by an integer refresh type and routes all of
 * their ticks to a single handler. AddItem creates a GarvilixRefresh for a new type, or adds a
 * reference to an existing one. DelItem removes a reference and drops the entry once that timer
 * reports no references left. ParseItem and ReStartItem pause and resume the ticks of one type,
 * and SetRefreshHandle chooses the handler that every tick is forwarded to through OnRefresh.
 */
using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.Net
{
    public class GarvilixRefreshMgt
    {
        public static GarvilixRefreshMgt _instance = new GarvilixRefreshMgt();
        public static GarvilixRefreshMgt Instance
        {
            get { return GarvilixRefreshMgt._instance; }
            // The setter replaces the shared instance only when the new value is a different
            // object.
            set
            {
                if (GarvilixRefreshMgt._instance != value)
                {
                    GarvilixRefreshMgt._instance = value;
                }
            }
        }
        public Dictionary<int, GarvilixRefresh> RefreshList;
        private event AsyncRefreshHandler Refresh;


        /// <summary>
        /// Creates the dictionary only when it does not exist yet, unless bForce asks for a fresh,
        /// empty one.
        /// </summary>
        protected void InitList(bool bForce = false)
        {
            if (RefreshList == null || bForce)
            {
                RefreshList = new Dictionary<int, GarvilixRefresh>();
            }
        }

        public void ParseItem(int refreshType)
        {
            if (RefreshList == null)
            {
                return;
            }

            if (!RefreshList.ContainsKey(refreshType))
            {
                return;
            }

            RefreshList[refreshType].IsParse = true;
        }

        public void ReStartItem(int refreshType)
        {
            if (RefreshList == null)
            {
                return;
            }

            if (!RefreshList.ContainsKey(refreshType))
            {
                return;
            }

            RefreshList[refreshType].IsParse = false;
        }


        /// <summary>
        /// Types 0 (stop) and 1 (push) never get an entry, so adding or deleting them has no
        /// effect. A new entry is subscribed to OnRefresh before its first AddCount starts its
        /// timer.
        /// </summary>
        public void AddItem(int refreshType)
        {
            InitList();

            if (RefreshList.ContainsKey(refreshType))
            {
                RefreshList[refreshType].AddCount();
                return;
            }

            if (!IsNeedRefresh(refreshType))
            {
                return;
            }
            
            GarvilixRefresh refresh = new GarvilixRefresh();
            refresh.Refresh += OnRefresh;
            refresh.AddCount();
            RefreshList.Add(refreshType, refresh);
        }

        public void DelItem(int refreshType)
        {
            if (RefreshList == null)
            {
                return;
            }

            if (!RefreshList.ContainsKey(refreshType))
            {
                return;
            }

            // DelCount returns false while references remain, so the entry stays. Once it returns
            // true, the timer has already been closed and only the dictionary entry is removed
            // here.
            if (!RefreshList[refreshType].DelCount())
            {
                return;
            }
            RefreshList.Remove(refreshType);
        }

        /// <summary>
        /// Replaces every earlier subscriber with this one handler rather than adding to them.
        /// </summary>
        public void SetRefreshHandle(AsyncRefreshHandler callBackHandle)
        {
            Refresh = null;

            Refresh += callBackHandle;
        }

        /// <summary>
        /// Forwards each tick with the original GarvilixRefresh as the sender, so the handler can
        /// tell which timer fired.
        /// </summary>
        protected void OnRefresh(object sender, AsyncRefreshEventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(sender, e);
            }
        }

        public bool IsNeedRefresh(int refreshtype)
        {
            if (refreshtype == GarvilixRefreshType.RefreshStop || refreshtype == GarvilixRefreshType.RefreshPush)
            {
                return false;
            }

            return true;
        }
    }


    public class GarvilixRefreshType
    {
        public const int RefreshStop = 0;//停刷
        public const int RefreshPush = 1;//推送

        /// <summary>
        /// Static form of the same rule as GarvilixRefreshMgt.IsNeedRefresh: only types other than
        /// RefreshStop and RefreshPush are driven by a timer.
        /// </summary>
        public static bool IsNeedRefresh(int refreshtype)
        {
            if (refreshtype == GarvilixRefreshType.RefreshStop || refreshtype == GarvilixRefreshType.RefreshPush)
            {
                return false;
            }

            return true;
        }
    }
}
