/*
 * Holds one animation's settings as parsed by NAIAnimMgr.xml; IsLoop, true only for WrapMode.Loop,
 * selects the random loop duration in NAIActionMgr.
 */
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAIAnimProp
{
	public const float DFT_ANIM_TIME = 3600;
	public string name;
	public string anim;
	public WrapMode wrapMode;
	public float time;
	public int minTime;
	public int maxTime;
	public float speed;
    public AnimLayer layer= AnimLayer.RootLayer;


	public bool IsLoop {
		get {
			return wrapMode == WrapMode.Loop;
		}
	}
}
