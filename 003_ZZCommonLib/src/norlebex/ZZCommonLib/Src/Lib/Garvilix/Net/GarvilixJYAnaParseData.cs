/*
 * Turns a decoded trading reply into lookup tables. The text is split into named blocks wrapped in
 * "<GRID...>" and "</name>" tags, and everything outside those blocks is read as key=value lines.
 * The DealData overloads clear or replace the maps, run GetMapValue, pass any Token to
 * SetCommToken, and succeed only when an Action value was found. Keys and grid names are stored
 * lower-cased, so the getters lower-case their arguments before lookup and return "" or null
 * instead of throwing. Several grid readers treat a grid's first line as a title row, either
 * skipping it or indexing rows from the line after it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ALNOVIK.Garvilix.Common.Net.Decode;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// Holds raw byte values by key; DealData(MSDecodeData) replaces this map with the decoder's
    /// own instance.
    /// </summary>
    public class GarvilixJyAnaParseBytes
    {
        public Dictionary<string, byte[]> m_pValueBytesMap;
        public GarvilixJyAnaParseBytes()
        {
            m_pValueBytesMap = new System.Collections.Generic.Dictionary<string, byte[]>();
        }
    }

    public class GarvilixJYAnaParseData : GarvilixJyAnaParseBytes
    {
        /// <summary>
        /// Key=value pairs found outside grid blocks, keyed by lower-cased name; a later line with
        /// the same key overwrites the earlier value.
        /// </summary>
        public Dictionary<string, string> m_pValueMap;
        /// <summary>
        /// Maps each lower-cased grid name to that block's non-empty lines, unsplit and in order;
        /// when a name repeats, the first block is kept.
        /// </summary>
        public Dictionary<string, string[]> m_pGridMap;
        public List<string[]> m_pGridValue;

        /// <summary>
        /// Chooses decompression and text encoding from the receive head before any parsing.
        /// </summary>
        private IJyParseString ParseString = new GarvilixJyParseStringAdapter();

        public GarvilixJYAnaParseData()
        {
            this.m_pValueMap = new Dictionary<string, string>();
            this.m_pGridMap = new Dictionary<string, string[]>();
            this.m_pGridValue = new List<string[]>();
        }

        /// <summary>
        /// 处理解析数据
        /// </summary>
        /// <param name="decodeData"></param>
        /// <returns></returns>
        public bool DealData(MSDecodeData decodeData)
        {
            // The decoder's byte map is taken by reference before the text is parsed, so it is
            // replaced even when parsing then fails.
            m_pValueBytesMap = decodeData.BytesValueMap;
            return DealData(decodeData.StringData);
        }
        /// <summary>
        /// The clear acts on this object's current dictionaries, which may be shared with an object
        /// copied earlier. Afterwards this object holds the source's dictionaries by reference, so
        /// both objects read and change the same maps. With a null source the maps stay empty.
        /// </summary>
        public void Copy(GarvilixJYAnaParseData pJYAnsData)
        {
            m_pValueMap.Clear();
            m_pGridMap.Clear();
            if (pJYAnsData != null)
            {
                this.m_pValueMap = pJYAnsData.m_pValueMap;
                this.m_pGridMap = pJYAnsData.m_pGridMap;
            }
        }
        public bool DealData(byte[] pData, RecvHeadJy head)
        {
            // The maps are emptied before validation, so a rejected packet leaves no stale values.
            m_pValueMap.Clear();
            m_pGridMap.Clear();
            if (pData == null || head.Head.Length < 1)
            {
                return false;
            }
            string strSrc;
            // Both cases decode through the adapter, which itself switches on head.Zlib and
            // head.Head.Flag.
            if (head.Head.Flag == 2011)
            {
                strSrc = ParseString.GetString(pData, head);
                return DealData(strSrc);
            }
            else
            {
                strSrc = ParseString.GetString(pData, head);
                return DealData(strSrc);
            }
        }

        public bool DealData(string strSrc)
        {
            // The check for "Action" is case-sensitive and runs on the raw text. Input rejected
            // here leaves the maps untouched.
            if (string.IsNullOrEmpty(strSrc) || strSrc.Length <= 0 || strSrc.IndexOf("Action") < 0)
            {
                return false;
            }

            GetMapValue(strSrc, this.m_pGridMap, this.m_pValueMap);
            // Fails when no key=value line was found, even if grid blocks were parsed.
            if (HaveValueMap() <= 0)
            {
                return false;
            }
            // The token is published before the Action check, so a reply with a token but an empty
            // Action value still updates the shared request token.
            SetCommToken();
            string strAction = this.GetValueByName("Action");
            if (strAction == null || strAction.Length <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Decodes the whole array as UTF-8, keeps only the text from the first "Action" onward,
        /// then parses it like the string overload. For example, "xx\r\nAction=5\r\n" is cut to
        /// "Action=5\r\n" and yields action "5". The out maps are this object's own dictionaries,
        /// not copies, so the next DealData call clears them.
        /// </summary>
        public bool DealData(byte[] pData, int nlen, out Dictionary<string, string> pValueMap, out Dictionary<string, string[]> pGridMap)
        {
            string str = Encoding.UTF8.GetString(pData, 0, pData.Length);
            // Non-empty text without "Action" returns here, before the maps are cleared. Empty
            // text goes on and fails at the length check below.
            if (!string.IsNullOrEmpty(str) && str.IndexOf("Action") < 0)
            {
                pValueMap = null;
                pGridMap = null;
                return false;
            }


            m_pValueMap.Clear();
            m_pGridMap.Clear();
            pValueMap = null;
            pGridMap = null;
            // nlen is used only in this check.
            if (pData == null || nlen < 1)
            {
                return false;
            }

            int index = str.IndexOf("Action");
            if (index > -1)
            {
                str = str.Substring(index);

            }

            if (str == null || str.Length <= 0)
            {
                return false;
            }



            GetMapValue(str, this.m_pGridMap, this.m_pValueMap);
            // The out maps are assigned before the checks below, so the caller gets the parsed
            // maps even when false is returned.
            pValueMap = m_pValueMap;
            pGridMap = m_pGridMap;

            if (HaveValueMap() <= 0)
            {
                return false;
            }
            SetCommToken();
            string strAction = this.GetValueByName("Action");
            if (strAction == null || strAction.Length <= 0)
            {
                return false;
            }
            return true;
        }

        public bool IsHaveValueMap()
        {
            if (m_pValueMap == null || m_pValueMap.Count <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns -1 for a null map and the entry count otherwise; callers treat any result at or
        /// below 0 as no data.
        /// </summary>
        public int HaveValueMap()
        {
            if (m_pValueMap == null)
            {
                return -1;
            }
            return m_pValueMap.Count;
        }

        public bool IsHaveGridMap()
        {
            if (m_pGridMap == null || m_pGridMap.Count <= 0)
            {
                return false;
            }
            return true;
        }
        public int HaveGridMap()
        {
            if (m_pGridMap == null)
            {
                return -1;
            }
            return m_pGridMap.Count;
        }

        /// <summary>
        /// Lower-cases the key to match how GetMapValue stored it. Returns "" rather than null when
        /// the map is empty, the key is null or the key is absent.
        /// </summary>
        public string GetValueByName(string strKey)
        {
            if (HaveValueMap() <= 0 || strKey == null)
            {
                return "";
            }
            string findKey = strKey.ToLower();
            if (m_pValueMap.ContainsKey(findKey))
            {
                return m_pValueMap[findKey];
            }
            return "";
        }

        /// <summary>
        /// Compares the reply's Action value with strAction, ignoring case. An empty argument or a
        /// missing Action gives false.
        /// </summary>
        public bool IsAction(string strAction)
        {
            if (strAction == null || strAction.Length < 1)
            {
                return false;
            }
            string strValue = this.GetValueByName("Action").ToLower();
            if (strValue == null || strValue.Length < 1)
            {
                return false;
            }
            return strValue.Equals(strAction.ToLower());
        }

        public string GetAction()
        {
            string strAction = GetValueByName("Action");
            if (strAction == null || strAction.Length < 1)
            {
                return "";
            }
            return strAction;
        }

        public string GetToken()
        {
            string strToken = GetValueByName("Token");
            if (strToken == null || strToken.Length < 1)
            {
                return "";
            }
            return strToken;
        }

        public string GetErrorMessage()
        {
            string strErrorMessage = GetValueByName("ErrorMessage");
            if (strErrorMessage == null || strErrorMessage.Length < 1)
            {
                return "";
            }
            return strErrorMessage;
        }

        /// <summary>
        /// Returns -1 when ErrorNo is absent or empty; otherwise the converted value, with 0 passed
        /// as the converter's fallback.
        /// </summary>
        public int GetErrorNo()
        {
            string strErrorNo = GetValueByName("ErrorNo");
            if (strErrorNo == null || strErrorNo.Length < 1)
            {
                return -1;
            }
            return ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToInt32(strErrorNo, 0);
        }

        // 查询保证金
        public string GetUsedMoney(string keyIndex)
        {
            string nUsed = GetValueByName(keyIndex.ToLower());
            if (nUsed == null || nUsed.Length < 1)
            {
                return "";
            }
            
            // The value stored under keyIndex is used as a column number for row 0 of grid0, and
            // row 0 means the line after the grid's first line. For example, a stored "3" returns
            // the fourth non-empty cell of grid0's second line.
            return GetGridValueByIndex("grid0", 0, int.Parse(nUsed), "|");
        }
        /// <summary>
        /// Trims trailing '|', CR and LF, then splits on '|', so "a|b|\r\n" gives ["a","b"] while
        /// "a||b" keeps its empty middle field. Returns null when buysell is absent or empty.
        /// </summary>
        public string[] GetOrderQueue()
        {
            string[] arrTest;
            string strOrderQiueue = GetValueByName("buysell");
            if (strOrderQiueue == null || strOrderQiueue.Length < 1)
            {
                return null;
            }

            arrTest = strOrderQiueue.TrimEnd('|', '\r', '\n').Split('|');
            return arrTest;
        }
        /// <summary>
        /// 解析key的整型值
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="nDefault"></param>
        /// <returns></returns>
        public int GetIntValue(string strKey, int nDefault)
        {
            if (strKey == null)
            {
                return nDefault;
            }

            string sRet = GetValueByName(strKey.ToLower());
            if (sRet == null || sRet.Length < 1)
            {
                return nDefault;
            }

            return ALNOVIK.Garvilix.Common.Help.GarvilixConverter.StringToInt32(sRet, nDefault);

        }

        /// <summary>
        /// Publishes a non-blank Token from the current value map as the shared request token,
        /// together with CReqBuildBase.CurLoginType and "0". A blank token leaves the shared token
        /// unchanged.
        /// </summary>
        public void SetCommToken()
        {
            string strToken = GetToken();
            string strAction = GetAction();
            if (!string.IsNullOrWhiteSpace(strToken))
            {
                ALNOVIK.Garvilix.Common.MS.Req.CReqBuildBase.SetCommToken(strToken, ALNOVIK.Garvilix.Common.MS.Req.CReqBuildBase.CurLoginType, "0");
            }
        }

        /// <summary>
        /// Grid names are stored lower-cased, so a key built here such as "grid2" matches a
        /// "&lt;GRID2&gt;" block. Returns the raw lines, or null when that grid is missing.
        /// </summary>
        public string[] GetGridData(int nGridNO = 0)
        {
            int nCount = HaveGridMap();
            if (nCount < 1)
            {
                return null;
            }

            string strGridKey = string.Format("grid{0}", nGridNO);
            if (m_pGridMap.ContainsKey(strGridKey))
            {
                return m_pGridMap[strGridKey];
            }

            return null;
        }

        /// <summary>
        /// Splits each non-empty line of the chosen grid on '|' with empty cells dropped, and
        /// returns null when there are no grids.
        /// </summary>
        private List<string[]> GetGridData(string list)
        {
            List<string[]> strList = new List<string[]>();
            strList.Clear();
            int gridCount = this.HaveGridMap();
            if (gridCount < 1)
            {
                return null;
            }

            string[] strArray = null;
            foreach (string strKey in this.m_pGridMap.Keys)
            {
                // Any key fills strArray while it is still null, but grid0 overwrites it when met.
                // The result is grid0 when present, else the first grid the dictionary enumerates.
                if ((strKey.CompareTo("grid0") == 0) || (strArray == null))
                {
                    if (m_pGridMap.ContainsKey(strKey))
                    {

                        strArray = m_pGridMap[strKey];
                    }
                }
            }
            if (strArray == null || strArray.Length <= 0)
            {
                return null;
            }
            for (int i = 0; i < strArray.Length; i++)
            {
                string strTemp = strArray[i];
                if (strTemp == null || strTemp.Length <= 0)
                {
                    continue;
                }
                string[] splitStr = strTemp.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
                strList.Add(splitStr);
            }
            return strList;
        }

        /// <summary>
        /// Concatenates every cell of every line, first line included, with no separator. For
        /// example, lines "h1|h2" and "v1|v2" give "h1h2v1v2". Any exception yields "".
        /// </summary>
        public string GetStringGridData( string strGrid="grid0")
        {
            try
            {
                string gridStr = "";
                List<string[]> griddata = GetGridData(strGrid);
                if (griddata == null)
                {
                    return "";
                }
                for (int i = 0; i < griddata.Count; i++)
                {
                    for (int j = 0; j < griddata[i].Length; j++)
                    {
                        gridStr += griddata[i][j].ToString();
                    }
                }
                return gridStr;
            }
            catch
            {
                return "";
            }

        }
        /** 
         * @brief:获取数据到键值对列表中
         * @param:strSrc，待解析的数据
         * @param:GridMap,保存表格数据MAP
         * @param:VlaueMap 返回键值对MAP
         * @return:void
        */
        private static void GetMapValue(string strSrc, Dictionary<string, string[]> GridMap, Dictionary<string, string> VlaueMap)
        {
            int nStart = 0;
            int nFind = -1;

            // The opening-tag search is case-sensitive: only text starting with "<GRID" opens a
            // block.
            nFind = strSrc.IndexOf("<GRID");
            int nRight = -1;
            string strGridName = "";
            string strGridValue = "";
            int nEnd = -1;

            List<string> retString = new List<string>();

            // Both output maps are cleared first, so each call replaces earlier results rather
            // than merging with them.
            if (GridMap != null)
            {
                GridMap.Clear();
            }

            if (VlaueMap != null)
            {
                VlaueMap.Clear();
            }

            int nLen = strSrc.Length;

            try
            {
                // Each pass handles one grid block: text before the tag goes to retString for the
                // key=value pass, the block body goes to GridMap, and nStart moves past the
                // closing tag. Example: "Action=1\r\n<GRID0>\r\nh1|h2\r\n</GRID0>\r\nToken=x"
                // keeps "Action=1\r\n" as text, gives grid0 the lines ["h1|h2"], then finds no
                // further tag and keeps "\r\nToken=x" as text.
                while (nStart < nLen)
                {
                    // nRight is refreshed only when a tag was found. Otherwise it keeps its
                    // earlier value, which lies before nStart, or stays -1 when no tag ever
                    // appeared, so control falls to the final else and the rest of the text is
                    // kept as key=value text.
                    if (nFind >= 0)
                    {
                        nRight = strSrc.IndexOf(">", nFind);
                    }

                    if (nRight >= nStart)
                    {
                        if (nRight > nStart)
                        {
                            string spStr = strSrc.Substring(nStart, nFind - nStart);
                            retString.Add(spStr);
                        }

                        // The tag name is everything between '<' and the first '>', such as
                        // "GRID0". The closing tag is searched as "</" + name + ">" with the same
                        // casing.
                        strGridName = strSrc.Substring(nFind + 1, nRight - nFind - 1);
                        nEnd = strSrc.IndexOf("</" + strGridName + ">", nFind);
                        if (nEnd >= nStart)
                        {
                            if (GridMap != null)
                            {
                                // The body starts right after "<" + name + ">", at nFind + name
                                // length + 2, and runs up to the closing tag; blank lines are
                                // dropped by the split.
                                strGridValue = strSrc.Substring(nFind + strGridName.Length + 2, nEnd - (nFind + strGridName.Length + 2));
                                char[] split = new char[] { '\r', '\n' };
                                string[] strList = strGridValue.Split(split, StringSplitOptions.RemoveEmptyEntries);
                                if (!GridMap.ContainsKey(strGridName.ToLower()))
                                {
                                    GridMap.Add(strGridName.ToLower(), strList);
                                }
                            }
                        }
                        else
                        {
                            //不完整包
                            string spStr = strSrc.Substring(nFind);
                            retString.Add(spStr);
                            break;
                        }
                    }
                    else
                    {
                        string spStr = strSrc.Substring(nStart);
                        retString.Add(spStr);
                        break;
                    }

                    // "</name>" is the name length plus 3 characters long, so nStart lands on the
                    // first character after the closing tag.
                    nStart = nEnd + strGridName.Length + 3;
                    nFind = strSrc.IndexOf("<GRID", nStart);
                }

                // A line becomes a pair only when its first '=' has at least one character before
                // it. The key is lower-cased and split at that first '=', so "A=b=c" gives key "a"
                // with value "b=c", while "=x" and lines without '=' are ignored.
                if (VlaueMap != null)
                {
                    int iPos = -1;
                    string strKey = null;
                    string strValue = null;
                    for (int i = 0; i < retString.Count; i++)
                    {
                        string strTemp = retString[i];
                        string[] strList = strTemp.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string strItem in strList)
                        {
                            if (strItem == null)
                            {
                                continue;
                            }
                            iPos = strItem.IndexOf("=");
                            if (iPos > 0 && iPos < strItem.Length)
                            {
                                strKey = strItem.Substring(0, iPos).ToLower();
                                strValue = strItem.Substring(iPos + 1);
                                if (VlaueMap.ContainsKey(strKey))
                                {
                                    VlaueMap[strKey] = strValue;
                                }
                                else
                                {
                                    VlaueMap.Add(strKey, strValue);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here. The value map is filled only after the grid loop,
                // so a failure inside that loop leaves it empty while grids already stored remain.
                string s = ex.Message;
                s = null; //不处理
            }
        }

        /// <summary>
        /// Returns true only for the three error numbers listed; for example, a GetErrorNo result
        /// of -207001 gives true.
        /// </summary>
        public static bool IsLoginOutError(int nErrorNo)
        {
            switch (nErrorNo)
            {
                case -207001:     //用户未登录或登录超时
                case -204009:     //无交易权限
                case -204007:     //客户已被强制退出
                    return true;

            }
            return false;
        }


        /// <summary>
        /// Case-insensitive key presence test; false for an empty map or a null or empty key.
        /// </summary>
        public bool IsContainKey(string strkey)
        {
            if (HaveValueMap() <= 0 || string.IsNullOrEmpty(strkey))
            {
                return false;
            }

            if (m_pValueMap.ContainsKey(strkey.ToLower()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Case-insensitive lookup that returns "" when the map is empty, the key is null or empty,
        /// or the key is absent.
        /// </summary>
        public string GetMapValueByKey(string strKeys)
        {
            try
            {
                string keys = strKeys;
                if (HaveValueMap() <= 0 || string.IsNullOrEmpty(keys))
                {
                    return "";
                }

                if (m_pValueMap.ContainsKey(keys.ToLower()))
                {
                    return m_pValueMap[keys.ToLower()];
                }
            }
            catch
            {
                return "";
            }
            return "";
        }

        /// <summary>
        /// Reads arrGrid[nRow + 1], so nRow counts from the line after the grid's first line, and
        /// nRow -1 addresses the first line itself. Cells are split with empty entries removed, so
        /// nCol counts only non-empty cells. Example: lines "h1|h2" and "v1|v2" with nRow 0 and
        /// nCol 1 give "v2". An index past the end throws, and the catch returns "".
        /// </summary>
        public string GetGridValueByIndex(string gridKey, int nRow, int nCol, string spStr = "|")
        {
            try
            {
                if (HaveGridMap() <= 0 || nRow < (-1) || nCol < (-1))
                {
                    return "";
                }

                if (string.IsNullOrEmpty(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] arrGrid = m_pGridMap[gridKey.ToLower()];
                    if (arrGrid == null || arrGrid.Length < 1 || arrGrid.Length < nRow)
                    {
                        return "";
                    }

                    string[] temp = arrGrid[nRow + 1].Split(new string[] { spStr }, StringSplitOptions.RemoveEmptyEntries);
                    if (temp == null || temp.Length < nCol)
                    {
                        return "";
                    }

                    return temp[nCol];
                }

                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Splits every line, first line included, with StringSplitOptions.None so empty cells keep
        /// their positions: "a||c" gives ["a","","c"]. A null or empty key means grid0, and a
        /// missing or empty grid gives null.
        /// </summary>
        public List<string[]> GetGridValue(string gridKey = "grid0", string spStr = "|")
        {
            try
            {
                List<string[]> wc_ls = new List<string[]>();

                if (string.IsNullOrEmpty(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] list = m_pGridMap[gridKey.ToLower()];
                    if (list == null || list.Length < 1)
                    {
                        return null;
                    }

                    for (int i = 0; i < list.Length; i++)
                    {
                        wc_ls.Add(list[i].Split(new string[] { spStr }, StringSplitOptions.None));
                    }
                    return wc_ls;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Like GetGridValue but drops empty cells, so "a||c" gives ["a","c"] and later columns
        /// shift left.
        /// </summary>
        public List<string[]> GetGridValueEX(string gridKey = "grid0", string spStr = "|")
        {
            try
            {
                List<string[]> wc_ls = new List<string[]>();

                if (string.IsNullOrEmpty(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] list = m_pGridMap[gridKey.ToLower()];
                    if (list == null || list.Length < 1)
                    {
                        return null;
                    }

                    for (int i = 0; i < list.Length; i++)
                    {
                        wc_ls.Add(list[i].Split(new string[] { spStr }, StringSplitOptions.RemoveEmptyEntries));
                    }

                    return wc_ls;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// With btitle set, the first line is removed from the newly built list, so m_pGridMap
        /// itself is left unchanged.
        /// </summary>
        public List<string[]> GetGridValue(string gridKey, bool btitle, string spStr = "|")
        {
            List<string[]> wc_ls = GetGridValue(gridKey, spStr);
            if (wc_ls == null || wc_ls.Count < 1)
            {
                return wc_ls;
            }

            if (btitle)
            {
                wc_ls.RemoveAt(0);
            }
            return wc_ls;
        }

        protected List<string[]> GetGridValueEX(string gridKey, bool btitle, string spStr = "|")
        {
            List<string[]> wc_ls = GetGridValueEX(gridKey, spStr);
            if (wc_ls == null || wc_ls.Count < 1)
            {
                return wc_ls;
            }

            if (btitle)
            {
                wc_ls.RemoveAt(0);
            }
            return wc_ls;
        }

        /// <summary>
        /// Reads from the supplied map instead of m_pGridMap; a null map throws inside the try and
        /// yields null.
        /// </summary>
        protected List<string[]> GetGridValueEX(string gridKey, Dictionary<string, string[]> pGridMap, string spStr = "|")
        {
            try
            {
                List<string[]> wc_ls = new List<string[]>();

                if (string.IsNullOrEmpty(gridKey))
                {
                    gridKey = "grid0";
                }

                if (pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] list = pGridMap[gridKey.ToLower()];
                    if (list == null || list.Length < 1)
                    {
                        return null;
                    }

                    for (int i = 0; i < list.Length; i++)
                    {
                        wc_ls.Add(list[i].Split(new string[] { spStr }, StringSplitOptions.RemoveEmptyEntries));
                    }

                    return wc_ls;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the grid as text with "\r\n" after every line, first line included; for
        /// example, two lines give "h1|h2\r\nv1|v2\r\n". Returns null for a missing or empty grid.
        /// </summary>
        public string GetGridValueToString(string gridKey, string spStr = "|")
        {
            try
            {
                string strTemp = "";
                if (string.IsNullOrWhiteSpace(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] list = m_pGridMap[gridKey.ToLower()];
                    if (list == null || list.Length < 1)
                    {
                        return null;
                    }

                    for (int i = 0; i < list.Length; i++)
                    {
                        strTemp += list[i];
                        strTemp += "\r\n";
                    }

                    return strTemp;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same as GetGridValueToString but starts at the second line, so the first line is left
        /// out and a one-line grid gives "".
        /// </summary>
        public string GetGridValueToStringEx(string gridKey, string spStr = "|")
        {
            try
            {
                string strTemp = "";
                if (string.IsNullOrWhiteSpace(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] list = m_pGridMap[gridKey.ToLower()];
                    if (list == null || list.Length < 1)
                    {
                        return null;
                    }

                    for (int i = 1; i < list.Length; i++)
                    {
                        strTemp += list[i];
                        strTemp += "\r\n";
                    }

                    return strTemp;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a new list holding the grid's raw lines; an exception is logged through
        /// GarvilixLog before null is returned.
        /// </summary>
        public List<string> GetGridValueToList(string gridKey, string spStr = "|")
        {
            try
            {
                List<string> listTemp = new List<string>();
                if (string.IsNullOrEmpty(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] list = m_pGridMap[gridKey.ToLower()];
                    if (list == null || list.Length < 1)
                    {
                        return null;
                    }

                    for (int i = 0; i < list.Length; i++)
                    {
                        listTemp.Add(list[i]);
                    }

                    return listTemp;
                }

                return null;
            }
            catch (Exception ex)
            {
                ALNOVIK.Garvilix.Common.Help.GarvilixLog.Write("GetGridValueToList." + ex.Message, ALNOVIK.Garvilix.Common.Help.TraceLevel.Off);
                return null;
            }
        }

        // 交易5.16协议创建
        public string GetGridValueByIndex(int nCol, string strValue, int nValueCol, string gridKey = "grid0", string spStr = "|")
        {
            try
            {
                if (HaveGridMap() <= 0 || nCol < 0 || nValueCol < 0)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(gridKey))
                {
                    gridKey = "grid0";
                }

                if (m_pGridMap.ContainsKey(gridKey.ToLower()))
                {
                    string[] arrGrid = m_pGridMap[gridKey.ToLower()];
                    if (arrGrid == null || arrGrid.Length < 1)
                    {
                        return "";
                    }

                    // Scans the lines from the first one on, splitting with empty cells removed.
                    // Returns cell nCol of the first line whose cell nValueCol equals strValue
                    // exactly, with case counting. Example: lines "code|name" and "600|abc" with
                    // nValueCol 0, strValue "600" and nCol 1 give "abc".
                    for (int i = 0; i < arrGrid.Length; i++)
                    {
                        string[] temp = arrGrid[i].Split(new string[] { spStr }, StringSplitOptions.RemoveEmptyEntries);
                        // A line too short for either column ends the whole search with "" instead
                        // of moving on to the next line.
                        if (temp == null || temp.Length <= nCol || temp.Length <= nValueCol)
                        {
                            return "";
                        }
                        if (temp[nValueCol] == strValue)
                        {
                            return temp[nCol];
                        }
                    }
                    return "";
                }
                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Reads grid0 through GetGridValue with a null key, so empty cells keep their positions.
        /// Returns the index of the first cell in row rowIndex that contains strKey as a substring,
        /// so "Price" matches "BuyPrice"; returns -1 when no cell matches or the grid is missing.
        /// </summary>
        public int GetColIndex(string strKey, int rowIndex = 0, string gridKey = "grid0", string spStr = "|")
        {
            int nCol = -1;
            List<string[]> tree = GetGridValue(null, "|");
            if (tree == null || tree.Count < 1) return nCol;

            string[] key = tree[rowIndex];
            for (int i = 0; i < key.Length; i++)
            {
                if (key[i].Contains(strKey))
                {
                    nCol = i;
                    break;
                }
            }
            return nCol;
        }

    }
}
