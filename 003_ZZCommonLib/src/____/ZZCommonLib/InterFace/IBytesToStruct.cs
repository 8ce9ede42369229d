/*
 * Contract for filling an object from a byte array, returning whether reading succeeded.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IBytesToStruct
    {
        bool ReadData(byte[] source);
    }
}
