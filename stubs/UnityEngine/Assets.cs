// Stand-in for the Unity engine: Resources and the assets (text, textures, materials, shaders, fonts, audio), blank but keeping what is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes" };

        private static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // A text resource beside the program, or null.
        private static TextAsset LoadText(string path)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file))
                {
                    TextAsset t = new TextAsset(File.ReadAllBytes(file));
                    t.name = Path.GetFileName(path);
                    return t;
                }
            }
            return null;
        }

        private static string LastPart(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // Text from the Resources folder (null when missing); a missing prefab is a placeholder; other assets are blank.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            Object o;
            if (loaded.TryGetValue(key, out o) && !Object.IsNull(o))
            {
                return o;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                o = LoadText(path);
            }
            if ((object)o == null)
            {
                if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                {
                    // Unity's Resources.Load returns null for a missing resource; here a missing
                    // GameObject gives a placeholder prefab, and other missing asset types get a
                    // blank new instance named after the last part of the path.
                    o = Placeholders.Prefab(path);
                }
                else if (typeof(Object).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract && !typeof(Component).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(TextAsset))
                {
                    o = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    o.name = LastPart(path);
                }
            }
            if ((object)o != null)
            {
                loaded[key] = o;
            }
            return o;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is finished at once and nothing is freed: the cache in loaded keeps
            // every asset, while Unity unloads assets that nothing references, over several
            // frames.
            AsyncOperation op = new AsyncOperation();
            op.done = true;
            return op;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] mBytes;

        public TextAsset()
        {
            mBytes = new byte[0];
        }

        internal TextAsset(byte[] bytes)
        {
            mBytes = bytes;
        }

        public byte[] bytes { get { return mBytes; } }

        public string text
        {
            get
            {
                int start = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(mBytes, start, mBytes.Length - start);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Texture : Object
    {
        internal int mWidth;
        internal int mHeight;

        public virtual int width { get { return mWidth; } set { mWidth = value; } }
        public virtual int height { get { return mHeight; } set { mHeight = value; } }
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
    }

    // Pixels are kept in memory; nothing is drawn.
    public class Texture2D : Texture
    {
        private Color[] pixels;
        public TextureFormat format = TextureFormat.RGBA32;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            // The mipmap argument is ignored and no mip levels are kept, while Unity builds a mip
            // chain when it is true.
            mWidth = width;
            mHeight = height;
            this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }

        internal Texture2D() : this(0, 0)
        {
        }

        internal override Object CloneObject()
        {
            Texture2D t = (Texture2D)base.CloneObject();
            t.pixels = (Color[])pixels.Clone();
            return t;
        }

        public Color GetPixel(int x, int y)
        {
            if (mWidth == 0 || mHeight == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            // Coordinates outside the texture are always clamped here, whatever wrapMode says;
            // Unity clamps or repeats them by the texture's wrap mode, and the default here is
            // Repeat.
            x = Mathf.Clamp(x, 0, mWidth - 1);
            y = Mathf.Clamp(y, 0, mHeight - 1);
            return pixels[y * mWidth + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < mWidth && y < mHeight)
            {
                pixels[y * mWidth + x] = color;
            }
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        public Color32[] GetPixels32()
        {
            return Array.ConvertAll(pixels, c => (Color32)c);
        }

        public void SetPixels32(Color32[] colors)
        {
            for (int n = 0; n < colors.Length && n < pixels.Length; n++)
            {
                pixels[n] = colors[n];
            }
        }

        /// <summary>
        /// Both Apply overloads do nothing; Unity's Apply uploads the changed pixels to the
        /// graphics card, but here the pixels are already where GetPixel reads them.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        // Nothing is drawn, so the screen has nothing to give: the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        // A real PNG (8-bit RGBA) of the pixels; the engine's rows run bottom-up, PNG's top-down.
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = mHeight - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < mWidth; x++)
                {
                    Color32 c = pixels[y * mWidth + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            MemoryStream z = new MemoryStream();
            using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(zs);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)mWidth);
            BigEndian(header, 4, (uint)mHeight);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            BigEndian(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            BigEndian(len, 0, ~crc);
            s.Write(len, 0, 4);
        }

        public void Resize(int width, int height)
        {
            mWidth = width;
            mHeight = height;
            pixels = new Color[Math.Max(0, width * height)];
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s))
            {
                // Unity's Shader.Find returns null for a name it does not know; here any name
                // gives a shader, made on first use and then reused for that name.
                s = new Shader();
                s.name = name;
                shaders[name] = s;
            }
            return s;
        }
    }

    // Keeps its shader, textures, colours and numbers; nothing is drawn.
    public class Material : Object
    {
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        internal Material() : this((Shader)null)
        {
        }

        internal override Object CloneObject()
        {
            return new Material(this);
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetTexture(string propertyName, Texture texture)
        {
            textures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float f;
            return floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }
    }

    public class Font : Object
    {
        public Material material;
    }

    // Samples are kept in memory; nothing is played.
    public class AudioClip : Object
    {
        private float[] data = new float[0];
        private int mChannels = 1;
        private int mFrequency = 44100;

        public float length { get { return mFrequency == 0 ? 0f : (float)(data.Length / Math.Max(1, mChannels)) / mFrequency; } }
        internal int samples { get { return data.Length / Math.Max(1, mChannels); } }
        internal int frequency { get { return mFrequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.mChannels = channels;
            c.mFrequency = frequency;
            c.data = new float[lengthSamples * channels];
            return c;
        }

        public bool GetData(float[] target, int offsetSamples)
        {
            int start = offsetSamples * mChannels;
            for (int n = 0; n < target.Length; n++)
            {
                target[n] = start + n < data.Length ? data[start + n] : 0f;
            }
            return true;
        }

        public bool SetData(float[] source, int offsetSamples)
        {
            int start = offsetSamples * mChannels;
            for (int n = 0; n < source.Length && start + n < data.Length; n++)
            {
                data[start + n] = source[n];
            }
            return true;
        }
    }

    // Keeps its clip and settings; nothing is played, so it never reports playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time;

        public bool isPlaying { get { return false; } }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }
    }
}
