/*
 * Login version codes, consecutive from 0x305 through 0x307.
 */
namespace ALNOVIK.Garvilix.Common.Structs.Req
{
    public enum GarvilixHqLoginVer
    {
        LoginVer5 = 0x305,
        LoginVer6 = 0x306,
        LoginVer7 = 0x307,
    }
}
