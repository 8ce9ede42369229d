/*
 * Defines bindable view-model types for an information view, each level building on the one
 * before. InfoContent holds text and color strings, a selection flag and a template type; InfoItem
 * adds an index and a depth; InfoSection adds a list of child items; and InfoItemGroup holds the
 * sections. Every property setter goes through SetProperty of the bindable base, and each color
 * default is a GarvilixColors value turned into a string when the object is built.
 */
using System;
using System.Collections.ObjectModel;

using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.StockData;


namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 用于详细信息页的示例数据。
    /// </summary>
    public class InfoSampleData
    {
        public InfoSampleData()
        {
        }
    }

    public class InfoContent : GarvilixBindableBase
    {
        /// <summary>
        /// Colors are stored as strings, so bindings receive the text form of the color, not a
        /// color object.
        /// </summary>
        private string _background = GarvilixColors.InfoBackground.ToString();

        public string Background
        {
            get { return _background; }
            set { this.SetProperty(ref _background, value); }
        }

        private string _title = string.Empty;

        public string Title
        {
            get { return _title; }
            set { this.SetProperty(ref _title, value); }
        }
        private string _titleColor = GarvilixColors.InfoTitleFontground.ToString();

        public string TitleColor
        {
            get { return _titleColor; }
            set { this.SetProperty(ref _titleColor, value); }
        }

        private string _content = string.Empty;

        public string Content
        {
            get { return _content; }
            set { this.SetProperty(ref _content, value); }
        }
        private string _contentColor = GarvilixColors.InfoFontground.ToString();

        public string ContentColor
        {
            get { return _contentColor; }
            set { this.SetProperty(ref _contentColor, value); }
        }

        private string _hsString = string.Empty;

        public string HsString
        {
            get { return _hsString; }
            set { this.SetProperty(ref _hsString, value); }
        }

        private string _level = string.Empty;

        public string Level
        {
            get { return _level; }
            set { this.SetProperty(ref _level, value); }
        }

        private bool _selected = false;

        public bool Selected
        {
            get { return _selected; }
            set { this.SetProperty(ref _selected, value); }
        }


        /// <summary>
        /// Defaults to 1, the same starting value MarketGroupItemCommon uses for its TempType.
        /// </summary>
        private int _tempType = 1;
        public int TempType
        {
            get { return _tempType; }
            set { this.SetProperty(ref _tempType, value); }
        }
    }

    public class InfoItem : InfoContent
    {
        private string _index = string.Empty;

        public string Index
        {
            get { return _index; }
            set { this.SetProperty(ref _index, value); }
        }

        private int _deep = 0;

        public int Deep
        {
            get { return _deep; }
            set { this.SetProperty(ref _deep, value); }
        }
    }

    public class InfoSection : InfoItem
    {
        /// <summary>
        /// Replacing Items through the setter notifies bindings of the new list; adding to the
        /// current list raises only that collection's own change events.
        /// </summary>
        private ObservableCollection<InfoItem> _items = new ObservableCollection<InfoItem>();

        public ObservableCollection<InfoItem> Items
        {
            get { return _items; }
            set { this.SetProperty(ref _items, value); }
        }
    }

    public class SelberelInfoItems : ObservableCollection<InfoItem>
    {
        /// <summary>
        /// This is a public field, not a property, so changing it raises no change notification.
        /// </summary>
        public string _parent = string.Empty;
    }

    public class InfoItemGroup : GarvilixBindableBase
    {
        private ObservableCollection<InfoSection> _items = new ObservableCollection<InfoSection>();

        public ObservableCollection<InfoSection> Items
        {
            get { return _items; }
            set { this.SetProperty(ref _items, value); }
        }

        /// <summary>
        /// These are public static and not readonly, so any code can change these shared values for
        /// every instance.
        /// </summary>
        public static int IdIndex = 0;
        public static int ContentIndex = 1;
        public static int ChildIndex = 4;

        public void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {

        }

        public void DealData()
        {

        }
    }
}
