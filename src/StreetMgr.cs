/*
 * Runs the street scene as a lazily created singleton. It keeps houses grouped into records of 20
 * plates in mDictStreet, fills them from a local cache or from server replies, and saves them back
 * to file on leaving. The constructor hooks the street state's enter and leave events to
 * EnterStreet and Exit, and Exit drops the singleton so the next access builds a fresh one. Server
 * data from ParseStreetDto and cached file data both pass through ParseStreetHt. Alongside this it
 * spawns other users' pets from a queue and moves them relative to the player's pet. It also
 * scatters question-mark and treasure-case plates at random around the start plate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Manager;


public class StreetMgr
{
    /// <summary>
    /// Number of AddLoadProcess calls needed before the street starts; the call that brings
    /// mEnterProcess up to this value resets it and starts the scene.
    /// </summary>
    private const int LOAD_PROCESS_CNT = 2;

    // 存储街道上的所有的npc宠
    private List<UserData> streetUserList = new List<UserData>();
    // 存储生成在街道上的宠物
    private List<StreetPet> streetPetsList = new List<StreetPet>();
    /// <summary>
    /// Spawn distance along x: pets with negative speed start near +700 and others near -700, each
    /// shifted by a random amount between -100 and 100.
    /// </summary>
    private int initX = 700;
    /// <summary>
    /// UpdateStreetPetsPos unbinds and destroys pets once x reaches +900 or -900; this lies outside
    /// the spawn band, which reaches about 800 at most, so a new pet is not removed on its first
    /// update.
    /// </summary>
    private int destroyX = 900;

    public StreetPet nowClickStreetPet;
    /// <summary>
    /// Counts AddLoadProcess calls since the last reset; ResetLoadProcess sets it back to 0.
    /// </summary>
    private int mEnterProcess;

    /// <summary>
    /// -1 marks the start plate as unset, and m_StartPlate then returns the player's own plate.
    /// </summary>
    private int _nStartPlate = -1;

    /* 当前街道最大门牌 */
    public int m_nMaxPlate;
    /* 当前街道最小门牌 */
    public int m_nMinPlate;
    public int lastReqVal;

    /* 当前所在的门牌 */
    public int m_nCurrPlate;
    public HomeInfoData mCurrHomeInfo;
    /* 存储所有房屋信息的词典，外层key为记录号，内层key为门牌号 */
    public Dictionary<int, Dictionary<int, HomeInfoData>> mDictStreet;
    public Dictionary<int, UserData> m_streetUdtDict; /* 访问家园的时候暂时的UserData，为了头像功能 */
    /* 存储每条记录的最后接收时间的词典 */
    private Dictionary<int, string> mDictRecord;
    /// <summary>
    /// Local time each record was last requested; RecordAlreadySend uses it to suppress a repeat
    /// request for the same record within 10 seconds.
    /// </summary>
    private Dictionary<int, DateTime> m_RQList;
    /// <summary>
    /// Server time of the last parsed server reply; SaveStreetToFile writes it as the top-level
    /// last_rq_time.
    /// </summary>
    private string m_strStreetLastRecieveTime = string.Empty;
    /// <summary>
    /// Set by ParseStreetHt whenever data was parsed or dropped as expired; SaveStreetToFile writes
    /// only while this is set or when forced, and clears it.
    /// </summary>
    private bool m_bStreetChanged;
    /// <summary>
    /// Search replies received so far; FindCallBack compares it with the count sent with each
    /// search request.
    /// </summary>
    private int m_nFindRQCnt;
    /// <summary>
    /// Running totals used only for logging: sum counts every parsed entry, including ones that
    /// overwrite a plate already stored.
    /// </summary>
    private int sum;
    /// <summary>
    /// Number of records in mDictStreet after the last parsed entry, used only for logging.
    /// </summary>
    private int sumR;

    /* 防止陷阱 */
    private List<int> questionMarkPlateList = new List<int>();
    /// <summary>
    /// Local time of the first recorded visit to each marked plate; a mark stops being valid 5
    /// minutes after that.
    /// </summary>
    private Dictionary<int, DateTime> questionMarkValidDic = new Dictionary<int, DateTime>();

    /* 开宝箱功能 */
    private Dictionary<int, bool> treasureCaseAppearDict = new Dictionary<int, bool>();

    #region 初始化
    /// <summary>
    /// Both callbacks are built once here and reused for every record and search request.
    /// </summary>
    private StreetMgr()
    {
        _findCallback = new ParamDtoDelegate(FindCallBack);
        _streetCallback = new ParamDtoDelegate(StreetCallBack);

        mDictStreet = new Dictionary<int, Dictionary<int, HomeInfoData>>();
        m_streetUdtDict = new Dictionary<int, UserData>();
        mDictRecord = new Dictionary<int, string>();
        m_RQList = new Dictionary<int, DateTime>();

        // Assigning the events replaces any earlier handlers, so enter and leave reach the newest
        // instance; after Exit sets _i to null, the next access to i creates an instance that
        // rebinds them.
        m_streetBase = StateManager.GetInstance().GetStateBase(StateManager.SceneState.Street);
        m_streetBase.OnEnterEvent = new StateBase.OnSwitchState(EnterStreet);
        m_streetBase.OnLeaveEvent = new StateBase.OnSwitchState(Exit);
    }

    /// <summary>
    /// Queue of users whose pets may walk the street; GenSteetPets takes users from the front.
    /// </summary>
    public void AddStreetUserLast(UserData userData)
    {
        this.streetUserList.Add(userData);
    }
    //! 往街道上添加NPC
    public void AddStreetUserFirst(UserData userData)
    {
        this.streetUserList.Insert(0, userData);
    }
    public List<UserData> GetStreetUserList()
    {
        return this.streetUserList;
    }
    /// <summary>
    /// Picks a random queued user without removing it; on an empty queue it asks StreetLogic for
    /// online users and returns null, so the caller gets nothing on this call.
    /// </summary>
    public UserData GetDataForRace()
    {
        if (streetUserList.Count <= 0)
        {
            GameBridge.logicMgr.GetLogic<StreetLogic>().GetOnline();
            DebugTool.Log("请求下一批数据!");
            return null;
        }
        int randomIdx = CommonUtils.GetRandomInt(0, streetUserList.Count);
        return streetUserList[randomIdx];

    }
    /// <summary>
    /// Removes and returns the front user; on an empty queue it requests more online users and
    /// returns null.
    /// </summary>
    public UserData PopSteetUser()
    {
        if (streetUserList.Count <= 0)
        {
            GameBridge.logicMgr.GetLogic<StreetLogic>().GetOnline();
            return null;
        }
        UserData ud = streetUserList[0];
        streetUserList.RemoveAt(0);
        return ud;
    }
    /// <summary>
    /// Takes one queued user and spawns that user's main pet walking across the street. The user is
    /// dropped with no pet when the queue is empty, when it is the player, or when that user's pet
    /// is already walking. The new pet gets a random depth, speed and side, and its outfit pieces
    /// that have not yet expired.
    /// </summary>
    public void GenSteetPets()
    {
        UserData user = this.PopSteetUser();
        if (user == null)
        {
            return;
        }
        if (user.strUserId == UserMgr.i.strMyUserId)
        {
            return;
        }

        // A user is shown at most once; a duplicate popped from the queue is discarded rather than
        // re-queued.
        for (int i = 0; i < streetPetsList.Count; i++)
        {
            StreetPet streetPet = streetPetsList[i];
            if (streetPet.m_user.userId == user.userId)
            {
                return;
            }
        }

        int nPetId = user.m_nMainPetID;
        int nPetType = user.m_nMainPetType;
        PetData petData = user.m_MainPetData;
        GameObject petGo = null;
        // Without full pet data the pet is built from its type alone.
        if (petData == null)
        {
            petGo = PetFactory.GeneratePetByType(nPetType, StreetScene.i.m_ZoneUnit.tfMove, true);
        }
        else
        {
            petGo = PetFactory.GeneratePetByData(petData, StreetScene.i.m_ZoneUnit.tfMove, 1f, true);
        }
        petGo.name = "street_" + user.strUserId + "_" + nPetId;
        // Random depth so pets spread across the street instead of walking in one line.
        float fZ = CommonUtils.GetRandom(10f, 7f);

        petGo.transform.localPosition = new Vector3(0, 0, fZ);
        petGo.transform.localEulerAngles = new Vector3(0, -90, 0);
        StreetPet ctrl = petGo.GetComponent<StreetPet>();
        if (ctrl == null)
        {
            ctrl = petGo.AddComponent<StreetPet>();
        }
        ctrl.SetData(user, petData);
        ctrl.m_tfPet = petGo.transform;

        PetAICtrl.i.Bind(user.strUserId, petGo);
        NNPetAI nPetAI = petGo.GetComponent<NNPetAI>();
        nPetAI.SetAI("street", false);

        // Gives a speed between about -0.5 and 0.5: a random pixel position across the screen,
        // minus half the width, divided by the width. For example, on a 1000-wide screen a draw of
        // 800 gives (800 - 500) / 1000 = 0.3.
        float startSpeed = 1f * (CommonUtils.GetRandomInt(0, (int)Constants.screenWidth) - Constants.screenWidth / 2.0f) / Constants.screenWidth;
        int noMoveCount = 0;
        for (int i = 0; i < streetPetsList.Count; i++)
        {
            StreetPet otherPet = streetPetsList[i];
            if (otherPet.m_Speed == 0)
            {
                noMoveCount++;
            }
        }

        // While fewer than two pets stand still, a near-zero speed (below 0.05 in magnitude)
        // becomes 0, making a new idle pet. Otherwise any non-zero magnitude below 0.1 is raised
        // to 0.1 with its sign kept, e.g. -0.03 becomes -0.1 once two pets already stand still.
        if (noMoveCount < 2 && Mathf.Abs(startSpeed) < 0.05f)
        {
            startSpeed = 0;
        }
        else if (startSpeed < 0.1f && startSpeed > 0)
        {
            startSpeed = 0.1f;
        }
        else if (startSpeed > -0.1f && startSpeed < 0)
        {
            startSpeed = -0.1f;
        }

        ctrl.Run1(startSpeed);
        // A pet moving toward negative speed starts on the +initX side and one moving the other
        // way starts on the -initX side, so each enters from the edge it walks away from.
        if (startSpeed < 0)
        {
            petGo.transform.localPosition = new Vector3(initX + CommonUtils.GetRandomInt(-100, 100), 0, fZ);
        }
        else
        {
            petGo.transform.localPosition = new Vector3(-initX + CommonUtils.GetRandomInt(-100, 100), 0, fZ);
        }

        DoRun(nPetAI, startSpeed);

        // The pet is listed before its clothes are applied, so UpdateStreetPetsPos moves it from
        // the next update on.
        streetPetsList.Add(ctrl);

        // The clothes string holds pairs joined by '_': an id followed by its expiry time. Empty
        // ids are skipped, and so are pieces whose expiry is already in the past.
        string clo = user.mainPetsClotheIds;
        if (!CommonUtils.IsEmpty(clo))
        {
            string[] vals = clo.Split('_');
            for (int j = 0; j < vals.Length; j += 2)
            {
                string id = vals[j];
                if (CommonUtils.IsEmpty(id))
                {
                    continue;
                }
                string validTime = vals[j + 1];
                TimeSpan tp = DateTime.Now.Subtract(CommonUtils.DateParse(validTime));
                if (tp.TotalSeconds > 0)
                {
                    continue;
                }

                PetDressMgr.i.HandleDressEvent(petGo, nPetType, id);
            }
        }
        // Meshes are combined once, after every still-valid piece has been applied.
        PetDressMgr.i.CombineMeshes(petGo);

        LayerTool.SetLayer(petGo.transform, "Street");

        StreetPetInfoUI.OpenUI(ctrl, petGo.transform);
    }
    /// <summary>
    /// Chooses the animation from the speed magnitude. At 0 the pet idles. Below 0.2 it walks at
    /// rate 1.2 + speed (0.1 gives 1.3). Otherwise it runs at rate 1 + 2 × speed (0.4 gives 1.8).
    /// </summary>
    public void DoRun(NNPetAI nPetAI, float speed)
    {
        speed = Mathf.Abs(speed);
        if (speed == 0)
        {
            NAIUtils.SetState(nPetAI, "humer", "street_zl_ai", null, null);
        }
        else if (speed < 0.2f)
        {
            NAIUtils.SetState(nPetAI, "humer", "walk", null, null);
            NAIUtils.PlayAnim(nPetAI, "yd_walk", (1.2f + speed), null, null, true);
        }
        else
        {
            NAIUtils.SetState(nPetAI, "humer", "run", null, null);
            NAIUtils.PlayAnim(nPetAI, "yd_run", (1f + speed * 2), null, null, true);
        }
    }
    /// <summary>
    /// Releases only the AI bindings of the listed pets; the list and the pet objects are left as
    /// they are.
    /// </summary>
    private void LeaveStreet()
    {
        for (int i = 0; i < streetPetsList.Count; i++)
        {
            StreetPet ctrl = streetPetsList[i];
            PetAICtrl.i.ReleaseBind(ctrl.m_user.strUserId);
        }
    }

    /// <summary>
    /// The street starts only when the second of two loading steps reports in. It then resets the
    /// counter, places the scene at the start plate and starts the recurring pet spawner.
    /// </summary>
    public void AddLoadProcess()
    {
        mEnterProcess++;
        DebugTool.Log("加载街道进度 ", mEnterProcess);
        if (mEnterProcess == LOAD_PROCESS_CNT)
        {
            DebugTool.Log("加载街道完成");
            ResetLoadProcess();
            StreetSetStart(m_StartPlate);
            FrdMgr.i.FrdCallBack();
            GameBridge.yxClient.StartCoroutine(GenPetsOnStreet());
        }
    }
    /// <summary>
    /// Every 5 seconds, while the player is still on the street, adds one pet if fewer than 10 are
    /// listed and then schedules itself again. Leaving the street ends the chain at the next tick.
    /// </summary>
    public IEnumerator GenPetsOnStreet()
    {
        yield return new WaitForSeconds(5);
        if (GlobalParameters.CurLocation == Location.Street)
        {
            if (streetPetsList.Count < 10)
            {
                this.GenSteetPets();
            }
            GameBridge.yxClient.StartCoroutine(GenPetsOnStreet());
        }
    }

    /// <summary>
    /// Moves each street pet relative to the player's pet, so the street appears to scroll when the
    /// player walks. It iterates backwards because pets that pass destroyX are removed from the
    /// list inside the loop.
    /// </summary>
    public void UpdateStreetPetsPos()
    {
        for (int i = streetPetsList.Count - 1; i >= 0; i--)
        {
            StreetPet ctrl = streetPetsList[i];
            if (ctrl == null)
            {
                continue;
            }

            float fMineSpeed = 0;
            // The player's speed counts only while the street lets it move in its current heading;
            // at an edge, other pets move by their own speed alone.
            bool isCanRun = (StreetFG.i.IsHeadingRight && StreetFG.i.CanHeadRight || !StreetFG.i.IsHeadingRight && StreetFG.i.CanHeadLeft);
            if (isCanRun)
            {
                fMineSpeed = StreetScene.i.m_curPet.m_Speed;
            }
            // Sets the sign of the relative speed. It is forced positive when this pet is faster
            // than the player or when they move in opposite directions. It is forced negative when
            // the player is at least as fast and heading the same way. For example, this pet at
            // 0.2 and the player at 0.4 give -0.2.
            float moveSpeed = ctrl.m_Speed - fMineSpeed;
            if (Mathf.Abs(ctrl.m_Speed) > Mathf.Abs(StreetScene.i.m_curPet.m_Speed))
            {
                moveSpeed = Mathf.Abs(moveSpeed);
            }
            else if ((ctrl.m_Speed > 0 && StreetScene.i.m_curPet.m_Speed > 0) || (ctrl.m_Speed <= 0 && StreetScene.i.m_curPet.m_Speed < 0))
            {
                moveSpeed = -Mathf.Abs(moveSpeed);
            }
            else
            {
                moveSpeed = Mathf.Abs(moveSpeed);
            }
            if (ctrl.transform == null)
            {
                continue;
            }

            if (!ctrl.IsStop)
            {
                // Movement is scaled by 10 while the player's pet moves and by 8 while it stands
                // still.
                ctrl.transform.Translate(
                    Vector3.forward *
                        moveSpeed *
                        (Mathf.Abs(StreetScene.i.m_curPet.m_Speed) > 0 ? 10 : 8));
            }

            // Past either bound the pet's AI binding is released, the pet is removed from the list
            // and its object is destroyed.
            if (ctrl.transform.localPosition.x >= destroyX ||
                ctrl.transform.localPosition.x <= -destroyX)
            {
                PetAICtrl.i.ReleaseBind(ctrl.m_user.strUserId);
                streetPetsList.RemoveAt(i);
                GameTool.Destroy(ctrl.gameObject);
            }
        }
    }
    #endregion

    #region 进出和读服务器数据
    private void ResetLoadProcess()
    {
        mEnterProcess = 0;
    }

    /// <summary>
    /// Reading falls back to the player's own plate while _nStartPlate is still -1; setting any
    /// value, including -1, overrides that.
    /// </summary>
    public int m_StartPlate
    {
        get
        {
            if (_nStartPlate == -1)
            {
                return UserMgr.i.MyUserData.nPlate;
            }
            return _nStartPlate;
        }
        set
        {
            _nStartPlate = value;
        }
    }

    /// <returns>如果对应的数据不存在，请求服务器，需要等待数据回来才能正常的走下去，返回null</returns>
    public HomeInfoData GetHomeInfoData(int nPlate, bool fresh = true)
    {
        // Finds the plate's record and returns its stored house, or null when the record or plate
        // is missing. With fresh set to false it may also send requests: for the missing record,
        // or for both neighbours when the plate sits exactly mid-record.
        int nRecord = GetRecordNo(nPlate);
        if (mDictStreet.ContainsKey(nRecord))
        {
            // Mid-record plate, e.g. 10030 in record 10020, prefetches records 10000 and 10040 so
            // that walking either way finds data ready.
            if (nPlate == nRecord + 10)
            {
                int preRecord = nRecord - 20;
                int nextRecord = nRecord + 20;
                DebugTool.Log("走到当前记录的中间，检测上一条记录 ", preRecord, " 下一条 ", nextRecord);
                if (!fresh)
                {
                    SendRecordRQ(preRecord);
                    SendRecordRQ(nextRecord);
                }
            }
            if (mDictStreet[nRecord].ContainsKey(nPlate))
            {
                return mDictStreet[nRecord][nPlate];
            }
            else
            {
                return null;
            }

        }
        else
        {
            DebugTool.LogError("没有门牌", nPlate, "所在的记录", nRecord);
            // With fresh false a missing record is requested, and the wait overlay is shown only
            // if a request actually went out; StreetCallBack hides it when data arrives.
            if (!fresh)
            {
                bool isSend = SendRecordRQ(nRecord);
                if (isSend)
                {
                    UIParent.GetUI<WaitUI>().SetShow(true);
                }
            }
            
            return null;
        }
    }
    /// <summary>
    /// Rounds a plate down to a multiple of 20 by integer division, e.g. 10037 / 20 = 501, times 20
    /// gives 10020. Each record therefore covers 20 plates.
    /// </summary>
    public static int GetRecordNo(int nPlate)
    {
        return (nPlate / 20) * 20;
    }

    public bool HasRecord(int record)
    {
        return mDictStreet.ContainsKey(record);
    }
    #endregion

