/*
 * Runs the shared park scene: it caches the users the server reports as present, spawns one pet
 * per user under petsTrnsfrmRoot, and turns incoming park and chat messages into pet moves,
 * speech, voice and face bubbles, item effects and clothing changes. The static handlers receive
 * server messages and reach the live scene through the static ins, so most of them return early
 * when no park is loaded; userList and userDataDic are static as well and outlive one Park
 * instance. Awake sets ins, opens the park UI and sends the sync message; OnSyncDataArrive then
 * fills userDataDic and asks ParkMgr for pet data, which comes back through InitPetsCall. Outgoing
 * actions such as SayText, RecordVoice, UseFace and DessDelegate only send to the server, and the
 * matching arrival handler draws the result. OnLeave, reached from OnDestroy, removes the event
 * subscriptions made in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;

/// <summary>
/// 公园地图
/// </summary>
public class Park : YxBaseUI
{
    /// <summary>
    /// Last user list from a sync message. Enter sets it to null, and OnSyncDataArrive replaces it.
    /// </summary>
    private static List<UserData> userList = new List<UserData>();
    /// <summary>
    /// Cached UserData keyed by the user id as a string. It is static, so entries stay after the
    /// park is left. It holds each user's cloth string, park position and bubble type.
    /// </summary>
    public static Dictionary<string, UserData> userDataDic = new Dictionary<string, UserData>();
    /// <summary>
    /// Passed to WaitToDestroy.waitSecond on every spawned item effect. CallBackUserItem applies
    /// the item's result only after this wait.
    /// </summary>
    private const float WaitShowUseItemTime = 1.5f;
    /// <summary>
    /// Created in Awake. InitPetsCall adds to it, and RemoveLeaveUser removes from it. Every lookup
    /// by user id goes through this dictionary.
    /// </summary>
    public Dictionary<string, NNPetAI> userDogsDic; // 这个键值存放的是UserId
    /// <summary>
    /// Kept in step with userDogsDic. InitPetsCall writes the same entries, and RemoveLeaveUser
    /// removes them.
    /// </summary>
    public SortedList<string, NNPetAI> userDogsSortedList = new SortedList<string, NNPetAI>(); // 这个键值存放的是UserId
    /// <summary>
    /// Set in Awake and cleared in OnLeave. The static handlers test it to learn whether a park
    /// scene is live.
    /// </summary>
    public static Park ins;
	public ChatUI parkUi;
    public GameObject goBackGround;
    public Transform petsTrnsfrmRoot;
    public ParkFacilityMgr facilityMgr;
	public Camera parkCamera;
	public Transform ground;
	public GameObject[] renderQueue;

    public GameObject[] allChgColorGameObjects;
    public GameObject[] allVisibleGameObjects;

    public GameObject goSky;
     
    public GameObject goShanpo;

    public GameObject goSun;
    public GameObject goZhalan;


    public Texture   picNightBG;
    public Texture   picDayBG;

    public Texture   picNightShanpo;
    public Texture   picDayShanpo;

    public Texture   picNightSun;
    public Texture   picDaySun;

    public Texture   picDayZhalan;
    public Texture   picNightZhalan;


    /// <summary>
    /// ValidScopeX reads only indexes 0 and 1, which are the lower and upper x bounds.
    /// </summary>
    private int[] parkScope = new int[] { -800, 800, -750, 750 };
    /// <summary>
    /// Render queue of the ground material, read in Awake. SetMaterialsQue places item effects just
    /// above it so they draw over the ground.
    /// </summary>
    private int GroudRenderQueue;

    /// <summary>
    /// Each frame, Update moves every key's target toward its destPos, then removes the entry once
    /// it arrives.
    /// </summary>
    private Dictionary<Transform, TargetRunInfo> tarRunInfoDic = new Dictionary<Transform, TargetRunInfo>();
	public GameObject marker;
    /// <summary>
    /// Switches the scene art between day and night using GameTool.IsDay. It swaps the four
    /// textures, tints every allChgColorGameObjects material, and shows allVisibleGameObjects only
    /// by day. It then asks WeatherMgr to reapply the weather, so the weather effect is set after
    /// the day or night look.
    /// </summary>
    public void ChkDay()
    {
        bool visible = true;
        Color color;
        if (GameTool.IsDay())
        {
            goSky.renderer.material.mainTexture = picDayBG;
            goShanpo.renderer.material.mainTexture = picDayShanpo;
            goSun.renderer.material.mainTexture = picDaySun;
            goZhalan.renderer.material.mainTexture = picDayZhalan;
            visible = true;
            color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            for (int i = 0; i < allChgColorGameObjects.Length; i++)
            {
                // sharedMaterial is changed, so every renderer using that material takes the tint,
                // not just this object.
                allChgColorGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", color);
            }
        }
        else
        {
            goSky.renderer.material.mainTexture = picNightBG;
            goShanpo.renderer.material.mainTexture = picNightShanpo;
            goSun.renderer.material.mainTexture = picNightSun;
            goZhalan.renderer.material.mainTexture = picNightZhalan;

            visible = false;
            // The night tint is a grey of 120/255, about 0.47, on each colour channel, with full
            // alpha. It darkens the textures that _MainColor multiplies.
            color = new Color(120f/255.0f, 120f / 255.0f, 120f / 255.0f, 255f / 255.0f);// _MainColor 
            for (int i = 0; i < allChgColorGameObjects.Length; i++)
            {
                allChgColorGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", color);
            }
            

        }

        // visible is true only on the day branch, so these objects are hidden at night.
        for (int i = 0; i < allVisibleGameObjects.Length; i++)
        {
            allVisibleGameObjects[i].SetActive(visible);
        }
        
        WeatherMgr.i.SetWeatherEffect();
    }



    /// <summary>
    /// Setup runs in a fixed order. ins is set before Init, because Init and the sync reply rely on
    /// it. The ground render queue is read before any item can call SetMaterialsQue.
    /// </summary>
    private void Awake()
    {
        GameTool.SetActive(marker, false);
        UIParent.AddUIToLayer<ParkFireWorkUI>(UILayerDef.BottomLayer, false);
        userDogsDic = new Dictionary<string, NNPetAI>();
		ins = this;

        UIParent.RemoveUI<ParkLobbyUI>();
        UIParent.RevealUI<MenuUI>(); // 进公园把底部菜单栏显示出来
        UIParent.RevealUI<MainUI>();
        // ChatUI may be created later. AddChatUICall runs when it exists, and only then is parkUi
        // set and the chat events wired.
        UIParent.AddUIToLayer<ChatUI>(UILayerDef.FullScreenLayer, true, AddChatUICall);
		GroudRenderQueue = ground.renderer.sharedMaterial.renderQueue;
        // Both subscriptions are matched by removals in OnLeave. Without those removals a
        // destroyed Park would still receive wardrobe and menu events.
        BagMgr.dessDelegate += DessDelegate;
        MenuUI.menuStateEvent += MenuStateDelegate;
		GlobalParameters.Instance.ActCamera = parkCamera.transform;
        Init();
    }
    /// <summary>
    /// 数据初始化
    /// </summary>
    private void Init()
    {
        // Resets the pet AI system and ParkMgr, and counts a park visit for the daily task. It
        // sends the sync request that leads to OnSyncDataArrive, applies day or night, then stacks
        // the renderQueue materials.
        DebugTool.Log("_____Enter park ai");
        //重置整个AI系统
        PetAICtrl.i.InitAtPark();
        ParkMgr.i.Reset();
        //----------------------------获取日常任务-------------------------
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_GO_PARK, 1, true, string.Empty, false);

        SendSynMsg();
        DebugTool.LogError("-------------------------------Park start-----------------------");

        ChkDay();

        // Each later entry goes 10 queue steps above the first. For example, if the first queue is
        // 3000, index 1 gets 3010 and index 2 gets 3020, so later entries draw over earlier ones.
        int sortQueue = renderQueue[0].renderer.sharedMaterial.renderQueue;
        for (int i = 1; i < renderQueue.Length; i++)
        {
            renderQueue[i].renderer.sharedMaterial.renderQueue = sortQueue + i * 10; 
        }
    }
    /// <summary>
    /// 发送进公园的同步数据，带上当前宠物及其衣服
    /// </summary>
    private static void SendSynMsg()
    {
        // Tells the server the selected pet id and its worn clothes as a comma-separated list of
        // sIds. Null slots are skipped, so clothes a and b give "a,b", and a pet with no clothes
        // sends an empty string.
        string clothesStr = string.Empty;
        ParkDto parkDto = new ParkDto();
        parkDto.petId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        DebugTool.LogError("-------------------------------Park start-----------------------" + parkDto.petId);
        for (int i = 0; i < UserMgr.i.MyUserData.CurSelPetData.cloths.Count; i++)
        {
            BagItem cloth = UserMgr.i.MyUserData.CurSelPetData.cloths[i];
            if (cloth == null) continue;
            if (CommonUtils.IsEmpty(clothesStr))
            {
                clothesStr = cloth.sId;
            }
            else
            {
                clothesStr = CommonUtils.BuildString(clothesStr, ",", cloth.sId);
            }
        }
        parkDto.petsClothes = clothesStr;
        DebugTool.LogError("-------------------------------Park start-----------------------" + parkDto.petsClothes);
        GameBridge.logicMgr.GetLogic<ParkLogic>().SendSynData(parkDto);
    }
    /// <summary>
    /// Callback from ParkMgr.InitPetsData with a List&lt;PetData&gt;. It spawns each user's pet
    /// only if that user has none yet, so a repeated sync does not duplicate pets. The spawn
    /// position comes from userDataDic, which OnSyncDataArrive fills before the request.
    /// </summary>
    public void InitPetsCall(object param)
    {
        List<PetData> petList = param as List<PetData>;
        for (int i = 0; i < petList.Count; i++)
        {
            PetData petData = petList[i];
            if (petData == null) continue;
            if (!ins.userDogsDic.ContainsKey(petData.m_UserId))
            {
                Transform dogTrns = PetAICtrl.i.GenerateParkPet(petData, petsTrnsfrmRoot, userDataDic[petData.m_UserId].parkPostion);
                NNPetAI userDogAi = dogTrns.GetComponent<NNPetAI>();
                userDogsDic[petData.m_UserId] = userDogAi;
                userDogsSortedList[petData.m_UserId] = userDogAi;

                // Adds 0.5 to every scale axis. A pet at scale 1 becomes 1.5.
                Vector3 ls = dogTrns.localScale;
                ls += Vector3.one * 0.5f;
                dogTrns.localScale = ls;

                // 在公园里面的时候，穿衣服
                if (petData.userId != UserMgr.i.MyUserId)
                {
                    // Only other users' pets are dressed here from their cached cloth string.
                    Dress(petData.m_UserId);
                }
            }
 
            // This runs even when the pet already existed. The local player's pet is always
            // registered with PetAICtrl as both DressPet and CurrPetAI.
            if (petData.userId == UserMgr.i.MyUserId)
            {
                NNPetAI myNN = userDogsDic[petData.m_UserId];
                PetAICtrl.i.DressPet = myNN;
                PetAICtrl.i.CurrPetAI = myNN;
            }
        }
    }
    /// <summary>
    /// 穿衣服
    /// </summary>
    /// <param name="userId"></param>
    private void Dress(string userId)
    {
        // Re-dresses a user's pet from the comma-separated cloth string cached in userDataDic. It
        // does nothing unless both the user data and the pet exist. Pets whose data is IsBomed
        // stay undressed. Everything is taken off first, so clothes missing from the new list do
        // not remain.
        DebugTool.LogError("-------------------------------Dress " + userId + ", userDataDic[userId].cloth:" + userDataDic[userId].cloth);
        if (userDataDic.ContainsKey(userId)
            && userDogsDic.ContainsKey(userId.ToString()))
        {
            PetData userPetData = GetUserDogAi(userId.ToString()).mPetData;
            if (userPetData.IsBomed)
            {
                DebugTool.LogError("-------------------------------黑狗不穿衣服" + userPetData.ToBaseInfo());
                return;
            }
            string[] clothes = userDataDic[userId].cloth.Split(',');

            PetDressMgr.i.GetOffAllDress(userDogsDic[userId.ToString()].gameObject);

            PetDressMgr.i.HandleDressEvent(userDogsDic[userId].gameObject, clothes);
        }
    }

    /// <summary>
    /// 添加聊天界面回调
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="obj"></param>
    /// <param name="param"></param>
    private void AddChatUICall(string path, string name, object obj, object param)
    {
        // Runs once ChatUI is loaded. It stores the UI and routes its text and voice events to
        // SayText and RecordVoice, which send them to the server.
        parkUi = ((GameObject)obj).GetComponent<ChatUI>();
        parkUi.SayText += SayText;
        parkUi.SayRecord += RecordVoice;
    }
	
	/// <summary>
	/// Removes the fireworks UI added in Awake, then runs the shared leave logic.
	/// </summary>
	void OnDestroy() {

        UIParent.RemoveUI<ParkFireWorkUI>();
        DebugTool.LogError("--------------------------------------------------------------------------OnDestroy "); 
		OnLeave();
	}
    /// <summary>
    /// 离开场景的时候销毁父物体
    /// </summary>
	public void OnLeave()
	{
		// The ins check makes a second call do nothing, so OnLeave can run both from outside and
		// from OnDestroy. Clearing ins first makes the static message handlers ignore messages
		// from here on.
		if (ins == null) return;
        ins = null;
        BagMgr.dessDelegate -= DessDelegate;
        MenuUI.menuStateEvent -= MenuStateDelegate;
        DebugTool.LogError("--------------------------------------------------------------------------OnLeave " + StateManager.GetInstance().CurrentState);

		//-----------------state 保证没有经过reveal方法的---------------
		UIParent.RemoveUI<ChatUI>();

        UIParent.RemoveUI<ParkUserPropUI>();
        UIParent.RemoveUI<ParkPlayerListUI>();

        // parkUi is set only by AddChatUICall, so this step relies on ChatUI having loaded.
        parkUi.SayText -= SayText;
        parkUi.SayRecord -= RecordVoice;
        UIParent.RemoveUI<InterUI>();
        if (UIParent.GetUI<MainUI>() != null)
        {
            UIParent.GetUI<MainUI>().OnExitPark();
        }
        ParkMgr.QuitPark();

        // 销毁所有子物体，避免跳转到其它场景时，数据缓存
        GameTool.DestroyAllChild(GlobalParameters.Instance.itemTier);

        GameTool.Destroy(this);
    }
	/// <summary>
	/// 初始化
	/// </summary>
	void Start () {
        // Applies the weather again once the scene has started, after Awake already did so through
        // ChkDay.
        DebugTool.LogError("---------------------------------------Park ----------------------------Start()");
        WeatherMgr.i.SetWeatherEffect();
	}
	
    /// <summary>
    /// 逐帧执行
    /// </summary>
	void Update () {
       
        // The arrival test compares the squared remaining distance with the squared length of one
        // frame's step. With speed 2 and deltaTime 0.5 the step is 1, so a target 0.8 away is
        // placed exactly at destPos, its callback runs, and its entry is queued for removal.
        float deltaTime = RealTime.deltaTime;
        LinkedList<TargetRunInfo> removeLink = new LinkedList<TargetRunInfo>();
        // The keys are copied first because a callback could change tarRunInfoDic while the loop
        // runs.
        List<Transform> nowList = new List<Transform>(tarRunInfoDic.Keys);
        for (int i = 0; i < nowList.Count; i++)
        {
            Transform ts = nowList[i];
            TargetRunInfo data = tarRunInfoDic[ts];
            Vector3 newDir = (data.destPos - data.target.position);
            if (newDir.sqrMagnitude < new Vector3(newDir.normalized.x * data.speed * deltaTime, newDir.normalized.y * data.speed * deltaTime, newDir.normalized.z * data.speed * deltaTime).sqrMagnitude) // distance is enough
            {
                data.target.position = data.destPos;
                if (data.call != null)
                {
                    data.call(data.param);
                }
                removeLink.AddLast(data);
            }
            data.target.position += (data.destPos - data.target.position).normalized * data.speed * deltaTime;
        }
        // Entries are removed after the loop, so the dictionary is never changed while it is being
        // enumerated.
        foreach (TargetRunInfo item in removeLink)
        {
            tarRunInfoDic.Remove(item.target);
        }
        
    }
    /// <summary>
    /// Returns the stored entry, or a new unstored TargetRunInfo when the transform has none.
    /// </summary>
    TargetRunInfo GetTargetRunInfo(Transform tf)
    {
        if(!tarRunInfoDic.ContainsKey(tf))
        {
            return new TargetRunInfo();
        }
        return tarRunInfoDic[tf];
    }
    /// <summary>
    /// 走到指定的位置
    /// </summary>
    /// <param name="tar"></param>
    /// <param name="tarPos"></param>
    /// <param name="speed"></param>
    /// <param name="callBack"></param>
    /// <param name="param"></param>
    public void RunToTargetPosition(Transform tar, Vector3 tarPos, float speed, CallFunc callBack, object param)
    {
        // A null transform is ignored. Otherwise the move is passed to NNPetAIUtils with the
        // transform's NNPetAI, the destination, the callback and the param.
        if (tar == null) return;
        NNPetAIUtils.RunToTargetPosition(tar.GetComponent<NNPetAI>(), tarPos, callBack, param);
    } 
 
    /// <summary>
    /// Adds a NavMeshAgent if the transform has none, then sets a fixed speed of 0.2 and the
    /// destination.
    /// </summary>
    public void RunToTargetPosition(Transform tar, Vector3 tarPos, VoidObjectDelegate callBack, object param)
    {
        NavMeshAgent agent = tar.GetComponent<NavMeshAgent>();
        if (agent == null) {
            agent = tar.gameObject.AddComponent<NavMeshAgent>();
        }
        agent.speed = 0.2f;
        agent.destination = tarPos;
    }

    /// <summary>
    /// 获取宠物数据
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public PetData GetDogData(string userId)
    {
        // Returns null when the user has no pet in the park.
        NNPetAI nnpetAI = GetUserDogAi(userId);
        if (nnpetAI != null)
        {
            return nnpetAI.mPetData;
        }
        return null;
    }
    /// <summary>
    /// Uses the park cache first, then falls back to UserMgr with the key parsed as an int.
    /// </summary>
    public UserData GetUserData(string key)
    {
        if (userDataDic.ContainsKey(key)) {
            return userDataDic[key];
        }
        return UserMgr.i.GetUserData(CommonUtils.ParseInt(key));
    }
    /// <summary>
    /// Returns null both when the key is missing and when the stored pet reference is null.
    /// </summary>
    public Transform GetUserDog(string userId)
    {
        if (userDogsDic.ContainsKey(userId) && userDogsDic[userId] != null)
        {
            return userDogsDic[userId].transform;
        }
        return null;
    }
    public NNPetAI GetUserDogAi(string userId)
    {
        if (userDogsDic.ContainsKey(userId))
        {
            return userDogsDic[userId];
        }
        return null;
    }
    
	
    /// <summary>
    /// 左右边界
    /// </summary>
    public float ValidScopeX(float tar, int delta)
    {
        // Clamps an x value into the park's horizontal range, widened by delta and narrowed by the
        // device offset. With delta 50 and an offset of 20, the range becomes -830 to 830.
        float deviceReletiveOffset = GameHelper.GetDeviceReletiveOffset();
        return Mathf.Clamp(tar, parkScope[0] - delta + deviceReletiveOffset, parkScope[1] + delta - deviceReletiveOffset);
    }

    /// <summary>
    /// Shows the wait UI, which OnSyncDataArrive hides again. The Park scene state is requested
    /// only when no park is live.
    /// </summary>
    public static void Enter(string id)
    {
        userList = null;
        UIParent.GetUI<WaitUI>().SetShow(true);

        if (ins != null) return;
        StateManager.GetInstance().SetState(StateManager.SceneState.Park);
    }
    /// <summary>
    /// 使用气泡
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="data"></param>
    public static void UseFace(string userId, FaceData data)
    {
        // Sends a face bubble request to the server for a user who has a pet here.
        // OnUseFaceMsgArrive draws it.
        if (ins == null) return;
        //自己显示的也要通过服务器广播
        if (!ins.userDogsDic.ContainsKey(userId)) return;
        ChatDto chatDto = new ChatDto();
        chatDto.faceId = data.id;
        chatDto.userId = CommonUtils.ParseInt(userId);
        GameBridge.logicMgr.GetLogic<ChatLogic>().UseFace(chatDto);
    }

    /// <summary>
    /// 收到气泡消息后处理
    /// </summary>
    /// <param name="dto"></param>
    public static void OnUseFaceMsgArrive(BaseDto dto)
    {
        // Draws the face bubble above the sender's pet. An existing object named FacePrefab_ plus
        // the user id is reused; otherwise the prefab is loaded. Both paths finish in
        // FaceObjLoaded with the same parameter array.
        ChatDto chatDto = dto.ParseDto<ChatDto>();
        string userId = chatDto.userId.ToString();
        int faceId = chatDto.faceId;
        
        FaceData faceData = FacePrototypeTable.i.GetPrototype(faceId);
        if (ins == null) return;
        if (!ins.userDogsDic.ContainsKey(userId)) return;
        string objName = "FacePrefab" + "_" + userId;
        Transform objTrns = ins.petsTrnsfrmRoot.FindChild(objName);
        if (objTrns == null)
        {
            // 放到顶端 实时跟着宠物走动
            UnityTools.GetRes<GameObject>("Prefab/FacePrefab", "FacePrefab", ins.FaceObjLoaded, new object[] { userId, faceData, ins.userDogsDic[userId].transform, objName });
        }
        else
        {
            ins.FaceObjLoaded("Prefab/FacePrefab", "FacePrefab", objTrns.gameObject, new object[] { userId, faceData, ins.userDogsDic[userId].transform, objName });
        }
    }
    /// <summary>
    /// 生成气泡预设后的回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="param"></param>
    private void FaceObjLoaded(string path, string name, object obj, object param)
    {
        // Unpacks the array built by OnUseFaceMsgArrive, which holds the user id, face data, pet
        // transform and object name in that order. It parents the bubble under petsTrnsfrmRoot and
        // names it, so the next face for this user finds and reuses it.
        object[] objs = param as object[];
        string userId = objs[0] as string;
        FaceData faceData = objs[1] as FaceData;
        Transform petTrns = objs[2] as Transform;
        string objName = objs[3] as string;
        GameObject faceObj = obj as GameObject;
        faceObj.transform.parent = petsTrnsfrmRoot;
        faceObj.transform.localScale = Vector3.one;
        faceObj.name = objName;
        FaceControl faceCtrl = faceObj.GetComponent<FaceControl>();
        TweenAlpha ta = faceObj.GetComponent<TweenAlpha>();
        // Restarting the fade makes a reused bubble appear fresh. Without it, a second face could
        // stay faded out.
        ta.enabled = true;
        ta.ResetToBeginning();
        if (faceCtrl == null) {
            UnityEngine.Object.Destroy(faceObj);
            return;
        }
        faceCtrl.SetFace(faceData, petTrns.GetComponent<NNPetAI>());
    }
    /// <summary>
    /// 自己发表言
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="txt"></param>
    public static void SayText(string userId, string txt)
    {
        // Sends the text to the server only. OnChatMsgArrive shows it, and only for users who have
        // a pet here.
        if (ins == null) return;
        //自己显示的也要通过服务器广播
        if (!ins.userDogsDic.ContainsKey(userId)) return;
        //------------------通过服务器广播-----------------------
        ChatDto chatDto = new ChatDto();
        chatDto.userId = CommonUtils.ParseInt(userId);
        chatDto.txt = txt;
        GameBridge.logicMgr.GetLogic<ChatLogic>().Chat(chatDto);
    }
    /// <summary>
    /// 当聊天消息到达时，生成聊天预设消息
    /// </summary>
    /// <param name="baseDto"></param>
    public static void OnChatMsgArrive(BaseDto baseDto)
    {
        // Drops messages from users the local player has blocked, before anything else. It adds
        // the text to the chat panel, then shows a bubble over the sender's pet. It reuses an
        // object named ChatContentPrefab_0 plus the user id, or loads that prefab.
        ChatDto chatDto = baseDto.ParseDto<ChatDto>();
        string userId = baseDto.userId.ToString();
        if (ParkMgr.i.IsMyBlock(CommonUtils.ParseInt(userId)))
        {
            DebugTool.LogError("=======================被屏蔽的人的发言: userId:" + userId);
            return;
        }

        int cIdx = 0;
        string objName = "ChatContentPrefab" + "_" + cIdx;
        string txt = chatDto.txt;
        if (ins == null) return;
        if (!ins.userDogsDic.ContainsKey(userId)) return;

        ins.parkUi.AddText(ins.GetUserData(userId), txt, true);

        string objName2 = objName + userId;
        Transform objTrns = ins.petsTrnsfrmRoot.FindChild(objName2);
        if (objTrns == null)
        {
            UnityTools.GetRes<GameObject>("Prefab/" + objName, objName, ins.ChatObjLoaded, new object[] { userId, txt, ins.userDogsDic[userId].transform, objName2 });
        }
        else
        {
            ins.ChatObjLoaded("Prefab/" + objName, objName, objTrns.gameObject, new object[] { userId, txt, ins.userDogsDic[userId].transform, objName2 });
        }
    }
    /// <summary>
    /// 生成聊天预设后的回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="param"></param>
    private void ChatObjLoaded(string path, string name, object obj, object param)
    {
        // Unpacks the array from OnChatMsgArrive: user id, text, pet transform and object name.
        // The bubble is turned 180 degrees about y. If the prefab has no ChatContentCtrl, the
        // object is destroyed and nothing is shown.
        object[] objs = param as object[];
        string userId = objs[0] as string;
        string txt = objs[1] as string;
        Transform petTrns = objs[2] as Transform;
        string objName = objs[3] as string;
        GameObject textObj = obj as GameObject;
        textObj.transform.parent = petsTrnsfrmRoot;
        textObj.transform.localScale = Vector3.one;
        textObj.transform.localEulerAngles = 180 * Vector3.up;
        textObj.name = objName;
        ChatContentCtrl textCtrl = textObj.GetComponent<ChatContentCtrl>();
        if (textCtrl == null)
        {
            UnityEngine.Object.Destroy(textObj);
            return;
        }
        TweenAlpha ta = textObj.GetComponent<TweenAlpha>();
        ta.enabled = true;
        ta.ResetToBeginning();
        // The sender's UserData is passed when cached, otherwise null.
        textCtrl.SetChatContent(userDataDic.ContainsKey(userId) ? userDataDic[userId] : null, "：" + txt);
    }
	/// <summary>
	/// 录音
	/// </summary>
	/// <param name="userId"></param>
	/// <param name="list"></param>
	/// <param name="clipLen"></param>
    public static void RecordVoice(string userId, List<float[]> list, float clipLen)
    {
        // Sends the recorded samples and clip length to the server for a user with a pet here.
        // OnRecordMsgArrive plays them back.
        if (ins == null) return;
        //自己显示的也要通过服务器广播
        if (!ins.userDogsDic.ContainsKey(userId)) return;
        //------------------通过服务器广播-----------------------
        ChatDto chatDto = GameBridge.dtoMgr.GetDto<ChatDto>();
        chatDto.userId = CommonUtils.ParseInt(userId);
        chatDto.recordList = list;
        chatDto.recordClipLen = clipLen;
        GameBridge.logicMgr.GetLogic<ChatLogic>().Record(chatDto);
    }
    /// <summary>
    /// 语音消息到达，生成语言预设信息
    /// </summary>
    /// <param name="baseDto"></param>
    public static void OnRecordMsgArrive(BaseDto baseDto)
    {
        // Builds a mono AudioClip from the received samples for playback. It adds the clip to the
        // chat panel, then shows a voice bubble over the sender's pet, reusing the same
        // ChatContentPrefab_0 naming as text chat.
        ChatDto chatDto = baseDto.ParseDto<ChatDto>();
        string userId = baseDto.userId.ToString();
        float[] data = chatDto.data;
        if (ins == null) return;
        // The clip holds ten seconds of samples at the recorder's frequency. At 8000 Hz that is
        // 80000 samples, filled from offset 0.
        int len = UIParent.GetUI<ChatUI>().recorder.Frequency * 10;
        // The clip is only built while the park exists, since ChatUI is removed when it is left.
        AudioClip clip = AudioClip.Create(string.Empty, len, 1, UIParent.GetUI<ChatUI>().recorder.Frequency, false, false);
        clip.SetData(data, 0);

        if (ins == null) return;
        if (!ins.userDogsDic.ContainsKey(userId)) return;

        // 显示聊天记录的时候具体的玩家的聊天记录
        ins.parkUi.AddVoice(ins.GetUserData(userId), clip, chatDto.recordClipLen, true);

        int cIdx = 0;
        string objName = "ChatContentPrefab" + "_" + cIdx;
        string objName2 = objName + userId;
        Transform objTrns = ins.petsTrnsfrmRoot.FindChild(objName2);
        if (objTrns == null)
        {
            // The clip length is rounded to whole seconds for the bubble. For example, 3.6 becomes
            // 4.
            UnityTools.GetRes<GameObject>("Prefab/" + objName, objName, ins.RecordObjLoaded, new object[] { userId, clip, ins.userDogsDic[userId].transform, objName2, Mathf.RoundToInt(chatDto.recordClipLen) });
        }
        else
        {
            ins.RecordObjLoaded("Prefab/" + objName, objName, objTrns.gameObject, new object[] { userId, clip, ins.userDogsDic[userId].transform, objName2, Mathf.RoundToInt(chatDto.recordClipLen) });
        }
    }
    /// <summary>
    /// 生成语言预设后的回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="param"></param>
    private void RecordObjLoaded(string path, string name, object obj, object param)
    {
        // Unpacks user id, clip, pet transform, object name and the rounded length. It then sets
        // up the bubble the same way as ChatObjLoaded, but passes the clip to
        // ChatContentCtrl.SetData.
        object[] objs = param as object[];
        string userId = objs[0] as string;
        AudioClip clip = objs[1] as AudioClip;
        Transform petTrns = objs[2] as Transform;
        string objName = objs[3] as string;
        int voiceLen = (int)objs[4];
        GameObject textObj = obj as GameObject;
        textObj.transform.parent = petsTrnsfrmRoot;
        textObj.transform.localScale = Vector3.one;
        textObj.transform.localEulerAngles = 180 * Vector3.up;
        textObj.name = objName;
        ChatContentCtrl textCtrl = textObj.GetComponent<ChatContentCtrl>();
        if (textCtrl == null)
        {
            UnityEngine.Object.Destroy(textObj);
            return;
        }
        TweenAlpha ta = textObj.GetComponent<TweenAlpha>();
        ta.enabled = true;
        ta.ResetToBeginning();
        textCtrl.SetData(userDataDic.ContainsKey(userId) ? userDataDic[userId] : null,  clip, voiceLen);
    }
    /// <summary>
    /// 同步数据到达，获取进公园的用户列表
    /// </summary>
    /// <param name="dto"></param>
    public static void OnSyncDataArrive(BaseDto dto)
    {
        // Hides the wait UI shown by Enter, caches every listed user in userDataDic, and collects
        // their selected pet ids without duplicates. For example, pets 5, 7, 5 give [5, 7]. Pets
        // are requested only while a park is live.
        UIParent.GetUI<WaitUI>().SetShow(false);
        ParkSyncDto syncDto = dto.ParseDto<ParkSyncDto>();
        userList = syncDto.userList;
        //注意list可能为空
        //方案：暂不支持公园人物动态增加，在本地按照List缓存自己的宠物物体
        List<int> petIds = new List<int>();
        for (int i = 0; i < userList.Count; i++)
        {
            UserData data = userList[i];
            userDataDic[data.strUserId] = data;
            int petId = data.parkCurSelPetId;
            if (!petIds.Contains(petId))
            {
                petIds.Add(petId);
            }
        }
        if (ins == null) return;
        ParkMgr.i.InitPetsData(petIds, new CallFunc(ins.InitPetsCall));
    }

    /// <summary>
    /// 使用道具消息到达
    /// </summary>
    /// <param name="baseDto"></param>
    public static void OnUseItemMsgArrive(BaseDto baseDto)
    {
        // Handles an item one user used on another. It looks up the item's ParkInterProp and
        // returns if there is none. When the two users differ, it may add a hint to the chat
        // panel. It then starts loading the effect prefab over the target pet or under
        // petsTrnsfrmRoot.
        ParkDto dataDto = baseDto.ParseDto<ParkDto>();
        int userId = dataDto.userId;
        int tUserId = dataDto.tUserId;
        int itemId = dataDto.itemId;
        DebugTool.LogError("=============================OnUseItemMsgArrive userId:" + userId + ", t_user_id:" + tUserId + ", itemid:" + itemId);
        ParkInterProp data = ParkMgr.i.GetParkInterProp(itemId);
        if (data == null) return; //currently no such prop
        if (ins == null) return;
        DebugTool.LogError("=============================OnUseItemMsgArrive userId:" + userId + ", t_user_id:" + tUserId + ", itemid:" + itemId + ", name:" + data.name);
        bool acceptMsg = true;
        if (tUserId != userId)
        {
            //------------------------show hint to chat panel------------------
            if (userDataDic.ContainsKey(userId.ToString()) && userDataDic.ContainsKey(tUserId.ToString()))
            {
                string hintText = string.Format(LocalLang.PARK_USE_ITEM_HINT, userDataDic[userId.ToString()].m_NickName,
                    userDataDic[tUserId.ToString()].m_NickName, data.name);
                // chatHintVisibleType decides who sees the hint: the user, the target, either of
                // them, everyone, or no one.
                switch (data.chatHintVisibleType)
                {
                    case ChatHintVisibleType.EV_SELF:
                        if (userId == UserMgr.i.MyUserId)
                        {
                            ins.parkUi.AddHintText(hintText);
                        }
                        break;
                    case ChatHintVisibleType.EV_TARGET:
                        if (tUserId == UserMgr.i.MyUserId)
                        {
                            ins.parkUi.AddHintText(hintText);
                        }
                        break;
                    case ChatHintVisibleType.EV_SELF_TARGET:
                        if (tUserId == UserMgr.i.MyUserId || userId == UserMgr.i.MyUserId)
                        {
                            ins.parkUi.AddHintText(hintText);
                        }
                        break;
                    case ChatHintVisibleType.EV_ALL:
                        ins.parkUi.AddHintText(hintText);
                        break;
                    case ChatHintVisibleType.EV_NONE:

                        break;
                }
            }

            // acceptMsg starts true, and only EV_NONE sets it false. Every other visibility type,
            // and every item used on oneself, goes on to play the effect.
            switch (data.eventVisibleType)
            {
                case EventVisibleType.EV_SELF:
                    if (userId == UserMgr.i.MyUserId)
                    {
                        acceptMsg = true;
                    }
                    break;
                case EventVisibleType.EV_TARGET:
                    if (tUserId == UserMgr.i.MyUserId)
                    {
                        acceptMsg = true;
                    }
                    break;
                case EventVisibleType.EV_SELF_TARGET:
                    if (tUserId == UserMgr.i.MyUserId || userId == UserMgr.i.MyUserId)
                    {
                        acceptMsg = true;
                    }
                    break;
                case EventVisibleType.EV_ALL:
                    acceptMsg = true;
                    break;
                case EventVisibleType.EV_NONE:
                    acceptMsg = false;
                    break;
            }
        }
        if (acceptMsg)
        {
            if (!ins.userDogsDic.ContainsKey(tUserId.ToString()))
            {
                DebugTool.LogError("===================================不存在userDog:" + tUserId);
                return;
            }
            // The name joins the prefab name with both user ids. For example, prefab X from user
            // 12 on user 34 gives X12_34.
            string objName = data.prfabName + userId + "_" + tUserId;
            Transform root = data.needFollow ? ins.userDogsDic[tUserId.ToString()].transform : ins.petsTrnsfrmRoot;
            // The coroutine runs on GameBridge.yxClient, not on this component.
            GameBridge.yxClient.StartCoroutine(ins.WaitToLoad(data, objName, root, userId, tUserId));
        }
    }
    /// <summary>
    /// 等待角色生成完成，之后开始播放特效
    /// </summary>
    /// <param name="data"></param>
    /// <param name="objName"></param>
    /// <param name="root"></param>
    /// <param name="userId"></param>
    /// <param name="tuserId"></param>
    /// <returns></returns>
    IEnumerator WaitToLoad(ParkInterProp data, string objName, Transform root, int userId, int tuserId)
    {
        // Waits until the end of the frame before loading the effect prefab, then hands off to
        // LoadItemsCallBack.
        yield return new WaitForEndOfFrame();
        UnityTools.GetRes<GameObject>(data.PrefabPath, objName, ins.LoadItemsCallBack, new object[] { data, root, userId, tuserId });
    }
    /// <summary>
    /// 生成道具完成后的回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="param"></param>
    private void LoadItemsCallBack(string path, string name, object obj, object param)
    {
        // Places the loaded effect under the chosen parent at the item's local position with zero
        // rotation, and raises its render queue above the ground. Items 3 and 2 play their sounds.
        // A WaitToDestroy is attached so CallBackUserItem runs with the item id and both user ids
        // after WaitShowUseItemTime.
        DebugTool.LogError("===================================LoadItemsCallBack:");
        object[] objs = param as object[];
        ParkInterProp itemData = objs[0] as ParkInterProp;
        Transform parent = objs[1] as Transform;
        GameObject itemObj = obj as GameObject;
        int userId = (int)objs[2];
        int tuserId = (int)objs[3];

        itemObj.transform.parent = parent;
        itemObj.transform.localScale = Vector3.one;
        itemObj.transform.eulerAngles = Vector3.zero;
        itemObj.transform.localPosition = itemData.localPostion;
        itemObj.name = name;
        SetMaterialsQue(itemObj.transform, 1);
        //播放音效
        if (itemData.id == 3)
        {
            AudioFactory.i.PlaySound("Audio/Sound/park_water");
        }
        else if (itemData.id == 2)
        {
            AudioFactory.i.PlaySound("Audio/Sound/park_boon");
        }

        itemObj.AddComponent<WaitToDestroy>();
        itemObj.GetComponent<WaitToDestroy>().waitSecond = WaitShowUseItemTime;

        itemObj.GetComponent<WaitToDestroy>().param = new int[] { itemData.id, userId, tuserId };
        itemObj.GetComponent<WaitToDestroy>().callback = CallBackUserItem;
    }
    /// <summary>
    /// 道具播放完成后的回调
    /// </summary>
    /// <param name="param"></param>
    private void CallBackUserItem(object param)
    {
        // Applies the item's result to the target pet once the effect time has passed. For id 3, a
        // Bomed pet is recovered, boonExpire is set to DateTime.MinValue and its clothes are
        // restored, and the user gets daily task credit. For id 2, boonExpire is set two hours
        // ahead, the clothes are hidden and the pet is set to Bomed. Nothing happens if the target
        // pet has left.
        int[] valumes = param as int[];
        int id = valumes[0];
        int userId = valumes[1];
        int tUserId = valumes[2];
        if (id == 3) //除异
        {
            if (ins.userDogsDic.ContainsKey(tUserId.ToString()))
            {
                Transform tUserTrnss = ins.userDogsDic[tUserId.ToString()].transform;
                if (tUserTrnss.GetComponent<BasePetScript>().mPetData.IsBomed)
                {
                    tUserTrnss.GetComponent<BasePetScript>().RecoverBome();
                    tUserTrnss.GetComponent<BasePetScript>().mPetData.boonExpire = DateTime.MinValue;
                    PetDressMgr.i.RecoverPetAllDress(tUserTrnss.gameObject);
                }
                if (userId == UserMgr.i.MyUserId)
                {
                    //----------------------------日常任务-------------------------
                    TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_CLEAN_TO_PET, 1, true, string.Empty, false);
                }
            }
        }
        else if (id == 2) // 炸弹
        {
            DebugTool.LogError("=======================================WaitToSetToBome tUserId:" + tUserId);
            if (ins.userDogsDic.ContainsKey(tUserId.ToString()))
            {
                DebugTool.LogError("=======================================存在设置炸弹 tUserId:" + tUserId);
                Transform tUserTrnss = ins.userDogsDic[tUserId.ToString()].transform;
                tUserTrnss.GetComponent<BasePetScript>().mPetData.boonExpire = DateTime.Now.AddHours(2);
                DebugTool.LogError("=======================================boonExpire:" + tUserTrnss.GetComponent<BasePetScript>().mPetData.boonExpire.ToString()
                    + ", isBome:" + tUserTrnss.GetComponent<BasePetScript>().mPetData.IsBomed);
                PetDressMgr.i.HidePetAllDress(tUserTrnss.gameObject);
                tUserTrnss.GetComponent<BasePetScript>().SetToBomed();
                // The bomb task counts only for the player who threw it, like the cleaning task
                // above counts only for the player who cleaned.
                if (userId == UserMgr.i.MyUserId)
                {
                    //----------------------------日常任务-------------------------
                    TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_BOMB_TO_OTHER, 1, true, string.Empty, false);
                }
            }
        }
        
    }
    #region
    /// <summary>
    /// 设置道具的绘制队列，挡住地面
    /// </summary>
    /// <param name="trns"></param>
    /// <param name="addVal"></param>
    private void SetMaterialsQue(Transform trns, int addVal = 1)
    {
        // Sets every material on this transform and on all its children, recursively, to the
        // ground queue plus one. With a ground queue of 2000, each becomes 2001, so effects draw
        // over the ground. sharedMaterials is used, so other objects with the same materials are
        // affected too.
        if (trns == null) return;
        if (trns.renderer != null && trns.renderer.sharedMaterials != null)
        {
            for (int i = 0; i < trns.renderer.sharedMaterials.Length; i++)
            {
                Material mat = trns.renderer.sharedMaterials[i];
                if (mat != null)
                {
                    mat.renderQueue = GroudRenderQueue + addVal;
                }
            }
        }

        if (trns.renderer != null && trns.renderer.sharedMaterial != null)
        {
            trns.renderer.sharedMaterial.renderQueue = GroudRenderQueue + 1;
        }

        for (int i = 0; i < trns.childCount; i++)
        {
            SetMaterialsQue(trns.GetChild(i), 1);
        }
    }
    #endregion

    /// <summary>
    /// 使用设施消息到达
    /// </summary>
    /// <param name="baseDto"></param>
    public static void OnUseFacilitiesMsgArrive(BaseDto baseDto)
    {
        // Starts a facility action for another user's pet. Messages about the local user, and
        // users ParkMgr reports as busy, are ignored.
        ParkDto dataDto = baseDto.ParseDto<ParkDto>();
        int userId = dataDto.userId;
        int tUserId = dataDto.tUserId;
        int facilityId = dataDto.facilities_id;
        if (userId == UserMgr.i.MyUserId)
        {
            return;
        }
        if (ParkMgr.i.IsBusy(userId))
        {
            DebugTool.LogError("===================================处于忙的状态userid:" + userId.ToString() + ParkMgr.i.IsBusy(userId)
                + ", state:" + ParkMgr.i.GetParkState(userId));
            return;
        }

        ins.facilityMgr.UserFacility(userId, tUserId, ins.GetUserDog(userId.ToString()), facilityId);
    }
    /// <summary>
    /// 结束使用设施消息到达
    /// </summary>
    /// <param name="baseDto"></param>
    public static void OnEndUseFacilitiesMsgArrive(BaseDto baseDto)
    {
        // Ends another user's facility action. Messages about the local user are ignored.
        ParkDto dataDto = baseDto.ParseDto<ParkDto>();
        int userId = dataDto.userId;
        int tUserId = dataDto.tUserId;
        int facilityId = dataDto.facilities_id;
        if (userId == UserMgr.i.MyUserId)
        {
            return;
        }
        ins.facilityMgr.EndUserFacility(userId, tUserId, ins.GetUserDog(userId.ToString()), facilityId);
    }
    private void OnRunFinished()
    {
    }
    /// <summary>
    /// 移除离开玩家
    /// </summary>
    /// <param name="strUID"></param>
    public static void RemoveLeaveUser(string strUID)
    {
        // Removes a user who left the park. It returns unless the user is cached and a park is
        // live. It ends any facility use, closes InterUI if the local player was interacting with
        // that pet, and stops an ongoing interaction. It then destroys the pet and removes it from
        // both collections and from ParkMgr's block data.
        DebugTool.LogError("=========================================用户离开:" + strUID);

        if (!userDataDic.ContainsKey(strUID))
        {
            return;
        }
        if (ins == null) return;

        Transform userDogTrns = null;
        if (ins.userDogsDic.ContainsKey(strUID))
        {
            Transform userDog = ins.userDogsDic[strUID].transform;
            userDogTrns = userDog;
            NNPetAI petAI = ins.userDogsDic[strUID];
            if (petAI.parkFacilityController != null)
            {
                petAI.parkFacilityController.EndUse(petAI);
            }
           
            if (!petAI.mPetData.IsMy && InterUI.i != null && InterUI.i.BelongToCurInterOther(petAI))
            {
                TipMgr.i.Alert(string.Format(LocalLang.PLAYER_LEAVE_IN_INTER, ins.GetUserData(strUID).m_NickName));
                UIParent.RemoveUI<InterUI>();
            }

            if (ParkMgr.i.GetParkState(CommonUtils.ParseInt(strUID)) == ParkState.INTER) // 正在吃东西的时候则强制终止吃东西
            {
                // IsLeaveBreak makes CallbackInter skip sending the end-food message for an
                // interaction broken off by leaving.
                if (petAI.param is ParkDto) // 当吃东西的时候强制终止时表明玩家正在这么做
                {
                    ParkDto paramDto = petAI.param as ParkDto;
                    paramDto.IsLeaveBreak = true;
                }

                petAI.CallBackInter(); // 强制终止互动 // 一方强制离开的时候
                //清除掉双方生成的物品
                for (int i = GlobalParameters.Instance.itemTier.childCount - 1; i >= 0; i--)
                {
                    Transform ts = GlobalParameters.Instance.itemTier.GetChild(i);
                    if (ts.name.Contains(strUID) || ts.name.Contains(UserMgr.i.strMyUserId)) // 有其中一个人的id 则销毁它
                    {
                        DebugTool.LogError("===================玩家离开销毁物品" + ts.name);
                        UnityEngine.Object.DestroyImmediate(ts.gameObject); // 这里使用了即时销毁物体
                    }
                }
            }
        }

        if (null != userDogTrns)
        {
            DebugTool.LogError("=========================================直接销毁:" );
            // The pet is destroyed immediately, so it is gone before the dictionary entries are
            // removed.
            UnityEngine.Object.DestroyImmediate(userDogTrns.gameObject); // 这里使用了即时销毁
        }

        if (ins.userDogsDic.ContainsKey(strUID))
        {
            ins.userDogsDic.Remove(strUID);
        }

        if (ins.userDogsSortedList.ContainsKey(strUID))
        {
            ins.userDogsSortedList.Remove(strUID);
        }

        ParkMgr.i.RemoveBlockData(strUID);

    }


    /// <summary>
    /// Moves another user's pet toward the position in the message. The local user's own messages
    /// are skipped. The pet transform is passed as the callback parameter, so RunToTarget can reach
    /// its AI.
    /// </summary>
    public static void OnUseRun(BaseDto dto)
    {
        if (dto.userId == UserMgr.i.MyUserId)
        {
            return;
        }
        ParkDto data = dto as ParkDto;
        Vector3 pos = CommonUtils.ParseVector3(data.position);
        ins.RunToTargetPosition(ins.GetUserDog(dto.userId.ToString()), pos, 0.3f, RunToTarget, ins.GetUserDog(dto.userId.ToString()));
    }
    /// <summary>
    /// Called when the run ends. It sets the pet's AI state with NAIUtils.
    /// </summary>
    private static void RunToTarget(object param)
    {
        Transform ts = param as Transform;
        NNPetAI ai = ts.GetComponent<NNPetAI>();
        NAIUtils.SetState(ai, "ai", "zl_ai", null, null);
    }
    /// <summary>
    /// 穿衣服
    /// </summary>
    /// <param name="dto"></param>
    public static void OnCloth(BaseDto dto)
    {
        // Stores another user's new cloth string in the cache, then re-dresses that user's pet
        // with Dress. The local user's own messages are skipped.
        ParkDto data = dto as ParkDto;
        if (dto.userId == UserMgr.i.MyUserId)
        {
            return;
        }
        if (userDataDic.ContainsKey(dto.userId.ToString()))
        {
            userDataDic[dto.userId.ToString()].cloth = data.petsClothes;
            ins.Dress(dto.userId.ToString());
        }
    }
    /// <summary>
    /// 衣柜变化的时候触发
    /// </summary>
    /// <param name="putOn"></param>
    /// <param name="putOff"></param>
    public void DessDelegate(List<string> putOn, List<string> putOff)
    {
        // Called on wardrobe changes. It builds comma-separated id lists of clothes put on and
        // taken off, then sends them with the local user id. It returns if either list is null or
        // both are empty. For example, putOn a, b with empty putOff sends "a,b" and "".
        if (putOn == null || putOff == null || (putOn.Count == 0 && putOff.Count == 0)) return;
        string putOnStr = string.Empty;
        if (putOn != null)
        {
            for (int i = 0; i < putOn.Count; i++)
            {
                string sId = putOn[i];
                if (CommonUtils.IsEmpty(putOnStr))
                {
                    putOnStr += sId;
                }
                else
                {
                    putOnStr += ',' + sId;
                }
            }
        }
        string putOffStr = string.Empty;
        if (putOff != null)
        {
            for (int i = 0; i < putOff.Count; i++)
            {
                string sId = putOff[i];
                if (CommonUtils.IsEmpty(putOffStr))
                {
                    putOffStr += sId;
                }
                else
                {
                    putOffStr += ',' + sId;
                }
            }
        }
        ParkDto parkDto = GameTool.GetDto<ParkDto>();
        parkDto.putOnCloths = putOnStr;
        parkDto.putOffCloths = putOffStr;
        parkDto.userId = UserMgr.i.MyUserId;
        this.GetLogic<ParkLogic>().DessCloths(parkDto);
    }

    /// <summary>
    /// Hides ChatUI while the menu is open and shows it again when the menu closes.
    /// </summary>
    public void MenuStateDelegate(bool isOpen)
    {
        if (isOpen)
        {
            UIParent.HideUI<ChatUI>();
        }
        else
        {
            UIParent.RevealUI<ChatUI>();
        }
    }
    /// <summary>
    /// 切换聊天气泡消息到达
    /// </summary>
    /// <param name="dto"></param>
    public static void OnBubble(BaseDto dto)
    {
        // Updates only the cached bubble type for that user. Users not in userDataDic are ignored.
        ParkDto data = dto as ParkDto;
        DebugTool.LogError("================================收到设置气泡的消息dto.userId:" + data.userId + ", bubbleType:" + data.bubbleType);
        if (userDataDic.ContainsKey(dto.userId.ToString()))
        {
            userDataDic[dto.userId.ToString()].mChatBubbleType = data.bubbleType;
        }
    }
    /// <summary>
    /// 刷新block
    /// </summary>
    /// <param name="dto"></param>
    public void FreshBlock(BaseDto dto)
    {
        // Logs and returns for block messages that involve neither the local user as sender nor as
        // target.
        ParkDto data = dto.ParseDto<ParkDto>();
        if (data.userId != UserMgr.i.MyUserId && data.tUserId != UserMgr.i.MyUserId)
        {
            DebugTool.LogError("===================================别人的block消息userId:" + data.userId + ", tuserId:" + data.tUserId);
            return;
        }
    }

    /// <summary>
    /// The current rain or snow effect object. Setting a new one destroys the previous one, so at
    /// most one stays.
    /// </summary>
    GameObject weatherEffect = null;

    public Transform weatherEffectParent;
    /// <summary>
    /// Only shows the sun. The rain or snow object in weatherEffect is left as it is.
    /// </summary>
    public void SetSunnyDayEffect()
    {
        goSun.SetActive(true);
    }
    /// <summary>
    /// Hides the sun and loads the rain prefab. Any previous weather effect is destroyed before the
    /// new one is attached.
    /// </summary>
    public void SetRainyDayEffect(WeatherType currentWeather)
    {
        goSun.SetActive(false);
        GameObject weatherEffectPrefab = UnityTools.GetResources<GameObject>("Prefab/WeatherEffect/RainWithSplash_Park", true);
        if (weatherEffectPrefab != null)
        {
            if (weatherEffect != null)
            {
                GameObject.Destroy(weatherEffect);
                weatherEffect = null;
            }

            // Setting transform.parent keeps the world transform and changes the local values. The
            // prefab's local position, scale and rotation are saved first and restored after
            // reparenting, so the effect keeps its authored offsets under weatherEffectParent.
            Vector3 localPosition = weatherEffectPrefab.transform.localPosition;
            Vector3 localScale = weatherEffectPrefab.transform.localScale;
            Vector3 eulerAngles = weatherEffectPrefab.transform.localEulerAngles;

            weatherEffectPrefab.transform.parent = weatherEffectParent;
            weatherEffectPrefab.transform.localPosition = localPosition;
            weatherEffectPrefab.transform.localScale = localScale;
            weatherEffectPrefab.transform.localEulerAngles = eulerAngles;

            weatherEffect = weatherEffectPrefab;
           
           
        }
    }
    /// <summary>
    /// Works like SetRainyDayEffect, but loads the snow prefab.
    /// </summary>
    public void SetSnowyDayEffect(WeatherType currentWeather)
    {
        goSun.SetActive(false);
        GameObject weatherEffectPrefab = UnityTools.GetResources<GameObject>("Prefab/WeatherEffect/Snow_NoSplash_Park", true);
        if (weatherEffectPrefab != null)
        {
            if (weatherEffect != null)
            {
                GameObject.Destroy(weatherEffect);
                weatherEffect = null;
            }

            Vector3 localPosition = weatherEffectPrefab.transform.localPosition;
            Vector3 localScale = weatherEffectPrefab.transform.localScale;
            Vector3 eulerAngles = weatherEffectPrefab.transform.localEulerAngles;

            weatherEffectPrefab.transform.parent = weatherEffectParent;
            weatherEffectPrefab.transform.localPosition = localPosition;
            weatherEffectPrefab.transform.localScale = localScale;
            weatherEffectPrefab.transform.localEulerAngles = eulerAngles;

            weatherEffect = weatherEffectPrefab;


        }
    }
    /// <summary>
    /// Hides the sun only, like SetSunnyDayEffect leaving weatherEffect unchanged.
    /// </summary>
    public void SetCloudyDayEffect()
    {
        goSun.SetActive(false);
    }
   	
	/// <summary>
	/// 开始宠物互动
	/// </summary>
	/// <param name="dto">互动内容</param>
	public void StartInter(BaseDto dto)
	{
        // Starts an interaction between the sender's pet and the target's pet. It needs both pets
        // present and neither user busy. It refuses when the local user is the target and ParkMgr
        // reports the sender as blocked. The dto goes through StartInterAction and comes back as
        // the param in CallbackInter.
        ParkDto dataDto = dto.ParseDto<ParkDto>();
        NNPetAI myNN = GetUserDogAi(dataDto.userId.ToString());
        NNPetAI otherNN = GetUserDogAi(dataDto.tUserId.ToString());
        if (myNN == null || otherNN == null)
        {
            DebugTool.LogError("=========================================互动的狗不存在");
            return;
        }
        if (ParkMgr.i.IsBusy(dataDto.userId) || ParkMgr.i.IsBusy(dataDto.tUserId))
        {
            DebugTool.LogError("===================================处于忙的状态userid:" + dataDto.userId.ToString() + ParkMgr.i.IsBusy(dataDto.userId)
                + ", otherUserId:" + dataDto.tUserId.ToString() + ParkMgr.i.IsBusy(dataDto.tUserId));
            return;
        }

        // 你已经把他屏蔽了或者他已经屏蔽了你
        if (dataDto.tUserId == UserMgr.i.MyUserId && ParkMgr.i.IsBlock(dataDto.userId))
        {
            DebugTool.LogError("=====================================你已经把他屏蔽了或者他已经屏蔽了你 这里是bug");
            return;
        }
        // 发起互动
        if(otherNN.mPetData.IsMy) 
        {
            // When the target pet is the local player's, the stored interaction value for the pair
            // is replaced with the sender's interVal and saved.
            InterData interData = InterMgr.i.GetInterData(otherNN.mPetData.m_PetId, myNN.mPetData.m_PetId);
            DebugTool.LogError("=========================更新互动数据interdata.val:" + interData.val + ", parkDto.interVal:" + dataDto.interVal);
            interData.val = dataDto.interVal; // 以对方的互动值为准
            InterMgr.i.Save();
        }


        PetAICtrl.i.StartInterAction(myNN, otherNN, dataDto.interCmd, CallbackInter, dataDto);
    }
    /// <summary>
    /// 收到终止吃食物消息
    /// </summary>
    /// <param name="dto"></param>
    public void EndInterFood(BaseDto dto)
    {
        // Stops the sender's pet interaction when the other side reports that eating ended.
        // Nothing happens if either pet is missing.
        ParkDto dataDto = dto.ParseDto<ParkDto>();
        NNPetAI myNN = GetUserDogAi(dataDto.userId.ToString());
        NNPetAI otherNN = GetUserDogAi(dataDto.tUserId.ToString());
        if (myNN == null || otherNN == null)
        {
            DebugTool.LogError("=========================================互动的狗不存在myNN:" + myNN + ", otherNN:" + otherNN);
            return;
        }

        myNN.CallBackInter();
    }
    /// <summary>
    /// 互动回调
    /// </summary>
    /// <param name="callbackParam"></param>
    public void CallbackInter(NAICallbackDelegateParam callbackParam)
    {
        // Runs when an interaction finishes. If the local user started it with a bag item and it
        // was not broken off by someone leaving, the end-food message is sent so the other side
        // stops too. Both users' park states are then reset to NONE, which frees them for new
        // interactions.
        ParkDto param = callbackParam.param as ParkDto;
        DebugTool.LogError("=========================互动回调:userId:" + param.userId + ", tuserId:" + param.tUserId);
        if (param.userId == UserMgr.i.MyUserId && !CommonUtils.IsEmpty(param.bagItemId) && !param.IsLeaveBreak) // 只需要告诉消息，让对方的消息也跟着终止
        {
            DebugTool.LogError("=========================发送终止吃食的消息:");
            this.GetLogic<ParkLogic>().SendEndInterFood(param);
        }
        //解锁互动ui
        ParkMgr.i.SetParkState(param.userId, ParkState.NONE);
        ParkMgr.i.SetParkState(param.tUserId, ParkState.NONE);
        
    }


    /// <summary>
    /// Hides the marker that Awake also hides at start.
    /// </summary>
    public void EndMove()
    {
        GameTool.SetActive(ins.marker, false);
    }
}
