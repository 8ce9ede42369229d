/*
 * Reads and writes text and XML files in the app's roaming data folder, plus read-only streams
 * from the app package. A COperatFile instance holds one folder handle, and every instance method
 * resolves its file name against that folder. SaveFile appends text to an existing file or creates
 * the file, using OpenWriteFile and CreateFile. CreateXmlFile writes a document with an empty head
 * root. The ReadXml, AddElementXml, UpdateXml and DelNode methods then load that file, query it
 * with XPath, and for the changing methods save it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Data.Xml.Dom;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Xml.Linq;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Storage
{
	public class COperatFile
	{
		/// <summary>
		/// Set once in the constructor to the roaming application data folder; the static
		/// ReadAppFile does not use it.
		/// </summary>
		private StorageFolder localFolder;

		public COperatFile()
		{
			this.localFolder = Windows.Storage.ApplicationData.Current.RoamingFolder;
		}

		/// <summary>
		/// 读取文件.
		/// </summary>
		/// <param name="path">绝对路径. 例如: “ms-appx:///Assets/welcome.mp3”</param>
		/// <returns></returns>
		public static async Task<Stream> ReadAppFile(string path)
		{
			Stream result = null;

			try
			{
				var uri = new Uri("ms-appx://");
				var fileUri = new Uri(uri, path);

				StorageFile sampleFile = await StorageFile.GetFileFromApplicationUriAsync(fileUri);

				if (sampleFile != null)
				{
					result = await sampleFile.OpenStreamForReadAsync();
				}
			}
			catch
			{

			}

			return result;
		}

		/// <summary>
		/// 创建文件.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public async Task<StorageFile> CreateFile(string fileName)
		{
			StorageFile storageFile = await this.localFolder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);

			return storageFile;
		}

		/// <summary>
		/// 打开读方式文件.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public async Task<string> OpenReadFile(string fileName)
		{
			string result = null;

			try
			{
				StorageFile storageFile = await this.localFolder.GetFileAsync(fileName);
				if (storageFile != null)
				{
					using (Stream stream = await storageFile.OpenStreamForReadAsync())
					{
						if (stream != null)
						{
							StreamReader stmreader = new StreamReader(stream);

							result = stmreader.ReadToEnd();
						}
					}
				}
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// 打开写方式文件.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public async Task<Stream> OpenWriteFile(string fileName)
		{
			try
			{
				StorageFile storageFile = await this.localFolder.GetFileAsync(fileName);
				if (storageFile != null)
				{
					Stream stream = await storageFile.OpenStreamForWriteAsync();

					return stream;
				}
			}
			catch (Exception)
			{
				return null;
			}

			return null;
		}

		/// <summary>
		/// 保存文件.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public async Task SaveFile(string str, string fileName)
		{
			using (Stream stream = await this.OpenWriteFile(fileName))
			{
				// A null stream means the file was not found, so the file is created and the text
				// is written without a trailing newline.
				if (stream == null)
				{
					StorageFile StorageFile = await this.CreateFile(fileName);
					using (Stream stm = await StorageFile.OpenStreamForWriteAsync())
					{
						using (StreamWriter streamWriter = new StreamWriter(stm))
						{
							await streamWriter.WriteAsync(str);
						}
					}
				}
				else
				{
					StreamReader stmreader = new StreamReader(stream);
					// Reading to the end moves the stream position past the existing content, so
					// the following write appends rather than overwrites.
					stmreader.ReadToEnd();

					using (StreamWriter streamWriter = new StreamWriter(stream))
					{
						await streamWriter.WriteLineAsync(str);
					}
				}
			}
		}

		/// <summary>
		/// 删除文件.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public async Task DeleteFile(string fileName)
		{
			try
			{
				StorageFile storageFile = await this.localFolder.GetFileAsync(fileName);
				if (storageFile != null)
				{
					await storageFile.DeleteAsync();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 创建Xml文件.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public async Task CreateXmlFile(string fileName)
		{
			StorageFile storageFile = await this.CreateFile(fileName);

			XDocument _xd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
										  new XElement("head"));

			using (IRandomAccessStream raStream = await storageFile.OpenAsync(FileAccessMode.ReadWrite))
			{
				_xd.Save(raStream.AsStreamForWrite());
			}
		}

		public async Task<XmlDocument> ReadXml(string fileName)
		{
			StorageFolder _folder = this.localFolder;
			try
			{
				StorageFile _file = await _folder.GetFileAsync(fileName);
				XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);
				return _MostRecent;
			}
			catch
			{
				return null;
			}
		}

		public async Task<string> ReadXml(string fileName, string Section, string defaultValue)
		{
			StorageFolder _folder = this.localFolder;
			try
			{
				StorageFile _file = await _folder.GetFileAsync(fileName);
				XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

				var Nodes = _MostRecent.SelectNodes(string.Format("//{0}", Section));
				if (string.IsNullOrWhiteSpace(Nodes[0].InnerText))
				{
					return defaultValue;
				}

				return Nodes[0].InnerText;
			}
			catch (Exception e)
			{
				e.ToString();

				return defaultValue;
			}
		}

		public async Task<int> ReadXml(string fileName, string Section, int defaultValue)
		{
			StorageFolder _folder = this.localFolder;
			try
			{
				StorageFile _file = await _folder.GetFileAsync(fileName);
				XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

				var Nodes = _MostRecent.SelectNodes(string.Format("//{0}", Section));
				if (string.IsNullOrWhiteSpace(Nodes[0].InnerText))
				{
					return defaultValue;
				}

				return GarvilixConverter.StringToInt32(Nodes[0].InnerText, 0);
			}
			catch
			{
				return defaultValue;
			}
		}

		public async Task<bool> ReadXml(string fileName, string Section, bool defaultValue)
		{
			StorageFolder _folder = this.localFolder;
			try
			{
				StorageFile _file = await _folder.GetFileAsync(fileName);
				XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

				var Nodes = _MostRecent.SelectNodes(string.Format("//{0}", Section));
				if (string.IsNullOrWhiteSpace(Nodes[0].InnerText))
				{
					return defaultValue;
				}

				return bool.Parse(Nodes[0].InnerText);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Appends a new Section element under the document's last child, with one child element
		/// per dictionary entry, where the key is the element name and the value is its text; any
		/// failure is swallowed and nothing is saved.
		/// </summary>
		public async Task AddElementXml(string FileName, string Section, Dictionary<string, string> dataAndValue)
		{
			StorageFolder _folder = this.localFolder;
			try
			{
				StorageFile _file = await _folder.GetFileAsync(FileName);
				XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

				IXmlNode root = _MostRecent.LastChild;
				XmlElement ele = _MostRecent.CreateElement(Section);

				for (int i = 0; i < dataAndValue.Count; i++)
				{
					XmlElement newData = _MostRecent.CreateElement(dataAndValue.Keys.ToArray()[i]);
					newData.InnerText = dataAndValue[dataAndValue.Keys.ToArray()[i]];
					ele.AppendChild(newData);
				}
				root.AppendChild(ele);
				await _MostRecent.SaveToFileAsync(_file);
			}
			catch (Exception e)
			{
				e.ToString();
			}
		}

		/// <summary>
		/// Every node matched by the XPath SectionPath gets the value of its first child replaced,
		/// which is its text for an element like &lt;a&gt;x&lt;/a&gt;. Exceptions propagate because
		/// there is no catch.
		/// </summary>
		public async Task UpdateXml(string FileName, string SectionPath, string strValue)
		{
			StorageFolder _folder = this.localFolder;
			StorageFile _file = await _folder.GetFileAsync(FileName);

			XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

			var list = _MostRecent.SelectNodes(SectionPath);
			for (uint i = 0; i < list.Length; i++)
			{
				var node = list.Item(i);
				node.FirstChild.NodeValue = strValue;
			}

			await _MostRecent.SaveToFileAsync(_file);
		}

		/// <summary>
		/// Applies the single-path update once per dictionary entry, using the key as the XPath and
		/// the value as the new text, then saves once at the end.
		/// </summary>
		public async Task UpdateXml(string FileName, Dictionary<string, string> dataAndValue)
		{
			StorageFolder _folder = this.localFolder;
			StorageFile _file = await _folder.GetFileAsync(FileName);

			XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

			for (int i = 0; i < dataAndValue.Count; i++)
			{
				var list = _MostRecent.SelectNodes(dataAndValue.Keys.ToArray()[i]);
				for (uint j = 0; j < list.Length; j++)
				{
					var node = list.Item(j);
					node.FirstChild.NodeValue = dataAndValue[dataAndValue.Keys.ToArray()[i]] ;
				}
			}

			await _MostRecent.SaveToFileAsync(_file);
		}

		/// <summary>
		/// Removes the parent of each node named Section from the head root. For example, in
		/// &lt;head&gt;&lt;item&gt;&lt;name/&gt;&lt;/item&gt;&lt;/head&gt; with Section "name", the
		/// item element is removed. The loop runs backwards over the matches, and exceptions
		/// propagate.
		/// </summary>
		public async Task DelNode(string FileName, string Section)
		{
			StorageFolder _folder = this.localFolder;
			
			StorageFile _file = await _folder.GetFileAsync(FileName);
			XmlDocument _MostRecent = await XmlDocument.LoadFromFileAsync(_file);

			IXmlNode root = _MostRecent.SelectSingleNode(string.Format("/{0}", "head"));
			var Nodes = _MostRecent.SelectNodes(string.Format("//{0}", Section));
			for (int i = (int)Nodes.Count - 1; i >= 0; i--)
			{
				IXmlNode node = Nodes[i].SelectSingleNode("..");
				root.RemoveChild(node);
			}
			await _MostRecent.SaveToFileAsync(_file);
		}

	}
}
