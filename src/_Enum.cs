public enum CoinSource
{
    TouchPet = 0, //抚摸宠物
    FindPaint = 1, //找不同
    Beauty = 2, //美容
    Travel = 3, //旅行
}

/// <summary>
/// EventVisibleType and ChatHintVisibleType have identical members but are separate types, so
/// converting between them needs a cast.
/// </summary>
public enum EventVisibleType
{
    EV_NONE = 0,
    EV_SELF = 1,
    EV_TARGET = 2,
    /// <summary>
    /// EV_SELF_TARGET is 1 | 2 = 3, but EV_ALL is 4 rather than a union of the lower values.
    /// </summary>
    EV_SELF_TARGET = 3,
    EV_ALL = 4
}

public enum ChatHintVisibleType
{
    EV_NONE = 0,
    EV_SELF = 1,
    EV_TARGET = 2,
    EV_SELF_TARGET = 3,
    EV_ALL = 4
}

/// <summary>
/// 服装类型
/// </summary>
public enum ClothesStyle
{
    /// <summary>
    /// AllMatch = 0 is also the default value, so an unset style reads as all-match.
    /// </summary>
    AllMatch = 0,//全部
    XIHA = 1,//嘻哈
    RUILISHISHANG = 2,//瑞丽时尚
    YINGLUN = 3,//英伦
    RIHAN = 4,//日韩
    OUMEI = 5,//欧美
    SHUNV = 6,//淑女优雅
    KEAI = 7,//可爱
    MINZUDIYU = 8,//民族地域
    GAOGUAI = 9,//搞怪
    YUNDONG = 10,//运动
    NONE = -1,//不限风格
}

/// <summary>
/// 服饰季节类型
/// </summary>
public enum ClothesSeason
{
    AllMatch = 0,//全部
    SpringAndAutumn = 1,//春秋
    Summer = 2,//夏
    Winter = 3,//冬
    PINKU = -1,//不限季节
}

/// <summary>
/// 衣服等级
/// </summary>
public enum ClothesLevel
{
    /// <summary>
    /// The numbering starts at 1, so default(ClothesLevel), which is 0, is not a named level.
    /// </summary>
    Normal = 1,//普通装
    Limited = 2, //限定装
    Master = 3// 大师装
}

public enum CurrencyType
{
    /// <summary>
    /// BoneNotBind is 3, not next to Bone at 1, so the numbering does not group the bone
    /// currencies.
    /// </summary>
    Gold = 0,//金币
    Bone = 1,//骨头
    Cash = 2, //元宝
    BoneNotBind = 3,//未绑定的骨头
    Coin = Gold,
    GOLD = Gold,
    Money = Gold,
    Null = -1,//不收费
}

public enum BuyShopItemRetType
{
    /// <summary>
    /// Values come from declaration order, Sucess 0 to UnKnown 10. An unset result therefore reads
    /// as Sucess, and inserting a member renumbers the rest.
    /// </summary>
    Sucess,//成功
    PoorGold,//金币不够
    PoorBone,//骨头不够
    PoorVip,//VIP等级不足
    PoorExtremeVip,//至尊VIP等级不足
    PoorBuyCount,//购买次数不足
    ReachMaxCount,//已达到购买上限
    SellOut,//已售卖完
    Overdue,//商品已过期
    BagIsFull,//背包已满
    UnKnown,
}

public enum DressingCompetitionType
{
    SHOWTIME = 1,
    MAGICALCHEST = 2
}

public enum DonateJobType
{
    NONE = 0,
    DAOMANGQUAN = 1,
    JINGQUAN = 2,
    MUYANGQUAN = 3,
    JIDUQUAN = 4,
    LIEQUAN = 5,
    KANJIAQUAN = 6,
    SAIQUAN = 7,
    XUANMEIQUAN = 8,
    WANSHANGQUAN = 9,
    SOUJIUQUAN = 10,
    BANLVQUAN = 11,
    HUWEIQUAN = 12,
    BIAOYANQUAN = 13
}

/// <summary>
/// Stored as a byte. Auto_Feed_Pick is 3, which equals Auto_Feed | Auto_Pick_Exp (1 | 2).
/// </summary>
public enum CareRobotType : byte
{
    None = 0, //没有自动护理
    Auto_Feed = 1,
    Auto_Pick_Exp = 2,
    Auto_Feed_Pick = 3,
    Leaf = 4 //未加载
}
public enum FamilyLevelEnum
{
    None = 0,
    Level_1 = 1,
    Level_2 = 2,
    Level_3 = 3,
    Level_4 = 4,
    Level_5 = 5,
}

