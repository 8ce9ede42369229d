/*
 * Parameterless delegate that produces an instance, typed as object.
 */
using System;
namespace ALNOVIK.Garvilix.Common.ZZCommonLib_XamlTypeInfo
{
    internal delegate object Activator();
}
