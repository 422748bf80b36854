/*
 * Shows one broad jump ranking row in a wrapping list item and lets the player send a friend
 * request to that row's user. SetData keeps the row in mData, copies its rank, plate number,
 * nickname and score into the labels and picks the background sprite; OnClickAddFrd reads the user
 * id from that stored row.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

public class BroadJumpWrapAttr : YxWrapItemAttr
{
    public BroadJumpInfoData mData;

    [SerializeField]
    UISprite sprBg;

    [SerializeField]
    UILabel[] lbs;

    void Awake()
    {

    }


    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbs);
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mData = data as BroadJumpInfoData;
        if (data is BroadJumpInfoData && data != null)
        {
            FreshLanguage();
            BroadJumpInfoData item = data as BroadJumpInfoData;
            
            // lbs must hold at least four labels, in the order rank, plate number, nickname,
            // score.
            lbs[0].text = mData.rank.ToString();
            lbs[1].text = mData.userData.nPlate.ToString();
            lbs[2].text = mData.userData.m_NickName;
            lbs[3].text = mData.score.ToString();

            // Backgrounds alternate by real index: item 4 gets sprite "31" and item 5 gets "32".
            sprBg.spriteName = realIdx % 2 == 0 ? "31" : "32";
        }
    }

    void OnClick()
    {
    }

    void OnClickUserPhoto()
    {
    }

    public void OnClickAddFrd()
    {
        GameBridge.logicMgr.GetLogic<FrdLogic>().AddFrd(mData.userData.userId);
    }
}
