// Stand-in for the phone-only plug-ins (NativeToolkit, GooglePlayDownloader, the speech plug-in): answers as a desktop player, where no phone side or paying store is; its album is a folder, its picker gives the picture that a setting names, and speech is heard from the microphone stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The bridge to the phone's native code. A desktop has none: calls go nowhere and answer empty,
/// but for the store: a "pay" is answered through the game's native callback (the object and
/// method that "init" names) with the store's receipt of a purchase that nobody paid; and for the
/// album and the picker: "saveToAblum" keeps the picture, "getPhoto" answers with a picture.
/// </summary>
public static class NativeToolkit
{
    private static string callbackObject;
    private static string callbackMethod;
    private static int transactions;

    public static void Init()
    {
    }

    public static void CallNativeJSON(string method, string param)
    {
        JsonObject req = null;
        try
        {
            req = JsonNode.Parse(param ?? "") as JsonObject;
        }
        catch (JsonException)
        {
        }
        string realMethod = Str(req, "method");
        if (realMethod == "init")
        {
            callbackObject = Str(req, "Global");
            callbackMethod = Str(req, "NativeCallBack");
        }
        else if (realMethod == "OpenListener" || realMethod == "closeSpeeck")
        {
            SpeechListener.Call(realMethod, Str(req, "req_time"), Str(req, "save_path"));
        }
        else if (realMethod == "saveToAblum")
        {
            // The phone's album keeps each picture saved to it, in the data folder's Album.
            string file = Str(req, "file_path");
            if (File.Exists(file))
            {
                string album = Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), "Album");
                Directory.CreateDirectory(album);
                File.Copy(file, Path.Combine(album, "IMG_" + (Directory.GetFiles(album).Length + 1) + Path.GetExtension(file)));
            }
        }
        else if (realMethod == "getPhoto" && callbackObject != null)
        {
            // The picker gives the picture that GAME_PHOTO names, written where the game asked;
            // none is chosen when it is unset.
            string photo = System.Environment.GetEnvironmentVariable("GAME_PHOTO");
            string file = Str(req, "file_path");
            if (!string.IsNullOrEmpty(photo) && File.Exists(photo) && !string.IsNullOrEmpty(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.Copy(photo, file, true);
                JsonObject answer = new JsonObject();
                answer["method"] = "getPhoto";
                answer["param"] = file;
                Answer(answer);
            }
        }
        else if (realMethod == "pay" && callbackObject != null)
        {
            JsonObject receipt = new JsonObject();
            receipt["product_id"] = Str(req, "product_id");
            receipt["transaction_id"] = (++transactions).ToString();
            receipt["purchase_state"] = "unpaid";
            JsonObject answer = new JsonObject();
            answer["method"] = "pay";
            answer["content"] = receipt.ToJsonString();
            Answer(answer);
        }
    }

    // An answer through the game's native callback, as the phone's side sends one.
    internal static void Answer(JsonObject answer)
    {
        GameObject target = callbackObject == null ? null : GameObject.Find(callbackObject);
        if (target != null)
        {
            target.SendMessage(callbackMethod, answer.ToJsonString());
        }
    }

    private static string Str(JsonObject o, string key)
    {
        JsonNode n;
        return o != null && o.TryGetPropertyValue(key, out n) && n != null ? (n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString()) : null;
    }

    public static string CallNativeJSONRet(string method, string param)
    {
        return string.Empty;
    }
}

/// <summary>
/// The store's expansion-file downloader. A desktop is no Android and has no store.
/// </summary>
public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool IsGoogleMarket()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
    }
}

/// <summary>
/// The phone's speech plug-in (plat "android_iflytek"). "OpenListener" records from the microphone
/// and answers its volume (0 to 30) each frame while it listens; "closeSpeeck" ends it and answers
/// the word that the setting GAME_MIC_WORD names (recognition itself is not rebuilt), or the
/// failure status "1" when that is unset or the recording silent, with the average volume. Each
/// answer carries the listen request's req_time; the recording is written as a WAV file to the
/// request's save_path when it gives one.
/// </summary>
internal class SpeechListener : MonoBehaviour
{
    private const int Frequency = 16000;
    private const int Seconds = 10;
    private static SpeechListener current;

    private AudioClip clip;
    private int read;
    private readonly List<float> recorded = new List<float>();
    private int volumeSum;
    private int volumeCount;
    private string reqTime;
    private string savePath;
    private bool closing;

    internal static void Call(string method, string reqTime, string savePath)
    {
        if (method == "OpenListener")
        {
            if (current != null)
            {
                Destroy(current.gameObject);
            }
            current = new GameObject("SpeechListener").AddComponent<SpeechListener>();
            current.reqTime = reqTime;
            current.savePath = savePath;
            current.clip = Microphone.Start(null, true, Seconds, Frequency);
        }
        else if (current != null)
        {
            current.closing = true;
        }
    }

    // The answers come a frame later, as the phone's side sends them to the engine.
    void Update()
    {
        // A listener that a newer one replaced says no more.
        if (current != this)
        {
            return;
        }
        int volume;
        if (Read(out volume))
        {
            volumeSum += volume;
            volumeCount++;
            JsonObject answer = Reply("volumeChange");
            answer["volume"] = volume;
            NativeToolkit.Answer(answer);
        }
        if (!closing)
        {
            return;
        }
        Microphone.End(null);
        current = null;
        Destroy(gameObject);
        if (!string.IsNullOrEmpty(savePath))
        {
            Save(savePath);
        }
        int avg = volumeCount == 0 ? 0 : volumeSum / volumeCount;
        string word = Environment.GetEnvironmentVariable("GAME_MIC_WORD");
        bool heard = !string.IsNullOrEmpty(word) && avg > 0;
        JsonObject result = Reply("speek");
        result["status"] = heard ? "0" : "1";
        result["text"] = heard ? word : string.Empty;
        result["avgVolume"] = avg;
        NativeToolkit.Answer(result);
    }

    private JsonObject Reply(string method)
    {
        JsonObject answer = new JsonObject();
        answer["plat"] = "android_iflytek";
        answer["method"] = method;
        answer["req_time"] = reqTime;
        return answer;
    }

    // The samples recorded since the last frame, kept, and their volume: their root mean square,
    // 30 for a full-scale tone; false when none came.
    private bool Read(out int volume)
    {
        volume = 0;
        int pos = Microphone.GetPosition(null);
        int count = (pos - read + Frequency * Seconds) % (Frequency * Seconds);
        if (count == 0)
        {
            return false;
        }
        float[] one = new float[1];
        double sum = 0;
        for (int n = 0; n < count; n++)
        {
            clip.GetData(one, (read + n) % (Frequency * Seconds));
            recorded.Add(one[0]);
            sum += one[0] * one[0];
        }
        read = pos;
        volume = (int)Math.Round(Math.Min(1.0, Math.Sqrt(2 * sum / count)) * 30);
        return true;
    }

    // The recording as a 16-bit mono WAV file.
    private void Save(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray());
            w.Write(36 + recorded.Count * 2);
            w.Write("WAVEfmt ".ToCharArray());
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(Frequency);
            w.Write(Frequency * 2);
            w.Write((short)2);
            w.Write((short)16);
            w.Write("data".ToCharArray());
            w.Write(recorded.Count * 2);
            foreach (float f in recorded)
            {
                w.Write((short)Math.Round(Math.Max(-1f, Math.Min(1f, f)) * 32767));
            }
        }
    }
}
