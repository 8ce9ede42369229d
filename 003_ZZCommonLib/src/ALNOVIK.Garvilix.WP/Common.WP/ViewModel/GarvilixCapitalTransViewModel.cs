/*
 * Holds the bindable state of a form: title texts, label texts, entered amount and password
 * strings, four visibility flags, and five pick lists, each paired with an integer selected index.
 * Each Read method takes a list of strings, wraps every string in a GarvilixCapitalTransItemData
 * and replaces the contents of one list in place. It then points that list's index at its first
 * entry. The Read methods never assign the collection properties, so anything holding a reference
 * to a list keeps the same collection object across reloads. Every property stores its value
 * through the base class's SetProperty.
 */
using ALNOVIK.Garvilix.Common.UserControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI;
using Windows.UI.Xaml.Media;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixCapitalTransData : GarvilixBindableBase
    {
        public GarvilixCapitalTransData()
        {
        }
        private string title = string.Empty;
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
        /// <summary>
        /// Filled only by ReadCurrencyData, which replaces the contents of this collection without
        /// replacing the collection itself.
        /// </summary>
        private ObservableCollection<GarvilixCapitalTransItemData> currencyItems = new ObservableCollection<Common.ViewModel.GarvilixCapitalTransItemData>();
        public ObservableCollection<GarvilixCapitalTransItemData> CurrencyItems
        {
            get 
            {
                return currencyItems; 
            } 
            set 
            {
                SetProperty(ref currencyItems, value);
            }
        }
        /// <summary>
        /// Starts at -1. ReadCurrencyData sets it to 0, and nothing else in this class gives it any
        /// other value.
        /// </summary>
        private int currencySelectIndex = -1;
        public int CurrencySelectIndex
        {
            get
            {
                return currencySelectIndex;
            }
            set
            {
                SetProperty(ref currencySelectIndex, value);
               
            }
        }
     
        /// <summary>
        /// Filled by ReadBankData. Its index is BankSelectIndex, which starts at -1 and is set to 0
        /// there.
        /// </summary>
        private ObservableCollection<GarvilixCapitalTransItemData> bankItems = new ObservableCollection<Common.ViewModel.GarvilixCapitalTransItemData>();
        public ObservableCollection<GarvilixCapitalTransItemData> BankItems
        {
            get 
            {
                return bankItems;
            } 
            set 
            {
                SetProperty(ref bankItems, value);
            } 
        }
        private int bankSelectIndex = -1;
        public int BankSelectIndex
        {
            get
            {
                return bankSelectIndex;
            }
            set
            {
                SetProperty(ref bankSelectIndex, value);
            }
        }
        private string account = string.Empty;
        public string Account
        {
            get
            {
                return account;
            }
            set
            {
                SetProperty(ref account, value);
            }
        }
        /// <summary>
        /// Filled by ReadAccountData. Its index is AccountSelectIndex, which starts at -1 and is
        /// set to 0 when the input list has entries.
        /// </summary>
        private ObservableCollection<GarvilixCapitalTransItemData> accountItems = new ObservableCollection<Common.ViewModel.GarvilixCapitalTransItemData>();
        public ObservableCollection<GarvilixCapitalTransItemData> AccountItems 
        { 
            get 
            {
                return accountItems;
            }
            set 
            { 
                SetProperty(ref accountItems, value);
            } 
        }
        private int accountSelectIndex = -1;
        public int AccountSelectIndex
        {
            get
            {
                return accountSelectIndex;
            }
            set
            {
                SetProperty(ref accountSelectIndex, value);
            }
        }
        /// <summary>
        /// Filled by ReadInAccountData, not by ReadAccountData. Its index is
        /// AccountTracSelectIndex.
        /// </summary>
        private ObservableCollection<GarvilixCapitalTransItemData> accountTracItems = new ObservableCollection<Common.ViewModel.GarvilixCapitalTransItemData>();
        public ObservableCollection<GarvilixCapitalTransItemData> AccountTracItems
        {
            get 
            { 
                return accountTracItems; 
            } 
            set 
            {
                SetProperty(ref accountTracItems, value);
            } 
        }
        private int accountTracSelectIndex = -1;
        public int AccountTracSelectIndex
        {
            get
            {
                return accountTracSelectIndex;
            }
            set
            {
                SetProperty(ref accountTracSelectIndex, value);
            }
        }
        /// <summary>
        /// Filled by ReadInBankData, not by ReadBankData. Its index is BankTracSelectIndex.
        /// </summary>
        private ObservableCollection<GarvilixCapitalTransItemData> bankTracItems = new ObservableCollection<Common.ViewModel.GarvilixCapitalTransItemData>();
        public ObservableCollection<GarvilixCapitalTransItemData> BankTracItems
        {
            get 
            { 
                return bankTracItems; 
            } 
            set 
            { 
                SetProperty(ref bankTracItems, value); 
            } 
        }
        private int bankTracSelectIndex = -1;
        public int BankTracSelectIndex
        {
            get
            {
                return bankTracSelectIndex;
            }
            set
            {
                SetProperty(ref bankTracSelectIndex, value);
            }
        }
        private string moneyAmount = string.Empty;
        public string MoneyAmount
        {
            get
            {
                return moneyAmount;
            }
            set
            {
                SetProperty(ref moneyAmount, value);
            }
        }
        private string passWord = string.Empty;
        public string PassWord
        {
            get
            {
                return passWord;
            }
            set
            {
                SetProperty(ref passWord, value);
            }
        }

        /// <summary>
        /// Unlike the other indexes, no method in this class sets this one, and no list here is
        /// paired with it.
        /// </summary>
        private int inAccountSelectIndex = -1;
        public int InAccountSelectIndex
        {
            get
            {
                return inAccountSelectIndex;
            }
            set
            {
                SetProperty(ref inAccountSelectIndex, value);
            }
        }
        private string totalMoneyAmount = string.Empty;
        public string TotalMoneyAmount
        {
            get
            {
                return totalMoneyAmount;
            }
            set
            {
                SetProperty(ref totalMoneyAmount, value);
            }
        }
        private string bankTypeTextBlock = string.Empty;
        public string BankTypeTextBlock
        {
            get 
            {
                return bankTypeTextBlock; 
            } 
            set 
            {
                SetProperty(ref bankTypeTextBlock, value); 
            } 
        }
        private string accountTypeTextBlock = string.Empty;
        public string AccountTypeTextBlock
        {
            get 
            { 
                return accountTypeTextBlock; 
            } 
            set 
            { 
                SetProperty(ref accountTypeTextBlock, value); 
            } 
        }
        private string pwdTextBlock = string.Empty;
        public string PwdTextBlock
        {
            get 
            {
                return pwdTextBlock; 
            }
            set 
            {
                SetProperty(ref pwdTextBlock, value); 
            }
        }
        private string pwdTextBlockFund = string.Empty;
        public string PwdTextBlockFund
        {
            get 
            { 
                return pwdTextBlockFund;
            } 
            set 
            { 
                SetProperty(ref pwdTextBlockFund, value); 
            } 
        }

        private string currentcyTextBlock = string.Empty;
        public string CurrentcyTextBlock
        {
            get 
            {
                return currentcyTextBlock; 
            } 
            set 
            {
                SetProperty(ref currentcyTextBlock, value);
            } 
        }

        /// <summary>
        /// All four Visibility properties in this class start as Collapsed and are changed only
        /// through their setters.
        /// </summary>
        private Windows.UI.Xaml.Visibility isCapitalTrac = Windows.UI.Xaml.Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility IsCapitalTrac
        {
            get
            {
                return isCapitalTrac;
            }
            set
            {
                SetProperty(ref isCapitalTrac, value);
            }
        }
        /// <summary>
        /// The public name IsShowPassWordBank is backed by the field isShowPassWord.
        /// </summary>
        private Windows.UI.Xaml.Visibility isShowPassWord = Windows.UI.Xaml.Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility IsShowPassWordBank
        {
            get
            {
                return isShowPassWord;
            }
            set
            {
                SetProperty(ref isShowPassWord, value);
            }
        }
        private Windows.UI.Xaml.Visibility isShowPassWordFund = Windows.UI.Xaml.Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility IsShowPassWordFund
        {
            get
            {
                return isShowPassWordFund;
            }
            set
            {
                SetProperty(ref isShowPassWordFund, value);
            }
        }
        private Windows.UI.Xaml.Visibility isShowMoneyAmount = Windows.UI.Xaml.Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility IsShowMoneyAmount
        {
            get
            {
                return isShowMoneyAmount;
            }
            set
            {
                SetProperty(ref isShowMoneyAmount, value);
            }
        }

        /// <summary>
        /// Replaces CurrencyItems by first appending the new entries after the old ones and then
        /// removing the old ones from the front, so the collection never passes through an empty
        /// state mid-reload. Example: with 2 old items and input ["A","B","C"], the list grows to 5
        /// items, the index is set to 0, and two removals at position 0 leave A, B, C with index 0
        /// on A.
        /// </summary>
        public void ReadCurrencyData(List<String> pData)
        {
            // A null list leaves the items and the selected index exactly as they were.
            if (pData == null)
            {
                return;
            }
            // The old count must be taken before appending, because after the append the old items
            // occupy positions 0 to vCount-1 and the removal loop relies on that.
            int vCount = CurrencyItems.Count;
            if (pData != null)
            {
                GarvilixCapitalTransItemData oItemData;
                for (int i = 0; i < pData.Count; i++)
                {
                    oItemData = new GarvilixCapitalTransItemData();
                    oItemData.ItemValue = pData[i];
                    CurrencyItems.Add(oItemData);
                }
            }
            // This test counts the old items too, since they have not been removed yet. With an
            // empty input and 3 old items, the index becomes 0 and then all 3 are removed, leaving
            // an empty list with index 0.
            if (CurrencyItems.Count > 0)
            {
                CurrencySelectIndex = 0;
            }
            // Removing at position 0 exactly vCount times drops only the items that existed before
            // this call and keeps every newly added one.
            if (vCount > 0)
            {
                for (int i = 0; i < vCount; i++)
                {
                    CurrencyItems.RemoveAt(0);
                }
                
            }

        }
        /// <summary>
        /// Same append-then-trim replacement as ReadCurrencyData, applied to BankItems and
        /// BankSelectIndex. It also sets the index to 0 whenever old items exist, even when the
        /// input is empty.
        /// </summary>
        public void ReadBankData(List<String> pData)
        {
            if (pData == null)
            {
                return;
            }
            int vCount = BankItems.Count;
            if (pData != null)
            {
                GarvilixCapitalTransItemData oItemData;
                for (int i = 0; i < pData.Count; i++)
                {
                    oItemData = new GarvilixCapitalTransItemData();
                    oItemData.ItemValue = pData[i];
                    BankItems.Add(oItemData);
                }
            }
            if (BankItems.Count > 0)
            {
                BankSelectIndex = 0;
            }

            if (vCount > 0)
            {
                for (int i = 0; i < vCount; i++)
                {
                    BankItems.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Same append-then-trim replacement, applied to BankTracItems and BankTracSelectIndex.
        /// </summary>
        public void ReadInBankData(List<String> pData)
        {
            if (pData == null)
            {
                return;
            }
            int vCount = BankTracItems.Count;
            if (pData != null)
            {
                for (int i = 0; i < pData.Count; i++)
                {
                    GarvilixCapitalTransItemData oItemData = new GarvilixCapitalTransItemData();
                    oItemData.ItemValue = pData[i];
                    BankTracItems.Add(oItemData);
                }
            }
            if (BankTracItems.Count > 0)
            {
                BankTracSelectIndex = 0;
            }
            if (vCount > 0)
            {
                for (int i = 0; i < vCount; i++)
                {
                    BankTracItems.RemoveAt(0);
                }
            }
        }
      

        /// <summary>
        /// Same append-then-trim replacement, applied to AccountItems and AccountSelectIndex.
        /// </summary>
        public void ReadAccountData(List<String> pData)
        {
            if (pData == null)
            {
                return;
            }
            int vCount = AccountItems.Count;
            if (pData != null)
            {
                GarvilixCapitalTransItemData oItemData;
                for (int i = 0; i < pData.Count; i++)
                {
                    oItemData = new GarvilixCapitalTransItemData();
                    oItemData.ItemValue = pData[i];
                    AccountItems.Add(oItemData);
                }
            }
            // Unlike the currency and bank methods, this tests the input count. An empty input
            // therefore removes all old items but leaves AccountSelectIndex at whatever value it
            // had.
            if (pData.Count > 0)
            {
                AccountSelectIndex = 0;
            }
            if (vCount > 0)
            {
                for (int i = 0; i < vCount; i++)
                {
                    AccountItems.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Same append-then-trim replacement, applied to AccountTracItems and
        /// AccountTracSelectIndex. The index is set only when the input has entries.
        /// </summary>
        public void ReadInAccountData(List<String> pData)
        {
            if (pData == null)
            {
                return;
            }
            int vCount = AccountTracItems.Count;
            if (pData != null)
            {
                GarvilixCapitalTransItemData oItemData;
                for (int i = 0; i < pData.Count; i++)
                {
                    oItemData = new GarvilixCapitalTransItemData();
                    oItemData.ItemValue = pData[i];
                    AccountTracItems.Add(oItemData);
                }
            }
            if (pData.Count > 0)
            {
                AccountTracSelectIndex = 0;
            }
            // There is no vCount > 0 guard here; with vCount at 0 the loop simply runs zero times,
            // so the result matches the other methods.
            for (int i = 0; i < vCount; i++)
            {
                AccountTracItems.RemoveAt(0);
            }
        }
    }
    /// <summary>
    /// One wrapper object is created per input string, holding that string in ItemValue.
    /// </summary>
    public class GarvilixCapitalTransItemData : GarvilixBindableBase
    {
        public GarvilixCapitalTransItemData()
        {
        }
        private string itemValue = string.Empty;
        public string ItemValue
        {
            get
            {
                return itemValue;
            }
            set
            {
                SetProperty(ref itemValue, value);

            }
        }

    }
}
