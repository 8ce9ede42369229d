/*
 * Groups NotifySection entries in an observable Items collection under a public Key, and finds a
 * section by its title.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Notifications;
using Windows.UI.Xaml.Data;
using System.Runtime.CompilerServices;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 资讯菜单
    /// </summary>
    public class NotifyGroup : GarvilixBindableBase
    {
        public NotifyGroup()
            :base()
        {
        }

        /// <summary>
        /// Stores the passed collection itself rather than a copy, so later changes to it show
        /// through Items. The assignment skips SetProperty, and a null argument leaves Items null.
        /// </summary>
        public NotifyGroup(ObservableCollection<NotifySection> items)
            : this()
        {
            this._items = items;
        }
        public string Key = string.Empty;
        private ObservableCollection<NotifySection> _items = new ObservableCollection<NotifySection>();
        public ObservableCollection<NotifySection> Items
        {
            get { return this._items; }
            set { this.SetProperty(ref this._items, value); }
        }

        #region 根据标题键值查找对应的NotifySection
        /// <summary>
        /// 根据标题键值查找对应的NotifySection
        /// </summary>
        /// <param name="titleKey"></param>
        /// <returns></returns>
        public NotifySection GetItem(string titleKey)
        {
            // Matches on Title, not Key, using exact string equality. It returns the first match,
            // or null when Items is null, empty or has no match.
            if (this._items == null || this._items.Count <= 0)
                return null;
            foreach (NotifySection pItem in this._items)
            {
                if (pItem.Title == titleKey)
                    return pItem;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Returns null whether or not Items has entries; key is not read.
        /// </summary>
        public NotifySection GetItems(string key)
        {
            if (this._items == null || this._items.Count <= 0)
                return null;
            return null;
        }
    }
}
