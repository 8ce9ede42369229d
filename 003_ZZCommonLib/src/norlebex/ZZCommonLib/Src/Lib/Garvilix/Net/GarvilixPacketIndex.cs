/*
 * Keeps one process-wide byte counter used to number outgoing packets.
 */
using System;

namespace ALNOVIK.Garvilix.Common.Net
{    public static class GarvilixPacketIndex
    {
        /// <summary>
        /// 发送包顺序使用
        /// </summary>
        public static volatile byte g_garvilixPacketIndex = 0;
        /// <summary>
        /// Passing 0 reads the counter without changing it. Otherwise i is added, and in the
        /// default unchecked context the byte wraps past 255, so 255 + 1 gives 0.
        /// </summary>
        public static Int16 PacketIndex(byte i = 1)
        {
            if (i == 0)
            {
                return g_garvilixPacketIndex;
            }
            g_garvilixPacketIndex += i;
            if (g_garvilixPacketIndex > 255)
            {
                g_garvilixPacketIndex = 0;
            }
            return g_garvilixPacketIndex;
        }
    }
}
