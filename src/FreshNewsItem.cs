/*
 * Shows one fresh-news or gift record as a row in a wrapping scroll list, with head image, text,
 * time and a button row that opens on click. The static current field is shared by every row and
 * points to the one row whose buttons are open, so opening one row closes the previous one.
 * SetData refills a row each time the list reuses it, and the click handlers read the record it
 * stored. The buttons hand the record's user on to NewsAndBoradUI, UserMgr, GiftReceiveUI or
 * GiftUI.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class FreshNewsItem:YxWrapItemAttr
{
    public UITexture icon;
    public UILabel content;
    public UILabel time;
    public GameObject btns;
    /// <summary>
    /// Set only by SetData; every click handler reads it and so assumes SetData has already run
    /// with a record.
    /// </summary>
    AbstractRecordData freshNewsData;
    public GameObject btnSendGift;
    public GameObject btnBlackList;
    public GameObject btnVisit;
    public GameObject btnView;
    public UISprite spriteBg;
    /// <summary>
    /// The row whose button row is open, or null when none is; NewsAndBoradUI.ShowFreshNews resets
    /// it when the list changes.
    /// </summary>
    public static FreshNewsItem current;

    /// <summary>
    /// Input that is null or not an AbstractRecordData is ignored, and the row keeps whatever
    /// record it showed before.
    /// </summary>
    public override void SetData(YxWrapItemData data, int realIdx,int nIndex=0)
    {
        if (data == null||!(data is AbstractRecordData))
        {
            return;
        }
        freshNewsData = data as AbstractRecordData;
        // A reused row may still have its buttons open from its previous record, so they are
        // hidden before it is refilled.
        HideBtns();
        FreshLanguage();
        InitTxt();
        // The default head is set first so the row shows something while the download runs;
        // GetHeadImg replaces it when the image arrives.
        GameTool.InitDefaultUserHeadImg(freshNewsData.userData, icon);
        GameTool.GetHeadImg(freshNewsData.userData, GetHeadImg, null);
        // Backgrounds alternate by list position: realIdx 4 gives "male_bg" and realIdx 5 gives
        // "female_bg".
        if (realIdx % 2 == 0)
        {
            spriteBg.spriteName = "male_bg";
        }
        else
        {
            spriteBg.spriteName = "female_bg";
        }
    }

    private void InitTxt()
    {
        GameTool.SetUILabelText(content, freshNewsData.GetContent());
        GameTool.SetUILabelText(time, freshNewsData.DisplayPublishTime);
        GameTool.SetBtnText(btnBlackList, LocalLang.TO_BLACKED);
        GameTool.SetBtnText(btnSendGift, LocalLang.SEND_GIFT);
        GameTool.SetBtnText(btnView, LocalLang.VIEW);
        GameTool.SetBtnText(btnVisit, LocalLang.StreetUI.VISIT);
    }

    public void GetHeadImg(DownLoadData data)
    {
        // A result that is not a Texture2D is ignored, so the default head stays.
        if (data.obj != null && data.obj is Texture2D)
        {
            icon.mainTexture = data.obj as Texture2D;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] {content,time});
        GameTool.SetBtnFont(new GameObject[] {btnBlackList, btnSendGift, btnView, btnVisit });
    }

    /// <summary>
    /// Gift records show only the view button. News records show send-gift unless the author is the
    /// player, and show blacklist unless the author is the player, is already blacklisted, or has
    /// the id 10000 or 0. Records of other types keep their earlier button states.
    /// </summary>
    private void CheckBtns()
    {
        current = this;
        GameTool.SetActive(btns, true);
        GameTool.SetActive(btnVisit, UserMgr.i.ShowVisitBtn(freshNewsData.userData.userId));

        if (freshNewsData is GiftData)
        {
            GameTool.SetActive(btnBlackList, false);
            GameTool.SetActive(btnSendGift, false);
            GameTool.SetActive(btnView, true);
        }
        else if (freshNewsData is FreshNewsData)
        {
            GameTool.SetActive(btnView, false);
            if (freshNewsData.userData.userId == UserMgr.i.MyUserId || FrdMgr.i.ContainsBlack(freshNewsData.userData.userId) || freshNewsData.userData.userId == 10000 || freshNewsData.userData.userId == 0)
            {
                GameTool.SetActive(btnBlackList, false);
            }
            else
            {
                GameTool.SetActive(btnBlackList, true);
            }
            
            if (freshNewsData.userData.userId == UserMgr.i.MyUserId)
            {
                GameTool.SetActive(btnSendGift, false);
            }
            else
            {
                GameTool.SetActive(btnSendGift, true);
            }
        }
    }

    /// <summary>
    /// Works as a toggle. With row A open, a click on B hides A, opens B and makes B current. A
    /// second click on B hides it and sets current to null.
    /// </summary>
    public void OnClickItem()
    {
        if (current != null)
        {
            current.HideBtns();
        }
        if (current != this)
        {
            CheckBtns();
        }
        else
        {
            current = null; 
        }
    }

    public void OnClickVisit()
    { 
        // The board is closed only when CanVisitAndHint allows the visit.
        if (UserMgr.i.CanVisitAndHint(freshNewsData.userData.userId))
        {
            UserMgr.i.VisitByUserId(freshNewsData.userData.userId);
            UIParent.RemoveUI<NewsAndBoradUI>();
        }
    }

    public void OnClickView()
    {
        HideBtns();
        // The cast gives a GiftData here because CheckBtns shows the view button only for gift
        // records.
        GiftReceiveUI.OpenUI(freshNewsData as GiftData);
    }

    public void OnClickBlackList()
    {
        HideBtns();
        NewsAndBoradUI.i.AddToBlackList(freshNewsData.userData);
    }

    public void OnClickSendGift()
    {
        // Closes the board first, then opens the gift picker for the record's user.
        NewsAndBoradUI.i.OnClickClose();
        GiftUI.Open(GiftType.HOME, freshNewsData.userData);
    }

    public void HideBtns()
    {
        GameTool.SetActive(btns, false);
    }
}
