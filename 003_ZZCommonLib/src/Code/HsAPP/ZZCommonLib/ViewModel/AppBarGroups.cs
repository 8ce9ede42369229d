/*
 * Loads app bar groups and their items from the AppBar.ini file into this observable collection,
 * and finds a group by its action number. ReadData must complete before GetAppBarGroup can find
 * anything. ReadData appends without clearing, so a second call adds the groups again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.Net;
using System.Collections.ObjectModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 底部应用栏(AppBar)分组集合
    /// </summary>
    public class AppBarGroups : ObservableCollection<AppBarGroup>
    {
        public async Task ReadData()
        {
            TelbeDorIniFile pTelbeDorIniFile = new TelbeDorIniFile();
            await pTelbeDorIniFile.OpenAppFileAsync("/GarvilixData/IniFile/AppBar.ini");
            await pTelbeDorIniFile.ReadAllFileAsync();
            // The CommGroups/AppBarList value lists group keys separated by '|'. Each key is
            // passed to ReadDicData to collect that group's item entries, and it is also looked up
            // in CommGroups to get the group's own info.
            string strGourpinfo = await pTelbeDorIniFile.GetString("CommGroups", "AppBarList", "", true);
            string[] strGroupList = strGourpinfo.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> dicAppBarItem = null;
            List<string> listKey = null;
            string strInfo = string.Empty;
            string[] strInfoList = null;
            AppBarGroup pAppBarGroup;
            foreach (string strKey in strGroupList)
            {
                dicAppBarItem = new Dictionary<string, string>();
                listKey = new List<string>();
                pTelbeDorIniFile.ReadDicData(strKey, ref listKey, ref dicAppBarItem, ';');
                pAppBarGroup = new AppBarGroup();
                strInfo = await pTelbeDorIniFile.GetString("CommGroups", strKey, string.Empty, true);
                strInfoList = strInfo.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (strInfoList.Length >= 0x1)
                {
                    // The group key, converted to short, becomes ActionNum, and the second '|'
                    // field of the group info becomes the title.
                    pAppBarGroup = new AppBarGroup(GarvilixConverter.StringToShort(strKey), strInfoList[0x1]);
                    string[] strInfoTmp = null;
                    foreach (string value in dicAppBarItem.Values)
                    {
                        strInfoTmp = null;
                        // Each item entry is split on '|' into title, action number, resource key,
                        // type and position. For example, "Buy|101|Key|1|2" becomes item 101
                        // titled Buy with type 1 and position 2. Type and position are converted
                        // with 0 passed as the default.
                        strInfoTmp = value.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
                        AppBarItem pAppbarItem = new AppBarItem(GarvilixConverter.StringToShort(strInfoTmp[0x1]), strInfoTmp[0], strInfoTmp[0x2], GarvilixConverter.StringToInt32(strInfoTmp[0x3], 0x0), GarvilixConverter.StringToInt32(strInfoTmp[0x4], 0x0));
                        pAppBarGroup.Items.Add(pAppbarItem);
                    }
                    this.Add(pAppBarGroup);
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first group whose ActionNum matches, or null when none
        /// does.
        /// </summary>
        public AppBarGroup GetAppBarGroup(short nAction)
        {
            for (int nPos = 0; nPos < this.Count; nPos++)
            {
                if (this[nPos].ActionNum == nAction)
                {
                    return this[nPos];
                }
            }
            return null;
        }
    }
}
