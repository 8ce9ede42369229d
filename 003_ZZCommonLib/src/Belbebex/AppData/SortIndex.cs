/*
 * Defines a bindable SortIndexItem, an ID plus a display name, and a SortIndex singleton that
 * holds a fixed list of nine such items with IDs "0" through "8". SortIndex converts between an
 * item's name and its ID. The list is filled in the constructor and kept private, so lookups go
 * only through GetSortIndexIdByName and GetSortNameByIndex. Each of these is a linear scan that
 * returns an empty string when nothing matches.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Animation;

namespace ALNOVIK.Garvilix.Common.AppData
{
    //排名指标项
    public class SortIndexItem : GarvilixBindableBase
    {
        #region 指标项

        /// <summary>
        /// 指标项符号
        /// </summary>
        public string SortIndexID
        {
            get { return _sortIndexID; }
            set { SetProperty(ref _sortIndexID, value); }
        }

        /// <summary>
        /// 指标项名称
        /// </summary>
        public string SortIndexName
        {
            get { return _sortIndexName; }
            set { SetProperty(ref _sortIndexName, value); }
        }

        #endregion

        #region 属性变量

        /// <summary>
        /// Start empty, but the constructor always overwrites both through the property setters.
        /// </summary>
        private string _sortIndexID = string.Empty;
        private string _sortIndexName = string.Empty;

        #endregion

        #region 构造函数

        /// <summary>
        /// Unlike the tech item classes, this constructor assigns through the properties, so
        /// SetProperty runs for each value.
        /// </summary>
        public SortIndexItem(string sortIndexID,string sortIndexName)
        {
            SortIndexID = sortIndexID;
            SortIndexName = sortIndexName;
        }
        #endregion

    }

    /// <summary>
    /// Holds the ranking-indicator table; Instance returns a shared object, but the public
    /// constructor also allows separate objects with the same nine items.
    /// </summary>
    public class SortIndex
    {

        #region 属性信息
        //创建singleton对象收藏品
        private static SortIndex _instance = new SortIndex();

        /// <summary>
        /// 获取实例化对象
        /// </summary>
        public static SortIndex Instance
        {
            get
            {
                // The lock is taken on the current instance object and covers only the read of the
                // field.
                lock (_instance)
                {
                    return SortIndex._instance;
                }
            }
            set
            {
                // Replacing the instance swaps the table seen by every later Instance caller.
                SortIndex._instance = value;
            }
        }

        #endregion

        #region 指标项

        //类型列表
        private ObservableCollection<SortIndexItem> SortIndexData = new ObservableCollection<SortIndexItem>();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SortIndex()
        {

            //初始化指标项
            SortIndexData.Clear();
	        // Items are added in ID order, so an item's position in SortIndexData equals its
	        // numeric ID.
	        SortIndexItem m_sortIndexItem;

            //0	幅度
            m_sortIndexItem = new SortIndexItem("0", "幅度");
            SortIndexData.Add(m_sortIndexItem);

            //1	振幅
            m_sortIndexItem = new SortIndexItem("1", "振幅");
            SortIndexData.Add(m_sortIndexItem);

            //2	总手
            m_sortIndexItem = new SortIndexItem("2", "总手");
            SortIndexData.Add(m_sortIndexItem);

            //3	量比
            m_sortIndexItem = new SortIndexItem("3", "量比");
            SortIndexData.Add(m_sortIndexItem);

            //4	总额
            m_sortIndexItem = new SortIndexItem("4", "总额");
            SortIndexData.Add(m_sortIndexItem);

            //5	委比
            m_sortIndexItem = new SortIndexItem("5", "委比");
            SortIndexData.Add(m_sortIndexItem);

            //6	换手
            m_sortIndexItem = new SortIndexItem("6", "换手");
            SortIndexData.Add(m_sortIndexItem);

            //7	原序
            m_sortIndexItem = new SortIndexItem("7", "原序");
            SortIndexData.Add(m_sortIndexItem);

            //8	最新
            m_sortIndexItem = new SortIndexItem("8", "最新");
            SortIndexData.Add(m_sortIndexItem);
        }
        #endregion

        /// <summary>
        /// 根据指标名称获取指标ID
        /// </summary>
        public string GetSortIndexIdByName(string strValue)
        {
            string temsortindex = string.Empty;
            // The loop does not stop at a match, so with duplicate names the last item's ID would
            // win; e.g. "换手" gives "6", and an unknown name gives an empty string.
            for (int i = 0; i < SortIndexData.Count; i++)
            {
                SortIndexItem sitem = SortIndexData[i];
                if (sitem.SortIndexName == strValue)
                {
                   temsortindex = sitem.SortIndexID;

                }
            }
            return temsortindex;
        }

        /// <summary>
        /// 根据指标ID获取指标名称
        /// </summary>
        public string GetSortNameByIndex(int nValue)
        {
            string temsortindex = string.Empty;
            for (int i = 0; i < SortIndexData.Count; i++)
            {
                SortIndexItem sitem = SortIndexData[i];
                // The int is compared as its decimal string, so 3 matches "3" and returns "量比";
                // values outside 0 to 8 return an empty string.
                if (sitem.SortIndexID == nValue.ToString())
                {
                    temsortindex = sitem.SortIndexName;

                }
            }
            return temsortindex;
        }

    }
}
