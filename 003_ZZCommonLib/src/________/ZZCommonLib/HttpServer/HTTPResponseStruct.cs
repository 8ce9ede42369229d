/*
 * Value type for an HTTP response holding status, version, headers, body bytes with size, and a
 * stream field fs.
 */
using System.Collections;
using Windows.Storage.Streams;

namespace ALNOVIK.Garvilix.Common.HttpServer
{
    public struct HTTPResponseStruct
    {
        public int status;
        public string version;
        public Hashtable Headers;
        public int BodySize;
        public byte[] BodyData;
        public IRandomAccessStream fs;
    }
}
