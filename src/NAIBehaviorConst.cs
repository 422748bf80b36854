/*
 * Defines the string IDs the AI uses for behaviors. The first part mostly aliases NAIAnimConst
 * constants, so each such ID is the very same string as its animation name, while a few entries
 * repeat an animation spelling as a literal or add a name with no animation behind it. The part
 * after BEHAVIOR_SIMPLE_DZ_AI holds higher-level IDs written as literals and not tied to a single
 * animation. All members are const strings, fixed at compile time and copied into each use site.
 */
using UnityEngine;

/// <summary>
/// 本文档的目的是约定NPC行为跟动作之间的关系，
/// 除非特殊原因，最好不要改动这里的映射，
/// 一般的，改动文件 NAIActionProps.cs 就可以了
/// </summary>
public class NAIBehaviorConst
{
	/// <summary>
	/// BEHAVIOR_DFT is a literal that matches no animation name in NAIAnimConst.
	/// </summary>
	public const string BEHAVIOR_DFT				= "dft";
	/// <summary>
	/// Assigning one const to another copies the value at compile time: BEHAVIOR_DZ_IDLE is the
	/// string dz_idle, and respelling ANIM_DZ_IDLE as dz_idle2 would make this behavior ID dz_idle2
	/// as well after a rebuild.
	/// </summary>
	public const string BEHAVIOR_DZ_IDLE			= NAIAnimConst.ANIM_DZ_IDLE;
	public const string BEHAVIOR_DZ_BARK			= NAIAnimConst.ANIM_DZ_BARK;
	public const string BEHAVIOR_DZ_CHANGHAO		= NAIAnimConst.ANIM_DZ_CHANGHAO;
	public const string BEHAVIOR_DZ_DAPENTI			= NAIAnimConst.ANIM_DZ_DAPENTI;
	public const string BEHAVIOR_DZ_TIAN			= NAIAnimConst.ANIM_DZ_TIAN;
	public const string BEHAVIOR_DZ_HTNBZ_L			= NAIAnimConst.ANIM_DZ_HTNBZ_L;
	public const string BEHAVIOR_DZ_HTNBZ_R			= NAIAnimConst.ANIM_DZ_HTNBZ_R;
	public const string BEHAVIOR_DZ_TAISHOU_L		= NAIAnimConst.ANIM_DZ_TAISHOU_L;
	public const string BEHAVIOR_DZ_TAISHOU_R		= NAIAnimConst.ANIM_DZ_TAISHOU_R;
	public const string BEHAVIOR_DZ_WAITOU_L		= NAIAnimConst.ANIM_DZ_WAITOU_L;
	public const string BEHAVIOR_DZ_WAITOU_R		= NAIAnimConst.ANIM_DZ_WAITOU_R;
	public const string BEHAVIOR_DZ_LOOK_L			= NAIAnimConst.ANIM_DZ_LOOK_L;
	public const string BEHAVIOR_DZ_LOOK_R			= NAIAnimConst.ANIM_DZ_LOOK_R;
	public const string BEHAVIOR_DZ_LOOKBACK_L		= NAIAnimConst.ANIM_DZ_LOOKBACK_L;
	public const string BEHAVIOR_DZ_LOOKBACK_R		= NAIAnimConst.ANIM_DZ_LOOKBACK_R;
	
	/// <summary>
	/// Written as the literal px_idle, not as a reference, so it equals ANIM_PX_IDLE now but would
	/// stay px_idle if that constant were respelled; BEHAVIOR_PX_TIANPINGMU works the same way.
	/// </summary>
	public const string BEHAVIOR_PX_IDLE			= "px_idle";
	public const string BEHAVIOR_PX_IDLE_1			= NAIAnimConst.ANIM_PX_IDLE_1;
	public const string BEHAVIOR_PX_TIANPINGMU		= "px_tianpingmu";
	
	/// <summary>
	/// The ct_ and sjct_ IDs are also literals that currently match NAIAnimConst values letter for
	/// letter.
	/// </summary>
	public const string BEHAVIOR_CT_IDLE_L			= "ct_idle_l";
	public const string BEHAVIOR_CT_IDLE_R			= "ct_idle_r";
	
	public const string BEHAVIOR_SJCT_IDLE			= "sjct_idle";
	
