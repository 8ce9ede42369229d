using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.UI.SampleData
{
    /// <summary>
    /// SampleDataSource initializes with placeholder data rather than live production
    /// data so that sample data is provided at both design-time and run-time.
    /// </summary>
    class DMarketGroupsFactory
    {
        private static DMarketGroupsFactory Instance = new DMarketGroupsFactory();

        private MarketGroups _allGroups = new MarketGroups(bInit:true);

        public MarketGroups OneGroups
        {
            get
            {
                return _allGroups;
            }
        }

        public static MarketGroups GetGroups()
        {
            return Instance.OneGroups;
        }
    }
}
