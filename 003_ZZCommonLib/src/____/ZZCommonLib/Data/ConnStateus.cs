/*
 * Short-backed connection state; SS_Open is 0 and so is the default value.
 */
namespace ALNOVIK.Garvilix.Common.Data
{
    public enum ConnStateus : short
    {
        SS_Open = 0,
        SS_Connected
    }
}