	/// <summary>
	/// Most zl_ entries alias the animation constant of the same name; a few animation names, such
	/// as ANIM_ZL_ANGRY and the ANIM_ZL_PAPINGMU_* phases, get no behavior here.
	/// </summary>
	public const string BEHAVIOR_ZL_IDLE			= NAIAnimConst.ANIM_ZL_IDLE;
	public const string BEHAVIOR_ZL_BANDUN			= NAIAnimConst.ANIM_ZL_BANDUN;
	public const string BEHAVIOR_ZL_BLSFRL			= NAIAnimConst.ANIM_ZL_BLSFRL;
	public const string BEHAVIOR_ZL_BLSFTQ			= NAIAnimConst.ANIM_ZL_BLSFTQ;
	public const string BEHAVIOR_ZL_BARK			= NAIAnimConst.ANIM_ZL_BARK;
	public const string BEHAVIOR_ZL_CHANGHAO		= NAIAnimConst.ANIM_ZL_CHANGHAO;
	public const string BEHAVIOR_ZL_CHANGHAO_1		= NAIAnimConst.ANIM_ZL_CHANGHAO_1;
	/// <summary>
	/// The chishi start/loop/end trio is spelled out literally, so these three IDs do not follow
	/// edits to the matching ANIM_ZL_CHISHI_* constants.
	/// </summary>
	public const string BEHAVIOR_ZL_CHISHI_START	= "zl_chishi_start";
	public const string BEHAVIOR_ZL_CHISHI_LOOP		= "zl_chishi_loop";
	public const string BEHAVIOR_ZL_CHISHI_END		= "zl_chishi_end";
	public const string BEHAVIOR_ZL_DAPENTI			= NAIAnimConst.ANIM_ZL_DAPENTI;
	public const string BEHAVIOR_ZL_WASH            = NAIAnimConst.ANIM_ZL_WASH;
	public const string BEHAVIOR_ZL_TIANZIJI        = NAIAnimConst.ANIM_ZL_TIANZIJI;
	public const string BEHAVIOR_ZL_DAOLI           = NAIAnimConst.ANIM_ZL_DAOLI;
	public const string BEHAVIOR_ZL_HOUKONGFAN      = NAIAnimConst.ANIM_ZL_HOUKONGFAN;
	public const string BEHAVIOR_ZL_HOUTUIBADI      = NAIAnimConst.ANIM_ZL_HOUTUIBADI;
	public const string BEHAVIOR_ZL_SHOUTUI_L       = NAIAnimConst.ANIM_ZL_SHOUTUI_L;
	public const string BEHAVIOR_ZL_SHOUTUI_R       = NAIAnimConst.ANIM_ZL_SHOUTUI_R;
	public const string BEHAVIOR_ZL_CHECKCLOTH_L    = NAIAnimConst.ANIM_ZL_CHECKCLOTH_L;
	public const string BEHAVIOR_ZL_CHECKSHOES_L    = NAIAnimConst.ANIM_ZL_CHECKSHOES_L;
	public const string BEHAVIOR_ZL_CHECKSHOES_R    = NAIAnimConst.ANIM_ZL_CHECKSHOES_R;
	public const string BEHAVIOR_ZL_LADABIAN        = NAIAnimConst.ANIM_ZL_LADABIAN;
	public const string BEHAVIOR_ZL_PEE_L           = NAIAnimConst.ANIM_ZL_PEE_L;
	public const string BEHAVIOR_ZL_PEE_R           = NAIAnimConst.ANIM_ZL_PEE_R;
	public const string BEHAVIOR_ZL_PAPINGMU		= NAIAnimConst.ANIM_ZL_PAPINGMU;
	public const string BEHAVIOR_ZL_TIANPINGMU		= NAIAnimConst.ANIM_ZL_TIANPINGMU;
	public const string BEHAVIOR_ZL_GRIP			= NAIAnimConst.ANIM_ZL_GRIP;
	public const string BEHAVIOR_ZL_PAOKENG			= NAIAnimConst.ANIM_ZL_PAOKENG;
	public const string BEHAVIOR_ZL_RENLI_ZHUANQUAN	= NAIAnimConst.ANIM_ZL_RENLI_ZHUANQUAN;
	public const string BEHAVIOR_ZL_RENLI_HOUGULU	= NAIAnimConst.ANIM_ZL_RENLI_HOUGULU;
	public const string BEHAVIOR_ZL_RENLI_HOUGULU_1	= NAIAnimConst.ANIM_ZL_RENLI_HOUGULU_1;
	public const string BEHAVIOR_ZL_SHUAIDAO_L		= NAIAnimConst.ANIM_ZL_SHUAIDAO_L;
	public const string BEHAVIOR_ZL_SHUAIDAO_R		= NAIAnimConst.ANIM_ZL_SHUAIDAO_R;
	public const string BEHAVIOR_ZL_SHAKEHEAD		= NAIAnimConst.ANIM_ZL_SHAKEHEAD;
	public const string BEHAVIOR_ZL_SHAKEHEAD_1		= NAIAnimConst.ANIM_ZL_SHAKEHEAD_1;
	public const string BEHAVIOR_ZL_DIANTOU			= NAIAnimConst.ANIM_ZL_DIANTOU;
	public const string BEHAVIOR_ZL_SHAKEHIP		= NAIAnimConst.ANIM_ZL_SHAKEHIP;
	public const string BEHAVIOR_ZL_ZHUIWEIBA		= NAIAnimConst.ANIM_ZL_ZHUIWEIBA;
	public const string BEHAVIOR_ZL_ZHUIWEIBA_1		= NAIAnimConst.ANIM_ZL_ZHUIWEIBA_1;
	public const string BEHAVIOR_ZL_JUMP			= NAIAnimConst.ANIM_ZL_JUMP;
	public const string BEHAVIOR_ZL_TIAOSHANGSHAFA	= NAIAnimConst.ANIM_ZL_TIAOSHANGSHAFA;
	public const string BEHAVIOR_ZL_TIAOXIASHAFA	= NAIAnimConst.ANIM_ZL_TIAOXIASHAFA;
	/// <summary>
	/// The linqi trio is literal in the same way.
	/// </summary>
	public const string BEHAVIOR_ZL_LINQI_START		= "zl_linqi_start";
	public const string BEHAVIOR_ZL_LINQI_LOOP		= "zl_linqi_loop";
	public const string BEHAVIOR_ZL_LINQI_END		= "zl_linqi_end";
	public const string BEHAVIOR_ZL_PLAYBALL		= NAIAnimConst.ANIM_ZL_PLAYBALL;
	public const string BEHAVIOR_ZL_QIANGUNFAN		= NAIAnimConst.ANIM_ZL_QIANGUNFAN;
	/// <summary>
	/// The take trio is literal too; BEHAVIOR_TAKE further down is the distinct string take.
	/// </summary>
	public const string BEHAVIOR_ZL_TAKE_START		= "zl_take_start";
	public const string BEHAVIOR_ZL_TAKE_LOOP		= "zl_take_loop";
	public const string BEHAVIOR_ZL_TAKE_END		= "zl_take_end";
	public const string BEHAVIOR_ZL_MOHEAD_L		= NAIAnimConst.ANIM_ZL_MOHEAD_L;
	public const string BEHAVIOR_ZL_MOHEAD_R		= NAIAnimConst.ANIM_ZL_MOHEAD_R;
	public const string BEHAVIOR_ZL_HAOPIGU			= NAIAnimConst.ANIM_ZL_HAOPIGU;

