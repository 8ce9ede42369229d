/*
 * Internal contract that decodes a raw buffer with its header into a caller-supplied MSDecodeData
 * passed by ref, returning success.
 */
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    interface IMSDecodeAdapter
    {
        bool GetDecodeData(byte[] pData, RecvHeadJy head, ref MSDecodeData decodeData);
    }
}
