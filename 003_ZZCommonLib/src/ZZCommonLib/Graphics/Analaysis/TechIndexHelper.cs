/*
 * Computes the vertical value range of stock chart panes from a window of price bars, volumes or
 * indicator curves, and maps indicator type codes to display names. Each scan walks indexes from
 * nStart up to but not including nEnd and widens a running maximum and minimum that the caller
 * passes in, so scans can be chained into one range. The type-dispatching methods choose the
 * inputs: code 21 uses bar prices plus the curves, 22 uses volume, 1692 uses price only, and 1677
 * to 1691 use the indicator curves. One dispatcher writes the result to the series' range axis,
 * the other to caller-held variables.
 */
#region Using directives
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Graphics.Series;
using ALNOVIK.Garvilix.Common.Graphics.Axis;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Ans;
#endregion

namespace ALNOVIK.Garvilix.Common.Graphics.Analaysis
{
    /// <summary>
    /// Keeps no state between calls; every range method is static, and the caller owns the running
    /// maximum and minimum it passes in.
    /// </summary>
    public class TechIndexHelper
    {
        public IndexLineItem CalIndexs(int type, double[] ayValue, double[] ayParam, string ayParamName)
        {
            return null;
        }

        public void GetMaxMinValue(long[] ayValue)
        {
            
        }

