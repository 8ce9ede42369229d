/*
 * Defines 16-bit security type codes and the helpers that classify them. A code packs a market in
 * its top nibble (0xF000), a bourse in the next (0x0F00) and a kind in the low nibble (0x000F);
 * international futures also use the 0x00F0 nibble for sub-groups. The Make methods mask a code
 * with these nibbles and compare the parts against the constants, so 0x1101 splits into market
 * 0x1000, bourse 0x0100 and kind 0x0001. Bourse and kind values repeat across markets and only
 * mean something together with the market nibble.
 */
namespace ALNOVIK.Garvilix.Common.Structs
{
    public class CZZHsStruct
    {
        //深宁沪上数据结构体.

        //证券交易所数据结构
        public const ushort STOCK_MARKET = 0x1000;//股票 4096

        /// <summary>
        /// Bourse values sit in the 0x0F00 nibble and are ORed with a market; for example,
        /// STOCK_MARKET | SH_BOURSE | KIND_STOCKA gives 0x1101.
        /// </summary>
        public const ushort SH_BOURSE = 0x100; //上证 256
        public const ushort SZ_BOURSE = 0x200; //深证 512

        //以下是沪市不细分交易所的代码(旧定义)  
        //以 仅沪网 的折分为主网折分

        public const ushort KIND_INDEX = 0x0000;
        /// <summary>
        /// Kind values occupy the low nibble that MakeSubMarket returns. KIND_INDEX (0) is
        /// recognised through MakeIndexMarket rather than by comparing whole codes.
        /// </summary>
        public const ushort KIND_STOCKA = 0x0001;
        public const ushort KIND_STOCKB = 0x0002;
        public const ushort KIND_BOND = 0x0003;
        public const ushort KIND_FUND = 0x0004;
        public const ushort KIND_THREEBOAD = 0x0005;//三板市场
        public const ushort KIND_SMALLSTOCK = 0x0006;
        public const ushort KIND_PLACE = 0x0007;//配股
        public const ushort KIND_LOF = 0x0008;//LOF
        public const ushort KIND_ETF = 0x0009;
        public const ushort KIND_QuanZhen = 0x000A;//QuanZhen权证
        public const ushort KIND_OtherIndex = 0x000E;//其他指数
        public const ushort SC_Others = 0x000F;

        /// <summary>
        /// 0x0010 lies outside the low nibble, so MakeSubMarket maps it to 0 and cannot see it; it
        /// can only be tested on the raw code.
        /// </summary>
        public const ushort KIND_USERpublic = 0x0010;//沪市自选标识
        /// <summary>
        /// Still in the low nibble, so MakeStockWebMarket can count it among the stock kinds.
        /// </summary>
        public const ushort KIND_CYSTOCK = 0x000B;       //沪市 创业板


