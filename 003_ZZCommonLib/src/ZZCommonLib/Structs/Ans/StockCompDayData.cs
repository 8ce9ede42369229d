/*
 * Decodes fixed-layout market answer records from byte buffers into plain field holders. Each
 * class pairs a static size() byte count and an instance Size() with a static ReadData that fills
 * a caller-supplied instance from pData starting at nBegin. ReadData returns the offset just past
 * the record, or -1 when the instance is null, so callers chain records by passing each returned
 * offset as the next nBegin. GetSBytes returns a Size()-length array, and only StockOtherData
 * writes its fields into it. StockHistoryTrendHead embeds a ShareRealTimeData, so its length is
 * known only per instance through Size().
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    /// <summary>
    /// 单个股票日线数据结构体
    /// </summary>
    public class StockCompDayData
    {
        /// <summary>
        /// 日期
        /// </summary>
        public int m_lDate;

        /// <summary>
        /// 开盘价
        /// </summary>
        public int m_lOpenPrice;

        /// <summary>
        /// 最高价
        /// </summary>
        public int m_lMaxPrice;

        /// <summary>
        /// 最低价
        /// </summary>
        public int m_lMinPrice;

        /// <summary>
        /// 收盘价
        /// </summary>
        public int m_lClosePrice;

        /// <summary>
        /// 成交额
        /// </summary>
        public int m_lMoney;

        /// <summary>
        /// 总量
        /// </summary>
        public uint m_lTotal;

        /// <summary>
        /// 国债利率
        /// </summary>
        public int m_lNationalDebtRatio;


        public StockCompDayData()
        {

        }

        /// <summary>
        /// 结构体大小
        /// </summary>
        public static int size()
        {
            // 32 bytes is eight 4-byte fields in the order ReadData consumes them: date, open,
            // high, low, close, money, total and national debt ratio.
            return 32;
        }

        public int Size()
        {
            return StockCompDayData.size();
        }

        public byte[] GetSBytes()
        {
            // The array comes back zero-filled because no field values are written into it.
            byte[] abData = new byte[this.Size()];
            return abData;
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        public static int ReadData(StockCompDayData pStockCompDayData, byte[] pData, int nBegin)
        {
            // A null target returns -1 before pData is touched. Otherwise the eight values are
            // read back to back, so a read starting at nBegin 0 returns 32, matching size(). The
            // buffer length is not checked here, so at least nBegin+32 bytes must be present.
            if (pStockCompDayData == null)
            {
                return (-1);
            }
            pStockCompDayData.m_lDate = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lOpenPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lClosePrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lMoney = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // The volume is read unsigned so values above int.MaxValue stay positive. It uses
            // BitConverter, which follows the platform byte order (BitConverter.IsLittleEndian),
            // rather than GarvilixConverter.
            pStockCompDayData.m_lTotal = BitConverter.ToUInt32(pData, nBegin);
            nBegin += 4;

            pStockCompDayData.m_lNationalDebtRatio = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            return nBegin;
        }

        /// <summary>
        /// Reads a 24-byte layout: date and four prices, then total straight after the close price.
        /// m_lMoney and m_lNationalDebtRatio are not read and keep whatever the instance already
        /// held. A read starting at 0 returns 24, not size().
        /// </summary>
        public static int ReadDataNew(StockCompDayData pStockCompDayData, byte[] pData, int nBegin)
        {
            if (pStockCompDayData == null)
            {
                return (-1);
            }
            pStockCompDayData.m_lDate = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lOpenPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lMaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lMinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompDayData.m_lClosePrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            pStockCompDayData.m_lTotal = BitConverter.ToUInt32(pData, nBegin);
            nBegin += 4;
            return nBegin;
        }

        /// <summary>
        /// With nMode 0 the value is simply truncated to int. Any other mode treats bits 28–31 as a
        /// flag and the low 28 bits as the magnitude. A positive flag yields the negated magnitude:
        /// 0x10000005 gives -5, while 0x00000005 gives 5.
        /// </summary>
        public static int GetOutFundData(long lValue, int nMode)
        {
            if (nMode == 0)
            {
                return (int)lValue;
            }
            else
            {
                int lFlag = (int)(lValue & 0xF0000000);
                if (lFlag > 0)
                {
                    return (int)(-(lValue & 0x0FFFFFFFL));
                }
                else
                {
                    return (int)(lValue & 0x0FFFFFFF);
                }
            }
        }

        /// <summary>
        /// Keeps only the low 28 magnitude bits, so 0x10000005 yields 5.
        /// </summary>
        public static int GetOutFundValue(int nData)
        {
            return ((int)nData & 0x0FFFFFFF);
        }
        /// <summary>
        /// The mask is a uint constant, so the int is widened to long before masking and the result
        /// is returned as Int64. For nData -1 the result is 0xF0000000 (4026531840), not a negative
        /// number.
        /// </summary>
        public static Int64 GetOutFundFlag(int nData)
        {
            return (nData & 0xF0000000);
        }
    }


    public class StockCompHistoryData
    {
        /// <summary>
        ///最新价
        /// </summary>
        public int m_lNewPrice;
        /// <summary>
        ///成交量
        /// </summary>
        public int m_lTotal;
        /// <summary>
        ///平均单价
        /// </summary>
        public int m_fAvgPrice;
        /// <summary>
        ///买盘实际值
        /// </summary>
        public int m_lBuyCount;
        /// <summary>
        ///卖盘实际值
        /// </summary>
        public int m_lSellCount;

        public StockCompHistoryData()
        {

        }

        public static int size()
        {
            // 20 bytes is five 4-byte fields, which is exactly what ReadData advances over.
            return 20;
        }

        public int Size()
        {
            return StockCompHistoryData.size();
        }

        public byte[] GetSBytes()
        {
            int nCount = StockCompHistoryData.size();

            byte[] abData = new byte[nCount];

            return abData;
        }


        public static int ReadData(StockCompHistoryData pStockCompHistoryData, byte[] pData, int nBegin)
        {
            if (pStockCompHistoryData == null)
            {
                return (-1);
            }
            // The five fields are read in declaration order as consecutive 4-byte ints, so a read
            // starting at nBegin returns nBegin+20.
            pStockCompHistoryData.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompHistoryData.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompHistoryData.m_fAvgPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompHistoryData.m_lBuyCount = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockCompHistoryData.m_lSellCount = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            return nBegin;
        }
    };

    public class StockHistoryTrendHead
    {
        /// <summary>
        ///几月几日
        /// </summary>
        public int m_lDate;
        /// <summary>
        ///昨量
        /// </summary>
        public int m_lPrevClose;
        /// <summary>
        ///当前证券数据
        /// </summary>
        public ShareRealTimeData m_ShareRealTimeData;
        /// <summary>
        ///实际个数
        /// </summary>
        public short m_nSize;
        /// <summary>
        /// 保留对齐
        /// </summary>
        public short m_nAlignment;

        public StockHistoryTrendHead()
        {
            // The nested record is created here because both Size() and ReadData dereference it.
            // ReadData fills this existing instance in place rather than replacing it.
            m_ShareRealTimeData = new ShareRealTimeData();
        }

        public static int size()
        {
            // Returns 0 because the head's length depends on the nested ShareRealTimeData, so only
            // the instance Size() gives a usable byte count.
            return 0;
        }

        public int Size()
        {
            // Date and previous-close ints, the nested record, then two shorts. For example, if
            // the nested record reported 40 bytes, the head would take 52.
            return 4 + 4 + m_ShareRealTimeData.Size() + 2 + 2;
        }


        public byte[] GetSBytes()
        {
            int nCount = Size();


            byte[] abData = new byte[nCount];
            return abData;
        }

        public static int ReadData(StockHistoryTrendHead pStockHistoryTrendHead, byte[] pData, int nBegin, ushort nMarket)
        {
            if (pStockHistoryTrendHead == null)
            {
                return -1;
            }
            pStockHistoryTrendHead.m_lDate = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;


            pStockHistoryTrendHead.m_lPrevClose = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            // Parsing of the nested record is delegated with the market code and a true flag. Its
            // returned offset becomes the new position, and a negative result aborts the whole
            // head with -1.
            nBegin = ShareRealTimeData.ReadData(pStockHistoryTrendHead.m_ShareRealTimeData, pData, nBegin, nMarket, true);
            if (nBegin < 0)
            {
                return -1;
            }

            // The two shorts come after the variable-length nested record, so their offsets depend
            // on what ShareRealTimeData.ReadData consumed.
            pStockHistoryTrendHead.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;




            pStockHistoryTrendHead.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;

            return nBegin;
        }
    };



    public class StockLeadData
    {
        /// <summary>
        ///最新价
        /// </summary>
        public int m_lNewPrice;
        /// <summary>
        ///成交量（手）
        /// </summary>
        public int m_lTotal;

        /// <summary>
        ///领先指标
        /// </summary>
        public short m_nLead;
        /// <summary>
        ///止跌信号
        /// </summary>
        public short m_nRiseTrend;
        /// <summary>
        ///拐头向下
        /// </summary>
        public short m_nFallTrend;
        /// <summary>
        ///对齐保留
        /// </summary>
        public short m_nAlignment;

        public StockLeadData()
        {

        }

        public static int size()
        {
            // 16 bytes is two 4-byte ints followed by four 2-byte shorts.
            return 16;
        }

        public int Size()
        {
            return StockLeadData.size();
        }

        public byte[] GetSBytes()
        {
            int nCount = StockLeadData.size();


            byte[] abData = new byte[nCount];
            return abData;
        }

        public static int ReadData(StockLeadData pStockLeadData, byte[] pData, int nBegin)
        {
            if (pStockLeadData == null)
            {
                return (-1);
            }
            // Reads in declaration order; a read starting at nBegin returns nBegin+16.
            pStockLeadData.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockLeadData.m_lTotal = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockLeadData.m_nLead = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockLeadData.m_nRiseTrend = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockLeadData.m_nFallTrend = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockLeadData.m_nAlignment = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;

            return nBegin;
        }
    }



    public class StockOtherData
    {
        /// <summary>
        ///时间
        /// </summary>
        public int m_nTime;

        /// <summary>
        /// m_nTime packs two 16-bit values, and this returns the upper half. The mask after the
        /// shift drops sign-extended bits when m_nTime is negative. For 0x00050003, GetCurTime
        /// gives 5 and GetnTime gives 3.
        /// </summary>
        public int GetCurTime()
        {
            int temp = m_nTime >> 16;
            return (temp & 0x0000FFFF);
        }

        public int GetnTime()
        {
            // Returns the lower 16 bits of m_nTime.
            return m_nTime & 0x0000FFFF;
        }
        /// <summary>
        ///当前价格或涨幅
        /// </summary>
        public int m_lCurrent;
        /// <summary>
        ///外盘
        /// </summary>
        public int m_lOutside;
        /// <summary>
        ///内盘
        /// </summary>
        public int m_lInside;
        /// <summary>
        ///昨收价
        /// </summary>
        public int m_lPreClose;
        /// <summary>
        ///对齐保留
        /// </summary>
        public int m_lSortValue;

        public StockOtherData()
        {

        }

        public static int size()
        {
            return 24;
        }

        public int Size()
        {
            return StockOtherData.size();
        }

        public byte[] GetSBytes()
        {
            int nCount = StockOtherData.size();
            byte[] abData = new byte[nCount];

            // The six ints are written in the same order ReadData reads them, so the output can be
            // parsed back by ReadData provided Int32ToBytes yields the 4-byte form BytesToInt32
            // expects. Array.Copy throws if the pieces exceed the 24-byte array.
            int nBegin = 0;
            byte[] abTmp;
            abTmp = GarvilixConverter.Int32ToBytes(this.m_nTime);
            Array.Copy(abTmp, 0, abData, nBegin, abTmp.Length);
            nBegin += abTmp.Length;
            abTmp = GarvilixConverter.Int32ToBytes(this.m_lCurrent);
            Array.Copy(abTmp, 0, abData, nBegin, abTmp.Length);
            nBegin += abTmp.Length;
            abTmp = GarvilixConverter.Int32ToBytes(this.m_lOutside);
            Array.Copy(abTmp, 0, abData, nBegin, abTmp.Length);
            nBegin += abTmp.Length;
            abTmp = GarvilixConverter.Int32ToBytes(this.m_lInside);
            Array.Copy(abTmp, 0, abData, nBegin, abTmp.Length);
            nBegin += abTmp.Length;
            abTmp = GarvilixConverter.Int32ToBytes(this.m_lPreClose);
            Array.Copy(abTmp, 0, abData, nBegin, abTmp.Length);
            nBegin += abTmp.Length;
            abTmp = GarvilixConverter.Int32ToBytes(this.m_lSortValue);
            Array.Copy(abTmp, 0, abData, nBegin, abTmp.Length);
            nBegin += abTmp.Length;

            return abData;
        }

        public static int ReadData(StockOtherData pStockOtherData, byte[] pData, int nBegin)
        {
            if (pStockOtherData == null)
            {
                return (-1);
            }
            // Mirror of GetSBytes: six consecutive ints, returning nBegin+24.
            pStockOtherData.m_nTime = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockOtherData.m_lCurrent = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockOtherData.m_lOutside = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockOtherData.m_lInside = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockOtherData.m_lPreClose = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockOtherData.m_lSortValue = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            return nBegin;
        }
    };

    /// <summary>
    /// 行情数据结构
    /// </summary>
    public class StockTick
    {
        /// <summary>
        /// 时间（从当日0点开始所经过的分钟数）
        /// </summary>
        public short m_nTime { get; set; }
        /// <summary>
        /// 买卖盘性质
        /// </summary>
        public short m_nBuyOrSell { get; set; }

        /// <summary>
        /// 买卖盘性质
        /// </summary>
        public byte m_nBuyOrSellChar { get; set; }

        /// <summary>
        /// 秒
        /// </summary>
        public byte m_nSecond { get; set; }

        /// <summary>
        /// 最新现手
        /// </summary>
        public int m_lNewPrice { get; set; }

        /// <summary>
        /// 当前价
        /// </summary>
        public int m_lCurrent { get; set; }
        /// <summary>
        /// 买入价
        /// </summary>
        public int m_lBuyPrice { get; set; }

        /// <summary>
        /// 卖出价
        /// </summary>
        public int m_lSellPrice { get; set; }

        /// <summary>
        /// 持仓量
        /// </summary>
        public int m_nChiCangLiang { get; set; }

        public StockTick()
        {

        }

        public static int size()
        {
            // 24 bytes is a 2-byte time, a 2-byte buy/sell word and five 4-byte ints.
            return 24;
        }

        public int Size()
        {
            return StockTick.size();
        }

        /// <summary>
        /// 获取字节数组
        /// </summary>
        /// <returns></returns>
        public byte[] GetSBytes()
        {
            int nCount = StockTick.size();


            byte[] abData = new byte[nCount];
            return abData;
        }

        /// <summary>
        /// 解析行情数据
        /// </summary>
        public static int ReadData(StockTick pStockTick, byte[] pData, int nBegin)
        {
            if (pStockTick == null)
            {
                return -1;
            }           

            // The time field is only 2 bytes, unlike the 4-byte times in the other records.
            pStockTick.m_nTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // The same two bytes are read twice: once as the short m_nBuyOrSell, then separately
            // as the single bytes m_nBuyOrSellChar and m_nSecond. nBegin advances only once
            // afterwards, so these fields are alternative views of one slot and must not be read
            // as separate slots.
            pStockTick.m_nBuyOrSell = GarvilixConverter.BytesToInt16(pData, nBegin);
            pStockTick.m_nBuyOrSellChar = pData[nBegin];
            pStockTick.m_nSecond = pData[nBegin+1];
            nBegin += 2;
            pStockTick.m_lNewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockTick.m_lCurrent = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockTick.m_lBuyPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockTick.m_lSellPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // This is the last field, so a read starting at nBegin returns nBegin+24, matching
            // size().
            pStockTick.m_nChiCangLiang = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            return nBegin;
        }
    };
}
