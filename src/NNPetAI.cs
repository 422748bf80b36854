/*
 * Drives one pet's behaviour. It keeps the pet's current AI, state, behavior, action and anim in
 * an NPetAIParam, shows additive face animations, and walks the pet along paths to targets. Awake
 * caches sibling components and builds the first param, and Start launches a delayed sick check
 * plus a self-restarting wing animation chain. Update handles shadow, spin and sleep effects every
 * frame, and at most every 0.2 seconds runs Update02seconds for look-at and state corrections.
 * DoRandomBehav is the periodic decision point: after location, state and timer gates, it asks the
 * current BaseAI for a behaviour type and dispatches to moves, screen visits, pet-to-pet follows
 * or furniture and pot interactions. Movement runs SetTarget, then DoMove, then StartPath, then
 * CallOnStop, which hands control to the caller's callback or to the next queued action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class NNPetAI : MonoBehaviour {

    public string _showAnimName = string.Empty;

    /// <summary>
    /// Minimum seconds between two Update02seconds runs; Update compares Time.time with fTagTime
    /// against it.
    /// </summary>
    private const float F_INTER = 0.2f;

    private const int BASE_SPEED = 80;
    /// <summary>
    /// Besides its name, this value is the upper bound of the random rolls in CheckState and
    /// ReachScreen, so changing it also shifts those odds.
    /// </summary>
    private const int BASE_SPEED_PARK = 100;

    public AnimationClip clip;

    public static int allPetsId = 0;
    public int _idx;
    public string gotoScreenPreAction;

    /// <summary>
    /// Writes wrap into the range of visible pets, e.g. with 3 visible pets setting 5 stores 2.
    /// </summary>
    public int idx {
        get { return _idx; }
        set {
            _idx = value;
            _idx = _idx % PetDataMgr.i.GetAllVisibleCnt();
        }
    }

    /// <summary>
    /// Reduces idx a second time by the controller's pet list size, e.g. idx 4 with 3 pets in
    /// mPetList gives 1.
    /// </summary>
    public int petsModIdx {
        get { return idx % PetAICtrl.i.mPetList.Count; }
    }

    public NAICallbackDelegateParam nowCallBackParam;
    public NAICallbackDelegateParam preCallBackParam;

    /// <summary>
    /// Live selection that almost every method reads; Awake assigns it before anything else runs,
    /// and code such as CheckState and Update02seconds reads its members without a null check on
    /// the field itself.
    /// </summary>
    NPetAIParam _curPetAIParam;
    public NPetAIParam prePetAIParam;

    public NPetAIParam curPetAIParam {
        get { return _curPetAIParam; }
        set {
            DebugTool.Log("[NNPetAI.curPetAIParam] set val : " + value);
            _curPetAIParam = value;
        }
    }

    public ThinkUI thinkUI;

    public PetAIPath m_petAIPath;

    public BasePetScript basePetScript;

    public PetModelCtrl petModeCtrl;

    /// <summary>
    /// Used by Update02seconds to turn the pet's head toward the camera or a command target, and to
    /// reset the look afterwards.
    /// </summary>
    private CursorHit mCursorHit;

    public CursorHit MCursorHit {
        get { return mCursorHit; }
    }

    private BaseAI _mCurAI;

    public BaseAI mCurAI {
        get { return _mCurAI; }
        set {
            _mCurAI = value;
        }
    }

    /// <summary>
    /// Anchor that carried items hang from; PopZZZ measures the sleep effect's drift against its
    /// position.
    /// </summary>
    public Transform tfTakeParent {
        get { return petModeCtrl.mTfTake; }
    }

    public Transform mMoveTargetTf;

    /// <summary>
    /// Null until a BasePetScript sits on the same object; DoAI, CheckState and DoRandomBehav
    /// return early on null.
    /// </summary>
    public PetData mPetData {
        get {
            if (basePetScript == null) {
                return null;
            }

            return basePetScript.mPetData;
        }
    }

    private string petKey;

    /// <summary>
    /// Falls back to the GameObject name when the field is empty and caches it, so a later rename
    /// of the object is not seen here.
    /// </summary>
    public string PetKey {
        get {
            if (CommonUtils.IsEmpty(petKey)) {
                petKey = transform.name;
            }

            return petKey;
        }
    }

    private bool _isMoving;

    /// <summary>
    /// DoMove sets it after starting a path; CallOnStop and ForceStopCallback clear it. Many gates
    /// (GotoScreen, DoRandomBehav, CanJump, the retarget coroutines) read it, and every change is
    /// logged as a warning.
    /// </summary>
    public bool isMoving {
        get { return _isMoving; }
        set {
            DebugTool.LogWarning("[NNPetAI.isMoving] set moving : " + value);
            _isMoving = value;
        }
    }

    public bool isTouch {
        get { return curPetAIParam != null && curPetAIParam.curPlayBehavior != null && curPetAIParam.curPlayBehavior.name == "touch"; }
    }

    public bool mIsMyPet;

    /// <summary>
    /// Uses the controller's global AI key when this pet has no AI of its own yet, so before SetAI
    /// it reports whatever PetAICtrl is running.
    /// </summary>
    public string mCurAIKey {
        get {
            if (curPetAIParam == null || curPetAIParam.curPlayAI == null) {
                return PetAICtrl.i.mCurrAIKey;
            }

            return curPetAIParam.curPlayAI.name;
        }
    }

    private bool mIsPlayInPark;

    public bool IsPlayInPark {
        get { return mIsPlayInPark; }
        set { mIsPlayInPark = value; }
    }

    private bool isCalling;

    public bool mIsCalling {
        get { return isCalling; }
        set {
            isCalling = value;
        }
    }

    public bool mIsInYouYou;

    private bool _isPlayHumerAction;

    /// <summary>
    /// Writing this also stamps freshAITime, which restarts both the ten-second humer_opt timeout
    /// in Update02seconds and the wait window in DoRandomBehav.
    /// </summary>
    public bool isPlayHumerAction {
        get { return _isPlayHumerAction; }
        set {
            _isPlayHumerAction = value;
            freshAITime = UnityEngine.Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// 是否在后花园进行涂鸦
    /// </summary>
    private bool mIsPlayInYard;

    /// <summary>
    /// Paint item the pet is playing on in the yard; StopPlayInYard resets its trapeze and drops
    /// the reference.
    /// </summary>
    private PaintItemSrc tarPaint;

    public bool IsPlayInYard {
        get { return mIsPlayInYard; }
        set { mIsPlayInYard = value; }
    }

    /// <summary>
    /// 开始玩后花园
    /// </summary>
    public void StartPlayInYard(PaintItemSrc src) {
        IsPlayInYard = true;
        tarPaint = src;
    }

    /// <summary>
    /// 停止玩后花园
    /// </summary>
    public void StopPlayInYard() {
        IsPlayInYard = false;
        // The pet is put back under the controller's transform whatever it was parented to while
        // playing.
        transform.parent = PetAICtrl.i.transform;

        // Dropping the reference after the reset makes a second StopPlayInYard call leave the item
        // alone.
        if (tarPaint != null) {
            tarPaint.PlayTrapezeReset();
            tarPaint = null;
        }
    }

    private float preFreshFaceTime;
    /// <summary>
    /// Time.time of the last Update02seconds run, used with F_INTER to throttle it.
    /// </summary>
    private float fTagTime;
    private float time;
    /// <summary>
    /// Maps an animation layer to the face anim now shown on it; nowFaceList holds the same anim
    /// names in insertion order so FreshFace can re-enable all of them. ChangeFace and RemoveFace
    /// keep both in step.
    /// </summary>
    private Dictionary<int, string> nowFace = new Dictionary<int, string>();
    private List<string> nowFaceList = new List<string>();
    /// <summary>
    /// Sleep effect instance; PopZZZ loads it when missing, HideZZZ destroys it.
    /// </summary>
    private Transform tfZZZ;
    public FoodPot foodPot;
    public WaterPot waterPot;
    /// <summary>
    /// Set by CallOnStopAtIA once the pet has arrived for an interaction.
    /// </summary>
    public bool mReachIAPos;
    /// <summary>
    /// Cleared at the start of each DoRandomBehav pass; the follow pickers set it so that only one
    /// of them runs per pass.
    /// </summary>
    private bool isFollowed;

    /// <summary>
    /// Behaviour names IAwithDoor picks from by a random index and hands to the ia_with_no_paint
    /// command as its target; windowActs and bathActs serve IAwithWindow and IAwithBathTub the same
    /// way.
    /// </summary>
    private static List<string> doorActs = new List<string>() {
        "zl_bark", "zl_houtuibadi", "zl_paokeng", "zl_blsfrl",
        "dz_waitou_l", "dz_waitou_r", "dz_htnbz_l", "dz_htnbz_r"
    };

    private static List<string> windowActs = new List<string>() {
        "zl_bark", "zl_papingmu", "zl_houtuibadi", "zl_paokeng", "zl_blsfrl",
        "dz_waitou_l", "dz_waitou_r", "dz_htnbz_l", "dz_htnbz_r"
    };

    private static List<string> bathActs = new List<string>() {
        "zl_bark", "dz_bark", "zl_papingmu", "zl_tianziji", "zl_houtuibadi", "zl_paokeng",
        "dz_waitou_l", "dz_waitou_r", "dz_htnbz_l", "dz_htnbz_r"
    };

    /// <summary>
    /// When set, Update stops after placing the shadow, DoMove ignores sickness, and DoRandomBehav
    /// returns false at once.
    /// </summary>
    public bool GiftDog;
    /// <summary>
    /// Callback and argument kept for CallBackInter, which calls it once and then clears it on both
    /// interacting pets.
    /// </summary>
    public NAICallbackDelegate callBack;
    public object param;
    public NNPetAI interNNAIMy;
    public NNPetAI interNNAIOther;
    public ParkFacilityController parkFacilityController;

    /// <summary>
    /// GenNPetAIParam runs while curPetAIParam is still null, so the first param holds only this
    /// AI; InitFaceLayer needs the Animation component already in place.
    /// </summary>
    private void Awake() {
        m_petAIPath = GetComponent<PetAIPath>();
        basePetScript = GetComponent<BasePetScript>();
        petModeCtrl = GetComponent<PetModelCtrl>();
        mCursorHit = GetComponent<CursorHit>();
        curPetAIParam = GenNPetAIParam();
        InitFaceLayer();
    }

    /// <summary>
    /// Both loops run as coroutines of this component, so they stop when the GameObject is disabled
    /// or destroyed.
    /// </summary>
    private void Start() {
        StartCoroutine(DoAI());
        StartCoroutine(PlayFly());
    }

    /// <summary>
    /// Prepares every blend action's animation state once, so ChangeFace and FreshFace later only
    /// switch weight and enabled.
    /// </summary>
    private void InitFaceLayer() {
        for (int i = 0; i < NAIActionMgr.i.blendActionList.Count; i++) {
            NAIActionProp prop = NAIActionMgr.i.blendActionList[i];
            SetAnimLayer(prop);
        }
    }

    /// <summary>
    /// Turns the first anim of a blend action into a hidden additive layer: ClampForever holds the
    /// last frame, weight 0 keeps it invisible until a face is shown, and mixing transforms
    /// restrict it to the listed bones. Actions without a position list are skipped, as are empty
    /// bone names and bones not found under this object.
    /// </summary>
    private void SetAnimLayer(NAIActionProp actionProp) {
        if (actionProp.postion == null) {
            return;
        }
        
        NAIAnimProp animProp = NAIAnimMgr.i.GetAnimProp(actionProp.anims[0].name);
        AnimationState animState = animation[animProp.anim];
        if (animState == null) {
            return;
        }

        animState.blendMode = AnimationBlendMode.Additive;
        animState.layer = (int) animProp.layer;
        animState.wrapMode = WrapMode.ClampForever;
        animState.weight = 0;
        animState.enabled = true;

        for (int i = 0; i < actionProp.postion.Length; i++) {
            if (CommonUtils.IsEmpty(actionProp.postion[i])) {
                continue;
            }
            
            Transform targetTf = transform.Find(actionProp.postion[i]);
            if (targetTf != null) {
                animState.AddMixingTransform(targetTf, true);
            }
        }
    }

    /// <summary>
    /// Shows one face per layer. A sick pet always gets f_sick with flag forced true. With flag
    /// false the face on that layer is removed and nothing new is shown; an empty face clears layer
    /// 10, the default. Example: f_happy requested while its layer holds f_sad: f_sad is disabled
    /// and dropped from both collections, then f_happy is recorded and FreshFace gives it weight 1.
    /// </summary>
    public void ChangeFace(string face, bool flag = true) {
        if (mPetData.m_IsSick) {
            face = "f_sick";
            flag = true;
        }

        int layer = 10;
        NAIAnimProp prop = null;
        string faceAnim = null;
        if (!CommonUtils.IsEmpty(face)) {
            prop = NAIAnimMgr.i.GetAnimProp(face);
            layer = (int) prop.layer;

            faceAnim = prop.anim;
            // Asking again for the face already on that layer does nothing, so repeated calls
            // don't restart or flicker it.
            if (flag && nowFace.ContainsKey(layer) && faceAnim == nowFace[layer]) {
                return;
            }
        }

        if (nowFace.ContainsKey(layer) && !CommonUtils.IsEmpty(nowFace[layer])) {
            AnimationState nowState = animation[nowFace[layer]];
            if (nowState != null) {
                nowState.weight = 0;
                nowState.enabled = false;
            }

            string preAnimName = nowFace[layer];
            if (nowFaceList.Contains(preAnimName)) {
                nowFaceList.Remove(preAnimName);
            }

            nowFace.Remove(layer);
        }

        // Reached with nothing to show when the face was empty or flag was false; the old face has
        // already been cleared above.
        if (CommonUtils.IsEmpty(faceAnim) || !flag) {
            return;
        }

        nowFace[layer] = faceAnim;
        nowFaceList.Add(faceAnim);

        FreshFace();
    }

    /// <summary>
    /// Looks up the face's layer the same way as ChangeFace and clears that layer, returning early
    /// when the layer does not hold this very anim, so another face there stays.
    /// </summary>
    public void RemoveFace(string face) {
        if (CommonUtils.IsEmpty(face)) {
            return;
        }

        int layer = 10;
        NAIAnimProp prop = null;
        string faceAnim = null;
        if (!CommonUtils.IsEmpty(face)) {
            prop = NAIAnimMgr.i.GetAnimProp(face);
            layer = (int) prop.layer;

            faceAnim = prop.anim;
            if (!nowFace.ContainsKey(layer) || faceAnim != nowFace[layer]) {
                return;
            }
        }

        // Only the matching layer is touched, and unlike ChangeFace nothing is shown in its place,
        // so faces on other layers keep playing.
        if (nowFace.ContainsKey(layer) && !CommonUtils.IsEmpty(nowFace[layer])) {
            AnimationState nowState = animation[nowFace[layer]];
            if (nowState != null) {
                nowState.weight = 0;
                nowState.enabled = false;
            }

            string preAnimName = nowFace[layer];
            if (nowFaceList.Contains(preAnimName)) {
                nowFaceList.Remove(preAnimName);
            }

            nowFace.Remove(layer);
        }
    }

    /// <summary>
    /// Re-applies weight 1 and enabled to every recorded face, not only the newest, so all layers
    /// that should show a face do.
    /// </summary>
    private void FreshFace() {
        for (int i = 0; i < nowFaceList.Count; i++) {
            string faceAnim = nowFaceList[i];
            if (CommonUtils.IsEmpty(faceAnim)) {
                continue;
            }

            AnimationState state = animation[faceAnim];
            if (state != null) {
                state.weight = 1;
                state.enabled = true;
            }
        }
    }

    /// <summary>
    /// True while the pick_up behaviour runs; Update spins the pet during that behaviour's loop
    /// action.
    /// </summary>
    bool isLingqi {
        get {
            return curPetAIParam != null && curPetAIParam.curPlayBehavior != null && curPetAIParam.curPlayBehavior.name == "pick_up";
        }
    }

    private void Update() {
        if (petModeCtrl == null) {
            return;
        }

        // Counter-rotates the shadow so its world rotation stays fixed, e.g. pet yaw 90 gives a
        // shadow local yaw of 270, and the two add up to 360.
        if (petModeCtrl.mTfShadow != null) {
            petModeCtrl.mTfShadow.localEulerAngles = new Vector3(0, 360 - transform.localEulerAngles.y, 0);
        }

        if (GiftDog) {
            return;
        }

        // Spins the pet by vRotate, i.e. 100 degrees per second about Y, while the pick-up loop
        // action plays.
        if (isLingqi && curPetAIParam.curPlayAction.name == "zl_linqi_loop") {
            transform.Rotate(vRotate * Time.deltaTime);
        }

        // These two run every frame; everything below is throttled to F_INTER.
        CheckRotate();
        CheckSleep();

        // fTagTime is only stamped after the guide check, so while a user guide runs the rest
        // stays skipped without delaying the next tick.
        if (Time.time - fTagTime < F_INTER) {
            return;
        }

        if (UserGuideMgr.i.IsGuideGoing) {
            return;
        }

        fTagTime = Time.time;

        if (GiftDog) {
            return;
        }

        if (!animation.isPlaying) {
        }

        // Runs at most once per 0.2 seconds, and only outside guides and for non-gift pets.
        Update02seconds();
    }

    /// <summary>
    /// During the sleep behaviour's px_sleep action, plays the sleep sound at most every 10 seconds
    /// and keeps the rising Z effect going; outside the sleep behaviour the effect is removed.
    /// prePlaySound is shared with the sick bark in DoRandomBehav.
    /// </summary>
    private void CheckSleep() {
        if (curPetAIParam != null && curPetAIParam.curPlayBehavior != null && curPetAIParam.curPlayBehavior.name == "sleep") {
            if (curPetAIParam.curPlayAction.name == "px_sleep") {
                if (Time.time - prePlaySound > 10) {
                    prePlaySound = Time.time;
                    AudioFactory.i.StartPlay("Audio/Sound/sleep", petModeCtrl.mPetAudio);
                }

                PopZZZ();
            }
        } else {
            HideZZZ();
        }
    }

    /// <summary>
    /// Degrees per second applied by Update during the pick-up loop.
    /// </summary>
    private Vector3 vRotate = new Vector3(0f, 100f, 0f);

    /// <summary>
    /// In home rooms and the park, turns the pet toward the camera while the stand2sit anim plays,
    /// so it sits down facing the viewer.
    /// </summary>
    void CheckRotate() {
        if (GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom ||
            GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 ||
            GlobalParameters.CurLocation == Location.Yard || GlobalParameters.CurLocation == Location.Park) {
            if (curPetAIParam != null && curPetAIParam.curPlayAnim != null && curPetAIParam.curPlayAnim.name == "stand2sit") {
                GameTool.RotateTowards(transform, GlobalParameters.Instance.ActCamera.transform);
            }
        }
    }

    /// <summary>
    /// Real time of the last AI refresh. DoRandomBehav measures its wait window from it,
    /// Update02seconds its humer_opt timeout, and preAITime exposes it.
    /// </summary>
    private System.Single freshAITime = Time.realtimeSinceStartup;
    /// <summary>
    /// Time.time of the last sleep or sick sound; both throttles share it.
    /// </summary>
    private System.Single prePlaySound = Time.time;
    private float prePlayFlyTime = -99;
    /// <summary>
    /// Seconds PlayFly waits before its next pass: 10 for the first pass, then 10 to 30, or 120
    /// when no wing item is worn.
    /// </summary>
    private float randPlayFlyTime = 10;
    private System.String backFlyAnim = string.Empty;

    /// <summary>
    /// Each pass waits, rolls the next delay, and when dress slot 8 holds back_fly or back_flyBig
    /// rolls 0 to 99: below 25 removes the current wing mix, 25 to 49 plays back_fly_slow, 50 to 74
    /// back_fly_quick, the rest back_fly. Example: a roll of 60 gives back_fly_quick. The chain
    /// continues by starting a new coroutine, so each Start gives exactly one chain.
    /// </summary>
    IEnumerator PlayFly() {
        yield return new WaitForSeconds(randPlayFlyTime);

        prePlayFlyTime = Time.realtimeSinceStartup;
        randPlayFlyTime = CommonUtils.GetRandom(10f, 30f);

        Dictionary<int, ModelItem> dressDict = PetDressMgr.i.GetPetDressInfo(gameObject);
        if (dressDict != null && dressDict.ContainsKey(8)) {
            ModelItem item = dressDict[8];
            if ("back_fly" == item.modelPart || "back_flyBig" == item.modelPart) {
                int val = CommonUtils.GetRandomInt(0, 100);
                if (val < 25) {
                    if (!CommonUtils.IsEmpty(backFlyAnim)) {
                        NAIAnimationPlayer.RemoveMix(this, backFlyAnim);
                        backFlyAnim = string.Empty;
                    }
                } else if (val < 50) {
                    NAIAnimationPlayer.PlayMix(this, "back_fly_slow", 10000000, 0.3f);
                    backFlyAnim = "back_fly_slow";
                } else if (val < 75) {
                    NAIAnimationPlayer.PlayMix(this, "back_fly_quick", 10000000, 0.3f);
                    backFlyAnim = "back_fly_quick";
                } else {
                    NAIAnimationPlayer.PlayMix(this, "back_fly", 10000000, 0.3f);
                    backFlyAnim = "back_fly";
                }
            } else {
                randPlayFlyTime = 120;
            }
        } else {
            randPlayFlyTime = 120;
        }
        
        // Starting a fresh coroutine instead of looping keeps the wait length rereading
        // randPlayFlyTime each pass.
        StartCoroutine(PlayFly());
    }

    /// <summary>
    /// Starts at -999 so the first CheckState runs at once; ResetChkStateTime restores that.
    /// </summary>
    private System.Single preChkStateTime = -999;
    public System.String lastFaceAnim = string.Empty;

    public void ResetChkStateTime() {
        preChkStateTime = -999;
    }

    /// <summary>
    /// Runs at most once per 180 real seconds. It removes the previous mood face, then picks one
    /// from the emotion stage: Happy and unlisted stages get f_happy, Dispirited gets f_sad.
    /// Afterwards, in the ai state when not being called or moving, a roll below 20 plays the
    /// zl_changhao action.
    /// </summary>
    public void CheckState() {
        if (mPetData == null) {
            return;
        }

        if (Time.realtimeSinceStartup - preChkStateTime < 180) {
            return;
        }

        preChkStateTime = Time.realtimeSinceStartup;

        int stage = mPetData.m_emotion.GetStage();

        // lastFaceAnim is emptied here, before the switch, so the RemoveFace calls for Normal and
        // Unhappy below get an empty name and return at once, leaving those stages with no mood
        // face.
        if (!CommonUtils.IsEmpty(lastFaceAnim)) {
            NAIAnimationPlayer.RemoveMix(this, lastFaceAnim);
            lastFaceAnim = string.Empty;
        }

        PetSpriteState state = (PetSpriteState) stage;
        switch (state) {
            case PetSpriteState.Happy:
                {
                    lastFaceAnim = "f_happy";
                    NAIAnimationPlayer.PlayMix(this, lastFaceAnim, 120, 0.3f);
                    break;
                }
            case PetSpriteState.Normal: {
                    RemoveFace(lastFaceAnim);
                    break;
                }
            case PetSpriteState.Unhappy: {
                    RemoveFace(lastFaceAnim);
                    break;
                }
            case PetSpriteState.Dispirited: {
                    lastFaceAnim = "f_sad";
                    NAIAnimationPlayer.PlayMix(this, lastFaceAnim, 120, 0.3f);
                    break;
                }
            default: {
                    lastFaceAnim = "f_happy";
                    NAIAnimationPlayer.PlayMix(this, lastFaceAnim, 120, 0.3f);
                    break;
                }
        }

        if (curPetAIParam.curPlayState.name == "ai" && !isCalling && !isMoving) {
            int val = CommonUtils.GetRandomInt(BASE_SPEED_PARK);
            if (val < 20) {
                NAIUtils.PlayAction(this, "zl_changhao");
            }
        }
    }

    /// <summary>
    /// Called each frame outside the sleep behaviour; without an effect it returns at once.
    /// </summary>
    private void HideZZZ() {
        if (tfZZZ == null) {
            return;
        }

        GameTool.Destroy(tfZZZ);
    }

    /// <summary>
    /// Called every frame while sleeping. The prefab is loaded once, kept upright under itemTier,
    /// and nudged up 0.05 per frame; once it is more than 10 units from the take anchor (squared
    /// distance 100) it snaps back there. Example: about 200 frames of 0.05 add up to 10 units,
    /// then the Z restarts at the anchor.
    /// </summary>
    private void PopZZZ() {
        if (tfTakeParent == null) {
            return;
        }

        if (tfZZZ == null) {
            tfZZZ = UnityTools.GetResources<GameObject>("Prefab/zzz", true).transform;
        }

        tfZZZ.transform.eulerAngles = Vector3.zero;
        
        tfZZZ.transform.parent = GlobalParameters.Instance.itemTier;  
        GameTool.SetActive(true, tfZZZ);
        
        tfZZZ.position = tfZZZ.position + new Vector3(0, 0.05f, 0);

        if ((tfZZZ.position - tfTakeParent.position).sqrMagnitude > 100) {
            tfZZZ.position = tfTakeParent.position;
        }
    }

    /// <summary>
    /// Checks in order and returns after the first that applies: idle pets in home rooms look at
    /// the camera, ball watching and follow_item_ai look at the command target, moving pets get
    /// their path paused, resumed or stopped, and a humer_opt state older than 10 seconds falls
    /// back to AI. When none of these return early, the head look is reset.
    /// </summary>
    private void Update02seconds() {
        if (curPetAIParam == null || curPetAIParam.curPlayAction == null) {
            return;
        }

        if (curPetAIParam.curPlayAI.name != "select") {
            if (curPetAIParam.curPlayState.name == "ai" || curPetAIParam.curPlayState.name == "on_furn") {
                if (GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom ||
                    GlobalParameters.CurLocation == Location.Yard || GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2) {
                    if (curPetAIParam.curPlayAction.actionType == NEActionType.SIT || curPetAIParam.curPlayAction.actionType == NEActionType.STAND) {
                        if (curPetAIParam.curPlayAction.name == "zl_idle" || curPetAIParam.curPlayAction.name == "dz_idle") {
                            if (GlobalParameters.Instance.ActCamera != null) {
                                Vector3 target = GlobalParameters.Instance.ActCamera.position;
                                // Looks only when the pet faces roughly toward the camera: local
                                // yaw below 135 or above 225 degrees. Example: yaw 100 looks, yaw
                                // 180 does not and falls through to the later checks.
                                if (Mathf.Abs(transform.localEulerAngles.y) < 135 ||
                                    Mathf.Abs(transform.localEulerAngles.y) > 225) {
                                    mCursorHit.UpdatePetLook(target);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        if (curPetAIParam.curPlayBehavior.name == "view_play_ball" || curPetAIParam.curPlayBehavior.name == "follow_item_ai") {
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, curPetAIParam.curPlayBehavior.name);
            if (cmdBase.targetTf != null) {
                Vector3 target = cmdBase.targetTf.position;
                mCursorHit.UpdatePetLook(target);
            }

            return;
        }

        // A pet marked moving whose action is no longer MOVE is force-stopped into its current
        // state; CROSSFADE only pauses the path, so a blending transition does not cancel the
        // trip.
        if (isMoving) {
            if (curPetAIParam.curPlayAction.actionType != NEActionType.MOVE) {
                if (curPetAIParam.curPlayAction.actionType != NEActionType.CROSSFADE) {
                    ForceStop(curPetAIParam.curPlayState.name);
                } else {
                    m_petAIPath.canMove = false;
                }
            } else {
                m_petAIPath.canMove = true;
            }

            if (curPetAIParam.curPlayBehavior.name == "follow_item") {
                NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, curPetAIParam.curPlayBehavior.name);
                if (cmdBase.targetTf != null) {
                    Vector3 target = cmdBase.targetTf.position;
                    mCursorHit.UpdatePetLook(target);
                }

                return;
            }
        }

        // Ten seconds after the last refresh, a human-driven state ends. Sitting and lying action
        // types return to dz_ai, all others to zl_ai.
        if (Time.realtimeSinceStartup - freshAITime > 10 && curPetAIParam.curPlayState.name == "humer_opt") {
            switch (curPetAIParam.curPlayAction.actionType) {
                case NEActionType.SIT:
                case NEActionType.GET_DOWN:
                case NEActionType.LIE_DOWN_L:
                case NEActionType.LIE_DOWN_R:
                case NEActionType.SJCT: {
                        NAIUtils.SetState(this, "ai", "dz_ai");
                        break;
                    }
                default: {
                        NAIUtils.SetState(this, "ai", "zl_ai");
                        break;
                    }
            }
        }

        mCursorHit.ResetPetLook();
    }

    /// <summary>
    /// Shallow copy: the new param holds the same AI, state, behavior, action, anim and param
    /// objects as the current one, and prePlayState is not carried over.
    /// </summary>
    public NPetAIParam GenNPetAIParam() {
        NPetAIParam param = new NPetAIParam();
        param.ai = this;

        if (curPetAIParam != null) {
            param.curPlayAI = curPetAIParam.curPlayAI;
            param.curPlayState = curPetAIParam.curPlayState;
            param.curPlayBehavior = curPetAIParam.curPlayBehavior;
            param.curPlayAction = curPetAIParam.curPlayAction;
            param.curPlayAnim = curPetAIParam.curPlayAnim;
            param.param = curPetAIParam.param;
        }

        return param;
    }

    /// <summary>
    /// Waits one second before reading pet data and stops if there is none. Sick pets get the
    /// f_daze mix and the Sick thought bubble.
    /// </summary>
    IEnumerator DoAI() {
        yield return new WaitForSeconds(1f);
        if (mPetData == null) {
            yield break;
        }

        if (mPetData.m_PetType == 21) { //火系被摸后头发动画异常，所以在开始游戏的时候播放此动画，摸的时候不用播这个动画了。
            NAIAnimationPlayer.PlayMixForever(this, "e_x_up");
        }

        if (mPetData.m_IsSick) {
            NAIAnimationPlayer.PlayMix(this, "f_daze", 1000f, 0.3f);

            ThinkUI.Open(ThinkType.Sick, this, 5f);
        }
    }

    /// <summary>
    /// Reapplies the controller's global AI with its default state, behavior and action.
    /// </summary>
    public void ResetAI() {
        SetAI(PetAICtrl.i.mCurrAIKey);
    }

    /// <summary>
    /// Swaps only the state, keeping the old one in prePlayState; behavior and action stay as they
    /// were until NAIUtils changes them.
    /// </summary>
    public void ChangeState(string state) {
        curPetAIParam.prePlayState = curPetAIParam.curPlayState;

        NAIStateParam param = new NAIStateParam();
        param.state = NAIStateMgr.i.GetStateProp(state);
        param.ai = curPetAIParam.curPlayAI;

        curPetAIParam.curPlayState = param;
    }

    public void ChangeAI(string aiKey) {
        SetAI(aiKey, false);
    }

    /// <summary>
    /// Installs the current AI's default state (dftState) as the state without touching behavior or
    /// action; IAwithPot uses it just before playing take.
    /// </summary>
    public void SetState(string state) {
        NAIStateParam param = new NAIStateParam();
        param.ai = curPetAIParam.curPlayAI;
        param.state = curPetAIParam.curPlayAI.ai.dftState;
        curPetAIParam.curPlayState = param;
    }

    /// <summary>
    /// mCurAI comes from the factory and later chooses random behaviour types; the param holds the
    /// AI's data. With startDftBehavior the whole chain is rebuilt: default state, its first
    /// behavior, that behavior's first action, then NAIUtils.SetState starts the state. The default
    /// state needs at least one behavior and that behavior at least one action. ChangeAI skips this
    /// and keeps the old state, behavior and action.
    /// </summary>
    public void SetAI(string aiKey, bool startDftBehavior = true) {
        DebugTool.Log("[NNPetAI.SetAI] ======================================================  aiKey : " + aiKey);

        mCurAI = AIFactory.i.GetAIByKey(aiKey);

        NAIParam aiParam = new NAIParam();
        aiParam.ai = NAIMgr.i.GetAIProp(aiKey);
        curPetAIParam.curPlayAI = aiParam;

        if (startDftBehavior) {
            NAIStateParam stateParam = new NAIStateParam();
            stateParam.ai = curPetAIParam.curPlayAI;
            stateParam.state = curPetAIParam.curPlayAI.ai.dftState;
            curPetAIParam.curPlayState = stateParam;


            NAIBehaviorParam behaviorParam = new NAIBehaviorParam();
            behaviorParam.state = stateParam;
            behaviorParam.behavior = stateParam.state.behaviors[0];
            curPetAIParam.curPlayBehavior = behaviorParam;

            NAIActionParam actionParam = new NAIActionParam();
            actionParam.behavior = behaviorParam;
            actionParam.action = behaviorParam.behavior.actions[0];
            curPetAIParam.curPlayAction = actionParam;

            NAIUtils.SetState(this, curPetAIParam.curPlayState.name);
        }
    }

    public void SetCurAI(BaseAI baseAI) {
        this.mCurAI = baseAI;
    }

    /// <summary>
    /// Runs call after delay seconds; if the pet object dies first, the coroutine stops and the
    /// call never happens.
    /// </summary>
    IEnumerator DelayCallFunc(float delay, CallFunc call, object param = null) {
        yield return new WaitForSeconds(delay);
        if (call != null) {
            call(param);
        }
    }

    public void StartLinqi() {
        // Enters the human-driven pick_up behaviour, which Update spins during its loop.
        NAIUtils.SetState(this, "humer", "pick_up");
    }

    /// <summary>
    /// Schedules EndRenli after a random whole number of seconds from GetRandomInt(4, 7).
    /// </summary>
    public void StartRenli() {
        NAIUtils.PlayBehavior(this, "renli");
        int rand = CommonUtils.GetRandomInt(4, 7);
        StartCoroutine(DelayCallFunc(rand, EndRenli));
    }

    /// <summary>
    /// Each End method first checks that its behaviour is still the current one, so a late call
    /// after the pet moved on doesn't reset the new behaviour.
    /// </summary>
    public void EndLinqi() {
        if (curPetAIParam.curPlayBehavior.name != "pick_up") {
            return;
        }

        NAIUtils.SetState(this, "ai", "zl_ai");
    }

    /// <summary>
    /// Also ends the interaction variant ia_renli.
    /// </summary>
    public void EndRenli(object param = null) {
        if (curPetAIParam.curPlayBehavior.name != "renli" && curPetAIParam.curPlayBehavior.name != "ia_renli") {
            return;
        }

        NAIUtils.SetState(this, "ai", "dz_ai");
    }

    /// <summary>
    /// A repeated touch while already touched is ignored, so the behaviour isn't restarted.
    /// </summary>
    public void StartTouch() {
        if (curPetAIParam.curPlayBehavior.name == "touch") {
            return;
        }

        NAIUtils.SetState(this, "humer", "touch");
    }

    public void EndTouch() {
        if (curPetAIParam.curPlayBehavior.name == "touch") {
            NAIUtils.SetState(this, "ai", "zl_ai");
        }

        // BasePetScript.EndTouch runs even when the behaviour was no longer touch.
        basePetScript.EndTouch();
    }

    /// <summary>
    /// Short form used by DoEat: radius 40 and two seconds.
    /// </summary>
    public void RotateAroundTarget(Transform tf, CallFunc callback, object param = null) {
        RotateAroundTarget(tf, 40, 2f, callback, param);
    }

    private float startRotateTime = Time.realtimeSinceStartup;

    /// <summary>
    /// Projects the centre onto the floor height, then measures the pet's angle from +Z.
    /// Vector3.Angle only gives 0 to 180, so an offset with negative x is mirrored to 360 minus
    /// that angle. Example: offset (-10, 0, 0) gives 90, mirrored to 270 degrees, about 4.71
    /// radians, whose sine is -1, putting the circle start at x = -radius, where the pet is.
    /// </summary>
    public void RotateAroundTarget(Transform tf, float radius = 40, float time = 2, CallFunc callback = null, object param = null) {
        // The start time is one shared field, so a new call also resets the timer of any circling
        // chain already running.
        startRotateTime = Time.realtimeSinceStartup;

        Vector3 tar = tf.position;
        tar.y = GlobalParameters.CurFloorPositionY;
        Vector3 v = transform.position - tar;
        Vector3 xx = Vector3.forward;
        float iAngle = Vector3.Angle(v, xx);
        if (v.x < xx.x) {
            iAngle = 360 - iAngle;
        }
        iAngle *= Mathf.Deg2Rad;

        StartCoroutine(StartRotate(tf, tar, iAngle, radius, time, callback, param));
    }

    /// <summary>
    /// One step per frame: moves to the circle point at angle iAngle (x from sine, z from cosine),
    /// advances 0.04 radians and looks one radian further on, then restarts itself until time real
    /// seconds have passed. Speed depends on frame rate: at 60 frames per second two seconds give
    /// about 120 steps, or 4.8 radians.
    /// </summary>
    IEnumerator StartRotate(Transform tf, Vector3 tarPos, float iAngle, float radius = 40, float time = 2, CallFunc callback = null, object param = null) {
        yield return new WaitForEndOfFrame();

        Vector3 iPos = tarPos + new Vector3(radius, 0, 0) * Mathf.Sin(iAngle) + new Vector3(0, 0, radius) * Mathf.Cos(iAngle);
        GameTool.SimpleMove(transform.gameObject, iPos, 1f, true);
        iAngle += 0.04f;
        Vector3 rV = tarPos + new Vector3(radius, 0, 0) * Mathf.Sin(iAngle + 1) + new Vector3(0, 0, radius) * Mathf.Cos(iAngle + 1);
        transform.LookAt(rV);

        if (Time.realtimeSinceStartup - startRotateTime < time) {
            StartCoroutine(StartRotate(tf, tarPos, iAngle, radius, time, callback, param));
        } else {
            if (callback != null) {
                callback(param);
            }
        }
    }

    /// <summary>
    /// Points the shared feed command at the pot, enters the human-driven feed behaviour and
    /// registers the pet with the pot so the pot can end it later.
    /// </summary>
    public void StartEat(FoodPot pot) {
        foodPot = pot;
        DebugTool.Log("[NNPetAI.StartEat]");
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "feed");
        cmdBase.target = pot;
        cmdBase.targetTf = pot.transform;
        NAIUtils.SetState(this, "humer", "feed");
        pot.AddPet(this);
    }

    /// <summary>
    /// Expects the pot's Transform; when that pot is being dragged the pet circles it instead of
    /// eating.
    /// </summary>
    public void DoEat(object param) {
        DebugTool.Log("[NNPetAI.DoEat]");
        Transform potTf = param as Transform;
        if (potTf != null) {
            FoodPot pot = potTf.GetComponent<FoodPot>();
            if (pot != null && !pot.isDraged) {
                DebugTool.Log("[NNPetAI.DoEat] this.basePetScript.StartEating ");
                basePetScript.StartEating(param as Transform);
            } else {
                RotateAroundTarget(pot.transform);
            }
        }
    }

    void EndEat(NAICallbackDelegateParam param) {
    }

    /// <summary>
    /// Puts the stored pair into interaction mode and, in the park, destroys their food and water.
    /// A stored callback runs once, then callback and param are cleared on both pets and here so it
    /// can't fire twice; this needs both partners set whenever a callback is stored.
    /// </summary>
    public void CallBackInter() {
        PetAICtrl.i.EnterInterMode(interNNAIMy, interNNAIOther, false);

        if (GlobalParameters.CurLocation == Location.Park) {
            DestroyImmediateFoodOrWater();
        }

        if (callBack != null) { //吃东西进入互动状态
            NAICallbackDelegateParam delParam = new NAICallbackDelegateParam();
            delParam.param = param;
            callBack(delParam);
            interNNAIMy.callBack = null;
            interNNAIMy.param = null;
            interNNAIOther.callBack = null;
            interNNAIOther.param = null;
            callBack = null;
            delParam = null;
        }
    }

    /// <summary>
    /// A pot in an interaction hands off to CallBackInter. Otherwise, only while an eating action
    /// still plays: eat stage 2 or below goes back to zl_ai with a 30-long f_angry mix, higher
    /// stages go back to zl_ai unless playing in the yard. Either way JustEndEat detaches the pot.
    /// </summary>
    public void EndEat() {
        if (foodPot != null && foodPot.isInter) {
            CallBackInter();
        } else if (curPetAIParam.curPlayAction.name == "zl_chishi_loop" || curPetAIParam.curPlayAction.name == "zl_chishi_start") {
            if (basePetScript.mPetData.m_eat.GetStage() <= 1) {
                NAIUtils.SetState(this, "ai", "zl_ai");
                NAIUtils.PlayMix(this, "f_angry", 30);
            } else if (basePetScript.mPetData.m_eat.GetStage() <= 2) {
                NAIUtils.SetState(this, "ai", "zl_ai");
                NAIUtils.PlayMix(this, "f_angry", 30);
            } else if (!IsPlayInYard) {
                NAIUtils.SetState(this, "ai", "zl_ai");
            }
        }

        JustEndEat();
    }

    /// <summary>
    /// Releases the pot: ends the pet script's eating, unregisters from the pot and clears its
    /// interaction flag, so the pot is free for others.
    /// </summary>
    public void JustEndEat() {
        basePetScript.EndEat();

        if (foodPot != null) {
            foodPot.RemovePet(this);
            foodPot.isInter = false;

            foodPot = null;
        }
    }

    /// <summary>
    /// Mirrors StartEat; water also goes through the feed command and behaviour.
    /// </summary>
    public void StartDrink(WaterPot pot) {
        waterPot = pot;
        DebugTool.Log("[NNPetAI.StartDrink]");
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "feed");
        cmdBase.target = pot;
        cmdBase.targetTf = pot.transform;
        NAIUtils.SetState(this, "humer", "feed");
        pot.AddPet(this);
    }

    /// <summary>
    /// Unlike DoEat, a dragged water pot is simply ignored, without circling.
    /// </summary>
    public void DoDrink(object param) {
        DebugTool.Log("[NNPetAI.DoDrink]");
        Transform potTf = param as Transform;
        if (potTf != null) {
            WaterPot pot = potTf.GetComponent<WaterPot>();
            if (pot != null && !pot.isDraged) {
                basePetScript.StartDrinking(param as Transform);
            }
        }
    }

    /// <summary>
    /// Unlike EndEat, this is not limited to a drinking action and plays the zl_ai behaviour
    /// without a state change or angry face; all stages up to the yard check lead to the same call.
    /// </summary>
    public void EndDrink() {
        if (waterPot != null && waterPot.isInter) {
            CallBackInter();
        } else if (basePetScript.mPetData.m_drink.GetStage() <= 1) {
            NAIUtils.PlayBehavior(this, "zl_ai");
        } else if (basePetScript.mPetData.m_drink.GetStage() <= 2) {
            NAIUtils.PlayBehavior(this, "zl_ai");
        } else if (!IsPlayInYard) {
            NAIUtils.PlayBehavior(this, "zl_ai");
        }

        JustEndDrink();
    }

    public void JustEndDrink() {
        basePetScript.EndDrink();

        if (waterPot != null) {
            waterPot.RemovePet(this);
            waterPot.isInter = false;

            waterPot = null;
        }
    }

    public void DoSelectedAction() {
        NAIUtils.PlayBehavior(this, "houkongfan");
    }

    /// <summary>
    /// One move target per pet: the old one is destroyed first, and the new empty object sits at
    /// the origin of the controller's mTfThis.
    /// </summary>
    private void GenTargetTf() {
        ClearMoveTargetTf();
        GameObject obj = new GameObject("target_" + transform.name);
        Transform tf = obj.transform;
        tf.parent = PetAICtrl.i.mTfThis;
        tf.localPosition = Vector3.zero;
        tf.localScale = Vector3.one;
        tf.localEulerAngles = Vector3.zero;

        mMoveTargetTf = tf;
    }

    private void ClearMoveTargetTf() {
        if (mMoveTargetTf != null) {
            GameTool.Destroy(mMoveTargetTf);
            mMoveTargetTf = null;
        }
    }

    /// <summary>
    /// Creates the target on first use, then snaps the point to the controller's node position and
    /// writes it as a local position under mTfThis, so targetV is read in that space.
    /// </summary>
    public void SetTarget(Vector3 targetV) {
        if (mMoveTargetTf == null) {
            GenTargetTf();
        }

        targetV = PetAICtrl.i.GetNodePos(targetV);
        mMoveTargetTf.localPosition = targetV;
    }

    /// <summary>
    /// Uses targetT's local position as if it were already in the controller's space.
    /// </summary>
    public void SetTarget(Transform targetT) {
        SetTarget(targetT.localPosition);
    }

    /// <summary>
    /// Finds the point fDistance from pos along the line toward currT, on X and Z, keeping pos's
    /// height. Example: currT at (100,0,0), pos at origin, fDistance 40: the distance is 100, so
    /// the point is (40,0,0), 40 units short of pos on the pet's side. The point is snapped here
    /// and again inside SetTarget(Vector3).
    /// </summary>
    public void SetTarget(Transform currT, Vector3 pos, float fDistance) {
        Vector3 sv = currT.localPosition;
        Vector3 tv = pos;

        float x = Vector3.Distance(sv, tv);
        float xx = (sv.x - tv.x) * fDistance / x + tv.x;
        float zz = (sv.z - tv.z) * fDistance / x + tv.z;
        Vector3 newPos = new Vector3(xx, tv.y, zz);

        newPos = PetAICtrl.i.GetNodePos(newPos);

        SetTarget(newPos);
    }

    public void SetTarget(Transform currT, Transform targetT, float fDistance) {
        if (targetT == null) {
            return;
        }

        SetTarget(currT, targetT.localPosition, fDistance);
    }

    /// <summary>
    /// Starts the once-per-second retargeting loop for a target that can move.
    /// </summary>
    public void ResetTarget(Transform target, float fDistance = 0, string behavior = "") {
        StartCoroutine(WaitResetTarget(target, fDistance, behavior));
    }

    /// <summary>
    /// Follows the screen centre while the pet is being called.
    /// </summary>
    public void RestTarget(Vector3 pos) {
        StartCoroutine(WaitResetTarget(pos));
    }

    /// <summary>
    /// 玩一半目标不存在应该跳出
    /// </summary>
    /// <returns>The reset target.</returns>
    public IEnumerator WaitResetTarget(Transform target, float fDistance = 0, string behavior = "") {
        // Runs only while moving. Each second it stops if the behaviour has changed from the given
        // one, falls back to the ai state when the target is gone, and otherwise re-aims fDistance
        // short of the target and repeats. Once the pet stops moving the loop ends by itself.
        if (isMoving) {
            yield return new WaitForSeconds(1.0f);
            if (!CommonUtils.IsEmpty(behavior)) {
                if (curPetAIParam.curPlayBehavior.name != behavior) {
                    yield break;
                }
            }
            if (target == null) {
                NAIUtils.SetState(this, "ai", string.Empty);
            } else {
                SetTarget(transform, target, fDistance);
                StartCoroutine(WaitResetTarget(target, fDistance, behavior));
            }
        }
    }

    /// <summary>
    /// After the first pass the given pos is ignored; each second, while still moving and called,
    /// the target is reset to the current screen centre.
    /// </summary>
    private IEnumerator WaitResetTarget(Vector3 pos) {
        if (isMoving) {
            yield return new WaitForSeconds(1.0f);
            if (isCalling) {
                pos = PetAICtrl.i.GetSceenCenterPos();
                SetTarget(pos);
                StartCoroutine(WaitResetTarget(pos));
            }
        }
    }

    /// <summary>
    /// Uses the target built by SetTarget; call SetTarget first or the null check in the overload
    /// only logs an error.
    /// </summary>
    public void DoMove(PetMoveType type, CallFunc callback = null, object param = null) {
        DoMove(mMoveTargetTf, type, callback, param);
    }

    /// <summary>
    /// Picks a gait (random for None, SadWalk for sick non-gift pets), starts its anim and sets
    /// speed from the gait times FbxScale. The park multiplies by 1.5 and then 100, elsewhere by
    /// 80. Example with FbxScale 1: Walk in the lobby gives 0.8 × 80 = 64, Walk in the park 0.8 ×
    /// 1.5 × 100 = 120. Run also starts a looping footstep sound in the lobby or yard, which
    /// CallOnStop stops.
    /// </summary>
    public void DoMove(Transform target, PetMoveType type, CallFunc callback = null, object param = null) {
        PetMoveType tType = type;

        if (type == PetMoveType.None) {
            tType = GetRandMoveType();
        }
        
        if (!GiftDog && mPetData.m_IsSick) {
            tType = PetMoveType.SadWalk;
        }

        float speed = 0;
        switch (tType) {
            case PetMoveType.SadWalk:
                NAIUtils.PlayAnim(this, "yd_sadwalk", 1.2f);
                speed = 0.6f * mPetData.FbxScale;
                break;
            case PetMoveType.Walk:
                NAIUtils.PlayAnim(this, "yd_walk", 1.3f);
                speed = 0.8f * mPetData.FbxScale;
                break;
            case PetMoveType.Run:
                NAIUtils.PlayAnim(this, "yd_run", 1.2f);
                speed = 1.4f * mPetData.FbxScale;

                if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2) {
                    AudioFactory.i.StartPlay("Audio/Sound/run_room", petModeCtrl.mPetAudio, true);
                } else if (GlobalParameters.CurLocation == Location.Yard) {
                    AudioFactory.i.StartPlay("Audio/Sound/run_yard", petModeCtrl.mPetAudio, true);
                }


                break;
            case PetMoveType.Jog:
                NAIUtils.PlayAnim(this, "yd_jog", 1.3f);
                speed = 1.0f * mPetData.FbxScale;
                break;
            case PetMoveType.Bite:
                NAIUtils.PlayAnim(this, "yd_bite_to");
                speed = 0.8f * mPetData.FbxScale;
                break;
        }

        if (GlobalParameters.CurLocation == Location.Park) {
            speed *= 1.5f;
        }

        // Without a target no path starts and isMoving stays false, so the callback never runs.
        if (null == target) {
            Debug.LogError("mTargetTf is null");
        } else {
            if (GlobalParameters.CurLocation == Location.Park) {
                StartPath(target, speed * 100, callback, param);
            } else {
                StartPath(target, speed * 80, callback, param);
            }
            isMoving = true;
        }
    }

    /// <summary>
    /// A roll of 0 gives Walk, 1 gives Jog and anything else Run.
    /// </summary>
    private PetMoveType GetRandMoveType() {
        int rand = CommonUtils.GetRandomInt(0, 3);
        if (rand == 0) {
            return PetMoveType.Walk;
        } else if (rand == 1) {
            return PetMoveType.Jog;
        } else {
            return PetMoveType.Run;
        }
    }

    /// <summary>
    /// 开始寻路
    /// </summary>
    /// <param name="target">寻路目标.</param>
    /// <param name="speed">移动速度.</param>
    /// <param name="callback">到达目的地后的回调方法.</param>
    /// <param name="param">回调所需参数.</param>
    private void StartPath(Transform target, float speed, CallFunc callback = null, object param = null) {
        DebugTool.Log("StartPath : ", target.localPosition);
        object[] onStopParam = new object[] { callback, param };
        m_petAIPath.Move(target, speed, CallOnStop, onStopParam);
        m_petAIPath.Repath();
    }

    /// <summary>
    /// 寻路到达目的地后的回调方法
    /// </summary>
    /// <param name="param">参数</param>
    private void CallOnStop(object param) {
        DebugTool.Log("[NPetAI.CallOnStop]");
        AudioFactory.i.StopSound(petModeCtrl.mPetAudio);
        isMoving = false;

        bool needRotate = false;
        CallFunc callback = null;
        object cbParam = null;
        if (param != null) {
            if (param is object[]) {
                object[] onStopParam = param as object[];

                callback = onStopParam[0] as CallFunc;
                cbParam = onStopParam[1];
            }

            if (param is bool) {
                needRotate = (bool) param;
            }
        }

        if (needRotate) {
            if (transform.localEulerAngles.y % 360 >= 180) {
                YXTweenTool.SetTweenRotation(transform, 0f, 0.5f, transform.localEulerAngles, new Vector3(0f, 360f, 0f));
            } else {
                YXTweenTool.SetTweenRotation(transform, 0f, 0.5f, transform.localEulerAngles, Vector3.zero);
            }
        }


        DebugTool.Log("[NPetAI.CallOnStop]========================================================" + (callback == null ? "null" : callback.Method.Name));
        if (callback != null) {
            callback(cbParam);
        } else {
            NAIUtils.PlayActionNext(this);
        }
    }

    /// <summary>
    /// 强制停止
    /// </summary>
    public void ForceStop(string state) {
        isCalling = false;
        DebugTool.LogWarning("[NNPetAI.ForceStop] state : " + state);
        m_petAIPath.m_callBack = ForceStopCallback;
        m_petAIPath.m_param = state;
        m_petAIPath.Stop();
    }

    /// <summary>
    /// Stops sound, clears isMoving and enters the state name passed through the path.
    /// </summary>
    private void ForceStopCallback(object pram) {
        AudioFactory.i.StopSound();
        isMoving = false;
        NAIUtils.SetState(this, pram as string);
    }


    /// <summary>
    /// Heads for the screen centre; a roll below 30 of 0 to 99 marks the trip as first, which makes
    /// ReachScreen always play the screen-pawing behaviour.
    /// </summary>
    public void GotoScreen() {
        Vector3 screenV = PetAICtrl.i.GetSceenCenterPos();

        int rand = CommonUtils.GetRandomInt(0, 100);

        GotoScreen(screenV, (rand < 30));
    }

    /// <summary>
    /// Ignored while already moving or playing or watching ball.
    /// </summary>
    public void GotoScreen(Vector3 pos, bool bFirst = false) {
        if (isMoving) {
            return;
        }

        if (curPetAIParam.curPlayBehavior.name == "play_ball" || curPetAIParam.curPlayBehavior.name == "view_play_ball") {
            return;
        }

        RealGotoScreen(new object[] {pos, bFirst});
    }

    /// <summary>
    /// Skipped during bath and dress AI. isCalling is set before the data check, and ReachScreen
    /// clears it. Trips longer than 100 units (squared distance 10000, measured against the local
    /// position) run, shorter ones walk; ReachScreen gets the first flag as its argument.
    /// </summary>
    private void RealGotoScreen(object param) {
        object[] paramArr = param as object[];
        Vector3 pos = ((Vector3) paramArr[0]);
        bool bFirst = ((bool) paramArr[1]);

        if (mCurAIKey == "bath" || mCurAIKey == "dress") {
            return;
        }

        isCalling = true;

        if (mPetData == null) {
            return;
        }
        DebugTool.Log("[GotoScreen] ", mPetData.PetKey);
        SetTarget(pos);

        if ((pos - transform.localPosition).sqrMagnitude > 10000) {                                                
            DoMove(PetMoveType.Run, ReachScreen, bFirst);
        } else {
            DoMove(PetMoveType.Walk, ReachScreen, bFirst);
        }
    }

    /// <summary>
    /// Real time of the last screen pawing; ReachScreen allows an unprompted one at most every 180
    /// seconds.
    /// </summary>
    private float prePapingmuTime = Time.realtimeSinceStartup;

    /// <summary>
    /// 到达屏幕中心
    /// </summary>
    private void ReachScreen(object param) {
        isCalling = false;
        DebugTool.Log("[NPetAI.ReachScreen]", transform.name);

        if (mCurAIKey != "dress" && mCurAIKey != "bath") {
            if (transform.localEulerAngles.y % 360 >= 180) {
                YXTweenTool.SetTweenRotation(transform, 0f, 0.5f, transform.localEulerAngles, new Vector3(0f, 360f, 0f));
            } else {
                YXTweenTool.SetTweenRotation(transform, 0f, 0.5f, transform.localEulerAngles, Vector3.zero);
            }
        }

        bool bFirst = (bool) param;
        if (bFirst) {
            NAIUtils.PlayBehavior(this, "zl_papingmu", PapingmuEnd, bFirst);
        } else if (Time.realtimeSinceStartup - prePapingmuTime >= 180f) {
            prePapingmuTime = Time.realtimeSinceStartup;
            NAIUtils.PlayBehavior(this, "zl_papingmu", PapingmuEnd, bFirst);
        } else {
            if (!CommonUtils.IsEmpty(gotoScreenPreAction)) {
                NAIUtils.SetState(this, "ai", "screen_ai_dz");
                gotoScreenPreAction = string.Empty;
            }

            int rand = CommonUtils.GetRandomInt(0, BASE_SPEED_PARK);
            if (rand <= 70) {
                NAIUtils.SetState(this, "ai", "screen_ai_dz");
                gotoScreenTime = Time.realtimeSinceStartup;
            } else {
                NAIUtils.SetState(this, "ai", "screen_ai");
                gotoScreenTime = Time.realtimeSinceStartup;
            }
        }

        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_CALL_PET, 1);
    }

    private void PapingmuEnd(NAICallbackDelegateParam param) {
        NAIUtils.SetState(this, "ai", "screen_ai");
    }

    /// <summary>
    /// Real time the current screen behaviour started; DoRandomBehav swaps screen_ai for
    /// screen_ai_dz after 20 seconds and back after 30.
    /// </summary>
    public float gotoScreenTime = Time.realtimeSinceStartup;

    /// <summary>
    /// Switches to the special AI without default behaviour, which DoRandomBehav then refuses to
    /// interrupt. A non-null param must be a Vector3 of euler angles to turn toward; then the ia
    /// state starts and mReachIAPos is set.
    /// </summary>
    public void CallOnStopAtIA(object param) {
        DebugTool.Log("[NPetAI.CallOnStopAtIA] " + transform.name + ", param : " + param);
        SetAI("special", false);

        if (param != null) {
            YXTweenTool.SetTweenRotation(transform, 0f, 0.5f, transform.localEulerAngles, (Vector3) param);
        }

        NAIUtils.SetState(this, "inter", "ia");
        mReachIAPos = true;
    }

    public float preAITime {
        get { return freshAITime; }
        set { freshAITime = value; }
    }

    /// <summary>
    /// True for any listed interaction behaviour; DoRandomBehav makes no random choice while one
    /// runs.
    /// </summary>
    public bool isDoingInter {
        get {
            if (curPetAIParam == null || curPetAIParam.curPlayBehavior == null) {
                return false;
            }

            return curPetAIParam.curPlayBehavior.name == "ia" || curPetAIParam.curPlayBehavior.name == "ia_bite" || curPetAIParam.curPlayBehavior.name == "ia_bite_to" ||
                curPetAIParam.curPlayBehavior.name == "ia_fight" || curPetAIParam.curPlayBehavior.name == "ia_fight_to" || curPetAIParam.curPlayBehavior.name == "ia_food" ||
                curPetAIParam.curPlayBehavior.name == "ia_frighten" || curPetAIParam.curPlayBehavior.name == "ia_frighten_to" || curPetAIParam.curPlayBehavior.name == "ia_hello" ||
                curPetAIParam.curPlayBehavior.name == "ia_hello_to" || curPetAIParam.curPlayBehavior.name == "ia_hug" || curPetAIParam.curPlayBehavior.name == "ia_hug_to" ||
                curPetAIParam.curPlayBehavior.name == "ia_intimate" || curPetAIParam.curPlayBehavior.name == "ia_intimate_to" || curPetAIParam.curPlayBehavior.name == "ia_lick" ||
                curPetAIParam.curPlayBehavior.name == "ia_lick_to" || curPetAIParam.curPlayBehavior.name == "ia_renli" || curPetAIParam.curPlayBehavior.name == "ia_renli_to" ||
                curPetAIParam.curPlayBehavior.name == "ia_smell" || curPetAIParam.curPlayBehavior.name == "ia_smell_to" || curPetAIParam.curPlayBehavior.name == "ia_start" ||
                curPetAIParam.curPlayBehavior.name == "ia_water" || curPetAIParam.curPlayBehavior.name == "ia_zhuanquan" || curPetAIParam.curPlayBehavior.name == "ia_zhuanquan_to";
        }
    }

    /// <summary>
    /// Returns false whenever it declines to act. Gates in order: game entered, pet data, gift,
    /// interaction, bath, then a stage-based wait window, location, touch guide, busy flags and AI
    /// key, state name, sickness and night sleep. Only then does the AI pick a behaviour type.
    /// </summary>
    public bool DoRandomBehav() {
        if (!GameBridge.yxClient.IsEnterGame) {
            return false;
        }
        if (mPetData == null) {
            return false;
        }
        if (GiftDog) {
            return false;
        }
        if (isDoingInter) {
            return false;
        }
        if (PetAICtrl.i.mIsInBath) {
            return false;
        }
        this.CheckState();

        // Sadder pets wait longer: waitTime = 5 + (4 - stage) × 2, e.g. stage 4 waits 5 seconds
        // and stage 0 waits 13.
        int waitTime = 5;

        if (mPetData != null) {
            int stage = mPetData.m_emotion.GetStage();
            waitTime = 5 + (4 - stage) * 2;
        }

        // Inside the wait window the only change is the timed swap between the two screen
        // behaviours.
        if (Time.realtimeSinceStartup - freshAITime < waitTime) {
            if (curPetAIParam.curPlayBehavior.name == "screen_ai") {
                if (Time.realtimeSinceStartup - gotoScreenTime > 20) {
                    NAIUtils.SetState(this, "ai", "screen_ai_dz");
                    gotoScreenTime = Time.realtimeSinceStartup;
                    return true;
                }
            } else if (curPetAIParam.curPlayBehavior.name == "screen_ai_dz") {
                if (Time.realtimeSinceStartup - gotoScreenTime > 30) {
                    NAIUtils.SetState(this, "ai", "screen_ai");
                    gotoScreenTime = Time.realtimeSinceStartup;
                    return true;
                }
            }

            return false;
        }

        // Stamped before the remaining checks, so a pass rejected below still waits a full window
        // before the next try.
        freshAITime = Time.realtimeSinceStartup;

        if (GlobalParameters.CurLocation == Location.Beauty ||
            GlobalParameters.CurLocation == Location.BroadJump ||
            GlobalParameters.CurLocation == Location.CharmShowTime ||
            GlobalParameters.CurLocation == Location.Race ||
            GlobalParameters.CurLocation == Location.Street ||
            GlobalParameters.CurLocation == Location.Travel) {
            return false;
        }

        if (GameBridge.yxClient != null) {
            if (GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom ||
                GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 ||
                GlobalParameters.CurLocation == Location.Yard || GlobalParameters.CurLocation == Location.Park) {
                if (UserGuideMgr.i.IsNowInTouchGuide) {
                    return false;
                }
            }
        }

        if (!GameBridge.yxClient.IsEnterGame || mIsCalling || isMoving || isTouch ||
            mIsInYouYou || mIsPlayInPark || mCurAIKey == "on_furn" || mCurAIKey == "special") {
            DebugTool.Log("[NNPetAI.DoRandomBehav] return : ", GameBridge.yxClient.IsEnterGame, mIsCalling, isMoving, isTouch, mIsInYouYou, mIsPlayInPark, mCurAIKey == "on_furn", mCurAIKey == "special");
            return false;
        }

        if (curPetAIParam.curPlayState.name != "ai" && curPetAIParam.curPlayState.name != "zl_ai" && curPetAIParam.curPlayState.name != "dz_ai") {
            return false;
        }

        // Sick pets enter stand/sick once with a bark; while already in sick, the bark repeats at
        // most every 30 seconds, and no random behaviour is chosen.
        if (mPetData != null && mPetData.m_PetType != 0 && mPetData.m_IsSick) {
            if (curPetAIParam.curPlayBehavior.name == "sick") {
                if (Time.time - prePlaySound > 30) {
                    prePlaySound = Time.time;
                    AudioFactory.i.StartPlay("Audio/Sound/sick_bark", petModeCtrl.mPetAudio);
                }
                return false;
            }
            NAIUtils.SetState(this, "stand", "sick");
            AudioFactory.i.PlaySound("Audio/Sound/sick_bark");
            return false;
        }

        // In the owner's own home rooms during sleep time, pets go to sleep, and the sleep
        // behaviour is not restarted when already running.
        if (UserMgr.i.IsMyRoom) {
            if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 ||
                GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom) {
                if (GameTool.IsSleep()) {
                    if (curPetAIParam.curPlayBehavior != null && curPetAIParam.curPlayBehavior.name != "sleep") {
                        NAIUtils.SetState(this, "stand", "sleep");
                    }

                    return false;
                }
            }
        }

        // The flags tell the AI which kinds of behaviour are possible now; a None answer falls
        // back to Loop, which schedules another try.
        isFollowed = false;
        RandomBehavParam randBehavParam = new RandomBehavParam();
        randBehavParam.bCanRand = CanRand();
        randBehavParam.bCanJump = CanJump();
        randBehavParam.bCanMove = CanMove();
        randBehavParam.bCanPet2pet = Can_pet2pet();
        randBehavParam.bCanPet2human = Can_pet2human();
        randBehavParam.bCanPet2object = Can_pet2object();
        randBehavParam.bCanPet2StaticObject = Can_pet2StaticObject();
        DebugTool.Log(randBehavParam.Log());

        RandomAIBehavType randAIBehavType = mCurAI.GetRandomAIBehavType(randBehavParam);

        bool bError = randAIBehavType == RandomAIBehavType.None;
        if (bError) {
            DebugTool.LogWarning("fail!");
            return RealRandomBehav(RandomAIBehavType.Loop);
        }

        return RealRandomBehav(randAIBehavType);
    }

    /// <summary>
    /// Runs the handler for the chosen type; Jump has no handler here.
    /// </summary>
    private bool RealRandomBehav(RandomAIBehavType type) {
        DebugTool.Log("[DoRandomBehav] type = ", type);
        bool retVal = false;
        switch (type) {
            case RandomAIBehavType.RandomMove: {
                    retVal = DoRandMove();
                    break;
                }
            case RandomAIBehavType.RandomAct: {
                    retVal = DoRand();
                    break;
                }
            case RandomAIBehavType.Loop: {
                    retVal = DoLoop();
                    break;
                }
            case RandomAIBehavType.Jump: {
                    break;
                }
            case RandomAIBehavType.IA_p2p: {
                    retVal = DoIA_pet2pet();
                    break;
                }
            case RandomAIBehavType.IA_p2h: {
                    retVal = DoIA_pet2human();
                    break;
                }
            case RandomAIBehavType.IA_p2o: {
                    retVal = DoIA_pet2object();
                    break;
                }
            case RandomAIBehavType.IA_p2StaticO: {
                    retVal = DoIA_pet2StaticObject();
                    break;
                }
        }

        return false;
    }

    /// <summary>
    /// 当前状态是否允许随机行为
    /// </summary>
    /// <returns></returns>
    private bool CanRand() {
        return curPetAIParam.curPlayBehavior.name == "screen_ai" || curPetAIParam.curPlayBehavior.name == "screen_ai_dz";
    }

    /// <summary>
    /// 当前状态是否具有跳转行为
    /// </summary>
    /// <returns></returns>
    private bool CanJump() {
        if (isMoving || mIsCalling) {
            return false;
        }

        if (curPetAIParam == null || curPetAIParam.curPlayAI == null || curPetAIParam.curPlayAI.ai.states == null) {
            return false;
        }

        int states = curPetAIParam.curPlayAI.ai.states.Length;
        if (states == 0) {
            return false;
        }

        if (states == 1) {
            if (curPetAIParam.curPlayAction.actionType == NEActionType.MOVE) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// AITool decides per AI key and state; a pet already in the move behaviour is not sent moving
    /// again.
    /// </summary>
    private bool CanMove() {
        if (curPetAIParam.curPlayBehavior.name == "move") {
            return false;
        }

        return AITool.PetCanMove(mCurAIKey, curPetAIParam.curPlayState.name);
    }

    /// <summary>
    /// Needs the AI to allow pet-to-pet play and more than a lone own pet with no visitors.
    /// </summary>
    private bool Can_pet2pet() {
        //如果只有一只pet，那就不从互动里随机动作
        if (!AITool.PetCanIAp2p(mCurAIKey)) {
            return false;
        }

        if (PetAICtrl.i.mMyPetList.Count == 1 && PetAICtrl.i.mOtherPetList.Count == 0) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A pet already within 10 units of the screen centre (squared distance 100) has no reason to
    /// walk there; the distance is only checked when a camera exists.
    /// </summary>
    private bool Can_pet2human() {
        if (GlobalParameters.Instance.ActCamera != null) {
            if ((transform.position - PetAICtrl.i.GetSceenCenterPos()).sqrMagnitude < 100) {
                return false;
            }
        }

        return AITool.PetCanIAp2h(mCurAIKey);
    }

    /// <summary>
    /// Needs no paint mode, an AI that allows it, and at least one furniture item at this location
    /// for the visited user.
    /// </summary>
    private bool Can_pet2object() {
        if (PaintMgr.i.isInPaintState) {
            return false;
        }

        bool bInter = AITool.PetCanIAp2o(mCurAIKey);
        if (bInter) {
            List<BagItem> list = BagMgr.i.GetPaintItemByLocation(UserMgr.i.curVisitUserId.ToString(), GlobalParameters.CurLocation);
            return (list != null) && list.Count > 0;
        }

        return bInter;
    }

    private bool Can_pet2StaticObject() {
        return AITool.PetCanIAp2StaticO(mCurAIKey);
    }

    private bool DoRandMove(PetMoveType type = PetMoveType.None) {
        if (type == PetMoveType.None) {
            type = GetRandMoveType();
        }

        // Clears the move command's target and, in the park, the move target object, then enters
        // ai/move.
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "move");
        if (cmdBase != null) {
            cmdBase.target = null;
        }

        if (GlobalParameters.CurLocation == Location.Park) {
            ClearMoveTargetTf();
        }

        NAIUtils.SetState(this, "ai", "move");

        return true;
    }

    /// <summary>
    /// Swaps the two screen behaviours; any other behaviour returns false.
    /// </summary>
    private bool DoRand() {
        if (curPetAIParam.curPlayBehavior.name == "screen_ai") {
            NAIUtils.PlayBehavior(this, "screen_ai_dz");
            return true;
        } else if (curPetAIParam.curPlayBehavior.name == "screen_ai_dz") {
            NAIUtils.PlayBehavior(this, "screen_ai");
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Picks one of the AI's states by a random index and enters it; an empty or missing list
    /// returns false.
    /// </summary>
    private bool DoJump() {
        if (curPetAIParam.curPlayAI.ai.states == null) {
            return false;
        }

        int len = curPetAIParam.curPlayAI.ai.states.Length;
        if (len != 0) {
            int rand = CommonUtils.GetRandomInt(0, len);
            NAIStateProp state = curPetAIParam.curPlayAI.ai.states[rand];
            if (state != null) {
                DebugTool.Log("++ DoJump Delay : " + state);
                NAIUtils.SetState(this, state.name);
                return true;
            } else {
                DebugTool.Log("++ DoJump Delay : " + state);
                return false;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// Schedules another decision after the AI's interval.
    /// </summary>
    private bool DoLoop() {
        DebugTool.Log("[NPetAI.DoLoop] DoLoop");
        WaitForRandBehave(mCurAIKey, 2);
        return false;
    }

    /// <summary>
    /// Nothing is scheduled while a MOVE action plays; the next decision then comes from another
    /// call.
    /// </summary>
    private void WaitForRandBehave(string aiKey, int type) {
        if (curPetAIParam.curPlayAction.actionType != NEActionType.MOVE) {
            int interval = mCurAI.GetRandInterval();
            DebugTool.Log(aiKey, " AI下 等待 ", interval, " 秒后随机行为 type = ", type);
            mIsCoroutine = true;
            StartCoroutine(WaitAndDoRandomBehav(interval, aiKey));
        }
    }

    private bool mIsCoroutine;

    /// <summary>
    /// After the delay a decision runs only if the AI key is still the one it was scheduled for, so
    /// an AI change drops it.
    /// </summary>
    private IEnumerator WaitAndDoRandomBehav(float fDelay, string aiKey) {
        yield return new WaitForSeconds(fDelay);

        mIsCoroutine = false;

        if (aiKey == mCurAIKey) {
            DoRandomBehav();
        }
    }


#region IA

    /// <summary>
    /// Home rooms and the park use different partner searches; other locations give no pet-to-pet
    /// play.
    /// </summary>
    private bool DoIA_pet2pet() {
        DebugTool.Log("[NPetAI.DoIA_pet2pet] DoIA_pet2pet : " + transform.name);
        switch (GlobalParameters.CurLocation) {
            case Location.Lobby:
            case Location.BedRoom:
            case Location.BathRoom:
            case Location.Yard:
            case Location.Lobby2:
                return RandLt2PetsInRoom();
            case Location.Park:
                return RandLt2PetsInPark();
            default:
                return false;
        }
    }

    /// <summary>
    /// In the owner's room at least two own pets are needed. Then a roll below 40 tries a parent
    /// and child follow, and if that fails, a second roll below 40 looks for a partner by
    /// interaction value.
    /// </summary>
    private bool RandLt2PetsInRoom() {
        if (UserMgr.i.IsMyRoom) {
            if (PetAICtrl.i.mMyPetList.Count <= 1) {
                return false;
            }
        }

        int val = CommonUtils.GetRandomInt(0, 100);
        if (val < 40) {
            bool followed = RandParentalAction();
            if (followed) {
                return true;
            }
        }

        val = CommonUtils.GetRandomInt(0, 100);
        if (val < 40) {
            bool are = RandIAAction();
            if (are) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Runs once per decision. It finds the first pet in the controller's list, other than this one
    /// and not on furniture, whose parents include this pet. Then a roll: below 40 the child
    /// follows and barks at the end; 40 to 79 this pet also starts moving while the child follows;
    /// otherwise the child follows and ends with hd_xiuxiu. A child already following someone is
    /// left alone, but true is still returned once a child was found.
    /// </summary>
    private bool RandParentalAction() {
        if (isFollowed) {
            return false;
        }

        isFollowed = true;

        DebugTool.Log("[NPetAI.RandParentalAction] RandParentalAction start.");

        string sKey = null;
        NNPetAI nnAI = null;
        for (int i = 0; i < PetAICtrl.i.mPetList.Count; i++) { //查看那只pet是子代
            string currPetKey = PetAICtrl.i.mPetList[i];
            nnAI = PetAICtrl.i.GetBind(currPetKey);
            if (nnAI.mCurAIKey == "on_furn") {
                continue;
            }
            int key = nnAI.mPetData.m_PetId;
            PetData petData = PetDataMgr.i.GetPetData(key);
            if (petData == null) {
                continue;
            }
            if (petData.m_PetId == mPetData.m_PetId) {
                continue;
            }

            for (int j = 0; j < petData.parents.Count; j++) {
                if (petData.parents[j].m_PetId == mPetData.m_PetId) {
                    sKey = currPetKey;
                    break;
                }
            }

            if (!CommonUtils.IsEmpty(sKey)) {
                break;
            }
        }

        if (CommonUtils.IsEmpty(sKey)) {
            return false;
        }
        int valt = CommonUtils.GetRandomInt(0, 100);
        if (valt < 40) {
            NNPetAI petAI = PetAICtrl.i.GetBind(sKey);
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(petAI, "follow");
            if (cmdBase.tarPet == null) {
                cmdBase.tarPet = this;
                cmdBase.PlayBehvior(petAI.FollowEnd);
            }
        } else if (valt < 80) {
            NAIUtils.PlayBehavior(this, "move");
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "move");
            if (cmdBase != null) {
                cmdBase.target = null;
            }

            NNPetAI petAI = PetAICtrl.i.GetBind(sKey);
            cmdBase = NAICmdMgr.i.GetAICmd(petAI, "follow");
            if (cmdBase.tarPet == null) {
                cmdBase.tarPet = this;
                cmdBase.PlayBehvior(petAI.FollowEnd);
            }
        } else {
            NNPetAI petAI = PetAICtrl.i.GetBind(sKey);
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(petAI, "follow");
            if (cmdBase.tarPet == null) {
                cmdBase.tarPet = this;
                cmdBase.PlayBehvior(petAI.FollowEnd2);
            }
        }

        return true;
    }


    /// <summary>
    /// Frees the follow command for the next follow, returns to zl_ai and plays hd_xiuxiu;
    /// FollowEnd does the same with zl_bark.
    /// </summary>
    private void FollowEnd2(NAICallbackDelegateParam param) {
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "follow");
        cmdBase.tarPet = null;
        NAIUtils.SetState(this, "ai", "zl_ai");
        NAIUtils.PlayAction(this, "hd_xiuxiu");
    }

    /// <summary>
    /// Length in seconds of a clip in this object's Animation component.
    /// </summary>
    public float GetAnimTime(string anim) {
        return animation[anim].length;
    }

    private void FollowEnd(NAICallbackDelegateParam param) {
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "follow");
        cmdBase.tarPet = null;
        NAIUtils.SetState(this, "ai", "zl_ai");
        NAIUtils.PlayAction(this, "zl_bark");
    }

    /// <summary>
    /// Same three outcomes as RandParentalAction, but with no family check: the partner is the last
    /// dog in the park's sorted list that isn't this pet and isn't on furniture.
    /// </summary>
    private bool RandLt2PetsInPark() {
        if (isFollowed) {
            return false;
        }

        isFollowed = true;

        DebugTool.Log("[NPetAI.RandParentalAction] RandParentalAction start.");

        string sKey = null;
        NNPetAI nnAI = null;
        IList<NNPetAI> sum = Park.ins.userDogsSortedList.Values;
        for (int i = 0; i < sum.Count; i++) {
            nnAI = sum[i];
            if (nnAI.mCurAIKey == "on_furn") {
                continue;
            }
            int key = nnAI.mPetData.m_PetId;
            PetData petData = PetDataMgr.i.GetPetData(key);
            if (petData == null) {
                continue;
            }
            if (petData.m_PetId == mPetData.m_PetId) {
                continue;
            }

            sKey = petData.PetKey;
        }

        if (CommonUtils.IsEmpty(sKey)) {
            return false;
        }
        int valt = CommonUtils.GetRandomInt(0, 100);
        if (valt < 40) {
            NNPetAI petAI = PetAICtrl.i.GetBind(sKey);
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(petAI, "follow");
            if (cmdBase.tarPet == null) {
                cmdBase.tarPet = this;
                cmdBase.PlayBehvior(petAI.FollowEnd);
            }
        } else if (valt < 80) {
            NAIUtils.PlayBehavior(this, "move");
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "move");
            if (cmdBase != null) {
                cmdBase.target = null;
            }

            NNPetAI petAI = PetAICtrl.i.GetBind(sKey);
            cmdBase = NAICmdMgr.i.GetAICmd(petAI, "follow");
            if (cmdBase.tarPet == null) {
                cmdBase.tarPet = this;
                cmdBase.PlayBehvior(petAI.FollowEnd);
            }
        } else {
            NNPetAI petAI = PetAICtrl.i.GetBind(sKey);
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(petAI, "follow");
            if (cmdBase.tarPet == null) {
                cmdBase.tarPet = this;
                cmdBase.PlayBehvior(petAI.FollowEnd2);
            }
        }

        return true;
    }

    /// <summary>
    /// Collects pets whose interaction value with this pet is above 30, picks one by random index
    /// over the collected keys, and returns true when any was found.
    /// </summary>
    private bool RandIAAction() {
        DebugTool.Log("[NPetAI.RandIAAction] RandIAAction start.");

        InterData interData = null;
        string sKey = null;
        NNPetAI nnAI = null;
        Dictionary<string, InterData> tempDic = new Dictionary<string, InterData>();

        for (int i = 0; i < PetAICtrl.i.mPetList.Count; i++) {
            string currPetKey = PetAICtrl.i.mPetList[i];
            nnAI = PetAICtrl.i.GetBind(currPetKey);
            if (nnAI.mCurAIKey == "on_furn") {
                continue;
            }

            int key = nnAI.mPetData.m_PetId;
            interData = InterMgr.i.GetInterData(mPetData.m_PetId, key);
            if (interData != null && interData.val > 30) {
                tempDic[currPetKey] = interData;
            }
        }

        if (tempDic.Count <= 0) {
            return false;
        }

        int rand = CommonUtils.GetRandomInt(0, tempDic.Count);
        string[] keyArray = new string[tempDic.Count];
        tempDic.Keys.CopyTo(keyArray, 0);
        sKey = keyArray[rand];
        interData = tempDic[sKey];

        return true;
    }

    /// <summary>
    /// A pet more than 20 units from the screen centre (squared distance 400) targets the snapped
    /// centre and enters goto_screen with no command target.
    /// </summary>
    private bool DoIA_pet2human() {
        DebugTool.Log("++ DoIA_pet2human");

        Vector3 screenV = PetAICtrl.i.GetSceenCenterPos();
        if ((screenV - transform.position).sqrMagnitude < 400) {
            return false;
        }

        Vector3 nodePos = PetAICtrl.i.GetNodePos(screenV);
        SetTarget(nodePos);
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "goto_screen");
        cmdBase.target = null;
        NAIUtils.SetState(this, "ai", "goto_screen");

        return true;
    }

    /// <summary>
    /// Builds weighted candidates for the room and lets RandomHelper pick one. Bathroom: bed 3,
    /// bathtub 3. Bedroom: bed 3, mattress 3. Lobby: bed 5, a random interactable item 10, a pot in
    /// the scene 10. Park: pot 5. The yard and any room with no candidate return false.
    /// </summary>
    private bool DoIA_pet2object() {
        DebugTool.Log("++ DoIA_pet2object ", GlobalParameters.CurLocation);

        string sUserId = UserMgr.i.curVisitUserId.ToString();
        List<BagItem> list = BagMgr.i.GetPaintItemByLocation(sUserId, GlobalParameters.CurLocation);
        int len = list.Count;
        for (int i = 0; i < len; i++) {
            BagItem item = list[i];
            DebugTool.Log(i, " ", item.std.name, ", ", (PaintSubs) item.Sub);
        }

        DebugTool.Log("当前用户", sUserId, "的", GlobalParameters.CurLocation, "家具的数量为", len);

        List<RandomIATypeObj> random = new List<RandomIATypeObj>();
        bool doIA = false;
        switch (GlobalParameters.CurLocation) {
            case Location.BathRoom:
                BagItem bed1 = BagMgr.i.GetBagItemBySub(list, PaintSubs.Bed);
                if (bed1 != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Bed, 3));
                }

                BagItem bath = BagMgr.i.GetBagItemBySub(list, PaintSubs.Bath);
                if (bath != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.BathTub, 3));
                }

                RandomIATypeObj roi2 = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                if (roi2 == null) {
                    return false;
                }
                switch (roi2.Type) {
                    case RandomIAType.BathDoor:
                        IAwithDoor(House.bathRoomDoorPos);
                        doIA = true;
                        break;
                    case RandomIAType.BathWindow:
                        IAwithWindow(House.bathRoomWindowPos);
                        doIA = true;
                        break;
                    case RandomIAType.BathTub:
                        IAwithBathTub(bath);
                        doIA = true;
                        break;
                    case RandomIAType.Bed:
                        IAwithBed(bed1);
                        doIA = true;
                        break;
                }
                break;
            case Location.BedRoom:
                BagItem bed = BagMgr.i.GetBagItemBySub(list, PaintSubs.Bed);
                if (bed != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Bed, 3));
                }

                BagItem mattress = BagMgr.i.GetBagItemBySub(list, PaintSubs.Mattress);
                if (mattress != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Mattress, 3));
                }

                RandomIATypeObj roi = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                if (roi == null) {
                    return false;
                }
                switch (roi.Type) {
                    case RandomIAType.BedDoor:
                        IAwithDoor(House.bedRoomDoorPos);
                        doIA = true;
                        break;
                    case RandomIAType.BedWindow:
                        IAwithWindow(House.bedRoomWindowPos);
                        doIA = true;
                        break;
                    case RandomIAType.Bed:
                        IAwithBed(bed);
                        doIA = true;
                        break;
                    case RandomIAType.Mattress:
                        IAwithFurn(mattress);
                        doIA = true;
                        break;
                }
                break;
            case Location.Lobby:
            case Location.Lobby2:

                BagItem bed2 = BagMgr.i.GetBagItemBySub(list, PaintSubs.Bed);
                if (bed2 != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Bed, 5));
                }

                List<BagItem> paintList = GetIABagItemList(list);
                BagItem paint = GetRandBagItem(paintList);
                if (paint != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Paint, 10));
                }

                BagItem bath2 = BagMgr.i.GetBagItemBySub(list, PaintSubs.Bath);

                Transform potTf = ItemManager.GetPotInScene();
                if (potTf != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Pot, 10));
                }

                RandomIATypeObj roi1 = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                if (roi1 == null) {
                    return false;
                }

                switch (roi1.Type) {
                    case RandomIAType.YardDoor:
                        IAwithDoor(House.livingRoomDoorPos);
                        doIA = true;
                        break;
                    case RandomIAType.BathDoor:
                        IAwithDoor(House.bathRoomDoorPos);
                        doIA = true;
                        break;
                    case RandomIAType.BedDoor:
                        IAwithDoor(House.bedRoomDoorPos);
                        doIA = true;
                        break;
                    case RandomIAType.LobbyWindow:
                        IAwithWindow(House.livingRoomWindowPos);
                        doIA = true;
                        break;
                    case RandomIAType.Paint:
                        IAwithFurn(paint);
                        doIA = true;
                        break;
                    case RandomIAType.Bed:
                        IAwithBed(bed2);
                        doIA = true;
                        break;
                    case RandomIAType.Pot:
                        IAwithPot(potTf);
                        doIA = true;
                        break;
                    case RandomIAType.BathTub:
                        IAwithBathTub(bath2);
                        doIA = true;
                        break;
                }
                break;
            case Location.Yard:
                break;
            case Location.Park:
                Transform potTf2 = ItemManager.GetPotInScene();
                if (potTf2 != null) {
                    random.Add(new RandomIATypeObj(RandomIAType.Pot, 5));
                }

                RandomIATypeObj roi3 = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                if (roi3 == null) {
                    return false;
                }

                switch (roi3.Type) {
                    case RandomIAType.Pot:
                        IAwithPot(potTf2);
                        doIA = true;
                        break;
                }
                break;
        }
        return doIA;
    }

    /// <summary>
    /// Doors and windows are always present, so every room gets equal weight 1 per candidate: two
    /// in the bathroom and bedroom, four in the lobby. Yard and park return false.
    /// </summary>
    private bool DoIA_pet2StaticObject() {
        DebugTool.Log("++ DoIA_pet2StaticObject ", GlobalParameters.CurLocation);

        string sUserId = UserMgr.i.curVisitUserId.ToString();
        List<BagItem> list = BagMgr.i.GetPaintItemByLocation(sUserId, GlobalParameters.CurLocation);
        int len = list.Count;
        for (int i = 0; i < len; i++) {
            BagItem item = list[i];
            DebugTool.Log(i, " ", item.std.name, ", ", (PaintSubs) item.Sub);
        }

        DebugTool.Log("当前用户", sUserId, "的", GlobalParameters.CurLocation, "家具的数量为", len);

        List<RandomIATypeObj> random = new List<RandomIATypeObj>();
        bool doIA = false;

        switch (GlobalParameters.CurLocation) {
            case Location.BathRoom:
                {
                    random.Add(new RandomIATypeObj(RandomIAType.BathDoor, 1));
                    random.Add(new RandomIATypeObj(RandomIAType.BathWindow, 1));

                    RandomIATypeObj roi = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                    switch (roi.Type) {
                        case RandomIAType.BathDoor:
                            IAwithDoor(House.bathRoomDoorPos);
                            doIA = true;
                            break;
                        case RandomIAType.BathWindow:
                            IAwithWindow(House.bathRoomWindowPos);
                            doIA = true;
                            break;
                    }
                    break;
                }
            case Location.BedRoom:
                {
                    random.Add(new RandomIATypeObj(RandomIAType.BedDoor, 1));
                    random.Add(new RandomIATypeObj(RandomIAType.BedWindow, 1));

                    RandomIATypeObj roi = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                    switch (roi.Type) {
                        case RandomIAType.BedDoor:
                            IAwithDoor(House.bedRoomDoorPos);
                            doIA = true;
                            break;
                        case RandomIAType.BedWindow:
                            IAwithWindow(House.bedRoomWindowPos);
                            doIA = true;
                            break;
                    }
                    break;
                }
            case Location.Lobby:
            case Location.Lobby2:
                {
                    random.Add(new RandomIATypeObj(RandomIAType.YardDoor, 1));
                    random.Add(new RandomIATypeObj(RandomIAType.BathDoor, 1));
                    random.Add(new RandomIATypeObj(RandomIAType.BedDoor, 1));
                    random.Add(new RandomIATypeObj(RandomIAType.LobbyWindow, 1));

                    RandomIATypeObj roi = RandomHelper.GetRandomObj<RandomIATypeObj>(random);
                    switch (roi.Type) {
                        case RandomIAType.YardDoor:
                            IAwithDoor(House.livingRoomDoorPos);
                            doIA = true;
                            break;
                        case RandomIAType.BathDoor:
                            IAwithDoor(House.bathRoomDoorPos);
                            doIA = true;
                            break;
                        case RandomIAType.BedDoor:
                            IAwithDoor(House.bedRoomDoorPos);
                            doIA = true;
                            break;
                        case RandomIAType.LobbyWindow:
                            IAwithWindow(House.livingRoomWindowPos);
                            doIA = true;
                            break;
                    }
                    break;
                }
            case Location.Yard:
                break;
            case Location.Park:
                break;
        }

        return doIA;
    }

    /// <summary>
    /// Stops 40 units short of the door, on the pet's side, and hands one of doorActs to the
    /// ia_with_no_paint behaviour.
    /// </summary>
    private void IAwithDoor(Transform target) {
        DebugTool.LogWarning("IAwithDoor : ", target.name);
        IAwithDoor(target.localPosition);
    }

    private void IAwithDoor(Vector3 pos) {
        DebugTool.LogWarning("IAwithDoor : ", pos);

        SetTarget(transform, pos, 40);

        int rand = CommonUtils.GetRandomInt(0, doorActs.Count);
        string sBehav = doorActs[rand];

        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "ia_with_no_paint");
        cmdBase.target = sBehav;

        NAIUtils.PlayBehavior(this, "ia_with_no_paint");
    }

    private void IAwithWindow(Transform target) {
        DebugTool.LogWarning("IAwithDoor : ", target.name);
        IAwithWindow(target.localPosition);
    }

    /// <summary>
    /// 与窗户互动
    /// </summary>
    /// <param name="pos">Position.</param>
    private void IAwithWindow(Vector3 pos) {
        DebugTool.LogWarning("IAwithDoor : ", pos);

        SetTarget(transform, pos, 50);

        int rand = CommonUtils.GetRandomInt(0, windowActs.Count);
        string sBehav = windowActs[rand];
        
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "ia_with_no_paint");
        cmdBase.target = sBehav;

        NAIUtils.PlayBehavior(this, "ia_with_no_paint");
    }

    /// <summary>
    /// Stops 130 units short of the tub and picks from bathActs.
    /// </summary>
    private void IAwithBathTub(BagItem item) {
        DebugTool.LogWarning("IAwithBathTub : ", item.std.name);

        Transform paintTf = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
        SetTarget(transform, paintTf, 130);

        int rand = CommonUtils.GetRandomInt(0, bathActs.Count);
        string sBehav = bathActs[rand];

        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "ia_with_no_paint");
        cmdBase.target = sBehav;

        NAIUtils.PlayBehavior(this, "ia_with_no_paint");
    }

    /// <summary>
    /// Keeps only items whose Sub is one of the listed kinds, and returns null for an empty list.
    /// </summary>
    private List<BagItem> GetIABagItemList(List<BagItem> list) {
        int len = list.Count;
        if ((list == null) || (len == 0)) {
            return null;
        }

        List<BagItem> retList = new List<BagItem>();
        for (int i = 0; i < len; i++) {
            BagItem item = list[i];
            switch (item.Sub) {
                case (int) PaintSubs.Bed:
                case (int) PaintSubs.Window:
                case (int) PaintSubs.Door:
                case (int) PaintSubs.Table:
                case (int) PaintSubs.Chair:
                case (int) PaintSubs.Sofa:
                case (int) PaintSubs.Mattress:
                case (int) PaintSubs.Speaker:
                case (int) PaintSubs.Bath:
                case (int) PaintSubs.Ball:
                case (int) PaintSubs.Drum:
                case (int) PaintSubs.Cabinet:
                    retList.Add(item);
                    //1：床，2：窗户，3：门，4：桌子，5：椅子，6：沙发，7：花，8：杯子，9：饮料，10：自由，11：垫子，12：喇叭，13：花瓶，14：抱枕，15浴缸，16：拖鞋，17：球，18：地灯，19：鼓，20：柜子，21书
                    break;
            }
        }
        DebugTool.LogWarning("当前场景中可以互动的物品有", retList.Count, "个");
        return retList;
    }

    /// <summary>
    /// Picks one item by random index, or null for an empty or missing list.
    /// </summary>
    private BagItem GetRandBagItem(List<BagItem> list) {
        if ((list == null) || (list.Count == 0)) {
            return null;
        }

        int len = list.Count;
        int rand = CommonUtils.GetRandomInt(0, len);
        return list[rand];
    }

    /// <summary>
    /// Aims at a point in front of the bed: half the collider's depth plus 50, or 110 without a
    /// collider. Example: depth 120 gives 60 + 50 = 110 in front, and SetTarget then stops 10 units
    /// short of that. Only one pet may hold a bed: without a PaintItemSrc or when another pet holds
    /// it, the target is still set but the state stays unchanged.
    /// </summary>
    public void IAwithBed(BagItem item) {
        Transform itemTf = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
        if (itemTf == null) {
            return;
        }

        Collider col = itemTf.GetComponent<Collider>();
        Vector3 targetV = itemTf.position + itemTf.forward * 110;
        if (col != null) {
            targetV = itemTf.position + itemTf.forward * (col.bounds.size.z / 2 + 50);
        }

        SetTarget(transform, targetV, 10);

        PaintItemSrc src = itemTf.GetComponent<PaintItemSrc>();
        if (src == null || src.tarPet != null) {
            return;
        }
        src.tarPet = this;
        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "on_bed");
        cmdBase.targetTf = itemTf;
        cmdBase.target = item;
        NAIUtils.SetState(this, "on_furn", "on_bed", OnFurnCallback, item);
    }

    /// <summary>
    /// Beds go to IAwithBed. Other furniture aims the full BoxCollider depth plus 50 in front and
    /// fills the on_furn command before the claim check, then claims the item and enters on_furn.
    /// </summary>
    public void IAwithFurn(BagItem item) {
        DebugTool.LogWarning("IAwithFurn : ", item.std.name);

        if (item.std.Sub == (int) PaintSubs.Bed) {
            IAwithBed(item);
            return;
        }

        Transform itemTf = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
        if (itemTf == null) {
            return;
        }
        Vector3 targetV = itemTf.position + itemTf.forward * (itemTf.GetComponent<BoxCollider>().bounds.size.z + 50);
        SetTarget(targetV);

        NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "on_furn");
        cmdBase.targetTf = itemTf;
        cmdBase.target = item;

        PaintItemSrc src = (cmdBase.targetTf).GetComponent<PaintItemSrc>();
        if (src == null || src.tarPet != null) {
            return;
        }

        src.tarPet = this;

        NAIUtils.SetState(this, "on_furn", "on_furn", OnFurnCallback, item);
    }

    private void OnFurnCallback(NAICallbackDelegateParam param) {
    }


    /// <summary>
    /// A pet below stage 3 of hunger or thirst goes to eat or drink from the pot. Otherwise it
    /// claims the pot with isTake and carries it away; a pot already taken or being dragged is left
    /// alone. Taking ends every pet's eating or drinking at that pot.
    /// </summary>
    private void IAwithPot(Transform potTf) {
        bool isDrinking = false;
        FoodPot pot = potTf.GetComponent<FoodPot>();
        WaterPot pot2 = potTf.GetComponent<WaterPot>();

        if (pot != null) {
            if (mPetData.m_eat.GetStage() < 3) {
                isDrinking = true;
            } else {
                if (pot.isTake || pot.isDraged) {
                    return;
                } else {
                    pot.isTake = true;
                }
            }
        } else if (pot2 != null) {
            if (mPetData.m_drink.GetStage() < 3) {
                isDrinking = true;
            } else {
                if (pot2.isTake || pot2.isDraged) {
                    return;
                } else {
                    pot2.isTake = true;
                }
            }
        } else {
            return;
        }

        if (isDrinking) { //过去吃
            if (pot != null) {
                StartEat(pot);
            } else {
                StartDrink(pot2);
            }
        } else { //去拿
            NAICmdBase cmdBase = NAICmdMgr.i.GetAICmd(this, "take");
            cmdBase.targetTf = potTf;
            SetState("humer");
            NAIUtils.PlayBehavior(this, "take", EndTake);

            if (pot != null) {
                pot.AllEndEat(true);
            } else if (pot2 != null) {
                pot2.AllEndDrink(true);
            }
        }
    }

    private void EndTake(NAICallbackDelegateParam param) {
        NAIUtils.SetState(this, "ai", "dz_ai");
    }

    /// <summary>
    /// Destroys both pots at once, not at frame end, and clears whatever hangs under both partners'
    /// take anchors so no carried bowl remains.
    /// </summary>
    public void DestroyImmediateFoodOrWater() {
        if (waterPot != null) {
            DestroyImmediate(waterPot.gameObject);
        }

        if (foodPot != null) {
            DestroyImmediate(foodPot.gameObject);
        }

        if (interNNAIMy != null) {
            GameTool.DestroyAllChild(interNNAIMy.petModeCtrl.mTfTake);
            interNNAIMy.waterPot = null;
            interNNAIMy.foodPot = null;
        }

        if (interNNAIOther != null) {
            GameTool.DestroyAllChild(interNNAIOther.petModeCtrl.mTfTake);
            interNNAIOther.waterPot = null;
            interNNAIOther.foodPot = null;
        }
    }

#endregion

    /// <summary>
    /// Objects bound to this pet; OnDestroy destroys them with it.
    /// </summary>
    private List<GameObject> objFollowList = new List<GameObject>();

    private void OnDestroy() {
        for (int i = 0; i < objFollowList.Count; i++) {
            GameObject obj = objFollowList[i];
            Destroy(obj);
        }

        objFollowList.Clear();
    }

    public void RemoveFollowItem(GameObject obj) {
        objFollowList.Remove(obj);
    }
    
    /// <summary>
    /// Returns the first object with this name, or null.
    /// </summary>
    public GameObject GetFollowItem(string name) {
        for (int i = 0; i < objFollowList.Count; i++) {
            GameObject obj = objFollowList[i];
            if (name == obj.name) {
                return obj;
            }
        }

        return null;
    }

    /// <summary>
    /// Duplicates are ignored, so each object is destroyed only once in OnDestroy.
    /// </summary>
    public void AddFollowItem(GameObject obj) {
        if (objFollowList.Contains(obj)) {
            return;
        }

        objFollowList.Add(obj);
    }

    /// <summary>
    /// Collider objects registered for this pet; hide and activate skip entries already destroyed.
    /// </summary>
    List<GameObject> colliderCubeList = new List<GameObject>();

    public void AddColliderCube(GameObject obj) {
        if (!colliderCubeList.Contains(obj)) {
            colliderCubeList.Add(obj);
        }
    }

    public void HideAllColliderCube() {
        int count = colliderCubeList.Count;
        for (int i = 0; i < count; i++) {
            if (colliderCubeList[i] != null) {
                colliderCubeList[i].SetActive(false);
            }
        }
    }

    public void ActiveAllColliderCube() {
        int count = colliderCubeList.Count;
        for (int i = 0; i < count; i++) {
            if (colliderCubeList[i] != null) {
                colliderCubeList[i].SetActive(true);
            }
        }
    }
}
