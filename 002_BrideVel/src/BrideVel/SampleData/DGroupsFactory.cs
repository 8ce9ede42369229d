using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.UI.SampleData
{
    /// <summary>
    /// SampleDataSource initializes with placeholder data rather than live production
    /// data so that sample data is provided at both design-time and run-time.
    /// </summary>
    class DGroupsFactory
    {
        private static DGroupsFactory Instance = new DGroupsFactory();

        private Groups _allGroups = new Groups(bInit:true);

        public Groups OneGroups
        {
            get
            {
                return _allGroups;
            }
        }

        public static Groups GetGroups()
        {
            return Instance.OneGroups;
        }
    }
}
