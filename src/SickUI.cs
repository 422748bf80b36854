/*
 * Shows a recovery progress bar above a sick pet's head. Open closes any existing bar for that
 * pet, found by the follow-item name "sick_" + PetKey. It then creates a new bar only when the pet
 * is sick with sickSleepMinute in 0..59, and attaches it both to the global follow parent and to
 * the pet's follow items. Start puts the bar on the pet's head, scales it, fills it and starts a
 * coroutine that rechecks every 60 seconds. Fresh closes the bar early once the pet is no longer
 * sick.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.UI;

/// <summary>
/// 生病面板
/// </summary>
public class SickUI : YxBaseUI
{


    PetData petData;
    /// <summary>
    /// Stops the recheck coroutine before closing the bar once the pet has recovered.
    /// </summary>
    public void Fresh()
    {
        if (!petData.m_IsSick)
        {
            StopAllCoroutines();
            OnClose();
        }
    }

    public UIProgressBar progressBar;
    private NNPetAI tarNai;
    public Transform parent;

    public GameObject goFollow;
    /// <summary>
    /// Returns true only when a new bar was created; any old bar for the pet is closed even when no
    /// new one is made.
    /// </summary>
    public static bool Open(NNPetAI tarNai)
    {
        if (tarNai == null)
        {
            return false;
        }
        else
        {
            DebugTool.LogError("=============================打开生病的:" + tarNai.mPetData.sickSleepMinute + ", sickTime" + tarNai.mPetData.sickSleepTime);
        }


        PetData petDta = tarNai.mPetData;
        if (tarNai.GetFollowItem(GetName(tarNai.mPetData)) != null)
        {
            tarNai.GetFollowItem(GetName(tarNai.mPetData)).GetComponent<SickUI>().OnClose();
        }

        if (!petDta.m_IsSick)
        {
            return false;
        }
        else if (petDta.m_IsSick)
        {
            // Only sickSleepMinute 0..59 shows a bar; 60 or more is the same threshold at which
            // Call1Min finishes, and negative values are rejected.
            if (petDta.sickSleepMinute >= 60 || petDta.sickSleepMinute < 0)
            {
                return false;
            }
        }

        // The bar's name is set to GetName so a later Open or lookup through the pet's follow
        // items finds this bar.
        GameObject go = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("SickUI"));
        go.transform.localPosition = Vector3.zero;//设置为父物体下的零坐标
        go.transform.parent = GlobalParameters.Instance.itemToFollow;
        go.name = GetName(petDta);
        SickUI sickUi = go.GetComponent<SickUI>();
        if (sickUi != null)
        {
            sickUi.tarNai = tarNai;
            sickUi.petData = tarNai.mPetData;
        }
        tarNai.AddFollowItem(go);
        return true;
    }
    void Start()
    {
        FreshLanguage();
        init();
    }

    private void init()
    {
        UIFollowTarget.AddToPetHead(this.tarNai, goFollow, 0f, 70);
        // The scale follows the pet but is at least 0.6, checked on x; e.g. a pet at 0.4 gives 0.6
        // on all axes, and a pet at 0.8 keeps 0.8.
        if (tarNai.transform.localScale.x < 0.6f)
        {
            parent.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        else
        {
            parent.localScale = tarNai.transform.localScale;
        }
        InitTxt();
        GameTool.SetActive(progressBar.gameObject, true);
        StartCoroutine(Call1Min());
    }

    private void InitTxt()
    {
        FreshProgressBar();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
    }

    void FreshProgressBar()
    {
        if (petData == null || progressBar == null)
        {
            return;
        }
        // Fill is minutes over 60, clamped to 0..1; e.g. 30 minutes gives 0.5.
        progressBar.value = Mathf.Clamp01((float)petData.sickSleepMinute / 60f);
        DebugTool.LogError("=============================刷新时间:" + petData.sickSleepMinute + ", sickTime" + tarNai.mPetData.sickSleepTime + ", progressBar.value" + progressBar.value);
    }

    /// <summary>
    /// Each run waits 60 seconds, then either finishes, starts a new run of itself, or closes, so
    /// one chain of runs continues for as long as the pet stays sick.
    /// </summary>
    IEnumerator Call1Min()
    {
        yield return new WaitForSeconds(60f);
        if (petData == null)
        {
            OnClose();
            yield break;
        }

        if (petData.m_IsSick && petData.sickSleepMinute >= 60)
        {
            // Health is set to 100 before PetLogic.Fresh receives the pet; then Birth opens for
            // the same pet before this bar closes.
            petData.m_health.mValue = 100;
            GameBridge.logicMgr.GetLogic<PetLogic>().Fresh(petData);
            Birth.Open(tarNai);
            OnClose();
        }
        else if (petData.m_IsSick)
        {
            FreshProgressBar();
            StartCoroutine(Call1Min());
        }
        else
        {
            OnClose();
        }
    }

    /// <summary>
    /// Removing the bar from the pet's follow items first means Open no longer finds it; the object
    /// is then deactivated and this component is passed to GameTool.Destroy.
    /// </summary>
    private void OnClose()
    {
        tarNai.RemoveFollowItem(this.gameObject);
        GameTool.SetActive(this.gameObject, false);
        GameTool.Destroy(this);
    }

    /// <summary>
    /// Shared naming key for creating and finding a pet's bar; e.g. PetKey 12 gives "sick_12".
    /// </summary>
    public static string GetName(PetData petData)
    {
        return "sick_" + petData.PetKey;
    }
}
