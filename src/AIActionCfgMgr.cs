/*
 * Loads the AI action table from an XML resource into a dictionary keyed by action id. Each child
 * element's attributes become an AIActionProp, which may carry a list of state-to-state pairs.
 * Loading happens once: the static flag turns later xml assignments into no-ops until GC clears
 * the dictionary and resets the flag. Callers then read entries by id, list all ids or props, or
 * ask for transition actions. The state config attaches those actions to its transition table, so
 * this table must be loaded before that one.
 */
using System;
using System.Text;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
public class AIActionCfgMgr
{
	/// <summary>
	/// Static, so it outlives the instance data it guards; only GC sets it back to false.
	/// </summary>
	private static bool mIsLoad = false;
	private static AIActionCfgMgr _i = null;
	public static AIActionCfgMgr i{
		get{
			if (_i == null){
				_i = new AIActionCfgMgr();
			}
			return _i;
		}
	}
	public static void GC(){
		if (i != null){
			i.mActDict.Clear();
			mIsLoad = false;
			DebugTool.Log("______销毁AIActionCfgMgr完成");
		}
	}
	private Dictionary<int,AIActionProp> mActDict = new Dictionary<int, AIActionProp>();
	public void Init(){
		// Routes the resource text through the xml setter, which does all the parsing.
		xml = UnityTools.GetResources<string>("xml/newAI/cfg_aiaction",true);
	}
	public string xml{
		set{
			// A second or later load is ignored, as is empty text, so any data already parsed
			// stays untouched.
			if (mIsLoad) return;
			if (CommonUtils.IsEmpty(value)) return;
			XmlNode root = XMLFactory.ParseXML(value);
			foreach (XmlNode item in root.ChildNodes)
			{
				AIActionProp p = new AIActionProp();
				foreach (XmlAttribute attr in item.Attributes)
				{
					string v = attr.Value;
					switch (attr.Name){
					case "id": p.mId = CommonUtils.ParseInt(v);break;
					case "name": p.mName = v;break;
					case "des": p.mDes = v;break;
					case "type": p.mType = (AIActionType)CommonUtils.ParseInt(v);break;
					case "subtype": 
						p.mSubType = (AIActionSubType)CommonUtils.ParseInt(v);
						// Position is derived from the subtype as soon as the subtype is read, so
						// no separate attribute sets it.
						p.mPosition = AITool.GetActionPosBySubType(p.mSubType);break;
					case "mode": p.mMode = (AIActionSimpleMode)CommonUtils.ParseInt(v);break;
					case "fromto":
						// For example "3_5,5_7" yields two pairs, 3->5 and 5->7. Pieces are
						// skipped if they are empty, lack an underscore, have three parts such as
						// "3_5_6", or have an empty side such as "3_".
						if (!CommonUtils.IsEmpty(v)){
							p.mFromToList = new List<FromToData>();
							string[] frAndTos = v.Split(new char[]{','});
							if (frAndTos != null){
								for (int g = 0; g < frAndTos.Length; g++){
									string frAndto = frAndTos[g];
									if (!CommonUtils.IsEmpty(frAndto)){
										string[] frAndtoArray = frAndto.Split(new char[]{'_'});
										if (frAndtoArray != null && frAndtoArray.Length == 2 && !CommonUtils.IsEmpty(frAndtoArray[0]) && !CommonUtils.IsEmpty(frAndtoArray[1])){
											FromToData data = new FromToData();
											data.mFromStateId = CommonUtils.ParseInt(frAndtoArray[0]);
											data.mToStateId = CommonUtils.ParseInt(frAndtoArray[1]);
											p.mFromToList.Add(data);
										}
									}
								}
							}
						}break;
					}
				}
				// A repeated id replaces the earlier entry, and an element with no id attribute is
				// stored under 0, the int default.
				mActDict[p.mId] = p;
			}
			mTotalActCount = mActDict.Count;
			DebugTool.Log("______加载AIActionCfgMgr完成 共有", mTotalActCount, "个动作");
			mIsLoad = true;
		}
	}
	public int mTotalActCount{ get; set; }
	public bool HasAct(int id){
		return mActDict.ContainsKey(id);
	}
	public AIActionProp GetDataById(int id){
		if (HasAct(id)){
			return mActDict[id];
		}
		DebugTool.LogWarning("没有该动作数据 ", id);
		return null;
	}
	public List<AIActionProp> GetTransActionList(){
		List<AIActionProp> transList = new List<AIActionProp>();
		foreach (AIActionProp item in mActDict.Values){
			// Only entries with type aNone, subtype sTransition and at least one from-to pair
			// count as transition actions.
			if (item.mType == AIActionType.aNone && item.mSubType == AIActionSubType.sTransition && item.mFromToList != null && item.mFromToList.Count > 0){
				transList.Add(item);
			}
		}
		return transList;
	}
	public List<int> GetActionIdList(){
		List<int> list = new List<int>();
		foreach (int id in mActDict.Keys){
			list.Add(id);
		}
		return list;
	}
	public List<AIActionProp> GetActionPropList(){
		List<AIActionProp> list = new List<AIActionProp>();
		foreach (AIActionProp p in mActDict.Values){
			list.Add(p);
		}
		return list;
	}
}
public class AIActionProp{
	public AIActionProp(){}
	public int mId { get; set; }
	public string mName { get ; set; }
	public string mDes{ get; set; }
	public AIActionType mType{ get; set; }
	public AIActionSubType mSubType{ get; set; }
	public AIActionPosition mPosition{ get; set; }
	public AIActionSimpleMode mMode { get; set; }
	public List<FromToData> mFromToList;
	public string Log(){
		StringBuilder s = new StringBuilder();
		s.AppendFormat("[AI动作] {0}, {1}, {2}, {3}, {4}, {5}, ", mId, mName, mDes, mType, mSubType, mMode);
		if (mFromToList != null){
			for (int g = 0; g < mFromToList.Count; g++){
				s.AppendFormat("{0}, ", mFromToList[g].Log());
			}
		}
		return s.ToString();
	}
}
public class FromToData{
	public FromToData(){}
	public int mFromStateId { get; set; }
	public int mToStateId { get; set; }
	public string Log(){
		return CommonUtils.BuildString(mFromStateId, "->", mToStateId);
	}
}