        /// <summary>
        /// The bourse values below reuse 0x100 and 0x200 from the stock market; only the market
        /// nibble separates them, as in 0x2100 versus 0x1100.
        /// </summary>
        public const ushort HK_MARKET = 0x2000;//港股 8192
        public const ushort HK_BOURSE = 0x100;//港交所
        public const ushort GE_BOURSE = 0x200; //香港中国企业股交易所
        /// <summary>
        /// MakeHKIndex matches exactly HK_MARKET | INDEX_BOURSE, which is 0x2300.
        /// </summary>
        public const ushort INDEX_BOURSE = 0x300;  //港股指数
        public const ushort HK_KIND_INDEX = 0x0000;
        public const ushort HK_KIND_FUTURES_INDEX = 0x0001;
        //行业板块
        public const ushort SYSBK_BOURSE = 0x400;
        //自选标记定义
        public const ushort USERDEF_BOURSE = 0x800;
        /// <summary>
        /// These values carry no market nibble, so MakeMarket returns 0 for them and
        /// GetNowLenByMarket falls to its default.
        /// </summary>
        public const ushort USERDEF_DAPAN = 0x0901;
        public const ushort USERDEF_USER = 0x0902;
        public const ushort USERDEF_History = 0x0903;
        public const ushort USERDEF_HSA = 0x0904;
        /// <summary>
        /// Same values as HK_KIND_INDEX and HK_KIND_FUTURES_INDEX, so the kind nibble alone does
        /// not tell these apart.
        /// </summary>
        public const ushort HK_KIND_BOND = 0x0000;//债券
        public const ushort HK_KIND_MulFund = 0x0001;//混合基金
        public const ushort HK_KIND_FUND = 0x0002;//基金

//****************老的港股商品市场分类-Start 2007-1-10**********************
        public const ushort KIND_WARRANTS = 0x0003;                            //权证
        /// <summary>
        /// These HK kinds share low-nibble values with the stock kinds above; KIND_JR and KIND_FUND
        /// are both 4.
        /// </summary>
        public const ushort KIND_JR = 0x0004;                              //金融
        public const ushort KIND_ZH = 0x0005;                              //综合企业
        public const ushort KIND_DC = 0x0006;                              //中资地产
        public const ushort KIND_LY = 0x0007;                              //旅游娱乐
        public const ushort KIND_GY = 0x0008;                              //工业
        public const ushort KIND_GG = 0x0009;                              //中资公用
        public const ushort KIND_QT = 0x000A;                              //其他

//****************老的港股商品市场分类-End 2007-1-10************************

        public const ushort FUTURES_MARKET = 0x4000;//期货 16384

        /// <summary>
        /// Futures kinds restart at 1 under each bourse, so the full code is needed to tell them
        /// apart: Dalian KIND_BEAN is 0x4101, while Shanghai KIND_METAL is 0x4201.
        /// </summary>
        public const ushort DALIAN_BOURSE = 0x100;                         //大连商品交易所
        public const ushort KIND_BEAN = 0x0001;                                  //黄大豆1号
        public const ushort KIND_YUMI = 0x0002;                                  //黄大豆2号
        public const ushort KIND_SHIT = 0x0003;                                  //豆油
        public const ushort KIND_DZGY = 0x0004;                                  //大商所焦炭
        public const ushort KIND_DZGY2 = 0x0005;                             //大商所焦炭
        public const ushort KIND_DOUYOU = 0x0006;                               //大豆油
        public const ushort KIND_ZLYOU = 0x0007;                                //棕榈油
        public const ushort KIND_JYX = 0x0008;                                  //焦煤

        /// <summary>
        /// MakeGZIndex treats FUTURES_MARKET | SHANGHAI_BOURSE with KIND_GUZHI, that is 0x4204, as
        /// an index.
        /// </summary>
        public const ushort SHANGHAI_BOURSE = 0x200;                            //上海期货交易所
        public const ushort KIND_METAL = 0x0001;                                   //金属
        public const ushort KIND_RUBBER = 0x0002;                                  //橡胶
        public const ushort KIND_FUEL = 0x0003;                                    //燃料
        public const ushort KIND_GUZHI = 0x0004;                              //贵金属
        public const ushort KIND_HUANGJIN = 0x0005;                              //黄金

        public const ushort ZHENGZHOU_BOURSE = 0x300;                         //郑州商品交易所
        public const ushort KIND_XIAOM = 0x0001;                               //小麦
        public const ushort KIND_MIANH = 0x0002;                                   //棉花
        public const ushort KIND_BAITANG = 0x0003;                               //白糖
        public const ushort KIND_PTA = 0x0004;                                  //PTA
        public const ushort KIND_CZY = 0x0005;                                   //菜籽油
        public const ushort KIND_OTHERS = 0x0000;                             //其他

