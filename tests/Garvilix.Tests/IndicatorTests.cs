/*
 * Checks CTechMasterObj indicator curves against values worked by hand from six daily bars, and
 * checks how CDrawPKLine lays bars across its width and scrolls. Calc builds an indicator by type
 * number, overwrites any given parameters, sizes the output with SetValueNumber and runs
 * CalculateValue over the first n bars. Each curve is an int array with one entry per bar. Most
 * assertions look only at the last bar of every curve.
 */
using System;
using System.Linq;
using ALNOVIK.Garvilix.Common.Draw;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using Windows.Foundation;
using Xunit;

namespace Garvilix.Tests
{
    /// <summary>
    /// CTechMasterObj 的指标计算（期望值按下面 6 根日线手算）和 CDrawPKLine 的 K 线排布
    /// </summary>
    public class IndicatorTests
    {
        /// <summary>
        /// Value a curve holds for a bar where the series is still too short to compute anything.
        /// </summary>
        private const int NoValue = int.MaxValue;

        // 开、高、低、收（放大 100 倍）、量
        private static readonly int[][] Bars =
        {
            new[] { 1000, 1200, 900, 1100, 10000 },
            new[] { 1100, 1300, 1000, 1200, 20000 },
            new[] { 1200, 1200, 900, 1000, 15000 },
            new[] { 1000, 1100, 800, 900, 10000 },
            new[] { 900, 1200, 900, 1200, 30000 },
            new[] { 1200, 1400, 1100, 1300, 20000 },
        };

        /// <summary>
        /// Prices keep the ×100 scale of Bars, so a close of 1100 stands for 11.00; volume is cast
        /// to uint for m_lTotal.
        /// </summary>
        private static StockCompDayData[] Days(int n)
        {
            return Bars.Take(n).Select(b => new StockCompDayData
            {
                m_lOpenPrice = b[0], m_lMaxPrice = b[1], m_lMinPrice = b[2], m_lClosePrice = b[3], m_lTotal = (uint)b[4]
            }).ToArray();
        }

        /// <summary>
        /// Parameters are copied in before sizing and calculating, so they take effect. A null
        /// array keeps the defaults, and only the first pParams.Length entries are overwritten.
        /// </summary>
        private static int[][] Calc(int nType, int[] pParams, int n = 6)
        {
            CTechMasterObj obj = new CTechMasterObj(nType);
            if (pParams != null)
            {
                Array.Copy(pParams, obj.m_pParamValue, pParams.Length);
            }
            obj.SetValueNumber(n);
            obj.CalculateValue(Days(n), 0, n);
            return obj.m_ppCurveValue;
        }

        private static int[] Last(int[][] pCurves)
        {
            // Takes the final element of each curve, giving one value per curve in curve order.
            return pCurves.Select(c => c[c.Length - 1]).ToArray();
        }

        /// <summary>
        /// Expected values are the hand results rounded to the nearest integer in each curve's
        /// scale, e.g. DMA's 116.67 becomes 117 and BOLL's lower band 1133.33 - 416.33 becomes 717.
        /// </summary>
        [Fact]
        public void MovingAverageFamily()
        {
            // K线均线取默认 5/10/20：MA5 第 5 根 (1100+1200+1000+900+1200)/5 = 1080，末根 (1200+1000+900+1200+1300)/5 = 1120；
            // 第 4 根及以前、MA10、MA20 无值
            int[][] kline = Calc(21, null);
            // Skip(3).Take(2) picks bars 4 and 5: bar 4 has only four closes so MA5 is empty,
            // while bar 5 has exactly five.
            Assert.Equal(new[] { NoValue, 1080 }, kline[0].Skip(3).Take(2));
            Assert.Equal(new[] { 1120, NoValue, NoValue }, Last(kline));
            // VOL(2,3)：(30000+20000)/2，(10000+30000+20000)/3
            Assert.Equal(new[] { 25000, 20000 }, Last(Calc(22, new[] { 2, 3 })));
            // DMA(2,3,2)：DDD = 1250-1133.33 = 116.67；前一根 1050-1033.33 = 16.67；AMA = 66.67
            Assert.Equal(new[] { 117, 67 }, Last(Calc(1679, new[] { 2, 3, 2 })));
            // BOLL(3,2)：均值 1133.33，样本标准差 sqrt(86666.67/2) = 208.17，上下轨 ±416.33
            Assert.Equal(new[] { 1133, 1550, 717 }, Last(Calc(1692, new[] { 3, 2 })));
            // ROC(2,2)：100*(1300-900)/900 = 44.44，前一根 20，MAROC 32.22（放大 100 倍）
            Assert.Equal(new[] { 4444, 3222 }, Last(Calc(1691, new[] { 2, 2 })));
        }

