/*
 * Shows one slot of the invite-reward panel: either an empty slot with an add button, or an
 * invited user's head image, ID and level next to the reward for that user's next level tier.
 * SetInviteData redraws every widget from an InviteItemData, choosing the tier from getAwardIndex
 * and greying the reward icon while the user's level is below the tier's level. OnClickAward sends
 * a claim request through LoginAwardsLogic. OnGetAwardBack shows the reward notice, adds the
 * returned bag items, advances getAwardIndex and redraws. Clicks on empty slots are passed to
 * LoginAwardsUI with the slot's index.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using UnityEngine;

public class InviteItemSrc : YxBaseUI
{
    public UITexture awardIcon;
    public UILabel awardLevel;
    public UISprite bGeted;
    public UITexture userImg;
    public UILabel userLevel;
    public UISprite addSprite;
    public UISprite lvBox;
    public UILabel userId;
    /// <summary>
    /// Slot data kept for the click handlers and the claim callback; the callback changes its
    /// getAwardIndex in place.
    /// </summary>
    private InviteItemData mData;
    /// <summary>
    /// True from sending a claim request until its callback runs, so repeated clicks do not send a
    /// second request for the same tier.
    /// </summary>
    private bool IsInGetAwardState;

    void Start() {
        this.FreshLanguage();
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        // Applies the current language font to the two level labels; Start calls this once when
        // the slot is created.
        GameTool.SetUILabelFont(new UILabel[] { awardLevel, userLevel });
    }

    public void SetInviteData(InviteItemData data) {
        this.mData = data;
        // With no data the slot is a bare placeholder: level text for tier 1, and no head image,
        // level box or claimed mark.
        if (data == null) {
            this.awardLevel.text = string.Format(LocalLang.AWARD_LEVEL, 1);
            this.bGeted.gameObject.SetActive(false);
            this.userImg.gameObject.SetActive(false);
            this.lvBox.gameObject.SetActive(false);
            this.userLevel.text = string.Empty;

            if (data != null && data.index == 0) {
                this.addSprite.color = Color.white;
                this.addSprite.GetComponent<BoxCollider>().enabled = true;
            }
            else {
                this.addSprite.color = new Color(0.64705884f, 0.64705884f, 0.64705884f);
                this.addSprite.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (data.getAwardIndex < 4) {
            InviteAwardsProp invite = LoginAwardsMgr.i.GetInviteProp(mData.getAwardIndex + 1);
            StdItem std = ItemMgr.i.GetStdItem(invite.item_id);
            UnityTools.GetRes<Texture>(GameTool.GetIcon(std.iconId), std.iconId, new ResCallback(GameHelper.TextureCallBack), this.awardIcon, true);
            // Empty slot: only the greyed reward icon and a clickable add sprite are visible, and
            // all text is cleared.
            if (data.userData == null) //空节点显示
            {
                this.bGeted.gameObject.SetActive(false);
                this.userImg.gameObject.SetActive(false);
                this.userLevel.text = string.Empty;
                this.userId.text = string.Empty;
                this.awardIcon.gameObject.SetActive(true);
                this.addSprite.gameObject.SetActive(true);
                this.lvBox.gameObject.SetActive(false);
                this.awardLevel.text = string.Empty;
                this.EnableAwardIcon(false);
                this.addSprite.GetComponent<BoxCollider>().enabled = true;
            }
            else {
                // The icon stays grey until the user's level reaches the tier level, e.g. level 8
                // against a tier needing 10.
                if (data.userData.m_nLv < invite.level) {
                    this.EnableAwardIcon(false);
                    this.bGeted.gameObject.SetActive(false);
                }
                else if (data.getAwardIndex < 4) {
                    this.EnableAwardIcon(true);
                    this.bGeted.gameObject.SetActive(false);
                }
                else {
                    this.EnableAwardIcon(false);
                    this.bGeted.gameObject.SetActive(false);
                }

                this.addSprite.gameObject.SetActive(false);
                this.userImg.gameObject.SetActive(true);
                this.lvBox.gameObject.SetActive(true);
                // The default head is set first so the slot shows something while the download
                // runs; GetHeadImg swaps in the real texture when it arrives.
                GameTool.InitDefaultUserHeadImg(data.userData, this.userImg);
                GameTool.GetHeadImg(data.userData, new DownLoadCallBack(GetHeadImg), null);
                this.userId.text = "ID:" + mData.userData.nPlate;
                this.userLevel.text = mData.userData.m_nLv.ToString();
                this.awardLevel.text = string.Format(LocalLang.AWARD_LEVEL, invite.level);
            }
        }
        else {
            // From 4 on, the prop at getAwardIndex itself is looked up rather than the next one,
            // so getAwardIndex 4 shows tier 4.
            InviteAwardsProp invite = LoginAwardsMgr.i.GetInviteProp(mData.getAwardIndex);
            StdItem std = ItemMgr.i.GetStdItem(invite.item_id);
            UnityTools.GetRes<Texture>(GameTool.GetIcon(std.iconId), std.iconId, new ResCallback(GameHelper.TextureCallBack), this.awardIcon, true);
            if (data.userData == null) //空节点显示
            {
                this.bGeted.gameObject.SetActive(false);
                this.userImg.gameObject.SetActive(false);
                this.userLevel.text = string.Empty;
                this.userId.text = string.Empty;
                this.awardIcon.gameObject.SetActive(true);
                this.addSprite.gameObject.SetActive(true);
                this.lvBox.gameObject.SetActive(false);
                this.awardLevel.text = string.Empty;
                this.EnableAwardIcon(false);
            }
            else {
                if (data.userData.m_nLv < invite.level) {
                    this.EnableAwardIcon(false);
                    this.bGeted.gameObject.SetActive(false);
                }
                else if (data.getAwardIndex < 4) {
                    this.EnableAwardIcon(true);
                    this.bGeted.gameObject.SetActive(false);
                }
                else {
                    this.EnableAwardIcon(false);
                    this.bGeted.gameObject.SetActive(false);
                }

                this.addSprite.gameObject.SetActive(false);
                this.userImg.gameObject.SetActive(true);
                this.lvBox.gameObject.SetActive(true);
                GameTool.InitDefaultUserHeadImg(data.userData, this.userImg);
                GameTool.GetHeadImg(data.userData, new DownLoadCallBack(GetHeadImg), null);
                this.userId.text = "ID:" + mData.userData.nPlate;
                this.userLevel.text = mData.userData.m_nLv.ToString();
                this.awardLevel.text = string.Format(LocalLang.AWARD_LEVEL, invite.level);
            }
        }
    }

    public void GetHeadImg(DownLoadData data) {
        // Only a downloaded Texture replaces the head; any other result leaves the default head
        // image in place.
        if (data.obj != null && data.obj is Texture) {
            this.userImg.mainTexture = data.obj as Texture;
        }
    }

    private void EnableAwardIcon(bool enable) {
        // Re-activates the icon first, because callers may have hidden it and the tint alone would
        // not make it visible.
        if (!this.awardIcon.gameObject.activeSelf) {
            this.awardIcon.gameObject.SetActive(true);
        }
        // Grey marks a reward that cannot be claimed yet; white marks one ready to claim.
        if (enable == false)
            this.awardIcon.color = new Color(0.64705884f, 0.64705884f, 0.64705884f);
        else
            this.awardIcon.color = Color.white;
    }

    void OnClickAward() {
        // Slots without a user or user ID act as invite buttons and forward their index to
        // LoginAwardsUI instead of claiming.
        if (this.mData == null || this.mData.userData == null || string.IsNullOrEmpty(this.mData.userId)) {
            if (this.mData != null)
                UIParent.GetUI<LoginAwardsUI>().OnClickInviteFriend(this.mData.index);
            return;
        }
        // Claims are only attempted below 4 claimed rewards and when no request is already
        // pending.
        if (this.mData.getAwardIndex < 4 && !this.IsInGetAwardState) {
            InviteAwardsProp invite = LoginAwardsMgr.i.GetInviteProp(mData.getAwardIndex + 1);
            // The level is checked on the client before any request, and the player is told which
            // level the user must reach.
            if (this.mData.userData.m_nLv < invite.level) {
                this.EnableAwardIcon(false);
                this.bGeted.gameObject.SetActive(false);
                TipMgr.i.Alert(string.Format(LocalLang.YOUR_FRD_LV_NOT_ENOUTH, invite.level));
                return;
            }
            // Set before sending so a second click during the request is ignored; OnGetAwardBack
            // flips it back.
            IsInGetAwardState = !IsInGetAwardState;
            int index = this.mData.getAwardIndex + 1;
            LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
            dto.awardUserId = this.mData.userId;
            dto.uiCallback = OnGetAwardBack;
            // The tier number travels with the request so the callback can look up the matching
            // prop for its notice.
            dto.uiCallbackParam = index;
            this.GetLogic<LoginAwardsLogic>().ReqGetInviteGift(dto);
        }
    }

    void OnGetAwardBack(BaseDto dto) {
        LoginAwardsDto logindto = dto.ParseDto<LoginAwardsDto>();
        int index = (int)logindto.uiCallbackParam;
        InviteAwardsProp invite = LoginAwardsMgr.i.GetInviteProp(index);
        if (invite != null) {
            StdItem std = ItemMgr.i.GetStdItem(invite.item_id);
            if (std != null) {
                NoticeUI.INote(string.Format(LocalLang.TIP_GET_LOGIN_AWARDS, std.name, invite.num));
            }
        }
		// Adds the items from the response's bag_data to the local player's bag.
		BagMgr.i.ParseDataAndAddItem (dto.resposeJSON.GetRecd<Hashtable> ("bag_data"), UserMgr.i.strMyUserId, false, false, false);
        // Incremented before redrawing so the slot moves on to the next tier, e.g. from 1 to 2
        // after claiming tier 2.
        this.mData.getAwardIndex++;
        this.SetInviteData(mData);
        IsInGetAwardState = !IsInGetAwardState;
    }

    public void OnClickInvite() {
        // Same forwarding as in OnClickAward, but filled slots do nothing here.
        if (this.mData == null || this.mData.userData == null || string.IsNullOrEmpty(this.mData.userId)) {
            if (this.mData != null)
                UIParent.GetUI<LoginAwardsUI>().OnClickInviteFriend(this.mData.index);
        }
    }
}
