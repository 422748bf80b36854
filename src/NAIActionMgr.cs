using System;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

public class NAIActionMgr
{
	private static NAIActionMgr _i;

	/// <summary>
	/// Creates the instance on the first read; later reads return the same object.
	/// </summary>
	public static NAIActionMgr i {
		get {
			if (_i == null) {
				_i = new NAIActionMgr ();
			}
			return _i;
		}
	}

	/// <summary>
	/// Action definitions keyed by name, filled by the xml setter; a later node with the same name
	/// replaces the earlier one.
	/// </summary>
	private Dictionary<string, NAIActionProp> propNameDict = new Dictionary<string, NAIActionProp> ();
	/// <summary>
	/// Every parsed action whose type is FACE or FLY, in parse order; an action replaced by name in
	/// propNameDict stays in this list.
	/// </summary>
	public List<NAIActionProp> blendActionList = new List<NAIActionProp>();



	/// <summary>
	/// Transition actions keyed first by the action type being left, then by the type being
	/// entered; built by crossXML.
	/// </summary>
	private Dictionary<NEActionType, Dictionary<NEActionType, List<NAIActionProp>>>
		actionTypeChangeCrossLDict = new Dictionary<NEActionType, Dictionary<NEActionType, List<NAIActionProp>>> ();

	private NAIActionMgr ()
	{
	}

	/// <summary>
	/// Gets the cross action.
	/// </summary>
	/// <returns>The cross action.</returns>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public List<NAIActionProp> GetCrossAction (NAIActionProp from,NAIActionProp to)
	{
		if (from == null || to == null || from.actionType == to.actionType) {
			return null;
		}
		List<NAIActionProp> results= GetCrossActionInteral(from,to);
		return results;
	}

	/// <summary>
	/// Two-level lookup in which a missing outer or inner key gives null, not an empty list; for
	/// from type 1 and to type 2 it returns the list stored for a node with from="1" and to="2".
	/// </summary>
	private List<NAIActionProp> GetCrossActionInteral(NAIActionProp from,NAIActionProp to)
	{
		if (from == null || to == null || from.actionType == to.actionType) {
			return null;
		}
		if (!actionTypeChangeCrossLDict.ContainsKey(from.actionType)) {
			return null;
		}
		if (!actionTypeChangeCrossLDict[from.actionType].ContainsKey(to.actionType)) {
			return null;
		}
		return actionTypeChangeCrossLDict[from.actionType][to.actionType];
	}



	#region 与Behavior相关方法
	/// <summary>
	/// Null for an empty name or one the xml setter never loaded.
	/// </summary>
	public NAIActionProp GetActionProp (string name)
	{
		if (CommonUtils.IsEmpty (name) || !propNameDict.ContainsKey (name)) {
			return null;
		}
		return propNameDict [name];
	}

	public bool HasNextAction (string name){
		return HasNextAction (GetActionProp (name));
	}

	public bool HasNextAction (NAIActionProp prop){
		// True only when next is non-empty and names a loaded action, so a next naming an unknown
		// action counts as none.
		return prop != null && !CommonUtils.IsEmpty(prop.next)&& propNameDict.ContainsKey(prop.next);
	}
	/// <summary>
	/// The named action must exist, because its next field is read directly; an empty or unknown
	/// next gives null.
	/// </summary>
	public NAIActionProp GetNextActionProp(string name){
		string act= GetActionProp(name).next;
		if (CommonUtils.IsEmpty(act)) {
			return null;
		}
		return GetActionProp (act);
	}

	public NAIAnimProp GetRandomAnimProp(string name){
		return GetRandomAnimProp (GetActionProp (name));
	}

	private NAIAnimProp GetRandomAnimProp(NAIActionProp actionProp){
		NAIAnimProp[] anims = actionProp.anims;
		int idx = CommonUtils.GetRandomInt(0, anims.Length);
		return anims [idx];
	}

	/// <summary>
	/// Start, loop and end animations sit at fixed positions 0, 1 and 2 of the anims attribute, so
	/// these accessors need an action with at least three entries.
	/// </summary>
	public NAIAnimProp GetStartAnimProp(string name){
		return GetActionProp (name).anims [0];
	}
	public NAIAnimProp GetLoopAnimProp(string name){
		return GetActionProp (name).anims [1];
	}
	public NAIAnimProp GetEndAnimProp(string name){
		return GetActionProp (name).anims [2];
	}
	#endregion

