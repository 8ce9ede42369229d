/*
 * Builds trade request packets (login, orders, cancels, repayments, transfers and queries) on top
 * of CReqBuildBase. Every public method follows one pattern: AddAction with an action code
 * (defaulted in all but GetQueryBuyOrSell), AddFlag with the header flag (default 2003), a fixed
 * series of AddParam calls, then GetRequestData, whose GarvilixJySendCashe is returned. Callers
 * choose the operation by method and can replace the action code and flag through trailing
 * optional parameters. Field names differ in spelling from method to method ("Account", "account",
 * "ACCOUNT"), and each is sent exactly as written, so copy them exactly when adding a builder.
 */
using System;

using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.StockData;

using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.MS.Req
{
    public class GarvilixReqMarginBuild : CReqBuildBase
    {
        /// <summary>
        /// Always hands 2003 to the base constructor; the methods below also pass 2003 to AddFlag
        /// unless a caller gives another flag.
        /// </summary>
        public GarvilixReqMarginBuild() : base((short)2003)
        {
        }

        /// <summary>
        /// Replaces the base token hook by calling the string overload with "104", the same code
        /// GetLoginMargin uses as its default action.
        /// </summary>
        protected override void GetToken()
        {
            GetToken("104");
        }

        /// <summary>
        /// Builds the login request; accountType, direction and the action code have defaults, and
        /// comPwd defaults to an empty string that is still added as ComPassword, so the field is
        /// present in every login packet.
        /// </summary>
        public GarvilixJySendCashe GetLoginMargin(String account, String yybCode, String password, String comPwd = "",
                                            int direction = 2, String accountType = "RZRQZJACCOUNT"
                                            , String sAction = "104", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);


            // ACCOUNTTYPE is added first and in uppercase; these spellings differ from the query
            // builders' "Account", so they must not be normalised.
            AddParam("ACCOUNTTYPE", accountType);
            AddParam("ACCOUNT", account);
            AddParam("YybCode", yybCode);
            AddParam("password", password);
            AddParam("ComPassword", comPwd);

            // MaxCount is fixed at "10" and cannot be set by the caller; Direction goes in as the
            // int parameter, default 2.
            AddParam("MaxCount", "10");
            AddParam("Direction", direction);

            // Every builder in this class ends with this call and returns its packet as is, with
            // no checks on the values added.
            return GetRequestData();
        }

        /// <summary>
        /// Builds a password change: the account key is lowercase "account", oldPWD goes under
        /// "password", newPWD under "NewPassword", and pwdType is sent as PASSWORDTYPE.
        /// </summary>
        public GarvilixJySendCashe GetModifyPassWord(String sAccount,String pwdType,String oldPWD, String newPWD
                                                        , String sAction = "432", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("account", sAccount);
            AddParam("PASSWORDTYPE", pwdType);
            AddParam("password", oldPWD);
            AddParam("NewPassword", newPWD);

            return GetRequestData();
        }

        /// <summary>
        /// sAction is the first parameter and has no default, so the caller always chooses the
        /// action code; with sPrice omitted, Price is still added as an empty string.
        /// </summary>
        public GarvilixJySendCashe GetQueryBuyOrSell(String sAction,
                                                        String StockCode, String wtAccount, String wtAType,
                                                        String sDirection, String sCredittype,
                                                        String sPricetype, String sPrice="",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("StockCode", StockCode);
            AddParam("WTACCOUNTTYPE", wtAType);
            AddParam("WTACCOUNT", wtAccount);
            // Direction is added as the given string, whereas GetLoginMargin adds it as an int.
            AddParam("Direction", sDirection);

            AddParam("CREDITTYPE", sCredittype);
            AddParam("PRICETYPE", sPricetype);
            AddParam("Price", sPrice);

            return GetRequestData();
        }

        /// <summary>
        /// Builds an order from bound trade data: the trading account, its type, the code, price
        /// and volume are read from pBindData, while the caller supplies the account, direction,
        /// credit type and price type.
        /// </summary>
        public GarvilixJySendCashe GetEntrustStock(GarvilixWTTradeData pBindData,String sAccount,
                                                String sDirection, String sCredittype,
                                                String sPricetype,String sAction="400", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            // The customer account goes under lowercase "account", separate from the trading
            // account that WTACCOUNT takes from the bound data.
            AddParam("account", sAccount);
            AddParam("Direction", sDirection);

            // AccountIndex must select an existing entry in AccountItems; WTACCOUNTTYPE and
            // WTACCOUNT both come from that one entry, so they always belong to the same account.
            AddParam("WTACCOUNTTYPE", pBindData.AccountItems[pBindData.AccountIndex].AccountType);
            AddParam("WTACCOUNT", pBindData.AccountItems[pBindData.AccountIndex].Account);
            AddParam("StockCode", pBindData.StockCode);
            // Price and Volume are passed in whatever types the bound data holds, with no
            // conversion here; Volume takes TradeVol.
            AddParam("Price", pBindData.Price);
            AddParam("Volume", pBindData.TradeVol);

            // CREDITTYPE and PRICETYPE come from the caller, not from pBindData.
            AddParam("CREDITTYPE", sCredittype);
            AddParam("PRICETYPE", sPricetype);

            return GetRequestData();
        }

        /// <summary>
        /// Same action, flag and field names as the bound-data overload, but every value is a
        /// string: for example code "600000", price "10.5" and vol "100" go out unchanged as
        /// StockCode, Price and Volume.
        /// </summary>
        public GarvilixJySendCashe GetEntrustStock(String sAccount, String sDirection, String wtAccount, String wtAccountType,
                                               String code, String price, String vol, 
                                                String sCredittype, String sPricetype, String sAction = "400", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("account", sAccount);
            AddParam("Direction", sDirection);

            AddParam("WTACCOUNTTYPE", wtAccountType);
            AddParam("WTACCOUNT", wtAccount);
            AddParam("StockCode", code);
            AddParam("Price", price);
            AddParam("Volume", vol);

            AddParam("CREDITTYPE", sCredittype);
            AddParam("PRICETYPE", sPricetype);

            return GetRequestData();
        }

        /// <summary>
        /// Builds a single cancel with Account and ContactID only, default action 401.
        /// </summary>
        public GarvilixJySendCashe GetWithDraw(String sAccount,String contactID, String sAction = "401", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", sAccount);
            AddParam("ContactID", contactID);

            return GetRequestData();
        }

        /// <summary>
        /// Adds only CommBatchEntrustInfo under default action 401; infoData must already hold the
        /// whole batch as one string.
        /// </summary>
        public GarvilixJySendCashe GetWithDrawMulti(String nCount, String infoData,String sAction = "401", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("CommBatchEntrustInfo", infoData);
            return GetRequestData();
        }

        /// <summary>
        /// Direct money repayment, action 421, sends Account, VOLUME and Moneytype.
        /// </summary>
        public GarvilixJySendCashe GetDirectRepayMoney(String sAccount, String sVolume, String sMoneyType, String sAction = "421", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", sAccount);
            AddParam("VOLUME", sVolume);
            AddParam("Moneytype", sMoneyType);
            return GetRequestData();
        }

        public GarvilixJySendCashe GetDirectRepayMoneyStrXB(String sAccount, String sVolume, String sAction = "421", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", sAccount);
            // Same action as GetDirectRepayMoney, but only two fields: here there is no money type
            // field at all, rather than an empty one.
            AddParam("VOLUME", sVolume);
            return GetRequestData();
        }

        /// <summary>
        /// Stock repayment, action 422: account, trading account type and number, code and volume,
        /// all as strings.
        /// </summary>
        public GarvilixJySendCashe GetDirectRepayStock(String sAccount,String wtAccountType,String wtAccount, String code, String vol, String sAction = "422", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("account", sAccount);
            AddParam("WTACCOUNTTYPE", wtAccountType);
            AddParam("WTACCOUNT", wtAccount);
            AddParam("StockCode", code);
            AddParam("VOLUME", vol);
            return GetRequestData();
        }

        /// <summary>
        /// Same fields as the string overload, read from m_pBindData; AccountIndex must point to an
        /// existing AccountItems entry.
        /// </summary>
        public GarvilixJySendCashe GetDirectRepayStock(String sAccount, GarvilixWTTradeData m_pBindData, String sAction = "422", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("account", sAccount);
            AddParam("WTACCOUNTTYPE", m_pBindData.AccountItems[m_pBindData.AccountIndex].AccountType);
            AddParam("WTACCOUNT", m_pBindData.AccountItems[m_pBindData.AccountIndex].Account);
            AddParam("StockCode", m_pBindData.StockCode);
            AddParam("VOLUME", m_pBindData.TradeVol);
            return GetRequestData();
        }

        /// <summary>
        /// Same two fields as GetWithDraw but default action 431, so only the action code tells
        /// these two requests apart.
        /// </summary>
        public GarvilixJySendCashe GetTransferWithDraw(String sAccount, String contactID, String sAction = "431", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", sAccount);
            AddParam("ContactID", contactID);

            return GetRequestData();
        }

        /// <summary>
        /// Adds no customer account field, only the trading account pair, code, price and VOLUME
        /// (uppercase, unlike Volume in the order builders).
        /// </summary>
        public GarvilixJySendCashe GetVoting(String wtAccountType, String wtAccount, String code, String price, String vol, 
                                            String sAction = "440", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("WTACCOUNTTYPE",wtAccountType);
            AddParam("WTACCOUNT",wtAccount);
            AddParam("StockCode",code);
            AddParam("Price", price);
            AddParam("VOLUME",vol);

            return GetRequestData();
        }

        /// <summary>
        /// Paging values here are ints, while GetInquireFund below takes them as strings; both add
        /// Account, StartPos and MaxCount in that order.
        /// </summary>
        public GarvilixJySendCashe GetRZRQInquireFund(String Account, int StartPos, int MaxCount, String sAction = "402", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", Account);
            AddParam("StartPos", StartPos);
            AddParam("MaxCount", MaxCount);

            return GetRequestData();
        }

        /// <summary>
        /// Default action is 401; pass sAction to send another code.
        /// </summary>
        public GarvilixJySendCashe GetInquireFund(String account, String startPos, String maxCount, String sAction = "401", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// sAction comes before strCode, so a caller filtering by code positionally must also pass
        /// the action. Example: GetInquireStock("A1", 0, 20) sends action "403", flag 2003, Account
        /// "A1", StartPos 0, MaxCount 20 and an empty StockCode.
        /// </summary>
        public GarvilixJySendCashe GetInquireStock(String account, int startPos, int maxCount, String sAction = "403", String strCode= "", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("StockCode", strCode);
            return GetRequestData();
        }

        /// <summary>
        /// Entrust query, action 404, Direction default "0"; GetInquireEntrustWithDraw shares the
        /// action and keys but defaults Direction to "1".
        /// </summary>
        public GarvilixJySendCashe GetInquireEntrust(String account, int startPos, int maxCount, String direction = "0", String sAction = "404", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            // Direction is a string code sent as is, with no validation here.
            AddParam("Direction", direction);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireEntrustWithDraw(String account, String startPos, String maxCount, String direction = "1", String sAction = "404", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            // Same keys as GetInquireEntrust; startPos and maxCount arrive already as strings,
            // e.g. "0" and "50".
            AddParam("Direction", direction);

            return GetRequestData();
        }

        /// <summary>
        /// Deal query: the three paging fields only, default action 405; the next two builders have
        /// the same shape with 406 and 407.
        /// </summary>
        public GarvilixJySendCashe GetInquireDeal(String account, int startPos, int maxCount, String sAction = "405", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireBalance(String account, int startPos, int maxCount, String sAction = "406", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireFinanceSituation(String account, int startPos, int maxCount, String sAction = "407", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// Like the two before it, but also adds StockCode, which is empty by default and still
        /// sent; sAction comes before stockCode, as in GetInquireStock.
        /// </summary>
        public GarvilixJySendCashe GetInquireMarginSituation(String account, int startPos, int maxCount, String sAction = "408", String stockCode="", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("StockCode", stockCode);

            return GetRequestData();
        }

        /// <summary>
        /// Date-range query: BeginDate and EndDate are passed through as given strings, with no
        /// format check here, after the paging fields.
        /// </summary>
        public GarvilixJySendCashe GetInquireMoneyFlow(String account, int startPos, int maxCount,
                                         String beginDate, String endDate,
                                        String sAction = "411", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// Same fields as GetInquireMoneyFlow, with default action 412.
        /// </summary>
        public GarvilixJySendCashe GetInquireDelivery(String account, int startPos, int maxCount,
                                                String beginDate, String endDate,
                                                String sAction = "412", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// Paging only, default action 413.
        /// </summary>
        public GarvilixJySendCashe GetInquireCollateralTransferFlow(String account, int startPos, int maxCount,
                                                        String sAction = "413", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// From here through GetInquireMarginOrder the paging values are strings; the default
        /// actions are 414, 415, 417 and 418.
        /// </summary>
        public GarvilixJySendCashe GetInquireCollateral(String account, String startPos, String maxCount,
                                                        String sAction = "414", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireFinanceSubject(String account, String startPos, String maxCount,
                                                        String sAction = "415", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireFinanceOrder(String account, String startPos, String maxCount,
                                                        String sAction = "417", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireMarginOrder(String account, String startPos, String maxCount,
                                                String sAction = "418", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// Same fields and order as GetInquireMoneyFlow, default action 419.
        /// </summary>
        public GarvilixJySendCashe GetInquireShortageFlow(String account, int startPos, int maxCount,
                                         String beginDate, String endDate,
                                        String sAction = "419", short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// History queries take string paging plus a date range; the default action is 433 here and
        /// 437 in GetInquireCreditAsset.
        /// </summary>
        public GarvilixJySendCashe GetInquireDealHistory(String account, String startPos, String maxCount,
                                                         String beginDate, String endDate,
                                                        String sAction = "433",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireCreditAsset(String account, String startPos, String maxCount,
                                                         String beginDate, String endDate,
                                                        String sAction = "437",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// The account info and credit limit queries (441, 442) take int paging and no dates.
        /// </summary>
        public GarvilixJySendCashe GetInquireAccountInfo(String account, int startPos, int maxCount,
                                                        String sAction = "441",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetInquireCreditLimit(String account, int startPos, int maxCount,
                                                        String sAction = "442",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// Entrust history, action 446: int paging plus BeginDate and EndDate.
        /// </summary>
        public GarvilixJySendCashe GetInquireEntrustHistory(String account, int startPos, int maxCount,
                                                        String beginDate, String endDate,
                                                        String sAction = "446",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);
            AddParam("BeginDate", beginDate);
            AddParam("EndDate", endDate);

            return GetRequestData();
        }

        /// <summary>
        /// No paging: only Account and WTACCOUNTTYPE, default action 447.
        /// </summary>
        public GarvilixJySendCashe GetInquireCommWTAccount(String account,String wtAType,
                                                        String sAction = "447",
                                                        short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            // Only the type is sent; no trading account number goes with it.
            AddParam("WTACCOUNTTYPE", wtAType);

            return GetRequestData();
        }

        /// <summary>
        /// String paging, default action 448.
        /// </summary>
        public GarvilixJySendCashe GetInquireSubjectStock(String account, String startPos, String maxCount,
                                                       String sAction = "448",
                                                       short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);

            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        /// <summary>
        /// Same field set as GetQueryBuyOrSell minus Direction, but here the action defaults to 228
        /// and comes after the price parameter.
        /// </summary>
        public GarvilixJySendCashe GetInquireStockBuySellVol(String code, String wtAccount, String wtAType,
                                                        String creditType, String priceType, String sPrice="",
                                                       String sAction = "228",
                                                       short nHead_Flag = 2003)
        {
            AddAction(sAction);
            AddFlag(nHead_Flag);
            AddParam("StockCode", code);
            AddParam("WTACCOUNTTYPE", wtAType);
            AddParam("WTACCOUNT", wtAccount);
            AddParam("CREDITTYPE", creditType);
            AddParam("PRICETYPE", priceType);
            AddParam("Price", sPrice);
        
            return GetRequestData();
        }

        /// <summary>
        /// Bank-to-dealer transfer, action 425: the account type and account use
        /// CGarvilixRequestParamID names, the rest use literal keys, and both bank and fund
        /// passwords are added as given.
        /// </summary>
        public GarvilixJySendCashe GetMarginBankToDealer(String account,String wtAType, String strPassWordBank, String bankVolume,
                                                           String bankIndent, String moneyType, String strPassWordFund, String bankPWDFlag,
                                                           String action = "425", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("BANKPASSWORD", strPassWordBank);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("BANKVOLUME", bankVolume);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            // BANKPWDFLAG is sent only in this direction; GetMarginDealerToBank has no such
            // parameter.
            AddParam("BANKPWDFLAG", bankPWDFlag);
            // BankDirection is fixed at "0" here and "1" in GetMarginDealerToBank; both use action
            // 425, so this field is what separates the two transfers in the request.
            AddParam("BankDirection", "0");
            return GetRequestData();
        }

        /// <summary>
        /// Mirror of GetMarginBankToDealer with the same keys except BANKPWDFLAG.
        /// </summary>
        public GarvilixJySendCashe GetMarginDealerToBank(String account, String wtAType, String strPassWordBank, String bankVolume,
                                                          String bankIndent, String moneyType, String strPassWordFund,
                                                          String action = "425", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.AccountType, wtAType);
            AddParam(CGarvilixRequestParamID.Account, account);
            AddParam("BANKPASSWORD", strPassWordBank);
            AddParam("FETCHPASSWORD", strPassWordFund);
            AddParam("BANKVOLUME", bankVolume);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            // "1" is the one value, besides the missing BANKPWDFLAG, that differs from the
            // bank-to-dealer request.
            AddParam("BankDirection", "1");
            return GetRequestData();
        }

        /// <summary>
        /// Transfer flow query, action 426, int paging.
        /// </summary>
        public GarvilixJySendCashe GetQueryTransferFlow(String account, int startPos, int maxCount,
                                                    String action = "426", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            AddParam("StartPos", startPos);
            AddParam("MaxCount", maxCount);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetQueryBankBalance(String account, String strPasswordBank, String bankIndent, String moneyType, String strPasswordFund,
                                           String action = "427", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            AddParam("Account", account);
            // The fund password is added before the bank password, the reverse of the parameter
            // order.
            AddParam("FETCHPASSWORD", strPasswordFund);
            AddParam("BANKPASSWORD", strPasswordBank);
            AddParam("BANKINDENT", bankIndent);
            AddParam("MONEYTYPE", moneyType);
            
            return GetRequestData();
        }

        /// <summary>
        /// Collateral transfer, action 430: toFundAccount defaults to empty and is still sent as
        /// PFUNDACCOUNT; toAccount goes under PWTACCOUNT and lead under Lead.
        /// </summary>
        public GarvilixJySendCashe GetTransferCollateral(String sAccount, String sDirection, String wtAccountType, String wtAccount,
                                                           String code, String vol, String toAccount, String lead, 
                                                           String toFundAccount = "",String action = "430", short nHead_Flag = 2003)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam("Account", sAccount);
            AddParam("Direction", sDirection);

            AddParam("WTACCOUNTTYPE", wtAccountType);
            AddParam("WTACCOUNT", wtAccount);
            AddParam("StockCode", code);
            AddParam("PFUNDACCOUNT", toFundAccount);
            
            AddParam("PWTACCOUNT", toAccount);
            AddParam("VOLUME", vol);
            AddParam("Lead", lead);

            return GetRequestData();
        }

    }
}
