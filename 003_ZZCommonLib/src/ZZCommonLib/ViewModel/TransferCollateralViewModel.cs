/*
 * Backs a form that transfers between an ordinary side and a credit side. TransferCollateralItem
 * starts with two transfer directions and fills its state from parsed trading replies. ReadData
 * fills the ordinary accounts, ReadDataEx fills the credit accounts and the stock name, and
 * ReadDataBankVol fills the credit-side volume. SetBankVolume then picks the volume for the chosen
 * direction, and CheckTrade validates code, direction, both accounts and volume, in that order.
 * Volumes are kept as whole-number strings through SetVolumeValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;
using System.Collections.ObjectModel;
using ALNOVIK.Garvilix.Common.AppData;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Declares no data; it has only an empty constructor.
    /// </summary>
    class TransferCollateralSampleData
    {
        public TransferCollateralSampleData()
        {

        }
    }

    /// <summary>
    /// One transfer direction: a display name, plus the numeric ID that SetBankVolume and
    /// CheckCurrentTransferType compare against.
    /// </summary>
    public class TransferType : GarvilixBindableBase
    {
        /// <summary>
        /// Init assigns these same numbers as plain ints rather than through this enum.
        /// </summary>
        public enum TransferTypeEnum
        {
            Normal = 1,         //信用->普通
            Franchise = 0,      //普通->信用
        }

        private string transferTypeName = string.Empty;
        public string TransferTypeName
        {
            get { return transferTypeName; }
            set
            {
                SetProperty(ref transferTypeName, value);
            }
        }

        private int transferTypeID = 0;
        public int TransferTypeID
        {
            get { return transferTypeID; }
            set
            {
                SetProperty(ref transferTypeID, value);
            }
        }
    }

    public class TransferCollateralItem : GarvilixBindableBase
    {
        private ObservableCollection<TransferType> transferTypeItems = new ObservableCollection<TransferType>();
        public ObservableCollection<TransferType> TransferTypeItems
        {
            get { return transferTypeItems; }
            set
            {
                SetProperty(ref transferTypeItems, value);
            }

        }

        /// <summary>
        /// -1 until Init, called from the constructor, selects index 0.
        /// </summary>
        private int transferTypeIndex = -1;
        public int TransferTypeIndex
        {
            get { return transferTypeIndex; }
            set
            {
                SetProperty(ref transferTypeIndex, value);
            }
        }

        /// <summary>
        /// Ordinary-side accounts filled by ReadData; CheckTrade requires the one at AccountIndex
        /// to have a non-blank Account.
        /// </summary>
        private ObservableCollection<GarvilixGdAccountInfo> accountItems = new ObservableCollection<GarvilixGdAccountInfo>();
        public ObservableCollection<GarvilixGdAccountInfo> AccountItems
        {
            get { return accountItems; }
            set
            {
                SetProperty(ref accountItems, value);
            }

        }

        private int accountIndex = -1;
        public int AccountIndex
        {
            get { return accountIndex; }
            set
            {
                SetProperty(ref accountIndex, value);
            }
        }

        /// <summary>
        /// Credit-side accounts filled by ReadDataEx and checked separately in CheckTrade against
        /// AccountIndexEx.
        /// </summary>
        private ObservableCollection<GarvilixGdAccountInfo> accountItemsEx = new ObservableCollection<GarvilixGdAccountInfo>();
        public ObservableCollection<GarvilixGdAccountInfo> AccountItemsEx
        {
            get { return accountItemsEx; }
            set
            {
                SetProperty(ref accountItemsEx, value);
            }

        }

        private int accountIndexEx = -1;
        public int AccountIndexEx
        {
            get { return accountIndexEx; }
            set
            {
                SetProperty(ref accountIndexEx, value);
            }
        }

        private string stockName = string.Empty;
        public string StockName
        {
            get { return stockName; }
            set
            {
                SetProperty(ref stockName, value);
            }

        }

        private string stockNameColor = GarvilixColors._garvilixFFYellowColor.ToString();
        public string StockNameColor
        {
            get { return stockNameColor; }
            set
            {
                SetProperty(ref stockNameColor, value);
            }
        }

        private string stockCode = string.Empty;
        public string StockCode
        {
            get { return stockCode; }
            set
            {
                SetProperty(ref stockCode, value);
            }

        }

        /// <summary>
        /// The volume CheckTrade validates; within this class only SetBankVolume writes it.
        /// </summary>
        private string bankVolume = string.Empty;
        public string BankVolume
        {
            get { return bankVolume; }
            set
            {
                SetProperty(ref bankVolume, value);
            }
        }
        /// <summary>
        /// Set by ReadData, but only when ordinary-&gt;credit (ID 0) is the selected direction.
        /// </summary>
        private string normalBankVolume = string.Empty;
        public string NormalBankVolume
        {
            get { return normalBankVolume; }
            set
            {
                SetProperty(ref normalBankVolume, value);
            }
        }

        /// <summary>
        /// Set by ReadDataBankVol when credit-&gt;ordinary (ID 1) is selected; SetBankVolume copies
        /// it into BankVolume.
        /// </summary>
        private string creditBankVolume = string.Empty;
        public string CreditBankVolume
        {
            get { return creditBankVolume; }
            set
            {
                SetProperty(ref creditBankVolume, value);
            }
        }

        private string tradeVol = string.Empty;
        public string TradeVol
        {
            get { return tradeVol; }
            set
            {
                SetProperty(ref tradeVol, value);
            }
        }

        public TransferCollateralItem()
        {
            Init();
        }

        /// <summary>
        /// Clears first, so repeated calls leave exactly two entries: ordinary-&gt;credit at index
        /// 0 and credit-&gt;ordinary at index 1, with index 0 selected.
        /// </summary>
        public void Init()
        {
            TransferTypeItems.Clear();
            TransferType info = new TransferType();
            info.TransferTypeName = "普通->信用";
            info.TransferTypeID = 0;
            TransferTypeItems.Add(info);

            info = new TransferType();
            info.TransferTypeName = "信用->普通";
            info.TransferTypeID = 1;
            TransferTypeItems.Add(info);
            TransferTypeIndex = 0;
        }



        /// <summary>
        /// Replaces AccountItems only when the reply has a grid with at least one row; that first
        /// row is treated as a header and dropped. Rows shorter than GarvilixGdAccountInfo.ColCount
        /// are skipped, and columns 0, 1 and 2 become account, type and volume.
        /// </summary>
        public void ReadData(GarvilixJYAnaParseData pParseData)
        {
            if (pParseData == null)
            {
                return;
            }
           
            List<string[]> ColList = pParseData.GetGridValue();
            if (ColList == null || ColList.Count <1)
            {
                return;
            }
            AccountItems.Clear();
            ColList.RemoveAt(0);
            for(int i=0;i< ColList.Count;++i)
            {
                string[] strArr = ColList[i];
                if (strArr != null && strArr.Length >= GarvilixGdAccountInfo.ColCount)
                {
                    GarvilixGdAccountInfo gdItem = new GarvilixGdAccountInfo();
                    gdItem.Account = strArr[0];
                    gdItem.AccountType = strArr[1];
                    gdItem.Vol = strArr[2];
                    AccountItems.Add(gdItem);
                }
            }
            
            // With no usable rows the list stays empty and AccountIndex keeps its previous value.
            if (AccountItems.Count > 0)
            {
                AccountIndex = 0;
            }
            // The ordinary volume is captured only under direction 0; for example, a first account
            // with Vol '1500.00' sets NormalBankVolume to '1500'.
            if (CheckCurrentTransferType(0) && AccountItems.Count > 0)
            {
                NormalBankVolume = SetVolumeValue(AccountItems[AccountIndex].Vol);
            }
        }

        /// <summary>
        /// Same row rules as ReadData but fills AccountItemsEx. StockName is taken from the 'title'
        /// entry before the grid is checked, so it updates even when there are no rows.
        /// </summary>
        public void ReadDataEx(GarvilixJYAnaParseData pParseData)
        {
            if (pParseData == null)
            {
                return;
            }
            StockName = pParseData.m_pValueMap["title"];
            
            List<string[]> ColList = pParseData.GetGridValue();
            if (ColList == null || ColList.Count < 1)
            {
                return;
            }
            AccountItemsEx.Clear();
            ColList.RemoveAt(0);
            for (int i = 0; i < ColList.Count; ++i)
            {
                string[] strArr = ColList[i];
                if (strArr != null && strArr.Length >= GarvilixGdAccountInfo.ColCount)
                {
                    GarvilixGdAccountInfo gdItem = new GarvilixGdAccountInfo();
                    gdItem.Account = strArr[0];
                    gdItem.AccountType = strArr[1];
                    gdItem.Vol = strArr[2];
                    AccountItemsEx.Add(gdItem);
                }
            }

            if (AccountItemsEx.Count > 0)
            {
                AccountIndexEx = 0;
            }
        }

        /// <summary>
        /// Does nothing unless credit-&gt;ordinary (ID 1) is selected. It needs a header row plus
        /// at least one data row. The 'strKey' map value names the column, defaults to -1 when it
        /// is not a number, and is bounded by the header's length. For example, strKey '4' with a
        /// 6-column header reads column 4 of the first data row, cut to a whole number.
        /// </summary>
        public void ReadDataBankVol(GarvilixJYAnaParseData pParseData)
        {
            if (pParseData == null)
            {
                return;
            }
            if (CheckCurrentTransferType(1))
            {
                List<string[]> ColList = pParseData.GetGridValue();
                if (ColList == null || ColList.Count < 2)
                {
                    return;
                }
                int nIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey("strKey"), -1);
                
                if (nIndex < 0 || nIndex >= ColList[0].Length)
                {
                    return;
                }
                ColList.RemoveAt(0);
                CreditBankVolume = SetVolumeValue(ColList[0][nIndex]);
            }
        }

        /// <summary>
        /// True only when the selected direction exists and its ID equals nTypeID; an empty list,
        /// or an index at or past Count, gives false.
        /// </summary>
        public bool CheckCurrentTransferType(int nTypeID)
        {
            if (TransferTypeItems == null || TransferTypeItems.Count < 1 || TransferTypeItems.Count <= TransferTypeIndex)
            {
                return false;
            }
            if (nTypeID != TransferTypeItems[TransferTypeIndex].TransferTypeID)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns null or empty into '0' and cuts everything from the first '.' unless the dot is
        /// the first character. So '200.75' becomes '200', '.5' stays '.5', and '300' is unchanged;
        /// there is no rounding.
        /// </summary>
        private string SetVolumeValue(string oldValue)
        {
            try
            {
                if (string.IsNullOrEmpty(oldValue))
                {
                    return "0";
                }
                int dotIndex = oldValue.IndexOf(".");
                if (dotIndex > 0)
                    oldValue = oldValue.Substring(0, dotIndex);
            }
            catch
            {
            }
            return oldValue;
        }

        /// <summary>
        /// Chooses BankVolume by the selected direction. ID 0 uses the selected ordinary account's
        /// volume, or '0' when that selection is not valid. ID 1 copies CreditBankVolume only while
        /// AccountIndex is 0; otherwise BankVolume keeps its old value. A direction index past the
        /// list sets '0', and any exception is swallowed.
        /// </summary>
        public void SetBankVolume()
        {
            try
            {
                if (TransferTypeItems == null || TransferTypeItems.Count < 1 || this.TransferTypeIndex >= TransferTypeItems.Count)
                {
                    BankVolume = SetVolumeValue(null);
                    return;
                }
                switch (TransferTypeItems[TransferTypeIndex].TransferTypeID)
                {
                    case 0:
                        {
                            if (AccountItems == null || AccountItems.Count < 1 || this.AccountIndex >= AccountItems.Count)
                            {
                                BankVolume = SetVolumeValue(null);
                                return;
                            }
                            BankVolume = SetVolumeValue(AccountItems[AccountIndex].Vol);
                        }
                        break;
                    case 1:
                        {
                            if (this.AccountIndex == 0)
                            {
                                BankVolume = SetVolumeValue(CreditBankVolume);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the checks in order, shows a toast for the first failure and returns false; true
        /// means every check passed. The stock code must be at least six characters after trimming,
        /// and BankVolume must pass CheckIsNumber and convert to an integer above 0. Nothing is
        /// awaited, so the returned task is already complete.
        /// </summary>
        public async Task<bool> CheckTrade()
        {
            SelberelToastMessageDialog rDialog = null;
            if (string.IsNullOrWhiteSpace(StockCode) || StockCode.Trim().Length < 6)
            {
                rDialog = new SelberelToastMessageDialog();
                rDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.StockCodeWrong);
                return false;
            }
            if (TransferTypeItems == null || TransferTypeItems.Count < 1 || this.TransferTypeIndex >= TransferTypeItems.Count)
            {
                rDialog = new SelberelToastMessageDialog();
                rDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedTransferType);
                return false;
            }
            if (AccountItems == null || AccountItems.Count < 1 || this.AccountIndex >= AccountItems.Count || string.IsNullOrWhiteSpace(AccountItems[AccountIndex].Account))
            {
                rDialog = new SelberelToastMessageDialog();
                rDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedNormalAccountType);
                return false;
            }
            if (AccountItemsEx == null || AccountItemsEx.Count < 1 || this.AccountIndexEx >= AccountItemsEx.Count || string.IsNullOrWhiteSpace(AccountItemsEx[AccountIndexEx].Account))
            {
                rDialog = new SelberelToastMessageDialog();
                rDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedCraditAccountType);
                return false;
            }
            if (!GarvilixCompare.CheckIsNumber(BankVolume, true) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToInt32(BankVolume), 0))
            {
                rDialog = new SelberelToastMessageDialog();
                rDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.TradeVolWrong);
                return false;
            }
            return true;
        }
    }
}
