/*
 * Empty internal class with no members; nothing in it runs.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class AppBarSampleData
    {
    }
}
