/*
 * Maps each scene state to a StateBase that holds the scene to load and optional leave and enter
 * delegates. Switch looks up the target state, runs the current state's leave event, loads the
 * target's scene through GameTool.LoadLevel and then runs the target's enter event. GetState
 * exposes the entries so that callers can attach those delegates.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

public class StateBase
{
    private string mSceneName;

    public StateBase(string sceneName)
    {
        mSceneName = sceneName;
    }

    public string sceneName
    {
        get
        {
            return mSceneName;
        }
    }

    public delegate void OnSwitchState();
    public OnSwitchState OnLeaveEvent;
    public OnSwitchState OnEnterEvent;

    public void Leave()
    {
        // Both events are optional, and an unset delegate is skipped.
        if (OnLeaveEvent != null)
        {
            OnLeaveEvent();
        }
    }

    public void Enter()
    {
        if (OnEnterEvent != null)
        {
            OnEnterEvent();
        }
    }
}

public class SwitchState
{
    private Dictionary<StateManager.SceneState, StateBase> mStateDic = new Dictionary<StateManager.SceneState, StateBase>();

    public SwitchState()
    {
        mStateDic[StateManager.SceneState.Global] = new StateBase("Global");

        // Lobby, BathRoom, BedRoom and Yard share the House scene, but each gets its own
        // StateBase, so their events are attached separately.
        mStateDic[StateManager.SceneState.Lobby] = new StateBase("House");
        mStateDic[StateManager.SceneState.BathRoom] = new StateBase("House");
        mStateDic[StateManager.SceneState.BedRoom] = new StateBase("House");
        mStateDic[StateManager.SceneState.Yard] = new StateBase("House");

        mStateDic[StateManager.SceneState.Street] = new StateBase("Street");
        mStateDic[StateManager.SceneState.Park] = new StateBase("Park");
        mStateDic[StateManager.SceneState.Beauty] = new StateBase("Beauty");

        mStateDic[StateManager.SceneState.CharmShowTime] = new StateBase("CharmShowTime");

        mStateDic[StateManager.SceneState.Race] = new StateBase("Race");
        mStateDic[StateManager.SceneState.BroadJump] = new StateBase("BroadJump");
        mStateDic[StateManager.SceneState.TravelScene] = new StateBase("TravelScene");
    }

    public void Switch(StateManager.SceneState fromState, StateManager.SceneState toState)
    {
        StateBase leaveState = null;
        StateBase enterState = null;
        // An unknown toState makes the whole call do nothing, including the leave event. An
        // unknown fromState only skips the leave step.
        if (mStateDic.TryGetValue(toState, out enterState))
        {
            if (mStateDic.TryGetValue(fromState, out leaveState))
            {
                leaveState.Leave();
            }

            DebugTool.LogError("Application.isLoadingLevel : " + Application.isLoadingLevel
                + ", Application.loadedLevelName : " + Application.loadedLevelName
                + ", tState.sceneName : " + enterState.sceneName,
                ", fromState : ", fromState,
                ", toState : ", toState);
            // The scene is loaded even when fromState and toState map to the same scene, and Enter
            // runs as soon as the load call returns.
            Com.Zalsafen.Game.Tool.GameTool.LoadLevel(enterState.sceneName);
            enterState.Enter();
        }
    }

    public StateBase GetState(StateManager.SceneState state)
    {
        StateBase stateBase = null;
        if (mStateDic.TryGetValue(state, out stateBase))
        {
            return stateBase;
        }
        // Returns null for a state that the constructor did not register.
        return null;
    }
}
