/*
 * Builds request packets for market-data and watchlist calls to a quote server. Each public method
 * feeds a function action code and a header flag into the inherited builder, then adds parameters
 * in a fixed order with AddParam, and finally returns the packet that GetRequestData produces. The
 * first class covers watchlist download, add/delete and update, plus notice list and notice detail
 * requests, using literal key strings. The second class covers trend, K-line, watchlist info,
 * market menu, sorting, tick, latest view, search and inner/outer volume requests, mostly keyed by
 * CGarvilixRequestParamID constants. Every method calls AddAction and AddFlag before any AddParam
 * call, and the defaults of each class's methods match that class's constructor flag.
 */
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.MS.Req
{
    /// <summary>
    /// 行情Req数据的包装，可用于扩展变量
    /// </summary>
    public sealed class GarvilixReqHqBuild : CReqBuildBase
    {
        /// <summary>
        /// Req包头flag
        /// </summary>
        /// <param name="nFlag">Req包头flag长度，2003带标志，默认2003，2002不带标志</param>
        public GarvilixReqHqBuild(short nFlag = 2003)
            : base(nFlag)
        { }

        #region 自选
        /// <summary>
        /// 自选下载
        /// </summary>
        /// <param name="action"></param>
        /// <param name="nHead_Flag"></param>
        /// <returns></returns>
        public GarvilixJySendCashe GetRequestDownUserStockStr(string groupNo, string action = "59", short nHead_Flag = 2003)
        {
            //StockIndex上下次拉取位置增加1
            //errorno为自选组编号

            AddAction(action);
            // The per-call flag is applied right after the action, so parameters are added only
            // once action and header are in place.
            AddFlag(nHead_Flag);

            // StockIndex is fixed at "1" for every call here rather than taken from the caller, so
            // this method always asks from the same index.
            AddParam("StockIndex", "1");
            // The watchlist group number travels under the lowercase key "errorno". The add/delete
            // and update requests below use "ErrorNo" for the same value, so keep each spelling as
            // written.
            AddParam("errorno", groupNo);
            AddParam("Direction", "1");
            AddParam("CheckKEY", "1");
            AddParam("MobileType", "3");
            // Token and Volume are added as empty strings rather than left out, so the keys are
            // present with no value.
            AddParam("Token", "");
            AddParam("form", "garvilix");
            AddParam("Volume", "");
            //分页操作
            AddParam("StartPos", "0");
            // Paging is fixed at StartPos 0 with MaxCount 200, so one call asks for at most 200
            // entries starting from the first. Larger watchlists would need these values exposed
            // as parameters.
            AddParam("MaxCount", "200");

            //获得值
            return GetRequestData();
        }

        /// <summary>
        /// 添加或者删除自选股
        /// </summary>
        /// <returns>0添加1删除</returns>
        public GarvilixJySendCashe GetRequestAddorDelUserStockStr(int nDirection, string sCode, string groupNo, string action = "47", short nHead_Flag = 2003)
        {
            // Action 47 is the default; a caller can pass another action code, and the parameters
            // below are still added the same way.
            AddAction(action);
            AddFlag(nHead_Flag);

            // nDirection is sent as given with no range check; per the summary, 0 means add and 1
            // means delete, so any other integer reaches the server unchanged.
            AddParam("Direction", nDirection);
            AddParam("StockCode", sCode);
            // sCode is a single stock code and groupNo selects the target watchlist group.
            AddParam("ErrorNo", groupNo);

            return GetRequestData();
        }

        /// <summary>
        /// 更新自选股(更新次数少，包头多)
        /// </summary>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetRequestUpdateUserStockStr(string sAction, string groupNo, string codeStr, string action = "30", short nHead_Flag = 2003)
        {
            // The action code sent is the action argument, default "30". The sAction argument
            // plays no part in building the packet.
            AddAction(action);
            AddFlag(nHead_Flag);

            // codeStr carries the whole code list under "Grid" in one parameter, so its separator
            // format must be what the server expects. The update sends the full list at once
            // rather than one code per call.
            AddParam("Grid", codeStr);
            AddParam("ErrorNo", groupNo);
            AddParam("Token", "");
            return GetRequestData();
        }
        #endregion  

        #region 公告
        /// <summary>
        /// Requests a page of notices: startPos and maxCount page through the list, and menu_ID and
        /// op_type select which notices.
        /// </summary>
        public GarvilixJySendCashe GetReqNotify(int startPos, int maxCount, string menu_ID = "",
            string op_type = "0", int custom = 0, string action = "41035", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            // menu_id and op_type are always added, even when menu_ID is empty, so the server
            // always receives both keys.
            AddParam("menu_id", menu_ID);
            AddParam("op_type", op_type);
            // custom_id is only sent when a menu is named. For example, menu_ID "" or "  " with
            // custom 5 sends no custom_id, while menu_ID "12" with custom 5 sends custom_id 5.
            if (!string.IsNullOrWhiteSpace(menu_ID))
            {
                AddParam("custom_id", custom);
            }

            //请求起始位置与最大数量
            AddParam("StartPos", startPos);
            // startPos and maxCount are forwarded as ints with no bounds check, so zero or
            // negative values go out unchanged.
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// Unlike GetReqNotify, this request always sends custom_id alongside menu_id, whatever
        /// menu_ID holds, and it has no paging fields.
        /// </summary>
        public GarvilixJySendCashe GetOrderNotify(string menu_ID, int custom, string action = "41033", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("menu_id", menu_ID);
            AddParam("custom_id", custom);

            return GetRequestData();
        }
        #endregion
    }

    /// <summary>
    /// A variant builder whose methods default to header flag 2011; its parameter keys mostly come
    /// from CGarvilixRequestParamID constants instead of literal strings.
    /// </summary>
    public class GarvilixReqHqBuildEx : CReqBuildBaseEx
    {
        public GarvilixReqHqBuildEx(short nFlag = 2011) : base(nFlag) { }
        /// <summary>
        /// This constructor registers the action right after base construction. Every method in the
        /// class also calls AddAction with its own action argument, so using both on one instance
        /// adds the action twice.
        /// </summary>
        public GarvilixReqHqBuildEx(string action, short nFlag = 2011) : base(nFlag)
        {
            AddAction(action);
        }

        #region 函数1：分时走势主图 20109
        /// <summary>
        /// 函数1：分时走势主图 20109
        /// </summary>               
        /// <param code="StockCode">代码</param>
        /// <param code="StartPos">当前页起始位置,从0开始</param>
        /// <param code="Level">1：上级数据requestID方式 2： 盘口方式请求 档次数，一档到五档，为1,2,3,4,5 </param>
        /// <param code="AccountIndex">交易序号</param>
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetTrend(string code, int startPos, string level, int accountIndex,
                                                  string action = "20109", short nHead_Flag = 2011)
        {
            // Action first, then flag, then parameters: the same order as every other method, so
            // new requests should follow it.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StockCode, code);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            // level is passed as a string, so values such as "1" to "5" are sent as text rather
            // than numbers.
            AddParam(CGarvilixRequestParamID.Level, level);
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            return GetRequestData();
        }
        #endregion

        #region 函数2：K线3图 64
        /// <summary>
        /// 函数2：K线3图 64
        /// </summary>               
        /// <param code="StockCode">代码</param>        
        /// <param code="garvilixDirection">横向位置（为0，则横向最大化时的数据包</param>
        /// <param code="weight">1为不复权(默认)，2为向后复权，复权当天--最大，往前复权</param>
        /// <param code="StartPos">当前页起始位置,从0开始</param>
        /// <param code="MaxCount">本次请求需要的最大数目</param>
        /// <param code="Volume">除权除息时间</param>
        /// <param code="StockIndex">当前页上一个代码位置在用户投资品种列表里的下标,从1开始</param>
        /// <param code="holdings">为持仓交易中加入下面参数 YybCode  5位营业部代码</param>
        /// <param code="Level">1：上级数据requestID方式 2： 盘口方式请求 档次数，一档到五档，为1,2,3,4,5 </param>
        /// <param code="title">K线图 “K”表示日K线，"!1"表示一分钟K线，“!5” 表示5分钟，"!15"表示15分钟，"!30"表示30分钟，""!60”表示60分钟</param>
        /// <param code="AccountIndex">交易序号</param>
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetTech(string code, int startPos, int maxCount, int stockIndex, int volUnit,
                                                 int directionLine, int weight, string level, string title, string holdings, int accountIndex,
                                                string action = "64", short nHead_Flag = 2011)
        {
            // The K-line request sends eleven parameters. Several caller names differ from the key
            // used, so the mapping below matters when adding or renaming arguments.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StockCode, code);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, maxCount);
            AddParam(CGarvilixRequestParamID.StockIndex, stockIndex);
            // volUnit is sent under the Volume key.
            AddParam(CGarvilixRequestParamID.Volume, volUnit);
            // directionLine is sent under GarvilixDirection; per the summary, 0 asks for the
            // landscape-maximised data packet.
            AddParam(CGarvilixRequestParamID.GarvilixDirection, directionLine);
            // The rights-adjustment mode (weight: 1 none, 2 backward) goes out under the
            // BankDirection key, not a key of its own.
            AddParam(CGarvilixRequestParamID.BankDirection, weight);
            AddParam(CGarvilixRequestParamID.Level, level);
            AddParam(CGarvilixRequestParamID.Title, title);
            // holdings is sent under YybCode; per the summary it is only meant to carry a branch
            // code for holding-trade requests.
            AddParam(CGarvilixRequestParamID.YybCode, holdings);
            // accountIndex is added last, after title, matching the order of GetTrend, where
            // AccountIndex also comes last.
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            return GetRequestData();
        }
        #endregion

        #region 函数3：用户自选信息 89
        /// <summary>
        /// 函数3：用户自选信息 89
        /// </summary>               
        /// <param code="StartPos">当前页起始位置,从0开始</param>
        /// <param code="MaxCount">最大数目个数</param>
        /// <param code="StockErrorNo">自选股组号 -1则全部股</param>
        /// <param code="StockIndex">横向最大化位置,有可能翻页</param>
        /// <param code="AccountIndex">交易序号</param>
        /// <param code="DeviceType">0:手机，1:PC</param>
        /// <param code="GarvilixDirection">1 横向最大化，0横竖屏一样</param>           
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetUserStock(int nStartPos, int nMaxCount, int errorNo, int stockIndex,
                                                           int accountIndex, string deviceType, string direction,
                                                            string action = "89", short nHead_Flag = 2011)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            // Paging comes first here, then the group selector; per the summary, errorNo -1 asks
            // for all groups.
            AddParam(CGarvilixRequestParamID.StartPos, nStartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            // errorNo is sent under StockErrorNo, not the ErrorNo key used by the watchlist
            // requests in the first class.
            AddParam(CGarvilixRequestParamID.StockErrorNo, errorNo);
            AddParam(CGarvilixRequestParamID.StockIndex, stockIndex);
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            AddParam(CGarvilixRequestParamID.DeviceType, deviceType);
            // direction is a string, so callers pass "0" or "1" as text.
            AddParam(CGarvilixRequestParamID.GarvilixDirection, direction);
            return GetRequestData();
        }
        #endregion

        #region 函数4：市场菜单 20190
        /// <summary>
        /// 函数4：市场菜单 20190
        /// </summary>         
        /// <param code="BankIndent">20190发送时传空即可，格式为frm202012053001</param>
        /// <param code="Volume">菜单crc21检验码，20190格式填写"0"。</param>
        /// <param code="AccountType">账号类型：1:股票；0:非股票</param>
        /// <param code="Server">0:手机，1:PC</param>               
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetMarketMenu(string menuVersion, string vloumeCRC = "0", int accountType = 1,
                                                             string server = "0", string action = "20190",
                                                             short nHead_Flag = 2011)
        {
            // Only three parameters are built, all with literal key strings rather than
            // CGarvilixRequestParamID constants.
            AddAction(action);
            AddFlag(nHead_Flag);
            // menuVersion travels under "BankIndent"; per the summary, an empty string is fine for
            // action 20190.
            AddParam("BankIndent", menuVersion);
            // vloumeCRC defaults to "0", the value the summary gives for action 20190.
            AddParam("Volume", vloumeCRC);
            AddParam("AccountType", accountType);
            return GetRequestData();
        }
        #endregion

        #region 函数5：排序 20191
        /// <summary>
        /// 函数5：排序 20191
        /// </summary>               
        /// <param code="StartPos">当前页起始位置,从0开始</param>
        /// <param code="MaxCount">最大数目个数</param>
        /// <param code="AccountIndex">左侧字段索引；S_Column索引</param>
        /// <param code="GarvilixDirection">0为左侧，1为右侧</param>
        /// <param code="StockCode">品种</param>
        /// <param code="DeviceType">0:手机，1:PC</param>
        /// <param code="Lead">0，降序 1升序</param>             
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetStockSort(int nStartPos, int nMaxCount, int sortIndex, string direction,
                                                  string stockType, string lead, string action = "20191",
                                                  string deviceType = "0", short nHead_Flag = 2011)
        {
            // In the signature, the default action comes before deviceType, so a positional caller
            // who wants to set the device type must also pass the action.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, nStartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            // The sort column index is carried under the AccountIndex key, not a sort-specific
            // one.
            AddParam(CGarvilixRequestParamID.AccountIndex, sortIndex);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, direction);
            // stockType, the category to sort within, is sent under StockCode.
            AddParam(CGarvilixRequestParamID.StockCode, stockType);
            AddParam(CGarvilixRequestParamID.DeviceType, deviceType);
            // lead sets sort order per the summary: "0" descending, "1" ascending.
            AddParam(CGarvilixRequestParamID.Lead, lead);
            return GetRequestData();
        }
        #endregion

        #region 函数6：逐笔列表 
        /// <summary>
        /// 函数6：逐笔列表 44
        /// </summary>               
        /// <param code="StartPos">当前页起始位置,从0开始</param>
        /// <param code="MaxCount">最大数目个数</param>
        /// <param code="StockCode">代码</param>
        /// <param code="nLevel">1：上级数据requestID方式 2： 盘口方式请求 档次数，一档到五档，为1,2,3,4,5 </param>
        /// <param code="AccountIndex">交易序号</param>       
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetTick(string code, int nStartPos, int nMaxCount, string level, int accountIndex,
                                                 string action = "44", short nHead_Flag = 2011)
        {
            // Paging parameters are added before the stock code here, while GetTrend adds the code
            // first.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, nStartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.StockCode, code);
            // level is again a string, matching GetTrend and GetTech.
            AddParam(CGarvilixRequestParamID.Level, level);
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            return GetRequestData();
        }
        #endregion

        #region 函数7：最新看盘 60
        /// <summary>
        /// 函数7：最新看盘 60
        /// 最新看盘：包括查询自选代码列表，查询最新交易代码
        /// </summary>               
        /// <param code="StartPos">当前页起始位置,从0开始</param>
        /// <param code="MaxCount">最大数目个数</param>
        /// <param code="stockcode">代码。如果填写空，用于查询自选代码列表</param>
        /// <param code="StockIndex">当前页上一个代码位置在用户投资品种列表里的下标,从1开始</param>        
        /// <param code="DeviceType">0:手机，1:PC</param>  
        /// <param code="AccountIndex">交易序号</param>
        /// <param code="GarvilixDirection">横向位置（为0，则横向最大化时的数据包）</param>
        /// <param code="Lead">用于指明是向前还是往后请求数据 =0往前请求，=1往后面请求 70955,70956增加请求参数 </param>         
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetLastView(int nStartPos, int nMaxCount, string stockcode, int stockIndex,
                                                     string deviceType, int accountIndex, string direction, string lead,
                                                     string action = "60", short nHead_Flag = 2011)
        {
            // The latest-view request mixes watchlist listing and single-code lookup; which one
            // happens depends on stockcode.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, nStartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            // The code goes out under Grid rather than StockCode. Per the summary, an empty string
            // turns this into a watchlist code query.
            AddParam(CGarvilixRequestParamID.Grid, stockcode);
            AddParam(CGarvilixRequestParamID.StockIndex, stockIndex);
            AddParam(CGarvilixRequestParamID.DeviceType, deviceType);
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, direction);
            // lead picks the paging direction: "0" requests earlier data, "1" later data.
            AddParam(CGarvilixRequestParamID.Lead, lead);
            return GetRequestData();
        }
        #endregion

        #region 函数8：搜索结果 32

        /// <summary>
        /// 函数8：搜索结果 32
        /// </summary>               
        /// <param code="StockCode">代码</param>
        /// <param code="Account">0:手机，1:PC</param>         
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetSearchResult(string stockcode, int naccount, string action = "32", short nHead_Flag = 2011)
        {
            // A minimal request: only the search text and device selector follow the action and
            // flag.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StockCode, stockcode);
            // naccount, the phone/PC selector, is sent under the Account key, whereas other
            // requests use DeviceType for that.
            AddParam(CGarvilixRequestParamID.Account, naccount);
            return GetRequestData();
        }
        #endregion

        #region 函数9：查询内外盘 20119

        /// <summary>
        /// 函数9：查询内外盘 20119
        /// </summary>               
        /// <param code="StockCode">代码</param>
        /// <param code="MaxCount">最大数目个数</param>
        /// <param code="DeviceType">0:手机，1:PC</param>   
        /// <param code="AccountIndex">交易序号</param>       
        /// <param code="action">请求的Action</param>
        /// <param code="nHead_Flag">2011带requestID 为2011，2012不带requestID</param>
        /// <returns>返回函数请求包</returns>
        public GarvilixJySendCashe GetCaptial(string stockcode, int nMaxCount, string deviceType,
                                                      int accountIndex, string action = "20119",
                                                      short nHead_Flag = 2011)
        {
            // The inner/outer volume request has no StartPos, so only MaxCount limits how much
            // comes back.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StockCode, stockcode);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            // deviceType is a string here, "0" for phone and "1" for PC per the summary.
            AddParam(CGarvilixRequestParamID.DeviceType, deviceType);
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            return GetRequestData();
        }
        #endregion
    }
}
