/*
 * Compile-time names for pet actions: string keys for action modes and body parts, and integer
 * action IDs grouped in blocks of a hundred per kind. Nothing here runs, and every member is a
 * const. C# copies a const's value into each place that uses it, so a renumbered ID takes effect
 * only in code rebuilt against it.
 */
using UnityEngine;

/// <summary>
/// 动作名动画名定义
/// </summary>
public static class AIActionConst
{
    #region 动作模式名

    /// <summary>
    /// KEY_Simple and KEY_Complex match the mode.simple and mode.complex tags quoted on
    /// AIActionType. KEY_Base holds the same "base" string as AIConst.KEY_BASE and
    /// AIStateConst.KEY_BASE, so a string compare cannot tell them apart.
    /// </summary>
    public const string KEY_Base = "base";
    public const string KEY_Complex = "complex";
    public const string KEY_Simple = "simple";

    #endregion

    #region 动作部位名

    // 全身动作
    public const string KEY_FullBody = "fullbody";

    // 表情动作
    public const string KEY_Face = "face";

    // 耳朵动作
    public const string KEY_Ear = "ear";

    // 尾巴动作
    public const string KEY_Tail = "tail";

    // 奖励动作（护理动作和交互动作统称）
    public const string KEY_Care = "care";

    // 交互动作
    public const string KEY_IA = "ia";

    // 交互动作-宠物交互宠物
    public const string KEY_IA_p2p = "p2p";

    // 交互动作-宠物交互物品
    public const string KEY_IA_p2o = "p2o";

    // 交互动作-宠物交互人
    public const string KEY_IA_p2h = "p2h";

    #endregion