	#region ActionLoopMgr
	private Dictionary<string, NAIActionParam> todoAction = new Dictionary<string, NAIActionParam>();

	/// <summary>
	/// Per-pet optional actions keyed by PetKey; PlayAction takes from here only when the pet's
	/// must queue is empty.
	/// </summary>
	private Dictionary<string, List<NAIActionParam>> todoActionList =new Dictionary<string, List<NAIActionParam>>();
	private Dictionary<string, List<NAIActionParam>> mustActionList =new Dictionary<string, List<NAIActionParam>>();

	/// <summary>
	/// Remaining animations of the most recently started action; each pet keeps its own list in
	/// todoAnimDict.
	/// </summary>
	public List<NAIAnimParam> todoAnimList = new List<NAIAnimParam> ();
	/// <summary>
	/// One animation list per PetKey, cleared and refilled when PlayAction starts an action for
	/// that pet, and drained by EndAnimCallback.
	/// </summary>
	private Dictionary<string, List<NAIAnimParam>> todoAnimDict = new Dictionary<string, List<NAIAnimParam>> ();

	/// <summary>
	/// Add appends to the back of the pet's queue and Push inserts at the front; both create the
	/// list on first use.
	/// </summary>
	public void AddTodoAction(NNPetAI pet, NAIActionParam actionParam){
		if(!todoActionList.ContainsKey(pet.PetKey)){
			todoActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		todoActionList [pet.PetKey].Add (actionParam);
	}

	public void PushTodoAction(NNPetAI pet, NAIActionParam actionParam){
		if(!todoActionList.ContainsKey(pet.PetKey)){
			todoActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		todoActionList [pet.PetKey].Insert(0,actionParam);
	}

	public NAIActionParam PopTodoAction(NNPetAI pet){
		NAIActionParam actionParam= todoActionList[pet.PetKey][0];
		todoActionList [pet.PetKey].RemoveAt (0);
		return actionParam;
	}

	public void ClearTodoAction(NNPetAI pet){
		if(!todoActionList.ContainsKey(pet.PetKey)){
			todoActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		todoActionList [pet.PetKey].Clear();
	}

	public void AddMustAction(NNPetAI pet, NAIActionParam actionParam){
		if(!mustActionList.ContainsKey(pet.PetKey)){
			mustActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		mustActionList[pet.PetKey].Add (actionParam);
	}
	public void PushMustAction(NNPetAI pet, NAIActionParam actionParam){
		if(!mustActionList.ContainsKey(pet.PetKey)){
			mustActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		mustActionList[pet.PetKey].Insert (0,actionParam);
	}

	/// <summary>
	/// idx must lie between 0 and the current count, so a newly created list accepts only 0.
	/// </summary>
	public void PushMustAction(NNPetAI pet,int idx, NAIActionParam actionParam){
		if(!mustActionList.ContainsKey(pet.PetKey)){
			mustActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		mustActionList[pet.PetKey].Insert (idx,actionParam);
	}

	public NAIActionParam PopMustAction(NNPetAI pet){
		NAIActionParam actionParam= mustActionList[pet.PetKey][0];
		mustActionList [pet.PetKey].RemoveAt (0);
		return actionParam;
	}

	public void ClearMustAction(NNPetAI pet){
		if(!mustActionList.ContainsKey(pet.PetKey)){
			mustActionList[pet.PetKey]= new List<NAIActionParam> ();
		}
		mustActionList [pet.PetKey].Clear();
	}
	#endregion

	/// <summary>
	/// When both queues are empty, nothing is played and no callback fires.
	/// </summary>
	public void PlayAction(NNPetAI pet, NAICallbackDelegate call,NAICallbackDelegateParam param){
		// The end action of the action now playing goes to the front of the must queue, so it
		// plays before anything else queued.
		if (pet.curPetAIParam.curPlayAction != null && pet.curPetAIParam.curPlayAction.end != null) {
			PushMustAction (pet, pet.curPetAIParam.curPlayAction.end);
		}
		if (mustActionList.ContainsKey (pet.PetKey) && mustActionList [pet.PetKey].Count > 0) {
			NAIActionParam actionParam = PopMustAction (pet);
			PlayAction (pet, actionParam, call, param);
		} else if (todoActionList.ContainsKey (pet.PetKey) && todoActionList [pet.PetKey].Count > 0) {
			NAIActionParam actionParam = null;
			// NONE, SIMPLE and QUEUE consume the front entry; RANDOM picks an index and leaves the
			// entry in the list, so that queue does not shrink.
			switch (pet.curPetAIParam.curPlayBehavior.playMode) {
			case NEAIPlayMode.NONE:
			case NEAIPlayMode.SIMPLE:
			case NEAIPlayMode.QUEUE:
				actionParam = todoActionList [pet.PetKey] [0];
				todoActionList [pet.PetKey].RemoveAt (0);
				break;
			case NEAIPlayMode.RANDOM:
				int idx= CommonUtils.GetRandomInt(0, todoActionList [pet.PetKey].Count);
				actionParam = todoActionList [pet.PetKey] [idx];
				break;
			}
			PlayAction (pet, actionParam, call, param);
		}
	}

	/// <summary>
	/// 计划播放某个Behavior
	/// </summary>
	/// <param name="call">Call.</param>
	public void PlayAction(NNPetAI pet, NAIActionParam actionParam, NAICallbackDelegate call=null, NAICallbackDelegateParam param=null){
		// param must not be null: it carries the callbacks and is reused for every animation of
		// this action.
		pet.curPetAIParam.prePlayAction = pet.curPetAIParam.curPlayAction;
		pet.curPetAIParam.curPlayAction = actionParam;
		param.actionCallback = call;
		actionParam.Start ();
		if (!todoAnimDict.ContainsKey (pet.PetKey)) {
			todoAnimDict [pet.PetKey] = new List<NAIAnimParam> ();
		}
		todoAnimList = todoAnimDict [pet.PetKey];
		todoAnimList.Clear ();
		for (int i = 0; i < actionParam.action.anims.Length; i++) {
			NAIAnimProp anim = actionParam.action.anims [i];
			NAIAnimParam animParam = new NAIAnimParam ();
			animParam.action = actionParam;
			animParam.anim = anim;
			// Loop animations get a random 0.1 to 2 when the current state is named "ai", a fixed
			// 5 when the current AI is named "training", otherwise a random value between the
			// animation's minTime and maxTime.
			if (anim.IsLoop) {
				if (pet.curPetAIParam.curPlayState.name=="ai") {
					/// 眩晕状态下的待机
					animParam.loopTime = CommonUtils.GetRandom (0.1f,2f);
				} else if (pet.curPetAIParam.curPlayAI.name== "training") {
					animParam.loopTime =5;
				} else {
					animParam.loopTime = CommonUtils.GetRandom ((float)anim.minTime, (float)anim.maxTime);
				}
			} else {
				// 不用循环播放，永久循环一次。
				animParam.loopTime = pet.animation [animParam.animName].length;
			}
			todoAnimList.Add (animParam);
		}
		// 做第一个动画
		NAIAnimParam curAnimParam = todoAnimList [0];
		todoAnimList.RemoveAt (0);
		param.actionParam = actionParam;
		// ACTION_START goes through the process callback before the behavior's command gets
		// StartAction.
		param.process = NAIProcess.ACTION_START;
		param.ExecuteProcessCallBack ();
		NAICmdBase cmd = NAICmdMgr.i.GetAICmd (pet, actionParam.behavior.name);
		cmd.StartAction (param);

		// For a MOVE action while the pet is moving, no animation starts here, so EndAnimCallback
		// is not chained from this call.
		if (pet.isMoving && curAnimParam.action.actionType == NEActionType.MOVE) {
			// 移动过程中的移动动作交由move处理
			return;
		}

		NAIAnimMgr.i.PlayAnimN (pet, curAnimParam, EndAnimCallback, param);
	}

	/// <summary>
	/// 完成某个动画的回调
	/// </summary>
	/// <param name="param">Param.</param>
	private void EndAnimCallback (NAICallbackDelegateParam param)
	{
		NNPetAI pet= param.pet;
		List<NAIAnimParam> todoAnimList = todoAnimDict [pet.PetKey];
		// Outside the "take" behavior, an item still under tfTakeParent is released by the take
		// command, using the first child.
		if (pet.curPetAIParam.curPlayBehavior.name != "take") {
			if (pet.tfTakeParent.childCount>0) {
				NAICmdTake takeCmd= (NAICmdTake)NAICmdMgr.i.GetAICmd (pet, "take");
				takeCmd.targetTf= pet.tfTakeParent.GetChild (0);
				takeCmd.ReleaseItem ();
			}
		}
		// 处理随机行为
		if(pet.DoRandomBehav())
		{
			// When DoRandomBehav returns true, no end callbacks fire and no further animation
			// starts from here.
			return;
		}
		NAIActionParam actionParam= param.actionParam;
		NAIAnimParam animParam= param.animParam;
		actionParam.End ();
		NAICmdBase cmd=  NAICmdMgr.i.GetAICmd (pet, actionParam.behavior.name);
		// Set once ACTION_END has gone through the process callback, so the final block does not
		// send it a second time.
		bool actionEndSent = false;
		// The action is no longer current, because either the behavior object or the action name
		// changed; only the command hears ACTION_END, then control falls to the final block.
		if (param.behaviorParam != pet.curPetAIParam.curPlayBehavior|| (actionParam.name != pet.curPetAIParam.curPlayAction.name)) {
			param.process = NAIProcess.ACTION_END;
			cmd.EndAction (param);
			// 不是当前播放行为的动作做完了,动作结束了
		} 
		else {
			// A positive loopTime covers looped animations and non-loop clips of non-zero length;
			// the else branch runs only for a zero or negative duration.
			if (animParam.loopTime> 0) {
				// 1.未播放结束就要播放下一首动画
				if (todoAnimList.Count> 0) {
					// 有待播动画
					NAIAnimParam curAnimParam = todoAnimList [0];
					todoAnimList.RemoveAt (0);
					// Chains this same callback, so animations keep playing until the list is
					// empty.
					NAIAnimMgr.i.PlayAnimN (pet, curAnimParam, EndAnimCallback, param);
					return;
				} 
				else {
					// 没有待播动画，动作结束。
					param.process = NAIProcess.ACTION_END;
					cmd.EndAction (param);
					param.ExecuteProcessCallBack();
					actionEndSent = true;
				}
			} 
			else {
				// 1.一个动画播放完，动作也播放完
				param.process = NAIProcess.ACTION_LOOP;

				cmd.LoopAction (param);
				param.ExecuteProcessCallBack();
			}
			// If the behavior has an idle action that is not the one playing, it goes to the front
			// of the must queue and PlayAction starts it next.
			if (param.behaviorParam.idleAction != null && pet.curPetAIParam.curPlayAction != param.behaviorParam.idleAction) {
				 // 动作播放完成，添加待机动作
				PushMustAction (pet, param.behaviorParam.idleAction);
				PlayAction (pet, param.actionCallback,param);
				return;
			} else if (todoActionList.ContainsKey (pet.PetKey) && todoActionList [pet.PetKey].Count > 0) {
				// 没有播放完继续播放
				if (animParam.loopTime> 0) {
					PlayAction (pet, param.actionCallback,param);
				}
				return;
			}
		}
		// 此动画还不能播放结束，继续播放此动画
		if (param.behaviorParam == pet.curPetAIParam.curPlayBehavior && actionParam.name == pet.curPetAIParam.curPlayAction.name) {
			if (param.behaviorParam.idleAction != null && pet.curPetAIParam.curPlayAction != param.behaviorParam.idleAction) {
				 // 动作播放完成，添加待机动作
				PushMustAction (pet,param.behaviorParam.idleAction);
				PlayAction (pet,param.actionCallback,param);
				return;
			} else if (todoActionList.ContainsKey (pet.PetKey) && todoActionList [pet.PetKey].Count > 0) {
				// 没有播放完继续播放
				if (animParam.loopTime> 0) {
					PlayAction (pet,param.actionCallback,param);
				}
				return;
			}
		}
		// Ends the action when a timed play has used up its animations or the behavior name
		// changed; if the behavior is still current, the process callback gets ACTION_END (unless
		// already sent) and then BEHAVIOR_END.
		if ((animParam.loopTime> 0 && todoAnimList.Count <= 0) || param.behaviorParam.name != pet.curPetAIParam.curPlayBehavior.name) {
			// 播放下一个动画
			// 1 将要播放的那个Action不是当前Behavior中的动作了
			// 2　全部动画播放完了，动作也结束了。
			param.process = NAIProcess.ACTION_END;
			param.ExecuteActionCallBack ();
			if (param.behaviorParam.name == pet.curPetAIParam.curPlayBehavior.name) {
				if (!actionEndSent) {
					param.ExecuteProcessCallBack();
				}
				param.process = NAIProcess.BEHAVIOR_END;
				param.ExecuteProcessCallBack ();
			} 
		}
		else {
			// Only marks the action as looping; nothing is played from here.
			param.process = NAIProcess.ACTION_LOOP;
		}
	}

	private void PlayAnimFinished (object param)
	{
	}
		

	#region 解析行为XML 并 加载行为配置

	/// <summary>
	/// Each child node becomes one NAIActionProp. Attributes not in the switch are ignored, and
	/// missing ones leave the field defaults.
	/// </summary>
	public string xml{
		set{
			if (CommonUtils.IsEmpty (value)) {
				return;
			}

			XmlNode xn =XMLFactory.ParseXML(value);
			XmlNodeList nodeList = xn.ChildNodes;
			foreach (XmlNode xNode in nodeList) {
				NAIActionProp prop = new NAIActionProp ();
				foreach (XmlAttribute item in xNode.Attributes) {
					string v=item.Value;
					switch (item.Name) {
					case "id":
						prop.id = CommonUtils.ParseInt (v);
						break;
					case "name":
						prop.name = v;
						break;
					case "anims":
						// The array length follows the comma count: "a,,b" gives three slots with
						// the middle one null. Names unknown to NAIAnimMgr are also stored as
						// null.
						string[] animStrs = v.Split (',');
						prop.anims = new NAIAnimProp[animStrs.Length];
						for (int i = 0; i < animStrs.Length; i++) {
							if (CommonUtils.IsEmpty (animStrs [i])) {
								continue;
							}
							prop.anims [i] = NAIAnimMgr.i.GetAnimProp (animStrs [i]);
						}
						break;
					case "idle":
						prop.idle = NAIAnimMgr.i.GetAnimProp (v);
						break;
					case "action_type":
						// Integer codes are cast to the enums without range checks.
						prop.actionType = (NEActionType)CommonUtils.ParseInt (v);
						break;
					case "action_mode":
						prop.actionMode = (NEActionPlayMode)CommonUtils.ParseInt (v);
						break;
					case "play_mode":
						prop.playMode = (NEAIPlayMode)CommonUtils.ParseInt (v);
						break;
					case "next":
						prop.next = v;
						break;
					case "end":
						prop.end = v;
						break;
					case "position":
						// An empty position gives a zero-length array rather than null.
						if (!CommonUtils.IsEmpty(v)) {
							prop.postion = v.Split (',');
						} else {
							prop.postion = new string[0];
						}
						break;
					}
				}
				// Every node needs a name attribute, since a null dictionary key throws.
				propNameDict[prop.name]=prop;
				if (prop.actionType == NEActionType.FACE || prop.actionType == NEActionType.FLY) {
					blendActionList.Add (prop);
				}
			}
		}
	}

	/// <summary>
	/// Each child node maps one from/to type pair to a list of actions and replaces any list stored
	/// for that pair; a missing from or to stays NONE.
	/// </summary>
	public string crossXML{
		set{
			if (CommonUtils.IsEmpty (value)) {
				return;
			}

			XmlNode xn =XMLFactory.ParseXML(value);
			XmlNodeList nodeList = xn.ChildNodes;
			foreach (XmlNode xNode in nodeList) {
				NEActionType from= NEActionType.NONE;
				NEActionType to= NEActionType.NONE;
				List<NAIActionProp> actions= new List<NAIActionProp>();
				foreach (XmlAttribute item in xNode.Attributes) {
					string v=item.Value;
					switch (item.Name) {
					case "from":
						from= (NEActionType)CommonUtils.ParseInt (v);
						break;
					case "to":
						to=(NEActionType)CommonUtils.ParseInt (v);
						break;
					case "action":
						if (!CommonUtils.IsEmpty (v)) {
							// Example: action="a,b" stores the props for a and b in that order; a
							// name not loaded by xml is stored as null.
							string[] actionNames = v.Split (',');
							for (int i = 0; i < actionNames.Length; i++) {
								actions.Add(GetActionProp (actionNames[i]));
							}
						}
						break;
					case "reverse":
						break;
					}
				}
				if (!actionTypeChangeCrossLDict.ContainsKey (from)) {
					actionTypeChangeCrossLDict [from] = new Dictionary<NEActionType, List<NAIActionProp>> ();
				}
				actionTypeChangeCrossLDict [from] [to] = actions;
			}
		}
	}

	#endregion
}