public enum FamilyPositionEnum
{
    /// <summary>
    /// Values rise from Member_Normal (1) to Leader (6), while the digit in the Member_ names
    /// falls; for example, Member_One is 4 and Member_Three is 2.
    /// </summary>
    None = 0,
    Member_Normal = 1, //成员
    Member_Three = 2, //精英成员
    Member_Two = 3,//金牌成员
    Member_One = 4,//铂金成员
    Sub_Leader = 5,//副族长
    Leader = 6,//族长
}

public enum FamilyMemRequestType
{
    Mem = 0, //族员
    Position = 1, //职位
    LevelDown = Mem, //族员按职位降序，自己在前
}

public enum FamilyDynamicType
{
    TYPE_NONE = 0,
    DONATE_MONEY = 1,
    UPGRADE_FAMILY = 2,
    JOIN_FAMILY = 3,
    EXIT_FAMILY = 4,
    RAISE_POSITION = 5,
    DEMOTION_POSITION = 6,
    FIRE_MEM = 7,
    UPGRADE_STORAGE = 8,
    UPGRADE_SHOP = 9,
    SET_STORAGE_LIMIT = 10,
    TRANSFER_FAMILY = 11
}

public enum BagUITypeDef
{
    /// <summary>
    /// NONE sits at 100, apart from the 0 to 5 range, so new bag types can follow TOY without
    /// reaching it.
    /// </summary>
    FEED = 0,
    DRESS = 1,
    PAINT = 2,
    PAINT_HOUSE = 3,
    PAINT_YARD = 4,
    TOY = 5,

    NONE = 100
}

public enum E_MAP_TYPE
{
    /// <summary>
    /// Map types start at 1, so 0 is not a named map.
    /// </summary>
    E_EGYPT = 1,
    E_SPRING_FESTIVAL = 2,
    E_CHINA = 3,
    E_FRANCE = 4,
    E_JAPAN = 5,
    E_INDIAN = 6
}

//旅行特殊事件等级
public enum E_TRAVEL_EVENT_RARE_TYPE
{
    E_NORMAL = 1,
    E_RARE = 2,
    E_SPECIAL = 3
}

//旅行特殊事件消耗类型
public enum E_TRAVEL_EVENT_RESULT_TYPE
{
    E_GOLD = 1,
    E_ENERGY = 2,
    E_BIND_BONE = 3,
    E_BONE = 4,
    E_ITEM = 5,     //获得道具
    /// <summary>
    /// These numbers differ from E_MAP_CHECK_EVENT_TYPE. For example, a forward shift is 6 here but
    /// 12 there, and moving to the nearest colour is 8 here but 20 there.
    /// </summary>
    E_SHIFTTING_FOWARD = 6,         //前移
    E_SHIFTTING_BACK = 7,           //后移
    E_MOVE_TO_NEAREST_COLOR_CHECK= 8,       //移动最近块
    E_TWO_DICE_NEXT_ROUND = 9,      //下一回合两骰子点数
    E_RANDOM_GET_ITEM = 10,         //随机获得一种纪念品
    E_PET_CLEAN_CHANGE = 11,        //宠物清洁值改变
    E_ITEM_COST_GOLD = 12,            //购买道具, item id,cost id
    /// <summary>
    /// According to their comments, the cost types carry extra values: an amount and a shift, or an
    /// item and a cost.
    /// </summary>
    E_SHIFTTING_BACK_COST_GOLD = 13,    //后退,cost amout,shift pos
    E_SHIFTTING_FOWARD_COST_GOLD = 14,  //前进,cost amout,shift pos
    E_LOST_ITEM= 15                 //丢失宝贝
}

//旅行特殊地点类型
public enum E_MAP_CHECK_EVENT_TYPE
{
    /// <summary>
    /// The blank lines split the values into groups, but the numbering runs without gaps from 0 to
    /// 23.
    /// </summary>
    E_NONE = 0,                     //无
    E_SHAPE_SQUARE = 1,
    E_SHAPE_CIRCLE = 2,
    E_SHAPE_TRIANGLE = 3,
    E_GOOD_ITEM = 4,                //奇珍
    E_YELLOW_MARK = 5,
    E_PURPLE_MARK = 6,
    E_ENERGY = 7,                   //精力恢复
    E_EXP = 8,                      //经验获得
    E_SHOP = 9,                     //商人
    E_TAKE_PHOTO = 10,               //拍照
    E_COLOR_SIGN = 11,               //彩色标记
    E_SHIFTING_FORWARD = 12,        //前移

