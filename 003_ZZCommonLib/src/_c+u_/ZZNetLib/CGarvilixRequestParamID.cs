using System;

namespace ALNOVIK.Garvilix.Common.Net
{
    public static class CGarvilixRequestParamID
    {
        public const string ZZ_ACTION_100 = "100";  //普通交易登录
        public const string ZZ_ACTION_101 = "101";  //期货交易登录
        public const string ZZ_ACTION_102 = "102";
        public const string ZZ_ACTION_103 = "103";
        public const string ZZ_ACTION_104 = "104";  //融资融券登录
        private static string _joinSymbol = "=";
        private static string _suffixBreak = "\r\n";
        private static string _token = "Token";
        private static string _reqno = "Reqno";
        private static string _action = "Action";
        private static string _mobileCode = "MobileCode";
        private static string _sMobileType = "MobileType";
        private static string _checkKEY = "CheckKEY";
        private static string _hsString = "HsString";
        private static string _version = "Version";
        private static string _direction = "Direction";
        private static string _bankDirection = "BankDirection";
        private static string _volume = "Volume";

        private static string _from = "From";
        private static string _cFrom = "CFrom";
        private static string _tFrom = "TFrom";
        private static string _errorNo = "ErrorNo";
        private static string _errorMessage = "ErrorMessage";
        private static string _commpassword = "Commpassword";
        private static string _accountType = "AccountType";
        private static string _account = "Account";
        private static string _fundAccount = "FundAccount";
        private static string _moneyType = "MoneyType";
        private static string _stockCode = "StockCode";
        private static string _onLineMessage = "OnLineMessage";
        private static string _server = "Server";
        private static string _serverMR = "ServerMR";
        private static string _updateSign = "UpdateSign";
        private static string _updateAddr = "UpdateAddr";
        private static string _level = "Level";
        private static string _title = "Title";
        private static string _passWord = "PassWord";
        private static string _beginDate = "BeginDate";
        private static string _endDate = "EndDate";
        private static string _startPos = "StartPos";
        private static string _maxCount = "MaxCount";

        private static string _stockErrorNo = "StockErrorNo";
        private static string _grid = "Grid";
        private static string _bindData = "BindData";
        private static string _deviceType = "DeviceType";
        private static string _accountIndex = "AccountIndex";
        private static string _stockIndex = "StockIndex";
        private static string _nowTime = "NowTime";
        private static string _colorlist = "ColorList";
        private static string _fundCode = "FUNDCODE";
        private static string _fundCompanyCode = "JJDJGSDM";

        private static string _money = "MONEY";
        private static string _price = "Price";
        private static string _needCheck = "NeedCheck";
        private static string _wtAccount = "WTAccount";
        private static string _wtAccountType = "WTAccountType";
        private static string _contactID = "ContactID";
        private static string _entrustDate = "ENTRUSTDATE";
        private static string _actionIn = "ACTION_IN";
        private static string _fundNewAccount = "JJTADM";
        private static string _accounts = "ACCOUNTS";
        private static string _oldFundCode = "OFUNDCODE";
        private static string _newFundCode = "IFUNDCODE";
        private static string _yybCode = "YybCode";
        private static string _menuID = "menu_id";
        private static string _lead = "Lead";

        /// <summary>
        /// =
        /// </summary>
        public static string JoinSymbol
        {
            get { return CGarvilixRequestParamID._joinSymbol; }
            private set { }
        }

        /// <summary>
        /// ²ÎÊý·Ö¸ô·û
        /// </summary>
        public static string SuffixBreak
        {
            get { return CGarvilixRequestParamID._suffixBreak; }
            private set { }
        }

        public static string Token
        {
            get { return CGarvilixRequestParamID._token; }
            private set { }
        }

        /// <summary>
        /// 0Îª·þÎñÆ÷Ö÷¶¯·¢ËÍÇé¿ö
        /// ÆäËûÎª¿Í»§¶Ë·¢ËÍÇé¿ö¡£
        /// </summary>
        public static string Reqno
        {
            get { return CGarvilixRequestParamID._reqno; }
            private set { }
        }

