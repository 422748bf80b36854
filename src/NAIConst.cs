/*
 * Lowercase string keys; on_furn and off_furn are the same strings as
 * NAIBehaviorConst.BEHAVIOR_ON_FURN and BEHAVIOR_OFF_FURN, and on_furn also equals
 * NAIStateConst.STATE_ON_FURN.
 */
using UnityEngine;

public class NAIConst
{
    //AI中组名
    public const string KEY_BASE		= "base";
    public const string KEY_BATH		= "bath";
	public const string KEY_BEAUTY		= "beauty";
	public const string KEY_BED			= "bed";
	public const string KEY_CHARM		= "charm";
    public const string KEY_DRESS       = "dress";
    public const string KEY_JUMP		= "jump";
	public const string KEY_ON_FURN		= "on_furn";
	public const string KEY_OFF_FURN	= "off_furn";
    /// <summary>
    /// KEY_ON_SWING is onswing with no underscore, so it does not equal a key spelled on_swing.
    /// </summary>
    public const string KEY_ON_SWING    = "onswing";
	public const string KEY_PARK		= "park";
	public const string KEY_RACE		= "race";
	public const string KEY_ROOM		= "room";
    public const string KEY_SELECT      = "select";
    public const string KEY_STREET		= "street";
	public const string KEY_TRAINING	= "training";
    public const string KEY_YARD		= "yard";
	public const string KEY_MARKET		= "market";
	public const string KEY_SPECIAL		= "special";
    public const string KEY_SWIM        = "swim";
    public const string KEY_TRAVEL      = "travel";
}