    E_TREASURE_CASE = 13,           //藏宝箱
    E_GOLD_MONEY = 14,              //金币
    E_SHIFTING_BACK = 15,            //后移
    E_BIND_BONE_MONEY = 16,          //绑定骨头
    E_BONE_MONEY = 17,               //骨头

    E_MINI_GAME = 18,               //小游戏
    E_BOMB = 19,                    //炸弹
    E_MOVE_TO_NEAREAST_COLOR = 20,   //移动到最近某色棋子
    E_DOUBLE_DICE = 21,             //翻倍
    E_PET_BE_DIRTY = 22,            //宠物弄脏
    E_LOST_GOOD_ITEM = 23
    
}

//大地图移动移动类型
public enum E_MAP_CHECK_MOVE_TYPE
{
    E_NONE = 0,
    E_NORMAL = 1,      //直线走动
    E_ROTATE_POINT=2,   //拐点
    /// <summary>
    /// The value 3 is the sum of the normal (1) and rotate-point (2) values.
    /// </summary>
    E_ROTATE_AND_NORMAL = 3,   //拐点&&直线
    E_START_POS = 4,    //起点
    E_END_POS = 5       //终点
}

//旅行棋盘颜色
public enum E_MAP_CHECK_COLOR_TYPE
{
    /// <summary>
    /// Colours start at 1, so an unset colour (0) matches no member.
    /// </summary>
    E_BLUE = 1,
    E_GREEN = 2,
    E_RED = 3,
    E_YELLOW = 4,
    E_PURPLE = 5,
    E_LIGHT_GREEN = 6,
    E_ROSE = 7
}

//旅行小游戏类型
public enum E_MINI_GAMES
{
    E_FANFANLE = 1,
    E_LUCKY_NUMBER = 2
}

//旅行解锁类型
public enum E_TRAVEL_MAP_UNLOCK_TYPE
{
    E_NONE = 0,
    E_HAVE_PARTNER = 1,         //拥有某个宠物
    E_LV  = 2,                  //玩家lv
    E_VIP_LV = 3,               //玩家vip lv
    E_TRAVEL_LV = 4,            //旅行等级
    E_TIME_LIMIT = 5            //时间限制
}

//获得奖励方式
public enum E_TRAVEL_GET_SCORE_TYPE
{
    /// <summary>
    /// E_NONE = 0 is the value of an unset reward type.
    /// </summary>
    E_NONE = 0,
    E_NO_ENERGY = 1,        //无能量提前结束
    E_COMPLETE = 2,         //完成地图检查
    E_MANUAL = 3            //手动点击
}

//物品显示类型
public enum E_TRAVEL_ITEM_SHOW_PROPERTY
{
    E_SOUVENIR = 1,
    E_SPECIAL_SOUVENIR_ITEM = 2,
    E_RARE_SHOP_ITEM = 3,
    E_THEME_GOODS_ITEM = 4,
    E_HANDBOOK = 5,
    E_FOODS = 6
}

public enum E_TRAVEL_EVENT_NOTICE_TYPE
{
    E_NORMAL_TEXT = 1,
    E_CONFIRM_COST_GOLD = 2,
    E_CONFIRM_COST_BONE = 3,
    E_CONFIRM_COST_ENERGY = 4
}

public enum E_UPGRADE_UI_TYPE
{
    E_NONE = 0,
    E_UPGRADE_WITH_PRIZE = 1,
    E_UPGRADE_NO_PRIZE = 2,
    E_GOT_PRIZE = 3,
}

/***************************引导************************************/
public enum E_GUIDE_UI_TYPE
{
    E_GUIDE_FIRST_NOTICE = 1,
    E_GUIDE = 2
}

public enum E_DECREASE_FLOAT_TYPE
{
    /// <summary>
    /// This is the only member, so default(E_DECREASE_FLOAT_TYPE), which is 0, is unnamed.
    /// </summary>
    E_ENERGY = 1
}
