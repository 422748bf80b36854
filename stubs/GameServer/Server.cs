// Stand-in for the game's server: the HTTP side (requests by "msg"/"cmd", static files) and the socket side, startable in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Starts the HTTP listener on http://127.0.0.1:httpPort/ and the socket listener on
    /// 127.0.0.1:socketPort. A POST (or a GET with a query) carrying a "msg" is answered by
    /// GameData; any other GET serves a file from the "files" folder beside the build
    /// (down/root_1.0.0.xml ...) or what a client uploaded.
    /// </summary>
    public class Server
    {
        private HttpListener listener;
        private SocketServer socket;
        private Thread httpThread;

        public GameData data;

        /// <summary>
        /// The folder served over HTTP.
        /// </summary>
        public string filesDir;

        public int HttpPort { get; private set; }
        public int SocketPort { get; private set; }

        public Server()
        {
            filesDir = Path.Combine(AppContext.BaseDirectory, "files");
        }

        public void Start(int httpPort, int socketPort)
        {
            HttpPort = httpPort;
            SocketPort = socketPort;
            data = new GameData(filesDir);

            socket = new SocketServer(data);
            socket.Start(socketPort);
            data.socket = socket;

            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            listener.Start();
            httpThread = new Thread(HttpLoop);
            httpThread.IsBackground = true;
            httpThread.Start();
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
            if (socket != null)
            {
                socket.Stop();
                socket = null;
            }
            if (data != null && Directory.Exists(data.uploadDir))
            {
                Directory.Delete(data.uploadDir, true);
            }
        }

        private void HttpLoop()
        {
            HttpListener l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = l.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                HttpListenerRequest req = ctx.Request;
                string path = Uri.UnescapeDataString(req.Url.AbsolutePath).TrimStart('/');
                string body = string.Empty;
                byte[] raw = null;
                if (req.HasEntityBody)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        req.InputStream.CopyTo(ms);
                        raw = ms.ToArray();
                    }
                    body = Encoding.UTF8.GetString(raw);
                }

                if (req.ContentType != null && req.ContentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                {
                    JsonObject upReq = Upload(req.ContentType, raw);
                    AddCookies(req, upReq);
                    Reply(ctx, data.Answer(upReq, path));
                    return;
                }

                JsonObject request = ReadRequest(req, body);
                if (request != null && (request.ContainsKey("msg") || req.HttpMethod == "POST"))
                {
                    AddCookies(req, request);
                    Reply(ctx, data.Answer(request, path));
                    return;
                }

                ServeFile(ctx, path);
            }
            catch (Exception e)
            {
                Console.WriteLine("[Server.Handle] " + e);
                try
                {
                    ctx.Response.StatusCode = 500;
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private static void Reply(HttpListenerContext ctx, JsonObject reply)
        {
            // An answer that is text (the weather feed's RSS) goes out as that text.
            bool text = reply.ContainsKey("text_reply");
            byte[] bytes = Encoding.UTF8.GetBytes(text ? GameData.Str(reply, "text_reply") : reply.ToJsonString());
            ctx.Response.ContentType = text ? "text/xml; charset=utf-8" : "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private void ServeFile(HttpListenerContext ctx, string path)
        {
            string full = Path.GetFullPath(Path.Combine(filesDir, path));
            string root = Path.GetFullPath(filesDir) + Path.DirectorySeparatorChar;
            if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
            {
                full = Path.GetFullPath(Path.Combine(data.uploadDir, path));
                root = Path.GetFullPath(data.uploadDir) + Path.DirectorySeparatorChar;
                if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
                {
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    return;
                }
            }
            byte[] bytes = File.ReadAllBytes(full);
            ctx.Response.ContentType = full.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml; charset=utf-8" : "application/octet-stream";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>
        /// The request's JSON: the body as JSON, or form fields (a field holding JSON, plain or
        /// Base64, is merged in), plus the query string's fields.
        /// </summary>
        private static JsonObject ReadRequest(HttpListenerRequest req, string body)
        {
            JsonObject ret = null;
            string text = body.Trim();
            if (text.Length > 0)
            {
                ret = ParseObject(text) ?? ParseObject(FromBase64(text));
                if (ret == null && text.Contains('='))
                {
                    ret = new JsonObject();
                    foreach (string pair in text.Split('&'))
                    {
                        int eq = pair.IndexOf('=');
                        string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                        string val = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
                        MergeField(ret, key, val);
                    }
                }
            }
            foreach (string key in req.QueryString.AllKeys)
            {
                if (key == null)
                {
                    continue;
                }
                if (ret == null)
                {
                    ret = new JsonObject();
                }
                MergeField(ret, key, req.QueryString[key]);
            }
            return ret;
        }

        private static void MergeField(JsonObject target, string key, string val)
        {
            JsonObject inner = ParseObject(val) ?? ParseObject(FromBase64(val));
            if (inner != null)
            {
                foreach (KeyValuePair<string, JsonNode> kv in inner.ToList())
                {
                    inner.Remove(kv.Key);
                    target[kv.Key] = kv.Value;
                }
            }
            else if (!target.ContainsKey(key))
            {
                target[key] = val;
            }
        }

        /// <summary>
        /// The client's cookies (cookie_user_id, cookie_login_rand...) as fields, when the request
        /// doesn't carry them itself.
        /// </summary>
        private static void AddCookies(HttpListenerRequest req, JsonObject request)
        {
            foreach (Cookie c in req.Cookies)
            {
                if (!request.ContainsKey(c.Name))
                {
                    request[c.Name] = c.Value;
                }
            }
        }

        public static JsonObject ParseObject(string text)
        {
            if (string.IsNullOrEmpty(text) || text.TrimStart()[0] != '{')
            {
                return null;
            }
            try
            {
                return JsonNode.Parse(text) as JsonObject;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string FromBase64(string text)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(text));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// A multipart upload: the text fields form the request; each file part is kept as
        /// "file_data" (bytes) for GameData, which stores it under the name the request gives.
        /// </summary>
        private static JsonObject Upload(string contentType, byte[] raw)
        {
            JsonObject ret = new JsonObject();
            int b = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0 || raw == null)
            {
                return ret;
            }
            string boundary = "--" + contentType.Substring(b + 9).Trim('"', ' ');
            byte[] sep = Encoding.ASCII.GetBytes(boundary);
            int pos = IndexOf(raw, sep, 0);
            while (pos >= 0)
            {
                int start = pos + sep.Length;
                if (start + 2 <= raw.Length && raw[start] == '-' && raw[start + 1] == '-')
                {
                    break;
                }
                int headEnd = IndexOf(raw, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                int next = IndexOf(raw, sep, start);
                if (headEnd < 0 || next < 0)
                {
                    break;
                }
                string head = Encoding.UTF8.GetString(raw, start, headEnd - start);
                int bodyStart = headEnd + 4;
                int bodyLen = next - bodyStart - 2;
                if (bodyLen < 0)
                {
                    bodyLen = 0;
                }
                string name = HeaderParam(head, "name");
                string fileName = HeaderParam(head, "filename");
                if (fileName != null)
                {
                    ret["file_data"] = Convert.ToBase64String(raw, bodyStart, bodyLen);
                    ret["file_field"] = name;
                }
                else if (name != null)
                {
                    MergeField(ret, name, Encoding.UTF8.GetString(raw, bodyStart, bodyLen));
                }
                pos = next;
            }
            return ret;
        }

        private static string HeaderParam(string head, string key)
        {
            // Quoted (name="a") or a bare token (name=a), as .NET's multipart writer sends it.
            foreach (string part in head.Split(new char[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string p = part.Trim();
                if (p.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
                {
                    return p.Substring(key.Length + 1).Trim('"');
                }
            }
            return null;
        }

        private static int IndexOf(byte[] hay, byte[] needle, int from)
        {
            for (int i = from; i <= hay.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && hay[i + j] == needle[j])
                {
                    j++;
                }
                if (j == needle.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
