/*
 * Value type for a parsed HTTP request; copies of it still share the same Hashtable and byte-array
 * objects.
 */
using System.Collections;
using Windows.Storage.Streams;

namespace ALNOVIK.Garvilix.Common.HttpServer
{
    public struct HTTPRequestStruct
    {
        public string Method;
        public string URL;
        public string Version;
        public Hashtable Args;
        public bool Execute;
        public Hashtable Headers;
        public int BodySize;
        public byte[] BodyData;
    }
}
