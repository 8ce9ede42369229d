/*
 * Loads a request/answer format INI file into one shared configuration object and answers
 * per-action key lookups from it. Init hands the file's lines to ZZFileHelp.AnalyzeStrings, which
 * fills the section list and a map from action key to its name/value entries. GetParseList then
 * reads the [CommParseKey] Unicode, GBK and BindData lists and the [Encrypt] RC4Key. GetReqKeys,
 * GetAnsKeys and GetBytesKeys split an action's "req", "ans" or "Bytes" value on '|', and the
 * Is*Key predicates test a field name against those lists or against a fixed per-action table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using ALNOVIK.Garvilix.Common.Storage;

namespace ALNOVIK.Garvilix.Common.AppData
{
    public class GarvilixMSConfig
    {
        public bool IsInit { get { return bInit; } }
        /// <summary>
        /// Set only at the end of Init, after AnalyzeStrings has run and GetParseList has been
        /// started.
        /// </summary>
        private bool bInit;

        //字符的保存位置
        List<string> _sections = new List<string>();
        /// <summary>
        /// Outer key is an action section name; inner map holds that section's entries such as
        /// "req", "ans" and "Bytes".
        /// </summary>
        Dictionary<string, Dictionary<string, string>> _actionMapDatas = new Dictionary<string, Dictionary<string, string>>();
        IList<string> _unicodeKeys;
        IList<string> _gbkKeys;
        IList<string> _bindDataKeys;
        /// <summary>
        /// Built lazily by BytesDataKeys and not read from the INI file.
        /// </summary>
        Dictionary<string,IList<string>> _bytesDataKeys;
        string _rc4Key = string.Empty;

        static GarvilixMSConfig _instance = new GarvilixMSConfig();
        public static GarvilixMSConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GarvilixMSConfig();
                }
                return _instance;
            }
        }

        /// IniFile的Section字符数组
        public List<string> Sections { get { return _sections; } }
        /// IniFile的协议集合
         public Dictionary<string, Dictionary<string, string>> ActionMapDatas { get { return _actionMapDatas; } }

         /// <summary>
         /// Each of these getters creates an empty list on first access, so callers get a list
         /// rather than null; GetParseList later replaces the field with the list parsed from the
         /// file.
         /// </summary>
         public IList<string> UnicodeActions { get { if (_unicodeKeys == null) { _unicodeKeys = new List<string>(); } return _unicodeKeys; } }
         public IList<string> GBKActions { get { if (_gbkKeys == null) { _gbkKeys = new List<string>(); } return _gbkKeys; } }
        public IList<string> BindDataKeys { get { if (_bindDataKeys == null) { _bindDataKeys = new List<string>(); } return _bindDataKeys; } }
        /// 服务器应答RC4解密的密钥（[Encrypt] RC4Key）
        public string RC4Key { get { return _rc4Key; } }

        public Dictionary<string, IList<string>> BytesDataKeys
        {
            get
            {
                // Fixed table: action "20109" maps to six field names and "64" to nine; other
                // actions have no entry, so IsBytesKeyEx returns false for them.
                if (_bytesDataKeys == null) { 
                    _bytesDataKeys = new Dictionary<string,IList<string>>();

                    IList<string>iKeys = new List<string>();
                    iKeys.Add("BinData"); iKeys.Add("Grid"); iKeys.Add("Level2Bin"); iKeys.Add("Lead"); iKeys.Add("ChiCangL"); iKeys.Add("WTAccount");
                    _bytesDataKeys.Add("20109", iKeys);
                    iKeys = new List<string>();
                    iKeys.Add("BinData"); iKeys.Add("Grid"); iKeys.Add("Level2Bin"); iKeys.Add("AccountList"); iKeys.Add("ChiCangL");
                    iKeys.Add("Account"); iKeys.Add("AccountType"); iKeys.Add("YybCode"); iKeys.Add("WTAccount");
                    _bytesDataKeys.Add("64", iKeys);
                    }
                return _bytesDataKeys;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        private GarvilixMSConfig()
        {
        }

        /// <summary>
        /// 初始化配置文件列表
        /// </summary>
        public void Init(TelbeDorIniFile pFile)
        {
            // Once bInit is set, later calls return here and the file is not parsed again.
            if (bInit)
                return ;
            //将字符串数组解析成section和store对象。集
            ZZFileHelp.AnalyzeStrings(pFile.m_aystrFileContainer, ref _sections, ref _actionMapDatas, ';');
            //初始化目录
            GetParseList(pFile);
            bInit = true;
        }

        /// <summary>
        /// Reads /GarvilixData/IniFile/FormatReqAns.ini through TelbeDorIniFile and passes it to
        /// Init, but only while IsInit is false.
        /// </summary>
        public async static Task InitAsync()
        {
            if (!Instance.IsInit)
            {
                TelbeDorIniFile pFile = new TelbeDorIniFile();
                await pFile.OpenAppFileAsync("/GarvilixData/IniFile/FormatReqAns.ini");
                await pFile.ReadAllFileAsync();
                Instance.Init(pFile);
            }
        }

        /// <summary>
        /// Returns the number of '|'-separated request field names for actionkey and puts them in
        /// ayReq; ayReq stays null and 0 is returned when the action, its "req" entry or a
        /// non-blank value is missing.
        /// </summary>
        public int GetReqKeys(string actionkey, out string[] ayReq)
        {
            InitAsync();
            ayReq = null;
            if (!ActionMapDatas.ContainsKey(actionkey))
                return 0;
            if (!ActionMapDatas[actionkey].ContainsKey("req"))
                return 0;
            string value = ActionMapDatas[actionkey]["req"];
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            // Empty pieces are dropped, so "Code|Name||" gives {"Code","Name"} and a count of 2.
            ayReq = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            return ayReq.Length;
        }

        /// <summary>
        /// Same lookup as GetReqKeys but on the "ans" entry.
        /// </summary>
        public int GetAnsKeys(string actionkey, out string[] ayReq)
        {
            InitAsync();
            ayReq = null;
            if (!ActionMapDatas.ContainsKey(actionkey))
                return 0;
            if (!ActionMapDatas[actionkey].ContainsKey("ans"))
                return 0;
            string value = ActionMapDatas[actionkey]["ans"];
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            ayReq = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            return ayReq.Length;
        }

        /// <summary>
        /// Same lookup on the "Bytes" entry; IsBytesKey relies on it.
        /// </summary>
        public int GetBytesKeys(string actionkey, out string[] ayReq)
        {
            InitAsync();
            ayReq = null;
            if (!ActionMapDatas.ContainsKey(actionkey))
                return 0;
            if (!ActionMapDatas[actionkey].ContainsKey("Bytes"))
                return 0;
            string value = ActionMapDatas[actionkey]["Bytes"];
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            ayReq = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            return ayReq.Length;
        }

        public bool IsGridKey(String key, String action="0")
        {
            // Only the field name "Grid" qualifies, and not for actions "20109", "64" or "44":
            // IsGridKey("Grid") with the default action "0" is true, IsGridKey("Grid","64") is
            // false.
            if (key == "Grid" && action != "20109" && action != "64" && action != "44")
                return true;
            return false;
        }

        public bool IsUnicodeKey(String key, String action = "0")
        {
            if (UnicodeActions == null) return false;
            return UnicodeActions.Contains(key);
        }

        public bool IsGBKKey(String key, String action = "0")
        {
            if (GBKActions == null) return false;
            return GBKActions.Contains(key);
        }

        /// <summary>
        /// A_BindData 非 20109|64|44|32会话 均为BindData绑定数据。
        /// </summary>
        public bool IsBindDataKey(String key, String action = "0")
        {
            // Actions "20109", "64", "44" and "32" never count as bind data; for any other action
            // the key must be in the [CommParseKey] BindData list.
            if (BindDataKeys == null || action == "20109" || action == "64" || action == "44" || action=="32")
                return false;
            return BindDataKeys.Contains(key);
        }

        /// <summary>
        /// 53此项(20109|64)带bin数据、ajax数据的一定是新合约
        /// </summary>
        public bool IsBytesKeyEx(String key, String action = "0")
        {
            // Uses the hard-coded BytesDataKeys table, not the INI "Bytes" entry used by
            // IsBytesKey; e.g. ("WTAccount","64") is true and ("AccountList","20109") is false.
            if (BindDataKeys == null || !BytesDataKeys.ContainsKey(action)) 
                return false;
            return BytesDataKeys[action].Contains(key);
        }

        public bool IsBytesKey(String key, String action = "0")
        {
            string[] bkey;
            // Only the out array is used; when the action has no usable "Bytes" value bkey stays
            // null and the result is false.
            GetBytesKeys(action, out bkey);
            if (bkey == null)
                return false;
            return bkey.Contains(key);
        }

        protected async void GetParseList(TelbeDorIniFile pFile)
        {
            string str;
            // Values are '|'-separated and split with empty pieces removed, so a value such as
            // "CheckKEY|" yields just "CheckKEY".
            str = await pFile.GetString("CommParseKey", "Unicode", "From|ErrorMessage|OnLineMessage",true);
            _unicodeKeys = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            str = await pFile.GetString("CommParseKey", "GBK", "CheckKEY|",true);
            _gbkKeys = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            str = await pFile.GetString("CommParseKey", "BindData", "BinData|",true);
            _bindDataKeys = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Stored as returned and exposed through RC4Key.
            _rc4Key = await pFile.GetString("Encrypt", "RC4Key", string.Empty, true);
        }

    }
}
