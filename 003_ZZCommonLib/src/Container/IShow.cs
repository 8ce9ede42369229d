/*
 * Callback for objects that display real-time quotes passed in GarvilixRTDataArgs.
 */
using ALNOVIK.Garvilix.Common.InterFace;

namespace ALNOVIK.Garvilix.Common.Container
{
    /// <summary>
    /// 显示实时行情数据的对象
    /// </summary>
    public interface IShow
    {
        void OnRTShow(object sender, GarvilixRTDataArgs e);
    }
}
