// Stand-in for the phone-only plug-ins (NativeToolkit, GooglePlayDownloader): answers as a desktop player, where no phone side or paying store is; its album is a folder and its picker gives the picture that a setting names.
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
            GameObject target = GameObject.Find(callbackObject);
            if (!string.IsNullOrEmpty(photo) && File.Exists(photo) && !string.IsNullOrEmpty(file) && target != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.Copy(photo, file, true);
                JsonObject answer = new JsonObject();
                answer["method"] = "getPhoto";
                answer["param"] = file;
                target.SendMessage(callbackMethod, answer.ToJsonString());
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
            GameObject target = GameObject.Find(callbackObject);
            if (target != null)
            {
                target.SendMessage(callbackMethod, answer.ToJsonString());
            }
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
