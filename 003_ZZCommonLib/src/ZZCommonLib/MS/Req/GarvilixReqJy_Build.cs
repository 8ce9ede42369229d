/*
 * Builds the outgoing request packets for trading: login and registration, account management,
 * stock orders and cancels, bank and capital transfers, fund business, social-security account
 * trades, chat messages and repurchase business. Every public Get method follows one pattern. It
 * records an action code with AddAction, sets the header flag with AddFlag and adds its named
 * parameters with AddParam. It then returns the GarvilixJySendCashe that GetRequestData produces
 * from what was recorded. The recorded state lives in CReqBuildBase, so parameters reach the base
 * in the order each method adds them. Action codes are string defaults that callers may override,
 * and the header flag defaults to 2003 throughout.
 */
using System;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;


namespace ALNOVIK.Garvilix.Common.MS.Req
{
    /// <summary>
    /// Sealed builder whose state is filled first by the constructor and then by the AddAction,
    /// AddFlag and AddParam calls inside a Get method. None of the methods here reset that state
    /// before adding to it.
    /// </summary>
    public sealed class GarvilixReqJyBuild : CReqBuildBase
    {
        /// <summary>
        /// Passes only the header flag to the base. No action is recorded until a Get method calls
        /// AddAction, and every Get method supplies its own action.
        /// </summary>
        public GarvilixReqJyBuild(short nFlag = 2003)
            : base(nFlag)
        {
        }
        /// <summary>
        /// Records the action at construction. A Get method called later calls AddAction again with
        /// its own default or given code, so two AddAction calls reach the base unless the builder
        /// is completed some other way.
        /// </summary>
        public GarvilixReqJyBuild(string action, short nFlag = 2003)
            : base(nFlag)
        {
            AddAction(action);
        }

        /// <summary>
        /// Feeds the base token hook the fixed code "100", the same code GetLoginJy uses as its
        /// default action. Changing it changes what the base receives whenever it invokes this
        /// hook.
        /// </summary>
        protected override void GetToken()
        {
            // 用于登录
            GetToken("100");
        }

        /// <summary>
        /// 相当于请求都是这个的，类似包前缀
        /// </summary>
        public GarvilixJySendCashe GetLogin(string m_sUpDateVersion, string m_strDirection, string action = "10000", short nHead_Flag = 2003)
        {
            // Login uses action 10000 by default.
            AddAction(action);
            AddFlag(nHead_Flag);
            // CheckKEY is always present but always empty. The version and direction strings
            // follow, unchanged from the caller.
            AddParam(CGarvilixRequestParamID.CheckKEY, "");
            AddParam(CGarvilixRequestParamID.GarvilixVersion, m_sUpDateVersion);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, m_strDirection);
            return GetRequestData();
        }

        /// <summary>
        /// 注册
        /// </summary>
        public GarvilixJySendCashe GetRegister(string m_sUpDateVersion, string m_strDirection, string action = "206", short nHead_Flag = 2003)
        {
            // Registration sends the same version and direction pair as GetLogin, but under action
            // 206 and without the empty CheckKEY.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.GarvilixVersion, m_sUpDateVersion);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, m_strDirection);
            return GetRequestData();
        }

        /// <summary>
        /// 机构版推送上传包
        /// </summary>
        /// <param name="uri">通道号</param>
        /// <param name="device">设备</param>
        public GarvilixJySendCashe GetPush(string uri, string device, string action = "42001", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            // m_sMobileCode comes from the base. The literal "default" is mapped to an empty
            // usname, so "default" is never sent as a name. For example, "ABC" sends usname=ABC
            // and "default" sends usname empty. A null code is not equal to "default", so null is
            // passed straight to AddParam.
            if (m_sMobileCode != "default")
            {
                AddParam("usname", m_sMobileCode);
            }
            else
            {
                AddParam("usname", String.Empty);
            }
            // URI and Device follow usname unchanged. The usname key is present in every push
            // request, filled or empty.
            AddParam("URI", uri);
            AddParam("Device", device);

            return GetRequestData();
        }

        /// <summary>
        /// Adds no parameters, so the request is defined entirely by action 10125 and the flag.
        /// </summary>
        public GarvilixJySendCashe GetQueryServiceDate(string action = "10125", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            return GetRequestData();
        }

        /// <summary>
        /// 请求实时的行情信息
        /// </summary>
        public GarvilixJySendCashe GetRealAnalysisInfo(int startPos, int nMaxCount, string hsString, int nVolume, string sDeviceType, string action = "80", short nHead_Flag = 2003)
        {
            // Sends the paging pair StartPos and MaxCount, then hsString, nVolume and the device
            // type, under action 80. GetHotConcernAnalysisInfo uses the same action and keys with
            // double values.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.HsString, hsString);
            AddParam(CGarvilixRequestParamID.Volume, nVolume);
            AddParam(CGarvilixRequestParamID.DeviceType, sDeviceType);
            return GetRequestData();
        }

