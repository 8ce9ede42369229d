namespace ALNOVIK.Garvilix.Common.InterFace
{
    /// <summary>
    /// 可以写成请求包字节的请求结构
    /// </summary>
    public interface IReq : IStructToBytes, ISize
    {
    }
}
