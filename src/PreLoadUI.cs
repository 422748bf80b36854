/*
 * Startup screen that decides whether to fetch an Android expansion (OBB) file before loading the
 * "Global" scene. On Awake it runs a check. Off Android, outside the Google market, or when no
 * expansion path exists, it loads at once. When the main OBB path is missing it starts a fetch,
 * and otherwise it loads. DownLoadCompleted reruns the same check, so a finished fetch leads on to
 * loading, while the other two download handlers only log.
 */
using System;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class PreLoadUI : MonoBehaviour
{
    public UILabel showTxt;
    bool needLoadedOBB = false;
    private void Awake()
    {
        CheckOBB();
    }
    private void CheckOBB()
    {
        if (!GooglePlayDownloader.RunningOnAndroid() || !GooglePlayDownloader.IsGoogleMarket())
        {
            LoadFirstLvl();
            return;
        }

        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {
            LoadFirstLvl();
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
            if (mainPath == null)
            {
                GooglePlayDownloader.FetchOBB();
            }

            else
            {
                LoadFirstLvl();
            }
        }
    }
    public void DownLoadCompleted(String param)
    {
        Debug.LogError("DownLoadCompletedDownLoadCompletedDownLoadCompleted  " + param);

        CheckOBB();
    }
    public void DownLoading(String param)
    {
        Debug.LogError("DownLoadingDownLoading  " + param);
    }
    public void DownLoadingMsg(String param)
    {
        Debug.LogError("DownLoadingMsgDownLoadingMsg  " + param);

    }
    private void LoadFirstLvl()
    {
        GameTool.LoadLevel("Global");
    }
}
