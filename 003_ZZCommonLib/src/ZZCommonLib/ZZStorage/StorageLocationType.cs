/*
 * Holds one storage-location code, zero for the local folder.
 */
namespace ALNOVIK.Garvilix.Common.Storage
{
    /// <summary>
    /// 存储位置(ZZFileBase.SetBaseStorageFolder的参数)
    /// </summary>
    public static class StorageLocationType
    {
        public const short GarvilixStorage = 0;     //本地文件夹
    }
}
