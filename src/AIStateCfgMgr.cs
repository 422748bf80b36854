/*
 * Loads AI states from an XML resource once, then builds the state graph that decides which
 * state-to-state moves are allowed and which transition action plays for each. Parsing fills each
 * state's outgoing list. AfterParseXML then derives the incoming lists and builds a full table
 * with one AITransData for every ordered pair of loaded states. It attaches transition actions
 * taken from AIActionCfgMgr and fills reverse moves that have no action from their opposite, so
 * the action config must already be loaded. CanTrans and GetTransData answer queries against the
 * finished table.
 */
using System;
using System.Text;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
public class AIStateCfgMgr
{
	private static bool mIsLoad = false;
	private static AIStateCfgMgr _i = null;
	public static AIStateCfgMgr i {
		get {
			if (_i == null) {
				_i = new AIStateCfgMgr ();
			}

			return _i;
		}
	}
	
	public static void GC ()
	{
		if (i != null) {
			i.mStateDict.Clear ();
			mIsLoad = false;
			DebugTool.Log ("______销毁AIStateCfgMgr完成");
		}
	}
	
	private Dictionary<int,AIStateProp> mStateDict = new Dictionary<int, AIStateProp> ();
	/// <summary>
	/// The row key is the source state id and the column key is the target state id.
	/// </summary>
	private Dictionary<int, Dictionary<int, AITransData>> mTransTable = new Dictionary<int, Dictionary<int, AITransData>> ();
	
	public void Init ()
	{
		xml = UnityTools.GetResources<string> ("xml/newAI/cfg_aistate",true);
	}
	
	public string xml {
		set {
			if (mIsLoad) {
				return;
			}
			if (CommonUtils.IsEmpty (value)) {
				return;
			}
			XmlNode root = XMLFactory.ParseXML (value);
			
			foreach (XmlNode item in root.ChildNodes) {
				AIStateProp p = new AIStateProp();
				foreach (XmlAttribute attr in item.Attributes) {
					string v = attr.Value;
					switch (attr.Name) {
						case "id":
							p.mId = CommonUtils.ParseInt (v);
							break;
						case "name":
							p.mName = v;
							break;
						case "des":
							p.mDes = v;
							break;
						case "loop":
							p.mLoop = CommonUtils.ParseInt (v) == 1 ? true : false;
							break;
						case "idle":
							// An empty idle attribute is stored as -1, meaning no idle action.
							if (CommonUtils.IsEmpty (v)) {
								p.mIdleActionID = -1;
							} else {
								p.mIdleActionID = CommonUtils.ParseInt (v);
							}
							break;
						case "type":
							p.mType = (AIStateType)CommonUtils.ParseInt (v);
							break;
						case "outs":
							// For example "2,3,,4" adds 2, 3 and 4; empty pieces are skipped, but
							// repeated ids are kept.
							if (!CommonUtils.IsEmpty (v)) {
								string[] validStateArray = v.Split (new char[]{','});
								if (validStateArray != null) {
									for (int g = 0; g < validStateArray.Length; g++) {
										string validState = validStateArray [g];
										if (!CommonUtils.IsEmpty (validState)) {
											int state = CommonUtils.ParseInt (validState);
											p.mValidOuts.Add (state);
										}
									}
								}
							}
							break;
					}
				}
				mStateDict [p.mId] = p;
			}
			
			mTotalStateCount = mStateDict.Count;
			DebugTool.Log ("______加载和解析AIStateCfgMgr完成 共有", mTotalStateCount, "个状态");
			mIsLoad = true;
			
			// Runs only after every state is in the dictionary, because the graph steps look
			// states up by the ids listed in other states' outs.
			this.AfterParseXML ();
		}
	}
	
	void AfterParseXML ()
	{
		foreach (AIStateProp prop in mStateDict.Values) {
			for (int g = 0; g < prop.mValidOuts.Count; g++) {
				// Relies on every id listed in outs naming a loaded state, since the looked-up
				// prop is used directly.
				AIStateProp p = GetDataById (prop.mValidOuts [g]);
				p.mValidIns.Add (prop.mId);
			}
		}
		this.InitTransTable ();
		this.AddTransActionToTable ();
		this.CheckConverseTransAction ();
	}
	public void SwitchAI (string name)
	{
	}
	
	public int mTotalStateCount { get; set; }
	
	public bool HasState (int id)
	{
		return mStateDict.ContainsKey (id);
	}
	
	public AIStateProp GetDataById (int id)
	{
		if (HasState (id)) {
			return mStateDict [id];
		}
		DebugTool.LogWarning ("没有该状态数据 ", id);
		return null;
	}
	
	// 每种状态到每种状态的过渡数据表
	// x -> y
	private void InitTransTable ()
	{
		// Self pairs such as 2->2 also get an entry, which is allowed only if a state lists itself
		// in outs.
		foreach (int stateId in mStateDict.Keys) {
			// init row
			mTransTable [stateId] = new Dictionary<int, AITransData> ();
			foreach (int otherStateId in mStateDict.Keys) {
				AITransData data = new AITransData (stateId, otherStateId);
				// 判断是否可以直接相关
				if (GetDataById (stateId).mValidOuts.Contains (otherStateId)) {
					// Whether a move is allowed depends only on the source's outs; the target's
					// ins are not consulted.
					data.mCanTrans = true;
				}
				mTransTable [stateId] [otherStateId] = data;
			}
		}
	}
	
