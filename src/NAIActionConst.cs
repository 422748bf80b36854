/// <summary>
/// Holds the action names as string constants that the pet AI commands match and play. NAICmdSick,
/// NAICmdSleep and NAICmdTake compare param.actionParam.name against these values in switch
/// statements, and they pass them to NAIUtils.PlayAction, NAIUtils.PlayMix and NAIAnimationPlayer.
/// The constants can serve as case labels only because they are const, so any value added here must
/// stay a compile-time constant. The values are matched as exact, case-sensitive strings. Renaming
/// a value breaks every caller that passes the old text, including the raw literals used in some
/// commands.
/// </summary>
public class NAIActionConst
{
    /// <summary>
    /// Names are grouped by their value prefix: dz_, px_, ct_, sjct_, zl_, yd_, then the x2y
    /// transitions, hd_, f_, e_x_ and t_x_. Keep new entries next to the group whose prefix they
    /// share.
    /// </summary>
    public const string ACTION_DZ_IDLE = "dz_idle";
    public const string ACTION_DZ_BARK = "dz_bark";
    public const string ACTION_DZ_CHANGHAO = "dz_changhao";
    public const string ACTION_DZ_TIAN = "dz_tian";
    /// <summary>
    /// Many actions come as an _l and _r pair with the same stem. A caller that picks a side must
    /// choose between the two constants itself, because nothing here maps one to the other.
    /// </summary>
    public const string ACTION_DZ_HTNBZ_L = "dz_htnbz_l";
    public const string ACTION_DZ_HTNBZ_R = "dz_htnbz_r";
    public const string ACTION_DZ_TAISHOU_L = "dz_taishou_l";
    public const string ACTION_DZ_TAISHOU_R = "dz_taishou_r";
    public const string ACTION_DZ_WAITOU_L = "dz_waitou_l";
    public const string ACTION_DZ_WAITOU_R = "dz_waitou_r";
    public const string ACTION_DZ_LOOK_L = "dz_look_l";
    public const string ACTION_DZ_LOOK_R = "dz_look_r";
    public const string ACTION_DZ_LOOKBACK_L = "dz_lookback_l";
    public const string ACTION_DZ_LOOKBACK_R = "dz_lookback_r";
    /// <summary>
    /// NAICmdSick.EndPx ends on one of these two. It plays px_sleep only when the pet is both sick
    /// and in sleep time, and px_idle otherwise. NAICmdSick.EndAction also matches px_idle by this
    /// constant.
    /// </summary>
    public const string ACTION_PX_IDLE = "px_idle";
    public const string ACTION_PX_SLEEP = "px_sleep";
    public const string ACTION_PX_TIANPINGMU = "px_tianpingmu";
    public const string ACTION_CT_IDLE_L = "ct_idle_l";
    public const string ACTION_CT_IDLE_R = "ct_idle_r";
    public const string ACTION_SJCT_IDLE = "sjct_idle";
    public const string ACTION_ZL_IDLE = "zl_idle";
    public const string ACTION_ZL_BANDUN = "zl_bandun";
    public const string ACTION_ZL_BLSFRL = "zl_blsfrl";
    /// <summary>
    /// The plain zl_blsfrl and its _start variant are separate names. A caller that wants the start
    /// phase must reference the _start constant explicitly.
    /// </summary>
    public const string ACTION_ZL_BLSFRL_START = "zl_blsfrl_start";
    public const string ACTION_ZL_BLSFTQ = "zl_blsftq";
    public const string ACTION_ZL_BARK = "zl_bark";
    /// <summary>
    /// NAICmdTake.TakeItem passes the literal "zl_angry" rather than this constant. If this value
    /// changes, that literal has to change with it.
    /// </summary>
    public const string ACTION_ZL_ANGRY = "zl_angry";
    public const string ACTION_ZL_CHANGHAO = "zl_changhao";
    public const string ACTION_ZL_CHANGHAO_1 = "zl_changhao_1";
    /// <summary>
    /// The _start/_loop/_end triples split one action into phases. The shown commands react to each
    /// phase's end separately, as NAICmdTake does for zl_take_*.
    /// </summary>
    public const string ACTION_ZL_CHISHI_START = "zl_chishi_start";
    public const string ACTION_ZL_CHISHI_LOOP = "zl_chishi_loop";
    public const string ACTION_ZL_CHISHI_END = "zl_chishi_end";
    public const string ACTION_ZL_WASH = "zl_wash";
    public const string ACTION_ZL_TIANZIJI = "zl_tianziji";
    public const string ACTION_ZL_DAOLI = "zl_daoli";
    public const string ACTION_ZL_HOUKONGFAN = "zl_houkongfan";
    public const string ACTION_ZL_HOUTUIBADI = "zl_houtuibadi";
    public const string ACTION_ZL_SHOUTUI_L = "zl_shoutui_l";
    public const string ACTION_ZL_SHOUTUI_R = "zl_shoutui_r";
    public const string ACTION_ZL_CHECKCLOTH_L = "zl_checkcloth_l";
    public const string ACTION_ZL_CHECKSHOES_L = "zl_checkshoes_l";
    public const string ACTION_ZL_CHECKSHOES_R = "zl_checkshoes_r";
    public const string ACTION_ZL_LADABIAN = "zl_ladabian";
    public const string ACTION_ZL_PEE_L = "zl_pee_l";
    public const string ACTION_ZL_PEE_R = "zl_pee_r";
    public const string ACTION_ZL_PAPINGMU = "zl_papingmu";
    public const string ACTION_ZL_PAPINGMU_START = "zl_papingmu_start";
    public const string ACTION_ZL_PAPINGMU_LOOP = "zl_papingmu_loop";
    public const string ACTION_ZL_PAPINGMU_END = "zl_papingmu_end";
    public const string ACTION_ZL_PAPINGMU_BARK = "zl_papingmu_bark";
    public const string ACTION_ZL_TIANPINGMU = "zl_tianpingmu";
    public const string ACTION_ZL_GRIP = "zl_grip";
    public const string ACTION_ZL_PAOKENG = "zl_paokeng";
    public const string ACTION_ZL_RENLI_ZHUANQUAN = "zl_renli_zhuanquan";
    public const string ACTION_ZL_RENLI_HOUGULU = "zl_renli_hougulu";
    public const string ACTION_ZL_RENLI_HOUGULU_1 = "zl_renli_hougulu_1";
    public const string ACTION_ZL_SHUAIDAO_L = "zl_shuaidao_l";
    public const string ACTION_ZL_SHUAIDAO_R = "zl_shuaidao_r";
    public const string ACTION_ZL_SHAKEHEAD = "zl_shakehead";
    public const string ACTION_ZL_SHAKEHEAD_1 = "zl_shakehead_1";
    public const string ACTION_ZL_DIANTOU = "zl_diantou";
    public const string ACTION_ZL_SHAKEHIP = "zl_shakehip";
    public const string ACTION_ZL_ZHUIWEIBA = "zl_zhuiweiba";
    public const string ACTION_ZL_ZHUIWEIBA_1 = "zl_zhuiweiba_1";
    public const string ACTION_ZL_JUMP = "zl_jump";
    public const string ACTION_YD_JUMP = "yd_jump";
    /// <summary>
    /// NAICmdSleep.Reached plays this action while it tweens the pet over 1.1 seconds. NAICmdSick
    /// and NAICmdSleep also carry case labels written as the literal "zl_tiaoshangshafa", which
    /// must equal this value.
    /// </summary>
    public const string ACTION_ZL_TIAOSHANGSHAFA = "zl_tiaoshangshafa";
    public const string ACTION_ZL_TIAOXIASHAFA = "zl_tiaoxiashafa";
    public const string ACTION_ZL_LINQI_START = "zl_linqi_start";
    public const string ACTION_ZL_LINQI_LOOP = "zl_linqi_loop";
    public const string ACTION_ZL_LINQI_END = "zl_linqi_end";
    public const string ACTION_ZL_PLAYBALL = "zl_playball";
    public const string ACTION_ZL_QIANGUNFAN = "zl_qiangunfan";
    /// <summary>
    /// NAICmdTake attaches the carried item when zl_take_start ends and releases it when
    /// zl_take_end ends. The zl_take_loop case does nothing in either StartAction or EndAction.
    /// </summary>
    public const string ACTION_ZL_TAKE_START = "zl_take_start";
    public const string ACTION_ZL_TAKE_LOOP = "zl_take_loop";
    public const string ACTION_ZL_TAKE_END = "zl_take_end";
    public const string ACTION_ZL_MOHEAD_L = "zl_mohead_l";
    public const string ACTION_ZL_MOHEAD_R = "zl_mohead_r";
    public const string ACTION_ZL_HAOPIGU = "zl_haopigu";
    public const string ACTION_ZL_CATCH = "zl_catch";
    public const string ACTION_YD_WALK = "yd_walk";
    public const string ACTION_YD_SADWALK = "yd_sadwalk";
    /// <summary>
    /// yd_run is the action that starts the movement phase of NAICmdSick (matched there by the
    /// literal "yd_run"), NAICmdSleep and NAICmdTake.
    /// </summary>
    public const string ACTION_YD_RUN = "yd_run";
    public const string ACTION_YD_BACKOFF = "yd_backoff";
    public const string ACTION_YD_JOG = "yd_jog";
    /// <summary>
    /// NAICmdSick.WaitPlayNext plays this action after its delay. Its end callback then chooses
    /// px_sleep or px_idle.
    /// </summary>
    public const string ACTION_STAND2SIT = "stand2sit";
    public const string ACTION_STAND2SLEEP = "stand2sleep";
    public const string ACTION_STAND2SIT1_1 = "stand2sit1_1";
    public const string ACTION_SIT2PA = "sit2pa";
    public const string ACTION_SIT2SLEEP = "sit2sleep";
    public const string ACTION_SLEEP2SIT = "sleep2sit";
    public const string ACTION_SIT2PA_1 = "sit2pa_1";
    /// <summary>
    /// These transitions are named source2target. Several carry an _l/_r side or a _1 variant, and
    /// each variant is its own distinct name.
    /// </summary>
    public const string ACTION_PA2CETANG_L = "pa2cetang_l";
    public const string ACTION_PA2CETANG_R = "pa2cetang_r";
    public const string ACTION_CETANG2SJCT_L = "cetang2sjct_l";
    public const string ACTION_CETANG2SJCT_R = "cetang2sjct_r";
    public const string ACTION_SJCT2STAND = "sjct2stand";
    public const string ACTION_CETANG2PA_L = "cetang2pa_l";
    public const string ACTION_CETANG2PA_R = "cetang2pa_r";
    public const string ACTION_SJCT2CETANG_L = "sjct2cetang_l";
    public const string ACTION_SJCT2CETANG_R = "sjct2cetang_r";
    public const string ACTION_HD_KONGHE = "hd_konghe";
    public const string ACTION_HD_AFRAID = "hd_afraid";
    public const string ACTION_HD_FIGHT = "hd_fight";
    public const string ACTION_HD_FIGHT_TO = "hd_fight_to";
    public const string ACTION_HD_BITE = "hd_bite";
    public const string ACTION_HD_BITE_TO = "hd_bite_to";
    public const string ACTION_HD_TIANTIAN = "hd_tiantian";
    public const string ACTION_HD_QINNI = "hd_qinni";
    public const string ACTION_HD_XIUXIU = "hd_xiuxiu";
    public const string ACTION_HD_RENLI_START = "hd_renli_start";
    public const string ACTION_HD_RENLI_LOOP = "hd_renli_loop";
    public const string ACTION_HD_RENLI_END = "hd_renli_end";
    public const string ACTION_HD_RENLI_FORWARD = "hd_renli_forward";
    public const string ACTION_HD_RENLI_HUG_START = "hd_renli_hug_start";
    public const string ACTION_HD_RENLI_HUG_FORWARD = "hd_renli_hug_forward";
    public const string ACTION_HD_RENLI_HUG_HUG = "hd_renli_hug_hug";
    public const string ACTION_HD_RENLI_HUG_BACK = "hd_renli_hug_back";
    public const string ACTION_HD_RENLI_HUG_END = "hd_renli_hug_end";
    public const string ACTION_HD_RENLI_BARK = "hd_renli_bark";
    public const string ACTION_HD_RENLI_ZUOYI = "hd_renli_zuoyi";
    public const string ACTION_HD_RENLI_ZUOYI_1 = "hd_renli_zuoyi_1";
    public const string ACTION_HD_RENLI_ZUOYI_2 = "hd_renli_zuoyi_2";
    public const string ACTION_HD_ZHUANQUANPAO = "hd_zhuanquanpao";
    /// <summary>
    /// The f_ names are used with the mix calls. NAICmdTake passes ACTION_F_ANGRY to
    /// NAIUtils.PlayMix with 30 rather than to PlayAction, and NAICmdSick removes pet.lastFaceAnim
    /// through NAIAnimationPlayer.RemoveMix.
    /// </summary>
    public const string ACTION_F_HAPPY = "f_happy";
    public const string ACTION_F_NORMAL = "f_normal";
    public const string ACTION_F_DAZE = "f_daze";
    public const string ACTION_F_SAD = "f_sad";
    public const string ACTION_F_ANGRY = "f_angry";
    public const string ACTION_F_LICKMOUTH = "f_lickmouth";
    public const string ACTION_F_SLEEP = "f_sleep";
    public const string ACTION_F_ZHANGZUI = "f_zhangzui";
    /// <summary>
    /// The e_x_ and t_x_ names form an up/down pair and a stand/sit/pa set that share the x
    /// segment.
    /// </summary>
    public const string ACTION_E_X_UP = "e_x_up";
    public const string ACTION_E_X_DOWN = "e_x_down";
    public const string ACTION_T_X_STAND_UP = "t_x_stand_up";
    public const string ACTION_T_X_STAND_DOWN = "t_x_stand_down";
    public const string ACTION_T_X_SIT = "t_x_sit";
    public const string ACTION_T_X_PA = "t_x_pa";
    /// <summary>
    /// circle has no prefix. Callers must use this exact bare string.
    /// </summary>
    public const string ACTION_CIRCLE = "circle";
    /// <summary>
    /// These entries come after the groups, but order carries no meaning because each constant
    /// stands alone.
    /// </summary>
    public const string ACTION_YD_JUMP_PARK = "yd_jump_park";
    public const string ACTION_YD_BITE_TO = "yd_bite_to";
}
