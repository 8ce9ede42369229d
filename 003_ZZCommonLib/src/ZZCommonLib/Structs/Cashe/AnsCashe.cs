using System;
using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    /// <summary>
    /// 问询返回数据的类型
    /// </summary>
    public class AnsCashe
    {
        /// <summary>
        /// 问询的原始报文头
        /// </summary>
        public DataHead head;

        /// <summary>
        /// 返回的数据
        /// </summary>
        public byte[] Buffer { get; set; }
        public object oBuffer { get; set; }
    };
}
