/*
 * Static helpers for opening or creating files in a storage folder and for parsing text into lines
 * and INI-style sections. OpenFile and CreateXmlFile go through CreateFileAsync, while OpenXmlFile
 * only looks up an existing file and returns null on failure. CreateXmlFile writes a new document
 * holding just a declaration and an empty ZZRoot element. AnalyzeString splits raw text into
 * lines, and AnalyzeStrings takes such a line list and fills a section list and a map from section
 * names to key/value dictionaries.
 */
#define WINDOWS_PHONE_APP
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;
using System.Xml.Linq;
using ALNOVIK.Garvilix.Common.Help;
using System.Collections.Generic;
namespace ALNOVIK.Garvilix.Common.Storage
{
    public class ZZFileHelp
    {
        public static async Task<StorageFile> OpenFile(StorageFolder curFolder, string strFileName, CreationCollisionOption openType = CreationCollisionOption.OpenIfExists)
        {
             // With the default OpenIfExists, a missing file is created rather than causing a
             // failure.
             return await curFolder.CreateFileAsync(strFileName, openType);
        }

        public static async Task<StorageFile> OpenXmlFile(StorageFolder curFolder, string strFileName, CreationCollisionOption openType = CreationCollisionOption.OpenIfExists)
        {
            StorageFile pReturnValue = null;
            try
            {
                // GetFileAsync throws when the file is missing; the catch below logs that, and the
                // method returns null.
                pReturnValue = await curFolder.GetFileAsync(strFileName);
                if (pReturnValue != null)
                {

                    return pReturnValue;
                }
                return null;

            }
            catch (Exception ex)
            {
                GarvilixLog.Write("ZZFileHelp.OpenXmlFile" + ex.Message, TraceLevel.Off);
            }
            return null;
        }


        public static async Task<StorageFile> CreateXmlFile(StorageFolder curFolder, string strFileName, CreationCollisionOption openType = CreationCollisionOption.ReplaceExisting)
        {
            // The default ReplaceExisting discards any existing file of that name before the new
            // content is written.
            StorageFile ret = await curFolder.CreateFileAsync(strFileName, openType);

            XDeclaration declaration = new XDeclaration("1.0", "utf-8", "yes");
            XDocument doc = new XDocument(declaration,
                                                    new XElement("ZZRoot"));

            // The document is saved through a .NET stream wrapped around the opened file stream,
            // which is disposed before the file is returned.
            using (var writeToStream = await ret.OpenAsync(Windows.Storage.FileAccessMode.ReadWrite))
            {
                doc.Save(writeToStream.AsStreamForWrite());
            }
             return ret;
        }




        /// <summary>
        /// 分析字符串
        /// </summary>
        /// <param name="strResource"></param>
        /// <param name="ayStrContainer"></param>
        /// <param name="strSep"></param>
        /// <returns></returns>
        public static Int32 AnalyzeString(String strResource, ref List<string> ayStrContainer, String strSep = "\r\n")
        {
            // The caller's list is reused and cleared, or created when null, so afterwards it
            // holds only this call's pieces.
            if (null == ayStrContainer)
            {
                ayStrContainer = new List<String>();
            }
            else
            {
                ayStrContainer.Clear();
            }

            // Empty pieces are dropped: "a\r\n\r\nb" with the default separator gives ["a","b"]
            // and a return of 2. A null strResource throws here.
            string[] dataRes = strResource.Split(new string[] { strSep }, StringSplitOptions.RemoveEmptyEntries);

            if (null == dataRes)
            {
                return 0;
            }

            for (int i = 0; i < dataRes.Length; i++)
            {
                ayStrContainer.Add(dataRes[i]);
            }

            return ayStrContainer.Count;
        }

        public static int AnalyzeStrings(List<string> aystrFileContainer, ref List<String> aySection, ref Dictionary<String, Dictionary<String, String>> pDicRet, Char cDel = ';')
        {
            if (null == aystrFileContainer || aystrFileContainer.Count <= 0)
            {
                return 0;
            }
            
            int m_nPos = 0;
            int m_nCount = aystrFileContainer.Count;
            String strBuf, temp;
            Dictionary<String, String> pDicSection = null;
            while (m_nPos < m_nCount)
            {
                strBuf = aystrFileContainer[m_nPos++];
                strBuf = strBuf.Trim();
                // Blank lines, lines whose first character is 65279 and lines starting with the
                // comment character cDel (';' by default) are skipped.
                if (strBuf.Length > 0 && strBuf[0]!=65279 && strBuf[0] != cDel)
                {
                    if (strBuf[0].Equals('['))
                    {
                        // Takes the text between '[' and the first ']': "[ Main ]" gives "Main". A
                        // line without ']' throws.
                        strBuf = strBuf.Substring(1, strBuf.IndexOf(']') - 1);
                        strBuf = strBuf.Trim();
                        aySection.Add(strBuf);
                        pDicSection = new Dictionary<String, String>();
                        // Each section name is appended to aySection even when repeated, but
                        // pDicRet stores only the first dictionary for a name. Keys under a
                        // repeated name go into a dictionary that pDicRet does not hold, and with
                        // a null pDicRet no dictionary is stored.
                        if (null != pDicRet)
                        {
                            if (!pDicRet.ContainsKey(strBuf))
                            {
                                pDicRet.Add(strBuf, pDicSection);
                            }
                            
                        }
                    }
                    else
                    {
                        // Splits at the first '=': "Name = a=b" gives key "Name" and value "a=b".
                        // A line with no '=' throws, as does a key line before any section, where
                        // pDicSection is still null, or a key repeated within one section.
                        String strKey = strBuf.Substring(0, strBuf.IndexOf("="));
                        strKey = strKey.Trim();
                        String value = strBuf.Substring(strBuf.IndexOf("=") + 1, strBuf.Length - strBuf.IndexOf("=") - 1);
                        value = value.Trim();
                        pDicSection.Add(strKey, value);

                    }

                }
            }

            // The count includes any entries aySection held before the call, since the list is not
            // cleared here.
            return aySection.Count;
        }
       
    }
}
