/*
 * Shows the jump-game leaderboard. Start localises the column titles and asks MiniGameLogic for
 * the rank list. It passes a callback that wraps each entry for the YxUIWrapContent and then
 * refreshes the player's own rank line. MyJumpInfoData is a plain holder for a player's score,
 * rank, heart count and next increase time.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.UI;
using System.Collections.Generic;
using System;


public class MyJumpInfoData
{
    public int score;
    public int myRank;
    public int heartNum;
    public DateTime nextIncreaseTm;
}

public class BroadJumpEntryUI : YxBaseUI
{
    /// <summary>
    /// Start writes four titles, so this array needs at least four labels.
    /// </summary>
    [SerializeField] UILabel[] lbTitles;
    [SerializeField] UILabel lbRank;
    [SerializeField] YxUIWrapContent wrapContent;

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<BroadJumpEntryUI>(UILayerDef.MiddleLayer, false, null, null);
    }

    void Awake()
    {
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbRank });
        GameTool.SetUILabelFont(lbTitles);
    }

	void Start () {
        FreshLanguage();

        lbTitles[0].text = LocalLang.ShowTime.MLXC_RANK;
        lbTitles[1].text = LocalLang.ShowTime.MLXC_PLATE;
        lbTitles[2].text = LocalLang.ShowTime.MLXC_USER_NAME;
        lbTitles[3].text = LocalLang.LENGTH;
        lbRank.text = LocalLang.MY_RANK_AFTER_100;

        // The callback copies the entries into a YxWrapItemData list, which replaces
        // wrapContent.ItemList in a single assignment.
        GetRankData(delegate(List<BroadJumpInfoData> lst, object param)
        {
            List<YxWrapItemData> wrapData = new List<YxWrapItemData>();
            for (int i = 0; i < lst.Count; i++)
            {
                BroadJumpInfoData data = lst[i];
                wrapData.Add(data);
            }
            wrapContent.ItemList = wrapData;
            UpdateMyInfo();
        }, null);
    }
	
    void OnDestroy()
    {
    }

    void GetRankData(GetJumpDataCallBack call, object param)
    {
        GameBridge.logicMgr.GetLogic<MiniGameLogic>().GetJumpRank(call, param);
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<BroadJumpEntryUI>();
    }

    void UpdateMyInfo()
    {
        int rank = MiniGameMgr.i.GetMyRank();
        // A rank of 0 keeps the text shown before the data arrived; any other value is formatted
        // into the rank string.
        if (rank == 0)
        {
            lbRank.text = LocalLang.MY_RANK_AFTER_100;
        }
        else
        {
            lbRank.text = string.Format(LocalLang.MY_RANK, rank);
        }
    }
}
