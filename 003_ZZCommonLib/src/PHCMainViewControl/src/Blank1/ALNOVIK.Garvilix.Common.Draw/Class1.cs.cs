/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace ALNOVIK.Garvilix.Common.Draw
{
    using ALNOVIK.Garvilix.Common.Draw.HQFenshiBase;

    internal class Class1
    {
    }
}
