/*
 * Holds the spelling of every animation name as a public string constant, grouped by a shared
 * prefix such as dz_, px_, zl_, yd_, hd_ or f_, plus a block of names built as X2Y such as
 * stand2sit. NAIBehaviorConst builds most of its behavior IDs directly from these constants, so
 * changing a value here also changes the matching behavior ID. Because they are const, the strings
 * are copied into each use site at compile time. The class has no methods and no state.
 */
using UnityEngine;

/// <summary>
/// 美术师在此维护动作的拼写
/// </summary>
public class NAIAnimConst
{
	/// <summary>
	/// The dz_ group, several of them _l/_r pairs; all fifteen entries have a same-valued alias in
	/// NAIBehaviorConst, so respelling one respells that behavior ID too.
	/// </summary>
	public const string ANIM_DZ_IDLE				= "dz_idle";
	public const string ANIM_DZ_BARK				= "dz_bark";
	public const string ANIM_DZ_CHANGHAO			= "dz_changhao";
	public const string ANIM_DZ_DAPENTI				= "dz_dapenti";
	public const string ANIM_DZ_TIAN				= "dz_tian";
	public const string ANIM_DZ_HTNBZ_L				= "dz_htnbz_l";
	public const string ANIM_DZ_HTNBZ_R				= "dz_htnbz_r";
	public const string ANIM_DZ_TAISHOU_L			= "dz_taishou_l";
	public const string ANIM_DZ_TAISHOU_R			= "dz_taishou_r";
	public const string ANIM_DZ_WAITOU_L			= "dz_waitou_l";
	public const string ANIM_DZ_WAITOU_R			= "dz_waitou_r";
	public const string ANIM_DZ_LOOK_L				= "dz_look_l";
	public const string ANIM_DZ_LOOK_R				= "dz_look_r";
	public const string ANIM_DZ_LOOKBACK_L			= "dz_lookback_l";
	public const string ANIM_DZ_LOOKBACK_R			= "dz_lookback_r";
	
	/// <summary>
	/// Only ANIM_PX_IDLE_1 is referenced by NAIBehaviorConst; BEHAVIOR_PX_IDLE and
	/// BEHAVIOR_PX_TIANPINGMU repeat px_idle and px_tianpingmu as literals, so editing these two
	/// values here leaves those behavior IDs unchanged.
	/// </summary>
	public const string ANIM_PX_IDLE				= "px_idle";
	public const string ANIM_PX_IDLE_1				= "px_idle_1";
	public const string ANIM_PX_TIANPINGMU			= "px_tianpingmu";
	
	/// <summary>
	/// The ct_ names and sjct_idle below are also repeated as literals in NAIBehaviorConst, so a
	/// change here is not carried over to those behavior IDs.
	/// </summary>
	public const string ANIM_CT_IDLE_L				= "ct_idle_l";
	public const string ANIM_CT_IDLE_R				= "ct_idle_r";
	
	public const string ANIM_SJCT_IDLE				= "sjct_idle";
	
