/*
 * Holds a bindable ObservableCollection of GarvilixNineCellItem entries for a nine-cell layout.
 * The Items setter goes through the base class's SetProperty, while the constructor leaves the
 * initial empty collection in place.
 */
using ALNOVIK.Garvilix.Common.UserControls;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.Storage;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixNineCellData : GarvilixBindableBase
    {
        public GarvilixNineCellData()
        {
           
        }


        /// <summary>
        /// Starts as an empty collection, so Items is not null unless something assigns null to it.
        /// </summary>
        private ObservableCollection<GarvilixNineCellItem> items = new ObservableCollection<GarvilixNineCellItem>();
        public ObservableCollection<GarvilixNineCellItem> Items
        { 
            get 
            { 
                return items; 
            } 
            set
            {
                SetProperty(ref items, value);
            }
        }



        public async static Task<GarvilixNineCellData> GetNineCell(int action = 0)
        {
            return null;
        }
    }
}
