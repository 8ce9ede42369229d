/*
 * Keeps an observable list of stock rows and fills it in place from two sources. One is the
 * stock-init answer keyed 3330, which reaches it through OnRTShow and OnRecvData. The other is a
 * packed byte buffer passed to ReadData. Both overwrite existing rows by position and append only
 * past the end, so rows beyond the new data's length remain. Each row's IsUserStock flag is looked
 * up through CGarvilixUserStockMgt with 0 as the first argument. SetUserStock flips that flag on a
 * row already in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Container;


namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class UserStockItems : ObservableCollection<UserStockItem>, IShow
    {
        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            if (!e.RTData.ContainsKey(3330))
            {
                return;
            }
            OnRecvData((AnsStockInitData)((AnsCashe)e.RTData[3330]).oBuffer);
        }
        public void OnRecvData(AnsStockInitData pStockInitData)
        {
            UserStockItem item = null;
            int i = 0;
            foreach (StockInitInfo stockInitInfo in pStockInitData.m_pStockInitData)
            {
                item = new UserStockItem();
                item.Name = stockInitInfo.m_cStockName;
                item.Code = stockInitInfo.m_ciStockCode.m_cCode;
                item.CodeType = stockInitInfo.m_ciStockCode.m_cCodeType;
                item.IsUserStock = CGarvilixUserStockMgt.Instance.IsUserStock(0, item.Code);
                // Position i is reused. An existing row is replaced through SetItem, and a new one
                // is appended only when the list is shorter.
                if (this.Count <= i)
                {
                    Add(item);
                }
                else
                {
                    this.SetItem(i, item);
                }
                i++;
            }
        }
        public void SetUserStock(UserStockItem item)
        {
            if (this.IndexOf(item) < 0)
            {
                return;
            }
            // The stored row's flag is set to the opposite of the flag on the passed item. When
            // both are the same object, this is a simple toggle.
            this[this.IndexOf(item)].IsUserStock = !item.IsUserStock;
        }

        /// <summary>
        /// 数据解析
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBeiginPos"></param>
        public void ReadData(byte[] pData, int nBeiginPos,string stockType,string[] ayDeviceType)
        {
            if (pData == null)
            {
                return;
            }
            UserStockItem item = null;
            int nPos = nBeiginPos;
            int j = 0;
            // Each record takes 22 bytes: a 6-byte code followed by a 16-byte name. The loop
            // really ends when nPos reaches the buffer's end, so a 44-byte buffer read from
            // position 0 yields two rows.
            for (int i = 0; i < pData.Length; i++)
            {
                item = new UserStockItem();
                item.Code = GarvilixConverter.BytesToString(pData, nPos, 6);//代码
                nPos += 6;
                item.Name = GarvilixConverter.BytesToStringUnicode(pData, nPos, 16);//名字
                // The name is split on NUL characters, and the second piece is used when there is
                // more than one.
                string[] ayStockName = item.Name.Split(new string[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                if (ayStockName != null)
                {
                    if (ayStockName.Length > 1)
                    {
                        item.Name = ayStockName[1];
                    }
                    else
                    {
                        item.Name = ayStockName[0];
                    }
                }
                
                nPos += 16;
                //市场
                if(pData.Length > 22)
                {
                    item.CodeType = GarvilixConverter.StringToUInt16(ayDeviceType[j]);
                }
                else
                {
                    item.CodeType = GarvilixConverter.StringToUInt16(stockType);
                }

                item.IsUserStock = CGarvilixUserStockMgt.Instance.IsUserStock(0, item.Code);
                if (this.Count <= i)
                {
                    Add(item);
                }
                else
                {
                    this.SetItem(i, item);
                }
                // j counts the records parsed so far and indexes ayDeviceType.
                j++;

                if (nPos >= pData.Length)
                {
                    break;
                }
            }
        }


    }
}
