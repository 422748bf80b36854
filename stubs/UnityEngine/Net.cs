// Stand-in for the Unity engine: WWW over HttpClient for http(s) and file reads for file:// paths, and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// WWWForm collects fields and files and becomes one request body, url-encoded when it has no
    /// files and multipart otherwise. WWW queues every request behind the previous one in a single
    /// shared chain and fills in its bytes or its error when the request ends.
    /// </summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
        private readonly List<string> fileNames = new List<string>();
        private readonly List<string> mimeTypes = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
            fileNames.Add(fileName);
            mimeTypes.Add(mimeType ?? "application/octet-stream");
        }

        internal HttpContent ToContent()
        {
            if (files.Count == 0)
            {
                return new FormUrlEncodedContent(fields);
            }
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in fields)
            {
                content.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            }
            for (int n = 0; n < files.Count; n++)
            {
                ByteArrayContent b = new ByteArrayContent(files[n].Value);
                b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeTypes[n]);
                content.Add(b, files[n].Key, fileNames[n]);
            }
            return content;
        }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        // The request made last: each waits for the one before, so the server takes them and
        // they are answered in the order the game made them.
        private static Task last = Task.CompletedTask;

        private readonly string mUrl;
        private readonly Task task;
        private byte[] mBytes = new byte[0];
        private string mError;
        private Texture2D mTexture;

        public WWW(string url) : this(url, (HttpContent)null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.ToContent(), null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData == null ? null : new ByteArrayContent(postData), headers)
        {
        }

        private WWW(string url, HttpContent content, Dictionary<string, string> headers)
        {
            mUrl = url;
            // Unity downloads several WWW requests at the same time, but this stub starts each one
            // only after the one made before it has finished.
            task = last = FetchAfter(last, url, content, headers);
        }

        private async Task FetchAfter(Task before, string url, HttpContent content, Dictionary<string, string> headers)
        {
            await before.ConfigureAwait(false);
            await Fetch(url, content, headers).ConfigureAwait(false);
        }

        // GET, or POST when there is something to send; headers go on the request or on its content.
        private async Task Fetch(string url, HttpContent content, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    HttpRequestMessage req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url);
                    req.Content = content;
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                            {
                                content.Headers.Remove(h.Key);
                                content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                            else
                            {
                                req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    HttpResponseMessage r = await client.SendAsync(req).ConfigureAwait(false);
                    byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!r.IsSuccessStatusCode)
                    {
                        mError = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                    mBytes = body;
                }
                else
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
                    mBytes = await Task.Run(() => File.ReadAllBytes(path)).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
        }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? mError : null; } }
        public byte[] bytes { get { return isDone ? mBytes : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        // Pictures are not decoded here: a blank texture.
        public Texture2D texture
        {
            get
            {
                if (mTexture == null)
                {
                    mTexture = new Texture2D(2, 2);
                }
                return mTexture;
            }
        }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        // Letters, digits and -_.!~*'() stay; a space becomes +; every other byte becomes %XX.
        public static string EscapeURL(string s, Encoding e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s ?? ""))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!~*'()".IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
