/*
 * Detail item that fans each real-time update out to as many as four child IShow views, skipping
 * any left null.
 */
using System.Runtime.Serialization.Json;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Container;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class StockDetailItem : StockCommon, IShow
    {
        public IShow realItem = null;
        public IShow BuySellItem = null;
        public IShow LastDetailItem = null;
        public IShow F10Item = null;
        public StockDetailItem()
        {

        }
        public StockDetailItem(ushort stockType)
            : base()
        {

        }
        /// <summary>
        /// Children are called in a fixed order, realItem, BuySellItem, LastDetailItem, then
        /// F10Item, each with the same sender and arguments.
        /// </summary>
        public void OnRTShow(object sender, InterFace.GarvilixRTDataArgs e)
        {
            if (realItem != null)
            {
                realItem.OnRTShow(sender, e);
            }
            if (BuySellItem != null)
            {
                BuySellItem.OnRTShow(sender, e);
            }
            if (LastDetailItem != null)
            {
                LastDetailItem.OnRTShow(sender, e);
            }
            if(F10Item != null)
            {
                F10Item.OnRTShow(sender, e);
            }
        }
    }
}
