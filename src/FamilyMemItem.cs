/*
 * Renders one family member row and its per-row actions. SetData fills level, name, donation and
 * position, starts the head image download, hides the action buttons and picks the background.
 * Clicking a row toggles selection through the static current, which reveals a visit button and,
 * for non-friends, an add-friend button. Adding asks for confirmation before sending a friend
 * request, and visiting clears the selection first.
 */
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class FamilyMemItem : YxWrapItemAttr
{
    /// <summary>
    /// 正常偶数行
    /// </summary>
    private const string BG_SPR_NAME_1 = "select_bg1";

    /// <summary>
    /// 成员本人
    /// </summary>
    private const string BG_SPR_NAME_MY = "select_bg3";

    /// <summary>
    /// 正常奇数行
    /// </summary>
    private const string BG_SPR_NAME_0 = "select_bg5";


    public UILabel lbLv;

    public UILabel lbName;

    public UILabel lbDonateMoney;

    public UILabel lbPosition;

    public UISprite sprPosition;
    
    public UITexture icon;

    public UISprite sprBg;

    public GameObject btnAddFrd;

    public GameObject btnVisit;

    private FamilyMemData memData;

    /// <summary>
    /// Shared by all member rows: the row whose action buttons were last shown, or null.
    /// </summary>
    public static FamilyMemItem current;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        Com.Zalsafen.Common.Tool.DebugTool.LogError("=============================================realIdx:" + realIdx + ", nIndex:" + nIndex);
        if (data is FamilyMemData)
        {
            this.memData = (FamilyMemData)data;
            this.lbLv.text = this.memData.lv.ToString();
            this.lbName.text = this.memData.name;
            this.lbDonateMoney.text = this.memData.donateMoney.ToString();
            this.lbPosition.text = FamilyMgr.i.GetFamilyPosition(this.memData.position).name;
            this.sprPosition.spriteName = FamilyMgr.i.GetFamilyPositionSprName(this.memData.position);
            GameTool.InitDefaultUserHeadImg(memData, this.icon);
            GameTool.GetHeadImg(this.memData.headUrl, this.memData.headVer, GetHeadImg);

            // A recycled row starts with its buttons hidden even if it was the chosen one, though
            // current is not cleared here.
            UnChoose();
            SetBgSpr();
        }
    }

    public void GetHeadImg(DownLoadData data)
    {
        if (data.obj != null && data.obj is Texture2D)
        {
            this.icon.mainTexture = data.obj as Texture2D;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(this.lbLv, this.lbName, this.lbPosition, this.lbDonateMoney);
        GameTool.SetBtnFont(btnAddFrd, btnVisit);
    }

    private void Start()
    {
        FreshLanguage();
        GameTool.SetBtnLabelTxt(btnVisit, LocalLang.Beauty.BEAUTY_VISIT);
        GameTool.SetBtnLabelTxt(btnAddFrd, LocalLang.StreetUI.ADD_FRD);

    }

    /// <summary>
    /// 取消选中
    /// </summary>
    public void UnChoose()
    {
        GameTool.SetActive(false, this.btnAddFrd, this.btnVisit);
    }

    /// <summary>
    /// 被选中
    /// </summary>
    public void Choose()
    {
        current = this;
        GameTool.SetActive(true, this.btnVisit);
        // The add button appears only for members not yet in the friend list.
        GameTool.SetActive(!FrdMgr.i.ContainsFrd(this.memData.userId), this.btnAddFrd);
        //成员时本人时，隐藏访问按钮
        GameTool.SetActive(!(this.memData.userId == UserMgr.i.MyUserId), this.btnVisit);
    }

    /// <summary>
    /// 设置背景图片
    /// </summary>
    private void SetBgSpr()
    { 
        //自己的成员背景设置为蓝色
        if (this.memData.userId == UserMgr.i.MyUserId)
        {
            // The player's own row always gets BG_SPR_NAME_MY, overriding the alternating pattern.
            this.sprBg.spriteName = BG_SPR_NAME_MY;
        }
        else
        {
            // realIdx here is the member from the base class, not SetData's parameter. Even values
            // give BG_SPR_NAME_0, e.g. 2 gives select_bg5.
            this.sprBg.spriteName = realIdx % 2 == 0 ? BG_SPR_NAME_0 : BG_SPR_NAME_1;
        }
    }

    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        if (btn == this.btnAddFrd)
        {
            // The add button is hidden as soon as it is clicked, before the confirmation, so
            // nothing here shows it again if the player cancels.
            GameTool.SetActive(false, this.btnAddFrd);
            OnClickAdd();
        }
        else if (btn == this.btnVisit)
        {
            this.UnChoose();
            // The selection is cleared before leaving to visit the member.
            current = null;
            UserMgr.i.VisitByUserId(this.memData.userId);
        }
    }

    /// <summary>
    /// 点击添加
    /// </summary>
    private void OnClickAdd()
    {
        TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_ADD_FRD, DoAddFrd);
    }

    /// <summary>
    /// 执行添加
    /// </summary>
    /// <param name="param"></param>
    public void DoAddFrd(object param)
    {
        // The confirmation's param is unused; the member comes from this row's memData.
        FrdMgr.i.SendAdd(this.memData.userId);
    }
    
    public void OnClickItem()
    {
        if (current != null)
        {
            current.UnChoose();
        }

        // current still points at this row after UnChoose, so a second click on the same row
        // deselects it instead of choosing it again.
        if (current == this)
        {
            current = null;
        }
        else
        {
            Choose();
        }
    }
}
