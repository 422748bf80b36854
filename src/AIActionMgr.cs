/*
 * Holds runtime action objects keyed by the id of the config entry each was built from. AddData
 * binds an action to its prop, initializes it and stores it. GetDataById looks an action up, and
 * on a miss it logs a warning and returns null.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
public class AIActionMgr{
	private static AIActionMgr _i;
	public static AIActionMgr i{
		get{
			if (_i == null){
				_i = new AIActionMgr();
			}
			return _i;
		}
	}
	public static void GC(){
		if (i != null){
			i.mActions.Clear();
		}
	}
	/// <summary>
	/// id-to-action data
	/// </summary>
	private Dictionary<int, BaseAIAction> mActions = new Dictionary<int, BaseAIAction>();
	private void Log(){
		for (int i = 1; i <= AIActionCfgMgr.i.mTotalActCount; i++){
			BaseAIAction baseAct = GetDataById(i);
			AIActionProp prop = AIActionCfgMgr.i.GetDataById(i);
			DebugTool.Log("[act] ", i, "_", baseAct.mId, "_",baseAct.GetKey()," ",  prop.Log());
		}
	}

	bool HasAct(int id){
		return mActions.ContainsKey(id);
	}
	public BaseAIAction GetDataById(int id){
		if (HasAct(id)){
			return mActions[id];
		}
		DebugTool.LogWarning("没有该动作对象 ", id);
		return null;
	}

	public void AddData(AIActionProp prop, BaseAIAction action){
		int id = prop.mId;
		// An id already present keeps its first action; the new one is neither bound nor
		// initialized.
		if (!HasAct(id)){
			action.mId = id;
			action.mProp = prop;
			action.Init();
			mActions[id] = action;
		}
	}
}
