/// <summary>
/// Behavior names that the pet commands play or switch on, by the name they have in the behavior
/// table (NAIBehaviorConst holds the full list).
/// </summary>
public partial class NAIBehaviorMgr
{
    /// <summary>
    /// Each name is a const copy of the constant it names, so it compares equal to that constant,
    /// and callers built against it keep the old text until they are rebuilt too.
    /// </summary>
    public const string dz_ai = NAIBehaviorConst.BEHAVIOR_SIMPLE_DZ_AI;
    public const string zl_ai = NAIBehaviorConst.BEHAVIOR_SIMPLE_ZL_AI;
    public const string feed = NAIBehaviorConst.BEHAVIOR_FEED;
    public const string follow = NAIBehaviorConst.BEHAVIOR_FOLLOW;
    public const string goto_screen = NAIBehaviorConst.BEHAVIOR_GOTO_SCREEN;
    public const string stay_furn = NAIBehaviorConst.BEHAVIOR_STAY_FURN;
    public const string off_furn = NAIBehaviorConst.BEHAVIOR_OFF_FURN;
    public const string sjct_idle = NAIBehaviorConst.BEHAVIOR_SJCT_IDLE;
    public const string pa2cetang_r = NAIBehaviorConst.BEHAVIOR_PA2CETANG_R;
    public const string cetang2sjct_r = NAIBehaviorConst.BEHAVIOR_CETANG2SJCT_R;
    public const string yd_walk = NAIBehaviorConst.BEHAVIOR_YD_WALK;
    public const string yd_sadwalk = NAIBehaviorConst.BEHAVIOR_YD_SADWALK;
    public const string yd_jog = NAIBehaviorConst.BEHAVIOR_YD_JOG;
    public const string yd_run = NAIBehaviorConst.BEHAVIOR_YD_RUN;
    public const string zl_ladabian = NAIBehaviorConst.BEHAVIOR_ZL_LADABIAN;
    public const string zl_paokeng = NAIBehaviorConst.BEHAVIOR_ZL_PAOKENG;
    /// <summary>
    /// These two take their text from the animation constants, not the behavior constants.
    /// </summary>
    public const string zl_papingmu_start = NAIAnimConst.ANIM_ZL_PAPINGMU_START;
    public const string zl_papingmu_loop = NAIAnimConst.ANIM_ZL_PAPINGMU_LOOP;
    public const string zl_tiaoshangshafa = NAIBehaviorConst.BEHAVIOR_ZL_TIAOSHANGSHAFA;
    public const string zl_tiaoxiashafa = NAIBehaviorConst.BEHAVIOR_ZL_TIAOXIASHAFA;
}
