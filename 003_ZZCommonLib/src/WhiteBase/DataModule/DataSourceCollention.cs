/*
 * Keeps the request settings of earlier list pages so that going back can restore them. Each
 * collections class has two static lists: _instance is the working list and Instance is a saved
 * copy. SaveCounter copies the working list into the saved one, SaveCounterEx copies it back the
 * other way, and DelCounter drops the newest working entry. The bank variant instead pushes new
 * entries with AddItem(args), moves the newest one into Instance with AddItem(), and pops from
 * Instance with DelItem. Copies move references, so both lists share the same DataSourceItem
 * objects.
 */
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Request parameters for one page, saved so the page can be requested again.
    /// </summary>
    public class DataSourceItem
    {
        /// <summary>
        /// 请求的实际数据
        /// </summary>
        public object SourceData;
        /// <summary>
        /// 请求的开始位置
        /// </summary>
        public double ReqStartPos;
        /// <summary>
        /// 请求的最大数
        /// </summary>
        public double MaxCount;
        /// <summary>
        /// 父标题
        /// </summary>
        public string FatherTitle = string.Empty;
        /// <summary>
        /// 子标题
        /// </summary>
        public string SubTitle = string.Empty;
        /// <summary>
        /// 子标题合集
        /// </summary>
        public string SubTitleCollection = string.Empty;
        /// <summary>
        /// 横屏的参数
        /// </summary>
        public string HsString = string.Empty;
        /// <summary>
        /// 显示的当前页
        /// </summary>
        public string PageMsg = string.Empty;
        /// <summary>
        /// 当前选中的索引
        /// </summary>
        public int SelectedIndex;

        /// <summary>
        /// Page numbers start at 1.
        /// </summary>
        public int CurPage = 1;
        /// <summary>
        /// 横屏时用于判定的中间变量
        /// </summary>
        public string PreHsString = string.Empty;
        /// <summary>
        /// 保存的请求命令
        /// </summary>
        public string ReqActionNum = string.Empty;

        /// <summary>
        /// 排序的索引
        /// </summary>
        public int SortIndex = -1;

        /// <summary>
        /// 排序的方向
        /// </summary>
        public string SortDirection = string.Empty;
    }

    /// <summary>
    /// 数据源合集，用于返回上一页
    /// </summary>
    public class DataSourceCollention
    {
        public System.Collections.Generic.List<DataSourceItem> Items = new System.Collections.Generic.List<DataSourceItem>();
    }

    public class DataSourceCollentions
    {
       /// <summary>
       /// Public static and replaceable. Code that holds an earlier reference keeps the old list
       /// after InitData replaces it.
       /// </summary>
       public static DataSourceCollention _instance= new DataSourceCollention();

       public static DataSourceCollention Instance = new DataSourceCollention();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void InitData()
        {
            DataSourceCollentions.Instance = new DataSourceCollention();
            DataSourceCollentions._instance = new DataSourceCollention();
        }
        /// <summary>
        /// 保存
        /// </summary>
        public static void SaveCounter()
        {
            // Instance ends up holding the same item objects as _instance, in the same order, so
            // changing an item through either list is seen through both.
            DataSourceCollentions.Instance.Items.Clear();
            for (int i = 0; i < DataSourceCollentions._instance.Items.Count; i++)
            {
                DataSourceItem aItem = new DataSourceItem();
                aItem = DataSourceCollentions._instance.Items[i];
                DataSourceCollentions.Instance.Items.Add(aItem);
            }
        }

        /// <summary>
        /// 保存返回
        /// </summary>
        public static void SaveCounterEx()
        {
            // Restores the working list from the saved one; any working entries added after the
            // last SaveCounter are discarded.
            DataSourceCollentions._instance.Items.Clear();
            for (int i = 0; i < DataSourceCollentions.Instance.Items.Count; i++)
            {
                DataSourceItem aItem = new DataSourceItem();
                aItem = DataSourceCollentions.Instance.Items[i];
                DataSourceCollentions._instance.Items.Add(aItem);
            }
        }

       public static void DelCounter()
        {
            if(DataSourceCollentions._instance==null)
            {
                return;
            }
            // Removes the newest entry. Expects at least one item, since RemoveAt(-1) on an empty
            // list throws ArgumentOutOfRangeException.
            DataSourceCollentions._instance.Items.RemoveAt(DataSourceCollentions._instance.Items.Count - 1);
        }

    }

    /// <summary>
    /// Same save and restore scheme as DataSourceCollentions, with separate static lists for sorted
    /// views.
    /// </summary>
    public class SortDataSourceCollentions
    {
        public static DataSourceCollention _instance = new DataSourceCollention();

        public static DataSourceCollention Instance = new DataSourceCollention();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void InitData()
        {
            SortDataSourceCollentions.Instance = new DataSourceCollention();
            SortDataSourceCollentions._instance = new DataSourceCollention();
        }
        /// <summary>
        /// 保存
        /// </summary>
        public static void SaveCounter()
        {
            SortDataSourceCollentions.Instance.Items.Clear();
            for (int i = 0; i < SortDataSourceCollentions._instance.Items.Count; i++)
            {
                DataSourceItem aItem = new DataSourceItem();
                aItem = SortDataSourceCollentions._instance.Items[i];
                SortDataSourceCollentions.Instance.Items.Add(aItem);
            }
        }

        /// <summary>
        /// 保存返回
        /// </summary>
        public static void SaveCounterEx()
        {
            SortDataSourceCollentions._instance.Items.Clear();
            for (int i = 0; i < SortDataSourceCollentions.Instance.Items.Count; i++)
            {
                DataSourceItem aItem = new DataSourceItem();
                aItem = SortDataSourceCollentions.Instance.Items[i];
               SortDataSourceCollentions._instance.Items.Add(aItem);
            }
        }

        public static void DelCounter()
        {
            if (SortDataSourceCollentions._instance == null)
            {
                return;
            }
            // Same one-item precondition as DataSourceCollentions.DelCounter.
            SortDataSourceCollentions._instance.Items.RemoveAt(SortDataSourceCollentions._instance.Items.Count - 1);
        }
    }

    /// <summary>
    /// Bank pages build their history one request at a time instead of copying whole lists.
    /// </summary>
    public class BankDataSourceCollentions
    {
       public static DataSourceCollention _instance= new DataSourceCollention();

       public static DataSourceCollention Instance = new DataSourceCollention();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void InitData()
        {
            BankDataSourceCollentions._instance = new DataSourceCollention();
            BankDataSourceCollentions.Instance = new DataSourceCollention();
        }

       /// <summary>
       /// Records one request on the working list. SourceData, the titles and the page fields keep
       /// their defaults.
       /// </summary>
       public static void AddItem(double nStartPos, double nReqMaxCount, int nSortIndex, string nSortDirection, string hsString, string actionNum)
        {
            DataSourceItem aDataSourceItem = new DataSourceItem();
            aDataSourceItem.ReqStartPos = nStartPos;
            aDataSourceItem.MaxCount = nReqMaxCount;
            aDataSourceItem.SortIndex = nSortIndex;
            aDataSourceItem.SortDirection = nSortDirection;
            aDataSourceItem.HsString = hsString;
            aDataSourceItem.ReqActionNum = actionNum;

            BankDataSourceCollentions._instance.Items.Add(aDataSourceItem);
        }

        /// <summary>
        /// Moves the newest working entry onto Instance without removing it from _instance, and
        /// does nothing when _instance is empty.
        /// </summary>
        public static void AddItem()
        {
            if ((BankDataSourceCollentions._instance.Items.Count - 1) < 0)
            {
                return;
            }
            BankDataSourceCollentions.Instance.Items.Add(BankDataSourceCollentions._instance.Items[BankDataSourceCollentions._instance.Items.Count-1]);
        }

        /// <summary>
        /// Pops the newest entry from Instance and leaves _instance alone; an empty list is
        /// ignored.
        /// </summary>
        public static void DelItem()
        {
            if ((BankDataSourceCollentions.Instance.Items.Count - 1) < 0)
            {
                return;
            }
            BankDataSourceCollentions.Instance.Items.RemoveAt(BankDataSourceCollentions.Instance.Items.Count - 1);
        }

    }
}
