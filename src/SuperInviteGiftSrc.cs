/*
 * Shows one super invite reward: its condition text, its item icon, and whether it can be claimed.
 * Claimability depends on how many invited friends reached a level and on a bitmask of claimed
 * rewards, both read from LoginAwardsUI.mAwardData. Init must run with the reward data before any
 * click; it finds LoginAwardsUI itself if Start has not run yet. A click marks the reward's bits
 * as claimed locally, greys the icon and asks LoginAwardsLogic for the gift. A successful reply
 * shows a notice and adds the returned bag data to the player's bag.
 */
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.Tool;

public class SuperInviteGiftSrc : YxBaseUI
{
    public UILabel condition;
    public UITexture icon;

    private SuperInviteAwardsProp mData;
    private LoginAwardsUI awardUI;

    void Start()
    {
        if (awardUI == null)
        {
            awardUI = UIParent.GetUI<LoginAwardsUI>();
        }
        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { condition });
    }

    /// <summary>
    /// Counts invited friends whose userData is present and whose m_nLv is at least data.level;
    /// entries with null userData never count.
    /// </summary>
    private int GetLevelMatchedInvitedFriend(SuperInviteAwardsProp data)
    {
        int friends = 0;
        var values = awardUI.mAwardData.invitedFriendsData.Values;
        foreach (var value in values)
        {
            if (value.userData != null &&
                value.userData.m_nLv >= data.level)
            {
                friends++;
            }
        }
        return friends;
    }

    public void Init(SuperInviteAwardsProp data)
    {
        if (awardUI == null)
        {
            awardUI = UIParent.GetUI<LoginAwardsUI>();
        }
        mData = data;
        condition.text = string.Format(LocalLang.SUPER_AWARD_CONDITION, data.minMatchNum, data.level);
        StdItem stdItem = ItemMgr.i.GetStdItem(data.item_id);
        UnityTools.GetRes<Texture>("icon/" + stdItem.iconId, stdItem.iconId, new ResCallback(GameHelper.TextureCallBack), icon, true);
        bool matched = GetLevelMatchedInvitedFriend(data) >= data.minMatchNum;
        // The reward id is tested as a bit mask and counts as claimed only when all of its bits
        // are set. Example: with mask 5 (binary 101), id 4 gives 5&4=4, so it is claimed; id 2
        // gives 0, so it is not.
        bool getAwards = (awardUI.mAwardData.getSuperInviteAwardsIndex & data.id) == data.id;
        // The icon is white only when enough friends qualify and the reward is unclaimed;
        // otherwise it is grey.
        EnableAwardIcon(matched && !getAwards);
    }

    private void EnableAwardIcon(bool enable)
    {
        if (!enable)
        {
            icon.color = Color.grey;
        }
        else
        {
            icon.color = Color.white;
        }
    }

    public void OnClickSuperAward()
    {
        bool getAwards = (awardUI.mAwardData.getSuperInviteAwardsIndex & mData.id) == mData.id;
        if (getAwards)
        {
            return;
        }
        bool matched = GetLevelMatchedInvitedFriend(mData) >= mData.minMatchNum;
        if (matched)
        {
            //request server
            awardUI.mAwardData.getSuperInviteAwardsIndex |= mData.id;
            EnableAwardIcon(false);
            LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
            dto.superAwardIndex = mData.id;
            dto.uiCallback = OnGetAwardBack;
            dto.uiCallbackParam = mData;
            GetLogic<LoginAwardsLogic>().ReqGetSuperInviteGift(dto);
        }
        else
        {
            TipMgr.i.Alert(LocalLang.YOUR_FRD_LV_MORE_THAN_25_NOT_ENOUTH);
        }
    }

    private void OnGetAwardBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            LoginAwardsDto ldto = dto.ParseDto<LoginAwardsDto>();
            // The reward data comes back through the uiCallbackParam set in OnClickSuperAward; the
            // notice is skipped if the cast or the item lookup fails.
            SuperInviteAwardsProp data = ldto.uiCallbackParam as SuperInviteAwardsProp;
            if (data != null)
            {
                StdItem stdItem = ItemMgr.i.GetStdItem(data.item_id);
                if (stdItem != null)
                {
                    NoticeUI.INote(string.Format(LocalLang.TIP_GET_LOGIN_AWARDS, stdItem.name, data.num));
                }
            }
            Hashtable hash = dto.resposeJSON.GetRecd<Hashtable>("bag_data");
            BagMgr.i.ParseDataAndAddItem(hash, UserMgr.i.strMyUserId, false, false, false);
        }
    }
}
