/*
 * Defines an abstract bindable base for market list entries. It holds an id, a display name, an
 * action number, two pairs of open and close times (Ahead and After), a total time, a template
 * type, a background color and an extra condition string; all are strings except TempType. The
 * constructors write the backing fields directly, so during construction only TempType is set
 * through its notifying property.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 用于分组项页的示例数据。
    /// </summary>
    internal class MarketSampleData
    {
        public MarketSampleData()
        {
        }
    }

    /// <summary>
    /// Derives from BindableBase, whereas the info and login view models derive from
    /// GarvilixBindableBase.
    /// </summary>
    public abstract class MarketGroupItemCommon : BindableBase
    {
        private string _background = GarvilixColors.UserStockBackground.ToString();
        public string Background
        {
            get { return _background; }
            set { this.SetProperty(ref _background, value); }
        }

        private string _uniqueId = string.Empty;
        public string UniqueId
        {
            get { return _uniqueId; }
            set { this.SetProperty(ref _uniqueId, value); }
        }

        private string _marketName = string.Empty;
        public string MarketName
        {
            get { return _marketName; }
            set { this.SetProperty(ref _marketName, value); }
        }

        private string _marketActionNum = string.Empty;
        public string MarketActionNum
        {
            get { return _marketActionNum; }
            set { this.SetProperty(ref _marketActionNum, value); }
        }

        /// <summary>
        /// Times are kept exactly as the strings given; nothing here parses them or checks their
        /// format or order.
        /// </summary>
        private string _marketAheadOpenTime = string.Empty;
        public string MarketAheadOpenTime
        {
            get { return _marketAheadOpenTime; }
            set { this.SetProperty(ref _marketAheadOpenTime, value); }
        }

        private string _marketAheadCloseTime = string.Empty;
        public string MarketAheadCloseTime
        {
            get { return _marketAheadCloseTime; }
            set { this.SetProperty(ref _marketAheadCloseTime, value); }
        }

        private string _marketAfterOpenTime = string.Empty;
        public string MarketAfterOpenTime
        {
            get { return _marketAfterOpenTime; }
            set { this.SetProperty(ref _marketAfterOpenTime, value); }
        }

        private string _marketAfterCloseTime = string.Empty;
        public string MarketAfterCloseTime
        {
            get { return _marketAfterCloseTime; }
            set { this.SetProperty(ref _marketAfterCloseTime, value); }
        }

        private string _marketTotalTime = string.Empty;

        public string MarketTotalTime
        {
            get { return _marketTotalTime; }
            set { this.SetProperty(ref _marketTotalTime, value); }
        }

        private int _tempType = 1;

        public int TempType
        {
            get { return _tempType; }
            set { this.SetProperty(ref _tempType, value); }
        }

        /// <summary>
        /// No constructor sets OtherCondition, so it stays empty until assigned through the
        /// property.
        /// </summary>
        private String _otherConditione = string.Empty;
        public String OtherCondition
        {
            get { return _otherConditione; }
            set { this.SetProperty(ref _otherConditione, value); }
        }

        /// <summary>
        /// Leaves every string at its default (empty, or the background color) and TempType at 1.
        /// </summary>
        public MarketGroupItemCommon()
        { }

        /// <summary>
        /// Sets only the id, name and template type; the action number and all times stay empty.
        /// </summary>
        public MarketGroupItemCommon(string uId, string title, int tmpTpye)
        {
            _uniqueId = uId;
            _marketName = title;
            this.TempType = tmpTpye;
        }

        public MarketGroupItemCommon(string uId, string title, string actionNum, string aheadOpenTime, string aheadCloseTime, string afterOpenTime, string afterCloseTime, string totalTime, int tmpTpye)
        {
            _uniqueId = uId;
            _marketName = title;
            _marketActionNum = actionNum;
            _marketAheadOpenTime = aheadOpenTime;
            _marketAheadCloseTime = aheadCloseTime;
            _marketAfterOpenTime = afterOpenTime;
            _marketAfterCloseTime = afterCloseTime;
            _marketTotalTime = totalTime;
            this.TempType = tmpTpye;
        }
    }
}
