/*
 * Keeps watch lists in memory, one GarvilixUserStock per group index in UserStockData. A group is
 * filled either from the stored user-stock file via LoadData (InitData loads group 0) or from a
 * supplied item list via ReadData, which replaces any existing entry. AddData and DeleteData edit
 * a loaded group's items by trimmed code. SaveData writes a group's items through
 * CGarvilixUserStockFunc. CheckUserStock and SaveData index the dictionary directly, so the group
 * must be loaded first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.StockData
{
    public class GarvilixUserStockGroup
    {
        public GarvilixUserStockGroup()
        {
            UserStockData = new Dictionary<int, GarvilixUserStock>();
        }

        /// <summary>
        /// True only when the group index has been loaded; the null check covers UserStockData
        /// having been cleared through its public setter.
        /// </summary>
        public bool IsContainsStock(int nGroupIndex)
        {
            if (UserStockData == null) return false;
            if (UserStockData.ContainsKey(nGroupIndex)) return true;
            return false;
        }

        /// <summary>
        /// An unloaded group reports false; otherwise the code test is left to that group's own
        /// GarvilixUserStock.
        /// </summary>
        public bool IsUserStock(int nGroupIndex, string sCode)
        {
            if (!IsContainsStock(nGroupIndex)) return false;

            GarvilixUserStock pUserStock = UserStockData[nGroupIndex];
            return pUserStock.IsUserStock(sCode);
        }

        public Dictionary<int, GarvilixUserStock> UserStockData { get; set; }

        /// <summary>
        /// Compares trimmed codes, so "600000 " matches "600000". This throws KeyNotFoundException
        /// if the group is not loaded.
        /// </summary>
        public bool CheckUserStock(int nGroupIndex, UserStockItem item)
        {
            for (int i = 0; i < UserStockData[nGroupIndex].Items.Count; i++)
            {
                if (UserStockData[nGroupIndex].Items[i].Code.Trim() == item.Code.Trim())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces rather than merges: an existing entry is removed first so that Add cannot throw
        /// on a duplicate key.
        /// </summary>
        public void ReadData(int nGroupIndex, List<UserStockItem> srcItems)
        {
            GarvilixUserStock dataSrc = new GarvilixUserStock();
            dataSrc.ReadData(srcItems);
            if (UserStockData.ContainsKey(nGroupIndex)) UserStockData.Remove(nGroupIndex);
            UserStockData.Add(nGroupIndex, dataSrc);
        }

        public async Task InitData()
        {
            await LoadData(0, false);
        }

        /// <summary>
        /// 读取用户自选股
        /// </summary>
        /// <param name="bForce">如果已存在，强制读取</param>
        /// <returns></returns>
        public async Task LoadData(int nGroupIndex, bool bForce)
        {
            // With bForce false an already loaded group is left as it is; with true it is removed
            // and read again. Any exception is caught and discarded, so a failed read leaves the
            // group absent.
            try
            {
                if (UserStockData.ContainsKey(nGroupIndex))
                {
                    if (bForce)
                    {
                        UserStockData.Remove(nGroupIndex);
                    }
                    else
                    {
                        return;
                    }
                }

                GarvilixUserStock pUserStock = new GarvilixUserStock();
                SelberelStockUserInfos file = await Garvilix.Common.AppData.CZZSystem.ReadUserStock(nGroupIndex);
                pUserStock.ReadData(file);
                // The key is checked again after the await because the dictionary may have gained
                // this group meanwhile; the entry already stored is kept.
                if (!UserStockData.ContainsKey(nGroupIndex))
                {
                    UserStockData.Add(nGroupIndex, pUserStock);
                }
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }

        public void SaveData(int nGroupIndex)
        {
            CGarvilixUserStockFunc.SaveUserStockByGroupNo(UserStockData[nGroupIndex].Items, nGroupIndex);
        }

        public void AddData(int nGroupIndex, List<UserStockItem> addItems)
        {
            // Nothing happens for a null or empty list or an unloaded group.
            if (addItems == null || addItems.Count < 1) return;
            if (!UserStockData.ContainsKey(nGroupIndex)) return;
            foreach (UserStockItem item in addItems)
            {
                //已在自选股中的不再重复添加
                if (CheckUserStock(nGroupIndex, item)) continue;
                // Each add is checked against the growing list, so a duplicate within addItems is
                // also added only once.
                UserStockData[nGroupIndex].Items.Add(item);
            }
        }

        public void DeleteData(int nGroupIndex, List<UserStockItem> delItems)
        {
            if (delItems == null || delItems.Count < 1) return;
            if (!UserStockData.ContainsKey(nGroupIndex)) return;
            // For each item, only the first entry with the same trimmed code is removed. The break
            // right after Remove also stops the foreach from continuing over the changed list.
            foreach (UserStockItem item in delItems)
            {
                foreach (UserStockItem stockzsItem in UserStockData[nGroupIndex].Items)
                {
                    if (stockzsItem.Code.Trim() == item.Code.Trim())
                    {
                        UserStockData[nGroupIndex].Items.Remove(stockzsItem);
                        break;
                    }
                }

            }
        }
    }
}