        /// <summary>
        /// ºÏ´òÊ±¹í¼Ç¹²Ïí£º5000~9999Ê±µÄ Action Òô¡£
        /// </summary>
        public static string Action
        {
            get { return CGarvilixRequestParamID._action; }
            private set { }
        }

        /// <summary>
        /// µçÐÅºÅ
        /// </summary>
        public static string MobileCode
        {
            get { return CGarvilixRequestParamID._mobileCode; }
            private set { }
        }

        /// <summary>
        /// æ×·»ÎÞÏßÕ¹Ôò
        /// </summary>
        public static string MobileType
        {
            get { return CGarvilixRequestParamID._sMobileType; }
            private set { }
        }

        /// <summary>
        /// ¼üÖµ³É¶Ô³öÏÖÔÚÊý¾Ý°ü¼ìÑé¡£
        /// </summary>
        public static string CheckKEY
        {
            get { return CGarvilixRequestParamID._checkKEY; }
            private set { }
        }

        /// <summary>
        /// ÒÆ¶¯»°ÀÎÆÊ×Ö·û´®
        /// </summary>
        public static string HsString
        {
            get { return CGarvilixRequestParamID._hsString; }
            private set { }
        }

        /// <summary>
        /// ÐÐÇéÐÐ°´¾ÆÜÆÈë°²½Ó°üÂÒ·þ²»ÑðÛÛÛÛÛÛÛÛÛÛÛÛÛ
        /// </summary>
        public static string GarvilixVersion
        {
            get { return CGarvilixRequestParamID._version; }
            private set { }
        }

        /// <summary>
        /// º»Á½°²Ñè»ð»¢Âô»õ 
        /// </summary>
        public static string GarvilixDirection
        {
            get { return CGarvilixRequestParamID._direction; }
            private set { }
        }

        /// <summary>
        /// ÂÁ·Ö¸ò¯Ç°Ò¯³ö×Óº¯ÊýÑéÊ¨¶¯½â
        /// </summary>
        public static string BankDirection
        {
            get { return CGarvilixRequestParamID._bankDirection; }
            private set { }
        }

        /// <summary>
        /// ÕÅÊýÆÂÁ½±é¯½³öÂ½º¯Öé°²
        /// </summary>
        public static string Volume
        {
            get { return CGarvilixRequestParamID._volume; }
            private set { }
        }

        /// <summary>
        /// ÒÆ¶¯
        /// </summary>
        public static string From
        {
            get { return CGarvilixRequestParamID._from; }
            private set { }
        }

        /// <summary>
        /// ¸ñÁÖÆ»
        /// </summary>
        public static string CFrom
        {
            get { return CGarvilixRequestParamID._cFrom; }
            private set { }
        }

        /// <summary>
        /// ÒÆ¶¯Í¼Á½²ý
        /// </summary>
        public static string TFrom
        {
            get { return CGarvilixRequestParamID._tFrom; }
            private set { }
        }

        /// <summary>
        /// ´íÎó½âÎö³ÉÊé
        /// </summary>
        public static string ErrorNo
        {
            get { return CGarvilixRequestParamID._errorNo; }
            private set { }
        }

        /// <summary>
        /// ´íÎó²ã³É½»Áô½â
        /// </summary>
        public static string ErrorMessage
        {
            get { return CGarvilixRequestParamID._errorMessage; }
            private set { }
        }

        /// <summary>
        /// ÒÑ¾ÓÚ¼Ò 
        /// </summary>
        public static string Commpassword
        {
            get { return CGarvilixRequestParamID._commpassword; }
            private set { }
        }

        /// <summary>
        /// ÕË»§ÂìÓÎ
        /// </summary>
        public static string AccountType
        {
            get { return CGarvilixRequestParamID._accountType; }
            private set { }
        }

        /// <summary>
        /// ×Ó±éÓÎÎ÷¹ÓÎ¯³Â°²éÞÛÛÛÛÛÛÛÛÛÛÛÛÛ
        /// </summary>
        public static string Account
        {
            get { return CGarvilixRequestParamID._account; }
            private set { }
        }

        /// <summary>
        /// Àú¶¯Éá»õÂìÕË»§²ÎÓÚ
        /// </summary>
        public static string FundAccount
        {
            get { return CGarvilixRequestParamID._fundAccount; }
            private set { }
        }

