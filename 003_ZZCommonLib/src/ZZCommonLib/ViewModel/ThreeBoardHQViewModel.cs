/*
 * Supplies bindable view-model types for choosing one of a fixed set of order conditions.
 * ThreeBoardHQItem builds a list of four ThreeBoardHQConditionItem entries in its constructor and
 * selects the first. Each entry pairs a display name, a two-letter type code and a short action
 * number. SelectIndex indexes into ConditionGroup, so it matches an entry only while that list
 * holds what Init created.
 */
using System.Runtime.CompilerServices;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Help;
using System.Collections.ObjectModel;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Declares no data; it has only an empty constructor.
    /// </summary>
    class ThreeBoardHQSampleData
    {
        public ThreeBoardHQSampleData()
        {

        }
    }

    /// <summary>
    /// One selectable condition; each property write goes through SetProperty so bound views see
    /// the change.
    /// </summary>
    public class ThreeBoardHQConditionItem : GarvilixBindableBase
    {
        public ThreeBoardHQConditionItem()
        {

        }
        private string _conditionType = string.Empty;
        public string ConditionType
        {
            get { return _conditionType; }
            set
            {
                SetProperty(ref _conditionType, value);
            }
        }

        private string _conditionNmae = string.Empty;
        public string ConditionName
        {
            get { return _conditionNmae; }
            set
            {
                SetProperty(ref _conditionNmae, value);
            }
        }

        private short _conditionActionNum = 0;
        public short ConditionActionNum
        {
            get { return _conditionActionNum; }
            set
            {
                SetProperty(ref _conditionActionNum, value);
            }
        }

    }

    public class ThreeBoardHQItem : GarvilixBindableBase
    {
        public ThreeBoardHQItem()
        {
            Init();
        }

        private string _code = string.Empty;
        public string Code
        {
            get { return _code; }
            set
            {
                SetProperty(ref _code, value);
            }
        }

        public ObservableCollection<ThreeBoardHQConditionItem> _conditionGroup = new ObservableCollection<ThreeBoardHQConditionItem>();
        public ObservableCollection<ThreeBoardHQConditionItem> ConditionGroup
        {
            get { return _conditionGroup; }
            set
            {
                SetProperty(ref _conditionGroup, value);
            }

        }

        /// <summary>
        /// -1 means nothing is selected; the constructor's call to Init moves it to 0.
        /// </summary>
        private int _selectIndex = -1;
        public int SelectIndex
        {
            get { return _selectIndex; }
            set
            {
                SetProperty(ref _selectIndex, value);
            }
        }

        /// <summary>
        /// Clears before adding, so a repeat call restores the same four entries in the same order
        /// rather than appending duplicates. The entries are fixed-price buy OB 4302, fixed-price
        /// sell OS 4305, intention buy HB 4301 and intention sell HS 4304, and the call reselects
        /// index 0.
        /// </summary>
        public void Init()
        {
            ConditionGroup.Clear();
            ThreeBoardHQConditionItem info = new ThreeBoardHQConditionItem();
            info.ConditionName = "定价买入";
            info.ConditionType = "OB";
            info.ConditionActionNum = 4302;
            ConditionGroup.Add(info);

            info = new ThreeBoardHQConditionItem();
            info.ConditionName = "定价卖出";
            info.ConditionType = "OS";
            info.ConditionActionNum = 4305;
            ConditionGroup.Add(info);

            info = new ThreeBoardHQConditionItem();
            info.ConditionName = "意向买入";
            info.ConditionType = "HB";
            info.ConditionActionNum = 4301;
            ConditionGroup.Add(info);

            info = new ThreeBoardHQConditionItem();
            info.ConditionName = "意向卖出";
            info.ConditionType = "HS";
            info.ConditionActionNum = 4304;
            ConditionGroup.Add(info);

            SelectIndex = 0;
        }
    }
}
