/*
 * Declares an empty internal class with no fields or methods.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    class Class1
    {

    }
}
