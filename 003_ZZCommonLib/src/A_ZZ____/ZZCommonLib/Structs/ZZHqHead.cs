/*
 * Holds the 16-bit packet-type codes of the quote protocol as ushort constants. The groups are
 * received-packet codes, request codes, K-line and period selectors, data-request kinds, and
 * search directions. The class has no state or methods. Several names share one value, so mapping
 * a value back to a name is ambiguous, and two equal constants cannot both be case labels in one
 * switch. Because these are const, each value is compiled into the code that uses it, so any
 * assembly that reads a changed value must be rebuilt.
 */
namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 自主通信协议头文件(通信使用的数据结构)
    /// </summary>
    public static class ZZHqHead
    {
		#region 接收包类型

		/// <summary>
		/// RT_COMPASKDATA, RT_ZIPDATA and Login_Option_WP7Convert are the only codes here with the
		/// 0x8000 bit set; every other value is at or below 0x7FFF.
		/// </summary>
		public const ushort RT_COMPASKDATA = (unchecked((ushort)0x8FFE));
		public const ushort RT_ZIPDATA = (unchecked((ushort)0x8001));
		/// <summary>
		/// Login codes are 0x0102 and 0x0106 through 0x010A; the values 0x0104 and 0x0105 in
		/// between belong to RT_BULLETIN and RT_PARTINITIALINFO.
		/// </summary>
		public const ushort RT_LOGIN = (unchecked((ushort)0x0102));
		public const ushort RT_LOGIN_INFO = (unchecked((ushort)0x0106))       ;
		public const ushort RT_LOGIN_HK = (unchecked((ushort)0x0107));
		public const ushort RT_LOGIN_FUTURES = (unchecked((ushort)0x0108));
		public const ushort RT_LOGIN_FOREIGN = (unchecked((ushort)0x0109));
		public const ushort RT_LOGIN_WP = (unchecked((ushort)0x010A));
		public const ushort RT_BULLETIN = (unchecked((ushort)0x0104));
		/// <summary>
		/// RT_JAVA_MARK, RT_WINCE_MARK, RT_NOTZIP and RT_IPhone_MARK use non-overlapping bits
		/// (0x0010, 0x0020, 0x0040, 0x0300), so each stays testable by mask after OR-ing;
		/// RT_JAVA_MARK also equals RECONNECT.
		/// </summary>
		public const ushort RT_JAVA_MARK = (unchecked((ushort)0x0010));
		public const ushort RT_WINCE_MARK = (unchecked((ushort)0x0020));
		public const ushort RT_IPhone_MARK = (unchecked((ushort)0x0300));
		/// <summary>
		/// RT_NOTZIP and Login_Option_WinceAutoPush are both 0x0040, so a mask test for one also
		/// matches the other.
		/// </summary>
		public const ushort RT_NOTZIP = (unchecked((ushort)0x0040));
		public const ushort Login_Option_WinceAutoPush = (unchecked((ushort)0x0040));
		public const ushort Login_Option_WP7Convert = (unchecked((ushort)0x8000));

		//2010.05.21修改
		public const ushort RT_INITIALINFO = (unchecked((ushort)0x0101));


		public const ushort RT_PARTINITIALINFO = (unchecked((ushort)0x0105));


		/// <summary>
		/// The 0x0Dxx block holds RT_REPORTSORT_Simple 0x0D01, this 0x0D02, RT_RETURN_EMPTY 0x0D03
		/// and RT_REPORTSORT_Stock 0x0D05; 0x0D04 is unused.
		/// </summary>
		public const ushort RT_PARTINITIALINFO_Simple		= (unchecked(((ushort)0x0D02)));


		public const ushort RT_PROMPT_INFO                 = (unchecked((ushort)0x0508));
		public const ushort RT_TREND						    = (unchecked((ushort)0x0301));
		public const ushort RT_BUYSELLPOWER                = (unchecked((ushort)0x0303));
		public const ushort RT_TECHDATA_EX                 = (unchecked((ushort)0x0407));
		public const ushort RT_HISTREND                    = (unchecked((ushort)0x0304));
		public const ushort RT_HISTREND_INDEX              = (unchecked((ushort)0x0309));
		/// <summary>
		/// RT_REALTIME, NOWDATA and STKTRACEDATA are all 0x0201, so that value maps back to three
		/// names.
		/// </summary>
		public const ushort RT_REALTIME                    = (unchecked((ushort)0x0201));
		public const ushort RT_REPORTSORT                  = (unchecked((ushort)0x0203));


		//2010.08.27 add	获取K线数据
		public const ushort RT_REPORTSORT_Simple = (unchecked((ushort)0x0D01));


		public const ushort RT_RETURN_EMPTY                = (unchecked((ushort)0x0D03));



		public const ushort RT_LEAD                        = (unchecked((ushort)0x0702));
		public const ushort RT_MAJORINDEXTREND             = (unchecked((ushort)0x0703));
		public const ushort RT_MAJORINDEXADL               = (unchecked((ushort)0x0704));
		public const ushort RT_MAJORINDEXDBBI              = (unchecked((ushort)0x0705));
		public const ushort RT_MAJORINDEXBUYSELL           = (unchecked((ushort)0x0706));
		public const ushort RT_ALLMARKETINFO               = (unchecked((ushort)0x0709));
		public const ushort RT_DOWNSERVERFILEINFO          = (unchecked((ushort)0x0708));
		public const ushort RT_TESTSRV                     = (unchecked((ushort)0x0905));
		/// <summary>
		///* 以下内容用于请求时的包类型定义*/
		/// </summary>
		public const ushort NOWDATA                       = (unchecked((ushort)0x0201));
		/// <summary>
		/// NEWENVIROMENT and BAKCENVIROMENT both equal 0x0101, which is also RT_INITIALINFO, so the
		/// two requests carry an identical type code.
		/// </summary>
		public const ushort NEWENVIROMENT                 = (unchecked((ushort)0x0101));
		public const ushort BAKCENVIROMENT                = (unchecked((ushort)0x0101));
		public const ushort RECONNECT                     = (unchecked((ushort)0x0010));
		public const ushort SERVERINFO                    = (unchecked((ushort)0x0CC0));
		/// <summary>
		/// Request names repeat receive codes here: HISDATA equals RT_TREND (0x0301),
		/// HISBUYSELLDATA equals RT_BUYSELLPOWER (0x0303), and HISTEND equals RT_HISTREND (0x0304).
		/// </summary>
		public const ushort HISDATA                       = (unchecked((ushort)0x0301));
		public const ushort BUYSELLDATA                   = (unchecked((ushort)0x0402));
		public const ushort HISBUYSELLDATA                = (unchecked((ushort)0x0303));
		public const ushort HISTEND                       = (unchecked((ushort)0x0304));
		public const ushort RT_LIMITTICK                 = (unchecked((ushort)0x0603));
		public const ushort RT_AUTOPUSH                  = (unchecked((ushort)0x0A01));
		public const ushort RT_AUTOPUSHSIMP              = (unchecked((ushort)0x0A02));
		/// <summary>
		/// The text-data codes form a contiguous run from 0x0B00 to 0x0B07, one value per name.
		/// </summary>
		public const ushort TEXTDATA                      = (unchecked((ushort)0x0B00));
		public const ushort SHATEXTDATA                   = (unchecked((ushort)0x0B01));
		public const ushort SZNTEXTDATA                   = (unchecked((ushort)0x0B02));
		public const ushort QLTEXTDATA                    = (unchecked((ushort)0x0B03));
		public const ushort QSTEXTDATA                    = (unchecked((ushort)0x0B04));
		public const ushort ZLTEXTDATA                    = (unchecked((ushort)0x0B05));
		public const ushort QTTEXTDATA                    = (unchecked((ushort)0x0B06));
		public const ushort JJTEXTDATA                    = (unchecked((ushort)0x0B07));

		/// <summary>
		/// K线类型
		/// </summary>
		public const ushort AnalisysFor1                  = 0x0001;
		/// <summary>
		/// AnalisysFor1 through AnalisysForMoreDay count 1 to 9. AnalisysForMoreMinute is hex
		/// 0x0010, which is 16 and not 10, and HISDAY is 0x0020, which is 32. A loop over 1..10
		/// therefore misses both.
		/// </summary>
		public const ushort AnalisysFor5                  = 0x0002;
		public const ushort AnalisysFor15                 = 0x0003;
		public const ushort AnalisysFor30                 = 0x0004;
		public const ushort AnalisysFor60                 = 0x0005;
		public const ushort AnalisysForDay                = 0x0006;
		public const ushort AnalisysForWeek               = 0x0007;
		public const ushort AnalisysForMonth              = 0x0008;
		public const ushort AnalisysForMoreDay            = 0x0009;
		public const ushort AnalisysForMoreMinute         = 0x0010;
		public const ushort HISDAY                        = 0x0020;


		/// <summary>
		/// Every period code has a zero low nibble: DAY is 0x10, MINUTE5 to MINUTE120 step by 0x10
		/// from 0x30 to 0x70, WEEK is 0x80 and MONTH is 0x90. MINUTE1 sits apart at 0xC0.
		/// PERIOD_TYPE_DAY shares 0x0010 with AnalisysForMoreMinute.
		/// </summary>
		public const ushort PERIOD_TYPE_MINUTE1                        = (unchecked((ushort)0x00c0));
		public const ushort PERIOD_TYPE_MINUTE5                        = 0x0030;
		public const ushort PERIOD_TYPE_MINUTE15                       = 0x0040;
		public const ushort PERIOD_TYPE_MINUTE30                       = 0x0050;
		public const ushort PERIOD_TYPE_MINUTE60                       = 0x0060;
		public const ushort PERIOD_TYPE_MINUTE120                      = 0x0070;
		public const ushort PERIOD_TYPE_DAY                            = 0x0010;
		public const ushort PERIOD_TYPE_WEEK                           = (unchecked((ushort)0x0080));
		public const ushort PERIOD_TYPE_MONTH                          = 0x0090;

		/// <summary>
		/// ONLYKDATAFIRST, ONLYKDATANEXT and HISKDATAFIRST reuse the values 1 to 3, the same as
		/// AnalisysFor1 to AnalisysFor15, so the two sets cannot be told apart by value.
		/// </summary>
		public const ushort ONLYKDATAFIRST                = 0x0001;
		public const ushort ONLYKDATANEXT                 = 0x0002;
		public const ushort HISKDATAFIRST                 = 0x0003;
		/// <summary>
		/// DAYDATA equals RT_TECHDATA_EX (0x0407); ONLYDAYDATAFIRST and ONLYDAYDATANEXT are
		/// consecutive (0x0911, 0x0912), with HISDAYDATAFIRST at 0x0920.
		/// </summary>
		public const ushort DAYDATA                       = 0x0407;
		public const ushort ONLYDAYDATAFIRST              = 0x0911;
		public const ushort ONLYDAYDATANEXT               = 0x0912;
		public const ushort HISDAYDATAFIRST               = 0x0920;
		public const ushort STKTRACEDATA                  = 0x0201;
		/// <summary>
		/// These names mirror the 0x0702 to 0x0706 receive codes: LEADDATA is RT_LEAD, BIGDATA is
		/// RT_MAJORINDEXTREND, BIGDATAADL is RT_MAJORINDEXADL, BIGDUOKONG is RT_MAJORINDEXDBBI, and
		/// BIGBUYSELL is RT_MAJORINDEXBUYSELL.
		/// </summary>
		public const ushort BIGDATA                       = 0x0703;
		public const ushort BIGDUOKONG                    = 0x0705;
		public const ushort BIGDATAADL                    = 0x0704;
		public const ushort BIGBUYSELL                    = 0x0706;
		public const ushort LEADDATA                      = 0x0702;
		/// <summary>
		/// EVERYTIMEDATA equals RT_AUTOPUSH at 0x0A01.
		/// </summary>
		public const ushort EVERYTIMEDATA                 = 0x0A01;

		public const ushort RT_InfoDataTransmit = 0x0C0A;
		public const ushort RT_REPORTSORT_Stock = 0x0D05;


       //2010.10.11  add
		/// <summary>
        /// 查找相关数据
		/// </summary>
		public const ushort RT_WINCE_FIND = (unchecked((ushort)0x0E01));
		/// <summary>
		/// Value 0x060C, distinct from RT_LIMITTICK's 0x0603.
		/// </summary>
		public const ushort RT_LIMITTICK_Offset = (unchecked((ushort)0x60C));

		/// <summary>
		/// 财务数据的包类型
		/// </summary>
		public const ushort RT_CaiWuDataOther = (unchecked((ushort)0x050c));

		/// <summary>
		/// STrend的包类型
		/// </summary>
		public const ushort RT_TRENDSimple = (unchecked((ushort)0x030A));
		/// <summary>
		/// RT_TRENDSimple, RT_TRENDSimple_price and RT_TRENDSimple_volume are the consecutive codes
		/// 0x030A, 0x030B and 0x030C.
		/// </summary>
		public const ushort RT_TRENDSimple_price = (unchecked((ushort)0x030B));
		public const ushort RT_TRENDSimple_volume = (unchecked((ushort)0x030C));
		public const ushort RT_TECHDATA_SrvBuildData = (unchecked((ushort)0x040a));
		public const ushort RT_SEVER_EMPTY = (unchecked((ushort)0x0206));


        /// <summary>
        /// 文件请求
		/// </summary>
		public const ushort RT_FILEREQUEST = (unchecked((ushort)0x0505));
		/// <summary>
		/// RT_FILEREQUEST and RT_FILESimplify are adjacent codes, 0x0505 and 0x0506.
		/// </summary>
		public const ushort RT_FILESimplify = (unchecked((ushort)0x0506));


		//2010.10.29 add		指数查询
		public const ushort RT_ZX_INDEX = (unchecked((ushort)0x050A));
		/// <summary>
		/// RT_ZX_INDEX 0x050A and RT_ZX_GetDataByINDEX 0x050B sit directly below RT_CaiWuDataOther
		/// at 0x050C.
		/// </summary>
		public const ushort RT_ZX_GetDataByINDEX = (unchecked((ushort)0x050B));




        /// <summary>
        /// 所有的查找类型
		/// </summary>
		public const ushort WINCE_FIND_NEXT =		(unchecked((ushort)0x0001));
		/// <summary>
		/// WINCE_FIND_NEXT is 1 and WINCE_FIND_Prev is 2; these are search-type values, not packet
		/// codes, and they overlap small constants such as AnalisysFor1.
		/// </summary>
		public const ushort WINCE_FIND_Prev =		(unchecked((ushort)0x0002));

		#endregion
    }
}
