/*
 * Loads AI definitions from an XML resource once into a dictionary keyed by AI name. Each
 * element's attributes give the AI's id, name, description and default state. Each child element
 * becomes an AIStateNode holding a state id, a list of random action ids and the matching
 * AIStateProp, so the state config must be loaded first. GC clears the dictionary and resets the
 * load flag.
 */
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
public class NewAICfgMgr
{
	private static bool mIsLoad = false;
	private static NewAICfgMgr _i = null;
	public static NewAICfgMgr i{
		get{
			if (_i == null){
				_i = new NewAICfgMgr();
			}
			return _i;
		}
	}
	public static void GC(){
		if (i != null){
			i.mAIDict.Clear();
			mIsLoad = false;
			DebugTool.Log("______销毁NewAICfgMgr完成");
		}
	}
	private Dictionary<string,AIProp> mAIDict = new Dictionary<string, AIProp>();
	public void Init(){
		xml = UnityTools.GetResources<string>("xml/newAI/cfg_ai",true);
	}
	public string xml{
		set{
			if (mIsLoad) return;
			if (CommonUtils.IsEmpty(value)) return;
			XmlNode root = XMLFactory.ParseXML(value);
			foreach (XmlNode item in root.ChildNodes)
			{
				AIProp p = new AIProp();
				foreach (XmlAttribute attr in item.Attributes)
				{
					string v = attr.Value;
					switch (attr.Name){
					case "id": p.mId = CommonUtils.ParseInt(v);break;
					case "name": p.mName = v;break;
					case "des": p.mDes = v;break;
					case "dftstate": p.mDftStateId = CommonUtils.ParseInt(v);break;
					}
				}
				
				foreach (XmlNode node in item.ChildNodes){
					AIStateNode stNode = new AIStateNode();
					foreach (XmlAttribute xAt in node.Attributes){
						string attrValue = xAt.Value;
						switch (xAt.Name){
						case "state":
							stNode.mId = CommonUtils.ParseInt(attrValue);
							break;
						case "randacts":
							string[] actArr = null;
							if (!CommonUtils.IsEmpty(attrValue)){
								// For example "4,7" gives random actions 4 and 7; each piece is
								// parsed without any check for empty text.
								actArr = attrValue.Split(new char[]{','});
							}
							if (actArr != null){
								for (int g = 0; g < actArr.Length; g++){
									stNode.mRandomActs.Add(CommonUtils.ParseInt(actArr[g]));
								}
							}
							break;
						}
					}
					// Looked up after all attributes are read, so the state attribute may appear
					// anywhere on the element. An unknown id logs a warning and leaves mProp null.
					stNode.mProp = AIStateCfgMgr.i.GetDataById(stNode.mId);
					p.mStates.Add(stNode.mId);
					// Within one AI, a repeated state id makes Dictionary.Add throw.
					p.mStateNodes.Add(stNode.mId, stNode);
				}

				// Keyed by name, not id, so a repeated name replaces the earlier AI.
				mAIDict[p.mName] = p;
			}
			mTotalAICount = mAIDict.Count;
			DebugTool.Log("______加载NewAICfgMgr完成 共有 ", mTotalAICount, " 种AI");
			mIsLoad = true;
		}
	}
	public int mTotalAICount{ get; set; }
	public bool HasAI(string name){
		return mAIDict.ContainsKey(name);
	}
	public AIProp GetDataByName(string name){
		if (HasAI(name)){
			return mAIDict[name];
		}
		DebugTool.LogWarning("没有该AI数据 ", name);
		return null;
	}
}
