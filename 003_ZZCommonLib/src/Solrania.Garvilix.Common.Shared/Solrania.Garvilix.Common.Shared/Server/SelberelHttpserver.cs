/*
 * Answers HTTP requests with files packaged with the app under a folder, "Zwrwww" by default. The
 * path /reqxml gets a fixed XML reply. Any other URL is mapped to an ms-appx URI, checked by
 * IsInFolder and read; missing, rejected or unreadable paths get a 404 page. Both OnResponse
 * overrides delegate to Response.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace ALNOVIK.Garvilix.Common.HttpServer
{
    public class SelberelHttpServer : CSHttpServer
    {
        public SelberelHttpServer()
        {
            // Default content folder inside the app package, used to build ms-appx paths.
            Folder = "Zwrwww";
        }
        public SelberelHttpServer(int thePort, string theFolder)
            : base(thePort)
        {
            Folder = theFolder;
        }
        public string Folder;
        StorageFolder baseFolder = ApplicationData.Current.RoamingFolder;

        public override void OnResponse(ref HTTPRequestStruct rq, ref HTTPResponseStruct rp)
        {
            var tttask = Response(rq, rp).AsAsyncOperation();
            rp = tttask.GetResults();
        }

        public async override Task<HTTPResponseStruct> OnResponse(HTTPRequestStruct rq, HTTPResponseStruct rp)
        {
            return await Response(rq, rp);
        }

        private async Task<HTTPResponseStruct> Response(HTTPRequestStruct rq, HTTPResponseStruct rp)
        {
            // Exact match only; the reply has status 200 and a fixed UTF-8 XML body.
            if (rq.URL == "/reqxml")
            {
                rp.status = 200;
                string ss = "<?xml version='1.0' encoding='UTF-8'?>\r\n<AnsXml>\r\n<GRID0>0|示例模拟交易|\r\n256|示例券商甲*|\r\n2048|示例券商乙*|\r\n1536|示例券商丙*|\r\n1024|示例券商丁*|\r\n16384|示例券商戊*|\r\n3840|示例券商己*|\r\n9216|示例券商庚*|\r\n1792|示例券商辛*|\r\n14336|示例券商壬*|\r\n4608|示例券商癸*|\r\n</GRID0>\r\n<ErrorNo>0</ErrorNo>\r\n<Action>200</Action>\r\n</AnsXml>\r\n";
                rp.BodyData = Encoding.UTF8.GetBytes(ss);
                return rp;
            }
            string strPath = "ms-appx:///" + Folder + rq.URL;
            StorageFile file = null;
            // Bad URIs and lookup failures are swallowed and leave file null, so the 404 branch
            // answers.
            try
            {
                Uri fileUri = new Uri(strPath);
                if (IsInFolder(fileUri))
                {
                    file = await StorageFile.GetFileFromApplicationUriAsync(fileUri);
                }
            }
            catch (Exception) { }
            if (file != null)
            {
                IBuffer buffer = await FileIO.ReadBufferAsync(file);
                // Substring test, so any URL containing ".jpg" or ".js" (".json" too) gets the raw
                // bytes; the status keeps whatever rp already held.
                if (rq.URL.Contains(".jpg") || rq.URL.Contains(".js"))
                {
                    using (DataReader dataReader1 = Windows.Storage.Streams.DataReader.FromBuffer(buffer))
                    {
                        rp.BodyData = new byte[buffer.Length];
                        dataReader1.ReadBytes(rp.BodyData);
                    }
                }
                else
                {
                    // Other files are read as text, prefixed with a doctype line, then encoded as
                    // UTF-8.
                    string strPage = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\n";
                    using (DataReader dataReader1 = Windows.Storage.Streams.DataReader.FromBuffer(buffer))
                    {
                        strPage += dataReader1.ReadString(buffer.Length);
                    }
                    rp.BodyData = Encoding.UTF8.GetBytes(strPage);
                }
            }
            else
            {
                rp.status = 404;
                string strPage = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\n";
                strPage += "<HTML><HEAD>\n";
                strPage += "<META http-equiv=Content-Type content=\"text/html; charset=UTF-8\">\n";
                strPage += "</HEAD>\n";
                strPage += "<BODY>File not found!!</BODY></HTML>\n";
                rp.BodyData = Encoding.UTF8.GetBytes(strPage);
            }
            return rp;
        }

        private bool IsInFolder(Uri fileUri)
        {
            // Normalises Folder to slash form without edge slashes, e.g. "\Zwrwww\" becomes
            // "Zwrwww" and gives the base "/Zwrwww/".
            string dir = (Folder ?? string.Empty).Replace('\\', '/').Trim('/');
            string basePath = dir.Length == 0 ? "/" : "/" + dir + "/";
            string path = Uri.UnescapeDataString(fileUri.AbsolutePath).Replace('\\', '/');
            // A case-insensitive prefix check on the unescaped path, followed by a rejection of
            // any ".." segment.
            if (!path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return !path.Split('/').Any(s => s == "..");
        }
    }
}
