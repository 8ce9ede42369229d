/*
 * Delegate that assigns a value to a member of an instance, both passed as object.
 */
namespace ALNOVIK.Garvilix.Common.ZZCommonLib_XamlTypeInfo
{
    internal delegate void Setter(object instance, object value);
}
