/*
 * Loads the AI animation table from an XML resource once and indexes every entry twice, by name
 * and by id, so callers can fetch an AIAnimProp either way. GC clears both indexes and resets the
 * static load flag, so the next xml assignment parses again.
 */
using System;
using System.Text;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
public class AIAnimCfgMgr
{
	private static bool mIsLoad = false;
	private static AIAnimCfgMgr _i = null;
	public static AIAnimCfgMgr i{
		get{
			if (_i == null){
				_i = new AIAnimCfgMgr();
			}
			return _i;
		}
	}
	public static void GC(){
		if (i != null){
			i.mAnimDict1.Clear();
			i.mAnimDict2.Clear();
			mIsLoad = false;
			DebugTool.Log("______销毁AIAnimCfgMgr完成");
		}
	}
	private Dictionary<int,AIAnimProp> mAnimDict2 = new Dictionary<int, AIAnimProp>();
	private Dictionary<string,AIAnimProp> mAnimDict1 = new Dictionary<string, AIAnimProp>();
	public void Init(){
		xml = UnityTools.GetResources<string>("xml/newAI/cfg_aianimation",true);
	}
	public string xml{
		set{
			if (mIsLoad) return;
			if (CommonUtils.IsEmpty(value)) return;
			XmlNode root = XMLFactory.ParseXML(value);
			foreach (XmlNode item in root.ChildNodes)
			{
				AIAnimProp p = new AIAnimProp();
				foreach (XmlAttribute attr in item.Attributes)
				{
					string v = attr.Value;
					switch (attr.Name){
					case "id": p.mId = CommonUtils.ParseInt(v);break;
					case "name": p.mName = v;break;
					// Only the value 1 means looping; any other number gives false.
					case "loop": p.mLoop = CommonUtils.ParseInt(v)== 1?true:false;break;
					}
				}
				// Each element needs a name, since Dictionary rejects a null key. A repeated name
				// or id overwrites only its own index, so the two indexes may end up holding
				// different entries.
				mAnimDict1[p.mName] = p;
				mAnimDict2[p.mId] = p;
			}
			// The count comes from the name index, so it can differ from the number of distinct
			// ids.
			mTotalAnimCount = mAnimDict1.Count;
			DebugTool.Log("______加载AIAnimCfgMgr完成 共有", mTotalAnimCount, "个动画");
			mIsLoad = true;
		}
	}

	public int mTotalAnimCount{ get; set; }
	public bool HasAnim(string name){
		return mAnimDict1.ContainsKey(name);
	}
	public bool HasAnim(int id){
		return mAnimDict2.ContainsKey(id);
	}
	public AIAnimProp GetDataByName(string name){
		if (HasAnim(name)){
			return mAnimDict1[name];
		}
		DebugTool.LogWarning("没有该动画数据 ", name);
		return null;
	}
	public AIAnimProp GetDataById(int id){
		if (HasAnim(id)){
			return mAnimDict2[id];
		}
		DebugTool.LogWarning("没有该动画数据 ", id);
		return null;
	}
}
public class AIAnimProp{
	public AIAnimProp(){}
	public int mId { get; set; }
	public string mName { get ; set; }
	public bool mLoop{ get; set; }

	public string Log(){
		StringBuilder s = new StringBuilder();
		s.AppendFormat("[AI动画] {0}, {1}, {2}", mId, mName, mLoop);
		return  s.ToString();
	}
}
