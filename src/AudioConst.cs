using Com.Zalsafen.Common.Const;

/// <summary>
/// Resources paths for audio, with no file extensions. Every path starts with one of the three
/// folder prefixes.
/// </summary>
public class AudioConst
{
    #region path
    public const string PATH_MUSIC = "Audio/Music/";
    public const string PATH_Sound = "Audio/Sound/";
    public const string PATH_Voice = "Audio/Voice/";
    #endregion

    #region music
    /// <summary>
    /// These full paths repeat PATH_MUSIC and do not concatenate it, so moving the folder means
    /// editing every entry.
    /// </summary>
    public const string MUSIC_LOADING = "Audio/Music/loading";
    public const string MUSIC_BATHING = "Audio/Music/bathing";
    public const string MUSIC_CHOOSE = "Audio/Music/choose";
    public const string MUSIC_BABY = "Audio/Music/baby";
    #endregion

    #region sound
    /// <summary>
    /// 点击按钮 确定
    /// </summary>
    public const string	click_ok = "Audio/Sound/clickok";
    /// <summary>
    /// 点击按钮 取消
    /// </summary>
    public const string	tap = "Audio/Sound/tap";
    /// <summary>
    /// 弹射音效
    /// </summary>
    public const string	catapult = "Audio/Sound/catapult";
	/// <summary>
	/// 底下食物
	/// </summary>
    public const string	LAY_DOWN_FOOD = "Audio/Sound/lay_down_food";
	/// <summary>
	/// 底下水
	/// </summary>
    public const string	LAY_DOWN_WATER = "Audio/Sound/lay_down_water";

	/// <summary>
	/// bark and bark2 are two variants of the bark sound.
	/// </summary>
	public const string	bark = "Audio/Sound/bark";
    public const string bark2 = "Audio/Sound/bark2";
    /// <summary>
    /// 宠物子音
    /// </summary>
    public const string	howl = "Audio/Sound/howl";
    /// <summary>
    /// 出生声音
    /// </summary>
    public const string SMALL_BARK = "Audio/Sound/small_bark";
    public const string SMALL_BARK2 = "Audio/Sound/small_bark2";
    /// <summary>
    /// 哨子
    /// </summary>
    public const string WHISTLE = "Audio/Sound/whistle";
    /// <summary>
    /// 闻
    /// </summary>
    public const string	SMELL = "Audio/Sound/smell";
    /// <summary>
    /// 亲密
    /// </summary>
    public const string INTIMATE = "Audio/Sound/intimate";
    /// <summary>
    /// Sound path constant.
    /// </summary>
    public const string DAPENTI = "Audio/Sound/dapenti";
    /// <summary>
    /// 洗澡音乐
    /// </summary>
    public const string	wash = "Audio/Sound/wash";
    /// <summary>
    /// 洗澡结束
    /// </summary>
    public const string	washEnd = "Audio/Sound/washEnd";
    /// <summary>
    /// 冲水音效
    /// </summary>
    public const string FLUSH = "Audio/Sound/flush";
    /// <summary>
    /// 吃饭音效
    /// </summary>
    public const string EATING = "Audio/Sound/eating";
    /// <summary>
    /// 喝水音效
    /// </summary>
    public const string	DRINKING = "Audio/Sound/drinking";
    /// <summary>
    /// 点赞音效
    /// </summary>
    public const string DINGNING = "Audio/Sound/dingning";
    /// <summary>
    /// 付款
    /// </summary>
    public const string PAY = "Audio/Sound/pay";

    /// <summary>
    /// Running sounds for the yard and for the room.
    /// </summary>
    public const string RUN_YARD = "Audio/Sound/run_yard";
    public const string RUN_ROOM = "Audio/Sound/run_room";

    /// <summary>
    /// Numbered variants for exp gain. The code does not show how one is chosen.
    /// </summary>
    public const string EXP_1 = "Audio/Sound/exp_1";
    public const string EXP_2 = "Audio/Sound/exp_2";
    public const string EXP_3 = "Audio/Sound/exp_3";
    public const string EXP_4 = "Audio/Sound/exp_4";

    /// <summary>
    /// Numbered variants for coin gain.
    /// </summary>
    public const string COIN_1 = "Audio/Sound/coin_1";
    public const string COIN_2 = "Audio/Sound/coin_2";
    public const string COIN_3 = "Audio/Sound/coin_3";

