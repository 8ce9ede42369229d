/*
 * Contract exposing a readable and writable integer key named HashCodeKey.
 */
namespace ALNOVIK.Garvilix.Common.InterFace
{
    public interface IParentKey
    {
        int HashCodeKey { get; set; }
    }
}
