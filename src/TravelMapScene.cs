/*
 * Runs the dice-driven board walk for one travel map. It lays out the map textures and one event
 * icon per space under rootTrans, then spawns the player's pet and moves it along a queue of
 * TravelSpaceData that TravelMgr fills from a rolled or event-given step count. DoRand rolls one
 * or two dice, and the dice callbacks store the total in m_nMoveStep. Update turns that count into
 * DoStepMove and then one DoMove step per frame until the queue runs out. The space the walk stops
 * on has its event run through DoEvent or CommonDoEvent, which send a trigger request;
 * TriggerCheckEventCallBackFunc applies the reply, and Update resends requests that stay
 * unanswered. Exit, score and replay requests chain through their callbacks to the end-of-map
 * dialogs, while TravelMgr holds the shared current index, triggered events and color-sign counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;

/// <summary>
/// Sits on the travel scene's object; Awake registers it as the single instance reachable through
/// i, and Leave destroys it.
/// </summary>
public class TravelMapScene : MonoBehaviour 
{
    #region Variables

    /// <summary>
    /// Distance in 2D local units at which DoMove snaps the pet onto its target space. Steps of 2.2
    /// or 3.2 units are shorter than the 8-unit window around a target, so some frame always lands
    /// inside it.
    /// </summary>
    private const float m_fMiniDistance = 4.0f;
    /// <summary>
    /// Used as the run animation speed passed to NAIUtils.PlayAnim and also as a wait in seconds,
    /// in WaitForPopNotice and for the bomb's WaitToDestroy.
    /// </summary>
    private const float m_fRunSpeed = 1.5f;   
    /// <summary>
    /// Units the pet moves per frame in DoMove. It is not scaled by Time.deltaTime, so the walking
    /// pace follows the frame rate; Start sets it per platform, and being static it is shared
    /// across instances.
    /// </summary>
    private static float m_fMoveSpeed = 2.2f;
    /// <summary>
    /// Sentinel meaning no more spaces: vNextPos returns it when the queue is empty and
    /// fRotateAngle when there is no current space, and DoMove ends the walk when m_vNextPos equals
    /// it.
    /// </summary>
    private static Vector3 m_vMaxPos = new Vector3(10000, 10000, 10000);
    /// <summary>
    /// Sentinel meaning the next target has not been fetched yet; DoStepMove, DoRealStepMove and
    /// DoLastPathMove put it into m_vNextPos so that the first DoMove call dequeues the first
    /// space.
    /// </summary>
    private static Vector3 m_vUpdatePos = new Vector3(-10000, -10000, -10000);

    public UICamera uiCam = null;
    public Transform rootTrans = null;
    public Transform cameraTrans = null;
    /// <summary>
    /// Dice widgets: PlayAnim is given a rolled value and RollNumCallBack, and
    /// WaitForServeralTimeToMove hides both once the roll is done.
    /// </summary>
    public RollDiceNum diceComp1 = null;
    public RollDiceNum diceComp2 = null;    
    public GameObject[] prefabParticles = null;
    public GameObject prefabParticleStart = null;
    public GameObject prefabParticleEnd = null;

    [HideInInspector]
	public Transform petTrans = null;
	[HideInInspector]
    public NNPetAI m_currentPetAi = null;

    /// <summary>
    /// Last space dequeued by vNextPos; its item type and event decide what happens when the walk
    /// stops, and its angles feed fRotateAngle.
    /// </summary>
    private TravelSpaceData m_CurrentData = null;
    /// <summary>
    /// Configuration of the current map, loaded in Start; supplies the end index, the shop sprite
    /// folder, and the ticket and bone costs for a replay.
    /// </summary>
    private TravelCountryData m_data = null;

    /// <summary>
    /// Spaces still to walk in this move, filled by TravelMgr through a ref argument and drained
    /// one at a time by the vNextPos getter; DoRand refuses a roll while it holds anything.
    /// </summary>
    public Queue<TravelSpaceData> m_pointDataQuene = new Queue<TravelSpaceData>();
    /// <summary>
    /// Event icon transforms keyed by each space's nIdx, which the trigger reply later looks up as
    /// check_index; DestroyEventObj removes entries.
    /// </summary>
    private Dictionary<int, Transform> m_goodsItemTtDict = new Dictionary<int, Transform>();

    private static TravelMapScene _ins;
    /// <summary>
    /// Holds the credit from the last score reply; -1 until a reply arrives.
    /// </summary>
    private int nScore = -1;
    
    /// <summary>
    /// Cleared by DoRand when a roll starts and set again when DoMove ends the walk, so only one
    /// roll is in flight at a time.
    /// </summary>
    private bool bCanRollNow = true;
    /// <summary>
    /// True for forward steps; when false, fRotateAngle mirrors the space's entry angle so the pet
    /// faces back along the path.
    /// </summary>
    private bool bIsMoveForward = true;
    /// <summary>
    /// Set once the completion rewards have been granted in WaitForPopNotice; ExitManual and the
    /// manual exit dialog test it so the exit request and the gold are not repeated.
    /// </summary>
    private bool bIsGotExitSceneAwards = false;

    /// <summary>
    /// Reason the score is being fetched; WaitForPopNotice picks its dialog from it and
    /// SendExitMsgCbk picks the next request from it.
    /// </summary>
    private E_TRAVEL_GET_SCORE_TYPE m_eGetStoreType = E_TRAVEL_GET_SCORE_TYPE.E_NONE;

    /// <summary>
    /// Static so it survives the destruction done by GC; OnDestroy reads it to re-enter the travel
    /// scene state.
    /// </summary>
    private static bool bReplay = false;
    /// <summary>
    /// Energy purchases made in this run; after one succeeds, running out of energy ends the run
    /// instead of offering another purchase.
    /// </summary>
    private int buyEnergyNum = 0;

    // 是否本轮投出两个骰子
    private bool bIsDoubleDice = false;
    /// <summary>
    /// Set when the end space is reached; ExitManual and SendExitMsgCbk use it to choose the
    /// completion path.
    /// </summary>
    private bool bIsFinish = false;

    /// <summary>
    /// Update clears it once TravelNoticeUI reports all notices done, and DoRand refuses to roll
    /// while it is set.
    /// </summary>
    public bool bIsInEvent = false;

    // 摄像机范围
    private float[] m_camScope = null;
    // 是否可以移动
    private bool bCanMove = false;
    // 是否是移动状态
    private bool bIsMove = false;
    // 是否需要走最后三步
    private bool bIsNeedGoLastPath = false;
    // 开始位置
    private Vector3 m_vStartPos = new Vector3();
    // 下一步位置
    private Vector3 vNextPosNormal = Vector3.zero;
    /// <summary>
    /// Current walk target in local space, or one of the two sentinels. It can start as
    /// m_vUpdatePos because static fields are initialised before instance fields.
    /// </summary>
    private Vector3 m_vNextPos = m_vUpdatePos;
   
    /// <summary>
    /// Steps waiting to be walked: positive moves forward, negative moves backward, and Update
    /// calls DoStepMove while it is non-zero.
    /// </summary>
    private int m_nMoveStep = 0;
    private float m_nDistance = 0;
    /// <summary>
    /// Half of the camera's allowed x range, computed in Start.
    /// </summary>
    private float fWidthPos = 0;

    /// <summary>
    /// nIdx of the space last dequeued; DoMove copies it into TravelMgr.i.m_nCurrentSpaceIdx when a
    /// space is reached or the walk ends.
    /// </summary>
    private int nNextPointIndex = 0;

    //请求发送触发消息间隔时间计算
    private double m_msgTime = 0f;
    /// <summary>
    /// Trigger requests sent but not yet answered. Each entry's own m_msgTime counts seconds since
    /// its last send, and Update resends the entry once that reaches 10.
    /// </summary>
    private List<TravelEventItemData> m_preMsgDataLt = new List<TravelEventItemData>();

    // 两个骰子投出的步数
    private int diceDoneNum = 0; 
    /// <summary>
    /// Sum of the dice that have reported so far; with one die it is just that die's value.
    /// </summary>
    private int twoDiceStep = 0;

    #endregion
    
    #region Property

    /// <summary>
    /// Returns the instance registered in Awake, or null after GC.
    /// </summary>
    public static TravelMapScene i
    {
        get
        {
            return _ins;
        }
    }

    /// <summary>
    /// Registers the instance before Start runs, so the static helpers can reach it from the first
    /// frame.
    /// </summary>
    void Awake()
    {
        _ins = this;
    }

    /// <summary>
    /// Index of the space following the current one in TravelMgr.
    /// </summary>
    private int nNextPosId
    {
        get
        {
            return (TravelMgr.i.m_nCurrentSpaceIdx + 1);
        }
    }

    /// <summary>
    /// Returns the cached distance when it is non-zero; otherwise it returns the 2D distance from
    /// the pet to m_vNextPos, ignoring z.
    /// </summary>
    private float nDistance
    {
        get
        {
            if (m_nDistance != 0)
            {
                return m_nDistance;
            }
            else
            {
                return Vector2.Distance((Vector2)petTrans.localPosition, (Vector2)m_vNextPos);
            }
        }
    }

    /// <summary>
    /// Each read consumes a space. The getter dequeues it, makes it current, and moves the pet onto
    /// the space's z so the stored unit direction lies in the xy plane. It then returns the space's
    /// position. With an empty queue it returns m_vMaxPos and changes nothing.
    /// </summary>
    private Vector3 vNextPos
    {
        get
        {
            if (m_pointDataQuene.Count > 0)
            {
                TravelSpaceData nextData = m_pointDataQuene.Dequeue();
                m_CurrentData = nextData;
                nNextPointIndex = nextData.nIdx;
                Vector3 pos = petTrans.localPosition;
                pos.z = nextData.item.vPos.z;
                petTrans.localPosition = pos;
                vNextPosNormal = (nextData.item.vPos - petTrans.localPosition).normalized;
                return nextData.item.vPos;
            }
            else
            {
                return m_vMaxPos;
            }
        }
    }

    /// <summary>
    /// Forward, this is the space's own rotation. Backward, it is fBeforeRotateAngle with x and z
    /// negated and y turned into y - 180, e.g. (10, 30, 5) becomes (-10, -150, -5). Without a
    /// current space it returns m_vMaxPos, which callers check before applying.
    /// </summary>
    private Vector3 fRotateAngle
    {
        get
        {
            if (bIsMoveForward)
            {
                if (m_CurrentData != null)
                {
                    return m_CurrentData.item.fRotateAngle;
                }
            }
            else
            {
                if (m_CurrentData != null)
                {
                    Vector3 rotateAngle = m_CurrentData.item.fBeforeRotateAngle;
                    rotateAngle.x = -rotateAngle.x;
                    rotateAngle.z = -rotateAngle.z;
                    rotateAngle.y = -(180f - rotateAngle.y);
                    return rotateAngle;
                }
            }
            return m_vMaxPos;
        }
    }
    #endregion

    #region Public
    /// <summary>
    /// With no live instance, it shows the wait UI, hides the option button and switches to the
    /// travel state. With an instance, it flags a replay and tears the scene down through GC, and
    /// OnDestroy then switches state again.
    /// </summary>
    public static void OpenScene(int nMapType = 1)
    {
        if (i == null)
        {
			UIParent.GetUI<WaitUI>().SetShow(true);
            MainUI.i.getOptionBtn.gameObject.SetActive(false);
            StateManager.GetInstance().SetState(StateManager.SceneState.TravelScene);
        }
        else
        {
            bReplay = true;
            GC();
        }
    }

    /// <summary>
    /// Completes the replay path from OpenScene: the state switch happens only after the old scene
    /// object is gone, and the flag is cleared first.
    /// </summary>
    void OnDestroy()
    {
        if (bReplay)
        {
            bReplay = false;
            StateManager.GetInstance().SetState(StateManager.SceneState.TravelScene);
        }
    }

    /// <summary>
    /// Starts a roll only when nothing is queued or moving, notices are closed, no event is open,
    /// rolling is allowed and the end space is not current. A roll costs 2 energy; with less, the
    /// first time offers to buy energy for 4 bones, and after a successful purchase the run ends
    /// with E_NO_ENERGY.
    /// </summary>
    public void DoRand()
    {
        if (m_pointDataQuene.Count > 0)
        {
            return;
        }
        if (!TravelNoticeUI.IsAllDone)
        {
            return;
        }
        if (bIsMove)
        {
            return;
        }
        if (!bCanRollNow)
        {
            return;
        }
        if (bIsInEvent)
        {
            return;
        }
        if (m_CurrentData != null && m_CurrentData.item.nType == (int)E_TRAVEL_MAP_TYPE.E_END)
        {
            return;
        }
        if (UserMgr.i.MyUserData.Power < 2)
        {
            if (buyEnergyNum >= 1)
            {
                TravelNoticeUI.Note(LocalLang.NO_ENERGY_IF_EXIT);
                m_eGetStoreType = E_TRAVEL_GET_SCORE_TYPE.E_NO_ENERGY;
                SendExitSceneMsg();
                return;
            }
            else
            {
                // The purchase goes to the server and BuyEnergyCallBack counts it; no roll happens
                // on this call, so the player has to roll again.
                TipMgr.i.Confirm(LocalLang.NO_ENERGY_PAY_4_BONE_BUY_5_ENERGY,
                delegate(object param)
                {
                    if (!UserMgr.i.MyUserData.HasEnoughBone(4))
                    {
                        // 骨币不足
                        TravelNoticeUI.Note(LocalLang.POOR_BONE);
                        return;
                    }

                    TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
                    dto.uiCallback = BuyEnergyCallBack;
                    GameBridge.logicMgr.GetLogic<TravelLogic>().SendRecoveryEnergy(dto);
                });
                return;
            }
            
        }
        else
        {
            // The double-dice flag comes from an E_TWO_DICE reply; its note is shown before the
            // energy is taken.
            if (bIsDoubleDice)
            {
                TravelNoticeUI.Note(LocalLang.THIS_ROUND_TWO_DICE);
            }
        }
        // Energy is deducted locally before the roll; a later trigger reply that carries power
        // overwrites it with the server value.
        UserMgr.i.MyUserData.Power -= 2;
        // The die value comes from CommonUtils.GetRandomInt with bounds 1 and 7, and
        // RollNumCallBack reads its parameter as that die's step count.
        int nRand1 = CommonUtils.GetRandomInt(1, 7);
        diceComp1.PlayAnim(nRand1, RollNumCallBack);

        if (bIsDoubleDice)
        {            
            // The second die is rolled 0.3 seconds later, and RollNumCallBack waits for both dice
            // to report.
            StartCoroutine(RandSecondDice());          
        }
        bCanRollNow = false;
    }

    /// <summary>
    /// Resets TravelMgr's per-run state, closes the scene UIs and destroys this object; it does
    /// nothing when no instance exists.
    /// </summary>
    public static void GC()
    {
        if (i != null)
        {                 
            TravelMgr.i.m_nCurrentSpaceIdx = 0;
            TravelMgr.i.m_startPosData = null;
            TravelMgr.i.m_triggeredEventDataList.Clear();
            TravelMgr.i.m_colorSignDict.Clear();
            i.Leave();
            _ins = null;
        }
    }

    /// <summary>
    /// Restores the main option button and closes the travel UIs before destroying the scene
    /// object; GC clears the instance reference after calling this.
    /// </summary>
    public void Leave()
    {
        if (null != MainUI.i)
        {
            MainUI.i.getOptionBtn.gameObject.SetActive(true);
        }
        if (null != TravelNoticeUI.i)
        {
            UIParent.RemoveUI<TravelNoticeUI>();
        }
        UIParent.RemoveUI<TravelShopUI>();
        UIParent.RemoveUI<TravelTakePhotoUI>();
        TravelMainUI.CloseUI();
        TravelBlackBackgroundUI.CloseUI();

        Destroy(gameObject); 
    }

    /// <summary>
    /// Player-initiated exit. After a finished run whose rewards are not yet granted, it sends the
    /// exit request, whose callback fetches the completion score. Otherwise it fetches the score
    /// first, and the dialog in WaitForPopNotice sends the exit request on confirmation.
    /// </summary>
    public void ExitManual()
    {
        m_eGetStoreType = E_TRAVEL_GET_SCORE_TYPE.E_MANUAL;
        if (!bIsGotExitSceneAwards && bIsFinish)
        {
            SendExitSceneMsg();
        }
        else
        {
            GetScore();
        }
    }
    #endregion

    #region Private 
    private void Start()
    {
        //低端机在镜头推远的地方会卡  增加移动速度1米
        if (PrisaLin.IsIPhone)
        {
            m_fMoveSpeed = 3.2f;
        }
        else
        {
            m_fMoveSpeed = 2.2f;
        }
        
        GlobalParameters.CurLocation = Location.Travel;
        GlobalParameters.Instance.ActCamera = cameraTrans;
        // 1024 minus half the screen width converted by Constants.vPer. Screen.width / 2 is
        // integer division, so an odd width loses its half pixel before the conversion.
        fWidthPos = (1024 - (Screen.width / 2) / Constants.vPer);
        // Order is min x, max x, max y, min y, as LateUpdate's clamps read them; y stays within
        // plus or minus 384.
        m_camScope = new float[] { -fWidthPos, fWidthPos, 384, -384 };
        if (null != MenuUI.i)
        {
            MenuUI.i.Hide();
        }
        // Must be loaded before InitScene, since GetEventIcon needs it for every icon path.
        m_data = TravelMgr.i.GetCountryDataByMapId(TravelMgr.i.m_nCurrentMapId);
        TravelMainUI.OpenUI();
        TravelBlackBackgroundUI.OpenUI();

        // 提前创建好NoticeUI
        TravelNoticeUI.CacheUI();

        InitScene();
    }

    /// <summary>
    /// Runs the resend timer for unanswered trigger requests. Once all notices are closed, it
    /// clears the event flag and advances movement: a pending step count starts a walk, and a walk
    /// in progress takes one DoMove step per frame.
    /// </summary>
    private void Update()
    {
        //检查消息是否有长期没有接收到服务器消息的，如果有 则再次发送，获取服务器消息
        if (m_preMsgDataLt.Count > 0)
        {
            // SendTriggerMsg does not add an entry that is already listed, so resending inside
            // this loop keeps the indices stable.
            for (int i = 0; i < m_preMsgDataLt.Count; i++)
            {
                if (m_preMsgDataLt[i].m_msgTime >= 10)
                {
                    SendTriggerMsg(m_preMsgDataLt[i], true);
                    m_preMsgDataLt[i].m_msgTime = 0;
                }                
                else
                {
                    m_preMsgDataLt[i].m_msgTime += Time.deltaTime;
                }
            }
        }

        // While any notice is still showing, the pet neither starts nor continues a walk.
        if (!TravelNoticeUI.IsAllDone)
        {            
            return;
        }

        // The event flag only holds movement until the notices it raised are closed; clearing it
        // here lets movement and DoRand resume.
        if (bIsInEvent)
        {
            bIsInEvent = false;
        }

        if (!bIsInEvent)
        {
            if (m_nMoveStep != 0)
            {                
                DoStepMove(m_nMoveStep);
            }

            if (bCanMove && bIsMove)
            {                
                DoMove();                
            }
        }
    }

    private void LateUpdate()
    {
        if(null != petTrans)
        {
            // The camera closes Time.deltaTime of the remaining gap each frame and is then clamped
            // to m_camScope. The new vector's z is 0, so the camera's local z is reset every
            // frame.
            Vector3 tmpCamPos = Vector3.Lerp(cameraTrans.localPosition, petTrans.localPosition, Time.deltaTime * 1.0f);
            cameraTrans.localPosition = new Vector3(Mathf.Clamp(tmpCamPos.x,
                m_camScope[0], m_camScope[1]), Mathf.Clamp(tmpCamPos.y, m_camScope[3], m_camScope[2]));
        }
    }

    /// <summary>
    /// Builds a fresh run. It clears root's children, including any old pet and icons, resets
    /// state, spawns the pet at TravelMgr's start space, lays out the map textures and one icon per
    /// space, then hides the wait UIs. RePlayCallBack calls it again to restart on the same object.
    /// </summary>
    private void InitScene()
    {        
        GameTool.DestroyAllChild(rootTrans);
        InitVariable();

        MainUI.i.getOptionBtn.gameObject.SetActive(false);

        // Must run before the pet is placed, because placement reads m_startPosData.
        TravelMgr.i.InitStartPosData();

        GameObject mPetObj = CreateMyPet(UserMgr.i.MyUserData);
        PetAICtrl.i.Bind(UserMgr.i.MyUserData.strUserId, mPetObj);
        m_currentPetAi = mPetObj.GetComponent<NNPetAI>();
        m_currentPetAi.ResetAI();
        PetAICtrl.i.MyPetAI = m_currentPetAi;
        NAIUtils.PlayAnim(m_currentPetAi, "zl_idle", 1, null, null, true);

        if (!TravelMgr.i.bIsSkipIntroduce)
        {
            //打开玩法介绍界面
            TravelIntroduceUI.OpenUI();
        }

        if(null != TravelMainUI.i)
        {
            TravelMainUI.i.FreshColorUI();
        }
               
        // Overrides the pose set in CreateMyPet with the start space's position and angles;
        // m_vStartPos keeps the spawn position.
        petTrans.localPosition = TravelMgr.i.m_startPosData.vPos;
        petTrans.transform.localEulerAngles = TravelMgr.i.m_startPosData.fRotateAngle;

        //初始化场景
        List<TravelScenePaintItemData> listPaintData = TravelMgr.i.GetScenePaintCfgData();

        if (listPaintData == null)
        {
            return;
        }
        for (int i = 0; i < listPaintData.Count; i++)
        {
            TravelScenePaintItemData data = listPaintData[i];
            if (data != null)
            {
                // The root entry retextures rootTrans itself and sets its scale; every other entry
                // becomes a new child texture.
                if ("root" == data.nodeType)
                {
                    UITexture comp = rootTrans.GetComponent<UITexture>();
                    if (null == comp)
                    {
                        // root实例化失败！
                        continue;
                    }

                    rootTrans.localScale = data.vScale;
                    UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + data.folderName + "/" + data.textureName, 
                        data.textureName, UnityTools.TextureCallBack, comp, true);
                    comp.depth = data.depth;
                }
                else
                {
                    UITexture comp = NGUITools.AddChild<UITexture>(rootTrans.gameObject);
                    if (null == comp)
                    {
                        continue;
                    }
                    UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + data.folderName + "/" + data.textureName, 
                        data.textureName, UnityTools.TextureCallBack, comp, true);
                    // Depth is the absolute z, so z values of -50 and 50 both give depth 50.
                    comp.depth = Mathf.Abs((int)data.vPos.z);
                    comp.MakePixelPerfect();
                    comp.transform.localPosition = data.vPos;
                    comp.transform.localScale = data.vScale;
                }
            }
        }

        //初始化地图事件标记
        List<TravelSpaceData> spaceDataLt = TravelMgr.i.GetSpaceDataListByType(TravelMgr.i.m_nCurrentMapId);

        if (spaceDataLt == null)
        {
            return;
        }
        for (int i = 0; i < spaceDataLt.Count; i++)
        {
            if (spaceDataLt[i] == null)
            {
                continue;
            }
            UITexture comp = NGUITools.AddChild<UITexture>(rootTrans.gameObject);
            if (null == comp)
            {
                continue;
            }
            TravelEventItemData eventData = spaceDataLt[i].eventData;
            // GetEventIcon returns an empty path for a null event or an unlisted type.
            UnityTools.GetRes<Texture>(GetEventIcon(eventData), "icon", UnityTools.TextureCallBack, comp, true);
            Vector3 pos = spaceDataLt[i].item.vPos;
            // Photo, back and next icons stand on the space with a bottom pivot raised 45. Color
            // signs use a bottom pivot without a raise, and all other icons hang from a top pivot
            // 15 below. Every icon is moved 200 along z.
            if (eventData != null && (spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_PHOTO
                || spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_BACK
                || spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_NEXT))
            {
                comp.pivot = UIWidget.Pivot.Bottom;
                pos.z += 200.0f;
                pos.y += 45f;
            }
            else if (eventData != null && spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_COLOR_SIGN)
            {
                comp.pivot = UIWidget.Pivot.Bottom;
                pos.z += 200.0f;
            }
            else
            {
                comp.pivot = UIWidget.Pivot.Top;
                pos.z += 200.0f;
                pos.y -= 15f;
            }

            if (eventData != null)
            {
                // Coin, gold and experience icons get TravelCoinPicked, which the trigger reply
                // uses to play the pickup.
                if (spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_GOLD
                    || spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_EXP
                    || spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_COIN)
                {
                    TravelCoinPicked coinPicked = comp.gameObject.GetComponent<TravelCoinPicked>();
                    if (null == coinPicked)
                    {
                        comp.gameObject.AddComponent<TravelCoinPicked>();
                    }
                }
            }
            if (eventData != null)
            {
                // Mark and random-goods icons get TravelPickedMarkCase; in DoEvent its PickUp
                // plays before the trigger request is sent.
                if (spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_MARK_YELLOW
                    || spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_MARK_PURPLE
                    || spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_RANDOM_GOODS)
                {
                    TravelPickedMarkCase comp1 = comp.gameObject.GetComponent<TravelPickedMarkCase>();
                    if (null == comp1)
                    {
                        comp.gameObject.AddComponent<TravelPickedMarkCase>();
                    }
                }
            }
            comp.transform.localPosition = pos;
            comp.MakePixelPerfect();
            // The loop index is subtracted from z so spaces at the same z still get different
            // depths: z -300 gives 304 at i 4 and 305 at i 5.
            comp.depth = Mathf.Abs((int)spaceDataLt[i].item.vPos.z - i);

            // Set after MakePixelPerfect, so each icon ends at 128 by 128 whatever its texture
            // size.
            comp.width = 128;
            comp.height = 128;
            // Keyed by nIdx, so a later space with the same nIdx replaces the earlier entry.
            m_goodsItemTtDict[spaceDataLt[i].nIdx] = comp.transform;
            // Shop icons bob between 5 units above and 5 units below their position in a ping-pong
            // tween.
            if (eventData != null && spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_SHOP)
            {
                TweenPosition tween = comp.gameObject.GetComponent<TweenPosition>();
                if (null == tween)
                {
                    Vector3 tPos = comp.transform.localPosition;
                    tween = comp.gameObject.AddComponent<TweenPosition>();
                    tween.from = new Vector3(tPos.x, tPos.y + 5, tPos.z);
                    tween.to = new Vector3(tPos.x, tPos.y - 5, tPos.z);
                    tween.style = UITweener.Style.PingPong;
                }
            }
            // Item icons get a bob tween plus TravelPickedSouvenir for souvenirs, or
            // TravelPickedNormalGoods for any other type; an item id with no StdItem gets neither.
            if (eventData != null && spaceDataLt[i].eventData.type == (int)E_MAP_EVENT_TYPE.E_ITEM)
            {
                StdItem item = ItemMgr.i.GetStdItem(eventData.item_id);
                if (item != null)
                {
                    if (item.Type == (int)ItemType.Souvenir)
                    {
                        TweenPosition tween = comp.gameObject.GetComponent<TweenPosition>();
                        if (null == tween)
                        {
                            Vector3 tPos = comp.transform.localPosition;
                            tween = comp.gameObject.AddComponent<TweenPosition>();
                            tween.from = new Vector3(tPos.x, tPos.y + 5, tPos.z);
                            tween.to = new Vector3(tPos.x, tPos.y - 5, tPos.z);
                            tween.style = UITweener.Style.PingPong;
                        }

                        TravelPickedSouvenir comp1 = comp.gameObject.GetComponent<TravelPickedSouvenir>();
                        if (null == comp1)
                        {
                            comp.gameObject.AddComponent<TravelPickedSouvenir>();
                        }
                    }

                    if (item.Type != (int)ItemType.Souvenir)
                    {
                        TravelPickedNormalGoods comp1 = comp.gameObject.GetComponent<TravelPickedNormalGoods>();
                        if (null == comp1)
                        {
                            comp.gameObject.AddComponent<TravelPickedNormalGoods>();
                        }
                    }
                }
            }
        }

		UIParent.GetUI<WaitUI>().SetShow(false);
        TravelWaitUI.CloseUI();
    }

    /// <summary>
    /// Resets the per-run flags and TravelMgr's index, triggered list and color-sign counts;
    /// InitScene calls it before spawning the pet, so rolls, walks and exit state from a previous
    /// run are forgotten.
    /// </summary>
    private void InitVariable()
    {        
        m_pointDataQuene.Clear();

        bCanRollNow = true;
        bIsInEvent = false;
        bIsMove = false;
        buyEnergyNum = 0;
        nScore = -1;
        bIsDoubleDice = false;
        bIsMoveForward = true;
        m_CurrentData = null;
        m_eGetStoreType = E_TRAVEL_GET_SCORE_TYPE.E_NONE;
        bReplay = false;
        
        bCanMove = false;
        bIsNeedGoLastPath = false;
        m_nMoveStep = 0;
        bIsGotExitSceneAwards = false;
        bIsFinish = false;
        
        TravelMgr.i.m_nCurrentSpaceIdx = 0;
        TravelMgr.i.m_triggeredEventDataList.Clear();
        TravelMgr.i.m_colorSignDict.Clear();
    }

    /// <summary>
    /// Generates the pet under rootTrans at 2.5 times scale with a fixed tilt, and keeps its
    /// transform in petTrans and its spawn position in m_vStartPos. It also swaps the shadow shader
    /// when a Shadow child exists and puts the pet on the Obstacle layer.
    /// </summary>
    private GameObject CreateMyPet(UserData ud)
    {
        GameObject mPetObj = PetFactory.GeneratePetByData(ud.CurSelPetData, rootTrans, 1, true, true);

        mPetObj.name = "Travel_Pet";
        mPetObj.transform.localScale = Vector3.one * 2.5f;
        mPetObj.transform.localEulerAngles = new Vector3(-15, 65, 0);
        petTrans = mPetObj.transform;
		m_vStartPos = petTrans.localPosition;
        
        Transform shadow = mPetObj.transform.FindChild("Shadow");
        if (null != shadow)
        {
            shadow.renderer.material.shader = Shader.Find("YxParticle");  
        }

		LayerTool.SetLayer(mPetObj, "Obstacle"); 
        ud.CurSelPetData.ClearParticleObj();
        return mPetObj;
    }

    #region Rand

    /// <summary>
    /// Rolls the second die 0.3 seconds after the first, with the same bounds and the same
    /// callback.
    /// </summary>
    IEnumerator RandSecondDice()
    {
        yield return new WaitForSeconds(0.3f);
        int nRand2 = CommonUtils.GetRandomInt(1, 7);
        diceComp2.PlayAnim(nRand2, RollNumCallBack);
    }

    /// <summary>
    /// Called once per finished die. With two dice it adds each value and returns until the second
    /// report, e.g. 3 then 5 gives 8; with one die the value is used directly. The move then starts
    /// after the delay in WaitForServeralTimeToMove.
    /// </summary>
    private void RollNumCallBack(object param)
    {
        int nPlaceTwo = (int)param;
        ++diceDoneNum;
        if (bIsDoubleDice)
        {
            twoDiceStep += nPlaceTwo;
            if (diceDoneNum < 2)
            {
                return;
            }
        }
        else
        {
            twoDiceStep = nPlaceTwo;
        } 

        StartCoroutine(WaitForServeralTimeToMove(twoDiceStep));
    }   

    /// <summary>
    /// After 1 second, hides both dice, resets the roll counters and the double-dice flag, and
    /// hands the total to Update through m_nMoveStep.
    /// </summary>
    IEnumerator WaitForServeralTimeToMove(int nStep)
    {
        yield return new WaitForSeconds(1f);
        diceComp1.gameObject.SetActive(false);
        diceComp2.gameObject.SetActive(false);
        diceDoneNum = 0;
        twoDiceStep = 0;
        bIsDoubleDice = false;
        m_nMoveStep = nStep;         
    }

    #endregion

    #region DO MOve

    /// <summary>
    /// Turns a step count into a walk: TravelMgr fills m_pointDataQuene for nStep spaces, the run
    /// animation starts, and m_vNextPos is set so the next DoMove dequeues. It is ignored while
    /// moving or when the end space is current. A negative count walks backward and first turns the
    /// pet to the mirrored angle of the current space.
    /// </summary>
    private void DoStepMove(int nStep)
    {
        if (bIsMove)
        {
            return;
        }
        if (m_CurrentData != null && m_CurrentData.item.nType == (int)E_TRAVEL_MAP_TYPE.E_END)
        {
            return;
        }
        TravelMgr.i.GetTravelDataListByStep(nStep, ref m_pointDataQuene);
        // Cleared here so that Update does not start the same walk again on the next frame.
        m_nMoveStep = 0;
        if (m_pointDataQuene.Count >= 0)
        {
            bCanMove = true;
            bIsMove = true;
            m_vNextPos = m_vUpdatePos;
            NAIUtils.PlayAnim(m_currentPetAi, "yd_run", m_fRunSpeed, null, null, true);
        }

        if (nStep > 0)
        {
            bIsMoveForward = true;
        }
        else
        {
            bIsMoveForward = false;
            if (m_CurrentData != null)
            {
                petTrans.localEulerAngles = fRotateAngle;
            }
        }
    }

    /// <summary>
    /// Does the same as DoStepMove except that m_nMoveStep is left unchanged.
    /// </summary>
    private void DoRealStepMove(int nStep)
    {
        if (bIsMove)
        {
            return;
        }
        if (m_CurrentData != null && m_CurrentData.item.nType == (int)E_TRAVEL_MAP_TYPE.E_END)
        {
            return;
        }
        TravelMgr.i.GetTravelDataListByStep(nStep, ref m_pointDataQuene);
        if (m_pointDataQuene.Count >= 0)
        {
            bCanMove = true;
            bIsMove = true;
            m_vNextPos = m_vUpdatePos;
            NAIUtils.PlayAnim(m_currentPetAi, "yd_run", m_fRunSpeed, null, null, true);
        }

        if (nStep > 0)
        {
            bIsMoveForward = true;
        }
        else
        {
            bIsMoveForward = false;
            if (m_CurrentData != null)
            {
                petTrans.localEulerAngles = fRotateAngle;
            }
        }
    }

    /// <summary>
    /// One frame of walking. A pending m_vUpdatePos fetches the first target. Each frame the pet
    /// moves m_fMoveSpeed along the stored direction; within m_fMiniDistance it snaps onto the
    /// space, takes its rotation and index, and fetches the next target. When the queue yields
    /// m_vMaxPos the walk ends, rolling is allowed again and the current space's event runs.
    /// </summary>
    private void DoMove()
    {
        if (m_vUpdatePos == m_vNextPos)
        {
            m_vNextPos = vNextPos;
        }
        if (m_vMaxPos == m_vNextPos)
        {
            bCanMove = false;
            bIsMove = false;
            
            bCanRollNow = true;
            if (m_CurrentData != null)
            {
                //触发事件
                DoEvent(m_CurrentData.eventData);

                // Reaching the end space plays the finish effect, marks the run finished and sends
                // the exit request, whose callback fetches the completion score.
                if (m_CurrentData.item.nType == (int)E_TRAVEL_MAP_TYPE.E_END)
                {
                    StartCoroutine(PlayEndParticle());
                    bIsFinish = true;
                    m_eGetStoreType = E_TRAVEL_GET_SCORE_TYPE.E_COMPLETE;
                    SendExitSceneMsg();
                    NAIUtils.PlayAnim(m_currentPetAi, "zl_idle", 1, null, null, true);
                    return;
                }
            }
            DebugTool.LogError("m_CurrentData =====", m_CurrentData);
            m_nMoveStep = 0;
            NAIUtils.PlayAnim(m_currentPetAi, "zl_idle", 1, null, null, true);
            vNextPosNormal = Vector3.zero;
            // The current index follows the last space dequeued, including the start space at 0.
            if (nNextPointIndex >= 0)
            {
                TravelMgr.i.m_nCurrentSpaceIdx = nNextPointIndex;
            }
        }
        else
        {
            bIsMove = true;
            // With speed 2.2, a space 11 units away is 8.8, 6.6, 4.4 and then 2.2 away, so the pet
            // snaps onto it on the fourth frame.
            Vector3 pos = petTrans.localPosition + vNextPosNormal * m_fMoveSpeed;
            petTrans.localPosition = pos;
            if (Vector2.Distance((Vector2)pos, (Vector2)m_vNextPos) <= m_fMiniDistance)
            {
                petTrans.localPosition = m_vNextPos;
                // A zero rotation or the no-space sentinel leaves the pet's angles as they are.
                if (m_vMaxPos != fRotateAngle && Vector3.zero != fRotateAngle)
                {
                    petTrans.localEulerAngles = fRotateAngle;
                }

                // Index 0 is skipped on arrival; only the stop branch above accepts it.
                if (nNextPointIndex > 0)
                {
                    TravelMgr.i.m_nCurrentSpaceIdx = nNextPointIndex;
                }
                // Reading vNextPos dequeues the following space at once, so the direction for the
                // next leg is already set on the arrival frame.
                m_vStartPos = m_vNextPos;               
                m_vNextPos = vNextPos;
            }
        }
    }
    #endregion

    #region  DO Event
    /// <summary>
    /// Runs the event of the space the walk stopped on. If TravelMgr says the event was already
    /// done, it only resends the trigger. Otherwise it sets bIsInEvent and handles events with
    /// eventId 0 by type; other events go to CommonDoEvent as configured mark events. The outcome
    /// arrives in TriggerCheckEventCallBackFunc.
    /// </summary>
    private void DoEvent(TravelEventItemData data)
    {
        if (data == null)
        {
            DebugTool.LogError("TravelEventItemData is null");
            return;
        }
        if (!TravelMgr.i.CanDoThisEvent(data.nCheckIndex))
        {
            // 之前就已经做掉该事件了
            SendTriggerMsg(data);
            return;
        }
        bIsInEvent = true;

        int eventId = data.eventId;
        if (data.eventId == 0)
        {
            // Listed types send the trigger at once; a type that is not listed sends nothing.
            switch ((E_MAP_EVENT_TYPE)data.type)
            {
                case E_MAP_EVENT_TYPE.E_COLOR_SIGN:
                    {
                        SendTriggerMsg(data);
                    }
                    break;
                case E_MAP_EVENT_TYPE.E_NOTE_NO_CHANGE:
                case E_MAP_EVENT_TYPE.E_COIN:
                case E_MAP_EVENT_TYPE.E_ENERGY:
                case E_MAP_EVENT_TYPE.E_EXP:
                case E_MAP_EVENT_TYPE.E_GOLD:
                case E_MAP_EVENT_TYPE.E_BACK:
                case E_MAP_EVENT_TYPE.E_NEXT:
                case E_MAP_EVENT_TYPE.E_SHOP:
                case E_MAP_EVENT_TYPE.E_PHOTO:
                case E_MAP_EVENT_TYPE.E_CONSTELLATION:
                case E_MAP_EVENT_TYPE.E_DESK_GIFT:
                case E_MAP_EVENT_TYPE.E_ITEM:
                case E_MAP_EVENT_TYPE.E_NEXT_COLOR:
                case E_MAP_EVENT_TYPE.E_TWO_DICE:
                case E_MAP_EVENT_TYPE.E_DIRTY:
                case E_MAP_EVENT_TYPE.E_NOTHING:
                    {
                        SendTriggerMsg(data);
                    }
                    break;
                case E_MAP_EVENT_TYPE.E_MARK_YELLOW:
                case E_MAP_EVENT_TYPE.E_RANDOM_GOODS:
                case E_MAP_EVENT_TYPE.E_MARK_PURPLE:
                    {                        
                        // A mark needs its icon to play the pickup; without the icon, or without
                        // TravelPickedMarkCase on it, no trigger is sent.
                        if (!m_goodsItemTtDict.ContainsKey(data.nCheckIndex))
                        {
                            DebugTool.LogError("m_goodsItemTtDict not contain the checkIndex");
                            return;
                        }
                        UITexture comp = m_goodsItemTtDict[data.nCheckIndex].GetComponent<UITexture>();
                        TravelPickedMarkCase comp1 = comp.transform.GetComponent<TravelPickedMarkCase>();
                        if (null != comp1)
                        {
                            comp1.PickUp((param) =>
                                {
                                    SendTriggerMsg(data);
                                });
                        }
                    }
                    break;
            }
        }
        else
        {
            CommonDoEvent(eventId, data);
        }
    }

    /// <summary>
    /// Queues the remaining spaces that TravelMgr supplies and walks them like DoStepMove, without
    /// the direction or end-space checks.
    /// </summary>
    private void DoLastPathMove()
    {
        TravelMgr.i.GetLastServeralTraveDataList(ref m_pointDataQuene);
        if (m_pointDataQuene.Count >= 0)
        {
            bCanMove = true;
            bIsMove = true;
            m_vNextPos = m_vUpdatePos;
            NAIUtils.PlayAnim(m_currentPetAi, "yd_run", m_fRunSpeed, null, null, true);
        }
    }

    /// <summary>
    /// Removes the space's icon from the scene and from the dictionary, also when the transform is
    /// already destroyed. It records the index in TravelMgr's triggered list whether or not an icon
    /// existed.
    /// </summary>
    private void DestroyEventObj(int checkIndex)
    {
        if (m_goodsItemTtDict.ContainsKey(checkIndex))
        {
            if (null != m_goodsItemTtDict[checkIndex])
            {                
                Destroy(m_goodsItemTtDict[checkIndex].gameObject);
                m_goodsItemTtDict.Remove(checkIndex);
            }
            else
            {
                m_goodsItemTtDict.Remove(checkIndex);
            }
        }
        TravelMgr.i.m_triggeredEventDataList.Add(checkIndex);

    }

    /// <summary>
    /// Static entry that plays the start effect on the live scene; it does nothing when there is no
    /// instance.
    /// </summary>
    public static void PlayStartParticleAfterWaitUI()
    {
        if (null != _ins)
        {
            _ins.PlayStartParticelCorout();
        }
    }

    private void PlayStartParticelCorout()
    {
        StartCoroutine(i.PlayStartParticle());
    }

    /// <summary>
    /// Plays the enter sound, then shows the start effect for 2 seconds at the pet's position moved
    /// 100 along z.
    /// </summary>
    IEnumerator PlayStartParticle()
    {
        AudioFactory.i.PlaySound("Audio/Sound/enter_map", false);
        if (prefabParticleStart != null)
        {
            GameObject petSign = UnityTools.Inst(prefabParticleStart);
            if (petSign != null)
            {
                petSign.transform.parent = rootTrans;
                Vector3 pos = m_currentPetAi.gameObject.transform.localPosition;
                pos.z += 100;
                petSign.transform.localPosition = pos;
                petSign.transform.localScale = Vector3.one * 60;
                petSign.transform.localEulerAngles = new Vector3(20, -24, -9);
                petSign.SetActive(true);

                yield return new WaitForSeconds(2.0f);
                UnityTools.Destroy(petSign);
            }
        }
    }

    /// <summary>
    /// Waits 0.5 seconds, plays the finish sound, then attaches the end effect to the pet at its
    /// origin for 2 seconds.
    /// </summary>
    IEnumerator PlayEndParticle()
    { 
        yield return new WaitForSeconds(0.5f);
        AudioFactory.i.PlaySound("Audio/Sound/finish_map", false);
        if (prefabParticleEnd != null)
        {            
            GameObject petSign = UnityTools.Inst(prefabParticleEnd);
            if (petSign != null)
            {
                petSign.transform.parent = m_currentPetAi.gameObject.transform;
                Vector3 pos = m_currentPetAi.gameObject.transform.localPosition;
                petSign.transform.localPosition = Vector3.zero;
                petSign.transform.localScale = Vector3.one * 18;
                petSign.transform.localEulerAngles = Vector3.zero;
                petSign.SetActive(true);

                yield return new WaitForSeconds(2.0f);
                UnityTools.Destroy(petSign);
            }
        }
    }
    #endregion

    #region Message
    /// <summary>
    /// Drops the first pending request for checkIndex and resets its timer, so a later resend of
    /// the same data starts counting from zero.
    /// </summary>
    private void RemovePreMsgData(int checkIndex)
    {
        if (m_preMsgDataLt.Count > 0)
        {
            for (int i = 0; i < m_preMsgDataLt.Count; i++)
            {
                if (m_preMsgDataLt[i].nCheckIndex == checkIndex)
                {
                    m_preMsgDataLt[i].m_msgTime = 0;                    
                    m_preMsgDataLt.Remove(m_preMsgDataLt[i]);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Records data as pending only once, then sends its check index, its type and whether this is
    /// a resend. TriggerCheckEventCallBackFunc handles the reply and clears the pending entry.
    /// </summary>
    private void SendTriggerMsg(TravelEventItemData data, bool bRepeat = false)
    {
        if (data == null)
        {
            return;
        }

        if (!m_preMsgDataLt.Contains(data))
        {
            m_preMsgDataLt.Add(data);
        }

        TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
        m_msgTime = 0f;
        dto.nIndex = data.nCheckIndex;
        dto.uiCallback = TriggerCheckEventCallBackFunc;
        dto.nType = data.type;
        dto.bRepeat = bRepeat ? 1 : 0;
        GameBridge.logicMgr.GetLogic<TravelLogic>().SendTriggerEvent(dto);
    }

    /// <summary>
    /// Applies a trigger reply and ignores null or native DTOs. A failure clears the event flag,
    /// the pending entry and the icon. On success it clears the pending entry, adopts the server
    /// energy when the reply has power, and lets the received type choose the effect; the sent type
    /// separates random-goods containers from plain pickups.
    /// </summary>
    private void TriggerCheckEventCallBackFunc(BaseDto basedto)
    {
        if (basedto == null)
        {
            return;
        }

        if (basedto.IsNative)
        {
            return;
        }
        TravelDto dto = basedto as TravelDto;

        // check_index is read from what was sent, so it names the space even when the reply
        // changes the event type.
        int checkIndex = dto.GetSend<int>("check_index");
        if (basedto.IsFail)
        {
            bIsInEvent = false;
            RemovePreMsgData(checkIndex);
            DestroyEventObj(checkIndex);
            return;
        }

        RemovePreMsgData(checkIndex);
        m_msgTime = 0f;
        int type = dto.GetSend<int>("type");
        // eventType comes from the reply and drives the switch below, while type is the one this
        // client sent.
        int eventType = dto.GetRecd<int>("type");
        int subType = dto.GetRecd<int>("sub_type");
        int eventId = dto.GetRecd<int>("event_id");
        int num = dto.GetRecd<int>("num");
        if (dto.RecHasKey("power"))
        {
            int power = dto.GetRecd<int>("power");
            UserMgr.i.MyUserData.Power = power;
        }

        string itemId = dto.GetRecd<string>("item_id");

        // Indices at or past the end position, or whose icon was already removed, have no icon
        // entry. Returning here avoids the direct dictionary lookups below, which would throw for a
        // missing key.
        if (checkIndex >= m_data.nEndPosIndex || !m_goodsItemTtDict.ContainsKey(checkIndex))
        {
            return;
        }

        TravelCoinPicked goldTravelEvent = m_goodsItemTtDict[checkIndex].GetComponent<TravelCoinPicked>();
        UITexture targetTt = m_goodsItemTtDict[checkIndex].GetComponent<UITexture>();
        TravelPickedNormalGoods normalGoodsComp = m_goodsItemTtDict[checkIndex].GetComponent<TravelPickedNormalGoods>();
        TravelPickedSouvenir souvenirComp = m_goodsItemTtDict[checkIndex].GetComponent<TravelPickedSouvenir>();
        switch ((E_MAP_EVENT_TYPE)eventType)
        {
            case E_MAP_EVENT_TYPE.E_COLOR_SIGN:
                {
                    // Counts stamps per subType; a second stamp of the same subType raises its
                    // count from 1 to 2.
                    if (TravelMgr.i.m_colorSignDict.ContainsKey(subType))
                    {
                        TravelMgr.i.m_colorSignDict[subType] += 1;
                    }
                    else
                    {
                        TravelMgr.i.m_colorSignDict[subType] = 1;
                    }

                    string path = GetLightColorTtPath(subType);
                    UITexture curComp = m_goodsItemTtDict[checkIndex].GetComponent<UITexture>();
                    // The original icon switches to the lit texture, and a copy with the same
                    // transform is stacked one depth above it to play TravelColorPicked's pickup.
                    // The original icon is kept.
                    UnityTools.GetRes<Texture>(path, "icon", UnityTools.TextureCallBack, targetTt, true);
                    UITexture comp = NGUITools.AddChild<UITexture>(rootTrans.gameObject);
                    UnityTools.GetRes<Texture>(path, "icon", UnityTools.TextureCallBack, comp, true);
                    comp.transform.localPosition = curComp.transform.localPosition;
                    comp.transform.localScale = curComp.transform.localScale;
                    comp.transform.localRotation = curComp.transform.localRotation;
                    comp.depth = targetTt.depth + 1;
                    comp.width = targetTt.width;
                    comp.height = targetTt.height;
                    TravelColorPicked comp1 = comp.gameObject.GetComponent<TravelColorPicked>();
                    if (null == comp1)
                    {
                        comp1 = comp.gameObject.AddComponent<TravelColorPicked>();
                    }
                    if (null != comp1)
                    {
                        comp1.PickUp(subType);
                    }

                    // 获取印章都算在一起
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_GET_MAP_COLORCODE_NO1, 1);

                }
                break;
            case E_MAP_EVENT_TYPE.E_ENERGY:
                {
                    // Losses from events with an eventId show the amount as a positive number;
                    // losses from plain spaces use the map-specific wording with the signed value.
                    if (num < 0)
                    {
                        if (eventId != 0)
                        {
                            TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.LOST, LocalLang.ENERGY, " x", Mathf.Abs(num)), 
                                CommonUtils.BuildString("Texture/TravelSceneTt/TravelIcon/", "nengliang"));
                        }
                        else
                        {
                            TravelNoticeUI.Note(CommonUtils.BuildString(GetDecreasePowerDes((int)TravelMgr.i.m_nCurrentMapId), LocalLang.ENERGY, num), 
                                CommonUtils.BuildString("Texture/TravelSceneTt/TravelIcon/", "nengliang"));
                        }
                    }
                    else
                    {
                        TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, LocalLang.ENERGY, "x", num),
                            CommonUtils.BuildString("Texture/TravelSceneTt/TravelIcon/", "nengliang"));
                    }
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_EXP:
                {
                    string note = CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, LocalLang.EXP, " x", num);

                    // Scripted events and random-goods containers show the note and remove the
                    // icon at once; a plain experience space lets TravelCoinPicked play its pickup
                    // and keeps the icon entry.
                    if (eventId != 0 || type == (int)E_MAP_EVENT_TYPE.E_RANDOM_GOODS)
                    {
                        TravelNoticeUI.Note(note);
                        DestroyEventObj(checkIndex);
                    }
                    else if(null != goldTravelEvent)
                    {
                        goldTravelEvent.PickUp(note, GameTool.GetIcon("60f00101"));
                    }
                }
                break;
            case E_MAP_EVENT_TYPE.E_GOLD:
                {
                    string note = CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, LocalLang.GOLD, " x", num);
                    // Negative gold switches to the loss wording; zero shows the
                    // nothing-in-question note and removes the icon.
                    if (0 > num)
                    {
                        note = CommonUtils.BuildString(LocalLang.LOST, LocalLang.GOLD, " x", Mathf.Abs(num));
                    }
                    if (num == 0)
                    {
                        TravelNoticeUI.Note(LocalLang.NOTHING_IN_QUESTION);
                        DestroyEventObj(checkIndex);
                        return;
                    }
                    if (eventId != 0 || type == (int)E_MAP_EVENT_TYPE.E_RANDOM_GOODS)
                    {
                        TravelNoticeUI.Note(note, GameTool.GetIcon("60a00101"));
                        DestroyEventObj(checkIndex);
                    }
                    else if (null != goldTravelEvent)
                    {
                        goldTravelEvent.PickUp(note, GameTool.GetIcon("60a00101"));
                    }
                    else
                    {
                        TravelNoticeUI.Note(note, GameTool.GetIcon("60a00101"));
                        DestroyEventObj(checkIndex);
                    }
                }
                break;
            case E_MAP_EVENT_TYPE.E_COIN:
                {
                    string note = CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, LocalLang.BONE, " x", num);

                    if (null != goldTravelEvent)
                    {
                        goldTravelEvent.PickUp(note, GameTool.GetIcon("60c00101"));
                    }
                    else
                    {
                        TravelNoticeUI.Note(note, GameTool.GetIcon("60c00101"));
                        DestroyEventObj(checkIndex);
                    }

                }
                break;
            // E_TIMES reuses the bone wording but with its own icon.
            case E_MAP_EVENT_TYPE.E_TIMES:
                {
                    string note = CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, LocalLang.BONE, " x", num);
                    if (null != goldTravelEvent)
                    {
                        goldTravelEvent.PickUp(note,
                            GameTool.GetIcon("60b00101"));
                    }
                    else
                    {
                        TravelNoticeUI.Note(note, GameTool.GetIcon("60b00101"));
                        DestroyEventObj(checkIndex);
                    }

                }
                break;
            case E_MAP_EVENT_TYPE.E_ITEM:
                {
                    StdItem item = ItemMgr.i.GetStdItem(itemId);
                    if (item == null)
                    {
                        TravelNoticeUI.Note(LocalLang.NOTHING_IN_QUESTION);
                        DestroyEventObj(checkIndex);
                        return;
                    }
                    // Random-goods containers only show a note, with the same text for souvenirs
                    // and other items, and then remove the icon.
                    if (type == (int)E_MAP_EVENT_TYPE.E_RANDOM_GOODS)
                    {                        
                        if (item.Type == (int)ItemType.Souvenir)
                        {
                            TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, item.name, "x", num), GameTool.GetIcon(item.iconId));
                        }
                        else
                        {
                            TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, item.name, "x", num), GameTool.GetIcon(item.iconId));
                            
                        }                        
                        DestroyEventObj(checkIndex);
                    }
                    else
                    {
                        // A souvenir whose icon has no TravelPickedSouvenir shows no note and
                        // keeps its icon.
                        if (item.Type == (int)ItemType.Souvenir)
                        {
                            if (null != souvenirComp)
                            {
                                souvenirComp.PickUp(item);
                            }
                        }
                        else if (null != normalGoodsComp)
                        {
                            normalGoodsComp.PickUp(item);
                        }
                        else
                        {
                            TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, item.name, "x", num), GameTool.GetIcon(item.iconId));
                            DestroyEventObj(checkIndex);
                        }
                    }
                }
                break;
            case E_MAP_EVENT_TYPE.E_BACK:
                {
                    AudioFactory.i.PlaySound("Audio/Sound/travel_event", false);
                    TravelNoticeUI.Note(string.Format(LocalLang.MOVE_BACK, num));
                    // A negative count makes Update call DoStepMove backward once the notices
                    // close, e.g. num 2 walks back two spaces.
                    m_nMoveStep = -num;
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_NEXT:
                {
                    AudioFactory.i.PlaySound("Audio/Sound/travel_event", false);
                    TravelNoticeUI.Note(string.Format(LocalLang.MOVE_FORWARD, num));
                    m_nMoveStep = num;
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_RANDOM_GOODS:
                {
                    TravelNoticeUI.Note(LocalLang.NOTHING_IN_QUESTION);
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_CONSTELLATION:
                {
                    TravelLuckyNumberUI.OpenUI();
                    DestroyEventObj(checkIndex);
                    // On the last check index the event flag is cleared right away.
                    if (TravelConst.INT_LAST_CHECK_INDEX == TravelMgr.i.m_nCurrentSpaceIdx)
                    {
                        bIsInEvent = false;
                        return;
                    }
                }
                break;
            case E_MAP_EVENT_TYPE.E_SHOP:
                {                    
                    AudioFactory.i.PlaySound("Audio/Sound/mysterious_shop", false);
                    TravelShopUI.OpenUI();
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_PHOTO:
                {
                    TravelTakePhotoUI.OpenUI(m_data);

                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_DESK_GIFT:
                {
                    TravelNoticeUI.Note(LocalLang.BOMB_BLACK);
                    DoBombAnim();
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_NEXT_COLOR:
                {
                    TravelNoticeUI.Note(LocalLang.MOVE_TO_NEXT_COLOR);
                    // 主角前进到下一个操作之后 可以作用的地点
                    m_nMoveStep = TravelMgr.i.GetStepNumToNearestColor();
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_TWO_DICE:
                {
                    // Applies to the next DoRand, which rolls both dice; WaitForServeralTimeToMove
                    // clears the flag afterwards.
                    bIsDoubleDice = true;
                    TravelNoticeUI.Note(LocalLang.TWO_DICE_NEXT_ROUND);
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_DIRTY:
                {
                    TravelNoticeUI.Note(LocalLang.E_PET_DIRTY);
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_NOTHING:
                {
                    DestroyEventObj(checkIndex);
                }
                break;
            case E_MAP_EVENT_TYPE.E_NOTE_NO_CHANGE:
                {
                    TravelNoticeUI.Note(LocalLang.NOTHING_HAPPENED);
                    DestroyEventObj(checkIndex);
                }
                break;
        }
    }    

    /// <summary>
    /// Counts successful energy purchases; DoRand allows only one per run, and InitVariable resets
    /// the count.
    /// </summary>
    private void BuyEnergyCallBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            buyEnergyNum++;
            TravelNoticeUI.Note(LocalLang.BUY_SUCC);
        }
    }

    /// <summary>
    /// Requests the score for the current map, space index and main pet; GetScoreCallBack shows the
    /// result.
    /// </summary>
    private void GetScore()
    {
        TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
        dto.nMapId = TravelMgr.i.m_nCurrentMapId;
        dto.uiCallback = GetScoreCallBack;
        dto.nIndex = TravelMgr.i.m_nCurrentSpaceIdx;
        dto.nPetId = UserMgr.i.MyUserData.m_MainPetData.m_PetId;
        GameBridge.logicMgr.GetLogic<TravelLogic>().SendGetScoreMsg(dto);
    }

    private void GetScoreCallBack(BaseDto dto)
    {
        StartCoroutine(WaitForPopNotice(dto));
    }

    /// <summary>
    /// Builds the result text from the score reply's energy, emotion, credit, gold and item, then
    /// shows the dialog that matches m_eGetStoreType. Completion rewards are granted once: coins
    /// drop at the pet, the gold is added locally, and the dialog waits m_fRunSpeed seconds.
    /// </summary>
    private IEnumerator WaitForPopNotice(BaseDto dto)
    {
        if (dto == null)
        {
            yield break;
        }

        JSONObject json = dto.resposeJSON;

        int addEnergy = json.GetRecd<int>("energy");
        int addFeel = json.GetRecd<int>("emotion");
        int credit = json.GetRecd<int>("credit");
        int gameMoney = json.GetRecd<int>("game_money");
        string itemId = json.GetRecd<string>("item_id");
        nScore = credit;
        string notice = string.Empty;
        if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_COMPLETE && !bIsGotExitSceneAwards)
        {
            bIsGotExitSceneAwards = true;
            GameHelper.GetPropManager().CreatPickedCoin(gameMoney, petTrans, CoinSource.Travel);
            UserMgr.i.MyUserData.moneyData.Gold += gameMoney;
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_FINISH_WALK_MAP, 1);
            yield return new WaitForSeconds(m_fRunSpeed);
        }
        else if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_MANUAL)
        {
            notice = CommonUtils.BuildString(string.Empty);
        }
        else if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_NO_ENERGY)
        {
            notice = CommonUtils.BuildString(LocalLang.NO_ENERGY_IF_EXIT, "\n");
        }

        if (addEnergy != 0 || addFeel != 0 || credit != 0)
        {
            if (addEnergy != 0)
            {
                notice = CommonUtils.BuildString(notice, LocalLang.MiniGames.FANFANLE_TIPS_SUCC, LocalLang.ENERGY, "x", addEnergy, "\n");
            }
            if (addFeel != 0)
            {
                notice = CommonUtils.BuildString(notice, LocalLang.PET_TRAVEL_END_ADD_EMOTION, "\n");
            }
            if (credit != 0)
            {
                notice = CommonUtils.BuildString(notice, string.Format(LocalLang.TRAVEL_GET_CREDIT, credit), "\n");
            }
        }
        if (gameMoney != 0)
        {
            notice = CommonUtils.BuildString(notice, LocalLang.GOLD, "x", gameMoney, "\n");
        }

        // item_id is read as an id and a count joined by '_', so an id with count 3 adds the
        // item's name with x3. With fewer than two parts, or an unknown id, no line is added.
        if (!CommonUtils.IsEmpty(itemId))
        {
            string[] item = itemId.Split('_');
            if (item.Length >= 2)
            {
                StdItem stdItem = ItemMgr.i.GetStdItem(item[0]);
                if (stdItem != null)
                {
                    notice = CommonUtils.BuildString(notice, stdItem.name, "x", item[1], "\n");
                }
            }
        }
        
        // The exit question is always appended as the last line.
        notice = CommonUtils.BuildString(notice, LocalLang.IF_EXIT_TRAVEL_MAP);
        // Completion offers a choice between going to the street and RePlay. A manual exit asks
        // for confirmation and either leaves or first sends the exit request. The other reasons
        // only offer to leave.
        if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_COMPLETE)
        {
            // 是否退出！
            TipMgr.i.Confirm(
                LocalLang.MISSION_COMPLETE, 
                notice, 
                LocalLang.EXIT,
                delegate(object param)
                {
                    StateManager.GetInstance().SetState(StateManager.SceneState.Street);
                    TravelUI.OpenUI();
                },
                null,
                LocalLang.RE_PLAY,
                delegate(object param)
                {
                    RePlay();
                },
                null,
                TipLevel.TIP);
        }
        else if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_MANUAL)
        {
            if (!CommonUtils.IsEmpty(notice))
            {
                TipMgr.i.ConfirmWithCancel(notice,
                    delegate(object param)
                    {
                        // If the rewards were already granted, the exit request has been done and
                        // the player leaves at once; otherwise SendExitMsgCbk sees E_MANUAL and
                        // leaves after the request succeeds.
                        if (bIsGotExitSceneAwards)
                        {
                            StateManager.GetInstance().SetState(StateManager.SceneState.Street);
                            TravelUI.OpenUI();
                        }
                        else
                        {
                            SendExitSceneMsg();
                        }
                    }, null,
                    delegate(object param)
                    {
                        return;
                    }, null);
            }
        }
        else
        {
            if (!CommonUtils.IsEmpty(notice))
            {
                TipMgr.i.ConfirWithNoCancel(notice, delegate(object param)
                {
                    StateManager.GetInstance().SetState(StateManager.SceneState.Street);
                    TravelUI.OpenUI();
                }, null);
            }
        }        
    }

    /// <summary>
    /// Bone path of a replay, offered when tickets are short; it checks the bone cost before
    /// sending the enter request.
    /// </summary>
    private void ConfirmEnter(object param)
    {
        if (!UserMgr.i.MyUserData.HasEnoughBone(m_data.nNeedBoneNum))
        {
            NoticeUI.INote(LocalLang.POOR_BONE_TO_BUY);
            return;
        }
        TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
        dto.nMapId = TravelMgr.i.m_nCurrentMapId;
        dto.nEnterType = (int)E_ENTER_TRAVEL_TYPE.E_THE_STONE_BOARD;
        dto.uiCallback = RePlayCallBack;
        GameBridge.logicMgr.GetLogic<TravelLogic>().SendEnterScene(dto);
        TravelWaitUI.OpenUI();
    }

    /// <summary>
    /// Charges for the replay only after the server accepts it, using the enter type that was sent:
    /// tickets are removed from the bag, otherwise bones are paid. InitScene then rebuilds the
    /// board on this same object.
    /// </summary>
    private void RePlayCallBack(BaseDto dto)
    {
        if (dto == null)
        {
            return;
        }
        if (dto.IsFail)
        {
            return;
        }
        int enterType = dto.GetSend<int>("enter_type");
        if (enterType == (int)E_ENTER_TRAVEL_TYPE.E_TICKET)
        {
            BagItem bagItemData = BagMgr.i.GetDataByItemId(m_data.strTicketId);
            BagMgr.i.DecreaseItemNum(bagItemData, m_data.nNeedTicketNum);
        }
        else
        {
            UserMgr.i.PayBone(m_data.nNeedBoneNum);
        }

        InitScene();
    }

    /// <summary>
    /// Starts another run of this map if its country is open. The prompt mentions energy when power
    /// is below max, then offers bones when tickets are short and a ticket otherwise. Both paths
    /// send an enter request that RePlayCallBack answers.
    /// </summary>
    public void RePlay()
    {
        if (m_data == null)
        { 
            return;
        }
        
        if (!TravelMgr.i.IsTheCoutryOpen((int)m_data.nMapId))
        {
            NoticeUI.INote(LocalLang.OPEN_SOON);
            return;
        }

        string notice = string.Empty;

        if (UserMgr.i.MyUserData.Power < UserMgr.i.MyUserData.MaxPower)
        {
            notice = LocalLang.TRAVEL_NEED_ENERGY;
        }

        if (!CommonUtils.IsEmpty(notice))
        {
            notice = CommonUtils.BuildString(notice, ",");
        }
        
        int nTicketNumber = BagMgr.i.GetItemNumByItemId(m_data.strTicketId);
        if (m_data.nNeedTicketNum > nTicketNumber)
        {
            TipMgr.i.ConfirmWithNoTitle(
                CommonUtils.BuildString(notice, LocalLang.NO_ENOUGH_TICKET, ",", string.Format(LocalLang.IF_GO_USE_BONE, m_data.nNeedBoneNum)),
                ConfirmEnter);
        }
        else
        {            
            TipMgr.i.ConfirmWithNoTitle(
                CommonUtils.BuildString(notice, string.Format(LocalLang.IF_GO_USE_TICKET, m_data.nNeedTicketNum)),
                 delegate(object param)
                 {
                     BagItem bagItemData = BagMgr.i.GetDataByItemId(m_data.strTicketId);
                     TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
                     dto.nMapId = TravelMgr.i.m_nCurrentMapId;
                     dto.nEnterType = (int)E_ENTER_TRAVEL_TYPE.E_TICKET;
                     dto.strBagItem = bagItemData.std.sId;
                     dto.idx = bagItemData.idx;
                     dto.uiCallback = RePlayCallBack;
                     GameBridge.logicMgr.GetLogic<TravelLogic>().SendEnterScene(dto);
                     TravelWaitUI.OpenUI();
                 });
        }
    }

    /// <summary>
    /// Sends the exit request for the map and the main pet; SendExitMsgCbk decides what follows.
    /// </summary>
    private void SendExitSceneMsg()
    {
        TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
        dto.nMapId = TravelMgr.i.m_nCurrentMapId;
        dto.uiCallback = SendExitMsgCbk;
        dto.nPetId = UserMgr.i.MyUserData.m_MainPetData.m_PetId;
        GameBridge.logicMgr.GetLogic<TravelLogic>().SendExitMsg(dto);
    }

    /// <summary>
    /// On success it records the plate and the travel progress. A finished run then fetches the
    /// completion score, a manual exit goes straight to the street, and no-energy or no-reason
    /// exits fetch the score for their dialog. A failed request does nothing.
    /// </summary>
    private void SendExitMsgCbk(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
            // 完成！
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_TRAVEL, 1);
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_ARRIVE_DFF_SCENE_SPOT, 1);
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAVEL, 1, true); 
            if (bIsFinish)
            {
                m_eGetStoreType = E_TRAVEL_GET_SCORE_TYPE.E_COMPLETE;
                GetScore();
            }
            else
            {
                if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_MANUAL)
                {
                    StateManager.GetInstance().SetState(StateManager.SceneState.Street);
                    TravelUI.OpenUI();
                }
                if (m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_NO_ENERGY
                    || m_eGetStoreType == E_TRAVEL_GET_SCORE_TYPE.E_NONE)
                {
                    GetScore();
                }
            }
        }        
    }

    /// <summary>
    /// Picks each space's icon path by event type. Most use the shared TravelIcon folder, the shop
    /// uses the map's own sprite folder, and coin, item and random-goods use item icons. Null data,
    /// missing map data or an unlisted type give an empty string.
    /// </summary>
    private string GetEventIcon(TravelEventItemData data)
    {
        if(null == data || null == m_data)
        {
            return string.Empty;
        }
        
        string texturePath = "Texture/TravelSceneTt/TravelIcon/";
        string nTexturePath = string.Empty;
        int subType = data.sub_type;
        switch ((E_MAP_EVENT_TYPE)data.type)
        {
            case E_MAP_EVENT_TYPE.E_COLOR_SIGN:
                {
                    nTexturePath = texturePath + GetColorTtName(subType);
                }
                break;
            case E_MAP_EVENT_TYPE.E_ENERGY:
                {
                    nTexturePath = texturePath + "energy";
                }
                break;
            case E_MAP_EVENT_TYPE.E_EXP:
                {
                    nTexturePath = texturePath + "exp";
                }
                break;            
            case E_MAP_EVENT_TYPE.E_GOLD:
                {
                    nTexturePath = texturePath + "gold";
                }
                break;
            case E_MAP_EVENT_TYPE.E_COIN:
                {
                    nTexturePath = GameTool.GetIcon("60c00101");
                }
                break;
            case E_MAP_EVENT_TYPE.E_ITEM:
                {
                    StdItem item = ItemMgr.i.GetStdItem(data.item_id);
                    if (item != null)
                    {
                        nTexturePath = GameTool.GetIcon(item.iconId);
                    }
                }
                break;
            case E_MAP_EVENT_TYPE.E_MARK_YELLOW:
                {
                    nTexturePath = texturePath + "yellow_mark";
                }
                break;
            case E_MAP_EVENT_TYPE.E_MARK_PURPLE:
                {
                    nTexturePath = texturePath + "purple_mark";
                }
                break;
            case E_MAP_EVENT_TYPE.E_SHOP:
                {
                    nTexturePath = "Texture/TravelSceneTt/" + m_data.strSpriteName + "/travel_shop";
                }
                break;
            case E_MAP_EVENT_TYPE.E_PHOTO:
                {
                    nTexturePath = texturePath + "photo";
                }
                break;
            case E_MAP_EVENT_TYPE.E_RANDOM_GOODS:
                {
                    nTexturePath = GameTool.GetIcon(data.item_id);                    
                }
                break;
            case E_MAP_EVENT_TYPE.E_NEXT:
            case E_MAP_EVENT_TYPE.E_BACK:
                {
                    nTexturePath = texturePath + "shifting";
                }
                break;
            case E_MAP_EVENT_TYPE.E_CONSTELLATION:
                {
                    nTexturePath = texturePath + "mini_game";
                }
                break;
            case E_MAP_EVENT_TYPE.E_DESK_GIFT:
                {
                    nTexturePath = texturePath + "bomb";
                }
                break;
        }
        return nTexturePath;
    }
    
    private string GetColorTtName(int type)
    {
        // The enum member's name is the texture name, so renaming a member of
        // E_MAP_CHECK_COLOR_TYPE changes which icon is loaded.
        return ((E_MAP_CHECK_COLOR_TYPE)type).ToString();
    }

    private string GetLightColorTtName(int type)
    {
        // The lit variant uses the same name with "_01" appended.
        return CommonUtils.BuildString(((E_MAP_CHECK_COLOR_TYPE)type).ToString(), "_01");
    }

    private string GetLightColorTtPath(int type)
    {
        string texturePath = "Texture/TravelSceneTt/TravelIcon/";
        return CommonUtils.BuildString(texturePath, GetLightColorTtName(type));
    }

    /// <summary>
    /// Map-specific wording for an energy loss; other maps fall back to the generic loss text.
    /// </summary>
    private string GetDecreasePowerDes(int nMapId)
    {
        switch (nMapId)
        {
            case (int)TravelMap.DUA_FAN:
                return LocalLang.FALAO_ZUZHOU;
            case (int)TravelMap.CHU_YI:
                return LocalLang.CHASED_BY_YEAR_MONSTER;
            case (int)TravelMap.TIAN_ZHOU:
                return LocalLang.MEET_SCARED_BOX;
            case (int)TravelMap.BIN_CHENG:
                return LocalLang.MEET_MONSTER;            
        }
        return LocalLang.LOST;
    }

    /// <summary>
    /// Handles configured mark events by the mark's notice type. A note sends the trigger at once.
    /// Gold and bone costs ask first, deduct locally and then send; cancelling or lacking funds
    /// clears the event flag without a trigger. With no config, or with TM_GIFT, nothing is sent.
    /// </summary>
    private void CommonDoEvent(int eventId, TravelEventItemData data)
    {
        if (data != null)
        {
            AudioFactory.i.PlaySound("Audio/Sound/travel_event", false);
            TravelMarkEventItemCfg markData = TravelMgr.i.GetMarkCfgItem(data.eventId);
            if (markData == null)
            {
                return;
            }
            switch (markData.noticeType)
            {
                case (int)TravelMarkType.TM_NOTE:
                    {
                        TravelNoticeUI.Note(markData.strNotice);
                        SendTriggerMsg(data);
                    }
                    break;

                case (int)TravelMarkType.TM_PAY_GOLD:
                    {
                        TipMgr.i.Confirm(string.Empty, markData.strNotice, LocalLang.OKBTN, delegate(object param)
                        {
                            if (UserMgr.i.MyUserData.moneyData.Gold < markData.payNum)
                            {
                                TravelNoticeUI.Note(LocalLang.POOR_GOLD);
                                bIsInEvent = false;
                                return;
                            }
                            UserMgr.i.MyUserData.moneyData.Gold -= markData.payNum;
                            SendTriggerMsg(data);
                        },
                        null,
                        LocalLang.CANCEL,
                        delegate(object param)
                        {
                            bIsInEvent = false;
                            return;
                        },
                        null,
                        TipLevel.TIP);
                    }
                    break;
                case (int)TravelMarkType.TM_GIFT:
                    break;
                case (int)TravelMarkType.TM_PAY_COIN:
                    {
                        TipMgr.i.Confirm(string.Empty, markData.strNotice, LocalLang.OKBTN, delegate(object param)
                        {
                            if (UserMgr.i.MyUserData.moneyData.TotalBone < markData.payNum)
                            {
                                TravelNoticeUI.Note(LocalLang.POOR_BONE);
                                bIsInEvent = false;
                                return;
                            }
                            UserMgr.i.PayBone(markData.payNum);
                            SendTriggerMsg(data);
                        },
                        null,
                        LocalLang.CANCEL,
                        delegate(object param)
                        {
                            bIsInEvent = false;
                            return;
                        },
                        null,
                        TipLevel.TIP);
                    }
                    break;
            }
        }
    }

    private void DoBombAnim()
    {
        StartCoroutine(LoadBombRes());
    }

    /// <summary>
    /// After 0.1 seconds, loads the prefab of the park interaction prop with id 2;
    /// LoadItemsCallBack places it.
    /// </summary>
    IEnumerator LoadBombRes()
    {
        yield return new WaitForSeconds(0.1f);
        ParkInterProp data = ParkMgr.i.GetParkInterProp(2);
        UnityTools.GetRes<GameObject>(data.PrefabPath, "bomb", LoadItemsCallBack, null);
    }

    /// <summary>
    /// Places the loaded bomb at triple scale, 100 back from the pet along z, and gives it a later
    /// render queue. WaitToDestroy removes it after m_fRunSpeed seconds and then calls
    /// DoBombCallBack.
    /// </summary>
    private void LoadItemsCallBack(string path, string name, object obj, object param)
    {
        AudioFactory.i.PlaySound("Audio/Sound/park_boon", false);
        GameObject go = obj as GameObject;
        go.transform.parent = rootTrans;
        go.transform.localScale =  Vector3.one * 3; 
        go.transform.eulerAngles = Vector3.zero;
        Vector3 pos = petTrans.localPosition;
        pos.z = pos.z - 100f;
        go.transform.localPosition = pos;
        go.AddComponent<WaitToDestroy>();
        go.GetComponent<WaitToDestroy>().waitSecond = m_fRunSpeed;
        go.GetComponent<WaitToDestroy>().param = null;        
        go.GetComponent<WaitToDestroy>().callback = DoBombCallBack;
        SetMaterialsQue(go.transform, 1);
    }

    /// <summary>
    /// Marks the pet's data as bombed until two hours from now, hides all its dress and switches it
    /// to the bombed look.
    /// </summary>
    private void DoBombCallBack(object param)
    {
        petTrans.GetComponent<BasePetScript>().mPetData.boonExpire = DateTime.Now.AddHours(2);
        PetDressMgr.i.HidePetAllDress(petTrans.gameObject);
        petTrans.GetComponent<BasePetScript>().SetToBomed();
    }

    /// <summary>
    /// Sets the render queue of each shared material on trns and its children to 3500 + addVal,
    /// e.g. 3501 for the default. Children always get the default, and the main shared material
    /// gets 3501 whatever addVal is. Shared materials are assets, so every other renderer using
    /// them changes too.
    /// </summary>
    private void SetMaterialsQue(Transform trns, int addVal = 1)
    {
        if (null == trns)
        {
            return;
        }
        if (trns.renderer != null && trns.renderer.sharedMaterials != null)
        {
            for (int i = 0; i < trns.renderer.sharedMaterials.Length; i++)
            {
                Material m = trns.renderer.sharedMaterials[i];
                if (m != null)
                {
                    m.renderQueue = 3500 + addVal;
                }
            }
        }
        if (trns.renderer != null && trns.renderer.sharedMaterial != null)
        {
            trns.renderer.sharedMaterial.renderQueue = 3500 + 1;
        }

        for (int i = 0; i < trns.childCount; i++)
        {
            Transform child = trns.GetChild(i);
            SetMaterialsQue(child);
        }
    }
    #endregion
    #endregion
}
