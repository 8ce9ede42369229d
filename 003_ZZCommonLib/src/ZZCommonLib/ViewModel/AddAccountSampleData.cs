 using ALNOVIK.Garvilix.Common.DbLib;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class AddAccountSampleData
    {
        public AddAccountSampleData()
        {
        }
    }
}
