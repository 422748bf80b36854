/*
 * One configured pet effect: its prefab names plus optional parent names and positions, which
 * PetEffectMgr reads by the same index as the prefab names.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetEffectItem
{
    public string id;
    public int request;
    public List<string> prefabNameList = new List<string>();
    public bool isNeedReParent;
    public List<string> parentNameList = new List<string>();
    public bool isNeedReposition;
    public List<Vector3> positionList = new List<Vector3>();
}
