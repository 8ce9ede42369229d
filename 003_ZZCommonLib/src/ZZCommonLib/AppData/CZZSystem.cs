/*
 * Holds the application's shared settings and session state in one CZZSystem object, reached
 * through the static Instance property, and provides the helpers that load that state from disk
 * and write it back. Init runs once and fills the object in a fixed order: packaged INI files
 * first, then the local XML files for recently viewed stocks and user configuration, then the
 * market menu, message configuration, colours, stock types and app bar groups. Each reader creates
 * a fresh file object, opens it, reads the whole file, and then takes each key with the field's
 * current value as its default, so a missing key keeps the built-in value. The Save and Update
 * methods re-read the same local file, replace only their own keys and save it, which leaves the
 * other keys untouched. The remaining static members turn raw quote values into display text,
 * decimal counts, colours, column widths and F9/F10 page links.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Help.TechTrend;
using System.Collections;
using NotificationsExtensions;
using System.Linq;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.Foundation;
using ALNOVIK.Garvilix.Common.ViewModel;


namespace ALNOVIK.Garvilix.Common.AppData
{
    public class CZZSystem
    {
        #region 函数
        /// <summary>
        /// Runs the whole start-up load once. IsInit is set only after every step has finished, so
        /// a call that throws part way leaves IsInit false and the next call starts again from the
        /// beginning. Two calls that overlap before the first one finishes will both run all the
        /// steps, because the check and the assignment are separate.
        /// </summary>
        public async Task Init()
        {
            if (!IsInit)
            {
                await InitFromIni();
                await InitSystemSet();
                await InitLatestViewStock();
                await InitDataCfg();
                await InitMarket();
                await GarvilixMSConfig.InitAsync();
                GarvilixColorSetData.Init();
                // g_stockTypeEx is static and is created here only if it is still null, so an
                // object that already exists keeps its contents and Init is called on it again.
                if (null == g_stockTypeEx)
                {
                    g_stockTypeEx = new StockTypeEx();
                }
                g_stockTypeEx.Init();
                // m_pAppBarGroups already gets an instance when the field is declared, so this
                // branch matters only if something has since set it to null.
                if (null == m_pAppBarGroups)
                {
                    m_pAppBarGroups = new AppBarGroups();
                }
                await m_pAppBarGroups.ReadData();
                IsInit = true;
            }
        }

        /// <summary>
        /// Reads version and source strings from the INI file shipped inside the app package. Each
        /// GetString call uses the field's current value as its default, so a missing key leaves
        /// the compiled value, for example m_CFrom, unchanged.
        /// </summary>
        public static async Task InitFromIni()
        {
            TelbeDorIniFile obj = new TelbeDorIniFile();
            await obj.OpenAppFileAsync("/GarvilixData/IniFile/GarvilixFrom.ini");
            await obj.ReadAllFileAsync();
            string str = string.Empty;
            str = await obj.GetString("From", "cfrom", CZZSystem.Instance.m_CFrom, true);
            CZZSystem.Instance.m_CFrom = str;
            str = await obj.GetString("From", "fromver", CZZSystem.Instance.m_UpdateVer, true);
            CZZSystem.Instance.m_UpdateVer = str;
            str = await obj.GetString("From", "sysver", CZZSystem.Instance.m_ShowVer, true);
            CZZSystem.Instance.m_ShowVer = str;
            str = await obj.GetString("From", "innerver", CZZSystem.Instance.m_InnerVer, true);
            CZZSystem.Instance.m_InnerVer = str;
        }

        /// <summary>
        /// Loads system switches, the index and default user stock lists, and the splash and list
        /// colours from the packaged SystemSet.ini. Every colour is read with its current value
        /// written as text as the default and parsed back through GarvilixColors.ToColor, so a
        /// missing key writes the existing colour back into the same property.
        /// </summary>
        public static async Task InitSystemSet()
        {
            TelbeDorIniFile obj = new TelbeDorIniFile();
            await obj.OpenAppFileAsync("/GarvilixData/IniFile/SystemSet.ini");
            await obj.ReadAllFileAsync();
            string str = string.Empty;
            // NeedPhoneLogin holds a '|'-separated list of action numbers; IsNeedPhoneLogin later
            // splits this string to decide whether a visitor has to log in.
            str = await obj.GetString("SysSetting", "NeedPhoneLogin", CZZSystem.Instance.m_NeedPhoneActions, true);
            CZZSystem.Instance.m_NeedPhoneActions = str;
            CZZSystem.Instance.m_bShowAD = await obj.GetIntBoolean("SysSetting", "IsShowAD", CZZSystem.Instance.m_bShowAD);
            // Both stock lists use the format name,code,type with entries separated by '|', which
            // is the format GetIndexCodeList and ReadUserStock split apart.
            str = await obj.GetString("StockSetting", "IndexStockList", CZZSystem.Instance.m_ayDanpanStockList, true);
            CZZSystem.Instance.m_ayDanpanStockList = str;
            str = await obj.GetString("StockSetting", "DefaultUserStockList", CZZSystem.Instance.m_ayDefaultUserStockList, true);
            CZZSystem.Instance.m_ayDefaultUserStockList = str;
            //字体颜色
            str = await obj.GetString("SplashColor", "StockNameColor", GarvilixColors.UserStockNameColor.ToString(), true);
            GarvilixColors.UserStockNameColor = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "StockCodeColor", GarvilixColors.UserStockCodeColor.ToString(), true);
            GarvilixColors.UserStockCodeColor = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "CapRatioColor", GarvilixColors.UserStockCapRatioTxtColor.ToString(), true);
            GarvilixColors.UserStockCapRatioTxtColor = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "CapSwingColor", GarvilixColors.UserStockCapSwingTxtColor.ToString(), true);
            GarvilixColors.UserStockCapSwingTxtColor = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "FlatPlateColor", GarvilixColors.UserStockFlatPlateColor.ToString(), true);
            GarvilixColors.UserStockFlatPlateColor = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "UserStockBackground", GarvilixColors.UserStockBackground.ToString(), true);
            GarvilixColors.UserStockBackground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "InfoBackground", GarvilixColors.InfoBackground.ToString(), true);
            GarvilixColors.InfoBackground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "InfoTitleFontground", GarvilixColors.InfoFontground.ToString(), true);
            GarvilixColors.InfoTitleFontground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "InfoFontground", GarvilixColors.InfoFontground.ToString(), true);
            GarvilixColors.InfoFontground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "RealDataBackground", GarvilixColors.RealDataBackground.ToString(), true);
            GarvilixColors.RealDataBackground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "DrawPanelBackground", GarvilixColors.DrawPanelBackground.ToString(), true);
            GarvilixColors.DrawPanelBackground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "ChangeButtonBackground", GarvilixColors.ChangeButtonBackground.ToString(), true);
            GarvilixColors.ChangeButtonBackground = GarvilixColors.ToColor(str);
            str = await obj.GetString("SplashColor", "KLineDragBoderBackground", GarvilixColors.KLineDragBoderBackground.ToString(), true);
            GarvilixColors.KLineDragBoderBackground = GarvilixColors.ToColor(str);
        }

        /// <summary>
        /// Reads the user, account, server, refresh and market-menu settings from GarvilixCfg.xml
        /// in the app's local folder. The Update and Save methods below write this same file, so
        /// the key names and sections here must match theirs exactly. Values that are not strings
        /// are stored as text and converted back with GarvilixConverter.
        /// </summary>
        public static async Task InitDataCfg()
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("GarvilixCfg.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            string str = string.Empty;
            str = await xmlFile.GetFileString("Config", "User", CZZSystem.Instance.m_Code, true);
            CZZSystem.Instance.m_Code = str;
            // m_latestCode is read from the same "User" key as m_Code, so right after start-up
            // both fields hold the last saved user.
            str = await xmlFile.GetFileString("Config", "User", CZZSystem.Instance.m_Code, true);
            CZZSystem.Instance.m_latestCode = str;
            // UserPhonePassWord is read back from the "UserPSW" key that UpdateUserInfo writes.
            str = await xmlFile.GetFileString("Config", "UserPSW", CZZSystem.Instance.UserPhonePassWord, true);
            CZZSystem.Instance.UserPhonePassWord = str;
            str = await xmlFile.GetFileString("Config", "JYAccount", CZZSystem.Instance.m_JyAccount, true);
            CZZSystem.Instance.m_JyAccount = str;
            str = await xmlFile.GetFileString("Config", "RZRQJYAccount", CZZSystem.Instance.m_RZRQJyAccount, true);
            CZZSystem.Instance.m_RZRQJyAccount = str;
            str = await xmlFile.GetFileString("Config", "FutureJYAccount", CZZSystem.Instance.m_FutureJyAccount, true);
            CZZSystem.Instance.m_FutureJyAccount = str;
            str = await xmlFile.GetFileString("ServerSet", "HqIpList", CZZSystem.Instance.m_HqIpList, true);
            CZZSystem.Instance.m_HqIpList = str;
            str = await xmlFile.GetFileString("ServerSet", "JyIpList", CZZSystem.Instance.m_JyIpList, true);
            CZZSystem.Instance.m_JyIpList = str;
            str = await xmlFile.GetFileString("ServerSet", "HqPortList", CZZSystem.Instance.m_HqPortList, true);
            CZZSystem.Instance.m_HqPortList = str;
            str = await xmlFile.GetFileString("ServerSet", "JyPortList", CZZSystem.Instance.m_JyPortList, true);
            CZZSystem.Instance.m_JyPortList = str;
            str = await xmlFile.GetFileString("ServerSet", "CurJyIp", CZZSystem.Instance.m_CurJyIp, true);
            CZZSystem.Instance.m_CurJyIp = str;
            str = await xmlFile.GetFileString("ServerSet", "CurHqIp", CZZSystem.Instance.m_CurHqIp, true);
            CZZSystem.Instance.m_CurHqIp = str;
            str = await xmlFile.GetFileString("ServerSet", "CurJyPort", CZZSystem.Instance.m_CurJyPort, true);
            CZZSystem.Instance.m_CurJyPort = str;
            str = await xmlFile.GetFileString("ServerSet", "CurHqPort", CZZSystem.Instance.m_CurHqPort, true);
            CZZSystem.Instance.m_CurHqPort = str;
            // The boolean is stored as its ToString text and parsed back with StringToBool; the
            // refresh interval below goes through StringToInt32 in the same way.
            str = await xmlFile.GetFileString("ServerSet", "ForcedUseServer", CZZSystem.Instance.m_bForcedUseServer.ToString(), true);
            CZZSystem.Instance.m_bForcedUseServer = ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToBool(str);
            str = await xmlFile.GetFileString("RefreshSet", "RefreshTime", CZZSystem.Instance.m_HQPageRefresh.ToString(), true);
            CZZSystem.Instance.m_HQPageRefresh = ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToInt32(str);
            str = await xmlFile.GetFileString("Config", "LastMarket", CZZSystem.Instance.m_LastMarket, true);
            CZZSystem.Instance.m_LastMarket = str;
            str = await xmlFile.GetFileString("Config", "MarketMenuVersion", CZZSystem.Instance.m_MarketMenuVersion, true);
            CZZSystem.Instance.m_MarketMenuVersion = str;
            str = await xmlFile.GetFileString("Config", "MarketMenuCRC", CZZSystem.Instance.m_MarketMenuCRC, true);
            CZZSystem.Instance.m_MarketMenuCRC = str;
        }
        /// <summary>
        /// Opens the packaged FormatReqAns.ini and hands the loaded file object to
        /// GarvilixMSConfig.Instance.Init, which reads the values out of it.
        /// </summary>
        public static async Task InitMSCfg()
        {
            TelbeDorIniFile obj = new TelbeDorIniFile();
            await obj.OpenAppFileAsync("/GarvilixData/IniFile/FormatReqAns.ini");
            await obj.ReadAllFileAsync();
            GarvilixMSConfig.Instance.Init(obj);
        }

        /// <summary>
        /// Loads the recently viewed stock string from LatestViewStock.xml. The raw text is kept in
        /// m_LatestViewedStockList, and the same text is parsed into m_ayLatestViewStockList with
        /// '|' between entries and ',' between fields, so the two always start out describing the
        /// same list.
        /// </summary>
        public static async Task InitLatestViewStock()
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("LatestViewStock.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            string str = string.Empty;
            str = await xmlFile.GetFileString("LatestView", "StockList", CZZSystem.Instance.m_LatestViewedStockList, true);
            CZZSystem.Instance.m_LatestViewedStockList = str;
            ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos.ReadData(ref CZZSystem.Instance.m_ayLatestViewStockList, str, '|', ',');
        }

        /// <summary>
        /// Builds the stock list for one user group. Groups are numbered from zero by the caller
        /// but named from one in the file, so nGroupIndex 0 reads section "UserStock1". A group
        /// with no saved list falls back to m_ayDefaultUserStockList.
        /// </summary>
        public static async Task<ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos> ReadUserStock(int nGroupIndex)
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("UserStock.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            string str = string.Empty;
            str = await xmlFile.GetFileString("UserStock" + (nGroupIndex + 1), "StockList", CZZSystem.Instance.m_ayDefaultUserStockList, true);
            // Empty pieces are dropped, so a trailing '|' adds no empty entry. Each remaining
            // entry must have at least three comma fields; a shorter one throws
            // IndexOutOfRangeException out of this method.
            string[] list = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos codeList = new ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos();
            ALNOVIK.Garvilix.Common.Structs.StockUserInfo info = null;
            string[] ayStock;
            foreach (string sl in list)
            {
                info = new ALNOVIK.Garvilix.Common.Structs.StockUserInfo();
                ayStock = sl.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                info.m_cStockName = ayStock[0];
                info.m_ciStockCode.m_cCode = ayStock[1];
                // The third field is the numeric code type; for example "上证指数,1A0001,4352" gives
                // name 上证指数, code 1A0001 and code type 4352.
                info.m_ciStockCode.m_cCodeType = ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToUInt16(ayStock[2]);
                codeList.Add(info);
            }
            return codeList;
        }

        /// <summary>
        /// Returns the whole text of the packaged Duty.ini, as read into m_strFileContainer, rather
        /// than any single key.
        /// </summary>
        public static async Task<string> ReadDutyAsync()
        {
            string strFileContainer = string.Empty;
            TelbeDorIniFile objDuty = new TelbeDorIniFile();
            await objDuty.OpenAppFileAsync("/GarvilixData/IniFile/Duty.ini");
            await objDuty.ReadAllFileAsync();
            strFileContainer = objDuty.m_strFileContainer;

            return strFileContainer;
        }
        /// <summary>
        /// Returns the whole text of the packaged About.ini in the same way that ReadDutyAsync does
        /// for Duty.ini.
        /// </summary>
        public static async Task<string> ReadAboutAsync()
        {
            string strFileContainer = string.Empty;
            TelbeDorIniFile objAbout = new TelbeDorIniFile();
            await objAbout.OpenAppFileAsync("/GarvilixData/IniFile/About.ini");
            await objAbout.ReadAllFileAsync();
            strFileContainer = objAbout.m_strFileContainer;
            return strFileContainer;
        }

        /// <summary>
        /// Writes one group's encoded stock list back to UserStock.xml using the same "UserStock" +
        /// (nGroupIndex + 1) section that ReadUserStock reads. The file is read in full before the
        /// key is set, so the other groups already in the file are kept when it is saved.
        /// </summary>
        public static async Task SaveUserStock(int nGroupIndex, string codeList)
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("UserStock.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            string str = string.Empty;
            await xmlFile.SetString(("UserStock" + (nGroupIndex + 1)), "StockList", codeList, false);
            await xmlFile.SaveFileAsync(true);
        }

        /// <summary>
        /// Adds a stock to the recently viewed list only when IsHaveStock does not find it already
        /// there, so viewing the same stock twice writes nothing. When the stock is new, the
        /// in-memory list, the raw string and the file are all updated together.
        /// </summary>
        public static async Task SaveLastViewStock(string codeInfo)
        {
            if (!ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos.IsHaveStock(CZZSystem.Instance.m_ayLatestViewStockList, codeInfo, '|', ','))
            {
                // ReadData is given only the new codeInfo text, which adds its entries to the
                // existing m_ayLatestViewStockList.
                ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos.ReadData(ref CZZSystem.Instance.m_ayLatestViewStockList, codeInfo, '|', ',');
                // codeInfo is appended exactly as given, so any '|' separator it needs has to be
                // part of the text the caller passes in.
                CZZSystem.Instance.m_LatestViewedStockList += codeInfo;
                TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
                xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
                xmlFile.SetFileName("LatestViewStock.xml");
                await xmlFile.OpenStorageFileAsync(true);
                await xmlFile.ReadAllFileAsync();
                string str = string.Empty;
                // The whole accumulated string is written each time, not just the new entry, so
                // the file always matches m_LatestViewedStockList.
                await xmlFile.SetString("LatestView", "StockList", CZZSystem.Instance.m_LatestViewedStockList, false);
                await xmlFile.SaveFileAsync(true);
            }
        }

        /// <summary>
        /// Merges server addresses from m_serverList into the quote and trade IP lists and then
        /// saves all four server lists to GarvilixCfg.xml. Membership is checked only against the
        /// quote list, and each new address is added to both lists.
        /// </summary>
        public static async Task UpdateServerList()
        {
            string[] str = CZZSystem.Instance.m_HqIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in CZZSystem.Instance.m_serverList)
            {
                // The comparison uses the address as it is, but the address is trimmed before it
                // is appended. For example, " host" is not found in the list and is added as
                // "host|".
                if (!((IList<string>)str).Contains(s))
                {
                    CZZSystem.Instance.m_HqIpList += s.Trim() + "|";
                    CZZSystem.Instance.m_JyIpList += s.Trim() + "|";
                }
            }
            // The port lists are written back unchanged, so the saved file holds the same port
            // lists that are in memory.
            ALNOVIK.Garvilix.Common.Storage.TelbeDorXmlFile xmlFile = new ALNOVIK.Garvilix.Common.Storage.TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("GarvilixCfg.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            await xmlFile.SetString("ServerSet", "HqIpList", CZZSystem.Instance.m_HqIpList, false);
            await xmlFile.SetString("ServerSet", "JyIpList", CZZSystem.Instance.m_JyIpList, false);
            await xmlFile.SetString("ServerSet", "HqPortList", CZZSystem.Instance.m_HqPortList, false);
            await xmlFile.SetString("ServerSet", "JyPortList", CZZSystem.Instance.m_JyPortList, false);
            await xmlFile.SaveFileAsync(true);
        }

        /// <summary>
        /// 保存用户信息
        /// </summary>
        public static async Task UpdateUserInfo()
        {
            // Writes only the User and UserPSW keys; these are the keys InitDataCfg reads back
            // into m_Code and UserPhonePassWord.
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("GarvilixCfg.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            await xmlFile.SetString("Config", "User", CZZSystem.Instance.m_Code, false);
            await xmlFile.SetString("Config", "UserPSW", CZZSystem.Instance.UserPhonePassWord, false);
            await xmlFile.SaveFileAsync(true);
        }

        /// <summary>
        /// 保存交易账户
        /// </summary>
        public static async Task UpdateJYAccount(short nLoginType)
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("GarvilixCfg.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();
            switch (nLoginType) {
                case 3801:
                    await xmlFile.SetString("Config", "JYAccount", CZZSystem.Instance.m_JyAccount, false);
                    break;
                case 4401:
                    await xmlFile.SetString("Config", "RZRQJYAccount", CZZSystem.Instance.m_RZRQJyAccount, false);
                    break;
                case 4201:
                    await xmlFile.SetString("Config", "FutureJYAccount", CZZSystem.Instance.m_FutureJyAccount, false);
                    break;
            }
            await xmlFile.SaveFileAsync(true);
        }

        /// <summary>
        /// Saves m_LastMarket under Config/LastMarket; InitDataCfg reads it back on the next start.
        /// </summary>
        public static async Task UpdateLastMarket()
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("GarvilixCfg.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();

            await xmlFile.SetString("Config", "LastMarket", CZZSystem.Instance.m_LastMarket, false);
            await xmlFile.SaveFileAsync(true);
        }

        /// <summary>
        /// Writes strValue into the local MarketMemu.ini. Once that local file has lines,
        /// InitMarket reads it in place of the packaged copy.
        /// </summary>
        public static async Task SaveMarketMenu(string strValue)
        {
            TelbeDorIniFile objIniFile = new ALNOVIK.Garvilix.Common.Storage.TelbeDorIniFile();
            objIniFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            objIniFile.SetFileName("MarketMemu.ini");
            await objIniFile.OpenStorageFileAsync(true);
            await objIniFile.ReadAllFileAsync();
            await objIniFile.SetString(strValue, false);
            await objIniFile.SaveFileAsync(true);
        }

        /// <summary>
        /// Saves the market menu version and CRC together, so the pair on disk always comes from
        /// the same in-memory state.
        /// </summary>
        public static async Task SaveMarketMenuVersion()
        {
            TelbeDorXmlFile xmlFile = new TelbeDorXmlFile();
            xmlFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            xmlFile.SetFileName("GarvilixCfg.xml");
            await xmlFile.OpenStorageFileAsync(true);
            await xmlFile.ReadAllFileAsync();

            await xmlFile.SetString("Config", "MarketMenuVersion", CZZSystem.Instance.m_MarketMenuVersion, false);
            await xmlFile.SetString("Config", "MarketMenuCRC", CZZSystem.Instance.m_MarketMenuCRC, false);
            await xmlFile.SaveFileAsync(true);
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// Set by Init once every load step has finished; Init checks it to skip the load on later
        /// calls.
        /// </summary>
        public volatile bool IsInit = false;
        public volatile int m_Reqno;
        public string m_JyAccount = string.Empty;
        //登录后用户
        public string m_Code = "default";
        //手机登录密码
        public string UserPhonePassWord = "123456";
        //最近登录用户
        public string m_latestCode = "default";
        //手机游客登录用户
        public string m_VisitorsCode = "default";
        public string m_UserCode;
        public string m_sUpdateUrl = "";
        /// <summary>
        /// Extra server addresses that UpdateServerList merges into m_HqIpList and m_JyIpList.
        /// </summary>
        public List<string> m_serverList = new List<string>() { };
        /// <summary>
        /// Server lists are '|'-separated and end with '|'; UpdateServerList splits them with
        /// RemoveEmptyEntries and appends new addresses in the same "address|" form.
        /// </summary>
        public string m_JyIpList = "quote.example|203.0.113.10|203.0.113.11|";	//用户选择的交易站
        public string m_HqIpList = "quote.example|203.0.113.10|203.0.113.11|";	//用户选择的行情站
        public string m_JyPortList = "7778|8001|";//用户选择的交易端口
        public string m_HqPortList = "7778|8001|";//用户选择的行情端口
        public string m_CurJyIp = "quote.example";//当前交易站
        public string m_CurHqIp = "quote.example";//当前行情站
        public string m_CurJyPort = "7778";//当前交易端口
        public string m_CurHqPort = "8001";//当前行情端口
        public bool IsSurpportAsync = true;//是否支持异步
        public bool IsSetSurpportAutoAsync;
        public string m_LatestViewedStockList = "";//最近浏览股票列表
        /// <summary>
        /// Quote list refresh interval; InitDataCfg replaces it with the stored
        /// RefreshSet/RefreshTime value converted to Int32.
        /// </summary>
        public int m_HQPageRefresh = 15;//行情列表间隔时间
        public bool IsOutSidePhone = false; //是否外放手机
        /// <summary>
        /// Created here and also checked by Init, which calls ReadData on it during start-up.
        /// </summary>
        public ALNOVIK.Garvilix.Common.ViewModel.AppBarGroups m_pAppBarGroups = new AppBarGroups();

        public string m_LastMarket = string.Empty;//最近查看的市场ID
        public string m_MarketMenuVersion = "0";//市场菜单版本
        public string m_MarketMenuCRC = "0";//市场菜单CRC
        /// <summary>
        /// Set by InitMarket to one string array per menu line, made by splitting on '|'. It is
        /// left as it was when no menu line was found.
        /// </summary>
        public List<string[]> m_pMenuList;
        //手机升级版本号
        public string m_UpdateVer = "1.01.004";
        //手机系统版本号
        public string m_ShowVer = "行情通V1.4 For Windows 8";
        //内部版本号
        public string m_InnerVer = "[20130118]001";
        public string m_Zlib = "3";
        public string m_strMobileType = "3";
        public string m_CFrom = "garvilix";
        public string m_TFrom = "Windows8";
        /// <summary>
        /// Action numbers, separated by '|', for which IsNeedPhoneLogin returns true while the user
        /// is a visitor; InitSystemSet can replace this list from SystemSet.ini.
        /// </summary>
        public string m_NeedPhoneActions = "1502|1507|1508|3813|3432|3590|3467";
        public bool m_bShowAD = true;
        /// <summary>
        /// Index list in the form name,code,type with '|' between entries; GetIndexCodeList parses
        /// it, and InitSystemSet can replace it from the IndexStockList key.
        /// </summary>
        public string m_ayDanpanStockList = "上证指数,1A0001,4352|深证成指,2A01,4608|沪深300,1A0300,4352|上证基金,1B0008,4352|深证基金,399305,4608|中小板指,399005,4608|B股指数,1A0003,4352|上证180,1B0007,4352|成份A指,2A02,4608|成份B指,2A03,4608|深证A指,2C02,4608|深证B指,2C03,4608|A股指数,1A0002,4352|深证综指,2C01,4608|深证100R,399004,4608|创业板指,399006,4608";
        public bool g_bHtClass = true;//是否黑色样式
        /// <summary>
        /// Default stock list that ReadUserStock uses for any group with no saved list; it has the
        /// same format as the index list.
        /// </summary>
        public string m_ayDefaultUserStockList = "上证指数,1A0001,4352|深证成指,2A01,4608";
        public string m_JyAccountType = string.Empty;
        public string m_RZRQAccountType = string.Empty;
        public string m_FutureAccountType = string.Empty;
        public string m_JyYybCode = string.Empty;
        public string m_RZRQYybCode = string.Empty;
        public string m_FutureYybCode = string.Empty;
        public string m_CurJyAccount = string.Empty;
        public string m_RZRQJyAccount = string.Empty;
        public string m_FutureJyAccount = string.Empty;
        /// <summary>
        /// Parsed form of m_LatestViewedStockList, filled by InitLatestViewStock and added to by
        /// SaveLastViewStock; GetLatestViewedList returns it.
        /// </summary>
        public ALNOVIK.Garvilix.Common.Structs.SelberelStockUserInfos m_ayLatestViewStockList;
        public static string IsFirstUseSoft = "1";
        public int m_nHisLen = 0;
        public short g_nKLineChuQuan = 0; //为复权
        public static string m_jyCode = "";
        public static int g_HQPageRefresh = 15;
        public static string HqFontSize = "默认";
        public static bool g_bHaveScrollNewsBar = true;
        public bool m_isLoginJY = false;
        public bool m_isLoginRZRQ = false;
        public bool m_isLoginFuture = false;
        public bool m_bForcedUseServer = false;
        /**
        * Field kcqset_value. 看除权值  
        */
        public static string kcqset_value = "不复权";

        public static int HqReportAscending = 1;

        public static bool m_bHttp = false;

        public string m_nCurrentSortDirection = "1";

        public int m_nCurrentSortIndex = 0;

        /// <summary>
        /// Fallback stock type table used by GetStockType when CDealInitStock has no entry; Init
        /// creates and initialises it.
        /// </summary>
        public static StockTypeEx g_stockTypeEx = null;

        /// <summary>
        /// Current market id; GetSelectMarketMenu starts its walk up the menu's parent ids from
        /// this value.
        /// </summary>
        public string m_nCurrentMarketId = "302";

        public string m_nCurrentMarketLevelOneID = string.Empty;

        public object m_JyNineCell;

        public GarvilixApplyCode ApplyCodeInnerVer;

        /// <summary>
        /// The single shared object that every static helper in this class reads and writes through
        /// Instance.
        /// </summary>
        private static CZZSystem _instance = new CZZSystem();

        /// <summary>
        /// Returns the shared object. The getter locks on the instance object itself only while it
        /// returns the reference. The setter replaces the reference, so code that keeps an old
        /// reference from earlier keeps seeing the old object.
        /// </summary>
        public static CZZSystem Instance
        {
            get
            {
                lock (_instance)
                {
                    return _instance;
                }
            }
            set
            {
                _instance = value;
            }
        }

        public bool IsNeedShowLoginFirst;
        /// <summary>
        /// Hash codes that AddRefreshHashCode, HaveRefreshHashCode and DelRefreshHashCode manage as
        /// a set with no duplicates.
        /// </summary>
        public System.Collections.Generic.List<int> m_pCurrentRefreshHashCode = new System.Collections.Generic.List<int> { };

        #endregion
        #region 方法
        /// <summary>
        /// Decides from the stored m_Code, not from the userCode argument. It returns false when
        /// m_Code is blank or equal to m_VisitorsCode, which is the case with both defaults set to
        /// "default", and true otherwise.
        /// </summary>
        public bool CheckUserCode(string userCode)
        {
            if (string.IsNullOrWhiteSpace(CZZSystem.Instance.m_Code)
                || CZZSystem.Instance.m_Code == CZZSystem.Instance.m_VisitorsCode)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否需要手机登录
        /// </summary>
        /// <returns></returns>
        public bool IsNeedPhoneLogin(int action)
        {
            if (CheckUserCode(CZZSystem.Instance.m_Code))
            {
                return false;
            }
            string[] action2str = m_NeedPhoneActions.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (action2str.Contains<string>(action.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取最近浏览ZwrStockUserInfos
        /// </summary>
        /// <returns></returns>
        public SelberelStockUserInfos GetLatestViewedList()
        {
            return CZZSystem.Instance.m_ayLatestViewStockList;
        }

        /// <summary>
        /// 转换股票代码为数组存储
        /// </summary>
        /// <param name="codeList"></param>
        public void GetIndexCodeList(SelberelStockUserInfos codeList)
        {
            string[] ayDanpanStockList = m_ayDanpanStockList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            StockUserInfo si;
            string[] data;

            foreach (string danpan in ayDanpanStockList)
            {
                si = new StockUserInfo();
                data = danpan.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                si.m_cStockName = data[0];
                si.m_ciStockCode.m_cCode = data[1];
                si.m_ciStockCode.m_cCodeType = ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToUInt16(data[2]);
                codeList.Add(si);
            }
        }

        /// <summary>
        /// Loads the market menu. The local MarketMemu.ini written by SaveMarketMenu comes first;
        /// the packaged copy is used when the local file has no lines. The same file object is
        /// reopened so that m_aystrFileContainer then holds the packaged lines.
        /// </summary>
        public static async Task InitMarket()
        {
            TelbeDorIniFile iniFile = new ALNOVIK.Garvilix.Common.Storage.TelbeDorIniFile();
            iniFile.SetBaseStorageFolder(TelbeDorFileResource.EGarvilixBaseStorageFolder.LocalFolder);
            iniFile.SetFileName("MarketMemu.ini");
            await iniFile.OpenStorageFileAsync(true);
            await iniFile.ReadAllFileAsync();
            if (null == iniFile.m_aystrFileContainer || iniFile.m_aystrFileContainer.Count < 1)
            {
                await iniFile.OpenAppFileAsync("/GarvilixData/IniFile/MarketMemu.ini");
                await iniFile.ReadAllFileAsync();
            }
            List<string[]> ayMenuData = new List<string[]>();
            string[] ayStrValue;
            string strReadLine;
            List<string> ayReadLine = iniFile.m_aystrFileContainer;
            for (int i = 0; i < ayReadLine.Count; i++)
            {
                strReadLine = ayReadLine[i];
                // Lines that start with '[' (section headers) or ';' (comments) are skipped. Each
                // line is indexed at position 0, so an empty line would throw
                // IndexOutOfRangeException.
                if (strReadLine[0].Equals('[') || strReadLine[0].Equals(';'))
                {
                    continue;
                }
                else
                {
                    // StringSplitOptions.None keeps empty fields, so every menu row keeps its
                    // column positions; for example "a||c" gives three fields, and the middle one
                    // is empty.
                    ayStrValue = strReadLine.Split(new string[] { "|" }, StringSplitOptions.None);
                    ayMenuData.Add(ayStrValue);
                }
            }
            if (null != ayMenuData && ayMenuData.Count >= 1)
            {
                CZZSystem.Instance.m_pMenuList = ayMenuData;
            }
        }
        #region 格式化数据
        /// <summary>
        /// The LongToString overloads that take long or float pass the value as a float to
        /// TechTrendComm.LongToString, with nMask defaulting to 0 when it is not given.
        /// </summary>
        public static string LongToString(long lData, int lClose, int lUnit, int nDecimal = 0)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.LongToString((float)lData, lClose, (long)lUnit, nDecimal, 0);
        }
        public static string LongToString(float lData, int lClose, int lUnit, int nDecimal)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.LongToString((float)lData, lClose, (long)lUnit, nDecimal, 0);
        }

        public static string LongToString(long lData, int lClose, int lUnit, int nDecimal, int nMask)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.LongToString((float)lData, lClose, (long)lUnit, nDecimal, nMask);
        }

        public static string LongToString(float lData, int lClose, int lUnit, int nDecimal, int nMask)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.LongToString((float)lData, lClose, (long)lUnit, nDecimal, nMask);
        }

        /// <summary>
        /// The int overload does its own formatting: it uses integer division by lUnit, so the
        /// fraction is dropped before formatting (lData 1234567 with lUnit 100 gives 12345). The
        /// result is then formatted with the "N" pattern of the zh-CN culture. An lUnit of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public static string LongToString(int lData, int lClose, int lUnit, int nDecimal, int nMask)
        {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("zh-CN");
            System.Globalization.NumberFormatInfo numberForInfo = cultureInfo.NumberFormat;
            numberForInfo.CurrencyDecimalDigits = nDecimal;
            string strData = ((long)lData / (long)lUnit).ToString("N", numberForInfo);
            return strData;
        }
        public static string IntToFloat(int lData, int lUnit, int nDecimal)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.IntToFloat(lData, lUnit, nDecimal);
        }
        /// <summary>
        /// Shows dStr in place of a value that converts to zero, for example "0.00" becomes "-".
        /// Text that makes the converter throw is returned unchanged.
        /// </summary>
        public static string ZeroToString(string lData, string dStr = "-")
        {
            try
            {
                if (ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToDouble(lData) == 0)
                    return dStr;
                else
                    return lData;
            }
            catch
            {
                return lData;
            }
        }
        /// <summary>
        /// Every SetayZero overload clears the elements from iBegin to the end. It returns early on
        /// null or when iBegin is past the end; iBegin equal to the length clears nothing.
        /// </summary>
        public static void SetayZero(int[] pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Length < iBegin) return;

            for (int i = iBegin; i < pData.Length; i++)
            {
                pData[i] = 0;
            }
        }

        public static void SetayZero(ulong[] pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Length < iBegin) return;

            for (int i = iBegin; i < pData.Length; i++)
            {
                pData[i] = 0;
            }
        }

        public static void SetayZero(double[] pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Length < iBegin) return;

            for (int i = iBegin; i < pData.Length; i++)
            {
                pData[i] = 0;
            }
        }

        public static void SetayZero(IList<int> pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Count < iBegin) return;

            for (int i = iBegin; i < pData.Count; i++)
            {
                pData[i] = 0;
            }
        }
        /// <summary>
        /// 检查比率的小数
        /// </summary>
        /// <param name="sDecimal"></param>
        /// <returns></returns>
        public static int CheckCapRatioDecimal(int sDecimal)
        {
            if (sDecimal < 2) return 2;
            return sDecimal;
        }

        public static short GetStockPriceUnit(ushort cStockType)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.GetStockPriceUnit(cStockType);
        }

        public static short GetStockPriceDecimal(ushort cStockType)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.GetStockPriceDecimal(cStockType);
        }

        /// <summary>
        /// 获得股票精度
        /// </summary>
        /// <param name="cStockType"></param>
        /// <param name="lPrevClose"></param>
        /// <returns></returns>
        public static short GetStockPriceDecimal(ushort cStockType, int lPrevClose)
        {
            if (CZZHsStruct.MakeETF(cStockType))
                return 3; //etf基金
            if ((CZZHsStruct.MakeMarket(cStockType) == 4096)
                && ((CZZHsStruct.MakeSubMarket(cStockType) == 2) || (CZZHsStruct.MakeSubMarket(cStockType) == 4) || (CZZHsStruct.MakeSubMarket(cStockType) == 8) || (CZZHsStruct.MakeSubMarket(cStockType) == 3 && CZZHsStruct.MakeMidMarket(cStockType) == 512)
                )
              )
                return 3;
            if (CZZHsStruct.MakeMarket(cStockType) == 16384)
            {
                if (CZZHsStruct.MakeMidMarket(cStockType) == 512
                    && CZZHsStruct.MakeSubMarket(cStockType) == 1)
                {
                    return 2;
                }
                else
                {
                    if (CZZHsStruct.MakeMidMarket(cStockType) == 1280)
                        return 1;
                    else
                        return 0;
                }
            }

            // Inside market 20480 a few exact code types are singled out; every other type in that
            // market uses 2 decimals.
            if (CZZHsStruct.MakeMarket(cStockType) == 20480)
            {
                if (cStockType == 21505)
                    return 3;
                else if (cStockType == 21506 || cStockType == 21507)
                    return 4;
                else if (cStockType == 22784 || cStockType == 22786)
                    return 3;
                else
                    return 2;
            }
            if (CZZHsStruct.MakeMarket(cStockType) == 32768)
            {
                // Fewer decimals for larger prices. For example, with a price unit of 1000 and
                // lPrevClose 123450, nDec is 123, which is at least 100, so 2 decimals are
                // returned.
                long price = GetStockPriceUnit(cStockType);
                short nDec = (short)(lPrevClose / price);
                if (nDec >= 10000)
                    nDec = 0;
                else if (nDec >= 1000)
                    nDec = 1;
                else if (nDec >= 100)
                    nDec = 2;
                else if (nDec >= 10)
                    nDec = 3;
                else
                    nDec = 4;
                return nDec;
            }
            if (CZZHsStruct.MakeMarket(cStockType) == 8192)
                return 3;
            return 2;
        }

        #region 从初始化的品种列表中获取股票精度
        /// <summary>
        /// Looks at characters 0, 1 and 3 of the code to choose decimals by code prefix: listed
        /// prefixes give 3, "AU" gives 2, and -1 means no rule matched. A code shorter than four
        /// characters throws IndexOutOfRangeException, and nothing here catches it.
        /// </summary>
        public static short GetStockDecimal(CodeInfo pInfo)
        {
            if (pInfo == null) return -1;
            char f = pInfo.m_cCode[0];
            char s = pInfo.m_cCode[1];
            char st = pInfo.m_cCode[3];
            if ((f == '1' && s == '3') ||
                (f == '1' && s == '5') ||
                (f == '2' && s == '0') ||
                (f == '1' && s == '8') ||
                (f == '5' && s == '0' && st == '0') ||
                (f == '5' && s == '8') ||
                (f == '0' && s == '3'))
                return 3;
            else if (f == 'A' && s == 'U')
                return 2;
            return -1;
        }

        /// <summary>
        /// A null code gets 2 decimals. For market 4096 or code type 16897 the prefix rules of
        /// GetStockDecimal are tried first; a -1 from them, and any other code, falls through to
        /// the type-based rules.
        /// </summary>
        public static short GetStockPriceDecimal(CodeInfo pCode, int lPrevClose = 0)
        {
            if (pCode == null) return 2;
            if (CZZHsStruct.MakeMarket(pCode.m_cCodeType) == 4096)
            {
                short nVal = GetStockDecimal(pCode);
                if (nVal != -1) return nVal;
            }
            else if (16897 == pCode.m_cCodeType)
            {
                short nVal = GetStockDecimal(pCode);
                if (nVal != -1) return nVal;
            }
            return GetStockPriceDecimal(pCode.m_cCodeType, lPrevClose);
        }
        #endregion

        /// <summary>
        /// Both GetStockHand overloads pass their arguments to TechTrendComm.GetStockHand without
        /// change.
        /// </summary>
        public static int GetStockHand(ushort cStockType, int nHand)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.GetStockHand(cStockType, nHand);
        }

        public static int GetStockHand(CodeInfo pCode, int nHand)
        {
            return ALNOVIK.Garvilix.Common.Help.TechTrend.TechTrendComm.GetStockHand(pCode, nHand);
        }
        /// <summary>
        /// 颜色格式化
        /// </summary>
        /// <param name="Price"></param>
        /// <param name="PrePrice"></param>
        /// <param name="RedColor"></param>
        /// <param name="WhiteColor"></param>
        /// <param name="GreenColor"></param>
        /// <returns></returns>
        public static Windows.UI.Color ForegroundColor(double Price, int PrePrice, Color RedColor, Color WhiteColor, Color GreenColor)
        {
            if (Price == 0)
                return WhiteColor;
            if (Price > PrePrice)
                return RedColor;
            else if (Price < PrePrice)
                return GreenColor;
            else
                return WhiteColor;
        }

        /// <summary>
        /// 获取股票类型,先从数组取,取不到再从User类型取.
        /// </summary>
        /// <param name="cCodeType"></param>
        /// <returns></returns>
        public static StockType GetStockType(ushort cCodeType)
        {
            StockType typ = CDealInitStock.GetStockType(cCodeType);
            if (typ != null)
                return typ;

            if (g_stockTypeEx != null)
                return g_stockTypeEx.Get(cCodeType);
            return null;
        }

        public static void SetayZero(IList<double> pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Count < iBegin) return;

            for (int i = iBegin; i < pData.Count; i++)
            {
                pData[i] = 0;
            }
        }

        public static void SetayZero(IList<long> pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Count < iBegin) return;

            for (int i = iBegin; i < pData.Count; i++)
            {
                pData[i] = 0;
            }
        }

        public static void SetayZero(IList<ulong> pData, int iBegin)
        {
            if (pData == null) return;
            if (pData.Count < iBegin) return;

            for (int i = iBegin; i < pData.Count; i++)
            {
                pData[i] = 0;
            }
        }

        /// <summary>
        /// Returns an empty string for a null stock or one that MakeStockWebMarket does not accept,
        /// and null if anything throws. Otherwise the link is the F10 page for the stock code, for
        /// example code 600000 gives ".../CPBD/600000.html".
        /// </summary>
        public static string GetFTenUrl(StockUserInfo pStockInfo)
        {
            try
            {
                string url = string.Empty;
                if (null == pStockInfo)
                    return url;
                int nMarket = CZZHsStruct.MakeMarket(pStockInfo.m_ciStockCode.m_cCodeType);
                const string strFTenIp = "http://f10.example/";
                if (CZZHsStruct.MakeStockWebMarket(pStockInfo.m_ciStockCode.m_cCodeType))//A股
                {
                    url += strFTenIp;
                    url += "ycpj/cachehtml/StockF10/CPBD/";
                    url += pStockInfo.m_ciStockCode.m_cCode;
                    url += ".html";
                }
                return url;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same F10 link as GetFTenUrl, but the stock is chosen by an exact list of code type
        /// values instead of MakeStockWebMarket; any type not in the list gets an empty string.
        /// </summary>
        public static string GetFTenUrlNew(StockUserInfo pStockInfo)
        {
            try
            {
                string url = string.Empty;
                if (null == pStockInfo)
                    return url;
                ushort type = pStockInfo.m_ciStockCode.m_cCodeType;
                const string strFTenIp = "http://f10.example/";
                switch (type)
                {
                    case 17:
                    case 33:
                    case 18:
                    case 34:
                    case 53:
                    case 54:
                    case 210:
                    case 211:
                    case 42:
                    case 38:
                        url += strFTenIp;
                        url += "ycpj/cachehtml/StockF10/CPBD/";
                        url += pStockInfo.m_ciStockCode.m_cCode;
                        url += ".html";
                        break;
                    default:
                        break;
                }
                return url;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Picks the F9 link by checks done in order: stock market first, then fund market, then
        /// market 8192. For market 8192 the first character of the code is dropped, so "X1234"
        /// becomes "1234". An empty code there makes Substring throw, and the method then returns
        /// null.
        /// </summary>
        public static string GetFnineUrl(StockUserInfo pStockInfo)
        {
            try
            {
                string url = string.Empty;
                if (pStockInfo == null)
                    return url;
                ushort nMarket = (ushort)CZZHsStruct.MakeMarket(pStockInfo.m_ciStockCode.m_cCodeType);
                if (CZZHsStruct.MakeStockWebMarket(pStockInfo.m_ciStockCode.m_cCodeType))//A股
                {
                    url += "http://news.example/";
                    url += "ycpj/cachehtml/stockf9/";
                    url += pStockInfo.m_ciStockCode.m_cCode;
                    url += ".html?user=YOUR_USER&gudi=YOUR_GUDI&type=VIP";
                }
                else if (CZZHsStruct.MakeKindFundMarket(pStockInfo.m_ciStockCode.m_cCodeType))//基金
                {
                    url += "http://news.example/ycpj/cachehtml/jjstock/";
                    url += pStockInfo.m_ciStockCode.m_cCode;
                    url += ".html";
                }
                else if (nMarket == 8192)
                {
                    url += "http://news.example/ycpj/cachehtml/VSATHKStockF9/";
                    url += pStockInfo.m_ciStockCode.m_cCode.Substring(1, pStockInfo.m_ciStockCode.m_cCode.Length - 1);
                    url += ".html?user=YOUR_HK_USER&gudi=YOUR_HK_GUDI&type=VIP";
                }
                return url;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Same three link shapes as GetFnineUrl, chosen by exact code type values; unlisted types
        /// get an empty string, and an exception gives null.
        /// </summary>
        public static string GetFnineUrlNew(StockUserInfo pStockInfo)
        {
            try
            {
                string url = string.Empty;
                if (pStockInfo == null)
                    return url;
                ushort type = pStockInfo.m_ciStockCode.m_cCodeType;
                switch (type)
                {
                    case 17:
                    case 33:
                    case 18:
                    case 34:
                    case 53:
                    case 54:
                    case 210:
                    case 211:
                    case 42:
                    case 38:
                        url += "http://news.example/";
                        url += "ycpj/cachehtml/stockf9/";
                        url += pStockInfo.m_ciStockCode.m_cCode;
                        url += ".html?user=YOUR_USER&gudi=YOUR_GUDI&type=VIP";
                        break;
                    case 20:
                    case 23:
                    case 36:
                    case 39:
                        url += "http://news.example/ycpj/cachehtml/jjstock/";
                        url += pStockInfo.m_ciStockCode.m_cCode;
                        url += ".html";
                        break;
                    case 110:
                    case 111:
                    case 112:
                        url += "http://news.example/ycpj/cachehtml/VSATHKStockF9/";
                        url += pStockInfo.m_ciStockCode.m_cCode.Substring(1, pStockInfo.m_ciStockCode.m_cCode.Length - 1);
                        url += ".html?user=YOUR_HK_USER&gudi=YOUR_HK_GUDI&type=VIP";
                        break;
                    default:
                        break;
                }
                return url;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 退出交易账户
        /// </summary>
        /// <param name="nAction">调用退出交易的功能</param>
        public static async Task<bool> LoginOutJY(short nAction)
        {
            switch (nAction)
            {
                case 3802:
                    {
                        if (!CZZSystem.Instance.m_isLoginJY)
                            return false;
                        MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmLoginOutJY, GarvilixErroMessage.NullPhoneTitle);
                        dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
                        dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
                        // Enter picks Yes (index 0) and Escape picks No (index 1), so cancelling
                        // the dialog counts as No.
                        dialog.DefaultCommandIndex = 0;
                        dialog.CancelCommandIndex = 1;
                        IUICommand command = await dialog.ShowAsync();
                        if (command.Label == GarvilixErroMessage.YesButtonName)
                        {
                            CZZSystem.Instance.m_isLoginJY = false;
                            SelberelToastMessageDialog toast = new SelberelToastMessageDialog();
                            toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.LoginOutJYSuccess);
                            return true;
                        }
                        break;
                    }
                case 4402:
                    {
                        if (!CZZSystem.Instance.m_isLoginRZRQ)
                            return false;
                        MessageDialog dialog = new MessageDialog(GarvilixErroMessage.ConfirmLoginOutJY, GarvilixErroMessage.NullPhoneTitle);
                        dialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));
                        dialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));
                        dialog.DefaultCommandIndex = 0;
                        dialog.CancelCommandIndex = 1;
                        IUICommand command = await dialog.ShowAsync();
                        if (command.Label == GarvilixErroMessage.YesButtonName)
                        {
                            CZZSystem.Instance.m_isLoginRZRQ = false;
                            SelberelToastMessageDialog toast = new SelberelToastMessageDialog();
                            toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.LoginOutJYSuccess);
                            return true;
                        }
                        break;
                    }
                default:
                    break;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Measures every cell of each column with a new TextBlock and returns the widest value
        /// plus 5 per column. Row 1 is measured at font size 22 instead of 20 when the flag is set.
        /// The first row decides the column count, so ayGrid must not be empty and every row must
        /// be at least that long. Because it creates XAML elements, it has to run on the UI thread.
        /// </summary>
        public static double[] GetColWidth(List<string[]> ayGrid,bool bIsNeedDoneFirstContentData=false)
        {
            double[] pWidths = new double[ayGrid[0].Length];
            for (int j = 0; j < ayGrid[0].Length; j++)
            {
                double nMaxWidth = 0;
                for (int i = 0; i < ayGrid.Count; i++)
                {
                    string[] ayStr = ayGrid[i];
                    TextBlock tbValue = new TextBlock();
                    tbValue.Text = ayStr[j];
                    tbValue.FontSize = 20;
                    if (bIsNeedDoneFirstContentData && i == 1)
                        tbValue.FontSize = 22;
                    // Infinite available size, so the width is not limited by any layout and
                    // reflects the full text.
                    tbValue.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (nMaxWidth < tbValue.ActualWidth)
                        nMaxWidth = tbValue.ActualWidth;
                }
                pWidths[j] = nMaxWidth + 5;
            }
            return pWidths;
        }

        //获取行情菜单
        public static List<string> GetSelectMarketMenu()
        {
            ALNOVIK.Garvilix.Common.ViewModel.MarketGroup binddata = new ALNOVIK.Garvilix.Common.ViewModel.MarketGroup();
            binddata.GetAllMarketMenu();
            List<string> ayValue = new List<string>();
            GetParentId(binddata, CZZSystem.Instance.m_nCurrentMarketId, ayValue);
            return ayValue;
        }

        /// <summary>
        /// 找出当前市场所有父ID,从大到小层层找.
        /// </summary>
        /// <param name="pBindData">菜单数据</param>
        /// <param name="strCurrentId">当前ID</param>
        /// <param name="ayValue">父ID</param>
        private static void GetParentId(ALNOVIK.Garvilix.Common.ViewModel.MarketGroup pBindData, string strCurrentId, List<string> ayValue)
        {
            foreach (ALNOVIK.Garvilix.Common.ViewModel.MarketItem data in pBindData.Items)
            {
                if (data.UniqueId == strCurrentId)
                {
                    string strParentId = data.ParentID;
                    ayValue.Add(strParentId);
                    if (strParentId == "0")
                    {
                        break;
                    }
                    GetParentId(pBindData, strParentId, ayValue);
                    break;
                }
            }
        }

        /// <summary>
        /// 是否有刷新HashCode
        /// </summary>
        /// <param name="nValue">值</param>
        /// <returns>是否包含</returns>
        public bool HaveRefreshHashCode(int nValue)
        {
            if (null == m_pCurrentRefreshHashCode)
                return false;
            if (m_pCurrentRefreshHashCode.Contains(nValue))
                return true;
            return false;
        }

        /// <summary>
        /// 增加刷新HashCode
        /// </summary>
        /// <param name="nValue">增加值</param>
        public void AddRefreshHashCode(int nValue)
        {
            if (null == m_pCurrentRefreshHashCode)
                m_pCurrentRefreshHashCode = new List<int> { };
            if (m_pCurrentRefreshHashCode.Contains(nValue))
                return;
            m_pCurrentRefreshHashCode.Add(nValue);
        }

        /// <summary>
        /// 删除刷新HashCode
        /// </summary>
        /// <param name="nValue">删除值</param>
        public void DelRefreshHashCode(int nValue)
        {
            if (null == m_pCurrentRefreshHashCode)
                m_pCurrentRefreshHashCode = new List<int> { };
            if (m_pCurrentRefreshHashCode.Contains(nValue))
                m_pCurrentRefreshHashCode.Remove(nValue);
        }
        /// <summary>
        /// Parses a percentage string by taking the text before the first '%', for example "12.5%"
        /// gives 12.5. Blank text, text made only of '%' characters, and text the converter throws
        /// on all return nValue.
        /// </summary>
        public static double PerStringToDouble(string strValue, double nValue = 0)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(strValue))
                    return nValue;
                string[] ayValue = strValue.Split(new char[]{'%'}, StringSplitOptions.RemoveEmptyEntries);
                if (ayValue == null || ayValue.Length < 1)
                    return nValue;
                double nResult = GarvilixConverter.StringToDouble(ayValue[0]);
                return nResult;
            }
            catch
            {
                return nValue;
            }
        }
        #endregion
    }
}
