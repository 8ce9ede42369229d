/*
 * Parses a 46-byte record from the start of a buffer: a 16-byte Unicode name, two 32-bit values,
 * one byte each for Decimal and Units, then a 32-bit, a 64-bit and two more 32-bit integers. The
 * integer values are stored into long and double fields unchanged.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    public class TrendFSBinData
    {
        public string StockName;
        public long PreColse;
        public long OpenPrice;
        public byte Decimal;
        public byte Units;
        public double Consult;
        public double FreeVolume;
        public double MaxPrice;
        public long NowVolume;

        public void ReadData(byte[] data)
        {
            int nBegin = 0;
            this.StockName = GarvilixConverter.BytesToStringUnicode(data, nBegin, 16);
            nBegin += 16;
            this.PreColse = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
            this.OpenPrice = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
            this.Decimal = data[nBegin];
            nBegin++;
            this.Units = data[nBegin];
            nBegin++;
            this.Consult = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
            // FreeVolume is the only 8-byte field, read at offset 16 + 4 + 4 + 1 + 1 + 4 = 30.
            this.FreeVolume = GarvilixConverter.BytesToInt64(data, nBegin);
            nBegin += 8;
            this.MaxPrice = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
            this.NowVolume = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
        }
    }
}
