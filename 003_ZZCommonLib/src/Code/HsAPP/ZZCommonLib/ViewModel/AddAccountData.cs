/*
 * Holds the three lists shown while adding a securities account: securities, Yyb items and account
 * types, each an observable collection exposed through a change-notifying property.
 * ReadSecurityData fills the securities list from grid rows. ReadYybTypeData fills the Yyb list
 * from grid rows and then rebuilds the account-type list from a pipe-delimited string. The readers
 * clear and refill the existing collection in place, so a view already bound to it updates through
 * the collection's own change events.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using System;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 创建一个AddAccountData类，其中包含证券登录、添加账户等操作时保存的数据的集合。
    /// </summary>
    public class AddAccountData: GarvilixBindableBase
    {
        public AddAccountData()
        {
        }

        private ObservableCollection<SecurityItem> _securityItems = new ObservableCollection<SecurityItem>();
        public ObservableCollection<SecurityItem> SecurityItems
        {
            get { return _securityItems; }
            set { SetProperty(ref _securityItems, value, "SecurityItems"); }
        }
        private ObservableCollection<YybItem> _yybItemItems = new ObservableCollection<YybItem>();
        public ObservableCollection<YybItem> YybItemItems
        {
            get { return _yybItemItems; }
            set { SetProperty(ref _yybItemItems, value, "YybItemItems"); }
        }
        private ObservableCollection<AccountTypeItem> _accountTypeItems = new ObservableCollection<AccountTypeItem>();
        public ObservableCollection<AccountTypeItem> AccountTypeItems
        {
            get { return _accountTypeItems; }
            set { SetProperty(ref _accountTypeItems, value, "AccountTypeItems"); }
        }
        /// <summary>
        /// Does nothing when the grid is null or empty, so the previous securities stay listed;
        /// otherwise each row becomes one SecurityItem, in row order.
        /// </summary>
        public void ReadSecurityData(List<string[]> pGridData)
        {
            if (pGridData != null && pGridData.Count > 0)
            {
                if (_securityItems == null)
                {
                    _securityItems = new ObservableCollection<SecurityItem>();
                }
                else
                {
                    _securityItems.Clear();
                }
                SecurityItem item = null;
                for (int int_i = 0; int_i < pGridData.Count; int_i++)
                {
                    item = new SecurityItem();
                    item.ReadData(pGridData[int_i]);
                    _securityItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Unlike ReadSecurityData, this clears the Yyb list even when there are no rows, and it
        /// then calls ReadTypeData, so the account types are rebuilt on every call.
        /// </summary>
        public void ReadYybTypeData(List<string[]> pGridData, string accountType)
        {
            if (_yybItemItems == null)
            {
                _yybItemItems = new ObservableCollection<YybItem>();
            }
            else
            {
                _yybItemItems.Clear();
            }
            YybItem item = null;
            for (int int_i = 0; int_i < pGridData.Count; int_i++)
            {
                item = new YybItem();
                item.ReadData(pGridData[int_i]);
                _yybItemItems.Add(item);
            }
            ReadTypeData(accountType);
        }

        /// <summary>
        /// 读取账户类型
        /// </summary>
        /// <param name="data">账户类型数据</param>
        private void ReadTypeData(string data)
        {
            // A null string leaves the current account types untouched, while an empty string
            // clears them, because the split yields no entries.
            if (data == null)
            {
                return;
            }
            if (_accountTypeItems == null)
            {
                _accountTypeItems = new ObservableCollection<AccountTypeItem>();
            }
            else
            {
                _accountTypeItems.Clear();
            }
            AccountTypeItem item = null;
            // The string holds id and title pairs separated by '|': "0|A|1|B" yields items (0, A)
            // and (1, B). Empty entries are dropped before pairing, so "0||A" pairs 0 with A, and
            // an unpaired last entry such as the C in "0|A|C" is skipped.
            string[] strTypeList = data.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int nPos = 0; nPos < strTypeList.Length; nPos++)
            {
                if ((nPos + 1) < strTypeList.Length)
                {
                    item = new AccountTypeItem();
                    item.UniqueId = strTypeList[nPos]; nPos++;
                    item.Title = strTypeList[nPos];
                    _accountTypeItems.Add(item);
                }
            }
        }
    }
}
