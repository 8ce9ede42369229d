/*
 * Bindable view-model items for the info menu. NotifyCommItem holds the shared display fields:
 * title, title colour, child title, image URI and a type code. Each of its setters raises change
 * notification through SetProperty from GarvilixBindableBase. NotifyTitle adds nothing to it.
 * NotifyItem adds a menu ID, push and push-permission flags, a command and a child list of
 * NotifyTitle, and NotifyContent adds body text with its colour. CustomID and ShowType are plain
 * public fields, so changing them raises no notification.
 */
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    using Windows.Foundation;
    using Windows.Foundation.Collections;
    using Windows.UI;
    using Windows.UI.Notifications;
    using Windows.UI.Xaml.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 基本项
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class NotifyCommItem : GarvilixBindableBase
    {
        private string _title = string.Empty;
        public string Title
        {
            get { return this._title; }
            set { this.SetProperty(ref this._title, value); }
        }

        /// <summary>
        /// The default is the string form of a GarvilixColors value, so bindings receive text
        /// rather than a colour object.
        /// </summary>
        private string _titleColor = Common.Help.GarvilixColors.InfoTitleFontground.ToString();
        public string TitleColor
        {
            get { return this._titleColor; }
            set { this.SetProperty(ref this._titleColor, value); }
        }

        private string _childTitle = string.Empty;
        public string ChildTitle
        {
            get { return this._childTitle; }
            set { this.SetProperty(ref this._childTitle, value); }
        }
        private string _imageUri = string.Empty;
        public string ImageUri
        {
            get { return this._imageUri; }
            set { this.SetProperty(ref this._imageUri, value); }
        }
        /// <summary>
        /// 资讯类型（1：活动，2：资讯）
        /// </summary>
        private int _tempType = 1;
        public int TempType
        {
            get { return this._tempType; }
            set { this.SetProperty(ref this._tempType, value); }
        }

        public NotifyCommItem()
        {
        }
    }

    public class NotifyTitle : NotifyCommItem
    {
        public NotifyTitle()
        {
        }
    }
    /// <summary>
    /// 资讯菜单
    /// </summary>
    public class NotifyItem : NotifyCommItem
    {
        public int CustomID = 0;
        private string _menuID = string.Empty;
        public string MenuID
        {
            get { return this._menuID; }
            set { this.SetProperty(ref this._menuID, value); }
        }
        private bool _bPush = false;
        public bool IsPush
        {
            get { return this._bPush; }
            set { this.SetProperty(ref this._bPush, value); }
        }
        /// <summary>
        /// Writes the backing field directly instead of going through IsPush, so no
        /// property-changed notification is raised. 0 gives false and any other value, negatives
        /// included, gives true.
        /// </summary>
        public void SetPush(int bPush)
        {
            if (bPush == 0)
            {
                this._bPush = false;
            }
            else
            {
                this._bPush = true;
            }
        }

        private bool _bPushAble = false;//是否允许订阅
        public bool IsPushAble
        {
            get { return this._bPushAble; }
            set { this.SetProperty(ref this._bPushAble, value); }
        }
        /// <summary>
        /// Also bypasses SetProperty, and maps the opposite way to SetPush: 0 makes IsPushAble true
        /// and any non-zero value makes it false, e.g. SetPushAble(1) leaves it false.
        /// </summary>
        public void SetPushAble(int bPushable)
        {
            if (bPushable == 0)
            {
                this._bPushAble = true;
            }
            else
            {
                this._bPushAble = false;
            }
        }
        /// <summary>
        /// 显示类型
        /// </summary>
        public int ShowType = 2;
        /// <summary>
        /// 是否为增加菜单
        /// </summary>
        private int _bMenu = 0;
        /// <summary>
        /// Backed by _bMenu and typed as an int rather than a bool, starting at 0.
        /// </summary>
        public int IsTitle
        {
            get { return this._bMenu; }
            set { this.SetProperty(ref this._bMenu, value); }
        }
        private System.Windows.Input.ICommand _command = null;
        public System.Windows.Input.ICommand Command
        {
            get { return this._command; }
            set { this.SetProperty(ref this._command, value); }
        }
        /// <summary>
        /// Starts as an empty collection, so children can be added without a null check. Replacing
        /// the collection through the setter notifies bindings, whereas adding to it raises only
        /// the collection's own change events.
        /// </summary>
        private ObservableCollection<NotifyTitle> _items = new ObservableCollection<NotifyTitle>();
        public ObservableCollection<NotifyTitle> Items
        {
            get { return this._items; }
            set { this.SetProperty(ref this._items, value); }
        }
    }


    public class NotifyContent : NotifyCommItem
    {
        private string _content = string.Empty;
        public string Content
        {
            get { return _content; }
            set { this.SetProperty(ref this._content, value); }
        }

        /// <summary>
        /// Follows the same pattern as TitleColor, but defaults to the content colour.
        /// </summary>
        private string _contentColor = Common.Help.GarvilixColors.InfoFontground.ToString();
        public string ContentColor
        {
            get { return this._contentColor; }
            set { this.SetProperty(ref this._contentColor, value); }
        }

        public NotifyContent()
        {
        }
    }

}
