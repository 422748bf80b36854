/*
 * Loads AI definitions from an XML table and starts an AI on a pet. Each AI row names a default
 * state and a list of states, which are resolved through NAIStateMgr while parsing. The state
 * table therefore has to be loaded first, or those references come back null. PlayAI stores the AI
 * on the pet's current AI param and, unless told not to, enters the default state through
 * NAIUtils.SetState.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;

/// <summary>
/// One parsed AI row; dftState and states hold the objects NAIStateMgr returned at load time, with
/// null wherever a name was unknown.
/// </summary>
public class NAIProp
{
    /*
    -------
    id「int」表格中自己看着显示就好，会自动从Excel自增
    name「string」这个AI的标识名
    des「string」这个AI的描述
    dft_state「string，NAIStateMgr.name」起始的默认状态
    state「string，NAIStateMgr.name」AI所包含的状态
    -------*/

    public int id;
    public string name;
    public string des;
    public NAIStateProp dftState;
    public NAIStateProp[] states;
}

public class NAIMgr
{
    private static NAIMgr _i;
    public static NAIMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NAIMgr();
            }
            return _i;
        }
    }

    //------------------------------------------------------
    // NAIMgr
    //------------------------------------------------------

    private NAIMgr()
    {

    }

    private Dictionary<int, NAIProp> propIdDict = new Dictionary<int, NAIProp>();
    private Dictionary<string, NAIProp> propNameDict = new Dictionary<string, NAIProp>();
    /// <summary>
    /// Rows are indexed by both id and name, and a repeated id or name replaces the earlier row in
    /// that index. Input rejected by CommonUtils.IsEmpty leaves both tables unchanged.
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

            NAIProp prop;
            foreach (XmlNode row in e.ChildNodes)
            {
                prop = new NAIProp();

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
                        case "dft_state":
                            prop.dftState = NAIStateMgr.i.GetStateProp(attrStr);
                            break;
                        case "state":
                            // An empty state attribute leaves states null instead of creating an
                            // empty array.
                            if(!CommonUtils.IsEmpty(attrStr))
                            {
                                string[] stateNameList = attrStr.Split(',');
                                prop.states = new NAIStateProp[stateNameList.Length];
                                for (int i = 0; i < stateNameList.Length; i++)
                                {
                                    prop.states[i] = NAIStateMgr.i.GetStateProp(stateNameList[i]);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                propIdDict[prop.id] = prop;
                propNameDict[prop.name] = prop;
            }

            DebugTool.Log("[NAIMgr.xml]______加载NAIMgr完成 共有", propIdDict.Count, "个ai");
        }
    }

    /// <summary>
    /// Both lookups use the Dictionary indexer, so an unknown id or name throws
    /// KeyNotFoundException instead of returning null.
    /// </summary>
    public NAIProp GetAIProp(int id)
    {
        return propIdDict[id];
    }

    public NAIProp GetAIProp(string name)
    {
        return propNameDict[name];
    }

    public void PlayAI(NNPetAI pet, string ai, bool startDft=true)
    {
        NAIProp prop = GetAIProp(ai);
        NAIParam param = new NAIParam();
        param.ai = prop;

        // The AI is stored before SetState runs, because SetState copies curPlayAI from the pet's
        // current AI param into the new state.
        pet.curPetAIParam.curPlayAI = param;

        if(startDft)
        {
            NAIUtils.SetState(pet, prop.dftState.name);
        }
    }
}