        /// <summary>
        /// Ä¿Çó¹¤·¨
        /// </summary>
        public static string MoneyType
        {
            get { return CGarvilixRequestParamID._moneyType; }
            private set { }
        }

        /// <summary>
        /// ¹Ç×Ó±éÓÎÎ÷ÍÁÆÂÎô
        /// </summary>
        public static string StockCode
        {
            get { return CGarvilixRequestParamID._stockCode; }
            private set { }
        }

        /// <summary>
        /// È¥·ÖÉ½¶Ó±ê¹ÓÃÛÛÛÛÛÛÛÛÛÛÛÛÛ
        /// </summary>
        public static string OnLineMessage
        {
            get { return CGarvilixRequestParamID._onLineMessage; }
            private set { }
        }

        /// <summary>
        /// Îô±éÃ³³Ç¼Ò½¹³öÀúÆ°ÆÂ²ÎÓÚ¼üÑÂË³ÚÀ°²
        /// </summary>
        public static string Server
        {
            get { return CGarvilixRequestParamID._server; }
            private set { }
        }

        /// <summary>
        /// ËÂ×Ó±éÓÎÎ÷ÍÑ½¹ÀúÆÂ²ÎÓÚ¼üÑÂË³ÚÀ°²ÛÛÛ
        /// </summary>
        public static string ServerMR
        {
            get { return CGarvilixRequestParamID._serverMR; }
            private set { }
        }

        /// <summary>
        /// ½¯Âô·¨Ö÷¹íÂÒ·þ²»ÑðÛÛÛÛÛÛÛÛÛÛÛÛ
        /// </summary>
        public static string UpdateSign
        {
            get { return CGarvilixRequestParamID._updateSign; }
            private set { }
        }

        /// <summary>
        /// »¹¶¯°²ÀàÓØ»¹¶¯°²ÀàÓØ»¹¶¯°²ÀàÓØ»¹¶¯°²
        /// </summary>
        public static string UpdateAddr
        {
            get { return CGarvilixRequestParamID._updateAddr; }
            private set { }
        }

        /// <summary>
        /// Õï³É½ÏÆÕ½Ôé°²±éÆÂÎô
        /// </summary>
        public static string Level
        {
            get { return CGarvilixRequestParamID._level; }
            private set { }
        }

        /// <summary>
        /// ¸ÕÑöÎ÷ÔÉØº°²´¾²º¸
        /// </summary>
        public static string Title
        {
            get { return CGarvilixRequestParamID._title; }
            private set { }
        }

        /// <summary>
        /// ½»º¨Ñè·½ÆÂ
        /// </summary>
        public static string PassWord
        {
            get { return CGarvilixRequestParamID._passWord; }
            private set { }
        }

        /// <summary>
        /// ÔéÅ³°²¹ÓÎ¯°²
        /// </summary>
        public static string BeginDate
        {
            get { return CGarvilixRequestParamID._beginDate; }
            private set { }
        }

        /// <summary>
        /// ¶üÅ³°²¹ÓÎ¯°²
        /// </summary>
        public static string EndDate
        {
            get { return CGarvilixRequestParamID._endDate; }
            private set { }
        }

        /// <summary>
        /// ÊýÃÚËÂÆÂ²ÎÓÚÕß
        /// </summary>
        public static string StartPos
        {
            get { return CGarvilixRequestParamID._startPos; }
            private set { }
        }

        /// <summary>
        /// ÊýÃÚº¹³öÆ»»Õ
        /// </summary>
        public static string MaxCount
        {
            get { return CGarvilixRequestParamID._maxCount; }
            private set { }
        }

        /// <summary>
        /// ÊýÃÚÍÙ°²¶üÉÁÕï³É½»Áô½â
        /// </summary>
        public static string StockErrorNo
        {
            get { return CGarvilixRequestParamID._stockErrorNo; }
            private set { }
        }

        /// <summary>
        /// ¸ñÁÖÆ»
        /// </summary>
        public static string Grid
        {
            get { return CGarvilixRequestParamID._grid; }
            private set { }
        }