        /// <summary>
        /// MakeGZFundIndex looks for FUTURES_MARKET | GUZHI_BOURSE with KIND_FundGUZHI, that is
        /// 0x4501.
        /// </summary>
        public const ushort GUZHI_BOURSE = 0x0500;
        public const ushort KIND_FundGUZHI = 0x0001;                                 //贵州机制基金
        /// <summary>
        /// This value sits in the bourse nibble; MakeOutFund compares the main market with
        /// FUTURES_MARKET | KIND_OutFund, 0x4600.
        /// </summary>
        public const ushort KIND_OutFund = 0x0600;                              //外部市场基金
        public const ushort KIND_OutFund_GP = 0x0001;                                //外部市场基金-股票型
        public const ushort KIND_OutFund_ZQ = 0x0002;                                //外部市场基金-债券型
        public const ushort KIND_OutFund_HH = 0x0003;                                //外部市场基金-货币型
        public const ushort KIND_OutFund_HB = 0x0004;                                //外部市场基金-混合型

        /// <summary>
        /// Equals the whole kind nibble, 0xF.
        /// </summary>
        public const ushort KIND_OutFund_All = 0x000F;

        //国际期货开始
        public const ushort WP_MARKET = 0x5000;                                 //外盘行情 20480

        public const ushort WP_INDEX = 0x0100;                                //外盘首页指数
        public const ushort WP_LME = 0x0200;                                //伦敦金属
        /// <summary>
        /// LME metals use the 0x00F0 nibble under WP_LME. Since 0x0200 | 0x0210 is 0x0210, copper
        /// becomes 0x5210 once WP_MARKET is added, and MakeMainMarket keeps this nibble.
        /// </summary>
        public const ushort WP_LME_CLT = 0x0210;                                    //电解铜
        public const ushort WP_LME_CLL = 0x0220;                                    //铝
        public const ushort WP_LME_CLM = 0x0230;                                    //铝合金
        public const ushort WP_LME_CLQ = 0x0240;                                    //锡
        public const ushort WP_LME_CLX = 0x0250;                                    //锌
        public const ushort WP_LME_CWT = 0x0260;                                    //结算铜
        public const ushort WP_LME_CW = 0x0270;                                   //镍

        public const ushort WP_LME_Market = 0x000F;                                 //市场种类
        public const ushort WP_LME_SUB = 0x0000;                                //市场类别

        public const ushort WP_CBOT = 0x0300;                                //芝加哥
        public const ushort WP_NYMEX = 0x0400;                                //纽约
        public const ushort WP_NYMEX_YY = 0x0000;                                   //原油
        public const ushort WP_NYMEX_RY = 0x0001;                                   //燃油
        public const ushort WP_NYMEX_QY = 0x0002;                                   //汽油
        public const ushort WP_COMEX = 0x0500;                               //贵金属
        public const ushort WP_TOCOM = 0x0600;                                //东京
        public const ushort WP_IPE = 0x0700;                                //国际石油
        public const ushort WP_NYBOT = 0x0800;                               //纽约棉
        public const ushort WP_NOBLE_METAL = 0x0900;                                //国际贵金属
        public const ushort WP_NOBLE_METAL_XH = 0x0000;                                //国际贵金属-现货
        public const ushort WP_NOBLE_METAL_HJ = 0x0001;                                //国际贵金属-黄金
        public const ushort WP_NOBLE_METAL_BY = 0x0002;                                //国际贵金属-白银

        public const ushort WP_FUTURES_INDEX = 0x0A00;                             //国际期货指数
        public const ushort WP_SICOM = 0x0B00;                                //国际橡胶
        public const ushort WP_LIBOR = 0x0C00;                             //伦敦 lIBOR
        public const ushort WP_NYSE = 0x0D00;                                //纽约
        public const ushort WP_CEC = 0x0E00;                                //ce欧元

        /// <summary>
        /// Regional index groups under WP_INDEX run from 0x0110 to 0x01B0. MakeWPIndex accepts main
        /// markets in that span, so 0x5125 counts but 0x5100 does not.
        /// </summary>
        public const ushort WP_INDEX_AZ = 0x0110;                               //美洲

