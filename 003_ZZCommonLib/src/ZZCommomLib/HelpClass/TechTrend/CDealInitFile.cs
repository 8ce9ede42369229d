/*
 * Provides lookups keyed by code type. GetBSPriceDifference returns a price step for a given price
 * and GetMarketName returns display names for top-level markets. Exchange records are cached in
 * the static m_MapCommBourseInfo dictionary, keyed by the main-market value as a decimal string.
 * GetStockType resolves its record through GetBourseInfo, and falls back to TechTrendComm when no
 * record exists and g_bHtClass is set. A lazily created single instance is returned by
 * GetInstance, while Instance only returns the field and is null until GetInstance has run.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.AppData;
using Windows.UI.Xaml.Media.Animation;
using ALNOVIK.Garvilix.Common.Help.BuildData;
using ALNOVIK.Garvilix.Common.Help.TechTrend;

// 声明为内部类
namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 初始化股票代码.技术分析
    /// </summary>
    class CDealInitStock : CBase
    {
        private const int NumIndex = 0;
        private const int ParentKeyIndex = 1;
        private const int NameIndex = 2;
        private const int MarketType = 4;
        private static CDealInitStock _instance;

        public static void ReadData(List<string[]> ayMenuList)
        {
        }

        public static void ReadDataEx(List<string[]> ayMenuList)
        {
            
        }

        public static CDealInitStock Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool m_bTread = true;

        /// <summary>
        /// 获取买卖点差值
        /// </summary>
        /// <param name="fPrice"></param>
        /// <param name="sCodeType"></param>
        /// <returns></returns>
        public static double GetBSPriceDifference(double fPrice, ushort sCodeType)
        {

            // 港股的买卖点差
            if (CZZHsStruct.MakeSubMarket(sCodeType) == 3)
            {
                return 0.05;
            }

            // 国内的买卖点差

            double[] ayScope = new double[] { 0.25, 0.50, 2, 5, 30, 50, 100, 200, 1000, 9995 };

            // ayScope holds ascending upper price bounds and ayValue the matching steps, and the
            // first bound at or above the price wins. For example, 1.8 gives 0.01 and 40 gives
            // 0.1.
            double[] ayValue = new double[] { 0.001, 0.005, 0.01, 0.025, 
                0.05, 0.1, 0.25, 0.5, 1, 2.5 };

            for (int i = 0; i < ayScope.Length; ++i)
            {
                if (fPrice <= ayScope[i])
                {
                    return ayValue[i];
                }
            }

            // Prices above the last bound of 9995 fall back to 0.001.
            return 0.001;
        }
        /// <summary>
        /// 获取市场信息实例
        /// </summary>
        /// <returns></returns>
        public static CDealInitStock GetInstance()
        {
            // The instance is created on the first call and reused afterwards.
            if (_instance == null)
            {
                _instance = new CDealInitStock();
            }


            return _instance;

        }
        public CDealInitStock()
        {
            
        }

        /// <summary>
        /// 市场信息
        /// </summary>
        public static Dictionary<string, CommBourseInfo> m_MapCommBourseInfo = new Dictionary<string, CommBourseInfo>();


        /// <summary>
        /// 获取市场名
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public static string GetMarketName(string strKey)
        {
            // strKey must parse as a ushort, otherwise ushort.Parse throws. Markets not listed
            // give an empty string.
            switch ((CZZHsStruct.MakeMarket(ushort.Parse(strKey))))
            {
                case 4096:
                    return "沪深股市";
                case 8192:
                    return "香港股市";
                case 16384:
                    return "国内期货";
                case 20480:
                    return "全球市场";
                case 32768:
                    return "外汇市场";
                default:
                    break;
            }
            return "";
        }
        /// <summary>
        /// 日期转换
        /// </summary>
        /// <param name="cCodeType"></param>
        /// <param name="nCurTimePos"></param>
        /// <param name="bLast"></param>
        /// <returns></returns>
        public static string GetTimer(UInt16 cCodeType, int nCurTimePos,bool bLast)
        {
            return null;
        }

        /// <summary>
        /// 获取市场信息 CommBourseInfo
        /// </summary>
        /// <param name="cBourse"></param>
        /// <returns></returns>
        public static CommBourseInfo GetBourseInfo(UInt16 cBourse)
        {
            try
            {
                // Lookups use only the main-market part of the code type, so all its sub-markets
                // share one record.
                cBourse = (ushort)CZZHsStruct.MakeMainMarket(cBourse);
                CommBourseInfo oCommBourseInfo = new CommBourseInfo();
                if (m_MapCommBourseInfo.TryGetValue(cBourse.ToString(), out oCommBourseInfo))
                {
                    return oCommBourseInfo;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // Any exception yields null, the same as a missing key.
                return null;
            }
        }
        /// <summary>
        /// 获取新市场
        /// </summary>
        /// <returns></returns>
        public static StockType GetStockType(UInt16 cCodeType)
        {
            CommBourseInfo oCommBourseInfo = GetBourseInfo(cCodeType);
            if (oCommBourseInfo == null)
            {
                if (CZZSystem.Instance.g_bHtClass)
                {
                    StockType p = new StockType();
                    p = TechTrendComm.GetStockType(cCodeType);
                    return p;
                }
                return null;
            }
            int nSubMarketPos = CZZHsStruct.MakeSubMarketPos(cCodeType);
            // A sub-market position outside the record's m_cCount entries falls back to entry 0
            // instead of failing.
            if (nSubMarketPos < 0 || nSubMarketPos >= oCommBourseInfo.m_cCount)
            {
                nSubMarketPos = 0;
            }
            return oCommBourseInfo.m_stNewType[nSubMarketPos];
        }
    }

}
