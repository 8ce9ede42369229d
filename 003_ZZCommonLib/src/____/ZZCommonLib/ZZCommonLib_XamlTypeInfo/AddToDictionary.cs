/*
 * Delegate that stores an item under a key in a dictionary instance, all typed as object.
 */
namespace ALNOVIK.Garvilix.Common.ZZCommonLib_XamlTypeInfo
{
    internal delegate void AddToDictionary(object instance, object key, object item);
}
