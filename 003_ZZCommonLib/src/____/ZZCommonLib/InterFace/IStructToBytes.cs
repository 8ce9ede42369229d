/*
 * Contract for serializing an object into a byte array through GetBytes.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IStructToBytes
    {
        byte[] GetBytes();
    }
}
