/*
 * Builds the request texts that trade screens send and checks their key=value lines. StartsWith
 * checks the Action line, and EndsWith checks the function's own fields after the shared base
 * parameters. Some tests first parse an answer and feed it to a view model, so the request is
 * built from what that answer filled in. Each builder takes the action code and head flag as
 * arguments and exposes the finished text as SendDataCashes.
 */
using System.Text;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Net.Decode;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using Xunit;

namespace Garvilix.Tests
{
    // 交易界面（GarvilixSplitPlatPage 右侧控件）发出的请求文本：基础参数之后是各功能自己的参数
    public class JyScreenTests
    {
        [Fact]
        public void BuyOrderTakesTheAccountFromTheBuyVolumeAnswer()
        {
            // TradeCrl（3803）：输入代码收到 150 应答，股东账户表读入绑定数据，选第一个账户，填数量后确定发 110
            string answer = "Action=150\r\nErrorNo=0\r\nTitle=浦发银行\r\nPrice=10.50\r\n"
                + "<GRID0>股东代码|账号类别|可买数量|\r\nA123456789|SHACCOUNT|2000|\r\n</GRID0>\r\n";
            GarvilixJYAnaParseData data;
            Assert.True(ParseHelper.DealData(Encoding.UTF8.GetBytes(answer),
                new RecvHeadJy(new DataHeadJy { Flag = 2003, Length = answer.Length }, "0"), out data));

            GarvilixWTTradeData trade = new GarvilixWTTradeData();
            // The account grid is read into AccountItems; its single data row gives a single
            // account.
            trade.ReadAccountData(data.GetGridValue(), true);
            Assert.Single(trade.AccountItems);
            trade.AccountIndex = 0;
            trade.StockCode = "600000";
            // The lower-case key finds Price in the answer, so 10.50 is carried over unchanged.
            trade.Price = data.GetMapValueByKey("price");
            trade.TradeVol = "500";

            // The tail shows the account type came from the grid's second column and the account
            // from its first, with NeedCheck=1 written after the volume.
            string text = new GarvilixReqJyBuild(2003).GetJyBuy(trade, "110", 2003).SendDataCashes;
            Assert.StartsWith("Action=110\r\n", text);
            Assert.EndsWith("\r\nDirection=B\r\nStockCode=600000\r\nWTAccountType=SHACCOUNT\r\nWTAccount=A123456789\r\n"
                + "Price=10.50\r\nVolume=500\r\nNeedCheck=1\r\n", text);
        }

        [Fact]
        public void CollateralTransferNormalTakesTheCreditHoldings()
        {
            // RZRQTransferCollateralCrl：方向 Normal 时发 151 和 403（信用持仓），视图模型从 403 应答取可划转数量
            TransferCollateralItem item = new TransferCollateralItem();
            // Index 1 is the credit-to-normal direction, whose id is the Normal enum value.
            item.TransferTypeIndex = 1;
            Assert.Equal("信用->普通", item.TransferTypeItems[1].TransferTypeName);
            Assert.Equal((int)TransferType.TransferTypeEnum.Normal, item.TransferTypeItems[1].TransferTypeID);

            // The 151 answer fills the account side; the 403 answer, read with ReadDataBankVol,
            // holds the available quantity.
            item.ReadData(Parse("Action=151\r\nErrorNo=0\r\nTitle=浦发银行\r\n"
                + "<GRID0>股东代码|账号类别|可卖数量|\r\nA123456789|SHACCOUNT|1200|\r\n</GRID0>\r\n"));
            item.ReadDataBankVol(Parse("Action=403\r\nErrorNo=0\r\nstrKey=2\r\n"
                + "<GRID0>证券代码|证券名称|可用数量|\r\n600000|浦发银行|800.00|\r\n</GRID0>\r\n"));
            // SetBankVolume moves that quantity into BankVolume without its decimal part, so
            // 800.00 becomes 800.
            item.SetBankVolume();
            Assert.Equal("800", item.BankVolume);
        }

        /// <summary>
        /// Asserts success here, so a bad answer fails the test before any view model reads it.
        /// </summary>
        private static GarvilixJYAnaParseData Parse(string answer)
        {
            GarvilixJYAnaParseData data;
            Assert.True(ParseHelper.DealData(Encoding.UTF8.GetBytes(answer),
                new RecvHeadJy(new DataHeadJy { Flag = 2003, Length = answer.Length }, "0"), out data));
            return data;
        }

