/*
 * Event data that pairs a raw byte buffer with a caller object; the constructor stores its second
 * argument as UserToken.
 */
using System;

using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.Net
{
    public class AsyncNetEventArgs : EventArgs
    {
        public byte[] Buffer{get ; set ; }
        public object UserToken { get; set; }

        public AsyncNetEventArgs(byte[] buffer,object garvilixHead)
        {
            Buffer = buffer;
            UserToken = garvilixHead;
        }
    }
}