        public const ushort WP_INDEX_OZ = 0x0120;                               //欧洲

        public const ushort WP_INDEX_MZ = 0x0130;                               //亚洲

        public const ushort WP_INDEX_TG = 0x0140;                               //中东非洲
        public const ushort WP_INDEX_YL = 0x0150;                                   //亚洲老虎
        public const ushort WP_INDEX_RH = 0x0160;                                   //日韩
        public const ushort WP_INDEX_XHP = 0x0170;                                  //悉华普
        public const ushort WP_INDEX_FLB = 0x0180;                                  //富列波
        public const ushort WP_INDEX_CCN = 0x0190;                                  //彭博
        public const ushort WP_INDEX_TW = 0x01A0;                                   //台湾
        public const ushort WP_INDEX_MLX = 0x01B0;                                  //墨西哥

        public const ushort WP_INDEX_SUB = 0x0000;                            //子类种类

        //国际期货结束
        public const ushort FOREIGN_MARKET = 0x8000;                                  // 外汇市场 32768

        /// <summary>
        /// Exchange-rate groups in the bourse nibble of FOREIGN_MARKET, giving 0x8100 for base
        /// rates and 0x8200 for cross rates.
        /// </summary>
        public const ushort WH_BASE_RATE = 0x0100;                               //基本汇率 欧美标准盘汇率标价体系 256
        public const ushort WH_ACROSS_RATE = 0x0200;                                //交叉汇率 512

        //外汇品种分类
        public const ushort FX_TYPE_AU = 0x0000;                                   //澳元
        public const ushort FX_TYPE_CA = 0x0001;                                   //加元
        public const ushort FX_TYPE_CN = 0x0002;                               //人民币
        public const ushort FX_TYPE_DM = 0x0003;                                   //美元
        public const ushort FX_TYPE_ER = 0x0004;                                   //欧元
        public const ushort FX_TYPE_HK = 0x0005;                                   //港币
        public const ushort FX_TYPE_SF = 0x0006;                               //瑞士法郎
        public const ushort FX_TYPE_UK = 0x0007;                                   //英镑
        public const ushort FX_TYPE_YN = 0x0008;                                   //日元

        public const ushort WH_FUTURES_RATE = 0x0300;                                    //期汇汇率

        public const ushort PYJC_MAX_LENGTH = 16;           //拼音简称最大长度8*2=16
        public const ushort STOCK_NAME_SIZE = 16; //股票名最大长度8*2=16
        /// <summary>
        /// Same value as FUTURES_MARKET.
        /// </summary>
        public const ushort QH_Bourse = 0x4000;   //拼接交换时用到

        /// <summary>
        /// Equals STOCK_MARKET | SH_BOURSE; SZ_Bourse likewise equals STOCK_MARKET | SZ_BOURSE.
        /// </summary>
        public const ushort SH_Bourse = 0x1100; // 特殊市场处理  沪市港股

        public const ushort SZ_Bourse = 0x1200; // 特殊市场处理  深市港股

