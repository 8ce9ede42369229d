/*
 * Pairs a received packet's parsed header with its Zlib mode string, which the parser reads to
 * choose unpacking.
 */
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.Net
{
    public class RecvHeadJy
    {
        public DataHeadJy Head;
        public string Zlib;

        public RecvHeadJy(DataHeadJy _head, string _zlib)
        {
            Head = _head;
            Zlib = _zlib;
        }
    }
}
