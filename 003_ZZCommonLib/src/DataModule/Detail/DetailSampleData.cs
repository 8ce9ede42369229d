/*
 * Holds the view state for a quote detail panel: the display type as a number and a name, a list
 * of items, and the detail item currently shown. OnRTShow passes real-time data events on to that
 * current item, and drops them while no item is selected.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    using System.Collections.ObjectModel;
    using ALNOVIK.Garvilix.Common.AppData;
    using ALNOVIK.Garvilix.Common.Container;
    using ALNOVIK.Garvilix.Common.Help;
    using ALNOVIK.Garvilix.Common.InterFace;

    class DetailSampleData
    {
    }

    /// <summary>
    /// 盘口明晰类
    /// </summary>
    public class StockDetailGroup : GroupItemCommon, IShow
    {


        public string PushInfo;

        private int _detailType = 0;

        /// <summary>
        /// 当前使用的类型
        /// </summary>
        public int DetailPoreyType
        {
            get { return _detailType; }

            set
            {

                SetProperty(ref _detailType, value);
            }
        }
        /// <summary>
        /// Public backing field: assigning it directly skips SetProperty, so bound views are not
        /// told of the change; the default name is 分时.
        /// </summary>
        public string _detailTypeName = "分时";

        public string DetailTypeName
        {
            get { return _detailTypeName; }

            set
            {

                SetProperty(ref _detailTypeName, value);
            }
        }
        /// <summary>
        /// SelectIndex and IndexType are plain fields, so changing them raises no change
        /// notification.
        /// </summary>
        public int SelectIndex = 0;

        public int IndexType = 0;


        private ObservableCollection<object> _items = new ObservableCollection<object>();

        private StockDetailItem _curDetailItem;


        public StockDetailItem CurDetailItem
        {
            get { return _curDetailItem; }

            set { SetProperty(ref _curDetailItem, value); }
        }

        public ObservableCollection<object> Items
        {
            get { return _items; }
            set
            {

                SetProperty(ref _items, value);
            }
        }
        public void OnRTShow(object sender, Common.InterFace.GarvilixRTDataArgs e)
        {
            GarvilixLog.Write("TechTrendDetail OnRTShow", TraceLevel.Off);
            // When no detail item is selected there is nothing to pass the event to, so it is
            // ignored.
            if (this.CurDetailItem == null)
            {
                return;
            }
            this.CurDetailItem.OnRTShow(sender, e);
        }
    }
}
