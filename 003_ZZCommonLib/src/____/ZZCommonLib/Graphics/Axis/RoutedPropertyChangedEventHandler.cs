/*
 * Generic handler signature whose event argument type is parameterized by the same T.
 */
namespace ALNOVIK.Garvilix.Common.Graphics.Axis
{
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender,
        RoutedPropertyChangedEventArgs<T> e);

}