        //行情市场(MakeMarket的结果)
        public enum HQMarket
        {
            /// <summary>
            /// Each member equals one market-nibble constant, so casting a MakeMarket result gives
            /// a member for these five markets.
            /// </summary>
            ZZ_MARKET_SH_SZ = STOCK_MARKET,     //沪深
            ZZ_MARKET_HK_NEW = HK_MARKET,       //港股
            ZZ_MARKET_QH_ZZ = FUTURES_MARKET,   //国内期货
            ZZ_MARKET_QH_DL = WP_MARKET,        //外盘期货
            ZZ_MARKET_WH = FOREIGN_MARKET,      //外汇
        }
        /// <summary>
        /// Keeps only the market nibble: 0x1101 gives 0x1000 and 0x5215 gives 0x5000.
        /// </summary>
        public static int MakeMarket(ushort x) { try { return (ushort)(x & 0xF000); } catch { return 0; } }
        /// <summary>
        /// Drops only the kind nibble: 0x1101 gives 0x1100 and 0x5215 gives 0x5210.
        /// </summary>
        public static int MakeMainMarket(ushort x) { try { return (ushort)(x & 0xFFF0); } catch { return 0; } }
        /// <summary>
        /// Bourse nibble: 0x1101 gives 0x0100; a zero result means no bourse is set.
        /// </summary>
        public static int MakeMidMarket(ushort x) { try { return (ushort)(x & 0x0F00); } catch { return 0; } }
        /// <summary>
        /// Kind nibble: 0x1101 gives 1.
        /// </summary>
        public static int MakeSubMarket(ushort x) { try { return (ushort)(x & 0x000f); } catch { return 0; } }
        /// <summary>
        /// Same mask as MakeSubMarket.
        /// </summary>
        public static int MakeHexSubMarket(ushort x) { try { return (ushort)(x & 0x000f); } catch { return 0; } }
        /// <summary>
        /// MakeHexSubMarket is at most 15, so dividing by 0x10 gives 0 and the result is just the
        /// kind value: 0x100B gives 0 * 10 + 11 = 11.
        /// </summary>
        public static int MakeSubMarketPos(ushort x) { try { return (ushort)((MakeHexSubMarket(x) / 0x0010) * 10 + MakeHexSubMarket(x) % 0x0010); } catch { return 0; } }
        //判断是否是买卖盘所在市场(包含00开头的）

        public static bool MakeBuySellMarket(ushort x)
        {
            {
                // True for a stock-market code with a bourse that is not an index, or for the code
                // 0. Thus 0x1101 and 0 give true, 0x1100 gives false because MakeIndexMarket
                // matches it, and 0x2101 gives false because of its market.
                try { return ((MakeMarket(x) == STOCK_MARKET && MakeMidMarket(x) != 0x0 && !MakeIndexMarket(x)) || x == 0); } catch { }
                return false;
            }

        }

        //原HTK_BuySale_AJ ->本质的股票
        public static bool MakeStockWebMarket(ushort x)
        {
            try
            {
                // Requires the stock market, a bourse, and one of the A share, B share,
                // three-board, small-stock or CY kinds: 0x1206 gives true, while 0x1204 (kind 4)
                // gives false.
                return ((MakeMarket(x) == STOCK_MARKET && MakeMidMarket(x) != 0x0 &&
                         (MakeSubMarket(x) == KIND_STOCKA || MakeSubMarket(x) == KIND_STOCKB ||
                          MakeSubMarket(x) == KIND_THREEBOAD || MakeSubMarket(x) == KIND_SMALLSTOCK ||
                          MakeSubMarket(x) == KIND_CYSTOCK)));
            }
            catch { return false; }

        }

        //是否是基金
        public static bool MakeKindFundMarket(ushort x)
        {
            // Only the bourse and kind nibbles are tested, so any market with a bourse and kind 4
            // matches: 0x1204 and 0x4104 both give true, and 0x0004 gives false.
            try { return (MakeMidMarket(x) != 0x0 && MakeSubMarket(x) == KIND_FUND); } catch { return false; }
        }

        //指数

        //将指数的判断加以精确
        //原NOW_MAKE_ZSBK (MakeMidMarket(psal_szmid[iGoal-1])==0x0) &&  (MakeSubMarket(psal_szmid[iGoal-1])==KIND_INDEX)
        public static bool MakeIndexMarket(ushort x)
        {
            // Requires the stock market, a bourse, and kind 0 or 0xE: 0x1100 and 0x110E give true,
            // while 0x1000 gives false because its bourse nibble is 0.
            try { return (MakeMarket(x) == STOCK_MARKET && MakeMidMarket(x) != 0x0 && (MakeSubMarket(x) == KIND_INDEX || MakeSubMarket(x) == KIND_OtherIndex)); } catch { return false; }
        }

