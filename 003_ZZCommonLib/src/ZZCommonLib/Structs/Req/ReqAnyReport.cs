/*
 * Request for a report over a set of stock codes: a 16-byte fixed part (code type, begin, count,
 * ascending flag, alignment byte, column id, code count, alignment word) followed by m_nSize
 * CodeInfo entries. The constructors keep the count and the array in step, leaving them empty,
 * filling the array with blank codes or taking codes from a SelberelStockUserInfos collection.
 * GetSBytes writes everything into a buffer sized by Size().
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    using System;
    using ALNOVIK.Garvilix.Common.Help;
    

    public class ReqAnyReport : GarvilixBaseClass
    {
        public ushort m_cCodeType;
        public short m_nBegin;
        public short m_nCount;
        public byte m_bAscending;
        public byte m_cAlignment;
        public int m_nColID;
        public short m_nSize;
        public short m_nAlignment;
        public CodeInfo[] m_sAnyReportData;

        public ReqAnyReport()
        {
            this.m_nSize = 0;
            this.m_sAnyReportData = null;
        }

        /// <summary>
        /// A zero count leaves the array null; any other count gets that many blank CodeInfo
        /// entries.
        /// </summary>
        public ReqAnyReport(short nSize)
        {
            if (nSize != 0)
            {
                this.m_nSize = nSize;
                this.m_sAnyReportData = new CodeInfo[nSize];
                for (int i = 0; i < nSize; i++)
                {
                    this.m_sAnyReportData[i] = new CodeInfo();
                }
            }
            else
            {
                this.m_nSize = 0;
                this.m_sAnyReportData = null;
            }
        }

        public ReqAnyReport(SelberelStockUserInfos ayCodeInfos)
        {
            // A null or empty collection gives the same empty state as the default constructor.
            if (ayCodeInfos == null || ayCodeInfos.Count == 0)
            {
                this.m_nSize = 0;
                this.m_sAnyReportData = null;
                return;
            }

            // The collection count is cast to short for the 2-byte count field.
            this.m_nSize = (short)ayCodeInfos.Count;
            this.m_sAnyReportData = new CodeInfo[this.m_nSize];
            for (int i = 0; i < this.m_nSize; i++)
            {
                this.m_sAnyReportData[i] = new CodeInfo();
                // The blank CodeInfo is replaced at once by the item's own code object, so the
                // array shares those objects with the collection.
                this.m_sAnyReportData[i] = ayCodeInfos[i].m_ciStockCode;
            }
        }

        public static int size()
        {
            // 16 fixed bytes plus one CodeInfo slot.
            return 0x10 + CodeInfo.size();
        }

        public override int Size()
        {
            // m_nSize 2 gives 16 bytes plus three code sizes, while GetSBytes fills 16 bytes plus
            // two codes, so the final block stays zero.
            if (this.m_nSize > 0)
            {
                return (size() + (this.m_nSize * CodeInfo.size()));
            }
            return size();
        }

        public override byte[] GetSBytes()
        {
            byte[] destination = new byte[this.Size()];
            int destinationIndex = 0;

            Array.Copy(GarvilixConverter.UInt16ToBytes(this.m_cCodeType), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nBegin), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nCount), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            destination[destinationIndex] = this.m_bAscending;
            destinationIndex++;
            destination[destinationIndex] = this.m_cAlignment;
            destinationIndex++;
            Array.Copy(GarvilixConverter.Int32ToBytes(this.m_nColID), 0, destination, destinationIndex, 4);
            destinationIndex += 4;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nSize), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            Array.Copy(GarvilixConverter.Int16ToBytes(this.m_nAlignment), 0, destination, destinationIndex, 2);
            destinationIndex += 2;
            if ((this.m_nSize != 0) && (this.m_sAnyReportData == null))
            {
                this.m_sAnyReportData = new CodeInfo[this.m_nSize];
            }
            // Each entry writes its own Size() bytes, so the codes sit back to back after the
            // 16-byte fixed part.
            for (int i = 0; i < this.m_nSize; i++)
            {
                Array.Copy(this.m_sAnyReportData[i].GetSBytes(), 0, destination, destinationIndex,
                           this.m_sAnyReportData[i].Size());
                destinationIndex += this.m_sAnyReportData[i].Size();
            }

            return destination;
        }
    }
}