        /// <summary>
        /// This overload replaces hsString and nVolume with a menu id (default "2015") and uses
        /// action 41011. Overload resolution is decided by argument shape. (0, 20, "x", 5, "y")
        /// matches the first overload exactly, while (0, 20, "phone") can only match this one,
        /// because the first needs five leading arguments.
        /// </summary>
        public GarvilixJySendCashe GetRealAnalysisInfo(int startPos, int nMaxCount, string sDeviceType, string menu_id = "2015", string action = "41011", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.MenuID, menu_id);
            AddParam(CGarvilixRequestParamID.DeviceType, sDeviceType);
            return GetRequestData();
        }

        /// <summary>
        /// 请求热门关注的行情数据
        /// </summary>
        public GarvilixJySendCashe GetHotConcernAnalysisInfo(double startPos, double nMaxCount, string hsString, double nVolume, string sDeviceType, string action = "80", short nHead_Flag = 2003)
        {
            // Same keys, order and action as the first GetRealAnalysisInfo overload, but the three
            // numbers are doubles, so the double AddParam overloads are used. Int arguments still
            // compile here because int converts implicitly to double.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.HsString, hsString);
            AddParam(CGarvilixRequestParamID.Volume, nVolume);
            AddParam(CGarvilixRequestParamID.DeviceType, sDeviceType);
            return GetRequestData();
        }

        /// <summary>
        /// 获得资金账号列表
        /// </summary>
        public GarvilixJySendCashe GetQueryAccount(string action = "207", short nHead_Flag = 2003)
        {
            // No parameters are added. The request is just action 207 plus the flag.
            AddAction(action);
            AddFlag(nHead_Flag);

            return GetRequestData();
        }

        /// <summary>
        /// 委托系统登陆
        /// </summary>
        public GarvilixJySendCashe GetLoginJy(string WTAType, string Account, string YybCode, string PassWord, string ComPwd, int direction = 2, string action = "100", short nHead_Flag = 2003)
        {
            // Credentials go out under fixed keys in this order: type, account, YybCode, password,
            // ComPassword. MaxCount is pinned to the string "20". Direction is an int defaulting
            // to 2, unlike the string "B" that several later methods send under a Direction key.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("ACCOUNTTYPE", WTAType);
            AddParam("ACCOUNT", Account);
            AddParam("YybCode", YybCode);
            AddParam("password", PassWord);
            AddParam("ComPassword", ComPwd);
            AddParam("MaxCount", "20");
            AddParam("Direction", direction);
            return GetRequestData();
        }

        /// <summary>
        /// 获得券商列表
        /// </summary>
        public GarvilixJySendCashe GetSecurities(string action = "200", short nHead_Flag = 2003)
        {
            // Parameterless request, action 200.
            AddAction(action);
            AddFlag(nHead_Flag);
            return GetRequestData();
        }

        /// <summary>
        /// 获得营业部列表 似乎已经不使用了
        /// </summary>
        public GarvilixJySendCashe GetYybList(string scCode, string action = "201", short nHead_Flag = 2003)
        {
            // scCode is sent under the YybCode key, the same key GetLoginJy and GetAddAccount use
            // for their YybCode arguments.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("YybCode", scCode);
            return GetRequestData();
        }

        /// <summary>
        /// 添加账号
        /// </summary>
        public GarvilixJySendCashe GetAddAccount(string wtAType, string account, string yybCode, string password, string commPassword, string action = "208", short nHead_Flag = 2003)
        {
            // Same five credential keys as GetLoginJy, in the same order, but without MaxCount or
            // Direction, and under action 208.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("ACCOUNTTYPE", wtAType);
            AddParam("ACCOUNT", account);
            AddParam("YybCode", yybCode);
            AddParam("password", password);
            AddParam("ComPassword", commPassword);
            return GetRequestData();
        }
        
        /// <summary>
        /// 删除账户
        /// </summary>
        public GarvilixJySendCashe GetDeleteAccount(string WTAType, string Account, string YybCode, string action = "209", short nHead_Flag = 2003)
        {
            // Direction is fixed to "B" and no password is sent. The account is named only by
            // type, account and YybCode.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("Direction", "B");
            AddParam("ACCOUNTTYPE", WTAType);
            AddParam("ACCOUNT", Account);
            AddParam("YybCode", YybCode);
            return GetRequestData();
        }

        /// <summary>
        /// 获取买卖参考报价
        /// </summary>
        public GarvilixJySendCashe GetQueryJyBuyVol(string stockCode, string sAction = "150", short nHead_Flag = 2003)
        {
            // StartPos "0", MaxCount "100" and NeedCheck "1" are fixed strings under literal keys,
            // so the caller can choose only the stock code. GetQueryJySellVol differs only by
            // action 151. GetFundQueryBuy reuses action 150 with a limit of 200.
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StockCode", stockCode);
            AddParam("StartPos", "0");
            AddParam("MaxCount", "100");
            AddParam("NeedCheck", "1");
            return GetRequestData();
        }

        /// <summary>
        /// Builds a buy order under action 110. pBuyBindData must be non-null, and AccountIndex
        /// must select an existing AccountItems entry, because both are dereferenced without a
        /// check. One entry supplies both WTAccountType and WTAccount, so the pair always comes
        /// from the same account.
        /// </summary>
        public GarvilixJySendCashe GetJyBuy(GarvilixWTTradeData pBuyBindData, string sAction = "110", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            // "B" is the only value that separates this request from GetJySell, which sends the
            // same action and keys with "S".
            AddParam("Direction", "B");
            AddParam("StockCode", pBuyBindData.StockCode);
            AddParam("WTAccountType", pBuyBindData.AccountItems[pBuyBindData.AccountIndex].AccountType);
            AddParam("WTAccount", pBuyBindData.AccountItems[pBuyBindData.AccountIndex].Account);
            // Price and TradeVol are handed to AddParam in whatever types the trade data holds, so
            // their text form comes from the matching AddParam overload. NeedCheck is fixed to "1"
            // here, while GetSBTradeData defaults it to "0".
            AddParam("Price", pBuyBindData.Price);
            AddParam("Volume", pBuyBindData.TradeVol);
            AddParam("NeedCheck", "1");

            return GetRequestData();
        }

        /// <summary>
        /// 获取买卖参考报价
        /// </summary>
        public GarvilixJySendCashe GetQueryJySellVol(string stockCode, string sAction = "151", short nHead_Flag = 2003)
        {
            // Mirror of GetQueryJyBuyVol under action 151, with the same fixed 0/100 window and
            // NeedCheck "1".
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StockCode", stockCode);
            AddParam("StartPos", "0");
            AddParam("MaxCount", "100");
            AddParam("NeedCheck", "1");
            return GetRequestData();
        }

        /// <summary>
        /// Sell counterpart of GetJyBuy under the same action 110. The same non-null and
        /// valid-index requirements apply to pSellBindData.
        /// </summary>
        public GarvilixJySendCashe GetJySell(GarvilixWTTradeData pSellBindData, string sAction = "110", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Direction", "S");
            AddParam("StockCode", pSellBindData.StockCode);
            AddParam("WTAccountType", pSellBindData.AccountItems[pSellBindData.AccountIndex].AccountType);
            AddParam("WTAccount", pSellBindData.AccountItems[pSellBindData.AccountIndex].Account);
            AddParam("Price", pSellBindData.Price);
            AddParam("Volume", pSellBindData.TradeVol);
            AddParam("NeedCheck", "1");

            return GetRequestData();
        }

        /// <summary>
        /// 撤单
        /// </summary>
        public GarvilixJySendCashe GetQueryWithDraw(int startPos, int nMaxCount, string action = "152", short nHead_Flag = 2003)
        {
            // Paged query of withdrawable orders. nMaxCount is sent twice, as MaxCount and as
            // Volume, a pattern many paged queries below repeat. For example, (40, 20) sends
            // StartPos 40, MaxCount 20 and Volume 20.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            return GetRequestData();
        }

        /// <summary>
        /// Cancels by building CommBatchEntrustInfo as a comma-led pair. Account "A1" and Contact
        /// "C9" give ",A1,C9". A null argument concatenates as empty, so a null Contact gives
        /// ",A1,".
        /// </summary>
        public GarvilixJySendCashe GetRequestCancelOrderStr(string Account, string Contact, string action = "120", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            // The window is fixed at StartPos "0" and MaxCount "1". Volume is the fixed string
            // "17", not a count derived from the arguments.
            AddParam("StartPos", "0");
            AddParam("MaxCount", "1");
            AddParam("Volume", "17");
            AddParam("CommBatchEntrustInfo", "," + Account + "," + Contact);

            return GetRequestData();
        }

        /// <summary>
        /// 资金查询
        /// </summary>
        public GarvilixJySendCashe GetQueryMoney(int startPos, int nMaxCount, string action = "116", short nHead_Flag = 2003)
        {
            // Paged capital query with StartPos and MaxCount only. Unlike GetQueryWithDraw, it
            // sends no Volume.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 查询交易持仓
        /// </summary>
        public GarvilixJySendCashe GetQueryStockIn(int startPos, int nMaxCount, string action = "117", short nHead_Flag = 2003)
        {
            // Paged holdings query, with the same two keys as GetQueryMoney and no Volume.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 查询交易日委托
        /// </summary>
        public GarvilixJySendCashe GetQueryEntrusted(int startPos, int nMaxCount, string action = "113", short nHead_Flag = 2003)
        {
            // Same page (40, 20) shape as GetQueryWithDraw: the count is repeated as Volume.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 获取日成交
        /// 参数：startPos 起始掭位   nMaxCount 最大个数
        /// </summary>
        public GarvilixJySendCashe GetQueryDeal(int startPos, int nMaxCount, string action = "114", short nHead_Flag = 2003)
        {
            // Day-trade query with the StartPos, MaxCount, Volume trio. startPos and nMaxCount are
            // forwarded exactly as given.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 历史成交
        /// </summary>
        public GarvilixJySendCashe GetQueryHistoryDeal(int startPos, int nMaxCount, string beginDate, string endDate,string action = "115", short nHead_Flag = 2003)
        {
            // The dates are added after the paging trio and sent as given. Nothing here checks
            // their format or that endDate is not before beginDate, so such input reaches the
            // request unchanged.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam(CGarvilixRequestParamID.BeginDate, beginDate);
            AddParam(CGarvilixRequestParamID.EndDate, endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 资金流水
        /// </summary>
        public GarvilixJySendCashe GetQueryMoneyDetail(int startPos, int nMaxCount, string beginDate, string endDate, string action = "125", short nHead_Flag = 2003)
        {
            // Same five keys in the same order as GetQueryHistoryDeal. Only the default action 125
            // differs.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam(CGarvilixRequestParamID.BeginDate, beginDate);
            AddParam(CGarvilixRequestParamID.EndDate, endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 查询交割单
        /// </summary>
        public GarvilixJySendCashe GetQueryDelivery(int startPos, int nMaxCount, string beginDate, string endDate, string action = "121", short nHead_Flag = 2003)
        {
            // Same paging-plus-dates shape as GetQueryHistoryDeal, under action 121.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam(CGarvilixRequestParamID.BeginDate, beginDate);
            AddParam(CGarvilixRequestParamID.EndDate, endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 查询交易股东
        /// </summary>
        public GarvilixJySendCashe GetQueryAccountInfo(int startPos, int nMaxCount, string action = "122", short nHead_Flag = 2003)
        {
            // Paging trio with no dates, under action 122.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 查询成交汇总
        /// </summary>
        public GarvilixJySendCashe GetQueryMatchNum(int startPos, int nMaxCount, string beginDate, string endDate, string action = "123", short nHead_Flag = 2003)
        {
            // Paging-plus-dates shape again, under action 123.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam(CGarvilixRequestParamID.BeginDate, beginDate);
            AddParam(CGarvilixRequestParamID.EndDate, endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 银证转账
        /// </summary>
        public GarvilixJySendCashe GetBankToSecurities(string wtAType, string account, string strPassWordBank, string bankVolume, string bankIndent, string moneyType, string bankPWDFlag, string strPassWordFund, string action = "126", short nHead_Flag = 2003)
        {
            // The bank password is sent under both PASSWORD and BANKPASSWORD, and the fund
            // password under FETCHPASSWORD. BANKDIRECTION "0" marks this direction.
            // GetSecuritiesToBank shares action 126 and differs by BANKDIRECTION "1" and by having
            // no BANKPWDFLAG.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("PASSWORD", strPassWordBank);
            AddParam("BANKPASSWORD", strPassWordBank);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("BANKVOLUME", bankVolume);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            AddParam("BANKPWDFLAG", bankPWDFlag);
            AddParam("BANKDIRECTION", "0");
            AddParam("Direction", "B");
            // ENCRYPT is the fixed string "1" throughout this transfer group. The password
            // arguments are handed to AddParam exactly as passed, without any change here.
            AddParam("ENCRYPT", "1");
            return GetRequestData();
        }

        /// <summary>
        /// 银证转账多银行
        /// </summary>
        public GarvilixJySendCashe GetBankToSecuritiesMulti(string wtAType, string account, string strPassWordBank, string bankVolume, string bankIndent, string moneyType, string bankPWDFlag, string strPassWordFund, string action = "345", short nHead_Flag = 2003)
        {
            // Same keys and values as GetBankToSecurities, including BANKDIRECTION "0". Only the
            // default action becomes 345, which GetSecuritiesToBankMulti also uses, so under 345
            // BANKDIRECTION alone separates the two directions.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("PASSWORD", strPassWordBank);
            AddParam("BANKPASSWORD", strPassWordBank);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("BANKVOLUME", bankVolume);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            AddParam("BANKPWDFLAG", bankPWDFlag);
            AddParam("BANKDIRECTION", "0");
            AddParam("Direction", "B");
            AddParam("ENCRYPT", "1");
            return GetRequestData();
        }

        /// <summary>
        /// 证银转账
        /// </summary>
        public GarvilixJySendCashe GetSecuritiesToBank(string wtAType, string account, string strPassWordBank, string bankVolume, string bankIndent, string moneyType, string strPassWordFund, string action = "126", short nHead_Flag = 2003)
        {
            // Has no bankPWDFlag argument, so BANKPWDFLAG is never sent in this direction.
            // BANKDIRECTION "1" is what distinguishes it from GetBankToSecurities under the shared
            // action 126.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("PASSWORD", strPassWordBank);
            AddParam("BANKPASSWORD", strPassWordBank);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("BANKVOLUME", bankVolume);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            AddParam("BANKDIRECTION", "1");
            AddParam("Direction", "B");
            AddParam("ENCRYPT", "1");
            return GetRequestData();
        }

        /// <summary>
        /// 证银转账多银行
        /// </summary>
        public GarvilixJySendCashe GetSecuritiesToBankMulti(string wtAType, string account, string strPassWordBank, string bankVolume, string bankIndent, string moneyType, string strPassWordFund, string action = "345", short nHead_Flag = 2003)
        {
            // Same keys as GetSecuritiesToBank, including BANKDIRECTION "1", under action 345.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("PASSWORD", strPassWordBank);
            AddParam("BANKPASSWORD", strPassWordBank);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("BANKVOLUME", bankVolume);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            AddParam("BANKDIRECTION", "1");
            AddParam("Direction", "B");
            AddParam("ENCRYPT", "1");
            return GetRequestData();
        }

        /// <summary>
        /// 查询银行余额
        /// </summary>
        public GarvilixJySendCashe GetQueryBankBalances(string strPassWordBank, string BankIndent, string MoneyType, string strPassWordFund, string fAccount, string action = "128", short nHead_Flag = 2003)
        {
            // These keys are mixed case (BankPassword, FetchPassword, BankIndent, MoneyType)
            // rather than the upper-case forms the transfer methods use. The fund account goes
            // under FundAccount, and Direction "B" and ENCRYPT "1" are fixed.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("BankPassword", strPassWordBank);
            AddParam("FetchPassword", strPassWordFund);
            AddParam("BankIndent", BankIndent);
            AddParam("MoneyType", MoneyType);
            AddParam("FundAccount", fAccount);
            AddParam("Direction", "B");
            AddParam("ENCRYPT", "1");
            return GetRequestData();
        }

        /// <summary>
        /// 获得开通银行账户多银行列表
        /// </summary>
        public GarvilixJySendCashe GetQueryMoreAcount(string account, string action = "340", short nHead_Flag = 2003)
        {
            // Sends only the account under the shared Account id, action 340.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, account);
            return GetRequestData();
        }

        /// <summary>
        /// 获得转账流水情况
        /// </summary>
        public GarvilixJySendCashe GetQueryTransferFlow(string wtAType, string account, string bankIndent, string moneyType, int startPos, int nMaxCount, string beginDate, string endDate, string action = "127", short nHead_Flag = 2003)
        {
            // Combines account, bank and currency selectors with the paging trio. The dates go
            // under BankBeginDate and BankEndDate, not the BeginDate and EndDate ids the other
            // dated queries use.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("BankIndent", bankIndent);
            AddParam("MoneyType", moneyType);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam("BankBeginDate", beginDate);
            AddParam("BankEndDate", endDate);

            // Fixed trailing pair, matching the other bank requests in this group.
            AddParam("Direction", "B");
            AddParam("ENCRYPT", "1");
            return GetRequestData();
        }

        /// <summary>
        /// 获得转账流水情况多银行
        /// </summary>
        public GarvilixJySendCashe GetQueryTransferFlowMulti(int startPos, int nMaxCount, string action = "341", short nHead_Flag = 2003)
        {
            // The multi-bank flow sends only the paging trio, under action 341, with no account,
            // bank, currency or date filter.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// BJHGCapitalQuery 资金余额 CZCapitalQuery
        /// </summary>
        public GarvilixJySendCashe GetQueryCapitalBalance(string account, string fundAccount, string moneyType, string action = "194", short nHead_Flag = 2003)
        {
            // GarvilixDirection is sent as the int 1, whereas GetFundAddAccount sends the string
            // "B" under the same id.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam(CGarvilixRequestParamID.FundAccount, fundAccount);
            AddParam(CGarvilixRequestParamID.MoneyType, moneyType);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, 1);

            return GetRequestData();
        }

        /// <summary>
        /// Shares action 194 but pages instead of naming a fund account and currency, and sends no
        /// Volume. ("A1", 0, 50) resolves here, while ("A1", "F1", "M") resolves to the first
        /// overload, because this one needs an int second argument.
        /// </summary>
        public GarvilixJySendCashe GetQueryCapitalBalance(string account, int startPos, int nMaxCount, string action = "194", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 获资金流水行情 BJHGCapitalFlow 资金流水 CZCapitalFlowQuery
        /// </summary>
        public GarvilixJySendCashe GetQueryCapitalFlow(int startPos, int nMaxCount, string action = "197", short nHead_Flag = 2003)
        {
            // Paging pair without Volume, under action 197.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 资金划转 CapitalTransfer CZCapitalTransfer
        /// </summary>
        public GarvilixJySendCashe GetCapitalTransfer(string bankVolume, string moneyType, string outFundAccount, string inFundAccount, string action = "196", short nHead_Flag = 2003)
        {
            // Moves bankVolume between the out and in fund accounts. The amount is a string passed
            // through, and CashCheck is always the int 0.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("BankVolume", bankVolume);
            AddParam(CGarvilixRequestParamID.MoneyType, moneyType);
            AddParam("OutFundAccount", outFundAccount);
            AddParam("InFundAccount", inFundAccount);
            AddParam("CashCheck", 0);
            return GetRequestData();
        }

        /// <summary>
        /// 资金划转, 多银行 地校清算接口
        /// </summary>
        public GarvilixJySendCashe GetCapitalTransferEx(string bankVolume, string moneyType, string outFundAccount, string inFundAccount, string action = "344", short nHead_Flag = 2003)
        {
            // Same keys and values as GetCapitalTransfer, differing only in default action 344.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("BankVolume", bankVolume);
            AddParam(CGarvilixRequestParamID.MoneyType, moneyType);
            AddParam("OutFundAccount", outFundAccount);
            AddParam("InFundAccount", inFundAccount);
            AddParam("CashCheck", 0);
            return GetRequestData();
        }

        /// <summary>
        /// 获得资金归集的选择信息CollectFunds CZCollectFunds
        /// </summary>
        public GarvilixJySendCashe GetFundTransCollection(string Account, short nHead_Flag = 2003)
        {
            // The only request method in this class whose action cannot be overridden: it is
            // always "343", and callers can change only the flag.
            String action = String.Empty;
            action = "343";
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("Account", Account);

            return GetRequestData();
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public GarvilixJySendCashe GetChangePasword(string passwordType, string oldPassword, string newPassword, string action = "112", short nHead_Flag = 2003)
        {
            // The old password uses the same "password" key as GetLoginJy, the new one goes under
            // NewPassword, and passwordType is passed through under PASSWORDTYPE.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("PASSWORDTYPE", passwordType);
            AddParam("password", oldPassword);
            AddParam("NewPassword", newPassword);

            return GetRequestData();
        }

        /// <summary>
        /// Chat sign-in sends only the account, under action 20. The chat methods that follow use
        /// actions 21 to 25.
        /// </summary>
        public GarvilixJySendCashe GetIQLogin(string zjAccount, string action = "20", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, zjAccount);
            return GetRequestData();
        }

        /// <summary>
        /// 发送即时问答的消息给指定的营业部的客户服务人员。
        /// </summary>
        /// <param name="account">资金账号</param>
        /// <param name="sendUid">发送者UID，如果是首次发送消息，该值为默认客服用户ID</param>
        /// <param name="recvUid">接收者UID，如果是首次发送消息，该值为客户满意度验证身份订制Flag(以here为例)</param>
        /// <param name="msg">消息内容</param>
        public GarvilixJySendCashe GetIQMsg(string account, string sendUid, string recvUid, string msg, string action = "21", short nHead_Flag = 2003)
        {
            // The sender id goes under ContactID, the receiver id under the BankIndent key, and
            // the message text under the Grid id. In this request those keys carry chat fields.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam(CGarvilixRequestParamID.ContactID, sendUid);
            AddParam("BankIndent", recvUid);
            AddParam(CGarvilixRequestParamID.Grid, msg);
            return GetRequestData();
        }

        /// <summary>
        /// 发送用户状态消息
        /// </summary>
        public GarvilixJySendCashe GetIQSysMsg(string account, string sendUid, string direction, string msgId = "1", string action = "21", short nHead_Flag = 2003)
        {
            // Shares action 21 with GetIQMsg. It puts msgId, default "1", under the Price id and
            // sends no receiver or message text.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam(CGarvilixRequestParamID.ContactID, sendUid);
            AddParam(CGarvilixRequestParamID.Price, msgId);
            return GetRequestData();
        }

        public GarvilixJySendCashe GetIQCustomerSeating(string sendUid, string action = "22", short nHead_Flag = 2003)
        {
            // Sends only the sender id under ContactID, action 22.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.ContactID, sendUid);
            return GetRequestData();
        }

        public GarvilixJySendCashe GetIQComplaint(string sendUid, string email, string phoneNum, string moblie, string sendTo, string replyType, string msgType, string msg, string action = "23", short nHead_Flag = 2003)
        {
            // The form fields are packed into one string instead of separate parameters, and
            // ContactID is added first.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.ContactID, sendUid);
            String grid0 = String.Empty;
            // Each AddString call extends grid0 by reference. The first key has no leading "&" and
            // every later key has one, so the keys supply their own separators. The fields always
            // appear in this order.
            AddString(ref grid0, "email", email, String.Empty);
            AddString(ref grid0, "&phone", phoneNum, String.Empty);
            AddString(ref grid0, "&mobile", moblie, String.Empty);
            AddString(ref grid0, "&leave_to", sendTo, String.Empty);
            AddString(ref grid0, "&request_reply_type", replyType, String.Empty);
            AddString(ref grid0, "&search_type", msgType, String.Empty);
            AddString(ref grid0, "&message", msg, String.Empty);
            // The packed string travels as one parameter named grid0.
            AddParam("grid0", grid0);
            return GetRequestData();
        }

        public GarvilixJySendCashe GetIQHisChatObjects(string sendUid, string action = "24", short nHead_Flag = 2003)
        {
            // Sends only the sender id under ContactID, action 24.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.ContactID, sendUid);
            return GetRequestData();
        }

        public GarvilixJySendCashe GetIQHisChatMsg(string sendUid, int startPos, string lastMsg, string action = "25", short nHead_Flag = 2003)
        {
            // Pages history from startPos and passes lastMsg as the grid0 parameter. No MaxCount
            // is sent.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.ContactID, sendUid);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam("grid0", lastMsg);
            return GetRequestData();
        }

        /// <summary>
        /// 查询开通账户的社保账户GroupByWT SBJJZHQuery SBHQ
        /// </summary>
        public GarvilixJySendCashe GetQuerySBHQ(string sAccount, int startPos, int nMaxCount, string sWTAType = "SBACCOUNT", string action = "199", short nHead_Flag = 2003)
        {
            // sWTAType defaults to "SBACCOUNT" and goes under the literal WTACCOUNTTYPE key, after
            // the account and the paging trio.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, sAccount);

            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam("WTACCOUNTTYPE", sWTAType);

            return GetRequestData();
        }

        /// <summary>
        /// Adds StockCode and YXMMLB to the first overload's keys. The two ints come first here, so
        /// (0, 20, "A1", "x", "c1") selects this overload and ("A1", 0, 20) selects the other.
        /// </summary>
        public GarvilixJySendCashe GetQuerySBHQ(int startPos, int nMaxCount, string sAccount, string YXMMLB, string stockCode, string sWTAType = "SBACCOUNT", string action = "199", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, sAccount);

            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam("WTACCOUNTTYPE", sWTAType);
            AddParam(CGarvilixRequestParamID.StockCode, stockCode);
            AddParam("YXMMLB", YXMMLB);
            return GetRequestData();
        }

        /// <summary>
        /// 查询社保转托管状态SBJJZHQuery SBCwtgcxLS 转托管查询
        /// </summary>
        public GarvilixJySendCashe GetQuerySBWithDraw(string sAccount, int startPos, int nMaxCount, string sWithDraw, string sWTAType = "SBACCOUNT", string action = "179", short nHead_Flag = 2003)
        {
            // Account, paging trio and WTACCOUNTTYPE as in GetQuerySBHQ, plus sWithDraw under the
            // action_in key, action 179.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Account, sAccount);
            AddParam(CGarvilixRequestParamID.StartPos, startPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.Volume, nMaxCount);
            AddParam("WTACCOUNTTYPE", sWTAType);
            AddParam("action_in", sWithDraw);
            return GetRequestData();
        }

        /// <summary>
        /// 社保转托管 SBJJZHQuery SBCZTGCX 转托管
        /// </summary>
        public GarvilixJySendCashe GetSBWithDraw(string sAccount, string contact, string action = "198", short nHead_Flag = 2003)
        {
            // Sends the account and the contact string under the literal ContactID key, action
            // 198.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.Account, sAccount);
            AddParam("ContactID", contact);

            return GetRequestData();
        }

        /// <summary>
        /// Order built from plain strings. The account goes under STOCKACCOUNT, not WTAccount as in
        /// GetJyBuy. NeedCheck defaults to "0".
        /// </summary>
        public GarvilixJySendCashe GetSBTradeData(string sDirection, string sSBWTType, string StockCode, string WTAType, string WTAccount, string Price, string Volume, string sSeat = "", string sIndex = "0", bool isCType = false, string sNeedCheck = "0", string action = "178", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Direction", sDirection);
            AddParam("PRICETYPE", sSBWTType);

            AddParam("StockCode", StockCode);
            AddParam("WTAccountType", WTAType);
            AddParam("STOCKACCOUNT", WTAccount);
            AddParam("Price", Price);
            AddParam("Volume", Volume);

            AddParam("NeedCheck", sNeedCheck);
            // OPPOSEATNO and CONFERNO are added only when isCType is true. Otherwise sSeat and
            // sIndex are ignored. With isCType true and the defaults, OPPOSEATNO is empty and
            // CONFERNO is "0".
            if (isCType)
            {
                AddParam("OPPOSEATNO", sSeat);
                AddParam("CONFERNO", sIndex);
            }
            return GetRequestData();
        }

        /// <summary>
        /// Same keys in the same order as the string overload, with code, account, price and volume
        /// read from pBindData. pBindData must be non-null, and AccountIndex must select an
        /// existing AccountItems entry.
        /// </summary>
        public GarvilixJySendCashe GetSBTradeData(string sDirection, string sSBWTType, GarvilixWTTradeData pBindData, string sSeat = "", string sIndex = "0", bool isCType = false, string sNeedCheck = "0", string action = "178", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Direction", sDirection);
            AddParam("PRICETYPE", sSBWTType);
            AddParam("StockCode", pBindData.StockCode);
            AddParam("WTAccountType", pBindData.AccountItems[pBindData.AccountIndex].AccountType);
            AddParam("STOCKACCOUNT", pBindData.AccountItems[pBindData.AccountIndex].Account);
            AddParam("Price", pBindData.Price);
            AddParam("Volume", pBindData.TradeVol);
            AddParam("NeedCheck", sNeedCheck);
            if (isCType)
            {
                AddParam("OPPOSEATNO", sSeat);
                AddParam("CONFERNO", sIndex);
            }
            return GetRequestData();
        }

        /// <summary>
        /// 基金查询当日委托
        /// </summary>
        public GarvilixJySendCashe GetFundQueryDayEntrust(int StartPos, int MaxCount, string action = "134", short nHead_Flag = 2003)
        {
            // Paging trio with the count repeated as Volume, action 134.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);
            AddParam(CGarvilixRequestParamID.Volume, MaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 基金可撤单查询
        /// </summary>
        public GarvilixJySendCashe GetFundQueryWithDraw(int StartPos, int MaxCount, string action = "157", short nHead_Flag = 2003)
        {
            // Same trio shape as GetFundQueryDayEntrust, under action 157.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);
            AddParam(CGarvilixRequestParamID.Volume, MaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 基金持仓查询
        /// </summary>
        public GarvilixJySendCashe GetRequestFundQueryFundEx(string fundCode, string JJGSCode, int StartPos, int MaxCount, string action = "145", short nHead_Flag = 2003)
        {
            // JJGSCode goes under the literal JJDJGSDM key, while GetFundRGorSG sends its JJGSCode
            // under the FundCompanyCode id. Paging here omits Volume.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam("JJDJGSDM", JJGSCode);
            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 查询历史委托
        /// </summary>
        public GarvilixJySendCashe GetFundQueryHisWT(int StartPos, int MaxCount, string beginDate, string endDate, string action = "135", short nHead_Flag = 2003)
        {
            // Paging trio followed by the two date ids, action 135. The dates pass through
            // unchecked.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);
            AddParam(CGarvilixRequestParamID.Volume, MaxCount);
            AddParam(CGarvilixRequestParamID.BeginDate, beginDate);
            AddParam(CGarvilixRequestParamID.EndDate, endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 查询历史成交
        /// </summary>
        public GarvilixJySendCashe GetFundQueryHisCJ(int StartPos, int MaxCount, string beginDate, string endDate, string action = "136", short nHead_Flag = 2003)
        {
            // Same keys as GetFundQueryHisWT, differing only in action 136.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);
            AddParam(CGarvilixRequestParamID.Volume, MaxCount);
            AddParam(CGarvilixRequestParamID.BeginDate, beginDate);
            AddParam(CGarvilixRequestParamID.EndDate, endDate);

            return GetRequestData();
        }

        /// <summary>
        /// 查询基金余额
        /// </summary>
        public GarvilixJySendCashe GetFundQueryFundYuE(int StartPos, int MaxCount, string action = "137", short nHead_Flag = 2003)
        {
            // Paging pair without Volume, action 137.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 公募基金持有人基金账户查询
        /// </summary>
        public GarvilixJySendCashe GetFundQueryGSEx(string fundCode, int StartPos, int MaxCount, string action = "154", short nHead_Flag = 2003)
        {
            // Fund code plus paging pair without Volume, action 154.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// 公募基金交易账户查询
        /// </summary>
        public GarvilixJySendCashe GetFundQueryAccount(string fundCode, int StartPos, int MaxCount, string action = "149", short nHead_Flag = 2003)
        {
            // Same keys as GetFundQueryGSEx, differing only in action 149.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.StartPos, StartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, MaxCount);
            return GetRequestData();
        }

        /// <summary>
        /// 基金申购赎回资金查询
        /// </summary>
        public GarvilixJySendCashe GetRequestFundQueryMoney(String action = "132", short nHead_Flag = 2003)
        {
            // The window is fixed at StartPos "0" and MaxCount "200", sent as strings, so callers
            // cannot page.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, "0");
            AddParam(CGarvilixRequestParamID.MaxCount, "200");

            return GetRequestData();
        }

        /// <summary>
        /// 基金申购赎回
        /// </summary>
        public GarvilixJySendCashe GetFundRGorSG(string fundCode, string JJGSCode, string sMoney, string action = "144", short nHead_Flag = 2003)
        {
            // Sends the amount under the Money id, with code and company code, action 144.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.FundCompanyCode, JJGSCode);
            AddParam(CGarvilixRequestParamID.Money, sMoney);

            return GetRequestData();
        }

        /// <summary>
        /// 基金赎回
        /// </summary>
        public GarvilixJySendCashe GetFundRedeem(string fundCode, string JJGSCode, string sPrice, string action = "140", short nHead_Flag = 2003)
        {
            // The sPrice argument goes under the Price id, not Money as in GetFundRGorSG, under
            // action 140.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.FundCompanyCode, JJGSCode);
            AddParam(CGarvilixRequestParamID.Price, sPrice);
            return GetRequestData();
        }

        /// <summary>
        /// 基金查询买入
        /// </summary>
        public GarvilixJySendCashe GetFundQueryBuy(string fundCode, string action = "150", short nHead_Flag = 2003)
        {
            // Reuses action 150 of GetQueryJyBuyVol, but takes its keys from the param ids rather
            // than literals and uses a fixed limit of "200" instead of "100".
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StockCode, fundCode);
            AddParam(CGarvilixRequestParamID.StartPos, "0");
            AddParam(CGarvilixRequestParamID.MaxCount, "200");
            AddParam(CGarvilixRequestParamID.NeedCheck, "1");
            return GetRequestData();
        }

        /// <summary>
        /// 基金查询赎回
        /// </summary>
        public GarvilixJySendCashe GetFundQuerySell(string fundCode, string action = "151", short nHead_Flag = 2003)
        {
            // Action 151 counterpart of GetFundQueryBuy, with the same fixed "0"/"200" window and
            // NeedCheck "1".
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.StockCode, fundCode);
            AddParam(CGarvilixRequestParamID.StartPos, "0");
            AddParam(CGarvilixRequestParamID.MaxCount, "200");
            AddParam(CGarvilixRequestParamID.NeedCheck, "1");
            return GetRequestData();
        }

        /// <summary>
        /// 公募基金认购申购
        /// </summary>
        public GarvilixJySendCashe GetFundRGorSGEx(string fundCode, string sAccount, string sAccountType, string sPrice, string sVolume, string action = "146", short nHead_Flag = 2003)
        {
            // Sends both Price and Volume with the account pair, action 146.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.WTAccount, sAccount);	//交易账号
            AddParam(CGarvilixRequestParamID.WTAccountType, sAccountType);
            AddParam(CGarvilixRequestParamID.Price, sPrice);
            AddParam(CGarvilixRequestParamID.Volume, sVolume);

            return GetRequestData();
        }

        /// <summary>
        /// 公募基金赎回
        /// </summary>
        public GarvilixJySendCashe GetFundRedeemEx(string fundCode, string sAccount, string sAccountType, string sVolume, string action = "148", short nHead_Flag = 2003)
        {
            // Like GetFundRGorSGEx but without Price, sending only Volume, action 148.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.WTAccount, sAccount);	//交易账号
            AddParam(CGarvilixRequestParamID.WTAccountType, sAccountType);
            AddParam(CGarvilixRequestParamID.Volume, sVolume);

            return GetRequestData();
        }

        /// <summary>
        /// 公募撤单
        /// </summary>
        public GarvilixJySendCashe GetFundWithDraw(string sAccount, string sContactID, string fundCode, string eDate, string action = "141", short nHead_Flag = 2003)
        {
            // The account is sent under the FundAccount id, along with the contact id, fund code
            // and entrust date, action 141.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.FundAccount, sAccount);
            AddParam(CGarvilixRequestParamID.ContactID, sContactID);
            AddParam(CGarvilixRequestParamID.FundCode, fundCode);
            AddParam(CGarvilixRequestParamID.EntrustDate, eDate);

            return GetRequestData();
        }

        /// <summary>
        /// 新增非交易过户基金账户
        /// </summary>
        public GarvilixJySendCashe GetFundAddAccount(string fundCompanyCode, string fundAccount, string ActionType, string action = "153", short nHead_Flag = 2003)
        {
            // GarvilixDirection is the string "B" here, whereas GetQueryCapitalBalance sends the
            // int 1 under the same id. ActionType goes under ActionIn.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, "B");
            AddParam(CGarvilixRequestParamID.FundCompanyCode, fundCompanyCode);
            AddParam(CGarvilixRequestParamID.ActionIn, ActionType);	//ActionTypeAdd
            AddParam(CGarvilixRequestParamID.FundNewAccount, fundAccount);
            return GetRequestData();
        }

        /// <summary>
        /// 基金转换
        /// </summary>
        public GarvilixJySendCashe GetFundChange(string sAccount, string JJGSCode, string oldCode, string newCode, string sVolume, string action = "143", short nHead_Flag = 2003)
        {
            // Sends the account under the Accounts id, with the old and new codes and the volume,
            // action 143.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam(CGarvilixRequestParamID.Accounts, sAccount);
            AddParam(CGarvilixRequestParamID.FundCompanyCode, JJGSCode);
            AddParam(CGarvilixRequestParamID.OldFundCode, oldCode);
            AddParam(CGarvilixRequestParamID.NewFundCode, newCode);
            AddParam(CGarvilixRequestParamID.Volume, sVolume);

            return GetRequestData();
        }

        /// <summary>
        /// 基金分红方式修改
        /// </summary>
        public GarvilixJySendCashe GetFundFHTypeChange(string sAccount, string fundCode, string JJGSCode, string FHType, string action = "142", short nHead_Flag = 2003)
        {
            // Every key here is a literal upper-case string. Direction "B" is fixed.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("Direction", "B");
            AddParam("ACCOUNTS", sAccount);
            AddParam("FUNDCODE", fundCode);
            AddParam("JJDJGSDM", JJGSCode);
            AddParam("FHTYPE", FHType);

            return GetRequestData();
        }

        /// <summary>
        /// 基金服务软件密码等级信息
        /// </summary>
        public GarvilixJySendCashe GetFundQueryFXLevel(string sAccount, string IP, string KHBranch, string action = "189", short nHead_Flag = 2003)
        {
            // IP and KHBranch are passed through unchanged with the account. Direction "B" is
            // fixed.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Direction", "B");
            AddParam("ACCOUNTS", sAccount);
            AddParam("IP", IP);
            AddParam("KHBranch", KHBranch);

            return GetRequestData();
        }

        /// <summary>
        /// The caller supplies Direction, unlike GetJyBuy, which fixes "B". No price is sent, only
        /// Volume, and NeedCheck is fixed to "1".
        /// </summary>
        public GarvilixJySendCashe GetEntrustZQStr(string code, string direction, string account, string accountType, string volume, string action = "351", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("Direction", direction);
            AddParam("StockCode", code);
            AddParam("WTAccountType", accountType);
            AddParam("WTAccount", account);
            AddParam("Volume", volume);
            AddParam("NeedCheck", "1");
            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGCodeInfoInquire(int startPos, int maxCount, string sDirection, string StockCode, string action = "380", short nHead_Flag = 2003)
        {
            // Direction and code are followed by the paging trio, action 380.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Direction", sDirection);
            AddParam("StockCode", StockCode);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGEntrustAccept(string sDirection, string StockCode, string wtAccount, string wtAType, string sVolume, string endDate, string action = "382", short nHead_Flag = 2003)
        {
            // Sends direction, code, account pair and volume, action 382.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Direction", sDirection);
            AddParam("StockCode", StockCode);
            AddParam("WTACCOUNTTYPE", wtAType);
            AddParam("WTACCOUNT", wtAccount);
            AddParam("Volume", sVolume);

            // enddate, in lower case, is added only when sDirection is exactly "1". "1" sends it,
            // while "0", " 1" or null skip it, and endDate is then ignored.
            if (sDirection == "1")
            {
                AddParam("enddate", endDate);
            }

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGWithDraw(string contactID, string action = "383", short nHead_Flag = 2003)
        {
            // Sends only the contact id, action 383.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("ContactID", contactID);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGWithDrawEx(string wtAccount, string wtAType, string contactID, string bDate, string action = "383", short nHead_Flag = 2003)
        {
            // Shares action 383 with GetBJHGWithDraw and adds the account pair and ENTRUSTDATE
            // around the same ContactID.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("WTACCOUNTTYPE", wtAType);
            AddParam("WTACCOUNT", wtAccount);

            AddParam("ContactID", contactID);
            AddParam("ENTRUSTDATE", bDate);

            return GetRequestData();
        }

        /// <summary>
        /// 质押式回购到期解锁
        /// </summary>
        public GarvilixJySendCashe GetBJHGProEntrust(string contactID, string bDate, string action = "384", short nHead_Flag = 2003)
        {
            // Sends the contact id and BEGINDATE, action 384.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("ContactID", contactID);
            AddParam("BEGINDATE", bDate);

            return GetRequestData();
        }

        /// <summary>
        /// 逆回购/质押式回购到期解锁
        /// </summary>
        public GarvilixJySendCashe GetBJHGReProEntrust(string sDirection, string contactID, string bDate, string action = "385", short nHead_Flag = 2003)
        {
            // Like GetBJHGProEntrust, with a caller-given Direction added first, under action 385.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Direction", sDirection);
            AddParam("ContactID", contactID);
            AddParam("BEGINDATE", bDate);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGAvailBalance(string StockCode, string wtAccount, string wtAType, string action = "381", short nHead_Flag = 2003)
        {
            // Sends code and account pair only, action 381.
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("StockCode", StockCode);
            AddParam("WTACCOUNTTYPE", wtAType);
            AddParam("WTACCOUNT", wtAccount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGUnexpiredInquire(int startPos, int maxCount, string action = "388", short nHead_Flag = 2003)
        {
            // Paging trio only, action 388.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGEntrustInquire(int startPos, int maxCount, string action = "387", short nHead_Flag = 2003)
        {
            // Paging trio only, action 387.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe BJHGEntrustInquireDraw(int startPos, int maxCount, string action = "393", short nHead_Flag = 2003)
        {
            // Paging trio only, action 393.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGXZZZInquire(int startPos, int maxCount, string action = "390", short nHead_Flag = 2003)
        {
            // Paging trio only, action 390.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGDEYYZZCX(int startPos, int maxCount, string action = "391", short nHead_Flag = 2003)
        {
            // Paging trio only, action 391.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGYYZZCXCX(int startPos, int maxCount, string action = "392", short nHead_Flag = 2003)
        {
            // Paging trio only, action 392.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBJHGHistoryInquire(int startPos, int maxCount, string bDate, string eDate, string action = "389", short nHead_Flag = 2003)
        {
            // BeginDate and EndDate here are literal keys, while the stock and fund dated queries
            // use the param ids. The dates pass through unchecked.
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("Volume", maxCount);
            AddParam("BeginDate", bDate);
            AddParam("EndDate", eDate);

            return GetRequestData();
        }
        
    }
}
