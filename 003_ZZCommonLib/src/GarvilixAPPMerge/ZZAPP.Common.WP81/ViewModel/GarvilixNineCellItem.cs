/*
 * Plain data for one cell: title, image path, action and block codes, a sub-item flag and a
 * description. Its auto-properties do not go through SetProperty.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixNineCellItem : GarvilixBindableBase
    {
        public GarvilixNineCellItem()
        {
        }

        public string Title { get; set; }
        public string ImagePath { get; set; }
        public string ActionNum { get; set; }
        public bool IsHaveSub { get; set; }
        public string BlockNum { get; set; }
        public string Description { get; set; }
    }
}
