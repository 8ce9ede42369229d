/*
 * NotifySection extends NotifyItem with a Key and its own child collection of NotifySection, so
 * sections nest into a tree. NotifyCollection<T> is an observable list of such sections with
 * lookups by Key.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    using Windows.Foundation;
    using Windows.Foundation.Collections;
    using Windows.UI;
    using Windows.UI.Notifications;
    using Windows.UI.Xaml.Data;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// 资讯图文项
    /// </summary>
    public class NotifySection : NotifyItem
    {
        public string Key = string.Empty;
        private ObservableCollection<NotifySection> _sitems = new ObservableCollection<NotifySection>();
        public NotifySection()
            : base()
        {
        }

        /// <summary>
        /// Keeps a reference to the given collection rather than a copy, and sets the field
        /// directly, so no change notification is raised.
        /// </summary>
        public NotifySection(string key, ObservableCollection<NotifySection> items)
            : base()
        {
            this.Key = key;
            this._sitems = items;
        }
        public ObservableCollection<NotifySection> SectionItems
        {
            get { return this._sitems; }
            set { this.SetProperty(ref this._sitems, value); }
        }
    }

    #region 资讯子项集合
    public class NotifyCollection<T> : ObservableCollection<T> where T : NotifySection
    {
        public bool ContainsKey(string key)
        {
            // Items here is the inner list held by the Collection<T> base. The search is linear,
            // compares Key with exact string equality and stops at the first match.
            if (this.Items == null || this.Items.Count <= 0)
                return false;
            foreach (T pItem in this.Items)
            {
                if (pItem.Key == key)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first section with that Key, typed as NotifySection, or null when the list
        /// is empty or nothing matches.
        /// </summary>
        public NotifySection GetItem(string key)
        {
            if (this.Items == null || this.Items.Count <= 0)
                return null;
            foreach (T pItem in this.Items)
            {
                if (pItem.Key == key)
                    return pItem;
            }
            return null;
        }
    }
    #endregion
}
