/*
 * Wraps one receive buffer whose size is fixed at construction; outside code can read the property
 * but only the constructor assigns it.
 */
namespace ALNOVIK.Garvilix.Common.Data
{
    /// <summary>
    /// 连接的接收数据状态对象，保存接收缓冲区
    /// </summary>
    public class StateObject
    {
        /// <summary>
        /// 接收缓冲区
        /// </summary>
        public byte[] Buffer { get; private set; }

        public StateObject(uint bufferSize)
        {
            Buffer = new byte[bufferSize];
        }
    }
}
