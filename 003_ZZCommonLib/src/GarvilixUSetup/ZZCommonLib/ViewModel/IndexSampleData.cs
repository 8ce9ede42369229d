/*
 * Provides the bindable item and group types for a grouped view, plus one process-wide shared set
 * of groups. An Item carries display data (container style, image path, parent index) and optional
 * info or user-stock payloads, and a Group holds an observable list of Items. Group.GetUserStocks
 * walks its items in order, pairs each with the next stored user stock, and rewrites those items
 * into user-stock entries. GroupsFactory keeps one Groups instance for the life of the process and
 * returns that same object on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.Data.Pdf;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Popups;
using Windows.UI.Xaml.Media.Imaging;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class IndexSampleData
    {
    }
    public class Item : GroupItemCommon
    {
        private int _parentIndex = 1;
        public int ParentIndex
        {
            get { return this._parentIndex; }
            set { this.SetProperty(ref this._parentIndex, value); }
        }

        /// <summary>
        /// A plain field, so unlike the properties it raises no change notification; only the
        /// seven-argument constructor sets it.
        /// </summary>
        public String ParamEx = string.Empty;

        /// <summary>
        /// Defaults to 1. The two shorter constructors that take a type copy tmpTpye into it, while
        /// the six- and seven-argument ones take contentType instead and pass tmpTpye only to the
        /// base.
        /// </summary>
        private int _containerStyle = 1;
        public int ContainerStyle
        {
            get { return this._containerStyle; }
            set { this.SetProperty(ref this._containerStyle, value); }
        }

        private string _imagePath = string.Empty;
        public string ImagePath
        {
            get { return this._imagePath; }
            set { this.SetProperty(ref this._imagePath, value); }
        }

        private InfoItem _infoItemEx = new InfoItem();
        public InfoItem ItemEx
        {
            get { return this._infoItemEx; }
            set { this.SetProperty(ref this._infoItemEx, value); }
        }

        private bool _bStock = false;
        public bool IsUserStock
        {
            get { return this._bStock; }
            set { this.SetProperty(ref this._bStock, value); }
        }

        private ReportItem _userStockEx = new ReportItem();
        public ReportItem UserStockEx
        {
            get { return this._userStockEx; }
            set { this.SetProperty(ref this._userStockEx, value); }
        }

        public Item()
        {
        }


        public Item(String uId, String title, int tmpTpye)
            : base(uId, title, tmpTpye)
        {
            this.ContainerStyle = tmpTpye;
        }
        public Item(String uId, String title, int tmpTpye, String imagePath)
            : base(uId, title, tmpTpye)
        {
            this.ContainerStyle = tmpTpye;
            this.ImagePath = imagePath;
        }
        public Item(String uId, String title, int tmpTpye, String imagePath, int contentType, int parentIndex)
            : base(uId, title, tmpTpye)
        {
            this.ParentIndex = parentIndex;
            this.ContainerStyle = contentType;
            this.ImagePath = imagePath;
        }
        public Item(String uId, String title, int tmpTpye, String imagePath, int contentType, int parentIndex, String paramEx)
            :base(uId, title, tmpTpye)
        {
            this.ParentIndex = parentIndex;
            this.ContainerStyle = contentType;
            this.ImagePath = imagePath;
            this.ParamEx = paramEx;
        }
    }

    public class Items : System.Collections.ObjectModel.ObservableCollection<Item> { }

    public class Group : GroupItemCommon
    {
        private int _index;
        public int Index
        {
            get { return this._index; }
            set { this.SetProperty(ref this._index, value); }
        }

        private System.Collections.ObjectModel.ObservableCollection<Item> _items = new System.Collections.ObjectModel.ObservableCollection<Item>();
        public System.Collections.ObjectModel.ObservableCollection<Item> Items
        {
            get { return this._items; }
            set { this.SetProperty(ref this._items, value); }
        }

        /// <summary>
        /// Take(5) is evaluated lazily over the live collection, so each enumeration yields up to
        /// the current first five items.
        /// </summary>
        public IEnumerable<Item> TopItems
        {
            // Provides a subset of the full items collection to bind to from a GroupedItemsPage
            // for two reasons: GridView will not virtualize large items collections, and it
            // improves the user experience when browing through groups with large numbers of
            // items.

            get { return this._items.Take(5); }
        }

        public Group()
        {
        }

        public Group(String uId, String title, int tmpTpye)
            : base(uId, title, tmpTpye)
        {
        }

        /// <summary>
        /// Writes the field directly, so no property-change notification fires for the initial
        /// index.
        /// </summary>
        public Group(int index, String uId, String title, int tmpTpye)
            : base(uId, title, tmpTpye)
        {
            this._index = index;
        }

        #region GetUserStock
        /// <summary>
        /// 取得用户定制信息的股票
        /// </summary>
        public async Task<SelberelStockUserInfos> GetUserStocks()
        {
            // Items are matched to stocks by position. With five items and three stocks, the first
            // three items become user-stock entries and the last two stay as they were, and stocks
            // beyond the item count are not returned. The result lists only the stocks actually
            // assigned.
            try
            {
                CGarvilixUserStockMgt userStockMgt = CGarvilixUserStockMgt.Instance;
                SelberelStockUserInfos pStocks = await userStockMgt.GetUserStockAsync(0);
                SelberelStockUserInfos pOutStocks = new SelberelStockUserInfos();
                int i = 0;
                foreach (Item info in this.Items)
                {
                    if (i < pStocks.Count)
                    {
                        info.UniqueId = ((int)UIElementType.HqUserBlockStock).ToString();
                        info.ImagePath = "/GarvilixData/Images/Details/StockDarkGray.png";
                        info.IsUserStock = true;
                        // Each matched item gets a fresh ReportItem, replacing any previous one
                        // rather than editing it.
                        info.UserStockEx = new ReportItem();
                        info.UserStockEx.m_pStockUserInfo = pStocks[i];
                        pOutStocks.Add(info.UserStockEx.m_pStockUserInfo);
                        ++i;
                    }
                }
                return pOutStocks;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and turned into a null result, so callers must check for
                // null.
                GarvilixLog.Write(ex.Message, TraceLevel.Off);
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds one of the three kind constants (1, 2 or 3) in type; called without an argument, the
    /// constructor picks TypeAction.
    /// </summary>
    public class TempItem
    {
        public TempItem(int nType = TypeAction)
        {
            this.type = nType;
        }

        public const int TypeAction = 1;
        public const int TypeStock = 2;
        public const int TypeInfo = 3;
        public int type = TypeAction;
    }

    public class GroupsFactory
    {
        /// <summary>
        /// Created once when the type is first used; every caller of GetGroups shares this instance
        /// and therefore the same Groups object.
        /// </summary>
        private static GroupsFactory Instance = new GroupsFactory();
        private Groups _allGroups = new Groups(true); 
        public Groups OneGroups
        {
            get { return this._allGroups; }
        }
        public static Groups GetGroups()
        {
            return GroupsFactory.Instance.OneGroups;
        }
    }
}