    /// <summary>
    /// These six yd_ IDs differ from BEHAVIOR_WALK, BEHAVIOR_RUN, BEHAVIOR_JOG and
    /// BEHAVIOR_SAD_WALK below, whose values carry no yd_ prefix.
    /// </summary>
    public const string BEHAVIOR_YD_WALK            = NAIAnimConst.ANIM_YD_WALK;
    public const string BEHAVIOR_YD_SADWALK         = NAIAnimConst.ANIM_YD_SADWALK;
    public const string BEHAVIOR_YD_RUN             = NAIAnimConst.ANIM_YD_RUN;
    public const string BEHAVIOR_YD_JUMP            = NAIAnimConst.ANIM_YD_JUMP;
    public const string BEHAVIOR_YD_BACKOFF         = NAIAnimConst.ANIM_YD_BACKOFF;
    public const string BEHAVIOR_YD_JOG             = NAIAnimConst.ANIM_YD_JOG;

	/// <summary>
	/// All thirteen X2Y animation names are aliased one-to-one, each keeping its _l/_r or _1
	/// suffix.
	/// </summary>
	public const string BEHAVIOR_STAND2SIT			= NAIAnimConst.ANIM_STAND2SIT;										//站着坐下
	public const string BEHAVIOR_STAND2SIT1_1		= NAIAnimConst.ANIM_STAND2SIT1_1;									//站着半坐下
	public const string BEHAVIOR_SIT2PA				= NAIAnimConst.ANIM_SIT2PA;											//坐着趴下
	public const string BEHAVIOR_SIT2PA_1			= NAIAnimConst.ANIM_SIT2PA_1;										//坐着半趴下
	public const string BEHAVIOR_PA2CETANG_L		= NAIAnimConst.ANIM_PA2CETANG_L;									//趴着躺
	public const string BEHAVIOR_PA2CETANG_R		= NAIAnimConst.ANIM_PA2CETANG_R;
	public const string BEHAVIOR_CETANG2SJCT_L		= NAIAnimConst.ANIM_CETANG2SJCT_L;									//躺着爬起
	public const string BEHAVIOR_CETANG2SJCT_R		= NAIAnimConst.ANIM_CETANG2SJCT_R;
	public const string BEHAVIOR_SJCT2STAND			= NAIAnimConst.ANIM_SJCT2STAND;										//蹲着站起
	public const string BEHAVIOR_CETANG2PA_L		= NAIAnimConst.ANIM_CETANG2PA_L;									//躺着翻趴下
	public const string BEHAVIOR_CETANG2PA_R		= NAIAnimConst.ANIM_CETANG2PA_R;									
	public const string BEHAVIOR_SJCT2CETANG_L		= NAIAnimConst.ANIM_SJCT2CETANG_L;									//蹲着翻躺下
	public const string BEHAVIOR_SJCT2CETANG_R		= NAIAnimConst.ANIM_SJCT2CETANG_R;									

