/*
 * A Unity component that queues scene-state changes and applies them on a timer. SetState records
 * one wanted state. RepeatUpdate, which Awake schedules every half second, passes that state to
 * DoSwitchState. DoSwitchState calls SwitchState.Switch with the current and target states, sets
 * GlobalParameters.CurLocation for recognised scenes, and makes the target the current state.
 * GetInstance returns the last instance that ran Awake, so it is null until one has.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;

public class StateManager : MonoBehaviour
{
    /// <summary>
    /// The members after Lobby take implicit values (Lobby2Floor is 3, TravelScene 13, End 14), so
    /// inserting a member renumbers every member after it.
    /// </summary>
    public enum SceneState
    {
        Invalid = 0,
        Global = 1,			//全局的。必须有
        Lobby = 2,			//主界面
        Lobby2Floor,		//2楼
        BathRoom,			//浴室
        BedRoom,			//卧室
        Yard,				//庭院
        Street,				//街道
        Park,				//公园
        Beauty,				//美容
        CharmShowTime,		//选美
        Race,				//赛跑
        BroadJump,			//跳远

        TravelScene,		//旅游

        End,
    };

    private static StateManager sm_instance = null;
    public static StateManager GetInstance()
    {
        return sm_instance;
    }


    private StateManager.SceneState m_wantedState;
    private StateManager.SceneState mLastState;
    private StateManager.SceneState _mCurrentState;
    public SwitchState m_switchState = new SwitchState();

    private void Awake()
    {
        sm_instance = this;
        // The first check runs after 0.5 seconds and then every 0.5 seconds, so a requested switch
        // can wait up to half a second.
        InvokeRepeating("RepeatUpdate", 0.5f, 0.5f);
    }

    private void RepeatUpdate()
    {
        if (m_wantedState != StateManager.SceneState.Invalid)
        {
            DoSwitchState(m_wantedState);
            m_wantedState = StateManager.SceneState.Invalid;
            // This runs after DoSwitchState has already set mCurrentState to the target, so
            // lastState ends up equal to the state just entered.
            mLastState = mCurrentState;
        }
    }

    public StateManager.SceneState lastState
    {
        set { mLastState = value; }
        get { return mLastState; }
    }
    private StateManager.SceneState mCurrentState
    {
        set { _mCurrentState = value; }
        get { return _mCurrentState; }
    }
    public StateManager.SceneState CurrentState
    {
        get { return _mCurrentState; }
    }
    public void EnablePowerSaving(bool on)
    {
    }

    /// <summary>
    /// Only the current state is reset; a pending wanted state and lastState are left as they are.
    /// </summary>
    public void ResetState()
    {
        mCurrentState = StateManager.SceneState.Invalid;
    }

    public void SetState(StateManager.SceneState dest)
    {
        // While a switch is pending, later requests are dropped, so the first request wins until
        // the next tick applies it.
        if (m_wantedState != StateManager.SceneState.Invalid)
            return;

        m_wantedState = dest;
    }

    /// <summary>
    /// Waits for the end of the frame and then switches. Unlike RepeatUpdate, it saves the previous
    /// state into mLastState before switching.
    /// </summary>
    IEnumerator WaitToSwitch()
    {
        yield return new WaitForEndOfFrame();

        if (m_wantedState != StateManager.SceneState.Invalid)
        {
            mLastState = mCurrentState;
            DoSwitchState(m_wantedState);
            m_wantedState = StateManager.SceneState.Invalid;
        }
    }

    protected void DoSwitchState(StateManager.SceneState dest)
    {

        DebugTool.LogError("---------------------------------------- DoSwitchState mCurrentState : ", mCurrentState, ", dest : ", dest);

        bool isChange = true;
        Location location = Location.None;
        // Global does not call Switch and sets no location.
        if (dest == StateManager.SceneState.Global)
        {
            EnablePowerSaving(true);
            isChange = false;

        }
        else if (dest == StateManager.SceneState.Lobby)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Lobby;

            EnablePowerSaving(true);

        }
        else if (dest == StateManager.SceneState.Lobby2Floor)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Lobby2;

            EnablePowerSaving(true);

        }
        else if (dest == StateManager.SceneState.BathRoom)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.BathRoom;
            EnablePowerSaving(true);

        }
        else if (dest == StateManager.SceneState.BedRoom)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.BedRoom;
            EnablePowerSaving(true);

        }
        else if (dest == StateManager.SceneState.Yard)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Yard;
            EnablePowerSaving(true);
        }
        else if (dest == StateManager.SceneState.Street)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Street;
            EnablePowerSaving(true);

        }
        else if (dest == StateManager.SceneState.Park)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Park;
            EnablePowerSaving(true);
        }
        else if (dest == StateManager.SceneState.Beauty)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Beauty;
            EnablePowerSaving(true);
        }
        else if (dest == StateManager.SceneState.CharmShowTime)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.CharmShowTime;
            EnablePowerSaving(true);
        }
        else if (dest == StateManager.SceneState.Race)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Race;
            EnablePowerSaving(true);
        }
        else if (dest == StateManager.SceneState.BroadJump)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.BroadJump;
            EnablePowerSaving(true);
        }

        else if (dest == StateManager.SceneState.TravelScene)
        {
            m_switchState.Switch(mCurrentState, dest);
            location = Location.Travel;
            EnablePowerSaving(true);
        }
        else
        {
            // Any other value, such as Invalid or End, is only logged as an error.
            isChange = false;
            UnityEngine.Debug.LogError("cant change state to " + dest.ToString());
        }


        DebugTool.LogError("---------------------------------------- isChange " + isChange);

        // The location is updated only for switches that reached one of the scene branches.
        if (isChange && location != Location.None)
        {
            GlobalParameters.CurLocation = location;
        }

        // Set for every dest, including Global and unrecognised values, so CurrentState always
        // reflects the last request processed.
        mCurrentState = dest;
    }

    public StateBase GetStateBase(StateManager.SceneState state)
    {
        return m_switchState.GetState(state);
    }
}
