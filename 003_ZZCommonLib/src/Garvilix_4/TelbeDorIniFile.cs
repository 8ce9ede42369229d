/*
 * Keeps an INI-style text file in memory in two forms: the raw text in m_strFileContainer and a
 * line list in m_aystrFileContainer, made by splitting that text on "\r\n". ReadAllFileAsync opens
 * the file through the base class when needed, reads it and sets IsDataLoaded; the getters call it
 * on demand and then scan the line list for a "[Section]" header, followed by "key=value" lines up
 * to the next header. Setters edit the in-memory data and, only when asked, call SaveFileAsync,
 * which writes the m_strFileContainer string back through a transacted stream. ReadDicData reads
 * only data that is already loaded and never loads it itself.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Threading.Tasks;
using System.Text;

namespace ALNOVIK.Garvilix.Common.Storage
{
    /// <summary>
    /// Builds on ZZFileBase, whose IsFileOpened, IsDataLoaded, IsCanWrite, m_pStorageFile and
    /// OpenStorageFileAsync hold the file state shared by every method here.
    /// </summary>
    public class TelbeDorIniFile : ZZFileBase
    {
        /// <summary>
        /// 文件读取的字符串
        /// </summary>
        public string m_strFileContainer = null;

        /// <summary>
        /// 分析数据
        /// </summary>
        public List<string> m_aystrFileContainer = new List<string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public TelbeDorIniFile()
            : base()
        {

        }


        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <returns></returns>
        public async Task ReadAllFileAsync()
        {
            // Any exception from opening or reading is logged with its message, and the method
            // returns without setting IsDataLoaded, so callers still see the data as not loaded.
            try
            {
                //检查文件是否打开
                if (!this.IsFileOpened)
                {
                    await this.OpenStorageFileAsync(true);
                }

                // If opening produced no file, nothing is read and IsDataLoaded stays false.
                if (this.m_pStorageFile != null)
                {
                    //通过文件方法读取文本信息
                    IBuffer buffer = await FileIO.ReadBufferAsync(this.m_pStorageFile);

                    using (DataReader dataReader = DataReader.FromBuffer(buffer))
                    {
                        // DataReader decodes UTF-8 by default, where a code unit is one byte, so
                        // passing buffer.Length decodes the whole buffer.
                        this.m_strFileContainer = dataReader.ReadString(buffer.Length);
                        //分析字符串
                        ZZFileHelp.AnalyzeString(this.m_strFileContainer, ref this.m_aystrFileContainer, "\r\n");
                    }

                    //设置类型
                    IsDataLoaded = true;
                }
            }
            catch (Exception ex)
            {
                //提示文件打开失败
                GarvilixLog.Write(ex.Message, TraceLevel.Off);
                return;
            }
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <returns></returns>
        public async void ReadTextFileAsync()
        {
            // Unlike ReadAllFileAsync, this neither opens the file nor sets IsDataLoaded, and
            // being async void it returns before the read finishes and cannot be awaited.
            if (this.m_pStorageFile != null)
            {
                //通过文件方法读取文本信息
                IBuffer buffer = await FileIO.ReadBufferAsync(this.m_pStorageFile);

                using (DataReader dataReader = DataReader.FromBuffer(buffer))
                {
                    this.m_strFileContainer = dataReader.ReadString(buffer.Length);

                    //分析字符串
                    ZZFileHelp.AnalyzeString(this.m_strFileContainer, ref this.m_aystrFileContainer, "\r\n");
                }
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <returns></returns>
        public async Task SaveFileAsync(bool bOpen = true)
        {
            // Nothing is written unless the base class reports the file as writable.
            if (this.IsCanWrite)
            {
                // With a transacted write the file on disk changes only when CommitAsync runs;
                // leaving the using block without committing leaves it as it was.
                using (StorageStreamTransaction tran = await this.m_pStorageFile.OpenTransactedWriteAsync())
                {
                    using (DataWriter dataWriter = new DataWriter(tran.Stream))
                    {
                        dataWriter.WriteString(this.m_strFileContainer);
                        IRandomAccessStream outputStream = tran.Stream;

                        // StoreAsync returns the number of bytes written, and setting Size to that
                        // cuts off old content, so a 100-byte file rewritten with 60 bytes of text
                        // ends up 60 bytes long rather than keeping a 40-byte tail.
                        uint t = await dataWriter.StoreAsync();
                        outputStream.Size = t;
                        await tran.CommitAsync();
                    }
                }
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Item"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public async Task<string> GetFileString(string Section, string Item, string Value, bool bOpen = true)
        {
            //检查文件是否打开
            if (!this.IsFileOpened)
            {
                // Loading on demand means the first lookup pays for opening and reading, and later
                // lookups reuse the loaded lines.
                await this.OpenStorageFileAsync(true);
            }

            //检查数据是否加载
            if (!this.IsDataLoaded)
            {
                await this.ReadAllFileAsync();
            }

            //检查数据是否加载
            if (this.m_aystrFileContainer.Count <= 0)
            {
                // An empty file, or one that failed to load, makes every lookup return the
                // caller's default.
                return Value;
            }

            int i = 0, j = this.m_aystrFileContainer.Count;
            while (i < j)
            {
                string strLine = this.m_aystrFileContainer[i++];
                strLine.Trim();
                if (strLine[0] == '[')
                {
                    // The section name is the text between the first character and the first ']':
                    // for "[Net]", IndexOf(']') is 4 and Substring(1, 3) gives "Net"; the
                    // upper-case comparison lets "net" match too.
                    string strTemp = strLine.Substring(1, strLine.IndexOf(']') - 1);
                    strTemp.Trim();
                    if (Section.ToUpper() == strTemp.ToUpper())
                    {
                        // Only the first section with a matching name is searched; if the key is
                        // missing there, the default is returned and later sections with the same
                        // name are never checked.
                        while (i < j)
                        {
                            // 取一行
                            strLine = this.m_aystrFileContainer[i++];
                            // 去空格 （ C++ 不能译出“TrimRight“）
                            strLine.TrimStart(new char[] { });

                            // Empty lines and lines beginning with ';' inside the section are
                            // skipped.
                            if (strLine.Length > 0)
                            {
                                // 注释行否？
                                if (!strLine[0].Equals(';'))
                                {
                                    if (strLine[0] == '[')
                                    {
                                        //  已经进入下一段，但是还没有查到，置成缺省值
                                        return Value;
                                    }
                                    else
                                    {
                                        // 找到 " = " 否？ 
                                        if (strLine.IndexOf("=") >= 0)
                                        {
                                            // The key is everything before the first '=', compared
                                            // without regard to case; if a key appears twice in
                                            // the section, the first one wins.
                                            strTemp = strLine.Substring(0, strLine.IndexOf("="));
                                            // 去空格（用来比较的） 
                                            strLine.TrimStart(new char[] { });
                                            if (Item.ToUpper() == strTemp.ToUpper())
                                            {
                                                // 得到 result
                                                strTemp = strLine.Substring(strLine.IndexOf("=") + 1, strLine.Length - strLine.IndexOf("=") - 1);
                                                // 去空格 （ C++ 不能译出“TrimRight“）
                                                strTemp.Trim();
                                                return strTemp;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        return Value;
                    }
                }
            }
            return Value;
        }


        /// <summary>
        /// Forwards to GetFileString; the lookup rules and default handling are the same.
        /// </summary>
        public async Task<string> GetString(string Section, string Item, string Value, bool bOpen = true)
        {
            return await this.GetFileString(Section, Item, Value, bOpen);
        }

        public async Task<bool> GetIntBoolean(string Section, string Item, bool Value)
        {
            // The default goes in as 1 or 0, and any nonzero result is true: "2" gives true, "0"
            // gives false, and text that is not a number falls back to the default through GetInt.
            return Convert.ToBoolean(await this.GetInt(Section, Item, Convert.ToInt32(Value)));
        }

        public async Task<bool> GetStrBoolean(string Section, string Item, bool Value)
        {
            string strValue = string.Empty;
            strValue = await this.GetString(Section, Item, Value.ToString());
            // A missing key returns Value.ToString(), i.e. "True" or "False", which converts back
            // exactly; Convert.ToBoolean accepts only those words in any case and throws
            // FormatException for other text such as "1" or "yes".
            return System.Convert.ToBoolean(strValue);
        }

        /// <summary>
        /// 取配置文件对应段、项、缺省值的整数值
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Item"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public async Task<int> GetInt(string Section, string Item, int Value)
        {
            string strValue = string.Empty;
            strValue = await this.GetString(Section, Item, Value.ToString());
            // Text that does not parse, such as "abc", returns the default; "42" returns 42.
            int nRet = int.TryParse(strValue, out nRet) == true ? nRet : Value;
            return nRet;
        }

        /// <summary>
        /// 修改文件
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Item"></param>
        /// <param name="Value"></param>
        public void WriteFileString(string Section, string Item, string Value)
        {
            // 查找对应的段
            int i = 0, j = m_aystrFileContainer.Count;
            // Works only on the line list already in memory and does not load the file itself;
            // SetString loads it first when needed.
            while (i < j)
            {
                // 取一行
                string strLine = m_aystrFileContainer[i++];
                // 去空格 （ C++ 不能译出“TrimRight“） 
                strLine.Trim();
                if (strLine[0] == '[')
                {
                    string strTemp = strLine.Substring(strLine.IndexOf("]") + 1);
                    strTemp = strTemp.Substring(strTemp.IndexOf("[") + 1, strTemp.Length - strTemp.IndexOf("[") - 1);
                    // 去空格 （ C++ 不能译出“TrimRight“）
                    strTemp.Trim();
                    if (Section.ToUpper() == strTemp.ToUpper())
                    {
                        // 查找对应的项，截取该段直到结束
                        while (i < j)
                        {
                            //取出一行
                            strLine = m_aystrFileContainer[i++];
                            // 去空格 （ C++ 不能译出“TrimRight“）
                            strLine.Trim();
                            if (strLine[0] == '[')
                            {
                                break;
                            }
                            // 取项
                            strTemp = strLine.Substring(0, strLine.IndexOf("="));
                            // 去空格 （ C++ 不能译出“TrimRight“）
                            strTemp.Trim();
                            // Unlike the readers, the item name is matched with ordinary
                            // case-sensitive equality, so "port" does not replace "Port".
                            if (Item == strTemp)
                            {
                                strLine = Item + "=" + Value;
                                // i has already moved past the current line, so i - 1 is the index
                                // of the line being replaced.
                                m_aystrFileContainer[i - 1] = strLine;
                                return;
                            }
                        }
                        // 找到段，未找到项，添加该项 == 无sort 的情况， 
                        strLine = Item + "=" + Value;
                        // When the scan stopped at the next section's header, i - 1 is that
                        // header's index, so the new entry is placed at the end of the matched
                        // section.
                        m_aystrFileContainer.Insert(i - 1, strLine);
                        return;
                    }
                }
            }
            // 没找到该段，添加这个段
            m_aystrFileContainer.Add("[" + Section + "]");
            m_aystrFileContainer.Add(Item + "=" + Value);
        }

        public void WriteFileString(string value)
        {
            // Null, empty or whitespace-only text is ignored and the existing content is kept.
            if (string.IsNullOrWhiteSpace(value)
                || value.Trim().Length < 1)
            {
                return;
            }
            this.m_strFileContainer = string.Empty;
            this.m_strFileContainer = value;
            // The whole text becomes the only entry of the line list; it is not split into lines
            // here.
            this.m_aystrFileContainer.Clear();
            this.m_aystrFileContainer.Add(value);
        }


        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Item"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public async Task SetString(string Section, string Item, string Value, bool bSave = false)
        {
            // Nothing happens unless the file is writable; with bSave left false the change stays
            // in memory until SaveFileAsync is called.
            if (this.IsCanWrite)
            {
                //检查文件是否打开
                if (!this.IsDataLoaded)
                {
                    await this.ReadAllFileAsync();
                }

                //修改内存中的configFile
                this.WriteFileString(Section, Item, Value);

                //保存文件
                if (bSave)
                {
                    await this.SaveFileAsync();
                }
            }
        }

        /// <summary>
        /// 设置指定路径的字符串到文件中
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public async Task SetString(string Value, bool bSave = false)
        {
            // Replaces the whole content instead of one entry; because SaveFileAsync writes
            // m_strFileContainer, saving stores exactly this text.
            if (this.IsCanWrite)
            {
                //检查文件是否打开
                if (!this.IsDataLoaded)
                {
                    await this.ReadAllFileAsync();
                }

                //修改内存中的configFile
                this.WriteFileString(Value);

                //保存文件
                if (bSave)
                {
                    await this.SaveFileAsync();
                }
            }
        }

        /// <summary>
        /// 读取字典数据
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="ayRet"></param>
        /// <param name="pDicRet"></param>
        /// <param name="cDel"></param>
        /// <returns></returns>
        public int ReadDicData(string Section, ref List<string> ayRet, ref Dictionary<string, string> pDicRet, char cDel = ';')
        {
            //检查数据是否加载
            if (!this.IsDataLoaded)
            {
                // Unlike GetFileString, this never loads the file, so it returns 0 until
                // ReadAllFileAsync has succeeded.
                return 0;
            }


            //检查数据是否加载
            if (this.m_aystrFileContainer == null
                || this.m_aystrFileContainer.Count <= 0)
            {
                return 0;

            }

            int i = 0, j = this.m_aystrFileContainer.Count;
            while (i < j)
            {
                string strLine = this.m_aystrFileContainer[i++];
                strLine.TrimStart(new char[] { });
                if (strLine[0].Equals('['))
                {
                    string strTemp = strLine.Substring(1, strLine.IndexOf(']') - 1);
                    strTemp.Trim();
                    // The section name is matched without regard to case, and only the first
                    // matching section is read.
                    if (Section.ToUpper() == strTemp.ToUpper())
                    {
                        while (i < j)
                        {
                            // 取一行
                            strLine = this.m_aystrFileContainer[i++];
                            // 去空格 （ C++ 不能译出“TrimRight“）
                            strLine.Trim();

                            if (strLine.Length > 0)
                            {
                                if (strLine[0] == '[')
                                {
                                    break;
                                }
                                else if (strLine[0] != cDel)
                                {
                                    string strKey = strLine.Substring(0, strLine.IndexOf("="));
                                    strKey.Trim();
                                    string strItem = strLine.Substring(strLine.IndexOf("=") + 1, strLine.Length - strLine.IndexOf("=") - 1);
                                    strItem.Trim();

                                    // 得到配置信息
                                    ayRet.Add(strLine);

                                    if (pDicRet != null)
                                    {
                                        // 判断改信息是否存在，存在不处理，不存在处理
                                        if (!pDicRet.ContainsKey(strKey))
                                        {
                                            pDicRet.Add(strKey, strItem);
                                        }
                                    }
                                }
                            }
                        }
                        // The count includes anything already in ayRet before the call, not only
                        // the lines added from this section.
                        return ayRet.Count;
                    }
                }
            }

            // If no section matched, ayRet is unchanged and its existing count is returned.
            return ayRet.Count;
        }
    }
}