    public const string TOUCH_MONEY = "Audio/Sound/touch_money";
    public const string DROP_MONEY_ONE = "Audio/Sound/drop_money_one";

    public const string BITE = "Audio/Sound/bite";
    public const string BITE_TO = "Audio/Sound/bite_to";

    public const string FRESH_PAGE = "Audio/Sound/fresh_page";
    public const string OPEN_DOOR = "Audio/Sound/open_door";

    public const string	UP_LEVEL = "Audio/Sound/up_level";

    public const string SLEEP = "Audio/Sound/sleep";

    public const string	SICK_BARK = "Audio/Sound/sick_bark";

    public const string PLACE_WALL = "Audio/Sound/place_wall";

    ///游乐场收费声音
    public const string RING = "Audio/Sound/ring";
    public const string OPEN_BAG = "Audio/Sound/open_bag";
    public const string CLOSE_BAG = "Audio/Sound/close_bag";
    /// <summary>
    /// 游乐场聊天，语音
    /// </summary>
    public const string PARK_CHAT_VOICE = "Audio/Sound/park_chat_voice";
    /// <summary>
    /// 游乐场聊天，文字
    /// </summary>
    public const string PARK_CHAT_TXT = "Audio/Sound/park_chat_txt";
    /// <summary>
    /// 点击翻页
    /// </summary>
    public const string CLICK_PAGE = "Audio/Sound/click_page";
    public const string TRAIN_SUCC = "Audio/Sound/train_succ";
    public const string TRAIN_FAIL = "Audio/Sound/train_fail";
    /// <summary>
    /// 获得物品
    /// </summary>
    public const string GET_TTEM = "Audio/Sound/get_item";
    /// <summary>
    /// 通知提示
    /// </summary>
    public const string NOTICE = "Audio/Sound/notice";
    /// <summary>
    /// 抓背声
    /// </summary>
    public const string SCRATCHING = "Audio/Sound/scratching";
    /// <summary>
    /// 做任务
    /// </summary>
    public const string TASK = "Audio/Sound/task";
    /// <summary>
    /// 返回按钮
    /// </summary>
    public const string BACK = "Audio/Sound/back";
    /// <summary>
    /// 带关闭的按钮
    /// </summary>
    public const string BTN_XX = "Audio/Sound/btn_xx";
    /// <summary>
    /// 带向右的按钮点击
    /// </summary>
    public const string MSG_BTN_CLICK = "Audio/Sound/msg_btn_click";
    /// <summary>
    /// 装备者衣服
    /// </summary>
    public const string ON_CLOTH = "Audio/Sound/on_cloth";
    /// <summary>
    /// 装备家具
    /// </summary>
    public const string ON_FURN = "Audio/Sound/on_furn";
    /// <summary>
    /// play with pets
    /// animals around pets will go beside the pet and start playing
    /// </summary>
    public const string PARK_BOON = "Audio/Sound/park_boon";
    /// <summary>
    /// when click on wells to get water , play this sound
    /// </summary>
    public const string PARK_WATER = "Audio/Sound/park_water";
    /// <summary>
    /// when choose the items in shoping scene
    /// </summary>
    public const string SHOP_BAG_SUB_CHG = "Audio/Sound/shop_bag_sub_chg";

    /// <summary>
    /// 装备格子已满 提示
    /// </summary>
    public const string STATE_FULL = "Audio/Sound/state_full";

    /// <summary>
    /// 地痞街泼出垃圾
    /// </summary>
    public const string STREET_QUESTION = "Audio/Sound/street_question";

    /// <summary>
    /// 跳北点击按钮声
    /// </summary>
    public const string BROADJUMP_BTN = "Audio/Sound/broadjump_btn";

    /// <summary>
    /// 跳北启动声
    /// </summary>
    public const string BROADJUMP_DOWN = "Audio/Sound/broadjump_down";

    /// <summary>
    /// 跳北再次跳进
    /// </summary>
    public const string BROADJUMP_JUMP_AGAIN = "Audio/Sound/broadjump_jump_again";

    /// <summary>
    /// 跳北开始跳
    /// </summary>
    public const string BROADJUMP_JUMP_START = "Audio/Sound/broadjump_jump_start";

    public const string DAILY_START = "Audio/Sound/daily_start";

    public const string DAILY_END = "Audio/Sound/daily_end";

    /// <summary>
    /// 互动菜单
    /// </summary>
    public const string INTER_MENU = "Audio/Sound/inter_menu";

