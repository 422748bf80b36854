/*
 * Shows a player's profile panel with level, house plate, pet list and editable personal fields,
 * and lets the local player edit those fields and replace their head image. Open stores the
 * UserData in a static field and adds the panel; Unity runs Start after Awake, so Start can pass
 * that stored data to Init to fill every widget. Modify switches the field controls to edit mode,
 * OnSave validates and confirms, and CallConfirmSave sends the controls through UserLogic; FreshUI
 * then commits the values into userData when command "7" succeeds. The head image goes from the
 * native photo picker, through a delayed upload, to a versioned file copy that is loaded into this
 * panel and the main UI. Closing the panel or jumping to storage, achievements or VIP first offers
 * to save when any field has unsaved changes.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SelfInfoUI : YxBaseUI
{
    public const int MODIFY_NICK_NAME_BONE = 10;//修改昵称需要+10钻石
    public const int MODIFY_SEX_BONE = 50;//修改性别需要50钻石
    /// <summary>
    /// Set in Awake and cleared in CallBackClose, so i is null once the panel has closed.
    /// </summary>
    private static SelfInfoUI _i;
    public static SelfInfoUI i { get { return _i; } }

    /// <summary>
    /// Stays false until the first FreshLanguage call, which Init makes before the pet items exist,
    /// so that first call skips refreshing the pet items.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Static so Open can hand data to the instance's Start. SaveSuccess and UploadOk write changes
    /// back into this same object.
    /// </summary>
    private static UserData userData;
    //文字显示
    public UILabel lbLv;             //等级
    public UILabel doorNum;          //门牌号码
    public UILabel lbAdoptNum;       //领养上限
    public SexChange sexChange;      //性别
    public ChangeAbleInput sign;     //个性签名
    public InputAblePair nickName;    //昵称
    public InputAblePair address;    //地址
    public InputAblePair birthday;   //生日
    public SingleNameValue family;   //家族
    public YxUIWrapContent uiWrapContent;    //可滑动的宠物列表

    public GameObject objNormal;
    public GameObject objEdit;
    public GameObject objModifyHead;//修改头像
    public UITexture icon;   //玩家头像

    public UILabel lbSaveInfo;//按钮上显示保存汉字
    public UILabel lbEidtInfo;//按钮上显示编辑汉字
    //玩家资料背景图
    public UISprite mainBg;
    public GameObject m_objNeedDisable;
    public UISprite otherPlayerInfoBg;
    public GameObject panelObj;
    public GameObject m_objEnable;
    public GameObject vipObj;//vip的gameobj
    public UISprite vipLvSprite;//vip的等级

    //成就对象
    public GameObject goBtnAchieve;

    public UILabel lbPlate;
    private static Dictionary<string, int> afc;

public void Awake()
{
    _i = this;
}

public static void Open(UserData userData)
{
    // With null data the panel is not opened at all.
    if (userData == null)
    {
        DebugTool.Log("SelfInfoUI  Open UserData == null");
        return;
    }
    UIParent.AddUIToLayer<SelfInfoUI>(UILayerDef.MiddleLayer);
        SelfInfoUI.userData = userData;
}

/// <summary>
/// Local path of the image chosen in the native picker, passed on to the upload.
/// </summary>
private string imgPath=string.Empty;

public void Init(UserData userData)
{
    FreshLanguage();
    lbEidtInfo.text = LocalLang.MODIFY_INFO;
    lbSaveInfo.text = LocalLang.SAVE_INFO;
    lbLv.text = userData.m_nLv.ToString();
    lbPlate.text = LocalLang.PLATE + "：";
    doorNum.text = userData.nPlate.ToString();
    // Shows adopted pets against the adoption limit, e.g. 3 pets with a limit of 5 gives "3/5".
    lbAdoptNum.text = UserMgr.i.MyUserData.GetAllMyPetDatas(false, true).Count + "/" + UserMgr.i.MyUserData.maxAdoptNumber;

    sexChange.Init(userData.m_nGender.ToString());
    sign.Init(userData.m_nSign);
    nickName.Init(LocalLang.NICK_NAME + "：", userData.m_NickName);
    address.Init(LocalLang.ADDRESS + "：", userData.m_nAddress);
    family.Init(LocalLang.StreetUI.TIP_FAMILY + "：", userData.m_strFamilyName);
    birthday.Init(LocalLang.BIRTHDAY + "：", userData.m_Birthday);

    // The own profile shows the edit controls and main background. Another player's profile uses
    // the other background and moves the panel down 100 units. For another player, m_objEnable is
    // shown only when that user is not in the friend list.
    if (userData.userId == UserMgr.i.MyUserId)
    {
        GameTool.SetActive(true, objNormal);
        objModifyHead.GetComponent<BoxCollider>().enabled = true;
        mainBg.gameObject.SetActive(true);
        m_objNeedDisable.SetActive(true);
        otherPlayerInfoBg.gameObject.SetActive(false);
        m_objEnable.SetActive(false);
        panelObj.transform.localPosition = Vector3.zero;
    }
    else
    {
        GameTool.SetActive(false, objNormal);
        objModifyHead.GetComponent<BoxCollider>().enabled = true;
        mainBg.gameObject.SetActive(false);
        m_objNeedDisable.SetActive(false);
        otherPlayerInfoBg.gameObject.SetActive(true);
        if (FrdMgr.i.ContainsFrd(userData.userId))
            m_objEnable.SetActive(false);
        else
            m_objEnable.SetActive(true);
        panelObj.transform.localPosition = new Vector3(0, -100f, 0);
    }
    // A level of zero or less hides the badge; otherwise the sprite name is built from the level,
    // e.g. level 3 uses "vip3".
    if (userData.VipLevel <= 0)
    {
        vipObj.SetActive(false);
    }
    else
    {
        vipObj.SetActive(true);
        vipLvSprite.spriteName = "vip" + userData.VipLevel;
    }
    // The achievement button is hidden while the current location is the park.
    GameTool.SetActive(GlobalParameters.CurLocation != Location.Park, goBtnAchieve);
    GameTool.SetActive(objEdit, false);
    // One entry per pet, then one trailing entry with bIsLast set. This keeps the list at least
    // one item long even when the user has no pets.
    List<YxWrapItemData> l = new List<YxWrapItemData>();
    foreach (PetData petData in userData.GetAllMyPetDatas(false, true))
    {
        PetIconData iconData = new PetIconData();
        iconData.data = petData;
        l.Add(iconData);
    }
    PetIconData haveNoPetData = new PetIconData();
    haveNoPetData.bIsLast = true;
    l.Add(haveNoPetData);
    uiWrapContent.ItemList = l;
    // The default head is shown first. GetHeadImg swaps in the downloaded image when it arrives.
    GameTool.InitDefaultUserHeadImg(userData, icon);
    GameTool.GetHeadImg(userData, GetHeadImg);
}

public void GetHeadImg(DownLoadData data)
{
    // A failed or non-texture download leaves the default head in place.
    if (data.obj != null && data.obj is Texture)
    {
        icon.mainTexture = data.obj as Texture;
    }
}


void Start()
{
    Init(userData);
}

public override void FreshLanguage()
{
    base.FreshLanguage();
    GameTool.SetUILabelFont(lbLv, doorNum, lbAdoptNum, lbEidtInfo, lbSaveInfo, lbPlate);
    if (isInit)
    {
        foreach (YxWrapItemAttr item in uiWrapContent.mChildren)
        {
            if (GameTool.IsActive(item.gameObject))
                item.FreshLanguage();
        }
    }
    else
        isInit = true;
}

public void Close()
{
    AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    // On the prompt, OK runs the save flow and keeps the panel open, while Cancel closes the panel
    // and drops the edits.
    if (HasModify())
        TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null);
    else
        CallBackClose(null);
}

#region 关闭个人资料面板
//关闭个人资料面板
public void CallBackClose(object param)
{
    // Cleared before removal so that code reading SelfInfoUI.i afterwards sees no panel.
    _i = null;
    GameTool.SetActive(gameObject, false);
    UIParent.RemoveUI<SelfInfoUI>();

}
#endregion

#region 修改
//begin-----------------------------资料修改

//取消修改
private void CancelModify()
{
    // Each control restores its own pre-edit value. Family is not editable, so it is not reset
    // here.
    sexChange.CancelModify();
    sign.CancelModify();
    nickName.CancelModify();
    address.CancelModify();
    birthday.CancelModify();

    GameTool.SetActive(objNormal, true);
    GameTool.SetActive(objEdit, false);
}

//进入修改模式
public void Modify()
{
    sexChange.ShowModify();
    sign.ShowModify();
    nickName.ShowModify();
    birthday.ShowModify();
    address.ShowModify();

    GameTool.SetActive(objNormal, false);
    GameTool.SetActive(objEdit, true);
}

public void CallBackSave(object param)
{
    OnSave();
}

public void OnSave()
{
    // The checks run in this order: an edited signature must not be empty, then nickname, address
    // and birthday may each have at most 12 characters, then an edited nickname must not be empty.
    // The first check that fails shows its alert and stops.
    if (sign.HasModify() && CommonUtils.IsEmpty(sign.GetNewValue()))
    {
        TipMgr.i.Alert(string.Format(LocalLang.IS_NULL, LocalLang.SIGN));
        return;
    }
    if (!IsValidString(12, nickName.GetNewValue(), address.GetNewValue(), birthday.GetNewValue()))
    {
        TipMgr.i.Alert(string.Format(LocalLang.INPUT_CANT_MORE_THAN, "12"));
        return;
    }
    if (nickName.HasModify() && CommonUtils.IsEmpty(nickName.GetNewValue()))
    {
        TipMgr.i.Alert(string.Format(LocalLang.IS_NULL, LocalLang.NICK_NAME));
        return;
    }
    // With nothing changed, the panel just leaves edit mode without any request.
    bool b = HasModify();
    if (b)
        TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_SET, LocalLang.CONFIRM, CallConfirmSave, 0, LocalLang.CANCEL, CallCancelSave);
    else
        CancelModify();

}

///判断空格数字字符串长度是否符合要求
private bool IsValidString(int length, params string[] lablels)
{
    // A null array fails. Entries that CommonUtils.IsEmpty reports as empty are skipped, so blank
    // fields pass. A 13-character address makes the whole call return false.
    if (lablels == null)
    {
        return false;
    }
    for (int i = 0; i < lablels.Length; i++)
    {
        if (CommonUtils.IsEmpty(lablels[i])) { continue; }
        if (lablels[i].Length > length)
        {
            return false;
        }
    }
    return true;
}

private void CallCancelSave(object obj)
{
    CancelModify();
}

private void CallConfirmSave(object obj)
{
    DebugTool.LogError("=====================================CallConfirmSave:" + nickName.HasModify()+", userData.changeName:" + userData.changeName);
    // The dto carries the field controls themselves rather than their strings. FreshUI is
    // registered as the reply handler.
    UserDto dto = GameTool.GetDto<UserDto>();
    dto.sign = sign;
    dto.sexChange = sexChange;
    dto.nickName = nickName;
    dto.birthday = birthday;
    dto.address = address;
    dto.uiCallback = FreshUI;
    GetLogic<Com.Zalsafen.Game.Logic.UserLogic>().SaveInfo(dto);
}

public bool HasModify()
{
    return sexChange.HasModify() || sign.HasModify() || nickName.HasModify() || address.HasModify() || birthday.HasModify();
}

//回调
public override void FreshUI(BaseDto dto)
{
    // A failed reply is ignored, so the controls stay in edit mode with their new values.
    UserDto userDto = dto.ParseDto<UserDto>();
    if (!userDto.IsSuccess)
    {
        return;
    }
    switch (userDto.cmd)
    {
        // Only a reply with command "7" commits the save; any other command changes nothing.
        case "7":
            SaveSuccess();
            break;
        default:
            break;
    }
}

private void SaveSuccess()
{
    // Each control is told the save succeeded, and its new value is then copied into the shared
    // userData. Gender is held as a string in the control and parsed back to an int.
    sexChange.SaveSucc();
    userData.m_nGender = CommonUtils.ParseInt(sexChange.GetNewSex());

    sign.SaveSucc();
    userData.m_nSign = sign.GetNewValue();

    address.SaveSucc();
    userData.m_nAddress = address.GetNewValue();

    nickName.SaveSucc();
    userData.m_NickName = nickName.GetNewValue();

    birthday.SaveSucc();
    userData.m_Birthday = birthday.GetNewValue();

    // The main screen's user panel shows the saved name while it shows this user's own house.
    if (null != MainUI.i && (House.i == null || UserMgr.i.IsMyRoom))
    {
        MainUI.i.userUI.FreshUserUI(userData);
    }

    GameTool.SetActive(objNormal, true);
    GameTool.SetActive(objEdit, false);
}
//end-----------------------------资料修改
#endregion

#region 点击修改头像
//点击修改头像
public void OnClickModifyHead()
{
    // Your own head opens the native photo picker for a 400×400 image written to the next-version
    // head path. For another player, their large head image is downloaded and shown in
    // PictureViewUI.
    if (userData.userId == UserMgr.i.MyUserId) //增加头像
    {
        NativeDto nativeDto = GameTool.GetDto<NativeDto>();
        nativeDto.uiCallback = SelectPhotoCallBack;
        nativeDto.uiCallbackParam = userData;
        nativeDto.filePath = PrisaLin.rwPath + UserMgr.i.MyUserData.DftNextVerHeadImgPath;
        nativeDto.width = 400;
        nativeDto.height = 400;
        nativeDto.optionText = LocalLang.OPTIONS_ALBUM_CAMERA;
        nativeDto.txtOK = LocalLang.OKBTN;
        nativeDto.txtCancel = LocalLang.CANCEL;
        nativeDto.txtReset = LocalLang.RESET;
        PrisaLin.CallNativeJSON("getPhoto", nativeDto);
    }
    else
    {
        UnityTools.GetWWW<Texture>(userData.DftHeadImgBigPath, userData.m_nHeadImgVer,DownLoadBigImgCallback);
    }
}

private void DownLoadBigImgCallback(DownLoadData data)
{
    Texture t = data.obj as Texture;
    UIParent.AddUIToLayer<PictureViewUI>(UILayerDef.TopLayer, new object[] { t, null });
}

private void SelectPhotoCallBack(BaseDto dto)
{
    // The picker's reply field "param" holds the chosen image path.
    imgPath = dto.resposeJSON.GetRecd<string>("param");
    // The picked image is shown at once from the next-version path, and the upload starts half a
    // second later.
    UnityTools.GetRes<Texture>(UserMgr.i.MyUserData.DftNextVerHeadImgPath, "head_img", OnTextureGeted);
    StartCoroutine(WaitToUpLoad(imgPath));
}

IEnumerator WaitToUpLoad(string imgPath)
{
    yield return new WaitForSeconds(0.5f);
    // The upload call is handed to the main thread through yxClient.
    GameBridge.yxClient.DispatchToMainThread(delegate(object param)
    {
        GetLogic<Com.Zalsafen.Game.Logic.UserLogic>().UploadHead(UserMgr.i.MyUserData.DftNextVerHeadImgPath, imgPath, UploadOk);
    });
}

private void UploadOk(BaseDto dto)
{
    DebugTool.LogError("-------------------------------UploadOk");
    
    // After upload, the head version is incremented. The version file is replaced with a copy of
    // the default head file, overwriting any old copy, and that copy is loaded into the icons.
    userData.m_nHeadImgVer++;
    // Drops the image-folder prefix, e.g. with imgFolder "img/" (length 4), "img/head/1.png"
    // becomes "head/1.png".
    userData.m_strHeadImg = userData.DftHeadImgPath.Substring(GameBridge.yxClient.imgFolder.Length);
    if (File.Exists(PrisaLin.rwPath + UserMgr.i.MyUserData.HeadImgVerPath))
        File.Delete(PrisaLin.rwPath + UserMgr.i.MyUserData.HeadImgVerPath);
    if (File.Exists(PrisaLin.rwPath + UserMgr.i.MyUserData.DftHeadImgPath))
        File.Copy(PrisaLin.rwPath + UserMgr.i.MyUserData.DftHeadImgPath, PrisaLin.rwPath + UserMgr.i.MyUserData.HeadImgVerPath, true);
    UnityTools.GetRes<Texture>(UserMgr.i.MyUserData.HeadImgVerPath, "head_img", OnTextureGeted);
}

private void OnTextureGeted(string path, string name, object obj, object param)
{
    DebugTool.LogError("-------------------------------OnTextureGeted");
    
    icon.mainTexture = obj as Texture;
    // The main UI's head is refreshed only when a MainUI instance exists.
    if (null != MainUI.i)
    {
        MainUI.i.userUI.FreshHeadImg(obj as Texture);
    }
}
#endregion

public void OnclickStorage()
{
    // Storage is blocked in the park.
    if (GlobalParameters.CurLocation == Location.Park)
    {
        TipMgr.i.Alert(LocalLang.CANT_OPT);
        return;
    }
    // As in the other navigation buttons, pending edits trigger the save prompt, and its Cancel
    // closes this panel without opening storage. With no pending edits, storage opens and this
    // panel closes.
    if (HasModify())
        TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null);
    else
    {
        StorageUI.OpenUI(true);
        CallBackClose(null);
    }
}

//点击成就按钮
public void OnClickAchieve()
{
    if (HasModify())
        TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null);
    else
    {
        AchievementUI.OpenUI(true);
        CallBackClose(null);
    }
}

/// <summary>
/// 点击直接跳转vip
/// </summary>
public void OnClickVip()
{
    if (HasModify())
        TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null);
    else
    {
        VipUI.OpenUI(E_VIP_TYPE.E_SUPER_VIP, true, true);
        CallBackClose(null);
    }
}

/// <summary>
/// 点击添加好友
/// </summary>
public void OnClickAdd()
{
    // Asks for confirmation first; DoAddFrd then sends a friend request for the viewed user.
    TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_ADD_FRD,DoAddFrd);
}


public void DoAddFrd(object param)
{
    FrdMgr.i.SendAdd(userData.userId);
}
}
