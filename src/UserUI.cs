/*
 * Runs the top bar. It shows a name, gold, bone, bound bone, power, level, care, experience, a
 * head image and a gift button. Awake subscribes handlers to static money, user and location
 * events, which OnDestroy removes, and fills the labels from UserMgr. FreshUserUI redraws for any
 * user. For the player's own id it shows the real money and the "shouchong" gift sprite. For any
 * other user it zeroes the money, switches to the other panel and uses "songli". The bar also
 * takes screenshots through a polling coroutine and routes its buttons to the shop, news, gift and
 * profile screens.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using UnityEngine;

public class UserUI : YxBaseUI {

    [SerializeField]
    private UILabel userName;
    [SerializeField]
    private UILabel gold;
    [SerializeField]
    private UILabel bone;
    [SerializeField]
    private UILabel bindBone;
    [SerializeField]
    private UILabel userPower;
    [SerializeField]
    private UILabel userLevel;
    [SerializeField]
    private UILabel userCare;

    [SerializeField]
    private GameObject objGift;

    [SerializeField]
    private UIButton giftBtn;

    [SerializeField]
    private GameObject objPhoto;
    [SerializeField]
    private UITexture head;

    public GameObject addMoneyBtn;
    public GameObject addBoneBtn;
    public GameObject addEnergyBtn;

    [SerializeField]
    private TweenPosition middlePanelTweenPos;

    [SerializeField]
    private TweenScale middlePanelTweenScale;

    [SerializeField]
    private TweenPosition rightPanelTweenPos;

    public Transform normalPanel;
    public Transform otherPanel;

    public Transform EnergyLblTrans {
        get { return userPower.transform; }
    }

    public UISprite giftSprite;
    public UIProgressBar userExpBar;

    private UserData m_UserData;
    private bool isTakePhoto;
    private string PHOTO_PATH;

    void Awake() {
        FreshLanguage();
        MoneyData.BoneChanged += OnUserBoneChanged;
        MoneyData.GoldChanged += OnUserGoldChanged;
        MoneyData.BindBoneChanged += OnUserBindBoneChanged;
        GlobalParameters.ChangeLocationEvent += OnLocChanged;
        UserData.UserPowerChanged += OnUserPowerChanged;
        UserData.UserLevelChanged += OnUserLevelChanged;
        UserData.UserCareChanged += OnUserCareChanged;
        UserData.ExpChanged += OnUserExpChanged;
        // Without the player's own data, only the subscriptions are made. Without moneyData, the
        // money labels, gift sprites and FreshUserUI are skipped.
        if (UserMgr.i.MyUserData == null) {
            return;
        }
        // The name comes from VisitData, while power, level and care come from MyUserData.
        userName.text = UserMgr.i.VisitData.m_NickName;
        userPower.text = UserMgr.i.MyUserData.Power.ToString() + "/" + UserMgr.i.MyUserData.MaxPower.ToString();
        userLevel.text = Com.Zalsafen.Common.Tool.CommonUtils.BuildString("LV", UserMgr.i.MyUserData.m_nLv);
        userCare.text = UserMgr.i.MyUserData.m_nCare.ToString();

        if (UserMgr.i.MyUserData.moneyData == null) {
            return;
        }
        gold.text = UserMgr.i.MyUserData.moneyData.Gold.ToString();
        bone.text = UserMgr.i.MyUserData.moneyData.Bone.ToString();
        bindBone.text = UserMgr.i.MyUserData.moneyData.BindBone.ToString();

        // Visiting someone else's house shows the "songli" gift sprite, and anywhere else shows
        // "shouchong". FreshUserUI makes the same choice by comparing user ids.
        if (House.i != null && !UserMgr.i.IsMyRoom) {
            giftBtn.pressedSprite = "songli";
            giftBtn.hoverSprite = "songli";
            giftBtn.normalSprite = "songli";
            giftBtn.disabledSprite = "songli";
        } else {
            giftBtn.pressedSprite = "shouchong";
            giftBtn.hoverSprite = "shouchong";
            giftBtn.normalSprite = "shouchong";
            giftBtn.disabledSprite = "shouchong";
        }
        FreshUserUI(UserMgr.i.MyUserData);
        OnUserExpChanged(true);
        GameTool.SetActive(objPhoto, true);
    }

    private void Start() {

    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont(userName, gold, bone, bindBone,
            userPower, userLevel, userCare);
    }


    /// <summary>
    /// Called from OnDestroy when Unity destroys the object.
    /// </summary>
    void OnDestroy() {
        OnDestroyed();
    }
    /// <summary>
    /// Removes each handler added in Awake. The events are static, so without this they would keep
    /// calling into this destroyed component.
    /// </summary>
    void OnDestroyed() {
        UserData.ExpChanged -= OnUserExpChanged;
        MoneyData.BindBoneChanged -= OnUserBindBoneChanged;
        MoneyData.BoneChanged -= OnUserBoneChanged;
        MoneyData.GoldChanged -= OnUserGoldChanged;
        UserData.UserPowerChanged -= OnUserPowerChanged;
        UserData.UserLevelChanged -= OnUserLevelChanged;
        UserData.UserCareChanged -= OnUserCareChanged;
        GlobalParameters.ChangeLocationEvent -= OnLocChanged;
    }
    public void FreshHeadImg(Texture tex) {
        if (tex == null) {
            return;
        }
        head.mainTexture = tex;
    }
    public void FreshUserUI(UserData userData) {
        m_UserData = userData;
        if (m_UserData == null) {
            return;
        }
        // Clearing the flag lets a new screenshot start even while an earlier WaitToCopyFile is
        // still polling.
        isTakePhoto = false;
        Com.Zalsafen.Common.Tool.DebugTool.LogError("[UserUi.FreshUserUI]------------------------------------------------------------------------" + userData.ToString());
        if (userData.userId == UserMgr.i.MyUserId) {
            if (userData.moneyData != null) {
                OnUserBindBoneChanged(userData.moneyData.BindBone);
                OnUserBoneChanged(userData.moneyData.Bone);
                OnUserGoldChanged(userData.moneyData.Gold);
            }

            OnUserCareChanged(userData.m_nCare);

            ShowMoney();
            userName.text = userData.m_NickName;
            giftBtn.pressedSprite = "shouchong";
            giftBtn.hoverSprite = "shouchong";
            giftBtn.normalSprite = "shouchong";
            giftBtn.disabledSprite = "shouchong";
        } else {
            // OnClickPropPanel also plays the click sound here.
            OnClickPropPanel();
            OnUserBindBoneChanged(0);
            OnUserBoneChanged(0);
            OnUserGoldChanged(0);
            userName.text = userData.m_NickName;
            giftBtn.pressedSprite = "songli";
            giftBtn.hoverSprite = "songli";
            giftBtn.normalSprite = "songli";
            giftBtn.disabledSprite = "songli";
        }
        OnUserLevelChanged(userData.m_nLv);
        // OnUserPowerChanged ignores its argument and reads MyUserData, so the power label shows
        // the player's own power even for another user.
        OnUserPowerChanged(userData.Power);
        // The default head is shown first. GetHeadCallback replaces it when the download finishes.
        GameTool.InitDefaultUserHeadImg(userData, head);
        GameTool.GetHeadImg(userData, GetHeadCallback);
        userExpBar.value = userData.lvlExpPercent;
    }

    /// <summary>
    /// The download can finish after the label object is gone. The texture is cached in
    /// MyUserData.headIcon only while the displayed user is the player.
    /// </summary>
    private void GetHeadCallback(Com.Zalsafen.Common.Data.DownLoadData data) {
        if (data.obj == null || head == null) {
            return;
        }
        head.mainTexture = data.obj as Texture;
        if (m_UserData != null && m_UserData.userId == UserMgr.i.MyUserId) {
            if (null == UserMgr.i.MyUserData.headIcon)
                UserMgr.i.MyUserData.headIcon = new UnityEngine.Texture();
            UserMgr.i.MyUserData.headIcon = data.obj as Texture;


        }
    }

    /// <summary>
    /// Travel hides the three add buttons, and any other location shows them again.
    /// </summary>
    void OnLocChanged(Location loc) {
        if (loc == Location.Travel) {
            if (addBoneBtn != null) {
                addBoneBtn.SetActive(false);
            }
            if (addEnergyBtn != null) {
                addEnergyBtn.SetActive(false);
            }
            if (addMoneyBtn != null) {
                addMoneyBtn.SetActive(false);
            }
        } else {
            if (addBoneBtn != null) {
                addBoneBtn.SetActive(true);
            }
            if (addEnergyBtn != null) {
                addEnergyBtn.SetActive(true);
            }
            if (addMoneyBtn != null) {
                addMoneyBtn.SetActive(true);
            }
        }
    }
    void OnUserGoldChanged(int val) {
        if (gold == null) {
            return;
        }
        gold.text = val.ToString();
    }
    void OnUserBoneChanged(int val) {
        if (bone == null) {
            return;
        }
        bone.text = val.ToString();
    }
    void OnUserBindBoneChanged(int val) {
        if (bindBone == null) {
            return;
        }
        bindBone.text = val.ToString();
    }
    void OnUserPowerChanged(int val) {
        if (userPower == null) {
            return;
        }
        // The value is rebuilt as power/max from the player's own data, for example "35/100".
        userPower.text = UserMgr.i.MyUserData.Power.ToString() + "/" + UserMgr.i.MyUserData.MaxPower.ToString();
    }
    void OnUserLevelChanged(int val) {
        if (userLevel == null) {
            return;
        }
        userLevel.text = Com.Zalsafen.Common.Tool.CommonUtils.BuildString("LV", val);
        // A level change also re-reads the experience bar.
        OnUserExpChanged(true);
    }
    void OnUserCareChanged(int val) {
        if (userCare == null) {
            return;
        }
        userCare.text = val.ToString();
    }
    /// <summary>
    /// bChange is not read. The bar always shows the player's own lvlExpPercent.
    /// </summary>
    void OnUserExpChanged(bool bChange) {
        if (userExpBar == null || UserMgr.i.MyUserData == null) {
            return;
        }
        userExpBar.value = UserMgr.i.MyUserData.lvlExpPercent;
    }
    void OnClickNews() {
        NewsAndBoradUI.OpenUI(NewsAndBoradUIOpenType.FreshNews);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }
    /// <summary>
    /// The old file at PHOTO_PATH is deleted so that WaitToCopyFile can detect the new capture by
    /// its existence. isTakePhoto blocks further captures until that file appears.
    /// </summary>
    void OnClickTakePhoto() {
        PHOTO_PATH = Com.Zalsafen.Common.Plat.PrisaLin.ablumPath + "ScreenShot.png";
        DebugTool.LogError("===============================点击拍照按钮地址:", PHOTO_PATH);
        if (!isTakePhoto) {
            if (System.IO.File.Exists(PHOTO_PATH)) {
                System.IO.File.Delete(PHOTO_PATH);
            }
            Application.CaptureScreenshot("ScreenShot.png");

            isTakePhoto = true;
            StartCoroutine(WaitToCopyFile());
        }
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// Checks once a second and starts a fresh copy of itself until the file exists. Then it
    /// alerts, clears the flag and asks the native side to "saveToAblum". If the file never
    /// appears, polling continues.
    /// </summary>
    private IEnumerator WaitToCopyFile() {
        yield return new WaitForSeconds(1f);
        if (System.IO.File.Exists(PHOTO_PATH)) {
            TipMgr.i.Alert(string.Format(LocalLang.CAPTURE_SUC));
            isTakePhoto = false;
            Com.Zalsafen.Common.Dto.Impl.NativeDto dto = GameTool.GetDto<Com.Zalsafen.Common.Dto.Impl.NativeDto>();
            dto.filePath = PHOTO_PATH;
            Com.Zalsafen.Common.Plat.PrisaLin.CallNativeJSON("saveToAblum", dto);
        } else {
            StartCoroutine(WaitToCopyFile());
        }
    }

    void OnClickDiary() {
        DebugTool.Log("点击日记按钮");
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// In another user's house this opens the gift screen for the visited user, and otherwise it
    /// opens login awards.
    /// </summary>
    public void OnClickGift() {
        if (House.i != null && !UserMgr.i.IsMyRoom) {
            GiftUI.Open(GiftType.HOME, UserMgr.i.GetUserData(UserMgr.i.VisitId));
        } else {
            UIParent.AddUIToLayer<LoginAwardsUI>(UILayerDef.MiddleLayer, false, null);
        }
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    void OnClickPropPanel() {
        normalPanel.gameObject.SetActive(false);
        otherPanel.gameObject.SetActive(true);
        rightPanelTweenPos.PlayForward();
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// Outside a house or in the player's own room, this shows the player's info and restores the
    /// money panel. Otherwise it shows the visited user's info.
    /// </summary>
    public void OnClickUserPhoto() {
        if (House.i == null || UserMgr.i.IsMyRoom) {
            SelfInfoUI.Open(UserMgr.i.MyUserData);
            ShowMoney();
        } else {
            SelfInfoUI.Open(UserMgr.i.GetUserData(UserMgr.i.VisitId));
        }
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// Reverses OnClickPropPanel: it shows the normal panel, hides the other panel and plays the
    /// right-panel tween back.
    /// </summary>
    private void ShowMoney() {
        normalPanel.gameObject.SetActive(true);
        otherPanel.gameObject.SetActive(false);
        rightPanelTweenPos.PlayReverse();
    }

    public void OnClickAddGold() {
        ShopUI.OpenUI(0, 4, 0);
    }
    public void OnClickAddBone() {
        ShopUI.OpenUI(0, 4, 0);
    }

    /// <summary>
    /// Gold and bone open the shop with the same arguments. Power passes different ones and also
    /// sets isAutoUse on the shop manager.
    /// </summary>
    public void OnClickAddPower() {
        ShopUI.OpenUI(0, 0, 4);
        ShopMgr.i.isAutoUse = true;
    }


}
