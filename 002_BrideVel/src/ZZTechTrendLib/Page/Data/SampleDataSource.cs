/*
 * Bindable data models for grouped item views. Groups hold an observable list of items, and each
 * item keeps a reference back to its group. Shared fields raise change notifications through
 * BindableBase.SetProperty, while images load lazily from a path resolved inside the app package.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.Foundation.Collections;
using ALNOVIK.Garvilix.Common;

namespace ALNOVIK.Garvilix.UI.Pages.Data
{
    /// <summary>
    /// Base class for <see cref="SampleDataItem"/> and <see cref="SampleDataGroup"/> that
    /// defines properties common to both.
    /// </summary>
    [Windows.Foundation.Metadata.WebHostHidden]
    public abstract class SampleDataCommon : ALNOVIK.Garvilix.Common.BindableBase
    {
        private static Uri _baseUri = new Uri("ms-appx:///");

        /// <summary>
        /// Writes the fields directly, so no change notifications are raised. A null imagePath
        /// leaves Image null.
        /// </summary>
        public SampleDataCommon(string uniqueId, string title, string subtitle, string imagePath, string description)
        {
            this._uniqueId = uniqueId;
            this._title = title;
            this._subtitle = subtitle;
            this._description = description;
            this._imagePath = imagePath;
        }

        private string _uniqueId = string.Empty;
        public string UniqueId
        {
            get { return this._uniqueId; }
            set { this.SetProperty(ref this._uniqueId, value,"UniqueId"); }
        }

        private string _title = string.Empty;
        public string Title
        {
            get { return this._title; }
            set { this.SetProperty(ref this._title, value,"Title"); }
        }

        private string _subtitle = string.Empty;
        public string Subtitle
        {
            get { return this._subtitle; }
            set { this.SetProperty(ref this._subtitle, value,"Subtitle");}
        }

        private string _description = string.Empty;
        public string Description
        {
            get { return this._description; }
            set { this.SetProperty(ref this._description, value,"Description"); }
        }

        private Windows.UI.Xaml.Media.ImageSource _image = null;      
        private String _imagePath = null;
        public Windows.UI.Xaml.Media.ImageSource Image
        {
            get
            {
                // The first read builds a BitmapImage from the path and caches it. Later reads
                // return the same instance until SetImage or the setter replaces it.
                if (this._image == null && this._imagePath != null)
                {
                    this._image = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri(SampleDataCommon._baseUri, this._imagePath));
                }
                return this._image;
            }

            set
            {
                // Clears the path so the getter cannot rebuild an image from the old path after a
                // null is assigned.
                this._imagePath = null;
                this.SetProperty(ref this._image, value, "Image");
            }
        }

        public void SetImage(String path)
        {
            // Drops the cached image and raises "Image" so bindings read the getter again, which
            // builds the new bitmap lazily.
            this._image = null;
            this._imagePath = path;
            this.OnPropertyChanged("Image");
        }
    }

    /// <summary>
    /// Generic item data model.
    /// </summary>
    public class SampleDataItem : SampleDataCommon
    {
        public SampleDataItem(String uniqueId, String title, String subtitle, String imagePath, String description, String content, SampleDataGroup group)
            : base(uniqueId, title, subtitle, imagePath, description)
        {
            this._content = content;
            // The item is not added to group.Items here, so the caller must add it to keep both
            // sides consistent.
            this._group = group;
        }

        private string _content = string.Empty;
        public string Content
        {
            get { return this._content; }
            set { this.SetProperty(ref this._content, value, "Content"); }
        }

        private SampleDataGroup _group;
        public SampleDataGroup Group
        {
            get { return this._group; }
            set { this.SetProperty(ref this._group, value, "Group"); }
        }
    }

    /// <summary>
    /// Generic group data model.
    /// </summary>
    public class SampleDataGroup : SampleDataCommon
    {
        public SampleDataGroup(String uniqueId, String title, String subtitle, String imagePath, String description)
            : base(uniqueId, title, subtitle, imagePath, description)
        {
        }

        /// <summary>
        /// The collection instance never changes. Its contents can change and notify bindings.
        /// </summary>
        private ObservableCollection<SampleDataItem> _items = new ObservableCollection<SampleDataItem>();
        public ObservableCollection<SampleDataItem> Items
        {
            get { return this._items; }
        }
        
        /// <summary>
        /// Take is deferred, so each enumeration reflects the current items. Fewer than 12 items
        /// returns them all, and no change notification is raised for this property.
        /// </summary>
        public IEnumerable<SampleDataItem> TopItems
        {
            // A maximum of 12 items is provided
            get { return this._items.Take(12); }
        }
    }
}
