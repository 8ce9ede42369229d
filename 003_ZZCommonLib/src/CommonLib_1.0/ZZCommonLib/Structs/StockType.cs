/*
 * Describes one market type's trading sessions and converts it to and from a fixed binary record:
 * a 20-byte name, ten 16-bit fields and ten HSTypeTime slots. ReadData and ReadDataEx parse this
 * layout in the order GetSBytes writes it; ReadDataEx also counts the slots in use in TimeCount.
 * Times are handled as minutes from midnight. GetTotalTime adds up the two main sessions.
 * GetTimeMark and GetTimeMarkEx turn a minute offset into the trading day into an HH:MM label, and
 * the Ex form also walks the extra slots.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 市场类型数据结构
    /// </summary>
    public class StockType : GarvilixBaseClass
    {
        public StockTypeName m_stTypeName; // 市场类型名称
        public ushort m_nStockType; //市场类型
        public short m_nTotal; // 时间段个数
        private short m_nOffset; // 开始时间
        private short m_nPriceUnit; // 价格缩小倍数
        public short m_nTotalTime; // 交易总分钟数
        public short m_nCurTime; // 当前交易时间
        public short m_nAheadOpenTime; // 上午开盘时间
        public short m_nAheadCloseTime; // 上午收盘时间
        public short m_nAfterOpenTime; // 下午开盘时间
        public short m_nAfterCloseTime; // 下午收盘时间
        /// <summary>
        /// Always ten entries, created in the constructor. size() assumes ten, while GetSBytes and
        /// both readers loop over the array's actual length, so the two must agree.
        /// </summary>
        public HSTypeTime[] m_nTimes; // 各时间段引用
        /// <summary>
        /// ReadDataEx adds one for each slot whose open time is not -1 and never resets this field,
        /// so reading again into the same object counts on from the earlier total.
        /// </summary>
        public int TimeCount = 2; // 时间段个数 默认为2个，1为多段时间

        /// <summary>
        /// The name and all ten HSTypeTime slots are allocated up front so the readers can fill
        /// them in place without creating or null-checking them.
        /// </summary>
        public StockType()
        {
            m_stTypeName = new StockTypeName();
            m_nTimes = new HSTypeTime[10];
            for (int i = 0; i < m_nTimes.Length; i++)
            {
                m_nTimes[i] = new HSTypeTime();
            }
        }

        /// <summary>
        /// 给所占字节数 
        /// </summary>
        /// <returns>所占字节数</returns>
        public static int size()
        {
            // 20 name bytes plus ten 2-byte fields plus ten HSTypeTime records, i.e. 40 + 10 ×
            // HSTypeTime.size().
            return StockTypeName.size() + 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2 + HSTypeTime.size() * 10;
        }

        public override int Size()
        {
            return size();
        }
        /// <summary>
        ///  得到该类的字节数组
        /// </summary>
        /// <returns> 字节数组 </returns>
        public override byte[] GetSBytes()
        {
            // This write order is the record layout, private m_nOffset and m_nPriceUnit included.
            // ReadData and ReadDataEx must read the fields in exactly this sequence.
            byte[] p_byData = new byte[Size()];
            int nBegin = 0;
            Array.Copy(m_stTypeName.GetSBytes(), 0, p_byData, nBegin, m_stTypeName.Size());
            nBegin += m_stTypeName.Size();
            Array.Copy(GarvilixConverter.UInt16ToBytes(m_nStockType), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nTotal), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nOffset), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nPriceUnit), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nTotalTime), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nCurTime), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nAheadOpenTime), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nAheadCloseTime), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nAfterOpenTime), 0, p_byData, nBegin, 2);
            nBegin += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(m_nAfterCloseTime), 0, p_byData, nBegin, 2);
            nBegin += 2;
            for (int i = 0; i < m_nTimes.Length; i++)
            {
                Array.Copy(m_nTimes[i].GetSBytes(), 0, p_byData, nBegin, m_nTimes[i].Size());
                nBegin += m_nTimes[i].Size();
            }
            return p_byData;
        }
        /// <summary>
        ///  读取数据
        /// </summary>
        /// <param name="pStockType">市场类型数据</param>
        /// <param name="pData">数据</param>
        /// <param name="nBegin">起始位置</param>
        /// <returns>int</returns>
        public static int ReadData(StockType pStockType, byte[] pData, int nBegin)
        {
            // Both a null target and a negative result from a nested read give -1, not the
            // callee's own value. On success the result is nBegin + size(), provided each nested
            // read consumes its own size.
            if (pStockType == null)
            {
                return -1;
            }
            nBegin = StockTypeName.ReadData(pStockType.m_stTypeName, pData, nBegin);
            if (nBegin < 0)
            {
                return -1;
            }
            pStockType.m_nStockType = (ushort)GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nTotal = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nOffset = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nPriceUnit = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nTotalTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nCurTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAheadOpenTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAheadCloseTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAfterOpenTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAfterCloseTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            for (int i = 0; i < pStockType.m_nTimes.Length; i++)
            {
                // Each slot is filled in place, and a negative offset from any slot stops the
                // read.
                nBegin = HSTypeTime.ReadData(pStockType.m_nTimes[i], pData, nBegin);
                if (nBegin < 0)
                {
                    return -1;
                }
            }
            return nBegin;
        }
        /// <summary>
        ///  读取数据
        /// </summary>
        /// <param name="pStockType">股票类型数据</param>
        /// <param name="pData">数据</param>
        /// <param name="nBegin">起始位置</param>
        /// <returns>int</returns>
        public static int ReadDataEx(StockType pStockType, byte[] pData, int nBegin)
        {
            // Parses exactly like ReadData; the only addition is the TimeCount update inside the
            // slot loop.
            if (pStockType == null)
            {
                return -1;
            }
            nBegin = StockTypeName.ReadData(pStockType.m_stTypeName, pData, nBegin);
            if (nBegin < 0)
            {
                return -1;
            }
            pStockType.m_nStockType = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nTotal = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nOffset = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nPriceUnit = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nTotalTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nCurTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAheadOpenTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAheadCloseTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAfterOpenTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            pStockType.m_nAfterCloseTime = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;

            for (int i = 0; i < pStockType.m_nTimes.Length; i++)
            {
                nBegin = HSTypeTime.ReadData(pStockType.m_nTimes[i], pData, nBegin);
                // Starting from the default of 2, three slots with real open times and seven at -1
                // leave TimeCount at 5.
                if (pStockType.m_nTimes[i].m_nOpenTime != -1)
                {
                    pStockType.TimeCount++;
                }
                if (nBegin < 0)
                {
                    return -1;
                }
            }
            return nBegin;
        }
        /// <summary>
        ///  获取交易总时间
        /// </summary>
        /// <returns>int 时间</returns>
        public short GetTotalTime()
        {
            // Adds the afternoon and morning session lengths. E.g. 570–690 and 780–900 give 120 +
            // 120 = 240. An overnight pair 900–1440 and 0–90 gives 540 + 90 = 630.
            short totalTime = (short)(m_nAfterCloseTime - m_nAfterOpenTime + m_nAheadCloseTime - m_nAheadOpenTime);
            return totalTime;
        }
        /// <summary>
        ///  根据时间标记 获取字符串
        /// </summary>
        /// <param name="nMinute">最小时间标记</param>
        /// <returns>string 时间</returns>
        public string GetTimeMark(int nMinute)
        {
            // nMinute counts from the morning open up to the morning length, and past that from
            // the afternoon open. With bounds 570/690/780/900, 120 gives 690 (11:30) and 121 gives
            // 780 + 1 (13:01). With 900/1440/0/90, 600 gives 0 + 60 (01:00), and 540 gives 1440,
            // which % 24 shows as 00:00.
            int day = 0;
            int min = 0;
            int nDist = m_nAheadCloseTime - m_nAheadOpenTime;
            if (nMinute <= nDist)
            {
                day = (m_nAheadOpenTime + nMinute) / 60 % 24;
                min = (m_nAheadOpenTime + nMinute) % 60;
            }
            else
            {
                day = (m_nAfterOpenTime + nMinute - nDist) / 60 % 24;
                min = (m_nAfterOpenTime + nMinute - nDist) % 60;
            }
            string strDay = day + "";
            string strMin = min + "";

            // A one-digit value gets a leading 0. For non-negative inputs the hour is below 24 and
            // the minute below 60, so neither has more than two digits.
            return (strDay.Length == 2 ? strDay : "0" + strDay) + ":" + (strMin.Length == 2 ? strMin : "0" + strMin);
        }

        /// <summary>
        ///  根据时间标记 获取字符串
        /// </summary>
        /// <param name="nMinute">最小时间标记</param>
        /// <returns>string 时间</returns>
        public string GetTimeMarkEx(int nMinute)
        {

            int day = 0;
            int min = 0;
            int nDist = m_nAheadCloseTime - m_nAheadOpenTime;
            // nTotal is the two-session length, as in GetTotalTime. Offsets past it are looked up
            // in the extra slots.
            int nTotal = m_nAfterCloseTime - m_nAfterOpenTime + m_nAheadCloseTime - m_nAheadOpenTime;
            int nTotalTime = nTotal;
            if (nMinute <= nDist)
            {
                day = (m_nAheadOpenTime + nMinute) / 60 % 24;
                min = (m_nAheadOpenTime + nMinute) % 60;
            }
            else if (nMinute <= nTotal)
            {
                day = (m_nAfterOpenTime + nMinute - nDist) / 60 % 24;
                min = (m_nAfterOpenTime + nMinute - nDist) % 60;
            }
            else
            {
                int i;
                // Walks the slots in order until one has open time -1, adding each slot's
                // GetDist() to the running total. The first slot whose total reaches nMinute gives
                // the time: its open time plus the minutes past the total before it. E.g. nTotal
                // 240 and a slot opening at 1260 with GetDist() 60: nMinute 250 gives 1260 + 10,
                // i.e. 21:10. If no slot reaches nMinute, day and min stay 0 and the result is
                // 00:00.
                for (i = 0; i < m_nTimes.Length; i++)
                {
                    if (m_nTimes[i].m_nOpenTime == -1)
                    {
                        break;
                    }
                    nTotalTime = nTotalTime + m_nTimes[i].GetDist();
                    if (nMinute <= nTotalTime)
                    {
                        day = (m_nTimes[i].m_nOpenTime + nMinute - (nTotalTime - m_nTimes[i].GetDist())) / 60 % 24;
                        min = (m_nTimes[i].m_nOpenTime + nMinute - (nTotalTime - m_nTimes[i].GetDist())) % 60;
                        break;
                    }
                    if (i >= m_nTimes.Length)
                    {
                        day = (m_nTimes[i].m_nOpenTime + nMinute - (nTotalTime - m_nTimes[i].GetDist())) / 60 % 24;
                        min = (m_nTimes[i].m_nOpenTime + nMinute - (nTotalTime - m_nTimes[i].GetDist())) % 60;
                    }
                }

            }
            string strDay = day + "";
            string strMin = min + "";

            return (strDay.Length == 2 ? strDay : "0" + strDay) + ":" + (strMin.Length == 2 ? strMin : "0" + strMin);
        }

    }
}
