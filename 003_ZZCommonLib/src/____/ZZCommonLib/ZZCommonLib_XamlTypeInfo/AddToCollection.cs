/*
 * Delegate that adds an item to a collection instance, both typed as object.
 */
namespace ALNOVIK.Garvilix.Common.ZZCommonLib_XamlTypeInfo
{
    internal delegate void AddToCollection(object instance, object item);
}
