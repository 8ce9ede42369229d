/*
 * Groups the Chinese text shown in prompt dialogs by feature area: titles and button captions,
 * then messages for login, password change, order entry, queries, quote repurchase, bonds,
 * futures, funds, margin trading, bank transfers and market views. All members are compile-time
 * constants, so callers embed the text at build time, and changing a value means recompiling every
 * assembly that uses it.
 */
namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 提示框的标题、按钮名称和提示信息
    /// </summary>
    public static class GarvilixErroMessage
    {
        #region 标题和按钮
        /// <summary>
        /// Generic notice title for prompt dialogs.
        /// </summary>
        public const string NullPhoneTitle = "提示";
        /// <summary>
        /// Yes and No captions for two-choice confirmation dialogs.
        /// </summary>
        public const string YesButtonName = "是";
        public const string NoButtonName = "否";
        public const string OkButtonName = "确定";
        #endregion

        #region 登录
        /// <summary>
        /// Login prompts cover the phone number, the account and password, the verification code
        /// and the choice of trade account, then the exit-trade confirmation and its success
        /// notice.
        /// </summary>
        public const string NullPhoneMsg = "请输入手机号码！";
        public const string NullUserPsw = "账号和密码不能为空！";
        public const string NullVerifyMsg = "请输入正确的验证码！";
        public const string NeedJYAccount = "请先选择交易账号！";
        public const string ConfirmLoginOutJY = "确定要退出交易吗？";
        public const string LoginOutJYSuccess = "退出交易成功！";
        #endregion

        #region 修改密码
        /// <summary>
        /// Two parallel sets follow: trading-password messages, then funds-password messages, each
        /// asking for the old, new and confirmation entries and reporting a mismatch.
        /// </summary>
        public const string PasswordTypeWrong = "请选择密码类型！";
        public const string NeedOldJYPassword = "请输入原交易密码！";
        public const string NeedNewJYPassword = "请输入新交易密码！";
        public const string NeedConfirmJYPassword = "请输入确认交易密码！";
        public const string PasswordJYDifferent = "两次输入的新交易密码不一致！";
        public const string NeedOldZJPassword = "请输入原资金密码！";
        public const string NeedNewZJPassword = "请输入新资金密码！";
        public const string NeedConfirmZJPassword = "请输入确认资金密码！";
        public const string PasswordZJDifferent = "两次输入的新资金密码不一致！";
        public const string ConfirmPassword = "确定要修改密码吗？";
        #endregion

        #region 委托
        public const string NeedInputStockCode = "请输入证券代码！";
        /// <summary>
        /// Shown when an entered security code has fewer than six digits.
        /// </summary>
        public const string StockCodeLengthWrong = "证券代码不足6位！";
        public const string StockCodeWrong = "请输入正确的证券代码！";
        public const string NoStockCode = "无此证券代码！";
        public const string NeedSelectAccount = "请选择股东账号！";
        public const string PriceWrong = "请输入正确的委托价格！";
        public const string NeedInputPrice = "请输入委托价格！";
        public const string TradeVolWrong = "请输入正确的委托数量！";
        public const string NeedTradeVol = "请输入委托数量！";
        /// <summary>
        /// The text requires the order quantity to be a whole multiple of 100.
        /// </summary>
        public const string TradeVolNeed100 = "委托数量必须是100的整数倍！";
        public const string NeedContractNumber = "请输入合同号！";
        public const string NeedSeatNumber = "请输入席位号！";
        public const string SelectWrong = "请先选择一条记录！";
        public const string ConfirmWithDraw = "确定要撤单吗？";
        /// <summary>
        /// Unlike ConfirmWithDraw, this text asks about cancelling an application rather than an
        /// order.
        /// </summary>
        public const string ConfirmWithDrawEx = "确定要撤销该笔申请吗？";
        #endregion

        #region 查询
        public const string DataWrong = "请输入正确的日期！";
        public const string BeginDataWrong = "起始日期不能晚于结束日期！";
        /// <summary>
        /// The text limits a query to a date range of at most one month.
        /// </summary>
        public const string DateMidWrong = "查询的日期区间不能超过一个月！";
        public const string IsFirstPage = "已经是第一页了！";
        public const string IsLastPage = "已经是最后一页了！";
        #endregion

        #region 报价回购
        public const string BJHGTradeVolWrongEx = "请输入正确的委托金额！";
        public const string ConfirmProEntrust = "确定要提交该笔委托吗？";
        public const string ConfirmBJHGYYGH = "确定要预约购回吗？";
        public const string ConfirmBJHGYYQX = "确定要取消预约吗？";
        #endregion

        #region 债券
        public const string BondTradeTypeWrong = "请选择业务类型！";
        /// <summary>
        /// Bond messages come in pairs: the plain names cover selling convertible bonds back, and
        /// the Ex names cover converting them to shares.
        /// </summary>
        public const string BondStockCodeWrong = "请输入正确的回售转债代码！";
        public const string BondTradeVolWrong = "请输入正确的回售数量！";
        public const string BondStockCodeWrongEx = "请输入正确的转股转债代码！";
        public const string BondTradeVolWrongEx = "请输入正确的转股数量！";
        #endregion

        #region 期货
        public const string CotractWrong = "请输入正确的合约代码！";
        /// <summary>
        /// Futures orders need both a buy/sell direction and an open/close direction.
        /// </summary>
        public const string TradeBuySellDirectionWrong = "请选择买卖方向！";
        public const string TradeFuturesDirectionWrong = "请选择开平方向！";
        #endregion

        #region 基金
        public const string NeedFundCode = "请输入6位基金代码！";
        public const string NoFundStockCode = "无此基金代码！";
        public const string NeedFHType = "请选择分红方式！";
        public const string FHFundCodeWrong = "基金代码有误，请重新输入！";
        public const string OldFundCodeWrong = "请选择要转出的基金！";
        public const string NewFundCodeWrong = "请输入转入的基金代码！";
        public const string FundChangeMoneyWrong = "请输入正确的转换份额！";
        public const string NeedAccountType = "请选择开户类型！";
        public const string NeedAccount = "请输入基金账号！";
        #endregion

        #region 融资融券
        public const string RepayMoneyWrong = "请输入正确的还款金额！";
        public const string NeedTransferType = "请选择划转类型！";
        /// <summary>
        /// Collateral transfer asks for both a normal account and a credit account.
        /// </summary>
        public const string NeedNormalAccountType = "请选择普通账户！";
        public const string NeedCraditAccountType = "请选择信用账户！";
        #endregion

        #region 银证转账
        /// <summary>
        /// Bank transfer asks for a currency, a bank, a funds account and a valid amount.
        /// </summary>
        public const string NullCurrency = "请选择币种！";
        public const string NullBankSel = "请选择银行！";
        public const string NullFundAccountSel = "请选择资金账号！";
        public const string NullMoney = "请输入正确的转账金额！";
        #endregion

        #region 行情
        /// <summary>
        /// Empty-state texts for news, the watch list and recently viewed stocks, followed by limit
        /// messages for stepping past the first or last stock.
        /// </summary>
        public const string NoInfo = "暂无资讯！";
        public const string NoUserStock = "暂无自选股！";
        public const string NoLastView = "暂无最近浏览的股票！";
        public const string IsFirstStock = "已经是第一只股票了！";
        public const string IsLastSstock = "已经是最后一只股票了！";
        #endregion
    }
}