        //港股指数 2007-8-30
        public static bool MakeHKIndex(ushort x)
        {
            // Exact comparison, so only 0x2300 matches; any kind bits make it false.
            try { return (x == (HK_MARKET | INDEX_BOURSE | 0x00)); } catch { return false; }
        }
        //国内期货指数 2008-9-26
        public static bool MakeGZIndex(ushort x)
        {
            // MakeMainMarket must equal 0x4200, which also requires the 0x00F0 nibble to be zero,
            // and the kind must be 4, so only 0x4204 matches.
            try { return (MakeMainMarket(x) == (FUTURES_MARKET | SHANGHAI_BOURSE) && MakeSubMarket(x) == KIND_GUZHI); } catch { return false; }
        }
        //贵州股交所基金现值
        public static bool MakeGZFundIndex(ushort x)
        {
            // Same pattern with 0x4500 and kind 1, so only 0x4501 matches.
            try { return (MakeMainMarket(x) == (FUTURES_MARKET | GUZHI_BOURSE) && MakeSubMarket(x) == KIND_FundGUZHI); } catch { return false; }
        }
        //国际期货指数 2008-9-26
        public static bool MakeWPIndex(ushort x)
        {
            // Inclusive range on the main market, 0x5110 through 0x51B0, with any kind: 0x51A3
            // gives true, while 0x5100 and 0x5200 give false.
            try { return (MakeMainMarket(x) >= (WP_MARKET | WP_INDEX_AZ) && MakeMainMarket(x) <= (WP_MARKET | WP_INDEX_MLX)); } catch { return false; }
        }
        //国际期货-LME 20081014
        public static bool MakeWP_LME(ushort x)
        {
            // Inclusive range 0x5210 through 0x5270 on the main market, covering the LME metal
            // groups; 0x5200 itself gives false.
            try { return (MakeMainMarket(x) >= (WP_MARKET | WP_LME | WP_LME_CLT) && MakeMainMarket(x) <= (WP_MARKET | WP_LME | WP_LME_CW)); } catch { return false; }
        }

        //是否同一市场
        public static bool WhoMarket(ushort x, ushort y) { try { return MakeMarket(x) == MakeMarket(y); } catch { } return false; }

        //是否是ETF

        public static bool MakeETF(ushort x)
        {
            // There is no bourse check, so 0x1009 and 0x1109 both match; only market and kind
            // count.
            try { return ((MakeMarket(x) == STOCK_MARKET && MakeSubMarket(x) == KIND_ETF)); } catch { return false; }
        }

        //是否属于外部开放式基金市场
        public static bool MakeOutFund(ushort x)
        {
            // Matches any kind under 0x4600, that is codes 0x4600 through 0x460F.
            try { return (MakeMainMarket(x) == (FUTURES_MARKET | KIND_OutFund)); } catch { return false; }
        }

        //根据网种类获取网长度
        public static ushort GetNowLenByMarket(ushort x)
        {
            // tType keeps the full code because x is overwritten with its market nibble, and the
            // stock case still needs the bourse and kind.
            var tType = x;
            x = (ushort)MakeMarket(x);
            switch (x)
            {
                case STOCK_MARKET:
                    // Stock codes give 0x100 unless they are indices, which give 0: 0x1101 gives
                    // 0x100 and 0x1100 gives 0.
                    return (ushort)(!(MakeIndexMarket(tType)) ? 0x100 : 0x000);
                case HK_MARKET:
                    // The other known markets return their own market value.
                    return 0x2000;
                case FUTURES_MARKET:
                    return 0x4000;
                case WP_MARKET:
                    return 0x4000;
                case FOREIGN_MARKET:
                    return 0x8000;

                default:
                    // Codes whose market nibble matches none of the cases end here, such as 0x0901
                    // with market 0.
                    return 0x70; //112
            }
        }

        //沪深A股数据集
        public static ushort GetStockHSA()
        {
            return 0x1301;
        }
    }
}
