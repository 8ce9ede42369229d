/*
 * Builds futures trading requests in the text format. Each public method sets the action id and
 * header flag from its defaulted parameters and appends its fields as ID=value lines through
 * AddParam. It then returns GetRequestData, which puts the common fields ahead of those lines,
 * using the FLAG_2003 layout unless another flag is passed. Every request takes its token from the
 * entry stored under action "101". Fields accumulate in the instance, so each request needs a
 * fresh builder.
 */
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.MS.Req
{
    public class GarvilixReqFutureBuild : CReqBuildBase
    {
        /// <summary>
        /// Fixes the header flag at FLAG_2003 and loads the shared device values through the base
        /// constructor.
        /// </summary>
        public GarvilixReqFutureBuild()
            : base((short)CGarvilixNetFlag.FLAG_2003)
        {
        }
        #region  非压缩方式

        /// <summary>
        /// Every request built here, whatever its action, looks up the token stored under "101"; if
        /// none is stored, m_sToken stays "0".
        /// </summary>
        protected override void GetToken()
        {
            GetToken("101");
        }

        /// <summary>
        /// 1-101 登录账户
        /// </summary>
        public GarvilixJySendCashe GetLoginFuture(string accountType, string account, string yybCode, string password, string comPwd = "", int direction = 2,
            string sAction = "101", short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Adds seven fields in this order; MaxCount is fixed at "10", and Direction defaults
            // to 2, written as "Direction=2".
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("ACCOUNTTYPE", accountType);
            AddParam("ACCOUNT", account);
            AddParam("YybCode", yybCode);
            AddParam("password", password);
            AddParam("ComPassword", comPwd);
            AddParam("MaxCount", "10");
            AddParam("Direction", direction);
            return GetRequestData();
        }

        /// <summary>
        /// 3-173 修改交易密码
        /// </summary>
        public GarvilixJySendCashe GetModifyPassWord(string sAccount, string pwdType, string oldPWD, string newPWD,
                                                                             string sAction = "173",
                                                                             short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // The old and new passwords go under password and NewPassword, after account and
            // PASSWORDTYPE, in the order they are added.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("account", sAccount);
            AddParam("PASSWORDTYPE", pwdType);
            AddParam("password", oldPWD);
            AddParam("NewPassword", newPWD);

            return GetRequestData();
        }


        /// <summary>
        /// 4-365 委托下单
        /// </summary>
        public GarvilixJySendCashe GetEntrustStock(string sAccount, string sAType, string code, string yybCode, string sDirection, string sFDirection, string sPrice, string vol,
                                                                string sAction = "365",
                                                                short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Sends both Direction and Futures_direction; price and volume arrive as strings and
            // are written exactly as given, with no checks here.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("ACCOUNT", sAccount);
            AddParam("ACCOUNTTYPE", sAType);
            AddParam("StockCode", code);
            AddParam("YybCode", yybCode);
            AddParam("Direction", sDirection);
            AddParam("Futures_direction", sFDirection);
            AddParam("Price", sPrice);
            AddParam("Volume", vol);
            return GetRequestData();
        }

        /// <summary>
        /// 5-167 账单确认
        /// </summary>
        public GarvilixJySendCashe GetBillConfirm(string sAccount, string sAType, string code, 
            string sDirection, string sFDirection, string sHedgeType,
            string sAction = "167", short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Shares the default action "167" with GetInquireReckoningAffirm; the two differ only
            // in the fields they add, and the account keys here carry the WT prefix.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("WTACCOUNT", sAccount);
            AddParam("WTACCOUNTTYPE", sAType);
            AddParam("StockCode", code);
            AddParam("Direction", sDirection);
            AddParam("futures_direction", sFDirection);
            AddParam("hedge_type", sHedgeType);
            // Price is always sent empty, as the line "Price=\r\n".
            AddParam("Price", "");
            return GetRequestData();
        }


        /// <summary>
        ///  撤单 366
        /// </summary>
        public GarvilixJySendCashe GetWithDraw(string Account, string ContactID, string sAction = "366",
                                                              short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Cancels an order by sending only the account and the contact id after the base
            // fields.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", Account);
            AddParam("ContactID", ContactID);
            return GetRequestData();
        }


        /// <summary>
        /// 12-162 期货持仓信息
        /// </summary>
        public GarvilixJySendCashe GetInquireAccount(int startPos, int maxCount,
                                                                     string sAction = "162",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paged query: e.g. GetInquireAccount(0, 20) adds "StartPos=0\r\nMaxCount=20\r\n"
            // after the base fields under action 162.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }


        /// <summary>
        /// 12-164 期货资金信息
        /// </summary>
        public GarvilixJySendCashe GetInquireFund(int startPos, int maxCount,
                                                                   string sAction = "164",
                                                                   short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Same paging fields as the holdings query, sent under action 164.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 12-165 当日成交信息
        /// </summary>
        public GarvilixJySendCashe GetInquireDeal(int startPos, int maxCount,
                                                                   string sAction = "165",
                                                                   short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Same paging fields again, sent under action 165.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 12-166 当日委托
        /// </summary>
        public GarvilixJySendCashe GetInquireEntrust(int startPos, int maxCount, string direction = "0",
                                                                     string sAction = "166",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Adds Direction after the paging fields; it is "0" unless the caller passes another
            // value.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Direction", direction);
            return GetRequestData();
        }


        /// <summary>
        /// 167 查询清算确认信息
        /// </summary>
        public GarvilixJySendCashe GetInquireReckoningAffirm(int startPos, int maxCount, string beginDate, string endDate,
                                                                     string sAction = "167",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paging plus BeginDate and EndDate; the dates are strings and are written without any
            // format check.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 12-170 期权持仓信息
        /// </summary>
        public GarvilixJySendCashe GetInquireStockHold(int startPos, int maxCount,
                                                                   string sAction = "170",
                                                                   short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paging fields only, sent under action 170.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 12-174 资金流水查询
        /// </summary>
        public GarvilixJySendCashe GetInquireCapitalFlow(int startPos, int maxCount, string beginDate, string endDate,
                                                                     string sAction = "174",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paging plus a date range, sent under action 174, in the same layout as
            // GetInquireReckoningAffirm.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 12-176 银证转账 查询余额
        /// </summary>
        public GarvilixJySendCashe GetInquireBank(string moneyType = "", string bankIndent = "",
                                                                   string sAction = "176",
                                                                   short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Both fields default to empty strings, which are still sent, e.g. as
            // "Money_type=\r\n".
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Money_type", moneyType);
            AddParam("BANKINDENT", bankIndent);
            return GetRequestData();
        }

        /// <summary>
        /// 12-360 可买卖数量查询
        /// </summary>
        public GarvilixJySendCashe GetInquireBuySellVol(string code, string sDirection, string sFDirection,
                                                                    string sAction = "360",
                                                                    short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // No paging: only the code and the two direction fields, with the lower-case
            // futures_direction key; keys are written exactly as spelled.
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("StockCode", code);
            AddParam("Direction", sDirection);
            AddParam("futures_direction", sFDirection);
            return GetRequestData();
        }

        /// <summary>
        /// 12-361 清算信息查询
        /// </summary>
        public GarvilixJySendCashe GetInquireReckoning(int startPos, int maxCount, string beginDate, string endDate,
                                                                     string sAction = "361",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paging plus a date range under action 361, in the same layout as the other dated
            // queries.
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 12-368 历史成交信息查询
        /// </summary>
        public GarvilixJySendCashe GetInquireDealHistory(int startPos, int maxCount, string beginDate, string endDate,
                                                                     string sAction = "368",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paging plus a date range under action 368.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        ///  163 转账流水信息
        /// </summary>
        public GarvilixJySendCashe GetInquireTransferFlow(int startPos, int maxCount,
                                                                   string sAction = "163",
                                                                   short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Paging fields only, sent under action 163.
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            return GetRequestData();
        }


        /// <summary>
        ///  367 期货银证转账
        /// </summary>
        public GarvilixJySendCashe GetFuturesBankExchange(string wtAType, string account, string passWord, string fundAccount, string bankIndent, string volume,
                                                                    string strBankPassword, string moneyType, string strPassWordFund, string direction,
                                                                    string sAction = "367",
                                                                     short nHead_Flag = (short)CGarvilixNetFlag.FLAG_2003)
        {
            // Fields follow the order of the AddParam calls, not the parameter list: FundAccount
            // comes after BANKPASSWORD, and the three passwords go under PASSWORD, BANKPASSWORD
            // and FETCHPASSWORD.
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("ACCOUNTTYPE", wtAType);
            AddParam("ACCOUNT", account);
            AddParam("PASSWORD", passWord);
            AddParam("BANKINDENT", bankIndent);
            AddParam("BANKVOLUME", volume);
            AddParam("BANKPASSWORD", strBankPassword);
            AddParam("FundAccount", fundAccount);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("Money_type", moneyType);
            AddParam("BANKDIRECTION", direction);
            return GetRequestData();
        }
        #endregion

    }
}
