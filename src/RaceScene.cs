/*
 * Runs one pet race scene in Unity. PrepareRace (or PrepareBetRace) lays out the track and
 * surrounding tiles, spawns the racers and places items. DoReady then starts the timer, and
 * StartRace lets Update move the player's pet, its jumps and the camera along +x. Tiles and items
 * are laid out toward negative local x, so most checks compare magnitudes with Mathf.Abs.
 * RaceLogic receives time, distance and the run end, and keeps the race rules such as speed
 * factors and lane indices. RaceAgain destroys everything spawned and clears all state, and
 * CloseScene tears down the singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;

public class RaceScene : MonoBehaviour 
{
    /// <summary>
    /// Singleton instance. Awake sets it, CloseScene clears it, and the static i property reads it.
    /// </summary>
    private static RaceScene _i;

    /// <summary>
    /// Added to jumpSpeed once per Update after scaling by logic.GetSpeedFactor(), not multiplied
    /// by deltaTime, so the fall rate depends on frame count.
    /// </summary>
    float gravity = -15.68f;

    public BaseCam mainCamera;

    public GameObject prefabTerminal; //终点

    public GameObject prefabTrack; //移动的赛道

    public GameObject prefabMilestone; //里程碑

    public GameObject prefabSurrounding; //关卡背景

    public GameObject[] itemPrefabs;

    public Transform nodeTracks;         //场景节点

    public Transform nodeSurrounding;    //背景节点

    public Transform nodeObjects;        //物品节点

    public Transform racePet;          //自己的宠物

    public Transform petsParent;       //宠物节点

    public Transform background;       //背景

    public Transform targetCamera;

    /// <summary>
    /// Extra track tiles to recycle before the terminal is placed. It is copied into
    /// dynamicallyUpdateCounts, and -1 (hurdle race) means tiles recycle forever.
    /// </summary>
    [HideInInspector]
    public int addedTrack;

    /// <summary>
    /// Track tiles ordered along the route. Index 0 is the one farthest behind and is the next to
    /// be moved past the last.
    /// </summary>
    private List<GameObject> trackList = new List<GameObject>();

    private List<GameObject> surroundingList = new List<GameObject>();

    /// <summary>
    /// Hurdle stages of three objects each, one per lane. UpdateRaceItems recycles stage 0 to the
    /// far end.
    /// </summary>
    private List<List<GameObject>> hurdleList = new List<List<GameObject>>();

    /// <summary>
    /// Holds a single stage of three accelerators, which is pushed forward instead of being
    /// re-created.
    /// </summary>
    private List<List<GameObject>> acceleratorList = new List<List<GameObject>>();

    private float petRunSpeed;

    /// <summary>
    /// Horizontal speed saved when a hurdle-race jump starts. Update restores petRunSpeed to it on
    /// landing.
    /// </summary>
    private float jumpSpeedX;

    private bool isStartRace;

    private bool isReady;

    private bool isSpecialStart;

    private bool isCameraInTerminal;

    /// <summary>
    /// While true, Update recycles track tiles whenever CanMoveTrack allows it.
    /// </summary>
    private bool isDynamicallyUpdate;

    /// <summary>
    /// Above zero, counts the remaining tile moves. At zero, the terminal is placed once. Below
    /// zero, tiles keep recycling with no terminal.
    /// </summary>
    private int dynamicallyUpdateCounts;

    private bool isJump;

    /// <summary>
    /// Vertical velocity of the player's pet. It is only used while isJump is set.
    /// </summary>
    private float jumpSpeed;

    private float hurdingDistance;

    /// <summary>
    /// Stage number of the farthest hurdle stage placed. It starts at 4 after the initial four
    /// stages.
    /// </summary>
    private int currentHuedleIdx;

    private int currenAcceleratorIdx;

    /// <summary>
    /// Stops one accelerator placement from boosting the pet more than once.
    /// </summary>
    private bool hasAccelerated;

    /// <summary>
    /// Count of screen-length windows past 900 * convert factor that have already received
    /// barriers.
    /// </summary>
    private int currentBarrierIdx;

    private int barrierNum = 1;

    /// <summary>
    /// Player's track number from logic.GetPlayerTrackIdx(). It mirrors racer lanes and is passed
    /// to DoRunEnd.
    /// </summary>
    private int playerTrackIdx = 5;
    
    /// <summary>
    /// Index of the next screen-length window that rolls shields and coins.
    /// </summary>
    private int currentShieldIdx;

    private bool isInShield;

    /// <summary>
    /// Seconds of shield left, counted down by CountShieldTime.
    /// </summary>
    private int shieldTime;

    /// <summary>
    /// Index of the next 500 * convert-factor chunk that gets a chest and a door.
    /// </summary>
    private int currentChestIdx;

    /// <summary>
    /// Index of the next 100 * convert-factor chunk that gets a coin row.
    /// </summary>
    private int currentCoinIdx;

    private float timer;

    /// <summary>
    /// Stays null until CreatTerminal runs. Update only checks the race end and the camera stop
    /// while it is set.
    /// </summary>
    public Transform terminal;

    private RaceType raceType;

    private RaceLogic logic;

    [HideInInspector]
    public bool playAnimWhenFall = true;

    /// <summary>
    /// Playback speed for the "yd_run" animation. Accelerator boosts raise it within RaceMgr's
    /// min/max.
    /// </summary>
    private float fSpeed;

    public static RaceScene i
    {
        get
        {
            return RaceScene._i;
        }
    }

    public float PetRunSpeed
    {
        get
        {
            return this.petRunSpeed;
        }
        set
        {
            this.petRunSpeed = value;
        }
    }

    public bool IsStartRace
    {
        get
        {
            return this.isStartRace;
        }
    }

    public bool IsReady
    {
        get
        {
            return this.isReady;
        }
    }

    public bool IsJump
    {
        get
        {
            return this.isJump;
        }
    }

    public bool IsInShield
    {
        get
        {
            return this.isInShield;
        }
    }


    #region unity 

    /// <summary>
    /// Only requests the Race state from StateManager. This component registers itself in Awake.
    /// </summary>
    public static void OpenScene()
    {
        StateManager.GetInstance().SetState(StateManager.SceneState.Race);
    }

    /// <summary>
    /// Closes the UI, calls RaceMgr.i.GC() and destroys the scene object when an instance exists.
    /// _i is cleared either way.
    /// </summary>
    public static void CloseScene()
    {
        if (_i != null)
        {

            RaceUI.CloseUI();
            RaceMgr.i.GC();
            Destroy(_i.gameObject);
        }
        _i = null;
    }

    /// <summary>
    /// Registers the singleton, then initialises RaceLogic's manager and the race pet AI before
    /// Start opens the UI.
    /// </summary>
    void Awake()
    {
        _i = this;
        logic = GameBridge.logicMgr.GetLogic<RaceLogic>();
        logic.InitMgr();
        PetAICtrl.i.InitAI(AILocation.Race, true);
    }

    // Use this for initialization
    void Start()
    {
        RaceUI.OpenUI();
        // Points the global active camera at this scene's main camera.
        GlobalParameters.Instance.ActCamera = this.mainCamera.transform;
    }

    // Update is called once per frame
    void Update()
    {
        #region 计时
        // The timer starts at DoReady rather than StartRace, and bet and hurdle races never count
        // time.
        if (isReady && raceType != RaceType.BETRACE && raceType != RaceType.HURDlERACE)
        {
            timer += Time.deltaTime;
            logic.UpdateRaceTime(timer);
        }
        #endregion

        if (isStartRace)
        {
            if (raceType == RaceType.HURDlERACE)
            {
                // Hurdle distance is measured from the x of petsStartPosition[3] and converted by
                // GetConvertFactor. For example, pet x 500, start 100 and factor 2 report a length
                // of 200.
                hurdingDistance = racePet.localPosition.x - RaceMgr.i.petsStartPosition[3].x;
                logic.UpdateRaceLength(hurdingDistance / logic.GetConvertFactor());

                // Collect count is the converted distance divided again by GetHurdleRandomFactor
                // and truncated. For example, 200 / 10 gives 20.
                int curStep = (int)((racePet.localPosition.x - RaceMgr.i.petsStartPosition[3].x) / logic.GetConvertFactor() / logic.GetHurdleRandomFactor());
                logic.SetHurdleCollectCount(curStep);
            }


            // Bet races never move the pet here.
            if (racePet != null && raceType != RaceType.BETRACE)
            {
                // Speed ramps up until it reaches RaceMaxSpeed * SpeedFactor. The last step can
                // overshoot slightly, and boosts above the cap are kept, not reduced.
                if (petRunSpeed < RaceMgr.i.RaceMaxSpeed * RaceMgr.i.SpeedFactor)
                {
                    petRunSpeed += Time.deltaTime * RaceMgr.i.SpeedAccelerate * RaceMgr.i.SpeedFactor;
                }

                Vector3 playerPlayerPos = racePet.localPosition;
                playerPlayerPos.x += petRunSpeed * Time.deltaTime;
              

                // Gravity lowers jumpSpeed every frame. For example, speed factor 1 and jumpSpeed
                // 50 give 34.32 after one frame, and the pet rises by that value times deltaTime.
                if (isJump)
                {
                    jumpSpeed += gravity * logic.GetSpeedFactor();

                    playerPlayerPos.y += jumpSpeed * Time.deltaTime;

                    // Zeroing the vertical speed at height 35 caps the jump, because gravity turns
                    // it into a fall from the next frame on.
                    if (playerPlayerPos.y >= 35)
                    {
                        jumpSpeed = 0;
                    }
                    // Landing snaps to lane 0's start height and ends the jump, so RacerJump
                    // accepts a new jump.
                    if (playerPlayerPos.y <= RaceMgr.i.petsStartPosition[0].y)
                    {
                        playerPlayerPos.y = RaceMgr.i.petsStartPosition[0].y;
                        isJump = false;
                        if (playAnimWhenFall)
                        {
                            NNPetAI tempPetAi = racePet.GetComponent<NNPetAI>();
                            fSpeed = RaceMgr.i.fSpeed;
                            NAIUtils.PlayAnim(tempPetAi, "yd_run", fSpeed);
                        }
                        else
                        {
                            playAnimWhenFall = true;
                        }
                        // Restores the horizontal speed that RacerJump saved and capped for the
                        // duration of the jump.
                        if (logic.GetCurrentRaceType() == RaceType.HURDlERACE)
                        {
                            petRunSpeed = jumpSpeedX;
                        }
                    }
                }
                racePet.localPosition = playerPlayerPos;

                if (terminal != null)
                {
                    // The race ends when the distance left to the terminal is at or under
                    // RacerIntervalTerminal. For example, terminal x -3000, pet x 2950 and
                    // interval 60 give 50, which ends it. Clearing both flags makes this fire
                    // once.
                    if ((Mathf.Abs(terminal.localPosition.x) - playerPlayerPos.x) <= RaceMgr.i.RacerIntervalTerminal)
                    {
                        isStartRace = false;
                        isReady = false;
                        logic.DoRunEnd(playerTrackIdx);
                    }
                }
            }



            if (!isCameraInTerminal)
            {
                //镜头和小黑的差距
                if (targetCamera.localPosition.x - racePet.localPosition.x <= RaceMgr.i.CameraIntervalRacer)
                {
                    Vector3 cameraPosition = targetCamera.localPosition;
                    cameraPosition.x = racePet.localPosition.x + RaceMgr.i.CameraIntervalRacer;
                    targetCamera.localPosition = cameraPosition;

                    if (terminal != null)
                    {
                        // Once the camera nears the terminal, isCameraInTerminal stops camera
                        // following, tile recycling and item spawning for the rest of the race.
                        if ((Mathf.Abs(terminal.localPosition.x) - cameraPosition.x) <= RaceMgr.i.CameraIntervalTerminal)
                        {
                            cameraPosition.x = Mathf.Abs(terminal.localPosition.x) - RaceMgr.i.CameraIntervalTerminal;
                            isCameraInTerminal = true;
                        }
                    }
                }

				if (isDynamicallyUpdate && CanMoveTrack()) 
				{
					// When the count reaches zero, this branch runs once because it clears
					// isDynamicallyUpdate. It places the terminal after the last tile, then moves
					// the trailing tile past it.
					if (dynamicallyUpdateCounts == 0)
					{
						isDynamicallyUpdate = false;
						CreatTerminal();
						CreatAddedTrack();
					}
					else if (dynamicallyUpdateCounts > 0)
					{
						DynamicallyUpdateTrack();
						dynamicallyUpdateCounts--;
					}
					else if (dynamicallyUpdateCounts < 0) 
					{
						DynamicallyUpdateTrack();
					}
				}


                // Surroundings recycle with no count limit until the camera reaches the terminal.
                if (CanMoveSurrounding()) 
                {
                    DynamicallyUpdateSurrounding();
                }

                // Hurdle races create and recycle their items every frame while the camera is
                // still moving.
                if (raceType == RaceType.HURDlERACE)
                {
                    UpdateRaceItems();
                }
            }
        }
    }

    #endregion

    #region create

    /// <summary>
    /// 准备比赛
    /// </summary>
    /// <param name="type">比赛类型</param>
    /// <param name="racers">参赛宠物</param>
    public void PrepareRace(RaceType type, RacerItem[] racers)
    {
        raceType = type;

        addedTrack = 0;

        // Race types that are not listed, including NONE, keep addedTrack at 0.
        if (raceType == RaceType.CHALLENGERACE || raceType == RaceType.PROMOTIONPRIMARYRACE || raceType == RaceType.BETRACE)
        {
            this.addedTrack = 0;
        }
        else if (raceType == RaceType.PROMOTIONINTERMEDIATERACE)
        {
            // Extra tiles equal the difference between the race's tile count and the primary
            // count. For example, 8 intermediate and 5 primary give 3 recycled tiles before the
            // terminal.
            this.addedTrack = RaceMgr.i.IntermediateTarckNumber - RaceMgr.i.PrimaryTarckNumber;
        }
        else if (raceType == RaceType.PROMOTIONADVANCEDRACE)
        {
            this.addedTrack = RaceMgr.i.AdvancedTarckNumber - RaceMgr.i.PrimaryTarckNumber;
        }
        else if (raceType == RaceType.PROMOTIONPROFESSIONRACE)
        {
            this.addedTrack = RaceMgr.i.ProfessionTarckNumber - RaceMgr.i.PrimaryTarckNumber;
        }
        else if (raceType == RaceType.HURDlERACE)
        {
            // With -1, Update never reaches the zero branch, so no terminal is created for hurdle
            // races.
            addedTrack = -1;
        }

        // CreatRacers must run before CreatRaceItems, because item colliders depend on the
        // playerTrackIdx it sets.
        CreatRaceSurrounding(RaceMgr.i.PrimaryTarckNumber, this.addedTrack);

        CreatRacers(racers);

        //竞速赛则不布置障碍物
        if (raceType != RaceType.BETRACE)
        {
            CreatRaceItems(type);
        }
    }

    /// <summary>
    /// 创建竞速赛中参赛的宠物
    /// </summary>
    /// <param name="racers">Racers.</param>
    public void CreatRacers(RacerItem[] racers)
    {
        // Re-initialises race AI before the pets are generated.
        PetAICtrl.i.InitAI(AILocation.Race, true);

        Dictionary<int, GameObject> _petDict = new Dictionary<int, GameObject>();

        // Read before the loop because lane positions and dictionary keys are mirrored around this
        // value.
        playerTrackIdx = logic.GetPlayerTrackIdx();

        UnityEngine.Vector3[] racerPosList = logic.GetRacerStartPos();


        int len = racers.Length;
        for(int i = 0; i < len; ++i)
        {
            // Racers without user data are skipped, but i still advances, so later racers keep
            // their original lane mapping.
            if (racers[i].mUserData == null)
                continue;
            
            GameObject obj = null;

            // Reference comparison: only the exact MyUserData object is treated as the local
            // player's pet.
            if (racers[i].mUserData == Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData)
            {
                obj = PetFactory.GeneratePetByData(racers[i].mPetData, null);
                obj.transform.localScale = Vector3.one;
            }
            else
            {
                PetData data = racers[i].mPetData;
                int type = 1;

                // A pet type of 0 counts as unset. A random type is then drawn and written back
                // into the data, so the same racer keeps that look.
                if (data != null && data.m_PetType != 0)
                {
                    type = data.m_PetType;
                }
                else
                {
                    type = CommonUtils.GetRandomInt(1, 22);
                    if (data != null)
                    {
                        data.m_PetType = type;
                    }
                }
                obj = PetFactory.GeneratePetByType(type);

                //设置宠物的衣服
                string[] clothes = ShopMgr.i.GetRandClothes();
                // Takes a random number of consecutive clothes from a random start and wraps past
                // the end. For example, 4 items, start 3 and count 3 pick indices 3, 0 and 1.
                int count = CommonUtils.GetRandomInt(0, clothes.Length + 1);
                int start = CommonUtils.GetRandomInt(0, clothes.Length);
                if (count >= 0)
                {
                    string[] arr = new string[count];
                    for (int j = 0; j < count; ++j)
                    {
                        int idx = start + j;
                        if (idx >= clothes.Length)
                        {
                            idx -= clothes.Length;
                        }
                        arr[j] = clothes[idx];
                    }
                    PetDressMgr.i.HandleDressEvent(obj, type, arr);
                }
            }

            obj.transform.parent = petsParent;

            //反转了
            if (raceType != RaceType.BETRACE)
            {
                // Lanes are mirrored. For example, with playerTrackIdx 5, racer 0 goes to position
                // 4 under key 5 and racer 4 to position 0 under key 1. Bet races use position i
                // and key i + 1.
                obj.transform.localPosition = racerPosList[(playerTrackIdx - 1 - i)];
                _petDict[(playerTrackIdx - i)] = obj;
            }
            else
            {
                obj.transform.localPosition = racerPosList[i];
                _petDict[i+1] = obj;
            }
            obj.transform.localEulerAngles = new Vector3(0, 90, 0);


         
            //自己的宠物
            if (i == 0 && raceType != RaceType.BETRACE)
            {
                this.racePet = obj.transform;
            }

            //竞猜
            if (raceType == RaceType.BETRACE && i == logic.GetSelectedTrackIdx() - 1)
            {
                DebugTool.Log(new object[] { "race track : ", i });
                this.racePet = obj.transform;
            }

            // Disables the pet's normal script and resets its AI, so only this scene moves it.
            obj.GetComponent<BasePetScript>().enabled = false;
            obj.GetComponent<NNPetAI>().ResetAI();
        }

        // Dictionary keys are 1-based track numbers.
        logic.InitRacerList(_petDict);

    }

	/// <summary>
	/// Creates trackNum track tiles and surroundings spaced toward negative x. For example, first x
	/// 0 and interval 100 give 0, -100, -200, and so on. The lists are cleared without destroying
	/// earlier objects, and RaceAgain is what destroys them.
	/// </summary>
	public void CreatRaceSurrounding(int trackNum, int addedTrackNum)
    {
        trackList.Clear();
        surroundingList.Clear();

        //创建赛道[轨道]
		for (int i = 0; i < trackNum; i++)
        {
            GameObject track = Instantiate(prefabTrack) as GameObject;
            track.transform.parent = this.nodeTracks;
            Vector3 pos = RaceMgr.i.FirstTrackPosition;
			pos.x -= i * RaceMgr.i.TrackInterval;
            track.transform.localPosition = pos;
            track.transform.localEulerAngles = RaceMgr.i.TrackEuler;
            track.transform.localScale = RaceMgr.i.TrackScale;

            trackList.Add(track);

            //关卡背景
            GameObject suroundingObj = Instantiate(prefabSurrounding) as GameObject;
            suroundingObj.transform.parent = nodeSurrounding;
			pos = RaceMgr.i.FirstSurroundingPosition;
			pos.x -= i * RaceMgr.i.SurroundingInterval;
            suroundingObj.transform.localPosition = pos;
            suroundingObj.transform.localEulerAngles = RaceMgr.i.SurroundingEuler;
            suroundingObj.transform.localScale = RaceMgr.i.SurroundingScale;

            surroundingList.Add(suroundingObj);
        }

        // Turns on recycling in Update. addedTrackNum decides whether it counts down to a terminal
        // or never ends.
        isDynamicallyUpdate = true;

	    this.dynamicallyUpdateCounts = addedTrackNum;
    }

    /// <summary>
    /// 创建终点
    /// </summary>
    public void CreatTerminal()
    {
        // The terminal sits TerminalIntervalTrack beyond the last tile. Update requires trackList
        // to be non-empty when it calls this.
        GameObject terminalObj = Instantiate(prefabTerminal) as GameObject;
        terminalObj.transform.parent = nodeTracks;
        Vector3 terminalPosition = trackList[trackList.Count - 1].transform.localPosition;
		terminalPosition.x -= RaceMgr.i.TerminalIntervalTrack;
        terminalObj.transform.localPosition = terminalPosition;
        terminalObj.transform.localEulerAngles = RaceMgr.i.TrackEuler;
        terminalObj.transform.localScale = RaceMgr.i.TrackScale;

        terminal = terminalObj.transform;
    }

    /// <summary>
    /// 创建新增的赛道
    /// </summary>
    public void CreatAddedTrack()
    {
        // Moves the trailing tile another TerminalIntervalTrack beyond the terminal and rotates it
        // to the end of the list. For example, terminal -900 and interval 100 place it at -1000.
        if (terminal != null)
        {
            GameObject trackObj = trackList[0];
            Vector3 trackPositon = trackObj.transform.localPosition;
            trackPositon.x = terminal.transform.localPosition.x - RaceMgr.i.TerminalIntervalTrack;
            trackObj.transform.localPosition = trackPositon;

            trackList.Remove(trackObj);
            trackList.Add(trackObj);
        }
    }

    /// <summary>
    /// 创建比赛中的道具
    /// </summary>
    public void CreatRaceItems(RaceType type)
    {
        // NONE places nothing. Hurdle races place nothing here, because UpdateRaceItems creates
        // their items during the race.
        if (type == RaceType.NONE)
            return;

        if (type != RaceType.HURDlERACE)
        {
            int itemCount = logic.GetItemCount(type);

            int itemInterval = logic.GetItemInterval(type);

            for (int i = 0; i < itemCount; i++)
            {
                int itemIdx = -1;

                if (type == RaceType.CHALLENGERACE)
                {
                    // UnityEngine.Random.Range with ints excludes the upper bound, so types 0–3
                    // are equally likely.
                    itemIdx = UnityEngine.Random.Range(0, 4); //0-3
                }
                else if (type != RaceType.BETRACE)
                {
                    // If ret is spread evenly over 0–99, the thresholds give type 1 40%, type 0
                    // 30%, type 3 15% and type 2 15%.
                    int ret = CommonUtils.GetRandomInt(0, 100);
                    if (ret < 40)
                    {
                        itemIdx = 1;
                    }
                    else if (ret >= 40 && ret < 70)
                    {
                        itemIdx = 0;
                    }
                    else if (ret >= 70 && ret < 85)
                    {
                        itemIdx = 3;
                    }
                    else
                    {
                        itemIdx = 2;
                    }

                }

                //创建障碍物
                for (int trackIdx = 0; trackIdx < 5; trackIdx++)
                {
                    GameObject barrierObj = Instantiate(itemPrefabs[itemIdx]) as GameObject;
                    Vector3 barrierPos = barrierObj.transform.localPosition;
                    barrierObj.transform.parent = nodeObjects;
                    barrierObj.transform.localEulerAngles = Vector3.zero;

					// Row x is the logic offset minus (i + 1) intervals. For example, offset 0 and
					// interval 200 put rows at -200, -400, and so on.
					barrierPos.x = logic.GetRaceItemOffsetX();
                    barrierPos.x -= (i + 1) * itemInterval;
                    barrierPos.z = RaceMgr.i.barrierPositionZ[trackIdx];
                    barrierObj.transform.localPosition = barrierPos;
                    barrierObj.GetComponent<RaceBaseItem>().trackId = trackIdx + 1;
                    barrierObj.GetComponent<RaceBaseItem>().SetRaceItemType(itemIdx);

                    //各赛道偏移位置
                    if (itemIdx == 1 && trackIdx != playerTrackIdx - 1)
                    {
                        Vector3 tempCenter = barrierObj.GetComponent<BoxCollider>().center;
                        tempCenter.x += 20f;
                        barrierObj.GetComponent<BoxCollider>().center = tempCenter;
                    }
                }
            }
        }
        else
        {
           
        }
    }

    /// <summary>
    /// Builds the bet race rows: one row per list entry across three lanes, using the listed item
    /// type. idx records each row's 1-based order.
    /// </summary>
    private void CreatBetRaceItems(List<int> itemList)
    {
        int itemCount = itemList.Count;
        int itemInterval = logic.GetItemInterval(RaceType.BETRACE);
        for (int i = 0; i < itemCount; i++)
        {
            for (int trackIdx = 0; trackIdx < 3; trackIdx++)
            {
                GameObject barrierObj = Instantiate(itemPrefabs[itemList[i]]) as GameObject;
                Vector3 barrierPos = barrierObj.transform.localPosition;
                barrierObj.transform.parent = this.nodeObjects;
                barrierObj.transform.localEulerAngles = Vector3.zero;

				barrierPos.x = logic.GetRaceItemOffsetX();
                barrierPos.x -= (i + 1) * itemInterval;
                barrierPos.z = RaceMgr.i.barrierPositionZ[trackIdx];
                barrierObj.transform.localPosition = barrierPos;
                barrierObj.GetComponent<RaceBaseItem>().trackId = trackIdx + 1;
                barrierObj.GetComponent<RaceBaseItem>().idx = i + 1;
                barrierObj.GetComponent<RaceBaseItem>().SetRaceItemType(itemList[i]);

                //各赛道偏移位置
                if (itemList[i] == 1)
                {
                    Vector3 tempCenter = barrierObj.GetComponent<BoxCollider>().center;
                    tempCenter.x = 30f;
                    barrierObj.GetComponent<BoxCollider>().center = tempCenter;
                }
            }
        }
    }

    /// <summary>
    /// 动态更新赛道
    /// </summary>
    public void  DynamicallyUpdateTrack()
	{
        // Leapfrogs the trailing tile one TrackInterval past the last and rotates it to the end,
        // so a fixed set of tiles covers any distance. For example, last at -400 and interval 100
        // move the first tile to -500.
        GameObject trackObj = this.trackList[0];
        Vector3 trackPositon = trackObj.transform.localPosition;
        trackPositon.x = this.trackList[trackList.Count - 1].transform.localPosition.x - RaceMgr.i.TrackInterval;
        trackObj.transform.localPosition = trackPositon;

        this.trackList.Remove(trackObj);
        this.trackList.Add(trackObj);
    }

    /// <summary>
    /// Same leapfrog for surroundings, using SurroundingInterval.
    /// </summary>
    public void DynamicallyUpdateSurrounding()
    {
        GameObject surroundingObj = this.surroundingList[0];
        Vector3 Position = surroundingObj.transform.localPosition;
        Position.x = this.surroundingList[surroundingList.Count - 1].transform.localPosition.x - RaceMgr.i.SurroundingInterval;
        surroundingObj.transform.localPosition = Position;

        this.surroundingList.Remove(surroundingObj);
        this.surroundingList.Add(surroundingObj);
    }

    /// <summary>
    /// True once the camera x exceeds the magnitude of the trailing tile's x by at least
    /// TrackInterval. For example, camera 350, tile at -200 and interval 100 give 150, so the tile
    /// moves.
    /// </summary>
    private bool CanMoveTrack()
	{
        bool isMove = false;


        if (targetCamera.localPosition.x - Mathf.Abs( trackList[0].transform.localPosition.x) >= RaceMgr.i.TrackInterval)
        {
			isMove = true;	
		}
		return isMove;
	}

    /// <summary>
    /// Same test for surroundings, using SurroundingInterval.
    /// </summary>
    private bool CanMoveSurrounding()
    {
        bool isMove = false;

        if (targetCamera.localPosition.x - Mathf.Abs(surroundingList[0].transform.localPosition.x) >= RaceMgr.i.SurroundingInterval)
        {
            isMove = true;
        }
        return isMove;
    }

    /// <summary>
    /// Snaps the background to minus the camera x once the camera has run CameraIntervalBackground
    /// past it.
    /// </summary>
    private void UpdateBackground()
    {
        Vector3 cameraPosition = targetCamera.localPosition;

        Vector3 backgroundPosition = background.localPosition;

        if (cameraPosition.x - Mathf.Abs(backgroundPosition.x) >= RaceMgr.i.CameraIntervalBackground)
        {
            backgroundPosition.x = -cameraPosition.x;
            background.localPosition = backgroundPosition;
        }
    }

    /// <summary>
    /// 循环生成比赛物品
    /// </summary>
    private void UpdateRaceItems()
    {
        // The first call builds four stages at multiples of the hurdle interval, each jittered by
        // ±30. In each stage only the hurdle at passableIdx stays active.
        if (hurdleList.Count <= 0)
        {
            for (int h = 0; h < 4; h++) //前四个stage
            {
                List<GameObject> hurdleStage = new List<GameObject>();

                int passableIdx = CommonUtils.GetRandomInt(0, 3); //每个stage随机两个跨栏会消失

                for (int i = 0; i < 3; i++)
                {
                    GameObject barrierObj = Instantiate(itemPrefabs[1]) as GameObject;
                    barrierObj.transform.parent = nodeObjects;
                    barrierObj.transform.localEulerAngles = Vector3.zero;

                    Vector3 barrierPos = barrierObj.transform.localPosition;
                    barrierPos.x = 0;
                    barrierPos.x -= logic.GetHurdlesInterval() * (h + 1);
                    barrierPos.x += UnityEngine.Random.Range(-30, 30);
					barrierPos.z = RaceMgr.i.barrierPositionZ [i]; 
                    barrierObj.transform.localPosition = barrierPos;
                    barrierObj.GetComponent<RaceBaseItem>().SetRaceItemType(1);

                     if (i != passableIdx)
                    {
                        barrierObj.SetActive(false);
                    }

                    hurdleStage.Add(barrierObj);
                }

                hurdleList.Add(hurdleStage);
            }
            // Marks stage 4 as the farthest one placed, so the next recycle goes to stage 5.
            currentHuedleIdx = 4;
        }
        else
        {
            Vector3 playerPos = racePet.localPosition;

            List<GameObject> firstBarrierList = hurdleList[1];
            List<GameObject> secondBarrierList = hurdleList[2];

            // Recycles once the pet is between stages 1 and 2. Stage 0 then moves to
            // currentHuedleIdx intervals out. For example, with interval 300 the first recycle
            // moves it to about -1500.
            if (Mathf.Abs(playerPos.x) >= Mathf.Abs(firstBarrierList[0].transform.localPosition.x))
            {
                if (Mathf.Abs(playerPos.x) <= Mathf.Abs(secondBarrierList[0].transform.localPosition.x))
                {
                    currentHuedleIdx += 1;


                    int passableIdx = -1;
                    // From stage 10 on, passableIdx stays -1, so all three lanes' hurdles are
                    // active.
                    if (currentHuedleIdx < 10)
                    {
                        passableIdx = CommonUtils.GetRandomInt(0, 3);
                    }


                    List<GameObject> first = hurdleList[0];
                    for (int i = 0; i < first.Count; i++)
                    {
                        Vector3 firstPos = first[i].transform.localPosition;
                        firstPos.x = 0;
                        firstPos.x -= logic.GetHurdlesInterval() * currentHuedleIdx;
                        firstPos.x += UnityEngine.Random.Range(-30, 30);
                        // The collider is toggled around the move, and canCollider is re-armed so
                        // the reused hurdle can be hit again.
                        first[i].GetComponent<BoxCollider>().enabled = false;
                        first[i].transform.localPosition = firstPos;
                        first[i].transform.localEulerAngles = Vector3.zero;
                        first[i].GetComponent<BoxCollider>().enabled = true;
                        first[i].GetComponent<RaceHurdles>().canCollider = true;
                        if (!first[i].activeInHierarchy)
                        {
                            first[i].SetActive(true);
                        }
                        // In recycled stages only the lane at passableIdx is hidden, and the other
                        // two are active.
                        if (passableIdx == i)
                        {
                            first[i].SetActive(false);
                        }
                    }

                    hurdleList.RemoveAt(0);
                    hurdleList.Add(first);
                }
            }
        }   

		// Builds the single accelerator stage once, half a hurdle interval minus the first
		// accelerator interval out. Colliders are off, so the position checks below apply the
		// boost.
		if (acceleratorList.Count <= 0)
        {
            currenAcceleratorIdx = 0;

            List<GameObject> acceleratorStage = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                GameObject acceleratorObj = Instantiate(itemPrefabs[2]) as GameObject;
                acceleratorObj.transform.parent = nodeObjects;
                acceleratorObj.transform.localEulerAngles = Vector3.zero;

                Vector3 acceleratorPos = acceleratorObj.transform.localPosition;
                acceleratorPos.x = logic.GetHurdlesInterval() / 2;
				acceleratorPos.x -= logic.AcceleratorInterval(currenAcceleratorIdx) * logic.GetConvertFactor();
                acceleratorPos.z = RaceMgr.i.barrierPositionZ[i]; 
                acceleratorObj.transform.localPosition = acceleratorPos;
                acceleratorObj.GetComponent<BoxCollider>().enabled = false;
                acceleratorObj.GetComponent<RaceBaseItem>().SetRaceItemType(2);

                acceleratorStage.Add(acceleratorObj);
            }

            currenAcceleratorIdx++;
            acceleratorList.Add(acceleratorStage);
        }
        else if (acceleratorList.Count > 0)
        {
			// Accelerators only work before the pet reaches 960 * convert factor.
			if (racePet.localPosition.x < 960 * logic.GetConvertFactor())
            {
                Vector3 playerPos = racePet.localPosition;
                List<GameObject> acceleratorFirst = acceleratorList[0];

                if (hasAccelerated == false)
                {
                    // Boosts once when the pet is up to 150 units past the accelerator. It adds
                    // speed and raises the animation speed by 0.2, clamped.
                    if (Mathf.Abs(playerPos.x) >= Mathf.Abs(acceleratorFirst[0].transform.localPosition.x))
                    {
                        if (Mathf.Abs(playerPos.x) <= Mathf.Abs(acceleratorFirst[0].transform.localPosition.x) + 150)
                        {
							petRunSpeed += logic.GetSpeedFactor() * logic.GetAcceleratedSpeed();
                            hasAccelerated = true;
                            fSpeed += 0.2f;
                            fSpeed = Mathf.Clamp(fSpeed, RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
                            NNPetAI tempPetAi = racePet.GetComponent<NNPetAI>();
                            NAIUtils.PlayAnim(tempPetAi, "yd_run", fSpeed);
                        }
                    }
                }

                // At most six placements. After the pet passes 30% of the next interval beyond the
                // stage, the stage moves that interval further and the boost re-arms.
                if (currenAcceleratorIdx < 6)
                {
					if (Mathf.Abs(playerPos.x) >= Mathf.Abs(acceleratorFirst[0].transform.localPosition.x) + logic.AcceleratorInterval(currenAcceleratorIdx) * logic.GetConvertFactor() * 0.3f)
                    {
                        int ratios = logic.AcceleratorInterval(currenAcceleratorIdx);
                        for (int i = 0; i < 3; i++)
                        {
                            Vector3 acceleratorFirstPos = acceleratorFirst[i].transform.localPosition;
                            acceleratorFirst[i].transform.localEulerAngles = Vector3.zero;
							acceleratorFirstPos.x -= ratios * logic.GetConvertFactor();
                            acceleratorFirst[i].transform.localPosition = acceleratorFirstPos;
                        }

                        currenAcceleratorIdx++;
                        hasAccelerated = false;
                    }
                }
            }
        }

		// Beyond 900 * convert factor, each screen-length window spawns barriers once, one screen
		// ahead.
		if (racePet.localPosition.x >= 900 * logic.GetConvertFactor())
        {
            Vector3 playerPos = racePet.localPosition;

			if (playerPos.x >= 900 * logic.GetConvertFactor() + currentBarrierIdx * logic.GetPerScreenLength()
				&& playerPos.x < 900 * logic.GetConvertFactor() + (currentBarrierIdx + 1) * logic.GetPerScreenLength())
            {
                // One barrier per window at first, one more every six windows. For example,
                // indices 0–5 give 1 and 6–11 give 2.
                barrierNum = currentBarrierIdx / 6 + 1;

				for (int i = 0; i < barrierNum; i++)
                {
                    GameObject barrierObj = Instantiate(itemPrefabs[0]) as GameObject;
                    barrierObj.transform.parent = nodeObjects;
                    barrierObj.transform.localEulerAngles = Vector3.zero;

                    Vector3 barrierPos = barrierObj.transform.localPosition;
                    barrierPos.x = 0;
					barrierPos.x -= 900 * logic.GetConvertFactor() + (currentBarrierIdx + 1) * logic.GetPerScreenLength();
					// Barriers land at random inside the next window, 10 units in from each edge,
					// in a random lane.
					barrierPos.x -= UnityEngine.Random.Range(10, logic.GetPerScreenLength() - 10);
					barrierPos.z = RaceMgr.i.barrierPositionZ [UnityEngine.Random.Range(0, 3)]; 
                    barrierObj.transform.localPosition = barrierPos;
                    barrierObj.GetComponent<RaceBaseItem>().SetRaceItemType(0);
                }

                currentBarrierIdx += 1;
            }
        }

		// Each screen window rolls once for a shield and for two coin types. All three land in the
		// next window.
		if (racePet.localPosition.x >= currentShieldIdx * logic.GetPerScreenLength())
        {
			if (racePet.localPosition.x < (currentShieldIdx + 1) * logic.GetPerScreenLength())
            {
                //盾牌 6%
                int tempRet = CommonUtils.GetRandomInt(0, 100);
                if (tempRet < 6)
                {
                    GameObject shield = Instantiate(itemPrefabs[9]) as GameObject;
                    shield.transform.parent = nodeObjects;
                    shield.transform.localEulerAngles = Vector3.zero;

                    Vector3 shieldPos = shield.transform.localPosition;
                    shieldPos.x = 0;
					shieldPos.x -= (currentShieldIdx + 1) * logic.GetPerScreenLength();
					shieldPos.x -= CommonUtils.GetRandomInt(10, logic.GetPerScreenLength() - 10);
					shieldPos.z = RaceMgr.i.barrierPositionZ [UnityEngine.Random.Range(0, 3)];
                    shield.transform.localPosition = shieldPos;
                    shield.GetComponent<RaceBaseItem>().SetRaceItemType(9);
                }

                //小金币 5%
                tempRet = CommonUtils.GetRandomInt(0, 100);
                int money1Ret = 5;
                int money2Ret = 20;
                // Past 500 * convert factor, coin odds rise from 5 to 10 for type 4 and from 20 to
                // 30 for type 5.
                if (racePet.localPosition.x >= 500 * logic.GetConvertFactor())
                {
                    money1Ret = 10;
                    money2Ret = 30;
                }

                if (tempRet < money1Ret)
                {
					GameObject coin1 = Instantiate(itemPrefabs[4]) as GameObject;
                    coin1.transform.parent = nodeObjects;
                    coin1.transform.localEulerAngles = Vector3.zero;

                    Vector3 coin1Pos = coin1.transform.localPosition;
                    coin1Pos.x = 0;
					coin1Pos.x -= (currentShieldIdx + 1) * logic.GetPerScreenLength();
					coin1Pos.x -= CommonUtils.GetRandomInt(10, logic.GetPerScreenLength() - 10);
					coin1Pos.z = RaceMgr.i.barrierPositionZ [UnityEngine.Random.Range(0, 3)]; 
                    coin1.transform.localPosition = coin1Pos;
                    coin1.GetComponent<RaceMoney>().MoneyType = 1;
                    coin1.GetComponent<RaceMoney>().MoneyAmount = 10;
                    coin1.GetComponent<RaceBaseItem>().SetRaceItemType(4);
                }

                tempRet = CommonUtils.GetRandomInt(0, 100);
                if (tempRet < money2Ret)
                 {
					GameObject coin2 = Instantiate(itemPrefabs[5]) as GameObject;
                    coin2.transform.parent = nodeObjects;
                    coin2.transform.localEulerAngles = Vector3.zero;

                    Vector3 coin2Pos = coin2.transform.localPosition;
                    coin2Pos.x = 0;
					coin2Pos.x -= (currentShieldIdx + 1) * logic.GetPerScreenLength();
					coin2Pos.x -= CommonUtils.GetRandomInt(10, logic.GetPerScreenLength() - 10);
					coin2Pos.z = RaceMgr.i.barrierPositionZ [UnityEngine.Random.Range(0, 3)]; 
                    coin2.transform.localPosition = coin2Pos;
                    coin2.GetComponent<RaceMoney>().MoneyType = 1;
                    coin2.GetComponent<RaceMoney>().MoneyAmount = 3;
                    coin2.GetComponent<RaceBaseItem>().SetRaceItemType(5);
                    
                }

                currentShieldIdx += 1;
            }
        }

		// Each 500 * convert-factor chunk spawns one chest in the next chunk, plus a door 50 units
		// before or after it.
		if (racePet.localPosition.x >= (currentChestIdx - 1) * 500 * logic.GetConvertFactor())
        {
			if (racePet.localPosition.x < (currentChestIdx) * 500 * logic.GetConvertFactor())
            {
                //创建箱子
                GameObject chestObj = Instantiate(itemPrefabs[10]) as GameObject;
                chestObj.transform.parent = nodeObjects;
                chestObj.transform.localEulerAngles = Vector3.zero;

                Vector3 chestPos = chestObj.transform.localPosition;
				chestPos.x = 0;
                chestPos.x -= currentChestIdx * 500 * logic.GetConvertFactor();
				chestPos.x -= UnityEngine.Random.Range(50, 500 * logic.GetConvertFactor() - 50);
				chestPos.z = RaceMgr.i.barrierPositionZ [UnityEngine.Random.Range(0, 3)]; 
                chestObj.transform.localPosition = chestPos;
                chestObj.GetComponent<RaceBaseItem>().SetRaceItemType(10);

                currentChestIdx += 1;

                //创建箱子后面的门
                GameObject door = Instantiate(itemPrefabs[0]) as GameObject;
                door.transform.parent = nodeObjects;
                door.transform.localEulerAngles = Vector3.zero;

                Vector3 doorPos = door.transform.localPosition;
                doorPos.x = 0;
                // An even draw between 1 and another value picks the door's side relative to the
                // chest.
                int random = CommonUtils.GetRandomInt(1, 3) == 1 ? 1 : -1;
                doorPos.x = chestPos.x + random * 50;
                doorPos.z = chestPos.z;
                door.transform.localPosition = doorPos;
                door.GetComponent<RaceBaseItem>().SetRaceItemType(0);
            }
        }

		if (racePet.localPosition.x >= (currentCoinIdx - 1) * 100 * logic.GetConvertFactor() * 0.8f)
        {
			if (racePet.localPosition.x < (currentCoinIdx) * 100 * logic.GetConvertFactor())
            {
                // The coin row starts at the first hurdle found inside the chunk.
                int minX = currentCoinIdx * 100 * logic.GetConvertFactor();
                int maxX = (currentCoinIdx + 1) * 100 * logic.GetConvertFactor();

                int sz = hurdleList.Count;
                GameObject findObj = null;
                for (int i = 0; i < sz; ++i)
                {
                    int len = hurdleList[i].Count;
                    for (int j = 0; j < len; ++j)
                    {
                        if (Mathf.Abs(hurdleList[i][j].transform.localPosition.x) >= minX
                            && Mathf.Abs(hurdleList[i][j].transform.localPosition.x) <= maxX)
                        {
                            findObj = hurdleList[i][j];
                            break;
                        }
                    }
                    if (findObj != null)
                        break;
                }

                Vector3 startPos = Vector3.zero;
                if (findObj != null)
                {
                    startPos = findObj.transform.localPosition;
                }
                else
                {
                    Vector3 lastPos = hurdleList[hurdleList.Count - 1][2].transform.localPosition;
                    lastPos.x -= logic.GetHurdlesInterval() * (3);
                    startPos = lastPos;
                }

                int coinCount = 5; //钱的个数

                int interval = 30;

                int spanX = 18;

                int ridx = CommonUtils.GetRandomInt(0, 3);
                for (int i = 0; i < coinCount; ++i)
                {
                    GameObject coinObj = Instantiate(itemPrefabs[6]) as GameObject;
                    coinObj.transform.parent = nodeObjects;
                    coinObj.transform.localEulerAngles = Vector3.zero;

                    Vector3 coinPos = coinObj.transform.localPosition;
                    coinPos.x = 0;
                    // Five coins in one random lane, starting 30 beyond startPos and spaced 18
                    // apart. For example, -1200 gives -1230, -1248, -1266, -1284 and -1302.
                    coinPos.x = startPos.x - (interval + spanX * i);

                    coinPos.z = RaceMgr.i.barrierPositionZ[ridx];
                    coinObj.transform.localPosition = coinPos;
                    coinObj.GetComponent<RaceMoney>().MoneyType = 1;
                    coinObj.GetComponent<RaceMoney>().MoneyAmount = 1;
                    coinObj.GetComponent<RaceBaseItem>().SetRaceItemType(6);


                }
                currentCoinIdx += 1;
            }
        }
    }

    /// <summary>
    /// 做好比赛准备
    /// </summary>
    public void DoReady()
    {
        // Starts the race timer in Update for timed race types.
        isReady = true;
    }

    /// <summary>
    /// Starts the race.
    /// </summary>
    /// <param name="speed">Speed.</param>
    public void StartRace(float speed, float fSpeed)
    {
        // Seeds the pet's speed and animation speed and starts movement. Jumping on the _RaceFG
        // child is turned off.
        this.petRunSpeed = speed;
        this.isStartRace = true;
        this.fSpeed = fSpeed;

		transform.FindChild ("_RaceFG").GetComponent<RaceFG>().isCanJump = false;

        NNPetAI tempPetAi = racePet.GetComponent<NNPetAI>();
        NAIUtils.PlayAnim(tempPetAi, "yd_run", fSpeed);
    }

    public void StartRace()
    {
        // Only starts movement. Speed and animation stay as they were.
        isStartRace = true;
    }

    /// <summary>
    /// 宠物加速
    /// </summary>
    /// <param name="speed">Speed.</param>
    public void AccelerateRacer(float speed)
    {
        // Update only ramps speed below the cap, so a boost above it remains until a jump cuts it.
        petRunSpeed += speed;
    }

    /// <summary>
    /// 宠物跳跃
    /// </summary>
    /// <param name="speed"></param>
    public void RacerJump(float speed)
    {
        // Ignored while already airborne or before the race starts.
        if(isJump || !isStartRace)
            return;
        
        isJump = true;
       

        if (raceType != RaceType.HURDlERACE)
        {
            // Non-hurdle jumps cost 20% of the current speed, so 50 becomes 40.
            petRunSpeed -= petRunSpeed * 0.2f;
        }
        else
        {
            // Hurdle jumps save the current speed and cap it during the jump. Update restores it
            // on landing.
            jumpSpeedX = petRunSpeed;
            if (petRunSpeed > logic.GetRaceMaxSpeed() * logic.GetSpeedFactor())
            {
                petRunSpeed = logic.GetRaceMaxSpeed() * logic.GetSpeedFactor();
            }
        }
        jumpSpeed = speed * logic.GetSpeedFactor();

        //播放跳跃的动画
        NNPetAI tempPetPlayerAi = racePet.GetComponent<NNPetAI>();
        if (tempPetPlayerAi != null)
        {
            NAIUtils.PlayAnim(tempPetPlayerAi, "yd_jump", 1.2f);
        }
    }

    /// <summary>
    /// 换赛道
    /// </summary>
    /// <param name="z"></param>
    public void ChangeTrack(float z)
    {
        Vector3 playerPos = racePet.localPosition;
        playerPos.z = z;
        racePet.localPosition = playerPos;
    }

    /// <summary>
    /// 开启护盾
    /// </summary>
    public void DoRaceShield()
    {
        // Each call refreshes the shield to 6 seconds. A coroutine is only started when no shield
        // is active, so repeated calls extend one countdown.
        shieldTime = 6;
        if (!isInShield)
        {
            StartCoroutine(this.CountShieldTime());
        }
        isInShield = true;
    }

    /// <summary>
    /// Counts down in one-second steps and ends the shield once shieldTime reaches zero or below.
    /// </summary>
    IEnumerator CountShieldTime()
    {
        while (shieldTime > 0)
        {
            int step = 1;
            yield return new WaitForSeconds(step);
            shieldTime -= step;
        }

        isInShield = false;
    }

    /// <summary>
    /// 比赛结束
    /// </summary>
    public void DoRaceEnd()
    {
        // Stops movement and puts the pet back on the ground height, even mid-jump.
        isStartRace = false;

        Vector3 petPos = racePet.localPosition;
        petPos.y = logic.GetRacerStartPos()[0].y;
        racePet.localPosition = petPos;

        if (raceType == RaceType.HURDlERACE)
        {
            NNPetAI tempPetPlayerAi = racePet.GetComponent<NNPetAI>();
            NAIUtils.SetState(tempPetPlayerAi, "stand", "stand_idle");
        }

    }

    /// <summary>
    /// 再玩一次
    /// </summary>
    public void RaceAgain()
    {
        // Returns every field to its starting value. playerTrackIdx becomes 0 until CreatRacers
        // sets it again.
        DebugTool.Log(new object[] {"RaceScene RaceAgain"} );
        racePet = null;
        timer = 0.0f;
        playerTrackIdx = 0;
        petRunSpeed = 0f;
		jumpSpeedX = 0.0f;
		isStartRace = false;
		isReady = false;
		isSpecialStart = false;
		isCameraInTerminal = false;
        isDynamicallyUpdate = false;
		dynamicallyUpdateCounts = 0;
        raceType = RaceType.NONE;
		isJump = false;
		addedTrack = 0;
		jumpSpeed = 0;
		hurdingDistance = 0;
		currentHuedleIdx = 0;
		hasAccelerated = false;
		currenAcceleratorIdx = 0;
		currentBarrierIdx = 0;
		barrierNum = 1;
		currentShieldIdx = 0;
		isInShield = false;
		shieldTime = 0;
		currentChestIdx = 0;
		currentCoinIdx = 0;
        playAnimWhenFall = true;

		int count = 0;
		count = trackList.Count;

		for (var i = 0; i < count; ++i)
		{
			Destroy(trackList[i]);
		}
		trackList.Clear();

		count = surroundingList.Count;
		for (var i = 0; i < count; ++i)
		{
			Destroy(surroundingList[i]);
		}
		surroundingList.Clear();

		count = hurdleList.Count;
		for (var i = 0; i < count; ++i)
		{
			for (int j = 0; j < hurdleList[i].Count; j++)
			{
				Destroy(hurdleList[i][j]);
			}
		}
		hurdleList.Clear();
		count = acceleratorList.Count;
		for (var i = 0; i < count; ++i)
		{
			for (int j = 0; j < acceleratorList[i].Count; j++)
			{
				Destroy(acceleratorList[i][j]);
			}
		}
		acceleratorList.Clear();
		
        if (terminal != null)
        {
            Destroy(terminal.gameObject);
        }
        terminal = null;


        // Puts the camera back at the start so CanMoveTrack and the follow check begin from zero.
        targetCamera.localPosition = RaceMgr.i.cameraStartPosition;

		// Children are copied into an array first, so the destroy loop does not depend on the
		// hierarchy while it runs.
		count = nodeObjects.childCount;
		GameObject[] tempGos = new GameObject[count];
		for(int i = 0; i < count; i++)
		{
			tempGos[i] = nodeObjects.GetChild(i).gameObject;
		}
		for(int i = 0; i < count; i++)
		{
			Destroy(tempGos[i]);
		}

		count = petsParent.childCount;
		tempGos = new GameObject[count];
		for(int i = 0; i < count; i++)
		{
			tempGos[i] = petsParent.GetChild(i).gameObject;
		}
		for(int i = 0; i < count; i++)
		{
			Destroy(tempGos[i]);
		}
    }



    /// <summary>
    /// 准备竞速赛
    /// </summary>
    /// <param name="itemList"></param>
    /// <param name="racers"></param>
    public void PrepareBetRace(List <int>itemList,RacerItem[] racers)
    {
        // PrepareRace skips CreatRaceItems for bet races, so the bet rows come from the given type
        // list afterward.
        PrepareRace(RaceType.BETRACE, racers);
        CreatBetRaceItems(itemList);
    }



    #endregion
}
