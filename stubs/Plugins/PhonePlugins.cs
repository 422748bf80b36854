// Stand-in for the phone-only plug-ins (NativeToolkit, GooglePlayDownloader): answers as a desktop player, where no phone side, store or gallery is.
using UnityEngine;

/// <summary>
/// The bridge to the phone's native code. A desktop has none: calls go nowhere and answer empty.
/// </summary>
public static class NativeToolkit
{
    public static void Init()
    {
    }

    public static void CallNativeJSON(string method, string param)
    {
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
