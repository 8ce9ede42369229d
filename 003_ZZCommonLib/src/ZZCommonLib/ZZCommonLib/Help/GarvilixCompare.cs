/*
 * Static checks for input and received data: digit-only text by Regex, a yyyyMMdd date parsed in
 * the invariant culture, a multiple-of-100 test, byte-array equality and an ordered intersection
 * of two string lists. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 输入检查与比较: 交易表单的价格、数量、日期检查, 收包时的标志比较
    /// </summary>
    public static class GarvilixCompare
    {
        /// <summary>
        /// 检查是否只由数字组成(空串不算错, 是否为空由调用处另行检查)
        /// </summary>
        /// <param name="str">输入内容</param>
        /// <param name="bHaveDot">是否允许一个小数点(价格、金额)</param>
        /// <returns>true 是数字</returns>
        public static bool CheckIsNumber(string str, bool bHaveDot = false)
        {
            // A null string counts as a number, like the empty string, which both patterns match
            // because every part is optional.
            if (str == null)
            {
                return true;
            }
            // With bHaveDot, "12.5", "12.", ".5" and a lone "." all match and "1.2.3" fails at its
            // second dot; without it any dot fails.
            string strPattern = bHaveDot ? @"^[0-9]*\.?[0-9]*$" : @"^[0-9]*$";
            return Regex.IsMatch(str, strPattern);
        }

        /// <summary>
        /// 检查 dValue 是否大于 dCompare
        /// </summary>
        public static bool CheckIsGreater(double dValue, double dCompare)
        {
            return dValue > dCompare;
        }

        /// <summary>
        /// 检查是否是 yyyyMMdd 格式的有效日期
        /// </summary>
        /// <param name="strDate">日期</param>
        /// <returns>true 有效</returns>
        public static bool CheckIsDate(string strDate)
        {
            DateTime dt;
            return DateTime.TryParseExact(strDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }

        /// <summary>
        /// 检查数量是否是100的整数倍(委托数量以100股为单位)
        /// </summary>
        /// <param name="dValue">数量</param>
        /// <returns>true 是100的整数倍</returns>
        public static bool CheckIsHundred(double dValue)
        {
            // Works on the double as given: 300 leaves 0 and passes, 250 leaves 50 and fails, and
            // 100.5 fails on its 0.5 remainder.
            return dValue % 100 == 0;
        }

        /// <summary>
        /// 比较两个字节数组内容是否相同
        /// </summary>
        public static bool CompareArray(byte[] pFirst, byte[] pSecond)
        {
            if (pFirst == null || pSecond == null)
            {
                // Two nulls compare equal, and a null against an array compares unequal.
                return pFirst == pSecond;
            }
            if (pFirst.Length != pSecond.Length)
            {
                return false;
            }
            for (int i = 0; i < pFirst.Length; i++)
            {
                if (pFirst[i] != pSecond[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 取两个列表中都有的项(按第一个列表的顺序)
        /// </summary>
        /// <param name="pFirst">列表一</param>
        /// <param name="pSecond">列表二</param>
        /// <returns>相同项列表, 任一列表为空时返回空列表</returns>
        public static List<string> GetSameItems(List<string> pFirst, List<string> pSecond)
        {
            List<string> pSame = new List<string>();
            if (pFirst == null || pSecond == null)
            {
                return pSame;
            }
            foreach (string strItem in pFirst)
            {
                // The second test drops repeats, so ["a","b","a"] against ["a"] yields just ["a"];
                // each item costs a linear scan of both lists.
                if (pSecond.Contains(strItem) && !pSame.Contains(strItem))
                {
                    pSame.Add(strItem);
                }
            }
            return pSame;
        }
    }
}
