/*
 * Drives the pet training screen for one practice, in either gesture or sound mode. Init must run
 * first: it stores the user, pet and practice data that the other methods read, sets the icon,
 * chooses the mode's widgets, may fetch a missing sound file and plays a gesture demo. A cooky
 * purchase starts at the cooky buttons, passes a currency check and a confirmation, and sends a
 * PracticeDto request. The reply arrives in FreshUI, which also handles training and recording
 * replies according to their cmd. The static i points at the live instance so other screens can
 * reach it.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using System.Collections.Generic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

//训练界面
public class TrainUI : YxBaseUI {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static TrainUI i;

    PracticeData practiceData;
    public GameObject btnBack;
    public GameObject btnCookyNormal;
    public GameObject btnCookySpecial;
    public UILabel labEnergy;
    public UILabel labCookyNormal;
    public UILabel labCookyNormalDesc;
    public UILabel labCookySpecial;
    public UILabel labCookySpecialDesc;
    public YxUISlider sliderProgress;
    public UILabel lbFinish;
    public GameObject soundRecord;
    public GameObject soundOpen;
    private PetData petData;
    private UserData userData;
    public UISprite sprGesture;
    /// <summary>
    /// True during the four seconds that WaitToDoAction is running, and false otherwise.
    /// </summary>
    public bool isTrain;
    public UISprite sprIcon;
    public UISprite sprArr;
    public TweenPosition tpCooky;
    public UILabel lbName;
    public GameObject goBoxCollider;


    void Awake() {
        i = this;
    }

    Camera uiCamera;
    /// <summary>
    /// Moves the cooky panel back to local (60,0,0) and hides the gesture collider before
    /// refreshing progress and energy; UpdateWhenChange reads practiceData and userData, so this
    /// works only after Init has set them.
    /// </summary>
    void InitStart() {
        tpCooky.transform.localPosition = new Vector3(60, 0, 0);
        GameTool.SetActive(goBoxCollider, false);
        UpdateWhenChange();
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { labEnergy, labCookyNormal, labCookyNormalDesc, labCookySpecial, labCookySpecialDesc, lbFinish,lbName});
    }

    public PracticeData GetTrainPracticeData() {
        return practiceData;
    }

    void InitTxt() {
        GameTool.SetUILabelText(labCookyNormalDesc, LocalLang.COOKY_NORMAL);
        GameTool.SetUILabelText(labCookySpecialDesc, LocalLang.COOKY_SPECIAL);
        lbFinish.text = LocalLang.COMPLETED;
    }

    public IEnumerator WaitToDoAction() {
        isTrain = true;
        yield return new WaitForSeconds(4);
        isTrain = false;
    }

    public void Init(UserData userData, PracticeData practiceData, PetData petData) {
        this.practiceData = practiceData;
        this.petData = petData;
        this.userData = userData;

        // The practice id is used as the sprite name for the icon and for all four button states,
        // so pressing or hovering never changes the image.
        string spName = practiceData.cfgData.id.ToString();
        sprIcon.spriteName = spName;
        UIButton btn = sprIcon.GetComponent<UIButton>();
        btn.normalSprite = spName;
        btn.pressedSprite = spName;
        btn.disabledSprite = spName;
        btn.hoverSprite = spName;
        lbName.text = practiceData.cfgData.name;
        InitStart();

        // The two mode checks are independent; if both flags were set, the sound block would run
        // last and leave the recorder showing instead of the gesture sprite.
        if (practiceData.IsTrainGesture)
        {
            GameTool.SetActive(sprGesture.gameObject, true);
            GameTool.SetActive(soundRecord, false);
            sprGesture.spriteName = practiceData.cfgData.gesture_name;
        }

        if (practiceData.IsTrainSound)
        {
            GameTool.SetActive(sprGesture.gameObject, false);
            GameTool.SetActive(soundRecord, true);
            // The recording is fetched only when not running in the web player, when no local copy
            // exists under rwPath, and when the practice has a sound to fetch.
            if (!PrisaLin.IsWebPlayer && !System.IO.File.Exists(PrisaLin.rwPath + practiceData.FilePath) && practiceData.HasTrainSound) {
                
                DebugTool.LogError("============================Init下载声音 " + PrisaLin.rwPath + practiceData.FilePath);
                DownLoadRecord();
            }
        }


        if (practiceData.IsTrainSound && !practiceData.HasTrainSound) {
            NoticeUI.INote(LocalLang.HINT_RECORD);
        }

        ShowGesture();
        // The cooky buttons start inactive; ShowCooky turns them back on after a successful
        // training reply.
        DisableCooky();
    }

    void ShowGesture() {
        GameTool.SetActive(goBoxCollider, false);
        DebugTool.LogError("===================================================手势训练度:" + practiceData.cfgData.GetPercent(practiceData.gestureTrain));
        // No demo plays in sound mode, for practices without a gesture, or when gesture progress
        // is above 50 percent; at 30 percent the demo plays, at 60 it does not.
        if (practiceData.IsTrainSound || !practiceData.cfgData.HasGesture || practiceData.cfgData.GetPercent(practiceData.gestureTrain) > 50) return;

        cur = 0;
        // The path points come from GestureRecordMgr and are anchored at the screen position of
        // the pet's head.
        points = GestureRecordMgr.i.GetGesturePosition(practiceData, House.i.ActCamera.camera.WorldToScreenPoint(PetAICtrl.i.CurrPetAI.petModeCtrl.mTfHead.position));
        if (points.Count > 0) {
            GameTool.SetActive(goBoxCollider, true);
        }

        StartCoroutine(StartToShowGesture(cur));
    }
    List<Vector2> points;
    int cur;
    /// <summary>
    /// Walks through the points by recursion on the shared cur field; the parameter only chooses
    /// the delay, which is one second before the first point and one frame between later ones. With
    /// three points, after one second the gesture is created at point 0, then moved to points 1 and
    /// 2 on the following frames, and on the fourth step it is destroyed and the collider hidden.
    /// With no points it waits one second and stops without touching the gesture.
    /// </summary>
    IEnumerator StartToShowGesture(int curCount) {
        if (curCount == 0) {
            yield return new WaitForSeconds(1f);
        }
        else {
            yield return new WaitForEndOfFrame();
        }

       
        if (cur >= points.Count) {
            if (points.Count > 0) {
                PracticeUI.i.DestroyGesture();
                GameTool.SetActive(goBoxCollider, false);
            }

            yield break;
        }
        else {
            GameTool.SetActive(goBoxCollider, true);
            if (cur == 0) {
                PracticeUI.i.GenerateGesture(points[cur]);
            }
            else {
                PracticeUI.i.UpDateGesturePosition(points[cur]);
            }

            StartCoroutine(StartToShowGesture(++cur));
        }
    }

    #region 声音训练相关
    void DownLoadRecord() {
        // No callbacks are passed, so nothing on this screen reacts when the download ends.
        PracticeData.DownLoadRecord(practiceData, null, null);
    }

    /// <summary>
    /// When the download has finished, the bytes are written to rwPath plus FilePath under FileKey,
    /// with SimpleFileMgr called as add, then set, then close. A failed download is only logged.
    /// </summary>
    void DownRecordCallBack(DownLoadData data) {
        DebugTool.Log("[TranUI.DownRecordCallBack] data.GetNetPath : " + data.GetNetPath());
        DebugTool.Log("[TranUI.DownRecordCallBack] data.GetNetPath : " + data.obj);
        DebugTool.Log("[TranUI.DownRecordCallBack] data.GetNetPath : " + data.param);
        if (!data.isDownLoaded()) {
            DebugTool.Log("[TranUI.DownRecordCallBack] 下载失败 ");
            return;
        }

        byte[] webBytes = data.www.bytes;
        string fileName = PrisaLin.rwPath + practiceData.FilePath;
        string key = practiceData.FileKey;

        SimpleFileMgr.i.AddFile(key, fileName, false);
        SimpleFileMgr.i.SetVal(key, webBytes);
        SimpleFileMgr.i.Close(key);
    }

    /// <summary>
    /// Sends the full path of the saved recording to the native readRecord call, or logs and stops
    /// if the file is missing.
    /// </summary>
    public void OnClickRecord() {
        string tmpFile = PrisaLin.rwPath + practiceData.FilePath;
        if (!System.IO.File.Exists(tmpFile)) {
            DebugTool.LogError("===========================file:" + tmpFile + "not exits");
            return;
        }

        NativeDto dto = GameTool.GetDto<NativeDto>();
        dto.filePath = tmpFile;
        PrisaLin.CallNativeJSON("readRecord", dto);
    }

    #endregion


    void Start() {
        FreshLanguage();
        InitTxt();
    }

    //识别成功后关闭声音训练选择界面
    public void FinishSoundRegonize() {
        if (SoundSpeakUI.i != null) {
            SoundSpeakUI.i.OnClose();
        }
    }

    /// <summary>
    /// Closes the speech screen if it is open, sends closeSpeeck to the native side and starts
    /// Global's music recovery coroutine.
    /// </summary>
    public void OnReleaseSoundOpen() {
        if (SoundSpeakUI.i != null) {
            SoundSpeakUI.i.OnClose();
        }

        PrisaLin.CallNativeJSON("closeSpeeck", null);
        StartCoroutine(Global.i.RecoverMusic());
    }

    IEnumerator YieldToClose() {
        yield return new WaitForSeconds(0.5f);
        PrisaLin.CallNativeJSON("closeSpeeck", null);
        StartCoroutine(Global.i.RecoverMusic());
    }

    public void OnClickSpeak() {

    }

    public void OnClickSwitch() {
        PracticeUI.i.OpenSelectUI(petData);
    }

    /// <summary>
    /// Acts according to which object was clicked; the two cooky buttons map to shop item ids
    /// 20301001 and 20301002.
    /// </summary>
    public void OnClickBtns(GameObject obj) {
        if (obj == btnBack) {
            PracticeUI.i.Close();
        }
        else if (obj == soundOpen) {
            CallBackCheckAndOpenListen();
        }
        else if (obj == btnCookyNormal) {
            ShowBuyCookyHint("20301001");
        }
        else if (obj == btnCookySpecial) {
            ShowBuyCookyHint("20301002");
        }
    }

    /// <summary>
    /// Returns without a message for an unknown item. Bone prices are checked with HasEnoughBone
    /// and gold prices against Gold; other currency types skip the check. The shop item is passed
    /// as the confirm parameter that CallBackBuyCooky receives.
    /// </summary>
    private void ShowBuyCookyHint(string itemId) {
        ShopItem shopItem = ShopMgr.i.GetData(itemId);
        if (shopItem == null) return;

        if (shopItem.currencyType == CurrencyType.Bone) {
            if (!UserMgr.i.MyUserData.moneyData.HasEnoughBone((int)shopItem.price)) {
                TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, shopItem.price));
                return;
            }
        }
        else if (shopItem.currencyType == CurrencyType.Gold) {
            if (UserMgr.i.MyUserData.moneyData.Gold < (int)shopItem.price) {
                TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_GLOD_LACK, UserMgr.i.MyUserData.moneyData.Gold, shopItem.price));
                return;
            }
        }


        TipMgr.i.Confirm(GameTool.GetBuySomeMoneyHint(itemId), new CallFunc(CallBackBuyCooky), shopItem);
    }

    private void CallBackBuyCooky(object param) {
        ShopItem data = param as ShopItem;
        string itemId = data.sId;

        // The money is deducted locally before the request is sent, and gold is clamped at zero.
        if (data.currencyType == CurrencyType.Bone) {
            GameTool.SubMyBone((int)data.price);
        }
        else if (data.currencyType == CurrencyType.Gold) {
            UserMgr.i.MyUserData.moneyData.Gold -= (int)data.price;
            if (UserMgr.i.MyUserData.moneyData.Gold < 0) UserMgr.i.MyUserData.moneyData.Gold = 0;
        }

        DisableCooky();
        PracticeDto dto = GameTool.GetDto<PracticeDto>();
        dto.petId = petData.m_PetId;
        dto.practiceId = practiceData.cfgData.id;
        // Item 20301002 adds 3 to the practice count, and item 20301001 adds 1.
        if (itemId == "20301002") {
            dto.addNum = 3;
        }
        else if (itemId == "20301001") {
            dto.addNum = 1;
        }
        dto.useCooky = true;
        dto.itemId = itemId;
        dto.uiCallback = new ParamDtoDelegate(FreshUI);
      
        // The mode decides the call: gesture practices use AddGestureNum and all others use
        // AddSoundNum; either way the reply comes back to FreshUI.
        if (practiceData.IsTrainGesture) {
            GetLogic<PracticeLogic>().AddGestureNum(dto);
        }
        else {
            GetLogic<PracticeLogic>().AddSoundNum(dto);
        }
    }

    //检测是否完成
    public static bool IfFinishCurrTrain(PetData petData, PracticeData practiceData, TrainType trainType) {
        if (petData == null || practiceData == null) return false;

        if (trainType == TrainType.GESTURE && practiceData.IsFinishGesture) {
            NoticeUI.INote(string.Format(LocalLang.FINISHED_TRAIN, petData.m_NickName, practiceData.cfgData.name, LocalLang.GESTURE));
            return true;
        }
        else if (trainType == TrainType.SOUND && practiceData.IsFinishSound) {
            NoticeUI.INote(string.Format(LocalLang.FINISHED_TRAIN, petData.m_NickName, practiceData.cfgData.name, LocalLang.SOUND));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works like IfFinishCurrTrain but uses the practice's own mode flags, checks gesture first,
    /// and shows the finishing note instead of the finished note.
    /// </summary>
    public static bool IfFinishCurrTrainWhenTrain(PetData petData, PracticeData practiceData) {
        if (petData == null || practiceData == null) return false;

        if (practiceData.IsTrainGesture && practiceData.IsFinishGesture) {
            NoticeUI.INote(string.Format(LocalLang.FINISHING_TRAIN, petData.m_NickName, practiceData.cfgData.name, LocalLang.GESTURE));
            return true;
        }
        else if (practiceData.IsTrainSound && practiceData.IsFinishSound) {
            NoticeUI.INote(string.Format(LocalLang.FINISHING_TRAIN, petData.m_NickName, practiceData.cfgData.name, LocalLang.SOUND));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires power above 0 and an unfinished sound training, then passes the temp file path to
    /// CallFlyOpen; SaveRecord2 later copies that temp file into place.
    /// </summary>
    public void CallBackCheckAndOpenListen() {
        if (userData.Power <= 0) {
            NoticeUI.INote(LocalLang.ENERGY_SHORTAGE);
            return;
        }

        if (IfFinishCurrTrain(petData, practiceData, TrainType.SOUND)) return;

        Global.i.CallFlyOpen(PrisaLin.rwPath + practiceData.TempFilePath);
    }

    /// <summary>
    /// Progress is measured against cfgData.trainMaxInt, and if both modes are set the sound value
    /// is shown last. The energy label reads Power/MaxPower, for example "3/10".
    /// </summary>
    public void UpdateWhenChange() {
        if (practiceData.IsTrainGesture) {
            UpdateProgress(practiceData.gestureTrain, practiceData.cfgData.trainMaxInt);
        }
        if (practiceData.IsTrainSound) {
            UpdateProgress(practiceData.soundTrain, practiceData.cfgData.trainMaxInt);
        }
        labEnergy.text = userData.Power + "/" + userData.MaxPower;
    }

    /// <summary>
    /// Below the max, 4 of 10 gives a slider value of 0.4 and shows the thumb. At or above the max,
    /// the slider is full, uses the "progress" sprite, hides the thumb and shows the finished
    /// label. A max of 0 with a non-negative current value takes the full branch, so the division
    /// is never reached with 0.
    /// </summary>
    void UpdateProgress(int curValue, int maxValue) {
        if (curValue >= maxValue) {
            sliderProgress.value = 1;
            sliderProgress.ForceUpdate();

            UISprite fore_bg = sliderProgress.foregroundWidget as UISprite;
            fore_bg.spriteName = "progress";

            GameTool.SetActive(false, sliderProgress.thumb);
            GameTool.SetActive(lbFinish.gameObject, true);
        }
        else {
            UISprite fore_bg = sliderProgress.foregroundWidget as UISprite;
            fore_bg.spriteName = "2";

            GameTool.SetActive(true, sliderProgress.thumb);
            GameTool.SetActive(lbFinish.gameObject, false);

            sliderProgress.value = curValue * 1f / maxValue;
            sliderProgress.ForceUpdate();
        }
    }


    public void ShowCooky() {
        ActiveCooky();

        // Slides the panel in only if it is not already at the tween's end position.
        if (!IsForward()) tpCooky.PlayForward();
    }


    public void ActiveCooky() {
        btnCookyNormal.GetComponent<YxDisabledButton>().Actived();
        btnCookySpecial.GetComponent<YxDisabledButton>().Actived();
    }
    public void DisableCooky() {
        btnCookyNormal.GetComponent<YxDisabledButton>().OnNoClickable();
        btnCookySpecial.GetComponent<YxDisabledButton>().OnNoClickable();
    }



    public override void FreshUI(BaseDto dto) {
        // Only successful replies whose exact type is PracticeDto are handled; anything else is
        // dropped.
        if (dto == null || dto.GetType() != typeof(PracticeDto)) return;
        if (!dto.IsSuccess) {
            return;
        }

        PracticeDto practiceDto = dto as PracticeDto;
        // For cmd 101 or 102, a cooky reply spawns the bought item near the pet's mouth, while a
        // plain reply shows a success note, advances three tasks and plays the practice action.
        if (practiceDto.cmd == "101" || practiceDto.cmd == "102") {
            if (practiceDto.useCooky) {
                try {
                    if (PetAICtrl.i.MyPetAI.thinkUI != null) {
                        PetAICtrl.i.MyPetAI.thinkUI.OnClose();
                    }
                    
                    StdItem std = ItemMgr.i.GetStdItem(practiceDto.itemId);
                    BagItem item = new BagItem();
                    item.std = std;
                    item.sId = std.sId;
                    item.idx = (ulong)UserMgr.i.MyUserId;
                    Transform tfMouth = PetAICtrl.i.CurrPetAI.petModeCtrl.mTfMouth;
                    // The item appears at the mouth's x, at the pet's own height, and 200 units
                    // past the mouth in z.
                    Vector3 pos = new Vector3(tfMouth.position.x, PetAICtrl.i.CurrPetAI.transform.position.y, tfMouth.position.z + 200);

                    ItemFactory.CreateItem(item, pos, CreateItemCallback, item);
                }
                catch (System.Exception e) {
                    DebugTool.LogError("====================生成失败：" + e.Message + ", " + e.StackTrace + ", ");
                }
            }
            else {
                NoticeUI.INote(LocalLang.RECORD_SOUND_SUCC);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PRACTICE_LEARN_NUM, 1);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAIN_PET_SIDE_LAY, 1, true, practiceData.cfgData.id);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAIN_PET_FALL_DOWN, 1, true, practiceData.cfgData.id);
                PetAICtrl.i.StartTrainAction(practiceData.cfgData.action);
            }

            UpdateWhenChange();

            // Once the training is finished, the method returns early so the cooky panel is not
            // offered; for practice 10001 it also advances the rename task.
            if (IfFinishCurrTrainWhenTrain(petData, practiceData)) {
                if (practiceData.cfgData.id == "10001") {
                    TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAIN_PET_RENAME, 1);
                }
                return;
            }

            if (!practiceDto.useCooky) {
                ShowCooky();
            }
        }
        else if (practiceDto.cmd == "100") {
            NoticeUI.INote(LocalLang.FINISH_SOUND_RECORD);

            PetAICtrl.i.StartTrainAction(practiceData.cfgData.action);
            
            if (practiceDto.practiceId == practiceData.cfgData.id.ToString()) {
                SaveRecord2();
            }
            UpdateWhenChange();
        }

    }


    /// <summary>
    /// Tweens the spawned cooky in world space from its spawn point to the pet's take point, raised
    /// by offy, over 1.2 seconds; offy is 25 at a pet scale of 0.6 and 50 at 1.2. Half a second
    /// later the pet plays zl_catch, and either the end of the tween or the action callback
    /// destroys the cooky.
    /// </summary>
    void CreateItemCallback(Transform tf, object param) {
        DebugTool.LogError("=======================================生成训练饼干");
        tfCooky = tf;
        tf.GetComponent<TweenPosition>().worldSpace = true;
        tf.GetComponent<TweenPosition>().from = tf.position;
        tf.GetComponent<TweenPosition>().duration = 1.2f;
        tf.GetComponent<TweenPosition>().method = UITweener.Method.EaseOut;
        float offy = 25f * PetAICtrl.i.CurrPetAI.transform.localScale.x / 0.6f;
        tf.GetComponent<TweenPosition>().to = PetAICtrl.i.CurrPetAI.petModeCtrl.mTfTake.position + new Vector3(0, offy, 0);
        tf.GetComponent<TweenPosition>().PlayForward();
        tf.GetComponent<TweenPosition>().SetOnFinished(ToDestoryCooky);

        StartCoroutine(ToEat());
    }

    void ToDestoryCooky() {
        GameTool.Destroy(tfCooky);
        tfCooky = null;
    }

    public IEnumerator ToEat() {
        yield return new WaitForSeconds(0.5f);
        NAIUtils.PlayAction(PetAICtrl.i.CurrPetAI, "zl_catch", NAICallbackDelegate);
    }

    /// <summary>
    /// Returns the pet to zl_idle after the catch.
    /// </summary>
    void NAICallbackDelegate(NAICallbackDelegateParam callbackParam) {
        NAIUtils.PlayAction(PetAICtrl.i.CurrPetAI, "zl_idle");
        ToDestoryCooky();
    }

    /// <summary>
    /// Only the most recent cooky is tracked, and ToDestoryCooky clears it.
    /// </summary>
    Transform tfCooky;    //训练奖励饼干
    /// <summary>
    /// Copies the temp recording over FilePath under rwPath, then uploads it with a FileDto
    /// carrying msg "file", cmd "1" and the user id; if there is no temp file, it logs and uploads
    /// nothing.
    /// </summary>
    void SaveRecord2() {
        string fileName = PrisaLin.rwPath + practiceData.FilePath;
        string key = practiceData.FileKey;
        if (System.IO.File.Exists(PrisaLin.rwPath + practiceData.TempFilePath)) {
            System.IO.File.Copy(PrisaLin.rwPath + practiceData.TempFilePath, fileName, true);
        }
        else {
            DebugTool.LogError("===================================SaveRecord2: 不存在文件");
            return;
        }

        FileDto dto = dtoMgr.GetDto<FileDto>();
        dto.msg = "file";
        dto.cmd = "1";
        dto.userId = UserMgr.i.MyUserId;

        dto.file = practiceData.FilePath;
        GameTool.UploadFile("file_key", fileName, dto);
    }

    /// <summary>
    /// Slides the cooky panel back out.
    /// </summary>
    public void OnclickCover() {
        tpCooky.PlayReverse();
    }

    /// <summary>
    /// Uses Unity's approximate Vector3 equality to compare against the tween's to position.
    /// </summary>
    public bool IsForward() {
        return tpCooky.transform.localPosition == tpCooky.to;
    }

    /// <summary>
    /// The arrow turns to -180 degrees after the panel slides in and back to 0 after it slides out.
    /// </summary>
    public void CallFinishTpCooky() {
        if (tpCooky.direction == AnimationOrTween.Direction.Forward) {
            sprArr.transform.localRotation = Quaternion.Euler(0, 0, -180);
        }
        else if (tpCooky.direction == AnimationOrTween.Direction.Reverse) {
            sprArr.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }


}
