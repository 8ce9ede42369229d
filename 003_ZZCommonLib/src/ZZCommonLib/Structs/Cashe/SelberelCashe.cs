using ALNOVIK.Garvilix.Common.Structs.Ans;

namespace ALNOVIK.Garvilix.Common.Structs.Cashe
{
    /// <summary>
    /// 增量推送，缓存结构
    /// </summary>
    internal class SelberelCashe
    {
        /// <summary>
        /// 缓存类型
        /// </summary>
        public ushort CasheType;

        /// <summary>
        /// 推送完整报文具体的数据
        /// </summary>
        public object stock;
    }
    /// <summary>
    /// 推送缓存管理器
    /// </summary>
    internal class SelberelRecvCasheMgt
    {
    }
}
