/*
 * Defines bindable rows for a hot-concern list, plus a group that rebuilds its rows from a grid of
 * string arrays. HotConcernSampleData has no members beyond an empty constructor.
 */
using System.Collections.Generic;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class HotConcernSampleData
    {
        public HotConcernSampleData()
        {
        }
    }
    public class HotConcernItem : GarvilixBindableBase
    {
        private string _showContent = string.Empty;
        public string ShowContent
        {
            get { return this._showContent; }
            set { this.SetProperty(ref this._showContent, value); }
        }

        private string _nextHsString = string.Empty;
        public string NextHsString
        {
            get { return this._nextHsString; }
            set { this.SetProperty(ref this._nextHsString, value); }
        }

        private string _preHsString = string.Empty;
        public string PreHsString
        {
            get { return this._preHsString; }
            set { this.SetProperty(ref this._preHsString, value); }
        }
    }
    public class HotConcernGroup : GarvilixBindableBase
    {
        private System.Collections.ObjectModel.ObservableCollection<HotConcernItem> _items = new System.Collections.ObjectModel.ObservableCollection<HotConcernItem>();
        public System.Collections.ObjectModel.ObservableCollection<HotConcernItem> Items
        {
            get { return this._items; }
            set { this.SetProperty(ref this._items, value); }
        }

        #region  ReadData
        /// <summary>
        /// A null grid leaves the existing items untouched, while an empty grid clears them. Every
        /// row must have at least two entries, or the column-1 read throws. For example, row
        /// {"X","Y"} becomes an item with ShowContent "Y" and NextHsString "X"; PreHsString is not
        /// set here.
        /// </summary>
        public void ReadData(List<string[]> ayGrid)
        {
            if (ayGrid == null)
            {
                return;
            }

            this.Items.Clear();
            HotConcernItem item;
            for (int i = 0; i < ayGrid.Count; ++i)
            {
                item = new HotConcernItem();
                item.ShowContent = ayGrid[i][1];
                item.NextHsString = ayGrid[i][0];
                this.Items.Add(item);
            }
        }

        #endregion
    }
}
