/*
 * Holds a list of stock entries, each a name plus a code and a code type, and offers static
 * helpers that work only on the list passed in. One helper parses a delimited string into the
 * list. One checks whether any code in such a string is already present. One copies the codes
 * alone into a separate code list.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// Adds no fields of its own, so callers use the List members Add, Count and indexing directly.
    /// </summary>
    public class SelberelStockUserInfos : System.Collections.Generic.List<StockUserInfo>
    {
        /// <summary>
        /// Returns null for a null list and an empty code list for an empty one. Each entry's code
        /// is copied into a new CodeInfo through Copy, so the result keeps the entries' order and
        /// count.
        /// </summary>
        public static SelberelCodeInfos GetCodeInfos(SelberelStockUserInfos selberelInfos)
        {
            if (selberelInfos == null)
                return null;

            SelberelCodeInfos codeInfos = new SelberelCodeInfos();
            CodeInfo codeInfo = null;
            foreach(var item in selberelInfos)
            {
                codeInfo = new CodeInfo();
                codeInfo.Copy(item.m_ciStockCode);
                codeInfos.Add(codeInfo);
            }
            return codeInfos;
        }

        /// <summary>
        /// 从数组字符串中读取数据放入结构中：形势：威创股份,000651,1|...|
        /// </summary>
        /// <param name="ayStockInfos"></param>
        /// <param name="strAyValueList"></param>
        /// <param name="sectionSplit"></param>
        /// <param name="itemSplit"></param>
        public static void ReadData(ref SelberelStockUserInfos ayStockInfos, String strAyValueList, Char sectionSplit = '|', Char itemSplit = ',')
        {
            // A null list is replaced by a new one through ref, so the caller receives it. An
            // existing list is appended to, not cleared.
            if (ayStockInfos == null)
                ayStockInfos = new SelberelStockUserInfos();

            // Empty sections are dropped, so a trailing separator is harmless:
            // "A,000001,1|B,600000,17|" yields two entries. A null input string throws.
            String[] strStockInfos = strAyValueList.Split(new Char[] { sectionSplit }, StringSplitOptions.RemoveEmptyEntries);
            StockUserInfo userInfo;
            String[] strItems;
            foreach (var strValue in strStockInfos)
            {
                userInfo = new StockUserInfo();
                // Empty fields are dropped too, so "A,,1" gives only two items and reading the
                // third index throws. Each section needs name, code and type in that order, and
                // any fields after the third are ignored.
                strItems = strValue.Split(new Char[] { itemSplit }, StringSplitOptions.RemoveEmptyEntries);

                userInfo.m_cStockName = strItems[0];
                userInfo.m_ciStockCode.m_cCode = strItems[1];
                userInfo.m_ciStockCode.m_cCodeType = GarvilixConverter.StringToUInt16(strItems[2]);

                ayStockInfos.Add(userInfo);
            }
        }

        /// <summary>
        /// 判断是否有数组中所有的股票
        /// </summary>
        /// <param name="ayStockInfos"></param>
        /// <param name="strAyValueList"></param>
        /// <param name="sectionSplit"></param>
        /// <param name="itemSplit"></param>
        /// <returns></returns>
        public static Boolean IsHaveStock(SelberelStockUserInfos ayStockInfos, String strAyValueList, Char sectionSplit = '|', Char itemSplit = ',')
        {
            // Returns false for a null list, an empty list or a string with no sections.
            if (ayStockInfos == null)
                return false;

            String[] astrStocks = strAyValueList.Split(new Char[] { sectionSplit }, StringSplitOptions.RemoveEmptyEntries);
            String[] astrItem;
            foreach (String strStock in astrStocks)
            {
                astrItem = strStock.Split(new Char[] { itemSplit }, StringSplitOptions.RemoveEmptyEntries);
                for(int i= 0 ;i < ayStockInfos.Count;i++)
                {
                    // Only the second field, the code, is compared, and the method returns true at
                    // the first match from any section. Names and code types are ignored, and a
                    // section with fewer than two fields throws.
                    if (ayStockInfos[i].m_ciStockCode.m_cCode == astrItem[1] )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
