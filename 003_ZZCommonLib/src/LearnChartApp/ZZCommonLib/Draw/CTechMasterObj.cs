/*
 * Computes technical indicator curves from daily bars. The constructor chooses the indicator by
 * number and sets up its parameters and curve names through Create or CreateTech. CalculateValue
 * then loads open, high, low, close and scaled volume into double arrays. It builds each curve
 * with the window helpers Ref, Sum, Ma, Hhv, Llv, Ema and Sma, and passes it to Output. In the
 * helpers, NaN marks a bar with no value and spreads through any window that contains it. Output
 * turns NaN, and every bar before a curve's first shown index, into Int32.MaxValue in the integer
 * curve arrays.
 */
using System;
using Structs = ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// 指标计算类：按指标编号建立曲线并根据日线数据计算
    /// 编号与 TechIndexHelper / WeightMasterType 一致：21 K线均线，22 VOL，1677 MACD … 1692 BOLL
    /// 曲线值为放大后的整数，Int32.MaxValue 表示无值：
    ///   价格类（均线、MACD、DMA、ASI、BOLL）与收盘价同单位；VOL、OBV 与成交量同单位（成交量先除以 m_iDiv）；
    ///   DMI、TRIX 放大 1000 倍；其余比率类指标放大 100 倍
    /// </summary>
    public class CTechMasterObj : CTechObj
    {
        /// <summary>
        /// Selects the branch in CalculateValue, so it must stay equal to the number given to the
        /// constructor; a number with no case there produces no output.
        /// </summary>
        private int m_nTechType;        // 指标编号

        public CTechMasterObj(int nTechType)
        {
            m_nTechType = nTechType;
            // The order in each parameter array is the order in which CalculateValue reads p[0],
            // p[1], p[2]. For MACD, 12 and 26 are the two EMA periods and 9 is the DEA period.
            switch (nTechType)
            {
                case 21:    // KLINE 主图均线，周期取自 GarvilixTechTrendParam
                    Create("KLINE", 3, 3, 0);
                    // CalculateValue reads three periods from m_pParamValue for this case. Unlike
                    // every other case, CreateTech does not copy them in here.
                    SetAvePriceParam();
                    break;
                case 22:    // VOL
                    CreateTech("VOL", new int[] { 5, 10 }, new string[] { "MA5", "MA10" });
                    break;
                case 1677:
                    CreateTech("MACD", new int[] { 12, 26, 9 }, new string[] { "DIF", "DEA", "MACD" });
                    break;
                case 1678:
                    // Two parameters feed four curves: 14 is the summing window for true range and
                    // directional movement, and 6 is both the ADX averaging period and the ADXR
                    // look-back.
                    CreateTech("DMI", new int[] { 14, 6 }, new string[] { "PDI", "MDI", "ADX", "ADXR" });
                    break;
                case 1679:
                    CreateTech("DMA", new int[] { 10, 50, 10 }, new string[] { "DDD", "AMA" });
                    break;
                case 1680:
                    CreateTech("TRIX", new int[] { 12, 9 }, new string[] { "TRIX", "MATRIX" });
                    break;
                case 1681:
                    CreateTech("BRAR", new int[] { 26 }, new string[] { "BR", "AR" });
                    break;
                case 1682:
                    CreateTech("VR", new int[] { 26, 6 }, new string[] { "VR", "MAVR" });
                    break;
                case 1683:
                    // The single parameter is only the MAOBV period; the OBV line itself is a
                    // running total with no window.
                    CreateTech("OBV", new int[] { 30 }, new string[] { "OBV", "MAOBV" });
                    break;
                case 1684:
                    CreateTech("ASI", new int[] { 26, 10 }, new string[] { "ASI", "ASIT" });
                    break;
                case 1685:
                    CreateTech("EMV", new int[] { 14, 9 }, new string[] { "EMV", "MAEMV" });
                    break;
                case 1686:
                    CreateTech("WVAD", new int[] { 24, 6 }, new string[] { "WVAD", "MAWVAD" });
                    break;
                case 1687:
                    CreateTech("RSI", new int[] { 6, 12, 24 }, new string[] { "RSI1", "RSI2", "RSI3" });
                    break;
                case 1688:
                    CreateTech("WR", new int[] { 10, 6 }, new string[] { "WR1", "WR2" });
                    break;
                case 1689:
                    CreateTech("KDJ", new int[] { 9, 3, 3 }, new string[] { "K", "D", "J" });
                    break;
                case 1690:
                    CreateTech("CCI", new int[] { 14 }, new string[] { "CCI" });
                    break;
                case 1691:
                    CreateTech("ROC", new int[] { 12, 6 }, new string[] { "ROC", "MAROC" });
                    break;
                case 1692:
                    // The second parameter is the band width in standard deviations, not a period.
                    CreateTech("BOLL", new int[] { 20, 2 }, new string[] { "BOLL", "UB", "LB" });
                    break;
                default:    // 未定义的指标没有曲线
                    Create(nTechType.ToString(), 0, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Create runs first with the lengths of both arrays, and the two copies then fill
        /// m_pParamValue and m_strCurvesName from index 0 in the given order.
        /// </summary>
        private void CreateTech(string strName, int[] pParams, string[] pCurvesName)
        {
            Create(strName, pParams.Length, pCurvesName.Length, 0);
            Array.Copy(pParams, m_pParamValue, pParams.Length);
            Array.Copy(pCurvesName, m_strCurvesName, pCurvesName.Length);
        }

        /// <summary>
        /// 根据日线数据计算 [nBegin, nEnd) 的指标值，递推从第一根开始
        /// </summary>
        public override void CalculateValue(Structs.Ans.StockCompDayData[] pData, int nBegin, int nEnd)
        {
            // With no bar data or no curves there is nothing to compute, and the curve arrays are
            // left as they were.
            if (pData == null || m_nCurves <= 0)
            {
                return;
            }
            // Clamps the range to the available bars. For example, nBegin -3 and nEnd 500 on 300
            // bars become [0, 300), and an empty or inverted range returns with no writes.
            nEnd = Math.Min(nEnd, pData.Length);
            if (nBegin < 0)
            {
                nBegin = 0;
            }
            if (nEnd <= nBegin)
            {
                return;
            }
            // When the current count m_nValueNum is smaller than nEnd, SetValueNumber is called
            // with nEnd before Output writes indexes up to nEnd - 1.
            if (m_nValueNum < nEnd)
            {
                SetValueNumber(nEnd);
            }

            // Every bar from 0 up to nEnd is loaded even when nBegin is later. The sums and
            // recursive averages need all earlier bars, so only the writes in Output are limited
            // to [nBegin, nEnd).
            int n = nEnd;
            double[] o = new double[n], h = new double[n], l = new double[n], c = new double[n], v = new double[n];
            // Volume is divided by m_iDiv so VOL and OBV share the units of the volume bars. A
            // zero or negative divisor counts as 1.
            int nDiv = m_iDiv > 0 ? m_iDiv : 1;
            for (int i = 0; i < n; i++)
            {
                o[i] = pData[i].m_lOpenPrice;
                h[i] = pData[i].m_lMaxPrice;
                l[i] = pData[i].m_lMinPrice;
                c[i] = pData[i].m_lClosePrice;
                v[i] = (double)pData[i].m_lTotal / nDiv;
            }
            int[] p = m_pParamValue;
            // Previous close for each bar; index 0 is NaN, so every indicator built on lc has no
            // value on the first bar.
            double[] lc = Ref(c, 1);

            switch (m_nTechType)
            {
                case 21:
                    for (int k = 0; k < 3; k++)
                    {
                        // Each moving average is NaN until its window is full. A 5-bar average
                        // first appears at index 4.
                        Output(k, Ma(c, p[k]), 1, 0, nBegin, nEnd);
                    }
                    break;
                case 22:
                    Output(0, Ma(v, p[0]), 1, 0, nBegin, nEnd);
                    Output(1, Ma(v, p[1]), 1, 0, nBegin, nEnd);
                    break;
                case 1677:  // MACD: DIF = EMA(C,S)-EMA(C,L)，DEA = EMA(DIF,M)，MACD = 2*(DIF-DEA)
                    {
                        // Ema seeds from the first close, so DIF has numbers from index 0, but
                        // they are still warming up.
                        double[] dif = Sub(Ema(c, p[0]), Ema(c, p[1]));
                        double[] dea = Ema(dif, p[2]);
                        double[] macd = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            macd[i] = 2 * (dif[i] - dea[i]);
                        }
                        // The early values are hidden by passing a first index to Output. With 12,
                        // 26 and 9, DIF is shown from index 25, and DEA and the MACD bar from
                        // index 25 + 9 - 1 = 33.
                        int nFirst = Math.Max(p[0], p[1]) - 1;
                        Output(0, dif, 1, nFirst, nBegin, nEnd);
                        Output(1, dea, 1, nFirst + p[2] - 1, nBegin, nEnd);
                        Output(2, macd, 1, nFirst + p[2] - 1, nBegin, nEnd);
                        break;
                    }
                case 1678:  // DMI
                    {
                        double[] tr = new double[n], dmp = new double[n], dmm = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            if (i == 0)
                            {
                                // Bar 0 has no previous close or high, so it is NaN. After the
                                // 14-bar sums, the first PDI and MDI therefore appear at index 14.
                                tr[i] = dmp[i] = dmm[i] = double.NaN;
                                continue;
                            }
                            tr[i] = Math.Max(Math.Max(h[i] - l[i], Math.Abs(h[i] - c[i - 1])), Math.Abs(l[i] - c[i - 1]));
                            double hd = h[i] - h[i - 1];
                            double ld = l[i - 1] - l[i];
                            // Only the larger of the up move and the down move counts, and only
                            // when it is positive. A high rising 3 while the low falls 5 gives +DM
                            // 0 and -DM 5.
                            dmp[i] = (hd > 0 && hd > ld) ? hd : 0;
                            dmm[i] = (ld > 0 && ld > hd) ? ld : 0;
                        }
                        tr = Sum(tr, p[0]);
                        dmp = Sum(dmp, p[0]);
                        dmm = Sum(dmm, p[0]);
                        double[] pdi = new double[n], mdi = new double[n], dx = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            pdi[i] = Div(dmp[i] * 100, tr[i]);
                            mdi[i] = Div(dmm[i] * 100, tr[i]);
                            // When PDI and MDI are both 0, Div returns 0 instead of dividing by
                            // zero.
                            dx[i] = Div(Math.Abs(mdi[i] - pdi[i]) * 100, mdi[i] + pdi[i]);
                        }
                        // With 14 and 6, ADX first appears at index 14 + 6 - 1 = 19. ADXR averages
                        // it with its value 6 bars earlier, so it first appears at index 25.
                        double[] adx = Ma(dx, p[1]);
                        double[] adxr = Ref(adx, p[1]);
                        for (int i = 0; i < n; i++)
                        {
                            adxr[i] = (adx[i] + adxr[i]) / 2;
                        }
                        Output(0, pdi, 1000, 0, nBegin, nEnd);
                        Output(1, mdi, 1000, 0, nBegin, nEnd);
                        Output(2, adx, 1000, 0, nBegin, nEnd);
                        Output(3, adxr, 1000, 0, nBegin, nEnd);
                        break;
                    }
                case 1679:  // DMA: DDD = MA(C,N1)-MA(C,N2)，AMA = MA(DDD,M)
                    {
                        // With 10 and 50, DDD appears from index 49 (the longer average) and AMA
                        // from index 49 + 10 - 1 = 58.
                        double[] ddd = Sub(Ma(c, p[0]), Ma(c, p[1]));
                        Output(0, ddd, 1, 0, nBegin, nEnd);
                        Output(1, Ma(ddd, p[2]), 1, 0, nBegin, nEnd);
                        break;
                    }
                case 1680:  // TRIX: TR = EMA(EMA(EMA(C,N),N),N)，TRIX = (TR-REF(TR,1))/REF(TR,1)*100
                    {
                        // Each Ema seeds from its first input, so the triple average has numbers
                        // on every bar. They are masked instead: with N 12, TRIX is shown from 3 *
                        // 11 + 1 = 34.
                        double[] tr = Ema(Ema(Ema(c, p[0]), p[0]), p[0]);
                        double[] trix = new double[n];
                        trix[0] = double.NaN;
                        for (int i = 1; i < n; i++)
                        {
                            trix[i] = Div((tr[i] - tr[i - 1]) * 100, tr[i - 1]);
                        }
                        int nFirst = 3 * (p[0] - 1) + 1;
                        Output(0, trix, 1000, nFirst, nBegin, nEnd);
                        // trix[0] is NaN, so its average is masked until index 34 + 9 - 1 = 42
                        // with the default parameters.
                        Output(1, Ma(trix, p[1]), 1000, nFirst + p[1] - 1, nBegin, nEnd);
                        break;
                    }
                case 1681:  // BRAR
                    {
                        double[] br1 = new double[n], br2 = new double[n], ar1 = new double[n], ar2 = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            br1[i] = Math.Max(0, h[i] - lc[i]);
                            br2[i] = Math.Max(0, lc[i] - l[i]);
                            if (i == 0)
                            {
                                // BR needs the previous close, so its first bar is NaN and BR
                                // appears from index 26. AR uses only the same bar's open and
                                // appears from index 25.
                                br1[i] = br2[i] = double.NaN;
                            }
                            ar1[i] = h[i] - o[i];
                            ar2[i] = o[i] - l[i];
                        }
                        // DivArray multiplies by 100 before dividing, and Output scales by another
                        // 100. A ratio of 1.5 is stored as 15000.
                        Output(0, DivArray(Sum(br1, p[0]), Sum(br2, p[0]), 100), 100, 0, nBegin, nEnd);
                        Output(1, DivArray(Sum(ar1, p[0]), Sum(ar2, p[0]), 100), 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1682:  // VR = (2*上涨量+平盘量)/(2*下跌量+平盘量)*100
                    {
                        double[] th = new double[n], tl = new double[n], tq = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            // Volume is split by comparing the close with the previous close. An
                            // exactly equal close goes to the flat total tq, which is added to
                            // both sides of the ratio.
                            th[i] = c[i] > lc[i] ? v[i] : 0;
                            tl[i] = c[i] < lc[i] ? v[i] : 0;
                            tq[i] = c[i] == lc[i] ? v[i] : 0;
                            if (i == 0)
                            {
                                th[i] = tl[i] = tq[i] = double.NaN;
                            }
                        }
                        th = Sum(th, p[0]);
                        tl = Sum(tl, p[0]);
                        tq = Sum(tq, p[0]);
                        double[] vr = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            // With 26-bar sums of 3000 up, 1000 down and 500 flat volume, VR is
                            // (6000 + 500) * 100 / (2000 + 500) = 260.
                            vr[i] = Div((2 * th[i] + tq[i]) * 100, 2 * tl[i] + tq[i]);
                        }
                        Output(0, vr, 100, 0, nBegin, nEnd);
                        Output(1, Ma(vr, p[1]), 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1683:  // OBV 累计：上涨加量，下跌减量
                    {
                        double[] obv = new double[n];
                        obv[0] = double.NaN;
                        double fSum = 0;
                        for (int i = 1; i < n; i++)
                        {
                            // The total starts at 0 on bar 1 and is never reset. Values therefore
                            // depend on where the loaded data starts, not only on the window.
                            fSum += c[i] > lc[i] ? v[i] : (c[i] < lc[i] ? -v[i] : 0);
                            obv[i] = fSum;
                        }
                        Output(0, obv, 1, 0, nBegin, nEnd);
                        Output(1, Ma(obv, p[0]), 1, 0, nBegin, nEnd);
                        break;
                    }
                case 1684:  // ASI 振动升降指标
                    {
                        double[] si = new double[n];
                        si[0] = double.NaN;
                        for (int i = 1; i < n; i++)
                        {
                            double aa = Math.Abs(h[i] - lc[i]);
                            double bb = Math.Abs(l[i] - lc[i]);
                            double cc = Math.Abs(h[i] - l[i - 1]);
                            double dd = Math.Abs(lc[i] - o[i - 1]);
                            double r;
                            // The reference range r uses the largest of aa, bb and cc. Ties fall
                            // to the last branch, which uses cc.
                            if (aa > bb && aa > cc)
                            {
                                r = aa + bb / 2 + dd / 4;
                            }
                            else if (bb > cc && bb > aa)
                            {
                                r = bb + aa / 2 + dd / 4;
                            }
                            else
                            {
                                r = cc + dd / 4;
                            }
                            double x = c[i] - lc[i] + (c[i] - o[i]) / 2 + lc[i] - o[i - 1];
                            // A zero r makes Div return 0. The resulting SI is then multiplied by
                            // the larger of aa and bb.
                            si[i] = Div(16 * x, r) * Math.Max(aa, bb);
                        }
                        // ASI here is a 26-bar rolling sum of SI, not a running total. It starts
                        // at index 26 because si[0] is NaN.
                        double[] asi = Sum(si, p[0]);
                        Output(0, asi, 1, 0, nBegin, nEnd);
                        Output(1, Ma(asi, p[1]), 1, 0, nBegin, nEnd);
                        break;
                    }
                case 1685:  // EMV 简易波动指标
                    {
                        double[] hl = Sub(h, l);
                        double[] mavol = Ma(v, p[0]);
                        double[] mahl = Ma(hl, p[0]);
                        double[] em = new double[n];
                        em[0] = double.NaN;
                        for (int i = 1; i < n; i++)
                        {
                            // The move of the bar's high plus low against the previous bar's high
                            // plus low, as a percentage of the current high plus low; a zero
                            // denominator gives 0.
                            double mid = Div(100 * (h[i] + l[i] - h[i - 1] - l[i - 1]), h[i] + l[i]);
                            // mavol and mahl are NaN until index 13 with N 14, so em is NaN there.
                            // EMV first appears at index 26 and MAEMV at index 34.
                            em[i] = mid * Div(mavol[i], v[i]) * Div(hl[i], mahl[i]);
                        }
                        double[] emv = Ma(em, p[0]);
                        Output(0, emv, 100, 0, nBegin, nEnd);
                        Output(1, Ma(emv, p[1]), 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1686:  // WVAD = SUM((C-O)/(H-L)*V,N)/10000
                    {
                        double[] w = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            // A bar with high equal to low contributes 0, because Div returns 0
                            // for a zero divisor.
                            w[i] = Div(c[i] - o[i], h[i] - l[i]) * v[i];
                        }
                        double[] wvad = Sum(w, p[0]);
                        for (int i = 0; i < n; i++)
                        {
                            // The 1/10000 factor is applied after the sum, and Output then scales
                            // by 100, so 1 000 000 of weighted volume is stored as 10000.
                            wvad[i] /= 10000;
                        }
                        Output(0, wvad, 100, 0, nBegin, nEnd);
                        Output(1, Ma(wvad, p[1]), 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1687:  // RSI = SMA(MAX(C-LC,0),N,1)/SMA(ABS(C-LC),N,1)*100
                    {
                        double[] up = new double[n], all = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            up[i] = Math.Max(c[i] - lc[i], 0);
                            all[i] = Math.Abs(c[i] - lc[i]);
                            if (i == 0)
                            {
                                // Bar 0 is NaN, so Sma seeds from bar 1.
                                up[i] = all[i] = double.NaN;
                            }
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            // SMA with weight 1 is used for both the gains and the absolute moves.
                            // Each RSI is masked for its first p[k] bars, so RSI1 is shown from
                            // index 6. A flat window gives 0 through DivArray.
                            Output(k, DivArray(Sma(up, p[k], 1), Sma(all, p[k], 1), 100), 100, p[k], nBegin, nEnd);
                        }
                        break;
                    }
                case 1688:  // WR = 100*(HHV(H,N)-C)/(HHV(H,N)-LLV(L,N))
                    for (int k = 0; k < 2; k++)
                    {
                        double[] hh = Hhv(h, p[k]);
                        double[] ll = Llv(l, p[k]);
                        double[] wr = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            // Each period has its own highest and lowest window. A window where
                            // the high equals the low gives 0. WR1 with 10 first appears at index
                            // 9.
                            wr[i] = Div(100 * (hh[i] - c[i]), hh[i] - ll[i]);
                        }
                        Output(k, wr, 100, 0, nBegin, nEnd);
                    }
                    break;
                case 1689:  // KDJ，K、D 初值取 50
                    {
                        double[] hh = Hhv(h, p[0]);
                        double[] ll = Llv(l, p[0]);
                        double[] kv = new double[n], dv = new double[n], jv = new double[n];
                        // K and D are carried across bars and start at 50. Bars before the first
                        // full high-low window are skipped and do not move them.
                        double fK = 50, fD = 50;
                        for (int i = 0; i < n; i++)
                        {
                            if (double.IsNaN(hh[i]))
                            {
                                kv[i] = dv[i] = jv[i] = double.NaN;
                                continue;
                            }
                            double rsv = Div((c[i] - ll[i]) * 100, hh[i] - ll[i]);
                            // With 9, 3 and 3, if the first RSV at index 8 is 80, then K = (80 +
                            // 2*50)/3 = 60, D = (60 + 2*50)/3 ≈ 53.33 and J = 3*60 - 2*53.33 ≈
                            // 73.33.
                            fK = (rsv + (p[1] - 1) * fK) / p[1];
                            fD = (fK + (p[2] - 1) * fD) / p[2];
                            kv[i] = fK;
                            dv[i] = fD;
                            jv[i] = 3 * fK - 2 * fD;
                        }
                        Output(0, kv, 100, 0, nBegin, nEnd);
                        Output(1, dv, 100, 0, nBegin, nEnd);
                        Output(2, jv, 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1690:  // CCI = (TYP-MA(TYP,N))/(0.015*AVEDEV(TYP,N))
                    {
                        double[] typ = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            typ[i] = (h[i] + l[i] + c[i]) / 3;
                        }
                        double[] ma = Ma(typ, p[0]);
                        double[] cci = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            cci[i] = double.NaN;
                            if (double.IsNaN(ma[i]))
                            {
                                continue;
                            }
                            double fDev = 0;
                            // The mean deviation is taken against the current bar's average, over
                            // the same N typical prices used by that average.
                            for (int j = i - p[0] + 1; j <= i; j++)
                            {
                                fDev += Math.Abs(typ[j] - ma[i]);
                            }
                            // A window of identical typical prices has zero deviation and gives 0
                            // instead of dividing by zero.
                            cci[i] = Div(typ[i] - ma[i], 0.015 * fDev / p[0]);
                        }
                        Output(0, cci, 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1691:  // ROC = 100*(C-REF(C,N))/REF(C,N)
                    {
                        // The close N bars back is NaN for the first N bars. ROC stays NaN there
                        // because Div passes NaN through, and a zero earlier close gives 0.
                        double[] rc = Ref(c, p[0]);
                        double[] roc = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            roc[i] = Div(100 * (c[i] - rc[i]), rc[i]);
                        }
                        Output(0, roc, 100, 0, nBegin, nEnd);
                        Output(1, Ma(roc, p[1]), 100, 0, nBegin, nEnd);
                        break;
                    }
                case 1692:  // BOLL = MA(C,M)，UB/LB = BOLL±P*STD(C,M)（样本标准差）
                    {
                        double[] boll = Ma(c, p[0]);
                        double[] ub = new double[n], lb = new double[n];
                        for (int i = 0; i < n; i++)
                        {
                            ub[i] = lb[i] = double.NaN;
                            // A period below 2 leaves the bands empty, because the sample variance
                            // divides by p[0] - 1.
                            if (double.IsNaN(boll[i]) || p[0] < 2)
                            {
                                continue;
                            }
                            double fVar = 0;
                            for (int j = i - p[0] + 1; j <= i; j++)
                            {
                                fVar += (c[j] - boll[i]) * (c[j] - boll[i]);
                            }
                            // Sample standard deviation over the same window as the middle line.
                            // With 20 and 2, the bands sit 2 such deviations above and below.
                            double fStd = Math.Sqrt(fVar / (p[0] - 1));
                            ub[i] = boll[i] + p[1] * fStd;
                            lb[i] = boll[i] - p[1] * fStd;
                        }
                        Output(0, boll, 1, 0, nBegin, nEnd);
                        Output(1, ub, 1, 0, nBegin, nEnd);
                        Output(2, lb, 1, 0, nBegin, nEnd);
                        break;
                    }
            }
        }

        /// <summary>
        /// 写入曲线：放大 nScale 倍四舍五入，nFirst 之前或数据不足处为 Int32.MaxValue
        /// </summary>
        private void Output(int nCurve, double[] pValues, int nScale, int nFirst, int nBegin, int nEnd)
        {
            // Bars outside [nBegin, nEnd) keep whatever the curve already held.
            int[] pCurve = m_ppCurveValue[nCurve];
            for (int i = nBegin; i < nEnd; i++)
            {
                double fValue = pValues[i] * nScale;
                // NaN survives the multiplication, so a missing value and an index before nFirst
                // both become the Int32.MaxValue marker.
                if (i < nFirst || double.IsNaN(fValue))
                {
                    pCurve[i] = Int32.MaxValue;
                }
                else
                {
                    fValue = Math.Round(fValue, MidpointRounding.AwayFromZero);
                    // Clamping to one inside the int range keeps a real value from equalling the
                    // Int32.MaxValue marker. For example, 12.345 with scale 100 is rounded to 1235
                    // (half away from zero).
                    pCurve[i] = (int)Math.Max(Int32.MinValue + 1, Math.Min(Int32.MaxValue - 1, fValue));
                }
            }
        }

        // 除数为 0 时结果为 0；NaN 原样传递
        private static double Div(double a, double b)
        {
            // The zero test is skipped when a is NaN, so a missing numerator stays missing instead
            // of turning into 0. A NaN divisor also yields NaN.
            if (b == 0 && !double.IsNaN(a))
            {
                return 0;
            }
            return a / b;
        }

        /// <summary>
        /// Multiplies each numerator by fTimes before dividing, and follows the zero and NaN rules
        /// of Div. It assumes b is at least as long as a.
        /// </summary>
        private static double[] DivArray(double[] a, double[] b, double fTimes)
        {
            double[] r = new double[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                r[i] = Div(a[i] * fTimes, b[i]);
            }
            return r;
        }

        /// <summary>
        /// Element by element, so a NaN on either side gives NaN at that bar.
        /// </summary>
        private static double[] Sub(double[] a, double[] b)
        {
            double[] r = new double[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                r[i] = a[i] - b[i];
            }
            return r;
        }

        // REF(X,N)：前 N 根无值
        private static double[] Ref(double[] x, int nN)
        {
            // Index i takes the value nN bars earlier. For example, REF with nN 1 on [10, 11, 12]
            // gives [NaN, 10, 11].
            double[] r = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                r[i] = i >= nN ? x[i - nN] : double.NaN;
            }
            return r;
        }

        // SUM(X,N)：窗口内有无值则无值
        private static double[] Sum(double[] x, int nN)
        {
            double[] r = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                r[i] = double.NaN;
                // The first nN - 1 bars are NaN, and a non-positive period makes the whole result
                // NaN. Any NaN inside a window makes that sum NaN too.
                if (nN <= 0 || i < nN - 1)
                {
                    continue;
                }
                double fSum = 0;
                for (int j = i - nN + 1; j <= i; j++)
                {
                    fSum += x[j];
                }
                r[i] = fSum;
            }
            return r;
        }

        private static double[] Ma(double[] x, int nN)
        {
            double[] r = Sum(x, nN);
            for (int i = 0; i < r.Length; i++)
            {
                // NaN divided by nN stays NaN, so the average is defined exactly where Sum is.
                r[i] /= nN;
            }
            return r;
        }

        private static double[] Hhv(double[] x, int nN)
        {
            return Extreme(x, nN, true);
        }

        private static double[] Llv(double[] x, int nN)
        {
            return Extreme(x, nN, false);
        }

        private static double[] Extreme(double[] x, int nN, bool bMax)
        {
            double[] r = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                r[i] = double.NaN;
                if (nN <= 0 || i < nN - 1)
                {
                    continue;
                }
                double fValue = x[i];
                // The loop starts from the current bar and scans the earlier nN - 1 bars. Math.Max
                // and Math.Min return NaN if either argument is NaN, so a window with a missing
                // value gives NaN.
                for (int j = i - nN + 1; j < i; j++)
                {
                    fValue = bMax ? Math.Max(fValue, x[j]) : Math.Min(fValue, x[j]);
                }
                r[i] = fValue;
            }
            return r;
        }

        // EMA(X,N) = (2*X+(N-1)*Y')/(N+1)，从第一个有值处起算
        private static double[] Ema(double[] x, int nN)
        {
            // EMA with N is SMA with N + 1 and weight 2, so the new value gets weight 2/(N + 1).
            // For N 12, that is 2/13.
            return Sma(x, nN + 1, 2);
        }

        // SMA(X,N,M) = (M*X+(N-M)*Y')/N，从第一个有值处起算
        private static double[] Sma(double[] x, int nN, int nM)
        {
            double[] r = new double[x.Length];
            double fPrev = double.NaN;
            for (int i = 0; i < x.Length; i++)
            {
                // A NaN input repeats the previous result, so gaps after the seed keep the last
                // value, and a leading run of NaN stays NaN.
                if (double.IsNaN(x[i]))
                {
                    r[i] = fPrev;
                    continue;
                }
                // The first non-NaN input becomes the seed unchanged. With N 6 and M 1, a seed of
                // 2 followed by input 8 gives (8 + 5*2)/6 = 3.
                fPrev = double.IsNaN(fPrev) ? x[i] : (nM * x[i] + (nN - nM) * fPrev) / nN;
                r[i] = fPrev;
            }
            return r;
        }
    }
}
