/*
 * Drives one park facility. A local click or a server-driven ForceUseFacility binds a pet AI to
 * this controller and starts a facility AI, created from the type that ParkFacilityCfg maps the
 * facility data to. Only one pet holds the facility at a time, tracked in curPetAI. When the
 * facility AI finishes, it calls CallBackEndAI with the user id; for the local user this grants
 * experience and raises the selected pet's emotion value. The callback then clears the park state
 * and releases the facility through EndUse. SetFacilityData must run before any play, because
 * facilityType comes from it.
 */
using UnityEngine;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using System;

public class ParkFacilityController : MonoBehaviour
{
    public Vector3 vec3Start;
    public Vector3 vec3End;
    public Vector3 vec3StartRorate;
    public Vector3 vec3EndRorate;
    public Vector3[] points;
    public Vector3[] rotateVec;
    /// <summary>
    /// Runtime type of the facility AI; Activator.CreateInstance needs it to have a public
    /// parameterless constructor.
    /// </summary>
    System.Type facilityType;
    Park parkSrc;
    Transform petsTranformRoot;
    ParkFacilityData facilityData;


    /// <summary>
    /// The pet currently using the facility; null means free. It is set in Play and cleared in
    /// EndUse.
    /// </summary>
    NNPetAI curPetAI;

    public void SetFacilityData(ParkFacilityData data)
    {
        facilityData = data;
        facilityType = ParkFacilityCfg.i.GetType(data);
    }
    void Awake()
    {
        parkSrc = NGUITools.FindInParents<Park>(transform);
        // Goes three parents up from this transform and looks for a child named PetsTranformRoot,
        // so this lookup depends on that exact hierarchy depth.
        petsTranformRoot = transform.parent.parent.parent.FindChild("PetsTranformRoot");
    }

    private void OnClick()
    {
        DebugTool.LogError("===================================点击"+facilityData.name+", inuse:"+InUse());
        // The checks run in order: facility occupied, local user already busy (which also shows a
        // hint), then a dropped socket; any failure returns before anything is sent.
        if (InUse())
        {
            return;
        }
        if (ParkMgr.i.CheckBusyAndHint(UserMgr.i.MyUserId))
        {
            return;
        }
        if (!GameBridge.yxClient.socketManager.IsConnected)
        {
            TipMgr.i.Alert(LocalLang.LOST_CONNECT);
            return;
        }
        Park.ins.EndMove();
        DebugTool.LogError("===============================================ClickQuitYouYouCall: 没人在用");
        var userAI = Park.ins.GetUserDogAi(UserMgr.i.strMyUserId);

        //开始使用秋千
        ParkMgr.i.SetParkState(UserMgr.i.MyUserId, ParkState.FACILITY);
        // Local playback starts before the UseFacilities request is sent; on this path tUserId is
        // sent as 0.
        Play(userAI);

        ParkDto dto = new ParkDto();
        dto.userId = UserMgr.i.MyUserId;
        dto.facilities_id = facilityData.id;
        dto.tUserId = 0;
        GameBridge.logicMgr.GetLogic<ParkLogic>().UseFacilities(dto);
    }

    private void Play(NNPetAI petAI)
    {
        curPetAI = petAI;
        curPetAI.parkFacilityController = this;

        DebugTool.LogError("=====================================设置了isused");
        // The as cast in CreateParkFacilityAI yields null if facilityType does not derive from
        // ParkFacilityBaseAI.
        ParkFacilityBaseAI AI = CreateParkFacilityAI();

        // The user id is boxed into an object array, handed back unchanged to CallBackEndAI and
        // unboxed there with an int cast.
        var objs = new object[] { petAI.mPetData.userId };
        AI.StartPlay(petAI, new SimpleCall(CallBackEndAI), objs, this);
    }


    private ParkFacilityBaseAI CreateParkFacilityAI()
    {
        var obj = Activator.CreateInstance(facilityType);
        var AI = obj as ParkFacilityBaseAI;
        return AI;
    }


    public void ForceUseFacility(int userId, int t_user_id, Transform userDog)
    {
        if (InUse())
        {
            DebugTool.LogError("=================================服务器返回消息 已经有人使用了");
            return;
        }
        Play(userDog.GetComponent<NNPetAI>());
    }

    private bool InUse()
    {
        return curPetAI != null;
    }

    private void CallBackEndAI(object param)
    {
        Debug.LogError("start AI call Back =========================");
        object[] objs = param as object[];
        int curUserId = (int)objs[0];


        if (curUserId == UserMgr.i.MyUserId)
        {
            int energyValue = UserMgr.i.MyUserData.CurSelPetData.m_emotion.mValue;
            // The reward is granted only while the current emotion value does not exceed its
            // maximum.
            if (energyValue <= UserMgr.i.MyUserData.CurSelPetData.m_emotion.mMax)
            {

#region 增加经验值

                // A fixed 2 experience points is spawned as a pickup at the local user's dog.
                int add_exp = 2;
                GameHelper.GetPropManager().CreatPickedExp(0, 0, add_exp, Park.ins.GetUserDog(UserMgr.i.strMyUserId), UserMgr.i.MyUserData.CurSelPetData.m_PetId);

#endregion

#region 发送消息
                //通知服务器更新
                int desEnergyValue = energyValue + facilityData.emotion;
                // Clamps to the maximum. For example, value 90, facility emotion 20 and max 100
                // give 110, which is clamped to 100, so AddValue receives 10.
                if (desEnergyValue > UserMgr.i.MyUserData.CurSelPetData.m_emotion.mMax)
                {
                    desEnergyValue = UserMgr.i.MyUserData.CurSelPetData.m_emotion.mMax;
                }
                UserMgr.i.MyUserData.CurSelPetData.m_emotion.AddValue(desEnergyValue - energyValue);
                PetCareMgr.i.SendPetTouchMsg(UserMgr.i.MyUserData.CurSelPetData);
#endregion
            }

            // The park state is cleared whether or not the reward ran.
            ParkMgr.i.SetParkState(UserMgr.i.MyUserId, ParkState.NONE);
        }
        else
        {
            ParkMgr.i.SetParkState(curUserId, ParkState.NONE);
        }


        EndUse(curUserId);
    }

    private void EndUse(int userId)
    {
        // A callback for a user other than the current holder is ignored, so it cannot release
        // another pet's session.
        if (curPetAI != null && curPetAI.mPetData.userId != userId)
        {
            return;
        }
        //还原为初始状态
        Reset();

        if (curPetAI != null)
        {
            // Unlinks the pet AI's back reference before curPetAI is dropped.
            curPetAI.parkFacilityController = null;
        }
        curPetAI = null;
    }

    /// <summary>
    /// 由停放界面退出不需要向服务器发送消息
    /// </summary>
    /// <param name="petAI"></param>
    public void EndUse(NNPetAI petAI)
    {
        // Releases through the user-id overload without any server message; a null pet or null pet
        // data does nothing.
        if (petAI == null) { return; }
        if (petAI.mPetData != null)
        {
            this.EndUse(petAI.mPetData.userId);
        }
    }


    /// <summary>
    /// Hook for subclasses to return the facility's visuals to their initial pose; it is empty
    /// here.
    /// </summary>
    protected virtual void Reset()
    {

    }

   
}
