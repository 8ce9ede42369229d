
/*
 * Declares an empty class with a parameterless constructor and no members.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class AddAccountSampleData
    {
        public AddAccountSampleData()
        {
        }
    }
}
