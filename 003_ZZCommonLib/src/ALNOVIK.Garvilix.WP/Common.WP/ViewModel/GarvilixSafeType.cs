/*
 * Models a list of selectable login security types and the bindable page state shown with it.
 * GarvilixSafeType pairs a display name with a SafeTypeIndex value. GarvilixSafeTypeData keeps an
 * ObservableCollection of those pairs together with title, label, hint, visibility and lock
 * fields. One shared GarvilixSafeTypeData lives in the static Instance, which stays null until
 * InitInstance creates it. Callers then fill its list through AddTypeItem.
 */
using System;
using System.Collections.ObjectModel;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI;
using Windows.UI.Xaml.Media;
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixSafeType : GarvilixBindableBase
    {
        private string _name = "";
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);
            }
        }
        private SafeTypeIndex _index;
        public SafeTypeIndex Index
        {
            get
            {
                return _index;
            }
            set
            {
                SetProperty(ref _index, value);
            }
        }
        /// <summary>
        /// Writes the backing fields directly instead of going through the property setters.
        /// </summary>
        public GarvilixSafeType(string name, SafeTypeIndex index)
        {
            _name = name;
            _index = index;
        }

        /// <summary>
        /// Leaves Name as an empty string and Index at the default value of SafeTypeIndex.
        /// </summary>
        public GarvilixSafeType()
        {
            
        }
    }
    public class GarvilixSafeTypeData : GarvilixBindableBase
    {


        public GarvilixSafeTypeData()
        {
        }

        /// <summary>
        /// The backing field is named safeTypeItems, but the public property that exposes it is
        /// TypeItems.
        /// </summary>
        private ObservableCollection<GarvilixSafeType> safeTypeItems = new ObservableCollection<GarvilixSafeType>();
        public ObservableCollection<GarvilixSafeType> TypeItems
        {
            get
            {
                return safeTypeItems;

            }
            set
            {
               SetProperty(ref safeTypeItems, value); 
            }
        }
        /// <summary>
        /// The only text property here with a non-empty default; all the others start as empty
        /// strings.
        /// </summary>
        private string title = "掌上证券";
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                SetProperty(ref title, value); 
             
            }
        }
        /// <summary>
        /// 登录标题图标
        /// </summary>
        private string titleImagSource = string.Empty;
        public string TitleImagSource
        {
            get
            {
                return titleImagSource;
            }
            set
            {
                SetProperty(ref titleImagSource, value); 
            }
        }
        private string pageTitle = string.Empty;
        public string PageTitle
        {
            get
            {
                return pageTitle;
            }
            set
            {
               SetProperty(ref pageTitle, value); 
               
            }
        }
        private string accountTextBlock = string.Empty;
        public string AccountTextBlock
        {
            get
            {
                return accountTextBlock;
            }
            set
            {
                SetProperty(ref accountTextBlock, value); 
            }
        }

        private string passwordTextBlock = string.Empty;
        public string PasswordTextBlock
        {
            get
            {
               return passwordTextBlock;
            }
            set
            {
                SetProperty(ref passwordTextBlock, value); 
            }
        }
        /// <summary>
        /// Null until InitInstance runs. The static constructor does not create it.
        /// </summary>
        private static GarvilixSafeTypeData instance;
        //是否需要安全登录类型列表
        private Windows.UI.Xaml.Visibility needShowSafeType;

        /// <summary>
        /// The getter returns null when InitInstance has not been called.
        /// </summary>
        public static GarvilixSafeTypeData Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance.SetProperty(ref instance, value);
            }
        }
        public Windows.UI.Xaml.Visibility NeedShowSafeType
        {
            get
            {
                return needShowSafeType;
            }
            set
            {
                SetProperty(ref needShowSafeType, value); 
            }
        }
        /// <summary>
        /// 交易、资金账户的动态提示字符串
        /// </summary>
        private string accountTextBoxHint = string.Empty;
        public string AccountTextBoxHint
        {
            get
            {
                return accountTextBoxHint;
            }
            set
            {
                SetProperty(ref accountTextBoxHint, value);
            }
        }

        /// <summary>
        /// 密码账户的动态提示字符串
        /// </summary>
        private string paawordTextBoxHint = string.Empty;
        public string PaawordTextBoxHint
        {
            get
            {
                return paawordTextBoxHint;
            }
            set
            {
                SetProperty(ref paawordTextBoxHint, value);
            }
        }
        //登录类型列表是否锁定
        private int bLocked;
        /// <summary>
        /// Stored as an int, not a bool, and no code in this class reads it.
        /// </summary>
        public int IsLocked
        {
            get
            {
                return bLocked;
            }
            set
            {
                SetProperty(ref bLocked, value); 
            }
        }

        
        static GarvilixSafeTypeData()
        {
        }
        /// <summary>
        /// Every call replaces the shared instance with a new, empty object. Any items or texts set
        /// on the previous instance are no longer reachable through Instance afterwards. The method
        /// returns true.
        /// </summary>
        public static bool InitInstance()
        {
            instance = new GarvilixSafeTypeData();
            if (instance == null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Calls InitInstance each time. The result is therefore always a newly created object,
        /// neither this instance nor the shared one from before the call.
        /// </summary>
        public GarvilixSafeTypeData GetInstance()
        {
            InitInstance();
            return Instance;
        }
        /// <summary>
        /// Adds to the backing field directly. If TypeItems was set to null, a new collection is
        /// created in the field without going through the TypeItems setter.
        /// </summary>
        public void AddTypeItem(string name, SafeTypeIndex index)
        {
            GarvilixSafeType vSafeType = new GarvilixSafeType(name, index);
            if(safeTypeItems == null)
                safeTypeItems = new ObservableCollection<GarvilixSafeType>();
            safeTypeItems.Add(vSafeType);
        }
        /// <summary>
        /// Adds a ready-made item using the same null handling as the overload above. The item
        /// itself is not checked or copied.
        /// </summary>
        public void AddTypeItem(GarvilixSafeType item)
        {
            if (safeTypeItems == null)
                safeTypeItems = new ObservableCollection<GarvilixSafeType>();
            safeTypeItems.Add(item);
        }
    }
}