        /// <summary>
        /// Widens the given range by the values of pValues at indexes nStart up to nEnd, exclusive;
        /// an index outside the array throws, and a null array leaves both ref values as they were.
        /// </summary>
        public static void GetMaxMinValue(double[] pValues, int nStart, int nEnd, 
            ref double lOldMaxValue, ref double lOldMinValue)
        {
            if (pValues == null)
                return;

            double lMaxValue = lOldMaxValue;
            double lMinValue = lOldMinValue;
            for (int i = nStart; i < nEnd; i++)
            {
                // Entries equal to int.MaxValue are skipped and never count toward the range.
                if (pValues[i] != int.MaxValue)
                {
                    // A starting minimum of zero or below is replaced by the first value, so a
                    // fresh 0 and 0 range does not keep 0 as its minimum; values 5, 3, 8 with min
                    // 0 give min 3 and max 8. This seeding runs only at nStart, so if that entry
                    // is skipped the starting minimum stays.
                    if (i == nStart && lMinValue <= 0.0)
                    {
                        lMinValue = pValues[i];
                    }
                    // The maximum gets no seed: with a starting max of 0 and values -4 and -2, the
                    // max stays 0.
                    if (pValues[i] > lMaxValue)
                        lMaxValue = pValues[i];

                    if (pValues[i] < lMinValue)
                        lMinValue = pValues[i];
                }
            }

            // Results are copied back only after the whole loop, so an exception mid-scan leaves
            // both ref arguments untouched.
            lOldMaxValue = lMaxValue;
            lOldMinValue = lMinValue;
        }
        /// <summary>
        /// Same scan as the double version; each int widens to double before it is compared.
        /// </summary>
        public static void GetMaxMinValue(int[] pValues, int nStart, int nEnd,
            ref double lOldMaxValue, ref double lOldMinValue)
        {
            if (pValues == null)
                return;

            double lMaxValue = lOldMaxValue;
            double lMinValue = lOldMinValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] != int.MaxValue)
                {
                    if (i == nStart && lMinValue <= 0.0)
                    {
                        lMinValue = pValues[i];
                    }
                    if (pValues[i] > lMaxValue)
                        lMaxValue = pValues[i];

                    if (pValues[i] < lMinValue)
                        lMinValue = pValues[i];
                }
            }

            lOldMaxValue = lMaxValue;
            lOldMinValue = lMinValue;
        }
        /// <summary>
        /// Same scan for long arrays; the skip test matches only the exact value int.MaxValue, so
        /// larger longs are counted.
        /// </summary>
        public static void GetMaxMinValue(long[] pValues, int nStart, int nEnd,
            ref double lOldMaxValue, ref double lOldMinValue)
        {
            if (pValues == null)
                return;

            double lMaxValue = lOldMaxValue;
            double lMinValue = lOldMinValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] != int.MaxValue)
                {
                    if (i == nStart && lMinValue <= 0.0)
                    {
                        lMinValue = pValues[i];
                    }
                    if (pValues[i] > lMaxValue)
                        lMaxValue = pValues[i];

                    if (pValues[i] < lMinValue)
                        lMinValue = pValues[i];
                }
            }

            lOldMaxValue = lMaxValue;
            lOldMinValue = lMinValue;
        }

        /// <summary>
        /// Scans like the long overload but returns one bound: the maximum when bMax is true, else
        /// the minimum. lMinValue is taken by value, so the caller's variable does not change, and
        /// a null array returns 0.0 rather than either starting value.
        /// </summary>
        public static double GetMaxMinValue(long[] pValues, int nStart, int nEnd,
            double lOldMaxValue, double lMinValue, bool bMax)
        {
            if (pValues == null)
                return 0.0;

            double lMaxValue = lOldMaxValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (pValues[i] != int.MaxValue)
                {
                    if (i == nStart && lMinValue <= 0.0)
                    {
                        lMinValue = pValues[i];
                    }
                    if (pValues[i] > lMaxValue)
                        lMaxValue = pValues[i];

                    if (pValues[i] < lMinValue)
                        lMinValue = pValues[i];
                }
            }
            if (bMax)
                return lMaxValue;
            else
                return lMinValue;
        }
        /// <summary>
        /// Chooses the data for code nType, widens an AxisValue with it over nStart up to nEnd, and
        /// stores that AxisValue on the series' range axis. Its MaxValue and MinValue fields are
        /// passed by ref straight into each scan, so every scan extends what the earlier ones
        /// found.
        /// </summary>
        public static void GetMaxMinValue(StockCompDayData[] pData, CTechObj pTechObj, int nType, int nStart, int nEnd, 
            ref GarvilixSeries pSeries)
        {
            // A new AxisValue starts at 0 and 0, so the first scan's seeding replaces the 0
            // minimum, while the maximum only rises if some value is above 0.
            AxisValue vale = null;
            if (pSeries.RangeAxis.MaxMinValue == null)
                vale = new AxisValue();
            else
                vale = pSeries.ValueAxis.MaxMinValue; ;

            int i;

            switch (nType)
            {
                // Code 21 combines the bars' high and low prices with every indicator curve.
                // Returning here on null input also skips the store at the end, leaving the
                // series' range axis as it was.
                case 21:
                    {
                        if ((pData == null) || (pTechObj == null) || (pTechObj.m_ppCurveValue == null))
                            return;
                        GetMaxMinPriceValue(pData, nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            // Curves are scanned after the prices into the same fields, so a curve
                            // only moves the range outward where it goes past the price range.
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                    }
                    break;
                // Code 22 takes the range of each bar's m_lTotal, then pins the minimum to 0;
                // totals 120 and 300 end as 0 to 300.
                case 22:
                    {
                        if (pData == null || pTechObj == null)
                            return;
                        GetMaxMinVolValue(pData, nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        vale.MinValue = 0;

                        break;
                    }
                // Codes 1677 to 1691 each scan every one of the m_nCurves arrays in
                // m_ppCurveValue; unlike 21 and 22 they do not check for null, so pTechObj and
                // that many curve arrays must be present. The element type of the curve arrays
                // decides which scan overload runs.
                case 1677://macd
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                // Only 1678 and 1680 pass 3 as SetDivide's second argument; codes 1681 to 1691
                // pass 2, and 1677, 1679 and 1692 do not call it.
                case 1678://dmi
                    {
                        pSeries.SetDivide(2, 3);
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                case 1679://dma
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                case 1680://trix
                    {
                        pSeries.SetDivide(2, 3);
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                case 1681://brar
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1682://vr
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1683://obv
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1684://asi
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1685://emv
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1686://wvad
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1687://rsi
                    {
                        pSeries.SetDivide(2, 2);
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                case 1688://wr
                    {
                        pSeries.SetDivide(2, 2);
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                case 1689://kdj
                    {
                        pSeries.SetDivide(2, 2);
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        break;
                    }
                case 1690://cci
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                case 1691://roc
                    {
                        for (i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        }
                        pSeries.SetDivide(2, 2);
                        break;
                    }
                // Code 1692 uses only the bars' price range and no curves; pData is not checked
                // here, but GetMaxMinPriceValue returns without change on null.
                case 1692://boll
                    {
                        GetMaxMinPriceValue(pData, nStart, nEnd, ref vale.MaxValue, ref vale.MinValue);
                        break;
                    }
                // An unknown code adds nothing, yet the store below still runs with vale
                // unchanged.
                default:
                    break;
            }

            // Assigning the object to RangeAxis is what publishes the range; the early returns in
            // cases 21 and 22 skip this.
            pSeries.RangeAxis.MaxMinValue = vale;
        }

        /// <summary>
        /// Same dispatch as the series version but widens caller-held values instead of an axis and
        /// never calls SetDivide. With no default branch, an unknown code leaves both values as
        /// passed, and repeated calls with the same variables keep widening one range.
        /// </summary>
        public static void GetMaxMinValue(StockCompDayData[] pData, CTechObj pTechObj, int nType, int nStart, int nEnd, 
            ref double lOldMaxValue, ref double lOldMinValue)
        {
            switch (nType)
            {
                // Returning early on null input leaves both values as passed in.
                case 21:
                    {
                        if ((pData == null) || (pTechObj == null) || (pTechObj.m_ppCurveValue == null))
                            return;
                        GetMaxMinPriceValue(pData, nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 22:
                    {
                        if (pData == null || pTechObj == null)
                            return;
                        GetMaxMinVolValue(pData, nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        // Forcing the minimum to 0 after the scan overrides whatever low total was
                        // found.
                        lOldMinValue = 0;           //vol值从0开始
                        break;
                    }
                // Each indicator case runs every curve into the same pair in turn; these cases do
                // not check pTechObj, so it must be non-null.
                case 1677://macd
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1678://dmi
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1679://dma
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1680://trix
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1681://brar
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1682://vr
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1683://obv
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1684://asi
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1685://emv
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1686://wvad
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1687://rsi
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1688://wr
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1689://kdj
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1690://cci
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                case 1691://roc
                    {
                        for (int i = 0; i < pTechObj.m_nCurves; i++)
                        {
                            GetMaxMinValue(pTechObj.m_ppCurveValue[i], nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                        }
                        break;
                    }
                // Only the price range counts here; a null pData returns inside
                // GetMaxMinPriceValue.
                case 1692://boll
                    GetMaxMinPriceValue(pData, nStart, nEnd, ref lOldMaxValue, ref lOldMinValue);
                    break;
            }
        }
        /// <summary>
        /// Widens the range with each bar's m_lMaxPrice for the top and m_lMinPrice for the bottom
        /// over nStart up to nEnd. Unlike the array scans no bar is skipped. Starting at 0 and 0
        /// with high/low bars 10/8 and 12/9, the result is 12 and 8.
        /// </summary>
        public static void GetMaxMinPriceValue(StockCompDayData[] pData, int nStart, int nEnd, 
            ref double lOldMaxValue, ref double lOldMinValue)
        {
            if (pData == null)
                return;

            double lMaxValue = lOldMaxValue;
            double lMinValue = lOldMinValue;
            for (int i = nStart; i < nEnd; i++)
            {
                // The seed is the first bar's low, the same field the loop uses for the minimum.
                if (i == nStart && lMinValue <= 0.0)
                {
                    lMinValue = pData[i].m_lMinPrice;
                }
                if (pData[i].m_lMaxPrice > lMaxValue)
                    lMaxValue = pData[i].m_lMaxPrice;

                if (pData[i].m_lMinPrice < lMinValue)
                    lMinValue = pData[i].m_lMinPrice;
            }

            lOldMaxValue = lMaxValue;
            lOldMinValue = lMinValue;
        }
        /// <summary>
        /// Same scan as the price version, but both bounds come from each bar's m_lTotal, so the
        /// range runs from the smallest to the largest total in the window.
        /// </summary>
        public static void GetMaxMinVolValue(StockCompDayData[] pData, int nStart, int nEnd, 
            ref double lOldMaxValue, ref double lOldMinValue)
        {
            if (pData == null)
                return;

            double lMaxValue = lOldMaxValue;
            double lMinValue = lOldMinValue;
            for (int i = nStart; i < nEnd; i++)
            {
                if (i == nStart && lMinValue <= 0.0)
                {
                    // A starting minimum of zero or below takes the first bar's total, so a 0
                    // start does not stay 0.
                    lMinValue = pData[i].m_lTotal;
                }
                if (pData[i].m_lTotal > lMaxValue)
                    lMaxValue = pData[i].m_lTotal;

                if (pData[i].m_lTotal < lMinValue)
                    lMinValue = pData[i].m_lTotal;
            }

            lOldMaxValue = lMaxValue;
            lOldMinValue = lMinValue;
        }

        /// <summary>
        /// Maps an indicator code to its short display name. Codes 1677 to 1692 each get their own
        /// name; 22, 21 and any other code fall through to VOL, so the result is never null.
        /// </summary>
        public static String GetTechNameByIndex(int pPeriodType)
        {
            string name = "VOL";
            switch (pPeriodType)
            {
                case 1677:
                    name = "MACD";
                    break;
                case 1678:
                    name = "DMI";
                    break;
                case 1679:
                    name = "DMA";
                    break;
                case 1680:
                    name = "TRIX";
                    break;
                case 1681:
                    name = "BRAR";
                    break;
                case 1682:
                    name = "VR";
                    break;
                case 1683:
                    name = "OBV";
                    break;
                case 1684:
                    name = "ASI";
                    break;
                case 1685:
                    name = "EMV";
                    break;
                case 1686:
                    name = "WVAD";
                    break;
                case 1687:
                    name = "RSI";
                    break;
                case 1688:
                    name = "WR";
                    break;
                case 1689:
                    name = "KDJ";
                    break;
                case 1690:
                    name = "CCI";
                    break;
                case 1691:
                    name = "ROC";
                    break;
                case 1692:
                    name = "BOLL";
                    break;
                case 22:
                default:
                    name = "VOL";
                    break;
            }

            return name;
        }
    }
}
