/*
 * Event data for a routed property change carrying the value before and after the change; both are
 * set once in the constructor and are read-only outside it.
 */
#region Using directives
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Xaml;
#endregion

namespace ALNOVIK.Garvilix.Common.Graphics.Axis
{
    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T NewValue { get; private set; }

        public T OldValue { get; private set; }
    }
}
