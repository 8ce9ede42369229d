/*
 * Keeps a list of account records and looks records up by account number. The view model fills
 * Items either from grid rows, via ReadData with an optional column-1 filter, or one record at a
 * time via AddAccount. TryGetAccountInList searches Items, and GetCurZjAccountInfo falls back to a
 * caller-supplied record when no match is found. Each GarvilixZjAccountInfo parses one row by
 * fixed column positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixZjAccountInfoViewModel : GarvilixBindableBase
    {
        /// <summary>
        /// No method in this class sets this property; it changes only through its setter.
        /// </summary>
        private GarvilixZjAccountInfo curAccountInfo;
        public GarvilixZjAccountInfo CurAccountInfo
        {
            get { return curAccountInfo; }
            set { SetProperty(ref curAccountInfo, value); }
        }
        /// <summary>
        /// Only this class can replace the collection. The null checks below recreate it if it ever
        /// becomes null.
        /// </summary>
        public ObservableCollection<GarvilixZjAccountInfo> Items { get; private set; }

        public GarvilixZjAccountInfoViewModel()
        {
            Items = new ObservableCollection<GarvilixZjAccountInfo>();
        }

        /// <summary>
        /// 从表格数据中读取资金账号信息
        /// </summary>
        /// <param name="pGridData">要读取的数据</param>
        /// <param name="strKey">filter</param>
        public void ReadData(List<string[]> pGridData, string strKey = null)
        {
            // A null or empty grid returns before Clear, so the items already in the list are
            // kept.
            if ( pGridData == null || pGridData.Count <= 0)
                return;
            if (Items == null)
                Items = new ObservableCollection<GarvilixZjAccountInfo>();
            Items.Clear();
            GarvilixZjAccountInfo item = null;
            for (int nRow = 0; nRow < pGridData.Count; nRow++)
            {
                string[] strAyItemData = pGridData[nRow];
                // A blank key keeps every row; otherwise only rows whose column 1 equals strKey
                // are kept. Example: with key "A" and rows whose column 1 is "A" and "B", only the
                // first row becomes an item.
                if (String.IsNullOrWhiteSpace(strKey) || !(strAyItemData[1]!=strKey))
                {
                    item = new GarvilixZjAccountInfo();
                    // The row is parsed by GarvilixZjAccountInfo.ReadData, which reads columns 0
                    // to 4.
                    item.ReadData(pGridData[nRow]);
                    Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Appends without checking for an existing record with the same account. Lookups later
        /// return the first match.
        /// </summary>
        public void AddAccount(GarvilixZjAccountInfo pAccountInfo)
        {
            if (Items == null)
                Items = new ObservableCollection<GarvilixZjAccountInfo>();
            Items.Add(pAccountInfo);
        }
        /// <summary>
        /// When the account is not found, the caller's defaultAccount object itself has its Account
        /// overwritten and is returned, so the caller sees that change.
        /// </summary>
        public GarvilixZjAccountInfo GetCurZjAccountInfo(string account, GarvilixZjAccountInfo defaultAccount)
        {
            GarvilixZjAccountInfo zjAccountInfo;
            if (TryGetAccountInList(account, out zjAccountInfo) == false)
            {
                zjAccountInfo = defaultAccount;
                zjAccountInfo.Account = account;
            }
            return zjAccountInfo;
        }
        /// <summary>
        /// Compares Account values with string equality, which is ordinal and case-sensitive. It
        /// returns the first matching record, or false with null when Items is null, empty or has
        /// no match.
        /// </summary>
        public Boolean TryGetAccountInList(string account, out GarvilixZjAccountInfo outZjAccountInfo)
        {
            if (this.Items == null)
            {
                outZjAccountInfo = null;
                return false;
            }
            if (this.Items.Count <= 0)
            {
                outZjAccountInfo = null;
                return false;
            }

            foreach (GarvilixZjAccountInfo zjAccountInfo in this.Items)
            {
                if (zjAccountInfo.Account == account)
                {
                    outZjAccountInfo = zjAccountInfo;
                    return true;
                }
            }

            outZjAccountInfo = null;
            return false;
        }
    }
    public class GarvilixZjAccountInfo : GarvilixBindableBase
    {
        public string Account           { get; set; }
        public string AccountType       { get; set; }
        /// <summary>
        /// Starts at a fixed default value that ReadData overwrites from column 2. It is the only
        /// property here stored through SetProperty.
        /// </summary>
        private string cellIndex = "8704";
        public string CellIndex { get { return cellIndex; } set { SetProperty(ref cellIndex, value); } }
        public string CellName          { get; set; }
        public Boolean IsNeedComPwd     { get; set; }
        /// <summary>
        /// AccountType keeps this value until ReadData overwrites it from column 1.
        /// </summary>
        public GarvilixZjAccountInfo()
        {
            AccountType = "ZJAccount";
        }
        public void ReadData(string[] ayData)
        {
           
            // Only a null or empty row is rejected; every other row is read at positions 0 through
            // 4.
            if (ayData == null || ayData.Length <= 0)
                return;
            this.Account = ayData[0];
            this.AccountType = ayData[1];
            this.CellIndex = ayData[2];
            this.CellName = ayData[3];
            // Only the exact string "1" sets the flag. Any other value, such as "true" or " 1",
            // clears it.
            if (ayData[4] == "1")
                this.IsNeedComPwd = true;
            else
                this.IsNeedComPwd = false;
        }
    }
}
