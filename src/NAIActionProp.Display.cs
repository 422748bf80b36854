/*
 * Holds one action's settings as parsed by NAIActionMgr.xml, defaulting to SIMPLE play mode and
 * IDLE type. ActionTypeStr and ActionModeStr return fixed Chinese labels for FACE and for ANIM,
 * SOUND and SCRIPT, and the enum name for any other value.
 */
using UnityEngine;

public class NAIActionProp
{
	public int id;
	public string name;
	public NAIAnimProp[] anims;
	public NAIAnimProp idle;
	public string[] postion;
	public Color color;
	public string next;
	public string end;

    public NEAIPlayMode playMode= NEAIPlayMode.SIMPLE;


    public NEActionType actionType= NEActionType.IDLE;
    public NEActionPlayMode actionMode;

	public string ActionTypeStr {
		get {
			switch (actionType) {
			case NEActionType.FACE:
				return "表情";
			default:
				return actionType.ToString ();
			}
		}
	}

	public string ActionModeStr {
		get {
			switch (actionMode) {
			case NEActionPlayMode.ANIM:
				return "动画";
			case NEActionPlayMode.SOUND:
				return "声音";
			case NEActionPlayMode.SCRIPT:
				return "脚本";
			default:
				return actionMode.ToString ();
			}
		}
	}
}
