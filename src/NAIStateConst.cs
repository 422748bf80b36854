/*
 * State name strings, of which zl_ai, dz_ai, move and on_furn equal behavior IDs in
 * NAIBehaviorConst.
 */
using UnityEngine;


public class NAIStateConst
{
	public const string STATE_AI		= "ai";
	public const string STATE_STAND_AI	= "zl_ai";
	public const string STATE_SIT_AI	= "dz_ai";

	public const string STATE_HUMER_OPT	= "humer_opt";	//跟人物交互动作
	public const string STATE_STAND		= "stand";
	public const string STATE_HUMER		= "humer";
	public const string STATE_MOVE		= "move";
    public const string STATE_BTY       = "bty";        // 换装
    public const string STATE_ON_FURN   = "on_furn";
	public const string STATE_INTER		= "inter";
}
