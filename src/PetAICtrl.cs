/*
 * Spawns, registers and positions the pet characters of the current scene, and switches them
 * between room, yard, park, bath, dress, training and two-pet interaction behaviour. One instance
 * is published through the static i in Awake and kept across scene loads. It keeps a
 * key-to-NNPetAI dictionary plus ordered key lists split into the local user's pets and everyone
 * else's; Bind and ReleaseBind keep all four in step. Callers run InitAI, directly or through an
 * InitAt method, before generating pets, because new pets receive mCurrAIKey. CurrPetAI, MyPetAI
 * and OtherPetAI track the focused pets, swap their shadow textures and mirror the choice into
 * user data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;

public class PetAICtrl : MonoBehaviour {
    
    /// <summary>
    /// Park bounds passed to SetValidRect by InitAtPark; GenerateParkPet also clamps the local
    /// pet's spawn point to this x/z range.
    /// </summary>
    private const int X_MIN_PARK = -700;
    private const int X_MAX_PARK = 700;
    private const int Z_MIN_PARK = -300;
    private const int Z_MAX_PARK = 300;

    private const int MAX_CNT_X = 5;
    /// <summary>
    /// Per-index x spacing for lining up onlookers in bath and dress modes: the pet at list index k
    /// is placed DISTANCE_X * k further toward lower x.
    /// </summary>
    private const int DISTANCE_X = 20;
    /// <summary>
    /// Base term of the horizontal spread in GetRandomPosAroundCameraView, where 100 per pet is
    /// added to it before the sum is scaled by screen width.
    /// </summary>
    private const int DISTANCE_Z = 50;

    /// <summary>
    /// Sitting-room bounds. The z pair is also reused for the bedroom and bathroom rectangles,
    /// which substitute only their own x pair.
    /// </summary>
    private const int X_MIN_SITTING = -330;
    private const int X_MAX_SITTING = 510;
    private const int Z_MIN_SITTING = -280;
    private const int Z_MAX_SITTING = 10;
	
	/// <summary>
	/// Bathroom and bedroom x bounds below are each combined with the sitting-room z bounds in
	/// InitAtBathroom and InitAtBedroom.
	/// </summary>
	private const int X_MIN_BATH = 600;
    private const int X_MAX_BATH = 920;
	
	private const int X_MIN_BED = -826;
    private const int X_MAX_BED = -286;

    /// <summary>
    /// Yard bounds. InitAtYard and GetRandomPosInCameraView compute yard z downward from
    /// Z_MAX_YARD, so new yard pets start near the maximum-z edge of this range.
    /// </summary>
    private const int X_MIN_YARD = -810;
    private const int X_MAX_YARD = 800;
    private const int Z_MIN_YARD = -2200;
    private const int Z_MAX_YARD = -950;

    //===========需显示在 PetsUI 中的宠物
    private Dictionary<string, NNPetAI> mPetDict = new Dictionary<string, NNPetAI>();
    /// <summary>
    /// Every registered key in bind order. defaultPetAI takes index 0 and ResetPetIdx numbers pets
    /// by these positions. Each key appears once because AddToList skips duplicates.
    /// </summary>
    public List<string> mPetList = new List<string>();
    /// <summary>
    /// Keys whose text contains the local user's id string, as tested by IsMyPet; every other key
    /// goes to mOtherPetList. PetListInCurScene hands out one of the two.
    /// </summary>
    public List<string> mMyPetList = new List<string>();
    public List<string> mOtherPetList = new List<string>();
    //===========需显示在 PetsUI 中的宠物

    #region temp_define

    private Vector3 mBathPos0 {
        // Room-specific anchor chosen from the current location. Any location other than the
        // bathroom, either lobby or the bedroom yields Vector3.zero.
        get {
            if (GlobalParameters.CurLocation == Location.BathRoom) {
                return new Vector3(765, 0, 0);
            } else if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2) {
                return new Vector3(130, 0, 0);
            } else if (GlobalParameters.CurLocation == Location.BedRoom) {
                return new Vector3(-635, 0, 0); 
            }
            return Vector3.zero;
        }
    }
    /// <summary>
    /// Same anchors as mBathPos0, except that the lobby height follows the current floor and the
    /// bedroom x is -675. EnterBathMode keeps only y and z and replaces x with the bathing pet's
    /// own x.
    /// </summary>
    private Vector3 mBathPos1 {
        get {
            if (GlobalParameters.CurLocation == Location.BathRoom) {
                return new Vector3(765, 0, 0);
            } else if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2) {
                return new Vector3(130, GlobalParameters.CurFloorPositionY, 0);
            } else if (GlobalParameters.CurLocation == Location.BedRoom) {
                return new Vector3(-675, 0, 0);
            }
            return Vector3.zero;
        }
    }
    /// <summary>
    /// Rotations applied on bath exit (mBathRot0) and bath entry (mBathRot1, turned -45 degrees
    /// about y).
    /// </summary>
    private Vector3 mBathRot0 = Vector3.zero;
    private Vector3 mBathRot1 = new Vector3(0, -45, 0);

    private Vector3 vBathDoorLeft = new Vector3(720, 0, -110);
    private Vector3 vBathDoorRight = new Vector3(620, 0, -110);

    private Vector3 vBedDoorLeft = new Vector3(-206, 0, -110);
    private Vector3 vBedDoorRight = new Vector3(-296, 0, -110);

    private Vector3 vLoobyDoorFront = new Vector3(360, 0, -274);

    /// <summary>
    /// Offset tables read pairwise by GetScreenPos: entry n of each table is added to the crowd
    /// centre's x and z for the pet in slot n. The z table has the same length, so an index that
    /// passes the x-table length check is valid in both. Higher indices fall back to the centre
    /// itself.
    /// </summary>
    private static int[] screenPosXArr = new int[]{
        0, 15, -15, 30, -30, 45, -45, 5, -5, 20,
        -20, 35, -35, 50, -50, 65, -65, 0, 20, -20,
        40, -40, 60, -60, 80, -80, 100, -100, 120, -120,
        140, -140, 0, 20, -20, 40, -40, 60, -60, 80,
        -80, 100, -100, 120, -120, 140, -140, 0, 20, -20,
        40, -40, 60, -60, 80, -80, 100, -100, 120, -120,
        140, -140,
    };

    private static int[] screenPosZArr = new int[]{
        0, 0, 0, 0, 0, 0, 0, 15, 15, 15,
        15, 15, 15, 15, 15, 15, 15, 30, 30, 30,
        30, 30, 30, 30, 30, 30, 30, 30, 30, 30,
        30, 30, 45, 45, 45, 45, 45, 45, 45, 45,
        45, 45, 45, 45, 45, 45, 45, 60, 60, 60,
        60, 60, 60, 60, 60, 60, 60, 60, 60, 60,
        60, 60, 
    };
    /// <summary>
    /// Fixed key under which InitAtTestAnim binds its single pet and which DftPetAI looks up.
    /// </summary>
    public static string _dftPet1 = "1_1";
    
    #endregion
    
    /// <summary>
    /// Reads the item layer from the shared GlobalParameters instance on every access rather than
    /// caching it.
    /// </summary>
    public Transform ItemTier {
        get { return GlobalParameters.Instance.itemTier; }
    }

    #region 静态对象，更改需谨慎
    static PetAICtrl _i;
    /// <summary>
    /// Singleton accessor. _i is set in Awake, so it is null before any instance wakes and points
    /// at the most recently woken instance afterwards.
    /// </summary>
    public static PetAICtrl i {
        get {
            return _i;
        }
    }
    #endregion
    /// <summary>
    /// Shadow textures loaded in Awake. The normal one marks unselected pets, the G variant marks
    /// MyPetAI and the B variant marks OtherPetAI.
    /// </summary>
    public Texture texShadowNormal;
    public Texture texShadowChooseB;
    public Texture texShadowChooseG;
	/// <summary>
	/// Registers the singleton and caches the transform first, because every generated pet is
	/// parented to mTfThis. DontDestroyOnLoad keeps the controller and its child pets alive across
	/// scene loads. The four AI config managers are initialised here, before any pet receives an AI
	/// key, and the shadow textures are loaded once for use by the focus setters.
	/// </summary>
	void Awake () {
        _i = this;
        mTfThis = transform;
        DontDestroyOnLoad(gameObject);
        AIAnimCfgMgr.i.Init();
        AIActionCfgMgr.i.Init();
        AIStateCfgMgr.i.Init();
        NewAICfgMgr.i.Init();
        texShadowNormal = UnityTools.GetResources<Texture>("Texture/shadow", true);
        texShadowChooseB = UnityTools.GetResources<Texture>("Texture/shadow_b", true);
        texShadowChooseG = UnityTools.GetResources<Texture>("Texture/shadow_g", true);
	}

    #region 需要改变的对象
    private Transform itemTier;
    /// <summary>
    /// Location and AI chosen by the latest InitAI or SetAI. mCurrAIKey is what each newly
    /// generated pet receives through SetAI, so InitAI has to run before pets are generated.
    /// </summary>
    public AILocation mCurrAILoc;
    public BaseAI mCurrAI;
    public string mCurrAIKey;
    public Transform mTfThis;
    /// <summary>
    /// Pet targeted by EnterBathMode and ExitBathMode. It must be assigned before EnterBathMode
    /// runs, which dereferences it without a check.
    /// </summary>
    public NNPetAI CurBathPet;
    [HideInInspector]
    public bool mIsInBath = false;
	[HideInInspector]
    public bool mIsInTrain = false;
    private NNPetAI _dressPet;
    /// <summary>
    /// Last pet the local user had selected. The MyPetAI setter stores the outgoing selection here,
    /// and the generators use it to restore focus after a scene change.
    /// </summary>
    public PetData myLastSelPetData;
    /// <summary>
    /// _currPetAI is the latest focus from either side, while _myPetAI and _otherPetAI hold one pet
    /// per side. The CurrPetAI setter routes each value into the matching per-side property.
    /// </summary>
    private NNPetAI _currPetAI;//当前属于焦点宠物
    private NNPetAI _currNPetAI;
    private NNPetAI _myPetAI;//当前显示我的宠物
    private NNPetAI _myNPetAI;
    private NNPetAI _otherPetAI;//当前显示互动宠物
    private NNPetAI _otherNPetAI;

    /// <summary>
    /// Valid rectangle written by SetValidRect and read by the random and screen-centre helpers.
    /// All four are zero until the first call; in that state GetRandomPos yields x and z of 0
    /// before snapping.
    /// </summary>
    private int _xmin = 0;
    private int _xmax = 0;
    private int _zmin = 0;
    private int _zmax = 0;
    #endregion
   
    /// <summary>
    /// InitAI with its default argument destroys every existing pet child. This prepares an empty
    /// sitting room whose pets are then generated with the sitting-room AI key.
    /// </summary>
    public void InitAtSittingRoom() {
        InitAI(AILocation.SittingRoom);
        SetValidRect(X_MIN_SITTING, X_MAX_SITTING, Z_MIN_SITTING, Z_MAX_SITTING);
    }

    // 我的休息室
    public void GenPetAtMySittingRoom(UserData myUserData) {
        if (myUserData == null) {
            return;
        }
        // Clearing CurrPetAI also clears MyPetAI, which moves the current selection into
        // myLastSelPetData before any new pets are bound.
        CurrPetAI = null;
        List<PetData> mMyAllPetData = myUserData.GetAllVisablePetDatas();
        
        for (int i = 0; i < mMyAllPetData.Count; i++) {
            PetData petData = mMyAllPetData[i];
			// Pets of type 0 are skipped when filling the room.
			if(petData.m_PetType == 0)
				continue;
            GenPetAtMySittingRoom(petData);
        }
        // Focus priority: the main pet if it belongs to the local user and was spawned, then the
        // last selected pet, then the first key in mMyPetList that is in the dictionary. If none
        // of these applies, CurrPetAI stays null.
        if (UserMgr.i.MyUserData.m_MainPetData != null && UserMgr.i.MyUserData.m_MainPetData.IsMy && mPetDict.ContainsKey(UserMgr.i.MyUserData.m_MainPetData.PetKey)) {
            CurrPetAI = mPetDict[UserMgr.i.MyUserData.m_MainPetData.PetKey];
        } else if (myLastSelPetData != null && mPetDict.ContainsKey(myLastSelPetData.PetKey)) {
            CurrPetAI = mPetDict[myLastSelPetData.PetKey];
        } else {
            for (int i = 0; i < mMyPetList.Count; i++) {
                if (mPetDict.ContainsKey(mMyPetList[i])) {
                    CurrPetAI = mPetDict[mMyPetList[i]];
                    break;
                }
            }
        }
        // Hands off to a one-second delayed walk to the screen centre.
        EnterMySittingRoomAI();
    }

    // 我的休息室 （单个）
    public void GenPetAtMySittingRoom(PetData petData) {
        // Returns early when the pet is not visible to the local user. Outside the yard, store 1
        // pets spawn only in Lobby and store 2 pets only in Lobby2; other store values pass.
        // Example: a store 2 pet with CurLocation Lobby is skipped.
        if (petData == null || !petData.IsVisible(UserMgr.i.MyUserId)) {
            return;
        }
        if (GlobalParameters.CurLocation != Location.Yard) {
            if (petData.store == 1 && GlobalParameters.CurLocation != Location.Lobby) {
				return;
			} else if (petData.store == 2 && GlobalParameters.CurLocation != Location.Lobby2) {
				return;
			}
        }
        GenPetAtSittingRoom(petData);
    }

    /// <summary>
    /// Creates the pet under this controller and places it at the current room's entry spot. It
    /// then gives the pet the next global idx and the current AI key and binds it. mIsMyPet is set
    /// true here; the side list the key joins in Bind still depends only on the key text.
    /// </summary>
    public void GenPetAtSittingRoom(PetData petData) {
        if (petData == null) {
            return;
        }
        string petKey = petData.PetKey;
        GameObject gPet = PetFactory.GeneratePetByData(petData, mTfThis);
        gPet.transform.localPosition = GetRandomPosInCameraView();

        NNPetAI thePetAI = gPet.GetComponent<NNPetAI>();

        thePetAI.idx = NNPetAI.allPetsId++;
        thePetAI.mIsMyPet = true;
        thePetAI.SetAI(mCurrAIKey, true);

        Bind(petKey, gPet);
    }
	
	/// <summary>
	/// Same steps as GenPetAtSittingRoom, but position and mIsMyPet are left untouched. Callers
	/// such as GenPetYard set ownership afterwards.
	/// </summary>
	public NNPetAI GenPet(PetData petData){
        if (petData == null) {
            return null;
        }

        string petKey = petData.PetKey;
        GameObject gPet = PetFactory.GeneratePetByData(petData, mTfThis);
		
        NNPetAI thePetAI = gPet.GetComponent<NNPetAI>();
        
        thePetAI.idx = NNPetAI.allPetsId++;
        thePetAI.SetAI(mCurrAIKey, true);
        Bind(petKey, gPet);
		return thePetAI;
	}

    // 其他人的休息室
    public void GenPetAtOtherSittingRoom(UserData myUserData, UserData tUserData) {
        // When visiting another user, the local user's pets are filtered by fromLoc2Street, the
        // location left for the street. The host's pets are filtered by the current location.
        if (myUserData == null || tUserData == null) {
            return;
        }
        CurrPetAI = null;
        #region 我的宠物
        List<PetData> mMyAllPetData = myUserData.GetAllVisablePetDatas();
        for (int i = 0; i < mMyAllPetData.Count; i++) {
            PetData petData = mMyAllPetData[i];
            // The last selected pet is generated whatever its store value. For the rest, store 1
            // pets need fromLoc2Street to be Lobby, BedRoom or BathRoom and store 2 pets need
            // Lobby2. When it is the yard, every pet passes.
            bool isLastSel = myLastSelPetData != null && myLastSelPetData.m_PetId == petData.m_PetId;
            if (!isLastSel && GlobalParameters.fromLoc2Street != Location.Yard) {
                if (petData.store == 1 && GlobalParameters.fromLoc2Street != Location.Lobby && GlobalParameters.fromLoc2Street != Location.BedRoom
                    && GlobalParameters.fromLoc2Street != Location.BathRoom) {
                    continue;
                } else if (petData.store == 2 && GlobalParameters.fromLoc2Street != Location.Lobby2) {
                    continue;
                }
            }
            string petKey = petData.PetKey;
            GameObject gPet = PetFactory.GeneratePetByData(petData, mTfThis);
            gPet.transform.localPosition = GetRandomPosInCameraView();

            NNPetAI thePetAI = gPet.GetComponent<NNPetAI>();
            thePetAI.idx = NNPetAI.allPetsId++;
            thePetAI.mIsMyPet = true;
            thePetAI.SetAI(mCurrAIKey, true);

            Bind(petKey, gPet);
        }
        // Restores the local focus first. The host block below may then replace _currPetAI while
        // MyPetAI keeps this pet, because CurrPetAI routes each value by ownership.
        if (myLastSelPetData != null && mPetDict.ContainsKey(myLastSelPetData.PetKey)) {
            CurrPetAI = mPetDict[myLastSelPetData.PetKey];
        }
        
        #endregion

        #region 对方宠物
        // Cleared so the loop picks a fresh selection: the host's main pet if it belongs to the
        // host, otherwise the first belonging pet in list order. Example: with pets A (not main)
        // then B (main), both belonging, A is picked first and then B replaces it.
        tUserData.CurSelPetData = null;
        List<PetData> tAllPetData = tUserData.GetAllVisablePetDatas();
        for (int i = 0; i < tAllPetData.Count; i++) {
            PetData petData = tAllPetData[i];

            if (GlobalParameters.CurLocation != Location.Yard) {
                if (petData.store == 1 && GlobalParameters.CurLocation != Location.Lobby) {
                    continue;
                } else if (petData.store == 2 && GlobalParameters.CurLocation != Location.Lobby2) {
                    continue;
                }
            }

            string petKey = petData.PetKey;
            GameObject gPet = PetFactory.GeneratePetByData(petData, mTfThis);
            // false selects the placement used for other users' pets in the lobby branch.
            gPet.transform.localPosition = GetRandomPosInCameraView(false);

            NNPetAI thePetAI = gPet.GetComponent<NNPetAI>();
            thePetAI.idx = NNPetAI.allPetsId++;
            thePetAI.mIsMyPet = false;
            thePetAI.SetAI(mCurrAIKey, true);

            Bind(petKey, gPet);
            if (petData.m_PetId == tUserData.m_nMainPetID || tUserData.CurSelPetData == null) {
                if (petData.IsBelong(tUserData.userId)) {
                    tUserData.CurSelPetData = petData;
                }
            }
        }
        // Focusing a host pet that is not the local user's goes through OtherPetAI, which also
        // opens the interaction UI with both current pets.
        if (tUserData.CurSelPetData != null && mPetDict.ContainsKey(tUserData.CurSelPetData.PetKey)) {
            CurrPetAI = mPetDict[tUserData.CurSelPetData.PetKey];
        }
        
        #endregion
        
        // Walks pets into view immediately, without the one-second delay used in the local user's
        // own room.
        EnterOtherSittingRoomAI();
    }

    #region 切换场景后，进入操作模式
    private void EnterMySittingRoomAI() {
        StartCoroutine(WaitFormScreen());
    }
    /// <summary>
    /// Waits one second, then moves pets only if the player is still in the bathroom, bedroom or
    /// either lobby. If the location changed meanwhile, the coroutine ends without moving anything.
    /// </summary>
    private IEnumerator WaitFormScreen()
    {
        yield return new WaitForSeconds(1f);
        if (GlobalParameters.CurLocation != Location.BathRoom && GlobalParameters.CurLocation != Location.BedRoom && GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.Lobby2)
        {
            yield break;
        }
        AllPetGotoScreen(true);
    }
    private void EnterOtherSittingRoomAI() {
        AllPetGotoScreen(true);
    }
    #endregion

    #region 带AI代码的显示
    /// <summary>
    /// Keeps existing pets (bDestroy false) and uses the bedroom x bounds with the sitting-room z
    /// bounds. Every bound pet is teleported to the bedroom door area and then walked into view.
    /// </summary>
    public void InitAtBedroom() {
        InitAI(AILocation.SittingRoom, false);
        SetValidRect(X_MIN_BED, X_MAX_BED, Z_MIN_SITTING, Z_MAX_SITTING);
        for (int i = 0; i < mPetList.Count; i++) {
            Transform tf = GetBind(mPetList[i]).transform;
            tf.localPosition = GetRandomPosInCameraView();
        }
		AllPetGotoScreen(true);
    }
    /// <summary>
    /// Like InitAtBedroom, but each pet is switched to the room AI in its ai/zl_ai state, and the
    /// walk into view waits one second through WaitFormScreen.
    /// </summary>
    public void InitAtBathroom() {
        InitAI(AILocation.BathRoom, false);
        SetValidRect(X_MIN_BATH, X_MAX_BATH, Z_MIN_SITTING, Z_MAX_SITTING);
        for (int i = 0; i < mPetList.Count; i++) {
            NNPetAI pet = GetBind(mPetList[i]);
            pet.transform.localPosition = GetRandomPosInCameraView();
            pet.SetAI("room", true);
            NAIUtils.SetState(pet, "ai", "zl_ai");
        }
		StartCoroutine(WaitFormScreen());
    }
    /// <summary>
    /// The bathing pet keeps its x but takes the anchor's y and z and faces mBathRot1. It stops
    /// moving and ends eating, drinking and touching before switching to the bath AI, so none of
    /// those actions runs on under it.
    /// </summary>
    public void EnterBathMode() {
        if (mIsInBath == false) {
            mIsInBath = true;
            Vector3 pos = mBathPos1;
            pos.x = CurBathPet.transform.localPosition.x;
            CurBathPet.transform.localPosition = pos;
            CurBathPet.transform.localEulerAngles = mBathRot1;
            if (CurBathPet.isMoving) {
                CurBathPet.ForceStop("stand");
            }
            CurBathPet.EndDrink();
            CurBathPet.EndEat();
            CurBathPet.EndTouch();
            CurBathPet.SetAI("bath", true);

            Vector3 pos2 = CurBathPet.transform.position;

            // Every other pet ends its own actions and watches the bather through view_bath. It is
            // placed at x = bather x - 30 - 20 * k and z = bather z - 80, where k is its index in
            // mPetList, so the bather's own index leaves a gap. Example: bather x 700 and k = 2
            // give 630.
            for (int k = 0; k < i.mPetList.Count; k++) {
                string petKey = i.mPetList[k];
                if (CurBathPet.mPetData.PetKey == petKey) {
                    continue;
                }
                NNPetAI otherPet = i.GetBind(petKey);

                otherPet.EndDrink();
                otherPet.EndEat();
                otherPet.EndTouch();

                NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(otherPet, "view_bath");
                comCmd.targetTf = CurBathPet.transform;
                comCmd.PlayBehvior();

                Vector3 v3 = otherPet.transform.localPosition;
                v3.x = pos2.x - 30 - DISTANCE_X * k;
                v3.z = pos2.z - 80;
                otherPet.transform.localPosition = v3;
                otherPet.transform.localEulerAngles = Vector3.zero;
            }
            // The camera is moved using the anchor with the pet's x.
            House.i.CamEnterBathMode(pos);
        }
    }

    /// <summary>
    /// Runs only while in bath mode. It restores the bather's AI and rotation, sends every pet back
    /// into view and returns the camera.
    /// </summary>
    public void ExitBathMode() {
        if (mIsInBath) {
            mIsInBath = false;
            CurBathPet.ResetAI();
            CurBathPet.transform.localEulerAngles = mBathRot0;
            PetAICtrl.i.AllPetGotoScreen(true);
            House.i.CamExitBathMode();
        }
    }

    /// <summary>
    /// Keeps pets already present and adds the visited user's yard pets through GenPetYard. Every
    /// bound pet, old or new, gets a fresh idx, the room AI and a spot whose z is Z_MAX_YARD minus
    /// 100 to 200. Example: 150 gives -1100, inside the yard range of -2200 to -950.
    /// </summary>
    public void InitAtYard() {
        InitAI(AILocation.SittingRoom, false);
        SetValidRect(X_MIN_YARD, X_MAX_YARD, Z_MIN_YARD, Z_MAX_YARD);
        GenPetYard(UserMgr.i.VisitData);
        for (int i = 0; i < mPetList.Count; i++) {
            NNPetAI pet = GetBind(mPetList[i]);
			pet.idx = NNPetAI.allPetsId++;
            pet.SetAI("room", true);
            NAIUtils.SetState(pet, "ai", "zl_ai");
            Vector3 pos = GetRandomPosInCameraView();
            pos.z = Z_MAX_YARD - CommonUtils.GetRandomInt(100, 200);
            pet.transform.localPosition = pos;
        }
		AllPetGotoScreen(true);
    }

    /// <summary>
    /// Skips type-0 pets, keys already bound and pets whose store is neither 1 nor 2. Ownership
    /// comes from comparing the user id with the local id. CurSelPetData becomes the main pet if it
    /// is generated here, or else the first generated pet when no selection existed yet.
    /// </summary>
    public void GenPetYard(UserData userData) {
        if (userData == null) {
            return;
        }
        List<PetData> tPetDatas = userData.GetAllVisablePetDatas();
		for (int i = 0; i < tPetDatas.Count; i++) {
            PetData petData = tPetDatas[i];
			if (petData.m_PetType == 0 || mPetList.Contains(petData.PetKey))
                continue;
			if(petData.store != 1 && petData.store != 2)
				continue;
			NNPetAI pet = GenPet(petData);
            if (pet == null)
                continue;
            pet.mIsMyPet = userData.userId == UserMgr.i.MyUserId;
            if (petData.m_PetId == userData.m_nMainPetID || userData.CurSelPetData == null) {
                userData.CurSelPetData = petData;
            }
        }
        // Focus moves only when that side has no pet yet, so an existing MyPetAI or OtherPetAI is
        // kept. The dictionary lookup requires the selected pet to be bound.
        if (userData.CurSelPetData != null){
            if (userData.userId == UserMgr.i.MyUserId) {
                if (MyPetAI == null) {
                    CurrPetAI = mPetDict[userData.CurSelPetData.PetKey];
                }
            } else {
                if (OtherPetAI == null) {
                    CurrPetAI = mPetDict[userData.CurSelPetData.PetKey];
                }
            }
        }
    }
	
    /// <summary>
    /// Destroys current pets and switches to the park AI and bounds. GenerateParkPet then uses the
    /// AI key and rectangle set here.
    /// </summary>
    public void InitAtPark() {
        InitAI(AILocation.Park);
        SetValidRect(X_MIN_PARK, X_MAX_PARK, Z_MIN_PARK, Z_MAX_PARK);
    }
    #endregion

    /// <summary>
    /// Builds a single type-1 pet under the fixed key _dftPet1 in an emptied controller and puts it
    /// into the street AI's standing idle.
    /// </summary>
    public void InitAtTestAnim()
    {
        InitAI(AILocation.SittingRoom);
        GameObject gPet = PetFactory.GeneratePetByType(1, mTfThis, true);
        gPet.name = _dftPet1;
        Bind(_dftPet1, gPet);
        DftPetAI.SetAI("street", true);
        NAIUtils.SetState(DftPetAI, "stand", "stand_idle");
    }

    #region 常用方法
	
    /// <summary>
    /// Pets still playing in the yard are stopped when a sitting-room AI is chosen. With bDestroy
    /// true, every child of this controller is destroyed and all collections are cleared. Pets
    /// already alive keep their old AI unless the caller resets them.
    /// </summary>
    public void InitAI(AILocation loc, bool bDestroy = true) {
        if(loc == AILocation.SittingRoom){
            for (int i = mPetList.Count , j = 0; j < i; j++) {
                NNPetAI pet = GetBind(mPetList[j]);
                if (pet != null && pet.IsPlayInYard) {
                    pet.StopPlayInYard();
                }
            }
        }
		
        if(bDestroy)
            DestoryAll();
		
        mCurrAILoc = loc;
        mCurrAI = AIFactory.i.GetAIbyLocation(loc);
        mCurrAIKey = mCurrAI.mKey;
    }

    /// <summary>
    /// Clears the pet from the per-side focus slots first, so the setters restore its shadow
    /// texture while it still exists. The pet and its move-target object are then destroyed and the
    /// key unregistered. Empty or unknown keys do nothing.
    /// </summary>
    public void DelPet(string petKey) {
        if (CommonUtils.IsEmpty(petKey) || GetBind(petKey) == null)
            return;
        GameObject gPet = GetBind(petKey).transform.gameObject;
        if (gPet != null) {
            if (MyPetAI != null && MyPetAI.mPetData.PetKey == petKey) {
                MyPetAI = null;
            }
            if (OtherPetAI != null && OtherPetAI.mPetData.PetKey == petKey) {
                OtherPetAI = null;
            }
            GameTool.Destroy(gPet);
        }
        if (GetBind(petKey).mMoveTargetTf != null) {
			GameTool.Destroy(GetBind(petKey).mMoveTargetTf.gameObject);
		}
		
        ReleaseBind(petKey);
    }
    
    /// <summary>
    /// Changes only the AI key given to pets generated later; existing pets are not touched.
    /// </summary>
    public void SetAI(string aiKey) {
        mCurrAI = AIFactory.i.GetAIByKey(aiKey);
        mCurrAIKey = mCurrAI.mKey;
    }
    /// <summary>
    /// 礼物预览模块（生成一个宠物
    /// </summary>
    /// <param name="petData"></param>
    /// <param name="parent"></param>
    /// <param name="pos"></param>
    public Transform GenerateGiftPet(PetData petData, Transform parent, Vector3 pos) {
        // The preview pet is positioned in world space, tagged dog recursively and dressed. It is
        // not bound, so the controller's lists never include it.
        GameObject gPet = PetFactory.GeneratePetByData(petData, parent, 1, true, true);
        gPet.transform.position = pos;
        GameUtils.SetGameObjectTagRecursive(gPet, "dog");
		PetDressMgr.i.HandleDressEvent(gPet, petData.m_PetType, petData.Cloths);
        return gPet.transform;
    }

    
	/// <summary>
    /// 公园，方法改之前请知会逻辑部
    /// </summary>
    /// <param name="petData"></param>
    /// <param name="parent"></param>
    /// <param name="pos"></param>
    public Transform GenerateParkPet(PetData petData, Transform parent, Vector3 pos) {
        // With pos equal to zero, the local user's pet starts under the park camera, clamped to
        // the park bounds at height 5, and other pets start at a random snapped spot. A non-zero
        // pos is treated as a world position. Unlike gift previews, the pet gets the current AI
        // key and is bound.
        string petKey = petData.PetKey;
        GameObject gPet = PetFactory.GeneratePetByData(petData, parent, 1, true, true);
        //设置随机位置
        if (pos == Vector3.zero) {
            if (petData.IsMy) {
                Transform tf = Park.ins.parkCamera.transform;
                float x = Mathf.Clamp(tf.localPosition.x, X_MIN_PARK, X_MAX_PARK);
                float z = Mathf.Clamp(tf.localPosition.z, Z_MIN_PARK, Z_MAX_PARK);
                Vector3 pos2 = new Vector3(x, 5, z);
                gPet.transform.localPosition = pos2;
            } else {
                gPet.transform.localPosition = GetRandomPos();
            }
        } else {
            gPet.transform.position = pos;
        }
        GameUtils.SetGameObjectTagRecursive(gPet, "dog");
        #region 更新AI
        NNPetAI thePetAI = gPet.GetComponent<NNPetAI>();
        thePetAI.idx = NNPetAI.allPetsId++;
        thePetAI.SetAI(mCurrAIKey, true);
        #endregion
        Bind(petKey, gPet);

        return gPet.transform;
    }
	 /// <summary>
    /// 得到当前pet列表，该方法只做为游戏逻辑使用，游戏动画无关
    /// </summary>
    public List<string> PetListInCurScene(int userId) {
        // Any user id other than the local one returns the combined list of all other users' pets.
        if (userId == UserMgr.i.MyUserId) {
            return mMyPetList;
        }
        return mOtherPetList;
    }
    /// <summary>
    /// Substring test of the key text against the local user's id string. Side classification in
    /// Bind and ReleaseBind depends only on this test.
    /// </summary>
    private bool IsMyPet(string key) {
        return key.Contains(UserMgr.i.strMyUserId);
    }
    //注册宠物
	public void Bind(string key, GameObject gPet) {
        // Ignores empty keys and null objects and forwards the object's NNPetAI component.
        if (!CommonUtils.IsEmpty(key) && gPet != null) {
            Bind(key, gPet.GetComponent<NNPetAI>());
        }
    }
    /// <summary>
    /// Rebinding an existing key replaces its dictionary entry without duplicating list entries.
    /// </summary>
    public void Bind(string key, NNPetAI nnPetAI) {
        if (!CommonUtils.IsEmpty(key) && nnPetAI != null) {
            mPetDict[key] = nnPetAI;
            AddToList(key, mPetList);
            if (IsMyPet(key)) {
                AddToList(key, mMyPetList);
            } else {
                AddToList(key, mOtherPetList);
            }
        }
    }
	/// <summary>
	/// Sets idx to the list position, replacing values taken from the global allPetsId counter.
	/// Unbound keys are skipped but still use up their index.
	/// </summary>
	public void ResetPetIdx(){
		for(int i = 0; i < mPetList.Count; i++){
			NNPetAI pet = GetBind(mPetList[i]);
			if(null == pet)
				continue;
			pet.idx = i;
		}
	}
    /// <summary>
    /// 销毁控制层下面所有对象
    /// </summary>
    public void DestoryAll() {
        //从场景中删除
        for (int i = mTfThis.childCount, j = 0; j < i; j++) {
            // Destroy is deferred to the end of the frame, so child indices stay stable while the
            // loop runs over the count read before it started.
            GameObject.Destroy(mTfThis.GetChild(j).gameObject);
        }
        mPetDict.Clear();
        mPetList.Clear();
        mMyPetList.Clear();
        mOtherPetList.Clear();
    }
    //与注册挂钩
    public void ReleaseBind(string key) {
        // Removes the key from the dictionary, the mixed list and whichever side list IsMyPet
        // selects; the object itself is not destroyed here.
        mPetDict.Remove(key);
        mPetList.Remove(key);
        if (IsMyPet(key)) {
            mMyPetList.Remove(key);
        } else {
            mOtherPetList.Remove(key);
        }
    }

    public void DestroyAllMyPets()
    {
        int size = mMyPetList.Count;
        // Iterates backwards because DelPet removes each key from the list being walked; a forward
        // walk would skip keys.
        for (int i = size - 1; i >= 0; i--)
        {
            string key = mMyPetList[i];
            DelPet(key);
        }
    }
    public void ClearAllBind()
    {
        int size = mPetList.Count;
        // Same backward walk as DestroyAllMyPets, covering both sides.
        for (int i = size - 1; i >= 0; i--)
        {
            string key = mPetList[i];
            DelPet(key);
        }
    }
    public bool HasBind(string key) {
        return mPetDict.ContainsKey(key);
    }
    /// <summary>
    /// Returns null for keys that are not bound instead of throwing.
    /// </summary>
    public NNPetAI GetBind(string key) {
        if (HasBind(key)) {
            return mPetDict[key];
        }
        return null;
    }
    /// <summary>
    /// 根据宠物对应的key获得对应的对象
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private NNPetAI GetPetAI(string key) {
        if (HasBind(key)) {
            return mPetDict[key];
        }
        return null;
    }
    private void AddToList(string key, List<string> list) {
        if (!list.Contains(key)) {
            list.Add(key);
        }
    }
    #endregion
    
    #region AI控制方法

    /// <summary>
    /// Null unless InitAtTestAnim has bound _dftPet1.
    /// </summary>
    public NNPetAI DftPetAI {
        get {
            return GetPetAI(_dftPet1);
        }
    }
    /// <summary>
    /// 获得排在第一位的宠物
    /// </summary>
    public NNPetAI defaultPetAI {
        get {
                if (mPetList.Count == 0) {
                    return null;
                }
                return GetPetAI(mPetList[0]);
        }
    }

    /// <summary>
    /// The getter fills an empty slot from CurrPetAI, then from defaultPetAI, so it returns null
    /// only when neither exists. Assigning null just clears the slot for the next fallback.
    /// </summary>
    public NNPetAI DressPet {
        get {
            if (_dressPet == null) {
                _dressPet = CurrPetAI;
            }
            if (_dressPet == null) {
                _dressPet = defaultPetAI;
            }
            return _dressPet;
        }
        set {
            _dressPet = value;
        }
    }
    /// <summary>
    /// 获取或设置当前AI对应焦点对象（该对象仅仅用于保存，仅用于下次进入操作模式，或者查询我用到的对象
    /// </summary>
    public NNPetAI CurrPetAI {
        get {
            return _currPetAI;
        }
        // Null clears the outgoing pet's side, judged by its data's userId or, if it has no data,
        // by its mIsMyPet flag. A non-null pet whose data is null is ignored, leaving every field
        // unchanged. Otherwise the side is chosen by petData.IsMy, so one pet per side can be
        // focused at the same time.
        set {
            if (value == null) {
                if (_currPetAI != null) {
                    bool isMy = false;
                    if (_currPetAI.mPetData != null)
                        isMy = _currPetAI.mPetData.userId == UserMgr.i.MyUserId;
                    else
                        isMy = _currPetAI.mIsMyPet;

                    if (isMy) {
                        MyPetAI = null;
                    } else {
                        OtherPetAI = null;
                    }
                }
                _currPetAI = null;
                return;
            }
            PetData petData = value.basePetScript.mPetData;
            if (petData == null) {
                return;
            }
            _currPetAI = value;
            if (!petData.IsMy) {
                OtherPetAI = value;
            } else {
                MyPetAI = value;
            }
        }
    }

    /// <summary>
    /// 当前显示我的宠物
    /// 该属性用于清空操作
    /// </summary>
    public NNPetAI MyPetAI {
        get {
            return _myPetAI;
        }
        // Clearing restores the old pet's normal shadow and moves the user's current selection
        // into myLastSelPetData before nulling it. Setting a new pet restores the previous pet's
        // shadow, records the new pet's data as both the current and the last selection and gives
        // it the G shadow.
        set {
            if (value == null) {
                if (_myPetAI != null) {
                    _myPetAI.petModeCtrl.mTfShadow.renderer.material.mainTexture = texShadowNormal;
                }
                _myPetAI = null;
                if (UserMgr.i.MyUserData.CurSelPetData != null) {
                    myLastSelPetData = UserMgr.i.MyUserData.CurSelPetData;
                }
                UserMgr.i.MyUserData.CurSelPetData = null;
                return;
            }
            
            if (_myPetAI != null && _myPetAI != value) {
                _myPetAI.petModeCtrl.mTfShadow.renderer.material.mainTexture = texShadowNormal;
            }
            _myPetAI = value;
            UserMgr.i.MyUserData.CurSelPetData = value.basePetScript.mPetData;
            myLastSelPetData = UserMgr.i.MyUserData.CurSelPetData;
            _myPetAI.petModeCtrl.mTfShadow.renderer.material.mainTexture = texShadowChooseG;
        }
    }

    public NNPetAI OtherPetAI {
        get {
            return _otherPetAI;
        }
        // Works like MyPetAI but uses the B shadow and leaves user data alone. Each non-null
        // assignment also opens the interaction UI with the current pair, even while MyPetAI is
        // null.
        set {
            if (value == null) {
                if (_otherPetAI != null) {
                    _otherPetAI.petModeCtrl.mTfShadow.renderer.material.mainTexture = texShadowNormal;
                }
                _otherPetAI = null;
                return;
            }
            if (_otherPetAI != null && _otherPetAI != value) {
                _otherPetAI.petModeCtrl.mTfShadow.renderer.material.mainTexture = texShadowNormal;
            }
            _otherPetAI = value;
            _otherPetAI.petModeCtrl.mTfShadow.renderer.material.mainTexture = texShadowChooseB;
            InterUI.Open(MyPetAI, OtherPetAI);
        }
    }

    #endregion

    #region 非AI控制方法
    /// <summary>
    /// The rectangle stays until the next call. Each InitAt method sets it, while EnterTrainMode
    /// and ExitTrainMode keep whatever was set before.
    /// </summary>
    public void SetValidRect(int xmin, int xmax, int zmin, int zmax) {
        _xmin = xmin;
        _xmax = xmax;
        _zmin = zmin;
        _zmax = zmax;

    }
    /// <summary>
    /// 获得摄像机视角出口附近的随机位置
    /// </summary>
    /// <param name="pet"></param>
    /// <returns></returns>
    public Vector3 GetRandomPosAroundCameraView(NNPetAI pet, bool isMy = true) {
        // The horizontal spread grows with the pet count and screen width: rangeX = (50 + 100 *
        // count) * screenWidth / 1024. Example: 3 pets at width 2048 give 700, so x moves up to
        // 700 either side of the camera. z comes from Random.Range on ints, which excludes _zmax.
        Vector3 pos = GlobalParameters.Instance.ActCamera.position;
        pos.y = 0.200f;
        int petCnt = i.mPetList.Count;
        int rangeX = (int)((DISTANCE_Z + petCnt * 100) * Constants.screenWidth / 1024f);
        int rangeZ = UnityEngine.Random.Range(_zmin, _zmax);
        switch (GlobalParameters.CurLocation) {
            case Location.Lobby:
            case Location.BedRoom:
            case Location.BathRoom:
            case Location.Lobby2:
                pos.x += CommonUtils.GetRandomInt(-rangeX, rangeX);
                pos.z = rangeZ;
                break;
            case Location.Yard:
                // In the yard for pets at play, and in the park for every pet, an existing move
                // target is returned as is, without snapping or clamping. pet is dereferenced only
                // in these two branches.
                if (pet.IsPlayInYard) {
                    if (pet.mMoveTargetTf != null) {
                        return pet.mMoveTargetTf.localPosition;
                    } else {
                        pos = GetRandomPos();
                    }
                } else {
                    pos.x += CommonUtils.GetRandomInt(-rangeX, rangeX);
                    pos.z = rangeZ;
                }
                break;
            case Location.Park:
                if (pet.mMoveTargetTf != null) {
                    return pet.mMoveTargetTf.localPosition;
                } else {
                    pos = GetRandomPos();
                }
                break;
            default:
                pos = GetRandomPos();
                break;
        }
        // Only x is clamped here, since z already comes from the rectangle or from GetRandomPos.
        pos.x = Mathf.Clamp(pos.x, _xmin, _xmax);
        pos = GetNodePos(pos);
        return pos;
    }
    /// <summary>
    /// 获得摄像机视角附近随机位置
    /// </summary>
    /// <param name="isMy"></param>
    /// <returns></returns>
    public Vector3 GetRandomPosInCameraView(bool isMy = true) {
        // Starts from the camera at height 0.2 and overrides x and z per room. In the lobbies x is
        // the living-room door x within 40 either way. When arriving from the bedroom or bathroom,
        // the whole position is replaced by the world point at the viewport centre; otherwise the
        // local side stands 40 past the door in z and the other side at the screen-centre z.
        Vector3 pos = GlobalParameters.Instance.ActCamera.position;
        pos.y = 0.200f;
        switch (GlobalParameters.CurLocation) {
            case Location.Lobby:
            case Location.Lobby2:
                pos.x = House.livingRoomDoorPos.x + CommonUtils.GetRandomInt(-40, 40);
                if (isMy) {
                    if (GlobalParameters.preLocation == Location.BedRoom || GlobalParameters.preLocation == Location.BathRoom) {
                        pos = GlobalParameters.Instance.ActCamera.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
                    } else {
                        pos.z = House.livingRoomDoorPos.z + 40f;
                    }
                } else {
                    if (GlobalParameters.preLocation == Location.BedRoom || GlobalParameters.preLocation == Location.BathRoom) {
                        pos = GlobalParameters.Instance.ActCamera.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
                    } else {
                        pos.z = GetSceenCenterPos().z;
                    }
                }
                break;
            case Location.BedRoom:
                // Bedroom and bathroom spawns sit 20 to either side of their door's x, at the
                // door's z.
                pos.x = House.bedRoomDoorPos.x - 20f;
                pos.z = House.bedRoomDoorPos.z;
                break;
            case Location.BathRoom:
                pos.x = House.bathRoomDoorPos.x + 20f;
                pos.z = House.bathRoomDoorPos.z;
                break;
            case Location.Yard:
                pos.x += CommonUtils.GetRandomInt(-100, 100);
                // Yard z is Z_MAX_YARD minus a value from 200 to Z_MAX_PARK (300), giving about
                // -1150 to -1250.
                pos.z = Z_MAX_YARD - CommonUtils.GetRandomInt(200, Z_MAX_PARK);
                break;
            default:
                pos = GetRandomPos();
                break;
        }
        pos = GetNodePos(pos);
        return pos;
    }
    /// <summary>
    /// 获得随机位置
    /// </summary>
    public Vector3 GetRandomPos() {
        // UnityEngine.Random.Range with ints excludes the maximum, so x lies in [_xmin, _xmax) and
        // z in [_zmin, _zmax). With a zero rectangle, both are 0. The point is then snapped to the
        // graph.
        int x = UnityEngine.Random.Range(_xmin, _xmax);
        int z = UnityEngine.Random.Range(_zmin, _zmax);
        Vector3 pos = new Vector3(x, 0.2f, z);
        Vector3 nearPos = GetNodePos(pos);
        return nearPos;
    }
    public Vector3 GetNodePos(Vector3 v1) {
        // Turns on full nearest-node search on the active A* instance, a shared setting that stays
        // on, and returns the nearest node's clamped position. In Lobby2 the query height is set
        // to 200 first, so the search is made from that height.
        AstarPath.active.fullGetNearestSearch = true;
        if (GlobalParameters.CurLocation == Location.Lobby2) {
            v1.y = 200;
        }
        return AstarPath.active.GetNearest(v1, Pathfinding.NNConstraint.Default).clampedPosition;
    }
    /// <summary>
    /// total is not read; the slot depends only on index. Example: index 3 adds 30 to the centre's
    /// x and 0 to its z, and the result is then snapped to the graph.
    /// </summary>
    public Vector3 GetScreenPos(int total, int index, Vector3 center) {
        Vector3 v3 = center;
        if (index < screenPosXArr.Length) {
            float x = center.x + screenPosXArr[index];
            float z = center.z + screenPosZArr[index];
            v3 = new Vector3(x, center.y, z);
        }
        Vector3 v4 = GetNodePos(v3);
        return v4;
    }

    /// <summary>
    /// 把宠物带到对应的屏幕可视范围内（包括最开始进入该场景调用
    /// </summary>
    /// <param name="bFirst"></param>
    public void AllPetGotoScreen(bool bFirst = false) {
        // Does nothing in training or interaction mode. While the first-entry guide is active, a
        // call with bFirst true is also skipped; every other combination walks the pets toward the
        // current screen centre.
        if (GlobalParameters.IsTrainMode || GlobalParameters.IsInterMode) {
            return;
        }
        Vector3 pos = GetSceenCenterPos();
        if (!UserGuideMgr.i.bIsFirstEnter || (UserGuideMgr.i.bIsFirstEnter && !bFirst)) {
            AllPetGotoScreen(pos, bFirst);
        }
    }
    
    /// <summary>
    /// 暂时忽略交互模式下让出位置的问题
    /// </summary>
    /// <param name="pos"></param>
    public Vector3 GetScenePos(Vector3 pos) {
        // Both x and z of pos are multiplied by Screen.width, and y is fixed at 5. Example: pos
        // (0.5, 0, 0.25) on a 1000-pixel-wide screen gives (500, 5, 250).
        Vector3 v3 = new Vector3(Screen.width * pos.x, 5, Screen.width * pos.z);
        return v3;
    }
    /// <summary>
    /// Uses the park camera with z fixed at 10, the street camera with z 0, or otherwise the house
    /// room camera with its z clamped to the rectangle. Without a House instance it returns zero.
    /// Otherwise x is clamped to the rectangle and y sits 5 above the current floor height.
    /// </summary>
    public Vector3 GetSceenCenterPos() {
        Transform parkTf;
        float z = 0;
        if (GlobalParameters.CurLocation == Location.Park) {
            parkTf = Park.ins.parkCamera.transform;
            z = 10;
        } else if (GlobalParameters.CurLocation == Location.Street) {
            parkTf = StreetScene.i.mainCamera.transform;
        } else {
            if (null == House.i) {
                return Vector3.zero;
            }
            parkTf = House.i.roomCamera;
            z = Mathf.Clamp(parkTf.localPosition.z, _zmin, _zmax);
        }
        #region 无余量
        float x = Mathf.Clamp(parkTf.localPosition.x, _xmin, _xmax);
        Vector3 pos = new Vector3(x, GlobalParameters.CurFloorPositionY + 5, z);
        return pos;
        #endregion
    }

    /// <summary>
    /// Pets playing in the yard keep their activity. Each other pet uses its list index as its
    /// slot, so slot numbers follow mPetList order, with gaps where pets were skipped.
    /// </summary>
    private void AllPetGotoScreen(Vector3 pos, bool bFirst = false) {
        for (int i = mPetList.Count, j = 0; j < i; j++) {
            NNPetAI lpPetAI = GetPetAI(mPetList[j]);
            if (lpPetAI.IsPlayInYard) {
                continue;
            }
            GoToScreen(lpPetAI, i , j, pos, bFirst);
        }
    }

    /// <summary>
    /// Sends a single pet as slot 0 of 1, so it heads for the centre itself; isPapingmu is passed
    /// on as the bFirst flag.
    /// </summary>
    public void GoToScreenSome(NNPetAI nPetAI, bool isPapingmu = false) {
        if (nPetAI == null)
            return;
        Vector3 pos = GetSceenCenterPos();
        GoToScreen(nPetAI, 1, 0, pos, isPapingmu);
    }

    private void StopCurAction(NNPetAI nPetAI) {
        if (nPetAI == null)
            return;
        EndEatOrDrink(nPetAI);
    }

    /// <summary>
    /// Eating or drinking is ended first. A pet already in goto_screen is left alone. A pet on the
    /// bed, staying on furniture or asleep gets off_furn aimed at the same furniture and does not
    /// start goto_screen in this call.
    /// </summary>
    private void GoToScreen(NNPetAI nPetAI, int totalPetCnt, int i, Vector3 pos, bool bFirst = false) {
        if (nPetAI == null)
            return;

        StopCurAction(nPetAI);

        Vector3 v3 = GetScreenPos(totalPetCnt, i, pos);

        if (nPetAI.curPetAIParam.curPlayBehavior.name == "goto_screen") {
            return;
        }
        if (nPetAI.curPetAIParam.curPlayBehavior.name == "on_bed" || nPetAI.curPetAIParam.curPlayBehavior.name == "stay_furn"
            || nPetAI.curPetAIParam.curPlayBehavior.name == "sleep") {
            NAICmdBase c1 = NAICmdMgr.i.GetAICmd(nPetAI, nPetAI.curPetAIParam.curPlayBehavior.name);
            NAICmdBase c2 = NAICmdMgr.i.GetAICmd(nPetAI, "off_furn");
            c2.targetTf = c1.targetTf;
            NAIUtils.PlayBehavior(nPetAI, "off_furn");
            return;
        }
        NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(nPetAI, "goto_screen");
        // The goto_screen command receives the pet count, petsModIdx and bFirst before the humer
        // state starts it.
        comCmd.target = new object[] { totalPetCnt, nPetAI.petsModIdx, bFirst };
        NAIUtils.SetState(nPetAI, "humer", "goto_screen");
    }
    
    #region 吃、喝
    /// <summary>
    /// Teleports every bound pet to a fixed point at the current floor height and resets its AI,
    /// without walking it there.
    /// </summary>
    public void AllPetGoToDoor() {
        int size = mPetList.Count;
        Vector3 tmpPos = new Vector3(250, GlobalParameters.CurFloorPositionY, -260);
        for (int i = 0; i < size; i++) {
            var info = GetPetAI(mPetList[i]);
			if (null != info) {
                info.transform.localPosition = tmpPos;
                info.ResetAI();
			}
		}
	}
    
    /// <summary>
    /// Has no null check, so every listed key must be bound.
    /// </summary>
    public void AllPetEndState() {
        for (int i = mPetList.Count, j = 0; j < i; j++) {
            NNPetAI petAI = GetPetAI(mPetList[j]);
            petAI.EndRenli();
            petAI.EndLinqi();
            petAI.EndTouch();
        }
    }
    
    /// <summary>
    /// fp.AllEndEat(false) runs before fp.AllStartEat(); a true result means the pot started pets
    /// itself and nothing more is done. Otherwise the focused pet eats if it is neither feeding nor
    /// playing in the yard. The next choice is the first listed pet that is neither, and the last
    /// resort is defaultPetAI if it is not playing in the yard.
    /// </summary>
    public void StartEat(FoodPot fp) {
        if (fp == null)
            return;
        fp.AllEndEat(false);
        bool bStarted = fp.AllStartEat();
        if (bStarted) {
            return;
        }
        if (CurrPetAI != null && CurrPetAI.curPetAIParam.curPlayBehavior.name != "feed" && !CurrPetAI.IsPlayInYard) {
            CurrPetAI.StartEat(fp);
        } else {
            int size = mPetList.Count;
            for (int i = 0; i < size; i++) {
                NNPetAI petAI = GetPetAI(mPetList[i]);
                if (petAI.curPetAIParam.curPlayBehavior.name == "feed") {
                    continue;
                }
                if (petAI.IsPlayInYard) {
                    continue;
                }
                petAI.StartEat(fp);
                return;
            }
            if (defaultPetAI != null && !defaultPetAI.IsPlayInYard)
                defaultPetAI.StartEat(fp);
        }
    }

    /// <summary>
    /// Uses the same selection order as StartEat, applied to a water pot and drinking.
    /// </summary>
    public void StartDrink(WaterPot wp) {
        if (wp == null)
            return;
        wp.AllEndDrink(false);
        bool bStarted = wp.AllStartDrink();
        if (bStarted) {
            return;
        }
        if (CurrPetAI != null && CurrPetAI.curPetAIParam.curPlayBehavior.name != "feed" && !CurrPetAI.IsPlayInYard) {
            CurrPetAI.StartDrink(wp);
        } else {
            int size = mPetList.Count;
            for (int i = 0; i < size; i++) {
                NNPetAI petAI = GetPetAI(mPetList[i]);
                if (petAI.curPetAIParam.curPlayBehavior.name == "feed") {
                    continue;
                }
                if (petAI.IsPlayInYard) {
                    continue;
                }
                petAI.StartDrink(wp);
                return;
            }
            if (defaultPetAI != null && !defaultPetAI.IsPlayInYard)
                defaultPetAI.StartDrink(wp);
        }
    }

    public void EndAllEatOrDrink() {
        int size = mPetList.Count;
        for (int i = 0; i < size; i++) {
            NNPetAI petAI = GetPetAI(mPetList[i]);
            EndEatOrDrink(petAI);
        }
    }

    /// <summary>
    /// Acts only on a pet whose current behaviour is feed. A FoodPot target ends eating and any
    /// other non-null target ends drinking; a null target leaves the pet unchanged.
    /// </summary>
    private static void EndEatOrDrink(NNPetAI ai) {
        if (ai == null) {
            return;
        }
        if (ai.curPetAIParam.curPlayBehavior.name == "feed") {
            var cmd = NAICmdMgr.i.GetAICmd(ai, "feed");
            if (cmd.target != null) {
                if (cmd.target is FoodPot) {
                    FoodPot food = (cmd.target as FoodPot);
                    ai.EndEat();
                } else {
                    WaterPot water = (cmd.target as WaterPot);
                    ai.EndDrink();
                }
            }
        }
    }
    #endregion

    #region 装扮模式相关
    /// <summary>
    /// The dress pet comes from the selected pet's key. If that key is unbound, the DressPet getter
    /// falls back to CurrPetAI or defaultPetAI, so the early return happens only when there are no
    /// pets.
    /// </summary>
    public void EnterDressMode() {
        DressPet = PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey);
        if (null == DressPet) {
            return;
        }
        if (DressPet.IsPlayInYard) {
            DressPet.StopPlayInYard();
        }
        // In the park the pet stands at the centre without snapping. Elsewhere the centre is moved
        // 110 toward lower z and 30 toward higher x, then snapped.
        Vector3 screenCenterPos = PetAICtrl.i.GetSceenCenterPos();
        if (GlobalParameters.CurLocation == Location.Park) {
            DressPet.transform.localPosition = screenCenterPos;
        } else {
            screenCenterPos.z -= 110;
            screenCenterPos.x += 30;
            DressPet.transform.localPosition = PetAICtrl.i.GetNodePos(screenCenterPos);
        }
        
        DressPet.transform.localEulerAngles = new Vector3(0, -45, 0);
        if (DressPet.isMoving) {
            DressPet.ForceStop("stand");
        }

        Vector3 pos2 = DressPet.transform.position;

        // Onlookers line up as in bath mode, but 50 away: x = pos2.x - 50 - 20 * i and z = pos2.z
        // - 80.
        for (int i = 0; i < PetAICtrl.i.mPetList.Count; i++) {
            string petKey = PetAICtrl.i.mPetList[i];
            if (DressPet.mPetData.PetKey == petKey) {
                continue;
            }
            NNPetAI otherPet = PetAICtrl.i.GetBind(petKey);

            NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(otherPet, "view_bath");
            comCmd.targetTf = DressPet.transform;
            comCmd.PlayBehvior();

            Vector3 v3 = otherPet.transform.localPosition;
            v3.x = pos2.x - 50 - DISTANCE_X * i;
            v3.z = pos2.z - 80;
            otherPet.transform.localPosition = v3;
            otherPet.transform.localEulerAngles = Vector3.zero;
        }

        // Scales the world position per room: the lobbies scale x and z by 0.8, the bathroom
        // scales x by 0.96 and the bedroom scales x by 1.05, while the yard keeps both. Example: x
        // 500 in a lobby becomes 400. Other locations keep the earlier placement.
        if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2) {
            pos2.x *= 0.8f;
            pos2.z *= 0.8f;
            DressPet.transform.position = pos2;
        } else if (GlobalParameters.CurLocation == Location.BathRoom) {
            pos2.x *= 0.96f;
            DressPet.transform.position = pos2;
        } else if (GlobalParameters.CurLocation == Location.BedRoom) {
            pos2.x *= 1.05f;
            DressPet.transform.position = pos2;
        } else if (GlobalParameters.CurLocation == Location.Yard) {
            pos2.x *= 1f;
            pos2.z *= 1f;
            DressPet.transform.position = pos2;
        }
        
        // The flag checked by TriggerPetDress is set before the dress AI is applied. The camera
        // then tweens over one second to the pet's final x.
        GlobalParameters.IsDressMode = true;
        DressPet.SetAI("dress", true);
        Vector3 original = GlobalParameters.Instance.ActCamera.localPosition;
        Vector3 dest = original;
        dest.x = pos2.x;
        YXTweenTool.SetTweenPosition(GlobalParameters.Instance.ActCamera.gameObject, 1f, original, dest, null);
        UIParent.AddUIToLayer<DressModeUI>(UILayerDef.BottomLayer);
    }
    
    /// <summary>
    /// Tests the _dressPet field rather than the fallback getter, so only a dress pet that is
    /// actually held gets the current AI key back. The walk back into view happens only when a
    /// House exists.
    /// </summary>
    public void ExitDressMode() {
        if (_dressPet != null) {
            DressPet.SetAI(mCurrAIKey, true);
            DressPet = null;
        }
        
        GlobalParameters.IsDressMode = false;
        if(null != House.i)
            PetAICtrl.i.AllPetGotoScreen(true);
        UIParent.RemoveUI<DressModeUI>();
    }
    #endregion
    #region 跟互动模式相关
    /// <summary>
    /// Either pet may be null. Each pet present loses its reached-position flag and returns to the
    /// current AI in the ai/zl_ai state, and both interaction flags are cleared.
    /// </summary>
    public void ExitInterMode(NNPetAI mMyAI, NNPetAI mOtherAI) {
        if (mMyAI != null) {
            mMyAI.mReachIAPos = false;
            mMyAI.SetAI(mCurrAIKey, true);
            NAIUtils.SetState(mMyAI, "ai", "zl_ai");
        }
        if (mOtherAI != null) {
            mOtherAI.mReachIAPos = false;
            mOtherAI.SetAI(mCurrAIKey, true);
            NAIUtils.SetState(mOtherAI, "ai", "zl_ai");
        }
        GlobalParameters.IsInterMode = false;
        GlobalParameters.IsInterActionMode = false;
    }
    #endregion
    #region 换装相关
    /// <summary>
    /// Reacts only in dress mode. Random.Range(0, n) on ints yields 0 to n-1, one animation per
    /// value. Example: removing a schoolbag plays zl_paokeng, while putting one on picks one of
    /// three animations.
    /// </summary>
    public void TriggerPetDress(ClothSubs sub, bool isWearing) {
        if (!GlobalParameters.IsDressMode) {
            return;
        }
        string action = string.Empty;

        switch (sub) {
            case ClothSubs.HairStyle:
            case ClothSubs.HairCenter:
                int i = UnityEngine.Random.Range(0, 2);
                if (i == 0) {
                    action = "zl_shakehead";
                } else if (i == 1) {
                    action = "zl_bark";
                }
                break;
            case ClothSubs.WingOutdoor:
                action = "zl_diantou";
                break;
            case ClothSubs.CarrierSchoolbag:
                if (isWearing) {
                    int i1 = UnityEngine.Random.Range(0, 3);
                    if (i1 == 0) {
                        action = "zl_tianziji";
                    } else if (i1 == 1) {
                        action = "zl_checkcloth_l";
                    } else if (i1 == 2) {
                        action = "zl_renli_zhuanquan";
                    }
                } else {
                    action = "zl_paokeng";
                }
                break;
            case ClothSubs.PantRear:
                if (isWearing) {
                    int i1 = UnityEngine.Random.Range(0, 2);
                    if (i1 == 0) {
                        action = "zl_zhuiweiba";
                    } else if (i1 == 1) {
                        action = "zl_shakehip";
                    }
                } else {
                    action = "zl_houtuibadi";
                }
                break;
            case ClothSubs.Pre1:
                if (isWearing) {
                    int i1 = UnityEngine.Random.Range(0, 3);
                    if (i1 == 0) {
                        action = "zl_checkcloth_l";
                    } else if (i1 == 1) {
                        action = "zl_houtuibadi";
                    } else if (i1 == 2) {
                        action = "zl_paokeng";
                    }
                } else {
                    int i1 = UnityEngine.Random.Range(0, 2);
                    if (i1 == 0) {
                        action = "zl_shoutui_l";
                    } else if (i1 == 1) {
                        action = "zl_shoutui_r";
                    }
                }
                break;
            default:
                if (isWearing) {
                    int i1 = UnityEngine.Random.Range(0, 4);
                    if (i1 == 0) {
                        action = "zl_checkcloth_l";
                    } else if (i1 == 1) {
                        action = "zl_houkongfan";
                    } else if (i1 == 2) {
                        action = "zl_zhuiweiba";
                    } else if (i1 == 3) {
                        action = "zl_renli_zhuanquan";
                    }
                } else {
                    action = "zl_paokeng";
                }
                break;
        }
        if (CommonUtils.IsEmpty(action)) {
            return;
        }
        if (DressPet == null) {
            return;
        }
        NAIUtils.PlayAction(DressPet, action);
    }
    #endregion
    #region 训练相关
    /// <summary>
    /// Recomputed on every read from CurrPetAI, falling back to defaultPetAI. _trainPetAI only
    /// caches the latest answer, so changing focus changes the training pet.
    /// </summary>
    public NNPetAI TrainPetAI {
        get {
            if (CurrPetAI == null) {
                _trainPetAI = defaultPetAI;
            } else {
                _trainPetAI = CurrPetAI;
            }
            return _trainPetAI;
        }
    }

    /// <summary>
    /// Outside train mode, the pet first records the time and enters idle before the behaviour
    /// plays. On completion EndTrainAction plays a bark, and EndBark then returns the pet to idle.
    /// Exceptions are logged rather than rethrown.
    /// </summary>
    public void StartTrainAction(string action) {
        try {
            if (!GlobalParameters.IsTrainMode) {
                TrainPetAI.preAITime = Time.realtimeSinceStartup;//记录上次状态进入时间
                NAIUtils.SetState(TrainPetAI, "ai", "zl_idle");
            }
            NAIUtils.PlayBehavior(TrainPetAI, action, EndTrainAction);
        } catch (Exception e) {
            DebugTool.LogError(e.Message);
        }
    }

    private void EndTrainAction(NAICallbackDelegateParam param) {
        NAIUtils.PlayBehavior(TrainPetAI, "zl_bark", EndBark, param);
    }
    private void EndBark(NAICallbackDelegateParam param) {
        NAIUtils.PlayAction(TrainPetAI, "zl_idle");
    }

    private NNPetAI _trainPetAI;
    #endregion

    #region 训练模式相关
    /// <summary>
    /// The train flag is set first, so AllPetGotoScreen returns at once during training. Each pet
    /// is stopped and placed in a slot around a point 60 higher in x and 160 lower in z than the
    /// screen centre, under the training AI. The training pet is then moved 30 * pixelDensity lower
    /// in z from the centre, given its own training AI, and camera drag is switched off.
    /// </summary>
    public void EnterTrainMode() {
        GlobalParameters.IsTrainMode = true;
        InitAI(AILocation.Training, false);
        Vector3 pos = GetSceenCenterPos();
        int cnt = mPetList.Count;
        Vector3 v3 = pos + new Vector3(60, 0, -160);
        for (int i = 0; i < cnt; i++) {
            NNPetAI petAI = GetPetAI(mPetList[i]);
            if (petAI.isMoving) {
                petAI.ForceStop("stand");
            }
            Vector3 v31 = GetScreenPos(cnt, i, v3);
            petAI.transform.localPosition = v31;
            petAI.transform.localEulerAngles = Vector3.zero;
            petAI.SetAI(mCurrAIKey, true);
            NAIUtils.PlayBehavior(petAI, "zl_ai");
        }

        TrainPetAI.transform.localPosition = pos + new Vector3(0, 0, -30 * NGUIText.pixelDensity);
        TrainPetAI.SetAI("training", true);
        if (null != House.i) {
            House.i.EnableCameraDrag(false);
        }
    }
    /// <summary>
    /// The flag is cleared before AllPetGotoScreen, which would otherwise return at once. Every pet
    /// takes the sitting-room AI, and bFirst false stops the first-entry guide from suppressing the
    /// walk.
    /// </summary>
    public void ExitTrainMode() {
        GlobalParameters.IsTrainMode = false;
        InitAI(AILocation.SittingRoom, false);
        for (int i = 0, j = mPetList.Count; i < j; i++) {
            NNPetAI petAI = GetPetAI(mPetList[i]);
            petAI.SetAI(mCurrAIKey, true);
        }
        AllPetGotoScreen(false);
        if (null != House.i) {
            House.i.EnableCameraDrag(true);
        }
    }

    /// <summary>
    /// 获取当前宠物数据
    /// </summary>
    public PetData GetCurrMySelPetData() {
        // Returns null when there is no focus or the focused pet belongs to another user.
        if (CurrPetAI != null && CurrPetAI.mPetData != null && CurrPetAI.mPetData.userId == UserMgr.i.MyUserId) {
            return CurrPetAI.mPetData;
        }
        return null;
    }

    #endregion

    #region 互动模式相关

    /// <summary>
    /// With IsInit in the park nothing happens. Outside the park both pets are sent to meet 40
    /// either side of the screen centre and 50 lower in z, switched to the special AI and started
    /// in ia_start with each other as partner. In the park they only return to ai/zl_ai. When the
    /// first pet is the local user's, the pets panel sleeps and the interaction UI is shown.
    /// </summary>
    public void EnterInterMode(NNPetAI myAI, NNPetAI otherAI, bool IsInit = false) {
        if (IsInit && GlobalParameters.CurLocation == Location.Park) {
            return;
        }
        NNPetAI mMyAI = myAI;
        NNPetAI mOtherAI = otherAI;

        //初始化互动位置
        if (GlobalParameters.CurLocation != Location.Park) {
            GlobalParameters.IsInterMode = true;
            GlobalParameters.IsInterActionMode = false;

            Vector3 centerPos = this.GetSceenCenterPos();
            Vector3 sPos = new Vector3(40, 0, 0);
            Vector3 myPos = centerPos + sPos;
            Vector3 otherPos = centerPos - sPos;
            myPos.z -= 50;
            otherPos.z -= 50;
            Vector3 myRot = new Vector3(0, -90, 0);
            Vector3 otherRot = new Vector3(0, 90, 0);
            mMyAI.SetTarget(GetNodePos(myPos));
            mOtherAI.SetTarget(GetNodePos(otherPos));
            NAIUtils.SetAI(mMyAI, "special", false);
            NAIUtils.SetAI(mOtherAI, "special", false);

            NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(mMyAI, "ia_start");
            comCmd.tarPet = mOtherAI;
            NAIUtils.SetState(mMyAI, "inter", "ia_start");
            NAICmdBase comCmd1 = NAICmdMgr.i.GetAICmd(mOtherAI, "ia_start");
            comCmd1.tarPet = mMyAI;
            NAIUtils.SetState(mOtherAI, "inter", "ia_start");
        } else {
            NAIUtils.SetState(myAI, "ai", "zl_ai");
            NAIUtils.SetState(otherAI, "ai", "zl_ai");
        }

        if (mMyAI.mPetData.userId == UserMgr.i.MyUserId) {
            if (GlobalParameters.CurLocation == Location.Park) {
                GlobalParameters.IsInterMode = false;
            }
            GlobalParameters.IsInterActionMode = false;
            if (UIParent.GetUI<MainUI>() != null) {
                UIParent.GetUI<MainUI>().petsUI.SetAwake(false);
            }
            if (InterUI.i != null) {
                InterUI.i.ShowInter();
            }
        }
    }
    /// <summary>
    /// 两只宠物走到一起，然后做一个动作（如说话
    /// </summary>
    public void GoToAndDoSomething(NNPetAI myAI, NNPetAI otherAI, CallFunc callback, object param = null) {
        // The meeting point is the midpoint, with targets 50 either side of it. Example: pets at x
        // 0 and 200 meet around 100, the first heading to 150 and the second to 50. Both run with
        // the same callback and param.
        Vector3 continuePos = myAI.transform.position + (otherAI.transform.position - myAI.transform.position) / 2;
        Vector3 myPos = continuePos + new Vector3(50, 0, 0);
        Vector3 otherPos = continuePos - new Vector3(50, 0, 0);
        myAI.SetTarget(GetNodePos(myPos));
        otherAI.SetTarget(GetNodePos(otherPos));
        myAI.DoMove(PetMoveType.Run, callback, param);
        otherAI.DoMove(PetMoveType.Run, callback, param);
    }
    /// <summary>
    /// 创建道具回调（balloon，ball走这分支
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="param"></param>
    private void CreateItemCallback(Transform tf, object param) {
        // param is the array built in PreStartInterAction: item, initiator and partner. Sub 1
        // means food and Sub 2 means water. The created item has its rigidbody released and is
        // parented to the initiator's take point at local (5, 0, 5), and the matching ia_ action
        // plays against the partner.
        object[] args = param as object[];
        BagItem userItem = args[0] as BagItem;
        NNPetAI mMyAI = args[1] as NNPetAI;
        NNPetAI mOtherAI = args[2] as NNPetAI;
        string action = string.Empty;
        if (userItem.Sub == 1) {
            action = "ia_food";
            FoodPot food = tf.GetComponent<FoodPot>();
            if (food != null) {
                food.ReleaseRigidbody();
                food.isInter = true;
            }
        } else if (userItem.Sub == 2) {
            action = "ia_water";
            WaterPot water = tf.GetComponent<WaterPot>();
            if (water != null) {
                water.ReleaseRigidbody();
                water.isInter = true;
            }
        }
        NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(mMyAI, action);
        comCmd.target = userItem;
        comCmd.targetTf = tf;
        comCmd.targetTf.parent = mMyAI.tfTakeParent;
        comCmd.targetTf.localPosition = new Vector3(5, 0, 5);
        comCmd.targetTf.localEulerAngles = Vector3.zero;
        comCmd.tarPet = mOtherAI;
        NAIUtils.PlayBehavior(mMyAI, action);
    }

    /// <summary>
    /// 开始执行互动
    /// </summary>
    /// <param name="mMyAI">来发起动作的宠物</param>
    /// <param name="mOtherAI">被动作的宠物</param>
    /// <param name="cmd">指令</param>
    /// <param name="call">互动结束后执行的回调</param>
    /// <param name="param">回调参数</param>
    public void StartInterAction(NNPetAI mMyAI, NNPetAI mOtherAI, string cmd, NAICallbackDelegate call = null, object param = null) {
        // Both pets store the pair, callback and param before the check, so they keep them even
        // when CanInter refuses. In the park with a local initiator, param must be a ParkDto: the
        // item id is written into it and the logic layer is notified before the local animation;
        // on success both users are marked INTER.
        mMyAI.interNNAIMy = mMyAI;
        mMyAI.interNNAIOther = mOtherAI;
        mOtherAI.interNNAIMy = mMyAI;
        mOtherAI.interNNAIOther = mOtherAI;

        mMyAI.callBack = call;
        mMyAI.param = param;

        mOtherAI.callBack = call;
        mOtherAI.param = param;
        BagItem bagItem = null;
        ParkDto dto = param as ParkDto;
        if (CanInter(mMyAI, mOtherAI, cmd, out bagItem, call, param)) {
            if (GlobalParameters.CurLocation == Location.Park && Park.ins != null  && mMyAI.mPetData.IsMy) {
                if (bagItem != null) {
                    dto.bagItemId = bagItem.std.sId;
                }
                //通知逻辑层
                GameBridge.logicMgr.GetLogic<ParkLogic>().SendStartInter(dto);
            }
            bool isSucc = PreStartInterAction(mMyAI, mOtherAI, cmd, bagItem, call, param);
            if (isSucc && GlobalParameters.CurLocation == Location.Park && Park.ins != null) {
                ParkMgr.i.SetParkState(mMyAI.mPetData.userId, ParkState.INTER);
                ParkMgr.i.SetParkState(mOtherAI.mPetData.userId, ParkState.INTER);
            }
        }
    }
    /// <summary>
    /// 判断是否可以执行互动，如不可以，则弹出对应提示
    /// </summary>
    /// <param name="mMyAI"></param>
    /// <param name="mOtherAI"></param>
    /// <param name="cmd"></param>
    /// <param name="userItem"></param>
    /// <param name="call"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    private bool CanInter(NNPetAI mMyAI, NNPetAI mOtherAI, string cmd, out BagItem userItem, NAICallbackDelegate call = null, object param = null) {
        // Only the food and water commands from a local initiator are checked. The bag list must
        // contain an item of Sub 1 for food or Sub 2 for water; otherwise a shop prompt opens, the
        // interaction panel is shown again and false is returned. Every other case returns true
        // with userItem null.
        bool isMyAI = mMyAI.mPetData.IsMy;
        bool isMyPet = mMyAI.mPetData.IsMy || mOtherAI.mPetData.IsMy;
        ParkDto dto = param as ParkDto;
        userItem = null;
        switch (cmd) {
            case "cmd_ia_take_food":
                if (isMyAI) {
                    List<BagItem> list = BagMgr.i.GetItemsByBagTypeSub(UserMgr.i.strMyUserId, 0, 0);
                    if (list == null || list.Count <= 0) {
                        TipMgr.i.Confirm(CommonUtils.Format(LocalLang.NO_ITEM_GOTO_SHOP, LocalLang.FOOD_POT), ShopMgr.i.GotoShop, ItemMgr.i.GetStdItem("20100101"));
                        InterUI.i.ShowInter();
                        return false;
                    }
                    BagItem item = null;
                    for (int i = 0, j = list.Count; i < j; i++) {
                        BagItem bagItem = list[i];
                        if (bagItem.Sub == 1) {
                            item = bagItem;
                            break;
                        }
                    }
                    if (item == null) {
                        TipMgr.i.Confirm(CommonUtils.Format(LocalLang.NO_ITEM_GOTO_SHOP, LocalLang.FOOD_POT), ShopMgr.i.GotoShop, ItemMgr.i.GetStdItem("20100101"));
                        InterUI.i.ShowInter();
                        return false;
                    }
                    userItem = item;
                }
                break;
            case "cmd_ia_take_water":
                if (isMyAI) {
                    List<BagItem> list = BagMgr.i.GetItemsByBagTypeSub(UserMgr.i.strMyUserId, 0, 0);
                    if (list == null || list.Count <= 0) {
                        TipMgr.i.Confirm(CommonUtils.Format(LocalLang.NO_ITEM_GOTO_SHOP, LocalLang.WARTER_POT), ShopMgr.i.GotoShop, ItemMgr.i.GetStdItem("20200101"));
                        InterUI.i.ShowInter();
                        return false;
                    }
                    BagItem item = null;
                    for (int i = 0, j = list.Count; i < j; i++) {
                        BagItem bagItem = list[i];
                        if (bagItem.Sub == 2) {
                            item = bagItem;
                            break;
                        }
                    }
                    if (item == null) {
                        TipMgr.i.Confirm(CommonUtils.Format(LocalLang.NO_ITEM_GOTO_SHOP, LocalLang.WARTER_POT), ShopMgr.i.GotoShop, ItemMgr.i.GetStdItem("20200101"));
                        InterUI.i.ShowInter();
                        return false;
                    }
                    userItem = item;
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// 执行互动之前先预处理（比如设置状态，播放角色停止时讲的话
    /// </summary>
    /// <param name="mMyAI"></param>
    /// <param name="mOtherAI"></param>
    /// <param name="cmd"></param>
    /// <param name="userItem"></param>
    /// <param name="call"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    private bool PreStartInterAction(NNPetAI mMyAI, NNPetAI mOtherAI, string cmd, BagItem userItem, NAICallbackDelegate call = null, object param = null) {
        // A local initiator turns on both interaction flags and hides the panel. Each command maps
        // to one behaviour aimed at the partner. For food or water from another user, a BagItem is
        // rebuilt from the dto's item id and created 100 units up for CreateItemCallback.
        // cmd_ia_xxoo and unknown commands play nothing, and the result is true in every case.
        bool isMyAI = mMyAI.mPetData.IsMy;
        bool isMyPet = mMyAI.mPetData.IsMy || mOtherAI.mPetData.IsMy;
        ParkDto dto = param as ParkDto;
        if (isMyAI) {
            GlobalParameters.IsInterMode = true;
            GlobalParameters.IsInterActionMode = true;
            InterUI.i.HideInter();
        }
        switch (cmd) {
            case "cmd_ia_hello":
                NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(mMyAI, "ia_hello");
                comCmd.tarPet = mOtherAI;
                comCmd.PlayBehvior();
                break;
            case "cmd_ia_smell":
                NAICmdBase comCmd2 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_smell");
                comCmd2.tarPet = mOtherAI;
                comCmd2.PlayBehvior();
                break;
            case "cmd_ia_standup":
                NAICmdBase comCmd7 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_renli");
                comCmd7.tarPet = mOtherAI;
                comCmd7.PlayBehvior();
                break;
            case "cmd_ia_circle":
                NAICmdBase comCmd8 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_zhuanquan");
                comCmd8.tarPet = mOtherAI;
                comCmd8.PlayBehvior();
                break;
            case "cmd_ia_take_food":
            case "cmd_ia_take_water":
                if (!isMyAI) {
                    StdItem item = ItemMgr.i.GetStdItem(dto.bagItemId);
                    userItem = new BagItem();
                    userItem.std = item;
                    userItem.sId = item.sId;
                    userItem.idx = (ulong)dto.userId;
                    userItem.isMy = false;
                }
                ItemFactory.CreateItem(userItem, Vector3.up * 100, CreateItemCallback, new object[] { userItem, mMyAI, mOtherAI });
                break;
            case "cmd_ia_hug":
                NAICmdBase comCmd11 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_hug");
                comCmd11.tarPet = mOtherAI;
                comCmd11.PlayBehvior();
                break;
            case "cmd_ia_lick":
                NAICmdBase comCmd15 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_lick");
                comCmd15.tarPet = mOtherAI;
                comCmd15.PlayBehvior();
                break;
            case "cmd_ia_intimate":
                NAICmdBase comCmd16 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_intimate");
                comCmd16.tarPet = mOtherAI;
                comCmd16.PlayBehvior();
                break;
            case "cmd_ia_xxoo":
                break;
            case "cmd_ia_cow":
                NAICmdBase comCmd3 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_frighten");
                comCmd3.tarPet = mOtherAI;
                comCmd3.PlayBehvior();
                break;
            case "cmd_ia_fight":
                NAICmdBase comCmd4 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_fight");
                comCmd4.tarPet = mOtherAI;
                comCmd4.PlayBehvior();
                break;
            case "cmd_ia_bite":
                NAICmdBase comCmd5 = NAICmdMgr.i.GetAICmd(mMyAI, "ia_bite");
                comCmd5.tarPet = mOtherAI;
                comCmd5.PlayBehvior();
                break;
        }
        return true;
    }

    /// <summary>
    /// Pairs the pets as StartInterAction does, without callbacks or the item check, then plays one
    /// fixed behaviour aimed at the partner.
    /// </summary>
    public void StartBaiNianInterAction(NNPetAI mMyAI, NNPetAI mOtherAI) {
        mMyAI.interNNAIMy = mMyAI;
        mMyAI.interNNAIOther = mOtherAI;
        mOtherAI.interNNAIMy = mMyAI;
        mOtherAI.interNNAIOther = mOtherAI;
        bool isMyAI = mMyAI.mPetData.IsMy;
        bool isMyPet = mMyAI.mPetData.IsMy || mOtherAI.mPetData.IsMy;
        if (isMyAI) {
            GlobalParameters.IsInterMode = true;
            GlobalParameters.IsInterActionMode = true;
            InterUI.i.HideInter();
        }
        NAICmdBase comCmd = NAICmdMgr.i.GetAICmd(mMyAI, "hd_renli_zuoyi_2");
        comCmd.tarPet = mOtherAI;
        comCmd.PlayBehvior();
    }
    #endregion
    

    /// <summary>
    /// 场景跳跃
    /// </summary>
    public void ALLJumpOff() {
        // Only the local user's pets that are on furniture (on_furn or stay_furn) are sent off;
        // off_furn reuses the current command's target transform.
        for (int i = 0, j = mMyPetList.Count; i < j; i++) {
            string petKey = mMyPetList[i];
            NNPetAI petAI = GetPetAI(petKey);
            if (petAI == null) {
                continue;
            }
            if (petAI.curPetAIParam.curPlayBehavior.name != "on_furn" && petAI.curPetAIParam.curPlayBehavior.name != "stay_furn") {
                continue;
            }
            NAICmdBase c1 = NAICmdMgr.i.GetAICmd(petAI, petAI.curPetAIParam.curPlayBehavior.name);
            NAICmdBase c2 = NAICmdMgr.i.GetAICmd(petAI, "off_furn");
            c2.targetTf = c1.targetTf;
            NAIUtils.PlayBehavior(petAI, "off_furn");
        }
    }
    #endregion

    #region 垃圾回收
    /// <summary>
    /// Passes this component to GameTool.Destroy; the static _i is not cleared here.
    /// </summary>
    public void GC() {
        GameTool.Destroy(this);
    }
    #endregion

    //吃东西时跟随（宠物在房间内时触发
    public void FollowItem(ItemBase itemBase) {
        // Works only in the lobbies and the bedroom. The first listed pet that is not feeding
        // becomes the item's tarPet and enters follow_item aimed at the item, so at most one pet
        // follows.
        if (GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.BedRoom && GlobalParameters.CurLocation != Location.Lobby2) {
            return;
        }
        for (int i = 0; i < mPetList.Count; i++) {
            NNPetAI pet = GetBind(mPetList[i]);
            if (pet.curPetAIParam.curPlayBehavior.name == "feed") {
                continue;
            }
            itemBase.tarPet = pet;
            NAICmdBase c1 = NAICmdMgr.i.GetAICmd(pet, "follow_item");
            c1.targetTf = itemBase.transform;
            c1.target = itemBase;
            c1.pet = pet;
            NAIUtils.SetState(pet, "humer", "follow_item");
            break;
        }
    }

    public void EndFollowItem(ItemBase itemBase) {
        // Chooses the pet by the same rule as FollowItem, the first pet not feeding, and returns
        // it to ai/zl_ai; itemBase itself is not read.
        if (GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.BedRoom && GlobalParameters.CurLocation != Location.Lobby2) {
            return;
        }
        for (int i = 0; i < mPetList.Count; i++) {
            NNPetAI pet = GetBind(mPetList[i]);
            if (pet.curPetAIParam.curPlayBehavior.name == "feed") {
                continue;
            }
            NAIUtils.SetState(pet, "ai", "zl_ai");
            break;
        }
    }
}
