/*
 * Loads state definitions from an XML table and starts a state on a pet by playing one of its
 * behaviors. Each state row lists behaviors that are resolved through NAIBehaviorMgr while
 * parsing, so the behavior table must be loaded first; unknown names become null slots. PlayState
 * records the previous and new state on the pet's AI param and raises STATE_START through the
 * shared callback param. It then hands off to NAIBehaviorMgr.PlayBehavior with PlayStateEndCall as
 * the behavior callback.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;

/// <summary>
/// One parsed state row; behaviors holds resolved behavior objects, while next keeps raw state
/// names.
/// </summary>
public class NAIStateProp
{
    /*
    -------
    id「int」表格中自己看着显示就好，会自动从Excel自增
    name「string」这个状态的标识名
    behavior「string，NAIBehaviorMgr.name」播放行为组
    play_mode「int」播放模式
    next「string」后续状态
    -------*/
    public int id;
    public string name;
    public NAIBehaviorProp[] behaviors;
    public string[] next;
    public NEStatePlayMode playMode;
}

public class NAIStateMgr
{
    private static NAIStateMgr _i;
    public static NAIStateMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NAIStateMgr();
            }
            return _i;
        }
    }

    //------------------------------------------------------
    // NAIStateMgr
    //------------------------------------------------------

    private NAIStateMgr()
    {

    }

    private Dictionary<int, NAIStateProp> propIdDict = new Dictionary<int, NAIStateProp>();
    private Dictionary<string, NAIStateProp> propNameDict = new Dictionary<string, NAIStateProp>();
    /// <summary>
    /// Each child node is one row, indexed by id and by name, and a later duplicate replaces the
    /// earlier row in each index.
    /// </summary>
    public string xml
    {
        set
        {
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }

            XmlNode e = XMLFactory.ParseXML(value) as XmlNode;

            XmlAttribute attr;

            NAIStateProp prop;
            foreach (XmlNode row in e.ChildNodes)
            {
                prop = new NAIStateProp();

                foreach (XmlNode node in row.Attributes)
                {
                    attr = node as XmlAttribute;
                    string attrStr = attr.Value;

                    switch (attr.Name)
                    {
                        case "id":
                            prop.id = CommonUtils.ParseInt(attrStr);
                            break;
                        case "name":
                            prop.name = attrStr;
                            break;
                        case "behavior":
                            // An empty behavior list is only logged and leaves behaviors null.
                            // Entering such a state therefore needs an explicit behavior, because
                            // PlayState and SetState otherwise read behaviors[0].
                            if(CommonUtils.IsEmpty(attrStr))
                            {
                                DebugTool.Log("[NAIStateMgr.xml] behavior is empty");
                            } 
                            else
                            {
                                string[] behaviorNameList = attrStr.Split(',');
                                prop.behaviors = new NAIBehaviorProp[behaviorNameList.Length];
                                for (int i = 0; i < behaviorNameList.Length; i++)
                                {
                                    prop.behaviors[i] = NAIBehaviorMgr.i.GetBehaviorProp(behaviorNameList[i]);
                                }
                            }
                            break;
                        case "play_mode":
                            prop.playMode = (NEStatePlayMode)CommonUtils.ParseInt(attrStr);
                            break;
                        case "next":
                            if (!CommonUtils.IsEmpty(attrStr))
                            {
                                // next is split on commas and kept as names; an empty attribute
                                // leaves it null.
                                prop.next = attrStr.Split(',');
                            }
                            break;
                        default:
                            break;
                    }
                }

                propIdDict[prop.id] = prop;
                propNameDict[prop.name] = prop;
            }

            DebugTool.Log("[NAIStateMgr.xml]______加载NAIStateMgr完成 共有", propIdDict.Count, "个State");
        }
    }

    /// <summary>
    /// Both lookups return null for an unknown key, unlike the lookups in NAIMgr.
    /// </summary>
    public NAIStateProp GetStateProp(int id)
    {
        if (!propIdDict.ContainsKey(id))
        {
            return null;
        }
        return propIdDict[id];
    }

    public NAIStateProp GetStateProp(string name)
    {
        if (CommonUtils.IsEmpty(name) || !propNameDict.ContainsKey(name))
        {
            return null;
        }
        return propNameDict[name];
    }

    /// <summary>
    /// Starts the state with its first listed behavior, so the state must be loaded and must list
    /// at least one behavior.
    /// </summary>
    public void PlayState(NNPetAI pet, string state, NAICallbackDelegate call = null, NAICallbackDelegateParam param = null)
    {
        NAIStateProp prop = GetStateProp(state);
        NAIStateParam stateParam = new NAIStateParam();
        stateParam.ai = pet.curPetAIParam.curPlayAI;
        stateParam.state = prop;

        NAIBehaviorParam behaviorParam = new NAIBehaviorParam();
        behaviorParam.state = stateParam;
        behaviorParam.behavior = prop.behaviors[0];

        PlayState(pet, stateParam, behaviorParam, call, param);
    }

    /// <summary>
    /// A null param is made here for the pet, and a null behaviorParam falls back to the first
    /// behavior of the state.
    /// </summary>
    public void PlayState(NNPetAI pet, NAIStateParam stateParam, NAIBehaviorParam behaviorParam, NAICallbackDelegate call = null, NAICallbackDelegateParam param = null)
    {
        if (param == null)
        {
            param = new NAICallbackDelegateParam();
            param.pet = pet;
        }

        // curPlayState changes before the behavior plays, so PlayBehavior already sees the new
        // state when it builds an end behavior.
        pet.curPetAIParam.prePlayState = pet.curPetAIParam.curPlayState;
        pet.curPetAIParam.curPlayState = stateParam;
        param.stateCallback = call;

        object[] objs = new object[]{pet, stateParam, call, param};

        if (behaviorParam == null)
        {
            behaviorParam = new NAIBehaviorParam();
            behaviorParam.state = stateParam;
            behaviorParam.behavior = stateParam.state.behaviors[0];
        }

        pet.curPetAIParam.curPlayState = stateParam;

        param.stateParam = stateParam;
        param.process = NAIProcess.STATE_START;
        // When SetState built param, the process callback is NAIUtils.NAICallback, which takes no
        // action on STATE_START.
        param.ExecuteProcessCallBack();

        // PlayStateEndCall becomes the behavior callback, which PlayBehaviorNow stores in
        // param.behaviorCallback; the caller's call is kept separately as stateCallback.
        NAIBehaviorMgr.i.PlayBehavior(pet, behaviorParam, PlayStateEndCall, param);
    }

    /// <summary>
    /// Raises STATE_END through the process callback for the state stored on param.
    /// </summary>
    private void PlayStateEndCall(NAICallbackDelegateParam param)
    {

        NNPetAI pet = param.pet;
        NAIStateParam stateParam = param.stateParam;

        param.process = NAIProcess.STATE_END;
        param.ExecuteProcessCallBack();


        if (pet.curPetAIParam.curPlayState == stateParam)
        {
        }
    }
}
