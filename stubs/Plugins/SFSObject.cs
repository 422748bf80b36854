// Stand-in for the Sfs2X client's data object (SFSObject): a key/value map that travels as a JSON object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// The Sfs2X ISFSObject declares a full set of typed getters and putters, but this one has only
    /// these three, and the getters on SFSObject below are internal rather than public.
    /// </summary>
    public interface ISFSObject
    {
        void PutUtfString(string key, string val);
        void PutInt(string key, int val);
        string ToJson();
    }

    /// <summary>
    /// Values keep the order they were put in. A JSON array is held as a list; numbers read from
    /// JSON convert to the type asked for.
    /// </summary>
    public class SFSObject : ISFSObject
    {
        private readonly List<string> keys = new List<string>();
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public static SFSObject NewInstance()
        {
            return new SFSObject();
        }

        /// <summary>
        /// Reads a JSON object; an empty text gives an empty object.
        /// </summary>
        public static SFSObject NewFromJsonData(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return new SFSObject();
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToObject(doc.RootElement);
            }
        }

        public void PutUtfString(string key, string val)
        {
            Put(key, val);
        }

        public void PutInt(string key, int val)
        {
            Put(key, val);
        }

        internal void Put(string key, object val)
        {
            if (!data.ContainsKey(key))
            {
                keys.Add(key);
            }
            data[key] = val;
        }

        internal object Get(string key)
        {
            object v;
            data.TryGetValue(key, out v);
            return v;
        }

        internal string GetUtfString(string key)
        {
            object v = Get(key);
            if (v == null || v is string)
            {
                return (string)v;
            }
            return v is IFormattable ? ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        internal int GetInt(string key)
        {
            object v = Get(key);
            if (v is string)
            {
                double d;
                return double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
            return v == null || v is bool || v is SFSObject || v is List<object> ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        internal bool GetBool(string key)
        {
            object v = Get(key);
            return v is bool ? (bool)v : GetInt(key) != 0;
        }

        internal SFSObject GetSFSObject(string key)
        {
            return Get(key) as SFSObject;
        }

        public string ToJson()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Text other than JSON's own marks is written as it is, in UTF-8.
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(w, this);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public override string ToString()
        {
            return ToJson();
        }

        private static SFSObject ToObject(JsonElement e)
        {
            SFSObject o = new SFSObject();
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    o.Put(p.Name, ToValue(p.Value));
                }
            }
            return o;
        }

        private static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    return ToObject(e);
                case JsonValueKind.Array:
                    List<object> a = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        a.Add(ToValue(item));
                    }
                    return a;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter w, object v)
        {
            if (v == null)
            {
                w.WriteNullValue();
            }
            else if (v is SFSObject)
            {
                SFSObject o = (SFSObject)v;
                w.WriteStartObject();
                foreach (string key in o.keys)
                {
                    w.WritePropertyName(key);
                    Write(w, o.data[key]);
                }
                w.WriteEndObject();
            }
            else if (v is List<object>)
            {
                w.WriteStartArray();
                foreach (object item in (List<object>)v)
                {
                    Write(w, item);
                }
                w.WriteEndArray();
            }
            else if (v is string)
            {
                w.WriteStringValue((string)v);
            }
            else if (v is bool)
            {
                w.WriteBooleanValue((bool)v);
            }
            else if (v is int || v is long)
            {
                w.WriteNumberValue(Convert.ToInt64(v));
            }
            else
            {
                w.WriteNumberValue((double)v);
            }
        }
    }
}
