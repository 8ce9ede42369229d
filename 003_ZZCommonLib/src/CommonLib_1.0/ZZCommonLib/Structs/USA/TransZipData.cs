/*
 * Holds a type code, an alignment value, and compressed and original lengths as plain fields.
 */
namespace ALNOVIK.Garvilix.Common.Structs
{
    public class TransZipData
    {
        public ushort m_nType;
        public short m_nAlignment;
        public int m_lZipLen;
        public int m_lOrigLen;

        public TransZipData()
        {

        }
    }
}