	/// <summary>
	/// Most zl_ entries are aliased one-to-one in NAIBehaviorConst; ANIM_ZL_ANGRY, the four
	/// ANIM_ZL_PAPINGMU_* phase names, ANIM_ZL_QIANGUNFAN_RACE and ANIM_ZL_CATCH have no alias
	/// there.
	/// </summary>
	public const string ANIM_ZL_IDLE				= "zl_idle";
	public const string ANIM_ZL_BANDUN				= "zl_bandun";
	public const string ANIM_ZL_BLSFRL				= "zl_blsfrl";
	public const string ANIM_ZL_BLSFTQ				= "zl_blsftq";
	public const string ANIM_ZL_ANGRY				= "zl_angry";
	public const string ANIM_ZL_BARK				= "zl_bark";
	public const string ANIM_ZL_CHANGHAO			= "zl_changhao";
	/// <summary>
	/// A name ending in _1 is a separate string from its base name, and each such zl_ name has its
	/// own behavior alias.
	/// </summary>
	public const string ANIM_ZL_CHANGHAO_1			= "zl_changhao_1";
	/// <summary>
	/// Names ending _start, _loop and _end form sets of three (also linqi, take and papingmu here,
	/// and hd_renli later); the behavior IDs for chishi, linqi and take are literal copies of these
	/// strings, not references.
	/// </summary>
	public const string ANIM_ZL_CHISHI_START		= "zl_chishi_start";
	public const string ANIM_ZL_CHISHI_LOOP			= "zl_chishi_loop";
	public const string ANIM_ZL_CHISHI_END			= "zl_chishi_end";
	public const string ANIM_ZL_DAPENTI				= "zl_dapenti";
	public const string ANIM_ZL_WASH                = "zl_wash";
	public const string ANIM_ZL_TIANZIJI            = "zl_tianziji";
	public const string ANIM_ZL_DAOLI               = "zl_daoli";
	public const string ANIM_ZL_HOUKONGFAN          = "zl_houkongfan";
	public const string ANIM_ZL_HOUTUIBADI          = "zl_houtuibadi";
	/// <summary>
	/// Left and right variants use the _l and _r suffixes; ANIM_ZL_CHECKCLOTH_L exists only with
	/// the _l suffix.
	/// </summary>
	public const string ANIM_ZL_SHOUTUI_L           = "zl_shoutui_l";
	public const string ANIM_ZL_SHOUTUI_R           = "zl_shoutui_r";
	public const string ANIM_ZL_CHECKCLOTH_L        = "zl_checkcloth_l";
	public const string ANIM_ZL_CHECKSHOES_L        = "zl_checkshoes_l";
	public const string ANIM_ZL_CHECKSHOES_R        = "zl_checkshoes_r";
	public const string ANIM_ZL_LADABIAN            = "zl_ladabian";
	public const string ANIM_ZL_PEE_L               = "zl_pee_l";
	public const string ANIM_ZL_PEE_R               = "zl_pee_r";
	/// <summary>
	/// Only the plain zl_papingmu is aliased, as BEHAVIOR_ZL_PAPINGMU; the separate
	/// BEHAVIOR_PAPINGMU is the different string papingmu.
	/// </summary>
	public const string ANIM_ZL_PAPINGMU			= "zl_papingmu";
	public const string ANIM_ZL_PAPINGMU_START		= "zl_papingmu_start";
	public const string ANIM_ZL_PAPINGMU_LOOP		= "zl_papingmu_loop";
	public const string ANIM_ZL_PAPINGMU_END		= "zl_papingmu_end";
	public const string ANIM_ZL_PAPINGMU_BARK		= "zl_papingmu_bark";
	public const string ANIM_ZL_TIANPINGMU			= "zl_tianpingmu";
	public const string ANIM_ZL_GRIP				= "zl_grip";
	public const string ANIM_ZL_PAOKENG				= "zl_paokeng";
	public const string ANIM_ZL_RENLI_ZHUANQUAN		= "zl_renli_zhuanquan";
	public const string ANIM_ZL_RENLI_HOUGULU		= "zl_renli_hougulu";
	public const string ANIM_ZL_RENLI_HOUGULU_1		= "zl_renli_hougulu_1";
	public const string ANIM_ZL_SHUAIDAO_L			= "zl_shuaidao_l";
	public const string ANIM_ZL_SHUAIDAO_R			= "zl_shuaidao_r";
	public const string ANIM_ZL_SHAKEHEAD			= "zl_shakehead";
	public const string ANIM_ZL_SHAKEHEAD_1			= "zl_shakehead_1";
	public const string ANIM_ZL_DIANTOU				= "zl_diantou";
	public const string ANIM_ZL_SHAKEHIP			= "zl_shakehip";
	public const string ANIM_ZL_ZHUIWEIBA			= "zl_zhuiweiba";
	public const string ANIM_ZL_ZHUIWEIBA_1			= "zl_zhuiweiba_1";
	public const string ANIM_ZL_JUMP				= "zl_jump";
	public const string ANIM_ZL_TIAOSHANGSHAFA		= "zl_tiaoshangshafa";
	public const string ANIM_ZL_TIAOXIASHAFA		= "zl_tiaoxiashafa";
	public const string ANIM_ZL_LINQI_START			= "zl_linqi_start";
	public const string ANIM_ZL_LINQI_LOOP			= "zl_linqi_loop";
	public const string ANIM_ZL_LINQI_END			= "zl_linqi_end";
	public const string ANIM_ZL_PLAYBALL			= "zl_playball";
	public const string ANIM_ZL_QIANGUNFAN			= "zl_qiangunfan";
	public const string ANIM_ZL_QIANGUNFAN_RACE		= "zl_qiangunfan_race";
	public const string ANIM_ZL_TAKE_START			= "zl_take_start";
	public const string ANIM_ZL_TAKE_LOOP			= "zl_take_loop";
	public const string ANIM_ZL_TAKE_END			= "zl_take_end";
	public const string ANIM_ZL_MOHEAD_L			= "zl_mohead_l";
	public const string ANIM_ZL_MOHEAD_R			= "zl_mohead_r";
	public const string ANIM_ZL_HAOPIGU				= "zl_haopigu";
    public const string ANIM_ZL_CATCH               = "zl_catch";