#region drag scene
    /// <summary>
    /// Creates the manager on first access and again after Exit has set _i to null.
    /// </summary>
    public static StreetMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new StreetMgr();
            }
            return _i;
        }
    }
    /// <summary>
    /// Clears the loaded records, their receive times, request times and treasure cases; the user
    /// queue and walking pets are not touched here.
    /// </summary>
    private void GC()
    {
        mDictStreet.Clear();
        mDictRecord.Clear();
        m_RQList.Clear();
        treasureCaseAppearDict.Clear();
    }
    private static StreetMgr _i;
    private StateBase m_streetBase;
    public ParamDtoDelegate _findCallback;
    public ParamDtoDelegate _streetCallback;

    //隐藏掉背包和菜单
    void HideOtherUI()
    {
        // The hide calls are posted to the main thread instead of running inline.
        GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto a)
        
        {
            if (BagUI.i != null)
            {
                BagUI.Unact();
            }
            if (MenuUI.i != null)
            {
                MenuUI.i.Hide();
            }
        }, null);
    }

    /// <summary>
    /// Starts the player's pet moving. A magnitude of 0.2 or more runs at rate 1 + 2|v| (0.5 gives
    /// 2.0). A smaller non-zero magnitude walks at rate 1 + (|v| + 0.2) × 3 (0.1 gives 1.9). Speed
    /// 0 leaves the animation as it is, but Run1 still receives it.
    /// </summary>
    public void CallOnStartMove(float moveSpeed)
    {
        if (moveSpeed >= 0.2f || moveSpeed <= -0.2f)
        {
            float speed = 1 + 2 * Mathf.Abs(moveSpeed);
            NAIUtils.SetState(StreetScene.i.m_curAI, "humer", "run", null, null);
            NAIUtils.PlayAnim(StreetScene.i.m_curAI, "yd_run", speed, null, null, true);
        }
        else if (moveSpeed < 0.2f && moveSpeed > -0.2f && moveSpeed != 0)
        {
            float speed = 1 + (Mathf.Abs(moveSpeed) + 0.2f) * 3;
            NAIUtils.SetState(StreetScene.i.m_curAI, "humer", "walk", null, null);
            NAIUtils.PlayAnim(StreetScene.i.m_curAI, "yd_walk", speed, null, null, true);
        }

        StreetScene.i.m_curPet.Run1(moveSpeed);

        // Moving closes the find and menu panels.
        StreetUI.i.mStreetMainUI.DoOpenFind(false);
        StreetUI.i.mStreetMainUI.DoOpenMenu(false);
    }

    /// <summary>
    /// Changes animation only when the speed crosses 0.2 in magnitude relative to the one playing.
    /// A walk becomes a run at rate 0.8 + 2|v|, and a run becomes a walk at the same walking rate
    /// as in CallOnStartMove.
    /// </summary>
    public void CallOnMoving(float moveSpeed)
    {
        string curPlayName = StreetScene.i.m_curAI.curPetAIParam.curPlayAction.name;
        if (curPlayName == "yd_walk")
        {
            if (moveSpeed >= 0.2f || moveSpeed <= -0.2f)
            {
                float speed = 0.8f + 2 * Mathf.Abs(moveSpeed);
                NAIUtils.SetState(StreetScene.i.m_curAI, "humer", "run", null, null);
                NAIUtils.PlayAnim(StreetScene.i.m_curAI, "yd_run", speed, null, null, true);
            }
        }
        else if (curPlayName == "yd_run")
        {
            if (moveSpeed < 0.2f && moveSpeed > -0.2f)
            {
                float speed = 1 + (Mathf.Abs(moveSpeed) + 0.2f) * 3;
                NAIUtils.SetState(StreetScene.i.m_curAI, "humer", "walk", null, null);
                NAIUtils.PlayAnim(StreetScene.i.m_curAI, "yd_walk", speed, null, null, true);
            }
        }
        StreetScene.i.m_curPet.Run1(moveSpeed);
    }
    public void SetEffectParent(Transform tf)
    {
        StreetScene.i.SetEffectParent(tf);
    }
    /// <summary>
    /// Entered through the street state's enter event. It resets marks, plate range and current
    /// house, shows the street UI with the wait overlay, and then loads street and friend data.
    /// </summary>
    public void EnterStreet()
    {
        DebugTool.Log("[StreetMgr.EnterStreet]进入街道");
        ClearMarkPlateList();
        // Question-mark plates are placed only while the player's question-mark count is below 5.
        if (UserMgr.i.MyUserData.QuestionMarkCnt < 5)
        {
            InitMarkPlateList(m_StartPlate);
        }
        PetAICtrl.i.InitAI(AILocation.Street, true);
        // Both bounds start at 10000; ParseStreetLocal, called from LoadStreetData, replaces them
        // with cached values.
        m_nMaxPlate = 10000;
        m_nMinPlate = 10000;
        mCurrHomeInfo = null;
        HideOtherUI();
        StreetUI.OpenUI();
        UIParent.GetUI<WaitUI>().SetShow(true);
        LoadStreetData();
        FrdMgr.i.LoadFrdData(false);
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_GO_STREET, 1, true);
        UIParent.GetUI<MainUI>().userUI.FreshUserUI(UserMgr.i.MyUserData);
        UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
    }
    public void EnterHome(string strUserId)
    {
        EnterHome(m_nCurrPlate, strUserId);
    }
    /// <summary>
    /// Remembers the plate being left and clears the current house before the visit is handed to
    /// UserMgr.
    /// </summary>
    void EnterHome(int nPlate, string strUserId)
    {
        DebugTool.Log("[StreetMgr.EnterHome]去用户" + strUserId + "家" + nPlate);
        m_nCurrPlate = nPlate;
        mCurrHomeInfo = null;
        UserMgr.i.VisitByUserId(CommonUtils.ParseInt(strUserId));
    }
    /// <summary>
    /// Entered through the street state's leave event. Order matters: the street data is handed to
    /// RaceLogic and saved to file before GC clears it, and _i is nulled last.
    /// </summary>
    public void Exit()
    {
        DebugTool.Log("[StreetMgr.Exit]离开街道");
        GameBridge.logicMgr.GetLogic<RaceLogic>().InitHomeDataList(mDictStreet);

        LeaveStreet();
        StreetScene.GC();
        if (null != StreetUI.i)
        {
            StreetUI.i.GC();
        }
        SaveStreetToFile();
        FrdMgr.i.SaveFrdToFile();
        GC();
        _i = null;
    }
    /// <summary>
    /// Ignores replies that arrive after the player has left the street. The scene and UI are
    /// refreshed only for a first request or for the record holding the current plate. Either way
    /// the wait overlay is hidden.
    /// </summary>
    public void StreetCallBack(BaseDto dto)
    {
        if (GlobalParameters.CurLocation != Location.Street)
        {
            return;
        }
        DebugTool.Log("[StreetMgr.StreetCallBack] 收到数据");
        StreetDto o = dto.ParseDto<StreetDto>();
        DebugTool.Log("[StreetMgr.StreetCallBack] 收到数据 11111111111111111111111111111111111  " + o.isFirst + ", " + o.m_nRecord + ", " + GetRecordNo(m_nCurrPlate));
        if (o.isFirst == true || o.m_nRecord == GetRecordNo(m_nCurrPlate))
        {
            if (null != StreetScene.i)
            {
                StreetScene.i.UpdateZone();
            }
            if (null != StreetUI.i)
            {
                StreetUI.i.UpdateHomeInfo();
            }
            // Neighbouring records are fetched 2 seconds after a reply that refreshed the view,
            // rather than together with it.
            GameBridge.yxClient.StartCoroutine(ReqOtherAfterFirst(o.m_nPlate));
        }
        UIParent.GetUI<WaitUI>().SetShow(false);
    }
    /// <summary>
    /// Positions the scene and refreshes house info; the wait overlay is hidden only once at least
    /// one record is loaded.
    /// </summary>
    public void StreetSetStart(int startPlate)
    {
        if (null != StreetScene.i)
        {
            StreetScene.i.SetStart(startPlate);
        }
        if (null != StreetUI.i)
        {
            StreetUI.i.UpdateHomeInfo();
        }
        if (mDictStreet.Count >= 1)
        {
            UIParent.GetUI<WaitUI>().SetShow(false);
        }
    }
    /// <summary>
    /// A search sends up to three record requests that each carry the total count. This counts
    /// replies whose count is not -1 and jumps to the searched plate only when the last one
    /// arrives.
    /// </summary>
    public void FindCallBack(BaseDto dto)
    {
        Com.Zalsafen.Common.JSON.JSONObject resJO = dto.resposeJSON;
        int nFindPlate = resJO.GetSend<int>("find_rq_plate");
        int nCnt = resJO.GetSend<int>("find_rq_cnt");
        if (IsFindRQ(nCnt))
        {
            m_nFindRQCnt++;
            DebugTool.Log("搜索请求接收数量: " + m_nFindRQCnt + "/" + nCnt);
            if (m_nFindRQCnt == nCnt)
            {
                m_nFindRQCnt = 0;
                FindDirect(nFindPlate);
                UIParent.GetUI<WaitUI>().SetShow(false);
            }
        }
    }
    /// <summary>
    /// Jumps to the searched plate once its records are in: question marks are rebuilt around it
    /// and the scene is moved there.
    /// </summary>
    public void FindDirect(int findRQPlate)
    {
        DebugTool.Log("[StreetMgr.FindDirect] 查询完毕，跳转到", findRQPlate, "的家门口");
        ClearMarkPlateList();
        if (UserMgr.i.MyUserData.QuestionMarkCnt < 5)
        {
            InitMarkPlateList(findRQPlate);
        }
        if (null != StreetScene.i)
        {
            StreetScene.i.SetStart(findRQPlate);
        }
        if (null != StreetUI.i)
        {
            StreetUI.i.mStreetMainUI.FindFinish();
        }
        // Passing false makes a still-missing record get requested; the alert is shown whenever
        // the house is not loaded yet.
        HomeInfoData homeInfo = GetHomeInfoData(findRQPlate, false);
        if (homeInfo == null)
        {
            TipMgr.i.Alert(LocalLang.Street.STREET_TIP5);
        }
        
    }
    public void FindFail()
    {
        if (null != StreetUI.i)
        {
            StreetUI.i.mStreetMainUI.FindFinish();
        }
    }
    bool PlateInvalid(int plate)
    {
        return plate < 10000;
    }
    /// <summary>
    /// A record needs no request if it is below 10000, is already loaded, or lies above the known
    /// maximum plate (only checked once the maximum is positive).
    /// </summary>
    bool RecordInvalidOrExist(int record)
    {
        return record < 10000 ||  HasRecord(record) || (m_nMaxPlate > 0 && record > m_nMaxPlate);
    }
    /// <summary>
    /// True for 10 seconds after a record was requested, so repeated walking or searching does not
    /// resend it.
    /// </summary>
    bool RecordAlreadySend(int record)
    {
        return (m_RQList.ContainsKey(record) && DateTime.Now.Subtract(m_RQList[record]).TotalSeconds < 10);
    }
    /// <summary>
    /// Sends one record request unless the record is invalid, already loaded or was requested
    /// within 10 seconds. It stamps the request time before sending and returns whether a request
    /// went out. Replies go to StreetCallBack.
    /// </summary>
    bool SendRecordRQ(int record, int plate = -1, bool isFirst = false)
    {
        if (RecordInvalidOrExist(record))
        {
            return false;
        }
        if (RecordAlreadySend(record) && !HasRecord(record))
        {
            return false;
        }
        if (mDictStreet.ContainsKey(record))
        {
            return false;
        }
        m_RQList[record] = DateTime.Now;
        DebugTool.Log("[Street.SendRecordRQ]请求记录", record);
        GameBridge.logicMgr.GetLogic<StreetLogic>().GetRecord(record, plate, _streetCallback, isFirst);
        return true;
    }
    /// <summary>
    /// Accepts only counts 1 to 3, matching the at most three records FindRQ checks. Replies go to
    /// FindCallBack.
    /// </summary>
    bool SendFindRQ(int plate, int record, int cnt)
    {
        if (cnt > 3 || cnt < 1)
        {
            return false;
        }
        m_RQList[record] = DateTime.Now;
        DebugTool.Log("[Street.SendFindRQ]请求门牌", plate, "的记录", record, " 一共", cnt, "条");
        GameBridge.logicMgr.GetLogic<StreetLogic>().GetRecord(record, cnt, plate, _findCallback);
        return true;
    }
    /// <summary>
    /// Requests only the plate's own record, flagged as first; its neighbours follow from
    /// StreetCallBack through ReqOtherAfterFirst.
    /// </summary>
    public bool FirstRQ(int plate)
    {
        int nRecord1 = GetRecordNo(plate);
        int nRecord0 = nRecord1 - 20;
        int nRecord2 = nRecord1 + 20;
        bool isSend = SendRecordRQ(nRecord1, plate, true);
        return isSend;
    }
    IEnumerator ReqOtherAfterFirst(int plate)
    {
        yield return new WaitForSeconds(2);
        int nRecord1 = GetRecordNo(plate);
        int nRecord0 = nRecord1 - 20;
        int nRecord2 = nRecord1 + 20;
        SendRecordRQ(nRecord0);
        SendRecordRQ(nRecord2);
    }
    /// <summary>
    /// Checks the plate's record and the ones 20 below and above, e.g. plate 10037 checks 10020,
    /// 10000 and 10040. Every record still needed is requested with the same total count, so
    /// FindCallBack knows how many replies to wait for. It returns false when none is needed.
    /// </summary>
    public bool FindRQ(int plate)
    {
        int nBefore = GetRecordNo(plate);
        int nBehind = nBefore - 20;
        int nAfter = nBefore + 20;
        bool isBefore = false;
        bool isBehind = false;
        bool isAfter = false;
        int nCnt = 0;
        if (!RecordInvalidOrExist(nBehind) && !RecordAlreadySend(nBehind))
        {
            nCnt++;
            isBehind = true;
        }
        if (!RecordInvalidOrExist(nBefore) && !RecordAlreadySend(nBefore))
        {
            nCnt++;
            isBefore = true;
        }
        if (!RecordInvalidOrExist(nAfter) && !RecordAlreadySend(nAfter))
        {
            nCnt++;
            isAfter = true;
        }
        if (nCnt < 1)
        {
            return false;
        }
        if (isBehind)
        {
            SendFindRQ(plate, nBehind, nCnt);
        }
        if (isBefore)
        {
            SendFindRQ(plate, nBefore, nCnt);
        }
        if (isAfter)
        {
            SendFindRQ(plate, nAfter, nCnt);
        }
        return true;
    }
    public bool PlateRQ(int plate)
    {
        int record = GetRecordNo(plate);
        return RecordRQ(record);
    }
    public bool RecordRQ(int nRecord)
    {
        return SendRecordRQ(nRecord);
    }
    /// <summary>
    /// Reads the cache first and asks the server for the start plate's record when the cache is
    /// expired, or when the player's own house or the start house is not in it. An expired cache
    /// file is cleared first.
    /// </summary>
    void LoadStreetData()
    {
        bool isExpired = ParseStreetLocal();
        // A start plate of 0 is treated as unset and replaced with the player's own plate.
        if (m_StartPlate == 0)
        {
            m_StartPlate = UserMgr.i.MyUserData.nPlate;
        }
        int myRecord = GetRecordNo(UserMgr.i.MyUserData.nPlate);
        bool myPlateDataNotFound = !mDictStreet.ContainsKey(myRecord) || !mDictStreet[myRecord].ContainsKey(UserMgr.i.MyUserData.nPlate) || mDictStreet[myRecord][UserMgr.i.MyUserData.nPlate] == null || mDictStreet[myRecord][UserMgr.i.MyUserData.nPlate].m_userdata == null || mDictStreet[myRecord][UserMgr.i.MyUserData.nPlate].m_userdata.userId == 0;
        // The start plate is looked up under the player's own record, so a start plate in a
        // different record counts as not found and triggers a request.
        bool startPlateDataNotFound = !mDictStreet.ContainsKey(myRecord) || !mDictStreet[myRecord].ContainsKey(m_StartPlate) || mDictStreet[myRecord][m_StartPlate] == null || mDictStreet[myRecord][m_StartPlate].m_userdata == null || mDictStreet[myRecord][m_StartPlate].m_userdata.userId == 0;
        bool hasNoDataLocal = isExpired || myPlateDataNotFound || startPlateDataNotFound;
        if (hasNoDataLocal)
        {
            if (isExpired)
            {
                FileMgr.i.Clear("street");
            }
            DebugTool.Log("向服务器重新请求街道数据 ");
            FirstRQ(m_StartPlate);
            UIParent.GetUI<WaitUI>().SetShow(true);
        }
    }
    /// <summary>
    /// Used for test
    /// </summary>
    public void ClearNativeFileData()
    {
        FileMgr.i.Clear("street");
    }
    /// <summary>
    /// Returns true when the cached street must be fetched again. That is when the saved time is
    /// expired, when the cached maximum plate is below the player's own plate, or when the
    /// distance-based limit has passed. Otherwise every cached record is parsed and false is
    /// returned.
    /// </summary>
    public bool ParseStreetLocal()
    {
        DebugTool.Log("解析本地保存的街道信息");
        Hashtable ht = FileMgr.i.GetVal<Hashtable>("street", "street_data");
        string lastRQTime = CommonUtils.GetVal<string>(ht, "last_rq_time");
        m_nMaxPlate = CommonUtils.GetVal<int>(ht, "max_plate");
        m_nMinPlate = CommonUtils.GetVal<int>(ht, "min_plate");
        lastReqVal = CommonUtils.GetVal<int>(ht, "last_rq_val");
        DebugTool.Log("lastRQTime: ", lastRQTime);
        DebugTool.Log("m_nMaxPlate: ", m_nMaxPlate);
        DebugTool.Log("m_nMinPlate: ", m_nMinPlate);
        if (IsStreetDataExpired(lastRQTime, -1))
        {
            return true;
        }
        if (m_nMaxPlate < UserMgr.i.MyUserData.nPlate)
        {
            return true;
        }
        // The number of records between the player's plate and the end of the street sets a
        // tighter limit. For example, max 10100 and own plate 10037 give 63 / 20 = 3 records, so
        // the cache lasts 40 minutes.
        int nDiffR = (m_nMaxPlate - UserMgr.i.MyUserData.nPlate);
        if (IsStreetDataExpired(lastRQTime, nDiffR / 20))
        {
            return true;
        }


        // Cached records are stored as a table keyed by record number, each holding its own
        // receive time and house list.
        Hashtable htList = CommonUtils.GetVal<Hashtable>(ht, "zone_list");

        if (null != htList)
        {
            foreach (string sKey in htList.Keys)
            {
                DebugTool.Log("从文件里解析记录 ", sKey);
                Hashtable ht2 = CommonUtils.GetVal<Hashtable>(htList, sKey);
                ParseStreetHt(ht2);
            }
        }
        // The scene is placed right away when it already exists; otherwise the start is applied
        // later, when loading completes.
        if (null != StreetScene.i)
        {
            StreetSetStart(m_StartPlate);
            UIParent.GetUI<WaitUI>().SetShow(false);
        }
        
        return false;
    }
    /// <summary>
    /// Data counts as fresh only if it was fetched earlier the same server day and within a time
    /// limit. The limit is 360 minutes by default, or (diff + 1) × 10 minutes for a diff of 0 to
    /// 35, e.g. diff 3 gives 40 minutes.
    /// </summary>
    bool IsStreetDataExpired(string lastRQTime, int diff = -1)
    {

        DateTime lastTime = CommonUtils.DateParse(lastRQTime);
        DateTime nowTime = BaseData.nowServerDateTime;
        DebugTool.Log("上次请求的服务器时间: " + lastTime.ToString());
        DebugTool.Log("当前的服务器时间: " + nowTime.ToString());

        if ((lastTime.Year == nowTime.Year) && (lastTime.DayOfYear == nowTime.DayOfYear))
        {
            int nMinutesLimit = 360;
            if (diff >= 0 && diff < 36)
            {
                nMinutesLimit = (diff + 1) * 10;
            }
            if (nowTime.Subtract(lastTime).TotalMinutes < nMinutesLimit)
            {
                return false;
            }
        }
        return true;

    }
    /// <summary>
    /// Repackages a server reply into the same table layout as the cache and stamps it with the
    /// current server time, so it parses as fresh. The time is also stored for the next save.
    /// </summary>
    public void ParseStreetDto(BaseDto dto)
    {
        Com.Zalsafen.Common.JSON.JSONObject resJO = dto.resposeJSON;
        DebugTool.Log("发送数据: " + resJO.SendDataJosn);
        DebugTool.Log("收到数据: " + resJO.RecdDataJosn);
        int nRQRecord = resJO.GetSend<int>("start_plate");
        int nFindRQCount = resJO.GetSend<int>("find_rq_cnt");
        int nFindRQPlate = resJO.GetSend<int>("find_rq_plate");
        DebugTool.Log("请求记录: ", nRQRecord);
        DebugTool.Log("搜索请求数量: ", nFindRQCount);
        DebugTool.Log("搜索请求门牌: ", nFindRQPlate);
        Hashtable ht = new Hashtable();
        ht["zone_list"] = resJO.GetRecd<ArrayList>("street_data");
        ht["max_plate"] = resJO.GetRecd<int>("max_plate");
        ht["min_plate"] = resJO.GetRecd<int>("min_plate");
        ht["last_rq_val"] = resJO.GetRecd<int>("last_rq_val");
        ht["last_rq_time"] = BaseData.nowServerTime;
        ParseStreetHt(ht);
        m_strStreetLastRecieveTime = BaseData.nowServerTime;
    }
    public UserData GetStreetUserData(int userId)
    {
        if (m_streetUdtDict.ContainsKey(userId))
        {
            return m_streetUdtDict[userId];
        }
        return null;
    }
    /// <summary>
    /// Ordinary record replies carry -1 as the search count; any other value marks a search reply.
    /// </summary>
    bool IsFindRQ(int cnt)
    {
        return cnt != -1;
    }

    /// <summary>
    /// Parses a table of house entries into mDictStreet, grouped by record. Every entry also
    /// records its table's receive time, and each user is indexed by id. Tables without a time are
    /// stamped now; an expired table is skipped but still marks the street as changed, so the next
    /// save drops it.
    /// </summary>
    void ParseStreetHt(Hashtable table)
    {
        if (null == table)
        {
            DebugTool.Log("Hashtable为空");
            return;
        }
        // The plate range is updated only when both bounds are present; cached per-record tables
        // lack them and leave the range as it is.
        if (table.ContainsKey("max_plate") && table.ContainsKey("min_plate"))
        {
            m_nMaxPlate = CommonUtils.GetVal<int>(table, "max_plate");
            m_nMinPlate = CommonUtils.GetVal<int>(table, "min_plate");
            DebugTool.Log("m_nMaxPlate: ", m_nMaxPlate);
            DebugTool.Log("m_nMinPlate: ", m_nMinPlate);
        }
        string lastRQTime = CommonUtils.GetVal<string>(table, "last_rq_time");

        if (lastRQTime == null)
        {
            lastRQTime = BaseData.nowServerTime;
        }
        else if (IsStreetDataExpired(lastRQTime))
        {
            DebugTool.Log("本条记录过期");
            m_bStreetChanged = true;
            return;
        }

        ArrayList list = CommonUtils.GetVal<ArrayList>(table, "zone_list");

        if (null == list)
        {
            DebugTool.Log("ArrayList为空");
            return;
        }

        DebugTool.Log("收到/读到 ", list.Count, " 条地盘信息");
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable ht = list[i] as Hashtable;


            UserData ud = new UserData();
            ud.strUserId = CommonUtils.GetVal<string>(ht, "user_id");

            // A user already known to UserMgr is reused, so houses share the same UserData as the
            // rest of the game.
            if (UserMgr.i.HasUserData(ud.userId))
            {
                ud = UserMgr.i.GetUserData(ud.userId);
            }
            else
            {
                ud = UserMgr.i.ParseUserData(ht, false);
            }

            HomeInfoData hid = new HomeInfoData(ud);

            int nRecord = GetRecordNo(hid.m_nPlate);

            if (!mDictStreet.ContainsKey(nRecord))
            {
                mDictStreet[nRecord] = new Dictionary<int, HomeInfoData>();
            }
            // A repeated plate replaces the earlier house.
            mDictStreet[nRecord][hid.m_nPlate] = hid;
            mDictRecord[nRecord] = lastRQTime;
            m_streetUdtDict[ud.userId] = ud;

            sumR = mDictStreet.Count;
            sum++;
        }

        DebugTool.Log("词典里现在共有 ", sum, " 条房屋数据 ", sumR, " 条记录");
        m_bStreetChanged = true;
    }
    /// <summary>
    /// Writes every record that has houses, together with that record's receive time, under its
    /// record number as a string key. ParseStreetLocal reads back this same layout.
    /// </summary>
    public void SaveStreetToFile(bool force = false)
    {
        if (!m_bStreetChanged && !force)
        {
            DebugTool.Log("Street没有发生变化，不用存文件");
            return;
        }
        m_bStreetChanged = false;
        Hashtable zonesHt2 = new Hashtable();
        foreach (int nRecord in mDictStreet.Keys)
        {
            ArrayList htlst = new ArrayList();

            foreach (HomeInfoData homeInfo in mDictStreet[nRecord].Values)
            {
                UserData ud = homeInfo.m_userdata;
                Hashtable ht = new Hashtable();
                ht["user_id"] = ud.userId;
                // Names are Base64-encoded and the head image URL-encoded before storing.
                ht["nick_name"] = CommonUtils.Base64Encode(ud.m_NickName);
                ht["user_level"] = ud.m_nLv;
                ht["user_gender"] = ud.m_nGender;
                ht["plate"] = ud.nPlate;
                ht["main_pets_id"] = ud.m_nMainPetID;
                ht["main_pets_type"] = ud.m_nMainPetType;
                ht["pos_x"] = ud.m_nPosX;
                ht["pos_y"] = ud.m_nPosY;
                ht["user_care"] = ud.m_nCare;
                ht["user_popu"] = ud.m_nPopu;
                ht["user_online"] = ud.mIsOnline ? 1 : 0;
                ht["head_img"] = CommonUtils.URLEncode(ud.m_strHeadImg);
                ht["head_img_ver"] = ud.m_nHeadImgVer;
                ht["vip"] = ud.VIPBoneNum;

                Hashtable jsonHt = new Hashtable();
                jsonHt["family_id"] = ud.m_nFamilyId;
                jsonHt["family_name"] = CommonUtils.Base64Encode(ud.m_strFamilyName);
                jsonHt["street"] = ud.GetStreetTable();

                ht["user_data_json"] = jsonHt;
                htlst.Add(ht);
            }
            // Records without houses are left out of the file.
            if (htlst.Count == 0)
            {
                continue;
            }
            DebugTool.Log("保存: 记录 ", nRecord, " 中有 ", htlst.Count, " 条地盘数据");
            Hashtable zonesHt = new Hashtable();
            zonesHt["last_rq_time"] = mDictRecord[nRecord];
            zonesHt["zone_list"] = htlst;
            zonesHt2[nRecord.ToString()] = zonesHt;
        }

        Hashtable streetHt = new Hashtable();
        streetHt["last_rq_time"] = m_strStreetLastRecieveTime;
        streetHt["zone_list"] = zonesHt2;
        streetHt["max_plate"] = m_nMaxPlate;
        streetHt["min_plate"] = m_nMinPlate;
        FileMgr.i.AddVal("street", "street_data", streetHt);
    }
    #endregion
    /// <summary>
    /// Places question marks in 10 bands of 30 plates on each side of the given plate, each band
    /// having about an even chance. Band i draws an offset between i × 30 + 1 and (i + 1) × 30 + 1,
    /// e.g. band 0 gives 1 to 31. This yields up to 20 marks within about 300 plates either way.
    /// </summary>
    public void InitMarkPlateList(int plate)
    {
        int MAX_Plate_Range = 30;
        int MAX_MARK_CNT = 50;
        for (int i = 0, maxIdx = 10; i < maxIdx; i++)
        {
            int randomVal = CommonUtils.GetRandomInt(0, 100);
            if (randomVal < MAX_MARK_CNT)
            {
                int randomPlate = CommonUtils.GetRandomInt(i * MAX_Plate_Range + 1, (i + 1) * MAX_Plate_Range + 1);
                questionMarkPlateList.Add(plate - randomPlate);
            }

            randomVal = CommonUtils.GetRandomInt(0, 100);
            if (randomVal < MAX_MARK_CNT)
            {
                int randomPlate = CommonUtils.GetRandomInt(i * MAX_Plate_Range + 1, (i + 1) * MAX_Plate_Range + 1);
                questionMarkPlateList.Add(randomPlate + plate);
            }
        }
    }
    public void ClearMarkPlateList()
    {
        questionMarkPlateList.Clear();
        questionMarkValidDic.Clear();
    }
    public bool IsQuestionMarkPlate(int plate)
    {
        if (questionMarkPlateList.Contains(plate))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Keeps the first visit time; later calls do not restart the 5-minute window.
    /// </summary>
    public void AddQuestionMarkPlateTime(int plate)
    {
        if (!questionMarkValidDic.ContainsKey(plate))
        {
            
            questionMarkValidDic[plate] = DateTime.Now;
        }
    }
    /// <summary>
    /// A plate never visited counts as valid; a visited one expires 5 minutes after its first
    /// recorded visit.
    /// </summary>
    public bool IsQuestionMarkPlateValid(int plate)
    {
        if (questionMarkValidDic.ContainsKey(plate))
        {
            if ((DateTime.Now - questionMarkValidDic[plate]).TotalMinutes >= 5)
            {
                return false;
            }
        }
        return true;
    }



    /// <summary>
    /// Rebuilds the treasure cases when any of three conditions holds. One is fewer than 3 cases
    /// opened while more than 30 minutes have passed since the stored card expiry time. Another is
    /// that no cases exist. The last is that the own plate differs from the raw start field,
    /// including when the field is still -1.
    /// </summary>
    public void SetEnterStreetTime()
    {
        float commonCaseMinutesLimit = 30f;
        double totalMinutes = BaseData.nowServerDateTime.Subtract(
            CommonUtils.DateParse(UserMgr.i.MyUserData.VipExtremeCardExpire)).TotalMinutes;
        if ((UserMgr.i.MyUserData.TreasureCaseCnt < 3 && totalMinutes > commonCaseMinutesLimit) ||
            treasureCaseAppearDict.Count <= 0 ||
            UserMgr.i.MyUserData.nPlate != _nStartPlate)
        {
            treasureCaseAppearDict.Clear();
            InitTreasureCasesDict();
        }
    }
    
    void InitTreasureCasesDict()
    {
        // Percentage chance per draw; it sets how many draws a placement takes, not how many cases
        // are placed.
        int existingPossibility = 30;

        int caseAppearingCnt = 5;

        int MaxRange = 50;

        bool isFront = true;
        bool isBehind = true;

        int caseAppearingPlateFront = m_StartPlate;
        int caseAppearingPlateBehind = m_StartPlate;

        // The threshold is 50 × 5 × 2 = 500 plates. With room of at least 500 on both sides, or
        // less on both, 5 cases go on each side. If only the lower side is short, 10 go above; if
        // only the upper side is short, 10 go below.
        if ((m_StartPlate - m_nMinPlate >= MaxRange * caseAppearingCnt * 2 &&
            m_nMaxPlate - m_StartPlate >= MaxRange * caseAppearingCnt * 2) ||
            (m_StartPlate - m_nMinPlate < MaxRange * caseAppearingCnt * 2 &&
            m_nMaxPlate - m_StartPlate < MaxRange * caseAppearingCnt * 2))
        {
            caseAppearingCnt = 5;
        }
        else if (m_StartPlate - m_nMinPlate < MaxRange * caseAppearingCnt * 2)
        {
            caseAppearingCnt = 10;
            isFront = false;
        }
        else if (m_nMaxPlate - m_StartPlate < MaxRange * caseAppearingCnt * 2)
        {
            caseAppearingCnt = 10;
            isBehind = false;
        }




        // Keeps drawing until the count is reached, so each pass places one case or retries.
        for (int i = 0; i < caseAppearingCnt && isFront; )
        {
            int randomVal = CommonUtils.GetRandomInt(1, 100);
            if (randomVal < existingPossibility)
            {
                // Each lower case falls in a 50-plate window below the current edge, and the edge
                // then moves down by 51, so windows do not overlap. For example, start 10500 gives
                // 10450 to 10500 first and 10399 to 10449 next.
                int randomPlate = CommonUtils.GetRandomInt(caseAppearingPlateFront - MaxRange, caseAppearingPlateFront);
                caseAppearingPlateFront -= (MaxRange + 1);
                i++;
                treasureCaseAppearDict[randomPlate] = true;
            }
        }

        for (int i = 0; i < caseAppearingCnt && isBehind; )
        {
            int randomVal = CommonUtils.GetRandomInt(1, 100);
            if (randomVal < existingPossibility)
            {
                // Upper cases mirror the lower ones, in windows of 50 stepping upward by 51 from
                // the start plate.
                int randomPlate = CommonUtils.GetRandomInt(caseAppearingPlateBehind, caseAppearingPlateBehind + MaxRange);
                caseAppearingPlateBehind += (MaxRange + 1);
                i++;
                treasureCaseAppearDict[randomPlate] = true;
            }
        }
    }
    public void ClearTreasureCasedDict()
    {
        treasureCaseAppearDict.Clear();
    }
    /// <summary>
    /// True only for a placed case that has not been opened yet.
    /// </summary>
    public bool IsTreasureCasesPlate(int plate)
    {
        if (treasureCaseAppearDict.ContainsKey(plate))
        {
            return treasureCaseAppearDict[plate];
        }
        return false;

    }

    /// <summary>
    /// Marks the current plate's case as opened and counts it; the third opened case clears every
    /// remaining case.
    /// </summary>
    public void OnClickOneCase()
    {
        if (treasureCaseAppearDict.ContainsKey(m_nCurrPlate))
        {
            treasureCaseAppearDict[m_nCurrPlate] = false;
        }
        UserMgr.i.MyUserData.TreasureCaseCnt++;
        if (UserMgr.i.MyUserData.TreasureCaseCnt >= 3)
        {
            treasureCaseAppearDict.Clear();
        }
    }
    /// <summary>
    /// Resets the opened-case count, which lets SetEnterStreetTime rebuild cases again.
    /// </summary>
    public void ClearOpenCaseTimes()
    {
        UserMgr.i.MyUserData.TreasureCaseCnt = 0;
    }
    public void ParseTreasureCase(Com.Zalsafen.Common.JSON.JSONObject json)
    {
    }
	
}
