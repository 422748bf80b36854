/*
 * Moves the computer-controlled race pets along the x axis each frame and reacts when they hit
 * obstacles or boosters. A race is set up by InitAIPets for normal races or InitBetRace for bet
 * races, both of which first reset state through Init and then fill per-racer dictionaries keyed
 * by track id. DoAIStart then starts one delayed coroutine per racer and sets isStart, so Update
 * begins moving each racer once its coroutine clears its end flag. Update accelerates each racer,
 * runs jump arcs under gravity and calls logic.DoRunEnd when a racer reaches the terminal. In bet
 * races each racer's speed per track segment is computed in advance, ranked by total time and
 * assigned so that a chosen track gets a chosen rank, and obstacle hits then only switch to those
 * stored speeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// Per-racer state is spread across parallel dictionaries that share the same track-id keys, so
/// every add or clear must touch all of them together.
/// </summary>
public class RaceAIScript : MonoBehaviour
{
    /// <summary>
    /// Backing field for the accessor below; it holds whichever instance ran Awake last.
    /// </summary>
    private static RaceAIScript _i;
    public static RaceAIScript i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// Racer GameObjects by track id; DoBarrierAI and DoBetAI also search it by value to turn a pet
    /// back into its id.
    /// </summary>
    public Dictionary<int, GameObject> allAIs = new Dictionary<int, GameObject>(); 	//ai集合
    /// <summary>
    /// Horizontal speed in local units per second, which Update turns into movement as speed times
    /// deltaTime.
    /// </summary>
    public Dictionary<int, float> aiSpeed = new Dictionary<int, float>();		       	//跟AI当前速度											
    /// <summary>
    /// Vertical speed while jumping; gravity is added to it on every frame that aiJumpFlag is set.
    /// </summary>
    public Dictionary<int, float> aiJumpSpeed = new Dictionary<int, float>();       //ai的跳跃速度           
    /// <summary>
    /// True means Update skips the racer: it is set at setup, cleared when the start coroutine runs
    /// and set again at the finish.
    /// </summary>
    public Dictionary<int, bool> aiEndFlag = new Dictionary<int, bool>();			   //AI结束标志
    public Dictionary<int, bool> aiJumpFlag = new Dictionary<int, bool>();	    	//AI跳跃标志，避免重复跳跃
    /// <summary>
    /// Track id to AI intelligence level drawn in InitPetsAI, used as the key into
    /// RaceMgr.aiIntelligenceDic.
    /// </summary>
    public Dictionary<int, int> aiDic = new Dictionary<int, int>();

    /// <summary>
    /// Keys 1..n are ranks in ascending precomputed race time, so key 1 holds the fastest profile.
    /// </summary>
    private Dictionary<int, BetRaceAI> betRaceDic = new Dictionary<int, BetRaceAI>();		//赌注赛赛道ai初始化字典
    /// <summary>
    /// Track id to rank key in betRaceDic; DoAIStart, DoAiRealStart, DoBetAI and DoHurdleEvent read
    /// a racer's profile through it.
    /// </summary>
    private Dictionary<int, int> betRacersAIDic = new Dictionary<int, int>();		//赛道ai的id 对应 ai智力的id （赌注赛）
    /// <summary>
    /// False for one landing when a fall animation is queued: its EndFangun callback restores
    /// running instead, and the landing sets the flag back to true.
    /// </summary>
    private Dictionary<int, bool> playRunAnimWhenFall = new Dictionary<int, bool>();      //通过障碍后是否回复跑步动画

    /// <summary>
    /// Track ids of the AI racers in insertion order; every per-racer loop walks this list.
    /// </summary>
    private List<int> petKeys = new List<int>();

    public UnityEngine.Transform petsParent;
    /// <summary>
    /// Added once per frame rather than scaled by deltaTime, then multiplied by the logic speed
    /// factor.
    /// </summary>
    private float gravity = -15.68f;

    private RaceLogic logic;
    private bool isStart;

    /// <summary>
    /// Animation playback rate per racer. It is set in DoAiRealStart, shifted by hits and boosts,
    /// and clamped to RaceMgr's minFSpeed..maxFSpeed after each change.
    /// </summary>
    private Dictionary<int, float> aiFSpeedDic = new Dictionary<int, float>();

    /// <summary>
    /// Divisor that turns a speed change into a playback-rate change; for example +65 speed gives
    /// +0.1 rate.
    /// </summary>
    [HideInInspector]
    public float fSpeedFactor = 650f;

    /// <summary>
    /// Sets the singleton and caches the race logic, so other scripts reaching RaceAIScript.i
    /// depend on this having run.
    /// </summary>
    void Awake()
    {
        _i = this;
        logic = GameBridge.logicMgr.GetLogic<RaceLogic>();
    }
    // Use this for initialization
    void Start ()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        // Stays false until DoAIStart, so racers do not move during setup.
        if (isStart)
        {
            //所有的AI被分为赌注赛与正常赛两种
            for (int i = 0, len = petKeys.Count; i < len; i++)
            {
                //移动
                if (aiEndFlag[petKeys[i]])
                {
                    continue;
                }

                // Acceleration stops once speed reaches max times factor, though the last step can
                // pass it slightly. Speed already above the cap from boosts is left as is.
                if (aiSpeed[petKeys[i]] < logic.GetRaceMaxSpeed() * logic.GetSpeedFactor())
                {
                    aiSpeed[petKeys[i]] += Time.deltaTime * logic.GetSpeedAccelerate() * logic.GetSpeedFactor();
                }

                // Example: speed 100 and deltaTime 0.02 move the racer 2 units along x this frame.
                Vector3 posT = allAIs[petKeys[i]].transform.localPosition;
                posT.x += aiSpeed[petKeys[i]] * Time.deltaTime;

                //翻滚
                if (aiJumpFlag[petKeys[i]])
                {
                    // Jump velocity starts positive from the jump call and falls by gravity each
                    // frame until the racer comes back down.
                    aiJumpSpeed[petKeys[i]] += gravity * logic.GetSpeedFactor();
                    posT.y += aiJumpSpeed[petKeys[i]] * Time.deltaTime;

                    // Reaching height 35 zeroes vertical speed, so the next frame's gravity starts
                    // the descent and caps the arc.
                    if (posT.y >= 35)
                    {
                        aiJumpSpeed[petKeys[i]] = 0f;
                    }

                    //恢复
                    if (posT.y <= logic.GetRacerStartPos()[0].y)
                    {
                        posT.y = logic.GetRacerStartPos()[0].y;
                        aiJumpFlag[petKeys[i]] = false;

                        if (playRunAnimWhenFall[petKeys[i]])
                        {
                            aiFSpeedDic[petKeys[i]] = Mathf.Clamp(aiFSpeedDic[petKeys[i]], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
                            NNPetAI ai = allAIs[petKeys[i]].GetComponent<NNPetAI>();
                            if (ai != null)
                            {
                                NAIUtils.PlayAnim(ai, "yd_run", aiFSpeedDic[petKeys[i]], null, null, true);
                            }
                        }
                        else
                        {
                            playRunAnimWhenFall[petKeys[i]] = true;
                        }
                    }
                }

                allAIs[petKeys[i]].transform.localPosition = posT;

                // Finish test against the absolute terminal x: with terminal 500 and interval 20,
                // a racer ends once x reaches 480. Setting the end flag makes this fire only once
                // per racer.
                if (Mathf.Abs(logic.GetTerminalPositionX()) - posT.x <= logic.RacerIntervalTerminal())
                {
                    aiSpeed[petKeys[i]] = 0f;
                    aiEndFlag[petKeys[i]] = true;
                    logic.DoRunEnd(petKeys[i]);
                }
            }
        }
    }

    /// <summary>
    /// Empties per-racer state and stops movement. aiFSpeedDic is not cleared here; each entry is
    /// rewritten when that racer's start coroutine runs.
    /// </summary>
    void Init()
    {
        isStart = false;
        allAIs.Clear();
        aiSpeed.Clear();
        aiJumpFlag.Clear();
        aiJumpSpeed.Clear();
        aiDic.Clear();
        betRaceDic.Clear();
        betRacersAIDic.Clear();
        aiEndFlag.Clear();
        playRunAnimWhenFall.Clear();
        petKeys.Clear();
    }


    /// <summary>
    /// 初始化AI宠物
    /// </summary>
    /// <param name="type">比赛类型</param>
    /// <param name="dic">宠物池</param>
    /// <param name="palyerTrackId">玩家的赛道id</param>
    public void InitAIPets(RaceType type, Dictionary<int, GameObject> dic, int palyerTrackId)
    {
        // Every racer except the player's track is registered with zero speed and its end flag
        // set, so nothing moves before DoAIStart.
        Init();

        List<int> keys = new List<int>(dic.Keys);
        for (int i = 0, len = keys.Count; i < len; i++)
        {
            if (keys[i] == palyerTrackId)
            {
                continue;
            }

            allAIs.Add(keys[i], dic[keys[i]]);
            aiSpeed.Add(keys[i], 0f);
            aiEndFlag.Add(keys[i], true);
            aiJumpSpeed.Add(keys[i], 0f);
            aiJumpFlag.Add(keys[i], false);
            playRunAnimWhenFall.Add(keys[i], true);
            petKeys.Add(keys[i]);
        }

        InitPetsAI(type);
    }


    /// <summary>
    /// Picks an intelligence level for each racer from a distribution row that depends on race
    /// type; challenge and bet races share row 1 and the promotion tiers use rows 2 to 5.
    /// </summary>
    void InitPetsAI(RaceType type)
    {
        string distribution = string.Empty;

        if (type ==  RaceType.CHALLENGERACE || type == RaceType.BETRACE)
        {
            distribution = RaceMgr.aiDistributionDic[1].ai;
        }
        else if (type == RaceType.PROMOTIONPRIMARYRACE)
        {
            distribution = RaceMgr.aiDistributionDic[2].ai;
        }
        else if (type == RaceType.PROMOTIONINTERMEDIATERACE)
        {
            distribution = RaceMgr.aiDistributionDic[3].ai;
        }
        else if (type == RaceType.PROMOTIONADVANCEDRACE)
        {
            distribution = RaceMgr.aiDistributionDic[4].ai;
        }
        else if (type == RaceType.PROMOTIONPROFESSIONRACE)
        {
            distribution = RaceMgr.aiDistributionDic[5].ai;
        }

        // The row is an underscore-separated list where the piece at position k becomes the value
        // for level k: "10_20_70" gives {1:10, 2:20, 3:70}. Any race type not matched above leaves
        // the string empty, and int.Parse of its single empty piece throws.
        string[] probalities = distribution.Split('_');
        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 1; i <= probalities.Length; i++)
        {
            dic[i] = int.Parse(probalities[i - 1]);
        }

        for (int i = 0, len = petKeys.Count; i < len; i++)
        {
            // The key returned by MiniGameMgr.RandomResult for this map becomes the racer's level.
            int idx = MiniGameMgr.RandomResult(dic);
            aiDic[petKeys[i]] = idx;
            Debug.Log(string.Format("{0}号ai获得{1}级ai", petKeys[i], idx));
            Debug.Log("aiDic : " + aiDic.Count);
        }
    }

    /// <summary>
    /// 玩家准备时间结束，AI开始比赛
    /// </summary>
    public void DoAIStart()
    {
        // Each racer gets its own start delay. Bet races reuse the delay stored in the racer's
        // profile so the real start matches the precomputed race time.
        for (int i = 0, len = petKeys.Count; i < len; i++)
        {
            float delay = 0f ;
                 
            if (logic.GetCurrentRaceType() != RaceType.BETRACE)
            {
                delay = UnityEngine.Random.Range(logic.GetAIStartMinTime(), logic.GetAIStartMaxTime());
            }
            else
            {
                delay = betRaceDic[betRacersAIDic[petKeys[i]]].startDelay;
            }
            StartCoroutine(DoAiRealStart(delay, petKeys[i]));
        }

        // Set at once, but each racer still waits for its coroutine to clear its end flag before
        // it moves.
        isStart = true;
    }

    /// <summary>
    /// AI的真正开始比赛协程
    /// </summary>
    /// <param name="delay">在玩家动之后开始的延迟时间</param>
    /// <param name="id">对应ai的id</param>
    /// <returns></returns>
    IEnumerator DoAiRealStart(float delay, int id)
    {
        Debug.Log(string.Format("{0}号ai延迟{1}", id, delay));
        yield return new WaitForSeconds(delay);

        // Runs after the delay. A normal-race racer whose delay is within the special window gets
        // a head-start speed, while bet racers take their precomputed first-segment speed.
        aiSpeed[id] = 0f;
        float factor = 15f;
        
        if (logic.GetCurrentRaceType() != RaceType.BETRACE)
        {
            if (delay <= logic.GetSpecialMaxTime())
            {
                Debug.Log(string.Format("{0}号AI获得加速效果！", id));
                aiSpeed[id] = logic.GetSpecialStartSpeed() * logic.GetSpeedFactor();
                factor = 40f;
            }
        }
        else
        {
            aiSpeed[id] = betRaceDic[betRacersAIDic[id]].stepSpeed[0];
            if (aiSpeed[id] > float.Epsilon)
            {
                factor = 40f;
            }
        }

        aiEndFlag[id] = false;
        DebugTool.Log("____start");
    
        // Playback rate is 0.5 plus speed over factor when moving, or 1.2 when standing. Example:
        // speed 80 with factor 40 gives 2.5 before clamping.
        if (aiSpeed[id] > float.Epsilon)
        {
            aiFSpeedDic[id] = 0.5f + aiSpeed[id] / factor;
        }
        else
        {
            aiFSpeedDic[id] = 1.2f + aiSpeed[id] / factor;
        }

        aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);

        NNPetAI ai = allAIs[id].GetComponent<NNPetAI>();
        NAIUtils.PlayAnim(ai, "yd_run", aiFSpeedDic[id], null, null, true);
       
    }

    /// <summary>
    /// AI碰到普通障碍物逻辑
    /// </summary>
    /// <param name="barrier">障碍物实例</param>
    /// <param name="pet">AI实例</param>
    /// <param name="type">道具类型</param>
    public void DoBarrierAI(GameObject barrier, GameObject pet, RaceItem type)
    {
        // Linear search for the track id owning this pet; if none matches, id stays 0.
        int id = 0;
        for (int i = 0, len = petKeys.Count; i < len; i++)
        {
            if (allAIs[petKeys[i]] == pet)
            {
                id = petKeys[i];
                break;
            }
        }

        Debug.Log("DoBarrierAI : " + id);
        // Chance out of 100 to dodge, read from the racer's intelligence level.
        int idx = aiDic[id];
        //避开障碍物概率，越低越容易碰到障碍物
        int avoidProba = RaceMgr.aiIntelligenceDic[idx].avoidProbality;
        //领先增加概率
        if (allAIs[id].transform.localPosition.x <= RaceScene.i.racePet.transform.localPosition.x)
        {
            avoidProba += RaceMgr.aiIntelligenceDic[idx].addedProbality;
        }


        NNPetAI ai = pet.GetComponent<NNPetAI>();
        // A hurdle always starts a jump unless the racer is already airborne, whatever the dodge
        // roll below.
        if (type == RaceItem.KUALAN && !aiJumpFlag[id])
        {
              aiJumpFlag[id] = true;
              aiJumpSpeed[id] = logic.GetJumpSpeedY() * logic.GetSpeedFactor();
              AudioFactory.i.PlaySound("Audio/Sound/race_jump", false);
              NAIUtils.PlayAnim(ai, "yd_jump", 1.2f, null, null, true);
  
        }

        // The roll hits the obstacle when it exceeds avoidProba: with avoidProba 60, rolls of 61
        // and up count as hits.
        int random = CommonUtils.GetRandomInt(1, 101);
        if (random > avoidProba)
        {
            //碰到障碍物逻辑
            float slowFactor = 0f;

            //根据不同的道具设置不同的速度衰减系数
            if (type == RaceItem.XIANGJIAO)
            {
                // Banana hit: speed drops 40%, then the rate drops by the new speed times 0.4 over
                // fSpeedFactor. Example: 100 becomes 60, and the rate falls by about 0.037.
                slowFactor = 0.4f;
                aiSpeed[id] -= aiSpeed[id] * slowFactor;
                aiFSpeedDic[id] -= aiSpeed[id] * slowFactor / fSpeedFactor;
                aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
                // The skid animation passes the reduced rate to EndFangun, which resumes running
                // at that rate.
                NAIUtils.PlayAnim(ai, "yd_skid", 2f, EndFangun, aiFSpeedDic[id], true);
                AudioFactory.i.PlaySound("Audio/Sound/race_down", false);
                Destroy(barrier);
                return;
            }
            else if (type == RaceItem.KUALAN)
            {

                // Hurdle hit: the landing in Update must not restore running because the fall
                // animation's callback will, and the slowdown is applied after the delay in
                // DoNormalHurdle.
                slowFactor = 0.5f;
                playRunAnimWhenFall[id] = false;

                StartCoroutine(DoNormalHurdle(barrier, id, slowFactor));
                return;
            }
     
        }
        else
        {
            //避开障碍物逻辑
            aiFSpeedDic[id] += 0.3f;
            if (type == RaceItem.XIANGJIAO)
            {
                barrier.GetComponent<RaceBarrier>().ThrowBarrier();
            }
        }

        // Hurdles keep the jump animation here; other items resume running at the clamped rate.
        if (type != RaceItem.KUALAN)
        {
            aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
            NAIUtils.PlayAnim(ai, "yd_run", aiFSpeedDic[id], null, null, true);
        }

        DebugTool.Log("___DoBarrierAI");
    }

    /// <summary>
    /// AI吃到加速器逻辑
    /// </summary>
    /// <param name="id">参赛宠物对应赛道编号</param>
    /// <param name="ai">AI实例</param>
    public void DoAcceleratorAI(int id, NNPetAI ai)
    {
        // Booster pickup: the boost is always applied and only its size is rolled, scaled by
        // intelligence level.
        int idx = aiDic[id];
        //避开障碍物概率，越低越容易碰到障碍物
        int avoidProba = RaceMgr.aiIntelligenceDic[idx].avoidProbality;
        //领先增加概率
        if (allAIs[id].transform.localPosition.x <= RaceScene.i.racePet.transform.localPosition.x)
        {
            avoidProba += RaceMgr.aiIntelligenceDic[idx].addedProbality;
        }

        int random = CommonUtils.GetRandomInt(1, 101);
        int addSpeed = 0;

        // Example at level 3: a failed dodge roll gives 30 (70% chance) or 90, and a passed roll
        // gives 60.
        if (random > avoidProba)
        {
            int random2 = UnityEngine.Random.Range(1, 101);
            if (random2 <= 70)
            {
                addSpeed = 10 * idx;
            }
            else
            {
                addSpeed = 30 * idx;
            }
        }
        else
        {
            addSpeed = 20 * idx;
        }

        // The same boost raises both speed and, divided by fSpeedFactor, the playback rate.
        aiSpeed[id] += addSpeed * logic.GetSpeedFactor();
        aiFSpeedDic[id] += addSpeed * logic.GetSpeedFactor() / fSpeedFactor;
        aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
        NAIUtils.PlayAnim(ai, "yd_run", aiFSpeedDic[id], null, null, true);
        DebugTool.Log("_____DoAcceleratorAI");
        AudioFactory.i.PlaySound("Audio/Sound/fast", false);

    }


    /// <summary>
    /// 赌注赛特殊障碍物逻辑
    /// </summary>
    /// <param name="barrier"></param>
    /// <param name="type"></param>
    /// <param name="pet"></param>
    /// <param name="idx"></param>
    public void DoBetAI(GameObject barrier, RaceItem type, GameObject pet, int idx)
    {
        //根据宠物获取宠物的id
        int id = 0;
        // Maps the pet back to its track id; if nothing matches, id stays 0 and the names below
        // are logged for diagnosis.
        int len = petKeys.Count;
        for (int i = 0; i < len; i++)
        {
            if (allAIs[petKeys[i]] == pet)
            {
                id = petKeys[i];
                break;
            }
        }

        if (id == 0)
        {
            for (int i = 0; i < len; i++)
                Debug.Log("allAIs[keyList[i]] : " + allAIs[petKeys[i]].gameObject.name);
            Debug.Log("pet : " + pet.name);
        }

        NNPetAI ai = allAIs[id].GetComponent<NNPetAI>();
        //ai跳跃
        if (type == RaceItem.KUALAN && !aiJumpFlag[id])
        {
            aiJumpFlag[id] = true;
            aiJumpSpeed[id] = logic.GetJumpSpeedY() * logic.GetSpeedFactor();
            AudioFactory.i.PlaySound("Audio/Sound/race_jump", false);
            NAIUtils.PlayAnim(ai, "yd_jump", 1.2f, null, null, true);
            StartCoroutine(DoHurdleEvent(barrier, id, idx));
            return;
        }

        // Bet racers do not roll; they take the precomputed speed for this item index, and the
        // playback rate moves by the speed difference over fSpeedFactor.
        float oldSpeed = aiSpeed[id];
        //赌注赛ai速度设置
        aiSpeed[id] = betRaceDic[betRacersAIDic[id]].stepSpeed[idx];
        aiFSpeedDic[id] += (aiSpeed[id] - oldSpeed) / fSpeedFactor;
        aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);

        if (type == RaceItem.XIANGJIAO)
        {
            //摔倒
            if (oldSpeed > betRaceDic[betRacersAIDic[id]].stepSpeed[idx])
            {
                Destroy(barrier);
                NAIUtils.PlayAnim(ai, "yd_skid", 2f, EndFangun, aiFSpeedDic[id], true);
                AudioFactory.i.PlaySound("Audio/Sound/race_down", false);
            }
            else
            {
                // Disabling the collider stops the thrown banana from triggering again.
                if (barrier.GetComponent<BoxCollider>() != null)
                {
                    barrier.GetComponent<BoxCollider>().enabled = false;
                }
                barrier.GetComponent<RaceBarrier>().ThrowBarrier();
            }
        }
        else
        {
            // The boost sound plays only when the stored speed did not drop.
            if (oldSpeed <= betRaceDic[betRacersAIDic[id]].stepSpeed[idx])
            {
                AudioFactory.i.PlaySound("Audio/Sound/fast", false);
            }
            NAIUtils.PlayAnim(ai, "yd_run", aiFSpeedDic[id], null, null, true);
        }
    }

    /// <summary>
    /// 赌注赛跳跃协程
    /// </summary>
    /// <param name="barrier"></param>
    /// <param name="id"></param>
    /// <param name="idx"></param>
    /// <returns></returns>
    IEnumerator DoHurdleEvent(GameObject barrier, int id, int idx)
    {
        // Waits for the time needed to cover 19.4 units at current speed before falling or
        // clearing. Example: speed 97 gives 0.2 s.
        float t = (float)(19.4 / aiSpeed[id]);
        float speed = aiSpeed[id];
        float speed1 = betRaceDic[betRacersAIDic[id]].stepSpeed[idx];
        aiFSpeedDic[id] += (speed1 - speed) / fSpeedFactor;
        NNPetAI ai = allAIs[id].GetComponent<NNPetAI>();
        aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
        yield return new WaitForSeconds(t);

        // A racer still faster than the stored speed counts as having hit the hurdle: it plays the
        // fall and skips the run restore on landing.
        if (aiSpeed[id] > betRaceDic[betRacersAIDic[id]].stepSpeed[idx])
        {
            playRunAnimWhenFall[id] = false;
            barrier.GetComponent<RaceHurdles>().DoAnimHurdles();
            NAIUtils.PlayAnim(ai, "zl_qiangunfan_race", 1.8f, EndFangun, aiFSpeedDic[id], true);
            AudioFactory.i.PlaySound("Audio/Sound/race_down", false);
        }

        // Speed is set to the stored step speed whether or not the racer fell.
        aiSpeed[id] = betRaceDic[betRacersAIDic[id]].stepSpeed[idx];
    }

    /// <summary>
    /// 普通栅栏协程
    /// </summary>
    /// <param name="barrier">栅栏实例</param>
    /// <param name="id">宠物id</param>
    /// <param name="slowFactor">速度衰减系数</param>
    /// <returns></returns>
    IEnumerator DoNormalHurdle(GameObject barrier, int id, float slowFactor)
    {
       
        NNPetAI ai = allAIs[id].GetComponent<NNPetAI>();

        // The rate is lowered at once using the pre-slowdown speed, while the speed itself is cut
        // only after the wait, at the fall.
        aiFSpeedDic[id] -= aiSpeed[id] * slowFactor / fSpeedFactor;
        aiFSpeedDic[id] = Mathf.Clamp(aiFSpeedDic[id], RaceMgr.i.minFSpeed, RaceMgr.i.maxFSpeed);
        
        // The 19.4-unit travel delay places the fall at the hurdle. Example: speed 194 waits 0.1
        // s.
        float t = (float)(19.4 / aiSpeed[id]);
        yield return new WaitForSeconds(t);

        NAIUtils.PlayAnim(ai, "zl_qiangunfan_race", 1.8f, EndFangun, aiFSpeedDic[id], true);
        AudioFactory.i.PlaySound("Audio/Sound/race_down", false);
        barrier.GetComponent<RaceHurdles>().DoAnimHurdles();      
        aiSpeed[id] -= aiSpeed[id] * slowFactor;
    }

    /// <summary>
    /// 摔倒之后再回复跑步动画
    /// </summary>
    /// <param name="param"></param>
    void EndFangun(NAICallbackDelegateParam param)
    {

        // The callback parameter must be the boxed float rate passed to PlayAnim, or this cast
        // throws.
        float delta = (float)param.param;
        NAIUtils.PlayAnim(param.pet, "yd_run", delta, null, null, true);
    }


    /// <summary>
    /// ai赌注赛初始化
    /// </summary>
    /// <param name="select"></param>
    public void InitBetRace(int select, int result, List<int> itemList, Dictionary<int, GameObject> petDic)
    {
        Debug.Log("初始化赌注赛");
        // Builds one bet-race profile per pet in petDic, player track included, and registers each
        // pet like InitAIPets does.
        Init();
        List<BetRaceAI> raceList = new List<BetRaceAI>();

        List<int> keys = new List<int>(petDic.Keys);
        for (int i = 0, len = keys.Count; i < len; i++)
        {
            BetRaceAI ai = new BetRaceAI();
            // Random intelligence level used for this profile's dodge and boost rolls.
            int aiIdx = CommonUtils.GetRandomInt(1, 6);
            ai.ai = aiIdx;

            float startDelay = UnityEngine.Random.Range(logic.GetAIStartMinTime(), logic.GetAIStartMaxTime());
            Com.Zalsafen.Common.Tool.DebugTool.Log("delayTime : ", startDelay);

            // Same head-start rule as DoAiRealStart, so a short delay also gives a nonzero
            // starting speed here.
            float aStart = 0;
            if (startDelay <= logic.GetSpecialMaxTime())
            {
                aStart = logic.GetSpecialStartSpeed() * logic.GetSpeedFactor();
            }
            ai.startDelay = startDelay;
            ai.raceTime += startDelay;
            float b = aStart;
            Com.Zalsafen.Common.Tool.DebugTool.Log("b1 : ", b);
            // Segment times solve 0.5*acc*t² + b*t - d = 0 with d 392 for the first segment and
            // 350 for each of the six after it. Example: acc*factor 100 and b 0 give a 50 and t =
            // 280/100 = 2.8 s.
            float a = 0.5f * logic.GetSpeedAccelerate() * logic.GetSpeedFactor();
            float c = -392f;
            float time1 = GetEquationRoot(a, b, c);
            ai.raceTime += time1;
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t1 : ", time1);
            float c2 = -350f;

            // End-of-segment speed is b + acc*t. GetPartSpeed then applies the item at the next
            // obstacle, and the result is the next segment's starting speed.
            b = b + logic.GetSpeedAccelerate() * logic.GetSpeedFactor() * time1;
            Com.Zalsafen.Common.Tool.DebugTool.Log("b2 : ", b);
            // itemList must hold at least six entries, one per obstacle.
            b = GetPartSpeed(itemList[0], b, ai.ai);
            Com.Zalsafen.Common.Tool.DebugTool.Log("b2 : ", b);
            float time2 = GetEquationRoot(a, b, c2);
            ai.raceTime += time2;
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t2 : ", time2);
            b = b + logic.GetSpeedAccelerate() * logic.GetSpeedFactor() * time2;
            Com.Zalsafen.Common.Tool.DebugTool.Log("b3 : ", b);
            b = GetPartSpeed(itemList[1], b, ai.ai);
            Com.Zalsafen.Common.Tool.DebugTool.Log("b3 : ", b);
            float time3 = GetEquationRoot(a, b, c2);
            ai.raceTime += time3;
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t3 : ", time3);
            b = b + logic.GetSpeedAccelerate() * logic.GetSpeedFactor() * time3;
            Com.Zalsafen.Common.Tool.DebugTool.Log("b4 : ", b);
            b = GetPartSpeed(itemList[2], b, ai.ai);
            Com.Zalsafen.Common.Tool.DebugTool.Log("b4 : ", b);
            float time4 = GetEquationRoot(a, b, c2);
            ai.raceTime += time4;
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t4 : ", time4);

            b = b + logic.GetSpeedAccelerate() * logic.GetSpeedFactor() * time4;
            Debug.Log("b5 : " + b);
            b = GetPartSpeed(itemList[3], b, ai.ai);
            Com.Zalsafen.Common.Tool.DebugTool.Log("b5 : ", b);
            float time5 = GetEquationRoot(a, b, c2);
            ai.raceTime += time5;
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t5 : ", time5);
            b = b + logic.GetSpeedAccelerate() * logic.GetSpeedFactor() * time5;
            Com.Zalsafen.Common.Tool.DebugTool.Log("b6 : ", b);
            b = GetPartSpeed(itemList[4], b, ai.ai);
            Com.Zalsafen.Common.Tool.DebugTool.Log("b6 : ", b);
            float time6 = GetEquationRoot(a, b, c2);
            ai.raceTime += time6;
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t6 : ", time6);
            b = b + logic.GetSpeedAccelerate() * logic.GetSpeedFactor() * time6;
            Com.Zalsafen.Common.Tool.DebugTool.Log("b7 : ", b);
            b = GetPartSpeed(itemList[5], b, ai.ai);
            Com.Zalsafen.Common.Tool.DebugTool.Log("b7 : ", b);
            float time7 = GetEquationRoot(a, b, c2);
            ai.raceTime += time7;
            // stepSpeed ends with seven entries: the start speed and one after each of six items.
            // raceTime is the delay plus seven segment times.
            ai.stepSpeed.Add(b);
            Com.Zalsafen.Common.Tool.DebugTool.Log("t7 : ", time7);

            raceList.Add(ai);
            allAIs.Add(keys[i], petDic[keys[i]]);
            aiSpeed.Add(keys[i], 0f);
            aiEndFlag.Add(keys[i], true);
            aiJumpSpeed.Add(keys[i], 0f);
            aiJumpFlag.Add(keys[i], false);
            playRunAnimWhenFall.Add(keys[i], true);
            petKeys.Add(keys[i]);
        }

        // Race times serve as dictionary keys, so two equal times would make Add throw.
        int len1 = raceList.Count;
        List<float> raceTimeList = new List<float>();
        Dictionary<float, BetRaceAI> dic = new Dictionary<float, BetRaceAI>();

        for (int i = 0; i < len1; i++)
        {
            Com.Zalsafen.Common.Tool.DebugTool.Log("time : ", raceList[i].raceTime);
            raceTimeList.Add(raceList[i].raceTime);
            dic.Add(raceList[i].raceTime, raceList[i]);
        }
        // Ascending sort means rank 1 is the shortest race time.
        raceTimeList.Sort();
        betRaceDic = new Dictionary<int, BetRaceAI>();

        len1 = raceTimeList.Count;
        for (int i = 0; i < len1; i++)
        {
            betRaceDic[i + 1] = dic[raceTimeList[i]];
        }

        List<int> keys1 = new List<int>(betRaceDic.Keys);
        for (int i = 0; i < keys1.Count; i++)
        {
            Com.Zalsafen.Common.Tool.DebugTool.Log("betRaceDic final  key : ", keys1[i], "   time : ", betRaceDic[keys1[i]].raceTime);
        }
        InitBetAI(select, result);
    }

    /// <summary>
    /// 1.Find out the track of the AI belongs to the result.
    /// 2.Remove the AI from the result list.
    /// 3.Random other tracks tracks' AI.
    /// </summary>
    public void InitBetAI(int select, int result)
    {
        Com.Zalsafen.Common.Tool.DebugTool.Log("InitBetAI result : " + result);
        List<int> keys = new List<int>(betRaceDic.Keys);
        // select must be 3 or less, otherwise the method logs an error and assigns nothing. result
        // is a 1-based rank into the key list, which InitBetRace filled in rank order.
        if (select <= 3)
        {
            betRacersAIDic[select] = keys[result - 1];
            // Removing the chosen rank keeps it from being reused by another track.
            keys.Remove(keys[result - 1]);
        }
        else
        {
            DebugTool.LogError("所选赛道有误!");
            return;
        }
     
        for (int i = 0, len = petKeys.Count; i < len; i++)
        {
            if (petKeys[i] == select)
            {
                continue;
            }

            // The remaining tracks draw ranks at random without repeats from what is left.
            int random = CommonUtils.GetRandomInt(0, keys.Count);
            betRacersAIDic[petKeys[i]] = keys[random];
            keys.Remove(keys[random]);


            DebugTool.LogError(string.Format("第{0}赛道的pet的比赛时间{1}", petKeys[i], betRaceDic[betRacersAIDic[petKeys[i]]].raceTime) + "list[i] + " + betRacersAIDic[petKeys[i]]);
        }
    }

    /// <summary>
    /// 求一元二次方程的将ts
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="c"></param>
    /// <returns></returns>
    float GetEquationRoot(float a, float b, float c)
    {
        // Returns the larger root, (-b + √(b²-4ac)) / 2a. With a > 0 and c < 0 the discriminant is
        // positive and this root is the positive time.
        float x = 0f;
        x = (-b + Mathf.Sqrt(b * b - 4f * a * c)) / (2f * a);
        return x;
    }

    /// <summary>
    /// 返回有障碍物情况下的速度
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="b"></param>
    /// <param name="ai"></param>
    /// <returns></returns>
    float GetPartSpeed(int idx, float b, int ai)
    {
        // Item codes 0 and 1 are slowing obstacles with the same 40% and 50% cuts as banana and
        // hurdle hits. They apply only when the dodge roll exceeds the level's avoidProba, with no
        // lead bonus here. Example: b 200 hit at code 0 becomes 120.
        if (idx == 0 || idx == 1)
        {

            int avoidProba = RaceMgr.aiIntelligenceDic[ai].avoidProbality;
            int temp1 = CommonUtils.GetRandomInt(1, 101);
            if (temp1 > avoidProba)
            {
                float sf = 0f;
                if (idx == 0)
                {
                    sf = 0.4f;
                }
                else if (idx == 1)
                {
                    sf = 0.5f;
                }

                b -= b * sf;
            }
        }
        else if (idx == 2 || idx == 3)
        {
            // Codes 2 and 3 give the same level-scaled boost as DoAcceleratorAI, scaled by 0.8.
            // Any other code returns b unchanged.
            int avoidProba = RaceMgr.aiIntelligenceDic[ai].avoidProbality;
            int temp1 = CommonUtils.GetRandomInt(1, 101);
            int addSpeed = 0;
            if (temp1 > avoidProba)
            {
                int temp2 = CommonUtils.GetRandomInt(1, 101);
                if (temp2 <= 70)
                {
                    addSpeed = 10 * ai;
                }
                else
                {
                    addSpeed = 30 * ai;
                }
            }
            else
            {
                addSpeed = 20 * ai;
            }

            b += addSpeed * 0.8f * logic.GetSpeedFactor();
        }

        return b;
    }

    /// <summary>
    /// 赌注赛开始
    /// </summary>
    public void DoBetAIStart()
    {

    }

    /// <summary>
    /// 再来一次
    /// </summary>
    public void RaceAgain()
    {
        // Clears all racer state for a rerun; running start coroutines are not stopped here.
        Init();
    }
}

/// <summary>
/// One precomputed bet-race profile, ranked by raceTime in InitBetRace and assigned to a track in
/// InitBetAI.
/// </summary>
public class BetRaceAI
{
    public int ai; //对应RaceAIIntelligenceConfig表中的值

    public float startDelay; //延迟时间
    public float raceTime; //比赛总时间
    /// <summary>
    /// Speed at the start and after each obstacle, indexed by DoBetAI's idx, so index 0 is the
    /// starting speed.
    /// </summary>
    public List<float> stepSpeed = new List<float>();
}
