/*
 * Contract whose single method returns a request as a byte array.
 */
namespace ALNOVIK.Garvilix.Common.StockData.Req
{
    /// <summary>
    /// 所有生成请求消息接口
    /// </summary>
    public interface IGetReq
    {
        byte[] GetRequest();
    }
}