	/// <summary>
	/// hd_fight_to is aliased but hd_bite_to is not, and none of the hd_renli_hug_* names are.
	/// </summary>
	public const string BEHAVIOR_HD_KONGHE			= NAIAnimConst.ANIM_HD_KONGHE;
	public const string BEHAVIOR_HD_FIGHT			= NAIAnimConst.ANIM_HD_FIGHT;
	public const string BEHAVIOR_HD_FIGHT_TO		= NAIAnimConst.ANIM_HD_FIGHT_TO;
	public const string BEHAVIOR_HD_BITE			= NAIAnimConst.ANIM_HD_BITE;
	public const string BEHAVIOR_HD_TIANTIAN		= NAIAnimConst.ANIM_HD_TIANTIAN;
	public const string BEHAVIOR_HD_QINNI			= NAIAnimConst.ANIM_HD_QINNI;
	public const string BEHAVIOR_HD_XIUXIU			= NAIAnimConst.ANIM_HD_XIUXIU;
	public const string BEHAVIOR_HD_RENLI_START		= NAIAnimConst.ANIM_HD_RENLI_START;
	public const string BEHAVIOR_HD_RENLI_LOOP		= NAIAnimConst.ANIM_HD_RENLI_LOOP;
	public const string BEHAVIOR_HD_RENLI_END		= NAIAnimConst.ANIM_HD_RENLI_END;
	public const string BEHAVIOR_HD_RENLI_FORWARD	= NAIAnimConst.ANIM_HD_RENLI_FORWARD;
	/// <summary>
	/// hd_renli_hug is a literal matching no NAIAnimConst value; the animation names that exist are
	/// its _start, _forward, _hug, _back and _end forms.
	/// </summary>
	public const string BEHAVIOR_HD_RENLI_HUG		= "hd_renli_hug";
	public const string BEHAVIOR_HD_RENLI_BARK		= NAIAnimConst.ANIM_HD_RENLI_BARK;
	public const string BEHAVIOR_HD_RENLI_ZUOYI		= NAIAnimConst.ANIM_HD_RENLI_ZUOYI;
	public const string BEHAVIOR_HD_RENLI_ZUOYI_1	= NAIAnimConst.ANIM_HD_RENLI_ZUOYI_1;
	/// <summary>
	/// hd_renli_zuoyi_2 is likewise a literal with no same-named animation, while the plain and _1
	/// forms above are aliases.
	/// </summary>
	public const string BEHAVIOR_HD_RENLI_ZUOYI_2	= "hd_renli_zuoyi_2";
	public const string BEHAVIOR_HD_ZHUANQUANPAO	= NAIAnimConst.ANIM_HD_ZHUANQUANPAO;