    /// <summary>
    /// Of the yd_ names, only walk, sadwalk, run, jump, backoff and jog get behavior aliases, and
    /// those differ from the unprefixed BEHAVIOR_WALK, BEHAVIOR_RUN and similar IDs, whose values
    /// are walk, run and so on.
    /// </summary>
    public const string ANIM_YD_BRAKE               = "yd_brake";
    public const string ANIM_YD_BRAKE_START         = "yd_brake_start";
    public const string ANIM_YD_BRAKE_LOOP          = "yd_brake_loop";
    public const string ANIM_YD_BRAKE_END           = "yd_brake_end";
    public const string ANIM_YD_CATCH               = "yd_catch";
	public const string ANIM_YD_JUMP		    	= "yd_jump";
    public const string ANIM_YD_SKID                = "yd_skid";
    public const string ANIM_YD_WALK                = "yd_walk";
    public const string ANIM_YD_SADWALK             = "yd_sadwalk";
    public const string ANIM_YD_RUN                 = "yd_run";
    public const string ANIM_YD_BACKOFF             = "yd_backoff";
    public const string ANIM_YD_JOG                 = "yd_jog";
    /// <summary>
    /// yd_bite_to ends like hd_bite_to but is a different string; neither one has a behavior alias.
    /// </summary>
    public const string ANIM_YD_BITE_TO             = "yd_bite_to";

	/// <summary>
	/// Names of the form X2Y with optional _l/_r or _1 suffixes; all thirteen are aliased
	/// one-to-one as BEHAVIOR_ constants.
	/// </summary>
	public const string ANIM_STAND2SIT				= "stand2sit";
	public const string ANIM_STAND2SIT1_1			= "stand2sit1_1";
	public const string ANIM_SIT2PA					= "sit2pa";
	public const string ANIM_SIT2PA_1				= "sit2pa_1";
	public const string ANIM_PA2CETANG_L			= "pa2cetang_l";
	public const string ANIM_PA2CETANG_R			= "pa2cetang_r";
	public const string ANIM_CETANG2SJCT_L			= "cetang2sjct_l";
	public const string ANIM_CETANG2SJCT_R			= "cetang2sjct_r";
	public const string ANIM_SJCT2STAND				= "sjct2stand";
	public const string ANIM_CETANG2PA_L			= "cetang2pa_l";
	public const string ANIM_CETANG2PA_R			= "cetang2pa_r";
	public const string ANIM_SJCT2CETANG_L			= "sjct2cetang_l";
	public const string ANIM_SJCT2CETANG_R			= "sjct2cetang_r";
	
