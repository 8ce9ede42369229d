/*
 * Caches, per login, the bank, currency and fund-account choices returned by a transfer query,
 * along with two-way lookups between them. Each Save method first empties every collection through
 * RemoveAllInfo. It then walks the "|"-separated grid rows and feeds each row to the Add helpers,
 * which skip duplicates and fill keyed multi-maps through AddValueToMap. The Get methods then read
 * those collections back. Objects come either from GetInstance, keyed by login type, or from the
 * Instance property, and the two hold separate data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALNOVIK.Garvilix.Common.AppData.Configer;
using System.Runtime.CompilerServices;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.ViewModel {
    public class ZZCardBankTrans : GarvilixBindableBase {
        /// <summary>
        /// Returns one object per loginType, creating the dictionary and the object on first use,
        /// so repeated calls with the same key share state. This object is never the one held by
        /// Instance.
        /// </summary>
        public static ZZCardBankTrans GetInstance(int loginType) {
            if (_isntances == null) {
                _isntances = new Dictionary<int, ZZCardBankTrans>();
            }

            ZZCardBankTrans instance;

            if (_isntances.ContainsKey(loginType)) {
                instance = _isntances[loginType];
            } else {
                instance = new ZZCardBankTrans();
                _isntances.Add(loginType, instance);
            }

            return instance;
        }

        /// <summary>
        /// Lazily created object that is separate from every object stored by GetInstance. The
        /// setter goes through SetProperty on the current object, with the name "Instance".
        /// </summary>
        public static ZZCardBankTrans Instance {
            get {
                if (isntance == null) {
                    isntance = new ZZCardBankTrans();
                }
                return isntance;
            }
            set {
                isntance.SetProperty(ref isntance, value, "Instance");
            }
        }

        private static IDictionary<int, ZZCardBankTrans> _isntances = null;

        private static ZZCardBankTrans isntance = null;

        // 当前登录帐户
        public string CurLoginAccount = "";
        /// <summary>
        /// Account fields are not touched by RemoveAllInfo or by any Save method.
        /// </summary>
        public string CurLoginAccountType = "";
        public List<string> BankList = new List<string>();
        /// <summary>
        /// Bank display name to bank code. Only the first code seen for a name is kept, because
        /// AddBank never overwrites an entry.
        /// </summary>
        public Dictionary<string, string> BankNameToNoMap = new Dictionary<string, string>();
        /// <summary>
        /// Values are the show flags that IsShowPassWordByFlag reads. When a row supplies no flag,
        /// AddBank stores "1", which hides the password.
        /// </summary>
        public Dictionary<string, string> BankNameToPWFlag = new Dictionary<string, string>(); //银行对应密码方式，从接口取
        /*
         *银行密码标识
        "1"&"4"&"6"，需要隐藏，密码框为空；
        "2"&"3"&"5",不要隐藏，需要显示明文

         */
        public const string DealerToCardPswBankFlag = "1";
        public const string DealerToCardPswFundFlag = "2";
        public const string CardToDealerPswBankFlag = "3";
        public const string CardToDealerPswFundFlag = "4";
        public const string QueryPswBankFlag = "5";
        public const string QueryPswFundFlag = "6";

        /// <summary>
        /// The result depends only on strShowFlag; strBankName and defaultValue do not change it.
        /// "1", "4" and "6" give false (hide), and any other value, including null or an unknown
        /// code, gives true. For example, "5" returns true.
        /// </summary>
        public bool IsShowPassWordByFlag(string strBankName, string strShowFlag, bool defaultValue = true) {
            switch (strShowFlag) {
                case "1":
                case "4":
                case "6":
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Currency display names in first-seen order, each stored once.
        /// </summary>
        public List<string> CurrencyList = new List<string>();
        public Dictionary<string, string> CurrencyNameToNoMap = new Dictionary<string, string>();
        public List<string> CapitalAccountList = new List<string>();

        /// <summary>
        /// Each relation is stored in both directions. Every list holds distinct values in
        /// insertion order.
        /// </summary>
        public Dictionary<string, List<string>> BankToCurrency = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> CurrencyToBank = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> BankToAccount = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> AccountToBank = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> CurrencyToAccount = new Dictionary<string, List<string>>();
        /// <summary>
        /// Filled only through AddCurrencyToMoneyAmount.
        /// </summary>
        public Dictionary<string, List<string>> CurrencyToMoneyAmount = new Dictionary<string, List<string>>();

        /// <summary>
        /// Set only by SaveAccountInfo, to the codes from the last row with at least four columns.
        /// RemoveAllInfo does not reset them.
        /// </summary>
        public string SingleAccountBankCode = "";
        public string SingleAccountCurrentcyType = "";

        public ZZCardBankTrans() {
        }

        // 去除所有信息
        public void RemoveAllInfo() {
            // New collections replace the old ones rather than clearing them. Lists already handed
            // out through GetBankList or a lookup keep their old contents and no longer reflect
            // this object.
            BankList = new List<string>();
            BankNameToNoMap = new Dictionary<string, string>();
            BankNameToPWFlag = new Dictionary<string, string>();

            CurrencyList = new List<string>();
            CurrencyNameToNoMap = new Dictionary<string, string>();

            CapitalAccountList = new List<string>();

            BankToCurrency = new Dictionary<string, List<string>>();
            CurrencyToBank = new Dictionary<string, List<string>>();

            BankToAccount = new Dictionary<string, List<string>>();
            AccountToBank = new Dictionary<string, List<string>>();

            CurrencyToAccount = new Dictionary<string, List<string>>();
            CurrencyToMoneyAmount = new Dictionary<string, List<string>>();
        }

        // 存储密码标示名
        static private string PswIndexName = "PasswordIdentifyIndex";

        // 添加bank
        private void AddBank(string sBankName, string sBankNo, string strBankPWFlag = "1") {
            // Duplicate names are ignored, so the code and password flag come from the first row
            // that names the bank.
            if (!BankList.Contains(sBankName)) {
                BankList.Add(sBankName);
            }
            if (!BankNameToNoMap.ContainsKey(sBankName)) {
                BankNameToNoMap.Add(sBankName, sBankNo);
            }

            //这里银行对应密码方式，从接口取
            if (!BankNameToPWFlag.ContainsKey(sBankName)) {
                BankNameToPWFlag.Add(sBankName, strBankPWFlag);
            }
        }

        // 添加货币类型
        private void AddCurrency(string sCurrency, string sCurrencyNo) {
            if (!CurrencyList.Contains(sCurrency)) {
                CurrencyList.Add(sCurrency);
            }

            if (!CurrencyNameToNoMap.ContainsKey(sCurrency)) {
                CurrencyNameToNoMap.Add(sCurrency, sCurrencyNo);
            }
        }

        // 添加账户信息
        private void AddAccount(string sAccount) {
            if (!CapitalAccountList.Contains(sAccount)) {
                CapitalAccountList.Add(sAccount);
            }
        }

        /// <summary>
        /// Appends value to the list under key, keeping each value once per key. Null or empty key
        /// or value is a no-op. The map is passed by ref so a freshly created map lands in the
        /// caller's field. For example, adding ("B1","X") twice and then ("B1","Y") leaves B1
        /// mapped to ["X","Y"].
        /// </summary>
        public static void AddValueToMap(string key, string value, ref Dictionary<string, List<string>> toMap) {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) {
                return;
            }
            if (toMap == null) {
                toMap = new Dictionary<string, List<string>>();
            }
            List<string> list = null;
            if (toMap.TryGetValue(key, out list) == false) {
                list = new List<string>();
            }
            // This only triggers when the map already stores a null list under key.
            if (list == null) {
                return;
            }
            if (list.Contains(value)) {
                return;
            }

            list.Add(value);

            // Removing and re-adding stores the same list object. For a new key, the Add is what
            // inserts it.
            if (toMap.ContainsKey(key)) {
                toMap.Remove(key);
            }
            toMap.Add(key, list);
        }


        private void AddBankToCurrency(string key, string value) {
            AddValueToMap(key, value, ref BankToCurrency);
        }

        private void AddCurrencyToBank(string key, string value) {
            AddValueToMap(key, value, ref CurrencyToBank);
        }

        private void AddBankToAccount(string key, string value) {
            AddValueToMap(key, value, ref BankToAccount);
        }

        private void AddAccountToBank(string key, string value) {
            AddValueToMap(key, value, ref AccountToBank);
        }

        private void AddCurrencyToAccount(string key, string value) {
            AddValueToMap(key, value, ref CurrencyToAccount);
        }

        private void AddCurrencyToMoneyAmount(string key, string value) {
            AddValueToMap(key, value, ref CurrencyToMoneyAmount);
        }

        /// <summary>
        /// Returns the stored list object itself, so a caller that changes it changes the cache.
        /// Returns null, never an empty list, for an empty key, a null or empty map, or a missing
        /// key.
        /// </summary>
        public static List<string> GetListByKey(Dictionary<string, List<string>> sourceMap, string key) {
            if (string.IsNullOrEmpty(key) || sourceMap == null || sourceMap.Count < 1) {
                return null;
            }
            List<string> list = null;
            if (sourceMap.TryGetValue(key, out list) == false) {
                return null;
            }
            return list;
        }

        // 根据货币类型查找对应的bank列表
        public List<string> GetBankListByCurrency(string key) {
            return GetListByKey(CurrencyToBank, key);
        }

        // 根据银行类型查找对应的货币列表
        public List<string> GetCurrencyListByBank(string key) {
            return GetListByKey(BankToCurrency, key);
        }

        // 根据银行名称查找对应的账户列表
        public List<string> GetAccountListByBank(string key) {
            return GetListByKey(BankToAccount, key);
        }

        // 根据账户查找对应的银行列表
        public List<string> GetBankListByAccount(string key) {
            return GetListByKey(AccountToBank, key);
        }

        // 根据货币类型查找对应的金额列表
        public List<string> GetMoneyAmountListByCurrency(string key) {
            return GetListByKey(CurrencyToMoneyAmount, key);
        }

        // 根据货币类型查找对应的账户列表
        public List<string> GetAccountListByCurrency(string key) {
            return GetListByKey(CurrencyToAccount, key);
        }

        // 获取银行账户列表
        public void GetBankList(ref List<string> ayBank) {
            // Overwrites the caller's variable with the live BankList, not a copy. A later
            // RemoveAllInfo swaps in a new list and leaves the caller's reference unchanged.
            ayBank = BankList;
        }

        // 获取货币列表
        public void GetCurrencyList(ref List<string> ayCurrency) {
            ayCurrency = CurrencyList;
        }

        // 获取帐户列表
        public void GetAccountList(ref List<string> ayAccount) {
            ayAccount = CapitalAccountList;
        }

        // 根据索引获取账户
        public string GetAccountName(int nIdx, string defaltName = "") {
            // Any null list or out-of-range index yields an empty string whatever defaltName is.
            // For example, with two accounts, index 2 returns "".
            if (CapitalAccountList == null || nIdx < 0 || nIdx >= CapitalAccountList.Count) {
                return "";
            }

            return CapitalAccountList[nIdx];
        }

        // 根据索引获取BANK
        public string GetBankName(int nIdx, string defaltName = "") {
            if (BankList == null || nIdx < 0 || nIdx >= BankList.Count) {
                return "";
            }

            return BankList[nIdx];
        }

        // 根据索引获取货币类型
        public string GetCurrencyName(int nIdx, string defaltName = "") {
            if (CurrencyList == null || nIdx < 0 || nIdx >= CurrencyList.Count) {
                return "";
            }

            return CurrencyList[nIdx];
        }

        // 保存数据查询中账户信息
        public void SaveAccountInfo(GarvilixJYAnaParseData pAnaParseData) {
            // Expects a fixed column layout: 0 is the bank code, 1 the bank name, 2 the currency
            // code and 3 the currency name.
            this.RemoveAllInfo();

            // Stays -1 when the PasswordIdentifyIndex entry is blank. In that case the flag column
            // is chosen from the row length.
            int nPswIdenfyIdx = -1;
            if (!string.IsNullOrWhiteSpace(pAnaParseData.GetMapValueByKey(PswIndexName))) {
                nPswIdenfyIdx = pAnaParseData.GetMapValueByKey(PswIndexName).StringToInt32();
            }

            // 账户列表
            List<string[]> gridArray = pAnaParseData.GetGridValue(null, true, "|");
            // A null grid leaves this object empty, because the clear already ran.
            if (gridArray == null) {
                return;
            }

            foreach (string[] orow in gridArray) {
                // Rows with fewer than four columns are skipped entirely.
                if (orow.Length >= 4) {
                    // 获取账户号信息
                    string sAcc = pAnaParseData.GetMapValueByKey("fundaccount");
                    if (sAcc == null || sAcc.Trim().Length < 1) {
                        sAcc = CZZSystem.Instance.m_CurJyAccount;
                    }
                    SingleAccountBankCode = orow[0];
                    SingleAccountCurrentcyType = orow[2];
                    // Without an explicit index, a 4-column row uses the default flag "1", a
                    // 5-column row reads column 4, and a row of 6 or more reads column 5. An
                    // explicit index of 0 or more is used as given.
                    if (nPswIdenfyIdx < 0) {
                        if (orow.Length < 5) {
                            AddBank(orow[1], orow[0]);
                        } else if (orow.Length < 6) {
                            AddBank(orow[1], orow[0], orow[4]);
                        } else {
                            AddBank(orow[1], orow[0], orow[5]);
                        }
                        
                    } else {
                        AddBank(orow[1], orow[0], orow[nPswIdenfyIdx]);
                    }
                    
                    AddCurrency(orow[3], orow[2]);
                    AddAccount(sAcc);

                    // Links use display names, not codes. For example, bank name "B" with currency
                    // name "C" gives BankToCurrency["B"] containing "C" and CurrencyToBank["C"]
                    // containing "B".
                    AddBankToCurrency(orow[1], orow[3]);
                    AddCurrencyToBank(orow[3], orow[1]);

                    AddBankToAccount(orow[1], sAcc);
                    AddAccountToBank(sAcc, orow[1]);

                    AddCurrencyToAccount(orow[3], sAcc);
                }
            }
        }

        public void SaveAccountInfoEX(GarvilixJYAnaParseData pAnaParseData) {
            this.RemoveAllInfo();

            // 账户列表
            List<string[]> gridArray = pAnaParseData.GetGridValue(null, true, "|");

            // Column positions come from the parsed map instead of a fixed layout. A null value
            // makes Convert.ToInt32 return 0, so that field is read from column 0, and a
            // non-numeric value throws FormatException.
            int nFundaccountIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("fundaccountindex"));
            int nBankIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("bankindex"));
            int nBanknameIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("banknameindex"));
            int nCurrencycodeIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("currencycodeindex"));
            int nCurrencyIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("currencyindex"));
            int nPswIdenfyIdx = -1;
            if (!string.IsNullOrWhiteSpace(pAnaParseData.GetMapValueByKey(PswIndexName))) {
                nPswIdenfyIdx = pAnaParseData.GetMapValueByKey(PswIndexName).StringToInt32();
            }
            foreach (string[] orow in gridArray) {
                if (orow.Length >= 4) {
                    // Each field is read from its configured column. Unlike SaveAccountInfo, the
                    // fund account is taken from the row.
                    var sFundAccount = orow[nFundaccountIndex];
                    var sBankCode = orow[nBankIndex];
                    var sBankName = orow[nBanknameIndex];
                    var sCurrencyCode = orow[nCurrencycodeIndex];
                    var sCurrencyName = orow[nCurrencyIndex];

                    string strPswIdentify = "1";
                    // Only an index greater than 0 is used here, so an index of 0 keeps the
                    // default "1". SaveAccountInfo, by contrast, accepts 0.
                    if (nPswIdenfyIdx > 0) {
                        strPswIdentify = orow[nPswIdenfyIdx];
                    }
                    // The Add calls run in the same order as in SaveAccountInfo, so first-seen
                    // bank codes and flags win in the same way.
                    AddBank(sBankName, sBankCode, strPswIdentify);
                    AddCurrency(sCurrencyName, sCurrencyCode);
                    AddAccount(sFundAccount);

                    AddBankToCurrency(sBankName, sCurrencyName);
                    AddCurrencyToBank(sCurrencyName, sBankName);


                    AddBankToAccount(sBankName, sFundAccount);
                    AddAccountToBank(sFundAccount, sBankName);

                    AddCurrencyToAccount(sCurrencyName, sFundAccount);
                }
            }
        }

        /// <summary>
        /// Fills only the bank and currency collections with their cross-links. After the clear,
        /// the account list and every account map stay empty.
        /// </summary>
        public void SaveFuturesBankAccount(GarvilixJYAnaParseData pAnaParseData) {
            this.RemoveAllInfo();

            // 账户列表
            List<string[]> gridArray = pAnaParseData.GetGridValue(null, true, "|");

            // These index keys differ from those read by SaveAccountInfoEX, apart from
            // "banknameindex". A null value again maps to column 0.
            int nBankCodeIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("bankcodeindex"));
            int nBankNameIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("banknameindex"));
            int nMoneyTypeIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("moneytypeindex"));
            int nMoneyNameIndex = System.Convert.ToInt32(pAnaParseData.GetMapValueByKey("moneynameindex"));
            int nPswIdenfyIdx = -1;
            if (!string.IsNullOrWhiteSpace(pAnaParseData.GetMapValueByKey(PswIndexName))) {
                nPswIdenfyIdx = pAnaParseData.GetMapValueByKey(PswIndexName).StringToInt32();
            }
            foreach (string[] orow in gridArray) {
                if (orow.Length >= 4) {
                    string sBankCode = orow[nBankCodeIndex];
                    string sBankName = orow[nBankNameIndex];
                    string sMoneyType = orow[nMoneyTypeIndex];
                    string sMoenyName = orow[nMoneyNameIndex];
                    string strPswIdentify = "1";
                    // As in SaveAccountInfoEX, a password index of 0 or less leaves the flag at
                    // "1", which IsShowPassWordByFlag treats as hidden.
                    if (nPswIdenfyIdx > 0) {
                        strPswIdentify = orow[nPswIdenfyIdx];
                    }
                    AddBank(sBankName, sBankCode, strPswIdentify);
                    // The money type is stored as the currency code and the money name as the
                    // currency display name.
                    AddCurrency(sMoenyName, sMoneyType);
                    AddBankToCurrency(sBankName, sMoenyName);
                    AddCurrencyToBank(sMoenyName, sBankName);
                }
            }
        }
    }
}
