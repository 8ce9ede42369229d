/*
 * Holds one stock's initial record (a CodeInfo code, a 16-byte GBK name field, previous close and
 * five-day volume) and converts it to and from bytes using GarvilixConverter and CodeInfo's own
 * size, GetSBytes and ReadData. The name text may carry a second part after a null character,
 * which GetStockUserInfo splits out for the user-facing copy. ReadData fills an instance the
 * caller already holds and returns the next read offset, so reads can be chained across one
 * buffer. It returns -1 when the instance is null or the code read fails.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    using System;
    using ALNOVIK.Garvilix.Common.Help;

    public class StockInitInfo : GarvilixBaseClass
    {
        public CodeInfo m_ciStockCode;
        public short m_nSize;
        public string m_cStockName;
        public int m_lPrevClose;
        public int m_l5DayVol;

        public StockInitInfo()
            : base()
        {
            // Starts at 16, the same value as the fixed name-field width used by size() and
            // GetSBytes.
            this.m_nSize = 0x10;
            this.m_cStockName = "";
            this.m_ciStockCode = new CodeInfo();
            this.m_lPrevClose = 0;
            this.m_l5DayVol = 0;
        }

        public StockUserInfo GetStockUserInfo()
        {
            StockUserInfo info = new StockUserInfo();
            // A null at position 0 does not count as a separator because of the index > 0 test, so
            // the whole string is then trimmed and the second part stays empty.
            int index = this.m_cStockName.IndexOf('\0');
            info.m_cStockName = (index > 0) ? this.m_cStockName.Substring(0, index) : this.m_cStockName.Trim();
            // For "ABC\0XYZ" the name becomes "ABC" and this field gets the trimmed text from the
            // null onward.
            info.m_cStockPYJC = (index > 0) ? this.m_cStockName.Substring(index).Trim() : "";
            // Assigns the same CodeInfo object, so the returned info and this record share one
            // code instance.
            info.m_ciStockCode = this.m_ciStockCode;
            info.m_l5DayVol = this.m_l5DayVol;
            info.m_lPrevClose = this.m_lPrevClose;
            return info;
        }

        public string GetStockName()
        {
            int index = this.m_cStockName.IndexOf('\0');
            if (index > 0)
            {
                return this.m_cStockName.Substring(0, index);
            }
            return this.m_cStockName;
        }

        public string GetCode()
        {
            if (this.m_ciStockCode != null)
            {
                return this.m_ciStockCode.GetCode();
            }
            return "";
        }

        public string GetPyjc()
        {
            // Takes four characters starting at position 12, so only a name string of at least 16
            // characters yields a value; a shorter string gives "".
            if (this.m_cStockName.Length >= 0x10)
            {
                return this.m_cStockName.Substring(12, 4);
            }
            return "";
        }

        public static int size()
        {
            // Fixed length: 16 name bytes, the code, then two 4-byte integers, whatever the name's
            // actual length.
            return 0x10 + CodeInfo.size() + 4 + 4;
        }

        public override int Size()
        {
            return size();
        }

        public override byte[] GetSBytes()
        {
            byte[] destination = new byte[this.Size()];
            int destinationIndex = 0;
            byte[] nameBytes = GarvilixConverter.StringToGbkBytes(this.m_cStockName);
            int length = nameBytes.Length;
            // Encoded name bytes past 16 are cut off, so a long GBK name can lose its tail.
            if (length > 0x10)
            {
                length = 0x10;
            }
            Array.Copy(nameBytes, 0, destination, destinationIndex, length);
            destinationIndex += length;
            for (int i = 0; i < (0x10 - length); i++)
            {
                destination[destinationIndex + i] = 0;
                destinationIndex++;
            }
            // The code block follows the 16-byte name area, then previous close and five-day
            // volume as 4-byte integers.
            Array.Copy(this.m_ciStockCode.GetSBytes(), 0, destination, destinationIndex, this.m_ciStockCode.Size());
            destinationIndex += this.m_ciStockCode.Size();
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_lPrevClose), 0, destination, destinationIndex, 4);
            destinationIndex += 4;
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_l5DayVol), 0, destination, destinationIndex, 4);
            return destination;
        }

        public static int ReadData(StockInitInfo pStockInitInfo, byte[] pData, int nBegin)
        {
            if (pStockInitInfo == null)
            {
                return -1;
            }
            // Input order starts with the code; a negative offset from CodeInfo.ReadData stops the
            // read with -1 before any other field is touched.
            nBegin = CodeInfo.ReadData(pStockInitInfo.m_ciStockCode, pData, nBegin);
            if (nBegin < 0)
            {
                return -1;
            }
            pStockInitInfo.m_lPrevClose = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            pStockInitInfo.m_l5DayVol = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            // In this input layout a 2-byte size field comes between the volume and the 16-byte
            // GBK name.
            pStockInitInfo.m_nSize = GarvilixConverter.BytesToInt16(pData, nBegin);
            nBegin += 2;
            string str = GarvilixConverter.BytesToStringForGBK(pData, nBegin, 0x10);
            int index = str.IndexOf("\0");
            // Text after the first null is dropped; a null at position 0 leaves the string as
            // decoded.
            if (index > 0)
            {
                str = str.Substring(0, index);
            }
            pStockInitInfo.m_cStockName = str;
            nBegin += 0x10;
            return nBegin;
        }
    }
}
