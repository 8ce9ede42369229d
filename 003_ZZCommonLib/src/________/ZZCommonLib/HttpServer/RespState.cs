/*
 * Response states whose numeric values equal the HTTP status codes 200, 400 and 404.
 */
namespace ALNOVIK.Garvilix.Common.HttpServer
{
    public enum RespState
    {
        OK = 200,
        BAD_REQUEST = 400,
        NOT_FOUND = 404,
    }
}