    #region 动作ID定义
    // 狗
    public const int ID_S_dz_idle = 101;
    /// <summary>
    /// Dog IDs run 101 to 114 without gaps, and each _l/_r pair takes two consecutive values with
    /// the left one lower, e.g. ID_S_dz_htnbz_l 105 and ID_S_dz_htnbz_r 106. Each later group opens
    /// a new hundred, so a group holds at most 99 IDs before it reaches the next block.
    /// </summary>
    public const int ID_S_dz_bark = 102;
    public const int ID_S_dz_changhao = 103;
    public const int ID_S_dz_tian = 104;
    public const int ID_S_dz_htnbz_l = 105;
    public const int ID_S_dz_htnbz_r = 106;
    public const int ID_S_dz_taishou_l = 107;
    public const int ID_S_dz_taishou_r = 108;
    public const int ID_S_dz_waitou_l = 109;
    public const int ID_S_dz_waitou_r = 110;
    public const int ID_S_dz_look_l = 111;
    public const int ID_S_dz_look_r = 112;
    public const int ID_S_dz_lookback_l = 113;
    public const int ID_S_dz_lookback_r = 114;
    // 猫
    public const int ID_S_px_idle = 201;
    public const int ID_S_px_tianpingmu = 202;
    // 兔
    public const int ID_S_ct_idle_l = 301;
    public const int ID_S_ct_idle_r = 302;
    // 松鼠
    public const int ID_S_sjct_idle = 401;
    // 树懒
    public const int ID_S_zl_idle = 501;
    /// <summary>
    /// This block is the largest, 501 to 541, leaving 542 to 599 free before movement IDs start at
    /// 601.
    /// </summary>
    public const int ID_S_zl_bandun = 502;
    public const int ID_S_zl_blsfrl = 503;
    public const int ID_S_zl_blsftq = 504;
    public const int ID_S_zl_bark = 505;
    public const int ID_S_zl_changhao = 506;
    public const int ID_S_zl_chishi = 507;
    public const int ID_S_zl_wash = 508;
    public const int ID_S_zl_tianziji = 509;
    public const int ID_S_zl_daoli = 510;
    public const int ID_S_zl_houkongfan = 511;
    public const int ID_S_zl_houtuibadi = 512;
    public const int ID_S_zl_shoutui_l = 513;
    public const int ID_S_zl_shoutui_r = 514;
    public const int ID_S_zl_checkcloth = 515;
    public const int ID_S_zl_checkshoes_l = 516;
    public const int ID_S_zl_checkshoes_r = 517;
    public const int ID_S_zl_ladabian = 518;
    public const int ID_S_zl_pee_l = 519;
    public const int ID_S_zl_pee_r = 520;
    public const int ID_S_zl_papingmu = 521;
    public const int ID_S_zl_tianpingmu = 522;
    public const int ID_S_zl_paokeng = 523;
    public const int ID_S_zl_renli_zhuanquan = 524;
    public const int ID_S_zl_renli_hougulu = 525;
    public const int ID_S_zl_shuaidao_l = 526;
    public const int ID_S_zl_shuaidao_r = 527;
    public const int ID_S_zl_shakehead = 528;
    public const int ID_S_zl_diantou = 529;
    public const int ID_S_zl_shakehip = 530;
    public const int ID_S_zl_zhuiweiba = 531;
    public const int ID_S_zl_jump = 532;
    public const int ID_S_zl_tiaoshangshafa = 533;
    public const int ID_S_zl_tiaoxiashafa = 534;
    public const int ID_S_zl_linqi = 535;
    public const int ID_S_zl_playball = 536;
    public const int ID_S_zl_qiangunfan = 537;
    public const int ID_S_zl_take = 538;
    public const int ID_S_zl_mohead_l = 539;
    public const int ID_S_zl_mohead_r = 540;
    public const int ID_S_zl_haopigu = 541;
    // 移动状态
    public const int ID_S_yd_walk = 601;
    public const int ID_S_yd_sadwalk = 602;
    public const int ID_S_yd_run = 603;
    public const int ID_S_yd_backoff = 604;
    public const int ID_S_yd_jog = 605;
    // 动态转换动作
    public const int ID_S_stand2sit = 701;
    /// <summary>
    /// Transition IDs 701 to 711 keep the same left-lower pairing, e.g. ID_S_pa2cetang_l 703 and
    /// ID_S_pa2cetang_r 704.
    /// </summary>
    public const int ID_S_sit2pa = 702;
    public const int ID_S_pa2cetang_l = 703;
    public const int ID_S_pa2cetang_r = 704;
    public const int ID_S_cetang2sjct_l = 705;
    public const int ID_S_cetang2sjct_r = 706;
    public const int ID_S_sjct2stand = 707;
    public const int ID_S_cetang2pa_l = 708;
    public const int ID_S_cetang2pa_r = 709;
    public const int ID_S_sjct2cetang_l = 710;
    public const int ID_S_sjct2cetang_r = 711;
    /// <summary>
    /// The 8xx IDs have no heading of their own and sit under the transition comment. Three of them
    /// share a suffix with a 13xx ID and differ from it only in letter case, e.g. ID_S_hd_fight 802
    /// and ID_S_HD_fight 1302. C# treats these as distinct names with distinct values, so a wrong
    /// capital letter picks the other number.
    /// </summary>
    public const int ID_S_hd_konghe = 801;
    public const int ID_S_hd_fight = 802;
    public const int ID_S_hd_fight_to = 803;
    public const int ID_S_hd_bite = 804;
    public const int ID_S_hd_tiantian = 805;
    public const int ID_S_hd_qinni = 806;
    public const int ID_S_hd_xiuxiu = 807;
    public const int ID_S_hd_renli = 808;
    public const int ID_S_hd_renli_forward = 809;
    public const int ID_S_hd_renli_hug = 810;
    public const int ID_S_hd_renli_bark = 811;
    public const int ID_S_hd_renli_zuoyi = 812;
    public const int ID_S_hd_zhuanquanpao = 813;
    // 表情
    public const int ID_S_f_happy = 901;
    /// <summary>
    /// Face, ear and tail IDs take the 9xx, 10xx and 11xx blocks, in the same order as the Face,
    /// Ear and Tail members of AIActionPosition.
    /// </summary>
    public const int ID_S_f_normal = 902;
    public const int ID_S_f_daze = 903;
    public const int ID_S_f_sad = 904;
    public const int ID_S_f_angry = 905;
    public const int ID_S_f_lickmouth = 906;
    public const int ID_S_f_sleep = 907;
    public const int ID_S_f_zhangzui = 908;
    // 耳朵
    public const int ID_S_e_x_up = 1001;
    public const int ID_S_e_x_down = 1002;
    // 尾巴
    public const int ID_S_t_x_stand_up = 1101;
    public const int ID_S_t_x_stand_down = 1102;
    public const int ID_S_t_x_sit = 1103;
    public const int ID_S_t_x_pa = 1104;

