/*
 * Base class for view models: SetProperty stores a new value and raises PropertyChanged only when
 * the value differs by object.Equals, while OnPropertyChanged can be called directly for derived
 * values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ALNOVIK.Garvilix.Common
{
    /// <summary>
    /// 实现 INotifyPropertyChanged 的视图模型基类，属性值改变时通知绑定的界面
    /// </summary>
    [Windows.Foundation.Metadata.WebHostHidden]
    public abstract class GarvilixBindableBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性值更改的多播事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 设置属性值，值有变化时通知侦听器
        /// </summary>
        /// <typeparam name="T">属性的类型</typeparam>
        /// <param name="storage">属性的存储字段</param>
        /// <param name="value">新值</param>
        /// <param name="propertyName">属性名称，可省略，由编译器填入调用者的名称</param>
        /// <returns>值有变化返回 true，否则返回 false</returns>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Example: with storage at 5, a value of 5 returns false and raises no event, while 6
            // stores 6 and raises PropertyChanged with the calling property's name; two nulls also
            // count as equal.
            if (object.Equals(storage, value))
            {
                return false;
            }

            // The field is written before the event is raised, so handlers read the new value.
            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// 通知侦听器属性值已更改
        /// </summary>
        /// <param name="propertyName">属性名称，可省略，由编译器填入调用者的名称</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copied to a local so that a handler removed between the check and the call cannot
            // cause a null call.
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