	/// <summary>
	/// In the hd_ group, hd_bite_to and the five hd_renli_hug_* names have no aliases; the behavior
	/// side instead uses its own literal hd_renli_hug, which matches none of these names.
	/// </summary>
	public const string ANIM_HD_KONGHE				= "hd_konghe";
	public const string ANIM_HD_FIGHT				= "hd_fight";
	public const string ANIM_HD_FIGHT_TO			= "hd_fight_to";
	public const string ANIM_HD_BITE				= "hd_bite";
	public const string ANIM_HD_BITE_TO				= "hd_bite_to";
	public const string ANIM_HD_TIANTIAN			= "hd_tiantian";
	public const string ANIM_HD_QINNI				= "hd_qinni";
	public const string ANIM_HD_XIUXIU				= "hd_xiuxiu";
	public const string ANIM_HD_RENLI_START			= "hd_renli_start";
	public const string ANIM_HD_RENLI_LOOP			= "hd_renli_loop";
	public const string ANIM_HD_RENLI_END			= "hd_renli_end";
	public const string ANIM_HD_RENLI_FORWARD		= "hd_renli_forward";
	public const string ANIM_HD_RENLI_HUG_START		= "hd_renli_hug_start";
	public const string ANIM_HD_RENLI_HUG_FORWARD	= "hd_renli_hug_forward";
	public const string ANIM_HD_RENLI_HUG_HUG		= "hd_renli_hug_hug";
	public const string ANIM_HD_RENLI_HUG_BACK		= "hd_renli_hug_back";
	public const string ANIM_HD_RENLI_HUG_END		= "hd_renli_hug_end";
	public const string ANIM_HD_RENLI_BARK			= "hd_renli_bark";
	public const string ANIM_HD_RENLI_ZUOYI			= "hd_renli_zuoyi";
	public const string ANIM_HD_RENLI_ZUOYI_1		= "hd_renli_zuoyi_1";
	public const string ANIM_HD_ZHUANQUANPAO		= "hd_zhuanquanpao";
	
	/// <summary>
	/// The _A to _D variants keep an uppercase letter, and default C# string equality is
	/// case-sensitive, so f_lickmouth_a would not equal f_lickmouth_A; only the base names
	/// f_lickmouth and f_zhangzui are aliased, and ANIM_F_SICK has no alias.
	/// </summary>
	public const string ANIM_F_HAPPY				= "f_happy";
	public const string ANIM_F_NORMAL				= "f_normal";
	public const string ANIM_F_DAZE					= "f_daze";
	public const string ANIM_F_SAD					= "f_sad";
	public const string ANIM_F_SICK					= "f_sick";
	public const string ANIM_F_ANGRY				= "f_angry";
	public const string ANIM_F_LICKMOUTH			= "f_lickmouth";
	public const string ANIM_F_LICKMOUTH_A			= "f_lickmouth_A";
	public const string ANIM_F_LICKMOUTH_B			= "f_lickmouth_B";
	public const string ANIM_F_LICKMOUTH_C			= "f_lickmouth_C";
	public const string ANIM_F_LICKMOUTH_D			= "f_lickmouth_D";
	public const string ANIM_F_SLEEP				= "f_sleep";
	public const string ANIM_F_ZHANGZUI				= "f_zhangzui";
	public const string ANIM_F_ZHANGZUI_A			= "f_zhangzui_A";
	public const string ANIM_F_ZHANGZUI_B			= "f_zhangzui_B";
	public const string ANIM_F_ZHANGZUI_C			= "f_zhangzui_C";
	public const string ANIM_F_ZHANGZUI_D			= "f_zhangzui_D";
	
    public const string ANIM_E_X_UP                 = "e_x_up";
    public const string ANIM_E_X_DOWN               = "e_x_down";
	
	public const string ANIM_T_X_STAND_UP           = "t_x_stand_up";
	public const string ANIM_T_X_STAND_DOWN         = "t_x_stand_down";
	public const string ANIM_T_X_SIT                = "t_x_sit";
	public const string ANIM_T_X_PA                 = "t_x_pa";
	
	/// <summary>
	/// yd_jump_park has the yd_ prefix but sits outside the yd_ block and, like the back_fly names
	/// below, has no behavior alias.
	/// </summary>
	public const string ANIM_YD_JUMP_PARK			= "yd_jump_park";

    public const string ANIM_BACK_FLY               = "back_fly";
    public const string ANIM_BACK_FLY_QUICK         = "back_fly_quick";
    public const string ANIM_BACK_FLY_SLOW          = "back_fly_slow";
}
