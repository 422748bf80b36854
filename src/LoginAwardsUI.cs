/*
 * Runs the login rewards window, which holds a daily sign-in calendar with re-sign, a spinning
 * prize wheel, four monthly streak rewards, a recharge gift panel and a friend invite panel.
 * OpenUI stores the start state and the shop-reopen flag in statics, and Start reads them once the
 * window is built. Start takes mAwardData from LoginAwardsMgr and draws the window through
 * InitDailyDaysUI and InitUIElement, which also reapply fonts and texts. Each click handler fills
 * a LoginAwardsDto and sends it through LoginAwardsLogic with a callback that shows a notice and
 * redraws from mAwardData. FixedUpdate animates the prize wheel, spinning at full speed until the
 * server's winning id arrives, then slowing to a computed stop.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;

public class LoginAwardsUI : YxBaseUI
{

    /// <summary>
    /// Panel selector. The mState setter ignores None, so a None value leaves every panel as it
    /// was.
    /// </summary>
    public enum State
    {
        None,
        LoginAwards,
        Charge,
        Invite,
    }

    /// <summary>
    /// Write-only switch between panels. Charge and LoginAwards toggle the three panel objects at
    /// once. Invite toggles nothing here: it only asks the server for the invited list, and
    /// OnGetInvitedDatasBack shows the invite panel after the reply arrives.
    /// </summary>
    public State mState
    {
        set
        {
            // With no matching case, as for None, the panels keep their current visibility.
            switch (value)
            {
                case State.Charge:
                    awardPanel.SetActive(false);
                    invitePanel.SetActive(false);
                    chargePanel.SetActive(true);
                    GameTool.SetUILabelText(this.chargeTitle, LocalLang.FIRST_CHARGE_GIVE_BIG_GIFT);
                    chargeBtnName.text = LocalLang.QUICK_RECHARGE;
                    chargeBtnShadow.text = LocalLang.QUICK_RECHARGE;
                    break;
                case State.Invite:
                    {
                        this.GetInvitedDatas();
                    }
                    break;
                case State.LoginAwards:
                    awardPanel.SetActive(true);
                    invitePanel.SetActive(false);
                    chargePanel.SetActive(false);
                    break;
            }
        }
    }

    #region UI Component
    public UIButton startRandBtn;
    public UILabel awardsTitle;
    public UILabel leftTimes;
    public UILabel monthContinuous;
    public UILabel inviteInputPanelBtn;
    public UILabel inviteTitle;
    public UILabel inviteIntroduce;
    public UILabel chargeTitle;
    public UILabel chargeBottomTitle;
    public UILabel chargeBtnName;
    public UILabel chargeBtnShadow;
    public UILabel inputTitle;
    public UILabel inputLabel;
    public UILabel day3;
    public UILabel day7;
    public UILabel day18;
    public UILabel day28;
    /// <summary>
    /// The month streak arrays, from monthContinuousDaysAwards through
    /// monthContinuesAwardsNumLabel, are indexed 0..3 in parallel with the streak reward index used
    /// by OnClickDay3..OnClickDay28 and by the CanGet/IsGet checks on mAwardData.
    /// </summary>
    public GameObject[] monthContinuousDaysAwards;
    public UITexture[] monthContinuousTextures;
    public firstChargePackageItem[] chargeAwardsItem;
    public UILabel[] monthContinuesLabels;
    public UILabel[] monthContinuesAwardsNumLabel;
    public InviteItemSrc[] inviteItems;
    public SuperInviteGiftSrc[] superGifts;
    public UITexture[] arrAwardsItems;
    public UISprite[] markRegisters;
    public GameObject[] dailySignDays;
    public UILabel[] arrSignLabels;
    public UILabel resignInfo;
    public UIButton resignBtn;
    public UIButton signBtn;
    public GameObject btnInvite;
    public GameObject btnRecharge;
    public GameObject awardPanel;
    public GameObject invitePanel;
    public GameObject chargePanel;
    public UIInput input;
    public GameObject InputPage;
    public UIScrollView randScroll;

    public LoginAwardsData mAwardData;
    public UILabel invitePanelTitle;
    #endregion

    /// <summary>
    /// Default starting value for minOffClip. FixedUpdate restores it at the end of every spin,
    /// because the spin overwrites minOffClip with the point where slowing began.
    /// </summary>
    private const float m_fMinOffSet = 10000;

    /// <summary>
    /// Scroll distance at which FixedUpdate stops moving the wheel at all. StartRandomPrize resets
    /// the offset to 0 so a new spin starts below it.
    /// </summary>
    float maxOffClip = 50000f;
    /// <summary>
    /// During a spin, the wheel keeps full speed until the clip offset reaches this distance. After
    /// that it holds the offset where slowing started, and the stop target is measured from there.
    /// </summary>
    float minOffClip = 10000f;
    /// <summary>
    /// Current per-step scroll during the slowdown. It starts at maxOffSet and shrinks each fixed
    /// step.
    /// </summary>
    float miniOffSet = 60f;
    /// <summary>
    /// Full-speed scroll per fixed step, in the same units as the 242-unit item pitch used in
    /// FixedUpdate.
    /// </summary>
    float maxOffSet = 60f;

    public float decreaseCount = 50;

    /// <summary>
    /// Wheel slot (0..13) under the current offset, computed once slowing begins.
    /// </summary>
    int mItemIndex;
    /// <summary>
    /// Server-chosen prize id. 0 means the reply has not arrived yet, so the wheel keeps spinning
    /// at full speed.
    /// </summary>
    int mNeedIndex;
    /// <summary>
    /// Distance past minOffClip at which the wheel stops. It is computed once per spin.
    /// </summary>
    float stopOffClip;
    /// <summary>
    /// True while a spin is running. It blocks a second StartRandomPrize, and FixedUpdate animates
    /// only while it is set.
    /// </summary>
    bool IsNeedRandom;

    Vector2 vOffClip;

    Vector3 vScrollPos;   // ScrollPos

    /// <summary>
    /// Extra distance added to every stop target, so the wheel always runs this far beyond the
    /// whole-slot distance before landing.
    /// </summary>
    public float offsetClipExtra = 5500;

    /// <summary>
    /// Invite slot chosen in OnClickInviteFriend. It stays -1 until the first choice and is read
    /// back by OnClickInputOK.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// bIsFirst and bCalFirst are once-per-spin latches. The stop target and the slowdown duration
    /// are each computed on the first slowing step, and both flags are set back to true when the
    /// spin ends.
    /// </summary>
    bool bIsFirst = true;
    bool bCalFirst = true;

    /// <summary>
    /// The last instance to run Awake, exposed through i. It is never cleared here.
    /// </summary>
    private static LoginAwardsUI ins;
    public static LoginAwardsUI i { get { return ins; } }

    /// <summary>
    /// Statics written by OpenUI and read in Start, so they outlive the window. OnClickClose resets
    /// both to their defaults, so a plain reopen starts on the awards panel without reopening the
    /// shop.
    /// </summary>
    static State m_InitState = State.LoginAwards;
    static bool m_bIsOpenShopAftClose = false;

    void Awake()
    {
        ins = this;
        // Rebuilds monthContinuesLabels from the four day labels, replacing whatever array was
        // assigned before. Index 0..3 then matches the streak reward index.
        monthContinuesLabels = new UILabel[] {day3, day7, day18, day28};
    }

    void Start()
    {
        mAwardData=UIParent.GetUIParam<LoginAwardsUI>() as LoginAwardsData;
        // The manager's data replaces whatever was read from the UI parameters. When it is null, a
        // local default is built with a streak of 2 and 2 spins left.
        mAwardData = LoginAwardsMgr.i.data;
        if (mAwardData == null)
        {
            mAwardData = new LoginAwardsData();
            mAwardData.continuousDays =2;
            mAwardData.leftRandAwardTimes = 2;
        }
        // Runs before the two init calls. The Charge state writes only labels and panel
        // visibility, and InitUIElement later reapplies fonts through FreshLanguage.
        mState = m_InitState;
        InitDailyDaysUI();
        InitUIElement();
    }

    /// <summary>
    /// Adds the window to the middle layer, then records the wanted panel and whether ShopUI should
    /// be shown again on close. Start reads these statics, and Unity calls Start later than the
    /// code that created the object.
    /// </summary>
    public static void OpenUI(State state = State.LoginAwards, bool bIsOpenShopAftClose = false)
    {
        UIParent.AddUIToLayer<LoginAwardsUI>(UILayerDef.MiddleLayer);
        m_InitState = state;
        m_bIsOpenShopAftClose = bIsOpenShopAftClose;
    }

    /// <summary>
    /// Redraws every invite slot and super gift. Slot i takes the dictionary entry under key i, or
    /// a blank record carrying only its index, so empty slots still get data.
    /// </summary>
    public void InitInviteUI()
    {
        for (int indx = 0; indx < this.inviteItems.Length; indx++)
        {
            if (null == this.inviteItems[indx])
                continue;
            InviteItemData data;
            mAwardData.invitedFriendsData.TryGetValue(indx, out data);
            if (data == null)
            {
                data = new InviteItemData();
                data.index = indx;
            }
            inviteItems[indx].SetInviteData(data);
        }
        for (int indx = 0; indx < this.superGifts.Length; indx++)
        {
            // Super gift properties are looked up by 1-based id, so gift slot 0 uses id 1.
            SuperInviteAwardsProp prop__ = LoginAwardsMgr.i.GetSuperInviteProp(indx + 1);
            superGifts[indx].Init(prop__);
        }
        GameTool.SetUILabelText(this.inviteTitle, LocalLang.INVITE_FRD_EARN_CARDS);
        GameTool.SetUILabelText(this.inviteIntroduce, LocalLang.INVITE_INTRODUCE);
        GameTool.SetUILabelText(this.inviteInputPanelBtn, LocalLang.CONFIRM);
        invitePanelTitle.text = LocalLang.INVITE_FRIEND;
    }

    /// <summary>
    /// Marks each calendar day as signed or not from mAwardData.isSignDaily, where element i is day
    /// i+1. It then writes the re-sign cost text. A null or empty array returns before the cost
    /// text is set.
    /// </summary>
    private void InitDailyDaysUI()
    {
        bool[] isSigns = mAwardData.isSignDaily;

        if( null == isSigns ||  0 >= isSigns.Length )
            return;

        for (int i = 0; i < dailySignDays.Length; i++)
        {

            if (null == this.dailySignDays[i])
                continue;

            // Day slots past the end of the sign array are hidden. A 30-day array hides a 31st
            // slot.
            if (i >= isSigns.Length)
            {
                this.dailySignDays[i].SetActive(false);
                continue;
            }

            if (isSigns[i])
            {
                markRegisters[i].gameObject.SetActive(true);
                arrSignLabels[i].color = new Color(1f, 184f / 255f, 138f / 255f);
            }
            else
            {
                markRegisters[i].gameObject.SetActive(false);
                arrSignLabels[i].color = Color.white;
            }
        }

        // 0 shows the free text. Values 1..6 show resignCost at that same index, and anything
        // above shows resignCost[6] with the bone word. For example, 3 shows resignCost[3] and 9
        // shows resignCost[6].
        int resignRemainTimes = UserMgr.i.MyUserData.loginAwardsResignTimes;
        if (resignRemainTimes < 1)
        {
            resignInfo.text = LocalLang.FREE;
        }
        else if (resignRemainTimes >= 1 && resignRemainTimes < 7)
        {
            resignInfo.text = string.Format(LocalLang.COST_NUM_BONE, LoginAwardsMgr.i.resignCost[resignRemainTimes]);
        }
        else
        {
            resignInfo.text = LoginAwardsMgr.i.resignCost[6] + LocalLang.BONE;
        }
    }

    /// <summary>
    /// Rebuilds the wheel icons, the streak reward tiles, the charge gift items and the spin button
    /// state from mAwardData and the manager tables, then refreshes fonts and texts. The sign and
    /// re-sign callbacks and FreshDailyPanel call it again after every reward change.
    /// </summary>
    private void InitUIElement()
    {
        for (int i = 0; i < this.arrAwardsItems.Length; i++)
        {
            if(null == this.arrAwardsItems[i])
                continue;

            // Wheel slot i shows the login award with id i+1. EndRandomPrize uses the same id
            // space when it reports the server's mNeedIndex.
            LoginAwardsItem item = LoginAwardsMgr.i.GetLoginAwardsItem(i + 1);
            if (item != null)
                UnityTools.GetRes<Texture>("icon/" + item.item_id, item.item_id, new ResCallback(UnityTools.TextureCallBack), arrAwardsItems[i], true);
        }

        for (int i = 0; i < monthContinuousDaysAwards.Length; i++)
        {
            // Each tile has three looks. If the streak reached its step and the reward was taken,
            // it is greyed and disabled. If the step was reached but the reward not taken, it is
            // white and clickable with its Sprite child shown. If the step was not reached, it is
            // greyed and disabled.
            if (mAwardData.monthContinuousDays >= LoginAwardsData.continuousDaysStep[i])
            {
                if (mAwardData.IsGetContinuousDaysAwards(i))
                {
                    monthContinuousTextures[i].color = new Color(165f / 255f, 165f / 255f , 165f / 255f);
                    monthContinuousDaysAwards[i].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = false;
                    monthContinuousDaysAwards[i].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = false;
                    monthContinuousDaysAwards[i].transform.FindChild("Sprite").gameObject.SetActive(false);
                }
                else
                {
                    monthContinuousTextures[i].color = Color.white;
                    monthContinuousDaysAwards[i].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = true; 
                    monthContinuousDaysAwards[i].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = true;
                    monthContinuousDaysAwards[i].transform.FindChild("Sprite").gameObject.SetActive(true);
                }
            }
            else 
            {
                monthContinuousTextures[i].color = new Color(165f / 255f, 165f / 255f, 165f / 255f);
                monthContinuousDaysAwards[i].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = false;
                monthContinuousDaysAwards[i].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = false;
                monthContinuousDaysAwards[i].transform.FindChild("Sprite").gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < chargeAwardsItem.Length; i++)
        {
            if(null == chargeAwardsItem[i])
                continue;

            // Charge gift slots also use 1-based property ids.
            ChargeAwardsProp prop = LoginAwardsMgr.i.GetChargeProp(i + 1);
            if (prop != null)
                chargeAwardsItem[i].SetData(prop);
        }

        if (null != monthContinuousTextures[0])
        {
            // The four streak tiles load the continue-award entries keyed 3, 7, 15 and 28, in tile
            // order. A count of 1 or less hides the count label; otherwise it shows, for example,
            // "x5" for num 5.
            LoginAwardsItem con7Item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(3);
            UnityTools.GetRes<Texture>("icon/" + con7Item.item_id, con7Item.item_id, new ResCallback(UnityTools.TextureCallBack), monthContinuousTextures[0], true);
            if (con7Item.num <= 1)
            {
                monthContinuesAwardsNumLabel[0].gameObject.SetActive(false);
            }
            else
            {
                monthContinuesAwardsNumLabel[0].text = "x" + con7Item.num;
            }
        }

        if (null != monthContinuousTextures[1])
        {
            LoginAwardsItem con15Item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(7);
            UnityTools.GetRes<Texture>("icon/" + con15Item.item_id, con15Item.item_id, new ResCallback(UnityTools.TextureCallBack), monthContinuousTextures[1], true);
            if (con15Item.num <= 1)
            {
                monthContinuesAwardsNumLabel[1].gameObject.SetActive(false);
            }
            else
            {
                monthContinuesAwardsNumLabel[1].text = "x" + con15Item.num;
            }
        }

        if (null != monthContinuousTextures[2])
        {
            LoginAwardsItem con30Item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(15);
            UnityTools.GetRes<Texture>("icon/" + con30Item.item_id, con30Item.item_id, new ResCallback(UnityTools.TextureCallBack), monthContinuousTextures[2], true);
            if (con30Item.num <= 1)
            {
                monthContinuesAwardsNumLabel[2].gameObject.SetActive(false);
            }
            else
            {
                monthContinuesAwardsNumLabel[2].text = "x" + con30Item.num;
            }
        }

        if (null != monthContinuousTextures[3])
        {
            LoginAwardsItem con31Item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(28);
            UnityTools.GetRes<Texture>("icon/" + con31Item.item_id, con31Item.item_id, new ResCallback(UnityTools.TextureCallBack), monthContinuousTextures[3], true);
            if (con31Item.num <= 1)
            {
                monthContinuesAwardsNumLabel[3].gameObject.SetActive(false);
            }
            else
            {
                monthContinuesAwardsNumLabel[3].text = "x" + con31Item.num;
            }
        }

        // Greys out and disables the spin button when no spins remain, and re-enables it
        // otherwise, since this runs again after every refresh.
        if (mAwardData.leftRandAwardTimes <= 0)
        {
            startRandBtn.isEnabled = false;
            GameTool.SetBtnLabelColor(this.startRandBtn.gameObject, Color.gray);
        }
        else
        {
            startRandBtn.isEnabled = true;
            GameTool.SetBtnLabelColor(this.startRandBtn.gameObject, Color.white);
        }

        for (int i=0;i<4; i++ )
        {
            // A streak label is hidden while its reward is claimable and shown otherwise.
            if (mAwardData.CanGetContinuousDaysAwards( i ))
            {
                monthContinuesLabels[i].gameObject.SetActive(false);
            }
            else
            {
                monthContinuesLabels[i].gameObject.SetActive(true);
            }
        }

        FreshLanguage();
        InitTxt();
    }

    #region IUIBase Methods
    /// <summary>
    /// Calls the base refresh first, then reapplies localized fonts to every label and button the
    /// window owns, including each streak tile object and the daily sign-day objects.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { awardsTitle, leftTimes, monthContinuous, invitePanelTitle });
        for (int indx = 0; indx < this.monthContinuousDaysAwards.Length; indx++)
        {
            GameObject go = this.monthContinuousDaysAwards[indx];
            GameTool.SetUILabelFont(new UILabel[] { go.GetComponent<UILabel>() });
        }
        GameTool.SetBtnFont(new GameObject[] { btnInvite, btnRecharge });
        GameTool.SetUILabelFont(new UILabel[]
        {
            this.inviteInputPanelBtn,  this.chargeBtnShadow, this.inviteTitle, this.inviteIntroduce, chargeTitle, chargeBottomTitle
            ,inputTitle, inputLabel, chargeBtnName 
            ,resignInfo
            ,day3, day28, day7, day18
        });
        GameTool.SetBtnFont(new GameObject[] { this.startRandBtn.gameObject });
        GameTool.SetBtnFont(new GameObject[] { this.resignBtn.gameObject});
        GameTool.SetBtnFont(new GameObject[] { this.signBtn.gameObject });
        GameTool.SetBtnFont(this.dailySignDays);
    }
    #endregion

    /// <summary>
    /// Fills the localized texts. The month title uses the server month number, and the spin
    /// counter uses leftRandAwardTimes. The recharge button is hidden on every call.
    /// </summary>
    void InitTxt()
    {
        GameTool.SetUILabelText(awardsTitle, string.Format(LocalLang.MONTH_SIGN, BaseData.nowServerDateTime.Month));
        GameTool.SetUILabelText(leftTimes, string.Format(LocalLang.LEFT_AWARD_TIMES, mAwardData.leftRandAwardTimes));
        GameTool.SetBtnText(btnInvite, LocalLang.INVITE_FRIEND);
        GameTool.SetBtnText(btnRecharge, LocalLang.RECHARGE_AWARDS);
        GameTool.SetActive(false, btnRecharge);
        GameTool.SetBtnText(resignBtn.gameObject, LocalLang.RE_CHECK_IN);
        GameTool.SetBtnText(signBtn.gameObject, LocalLang.CHECK_IN);

        for (int i=0 ; i< 4 ;i++)
        {
            // Claimed streaks show the "got" text. Unclaimed ones show the day count 3, 7, 18 or
            // 28 for labels 0..3.
            if( mAwardData.isGetMonthLoginDaysAwards[ i ])
            {
                GameTool.SetUILabelText(monthContinuesLabels[ i ], LocalLang.VIP.VIP_GOT_ENERGY);
            }
            else
            {
                if( i == 0 )
                {
                    GameTool.SetUILabelText(monthContinuesLabels[i], string.Format(LocalLang.CONTINUOUS_DAYS,  3));
                }
                else if( i ==1 )
                {
                    GameTool.SetUILabelText(monthContinuesLabels[i], string.Format(LocalLang.CONTINUOUS_DAYS, 7 ));
                }
                else if( i == 2 )
                {
                    GameTool.SetUILabelText(monthContinuesLabels[i], string.Format(LocalLang.CONTINUOUS_DAYS, 18));
                }
                else if( i == 3 )
                {
                    GameTool.SetUILabelText(monthContinuesLabels[i], string.Format(LocalLang.CONTINUOUS_DAYS, 28));
                }
            }

        }
    }

    /// <summary>
    /// Removes the window, shows ShopUI again if OpenUI asked for it and the shop still exists,
    /// then resets both statics for the next open.
    /// </summary>
    public void OnClickClose()
    {
        UIParent.RemoveUI(this);
        if (m_bIsOpenShopAftClose && null != ShopUI.i)
            ShopUI.i.gameObject.SetActive(true);
        m_bIsOpenShopAftClose = false;
        m_InitState = State.LoginAwards;
    }

    /// <summary>
    /// Returns from the charge panel to the awards panel and plays the button sound.
    /// </summary>
    public void OnClickCloseCharge()
    {
        mState = State.LoginAwards;
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");

    }
    public void OnClickInvite()
    {
        this.mState = State.Invite;
    }

    public void OnClickRecharge()
    {
        this.mState = State.Charge;
    }

    /// <summary>
    /// Set when a spin request goes out and cleared in EndRandomPrize, so one spin must finish
    /// before another request can be sent.
    /// </summary>
    bool bIsClickedRandBtn = false;
    public void OnClickStartRand()
    {
        if (mAwardData.leftRandAwardTimes > 0)
        {
            if (bIsClickedRandBtn)
                return;
            // One-hour cooldown since LastLoginAwardsTime. For example, 25 minutes elapsed shows
            // 35. A negative elapsed time is treated as 0, so it shows 60.
            if( ( BaseData.nowServerDateTime - UserMgr.i.MyUserData.LastLoginAwardsTime ).TotalMinutes < 60)
            {
                int spareTime = ( int )(BaseData.nowServerDateTime - UserMgr.i.MyUserData.LastLoginAwardsTime).TotalMinutes;
               
                NoticeUI.INote(string.Format(LocalLang.SERVERAL_MINUTES_SECOND_AWARDS, 60 - ( spareTime > 0 ? spareTime : 0 )));
                return;
            }

            bIsClickedRandBtn = true;
            // The spin counter is decremented locally before the request is sent, so the label and
            // button update at once. The winning id comes back later through RandomPrizeCallBack.
            mAwardData.leftRandAwardTimes--;
            if (mAwardData.leftRandAwardTimes <= 0)
            {
                startRandBtn.isEnabled = false;
            }
            GameTool.SetUILabelText(leftTimes, string.Format(LocalLang.LEFT_AWARD_TIMES, mAwardData.leftRandAwardTimes));
            FreshLanguage();
            LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
            dto.uiCallback = this.RandomPrizeCallBack;
            GetLogic<LoginAwardsLogic>().ReqLoginReward(dto);
        }
        // Reached whenever none of the early returns above fire. StartRandomPrize ignores the call
        // while a spin is already running.
        StartRandomPrize();
		AudioFactory.i.PlaySound("Audio/Sound/daily_start" );
    }

    /// <summary>
    /// Resets the wheel to offset 0 and sets mNeedIndex to 0, so FixedUpdate spins at full speed
    /// until RandomPrizeCallBack supplies the prize id.
    /// </summary>
    public void StartRandomPrize()
    {
        if (IsNeedRandom)
            return;
        randScroll.panel.clipOffset = new Vector2(0f, 0f);
        randScroll.panel.transform.localPosition = new Vector3(0f, 0f, 0f);

        Vector4 vMask = randScroll.panel.finalClipRegion;
        vMask.Set( 0f, 0f,randScroll.panel.finalClipRegion.w, randScroll.panel.finalClipRegion.z );
        mNeedIndex = 0;

        IsNeedRandom = true;
    }

    /// <summary>
    /// Stores the server's daily_reward_id as the target for FixedUpdate. A failed reply clears
    /// IsNeedRandom, which stops the animation where it is without calling EndRandomPrize.
    /// </summary>
    public void RandomPrizeCallBack(BaseDto dto)
    {
        int iid = 0;
        if (null != dto)
        {
            iid = (int)dto.resposeJSON.GetRecd<int>("daily_reward_id");
        }
        mNeedIndex = iid;
        if (dto.IsFail)
        {
            IsNeedRandom = false;
        }
    }

    /// <summary>
    /// Called by FixedUpdate when the wheel lands. It announces the prize named by mNeedIndex and
    /// releases the click guard so the spin button works again.
    /// </summary>
    public void EndRandomPrize()
    {
        LoginAwardsItem item = LoginAwardsMgr.i.GetLoginAwardsItem(mNeedIndex);
        string itemName = ItemMgr.i.GetItemDes(item.item_id).name;
        uint num = item.num;
      
        NoticeUI.INote(string.Format(LocalLang.TIP_GET_LOGIN_AWARDS, itemName, num));
        AudioFactory.i.PlaySound("Audio/Sound/get_item");
        bIsClickedRandBtn = false;
    }

    /// <summary>
    /// Claims streak reward 0. The tile is disabled before the request goes out, so repeated clicks
    /// cannot send it twice. FreshDailyPanel later redraws it from the data whatever the outcome.
    /// OnClickDay7, OnClickDay15 and OnClickDay28 follow the same steps for indexes 1..3 with award
    /// keys 7, 15 and 28.
    /// </summary>
    private void OnClickDay3()
    {
        int idx = 0;
        if (false == mAwardData.CanGetContinuousDaysAwards(idx))
            return;

        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = false;
        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = false;
        this.monthContinuousTextures[idx].color = Color.gray;
        this.monthContinuousDaysAwards[idx].transform.FindChild("Sprite").gameObject.SetActive(false);

        LoginAwardsItem item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(3);
        if (null == item)
            return;
        // The index and award id travel on the dto so the shared callback knows which streak was
        // claimed and which table row to announce.
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.monthRewarIdx = idx;
        dto.nAwardsId = item.id;
        dto.uiCallback = this.FreshDailyPanel;
        GetLogic<LoginAwardsLogic>().ReqMonthLoginReward(dto);
    }

    private void OnClickDay7()
    {
        int idx = 1;
        if (false == mAwardData.CanGetContinuousDaysAwards(idx))
            return;

        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = false;
        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = false; 
        this.monthContinuousDaysAwards[idx].transform.FindChild("Sprite").gameObject.SetActive(false);
        this.monthContinuousTextures[idx].color = new Color(165f / 255f, 165f / 255f, 165f / 255f);

        LoginAwardsItem item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(7);
        if (null == item)
            return;
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.monthRewarIdx = idx;
        dto.nAwardsId = item.id;
        dto.uiCallback = this.FreshDailyPanel;
        GetLogic<LoginAwardsLogic>().ReqMonthLoginReward(dto);
    }

    private void OnClickDay15()
    {
        int idx = 2;
        if (false == mAwardData.CanGetContinuousDaysAwards(idx))
            return;

        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = false;
        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = false;
        this.monthContinuousDaysAwards[idx].transform.FindChild("Sprite").gameObject.SetActive(false);
        this.monthContinuousTextures[idx].color = new Color(165f / 255f, 165f / 255f, 165f / 255f);
        LoginAwardsItem item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(15);
        if (null == item)
            return;
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.monthRewarIdx = idx;
        dto.nAwardsId = item.id;
        dto.uiCallback = this.FreshDailyPanel;
        GetLogic<LoginAwardsLogic>().ReqMonthLoginReward(dto);
    }

    private void OnClickDay28()
    {
        int idx = 3;
        if (false == mAwardData.CanGetContinuousDaysAwards(idx))
            return;

        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonColor>().isEnabled = false;
        this.monthContinuousDaysAwards[idx].transform.FindChild("icon").gameObject.GetComponent<UIButtonMessage>().enabled = false;
        this.monthContinuousTextures[idx].color = new Color(165f / 255f, 165f / 255f, 165f / 255f);
        this.monthContinuousDaysAwards[idx].transform.FindChild("Sprite").gameObject.SetActive(false);
        
        LoginAwardsItem item = LoginAwardsMgr.i.GetContinueLoginAwardsItem(28);
        if (null == item)
            return;
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.monthRewarIdx = idx;
        dto.nAwardsId = item.id;
        dto.uiCallback = this.FreshDailyPanel;
        GetLogic<LoginAwardsLogic>().ReqMonthLoginReward(dto);
    }

    /// <summary>
    /// Shared callback for the four streak claims. On success it marks the streak taken in
    /// mAwardData and announces the item named by the reply's item_id, with the count from the
    /// table row for nAwardsId. Both init methods run on every path except the two early returns.
    /// </summary>
    private void FreshDailyPanel(BaseDto dto)
    {
        if (dto.IsSuccess)
        {

            LoginAwardsDto lADto = (LoginAwardsDto)dto;

            // The local flag is set before the UI rebuild, so InitTxt shows the "got" text for
            // this streak.
            mAwardData.isGetMonthLoginDaysAwards[(int)lADto.monthRewarIdx] = true;
            string item_id = dto.GetRecd<string>("item_id");

            LoginAwardsItem item = LoginAwardsMgr.i.GetContinueAwardsItemById(lADto.nAwardsId);
            if( null == item )
            {
                return;
            }

            StdItem stditem = ItemMgr.i.GetStdItem(item_id);
            if( null == stditem )
            {
                DebugTool.LogError("stdItem is null ");
                return;
            }
            string itemName = stditem.name;
            uint num = item.num;
            NoticeUI.INote(string.Format(LocalLang.TIP_GET_LOGIN_AWARDS, itemName, num));
        }
        InitDailyDaysUI();
        InitUIElement();
    }

    /// <summary>
    /// Asks the server for the recharge gifts. OnGetChargeGiftsBack only announces them and does
    /// not redraw the panel.
    /// </summary>
    public void OnClickGetChargeGifts()
    {
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.uiCallback = this.OnGetChargeGiftsBack;
        GetLogic<LoginAwardsLogic>().ReqGetChargeGifts(dto);
    }
    /// <summary>
    /// Builds an item list parallel to the charge property list. The notice is shown only when
    /// there are exactly two items, and it reports each item's name with the count from the
    /// matching property, for example name A x10 and name B x2.
    /// </summary>
    public void OnGetChargeGiftsBack(BaseDto dto)
    {
        if (!dto.IsSuccess)
            return;
        List<ChargeAwardsProp>_list = LoginAwardsMgr.i.GetChargePropList();
        List<StdItem> _itemList = new List<StdItem>();
        for (int indx = 0; indx < _list.Count; indx++)
        {
            ChargeAwardsProp prop = _list[indx];
            _itemList.Add(ItemMgr.i.GetStdItem(prop.item_id));
        }
        if (_itemList.Count == 2 && _list.Count >= 2)
            NoticeUI.INote(string.Format(LocalLang.TIP_GET_CHARGE_AWARDS, _itemList[0].name, _list[0].num, _itemList[1].name, _list[1].num));
    }

    /// <summary>
    /// Opens the shop with an open callback that selects type 4, sub 0, and a close callback that
    /// adds this window again, then removes this window. The statics are not reset here, so the
    /// reopened window starts in whatever state m_InitState still holds.
    /// </summary>
    public void OnClickCharge()
    {
        UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer, delegate(object open)
        {
            ShopUI.SelectType(4);
            ShopUI.SelectSub(0);
        }, null, delegate(object close)
        {
            
            UIParent.AddUIToLayer<LoginAwardsUI>(UILayerDef.MiddleLayer);
        }, null);
        
        UIParent.RemoveUI(this);
        
    }


    /// <summary>
    /// Opens the account input page for invite slot idx and clears the previous entry. When
    /// PrisaLin.GetPlat() returns "2000", a second prompt line is added to the title.
    /// </summary>
    public void OnClickInviteFriend(int idx)
    {
        UnityEngine.Debug.Log("OnClickInvite:" + idx);
        InputPage.gameObject.SetActive(true);
        if (PrisaLin.GetPlat() == "2000")
        {
            inputTitle.text = LocalLang.INPUT_INVITED_PERSON_ACCOUNT + "\n" + LocalLang.INPUT_INVITED_PERSON_PLAT_ID_QQ;
        }
        else
        {
            inputTitle.text = LocalLang.INPUT_INVITED_PERSON_ACCOUNT;
        }
        input.value = string.Empty;
        index = idx;
    }
    /// <summary>
    /// Keeps the page open and warns when CommonUtils.IsAccount rejects the text. Otherwise it
    /// sends the invite, passing the stored slot both as the invite index and as the callback
    /// parameter, so OnInviteOK knows which slot to fill.
    /// </summary>
    public void OnClickInputOK()
    {
        bool isAccount = CommonUtils.IsAccount(input.value);
        if (false == isAccount)
        {
            NoticeUI.INote(LocalLang.INPUT_VALID_ACCONT);
            return;
        }
        InputPage.gameObject.SetActive(false);

        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.uiCallback = this.OnInviteOK;
        dto.uiCallbackParam = index;
        dto.inviteIndex = index;
        dto.inviteUserAccont = input.value;
        GetLogic<LoginAwardsLogic>().ReqInviteFriend(dto);
    }
    /// <summary>
    /// Maps ret_type to a notice. Codes "1" to "4" are refusals, and any other value, including a
    /// missing one, counts as success.
    /// </summary>
    private void OnInviteOK(BaseDto dto)
    {
        LoginAwardsDto ladto = dto.ParseDto<LoginAwardsDto>();
        string retStr = dto.resposeJSON.GetRecd<string>("ret_type");
        
        switch(retStr)
        {
            case "1":
                NoticeUI.INote(LocalLang.INVITE_INVITED);
                break;
            case "2":
                NoticeUI.INote(LocalLang.INVITE_OLD_USER);
                break;
            case "3":
                NoticeUI.INote(LocalLang.INVITE_USED_MACHINE);
                break;
            case "4":
                NoticeUI.INote(LocalLang.INVITE_USER_NOT_EXITS);
                break;
            default:
                NoticeUI.INote(LocalLang.INVITE_SUCESS);
                // On success, a record is made for the returned user with getAwardIndex 0. It is
                // stored under the key equal to the dictionary's current count, the chosen slot is
                // updated, and then every slot is redrawn from the dictionary by InitInviteUI.
                UserData userData = UserMgr.i.ParseUserData(dto.resposeJSON);
                if (null != userData)
                {
                    InviteItemData info = new InviteItemData();
                    info.getAwardIndex = 0;
                    info.index = (int)ladto.uiCallbackParam;
                    info.userData = userData;
                    info.userId = userData.strUserId;

                    LoginAwardsMgr.i.data.invitedFriendsData[LoginAwardsMgr.i.data.invitedFriendsData.Count] = info;
                    this.inviteItems[info.index].SetInviteData(info);
                    this.InitInviteUI();
                }
                break;
        }
    }
    /// <summary>
    /// Hides the input page without sending anything. The chosen slot in index is kept.
    /// </summary>
    public void OnClickInviteClose()
    {
        UnityEngine.Debug.Log("OnClickInviteClose");
        InputPage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Entry point of the Invite state. The reply handler, not the setter, switches the panels.
    /// </summary>
    public void GetInvitedDatas()
    {
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.uiCallback = this.OnGetInvitedDatasBack;
        GetLogic<LoginAwardsLogic>().ReqFreshInvitedDatas(dto);
    }
    /// <summary>
    /// Replaces the whole invited dictionary with the server list under keys 0..n-1, so key order
    /// follows the list order. It then shows only the invite panel and redraws it.
    /// </summary>
    public void OnGetInvitedDatasBack(BaseDto dto)
    {
        List<InviteItemData> list_ = LoginAwardsData.ParseInviteItemData(dto.resposeJSON);
        
        this.mAwardData.invitedFriendsData.Clear();
        for (int indx = 0; indx < list_.Count; indx++)
            this.mAwardData.invitedFriendsData[indx] = list_[indx];
        this.awardPanel.SetActive(false);
        this.invitePanel.SetActive(true);
        this.chargePanel.SetActive(false);
        this.InitInviteUI();
    }

    // Time
    float time = 0;

    /// <summary>
    /// Steps the prize wheel once per fixed update. While mNeedIndex is 0, or before the offset
    /// reaches minOffClip, it scrolls maxOffSet per step. It then fixes a stop target, slows down,
    /// clamps any overshoot to the target, and on arrival resets the spin state and calls
    /// EndRandomPrize. Once the offset reaches maxOffClip, nothing moves.
    /// </summary>
    void FixedUpdate()
    {
        if (randScroll.panel.clipOffset.y >= maxOffClip)
        {
            return;
        }
        if (IsNeedRandom)
        {
            if (mNeedIndex == 0)
            {
                randScroll.panel.clipOffset = new Vector2(0f, randScroll.panel.clipOffset.y + maxOffSet);

                randScroll.panel.transform.localPosition = new Vector3(0f, randScroll.panel.clipOffset.y + maxOffSet, 0f);
            }
            else
            {
                if (randScroll.panel.clipOffset.y < minOffClip)
                {
                    randScroll.panel.clipOffset = new Vector2(0f, randScroll.panel.clipOffset.y + maxOffSet);
                    randScroll.panel.transform.localPosition = new Vector3(0f, randScroll.panel.clipOffset.y + maxOffSet, 0f);
                }
                else
                {
                    // The slot under the offset, with items 242 units apart on a 14-slot loop. For
                    // example, y = 10000 gives 10000 / 242 = 41.32, then 41.32 % 14 = 13.32, so
                    // slot 13.
                    mItemIndex = Mathf.FloorToInt(((randScroll.panel.clipOffset.y) / 242f) % 14f);
                    int deff = mNeedIndex - mItemIndex;
                    if (bIsFirst)
                    {
                        // Whole slots still to travel, wrapping past slot 13. From slot 13 to
                        // prize 5 that is 14 - 13 + 5 = 6 slots, so 6 * 242 + 5500 = 6952. The
                        // deceleration then starts from the current offset, which is stored in
                        // minOffClip.
                        if (mItemIndex > mNeedIndex)
                        {
                            stopOffClip = (14 - mItemIndex + mNeedIndex) * 242 + offsetClipExtra;
                        }
                        else
                        {
                            stopOffClip = (mNeedIndex - mItemIndex) * 242 + offsetClipExtra;
                        }
                        bIsFirst = false;
                        minOffClip = randScroll.panel.clipOffset.y;  
                    }
                    if (stopOffClip != 0 && randScroll.panel.clipOffset.y < (stopOffClip + minOffClip))
                    {
                        if (bCalFirst)
                        {
                            // Slowdown duration chosen so a linear drop from maxOffSet to 0 covers
                            // stopOffClip - 242. For example, with a fixed step of 0.02 s: 60 / 2
                            // / 0.02 = 1500, and (6952 - 242) / 1500 = 4.47 s. That gives a drop
                            // of about 0.27 per step.
                            time = ((stopOffClip - 242f) / (maxOffSet / 2f / Time.fixedDeltaTime));
                            bCalFirst = false;
                        }
                        miniOffSet = miniOffSet - Time.fixedDeltaTime * (maxOffSet / time);
                        // When the step reaches zero or below it is reset to 3, so the wheel keeps
                        // creeping over the last stretch instead of stalling short of the target.
                        if (miniOffSet <= 0)
                        {
                            miniOffSet = 3f;
                        }
                        randScroll.panel.clipOffset = new Vector2(0f, randScroll.panel.clipOffset.y + miniOffSet);

                        randScroll.panel.transform.localPosition = new Vector3(0f, randScroll.panel.clipOffset.y + miniOffSet, 0f);

                        if (randScroll.panel.clipOffset.y> (stopOffClip + minOffClip))
                        {
                            randScroll.panel.clipOffset = new Vector2(0f, (stopOffClip + minOffClip));
                 
                            randScroll.panel.transform.localPosition = new Vector3(0f, (stopOffClip + minOffClip), 0f);
                        }      
                    }
                    else
                    {
                        // Target reached. Every per-spin value returns to its start value before
                        // EndRandomPrize reports the prize, so the next StartRandomPrize begins
                        // fresh.
                        miniOffSet = maxOffSet;
                        IsNeedRandom = false;
                        bIsFirst = true;
                        time = 0;
                        bCalFirst = true;
                        minOffClip = m_fMinOffSet;
                        EndRandomPrize();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the server day of the month: day 12 checks arrSign[11]. An already-signed day only
    /// shows a notice. If the array is shorter than today, the request is sent without that check.
    /// </summary>
    public void OnClickSign()
    {
        bool[] arrSign = LoginAwardsMgr.i.data.isSignDaily;
        int nowDay = BaseData.nowServerDateTime.Day;

        if (arrSign.Length >= nowDay)  
        {
            if (arrSign[nowDay - 1])
            {
                DebugTool.Log("�Ѿ�ǩ����");
                NoticeUI.INote(LocalLang.HAVE_SIGNED);
                return;
            }
        }

        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.uiCallback = SignCallBack;
        GetLogic<LoginAwardsLogic>().DailySign(dto);
    }

    /// <summary>
    /// Re-signs the earliest unsigned day. The bone cost is checked first. For example, with days
    /// 1-4 signed and today the 12th, day 5 is sent; if today were the 5th, the no-date notice
    /// shows instead.
    /// </summary>
    public void OnClickResign()
    {

        int cost = 0;

        cost = LoginAwardsMgr.i.GetResignCostBoneNum();

        if (!UserMgr.i.MyUserData.HasEnoughBone(cost))
        {
            NoticeUI.INote(LocalLang.POOR_BONE);
            return;
        }


        int resignDate = 0;
        bool[] _arrSign = LoginAwardsMgr.i.data.isSignDaily;
        for (int indx = 0; indx < _arrSign.Length; indx++)
            if (!_arrSign[indx])
            {
                resignDate = indx + 1;
                break;
            }
        if (resignDate >= BaseData.nowServerDateTime.Day)
        {
            NoticeUI.INote(LocalLang.NO_RESIGN_DATE);
            return;
        }
        // 0 means every day in the array is signed. That value cannot pass the check above, since
        // the day of the month is at least 1, so the method returns silently here.
        if (resignDate == 0)
            return;
        LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
        dto.uiCallback = ResignCallBack;
        dto.resignDays = resignDate;
        GetLogic<LoginAwardsLogic>().DailyReSign(dto);
    }

    /// <summary>
    /// SignCallBack and ResignCallBack both announce success and then redraw the calendar and the
    /// reward tiles from mAwardData. A failed reply changes nothing on screen.
    /// </summary>
    private void SignCallBack(BaseDto dto)
    {
        if (dto.IsSuccess)         
        {
            NoticeUI.INote(LocalLang.SIGN_SUCCESS);
            this.InitDailyDaysUI();
            this.InitUIElement();
        }

    }
    private void ResignCallBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            NoticeUI.INote(LocalLang.RESIGN_SUCCESS);
            this.InitDailyDaysUI();
            this.InitUIElement();
        }

    }
}
