/*
 * Request-parsing states declared in sequence from METHOD through the headers and BODY to OK.
 */
namespace ALNOVIK.Garvilix.Common.HttpServer
{
    public enum RState
    {
        METHOD,
        URL,
        URLPARM,
        URLVALUE,
        VERSION,
        HEADERKEY,
        HEADERVALUE,
        BODY,
        OK,
    }
}
