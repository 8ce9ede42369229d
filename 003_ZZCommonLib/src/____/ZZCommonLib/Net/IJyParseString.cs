/*
 * Contract that turns a received buffer and its RecvHeadJy header into a string.
 */
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.Net
{
    public interface IJyParseString
    {
        string GetString(byte[] pData, RecvHeadJy head);
    }
}
