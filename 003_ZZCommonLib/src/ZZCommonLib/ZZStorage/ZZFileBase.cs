/*
 * Keeps the state of one file that lives either in the app package or under a base storage folder,
 * which starts as the local app-data folder. Callers first set the folder and file name through
 * the setters or SetPathName, then call one of the open methods. These store the resulting
 * StorageFile in m_pStorageFile, record success in IsFileOpened and set IsCanWrite. Lookup of a
 * folder file goes through the virtual OpenFile, so derived classes can change how the file is
 * obtained.
 */
using System;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.ApplicationModel;
using ALNOVIK.Garvilix.Common.Help;
using System.Runtime.InteropServices.WindowsRuntime;

namespace ALNOVIK.Garvilix.Common.Storage
{
    /// <summary>
    /// 文件操作基类
    /// </summary>
    public class ZZFileBase
    {
        public string m_strFoldName;

        public string m_strFileName;

        /// <summary>
        /// Holds the file from the last open call whose lookup completed.
        /// </summary>
        public StorageFile m_pStorageFile;

        /// <summary>
        /// 存放基本路径 默认是安装目录
        /// </summary>
        StorageFolder baseFolder = ApplicationData.Current.LocalFolder;

        /// <summary>
        /// Folder that OpenStorageFileAsync searches for m_strFileName; both SetBaseStorageFolder
        /// overloads replace it.
        /// </summary>
        public Windows.Storage.StorageFolder BaseFolder
        {
            get { return baseFolder; }
            set { baseFolder = value; }
        }

        /// <summary>
        /// 文件能否写
        /// </summary>
        public Boolean IsCanWrite { get; private set; }

        private Boolean bFileOpened;

        public Boolean IsFileOpened
        {
            get
            {
                return bFileOpened;
            }
            set
            {
                bFileOpened = value;
            }
        }

        /// <summary>
        /// Reports only whether a file name has been set; it does not check whether the file is on
        /// disk.
        /// </summary>
        public Boolean IsFileExist
        {
            get
            {
                if (!string.IsNullOrEmpty(m_strFileName))
                {
                    return true;
                }

                return false;
            }
        }

        private Boolean bDataLoaded;

        public bool IsDataLoaded
        {
            get
            {
                return bDataLoaded;
            }
            set
            {
                bDataLoaded = value;
            }
        }

        public ZZFileBase()
        {
            bFileOpened = false;
            bDataLoaded = false;
        }

        /// <summary>
        /// 0本地 1 漫游 2 
        /// </summary>
        /// <param name="bRoaming"></param>
        public void SetBaseStorageFolder(short bRoaming = 0)
        {
            // 1 selects the roaming folder; 0 and every other value fall back to the local folder.
            if (bRoaming == 1)
            {
                BaseFolder = ApplicationData.Current.RoamingFolder;
            }
            else if (bRoaming == 0)
            {
                BaseFolder = ApplicationData.Current.LocalFolder;
            }
            else
            {
                BaseFolder = ApplicationData.Current.LocalFolder;
            }
        }

        /// <summary>
        /// Resolves a full folder path; as an async void method it returns before the lookup
        /// finishes, so BaseFolder is assigned only later.
        /// </summary>
        public async void SetBaseStorageFolder(string strFoldName)
        {
            this.BaseFolder = await StorageFolder.GetFolderFromPathAsync(strFoldName);
        }

        public void SetFoldName(String foldName)
        {
            // Ignores empty names and repeats of the current name; otherwise the name is treated
            // as a full folder path and becomes the base folder.
            if (!string.IsNullOrEmpty(foldName) && m_strFoldName != foldName)
            {
                m_strFoldName = foldName;

                SetBaseStorageFolder(m_strFoldName);
            }

        }

        public void SetFileName(String fileName)
        {
            if (!string.IsNullOrEmpty(fileName) && m_strFileName != fileName)
            {
                m_strFileName = fileName;
            }
        }

        public async Task<Boolean> OpenAppFileAsync(string strUri)
        {
            try
            {
                this.IsCanWrite = false;
                // The relative strUri is resolved against the package root, so a file of the
                // installed app is opened and IsCanWrite is cleared.
                Uri uri = new Uri("ms-appx://");
                Uri ss = new Uri(uri, strUri);
                this.m_pStorageFile = await StorageFile.GetFileFromApplicationUriAsync(ss);
                if (this.m_pStorageFile != null)
                {
                    this.IsFileOpened = true;
                }
                else
                {
                    this.IsFileOpened = false;
                }
                return this.IsFileOpened;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or a bad URI, is logged and reported as
                // false, while IsFileOpened keeps its previous value.
                GarvilixLog.Write("读取失败", TraceLevel.Off);
                return false;
            }
        }

        public async Task<Boolean> OpenStorageFileAsync(bool bRead)
        {
            // The write flag is copied from the argument before opening; exceptions from OpenFile
            // reach the caller.
            this.IsCanWrite = bRead;
            this.m_pStorageFile = await OpenFile(this.BaseFolder, this.m_strFileName);
            if (this.m_pStorageFile != null)
            {
                this.IsFileOpened = true;
            }
            else
            {
                this.IsFileOpened = false;
            }
            return this.IsFileOpened;
        }

        public void SetPathName(string path)
        {
            // Splits at the last '/': "data/cfg/a.ini" gives file "a.ini" and folder "data/cfg/",
            // and a path without '/' becomes the file name with an empty folder. BaseFolder is not
            // changed here.
            m_strFileName = path.Substring(path.LastIndexOf(@"/") + 1);
            m_strFoldName = path.Substring(0, path.LastIndexOf(@"/") + 1);
        }

       
        /// <summary>
        /// The default lookup opens the file if present and otherwise creates it.
        /// </summary>
        protected virtual async Task<StorageFile> OpenFile(StorageFolder folder, string fileName)
        {
            StorageFile nResult = await ZZFileHelp.OpenFile(folder, fileName, CreationCollisionOption.OpenIfExists);

            return nResult;
        }


    }
}
