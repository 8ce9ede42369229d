/*
 * Holds one shared, observable collection of nine-cell data, created eagerly in a static field and
 * reached only through Instance because the constructor is private. GetGroupsFirstNineCell asks
 * the nine-cell loader for entry 0 and blocks the calling thread until that task finishes, so the
 * caller gets the data itself rather than a task.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 所有的页面数据工厂
    /// </summary>
    public class GarvilixAllGroupsFactory : ObservableCollection<GarvilixNineCellData>
    {
        private static GarvilixAllGroupsFactory _allGroups = new GarvilixAllGroupsFactory();
        private GarvilixAllGroupsFactory()
        {

        }

        public static GarvilixAllGroupsFactory Instance
        {
            get { return _allGroups; }
        }
        /// <summary>
        /// 获取九宫格的第一个，并返回结果集
        /// </summary>
        public GarvilixNineCellData GetGroupsFirstNineCell()
        {
            Task<GarvilixNineCellData> task = GarvilixNineCellData.GetNineCell(0);
            // Reading Result waits for the load to complete; if the task faults, the error
            // surfaces here wrapped in an AggregateException.
            return task.Result;
        }

        public void GetGroupsUserStock()
        {
        }

        public void GetGroupsZXInfo()
        {
        }
    }
}