    // 奖励动作
    public const int ID_S_C_feed = 1201; // 投喂
    /// <summary>
    /// ID_S_C_* here and ID_Care_* below hold the same five values, 1201 to 1205, so either name
    /// gives the same number. A switch that lists both names for one value does not compile,
    /// because C# rejects duplicate case labels.
    /// </summary>
    public const int ID_S_C_touch = 1202; // 抚摸
    public const int ID_S_C_soup = 1203; // 泡澡
    public const int ID_S_C_flush = 1204; // 洗澡
    public const int ID_S_C_comb = 1205; // 梳毛

    // 奖励动作

    public const int ID_Care_Feed = 1201; // 投喂
    public const int ID_Care_Touch = 1202; // 抚摸
    public const int ID_Care_Soap = 1203; // 泡澡
    public const int ID_Care_Flush = 1204; // 洗澡
    public const int ID_Care_Comb = 1205; // 梳毛

    // 交互动作
    // 狗
    public const int ID_S_HD_frighten = 1301; //受惊
    /// <summary>
    /// Interaction IDs 1301 to 1312 have the letters after ID_S_ in upper case, which sets them
    /// apart from the 8xx names.
    /// </summary>
    public const int ID_S_HD_fight = 1302;//攻击（打）
    public const int ID_S_HD_fight_to = 1303;//攻击（推）
    public const int ID_S_HD_bite = 1304;//咬
    public const int ID_S_HD_lick = 1305;//舔
    public const int ID_S_HD_intimate = 1306;//亲密
    public const int ID_S_HD_smell = 1307;//检阅气味
    public const int ID_S_HD_standup = 1308;//人立
    public const int ID_S_HD_hug = 1309;//人立拥抱
    public const int ID_S_HD_bark = 1310;//人立狗叫
    public const int ID_S_HD_zuoyi = 1311;//作揖
    public const int ID_S_HD_runaround = 1312;//转圈跑
    // 树懒
    public const int ID_S_J_tiaoshang = 1401;//跳上
    public const int ID_S_J_tiaoxia = 1402;//跳下
    /// <summary>
    /// Values stay consecutive, 1401 to 1409, whether or not an entry carries a note.
    /// </summary>
    public const int ID_S_J_blsf = 1403;
    public const int ID_S_J_bark = 1404;//叫
    public const int ID_S_J_qiuqian = 1405;
    public const int ID_S_J_tiaobao = 1406;
    public const int ID_S_J_tiaoquan = 1407;//跳圈
    public const int ID_S_J_guoqiao = 1408;//过桥
    public const int ID_S_J_guojiazi = 1409;//过夹子
    // 人手拍宠物动作
    public const int ID_S_H_taphead = 1501;//拍头
    /// <summary>
    /// The tap pair follows the left-lower rule, 1502 then 1503. The value 1508 closes the last
    /// block, so a new group would start at 1601.
    /// </summary>
    public const int ID_S_H_tapleg_l = 1502;//左边拍腿
    public const int ID_S_H_tapleg_r = 1503;//右边拍腿
    public const int ID_S_H_taptail = 1504;//拍尾巴
    public const int ID_S_H_tapAss = 1505;//拍屁股
    public const int ID_S_H_tapbody = 1506;//拍身体
    public const int ID_S_H_touch = 1507;//抚摸
    public const int ID_S_H_doublehead = 1508;

    #endregion
}