	/// <summary>
	/// Only base f_ names are aliased; f_sick and the _A to _D variants have no behavior ID, and
	/// BEHAVIOR_SICK and BEHAVIOR_SLEEP below are the different strings sick and sleep.
	/// </summary>
	public const string BEHAVIOR_F_HAPPY			= NAIAnimConst.ANIM_F_HAPPY;
	public const string BEHAVIOR_F_NORMAL			= NAIAnimConst.ANIM_F_NORMAL;
	public const string BEHAVIOR_F_DAZE				= NAIAnimConst.ANIM_F_DAZE;
	public const string BEHAVIOR_F_SAD				= NAIAnimConst.ANIM_F_SAD;
	public const string BEHAVIOR_F_ANGRY			= NAIAnimConst.ANIM_F_ANGRY;
	public const string BEHAVIOR_F_LICKMOUTH		= NAIAnimConst.ANIM_F_LICKMOUTH;
	public const string BEHAVIOR_F_SLEEP			= NAIAnimConst.ANIM_F_SLEEP;
	public const string BEHAVIOR_F_ZHANGZUI			= NAIAnimConst.ANIM_F_ZHANGZUI;
	
	public const string BEHAVIOR_E_X_UP             = NAIAnimConst.ANIM_E_X_UP;
	public const string BEHAVIOR_E_X_DOWN           = NAIAnimConst.ANIM_E_X_DOWN;
	
	public const string BEHAVIOR_T_X_STAND_UP		= NAIAnimConst.ANIM_T_X_STAND_UP;
	public const string BEHAVIOR_T_X_STAND_DOWN		= NAIAnimConst.ANIM_T_X_STAND_DOWN;
	public const string BEHAVIOR_T_X_SIT			= NAIAnimConst.ANIM_T_X_SIT;
	public const string BEHAVIOR_T_X_PA				= NAIAnimConst.ANIM_T_X_PA;
	
	
	/// <summary>
	/// No animation constant is named zl_xiuxiu, unlike hd_xiuxiu, which BEHAVIOR_HD_XIUXIU
	/// aliases.
	/// </summary>
	public const string BEHAVIOR_ZL_XIUXIU			= "zl_xiuxiu";														//站立抚摸

	/// <summary>
	/// 真正开始定义行为
	/// </summary>
	public const string BEHAVIOR_SIMPLE_DZ_AI		= "dz_ai";
	/// <summary>
	/// dz_ai and zl_ai hold the same strings as NAIStateConst.STATE_SIT_AI and STATE_STAND_AI, so a
	/// behavior ID and a state name with these values cannot be told apart by value alone.
	/// </summary>
	public const string BEHAVIOR_SIMPLE_ZL_AI		= "zl_ai";
	/// <summary>
	/// street_zl_ai and px_ai share the _ai ending but have no matching state constant.
	/// </summary>
	public const string BEHAVIOR_STREET_ZL_AI		= "street_zl_ai";
	public const string BEHAVIOR_SIMPLE_PX_AI		= "px_ai";
	public const string BEHAVIOR_STAND_IDLE			= "stand_idle";
	public const string BEHAVIOR_SIT_IDLE			= "sit_idle";
	public const string BEHAVIOR_GOTO_SCREEN		= "goto_screen";
	public const string BEHAVIOR_GIFT_GOTO_SCREEN	= "gift_goto_screen";
	/// <summary>
	/// move is also the value of NAIStateConst.STATE_MOVE.
	/// </summary>
	public const string BEHAVIOR_MOVE				= "move";
	public const string BEHAVIOR_PAPINGMU			= "papingmu";
	public const string BEHAVIOR_SICK				= "sick";
	public const string BEHAVIOR_SLEEP				= "sleep";
	public const string BEHAVIOR_RUN_CIRCLE			= "run_circle";
	/// <summary>
	/// zl_idle_bark is its own literal, separate from the zl_idle and zl_bark IDs.
	/// </summary>
	public const string BEHAVIOR_ZL_IDLE_BARK		= "zl_idle_bark";
	public const string BEHAVIOR_SCREEN_AI			= "screen_ai";
	public const string BEHAVIOR_SCREEN_AI_DZ		= "screen_ai_dz";