        /// <summary>
        /// ÓÃ¼¯Ú¹Öé
        /// </summary>
        public static string BindData
        {
            get { return CGarvilixRequestParamID._bindData; }
            private set { }
        }

        /// <summary>
        /// ÓÃ¼¯Ú¹Öé
        /// </summary>
        public static string DeviceType
        {
            get { return CGarvilixRequestParamID._deviceType; }
            private set { }
        }

        /// <summary>
        /// ÕË»§Ë÷°ì
        /// </summary>
        public static string AccountIndex
        {
            get { return CGarvilixRequestParamID._accountIndex; }
            private set { }
        }

        /// <summary>
        /// °ì÷ÞË÷°ì
        /// </summary>
        public static string StockIndex
        {
            get { return CGarvilixRequestParamID._stockIndex; }
            private set { }
        }

        /// <summary>
        /// ½ñÍí
        /// </summary>
        public static string NowTime
        {
            get { return CGarvilixRequestParamID._nowTime; }
            private set { }
        }

        public static string ColorList
        {
            get { return CGarvilixRequestParamID._colorlist; }
            private set { }
        }

        /// <summary>
        /// »õ½ðÉá°ì÷Þ
        /// </summary>
        public static string FundCode
        {
            get { return CGarvilixRequestParamID._fundCode; }
            private set { }
        }

        /// <summary>
        /// »õ½ðÉá°ì÷ÞÕË°ì
        /// </summary>
        public static string FundCompanyCode
        {
            get { return CGarvilixRequestParamID._fundCompanyCode; }
            private set { }
        }

        /// <summary>
        /// ÊÕ½ðÓòÆÂ
        /// </summary>
        public static string Money
        {
            get { return CGarvilixRequestParamID._money; }
            private set { }
        }

        /// <summary>
        /// Â®ÕË°ì
        /// </summary>
        public static string Price
        {
            get { return CGarvilixRequestParamID._price; }
            private set { }
        }

        /// <summary>
        /// ÞÐÐÐÆÂ²ÎÓÚÏ×ÉëÕï°²±é
        /// </summary>
        public static string NeedCheck
        {
            get { return CGarvilixRequestParamID._needCheck; }
            private set { }
        }

        /// <summary>
        /// Í¬ÑÏÕÀ°²´¾Í¨¹ÏÕÀ°²´¾·þÕË°ì
        /// </summary>
        public static string WTAccount
        {
            get { return CGarvilixRequestParamID._wtAccount; }
            private set { }
        }

        /// <summary>
        /// Í¬ÑÏÕÀ°²´¾Í¨¹ÏÕÀ°²´¾·þÕË°ìÀàÐÍ
        /// </summary>
        public static string WTAccountType
        {
            get { return CGarvilixRequestParamID._wtAccountType; }
            private set { }
        }

        /// <summary>
        /// ÍÚÂäé¸Í¬Óà³ñ¼à»¨Ë÷°ì
        /// </summary>
        public static string ContactID
        {
            get { return CGarvilixRequestParamID._contactID; }
            private set { }
        }

        public static string EntrustDate
        {
            get { return CGarvilixRequestParamID._entrustDate; }
            private set { }
        }

        public static string ActionIn
        {
            get { return CGarvilixRequestParamID._actionIn; }
            private set { }
        }

        /// <summary>
        /// »õ½ðÉá°ì÷ÞÂÒ·þ²»ÑðÄæÂà
        /// </summary>
        public static string FundNewAccount
        {
            get { return CGarvilixRequestParamID._fundNewAccount; }
            private set { }
        }

        public static string Accounts
        {
            get { return CGarvilixRequestParamID._accounts; }
            private set { }
        }

        public static string OldFundCode
        {
            get { return CGarvilixRequestParamID._oldFundCode; }
            private set { }
        }

        public static string NewFundCode
        {
            get { return CGarvilixRequestParamID._newFundCode; }
            private set { }
        }

        public static string YybCode
        {
            get { return CGarvilixRequestParamID._yybCode; }
            private set { }
        }

        public static string MenuID
        {
            get { return CGarvilixRequestParamID._menuID; }
            private set { }
        }

        public static string Lead
        {
            get { return CGarvilixRequestParamID._lead; }
            private set { }
        }
    }
}
