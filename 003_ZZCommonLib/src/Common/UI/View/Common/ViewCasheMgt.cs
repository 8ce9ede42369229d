namespace ALNOVIK.Garvilix.UI.Views
{
    /// <summary>
    /// 数据缓存管理器
    /// </summary>
    public class GarvilixViewCasheMgt
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GarvilixViewCasheMgt()
        {
        }
    }
}
