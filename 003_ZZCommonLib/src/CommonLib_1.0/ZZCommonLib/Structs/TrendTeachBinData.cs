/*
 * Parses a 34-byte record: a 16-byte Unicode name, two single bytes, two 32-bit integers stored as
 * doubles, then a 64-bit integer.
 */
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    public class TrendTeachBinData
    {
        public string StockName;
        public byte Decimal;
        public byte Units;
        public double MaxPrice;
        public double MinPrice;
        public double FreeVolume;

        public void ReadData(byte[] data)
        {
            // A buffer shorter than 16 + 1 + 1 + 4 + 4 + 8 = 34 bytes leaves every field at its
            // previous value.
            if (data.Length < (16 + 1 + 1 + 4 + 4 + 8))
                return;
            int nBegin = 0;
            this.StockName = GarvilixConverter.BytesToStringUnicode(data, nBegin, 16);
            nBegin += 16;
            this.Decimal = data[nBegin];
            nBegin++;
            this.Units = data[nBegin];
            nBegin++;
            this.MaxPrice = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
            this.MinPrice = GarvilixConverter.BytesToInt32(data, nBegin);
            nBegin += 4;
            this.FreeVolume = GarvilixConverter.BytesToInt64(data, nBegin);
            nBegin += 8;
        }
    }
}
