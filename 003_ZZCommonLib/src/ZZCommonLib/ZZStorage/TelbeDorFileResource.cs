/*
 * Nests the base-storage-folder codes in a static class; LocalFolder is zero, the same value as
 * StorageLocationType.GarvilixStorage.
 */
namespace ALNOVIK.Garvilix.Common.Storage
{
    /// <summary>
    /// 文件资源
    /// </summary>
    public static class TelbeDorFileResource
    {
        /// <summary>
        /// 基础存储文件夹(ZZFileBase.SetBaseStorageFolder的参数)
        /// </summary>
        public static class EGarvilixBaseStorageFolder
        {
            public const short LocalFolder = 0;     //本地文件夹
        }
    }
}