        /// <summary>
        /// MACD rounds 42.22 to 42, 30.39 to 30 and 23.66 to 24. TRIX and its average keep three
        /// decimals through a ×1000 scale, so 7.753 is stored as 7753.
        /// </summary>
        [Fact]
        public void ExponentialFamily()
        {
            // MACD(2,3,2)：EMA2 = 1100,1166.67,1055.56,951.85,1117.28,1239.09；EMA3 = 1100,1150,1075,987.5,1093.75,1196.88
            // DIF = 42.22；DEA = EMA(DIF,2) = 30.39；MACD = 2*(DIF-DEA) = 23.66
            Assert.Equal(new[] { 42, 30, 24 }, Last(Calc(1677, new[] { 2, 3, 2 })));
            // TRIX(2,2)：三重 EMA2 末两根 1061.59、1143.90 → (1143.90-1061.59)/1061.59*100 = 7.753；
            // 前一根 2.981，MATRIX = 5.367（放大 1000 倍）
            Assert.Equal(new[] { 7753, 5367 }, Last(Calc(1680, new[] { 2, 2 })));
        }

        /// <summary>
        /// These curves keep two decimals through a ×100 scale, so RSI 84.00 is 8400 and CCI 100 is
        /// 10000. WR(3) and WR(6) agree because the six-bar high 1400 and low 800 both fall within
        /// the last three bars.
        /// </summary>
        [Fact]
        public void OscillatorFamily()
        {
            // RSI(2,3,5)：涨跌 100,-200,-100,300,100 的 SMA(涨)/SMA(绝对值)
            // N=2：131.25/156.25 = 84.00；N=3：119.75/154.32 = 77.60；N=5：108.96/142.24 = 76.60
            Assert.Equal(new[] { 8400, 7760, 7660 }, Last(Calc(1687, new[] { 2, 3, 5 })));
            // WR(3,6)：100*(1400-1300)/(1400-800) = 16.67
            Assert.Equal(new[] { 1667, 1667 }, Last(Calc(1688, new[] { 3, 6 })));
            // KDJ(3,3,3)，K、D 初值 50：RSV = 25,20,100,83.33 → K = 65.31，D = 53.37，J = 89.18
            Assert.Equal(new[] { 6531, 5337, 8918 }, Last(Calc(1689, new[] { 3, 3, 3 })));
            // CCI(3)：TYP = 933.33,1100,1266.67，均值 1100，平均绝对偏差 111.11 → 166.67/(0.015*111.11) = 100
            Assert.Equal(new[] { 10000 }, Last(Calc(1690, new[] { 3 })));
        }

