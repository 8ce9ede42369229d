/*
 * Replaces ObservableCollection clearing with one Remove per item, so clearing raises a Remove
 * notification for each item instead of a single Reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.Graphics.Comm
{
    /// <summary>
    /// 去掉ClearItems后的ObservableCollection
    /// 为了修正在此基础之上的一个ClearItems()+AddItems()，导致界面闪烁的无意义重绘
    /// </summary>
    internal class NoResetObservableCollection<T> : ObservableCollection<T>
    {
        public NoResetObservableCollection()
        {

        }

        /// <summary>
        /// 保证base 依旧是ObservableCollection
        /// </summary>
        protected override void ClearItems()
        {
            // The items are copied first because removing from the collection while enumerating it
            // would throw.
            IList<T> oldItems = new List<T>(this);
            foreach (T item in oldItems)
            {
                this.Remove(item);
            }
        }
    }
}
