/*
 * Runs a tap-to-raise minigame for pet breeding. OpenUI stores the InterData and InterXmlData
 * statically before the panel is added, because Awake, Init and the later requests read them. Beat
 * clicks push the wave up and raise the beat rate, while Update lowers the rate every tenth of a
 * second and drops the wave every second. The round ends when the wave falls below its start or
 * reaches the top, and the outcome goes through InterLogic with FreshUI as callback. Bone-bought
 * pills and blessing items from ChooseBlessingArr slots feed the rate and the request.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.UI;

public class PetBirthUI : YxBaseUI {


    public UILabel labelBones;
    public UILabel labelLockedBones;
    public UILabel labelPillTips;
    public UILabel labelBeatTips;
    public UILabel labelBeatRate;
    public UILabel labelPillRate;
    public UILabel labelRuneTips;
    public UILabel labelRisePercent;
    public UILabel labelResult;
    public Transform wave;
    public Transform tips;
    public GameObject btnBeat;
    public GameObject btnReturn;
    public GameObject btnPill;
    public GameObject btnOk;
    public GameObject btnAddBlessing1;
    public GameObject btnAddBlessing2;

    /// <summary>
    /// Bones spent per pill; the amount is checked and deducted locally before the pill request is
    /// sent.
    /// </summary>
    const int PILL_BONE = 5;

    /// <summary>
    /// The wave sits at local y waveRisedY plus waveButtomY, so its full travel is 57 - (-180) =
    /// 237 units.
    /// </summary>
    private int waveButtomY = -180;
    private int waveTopY = 57;
    private float riseStep;
    /// <summary>
    /// Height of the wave above the bottom; it decides success or failure.
    /// </summary>
    private float waveRisedY;

    /// <summary>
    /// initialBeatRate is the rate at the start of a round and addedPillRate the part set by pills.
    /// addedBeatRate sums every SetBeatRate change, and currentBeatRate is the shown value, kept
    /// within 0 to 100.
    /// </summary>
    private int initialBeatRate = 5;
    private float addedPillRate;
    private float addedBeatRate;
    private float currentBeatRate = 5;

    /// <summary>
    /// Frame-time accumulators for the one-second and tenth-second ticks; clickNum counts beat
    /// clicks within the current second.
    /// </summary>
    private float timerSecond = 0;
    private float timerDot1Second = 0;
    private int clickNum = 0;

    private float currentRiseSpeed = -0.1f;
    private float nextRiseSpeed = 0;
    /// <summary>
    /// waveRiseY sums the click points of the current second to cap their effect. waveDragTime and
    /// waveDragTimer time the sideways drift, and flag is its direction, +1 or -1.
    /// </summary>
    private int waveRiseY = 0;
    private int waveDragTime = 0;
    private float waveDragTimer = 0;
    private int flag = 1;

    private bool isStart = false;
    private bool isEnd = false;
    private bool isFirstUsePill = true;

    public ChooseBlessingArr[] chooseBlessingArr;
    private ChooseBlessingArr selectedBlessingArr;

    private int stateAddRate = 0;
    private static InterData interData;
    private static InterXmlData interXMLData;
    private float[] vipAddBeatRate = {0,0,0,0.02f,0.03f,0.04f,0.05f};
    /// <summary>
    /// Percent added to the starting rate, indexed by ExtremeVIP level. It is only looked up for
    /// level 3 and up; for example, level 4 adds 10.
    /// </summary>
    private int[] VIP_ADD_RATE = {0,0,0,5,10,15,30};

    private int interval = 1;
    /// <summary>
    /// Each second the wave drops fallPointPerSecond steps (4 × 2.37 = 9.48 units), and each
    /// counted beat click adds beatRateStep to the rate.
    /// </summary>
    private int fallPointPerSecond = 4;
    private float beatRateStep = 0.1f;

    private static PetBirthUI _i;
    /// <summary>
    /// Set in Awake and cleared in OnClose; ChooseBlessingArr reaches the open panel through it.
    /// </summary>
    public static PetBirthUI i
    {
        get
        {
            return _i;
        }
    }

    void Awake()
    {
        _i = this;
        GameTool.SetActive(tips.gameObject, false);
        AudioFactory.i.PlayMusic("Audio/Music/baby");
    }

    public static void OpenUI(InterData interData, InterXmlData interXMLData)
    {
        // Stored before the panel is added so Awake, Start and Init can already read them.
        PetBirthUI.interData = interData;
        PetBirthUI.interXMLData = interXMLData;
        UIParent.AddUIToLayer<PetBirthUI>(UILayerDef.MiddleLayer, false, null, null);
    }

    void Start () {
        Init();
    }
	
	void Update () {
        // Nothing moves before the first beat click sets isStart. Once CheckWaveY sets isEnd, the
        // round stays frozen until RestartBirth.
        if (isStart && !isEnd)
        {
            // The end check runs before any movement, so the frame that ends the round does no
            // further updates.
            if(CheckWaveY())
            {
                return;
            }

            DragWave();
            timerSecond += Time.deltaTime;
            timerDot1Second += Time.deltaTime;

            // Both timers reset to zero rather than subtracting the interval; with interval 1 the
            // rate decays every 0.1 s and the wave falls every 1 s.
            if (timerDot1Second >= 0.1f*interval)
            {
                timerDot1Second = 0;
                UpdateDot1Second();
            }

            if (timerSecond >= interval)
            {
                timerSecond = 0;
                UpdatePerSecond();
            }
        }
	}

    private void DragWave()
    {
        waveDragTimer += Time.deltaTime;
        // A zero waveDragTime forces a new duration on the first frame. Integer Random.Range gives
        // 2, 3 or 4 seconds before the direction flips again.
        if (waveDragTime == 0 || waveDragTimer >= waveDragTime)
        {
            waveDragTimer = 0;
            waveDragTime = UnityEngine.Random.Range(2, 5);
            flag = -flag;
        }

        wave.Translate(new Vector3(flag * Time.deltaTime * dragWaveSpeed, 0, 0));
        // Reaching 200 units to either side also flips direction, which keeps the drift roughly
        // inside that band.
        if (Mathf.Abs(wave.localPosition.x) >= 200)
        {
            flag = -flag;
        }
    }

    private float dragWaveSpeed = 0.3f;

    private bool CheckWaveY()
    {

        // The round ends when the wave drops below its start or reaches the full 237-unit travel.
        // The interaction time and count are saved before the result is sent.
        if (waveRisedY < 0 || waveRisedY >= waveTopY - waveButtomY)
        {

            isEnd = true;

            interData.xoTime = BaseData.nowServerDateTime;
            interData.xoCnt ++;
            InterMgr.i.Save();

            if (waveRisedY < 0)
            {
                BirthFail();
            }
            else if (waveRisedY >= waveTopY - waveButtomY)
            {
                BirthSuccess();
            }

            return true;
        }

        return false;
    }

    private void UpdateDot1Second()
    {
        // Applies a tenth of the per-second decay on each tick, so over one second the rate falls
        // by GetReducedRate().
        SetBeatRate((-GetReducedRate())/10 );
    }

    private float GetReducedRate()
    {
        // Decay grows with the rate earned above the starting rate, not counting pills; at or
        // below that rate it is 0.1 per second. Example: initial 5, no pills and current 9 give
        // (9-0-5)/2+1 = 3, returned as 0.3 per second.
        float point = 0;
        if (currentBeatRate - addedPillRate <= initialBeatRate)
        {
            point = 1;
        }
        else if (currentBeatRate - addedPillRate > initialBeatRate)
        {
            point = (currentBeatRate - addedPillRate - initialBeatRate) / 2 + 1;
        }

        return point / 10;
    }

    private void UpdatePerSecond()
    {
        // Starts a new second of clicking: the click counters reset and the wave drops 4 steps,
        // for example from 50 to 40.52 units.
        clickNum = 0;
        waveRiseY = 0;
        waveRisedY += riseStep * (-fallPointPerSecond);
        UpdateWaveY();
        SetRisePercent();
    }

    private void Init()
    {
        isFirstUsePill = true;
        // One percent of the travel, (57 - -180) / 100 = 2.37 units, is the unit for every wave
        // move.
        riseStep = (waveTopY - waveButtomY) / 100f;
        Vector3 v =wave.localPosition;
        v.x = 0;
        wave.localPosition = v;
        UpdateWaveY();
        SetRisePercent();

        currentRiseSpeed = -0.1f;
        nextRiseSpeed = 0;
        isStart = false;
        isEnd = false;

        waveDragTime = 0;
        waveDragTimer = 0;

        clickNum = 0;
        timerSecond = 0;
        timerDot1Second = 0;
        waveRisedY = 0;
        waveRiseY = 0;

        stateAddRate = InitStateAddRate();
        // Example: babyRate 20 with stateAddRate 0 at ExtremeVIP 4 gives 20 + 10 = 30 as both the
        // starting and the current rate.
        initialBeatRate = interData.babyRate + stateAddRate;
        if(UserMgr.i.MyUserData.ExtremeVIP >= 3)
        {
            initialBeatRate += VIP_ADD_RATE[UserMgr.i.MyUserData.ExtremeVIP];
        }
        currentBeatRate = initialBeatRate;
        addedPillRate = 0;
        addedBeatRate = 0;


        isFirstUsePill = true;

        FreshLanguage();
        InitText();

        selectedBlessingArr = null;

        chooseBlessingArr[0].ClearItem();
        chooseBlessingArr[1].ClearItem();
        // Both slots are emptied first; the second slot is shown only to VIP users.
        if(UserMgr.i.MyUserData.IsVip)
        {
            chooseBlessingArr[1].gameObject.SetActive(true);
        }
        else
        {
            chooseBlessingArr[1].gameObject.SetActive(false);
        }
        
    }

    private string GetExtremeVIPAddRate()
    {
        // Returns the VIP bonus text for the pill-rate label, or an empty string below level 3.
        if (UserMgr.i.MyUserData.ExtremeVIP >= 3)
        {
            return string.Format(LocalLang.VIP_ADD_RATE, VIP_ADD_RATE[UserMgr.i.MyUserData.ExtremeVIP]);
        }
        return string.Empty;
    }

    private int InitStateAddRate()
    {
        return 0;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] {labelBones,labelLockedBones,labelPillTips,labelBeatTips,labelBeatRate,labelPillRate,labelRuneTips,labelRisePercent,labelResult});
    }

    private void InitText()
    {
        SetBones(UserMgr.i.MyUserData.moneyData.Bone);
        SetLockedBones(UserMgr.i.MyUserData.moneyData.BindBone);
        labelPillTips.text = LocalLang.PetBirth.PILL_TIPS;
        labelBeatTips.text = LocalLang.PetBirth.BEAT_TIPS;
        labelRuneTips.text = LocalLang.PetBirth.USE_BLESSING_TIPS;
        InitBeatRate();
        // InitBeatRate has just set currentBeatRate to initialBeatRate, so the pill part starts at
        // 0.
        addedPillRate = currentBeatRate - initialBeatRate;
        SetPillBeatRate(addedPillRate);
        SetRisePercent();
    }

    private void SetBones(int bone)
    {
        labelBones.text = bone.ToString();
    }

    private void SetLockedBones(int lockedBone)
    {
        labelLockedBones.text = lockedBone.ToString();
    }

    private void SetRisePercent()
    {
        // The percentage is rounded up and capped at 100; for example, 50 units gives 50×100/237 ≈
        // 21.1, shown as 22%.
        float percent = waveRisedY * 100/(waveTopY - waveButtomY);
        percent = (float)System.Math.Ceiling(percent);

        if (percent >= 100)
        {
            percent = 100;
        }

        labelRisePercent.text = percent+"%";
    }

    private void InitBeatRate()
    {
        currentBeatRate = initialBeatRate;
        // Max-rate achievement progress is reported whenever the rate is set at or above 100.
        if(currentBeatRate >= 100f)
        {
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_ADD_BABY_RATE_MAX, 1);
        }
        labelBeatRate.text = string.Format(LocalLang.PetBirth.BEAT_RATE , FormatNumber(currentBeatRate) + "%");
    }

    private void SetBeatRate(float rate)
    {
        addedBeatRate += rate;
        currentBeatRate += rate;
        // Positive changes come from beat clicks and negative ones from decay. The result is
        // clamped to 0–100, and the achievement is reported on every call made at the cap.
        currentBeatRate = Mathf.Clamp(currentBeatRate, 0, 100f);
        if (currentBeatRate >= 100f)
        {
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_ADD_BABY_RATE_MAX, 1);
        }
        labelBeatRate.text = string.Format(LocalLang.PetBirth.BEAT_RATE, FormatNumber(currentBeatRate)+"%");
    }

    private void SetPillBeatRate(float rate)
    {
        addedPillRate = rate;
        // The VIP bonus text is passed as a second format argument to the pill-rate label.
        labelPillRate.text = string.Format(LocalLang.PetBirth.PILL_BEAT_RATE, FormatNumber(rate) + "%", GetExtremeVIPAddRate());
    }

    private string FormatNumber(float rate)
    {
        string res = string.Empty;
        // Shows two decimals by truncation, not rounding: 5 becomes "5.00", 5.1 becomes "5.100"
        // cut to "5.10", and 5.126 becomes "5.12".
        if (rate % 1 == 0)
        {
            res = rate.ToString() + ".00";
        }
        else
        {
            res = rate.ToString() + "00";
            int index = res.IndexOf('.');
            res = res.Substring(0, index + 3);
        }
        return res;
    }

    public void OnBtnClick(GameObject btn)
    {
        if(btn == btnPill)
        {
            if(CanntBirthByTime())
            {
                return;
            }

            // A pill is refused at 100%. Otherwise bones are checked and deducted locally before
            // the request, and FreshUI handles the reply.
            if (currentBeatRate >= 100)
            {
                return;
            }

            if (!UserMgr.i.MyUserData.moneyData.HasEnoughBone(PILL_BONE))
            {
                TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, PILL_BONE));
                return;
            }

            GameTool.SubMyBone(PILL_BONE);

            InterDto dto = GameTool.GetDto<InterDto>();
            dto.petId = interData.petId;
            dto.tPetId = interData.tPetId;
            dto.uiCallback = this.FreshUI;
            GetLogic<InterLogic>().SendAddBayRate(dto);
        }
        else if(btn == btnReturn)
        {
            OnClose(null);
        }
        else if(btn == btnOk)
        {
            RestartBirth();
        }
        else if (btn == btnAddBlessing1)
        {
            // Opens the bag without choosing a slot. A pick then fills the slot last chosen
            // through OnSelectBlessing, or nothing if none was chosen.
            BagUI.OpenUI(BagUITypeDef.FEED, 3);
        }
        else if (btn == btnAddBlessing2)
        {
        }
    }

    private void OnClose(object param)
    {
        // Hides and removes this panel together with any open bag, restores the location music and
        // clears the static instance.
        GameTool.SetActive(base.gameObject, false);
        UIParent.RemoveUI<PetBirthUI>();
        UIParent.RemoveUI<BagUI>();
        GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
        _i = null;
    }

	public override void FreshUI (BaseDto dto)
	{
        // A failed reply for cmd "17" or "14" shows the fail hint and closes on confirm; other
        // failures are dropped without a message.
        if(!dto.IsSuccess)
        {
            if(dto.cmd == "17")
            {
                TipMgr.i.Confirm(LocalLang.XXOO_FAIL_HINT, OnClose);
            }
            else if(dto.cmd == "14")
            {
                TipMgr.i.Confirm(LocalLang.XXOO_FAIL_HINT, OnClose);
            }
            return;
        }

        if (dto is InterDto)
		{
            InterDto heUserDto;
            switch (dto.cmd)
            {
                case "13":
                    heUserDto = dto as InterDto;
                    // The server's baby_rate replaces the local rate. Everything above the
                    // starting rate then counts as pill rate, so later decay and addVal leave it
                    // out.
                    int newBabyRate = heUserDto.GetRecd<int>("baby_rate");
                    SetCurrentBeatRate(newBabyRate);
                    SetPillBeatRate(currentBeatRate - initialBeatRate);
                    SetBones(UserMgr.i.MyUserData.moneyData.Bone);
                    SetLockedBones(UserMgr.i.MyUserData.moneyData.BindBone);
                    break;
                case "14":
                    // A positive retType means the fail hint. Otherwise the success hint names
                    // petData's nickname when its gender is "2", and tPetData's nickname
                    // otherwise.
                    if (dto.retType > 0)
                    {
                        TipMgr.i.Confirm(LocalLang.XXOO_FAIL_HINT, OnClose);
                    }
                    else
                    {
                        TipMgr.i.Confirm(string.Format(LocalLang.XXOO_SUCC_HINT, interData.petData.m_Gender == "2" ? interData.petData.m_NickName : interData.tPetData.m_NickName), OnClose);
                    }
                    break;
                case "17":
                    TipMgr.i.Confirm(LocalLang.XXOO_FAIL_HINT, OnClose);
                    break;
            }
        }
    }

    private void SetCurrentBeatRate(int babyRate)
    {
        // Sets the rate absolutely, unlike the relative SetBeatRate; it caps at 100 and reports
        // the achievement when capped.
        currentBeatRate = babyRate;
        if(currentBeatRate >= 100)
        {
            currentBeatRate = 100;
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_ADD_BABY_RATE_MAX, 1);
        }
        labelBeatRate.text = string.Format(LocalLang.PetBirth.BEAT_RATE, FormatNumber(currentBeatRate) + "%");
    }

    private void ClickBtnBeat()
    {
        if (CanntBirthByTime())
        {
            return;
        }

        if (isEnd)
        {
            return;
        }


        // The very first click starts the round with 14 steps (33.18 units) but does not add to
        // waveRiseY. Later clicks within a second give 4, 3, 2 and then 1 step.
        clickNum++;
        int point = 0;
        float addRate = 0;

        if(!isStart)
        {
            isStart = true;
            point = 14;
            addRate = beatRateStep;
        }
        else
        {
            if (clickNum == 1)
            {
                point = 4;
                addRate = beatRateStep;
            }
            else if (clickNum == 2)
            {
                point = 3;
                addRate = beatRateStep;
            }
            else if (clickNum == 3)
            {
                point = 2;
                addRate = beatRateStep;
            }
            else if (clickNum >= 4 && clickNum <= 12)
            {
                point = 1;
                addRate = beatRateStep;
            }
            else if (clickNum >= 13)
            {
                point = 1;
            }

            waveRiseY += point;
            // Once the second's total reaches 10, a click adds no height. In a normal second only
            // three clicks count, 4+3+2 = 9 steps, and a fourth makes 10 and is zeroed. Against
            // the 4-step fall, the best net gain is 5 steps, or 11.85 units, per second.
            if (waveRiseY >= 10)
            {
                point = 0;
            }
        }
        
        waveRisedY += riseStep * point;
        UpdateWaveY();
        SetRisePercent();
        
        // The rate still rises by 0.1 for each of the first 12 clicks in a second, even when
        // height is capped; from the 13th click on it does not.
        SetBeatRate(addRate);
    }

    private bool CanntBirthByTime()
    {
        System.TimeSpan span = BaseData.nowServerDateTime.Subtract(interData.xoTime);
        if (span.TotalMinutes < 45)
        {
            return false;
        }

        return false;
    }

    private void UpdateWaveY()
    {
        Vector3 v = wave.localPosition;
        // Maps height above the bottom to local y: 0 puts the wave at -180 and 237 puts it at 57.
        v.y = waveRisedY+waveButtomY;
        wave.localPosition = v;
    }

    private void BirthFail()
    {
        // Without enough power the result is not sent and the round stays ended; otherwise power
        // is deducted locally first.
        if(UserMgr.i.MyUserData.Power < interXMLData.power)
        {
            TipMgr.i.Alert(string.Format(LocalLang.HINT_POWER_LACK, interXMLData.power));
            return;
        }
        UserMgr.i.MyUserData.Power -= interXMLData.power;
        InterDto interDto = GameTool.GetDto<InterDto>();
        interDto.cmd = "17";
        interDto.petId = interData.petId;
        interDto.tPetId = interData.tPetId;
        // Slot item ids and indexes are joined with underscores in slot order, so ids a and b give
        // "a_b".
        for(int i=0;i<chooseBlessingArr.Length;i++)
        {
            BagItem item = chooseBlessingArr[i].GetBlessingItem();
            if(item != null)
            {
                if(i == 0)
                {
                    interDto.itemId += item.sId;
                    interDto.itemIdx += item.idx;
                }
                else
                {
                    interDto.itemId += "_"+item.sId;
                    interDto.itemIdx += "_" + item.idx;
                }
            }
        }

        interDto.uiCallback = this.FreshUI;
        // xoTime is stamped again just before the request, after CheckWaveY has already set and
        // saved it.
        interData.xoTime = BaseData.nowServerDateTime;
        GetLogic<InterLogic>().SendXXOOResult(interDto);
    }

    private void BirthSuccess()
    {
        if (UserMgr.i.MyUserData.Power < interXMLData.power)
        {
            TipMgr.i.Alert(string.Format(LocalLang.HINT_POWER_LACK, interXMLData.power));
            return;
        }
        UserMgr.i.MyUserData.Power -= interXMLData.power;

        //Debug
        DebugTool.Log("---------------------------BirthSuccess------------------------------------------");
        DebugTool.Log("--------------------addVal: "+(currentBeatRate - initialBeatRate));

        InterDto addRateDto = GameTool.GetDto<InterDto>();
        addRateDto.cmd = "14";
        addRateDto.petId = interData.petId;
        addRateDto.tPetId = interData.tPetId;
        // Sends only the click-earned part, truncated to int: initial 30, pill 5 and current 37.8
        // give 2.
        addRateDto.addVal = (int)(currentBeatRate - initialBeatRate- addedPillRate);
        for (int i = 0; i < chooseBlessingArr.Length; i++)
        {
            BagItem item = chooseBlessingArr[i].GetBlessingItem();
            if (item != null)
            {
                if (i == 0)
                {
                    addRateDto.itemId += item.sId;
                    addRateDto.itemIdx += item.idx;
                }
                else
                {
                    addRateDto.itemId += "_" + item.sId;
                    addRateDto.itemIdx += "_" + item.idx;
                }
            }
        }
        addRateDto.uiCallback = this.FreshUI;
        interData.xoTime = BaseData.nowServerDateTime;
        GetLogic<InterLogic>().SendXXOOResult(addRateDto);
    }

    private void RestartBirth()
    {
        Init();
        // Init resets timers, rates, wave position and slots, and the tips object is hidden again.
        tips.gameObject.SetActive(false);
    }

    public void OnSelectBlessing(ChooseBlessingArr arr)
    {
        // Remembers which slot to fill, then opens the bag and moves it onto the MiddleLayer
        // layer.
        selectedBlessingArr = arr;
        BagUI.OpenUI(BagUITypeDef.FEED, 3);
        LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "MiddleLayer");
    }

    public void OnSelectBlessing(BagItem bgItem)
    {
        if(selectedBlessingArr == null)
        {
            return;
        }
        bool isSame = false;
        for (int i = 0; i < chooseBlessingArr.Length; i++)
        {
            // An item counts as in use when any slot, including the one being replaced, holds the
            // same sId and idx. It is refused only if fewer than 2 are held.
            if (chooseBlessingArr[i].GetBlessingItem()!=null && chooseBlessingArr[i].GetBlessingItem().sId == bgItem.sId && chooseBlessingArr[i].GetBlessingItem().idx == bgItem.idx)
            {
                isSame = true;
                break;
            }
        }
        if(isSame && bgItem.num < 2)
        {
            TipMgr.i.Alert(LocalLang.ITEM_IS_BE_USING);
            return;
        }

        selectedBlessingArr.SetItem(bgItem);
        string oneRune = string.Empty;
        string twoRune = string.Empty;
        BagItem senceBgItem = chooseBlessingArr[0].GetBlessingItem();
        BagItem familyBgItem = chooseBlessingArr[1].GetBlessingItem();
        if (senceBgItem != null)
        {
            // Each slot's tip is its description up to the first full-width comma. With one slot
            // filled the label shows that text, and the second slot's text wins when both are
            // filled.
            oneRune = senceBgItem.std.des.Split('，')[0];
            labelRuneTips.text = oneRune;
        }
        if (familyBgItem != null)
        {
            twoRune = familyBgItem.std.des.Split('，')[0];
            labelRuneTips.text = twoRune;
        }
        if (senceBgItem != null && familyBgItem != null)
        {
            int totalPro = 0;
            // For two blessings of the same type, the digits in both texts are pulled out and
            // summed. Digits are joined wherever they appear, so "a 5%" and "a 3%" show "a 8%".
            if(ItemConstants.GetBlessingTypeById(senceBgItem.sId) == ItemConstants.GetBlessingTypeById(familyBgItem.sId))
            {
                string oneStr = string.Empty;
                string twoStr = string.Empty;
                for (int i = 0; i < oneRune.Length; i++)
                {
                    if (CommonUtils.IsNum(oneRune[i]))
                    {
                        oneStr += oneRune[i];
                    }
                }
                // Digits of oneRune are collected before it is cut at its first digit; with the
                // two loops swapped, they would be lost.
                for (int i = 0; i < oneRune.Length; i++)
                {
                    if (CommonUtils.IsNum(oneRune[i]))
                    {
                        oneRune = oneRune.Substring(0, i);
                        break;
                    }
                }
                for (int i = 0; i < twoRune.Length; i++)
                {
                    if (CommonUtils.IsNum(twoRune[i]))
                    {
                        twoStr += twoRune[i];
                    }
                }
                totalPro = CommonUtils.ParseInt(oneStr) + CommonUtils.ParseInt(twoStr);
                labelRuneTips.text = oneRune + totalPro + "%";
            }
            else
            {
                // Blessings of different types show both texts joined by a full-width comma.
                labelRuneTips.text = oneRune + "，" + twoRune;
            }   
        }
        // The bag closes after every accepted pick.
        UIParent.RemoveUI<BagUI>();
    }
    
}
