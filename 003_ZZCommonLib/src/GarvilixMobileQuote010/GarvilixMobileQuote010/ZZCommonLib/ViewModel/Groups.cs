/*
 * Holds the app's home-screen groups of items. It loads them once from an INI file and fills a
 * watch-list group from real-time quote pushes. ReadNineCell reads a pipe-separated list of group
 * names from the CommGroups section. For each name it builds a Group from that name's CommGroups
 * entry and one Item per value in the section of the same name, then marks the collection loaded.
 * OnRTShow runs on the UI thread through m_pDispatcher, sizes group "1502" to the number of quote
 * rows with GetUserStockGroup, and writes name, code, price, change ratio, swing and their colors
 * into each row's item. Team and Teams are simple holders for a group list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Core;

using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Because this extends ObservableCollection, adding groups raises the collection's change
    /// events for any bound view.
    /// </summary>
    public class Groups : ObservableCollection<Group>, IShow
    {
        /// <summary>
        /// IsInit starts false whatever bInit is, so the first ReadNineCell call on a new instance
        /// loads the file.
        /// </summary>
        public Groups(bool bInit = true)
        {
            IsInit = false;

        }

        public ObservableCollection<Group> GetGroups(string uniqueId)
        {
            // Only the literal "AllGroups" is accepted; any other id throws ArgumentException, and
            // a null id throws from the Equals call. The collection itself is returned, not a
            // copy.
            if (!uniqueId.Equals("AllGroups")) throw new System.ArgumentException("Only 'AllGroups' is supported as a collection of groups");
            return this;
        }

        public Group GetGroup(string uniqueId)
        {
            // Returns a group only when exactly one UniqueId matches; no match and duplicate ids
            // both give null. Count() and First() each enumerate the query.
            var matches = this.Where((group) => group.UniqueId.Equals(uniqueId));
            if (matches.Count() == 1) return matches.First();
            return null;
        }

        public Group GetGroup(int index)
        {
            // Plain indexer access: an index below zero, or at or past Count, throws
            // ArgumentOutOfRangeException.
            return this[index];
        }

        /// <summary>
        /// Returns the group whose id is userStockAction with at least listCount items, padding it
        /// with placeholder items built from fixed values and the group's Index. The item count is
        /// never lowered.
        /// </summary>
        public Group GetUserStockGroup(string userStockAction,int listCount)
        {
            Group pGroup = GetGroup(userStockAction);
            if (pGroup == null)
            {
                 // A missing group is created here but not added to this collection, so the caller
                 // gets a detached group padded up from zero items.
                 pGroup = new Group();
            }
            if ( pGroup.Items.Count == listCount)
            {
                return pGroup;
            }
            if (pGroup.Items.Count > listCount)
            {
                // Surplus items are not removed; the last n entries are replaced with placeholders
                // instead. With 5 items and listCount 3, n is 2, indexes 4 and 3 are overwritten,
                // and Count stays at 5.
                int n = pGroup.Items.Count - listCount;
                for (int i = 0; i < n; i++)
                {
                    Item item = new Item("1521", "", 2, "/GarvilixData/Images/Details/AddStockBackground.png", 3, pGroup.Index);
                    pGroup.Items[pGroup.Items.Count - i - 1] = item;
                }
            }
            else if (pGroup.Items.Count < listCount)
            {
                // Appends placeholders until Count reaches listCount; 2 items and listCount 5 adds
                // 3 items, at indexes 2, 3 and 4.
                for (int i = pGroup.Items.Count; i < listCount; i++)
                {
                    Item item = new Item("1521", "", 2, "/GarvilixData/Images/Details/AddStockBackground.png", 3, pGroup.Index);

                    pGroup.Items.Add(item);
                }
            }

            return pGroup;
        }

        public static async Task ReadNineCell(Groups pGroups)
        {
            try
            {
                // Once a load has finished, later calls return at once, so groups are not added
                // twice.
                if (pGroups.IsInit == true) return;

                TelbeDorIniFile telbeDorIniFile = new TelbeDorIniFile();
                await telbeDorIniFile.OpenAppFileAsync("/GarvilixData/IniFile/NineCellList.ini");
                await telbeDorIniFile.ReadAllFileAsync();
                // Split keeps empty entries, so a list ending in '|' (like the literal passed
                // here) gives an empty string as the last name, and that name also goes through
                // the loop below.
                String str = await telbeDorIniFile.GetString("CommGroups", "IndexList", "功能列表|自选股|最新资讯|委托交易|", true);
                String[] tempGrups = str.Split('|');

                Dictionary<String, String> tempItem = null;
                List<String> tempKeys = null;

                String tempGroup = null;
                Group tempZGroup = null;
                Item tempZItem = null;

                String[] tempItems = null;
                foreach (var s in tempGrups)
                {
                    tempGroup = s;
                    tempItem = new Dictionary<String, String>();
                    tempKeys = new List<String>();
                    // Fills tempKeys and tempItem for the section named after the group, passing
                    // ';' as the separator argument. A fresh dictionary for each group keeps one
                    // group's items out of the next.
                    telbeDorIniFile.ReadDicData(tempGroup, ref tempKeys, ref tempItem, ';');

                    String strGroup = await telbeDorIniFile.GetString("CommGroups", tempGroup, String.Empty, true);
                    // The group's CommGroups entry must split into at least three non-empty '|'
                    // fields: fields 0 and 2 go through StringToInt32 and field 1 is passed as
                    // text. Fewer fields make the indexing throw, which ends the whole load in the
                    // catch below; the groups added so far are kept and IsInit stays false.
                    String[] groupInfo = strGroup.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    tempZGroup = new Group(GarvilixConverter.StringToInt32(groupInfo[0], 2),
                        groupInfo[1], tempGroup, GarvilixConverter.StringToInt32(groupInfo[2], 1));
                    tempZItem = new Item();

                    tempItems = null;
                    // Each value must split into at least eight non-empty '|' fields; fields 4, 5
                    // and 7 go through StringToInt32 and field 6 is not used. Items follow
                    // Dictionary value order, which .NET does not promise to match file order.
                    foreach (var s1 in tempItem.Values)
                    {
                        tempItems = null;
                        tempItems = s1.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                        tempZItem = new Item(tempItems[1], tempItems[0], GarvilixConverter.StringToInt32(tempItems[5], 3),
                            tempItems[2], GarvilixConverter.StringToInt32(tempItems[4], 1), GarvilixConverter.StringToInt32(tempItems[7], 1), tempItems[3]);

                        tempZGroup.Items.Add(tempZItem);
                    }

                    pGroups.Add(tempZGroup);
                }
                // Set only after every listed group has been added.
                pGroups.IsInit = true;
            }
            catch (Exception ex)
            {
                // Any exception from reading or parsing ends the load here. The text is kept only
                // in a local, so the returned task completes without error.
                string s = ex.ToString();
            }
        }

        public List<StockUserInfo> GetUserStock()
        {
            // If no single group has the id "1001", gp is null and the loop throws
            // NullReferenceException.
            var gp = GetGroup("1001");

            var stocks = new List<StockUserInfo>();


            StockUserInfo stockU = null;
            // Builds one entry per item, each with an empty code and name and code type 4353. The
            // items' own contents are not read, so only the count carries over.
            foreach (var tem in gp.Items)
            {
                stockU = new StockUserInfo();
                stockU.m_ciStockCode.m_cCode = "";
                stockU.m_ciStockCode.m_cCodeType = 4353;
                stockU.m_cStockName = "";
                stocks.Add(stockU);
            }
            return (stocks);
        }

        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            // The update is queued on the UI dispatcher and not awaited, so OnRTShow returns
            // before the items change.
            m_pDispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
            	// The push must hold an AnsCashe under key 3333 whose buffer is an AnsReportData;
            	// any other type throws InvalidCastException inside the dispatched callback.
            	AnsReportData pData = (AnsReportData)((AnsCashe)e.RTData[(ushort)3333]).oBuffer;
            	// Grows group "1502" to at least m_nSize items first, so Items[i] below is in
            	// range for every row.
            	Group pGroup = GetUserStockGroup("1502", pData.m_nSize);
            	for (int i = 0; i < pData.m_nSize; i++)
            	{
            		CommRealTimeDataSimple commRT = pData.m_pSimpleData[i];
            		HSRealTimeSimple pRT = commRT.m_RealTimeSimple;
            		int nPriceUtit = 1000;
            		int nPriceUtit1 = 1000;
            		int nDot = 2;
            		int nDot1 = 2;
            		int lPreClose = commRT.m_othData.m_lPreClose;
            		int lPreCloseBK = lPreClose;
            		long lPrice = 0;
            		long lPrice1 = 0;
            		// Price unit and decimal count come from the code type (the decimals also
            		// depend on the previous close). They are saved in the ...1 copies because the
            		// ratio step overwrites nDot and nPriceUtit.
            		nPriceUtit = CZZSystem.GetStockPriceUnit(commRT.m_ciStockCode.m_cCodeType);
            		nDot1 = CZZSystem.GetStockPriceDecimal(commRT.m_ciStockCode.m_cCodeType, commRT.m_othData.m_lPreClose);
            		nPriceUtit1 = nPriceUtit;
            		nDot = nDot1;
            		StockUserInfo pInfo = null;
            		// A row with code type 0 ends the whole callback, not just this row, so later
            		// rows keep their earlier values.
            		if(commRT.m_ciStockCode.m_cCodeType == 0)
            		    return;
            		pInfo = new StockUserInfo();
            		pInfo.m_ciStockCode = commRT.m_ciStockCode;
            		byte[] asc = commRT.m_othData.GetSBytes();
            		// The name is decoded as GBK from at most the first 16 bytes, then replaced by
            		// what GetName returns.
            		pInfo.m_cStockName = GarvilixConverter.BytesToStringForGBK(asc, 0, Math.Min(asc.Length, 16));
            		pInfo.m_cStockName = pInfo.GetName();
            		pInfo.m_lPrevClose = commRT.m_othData.m_lPreClose;
            		pGroup.Items[i].UserStockEx.m_pStockUserInfo = pInfo;
            		pGroup.Items[i].UserStockEx.Name = pInfo.m_cStockName;
            		pGroup.Items[i].UserStockEx.NameColor = GarvilixColors.UserStockNameColor.ToString();
            		pGroup.Items[i].UserStockEx.Code = pInfo.m_ciStockCode.m_cCode;
            		pGroup.Items[i].UserStockEx.CodeColor = GarvilixColors.UserStockCodeColor.ToString();
            		// A price of zero or below shows '-' for price, ratio and swing, all in the
            		// flat color.
            		if (pRT.m_lNewPrice <= 0)
            		{
            			pGroup.Items[i].UserStockEx.NewPrice = "-";
            			pGroup.Items[i].UserStockEx.NewPriceColor = GarvilixColors.UserStockFlatPlateColor.ToString();
            			pGroup.Items[i].UserStockEx.CapRatio = "-";
            			pGroup.Items[i].UserStockEx.CapRatioColor = GarvilixColors.UserStockFlatPlateColor.ToString();
            			pGroup.Items[i].UserStockEx.CapSwing = "-";
            			lPrice1 = pRT.m_lNewPrice - lPreClose;
            			pGroup.Items[i].UserStockEx.CapSwingColor = GarvilixColors.UserStockFlatPlateColor.ToString();
            		}
            		else
            		{
            			int wFormatType = ViewDrawIndexContainer.DRAWTEXT_NO_PLUS | ViewDrawIndexContainer.DRAWTEXT_NO_SUB;
            			// Restores the saved previous close, unit and decimals so each format call
            			// starts from the backed-up values.
            			lPreClose = lPreCloseBK;
            			nDot = nDot1;
            			nPriceUtit = nPriceUtit1;
            			lPrice = pRT.m_lNewPrice;
            			pGroup.Items[i].UserStockEx.NewPrice = CZZSystem.LongToString(lPrice, lPreClose, nPriceUtit, nDot, wFormatType);

            			// The price color follows the sign of new price minus previous close: up
            			// color above, down color below, flat color when equal. The ratio and
            			// swing colors use the same test.
            			lPrice1 = pRT.m_lNewPrice - lPreClose;
            			if (lPrice1 > 0) pGroup.Items[i].UserStockEx.NewPriceColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
            			else if (lPrice1 < 0)
            				pGroup.Items[i].UserStockEx.NewPriceColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
            			else pGroup.Items[i].UserStockEx.NewPriceColor = GarvilixColors.UserStockFlatPlateColor.ToString();

            			wFormatType = ViewDrawIndexContainer.DRAWTEXT_ADD_Percent;


            			// The difference is scaled by 100 so that, set against the previous close,
            			// it reads as a percent. For example, a rise of 500 on a close of 10000
            			// gives 50000, and 50000 / 10000 is 5, shown with a '%' suffix.
            			lPrice = (pRT.m_lNewPrice - lPreClose) * 100;
            			lPreClose = lPreCloseBK;
            			nDot = 1;
            			nPriceUtit = 2;
            			pGroup.Items[i].UserStockEx.CapRatio = CZZSystem.LongToString(lPrice, 0, lPreClose, nPriceUtit, wFormatType) + "%";

            			lPrice1 = pRT.m_lNewPrice - lPreClose;
            			if (lPrice1 > 0) pGroup.Items[i].UserStockEx.CapRatioColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
            			else if (lPrice1 < 0)
            				pGroup.Items[i].UserStockEx.CapRatioColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
            			else pGroup.Items[i].UserStockEx.CapRatioColor = GarvilixColors.UserStockFlatPlateColor.ToString();

            			wFormatType = ViewDrawIndexContainer.nBottomMargin;

            			lPrice = pRT.m_lNewPrice - lPreClose;
            			// lPreClose is zeroed for the swing call, which is why the swing color
            			// test below compares against lPreCloseBK.
            			lPreClose = 0;
            			nDot = nDot1;
            			nPriceUtit = nPriceUtit1;
            			pGroup.Items[i].UserStockEx.CapSwing = CZZSystem.LongToString(lPrice, lPreClose, nPriceUtit, nDot, wFormatType);
            			lPrice1 = pRT.m_lNewPrice - lPreCloseBK;
            			if (lPrice1 > 0) // 震动幅度
            				pGroup.Items[i].UserStockEx.CapSwingColor = GarvilixColorSetData.Instance.CapSwing_Up_Color.ToString();
            			else if (lPrice1 < 0)
            				pGroup.Items[i].UserStockEx.CapSwingColor = GarvilixColorSetData.Instance.CapSwing_Down_Color.ToString();
            			else pGroup.Items[i].UserStockEx.CapSwingColor = GarvilixColors.UserStockFlatPlateColor.ToString();

            		}

            	}
            });
        }

        /// <summary>
        /// Public and not set in this class; it must point at the UI dispatcher before OnRTShow is
        /// called.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher m_pDispatcher;
        /// <summary>
        /// True once ReadNineCell has added every listed group; ReadNineCell checks it before
        /// opening the file.
        /// </summary>
        private bool IsInit;
    }

    /// <summary>
    /// 团队集合的简单存储区。
    /// </summary>
    public class Team
    {
        public Team()
        {
        }

        /// <summary>
        /// The single backing store for both lookups below; neither lookup changes it.
        /// </summary>
        private ObservableCollection<Group> OneGroups;

        /// <summary>
        /// As in Groups.GetGroups, only "AllGroups" is accepted, and the stored collection itself
        /// is returned.
        /// </summary>
        public ObservableCollection<Group> GetGroups(string uniqueId)
        {
            if (!uniqueId.Equals("AllGroups")) throw new System.ArgumentException("Only 'AllGroups' is supported as a collection of groups");
            return OneGroups;
        }

        /// <summary>
        /// 返回 OneGroups 中 UniqueId 唯一匹配的 Group。
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        public Group GetGroup(string uniqueId)
        {
            var matches = OneGroups.Where((group) => group.UniqueId.Equals(uniqueId));
            if (matches.Count() == 1) return matches.First();
            return null;
        }
    }

    /// <summary>
    /// 成员。
    /// </summary>
    public class Teams : ObservableCollection<Team>
    {
        public Teams()
        {
        }
    }
}
