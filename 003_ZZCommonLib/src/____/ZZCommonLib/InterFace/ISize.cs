/*
 * Contract with two methods, Size and SizeEx, each returning an int.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface ISize
    {
        int Size();
        int SizeEx();
    }
}
