/*
 * Keeps a settings-style XML document in memory, backed by a storage file, where each value is
 * addressed by a Section element under the root "ZZRoot" and an Item element inside it. OpenFile
 * gets the file, creating it when it cannot be opened, and ReadAllFileAsync parses it into
 * m_strFileContainer and sets IsDataLoaded. SetString and both Get methods first open the file and
 * load the data if that has not happened yet, then find or create the Section and Item nodes. The
 * Get methods return the stored text, or insert the caller's default and save it. All methods
 * share m_strFileContainer and the base class's m_pStorageFile, so a file must be opened before
 * anything can be loaded or saved.
 */
using System;
using System.Threading.Tasks;

using Windows.Storage;
using Windows.Data.Xml.Dom;

using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Storage
{
    /// <summary>
    ///  XML类型读写文件
    /// </summary>
    public class TelbeDorXmlFile : ZZFileBase
    {
        //
        // 文件内容
        //
        public Windows.Data.Xml.Dom.XmlDocument m_strFileContainer;

        /// <summary>
        /// 相对路径下打开，XML文件，不存在创建新的XML
        /// </summary>
        /// <param name="folder">文件夹</param>
        /// <param name="fileName">文件名</param>
        protected async override Task<StorageFile> OpenFile(StorageFolder folder, string fileName)
        {
            // A null result means the file could not be opened, and only then is a new XML file
            // created in its place.
            StorageFile strFile = await ZZFileHelp.OpenXmlFile(folder, fileName, CreationCollisionOption.OpenIfExists);
            if (strFile == null)
            {
                //不存在则创建新文件
                strFile = await ZZFileHelp.CreateXmlFile(folder, fileName, CreationCollisionOption.ReplaceExisting);
            }

            return strFile;
        }


        public async Task ReadAllFileAsync()
        {
            try
            {
                // Opens lazily, so ReadAllFileAsync can be called without calling
                // OpenStorageFileAsync first.
                if (!IsFileOpened)
                {
                    await OpenStorageFileAsync(true);
                }
                if (m_pStorageFile != null)
                {
                    // Loading replaces the whole in-memory document, so any changes not yet saved
                    // are discarded.
                    m_strFileContainer = await XmlDocument.LoadFromFileAsync(m_pStorageFile);
                    IsDataLoaded = true;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so IsDataLoaded is set only when parsing
                // succeeds.
                GarvilixLog.Write("TelbeDorXmlFile.ReadAllFileAsync" + e.Message, TraceLevel.Off);
            }
        }


        /// <summary>
        /// 保存本次修改记录到文件
        /// </summary>
        public async Task SaveFileAsync(bool bOpen = true)
        {
            // An empty or unloaded document is never written, so a save cannot overwrite the file
            // with nothing.
            if (IsCanWrite && m_strFileContainer != null && m_strFileContainer.HasChildNodes())
            {
                await m_strFileContainer.SaveToFileAsync(m_pStorageFile);
            }
        }

        /// <summary>
        /// 写XML文件，可选择是否保存到磁盘
        /// </summary>
        public async Task SetString(string Section, string Item, string Value, bool bSave = false)
        {
            // With Section "Display" and Item "Width" these become "/ZZRoot/Display" and
            // "/ZZRoot/Display/Width", which are absolute paths that match only directly under
            // ZZRoot.
            String Xpath = "/ZZRoot/" + Section;
            String Xpath2 = "/ZZRoot/" + Section + "/" + Item;

            if (!IsFileOpened)
            {
                await OpenStorageFileAsync(true);
            }

            // Loading must come after opening, because ReadAllFileAsync reads from m_pStorageFile.
            if (!IsDataLoaded)
            {
                await ReadAllFileAsync();
            }

            // New sections are appended to the document's last child, which is taken to be the
            // ZZRoot element.
            IXmlNode root = m_strFileContainer.LastChild;

            //查找该段落
            IXmlNode nodeSection = null;
            // SelectSingleNode throws on an expression it cannot parse, for example a name
            // containing a space, and that case is treated as not found.
            try
            {
                nodeSection = m_strFileContainer.SelectSingleNode(Xpath);
            }
            catch (Exception)
            {
                nodeSection = null;
            }

            //如果还没有，新建一个
            if (nodeSection == null)
            {
                // A missing section is created together with its item in one step, so there is no
                // need to search for the item.
                XmlElement pNodeSection = m_strFileContainer.CreateElement(Section);
                XmlElement pNodeItem = m_strFileContainer.CreateElement(Item);
                pNodeItem.InnerText = Value;
                pNodeSection.AppendChild(pNodeItem);
                root.AppendChild(pNodeSection);
            }
            else
            {
                //查找条目
                IXmlNode nodeItem = null;
                try
                {
                    nodeItem = m_strFileContainer.SelectSingleNode(Xpath2);
                }
                catch (Exception)
                {
                    nodeItem = null;
                }
                if (nodeItem == null)
                {
                    XmlElement pNodeItem = m_strFileContainer.CreateElement(Item);
                    pNodeItem.InnerText = Value;
                    nodeSection.AppendChild(pNodeItem);
                }
                else
                {
                    // Setting InnerText replaces all existing content of the item with the new
                    // value.
                    nodeItem.InnerText = Value;
                }
            }

            // With bSave false the change stays only in memory until a later call to SaveFileAsync
            // or another saving call.
            if (bSave)
            {
                await m_strFileContainer.SaveToFileAsync(m_pStorageFile);
            }
        }

        /// <summary>
        /// 读字符排参数
        /// </summary>
        public async Task<String> GetFileString(String Section, String Item, String Value, bool bOpen = true)
        {
            try
            {
                String Xpath = "/ZZRoot/" + Section;
                String Xpath2 = "/ZZRoot/" + Section + "/" + Item;

                if (!IsFileOpened)
                {
                    await OpenStorageFileAsync(true);
                }

                if (!IsDataLoaded)
                {
                    await ReadAllFileAsync();
                }

                // When the document has no nodes, nothing is created and the caller's default is
                // returned.
                if (m_strFileContainer.HasChildNodes())
                {
                    IXmlNode nodeSection = null;
                    IXmlNode root = m_strFileContainer.LastChild;

                    //如果还没有，新建一个
                    try
                    {
                        nodeSection = m_strFileContainer.SelectSingleNode(Xpath);
                    }
                    catch (Exception)
                    {
                        nodeSection = null;
                    }

                    // A missing section is written back with the default as its item, so the next
                    // read finds the stored value.
                    if (nodeSection == null)
                    {
                        XmlElement pNodeSection = m_strFileContainer.CreateElement(Section);
                        XmlElement pNodeItem = m_strFileContainer.CreateElement(Item);
                        pNodeItem.InnerText = Value;
                        pNodeSection.AppendChild(pNodeItem);
                        root.AppendChild(pNodeSection);
                        // This save happens only when the file is writable. The in-memory insert
                        // stays either way.
                        if (IsCanWrite)
                        {
                            await m_strFileContainer.SaveToFileAsync(m_pStorageFile);
                        }
                        return Value;
                    }
                    else
                    {
                        IXmlNode nodeItem = null;
                        //查找该段落
                        try
                        {
                            nodeItem = m_strFileContainer.SelectSingleNode(Xpath2);
                        }
                        catch (Exception)
                        {
                            nodeItem = null;
                        }

                        // Here the section exists but the item does not, so only the item is
                        // added, the default is stored, and the file is saved.
                        if (nodeItem == null)
                        {
                            nodeItem = m_strFileContainer.CreateElement(Item);
                            nodeItem.InnerText = Value;
                            nodeSection.AppendChild(nodeItem);
                            await m_strFileContainer.SaveToFileAsync(m_pStorageFile);

                            return Value;
                        }
                        else
                        {
                            // Returns the text of the item's first child node, so
                            // <Width>800</Width> gives "800".
                            return nodeItem.FirstChild.NodeValue.ToString();
                        }
                    }

                }
                else
                {
                    return Value;
                }
            }
            catch (Exception e)
            {
                // Any failure during opening, loading or lookup is logged and returns the caller's
                // default unchanged.
                GarvilixLog.Write("Xml.GetFileString" + e.Message, TraceLevel.Off);
                return Value;
            }

        }

        /// <summary>
        /// 读字符排参数
        /// </summary>
        public async Task<String> GetFileStringEx(String Section, String Item, String Value, bool bOpen = true)
        {
            try
            {
                if (!IsFileOpened)
                {
                    await OpenStorageFileAsync(true);
                }

                if (!IsDataLoaded)
                {
                    await ReadAllFileAsync();
                }

                if (m_strFileContainer.HasChildNodes())
                {
                    IXmlNode nodeSection = null;

                    //如果还没有，新建一个
                    try
                    {
                        // "//" matches the section at any depth, and the first match in document
                        // order is used, unlike the "/ZZRoot/" paths in GetFileString.
                        nodeSection = m_strFileContainer.SelectSingleNode(string.Format("//{0}", Section));
                    }
                    catch (Exception)
                    {
                        nodeSection = null;
                    }

                    if (nodeSection == null)
                    {
                        nodeSection = m_strFileContainer.CreateElement(Section);
                        XmlElement pNodeItem = m_strFileContainer.CreateElement(Item);
                        pNodeItem.InnerText = Value;
                        nodeSection.AppendChild(pNodeItem);
                        // A new section still goes under the document's last child, even though
                        // lookups search the whole tree.
                        m_strFileContainer.LastChild.AppendChild(nodeSection);
                        if (IsCanWrite)
                        {
                            await m_strFileContainer.SaveToFileAsync(m_pStorageFile);
                        }
                        return Value;
                    }
                    else
                    {
                        IXmlNode nodeItem = null;
                        //查找该段落
                        try
                        {
                            // This matches the first Item under any element named Section. It need
                            // not be the nodeSection found above.
                            nodeItem = m_strFileContainer.SelectSingleNode(string.Format("//{0}/{1}", Section, Item));
                        }
                        catch (Exception)
                        {
                            nodeItem = null;
                        }

                        if (nodeItem == null)
                        {
                            nodeItem = m_strFileContainer.CreateElement(Item);
                            nodeItem.InnerText = Value;
                            nodeSection.AppendChild(nodeItem);
                            await m_strFileContainer.SaveToFileAsync(m_pStorageFile);
                            return Value;
                        }
                        else
                        {
                            return nodeItem.FirstChild.NodeValue.ToString();
                        }
                    }
                }
                // This is reached only when the document has no child nodes.
                return Value;
            }
            catch (Exception e)
            {
                GarvilixLog.Write("Xml.GetFileString" + e.Message, TraceLevel.Off);
                return Value;
            }

        }
    }
}
