/*
 * Base page that gives each derived page a bindable DefaultViewModel map and per-depth state,
 * which is saved on leaving and handed back through LoadState on return. It also keeps visual
 * states in line with the window's view state and provides arrow-key callbacks. All state lives in
 * one static dictionary shared by every page and keyed by the frame's back stack depth at
 * navigation time, so pages at the same depth replace each other's entries. Loaded attaches the
 * window size and accelerator key handlers and Unloaded detaches them, so only loaded pages react.
 * Derived pages override LoadState, SaveState, DetermineVisualState and the key virtuals.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace ALNOVIK.Garvilix.UI.Common
{
    /// <summary>
    /// Windows 应用商店页面模板的基类：默认视图模型、导航时的状态加载/保存、
    /// 返回与首页、随窗口大小切换视觉状态，以及本项目的键盘钩子。
    /// </summary>
    public class LayoutAwarePage : Page
    {
        /// <summary>
        /// 各页的状态，按导航深度保存（代替模板中的 SuspensionManager）
        /// </summary>
        private static Dictionary<String, Dictionary<String, Object>> m_pPageStates = new Dictionary<String, Dictionary<String, Object>>();

        /// <summary>
        /// Key under which this page's state is stored, in the form "Page-&lt;depth&gt;"; it stays
        /// null until OnNavigatedTo runs, and until then OnNavigatedFrom saves nothing.
        /// </summary>
        private String _pageKey;

        /// <summary>
        /// Backing store for DefaultViewModel, registered as a dependency property so that XAML
        /// bindings on the page can reach it.
        /// </summary>
        public static readonly DependencyProperty DefaultViewModelProperty =
            DependencyProperty.Register("DefaultViewModel", typeof(IObservableMap<String, Object>),
            typeof(LayoutAwarePage), null);

        public LayoutAwarePage()
        {
            // Every page starts with an empty ObservableDictionary, so LoadState implementations
            // can assign keys without creating the map.
            this.DefaultViewModel = new ObservableDictionary();
            this.Loaded += OnPageLoaded;
            this.Unloaded += OnPageUnloaded;
        }

        /// <summary>
        /// 页面的默认视图模型，供 XAML 绑定
        /// </summary>
        protected IObservableMap<String, Object> DefaultViewModel
        {
            get
            {
                return this.GetValue(DefaultViewModelProperty) as IObservableMap<String, Object>;
            }

            set
            {
                this.SetValue(DefaultViewModelProperty, value);
            }
        }

        #region 导航

        /// <summary>
        /// 返回到导航堆栈的第一页
        /// </summary>
        protected virtual void GoHome()
        {
            // Goes back one page at a time until the back stack is empty, so each page along the
            // way is navigated to and from in turn.
            if (this.Frame != null)
            {
                while (this.Frame.CanGoBack) this.Frame.GoBack();
            }
        }

        /// <summary>
        /// 返回上一页
        /// </summary>
        protected virtual void GoBack(object sender, RoutedEventArgs e)
        {
            if (this.Frame != null && this.Frame.CanGoBack) this.Frame.GoBack();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Depth is read after the navigation, so the first page gets "Page-0" and a page
            // reached from it gets "Page-1"; a page returned to by GoBack finds the same key it
            // had before.
            this._pageKey = "Page-" + this.Frame.BackStackDepth;

            if (e.NavigationMode == NavigationMode.New)
            {
                // 新的导航：丢弃前进方向上保存的状态
                var nextPageKey = this._pageKey;
                int nextPageIndex = this.Frame.BackStackDepth;
                // Example: a new navigation at depth 1 removes "Page-1", then "Page-2", and so on,
                // and stops at the first depth that has no saved entry, which drops the states of
                // pages that lay ahead in the forward direction.
                while (m_pPageStates.Remove(nextPageKey))
                {
                    nextPageIndex++;
                    nextPageKey = "Page-" + nextPageIndex;
                }
                // A new navigation never receives saved state, even if an entry existed before the
                // cleanup.
                this.LoadState(e.Parameter, null);
            }
            else
            {
                Dictionary<String, Object> pageState = null;
                // For Back, Forward and Refresh the saved entry is looked up, and pageState stays
                // null when none was saved.
                m_pPageStates.TryGetValue(this._pageKey, out pageState);
                this.LoadState(e.Parameter, pageState);
            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // A fresh dictionary is saved on each departure and replaces whatever was stored for
            // this key before.
            var pageState = new Dictionary<String, Object>();
            this.SaveState(pageState);
            if (this._pageKey != null)
            {
                m_pPageStates[this._pageKey] = pageState;
            }
        }

        /// <summary>
        /// 用导航时传递的参数和以前保存的状态填充页面
        /// </summary>
        /// <param name="navigationParameter">Frame.Navigate 的参数</param>
        /// <param name="pageState">以前保存的状态，首次访问时为 null</param>
        protected virtual void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
        }

        /// <summary>
        /// 离开页面时保存状态
        /// </summary>
        protected virtual void SaveState(Dictionary<String, Object> pageState)
        {
        }

        #endregion

        #region 视觉状态

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // Attached on Loaded and removed on Unloaded, so pages that are not loaded get no
            // window size or key events.
            Window.Current.SizeChanged += this.WindowSizeChanged;
            Window.Current.CoreWindow.Dispatcher.AcceleratorKeyActivated += this.CoreDispatcher_AcceleratorKeyActivated;
            // Sets the visual state right away instead of waiting for the first SizeChanged.
            this.InvalidateVisualState();
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            Window.Current.SizeChanged -= this.WindowSizeChanged;
            Window.Current.CoreWindow.Dispatcher.AcceleratorKeyActivated -= this.CoreDispatcher_AcceleratorKeyActivated;
        }

        private void WindowSizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            this.InvalidateVisualState();
        }

        /// <summary>
        /// 视图状态对应的视觉状态名
        /// </summary>
        protected virtual String DetermineVisualState(ApplicationViewState viewState)
        {
            // By default the name is that of the ApplicationViewState member, such as "Snapped" or
            // "FullScreenLandscape", so the page's XAML needs visual states with those names.
            return viewState.ToString();
        }

        /// <summary>
        /// 按当前视图状态重新设置视觉状态
        /// </summary>
        public void InvalidateVisualState()
        {
            var visualState = this.DetermineVisualState(ApplicationView.Value);
            // useTransitions is false, so the state switches without animation; an unknown state
            // name leaves the current visual state unchanged.
            VisualStateManager.GoToState(this, visualState, false);
        }

        #endregion

        #region 键盘

        private void CoreDispatcher_AcceleratorKeyActivated(CoreDispatcher sender, AcceleratorKeyEventArgs args)
        {
            // Key-up and other accelerator event types are ignored, so callbacks run only on
            // KeyDown.
            if (args.EventType != CoreAcceleratorKeyEventType.KeyDown)
            {
                return;
            }
            var coreWindow = Window.Current.CoreWindow;
            var downState = CoreVirtualKeyStates.Down;
            // GetKeyState returns flags, so Down is tested by masking; any key pressed while Alt
            // (VirtualKey.Menu) or Ctrl is held triggers no callback.
            if ((coreWindow.GetKeyState(VirtualKey.Menu) & downState) == downState
                || (coreWindow.GetKeyState(VirtualKey.Control) & downState) == downState)
            {
                return;
            }
            switch (args.VirtualKey)
            {
                case VirtualKey.Left:
                    this.OnLeftKeyDown();
                    break;
                case VirtualKey.Right:
                    this.OnRightKeyDown();
                    break;
                case VirtualKey.Up:
                    this.OnUpKeyDown();
                    break;
                case VirtualKey.Down:
                    this.OnDownKeyDown();
                    break;
                default:
                    // Every key other than the four arrow keys reaches OnKeyPressed as its integer
                    // virtual-key code.
                    this.OnKeyPressed((int)args.VirtualKey);
                    break;
            }
        }

        protected virtual void OnKeyPressed(int virtualKey)
        {
        }

        protected virtual void OnLeftKeyDown()
        {
        }

        protected virtual void OnRightKeyDown()
        {
        }

        protected virtual void OnUpKeyDown()
        {
        }

        protected virtual void OnDownKeyDown()
        {
        }

        #endregion

        #region 默认视图模型的字典

        /// <summary>
        /// 可观察的字典，作为 DefaultViewModel
        /// </summary>
        private class ObservableDictionary : IObservableMap<String, Object>
        {
            /// <summary>
            /// Event arguments carrying the kind of change and the affected key, as IObservableMap
            /// listeners expect.
            /// </summary>
            private class ObservableDictionaryChangedEventArgs : IMapChangedEventArgs<String>
            {
                public ObservableDictionaryChangedEventArgs(CollectionChange change, String key)
                {
                    this.CollectionChange = change;
                    this.Key = key;
                }

                public CollectionChange CollectionChange { get; private set; }
                public String Key { get; private set; }
            }

            private Dictionary<String, Object> _dictionary = new Dictionary<String, Object>();
            public event MapChangedEventHandler<String, Object> MapChanged;

            private void InvokeMapChanged(CollectionChange change, String key)
            {
                // Copies the handler to a local so that a handler removed between the null check
                // and the call cannot cause a null call.
                var eventHandler = MapChanged;
                if (eventHandler != null)
                {
                    eventHandler(this, new ObservableDictionaryChangedEventArgs(change, key));
                }
            }

            public void Add(String key, Object value)
            {
                // Dictionary.Add throws on a duplicate key before any event is raised, so
                // listeners hear only of inserts that succeeded.
                this._dictionary.Add(key, value);
                this.InvokeMapChanged(CollectionChange.ItemInserted, key);
            }

            public void Add(KeyValuePair<String, Object> item)
            {
                this.Add(item.Key, item.Value);
            }

            public bool Remove(String key)
            {
                if (this._dictionary.Remove(key))
                {
                    this.InvokeMapChanged(CollectionChange.ItemRemoved, key);
                    return true;
                }
                return false;
            }

            public bool Remove(KeyValuePair<String, Object> item)
            {
                Object currentValue;
                // Removes the entry only when the key exists and its value equals item.Value by
                // Object.Equals; a matching key with a different value returns false and raises
                // nothing.
                if (this._dictionary.TryGetValue(item.Key, out currentValue) &&
                    Object.Equals(item.Value, currentValue) && this._dictionary.Remove(item.Key))
                {
                    this.InvokeMapChanged(CollectionChange.ItemRemoved, item.Key);
                    return true;
                }
                return false;
            }

            public Object this[String key]
            {
                get
                {
                    // Throws KeyNotFoundException for a missing key; TryGetValue is the way to
                    // read optional entries.
                    return this._dictionary[key];
                }
                set
                {
                    // Raises ItemChanged whether the key was new or already present.
                    this._dictionary[key] = value;
                    this.InvokeMapChanged(CollectionChange.ItemChanged, key);
                }
            }

            public void Clear()
            {
                // The keys are copied before Clear because the live Keys collection empties along
                // with the dictionary; each former key then gets its own ItemRemoved event.
                var priorKeys = new List<String>(this._dictionary.Keys);
                this._dictionary.Clear();
                foreach (var key in priorKeys)
                {
                    this.InvokeMapChanged(CollectionChange.ItemRemoved, key);
                }
            }

            public ICollection<String> Keys
            {
                get { return this._dictionary.Keys; }
            }

            public bool ContainsKey(String key)
            {
                return this._dictionary.ContainsKey(key);
            }

            public bool TryGetValue(String key, out Object value)
            {
                return this._dictionary.TryGetValue(key, out value);
            }

            public ICollection<Object> Values
            {
                get { return this._dictionary.Values; }
            }

            public bool Contains(KeyValuePair<String, Object> item)
            {
                // Matches both key and value through the dictionary's ICollection implementation.
                return ((ICollection<KeyValuePair<String, Object>>)this._dictionary).Contains(item);
            }

            public int Count
            {
                get { return this._dictionary.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public IEnumerator<KeyValuePair<String, Object>> GetEnumerator()
            {
                return this._dictionary.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this._dictionary.GetEnumerator();
            }

            public void CopyTo(KeyValuePair<String, Object>[] array, int arrayIndex)
            {
                ((ICollection<KeyValuePair<String, Object>>)this._dictionary).CopyTo(array, arrayIndex);
            }
        }

        #endregion
    }
}
