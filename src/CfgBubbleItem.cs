/*
 * Holds one chat bubble's settings as parsed by BubbleMgr; fields absent from the XML keep these
 * defaults.
 */
using Com.Zalsafen.Common.UI;
using UnityEngine;

public class CfgBubbleItem : YxWrapItemData
{
    public int id;
    public string name;
    public string iconName;
    public int vip;
    public Vector3 vipOff = Vector3.zero;
    public Vector3 off = Vector3.zero;
    public Vector2 size = Vector2.one;
    public Vector2 itemSize = Vector2.one;
    public Vector3 chatOff = Vector3.zero;
    public Vector2 followOff = Vector2.one;
}
