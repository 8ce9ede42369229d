/*
 * Wraps one real-time quote whose layout depends on the market code. ReadData stores the code,
 * allocates only the matching inner structure and hands the decoding to that structure's reader,
 * leaving the other references as they were. Size() and Getm_lValue later use the same code in
 * m_nMarket to pick which structure to measure or read, so m_nMarket and the filled field must
 * stay in step. Getm_lValue exposes seven common quantities through the position constants, so
 * callers can treat different markets alike.
 */
using System;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    //用于读取分时成交报文和历史分时成交报文的传出参数
    public class ShareRealTimeData
    {
        /// <summary>
        /// Positions accepted by Getm_lValue, numbered 0 to 6; any other value falls past the
        /// switch to the return that follows it.
        /// </summary>
        public const short Open = 0;
        public const short Max = 1;
        public const short Min = 2;
        public const short New = 3;
        public const short Total = 4;
        public const short Avg = 5;
        public const short Hand = 6;

        /// <summary>
        /// ReadData allocates only the field chosen by m_nMarket; the others stay as they were,
        /// which for a new instance is null.
        /// </summary>
        public HSStockRealTime m_nowData;
        public IndexNowData m_indData;
        public HSHKStockRealTime m_hkData;
        public HSQHRealTime m_qhData; //包括郑州、大连千上商品期货市场/金融期货市场
        public HSWHRealTime m_whData;

        public UInt16 m_nMarket;  //市场代码，通过该值来判断结构体中具体使用了哪个数据

        public ShareRealTimeData()
        {
        }

        /// <summary>
        /// The static size is the Shanghai/Shenzhen stock layout length (112) whatever the market;
        /// ReadData uses it as the fixed stride when bMax is set, while Size() gives the per-market
        /// length.
        /// </summary>
        public static int size()
        {
            return HSStockRealTime.size();
        }

        /// <summary>
        /// Measures the structure selected by m_nMarket. In the SH_SZ group that is 80 for index
        /// data and 112 for stock data; otherwise it is the HK layout length, the QH length for
        /// both QH groups, 24 for WH, or 0 when the code matches no known group.
        /// </summary>
        public int Size()
        {
            if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_SH_SZ)
            {
                if (CZZHsStruct.MakeIndexMarket(m_nMarket))//此处用市场的最高bit位判断，是否为指数数据。true指数数据，false否
                {
                    //指数data数据
                    return IndexNowData.size();
                }//否则，为股市数据
                return HSStockRealTime.size();
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_HK_NEW)
            {
                return HSHKStockRealTime.size();
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_QH_ZZ)
            {
                return HSQHRealTime.size();
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_QH_DL)
            {
                return HSQHRealTime.size();
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_WH)
            {
                return HSWHRealTime.size();
            }
            return 0;
        }

        /// <summary>
        /// Shorthand for Getm_lValue(Open).
        /// </summary>
        public int Getm_lOpen()
        {
            return Getm_lValue(Open);
        }

        /// <summary>
        /// Returns the value at position iPos from whichever structure m_nMarket selects. Most
        /// branches map each position to the field of the same name; the exceptions are noted at
        /// each branch.
        /// </summary>
        public int Getm_lValue(short iPos)
        {
            //沪深市场

            if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_SH_SZ)
            {
                if (CZZHsStruct.MakeIndexMarket(m_nMarket))//此处用市场的最高bit位判断，是否为指数数据。true指数数据，false否
                {
                    //指数data数据
                    switch (iPos)
                    {
                        case Open:
                            return m_indData.m_lOpen;
                        case Max:
                            return m_indData.m_lMaxPrice;
                        case Min:
                            return m_indData.m_lMinPrice;
                        case New:
                            return m_indData.m_lNewPrice;
                        case Total:
                            return m_indData.m_lTotal;
                        case Avg:
                            return m_indData.m_fAvgPrice;
                        case Hand:
                            return m_indData.m_nHand;
                    }
                }
                else//否则，为股市数据
                {
                    switch (iPos)
                    {
                        case Open:
                            return m_nowData.m_lOpen;
                        case Max:
                            return m_nowData.m_lMaxPrice;
                        case Min:
                            return m_nowData.m_lMinPrice;
                        case New:
                            return m_nowData.m_lNewPrice;
                        case Total:
                            return m_nowData.m_lTotal;
                        case Avg:
                            return m_nowData.m_fAvgPrice;
                        case Hand:
                            return m_nowData.m_nHand;
                    }
                }
                return m_nowData.m_lOpen;
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_HK_NEW)
            {
                switch (iPos)
                {
                    case Open:
                        return m_hkData.m_lOpen;
                    case Max:
                        return m_hkData.m_lMaxPrice;
                    case Min:
                        return m_hkData.m_lMinPrice;
                    case New:
                        return m_hkData.m_lNewPrice;
                    case Total:
                        return m_hkData.m_lTotal;
                    case Avg:
                        return m_hkData.m_fAvgPrice;
                    case Hand:
                        // The HK branch has no per-trade hand value here and returns 0 for Hand.
                        return 0;
                }
                return m_hkData.m_lOpen;
            }
            //期货
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_QH_ZZ)
            {
                switch (iPos)
                {
                    case Open:
                        return m_qhData.m_lOpen;
                    case Max:
                        return m_qhData.m_lMaxPrice;
                    case Min:
                        return m_qhData.m_lMinPrice;
                    case New:
                        return m_qhData.m_lNewPrice;
                    case Total:
                        return m_qhData.m_lTotal;
                    case Avg:
                        // In this QH branch the Avg position returns m_lChiCangLiang rather than
                        // an average price; the QH_DL branch below does the same.
                        return m_qhData.m_lChiCangLiang;
                    case Hand:
                        return m_qhData.m_nHand;
                }
                return m_qhData.m_lOpen;
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_QH_DL)
            {
                switch (iPos)
                {
                    case Open:
                        return m_qhData.m_lOpen;
                    case Max:
                        return m_qhData.m_lMaxPrice;
                    case Min:
                        return m_qhData.m_lMinPrice;
                    case New:
                        return m_qhData.m_lNewPrice;
                    case Total:
                        return m_qhData.m_lTotal;
                    case Avg:
                        return m_qhData.m_lChiCangLiang;
                    case Hand:
                        return m_qhData.m_nHand;
                }
                return m_qhData.m_lOpen;
            }
            else if (CZZHsStruct.MakeMarket(m_nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_WH)
            {
                // Only the WH branch checks for an unfilled structure, answering 0 for every
                // position.
                if (m_whData == null)
                {
                    return 0;
                }
                switch (iPos)
                {
                    case Open:
                        return m_whData.m_lOpen;
                    case Max:
                        return m_whData.m_lMaxPrice;
                    case Min:
                        return m_whData.m_lMinPrice;
                    case New:
                        return m_whData.m_lNewPrice;
                    case Total:
                        // WH has no total or average, so Total yields the best bid price and Avg
                        // the best ask price, and Hand yields 0.
                        return m_whData.m_lBuyPrice;
                    case Avg:
                        return m_whData.m_lSellPrice;
                    case Hand:
                        return 0;
                }
                return m_whData.m_lOpen;
            }
            // A market code outside the five known groups returns 1, not 0.
            return 1;
        }

        //辅助功能，用于从系统的报文来读取当前的结构信息
        //@param bMax如果扩展指标行情，总数脱离
        public static int ReadData(ShareRealTimeData pShareRealTimeData, byte[] pData, int nBegin, UInt16 nMarket, bool bMax)
        {
            int nRet = -1;
            if (pShareRealTimeData == null)
            {
                return nRet;
            }
            // Stored before branching, so the code is recorded even when no reader runs and -1
            // comes back because nRet keeps its initial value.
            pShareRealTimeData.m_nMarket = nMarket;
            if (CZZHsStruct.MakeMarket(nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_SH_SZ/*1000*/)
            {
                if (CZZHsStruct.MakeIndexMarket(nMarket))//此处用市场的最高bit位判断，是否为指数数据。true指数数据，false否
                {
                    //指数data数据
                    pShareRealTimeData.m_indData = new IndexNowData();
                    // A fresh object is created on each read, replacing any earlier one rather
                    // than overwriting it in place.
                    nRet = IndexNowData.ReadData(pShareRealTimeData.m_indData, pData, nBegin);
                }//否则，为股市数据
                else
                {
                    pShareRealTimeData.m_nowData = new HSStockRealTime();
                    nRet = HSStockRealTime.ReadData(pShareRealTimeData.m_nowData, pData, nBegin);
                }
            }
            else if (CZZHsStruct.MakeMarket(nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_HK_NEW)
            {
                pShareRealTimeData.m_hkData = new HSHKStockRealTime();
                nRet = HSHKStockRealTime.ReadData(pShareRealTimeData.m_hkData, pData, nBegin);
            }
            //期货
            else if (CZZHsStruct.MakeMarket(nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_QH_ZZ)
            {
                pShareRealTimeData.m_qhData = new HSQHRealTime();
                nRet = HSQHRealTime.ReadData(pShareRealTimeData.m_qhData, pData, nBegin);
            }
            else if (CZZHsStruct.MakeMarket(nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_QH_DL)
            {
                pShareRealTimeData.m_qhData = new HSQHRealTime();
                nRet = HSQHRealTime.ReadData(pShareRealTimeData.m_qhData, pData, nBegin);
            }
            else if (CZZHsStruct.MakeMarket(nMarket) == (int)CZZHsStruct.HQMarket.ZZ_MARKET_WH)
            {
                pShareRealTimeData.m_whData = new HSWHRealTime();
                nRet = HSWHRealTime.ReadData(pShareRealTimeData.m_whData, pData, nBegin);
            }
            // A negative result from the inner reader is passed through unchanged, before bMax can
            // override it.
            if (nRet < 0)
            {
                return nRet;
            }
            // With bMax the offset advances by the fixed 112 bytes, whatever the reader consumed.
            // For index data starting at 200, the reader returns 280 but 312 comes back, skipping
            // 32 bytes after the index record.
            if (bMax)
            {
                nRet = nBegin + size();
            }
            return nRet;
        }

        //辅助功能，用于从系统的报文来读取当前的结构信息
        public static int ReadData(ShareRealTimeData pShareRealTimeData, byte[] pData, int nBegin, UInt16 nMarket)
        {
            // Same as the five-argument overload with bMax false, so the offset returned is the
            // one the inner reader produced.
            return ReadData(pShareRealTimeData, pData, nBegin, nMarket, false);
        }
    }
}
