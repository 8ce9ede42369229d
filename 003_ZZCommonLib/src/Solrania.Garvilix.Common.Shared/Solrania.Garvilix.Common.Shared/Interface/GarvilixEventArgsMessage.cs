/*
 * Defines the event-argument types that hand real-time data dictionaries or send caches to event
 * handlers, plus a plain command holder with an id, a parameter and a stock code. Each argument
 * class stores what its constructor receives in a public field, and handlers read that field.
 */
using ALNOVIK.Garvilix.Common.Structs;
using System;
using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.InterFace
{
    public abstract class GarvilixEventArgs : EventArgs
    {
        protected GarvilixEventArgs()
        {

        }
    }

    public class GarvilixRTDataArgs : GarvilixEventArgs
    {
        public Dictionary<ushort, object> RTData;
        /// <summary>
        /// Not set by the constructor, so it stays null unless a caller assigns it after
        /// construction.
        /// </summary>
        public Dictionary<DataHead, object> RTDataEx;
		public GarvilixRTDataArgs(Dictionary<ushort, object> rtData)
        {
            RTData = rtData;
        }
    }

    public class GarvilixSendCasheArgs : GarvilixEventArgs
    {
        public ALNOVIK.Garvilix.Common.StockData.GarvilixHqSendCashe DataCashe;

        public GarvilixSendCasheArgs(ALNOVIK.Garvilix.Common.StockData.GarvilixHqSendCashe sendCashe)
        {
            DataCashe = sendCashe;
        }
    }

    public class GarvilixJySendCasheArgs : GarvilixEventArgs
    {
        public ALNOVIK.Garvilix.Common.StockData.GarvilixJySendCashe DataCashe;

        public GarvilixJySendCasheArgs(ALNOVIK.Garvilix.Common.StockData.GarvilixJySendCashe sendCashe)
        {
            DataCashe = sendCashe;
        }
    }

    public class GarvilixSplitCommand
    {
        public int Id { get; set; }
        public object Param { get; set; }
        public string StockCode { get; set; }
    }
}
