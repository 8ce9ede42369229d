/*
 * Declares an empty internal class GarvilixRect with no members.
 */
namespace ALNOVIK.Garvilix.Common.Draw
{
    class GarvilixRect
    {
    }
}
