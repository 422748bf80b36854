/*
 * Loads behavior definitions from an XML table and plays a behavior on a pet. Playing a behavior
 * rebuilds the pet's action queues, starts the behavior's command and waits for the queue to
 * finish. When the pet leaves a behavior that has an end behavior, PlayBehavior plays that end
 * behavior first and parks the requested behavior in a per-pet table. PlayBehaviorEndCall is
 * handed to NAIActionMgr as the queue-end callback; it picks up the parked behavior and plays it,
 * or reports the behavior's end through the shared callback param.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;

public partial class NAIBehaviorMgr
{
    private static NAIBehaviorMgr _i;
    /// <summary>
    /// Created on first access and then shared by every caller; the constructor is private, so this
    /// property is the only way to reach the manager.
    /// </summary>
    public static NAIBehaviorMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NAIBehaviorMgr();
            }
            return _i;
        }
    }

    //------------------------------------------------------
    // NAIBehaviorMgr
    //------------------------------------------------------
    private NAIBehaviorMgr()
    {

    }

    /// <summary>
    /// Behavior definitions keyed by name, filled by the xml setter; a later row with the same name
    /// replaces the earlier one.
    /// </summary>
    private Dictionary<string, NAIBehaviorProp> propNameDict = new Dictionary<string, NAIBehaviorProp>();
    /// <summary>
    /// Requested behaviors keyed by PetKey, each waiting for the previous behavior's end behavior
    /// to finish; there is at most one entry per pet, and PlayBehaviorEndCall consumes it.
    /// </summary>
    private Dictionary<string, NAIBehaviorParam> behaviorDict = new Dictionary<string, NAIBehaviorParam>();
    /*
    -------
    id「int」表格中自己看着显示就好，会自动从Excel自增
    name「string」这个状态的标识名
    idle_action「string，NAIActionMgr.name」播放状态的默认动作
    action「string，NAIActionMgr.name」这个状态所包含的动作
    play_mode「int」播放模式
    next「string」播放完此行为后跳转到 next 指向的行为
    end「string, NAIBehaviorProp」播放中途跳转或结束对立的上一行为
    -------*/
    public string xml
    {
        // Each child node is one row, and unknown attributes are skipped. Input rejected by
        // CommonUtils.IsEmpty leaves the table unchanged, and existing entries are kept, so
        // setting the table twice merges both tables.
        set
        {
            if(CommonUtils.IsEmpty(value))
            {
                return;
            }
            XmlNode e = XMLFactory.ParseXML(value) as XmlNode;
            
            XmlAttribute attr;

            NAIBehaviorProp prop;

            foreach(XmlNode row in e.ChildNodes)
            {
                prop = new NAIBehaviorProp();

                foreach (XmlNode node in row.Attributes)
                {
                    attr = node as XmlAttribute;
                    string attrStr = attr.Value;

                    switch(attr.Name)
                    {
                        case "id":
                            prop.id = CommonUtils.ParseInt(attrStr);
                            break;

                        case "name":
                            prop.name = attrStr;
                            break;

                        case "idle_action":
                            // Action references are resolved through NAIActionMgr while the row is
                            // parsed, so the row stores whatever that manager returns at this
                            // moment rather than a name.
                            prop.idleAction = NAIActionMgr.i.GetActionProp(attrStr);
                            break;

                        case "action":
                            // The list is split on commas only, so "a,b" gives two lookups and any
                            // spaces stay part of a name; an empty attribute still gives one
                            // lookup of an empty name.
                            string[] list = attrStr.Split(',');
                            prop.actions = new NAIActionProp[list.Length];
                            for(int i = 0; i < list.Length; i++ )
                            {
                                prop.actions[i] = NAIActionMgr.i.GetActionProp(list[i]);
                            }
                            break;

                        case "play_mode":
                            prop.playMode = (NEAIPlayMode)CommonUtils.ParseInt(attrStr);
                            break;

                        case "next":
                            prop.next = attrStr;
                            break;

                        case "end":
                            prop.end = attrStr;
                            break;

                        default:
                            break;
                    }
                }

                // Rows are indexed by name only, and the id is stored but not indexed. A row
                // without a name attribute leaves name null, which the Dictionary indexer rejects
                // with an exception.
                propNameDict[prop.name] = prop;
            }

            DebugTool.Log("[NAIBehaviorMgr.xml]______加载NAIBehaviorMgr完成 共有", propNameDict.Count, "个Behavior");
        }
    }

    /// <summary>
    /// Returns null for an empty or unloaded name, so tables that resolve behaviors through this
    /// method get null slots for unknown names.
    /// </summary>
    public NAIBehaviorProp GetBehaviorProp(string name)
    {
        if (CommonUtils.IsEmpty(name) || !propNameDict.ContainsKey(name))
        {
            return null;
        }
        return propNameDict[name];
    }

    public bool HasNextBehavior(string name)
    {
        return HasNextBehavior(GetBehaviorProp(name));
    }

    /// <summary>
    /// True only when next is set and names a loaded behavior; a next that points at a missing row
    /// counts as having no next.
    /// </summary>
    public bool HasNextBehavior(NAIBehaviorProp prop)
    {
        return !CommonUtils.IsEmpty(prop.next) && propNameDict.ContainsKey(prop.next);
    }

    public NAIBehaviorProp GetNextBehaviorProp(NAIBehaviorProp prop)
    {
        return GetBehaviorProp(prop.next);
    }

    /// <summary>
    /// Returns the behavior parked for a pet key, or null when none is waiting.
    /// </summary>
    public NAIBehaviorParam GetNAIBehaviorParam(string name)
    {
        if(behaviorDict.ContainsKey(name))
        {
            return behaviorDict[name];
        }
        return null;
    } 

    /// <summary>
    /// The outgoing behavior is recorded as prePlayBehavior first, because the end-behavior check
    /// below reads it. Any behavior still parked for this pet is dropped, so a newer request
    /// replaces an older one.
    /// </summary>
    public void PlayBehavior(NNPetAI pet, NAIBehaviorParam behaviorParam, NAICallbackDelegate call = null, NAICallbackDelegateParam param = null)
    {
        pet.curPetAIParam.prePlayBehavior = pet.curPetAIParam.curPlayBehavior;
        pet.curPetAIParam.curPlayBehavior = behaviorParam;

        if (behaviorDict.ContainsKey(pet.PetKey))
        {
            behaviorDict.Remove(pet.PetKey);
        }

        NAIBehaviorParam preBehaviorParam = pet.curPetAIParam.prePlayBehavior;
        
        // 播放preBehavior的end行为
        if (preBehaviorParam != null && !CommonUtils.IsEmpty(preBehaviorParam.behavior.end) && preBehaviorParam.behavior.end != behaviorParam.name)
        {
            // Example: the pet is in A, whose end is B, and C is requested. C is parked here, and
            // B's command takes over A's target, target transform and target pet. B is then played
            // in the current state, and when B's queue ends PlayBehaviorEndCall replays C. If the
            // request is B itself, this branch is skipped.
            behaviorDict[pet.PetKey] = behaviorParam;
            NAICmdBase curAICmd = NAICmdMgr.i.GetAICmd(pet, preBehaviorParam.name);
            NAICmdBase endAICmd = NAICmdMgr.i.GetAICmd(pet, preBehaviorParam.behavior.end);
            endAICmd.target = curAICmd.target;
            endAICmd.targetTf = curAICmd.targetTf;
            endAICmd.tarPet = curAICmd.tarPet;
            behaviorParam = new NAIBehaviorParam();
            behaviorParam.state = pet.curPetAIParam.curPlayState;
            behaviorParam.behavior = GetBehaviorProp(preBehaviorParam.behavior.end);
            // The end behavior becomes current, so PlayBehaviorNow and the end callback treat B,
            // not C, as the behavior being played.
            pet.curPetAIParam.curPlayBehavior = behaviorParam;
        }

        PlayBehaviorNow(pet, behaviorParam, call, param);
    }

    private void AddCrossAction(NAIActionProp from, NAIActionProp to, NNPetAI pet, NAIBehaviorParam behaviorParam, bool pushMust = false)
    {
        List<NAIActionProp> list = NAIActionMgr.i.GetCrossAction(from, to); 

        if(list == null || list.Count <= 0)
        {
            return;
        }

        NAIActionParam actionParam;
        for (int i = 0; i < list.Count; i++)
        {
            actionParam = new NAIActionParam();
            actionParam.behavior = behaviorParam;
            actionParam.action = list[i];

            if (pushMust)
            {
                NAIActionMgr.i.PushMustAction(pet, i, actionParam);
            }
            else
            {
                NAIActionMgr.i.AddTodoAction(pet, actionParam);
            }
        }
    }

    /// <summary>
    /// Clears both action queues and rebuilds them for this behavior, then starts its command and
    /// plays the queue. A null param is made here for the pet.
    /// </summary>
    public void PlayBehaviorNow(NNPetAI pet, NAIBehaviorParam behaviorParam, NAICallbackDelegate call = null, NAICallbackDelegateParam param = null)
    {
        if (param == null)
        {
            param = new NAICallbackDelegateParam();
            param.pet = pet;
        }

        // This reads the behavior that PlayBehavior just made current, so a pet switching away
        // from take releases what sits under tfTakeParent; only the first child is released.
        if (pet.curPetAIParam.curPlayBehavior.name != "take" && pet.tfTakeParent.childCount > 0)
        {
            // 如果不在叼行为上，孩子还在的话就放下东西
            NAICmdTake takeCmd = NAICmdMgr.i.GetAICmd(pet, "take") as NAICmdTake;
            takeCmd.targetTf = pet.tfTakeParent.GetChild(0);
            takeCmd.ReleaseItem();
        }

        param.behaviorCallback = call;

        // 查找衔接动作
        NAIActionParam preActionParam = pet.curPetAIParam.curPlayAction;

        // Both queues are emptied only after the last played action has been read, because that
        // action is the starting point for the transition actions.
        NAIActionMgr.i.ClearMustAction(pet);
        NAIActionMgr.i.ClearTodoAction(pet);

        // 行为动作队列排序方式
        switch (behaviorParam.playMode)
        {
            case NEAIPlayMode.RANDOM:
                if (behaviorParam.idleAction != null)
                {
                    NAIActionMgr.i.PushMustAction(pet, behaviorParam.idleAction);

                    if (preActionParam != null)
                    {
                        AddCrossAction(preActionParam.action, behaviorParam.idleAction.action, pet, behaviorParam, true);
                    }
                    preActionParam = behaviorParam.idleAction;
                }

                NAIActionParam actionParam;
                for (int i = 0; i < behaviorParam.behavior.actions.Length; i++)
                {
                    actionParam = new NAIActionParam();
                    actionParam.behavior = behaviorParam;
                    actionParam.action = behaviorParam.behavior.actions[i];
                    preActionParam = actionParam;

                    NAIActionMgr.i.AddTodoAction(pet, actionParam);
                }
                break;

            // QUEUE appends the actions in table order. Only the step from the previous action
            // into the first action gets transitions, and those are pushed to the must queue.
            case NEAIPlayMode.QUEUE:
                for (int i = 0; i < behaviorParam.behavior.actions.Length; i++)
                {
                    actionParam = new NAIActionParam();
                    actionParam.behavior = behaviorParam;
                    actionParam.action = behaviorParam.behavior.actions[i];

                    // With an empty action list, this loop queues nothing and adds no transitions.
                    if (i == 0 && preActionParam != null && actionParam != null)
                    {
                        AddCrossAction(preActionParam.action, actionParam.action, pet, behaviorParam, true);
                    }

                    preActionParam = actionParam;

                    NAIActionMgr.i.AddTodoAction(pet, actionParam);
                }
                break;

            // Any other mode is handled exactly like QUEUE.
            default:
                for (int i = 0; i < behaviorParam.behavior.actions.Length; i++)
                {
                    actionParam = new NAIActionParam();
                    actionParam.behavior = behaviorParam;
                    actionParam.action = behaviorParam.behavior.actions[i];

                    if (i == 0 && preActionParam != null && actionParam != null)
                    {
                        AddCrossAction(preActionParam.action, actionParam.action, pet, behaviorParam, true);
                    }

                    preActionParam = actionParam;

                    NAIActionMgr.i.AddTodoAction(pet, actionParam);
                }
                break;
        }


        param.behaviorParam = behaviorParam;
        param.process = NAIProcess.BEHAVIOR_START;
        param.ExecuteProcessCallBack();


        // The command comes from NAICmdMgr's per-pet cache. PlayBehaviorEndCall is passed as the
        // queue-end callback, which is how control returns to this manager.
        NAICmdBase cmd = NAICmdMgr.i.GetAICmd(pet, behaviorParam.name);
        cmd.StartBehavior(param);
        NAIActionMgr.i.PlayAction(pet, PlayBehaviorEndCall, param);
    }

    /// <summary>
    /// If the pet has meanwhile moved to another state, this ends that state; if another behavior
    /// has become current, it ends the behavior. It then either replays the behavior parked by
    /// PlayBehavior with the same param and callback, or raises BEHAVIOR_END for the finished
    /// behavior.
    /// </summary>
    private void PlayBehaviorEndCall(NAICallbackDelegateParam param)
    {
        NNPetAI pet = param.pet;
        NAIBehaviorParam behaviorParam = param.behaviorParam;
        NAICmdBase cmd = NAICmdMgr.i.GetAICmd(pet, behaviorParam.name);

        if (behaviorParam.state != pet.curPetAIParam.curPlayState)
        {
            param.process = NAIProcess.STATE_END;
            param.ExecuteProcessCallBack();
            param.ExecuteBehaviorCallBack();
            cmd.EndState(param);
        }

        if (behaviorParam != pet.curPetAIParam.curPlayBehavior)
        {
            param.process = NAIProcess.BEHAVIOR_END;
            cmd.EndBehavior(param);
            param.ExecuteProcessCallBack();
            param.ExecuteBehaviorCallBack();
        }

        // The parked entry is removed before it is replayed, so PlayBehavior finds no stale entry
        // for this pet.
        if (behaviorDict.ContainsKey(pet.PetKey))
        {
            NAIBehaviorParam pBehaviorParam = behaviorDict[pet.PetKey];
            behaviorDict.Remove(pet.PetKey);
            PlayBehavior(pet, pBehaviorParam, param.behaviorCallback, param);
        }
        else
        {
            param.process = NAIProcess.BEHAVIOR_END;
            param.ExecuteProcessCallBack();
            param.ExecuteBehaviorCallBack();
            cmd.EndBehavior(param);
        }
    }
}
