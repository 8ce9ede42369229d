using System;
using System.Globalization;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.Help.TechTrend
{
    /// <summary>
    /// 行情公用规则: 按代码类型取市场类型(交易时间)、价格单位、小数位数、每手股数,
    /// 以及把按价格单位放大的整数价格、成交量格式化成文本
    /// </summary>
    public static class TechTrendComm
    {
        /// <summary>
        /// 取市场类型(交易时间段), 先按完整类型, 再按主市场、市场查找
        /// </summary>
        /// <param name="cCodeType">代码类型</param>
        /// <returns>市场类型, 没有时返回 null</returns>
        public static StockType GetStockType(ushort cCodeType)
        {
            if (CZZSystem.g_stockTypeEx == null)
            {
                StockTypeEx pStockTypeEx = new StockTypeEx();
                pStockTypeEx.Init();
                CZZSystem.g_stockTypeEx = pStockTypeEx;
            }
            return CZZSystem.g_stockTypeEx.Get(cCodeType);
        }

        /// <summary>
        /// 价格单位: 服务器发来的价格是实际价格乘以此单位的整数
        /// </summary>
        /// <param name="cCodeType">代码类型</param>
        /// <returns>外汇和4位小数的外盘品种为10000, 其余为1000</returns>
        public static short GetStockPriceUnit(ushort cCodeType)
        {
            if (CZZHsStruct.MakeMarket(cCodeType) == CZZHsStruct.FOREIGN_MARKET
                || cCodeType == 21506 || cCodeType == 21507)
            {
                return 10000;
            }
            return 1000;
        }

        /// <summary>
        /// 价格小数位数(不参考昨收价, 外汇取4位)
        /// </summary>
        /// <param name="cCodeType">代码类型</param>
        /// <returns>小数位数</returns>
        public static short GetStockPriceDecimal(ushort cCodeType)
        {
            return CZZSystem.GetStockPriceDecimal(cCodeType, 0);
        }

        /// <summary>
        /// 每手股数: 服务器给出时用服务器的, 否则指数为1(成交量已按手计), 其余为100
        /// </summary>
        /// <param name="cCodeType">代码类型</param>
        /// <param name="nHand">服务器给出的每手股数, 0 表示没有</param>
        /// <returns>每手股数</returns>
        public static int GetStockHand(ushort cCodeType, int nHand)
        {
            if (nHand > 0)
            {
                return nHand;
            }
            if (CZZHsStruct.MakeIndexMarket(cCodeType))
            {
                return 1;
            }
            return 100;
        }

        /// <summary>
        /// 每手股数
        /// </summary>
        /// <param name="pCode">代码</param>
        /// <param name="nHand">服务器给出的每手股数, 0 表示没有</param>
        /// <returns>每手股数</returns>
        public static int GetStockHand(CodeInfo pCode, int nHand)
        {
            if (pCode == null)
            {
                return nHand > 0 ? nHand : 100;
            }
            return GetStockHand(pCode.m_cCodeType, nHand);
        }

        /// <summary>
        /// 把放大的数值格式化成文本: lData / lUnit, 保留 nDecimal 位小数(四舍五入)
        /// </summary>
        /// <param name="lData">数值</param>
        /// <param name="lClose">昨收(参考价), 文本本身不用</param>
        /// <param name="lUnit">单位(价格单位、昨收价、万、亿等)</param>
        /// <param name="nDecimal">小数位数</param>
        /// <param name="nMask">格式化标志 ViewDrawIndexContainer.DRAWTEXT_*: NO_PLUS 不加 "+", NO_SUB 不加 "-",
        /// ADD_Percent 涨幅(百分比)上涨加 "+" ("%" 由调用处添加)</param>
        /// <returns>文本</returns>
        public static string LongToString(float lData, int lClose, long lUnit, int nDecimal, int nMask)
        {
            return FormatValue((double)lData / lUnit, nDecimal, nMask);
        }

        /// <summary>
        /// 整数按单位转成小数文本
        /// </summary>
        /// <param name="lData">数值</param>
        /// <param name="lUnit">单位</param>
        /// <param name="nDecimal">小数位数</param>
        /// <returns>文本</returns>
        public static string IntToFloat(int lData, int lUnit, int nDecimal)
        {
            return FormatValue((double)lData / lUnit, nDecimal, 0);
        }

        /// <summary>
        /// 数值保留 nDecimal 位小数(四舍五入)成文本, 按标志加正负号; 无效数值(除数为0)按0显示
        /// </summary>
        private static string FormatValue(double dValue, int nDecimal, int nMask)
        {
            if (nDecimal < 0)
            {
                nDecimal = 0;
            }
            if (double.IsNaN(dValue) || double.IsInfinity(dValue))
            {
                dValue = 0;
            }
            decimal mValue = Math.Round((decimal)dValue, nDecimal, MidpointRounding.AwayFromZero);
            string strText = Math.Abs(mValue).ToString("F" + nDecimal, CultureInfo.InvariantCulture);
            if (mValue < 0 && (nMask & ViewDrawIndexContainer.DRAWTEXT_NO_SUB) == 0)
            {
                strText = "-" + strText;
            }
            else if (mValue > 0 && (nMask & ViewDrawIndexContainer.DRAWTEXT_ADD_Percent) != 0 && (nMask & ViewDrawIndexContainer.DRAWTEXT_NO_PLUS) == 0)
            {
                strText = "+" + strText;
            }
            return strText;
        }
    }
}
