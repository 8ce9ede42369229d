/*
 * Delegate that reads a value from an instance, both typed as object.
 */
namespace ALNOVIK.Garvilix.Common.ZZCommonLib_XamlTypeInfo
{
    internal delegate object Getter(object instance);
}