        [Fact]
        public void MarginBankTransferDirections()
        {
            // CapitalTransCrl：4385 银行转证券（带银行密码标志）、4386 证券转银行，均为 425
            string toDealer = new GarvilixReqMarginBuild().GetMarginBankToDealer("R001", "RZRQZJACCOUNT", "111111", "5000",
                "ICBC", "0", "222222", "1", "425", 2003).SendDataCashes;
            // Matching values to keys shows the argument order: account, account type, bank
            // password, amount, bank id, money type, fetch password, password flag. The text
            // writes the account type before the account.
            Assert.StartsWith("Action=425\r\n", toDealer);
            Assert.EndsWith("\r\nAccountType=RZRQZJACCOUNT\r\nAccount=R001\r\nBANKPASSWORD=111111\r\nFETCHPASSWORD=222222\r\n"
                + "BANKVOLUME=5000\r\nBANKINDENT=ICBC\r\nMONEYTYPE=0\r\nBANKPWDFLAG=1\r\nBankDirection=0\r\n", toDealer);

            string toBank = new GarvilixReqMarginBuild().GetMarginDealerToBank("R001", "RZRQZJACCOUNT", "111111", "300",
                "ICBC", "0", "222222", "425", 2003).SendDataCashes;
            // Bank-to-dealer ends with BankDirection=0 and carries BANKPWDFLAG. Dealer-to-bank
            // takes no flag argument, ends with BankDirection=1 and leaves the flag out.
            Assert.EndsWith("\r\nBANKVOLUME=300\r\nBANKINDENT=ICBC\r\nMONEYTYPE=0\r\nBankDirection=1\r\n", toBank);
            Assert.DoesNotContain("BANKPWDFLAG", toBank);
        }

        [Fact]
        public void MarginBankBalanceIsAction427()
        {
            // CapitalTransCrl（4387 融资融券银行余额）：确定发 427
            string text = new GarvilixReqMarginBuild().GetQueryBankBalance("R001", "111111", "ICBC", "0", "222222", "427", 2003).SendDataCashes;
            // The fetch password is written before the bank password, the reverse of the argument
            // order.
            Assert.StartsWith("Action=427\r\n", text);
            Assert.EndsWith("\r\nAccount=R001\r\nFETCHPASSWORD=222222\r\nBANKPASSWORD=111111\r\nBANKINDENT=ICBC\r\nMONEYTYPE=0\r\n", text);
        }

        [Fact]
        public void FuturesBankTransferDirections()
        {
            // CapitalTransCrl：4206 银行转期货（方向 0）、4207 期货转银行（方向 1），均为 367
            string toFutures = new GarvilixReqFutureBuild().GetFuturesBankExchange("FUTURESACCOUNT", "F001", "111111", "", "ICBC", "5000",
                "111111", "0", "222222", "0", "367", 2003).SendDataCashes;
            // The tenth argument is the direction, 0 or 1, written last as BANKDIRECTION. The
            // empty fourth argument still appears as FundAccount= with no value.
            Assert.StartsWith("Action=367\r\n", toFutures);
            Assert.EndsWith("\r\nACCOUNTTYPE=FUTURESACCOUNT\r\nACCOUNT=F001\r\nPASSWORD=111111\r\nBANKINDENT=ICBC\r\nBANKVOLUME=5000\r\n"
                + "BANKPASSWORD=111111\r\nFundAccount=\r\nFETCHPASSWORD=222222\r\nMoney_type=0\r\nBANKDIRECTION=0\r\n", toFutures);

            string toBank = new GarvilixReqFutureBuild().GetFuturesBankExchange("FUTURESACCOUNT", "F001", "111111", "", "ICBC", "300",
                "111111", "0", "222222", "1", "367", 2003).SendDataCashes;
            Assert.EndsWith("\r\nBANKVOLUME=300\r\nBANKPASSWORD=111111\r\nFundAccount=\r\nFETCHPASSWORD=222222\r\nMoney_type=0\r\nBANKDIRECTION=1\r\n", toBank);
        }

        [Fact]
        public void MarginPasswordChangeIsAction432()
        {
            // ChangePasswordCrl（4397）：融资融券账号改密
            string text = new GarvilixReqMarginBuild().GetModifyPassWord("R001", "2", "123456", "654321", "432", 2003).SendDataCashes;
            // Account and password keys are lower case and PASSWORDTYPE is upper case, the same
            // layout the futures builder produces below.
            Assert.StartsWith("Action=432\r\n", text);
            Assert.EndsWith("\r\naccount=R001\r\nPASSWORDTYPE=2\r\npassword=123456\r\nNewPassword=654321\r\n", text);
        }

