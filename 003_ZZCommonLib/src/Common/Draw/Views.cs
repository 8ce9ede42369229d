/*
 * Declares an empty internal class DrawViews in this namespace.
 */
namespace ALNOVIK.Garvilix.Common.Draw.Views
{
    class DrawViews
    {
    }
}