    /// <summary>
    /// 竞技场启动音效
    /// </summary>
    public const string RACE_CHOOSE = "Audio/Sound/race_choose";

    /// <summary>
    /// 竞技场述宠胜利
    /// </summary>
    public const string IWIN = "Audio/Sound/iwin";
    /// <summary>
    /// 竞技场述宠失败
    /// </summary>
    public const string IFAIL = "Audio/Sound/ifail";
    /// <summary>
    /// 竞技场掉落
    /// </summary>
    public const string FALL = "Audio/Sound/fall";
    /// <summary>
    /// 作弊按钮
    /// </summary>
    public const string FAST = "Audio/Sound/fast";
    /// <summary>
    /// 竞技跑步
    /// </summary>
    public const string RACE_RUN = "Audio/Sound/race_run";
    /// <summary>
    /// 竞技跳跃
    /// </summary>
    public const string RACE_JUMP = "Audio/Sound/race_jump";
    /// <summary>
    /// 竞技开始后三二一
    /// </summary>
    public const string READY_GO = "Audio/Sound/ready_go";
    /// <summary>
    /// 竞技结束
    /// </summary>
    public const string RACE_END = "Audio/Sound/race_end";
    /// <summary>
    /// 竞技落下终点栏
    /// </summary>
    public const string RACE_DOWN = "Audio/Sound/race_down";

    /// <summary>
    /// 小游戏的背景音效
    /// </summary>
    public const string MINI_GAME_BG = "Audio/Sound/minigame_bg";

    /// <summary>
    /// 游戏一的翻牌音效
    /// </summary>
    public const string MINI_GAME_FANPAI = "Audio/Sound/fanpai";

    /// <summary>
    /// 美丽秀场的烟火
    /// </summary>
    public const string MLXC_FIREWORK = "Audio/Sound/firework";

    /// <summary>
    /// 美丽秀场的功能灯
    /// </summary>
    public const string MLXC_FLASH_LAMP = "Audio/Sound/flash_lamp";

    /// <summary>
    /// 美丽秀场的音效
    /// </summary>
    public const string MLXC_OPEN_CURTAIN = "Audio/Sound/open_curtain";

    /// <summary>
    /// 美丽秀场的音效
    /// </summary>
    public const string MLXC_SCORE = "Audio/Sound/score";

    /// <summary>
    /// 美丽秀场的所有中心点光灯
    /// </summary>
    public const string MLXC_POINT_LIGHT = "Audio/Sound/spotlight";

    /// <summary>
    /// 美丽秀场 游戏结束
    /// </summary>
    public const string MLXC_END = "Audio/Sound/mlxc_end";

    ///<summary>Fireworks_Rise
    public const string FIREWORK_RISE = "Audio/Sound/Fireworks_Rise";

    ///<summary>Fireworks_explore
    public const string FIREWORK_EXPLORE = "Audio/Sound/Fireworks_explore";

    ///<summary>Fireworks_fensan
    public const string FIREWORK_FENSAN = "Audio/Sound/Fireworks_fensan";

    ///<summary>Fireworks_subExplore
    public const string FIREWORK_SUB_EXPLORE = "Audio/Sound/Fireworks_subExplore";

    ///<summary>broadjump_hit_ball
    public const string HIT_BALL = "Audio/Sound/ball";

    ///<summary> Frisbee_Start
    public const string FRISBEE_START = "Audio/Sound/frisbee_start";
    ///<summary> Frisbee_Fly
    public const string FRISBEE_FLY = "Audio/Sound/frisbee_fly";
    ///<summary>Frisbee_End
    public const string FRISBEE_END = "Audio/Sound/frisbee_end";


    /// <summary>
    /// 环游相关
    /// </summary>
    public const string TRAVEL_DAY = "Audio/Music/travel_day";
    /// <summary>
    /// Sounds for entering and finishing a travel map.
    /// </summary>
    public const string ENTER_MAP = "Audio/Sound/enter_map";
    public const string FINISH_MAP = "Audio/Sound/finish_map";

    public const string TRAVEL_EVENT = "Audio/Sound/travel_event";
    public const string MYSTERIOUS_SHOP = "Audio/Sound/mysterious_shop";
    public const string ON_COLOR = "Audio/Sound/oncolor";
    public const string SOUVENIR = "Audio/Sound/souvenir";
    public const string CAMERA = "Audio/Sound/camera";
    public const string DICE = "Audio/Sound/dice";
    #endregion
}
