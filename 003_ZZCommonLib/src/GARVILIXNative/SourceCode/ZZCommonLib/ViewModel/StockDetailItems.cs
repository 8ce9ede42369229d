/*
 * Declares an empty ObservableCollection of StockDetailItem and an empty StockRealDataItem class
 * with only a constructor.
 */
using ALNOVIK.Garvilix.Common.Container;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    using System.Collections.ObjectModel;
    using ALNOVIK.Garvilix.Common.Help;
    using ALNOVIK.Garvilix.Common.Structs;

    internal class StockDetailItems : ObservableCollection<StockDetailItem>
    {
    }

    public class StockRealDataItem
	 {
		 public StockRealDataItem()
	     {
	     }
	 }
}
