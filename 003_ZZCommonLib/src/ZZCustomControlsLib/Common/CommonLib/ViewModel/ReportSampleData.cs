/*
 * Declares an internal class ReportSampleData whose only constructor takes no arguments and sets
 * nothing.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class ReportSampleData
    {
        public ReportSampleData()
        {

        }
    }
}
