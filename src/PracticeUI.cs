/*
 * Runs the pet practice screen. It switches between the practice selection panel and the training
 * panel, and turns recognized gestures and speech results into training progress or pet reactions.
 * The gesture callbacks (OnCustomGesture2, OnDrag2) and the speech callback (OnSoundResult) branch
 * on IsTraining, which needs the train panel to be active and a practice stored by OpenTrainUI. In
 * training, a matching input plus a mastery-based random roll sends a PracticeDto to
 * PracticeLogic, with TrainUI.i.FreshUI as the callback. Outside training, a lower-odds roll
 * decides whether the pet performs the configured action.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

public class PracticeUI : YxBaseUI
{
    /// <summary>
    /// Amount added to the trained count on each successful gesture or sound train. It is passed as
    /// PracticeDto.addNum.
    /// </summary>
    private const int MAX_RECORD_NUM = 2;
    /// <summary>
    /// Minimum gesture match score during gesture training. A recognized gesture scoring below it,
    /// e.g. 0.15, gets the failure feedback before its template name is even checked.
    /// </summary>
    private const float TRAIN_LIMIT = 0.2f;
    /// <summary>
    /// Minimum match score for gestures outside training, twice the training threshold. A 0.3 score
    /// can count in training but is ignored here.
    /// </summary>
    private const float NOT_TRAIN_LIMIT = 0.4f;
    /// <summary>
    /// Set in Awake. The static accessor i returns whichever instance woke last, and is null until
    /// one has.
    /// </summary>
    private static PracticeUI _i;
    public static PracticeUI i { get { return _i; } }

    /// <summary>
    /// The pet being practiced. OpenSelectUI sets it, and it is overwritten with the currently
    /// selected pet whenever a gesture or speech result arrives outside training.
    /// </summary>
    public PetData petData;

    /// <summary>
    /// The practice in progress. It is non-null only between OpenTrainUI and Close, and together
    /// with the train panel being active it defines IsTraining.
    /// </summary>
    private PracticeData trainingPracticeData;

    public SelectUI selectUI;

    public TrainUI trainUI;

    public GameObject gestureTrack;
    /// <summary>
    /// Camera that renders the gesture trail's layer. GenerateGesture looks it up lazily, and each
    /// OpenTrainUI resets it to null.
    /// </summary>
    private Camera uiCamera;
    public Transform gesturePanel;

    /// <summary>
    /// Trail object of the current drag, created on Started and moved on Updated. The reference is
    /// kept after its delayed destruction is scheduled.
    /// </summary>
    private GameObject gestureClone;

    /// <summary>
    /// Words heard while recording a new sound key. OpenTrainUI clears the list, and a key is
    /// recorded once the same word arrives twice in a row.
    /// </summary>
    public List<string> recognizeWords = new List<string>();

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<PracticeUI>(UILayerDef.BottomLayer);
    }

    void Awake()
    {
        _i = this;
        // Gesture recording is initialised here, before any drag can call StartRecordGesture or
        // RecordGesture.
        GestureRecordMgr.i.Init();
    }

    void Start()
    {

    }

    public void OpenSelectUI(PetData petData)
    {
        // Remembering the pet here means the training started from the selection panel, and the
        // callbacks below, use the same PetData.
        this.petData = petData;

        selectUI.Show(petData, true);
    }

    public void CloseSelectUI()
    {
        selectUI.Show(petData, false);

        // OpenTrainUI has already hidden the main and menu UIs, so they are revealed again only
        // when no training panel remains on screen.
        if (!GameTool.IsActive(trainUI.gameObject))
        {
            UIParent.RevealUI<MainUI>();
            UIParent.RevealUI<MenuUI>();
        }
    }

    public void Close()
    {
        // Clearing the practice first makes IsTraining false, so gestures and speech arriving
        // after closing follow the non-training paths.
        trainingPracticeData = null;
        selectUI.Show(petData, false);
        NGUITools.SetActive(trainUI.gameObject, false);

        UIParent.RevealUI<MainUI>();
        UIParent.RevealUI<MenuUI>();

        PetAICtrl.i.ExitTrainMode();
    }

    public void OpenTrainUI(PracticeData practiceData)
    {
        if (practiceData == null)
        {
            DebugTool.Log("OpenTrainUI practiceData is emptry");
            return;
        }

        // Each training session starts with an empty word history and a fresh camera lookup for
        // the gesture trail.
        recognizeWords.Clear();
        uiCamera = null;

        UIParent.HideUI<MainUI>();
        UIParent.HideUI<MenuUI>();

        PetAICtrl.i.EnterTrainMode();

        ResetRecordData();

        PrisaLin.CallNativeJSON( "cancelSpeeck" , null);

        this.trainingPracticeData = practiceData;

        selectUI.Show(petData, false);
        NGUITools.SetActive(trainUI.gameObject, true);

        trainUI.Init(UserMgr.i.MyUserData, practiceData, petData);
    }


    void ResetRecordData()
    {
    }

    public void OnCustomGesture2(PointCloudGesture gesture)
    {
        DebugTool.LogError("=============================OnCustomGesture2:");

        // Gestures are ignored while the selection panel is active, so drags over the list count
        // neither as training nor as commands.
        if (GameTool.IsActive(selectUI.gameObject))
        {
            DebugTool.LogError("=============================selecui没显示:" + gesture.State);
            return;
        }
             

        // A gesture with no recognized template carries no name to match, so nothing below runs.
        if (gesture.RecognizedTemplate == null)
        {
            DebugTool.LogError("=============================没事别出来 state:" + gesture.State);
            return;
        }

        DebugTool.LogError("===================================================PointCloudGesture " + gesture.RecognizedTemplate.name + "MatchScore:" + gesture.MatchScore + ", gestureName:" + gesture.RecognizedTemplate.name);

        // 如果在手势的训练中
        if (IsTraining)
        {
            // Only a practice in gesture mode reacts to gestures; during a sound-mode session the
            // gesture is just logged.
            if (trainingPracticeData.IsTrainGesture)
            {
                // While TrainUI reports the pet is performing an action, new gestures are dropped
                // rather than queued.
                if (trainUI.isTrain) 
                {
                    DebugTool.LogError("===================================================正在做动作 ");
                    return;
                }

                // When IfFinishCurrTrain reports the gesture training as finished, the gesture
                // gets no feedback and nothing is sent.
                if ( TrainUI.IfFinishCurrTrain(petData, trainingPracticeData, TrainType.GESTURE))
                {
                    return;
                }

                // For example, a score of 0.1 shows the question mark, the failure notice and the
                // failure sound.
                if (gesture.MatchScore < TRAIN_LIMIT)//训练下限
                {
                    ThinkUI.Open(ThinkType.QuestionMark, PetAICtrl.i.MyPetAI);
                    NoticeUI.INote(LocalLang.RECORD_SOUND_FAIL);

                    AudioFactory.i.PlaySound("Audio/Sound/train_fail");

                    DebugTool.LogError("===================================识别概率MatchScore:" + gesture.MatchScore + ", " + gesture.ToString());

                    return;
                }


                // Matching is by substring. Any template whose name contains the configured
                // gesture_name passes, so several templates can stand for one practice.
                if (gesture.RecognizedTemplate != null && !CommonUtils.IsEmpty(gesture.RecognizedTemplate.name) && gesture.RecognizedTemplate.name.Contains(trainingPracticeData.cfgData.gesture_name))
                {
                    //为识别服务器记录
                    if (GestureRecordMgr.IsRecord)
                    {
                        // Recording mode needs a far higher score than training. A score between
                        // 0.2 and 0.7 in this mode produces no feedback at all.
                        if (gesture.MatchScore >= 0.7f)
                        {
                            AudioFactory.i.PlaySound("Audio/Sound/train_succ");
                            NoticeUI.INote(LocalLang.RECORD_SOUND_SUCC + " 识别率:  " + gesture.MatchScore);
                            GestureRecordMgr.i.EndRecordGesture(trainingPracticeData);
                        }
                    }
                    else
                    {
                        //手势的训练要请求到服务器
                        if (IsTrainSuccess(trainingPracticeData, TrainType.GESTURE))
                        {
                            //防止已经做完了动作了, 还跟着动作
                            StartCoroutine(trainUI.WaitToDoAction());

                            // The request carries the pet id, the practice id and MAX_RECORD_NUM
                            // (2) as addNum. useCooky is left false, and AddGestureNum gets
                            // TrainUI.i.FreshUI as the callback.
                            PracticeDto dto = GameTool.GetDto<PracticeDto>();
                            dto.petId = petData.m_PetId;
                            dto.practiceId = trainingPracticeData.cfgData.id;
                            dto.addNum = MAX_RECORD_NUM; ;
                            dto.useCooky = false;
                            dto.uiCallback = TrainUI.i.FreshUI;
                            GetLogic<PracticeLogic>().AddGestureNum(dto);

                            AudioFactory.i.PlaySound("Audio/Sound/train_succ");
                        }
                        else
                        {
                            // A correct gesture that loses the mastery roll gets the perplexed
                            // look, instead of the question mark shown for a wrong gesture.
                            ThinkUI.Open(ThinkType.Perplex, PetAICtrl.i.MyPetAI);
                            NoticeUI.INote(LocalLang.RECORD_SOUND_FAIL);

                            AudioFactory.i.PlaySound("Audio/Sound/train_fail");
                        }

                    }
                   
                }
                else
                {
                    // A gesture above the threshold whose template name does not contain the
                    // practice's gesture_name counts as a failure.
                    ThinkUI.Open(ThinkType.QuestionMark, PetAICtrl.i.MyPetAI);
                    NoticeUI.INote(LocalLang.RECORD_SOUND_FAIL);

                    AudioFactory.i.PlaySound("Audio/Sound/train_fail");
                }
            }
            else
            {
                DebugTool.LogError("===================================没在训练手势");
            }
        }
        else
        {
            DebugTool.LogError("===================================不是在训练MatchScore:" + gesture.MatchScore + ", name:" + gesture.RecognizedTemplate.name);

            // Outside training, scores under NOT_TRAIN_LIMIT (0.4) are logged and ignored.
            if (gesture.MatchScore < NOT_TRAIN_LIMIT)//给一般手势响应
            {
                DebugTool.LogError("===================================识别概率MatchScore:" + gesture.MatchScore + ", " + gesture.ToString());
                return;
            }

            // Overwrites the petData field with the currently selected pet, which later
            // CloseSelectUI or OpenTrainUI calls will then use.
            petData = PetAICtrl.i.GetCurrMySelPetData();

            if (petData == null)
            {
                return;
            }

            // Looks up the pet's practice for this template name. If none is found, the gesture
            // does nothing.
            PracticeData practiceLocalData = petData.GetPracticeDataByGestureName( gesture.RecognizedTemplate.name );

            if (practiceLocalData != null)
            {
                // A practice whose gesture has not been trained does not respond.
                if (!practiceLocalData.HasTrainGesture)
                {
                    return;
                }

                // Uses the lower response odds. For example, below 20 percent mastery the chance
                // is 20, which succeeds on 21 of 100 rolls.
                if (IsResponesSuccess(practiceLocalData, TrainType.GESTURE))
                {
                    PetAICtrl.i.StartTrainAction(practiceLocalData.cfgData.action);
                }
            }
        }
    }

    //拖拽开始、拖拽、拖拽结束都会调用这个方法
    public void OnDrag2(DragGesture gesture)
    {
        // Trails are drawn and recorded only during a gesture-mode training session; all other
        // drags are ignored.
        if (!IsTrainGesture())
        {
            return;
        }

        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            if (GestureRecordMgr.IsRecord)//为识别服务器记录
            {
                // Recording starts with the pet head's screen position, projected through the
                // house camera, as its reference point. The first touch point is then recorded.
                Vector3 pos = House.i.ActCamera.camera.WorldToScreenPoint(PetAICtrl.i.CurrPetAI.petModeCtrl.mTfHead.position);

                GestureRecordMgr.i.StartRecordGesture(new Vector2(pos.x, pos.y));
                GestureRecordMgr.i.RecordGesture(gesture.Position);
            }

            // GenerateGesture must run on Started because Updated moves the clone it creates.
            GenerateGesture(gesture.Position);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            if (GestureRecordMgr.IsRecord)//为识别服务器记录
            {
                GestureRecordMgr.i.RecordGesture(gesture.Position);
            }

            UpDateGesturePosition(gesture.Position);
        }
        else
        {
            // Any other phase, such as the end of the drag, removes the trail after a delay.
            DestroyGesture();
        }
    }

    public void DestroyGesture()
    {
        if (gestureClone != null)
        {
            // Destruction is delayed 0.5 seconds so the trail stays visible briefly after the drag
            // ends.
            StartCoroutine(ToWaitDestroy(0.5f, gestureClone));
        }
    }

    public void UpDateGesturePosition(Vector2 position)
    {
        // Requires GenerateGesture to have set gestureClone and uiCamera. Depth 1 places the trail
        // one unit in front of the UI camera.
        gestureClone.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
    }

    IEnumerator ToWaitDestroy(float waitSecond, GameObject obj)
    {
        yield return new WaitForSeconds(waitSecond);
        GameTool.Destroy(obj);
    }

    public void GenerateGesture(Vector2 position)
    {
        gestureClone = UnityTools.Inst(gestureTrack);
        gestureClone.transform.parent = gesturePanel;
        // The clone takes this UI's layer, so FindCameraForLayer below returns the camera that
        // renders it.
        GameTool.SetLayer(gestureClone, gameObject.layer);

        // The transform is reset after reparenting so the trail starts with unit scale and no
        // rotation under gesturePanel.
        gestureClone.transform.position = Vector3.zero;
        gestureClone.transform.localScale = Vector3.one;
        gestureClone.transform.eulerAngles = Vector3.zero;

        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gestureClone.layer);
        }

        gestureClone.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
        GameTool.SetActive(gestureClone, true);
    }

    /// <summary>
    /// True only during training on a gesture-mode practice. OnDrag2 uses it to gate all trail
    /// drawing and recording.
    /// </summary>
    public bool IsTrainGesture()
    {
        if (IsTraining && trainingPracticeData.IsTrainGesture)
        {
            return true;
        }
        return false;
    }


    public bool IsTraining
    {
        get
        {
            // Training counts only while the train panel is active and a practice is stored. Close
            // clears the practice and hides the panel.
            return GameTool.IsActive(trainUI.gameObject) && (trainingPracticeData != null);
        }
    }





    /// <summary>
    /// Rolls against a success chance picked from the practice's mastery percent for the given
    /// train type. A percent below 40 gives 50, 40 to 79 gives 60, and 80 to 99 gives 70. Exactly
    /// 100 always succeeds. A percent above 100, or a type other than SOUND or GESTURE, leaves the
    /// chance at 0, which fails.
    /// </summary>
    private bool IsTrainSuccess(PracticeData practiceData, TrainType trainType)
    {
        if (practiceData == null)
        {
            return false;
        }

        int masteryLevel = 0;
        int random = 0;

        if ( trainType == TrainType.SOUND )
        {
            masteryLevel = practiceData.cfgData.GetPercent(practiceData.soundTrain);

            if ( masteryLevel < 20 )
            {
                random = 50;
            }
            else if ( masteryLevel >= 20 && masteryLevel < 40 )
            {
                random = 50;
            }
            else if ( masteryLevel >= 40 && masteryLevel < 60 )
            {
                random = 60;
            }
            else if ( masteryLevel >= 60 && masteryLevel < 80 )
            {
                random = 60;
            }
            else if ( masteryLevel >= 80 && masteryLevel < 100 )
            {
                random = 70;
            }
            else if ( masteryLevel == 100 )
            {
                random = 100;
            }
        }
        else if ( trainType == TrainType.GESTURE )
        {
            masteryLevel = practiceData.cfgData.GetPercent(practiceData.gestureTrain);

            if ( masteryLevel < 20 )
            {
                random = 50;
            }
            else if ( masteryLevel >= 20 && masteryLevel < 40 )
            {
                random = 50;
            }
            else if ( masteryLevel >= 40 && masteryLevel < 60 )
            {
                random = 60;
            }
            else if ( masteryLevel >= 60 && masteryLevel < 80 )
            {
                random = 60;
            }
            else if ( masteryLevel >= 80 && masteryLevel < 100 )
            {
                random = 70;
            }
            else if ( masteryLevel == 100 )
            {
                random = 100;
            }
        }
        
        if ( random == 0 )
        {
            return false;
        }
        
        if ( random == 100 )
        {
            return true;
        }
        
        // Random.Range with int bounds excludes 100, so the roll is 0 to 99. With the <= test, a
        // chance of 50 succeeds for 51 of the 100 values.
        int rand = Random.Range( 0, 100 );
        return ( rand <= random );
    }
    
    //训练完之后，这是来响应手语或语音的随机值
    private bool IsResponesSuccess(PracticeData practiceData, TrainType trainType)
    {
        if (practiceData == null)
        {
            return false;
        }

        // Response odds rise in finer steps than the training odds: below 20 gives 20, 20 to 39
        // gives 30, 40 to 59 gives 40, 60 to 79 gives 50, 80 to 99 gives 70, and 100 gives 100.
        int masteryLevel = 0;
        int random = 0;


        if (trainType == TrainType.SOUND)
        {
            masteryLevel = practiceData.cfgData.GetPercent(practiceData.soundTrain);

            if (masteryLevel < 20)
            {
                random = 20;
            }
            else if (masteryLevel >= 20 && masteryLevel < 40)
            {
                random = 30;
            }
            else if (masteryLevel >= 40 && masteryLevel < 60)
            {
                random = 40;
            }
            else if (masteryLevel >= 60 && masteryLevel < 80)
            {
                random = 50;
            }
            else if (masteryLevel >= 80 && masteryLevel < 100)
            {
                random = 70;
            }
            else if (masteryLevel == 100)
            {
                random = 100;
            }
        }
        else if (trainType == TrainType.GESTURE)
        {
            masteryLevel = practiceData.cfgData.GetPercent(practiceData.gestureTrain);

            if (masteryLevel < 20)
            {
                random = 20;
            }
            else if (masteryLevel >= 20 && masteryLevel < 40)
            {
                random = 30;
            }
            else if (masteryLevel >= 40 && masteryLevel < 60)
            {
                random = 40;
            }
            else if (masteryLevel >= 60 && masteryLevel < 80)
            {
                random = 50;
            }
            else if (masteryLevel >= 80 && masteryLevel < 100)
            {
                random = 70;
            }
            else if (masteryLevel == 100)
            {
                random = 100;
            }
        }

        if (random == 0)
        {
            return false;
        }

        // There is no shortcut for 100, but the roll never exceeds 99, so a chance of 100 always
        // succeeds. A chance of 20 succeeds for rolls 0 to 20.
        int rand = Random.Range(0, 100);

        return (rand <= random);
    }



    /// <summary>
    /// A word matches when the practice has a trained sound, the word is at least as long as the
    /// key and at most the key length squared, and it contains the key. For example, a 3-character
    /// key accepts words of 3 to 9 characters that contain it. Null data or an empty word never
    /// matches.
    /// </summary>
    public static bool MatchSoundKey(PracticeData data, string word)
    {
        if (data == null || GameTool.isEmpty(word))
        {
            return false;
        }

        if (data.HasTrainSound && word.Length >= data.soundKey.Length && word.Length <= data.soundKey.Length * data.soundKey.Length)
        {
            return (word.IndexOf(data.soundKey) >= 0);
        }

        return false;
    }

    public void OnSoundResult(SoundResult soundResult)
    {
        if (soundResult == null)
        {
            return;
        }

        // A result is dropped as stale only when both stamps are non-empty and differ. If either
        // stamp is empty, the result is accepted.
        if (!CommonUtils.IsEmpty(PrisaLin.curFlyRequestStamp) && !CommonUtils.IsEmpty(soundResult.requestStamp))
        {
            if (PrisaLin.curFlyRequestStamp != soundResult.requestStamp)
            {
                DebugTool.LogError("PrisaLin.curFlyRequestStamp:" + PrisaLin.curFlyRequestStamp + ", soundResult.requestStamp: " + soundResult.requestStamp);
                return;

            }
        }


        DebugTool.LogError("===============================================OnSoundResult:" + soundResult.ToString());

        // Status "0" carries a word to act on. Status "1" only produces a failure notice during
        // training, and any other status does nothing.
        if ("0" == soundResult.recognizedStatus)
        {
            DebugTool.LogError("识别的文字:" + soundResult.recognizedWord);

            if (i.IsTraining)
            {
                // A sound result during a gesture-mode session is ignored.
                if (!trainingPracticeData.IsTrainSound)
                {
                    return;
                }

                // With a sound key already recorded, the word is trained against that key. Without
                // one, the else branch records a new key instead.
                if (trainingPracticeData.HasTrainSound)
                {
                    if (MatchSoundKey(trainingPracticeData, soundResult.recognizedWord))
                    {
                        // The roll uses curTrainType, and here the finish check runs only after a
                        // successful roll, whereas gesture training checks finish first.
                        if (IsTrainSuccess(trainingPracticeData, trainingPracticeData.curTrainType))
                        {
                            if (TrainUI.IfFinishCurrTrain(petData, trainingPracticeData, TrainType.SOUND))
                            {
                                return;
                            }

                            // Same request shape as gesture training, sent through AddSoundNum
                            // instead.
                            PracticeDto dto = GameTool.GetDto<PracticeDto>();
                            dto.petId = petData.m_PetId;
                            dto.practiceId = trainingPracticeData.cfgData.id;
                            dto.addNum = MAX_RECORD_NUM; ;
                            dto.useCooky = false;
                            dto.uiCallback = TrainUI.i.FreshUI;
                            GetLogic<PracticeLogic>().AddSoundNum(dto);
                        }
                        else
                        {
                            // A matching word that loses the roll shows only the perplexed look,
                            // without the failure notice.
                            ThinkUI.Open(ThinkType.Perplex, PetAICtrl.i.MyPetAI);
                            return;
                        }
                    }
                    else
                    {
                        ThinkUI.Open(ThinkType.QuestionMark, PetAICtrl.i.MyPetAI);
                        NoticeUI.INote(LocalLang.SOUND_TRAIN_FAIL);
                    }
                }
                else
                {
                    // A word already used as the real key of another of this pet's practices is
                    // refused, with a notice naming that practice.
                    PracticeData practiceData2 = petData.GetPracticeDataByRealSoundKey(soundResult.recognizedWord);

                    if ( practiceData2 != null)
                    {
                        NoticeUI.INote( string.Format(LocalLang.SAME_SOUND_KEY, practiceData2.cfgData.name) );
                        return;
                    }
                    else
                    {
                        DebugTool.LogError("=========================加进去前的个数:" + recognizeWords.Count + ", word:" + soundResult.recognizedWord);

                        // Every heard word is appended, so the list keeps growing until the next
                        // OpenTrainUI clears it.
                        recognizeWords.Add(soundResult.recognizedWord);

                        int cloneCont = 0;
                        for (int i = 0; i < recognizeWords.Count; i++)
                        {
                            var item = recognizeWords[i];
                            if (item == soundResult.recognizedWord)
                            {
                                cloneCont++;
                            }
                        }
                        DebugTool.LogError("=========================加进去前的个数:" + recognizeWords.Count + ", cloneCont:" + cloneCont);

                        // A key is recorded only when the same word came twice in a row. [A, A]
                        // records A, while [A, B, A] counts A twice but finds B at Count - 2 and
                        // asks again. A count of 2 means at least two entries, so that index is
                        // valid.
                        if (cloneCont >= 2)
                        {
                            DebugTool.LogError("=========================达到了最大的个数:" + recognizeWords.Count + ", recognizeWords[recognizeWords.Count - 2]:" + recognizeWords[recognizeWords.Count - 2]);
                            if (recognizeWords[recognizeWords.Count - 2] == soundResult.recognizedWord)
                            {
                                PracticeDto dto = GameTool.GetDto<PracticeDto>();
                                dto.petId = petData.m_PetId;
                                dto.practiceId = trainingPracticeData.cfgData.id;
                                dto.soundKey = soundResult.recognizedWord;
                                dto.uiCallback = TrainUI.i.FreshUI;
                                GetLogic<PracticeLogic>().RecordSoundKey(dto);
                                return;
                            }
                        }
                        //提示用户再次输入
                        NoticeUI.INote(LocalLang.FIRST_RECORD_SOUND);
                    }

                }
            }
            else
            {
                //查询所有已知宠物是否能听懂
                List<PetData> petDatas = UserMgr.i.MyUserData.GetAllMyPetVisibleDatas(false);
                // The loop variable shadows the petData field. Each visible pet is checked for its
                // call practice, and the first one whose key matches and whose response roll wins
                // ends the method.
                foreach (var petData in petDatas)
                {


                    PracticeData practiceData2 = petData.GetHuHuanPracticeData("10001"); // 系统训练里的呼唤宠物训练
                    if (practiceData2 != null && practiceData2.HasTrainSound && MatchSoundKey(practiceData2, soundResult.recognizedWord))
                    {
                        if (IsResponesSuccess(practiceData2, TrainType.SOUND))
                        {
                            // The method returns after a winning roll even if no AI is bound to
                            // that pet, so the selected pet's own commands are then not checked.
                            NNPetAI petai = PetAICtrl.i.GetBind(petData.PetKey);
                            if (petai != null)
                            {
                                AudioFactory.i.PlaySound("Audio/Sound/dingning");
                                ThinkUI.Open(ThinkType.Know, petai);
                                // Making it the current pet first lets GoToScreenSome act on it
                                // through CurrPetAI.
                                PetAICtrl.i.CurrPetAI = petai;

                                PetAICtrl.i.GoToScreenSome(PetAICtrl.i.CurrPetAI, true);

                            }

                            return;
                        }
                    }
                }

                // After the loop the name refers to the field again, which is overwritten with the
                // currently selected pet.
                petData = PetAICtrl.i.GetCurrMySelPetData();

                if (petData == null)
                {
                    return;
                }

                // Here the word goes through the pet's fuzzy key lookup rather than MatchSoundKey.
                PracticeData practiceData = petData.GetPracticeDataByFuzzySoundKey(soundResult.recognizedWord);

                if (practiceData != null)
                {
                    if (!practiceData.HasTrainSound)
                    {
                        return;
                    }

                    if (IsResponesSuccess(practiceData, TrainType.SOUND))
                    {
                        AudioFactory.i.PlaySound("Audio/Sound/dingning");
                        ThinkUI.Open(ThinkType.Know, PetAICtrl.i.MyPetAI);
                        PetAICtrl.i.StartTrainAction(practiceData.cfgData.action);
                    }
                }
                
            }
        }
        else if ("1" == soundResult.recognizedStatus)
        {
            if (IsTraining)
            {
                NoticeUI.INote(LocalLang.RECORD_FAIL);
                return;
            }
        }

    }



    public void CallBackEraser(PracticeDto dto, ParamDtoDelegate uiCallback)
    {
        // Attaches the caller's UI callback to the DTO before PracticeLogic.EraserSound receives
        // it.
        dto.uiCallback = uiCallback;
        this.GetLogic<PracticeLogic>().EraserSound(dto);
    }

}