	/// <summary>
	/// Every plain ID from run down to swing is a literal, and none equals a NAIAnimConst value.
	/// </summary>
	public const string BEHAVIOR_RUN                = "run";
    public const string BEHAVIOR_WALK               = "walk";
    public const string BEHAVIOR_SAD_WALK           = "sad_walk";
    public const string BEHAVIOR_JOG                = "jog";
    public const string BEHAVIOR_FEED               = "feed";
    public const string BEHAVIOR_PICK_UP            = "pick_up";
    public const string BEHAVIOR_RENLI              = "renli";
    public const string BEHAVIOR_HOUKONGFAN         = "houkongfan";
    public const string BEHAVIOR_TOUCH              = "touch";
    /// <summary>
    /// on_furn equals NAIConst.KEY_ON_FURN and NAIStateConst.STATE_ON_FURN, and off_furn below
    /// equals NAIConst.KEY_OFF_FURN, so these strings appear as a behavior ID, a group key and a
    /// state name at once.
    /// </summary>
    public const string BEHAVIOR_ON_FURN            = "on_furn";
    public const string BEHAVIOR_ON_BED             = "on_bed";
    public const string BEHAVIOR_STAY_FURN          = "stay_furn";
    public const string BEHAVIOR_OFF_FURN           = "off_furn";
    public const string BEHAVIOR_ROLL               = "roll";
    public const string BEHAVIOR_FOLLOW             = "follow";
    public const string BEHAVIOR_TAKE               = "take";
    public const string BEHAVIOR_FOLLOW_ITEM        = "follow_item";
    public const string BEHAVIOR_FOLLOW_ITEM_AI     = "follow_item_ai";
    public const string BEHAVIOR_IA_WITH_NO_PAINT   = "ia_with_no_paint";
    public const string BEHAVIOR_PLAY_BALL          = "play_ball";
    public const string BEHAVIOR_VIEW_PLAY_BALL     = "view_play_ball";
    public const string BEHAVIOR_VIEW_BATH          = "view_bath";
    public const string BEHAVIOR_SWING              = "swing";
    
    /// <summary>
    /// Most ia_ IDs come in pairs whose _to form is a separate string; ia_food, ia_water and
    /// ia_xxoo have no _to partner.
    /// </summary>
    public const string BEHAVIOR_IA_START           = "ia_start";
    public const string BEHAVIOR_IA                 = "ia";
    public const string BEHAVIOR_IA_HELLO           = "ia_hello";
    public const string BEHAVIOR_IA_HELLO_TO        = "ia_hello_to";
    public const string BEHAVIOR_IA_SMELL           = "ia_smell";
    public const string BEHAVIOR_IA_SMELL_TO        = "ia_smell_to";
    public const string BEHAVIOR_IA_RENLI           = "ia_renli";
    public const string BEHAVIOR_IA_RENLI_TO        = "ia_renli_to";
    public const string BEHAVIOR_IA_ZHUANQUAN       = "ia_zhuanquan";
    public const string BEHAVIOR_IA_ZHUANQUAN_TO    = "ia_zhuanquan_to";
    public const string BEHAVIOR_IA_FOOD            = "ia_food";
    public const string BEHAVIOR_IA_WATER           = "ia_water";
    public const string BEHAVIOR_IA_HUG             = "ia_hug";
    public const string BEHAVIOR_IA_HUG_TO          = "ia_hug_to";
    public const string BEHAVIOR_IA_LICK            = "ia_lick";
    public const string BEHAVIOR_IA_LICK_TO         = "ia_lick_to";
    public const string BEHAVIOR_IA_INTIMATE        = "ia_intimate";
    public const string BEHAVIOR_IA_INTIMATE_TO     = "ia_intimate_to";
    public const string BEHAVIOR_IA_XXOO            = "ia_xxoo";
    public const string BEHAVIOR_IA_FRIGHTEN        = "ia_frighten";
    public const string BEHAVIOR_IA_FRIGHTEN_TO     = "ia_frighten_to";
    public const string BEHAVIOR_IA_FIGHT           = "ia_fight";
    public const string BEHAVIOR_IA_FIGHT_TO        = "ia_fight_to";
    /// <summary>
    /// ia_bite_to differs from both hd_bite_to and yd_bite_to in NAIAnimConst.
    /// </summary>
    public const string BEHAVIOR_IA_BITE            = "ia_bite";
    public const string BEHAVIOR_IA_BITE_TO         = "ia_bite_to";

    public const string BEHAVIOR_PARK_PA            = "park_pa";
    public const string BEHAVIOR_FOLLOW_FRISBEE     = "follow_frisbee";
    public const string BEHAVIOR_SHOW_IN_TRADE      = "show_in_trade";
}
