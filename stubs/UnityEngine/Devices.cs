// Stand-in for the Unity engine: the device (a desktop), the microphone (a WAV file that a setting names) and the web camera (nothing seen).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed model name, where Unity reports the machine's own model.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static bool supportsLocationService { get { return true; } }
        /// <summary>
        /// Taken from the memory the garbage collector reports as available, in megabytes, rather
        /// than the installed memory that Unity reports.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

        // Stable for this machine and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Hashes only the machine name and user name, so it changes when either is
                // renamed; Unity derives the identifier from the hardware.
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    // The microphone records the WAV file that the setting GAME_MIC_WAV names, read at each Start,
    // else silence; its position advances with the frame time while it records.
    public static class Microphone
    {
        private static AudioClip clip;
        private static bool loop;
        private static float startTime;
        private static float[] source = new float[0];
        private static long written;

        /// <summary>
        /// Always one fixed device name, whatever is attached; Unity lists the real recording
        /// devices.
        /// </summary>
        public static string[] devices { get { return new string[] { "Microphone" }; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            Microphone.loop = loop;
            startTime = Time.realtimeSinceStartup;
            written = 0;
            source = Wav.Read(Environment.GetEnvironmentVariable("GAME_MIC_WAV"), frequency);
            return clip;
        }

        public static void End(string deviceName)
        {
            GetPosition(deviceName);
            clip = null;
        }

        // The samples recorded so far are written into the clip, around it when it loops.
        public static int GetPosition(string deviceName)
        {
            if (clip == null || clip.samples == 0)
            {
                return 0;
            }
            int length = clip.samples;
            long total = (long)((Time.realtimeSinceStartup - startTime) * clip.frequency);
            if (!loop)
            {
                total = Math.Min(total, length);
            }
            float[] one = new float[1];
            for (long n = Math.Max(written, total - length); n < total; n++)
            {
                one[0] = n < source.Length ? source[n] : 0f;
                clip.SetData(one, (int)(n % length));
            }
            written = total;
            return (int)(total % length);
        }

        // Any frequency: 0 and 0, as a device without a fixed range reports.
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }
    }

    // A WAV file's PCM (8, 16, 24 or 32 bit) or float samples, mixed to one channel at the frequency.
    internal static class Wav
    {
        internal static float[] Read(string path, int frequency)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new float[0];
            }
            byte[] b = File.ReadAllBytes(path);
            int format = 0, channels = 1, rate = frequency, bits = 16;
            for (int pos = 12; pos + 8 <= b.Length;)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                int body = pos + 8;
                if (id == "fmt ")
                {
                    format = BitConverter.ToInt16(b, body);
                    channels = BitConverter.ToInt16(b, body + 2);
                    rate = BitConverter.ToInt32(b, body + 4);
                    bits = BitConverter.ToInt16(b, body + 14);
                }
                else if (id == "data" && format != 0)
                {
                    int width = bits / 8;
                    int frames = Math.Min(size, b.Length - body) / (width * channels);
                    float[] mono = new float[frames];
                    for (int f = 0; f < frames; f++)
                    {
                        for (int c = 0; c < channels; c++)
                        {
                            mono[f] += Sample(b, body + (f * channels + c) * width, width, format) / channels;
                        }
                    }
                    float[] res = new float[(int)((long)frames * frequency / rate)];
                    for (int n = 0; n < res.Length; n++)
                    {
                        res[n] = mono[(int)((long)n * rate / frequency)];
                    }
                    return res;
                }
                pos = body + size + (size & 1);
            }
            Debug.LogWarning("Microphone: " + path + " holds no WAV samples");
            return new float[0];
        }

        private static float Sample(byte[] b, int at, int width, int format)
        {
            if (format == 3)
            {
                return width == 8 ? (float)BitConverter.ToDouble(b, at) : BitConverter.ToSingle(b, at);
            }
            switch (width)
            {
                case 1:
                    return (b[at] - 128) / 128f;
                case 2:
                    return BitConverter.ToInt16(b, at) / 32768f;
                case 3:
                    return ((b[at] << 8 | b[at + 1] << 16 | b[at + 2] << 24) >> 8) / 8388608f;
                default:
                    return BitConverter.ToInt32(b, at) / 2147483648f;
            }
        }
    }

    public struct WebCamDevice
    {
        public string name;
    }

    public class WebCamTexture : Texture
    {
        private bool playing;

        public string deviceName;

        /// <summary>
        /// The requested frame rate is ignored, and the size stays as requested rather than being
        /// set by a camera as in Unity.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            mWidth = requestedWidth;
            mHeight = requestedHeight;
        }

        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
