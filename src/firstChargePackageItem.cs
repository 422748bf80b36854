/*
 * Shows one charge-reward pack and lets the player claim it. SetData stores the prop, then sets
 * the fonts, texts and visual state. The item is masked when the prop's nCredit exceeds the user's
 * VIPBoneNum or LoginAwardsMgr marks the pack as claimed; otherwise the blink sprite shows. A
 * click offers the shop when the credit is too low, or asks LoginAwardsLogic for the gifts after a
 * confirmation. The reply refreshes the state and posts one notice per awarded item.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.Tool;

public class firstChargePackageItem : YxBaseUI
{
    public UISprite Icon;
    public UILabel lblPackName;
    public UILabel lblCredit;
    public UISprite spriteBlink;
    public UILabel lblNameShadow;
    public GameObject maskObj;
    public GameObject gotNoteObj;
    public UILabel lblHaveGot;

    private ChargeAwardsProp m_Prop;
    /// <summary>
    /// Set once a claim request is sent and never cleared here, so this instance ignores further
    /// clicks until it is recreated.
    /// </summary>
    private bool bIsClicked=false;
    void Awake()
    {
    }

    void Start()
    {
    }

    public void SetData(ChargeAwardsProp prop)
    {
        // A null prop leaves the previous data and display unchanged. Every other method reads
        // m_Prop, so SetData must come first.
        if (prop == null) return;
        m_Prop = prop;
        FreshLanguage();
        InitText();
        InitUIElement();
    }

    private void InitUIElement()
    {
        // The sprite name is the credit number as text, so the atlas needs a sprite with that
        // exact name.
        Icon.spriteName = m_Prop.nCredit.ToString();
        if (m_Prop.nCredit > UserMgr.i.MyUserData.VIPBoneNum || LoginAwardsMgr.i.data.haveGotChargeGift[m_Prop.id])
        {
            maskObj.SetActive(true);
            spriteBlink.gameObject.SetActive(false);
            gotNoteObj.gameObject.SetActive(false);
            // Claimed packs show the have-got label and note. Packs locked only by credit stay
            // masked with the note hidden.
            if (LoginAwardsMgr.i.data.haveGotChargeGift[m_Prop.id])
            {
                lblHaveGot.gameObject.SetActive(true);
                gotNoteObj.gameObject.SetActive(true);
                return;
            }

        }
        else
        {
            maskObj.SetActive(false);
            spriteBlink.gameObject.SetActive(true);
            gotNoteObj.gameObject.SetActive(false);
        }
    }

    private void InitText()
    {
        lblPackName.text = m_Prop.name;
        lblNameShadow.text = m_Prop.name;
        lblHaveGot.text = LocalLang.ACHIEVEMENT_HAVE_REWARD;
        // A credit of 1 shows the ANY_CREDIT text instead of a number.
        if (m_Prop.nCredit == 1)
        {
            lblCredit.text = LocalLang.ANY_CREDIT;
        }
        else
        {
            lblCredit.text = CommonUtils.BuildString(m_Prop.nCredit, LocalLang.CREDIT);
        }
    }

    public void OnClickBtn()
    {
        if (LoginAwardsMgr.i.data.haveGotChargeGift[m_Prop.id])
        {
            DebugTool.Log("已经领取过礼包!");
            return;
        }
        // The claimed check runs first, so a claimed pack always logs and returns, even before any
        // click on this instance.
        if (bIsClicked) return;

        if (m_Prop.nCredit > UserMgr.i.MyUserData.VIPBoneNum)
        {
            TipMgr.i.Confirm
                (
                string.Format(LocalLang.CANT_GET_LOGIN_PACK, UserMgr.i.MyUserData.VIPBoneNum, m_Prop.name),
                LocalLang.VIP.VIP_PAY,
                delegate(object param)
                {
                    // Confirming the low-credit dialog opens the shop.
                    ShopUI.OpenUI(0, 4, 0);
                },
                null
                );
        }
        else
        {
            TipMgr.i.Confirm
                (
                string.Format(LocalLang.CONFIRM_IF_GET_LOGIN_PACK, UserMgr.i.MyUserData.VIPBoneNum, m_Prop.name),
                LocalLang.VIP.VIP_GET_ENERGY,
                delegate(object param)
                {
                    LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
                    dto.uiCallback = OnGetChargeGiftsBack;
                    dto.monthRewarIdx = m_Prop.id;
                    GetLogic<LoginAwardsLogic>().ReqGetChargeGifts(dto);
                    // The flag is set only after the player confirms and the request has been
                    // sent; cancelling the dialog leaves the item clickable.
                    bIsClicked = true;
                },
                null
                );
        }
    }

    private void OnGetChargeGiftsBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            // InitUIElement reruns so the mask and labels match LoginAwardsMgr's data as it stands
            // after the reply.
            InitUIElement();
                foreach (string id in m_Prop.awardsIdNum.Keys)
                {

                    // Empty ids and ids with no StdItem are skipped. Every other entry posts a
                    // notice with the item name and its count from awardsIdNum.
                    if (CommonUtils.IsEmpty(id))
                    {
                        continue;
                    }
                    StdItem stdItem = ItemMgr.i.GetStdItem(id);
                    if (stdItem == null)
                    {
                        continue;
                    }
                    NoticeUI.INote(CommonUtils.BuildString(LocalLang.CONRATULATE_GOT, stdItem.name, " x", m_Prop.awardsIdNum[id]));
                }
        }
    }

    public override void FreshLanguage()
    {
        // Sets fonts on the three labels and on the button children under this object.
        GameTool.SetUILabelFont(new UILabel[] { lblPackName, lblCredit, lblHaveGot });
        GameTool.SetBtnChildrenFont(gameObject);
    }
}