	private void AddTransActionToTable ()
	{
		List<AIActionProp> actList = AIActionCfgMgr.i.GetTransActionList ();
		
		DebugTool.Log ("共有", actList.Count, "个过渡动画");
		
		foreach (AIActionProp act in actList) {
			foreach (FromToData d in act.mFromToList) {
				// Both ids of each pair index the table directly, so they must be loaded states.
				// The action is attached only where that direction is allowed, and a later action
				// for the same pair replaces an earlier one.
				AITransData data = mTransTable [d.mFromStateId] [d.mToStateId];
				if (data.mCanTrans) {
					data.mTransActionId = act.mId;
				}
				
				AITransData converseData = mTransTable [d.mToStateId] [d.mFromStateId];
			}
		}
	}
	
	// 单向转换 if(a->b) b->a双向转换
	// 有的transacion只是a到b的单向，b到a没有，但是反向转换是开放的。
	private void CheckConverseTransAction() {
		// Checks every pair of loaded state ids. For example, if 1->2 is allowed with
		// action 5 and 2->1 is allowed with none, then 2->1 gets 5 and is marked converse.
		foreach (int i in mStateDict.Keys){
			foreach (int j in mStateDict.Keys){
				AITransData data1 = mTransTable[i][j];
				AITransData data2 = mTransTable[j][i];
				if (data1.mCanTrans && data1.mTransActionId == -1
					&& data2.mCanTrans && data2.mTransActionId != -1){
					
					// data1的转换action是反向转换data2的action
					data1.mTransActionId = data2.mTransActionId;
					data1.mIsConverse = true;
				}
			}
		}
	}
	
	private string LogTransTable ()
	{
		StringBuilder s = new StringBuilder ();
		s.AppendFormat ("[TransTable]: \n");
		foreach (int rowKey in mTransTable.Keys) {
			foreach (int columKey in mTransTable[rowKey].Keys) {
				AITransData data = mTransTable [rowKey] [columKey];
				s.AppendFormat (" {0}_{1} ", data.mCanTrans, data.mTransActionId);
			}
			s.AppendFormat ("\n");
		}

		return s.ToString ();
	}
	
	public bool CanTrans (int fromStateId, int toStateId)
	{
		// A pair with an unknown state on either side counts as not allowed and is logged.
		if (mTransTable.ContainsKey (fromStateId) && mTransTable [fromStateId].ContainsKey (toStateId)) {
			AITransData data = mTransTable [fromStateId] [toStateId];
			return data.mCanTrans;
		}
		
		DebugTool.Log ("不能从 ", fromStateId, " 状态到 ", toStateId, " 状态");
		
		return false;
	}
	
	public AITransData GetTransData (int fromStateId, int toStateId)
	{
		// Returns null for an unknown pair, so callers must check the result before reading its
		// fields.
		if (mTransTable.ContainsKey (fromStateId) && mTransTable [fromStateId].ContainsKey (toStateId)) {
			return mTransTable [fromStateId] [toStateId];
		}
		DebugTool.LogWarning ("不能从 ", fromStateId, " 状态到 ", toStateId, " 状态");
		return null;
	}
}

public class AIStateProp{
	
	public AIStateProp(){}
	
	public int mId { get; set; }
	public string mName { get ; set; }
	public string mDes{ get; set; }
	public bool mLoop{ get; set; }
	public int mIdleActionID{ get; set; }

	public AIStateType mType { get; set; }
	public List<int> mValidOuts = new List<int>();
	public List<int> mValidIns = new List<int>();
	/// <summary>
	/// True when the state lists at least one allowed target.
	/// </summary>
	public bool mHasOut{ get{
			return mValidOuts.Count != 0; 
		}
	}
	/// <summary>
	/// Filled only by AfterParseXML, so it is false for every state until the graph is built.
	/// </summary>
	public bool mHasIn{
		get{
			return mValidIns.Count != 0;
		}
	}
	
	public string Log(){
		StringBuilder s = new StringBuilder();
		s.AppendFormat("[AI状态] {0}, {1}, {2}, {3}, {4}, ", mId, mName, mDes, mLoop,mIdleActionID);
		
		s.Append(" [Outs]: ");
		for (int g = 0; g < mValidOuts.Count; g++){
			s.AppendFormat("{0}, ", mValidOuts[g]);
		}

		s.Append(" [Ins]: ");
		for (int g = 0; g < mValidIns.Count; g++){
			s.AppendFormat("{0}, ", mValidIns[g]);
		}
		return s.ToString();
	}
}


public class AITransData{
	/// <summary>
	/// Starts as not allowed, with -1 as the no-action marker that CheckConverseTransAction tests
	/// for.
	/// </summary>
	public AITransData(int from, int to){
		mFromStateId = from;
		mToStateId = to;
		mCanTrans = false;
		mTransActionId = -1;
		mIsConverse = false;
	}

	public AITransData(int from, int to, bool bTrans, int transId){
		mFromStateId = from;
		mToStateId = to;
		mCanTrans = bTrans;
		mTransActionId = transId;
		mIsConverse = false;
	}

	public int mFromStateId { get; set; }
	public int mToStateId { get; set; }
	public bool mCanTrans { get; set; }
	/// <summary>
	/// -1:代表不是简单的过渡动画 
	/// 两种情况
	/// 1. 通过说明表内的动画过渡
	/// 2. 通过留白方式
	/// </summary>
	/// <value>The trans action identifier.</value>
	public int mTransActionId { get; set; }
	/// <summary>
	/// 是反向转换
	/// </summary>
	public bool mIsConverse { get; set; }
}
