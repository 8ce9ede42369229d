/*
 * Decoders for fixed-layout real-time market records: a five-level bid/ask quote with extra
 * fields, an index summary, an extended stock record and a single trade tick. Each ReadData reads
 * fields from a byte array with GarvilixConverter and advances an offset by each field's width, so
 * the order and widths in ReadData define the byte layout. MSStockRealTime, MSIndexRealTime and
 * MSTick take the offset by ref, so the caller's offset lands just past the record. MSRealTimeEx
 * takes it by value, so the caller's offset stays where it was.
 */
namespace ALNOVIK.Garvilix.Common.Structs
{
    using ALNOVIK.Garvilix.Common.Help;

    /// <summary>
    /// Quote levels 1 to 3 for buy and sell come before levels 4 and 5, both in declaration and in
    /// read order; each level is a signed 4-byte price followed by an unsigned 4-byte count.
    /// </summary>
    public class MSStockRealTime
    {
        public int m_lBuyPrice1;
        public uint m_lBuyCount1;

        public int m_lBuyPrice2;
        public uint m_lBuyCount2;

        public int m_lBuyPrice3;
        public uint m_lBuyCount3;

        public int m_lSellPrice1;
        public uint m_lSellCount1;

        public int m_lSellPrice2;
        public uint m_lSellCount2;

        public int m_lSellPrice3;
        public uint m_lSellCount3;

        public int m_lBuyPrice4;
        public uint m_lBuyCount4;

        public int m_lBuyPrice5;
        public uint m_lBuyCount5;

        public int m_lSellPrice4;
        public uint m_lSellCount4;

        public int m_lSellPrice5;
        public uint m_lSellCount5;

        /// <summary>
        /// After the ten levels come two unsigned 2-byte fields and a 4-byte m_lNow, in that order.
        /// </summary>
        public ushort m_lNewKind;
        public ushort m_lNationalDebtRatio;
        public int m_lNow;

        /// <summary>
        /// Consumes 10 levels × 8 bytes + 2 + 2 + 4 = 88 bytes, so nBegin ends 88 past where it
        /// started.
        /// </summary>
        public void ReadData(byte[] pData, ref int nBegin)
        {
            // Buy levels 1 to 3 are read first; sell levels 1 to 3 follow before buy levels 4 and
            // 5.
            this.m_lBuyPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lBuyCount1 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lBuyPrice2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lBuyCount2 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lBuyPrice3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lBuyCount3 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lSellPrice1 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lSellCount1 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lSellPrice2 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lSellCount2 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lSellPrice3 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lSellCount3 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lBuyPrice4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lBuyCount4 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lBuyPrice5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lBuyCount5 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lSellPrice4 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lSellCount4 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            this.m_lSellPrice5 = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lSellCount5 = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;

            // These two 2-byte fields are read as unsigned values, unlike the signed 4-byte
            // prices.
            this.m_lNewKind = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;

            this.m_lNationalDebtRatio = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;

            this.m_lNow = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
        }
    }

    /// <summary>
    /// Index summary record whose readable part mixes 2-byte and 4-byte fields; the field widths
    /// below must match the source exactly or every later field shifts.
    /// </summary>
    public class MSIndexRealTime
    {
        public ushort m_nRiseCount;
        public ushort m_nFallCount;
        public ushort m_nx;

        /// <summary>
        /// Buy and sell counts here are signed 4-byte values, unlike the unsigned counts in
        /// MSStockRealTime.
        /// </summary>
        public int m_lBuyCount;
        public int m_lSellCount;

        public short m_nLead;
        public short m_nRiseTrend;
        public short m_nFallTrend;
        public short m_nBuyGasMain;
        /// <summary>
        /// m_nBuyGasTop is 4 bytes on the wire while the fields around it are 2 bytes.
        /// </summary>
        public int m_nBuyGasTop;
        public short m_nSaleGasMain;
        public short m_nSaleGasTop;
        public ushort m_nTotals;
        public int m_lADL;

        private short m_sq5a;
        private int m_np6a;
        private int m_nq6a;

        private int m_nx2;
        private int m_nx3;

        private int m_np7a;
        private int m_nq7a;

        private int m_np8a;
        private int m_nq8a;

        private int m_np9a;
        private int m_nq9a;

        private int m_np10a;
        private int m_nq10a;

        private ushort m_usNew_kinda;

        /// <summary>
        /// Reads 6 + 8 + 8 + 4 + 6 + 4 = 36 bytes, moving nBegin 36 past its start.
        /// </summary>
        public void ReadData(byte[] pData, ref int nBegin)
        {
            this.m_nRiseCount = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            this.m_nFallCount = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            this.m_nx = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            this.m_lBuyCount = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_lSellCount = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            this.m_nLead = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            this.m_nRiseTrend = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            this.m_nFallTrend = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            this.m_nBuyGasMain = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            // The single 4-byte read in this run of 2-byte fields; changing its width would shift
            // m_nSaleGasMain and everything after it.
            this.m_nBuyGasTop = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.m_nSaleGasMain = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            this.m_nSaleGasTop = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            this.m_nTotals = GarvilixConverter.BytesToUInt16(pData, nBegin);
            nBegin += 2;
            // Last field read; nBegin now points just past the 36-byte record.
            this.m_lADL = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
        }
    }

    /// <summary>
    /// Extended per-stock record with swing, ratio, market and valuation fields.
    /// </summary>
    public class MSRealTimeEx
    {
        public int CapSwing;
        public int Captiao;
        public int ZhenFu;
        public int LiangBi;

        public byte Flag;
        public string MarketName;
        public string MarketCode;
        public int MarketCaptiao;

        public int ShiYingLv;// 市盈率
        public int JinZiCHan;// 净资产
        public int Total;    // 总市值
        public int FreeVolume;// 流通量

        /// <summary>
        /// nBegin is a value parameter, so the caller's offset does not move; the record spans 4×4
        /// + 1 + 16 + 6 + 5×4 = 59 bytes, which the caller must skip itself.
        /// </summary>
        public void ReadData(byte[] pData, int nBegin)
        {
            CapSwing = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            Captiao = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            ZhenFu = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            LiangBi = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            // A single raw byte, with no conversion.
            Flag = pData[nBegin];
            ++nBegin;

            // MarketName occupies 16 bytes of Unicode text and MarketCode 6 bytes read by
            // BytesToString, as the offset steps show.
            MarketName = GarvilixConverter.BytesToStringUnicode(pData, nBegin, 16);
            nBegin += 16;

            MarketCode = GarvilixConverter.BytesToString(pData, nBegin, 6);
            nBegin += 6;

            MarketCaptiao = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            // Four trailing signed 4-byte values close the record.
            ShiYingLv = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            JinZiCHan = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            Total = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            FreeVolume = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
        }

    }

    /// <summary>
    /// One trade tick: time as separate hour and minute bytes, price, volume and a flag byte.
    /// </summary>
    public class MSTick
    {
        public byte Hour;
        public byte Minutes;
        public int Price;
        public int Volum;
        public byte Flag;

        /// <summary>
        /// Reads 1 + 1 + 4 + 4 + 1 = 11 bytes, leaving nBegin 11 past its start.
        /// </summary>
        public void ReadData(byte[] pData, ref int nBegin)
        {
            this.Hour = pData[nBegin];
            ++nBegin;
            this.Minutes = pData[nBegin];
            ++nBegin;
            this.Price = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.Volum = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            this.Flag = pData[nBegin];
            ++nBegin;
        }
    }
}
