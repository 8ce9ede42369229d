/*
 * Holds one watchlist group's items and converts them from server rows, from another item list or
 * from stored StockUserInfo records, and back into those records. Each ReadData overload replaces
 * Items with a new list rather than appending to it. AddItem and IsUserStock work on the current
 * list.
 */
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 一个分组的自选股
    /// </summary>
    public class GarvilixUserStock
    {
        public GarvilixUserStock()
        {
            Items = new List<UserStockItem>();
        }

        public List<UserStockItem> Items { get; set; }

        /// <summary>
        /// 从服务器应答的各行（名称|代码|代码类型）读取
        /// </summary>
        /// <param name="pRows"></param>
        /// <returns></returns>
        public static GarvilixUserStock ReadData(List<string[]> pRows)
        {
            GarvilixUserStock pUserStock = new GarvilixUserStock();
            // Server rows go through CGarvilixUserStockFunc, which drops short rows and rows
            // without a code.
            pUserStock.Items = CGarvilixUserStockFunc.GetUserStockItemList(pRows);
            return pUserStock;
        }

        public void ReadData(List<UserStockItem> items)
        {
            // A new list is made first, so null input leaves the group empty and the caller's list
            // is never stored itself.
            Items = new List<UserStockItem>();
            if (items == null)
            {
                return;
            }
            Items.AddRange(items);
        }

        /// <summary>
        /// 从本地保存的自选股读取
        /// </summary>
        /// <param name="pInfos"></param>
        public void ReadData(SelberelStockUserInfos pInfos)
        {
            Items = new List<UserStockItem>();
            if (pInfos == null)
            {
                return;
            }
            UserStockItem item;
            foreach (StockUserInfo pInfo in pInfos)
            {
                // Each record becomes an item marked as in the watchlist, with its name and code
                // taken through GetName and GetCode.
                item = new UserStockItem();
                item.Name = pInfo.GetName();
                item.Code = pInfo.GetCode();
                item.CodeType = pInfo.m_ciStockCode.m_cCodeType;
                item.IsUserStock = true;
                Items.Add(item);
            }
        }

        public SelberelStockUserInfos GetStockUserInfo()
        {
            // IsUserStock is not carried into the records; only the name, code and code type are.
            SelberelStockUserInfos pInfos = new SelberelStockUserInfos();
            StockUserInfo pInfo;
            foreach (UserStockItem item in Items)
            {
                pInfo = new StockUserInfo();
                pInfo.m_cStockName = item.Name;
                pInfo.m_ciStockCode.m_cCode = item.Code;
                pInfo.m_ciStockCode.m_cCodeType = item.CodeType;
                pInfos.Add(pInfo);
            }
            return pInfos;
        }

        public bool IsUserStock(string sCode)
        {
            if (sCode == null)
            {
                return false;
            }
            foreach (UserStockItem item in Items)
            {
                // Codes are compared after trimming, so " 600000" matches "600000". CodeType is
                // ignored, so the same code in two markets counts as a match.
                if (item.Code.Trim() == sCode.Trim())
                {
                    return true;
                }
            }
            return false;
        }

        public void AddItem(UserStockItem item)
        {
            // There is no duplicate check, so adding an existing code adds a second entry.
            Items.Add(item);
        }
    }
}