        [Fact]
        public void FuturesPasswordChangeIsAction173()
        {
            // ChangePasswordCrl（4202）：期货账号改密，密码类别取视图模型的第一项（交易密码）
            ChagePasswordItem item = new ChagePasswordItem(4202);
            // The view model built for 4202 starts on the entry whose value 2 appears as
            // PASSWORDTYPE=2.
            string text = new GarvilixReqFutureBuild().GetModifyPassWord("Q001", item.PasswordTypeGroup[item.SelectIndex].PasswordTypeValue,
                "123456", "654321", "173", 2003).SendDataCashes;
            Assert.StartsWith("Action=173\r\n", text);
            Assert.EndsWith("\r\naccount=Q001\r\nPASSWORDTYPE=2\r\npassword=123456\r\nNewPassword=654321\r\n", text);
        }

        [Fact]
        public void BjhgQueryAndEntrustEndDateOnlyWithDirectionOne()
        {
            // BJHGTradeCrl：6 位代码查产品 380；委托 382 只在选了到期日（方向 1）时带 enddate
            string query = new GarvilixReqJyBuild(2003).GetBJHGCodeInfoInquire(0, 10, "B", "205001", "380", 2003).SendDataCashes;
            // The product query repeats the row count 10 as Volume after StartPos and MaxCount.
            Assert.StartsWith("Action=380\r\n", query);
            Assert.EndsWith("\r\nDirection=B\r\nStockCode=205001\r\nStartPos=0\r\nMaxCount=10\r\nVolume=10\r\n", query);

            // With direction 1 the end date is appended as enddate. With direction 0 the 0 passed
            // for the end date is left out, so the text ends at Volume.
            string withEnd = new GarvilixReqJyBuild(2003).GetBJHGEntrustAccept("1", "205001", "A1", "SHACCOUNT", "100000", "20270110", "382", 2003).SendDataCashes;
            Assert.EndsWith("\r\nDirection=1\r\nStockCode=205001\r\nWTACCOUNTTYPE=SHACCOUNT\r\nWTACCOUNT=A1\r\nVolume=100000\r\nenddate=20270110\r\n", withEnd);

            string noEnd = new GarvilixReqJyBuild(2003).GetBJHGEntrustAccept("0", "205001", "A1", "SHACCOUNT", "100000", "0", "382", 2003).SendDataCashes;
            Assert.EndsWith("\r\nVolume=100000\r\n", noEnd);
            Assert.DoesNotContain("enddate", noEnd);
        }

        [Fact]
        public void HistoryQueriesCarryTheConditionDates()
        {
            // JyQueryCrl（4409 融资融券历史委托 446、4521 报价回购历史查询 389）：日期条件框的起止日期随请求发出
            string margin = new GarvilixReqMarginBuild().GetInquireEntrustHistory("R001", 0, 10, "20260101", "20260131", "446", 2003).SendDataCashes;
            // Both history queries put BeginDate and EndDate after the paging fields; the
            // repurchase query also repeats MaxCount as Volume.
            Assert.StartsWith("Action=446\r\n", margin);
            Assert.EndsWith("\r\nAccount=R001\r\nStartPos=0\r\nMaxCount=10\r\nBeginDate=20260101\r\nEndDate=20260131\r\n", margin);

            string bjhg = new GarvilixReqJyBuild(2003).GetBJHGHistoryInquire(0, 10, "20260101", "20260131", "389", 2003).SendDataCashes;
            Assert.StartsWith("Action=389\r\n", bjhg);
            Assert.EndsWith("\r\nStartPos=0\r\nMaxCount=10\r\nVolume=10\r\nBeginDate=20260101\r\nEndDate=20260131\r\n", bjhg);
        }

        [Fact]
        public void FundsQueryIsAction116FromTheFirstRow()
        {
            // JyQueryCrl（3821 资金查询）加载时发 116，从第 0 行起取 10 行
            string text = new GarvilixReqJyBuild(2003).GetQueryMoney(0, 10, "116", 2003).SendDataCashes;
            // Paging from row 0 for 10 rows; these are the only fields after the base parameters.
            Assert.StartsWith("Action=116\r\n", text);
            Assert.EndsWith("\r\nStartPos=0\r\nMaxCount=10\r\n", text);
        }
    }
}
