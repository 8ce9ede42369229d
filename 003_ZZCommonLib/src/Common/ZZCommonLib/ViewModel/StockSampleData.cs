/*
 * An empty internal class whose only member is a parameterless constructor.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class StockSampleData
    {
        public StockSampleData()
        { 
        }
    }
}
