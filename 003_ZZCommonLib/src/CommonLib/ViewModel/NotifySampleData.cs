/*
 * Declares an internal class NotifySampleData whose only constructor takes no arguments and sets
 * nothing.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class NotifySampleData
    {
        public NotifySampleData()
        {

        }
    }
}
