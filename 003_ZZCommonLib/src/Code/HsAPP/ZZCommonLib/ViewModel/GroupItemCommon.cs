/*
 * Abstract bindable base for list entries that carry a UniqueId, a Title and an integer TempType,
 * each raising a change notification when set after construction.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 操作列表公共数据项。参见上面 <see cref="AddAccountData"/>。
    /// </summary>
    public abstract class GroupItemCommon : GarvilixBindableBase
    {
        public string UniqueId
        {
            get { return _uniqueId; }
            set { SetProperty(ref _uniqueId, value, "UniqueId"); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, "Title"); }
        }
        public int TempType
        {
            get { return _tempType; }
            set { SetProperty(ref _tempType, value, "TempType"); }
        }
        private string _uniqueId = string.Empty;
        private string _title = string.Empty;
        private int _tempType = 0x1;

        /// <summary>
        /// SecurityItem, YybItem and AccountTypeItem are created through this constructor, which
        /// sets id "1", title "Title" and TempType 3. Both constructors assign TempType, so the
        /// field default of 1 never survives construction.
        /// </summary>
        public GroupItemCommon()
            : this("1", "Title", 0x3)
        {
        }

        public GroupItemCommon(string uId, string title, int tmpTpye)
        {
            this._uniqueId = uId;
            this._title = title;
            this.TempType = tmpTpye;
        }
    }
}
