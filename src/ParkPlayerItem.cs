/*
 * A row of the park player list. SetData fills in the level, nickname and pet name, a VIP badge,
 * an add-friend button hidden for existing friends, and a block toggle sprite taken from ParkMgr's
 * block list. The click handlers send a friend request, toggle the local block with a hint, open
 * the player's info panel, or start a visit through UserMgr.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class ParkPlayerItem : YxWrapItemAttr
{
    public UILabel lbLv;
    public UILabel lbLvValue;
    public UILabel lbNickName;
    public UILabel lbPetName;
 
    public UISprite sprAddFrd;
    public UISprite sprState;
    public UISprite sprVip;

    /// <summary>
    /// Sprite names used by the block toggle, for the unblocked and blocked states.
    /// </summary>
    const string SPR_NAME_NO_FORBID = "noforbid";
    const string SPR_NAME_FORBIDED = "forbid1";
    private ParkPlayerItemData data;

    public override void SetData(YxWrapItemData playerData, int realIdx, int nIndex = 0)
    {
        // The item data must be a ParkPlayerItemData; any other type leaves data null.
        data = playerData as ParkPlayerItemData;
        DebugTool.LogError("=======================================公园里:"+data.petData.ToString());
        FreshLanguage();

        lbLvValue.text = data.userData.m_nLv+"";
        lbNickName.text = data.userData.m_NickName;
        lbPetName.text = data.petData.m_NickName;
        // A VIP level of zero or below hides the badge; otherwise the sprite is VIP plus the
        // level, so level 3 uses VIP3.
        if (data.userData.VipLevel <= 0)
        {
            GameTool.SetActive(sprVip.gameObject, false);
        }
        else
        {
            GameTool.SetActive(sprVip.gameObject, true);
            sprVip.spriteName = "VIP" + data.userData.VipLevel;
        }

        if (FrdMgr.i.ContainsFrd(data.userData.userId))
            GameTool.SetActive(sprAddFrd.gameObject, false);
        else
            GameTool.SetActive(sprAddFrd.gameObject, true);

        if (ParkMgr.i.IsMyBlock(data.userData.userId))
        {
            GameTool.InitBtnSprName(sprState, SPR_NAME_FORBIDED);
        }
        else 
        {
            GameTool.InitBtnSprName(sprState, SPR_NAME_NO_FORBID);
        }
    }


    void Start()
    {
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbLv, lbLvValue, lbNickName,lbPetName });
    }

    // Update is called once per frame
    void Update()
    {
    }



    public void OnClickAddFrd()
    {
        // The button is hidden as soon as the request is sent, before any reply.
        GameTool.SetActive(sprAddFrd.gameObject, false);
        FrdMgr.i.SendAdd(data.userData.userId);
    }

    public void OnClickState()
    {
        // Toggles the block: the sprite is switched first, then ParkMgr's list is updated, then a
        // localized hint with the player's nickname is shown.
        if (ParkMgr.i.IsMyBlock(data.userData.userId))
        {
            GameTool.InitBtnSprName(sprState, SPR_NAME_NO_FORBID);
            ParkMgr.i.RemoveMyBlock(data.userData.userId);
            TipMgr.i.Alert(string.Format(LocalLang.CANCEL_FORBID, data.userData.m_NickName));
        }
        else
        {
            GameTool.InitBtnSprName(sprState, SPR_NAME_FORBIDED);
            ParkMgr.i.AddMyBlock(data.userData.userId);
            TipMgr.i.Alert(string.Format(LocalLang.FORBID_HINT, data.userData.m_NickName));
        }
    }

    public void OnClickItem()
    {
        DebugTool.LogError("=====================================点击item");
        SelfInfoUI.Open(data.userData);
    }

    public void OnClickVisit()
    {
        UserMgr.i.VisitByUserId(data.userData.userId);
    }
}
