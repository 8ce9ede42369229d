/*
 * Caches one instrument's intraday trend series and its daily bars, decoded from answer packets,
 * and manages how much room the series lists have. Each Deal method decodes a packet with its Ans
 * type's ReadData and records the stock with SetCurrentStock. It then appends price, volume,
 * average and ratio values, one per point, to parallel lists. Several Deal methods first call
 * CheckValidAndRenew, which goes through IsValidFenshiRang, GetMarketDataLen and ChangeFenShiRang
 * and may rebuild the lists. Each loop reads back index i of a list right after appending to it,
 * so the lists must be empty on entry. The constructor and the Init path of ChangeFenShiRang
 * create them empty.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    public class SelberelTSCashe
    {
        /// <summary>
        /// Default and minimum number of intraday points. IsValidFenshiRang, GetMarketDataLen and
        /// the Init path of ChangeFenShiRang all fall back to this value.
        /// </summary>
        public const short DSW_BASE_STOCK_FENSHI_RANG = 241;
        /// <summary>
        /// Step that Reset and Renew use to round up a larger range. With a current range of 241
        /// and a request of 300, the difference of 59 rounds up to one step, which gives 301.
        /// </summary>
        public const short DSW_BASE_STOCK_FENSHI_STEP = 60;

        /// <summary>
        /// 数据区间变化类型
        /// </summary>
        public const short FenShiRang_None = -1;
        /// <summary>
        /// These are the nSetFlag values for ChangeFenShiRang. FenShiRang_None (-1) is also passed
        /// to IsValidFenshiRang, where it means "compare against DSW_BASE_STOCK_FENSHI_RANG".
        /// </summary>
        public const short FenShiRang_Init = 0;
        /// <summary>
        /// Clear recreates the lists empty and returns 0. It returns -1 instead when the current
        /// range is zero or smaller than m_nValueNum.
        /// </summary>
        public const short FenShiRang_Clear = 1;
        /// <summary>
        /// Delete sets every list to null and the range to 0. Appending fails until Init or another
        /// path assigns new lists.
        /// </summary>
        public const short FenShiRang_Delete = 2;
        /// <summary>
        /// Reset and Renew both fall back to Init when the current range is under 241 or the
        /// requested size is negative. They differ only in how they treat a range that is already
        /// large enough or one that must grow.
        /// </summary>
        public const short FenShiRang_Reset = 3;
        public const short FenShiRang_Renew = 4;


        //--------------------------------------------
        // 其它数据 从 RT_TRENDRESULT 解析得来
        public StockUserInfo stock;
        /// <summary>
        /// Replaced by each trend Deal method. DealData(AnsCashe, int) takes its m_lPreClose as the
        /// previous close when it is positive.
        /// </summary>
        public StockOtherData m_pOtherData;
        // Snap.h中定义的界面显示数据
        public ShareRealTimeData m_pShareNowData;

        // 从 RT_TRENDRESULT 得来
        private int m_nValueNum;
        /// <summary>
        /// One price per point. A missing or implausible price is replaced by the previous point's
        /// price, or by the previous close for the first point, so the series has no gaps.
        /// </summary>
        public IList<double> m_pPriceValues;
        /// <summary>
        /// Volume per point, found by differencing cumulative totals. For market type 8192 the
        /// packet's value is taken as is.
        /// </summary>
        public IList<long> m_pChengJiaoValues;
        /// <summary>
        /// Average price per point. In DealLEADData this list instead holds a line derived from
        /// each point's lead value.
        /// </summary>
        public IList<double> m_pAvePriceValues;
        /// <summary>
        /// Ratio of volume to the 5-day volume in DealData(AnsCashe, int). In DealLEADData it holds
        /// rise count minus fall count.
        /// </summary>
        public IList<double> m_pLiangBiValues;

        /// <summary>
        /// Kept parallel to the lists above: every ChangeFenShiRang path recreates, nulls or
        /// zero-fills these together with the price list.
        /// </summary>
        public IList<double> m_pBuyValues;
        public IList<double> m_pSellValues;

        public IList<double> m_pADLValues; //分笔用
        public IList<double> m_pDuoKongValues; //分笔用

        public IList<UInt64> m_pRealInfoFlag; //发出广播，通知走势图更新

        /// <summary>
        /// Set from the packet's index data by DealLEADData and DealMAJORINDEXData.
        /// </summary>
        public IndexNowData m_ABprice; // A-B二线股的除权后价格


        //----------------------------------------------------
        // 从其它包或者文件本地取得
        public StockCompDayData[] m_pData;

        /// <summary>
        /// Replaced as a whole by DealTickData. It is left unchanged when the tick packet fails to
        /// decode or holds no ticks.
        /// </summary>
        public StockTick[] m_ayStockTickData;

        /// <summary>
        /// Capacity of the series in points. Delete sets it to 0, and IsValidFenshiRang compares
        /// requested lengths against it.
        /// </summary>
        public int m_nCurFenShiRang;
        /// <summary>
        /// Set by CheckValidAndRenew to the market's data length just before it resets to that
        /// length.
        /// </summary>
        public int m_nUsedRang;
        /// <summary>
        /// Running sum of price × volume over the points handled so far. Dividing it by m_lTotalVol
        /// gives the average line.
        /// </summary>
        public double m_lTotalPrice;
        /// <summary>
        /// Inside the loops this holds the latest cumulative volume, or the running sum for market
        /// type 8192. DealLEADData and DealMAJORINDEXData overwrite it with the index total at the
        /// end.
        /// </summary>
        public double m_lTotalVol;


		//----------------------------------------------------
        // 与网络包通讯， 里面有包头
        public DataHead m_pHead;

        /// <summary>
        /// Starts with empty lists, so the two-cache DealData can append without an Init.
        /// m_nCurFenShiRang starts at 0, so the first CheckValidAndRenew call with a positive
        /// length takes the rebuild path.
        /// </summary>
        public SelberelTSCashe()
        {
            m_pPriceValues = new List<double>();
            m_pChengJiaoValues = new List<long>();
            m_pAvePriceValues = new List<double>();
            m_pLiangBiValues = new List<double>();

            m_pBuyValues = new List<double>();
            m_pSellValues = new List<double>();
            m_pADLValues = new List<double>(); //分笔用
            m_pDuoKongValues = new List<double>(); //分笔用

            m_pRealInfoFlag = new List<UInt64>();
        }

        /// <summary>
        /// Builds the price and average series from two packets, one holding prices and one holding
        /// cumulative volumes. It returns false when either packet fails to decode or has no
        /// history.
        /// </summary>
        public bool DealData(AnsCashe pTsPrice, AnsCashe pTsVolume, int nBeginPos)
        {
            DataHead pHead = pTsPrice.head;

            GarvilixLog.Write("OnDealWithData RT_TRENDSimple_price", TraceLevel.Off);

            int nPos = nBeginPos;

            AnsTrendDataSimple anstrend = new AnsTrendDataSimple();

            StockUserInfo pStockInfo = new StockUserInfo();

            // The stock code comes from the header's private key, and its code type selects how
            // both packets are decoded.
            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;

            ushort codetype = (ushort)ushort.MaxValue;
            if (pStockInfo != null)
            {
                codetype = pStockInfo.m_ciStockCode.m_cCodeType;
            }

            // Both packets are decoded from the same nBeginPos, each from its own buffer.
            nPos = AnsTrendDataSimple.ReadDataEx(anstrend, pTsPrice.Buffer, nBeginPos, codetype);

            if (nPos < 0)
            {
                return false;
            }

            m_nValueNum = anstrend.m_nHisLen;
            m_pOtherData = anstrend.m_othData;
            m_pShareNowData = anstrend.m_ShareRealTimeData;

            // The previous close is set before SetCurrentStock so that stock.m_lPrevClose, used as
            // the fallback average further down, is this packet's value.
            pStockInfo.SetPreClose(anstrend);

            SetCurrentStock(pStockInfo);
            //☆☆☆☆☆☆
            // 走势图数据
            IList<uint> hisdatas = anstrend.m_pHisDatas;
            if (hisdatas == null)
            {
                return false;
            }
            // A zero price carries the previous point forward. For example, [1000, 0, 1010] with a
            // previous close of 990 becomes [1000, 1000, 1010], and a leading 0 becomes 990.
            for (int i = 0; i < m_nValueNum; i++)
            {
                double lValue = hisdatas[i];
                if (lValue == 0)
                {
                    if (i == 0)
                    {
                        lValue = pStockInfo.m_lPrevClose;
                    }
                    else
                    {
                        lValue = m_pPriceValues[i - 1];
                    }
                }
                m_pPriceValues.Add(lValue);
            }

            //☆☆☆☆☆☆
            // 成交量数据
            AnsTrendDataSimple anstrend1 = new AnsTrendDataSimple();

            ushort codetype1 = codetype;

            int nPos1 = nBeginPos;

            nPos1 = AnsTrendDataSimple.ReadDataEx(anstrend1, pTsVolume.Buffer, nPos1, codetype1);

            if (nPos1 < 0)
            {
                return false;
            }

            // m_nValueNum now comes from the volume packet. The loop indexes m_pPriceValues[i], so
            // this packet must not be longer than the price packet.
            m_nValueNum = anstrend1.m_nHisLen;
            double lTepPrice = 0;
            UInt64 lTepVol = 0;

            IList<uint> hisdatas1 = anstrend1.m_pHisDatas;
            if (hisdatas1 == null)
            {
                return false;
            }
            // Converts cumulative volumes to per-point volumes. For example, [100, 250, 0, 400]
            // gives [100, 150, 0, 150]: the zero point adds 0, and lTepVol stays at 250.
            for (int i = 0; i < m_nValueNum; i++)
            {
                double avePrice = 0;
                UInt64 lVol;
                UInt64 lValue = hisdatas1[i];

                if (lValue != 0)
                {
                    lVol = lValue - lTepVol;
                    lTepVol = lValue;
                    m_pChengJiaoValues.Add((long)lVol);
                }
                else
                {
                    m_pChengJiaoValues.Add((long)lValue);
                }
                lTepPrice += (double)(m_pPriceValues[i] * m_pChengJiaoValues[i]);


                // The average is the price-volume sum over the cumulative volume, plus 0.5. For
                // example, prices 1000 and 1010 with volumes 100 and 150 give (100000 + 151500) /
                // 250 + 0.5 = 1006.5. Before any volume the previous close is used.
                if (lTepVol != 0)
                    avePrice = lTepPrice / lTepVol +0.5;
                else
                    avePrice = stock.m_lPrevClose;
                m_pAvePriceValues.Add(avePrice);
            }


            return true;
        }

        /// <summary>
        /// Decodes one full trend packet into the price, volume, average and ratio series. It
        /// returns without appending anything if decoding fails or CheckValidAndRenew refuses the
        /// length.
        /// </summary>
        public void DealData(AnsCashe pTrend, int nBeginPos)
        {
            //成交量的数据是先低1位存放的，所以这里解析的时候要把低1位过滤掉

            DataHead pHead = pTrend.head;

            AnsTrendData anstrend = new AnsTrendData();

            StockUserInfo pStockInfo = new StockUserInfo();

            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;



            ushort codetype = (ushort)ushort.MaxValue;

            // The code type is converted with MakeMarket before decoding. The same value then
            // chooses the market-specific branches further down.
            codetype = (ushort)CZZHsStruct.MakeMarket(pTrend.head.m_nPrivateKey.m_cCodeType);

            nBeginPos = AnsTrendData.ReadData(anstrend, pTrend.Buffer, nBeginPos, codetype);

            if (nBeginPos < 0)
            {
                return;
            }

            pStockInfo.SetPreClose(anstrend);

            // Must come before CheckValidAndRenew, which reads the code type of stock to find the
            // market's data length.
            SetCurrentStock(pStockInfo);

            int nValueNum = anstrend.m_nHisLen;

            m_nValueNum = anstrend.m_nHisLen;
            m_pOtherData = anstrend.m_othData;
            m_pShareNowData = anstrend.m_ShareRealTimeData;

            // Runs after m_nValueNum is set, because the Clear step inside Init compares the range
            // with it. When it refuses, m_pOtherData and m_pShareNowData are already updated, but
            // no points are appended.
            if (!CheckValidAndRenew(anstrend.m_nHisLen))
            {
                return;
            }

            // Publishes the last point index on the shared CZZSystem instance.
            CZZSystem.Instance.m_nHisLen = anstrend.m_nHisLen - 1;


            m_pOtherData = anstrend.m_othData;
            m_pShareNowData = anstrend.m_ShareRealTimeData;

            bool bStockFuture = false;

            //港股收市盘时该值为偶数
            int nStockCloseValue = 1;

            // The previous close is chosen in this order: the packet's other-data value if
            // positive, else the value from SetPreClose, else the open price. Market types 16384
            // and 20480 then always take the previous settlement price.
            if (m_pOtherData.m_lPreClose > 0)
            {
                stock.m_lPrevClose = m_pOtherData.m_lPreClose;
            }

            if (stock.m_lPrevClose == 0)
            {
                //为了兼容没有m_nPreClose 的情况
                stock.m_lPrevClose = anstrend.m_ShareRealTimeData.Getm_lOpen();
            }

            //時間序列都碼類型
            uint dwRealMarketType = codetype;


            //期权结算价替换 昨收价
            if (dwRealMarketType == 16384 || dwRealMarketType == 20480)
            {
                stock.m_lPrevClose = m_pShareNowData.m_qhData.m_lPreJieSuanPrice;
            }
            else if (dwRealMarketType == 8192)
            {
                bStockFuture = true;
            }


            // Resets the running sums so that each call starts its totals from zero.
            m_lTotalPrice = 0;
            m_lTotalVol = 0;

            for (int i = 0; i < nValueNum; i++)
            {
                // For market type 8192 each nonzero value is already a per-point volume and is
                // summed. All other types carry cumulative totals, which are differenced.
                if (bStockFuture)
                {
                    if (anstrend.m_pHisData[i].m_lTotal != 0)
                    {
                        //港股每笔成交量  原值
                        m_pChengJiaoValues.Add((long)(anstrend.m_pHisData[i].m_lTotal));
                        m_lTotalVol += (double)anstrend.m_pHisData[i].m_lTotal;
                    }
                    else
                    {
                        m_pChengJiaoValues.Add(0);
                    }
                }
                else
                {
                    if (anstrend.m_pHisData[i].m_lTotal != 0)
                    {
                        //成交量
                        m_pChengJiaoValues.Add((long)(anstrend.m_pHisData[i].m_lTotal - m_lTotalVol));
                        m_lTotalVol = (double)(anstrend.m_pHisData[i].m_lTotal);
                    }
                    else
                    {
                        m_pChengJiaoValues.Add(0);
                    }
                }

                //经常有异常点。进来之前就过滤  

                if (m_pChengJiaoValues[i] == 0 && anstrend.m_pHisData[i].m_lNewPrice == 0)
                {
                    // A point with zero volume and zero price falls back to the previous point, or
                    // to the previous close for the first point.
                    if (i == 0)
                    {
                        m_pPriceValues.Add((double)stock.m_lPrevClose);
                    }
                    else
                    {
                        m_pPriceValues.Add(m_pPriceValues[i - 1]);
                    }
                }
                else if ((double)(anstrend.m_pHisData[i].m_lNewPrice) / (double)stock.m_lPrevClose < 0.001)
                {
                    // A price under 0.1% of the previous close is treated as bad. For example, a
                    // previous close of 10000 and a price of 5 gives 0.0005, so the previous value
                    // is used.
                    if (i == 0)
                    {
                        m_pPriceValues.Add((double)stock.m_lPrevClose);
                    }
                    else
                    {
                        m_pPriceValues.Add(m_pPriceValues[i - 1]);
                    }
                }
                else
                {
                    m_pPriceValues.Add((double)anstrend.m_pHisData[i].m_lNewPrice);
                }

                m_lTotalPrice += (double)(m_pPriceValues[i] * m_pChengJiaoValues[i]);

                // For market type 20480 the average line simply repeats the price once any volume
                // has been seen.
                if (dwRealMarketType == 20480)
                {
                    if (m_lTotalVol != 0)
                    {
                        m_pAvePriceValues.Add(m_pPriceValues[i]);
                    }
                    else
                    {
                        m_pAvePriceValues.Add(stock.m_lPrevClose);
                    }
                }
                else
                {
                    //均价图
                    if (m_lTotalVol != 0)
                    {
                        m_pAvePriceValues.Add((m_lTotalPrice / m_lTotalVol));
                    }
                    else
                    {
                        m_pAvePriceValues.Add((double)stock.m_lPrevClose);
                    }
                }


                // Ratio = cumulative volume × (nValueNum − 1) / (5-day volume × (i + 1)). For
                // example, with 241 points, i = 119, a cumulative volume of 6000 and a 5-day
                // volume of 30000, this is 6000 × 240 / (30000 × 120) = 0.4.
                if (stock.m_l5DayVol != 0)
                {
                    //量比图
                    // 量比=现成交总手／[５日成交总手×(４８×今日已开市时间(分)／５７６０分)]
                    m_pLiangBiValues.Add(((double)(m_lTotalVol))*nStockCloseValue*(nValueNum - 1) / ((double)stock.m_l5DayVol * (double)(i + 1)));
                }
                else
                {
                    // Zero when there is no 5-day volume, which avoids a division by zero.
                    m_pLiangBiValues.Add(0);
                }
            }

        }

        /// <summary>
        /// Decodes a lead-indicator packet. Prices and volumes follow the same rules as DealData,
        /// but the average list gets the lead line and the ratio list gets rise minus fall.
        /// </summary>
        public void DealLEADData(AnsCashe pTrend, int nBeginPos)
        {
            DataHead pHead = pTrend.head;

            AnsLeadData anstrend = new AnsLeadData();

            StockUserInfo pStockInfo = new StockUserInfo();

            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;

            nBeginPos = AnsLeadData.ReadData(anstrend, pTrend.Buffer, nBeginPos);

            if (nBeginPos < 0)
            {
                return;
            }

            m_ABprice = anstrend.m_indData; //!  _ABDYNAPRICE


            // The previous close comes from the index data, falling back to the open when it is
            // zero. Only this local StockUserInfo holds it.
            pStockInfo.m_lPrevClose = anstrend.m_indData.m_lPreClose;

            if (pStockInfo.m_lPrevClose == 0)
            {
                //为了兼容没有m_nPreClose 的情况
                pStockInfo.m_lPrevClose = anstrend.m_indData.m_lOpen;
            }

            SetCurrentStock(pStockInfo);

            int nValueNum = anstrend.m_nHisLen;

            m_nValueNum = anstrend.m_nHisLen;

            // Uses the stock set just above to find the market length, so SetCurrentStock must
            // stay before this call.
            if (!CheckValidAndRenew(anstrend.m_nHisLen))
            {
                return;
            }

            m_nValueNum = (anstrend.m_nHisLen);


            m_lTotalVol = 0;

            for (int i = 0; i < nValueNum; i++)
            {
                if (anstrend.m_pHisData[i].m_lTotal != 0)
                {
                    //成交量
                    m_pChengJiaoValues.Add((long)(anstrend.m_pHisData[i].m_lTotal - m_lTotalVol));
                    m_lTotalVol = (double)(anstrend.m_pHisData[i].m_lTotal);
                }
                else
                {
                    m_pChengJiaoValues.Add(0);
                }

                //经常有异常点。进来之前就过滤  

                if (m_pChengJiaoValues[i] == 0 && anstrend.m_pHisData[i].m_lNewPrice == 0)
                {
                    if (i == 0)
                    {
                        m_pPriceValues.Add((double)pStockInfo.m_lPrevClose);
                    }
                    else
                    {
                        m_pPriceValues.Add(m_pPriceValues[i - 1]);
                    }
                }
                else
                {
                    m_pPriceValues.Add((double)anstrend.m_pHisData[i].m_lNewPrice);
                }

                // A zero lead copies the previous point's value into the decoded array itself, so
                // a run of zeros carries the last nonzero lead forward.
                if (anstrend.m_pHisData[i].m_nLead == 0 && i > 0)
                {
                    anstrend.m_pHisData[i].m_nLead = anstrend.m_pHisData[i - 1].m_nLead;
                }

                // The lead is read in units of 1/10000 of the previous close. For example, a lead
                // of 150 with a previous close of 1000 gives 1015.
                m_pAvePriceValues.Add(((double)(anstrend.m_pHisData[i].m_nLead + 10000) * (double)(pStockInfo.m_lPrevClose) / 10000));

                m_pLiangBiValues.Add((anstrend.m_pHisData[i].m_nRiseTrend - anstrend.m_pHisData[i].m_nFallTrend));


            }

            // After the loop m_lTotalVol is replaced by the packet's own total rather than the
            // last cumulative point.
            m_lTotalVol = anstrend.m_indData.m_lTotal;
        }

        /// <summary>
        /// Decodes a major-index trend packet whose points come as pairs in m_pRet. Only the price
        /// and volume series are filled.
        /// </summary>
        public void DealMAJORINDEXData(AnsCashe pTrend, int nBeginPos)
        {
            DataHead pHead = pTrend.head;

            AnsMajorIndexTrend anstrend = new AnsMajorIndexTrend();

            StockUserInfo pStockInfo = new StockUserInfo();

            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;

            nBeginPos = AnsMajorIndexTrend.ReadData(anstrend, pTrend.Buffer, nBeginPos);

            if (nBeginPos < 0)
            {
                return;
            }

            m_ABprice = anstrend.m_indData; //!  _ABDYNAPRICE

            pStockInfo.m_lPrevClose = anstrend.m_indData.m_lPreClose;

            if (pStockInfo.m_lPrevClose == 0)
            {
                //为了兼容没有m_nPreClose 的情况
                pStockInfo.m_lPrevClose = anstrend.m_indData.m_lOpen;
            }

            SetCurrentStock(pStockInfo);

            //走势图数据
            m_nValueNum = anstrend.m_nHisLen;

            if (!CheckValidAndRenew(anstrend.m_nHisLen))
            {
                return;
            }

            m_nValueNum = (anstrend.m_nHisLen);


            m_lTotalVol = 0;

            for (int i = 0; i < m_nValueNum; i++)
            {

                // Even slots hold the price and odd slots the cumulative volume. For example,
                // [1000, 50, 1002, 80] gives prices 1000 and 1002 and volumes 50 and 30.
                if (anstrend.m_pRet[i*2+1] != 0)
                {
                    //成交量
                    m_pChengJiaoValues.Add((long)(anstrend.m_pRet[i * 2 + 1] - m_lTotalVol));
                    m_lTotalVol = anstrend.m_pRet[i * 2 + 1]; 
                }
                else
                {
                    m_pChengJiaoValues.Add(0);
                }

                //经常有异常点。进来之前就过滤  

                if (m_pChengJiaoValues[i] == 0 && anstrend.m_pRet[i * 2] == 0)
                {
                    if (i == 0)
                    {
                        m_pPriceValues.Add((double)pStockInfo.m_lPrevClose);
                    }
                    else
                    {
                        m_pPriceValues.Add(m_pPriceValues[i - 1]);
                    }
                }
                else
                {
                    m_pPriceValues.Add((double)anstrend.m_pRet[i * 2]);
                }
            }

            // As in DealLEADData, the final total comes from the index data.
            m_lTotalVol = anstrend.m_indData.m_lTotal;
        }


        //--------------------------------------------------
        // 注： pHead,nSize,nBeginPos 都是 ByRef 类型
        //--------------------------------------------------
        public bool DealData(byte[] pData, DataHead pHead, short nSize, int nBeginPos)
        {
            if (nSize == 0 || pData == null)
            {
                return false;
            }

            // The header is stored before any record is decoded.
            m_pHead = pHead;

            //现接收数据是 降序的
            m_pData = new StockCompDayData[nSize];

            //走势图数据
            int pos = 0;
            int nNewPos = nBeginPos;
            int nValueNum = nSize;
            // Upper bound on the merged length, used to size newdata.
            int newdatanum = m_nValueNum + nValueNum;

            if (newdatanum <= 0)
            {
                return false;
            }

            StockCompDayData[] packdata;
            StockCompDayData[] cachedata;
            StockCompDayData[] newdata;


            packdata = new StockCompDayData[nSize];
            cachedata = new StockCompDayData[m_nValueNum];

            Array.Copy(m_pData, 0, cachedata, 0, m_nValueNum);

            newdata = new StockCompDayData[newdatanum];

            int realpacknum = 0;

            int i;
            int j;

            // All packet records are decoded before merging. Any read failure stops the method
            // with false.
            for (j = 0; j < nSize; j++)
            {
                packdata[j] = new StockCompDayData();
                nNewPos = StockCompDayData.ReadData(packdata[j], pData, nNewPos);

                if (nNewPos < 0)
                {
                    return false;
                }
            }

            realpacknum = 0;

            // Walks the cache once, placing the smaller date first. For example, cache dates [1,
            // 3, 5] and packet dates [2, 3, 6] merge to [1, 2, 3, 5, 6], where the packet's record
            // for date 3 replaces the cached one.
            for (i = 0; i <= m_nValueNum; i++)
            {
                // Once every packet record is placed, the remaining cached records are copied in
                // order.
                if (realpacknum >= nSize && i < m_nValueNum)
                {
                    newdata[pos] = cachedata[i];
                    pos++;
                }
                else if (realpacknum < nSize)
                {
                    for (; realpacknum < nSize; realpacknum++)
                    {
                        // Records that YlsIsNotDayData rejects are skipped, take no slot, and so
                        // make pos smaller than newdatanum.
                        if (!YlsIsNotDayData(packdata[realpacknum]))
                        {
                            if (i >= m_nValueNum)
                            {
                                newdata[pos] = packdata[realpacknum];
                                pos++;
                            }
                            else if (packdata[realpacknum].m_lDate < cachedata[i].m_lDate)
                            {
                                newdata[pos] = packdata[realpacknum];
                                pos++;
                            }
                            else if (packdata[realpacknum].m_lDate == cachedata[i].m_lDate)
                            {
                                //overlap
                                newdata[pos] = packdata[realpacknum];
                                pos++;
                                // An equal date consumes the cached record as well, so i moves
                                // past it.
                                i++;
                            }
                            else
                            {
                                // A later packet date emits the cached record and breaks without
                                // advancing realpacknum. The same packet record is then compared
                                // with the next cached record.
                                newdata[pos] = cachedata[i];
                                pos++;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            // m_pData is trimmed to the exact merged count. m_nValueNum changes only when at least
            // one record was placed.
            if (pos > 0)
            {
                if (m_pData != null)
                {
                    m_pData = null;
                }

                m_pData = new StockCompDayData[pos];

                Array.Copy(newdata, 0, m_pData, 0, pos);

                m_nValueNum = pos;
            }
            newdata = null;

            return true;
        }

        //RT_TICKRESULT_TOTAL
        public void DealTickData(AnsCashe pTrend, int nBeginPos)
        {
            DataHead pHead = pTrend.head;

            AnsStockTick anstrend = new AnsStockTick();

            StockUserInfo pStockInfo = new StockUserInfo();

            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;

            if (pStockInfo != null)
            {
                SetCurrentStock(pStockInfo);
            }

            nBeginPos = AnsStockTick.ReadData(anstrend, pTrend.Buffer, nBeginPos);

            if (nBeginPos < 0)
            {
                return;
            }

            // An empty tick list leaves the earlier ticks in place.
            if (anstrend.m_traData.Length <= 0)
            {
                return;
            }

            // 分笔数据

            m_ayStockTickData = new StockTick[anstrend.m_traData.Length];

            Array.Copy(anstrend.m_traData, 0, m_ayStockTickData, 0, anstrend.m_traData.Length);
        }

        /// <summary>
        /// Decodes a financial-data packet. When it holds exactly 39 values, it pairs each label
        /// from the comma-separated list with its value formatted by CaiWuDataOtherAutoAdjustUnit,
        /// in the same order.
        /// </summary>
        public void DealCaiWuData(AnsCashe pTrend, int nBeginPos)
        {
            DataHead pHead = pTrend.head;

            AnsCaiWuOtherData anstrend = new AnsCaiWuOtherData();

            StockUserInfo pStockInfo = new StockUserInfo();

            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;

            if (pStockInfo != null)
            {
                SetCurrentStock(pStockInfo);
            }

            nBeginPos = AnsCaiWuOtherData.ReadData(anstrend, pTrend.Buffer, nBeginPos);

            if (nBeginPos < 0)
            {
                return;
            }

            if (anstrend.m_nSize == 39)
            {
                string caiwustr = "开盘,均价,总股本,国家股,发起人法人股,法人股,B股,H股,流通A股,职工股,A2转配股,总资财,流动资产,固定资产,无形资产,长期资产,流动负债,长期负债,资本公积金,每股公积金,股东权益,主营收入,主营利润,其他利润,营业利润,投资收益,补贴收入,营业外收支,上年损益调整,利润总额,税后利润,净利润,未分配利润,每股未分配,每股收益,每股净资产,调整每股净资,股东权益比,净资收益率";
                string[] vecresult = caiwustr.Split(',');

                List<string[]> listresult = new List<string[]>();

                for (int i = 0; i < anstrend.m_nSize; i++)
                {
                    string[] str = new string[2];

                    str[0] = vecresult[i];
                    str[1] = CaiWuDataOtherAutoAdjustUnit(i, anstrend.m_cData[i]);
                    listresult.Add(str);
                }
            }
        }

        /// <summary>
        /// Decodes an AnsTotalData packet after recording the stock. nBeginPos receives the
        /// position returned by ReadData.
        /// </summary>
        public void DealChiCangData(AnsCashe pTrend, int nBeginPos)
        {
            DataHead pHead = pTrend.head;

            AnsTotalData anstrend = new AnsTotalData();

            StockUserInfo pStockInfo = new StockUserInfo();

            pStockInfo.m_ciStockCode = pHead.m_nPrivateKey;

            if (pStockInfo != null)
            {
                SetCurrentStock(pStockInfo);
            }

            nBeginPos = AnsTotalData.ReadData(anstrend, pTrend.Buffer, nBeginPos);

        }
        /// <summary>
        /// A record counts as not day data when its date or any of its open, high, low or close
        /// prices is zero or negative.
        /// </summary>
        private bool YlsIsNotDayData(StockCompDayData pData)
        {
            if (pData.m_lDate <= 0 ||
                pData.m_lOpenPrice <= 0 ||
                pData.m_lMaxPrice <= 0 ||
                pData.m_lMinPrice <= 0 ||
                pData.m_lClosePrice <= 0)
            {
                return true;
            }
            return false;
        }
        //------------------
        // 检查数据大小合法性，并重新调整
        public bool CheckValidAndRenew(int nNewFenShiRang)
        {
            if (!IsValidFenshiRang(nNewFenShiRang))
            {
                //信号中心给的数据大小是正确的，不能简单的取最大值


                int nStockFenshiRang = GetMarketDataLen(stock.m_ciStockCode.m_cCodeType);
                // The request is refused rather than clamped when the packet holds more points
                // than the market allows.
                if (nNewFenShiRang > nStockFenshiRang)
                {
                    return false;
                }
                else
                {
                    m_nUsedRang = nStockFenshiRang;
                    //数据大小 合法
                    return ChangeFenShiRang(SelberelTSCashe.FenShiRang_Reset, nStockFenshiRang) > 0;
                }
            }

            return true;
        }
        // 检查是否为有效大小
        public bool IsValidFenshiRang(int nNewFenShiRang)
        {
            if (nNewFenShiRang == -1)
            {
                return m_nCurFenShiRang >= DSW_BASE_STOCK_FENSHI_RANG;
            }
            else
            {
                return m_nCurFenShiRang >= nNewFenShiRang;
            }
        }

        //------------------
        // 依据品种类型，  算出对应的数据大小
        // 参照  StockChart2D::GetMarketDataLen
        //------------------
        public int GetMarketDataLen(ushort nType)
        {
            ushort dwRealMarketType = (ushort)CZZHsStruct.MakeMarket(nType);
            //股票分时大小
            switch (dwRealMarketType)
            {
                case 4096:
                case 8192:
                case 16384:
                case 20480:
                case 32768:
                    {
                        StockType pStockType = CZZSystem.GetStockType(nType);
                        if (pStockType == null)
                        {
                            return DSW_BASE_STOCK_FENSHI_RANG;
                        }
                        int nFenshiRangeWithVol = pStockType.m_nTotalTime;
                        nFenshiRangeWithVol++;	    //集合竞夺也包含一个．
                        if (nFenshiRangeWithVol < DSW_BASE_STOCK_FENSHI_RANG)
                        {
                            nFenshiRangeWithVol = DSW_BASE_STOCK_FENSHI_RANG;
                        }
                        return nFenshiRangeWithVol;
                    }
            }

            return DSW_BASE_STOCK_FENSHI_RANG;
        }

        //nSetFlag:操作方式，Init分配数据内存、Clear只置数据内存为空不释放分配对象、Delete删除数据内存；第二个参数为设置的数据区间大小
        public int ChangeFenShiRang(int nSetFlag, int nSetInfo)
        {
            int nRetValue = m_nCurFenShiRang;
            switch (nSetFlag)
            {
                // Init first deletes, which sets the range to 0. The new range is therefore
                // nSetInfo when it is at least 241, and 241 otherwise.
                case SelberelTSCashe.FenShiRang_Init:
                    {
                        //置空指针和长度
                        ChangeFenShiRang(SelberelTSCashe.FenShiRang_Delete, 0);

                        //分时数据区 默认241，超过241则分配nSetInfo大小
                        int id_DSW_MARKET_DATA_LEN = DSW_BASE_STOCK_FENSHI_RANG;

                        if (nSetInfo >= DSW_BASE_STOCK_FENSHI_RANG)
                        {
                            id_DSW_MARKET_DATA_LEN = nSetInfo;
                        }
                        else if (m_nCurFenShiRang >= DSW_BASE_STOCK_FENSHI_RANG)
                        {
                            id_DSW_MARKET_DATA_LEN = m_nCurFenShiRang;
                        }

                        m_pPriceValues = new List<double>();
                        m_pChengJiaoValues = new List<long>();
                        m_pAvePriceValues = new List<double>();
                        m_pLiangBiValues = new List<double>();
                        m_pBuyValues = new List<double>();
                        m_pSellValues = new List<double>();
                        m_pADLValues = new List<double>();
                        m_pDuoKongValues = new List<double>();
                        m_pRealInfoFlag = new List<UInt64>();

                        m_nCurFenShiRang = id_DSW_MARKET_DATA_LEN;

                        //置空数据
                        ChangeFenShiRang(SelberelTSCashe.FenShiRang_Clear, 0);

                        nRetValue = m_nCurFenShiRang;
                        break;
                    }
                case SelberelTSCashe.FenShiRang_Clear:
                    {
                        //置为初始数值 
                        if (m_nCurFenShiRang > 0 && m_nCurFenShiRang >= m_nValueNum)
                        {
                            for (int nRecord = 0; nRecord < m_nCurFenShiRang; nRecord++)
                            {
                                m_pPriceValues = new List<double>();
                                m_pChengJiaoValues = new List<long>();
                                m_pAvePriceValues = new List<double>();
                                m_pLiangBiValues = new List<double>();
                                m_pBuyValues = new List<double>();
                                m_pSellValues = new List<double>();
                                m_pADLValues = new List<double>();
                                m_pDuoKongValues = new List<double>();
                                m_pRealInfoFlag = new List<UInt64>();
                            }
                            nRetValue = 0;
                        }
                        else
                        {
                            nRetValue = -1;
                        }
                        break;
                    }
                case SelberelTSCashe.FenShiRang_Delete:
                    {
                        //置为0 清空数据
                        m_pPriceValues = null;
                        m_pChengJiaoValues = null;
                        m_pAvePriceValues = null;
                        m_pLiangBiValues = null;
                        m_pBuyValues = null;
                        m_pSellValues = null;
                        m_pADLValues = null;
                        m_pDuoKongValues = null;
                        m_pRealInfoFlag = null;

                        m_nCurFenShiRang = 0;

                        nRetValue = 0;
                        break;
                    }
                // When the range already covers nSetInfo, each list is passed with nSetInfo to
                // CZZSystem.SetayZero. Otherwise the range grows to nSetInfo rounded up to the
                // step.
                case SelberelTSCashe.FenShiRang_Reset:
                    {
                        //重置
                        bool bValid = IsValidFenshiRang(SelberelTSCashe.FenShiRang_None);
                        if (nSetInfo < 0 || !bValid)
                        {
                            nRetValue = ChangeFenShiRang(SelberelTSCashe.FenShiRang_Init, Math.Max(m_nCurFenShiRang, nSetInfo));
                        }
                        else if (IsValidFenshiRang(nSetInfo))
                        {
                            //设置空间过小，清空
                            CZZSystem.SetayZero(m_pPriceValues, nSetInfo);
                            CZZSystem.SetayZero(m_pChengJiaoValues, nSetInfo);
                            CZZSystem.SetayZero(m_pAvePriceValues, nSetInfo);
                            CZZSystem.SetayZero(m_pLiangBiValues, nSetInfo);
                            CZZSystem.SetayZero(m_pBuyValues, nSetInfo);
                            CZZSystem.SetayZero(m_pSellValues, nSetInfo);
                            CZZSystem.SetayZero(m_pADLValues, nSetInfo);
                            CZZSystem.SetayZero(m_pDuoKongValues, nSetInfo);
                            CZZSystem.SetayZero(m_pRealInfoFlag, nSetInfo);

                            nRetValue = 0;
                        }
                        else
                        {
                            //设置容量大小，保留有效数据
                            int nNewLen = nSetInfo - m_nCurFenShiRang;

                            // Rounds the growth up to a whole number of steps. For example, a
                            // range of 241 and a request of 362 give a difference of 121: two
                            // steps bring it to 361, and the remainder of 1 adds one more step,
                            // making 421.
                            int nNewFenShiLen = m_nCurFenShiRang + (nNewLen / SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP) * SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP;

                            if (nNewLen % SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP != 0)
                            {
                                nNewFenShiLen += SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP;
                            }

                            //分时附加数据
                            IList<double> pPriceValues = new List<double>();
                            IList<long> pChengJiaoValues = new List<long>();
                            IList<double> pAvePriceValues = new List<double>();
                            IList<double> pLiangBiValues = new List<double>();
                            IList<double> pBuyValues = new List<double>();
                            IList<double> pSellValues = new List<double>();
                            IList<double> pADLValues = new List<double>();
                            IList<double> pDuoKongValues = new List<double>();
                            IList<UInt64> pRealInfoFlag = new List<UInt64>();

                            for (int j = 0; j < m_nCurFenShiRang; j++)
                            {
                                pPriceValues[j] = m_pPriceValues[j];
                                pChengJiaoValues[j] = m_pChengJiaoValues[j];
                                pAvePriceValues[j] = m_pAvePriceValues[j];
                                pLiangBiValues[j] = m_pLiangBiValues[j];
                                pBuyValues[j] = m_pBuyValues[j];
                                pSellValues[j] = m_pSellValues[j];
                                pADLValues[j] = m_pADLValues[j];
                                pDuoKongValues[j] = m_pDuoKongValues[j];
                                pRealInfoFlag[j] = m_pRealInfoFlag[j];
                            }

                            //删除、重建空间
                            ChangeFenShiRang(SelberelTSCashe.FenShiRang_Delete, 0);

                            m_pPriceValues = pPriceValues;
                            m_pChengJiaoValues = pChengJiaoValues;
                            m_pAvePriceValues = pAvePriceValues;
                            m_pLiangBiValues = pLiangBiValues;
                            m_pBuyValues = pBuyValues;
                            m_pSellValues = pSellValues;
                            m_pADLValues = pADLValues;
                            m_pDuoKongValues = pDuoKongValues;
                            m_pRealInfoFlag = pRealInfoFlag;

                            m_nCurFenShiRang = nNewFenShiLen;

                            nRetValue = m_nCurFenShiRang;
                        }
                        break;
                    }
                // Like Reset, except that a range that is large enough is cleared, and a larger
                // request always rebuilds through Init at the step-rounded size.
                case SelberelTSCashe.FenShiRang_Renew:
                    {
                        //重新建立空间
                        bool bValid = IsValidFenshiRang(SelberelTSCashe.FenShiRang_None);
                        if (nSetInfo < 0 || !bValid)
                        {
                            nRetValue = ChangeFenShiRang(SelberelTSCashe.FenShiRang_Init, Math.Max(m_nCurFenShiRang, nSetInfo));
                        }
                        else if (IsValidFenshiRang(nSetInfo))
                        {
                            nRetValue = ChangeFenShiRang(SelberelTSCashe.FenShiRang_Clear, 0);
                        }
                        else
                        {
                            //对其分时步长
                            int nNewLen = nSetInfo - m_nCurFenShiRang;
                            int nNewFenShiLen = m_nCurFenShiRang + (nNewLen / SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP) * SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP;
                            if (nNewLen % SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP != 0)
                            {
                                nNewFenShiLen += SelberelTSCashe.DSW_BASE_STOCK_FENSHI_STEP;
                            }

                            nRetValue = ChangeFenShiRang(SelberelTSCashe.FenShiRang_Init, nNewFenShiLen);
                        }
                        break;
                    }
            }

            return nRetValue;
        }

        //辅助函数
        public void SetCurrentStock(StockUserInfo pStockUserInfo)
        {
            stock = pStockUserInfo;
        }

        /// <summary>
        /// Formats one financial value with a unit chosen by its field index. Values below 0.00001,
        /// negatives included, and any exception give "-". For example, 25000 at index 3 maps to
        /// key 2 and becomes 25000 / 10000 = 2.5 with the 亿 unit.
        /// </summary>
        private string CaiWuDataOtherAutoAdjustUnit(int wKey, double fvalue)
        {
            try
            {
                if (fvalue < 0.00001)
                {
                    return "-";
                }
                //本身就是元的
                string byunit = "元";
                int nAdjustDigit = 1;
                // Indexes 0 and 1 keep their key, and every higher index moves down by one before
                // the range checks.
                if (wKey > 1)
                {
                    wKey--;
                }
                // Keys 1–9 use a divisor of 10000 at or above 10000, and 1 below it. Keys 10–31,
                // except 18, use 100000 at or above 100000, and 10 below it.
                if (wKey > 0 && wKey <= 9)
                {
                    if (fvalue >= 10000.0 || fvalue <= -10000.0)
                    {
                        nAdjustDigit = 10000;
                        byunit = "亿";
                    }
                    else
                    {
                        nAdjustDigit = 1;
                        byunit = "万";
                    }
                }
                else if (wKey >= 10 && wKey <= 31 && wKey != 18)
                {
                    if (fvalue >= 100000.0 || fvalue <= -100000.0)
                    {
                        nAdjustDigit = 100000;
                        byunit = "亿";
                    }
                    else
                    {
                        nAdjustDigit = 10;
                        byunit = "万";
                    }
                }
                else if (wKey == 18 || wKey == 32 || wKey == 33 || wKey == 34 || wKey == 35)
                {
                    nAdjustDigit = 1;
                    byunit = "元";
                }
                else if (wKey == 36 || wKey == 37)
                {
                    nAdjustDigit = 1;
                    byunit = "％";
                }
                else
                {
                    nAdjustDigit = 1;
                    byunit = "元";
                }

                // The scaled value is passed with 2 to GarvilixConverter.Round, and the unit is
                // appended to its ToString result.
                string str = GarvilixConverter.Round((double)fvalue / nAdjustDigit, 2).ToString();
                str += byunit;
                return str;
            }
            catch
            {
                return "-";
            }
        }
    }
}
