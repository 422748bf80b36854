/*
 * Controls one row of a pet's practice list, showing the practice's name, sound and gesture
 * percentages, lock state and buttons. Button clicks open the training UI, erase the recorded
 * sound, or replay the recording. Playback runs in a coroutine that closes the game audio, asks
 * native code to read the file and restores audio afterwards, and a static flag lets only one item
 * play at a time. Erasing goes through PracticeLogic and comes back to FreshUI, which deletes the
 * local file and refreshes this row, and also the training UI if it is open on the same practice.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class PracticeItem : YxBaseUI {

    const string SEL_BG_NAME = "50";
    const string NORMAL_BG_NAME = "22";

    /// <summary>
    /// Shared by every item, so a second recording cannot start while any item is playing.
    /// </summary>
    public static bool isPlaying = false;
    /// <summary>
    /// True while this item's own playback coroutine holds the shared flag and the closed audio.
    /// </summary>
    bool playingHere = false;
    public UISprite sprIcon;
    public UILabel labName;
    public UILabel soundPercent;
    public UILabel gesturePercent;
    public GameObject btnEraser;
    public GameObject objLock;
    public GameObject btnSound;
    public GameObject btnGesture;
    public GameObject btnRecord;
    public GameObject objGesture;

    public UISprite bg2;


    PracticeData practiceData;
    PetData petData;
    /// <summary>
    /// Null practice data leaves the item unchanged. A null scroll view keeps the drag bindings
    /// already set, which is how FreshUI re-initialises the row without one.
    /// </summary>
    public void InitData(PracticeData practiceData, PetData petData, UIScrollView scrollView)
    {
        if (practiceData == null)
        {
            return;
        }
        this.practiceData = practiceData;
        this.petData = petData;
        if (scrollView != null)
        {
            btnGesture.GetComponent<UIDragScrollView>().scrollView = scrollView;
            btnEraser.GetComponent<UIDragScrollView>().scrollView = scrollView;
            btnSound.GetComponent<UIDragScrollView>().scrollView = scrollView;
            btnRecord.GetComponent<UIDragScrollView>().scrollView = scrollView;
        }
        sprIcon.spriteName = practiceData.cfgData.id;
        FreshLanguage();
        Fresh();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { labName, soundPercent, gesturePercent });
    }

    public void Fresh()
    {
        string bgName = NORMAL_BG_NAME;
        // Highlights the row only while the training UI is active on the same practice id.
        if (TrainUI.i != null && GameTool.IsActive(TrainUI.i.gameObject)&&practiceData.cfgData.id == TrainUI.i.GetTrainPracticeData().cfgData.id)
        {
            bgName = SEL_BG_NAME;
        }
        bg2.spriteName = bgName;

        InitTxt();
        if (practiceData.HasTrainSound)
        {
            NGUITools.SetActive(btnEraser, true);
        }
        else
        {
            NGUITools.SetActive(btnEraser, false);
        }

        // Without gestures, the button is made unclickable by disabling its collider and is greyed
        // out at half alpha, and the percent label shows the nothing text.
        if (practiceData.cfgData.HasGesture)
        {
            btnGesture.GetComponent<BoxCollider>().enabled = true;
            GameTool.GetBtnSprite(btnGesture).color = new Color(1,1,1,1);
        }
        else
        {
            gesturePercent.text = LocalLang.NOTHING;
            btnGesture.GetComponent<BoxCollider>().enabled = false;
            GameTool.GetBtnSprite(btnGesture).color = new Color(0.5f,0.5f,0.5f, 0.5f); 
        }

        if (practiceData.cfgData.IsLock(petData))
        {          
            NGUITools.SetActive(objLock, true);
        }
        else
        {
            NGUITools.SetActive(objLock, false);
        }
        // In the web player the record button is hidden. Elsewhere, a practice with training sound
        // whose file is missing starts a download.
        if (!PrisaLin.IsWebPlayer)
        {
            CheckRecord();
            if (practiceData.HasTrainSound && !System.IO.File.Exists(PrisaLin.rwPath + practiceData.FilePath))
            {
                PracticeData.DownLoadRecord(practiceData, null, null);
            }
        }
        else
        {
            GameTool.SetActive(false, btnRecord);
        }
    }

    void CheckRecord()
    {
        string filePath = PrisaLin.rwPath + practiceData.FilePath;
        if (File.Exists(filePath) && practiceData.HasTrainSound)
        {
            NGUITools.SetActive(btnRecord,true);
        }
        else
        {
            GameTool.SetActive(btnRecord, false);
        }
    }


    void InitTxt()
    {
        GameTool.SetUILabelText(labName, practiceData.cfgData.name);
        GameTool.SetUILabelText(soundPercent, practiceData.SoundPercent);
        GameTool.SetUILabelText(gesturePercent, practiceData.GesturePercent);
    }

    void OnclickBtns(GameObject obj)
    {
        // A locked practice only shows its open hint, whichever button was pressed.
        if (practiceData.cfgData.IsLock(petData))
        {
            TipMgr.i.Alert(practiceData.cfgData.GetOpenHint(petData));
            return;
        }
        if (obj == btnSound)
        {
            if (PrisaLin.IsWebPlayer)
            {
                TipMgr.i.Alert(LocalLang.CNNNT_TRAIN_SOUND_IN_WEB);
                return;
            }    
            practiceData.curTrainType = TrainType.SOUND;
        }
        else if (obj == btnGesture)
        {
            practiceData.curTrainType = TrainType.GESTURE;
        }
        else if (obj == btnEraser)
        {
            TipMgr.i.Confirm(LocalLang.HINT, string.Format(LocalLang.ERASER_CONFIRM, practiceData.cfgData.name), LocalLang.CONFIRM, CallBackEraser, null, LocalLang.CANCEL, null, null, TipLevel.TIP);
            return;
        }
        else if (obj == btnRecord)
        {
            if (PrisaLin.IsWebPlayer)
            {
                TipMgr.i.Alert(LocalLang.CNNNT_TRAIN_SOUND_IN_WEB);
                return;
            }
            OnClickRecord();
            return;
        }
        // Reached only from the sound and gesture buttons, after they set which kind of training
        // to open.
        PracticeUI.i.OpenTrainUI(practiceData);
    }

    public void OnClickRecord()
    {
        string filePath = PrisaLin.rwPath + practiceData.FilePath;
        if (!File.Exists(filePath))
        {
            DebugTool.LogError("===========================file:" + filePath + "not exits");
            GameTool.SetActive(btnRecord, false);
            return;
        }
        // Ignores the click while any item is playing a recording.
        if (isPlaying)
        {
            return;
        }
        StartCoroutine(ClickRecord(filePath));
    }

    IEnumerator ClickRecord(string filePath)
    {
        isPlaying = true;
        playingHere = true;
        Global.i.CloseAudio();
        // Audio is closed and given half a second before the native read. The flags are then held
        // for a fixed three seconds before audio is re-initialised.
        yield return new WaitForSeconds(0.5f);
        NativeDto nativeDto = GameTool.GetDto<NativeDto>();
        nativeDto.filePath = filePath;
        PrisaLin.CallNativeJSON("readRecord", nativeDto);
        yield return new WaitForSeconds(3f);
        Global.i.InitAudioFactory();
        playingHere = false;
        isPlaying = false;
    }

    void OnDisable()
    {
        // Disabling the object stops its coroutines, so the end of ClickRecord would not run. This
        // restores audio and clears the shared flag, but only if this item was the one playing.
        if (playingHere)
        {
            playingHere = false;
            Global.i.InitAudioFactory();
            isPlaying = false;
        }
    }

    void CallBackEraser(object param)
    {
        PracticeDto dto = GameTool.GetDto<PracticeDto>();
        dto.petId = petData.m_PetId;
        dto.practiceId = practiceData.cfgData.id;
        dto.practiceItem = this;
        // Routes the erase result back to this item's FreshUI.
        dto.uiCallback = FreshUI;
        GetLogic<PracticeLogic>().EraserSound(dto);
    }
    public override void FreshUI(BaseDto dto)
    {
        // Only successful PracticeDto results are handled.
        if (dto == null || dto.GetType() != typeof(PracticeDto) || !dto.IsSuccess)
        {
            return;
        }

        PracticeDto pDto = dto as PracticeDto;
        switch (pDto.cmd)
        { 
            case "103":
                if (!PrisaLin.IsWebPlayer)
                {
                    string filePath = PrisaLin.rwPath + practiceData.FilePath;
                    if (File.Exists(filePath))
                    {
                        DebugTool.LogError("FreshUI========================= filePath exits:" + filePath);
                        File.Delete(filePath);
                    }
                }

                // Refreshes this row from the current practice data, then re-initialises the
                // training UI as well if it is showing this same practice.
                InitData(practiceData, petData, null);
                if (GameTool.IsActive(PracticeUI.i.trainUI.gameObject)&&PracticeUI.i.trainUI.GetTrainPracticeData().cfgData.id.Equals(practiceData.cfgData.id))
	            {
                    PracticeUI.i.trainUI.Init( UserMgr.i.MyUserData,practiceData,petData);
	            }	        
                break;
            default:
                break;
        }
    }
}
