/*
 * A minimal HTTP server for subclasses. StartAsync binds a StreamSocketListener, and each accepted
 * socket is read into an HTTPRequestStruct by ReadRequestAsync, LoadAsync, IndexOfHeadEnd and
 * ParseHead. The request goes to the Task-returning OnResponse, and WriteResponseAsync writes the
 * returned HTTPResponseStruct back before the socket is disposed. The listener field is the only
 * instance state; each connection keeps its own buffers, and every response closes the connection,
 * so each socket serves one request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Help;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;

namespace ALNOVIK.Garvilix.Common.HttpServer
{
    /// <summary>
    /// 简单HTTP服务器基类：在端口上监听(StreamSocketListener)，把请求读成HTTPRequestStruct，
    /// 调用OnResponse，再把HTTPResponseStruct写回
    /// </summary>
    public abstract class CSHttpServer
    {
        private const uint BufferSize = 4096;

        /// <summary>
        /// 监听端口
        /// </summary>
        public int Port = 8080;

        /// <summary>
        /// 服务器名称(应答头Server)
        /// </summary>
        public string Name = "CSHttpServer/1.0";

        private StreamSocketListener m_pListener;

        protected CSHttpServer()
        {
        }

        protected CSHttpServer(int thePort)
        {
            Port = thePort;
        }

        /// <summary>
        /// 开始监听
        /// </summary>
        public async Task StartAsync()
        {
            // A second call returns at once while a listener exists, so this method never binds
            // the port twice.
            if (m_pListener != null)
            {
                return;
            }
            m_pListener = new StreamSocketListener();
            m_pListener.ConnectionReceived += OnConnectionReceived;
            await m_pListener.BindServiceNameAsync(Port.ToString());
        }

        public abstract void OnResponse(ref HTTPRequestStruct rq, ref HTTPResponseStruct rp);

        public abstract Task<HTTPResponseStruct> OnResponse(HTTPRequestStruct rq, HTTPResponseStruct rp);

        private async void OnConnectionReceived(StreamSocketListener sender, StreamSocketListenerConnectionReceivedEventArgs args)
        {
            using (StreamSocket socket = args.Socket)
            {
                try
                {
                    // A request cut off before its blank line or before the end of its body comes
                    // back with Execute false and gets a 400 answer.
                    HTTPRequestStruct rq = await ReadRequestAsync(socket.InputStream);
                    HTTPResponseStruct rp = new HTTPResponseStruct();
                    rp.version = "HTTP/1.1";
                    rp.Headers = new Hashtable();
                    if (rq.Execute)
                    {
                        rp.status = (int)RespState.OK;
                        // The status is preset to 200, so an override that fills only the body
                        // still returns OK; the returned struct replaces rp entirely.
                        rp = await OnResponse(rq, rp);
                    }
                    else
                    {
                        rp.status = (int)RespState.BAD_REQUEST;
                    }
                    await WriteResponseAsync(socket.OutputStream, rp);
                }
                catch (Exception ex)
                {
                    // Failures in reading, in the handler or in writing are logged here, and the
                    // using block still disposes the socket; no error response is sent.
                    GarvilixLog.Write("CSHttpServer.OnConnectionReceived:" + ex.Message, TraceLevel.Off);
                }
            }
        }

        /// <summary>
        /// 读请求：请求行、头，再按Content-Length读包体
        /// </summary>
        private static async Task<HTTPRequestStruct> ReadRequestAsync(IInputStream input)
        {
            HTTPRequestStruct rq = new HTTPRequestStruct();
            rq.Args = new Hashtable();
            // Header names are matched without regard to case, so "content-length" still sets the
            // body size.
            rq.Headers = new Hashtable(StringComparer.OrdinalIgnoreCase);
            List<byte> data = new List<byte>();
            using (DataReader reader = new DataReader(input))
            {
                // Partial lets LoadAsync finish with whatever bytes have arrived instead of
                // waiting for a full 4096, which a short request would never fill.
                reader.InputStreamOptions = InputStreamOptions.Partial;
                int nHeadEnd = -1;
                while (nHeadEnd < 0)
                {
                    if (!await LoadAsync(reader, data))
                    {
                        return rq;
                    }
                    // Rescans everything read so far, so a CRLF CRLF split across two reads is
                    // still found.
                    nHeadEnd = IndexOfHeadEnd(data);
                }
                ParseHead(Encoding.UTF8.GetString(data.ToArray(), 0, nHeadEnd), ref rq);
                // nHeadEnd points at the first \r of the blank line, so the head text stops before
                // it and the body begins four bytes later: a blank line at offset 60 puts the body
                // at 64.
                int nBodyBegin = nHeadEnd + 4;
                // Keeps reading until the declared body is complete; without Content-Length,
                // BodySize stays 0 and no further read happens.
                while (data.Count - nBodyBegin < rq.BodySize)
                {
                    if (!await LoadAsync(reader, data))
                    {
                        return rq;
                    }
                }
                // Bytes read past the declared length are dropped.
                rq.BodyData = data.GetRange(nBodyBegin, rq.BodySize).ToArray();
                // A request line with fewer than three space-separated parts leaves Method and URL
                // null, which makes the request non-executable.
                rq.Execute = rq.Method != null && rq.URL != null;
                reader.DetachStream();
            }
            return rq;
        }

        private static async Task<bool> LoadAsync(DataReader reader, List<byte> data)
        {
            uint nRead = await reader.LoadAsync(BufferSize);
            if (nRead == 0)
            {
                return false;
            }
            byte[] buffer = new byte[nRead];
            reader.ReadBytes(buffer);
            data.AddRange(buffer);
            return true;
        }

        private static int IndexOfHeadEnd(List<byte> data)
        {
            for (int i = 0; i + 3 < data.Count; i++)
            {
                if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n')
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 解析 "GET /path?a=1&b=2 HTTP/1.1" 和 "Key: Value" 头
        /// </summary>
        private static void ParseHead(string strHead, ref HTTPRequestStruct rq)
        {
            string[] lines = strHead.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string[] items = lines[0].Split(' ');
            if (items.Length < 3)
            {
                return;
            }
            rq.Method = items[0];
            rq.Version = items[2];
            string strUrl = items[1];
            int nArgs = strUrl.IndexOf('?');
            if (nArgs >= 0)
            {
                // Example: "/quote?code=600000&full" gives Args code = "600000" and full = "", and
                // URL "/quote"; keys and values are percent-decoded, and a repeated key keeps its
                // last value.
                foreach (string arg in strUrl.Substring(nArgs + 1).Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int nEq = arg.IndexOf('=');
                    string strKey = Uri.UnescapeDataString(nEq >= 0 ? arg.Substring(0, nEq) : arg);
                    rq.Args[strKey] = nEq >= 0 ? Uri.UnescapeDataString(arg.Substring(nEq + 1)) : string.Empty;
                }
                strUrl = strUrl.Substring(0, nArgs);
            }
            rq.URL = strUrl;
            for (int i = 1; i < lines.Length; i++)
            {
                int nColon = lines[i].IndexOf(':');
                if (nColon > 0)
                {
                    // Lines without a colon, or with the colon first, are skipped; a repeated
                    // header keeps its last value.
                    rq.Headers[lines[i].Substring(0, nColon).Trim()] = lines[i].Substring(nColon + 1).Trim();
                }
            }
            if (rq.Headers.ContainsKey("Content-Length"))
            {
                // A non-numeric value leaves BodySize at 0, because TryParse writes 0 when it
                // fails.
                int.TryParse((string)rq.Headers["Content-Length"], out rq.BodySize);
            }
        }

        /// <summary>
        /// 写应答：状态行、头、包体
        /// </summary>
        private async Task WriteResponseAsync(IOutputStream output, HTTPResponseStruct rp)
        {
            byte[] body = rp.BodyData ?? new byte[0];
            // The reason phrase is the enum member name with underscores turned into spaces, so
            // BAD_REQUEST becomes "BAD REQUEST"; a status not defined in RespState gets an empty
            // phrase.
            string strReason = Enum.IsDefined(typeof(RespState), rp.status) ? ((RespState)rp.status).ToString().Replace('_', ' ') : string.Empty;
            StringBuilder head = new StringBuilder();
            head.Append(rp.version).Append(' ').Append(rp.status).Append(' ').Append(strReason).Append("\r\n");
            if (rp.Headers != null)
            {
                foreach (DictionaryEntry entry in rp.Headers)
                {
                    head.Append(entry.Key).Append(": ").Append(entry.Value).Append("\r\n");
                }
            }
            // These are written after the handler's headers, and Content-Length is taken from the
            // body actually sent.
            head.Append("Server: ").Append(Name).Append("\r\n");
            head.Append("Content-Length: ").Append(body.Length).Append("\r\n");
            head.Append("Connection: close\r\n\r\n");
            using (DataWriter writer = new DataWriter(output))
            {
                writer.WriteBytes(Encoding.UTF8.GetBytes(head.ToString()));
                writer.WriteBytes(body);
                await writer.StoreAsync();
                await writer.FlushAsync();
                writer.DetachStream();
            }
        }
    }
}
