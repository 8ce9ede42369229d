/*
 * Loads table column settings from an app INI file into bindable objects for display. ReadCol
 * reads a '|' separated list of group keys. For each key it reads that section's entries and turns
 * every value into a SysColParaItem inside a new SysColParaGroup, which it appends to the caller's
 * collection. Each item carries a title, width, colour, font size and two on/off flags, parsed by
 * the private helpers below. Parsing failures are caught once around the whole load and logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Storage;
using Windows.UI;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// One column's display settings; every property write goes through SetProperty, and the field
    /// initialisers supply the defaults when the parameterless constructor is used.
    /// </summary>
    public class SysColParaItem : BindableBase
    {
        private string _actionNum = string.Empty;
        public string ActionNum
        {
            get { return _actionNum; }
            set { SetProperty(ref _actionNum, value); }
        }

        private string _showTitle = string.Empty;
        public string ShowTitle
        {
            get { return _showTitle; }
            set { SetProperty(ref _showTitle, value); }
        }


        private double _colWidth = 90;
        public double ColWidth
        {
            get { return _colWidth; }
            set { SetProperty(ref _colWidth, value); }
        }

        private Color _foreground = Colors.White;
        public Color Foreground
        {
            get { return _foreground; }
            set { SetProperty(ref _foreground, value); }
        }

        private double _fontSize = 20;
        public double FontSize
        {
            get { return _fontSize; }
            set { SetProperty(ref _fontSize, value); }
        }
        private bool _isShow = true;
        public bool IsShow
        {
            get { return _isShow; }
            set { SetProperty(ref _isShow, value); }
        }

        private bool _isSupportAscend = true;
        public bool IsSupportAscend
        {
            get { return _isSupportAscend; }
            set { SetProperty(ref _isSupportAscend, value); }
        }
        public SysColParaItem()
        {

        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so each value passes through
        /// SetProperty the same way later edits do.
        /// </summary>
        public SysColParaItem(string actionNum, string showTitle, double colWidth, Color foreground, double fontSize, bool isShow, bool isSupportAscend)
        {
            this.ActionNum = actionNum;
            this.ShowTitle = showTitle;
            this.ColWidth = colWidth;
            this.Foreground = foreground;
            this.FontSize = fontSize;
            this.IsShow = isShow;
            this.IsSupportAscend = isSupportAscend;
        }
    }
    public class SysColParaGroup : BindableBase
    {
        private string _actionNum = string.Empty;
        public string ActionNum
        {
            get { return _actionNum; }
            set { SetProperty(ref _actionNum, value); }
        }

        private ObservableCollection<SysColParaItem> _items = new ObservableCollection<SysColParaItem>();
        public ObservableCollection<SysColParaItem> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }
        /// <summary>
        /// Yields at most the first five items of the current collection each time it is
        /// enumerated; a group of 8 items gives items 0 to 4, and a group of 3 gives all 3. The
        /// getter raises no change notification of its own.
        /// </summary>
        public IEnumerable<SysColParaItem> TopItems
        {
            get { return _items.Take(5); }
        }
        public SysColParaGroup()
        {

        }

        public SysColParaGroup(string actionNum)
        {
            this.ActionNum = actionNum;
        }
    }
    public class SysColParaGroups : ObservableCollection<SysColParaGroup>
    {
        /// <summary>
        /// Appends to pGroups and never clears it, so calling twice on the same collection adds
        /// every group twice.
        /// </summary>
        public static async Task ReadCol(SysColParaGroups pGroups)
        {
            try
            {//SysColParam.ini
                TelbeDorIniFile myAppFile = new TelbeDorIniFile();
                await myAppFile.OpenAppFileAsync("/GarvilixData/IniFile/SysColParam.ini");
                await myAppFile.ReadAllFileAsync();

                // If the key is absent, the built-in list of group keys is used; the trailing '|'
                // makes Split produce a final empty string, so the loop also runs once with an
                // empty key.
                string strData = await myAppFile.GetString("CommGroups", "SysColParamList", "40960|4096|8192|16384|20480|32768|");
                string strAParam = strData;
                string[] aGroups = strAParam.Split('|');

                Dictionary<string, string> dicNetData = null;
                List<string> lstKeys = null;
                SysColParaGroup rGroup = null;
                SysColParaItem rItemData = null;
                foreach (string strGroup in aGroups)
                {
                    // Fresh containers on each pass keep one section's entries out of the next
                    // group.
                    dicNetData = new Dictionary<string, string>();
                    lstKeys = new List<string>();

                    // Receives the section key and the two containers by ref; only dicNetData's
                    // values are read afterwards.
                    myAppFile.ReadDicData(strGroup, ref lstKeys, ref dicNetData);

                    rGroup = new SysColParaGroup();
                    string strPZJE = await myAppFile.GetString("CommGroups", strGroup, string.Empty);
                    string[] arrPZJE = strPZJE.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    // This second construction replaces the group built above, so the group that
                    // gets added has the section key as its ActionNum.
                    rGroup = new SysColParaGroup(strGroup);

                    string[] aItemData = null;
                    foreach (string strValue in dicNetData.Values)
                    {
                        aItemData = null;
                        aItemData = strValue.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        // Empty fields are dropped before indexing, so at least eight non-empty
                        // '|' fields are needed. Field 0 is ignored, 1 is ActionNum, 2 the title,
                        // 3 the width, 4 an 'R,G,B' colour, 5 the font size, and 6 and 7 the
                        // flags. For example, '0|10|Name|90|255,255,0|20|1|0' gives width 90,
                        // yellow text, size 20, IsShow true and IsSupportAscend false. Fewer
                        // fields throw IndexOutOfRangeException and end the whole load.
                        rItemData = new SysColParaItem(aItemData[1], aItemData[2], GarvilixConverter.StringToInt32(aItemData[3]), ConvertColor(aItemData[4]), GarvilixConverter.StringToInt32(aItemData[5]), IsShow(aItemData[6]), IsSupportAscend(aItemData[7]));
                        rGroup.Items.Add(rItemData);
                    }

                    // The group is added only after all its items parse, so a failing entry leaves
                    // its group out while groups added earlier stay in pGroups.
                    pGroups.Add(rGroup);
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining groups from loading; only the message is
                // logged and nothing is rethrown, so callers cannot tell a partial load from a
                // full one.
                GarvilixLog.Write("ReadMarket"+ex.Message, TraceLevel.Off);
            }
        }

        /// <summary>
        /// Zero means hidden and any other number means shown; what a non-numeric string yields
        /// depends on StringToInt32.
        /// </summary>
        private static bool IsShow(string strValue)
        {
            int nValue = GarvilixConverter.StringToInt32(strValue);
            if (nValue == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same zero versus non-zero rule as IsShow, applied to the ascending-sort flag.
        /// </summary>
        private static bool IsSupportAscend(string strValue)
        {
            int nValue = GarvilixConverter.StringToInt32(strValue);
            if (nValue == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Parses 'R,G,B' with alpha fixed at 255, so '255,0,0' gives opaque red. Fewer than three
        /// parts, or a part that is not a whole number from 0 to 255, throws, and ReadCol catches
        /// it.
        /// </summary>
        private static Color ConvertColor(string strValue)
        {
            Color rColor = Colors.White;
            string[] aSplitList = strValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            rColor = Color.FromArgb(255,Convert.ToByte(aSplitList[0]),Convert.ToByte(aSplitList[1]),Convert.ToByte(aSplitList[2]));
            return rColor;
        }
    }
}
