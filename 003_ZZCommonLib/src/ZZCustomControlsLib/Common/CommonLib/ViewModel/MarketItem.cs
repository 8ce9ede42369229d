/*
 * Builds a market menu for binding. MarketItem is one menu row with parent ID, request parameter,
 * level, visibility and selection state, MarketGroup holds an ObservableCollection of rows, and
 * MarketGroups is a list of groups. MarketGroup fills its Items from the shared string-array rows
 * in CZZSystem.Instance.m_pMenuList: positions 0 to 4 hold id, parent id, name, action number and
 * request parameter, and an optional position 5 holds an extra condition. Rows that are null or
 * shorter than five entries are skipped. GetInsertStarPpos returns a row's position, one
 * GetMarketMenu overload places a parent's children after a given position with an indent and
 * level, and RemoveMarketMenu and the select-flag methods act on rows by LevelIndex.
 * MarketGroups.ReadMarket builds groups from an INI file instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Xaml.Data;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Storage;

#region 市场菜单数据结构
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    #region 菜单子项目数据
    public class MarketItem : MarketGroupItemCommon
    {
        #region 属性字段
        private string _parentID = string.Empty;//父菜单ID
        private string _nextReqParameter = string.Empty;//菜单ID对应的请求参数
        private int _levelIndex = 1;//层级参数
        private Windows.UI.Xaml.Visibility _isShow = Windows.UI.Xaml.Visibility.Collapsed;//商品菜单显示隐藏标志
        private bool _isSelect = false;//选择了当前菜单
        /// <summary>
        /// A plain auto-property, so changes raise no notification. The parameterised constructors
        /// set it to their type argument, and the default constructor leaves it at 0.
        /// </summary>
        public int ContainerStyle { get; set; }

        public string ParentID
        {
            get { return _parentID; }
            set { this.SetProperty(ref _parentID, value); }
        }

        public string NextReqParameter
        {
            get { return _nextReqParameter; }
            set { this.SetProperty(ref _nextReqParameter, value); }
        }

        public int LevelIndex
        {
            get { return _levelIndex; }
            set { this.SetProperty(ref _levelIndex, value); }
        }

        public Windows.UI.Xaml.Visibility IsShow
        {
            get { return _isShow; }
            set { this.SetProperty(ref _isShow, value); }
        }
        /// <summary>
        /// 是否被选择
        /// </summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            set { this.SetProperty(ref _isSelect, value); }
        }
        #endregion

        #region 构造方法
        public MarketItem() { }
        public MarketItem(string uId, string title, int tmpTpye)
            : base(uId, title, tmpTpye)
        {
            ContainerStyle = tmpTpye;
        }
        public MarketItem(string uId, string title, string actionNum, string aheadOpenTime, string aheadCloseTime,
            string afterOpenTime, string afterCloseTime, string totalTime, int tmpTpye)
            : base(uId, title, actionNum, aheadOpenTime, aheadCloseTime, afterOpenTime, afterCloseTime, totalTime, tmpTpye)
        {
            ContainerStyle = tmpTpye;
        }
        #endregion
    }
    #endregion

    #region 菜单树
    public class MarketGroup : MarketGroupItemCommon
    {
        #region 属性数据
        private ObservableCollection<MarketItem> _items = new ObservableCollection<MarketItem>();
        public ObservableCollection<MarketItem> Items
        {
            get { return this._items; }
            set { this.SetProperty(ref _items, value); }
        }

        /// <summary>
        /// Take is lazy, so each enumeration reads the first five rows of the current collection,
        /// or fewer if it holds fewer. No notification is raised for this property when Items
        /// changes.
        /// </summary>
        public IEnumerable<MarketItem> TopItems
        {
            get { return this._items.Take(5); }
        }
        #endregion

        public MarketGroup() { }
        public MarketGroup(string uId, string title, int tmpTpye)
            : base(uId, title, tmpTpye)
        {
        }

        #region 方法
        /// <summary>
        /// Replaces Items with the direct children of strParentID, taking each row whose position-1
        /// parent id equals the trimmed argument. strParentID must not be null because Trim is
        /// called on it. If m_pMenuList is null or empty, the method returns before clearing, so
        /// the previous Items stay.
        /// </summary>
        public void GetMarketMenu(string strParentID)
        {
            if (Common.AppData.CZZSystem.Instance.m_pMenuList == null || Common.AppData.CZZSystem.Instance.m_pMenuList.Count < 1)
                return;

            if (this.Items == null)
                this.Items = new ObservableCollection<MarketItem>();
            else
                this.Items.Clear();

            string[] arr;
            for (int i = 0; i < Common.AppData.CZZSystem.Instance.m_pMenuList.Count; i++)
            {
                arr = Common.AppData.CZZSystem.Instance.m_pMenuList[i];
                if (arr == null || arr.Length < 5)
                    continue;
                // Only the argument is trimmed; the stored parent id is compared as it is, so a
                // row whose parent id carries spaces does not match.
                if (strParentID.Trim() != arr[1])
                    continue;

                MarketItem subItem = new MarketItem();
                subItem.UniqueId = arr[0];
                subItem.ParentID = arr[1];
                subItem.MarketName = arr[2];
                subItem.MarketActionNum = arr[3];
                subItem.NextReqParameter = arr[4];
                if (arr.Length > 5)
                    subItem.OtherCondition = arr[5];
                this.Items.Add(subItem);
            }
        }

        /// <summary>
        /// Copies each source row into a new MarketItem, so Items never shares objects with pData.
        /// Only id, parent id, name, action number, request parameter and condition are copied,
        /// leaving LevelIndex 1, IsShow Collapsed and IsSelect false. pData must not be null.
        /// </summary>
        public void GetMarketMenu(ObservableCollection<MarketItem> pData)
        {
            if (this.Items == null)
                this.Items = new ObservableCollection<MarketItem>();
            else
                this.Items.Clear();

            for (int i = 0; i < pData.Count; i++)
            {
                MarketItem subItem = new MarketItem();
                subItem.UniqueId = pData[i].UniqueId;
                subItem.ParentID = pData[i].ParentID;
                subItem.MarketName = pData[i].MarketName;
                subItem.MarketActionNum = pData[i].MarketActionNum;
                subItem.NextReqParameter = pData[i].NextReqParameter;
                subItem.OtherCondition = pData[i].OtherCondition;
                this.Items.Add(subItem);
            }
        }


        /// <summary>
        /// Unlike the other loaders, it neither filters by parent nor clears Items, so calling it
        /// twice appends every valid row twice.
        /// </summary>
        public void GetAllMarketMenu()
        {
            if (Common.AppData.CZZSystem.Instance.m_pMenuList == null || Common.AppData.CZZSystem.Instance.m_pMenuList.Count < 1)
                return;

            if (this.Items == null)
                this.Items = new ObservableCollection<MarketItem>();

            string[] arr;
            for (int i = 0; i < Common.AppData.CZZSystem.Instance.m_pMenuList.Count; i++)
            {
                arr = Common.AppData.CZZSystem.Instance.m_pMenuList[i];
                if (arr == null || arr.Length < 5)
                    continue;

                MarketItem subItem = new MarketItem();
                subItem.UniqueId = arr[0];
                subItem.ParentID = arr[1];
                subItem.MarketName = arr[2];
                subItem.MarketActionNum = arr[3];
                subItem.NextReqParameter = arr[4];
                if (arr.Length > 5)
                    subItem.OtherCondition = arr[5];
                this.Items.Add(subItem);
            }
        }

        /// <summary>
        /// Adds strParentID's children into the existing list without clearing it. Each child gets
        /// its name prefixed by an indent, LevelIndex set to nLevel + 1 and IsShow set to Visible.
        /// </summary>
        public void GetMarketMenu(string strParentID, int nIndex, int nLevel = 1)
        {
            if (Common.AppData.CZZSystem.Instance.m_pMenuList == null || Common.AppData.CZZSystem.Instance.m_pMenuList.Count < 1)
                return;

            string[] arr;
            string strSpace = string.Empty;
            // The prefix is four spaces per level plus a corner mark: nLevel 2 gives eight spaces
            // then "∟  ", while nLevel 0 or less gives no prefix at all.
            for (int j = 0; j < nLevel; j++)
                strSpace += "    ";
            if (!string.IsNullOrEmpty(strSpace))
                strSpace += "∟  ";
            if (this.Items == null)
                this.Items = new ObservableCollection<MarketItem>();
            // m counts the rows inserted after nIndex, so children keep their m_pMenuList order:
            // with nIndex 3 and three children they land at 4, 5 and 6, directly below row 3. When
            // Items starts empty, the first child is appended without advancing m, so the next
            // child goes to nIndex + 1. Insert throws ArgumentOutOfRangeException if nIndex + m
            // exceeds Count.
            int m = 1;
            for (int i = 0; i < Common.AppData.CZZSystem.Instance.m_pMenuList.Count; i++)
            {
                arr = Common.AppData.CZZSystem.Instance.m_pMenuList[i];
                if (arr == null || arr.Length < 5)
                    continue;
                if (strParentID.Trim() != arr[1])
                    continue;
                MarketItem subItem = new MarketItem();
                subItem.UniqueId = arr[0];
                subItem.ParentID = arr[1];
                subItem.MarketName = strSpace + arr[2];
                subItem.MarketActionNum = arr[3];
                subItem.NextReqParameter = arr[4];
                subItem.LevelIndex = nLevel + 1;
                if (arr.Length > 5)
                    subItem.OtherCondition = arr[5];
                subItem.IsShow = Windows.UI.Xaml.Visibility.Visible;//商品菜单显示隐藏标志
                if (this.Items.Count < 1)
                    this.Items.Add(subItem);
                else
                {
                    this.Items.Insert(nIndex + m, subItem);
                    m++;
                }
            }
        }

        /// <summary>
        /// Removes every row whose LevelIndex equals the argument and leaves rows at other levels,
        /// deeper ones included, in place.
        /// </summary>
        public void RemoveMarketMenu(int nLevelIndex)
        {
            if (this.Items == null)
                return;

            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].LevelIndex == nLevelIndex)
                {
                    this.Items.RemoveAt(i);
                    // Stepping back after RemoveAt makes the loop re-check the row that shifted
                    // into position i; without it, adjacent matching rows would be skipped.
                    i--;
                }
            }
        }

        /// <summary>
        /// Clears IsSelect on every row. Each change goes through the property setter, so bound
        /// rows update.
        /// </summary>
        public void ChangAllSelectFlag()
        {
            if (this.Items == null)
                return;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].IsSelect == true)
                {
                    this.Items[i].IsSelect = false;
                }
            }
        }

        /// <summary>
        /// Clears IsSelect only on rows at the given level, leaving selections at other levels
        /// untouched.
        /// </summary>
        public void ChangSelectFlag(int nLastSelectIndex)
        {
            if (this.Items == null)
                return;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].IsSelect == true && this.Items[i].LevelIndex == nLastSelectIndex)
                {
                    this.Items[i].IsSelect = false;
                }
            }
        }

        /// <summary>
        /// Returns the position of the first row whose UniqueId matches, marking that row selected
        /// when bNeedChangeSelect is true. It returns 0 both when the match is the first row and
        /// when nothing matches or Items is null, so the result alone can't tell these apart.
        /// </summary>
        public int GetInsertStarPpos(string uniqueId, bool bNeedChangeSelect)
        {
            if (this.Items == null)
                return 0;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].UniqueId == uniqueId)
                {
                    if (bNeedChangeSelect)
                    {
                        this.Items[i].IsSelect = true;
                    }
                    return i;
                }
            }
            return 0;
        }
        #endregion

    }
    #endregion

    #region 菜单树列表
    public class MarketGroups : ObservableCollection<MarketGroup>
    {
        public MarketGroups(bool bInit = true)
        {
            // With bInit true the collection starts with one hard-coded group of nine items, all
            // created with type 1; with false it starts empty.
            if (!bInit)
                return;
            var group1 = new MarketGroup("1", "沪深股市", 1);
            var item1 = new MarketItem("11", "上证指数", 1);
            group1.Items.Add(item1);

            var item2 = new MarketItem("12", "上证A股", 1);
            group1.Items.Add(item2);

            var item3 = new MarketItem("13", "上证B股", 1);
            group1.Items.Add(item3);

            var item4 = new MarketItem("14", "上证债券", 1);
            group1.Items.Add(item4);

            var item5 = new MarketItem("15", "上证基金", 1);
            group1.Items.Add(item5);

            var item6 = new MarketItem("16", "上证ETF", 1);
            group1.Items.Add(item6);

            var item7 = new MarketItem("17", "上证其它", 1);
            group1.Items.Add(item7);

            var item8 = new MarketItem("18", "深证指数", 1);
            group1.Items.Add(item8);

            var item9 = new MarketItem("19", "深证A股", 1);
            group1.Items.Add(item9);

            this.Add(group1);
        }

        #region 初始化配置文件数据
        /// <summary>
        /// 读取行情配置文件信息
        /// </summary>
        /// <param name="pGroups"></param>
        /// <returns></returns>
        public static async Task ReadMarket(MarketGroups pGroups)
        {
            // Any exception, such as a missing file or a value with too few fields, is caught and
            // logged, ending the read. Groups already added to pGroups stay there.
            try
            {
                TelbeDorIniFile m_pIniFile = new TelbeDorIniFile();
                await m_pIniFile.OpenAppFileAsync(@"/GarvilixData/IniFile/MarketList.ini");
                await m_pIniFile.ReadAllFileAsync();
                // The group keys come as one '|'-separated value under CommGroups, with the shown
                // list passed as the default.
                string MarketList = await m_pIniFile.GetString("CommGroups", "MarketList", "4096|8192|16384|2408|32768|", true);

                // Split keeps empty entries, so the trailing '|' in the default list yields an
                // empty key after the five numeric ones.
                string[] MarketListArray = MarketList.Split('|');

                Dictionary<string, string> pDictionaryData = null;
                List<string> pValueKey = null;
                MarketGroup pGroup = null;
                MarketItem pMarketItem = null;
                string strValue;
                string[] strArray;
                string strKey;
                string strMarketName;
                string[] MarketArray;
                foreach (var strMarket in MarketListArray)
                {
                    strKey = strMarket;
                    pDictionaryData = new Dictionary<string, string>();
                    pValueKey = new List<string>();
                    // Fills pDictionaryData with the entries of the INI section named by the group
                    // key, passing ';' as the separator; one MarketItem is then built per
                    // dictionary value.
                    m_pIniFile.ReadDicData(strKey, ref pValueKey, ref pDictionaryData, ';');
                    pGroup = new MarketGroup();
                    // The group's own description is the same key looked up under CommGroups.
                    // After empty parts are dropped, part 1 is the title and part 3 the container
                    // type (StringToInt32 with default 1), so the value needs at least four
                    // non-empty parts.
                    strMarketName = await m_pIniFile.GetString("CommGroups", strKey, string.Empty, true);

                    strArray = strMarketName.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    pGroup = new MarketGroup(strKey, strArray[1], Common.Help.GarvilixConverter.StringToInt32(strArray[3], 1));
                    strArray = null;
                    foreach (string value in pDictionaryData.Values)
                    {
                        MarketArray = null;
                        strValue = value;
                        MarketArray = strValue.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        // After empty parts are dropped, part 1 is the item id, part 0 its name
                        // and part 7 its type (StringToInt32 with default 3), so each value needs
                        // at least eight non-empty parts.
                        pMarketItem = new MarketItem(MarketArray[1], MarketArray[0], Common.Help.GarvilixConverter.StringToInt32(MarketArray[7], 3));
                        pGroup.Items.Add(pMarketItem);
                    }
                    pGroups.Add(pGroup);
                }
            }
            catch (Exception ex)
            {
                // The message is "ReadMarket" followed directly by the exception text, with no
                // separator.
                Common.Help.GarvilixLog.Write(string.Format("{0}{1}", "ReadMarket", ex.Message), Common.Help.TraceLevel.Off);
            }
        }
        #endregion
    }
    #endregion
}
#endregion