        /// <summary>
        /// DMI keeps three decimals (33.333 is 33333), while ASI rounds to whole numbers (-751.81
        /// is -752). ADXR stays empty because six bars are too few for its look-back.
        /// </summary>
        [Fact]
        public void DirectionAndVolumeFamily()
        {
            // DMI(3,2)：末 3 根 TR = 300,300,300，+DM = 0,100,200，-DM = 100,0,0 → PDI 33.333，MDI 11.111；
            // DX = 33.33、50 → ADX 41.667（放大 1000 倍）；ADXR 需 REF(ADX,2)，数据不够
            Assert.Equal(new[] { 33333, 11111, 41667, NoValue }, Last(Calc(1678, new[] { 3, 2 })));
            // BRAR(3)：BR = (200+200)/(100+100)*100，AR = (100+300+200)/(200+0+100)*100
            Assert.Equal(new[] { 20000, 20000 }, Last(Calc(1681, new[] { 3 })));
            // VR(3,2)：末 3 根 下跌 10000，上涨 30000、20000 → 2*50000/(2*10000) = 500；前一根 120 → MAVR 310
            Assert.Equal(new[] { 50000, 31000 }, Last(Calc(1682, new[] { 3, 2 })));
            // OBV：+20000-15000-10000+30000+20000 = 45000；MAOBV(2) = (25000+45000)/2
            Assert.Equal(new[] { 45000, 35000 }, Last(Calc(1683, new[] { 2 })));
            // ASI(3,2)：SI = -2953.85,-4480,3952.94,2504.35 → ASI = 1977.29；前一根 -3480.91 → ASIT = -751.81
            Assert.Equal(new[] { 1977, -752 }, Last(Calc(1684, new[] { 3, 2 })));
            // EMV(2,2)：MID*MA(V,2)/V*(H-L)/MA(H-L,2) 末两根 6.35、20.00 → EMV 13.17；前一根 -3.40 → MAEMV 4.89
            Assert.Equal(new[] { 1317, 489 }, Last(Calc(1685, new[] { 2, 2 })));
            // WVAD(3,2)：((-1/3)*10000 + 1*30000 + (1/3)*20000)/10000 = 3.33；前一根 1.67 → MAWVAD 2.50
            Assert.Equal(new[] { 333, 250 }, Last(Calc(1686, new[] { 3, 2 })));
        }

        [Fact]
        public void SeriesShorterThanPeriodHasNoValue()
        {
            // Every indicator type tested above is run with default parameters on only four bars.
            int[] pTypes = { 21, 22, 1677, 1678, 1679, 1680, 1681, 1682, 1683, 1684, 1685, 1686, 1687, 1688, 1689, 1690, 1691, 1692 };
            foreach (int nType in pTypes)
            {
                int[][] pCurves = Calc(nType, null, 4);
                for (int i = 0; i < pCurves.Length; i++)
                {
                    // 只有 OBV 本身从第二根起有值（只需前一根收盘）
                    int[] pExpected = nType == 1683 && i == 0 ? new[] { NoValue, 20000, 5000, -5000 } : new[] { NoValue, NoValue, NoValue, NoValue };
                    Assert.Equal(pExpected, pCurves[i]);
                }
            }
        }

        [Fact]
        public void KLineLayoutMapsPositionsAndScrollsWithCursor()
        {
            // 左边距 60、标题 30：绘图区 x 60..260；K 线宽 9 → 一屏 22 根
            CDrawPKLine pk = new CDrawPKLine(new Rect(0, 0, 260, 230), null);
            // Constructor and SetSize get the same 260 by 230 rectangle. The tech type is set
            // before OnUpdate loads the six bars.
            pk.SetSize(new Rect(0, 0, 260, 230));
            pk.SetTechType(22);
            pk.OnUpdate(Days(6), 0, 6);
            // (260 - 60) / 9 is about 22.2, so 22 whole cells fit; bar 0's centre is 60 + 9 / 2 =
            // 64.5.
            Assert.Equal(22, pk.GetHoriCellNum());
            Assert.Equal(64.5, pk.GetDataPos(0));
            // A point 1 pixel into the third cell (60 + 18 + 1) maps to index 2, a point left of
            // the plot area gives -1, and x = 250 lies past the six loaded bars and is expected to
            // give the last index, 5.
            Assert.Equal(2, pk.GetHoriPos(new Point(60 + 9 * 2 + 1, 100)));
            Assert.Equal(-1, pk.GetHoriPos(new Point(59, 100)));
            Assert.Equal(5, pk.GetHoriPos(new Point(250, 100)));

            // 加宽到 50：一屏 4 根，保持最后一根在右边
            Assert.Equal(50f, pk.SetHoriCellWidth(50));
            Assert.Equal(2, pk.GetFirstPoint());
            Assert.Equal(6, pk.GetLastPoint());
            // 光标移到屏幕左边之外时显示区跟着平移
            pk.SetCurrentPoint(0);
            // After moving the cursor to 0 the view runs from 0 to 4, still four bars.
            Assert.Equal(0, pk.GetFirstPoint());
            Assert.Equal(4, pk.GetLastPoint());
        }
    }
}
