#region 动作定义

/// <summary>
/// 动作大类型（简单动作和连续动作）
/// </summary>
public enum AIActionType
{
    /// <summary>
    /// 简单动作
    /// <para>mode.simple</para>
    /// </summary>
    SimpleAction,

    /// <summary>
    /// 连续动作
    /// <para>mode.complex</para>
    /// </summary>
    ComplexAction,

    /// <summary>
    /// Neither: a transition between states (AIActionCfgMgr.GetTransActionList).
    /// </summary>
    aNone,
}

/// <summary>
/// 动作部位类型
/// </summary>
public enum AIActionPosition
{
    /// <summary>
    /// None takes 0, so FullBody is 1, as the trailing comments say. Adding a member before
    /// FullBody shifts every value after it.
    /// </summary>
    None,
    /// <summary>
    /// 全身动作
    /// <para>join.fullbody</para>
    /// </summary>
    FullBody,   // 1

    /// <summary>
    /// 表情动作
    /// <para>join.face</para>
    /// </summary>
    Face,     // 2

    /// <summary>
    /// 耳朵动作
    /// <para>join.ear</para>
    /// </summary>
    Ear,      // 3

    /// <summary>
    /// 尾巴动作
    /// <para>join.tail</para>
    /// </summary>
    Tail,     // 4
}

/// <summary>
/// 动作子类型
/// </summary>
public enum AIActionSubType
{
    #region 全身动作类型

    /// <summary>
    /// 子类型：坐
    /// </summary>
    sSit = 1,

    /// <summary>
    /// 子类型：趴
    /// </summary>
    sGetDown, // 2

    /// <summary>
    /// 子类型：躺
    /// </summary>
    sLieDown, // 3

    /// <summary>
    /// 子类型：四脚朝天
    /// </summary>
    sLegInAir, // 4

    /// <summary>
    /// 子类型：站
    /// </summary>
    sStand, // 5

    /// <summary>
    /// 子类型：移动动作
    /// </summary>
    sMove, // 6

    /// <summary>
    /// 子类型：状态转换动作
    /// </summary>
    sTransition, // 7

    /// <summary>
    /// 子类型：交互动作
    /// </summary>
    sInteract, // 8

    #endregion
    #region 表情动作类型

    /// <summary>
    /// 子类型：表情
    /// </summary>
    sFace,     // 9

    #endregion
    #region 耳朵动作类型

    /// <summary>
    /// 子类型：耳朵
    /// </summary>
    sEar,      // 10

    #endregion
    #region 尾巴动作类型

    /// <summary>
    /// 子类型：尾巴
    /// </summary>
    sTail,     // 11

    #endregion
    #region 奖励动作类型

    /// <summary>
    /// 子类型：奖励
    /// </summary>
    cCare,           // 12
    #endregion

    #region 交互动作类型

    /// <summary>
    /// 子类型：交互
    /// </summary>
    cIA_pet2pet = 13,               // 13
    /// <summary>
    /// This continues from the explicit 13, so pet2obj is 14 and pet2human is 15.
    /// </summary>
    cIA_pet2obj,                    // 14
    /// <summary>
    /// cCare gets 12 only by counting. A member inserted above it would push cCare to 13, which
    /// collides with cIA_pet2pet.
    /// </summary>
    cIA_pet2human,                  // 15

    #endregion
}

/// <summary>
/// 动作简单模式
/// </summary>
public enum AIActionSimpleMode
{
    #region 简单动作的模式值

    /// <summary>
    /// 简单动作
    /// </summary>
    Default = 0,   // 0

    /// <summary>
    /// [simple.base]
    /// <para>base 的动作仅播放一次，并执行回调指令集（param指令）</para>
    /// </summary>
    Once = 0,// 0

    /// <summary>
    /// [simple.loop]
    /// <para>loop 的动作播放 MAX_TIME 时间，期间每 SUB_CB_TIME 时间执行回调指令集（param指令）</para>
    /// </summary>
    Loop = 2,       // 2

    #endregion

    #region 连续动作的模式值

    /// <summary>
    /// [complex.start_end]
    /// <para>start_end 动作A -> 动作B 的播放，期间每 SUB_CB_TIME 时间执行回调指令集（param指令），动作B完成后决定形象是否变化（param效果）</para>
    /// </summary>
    Start_End = 5, // 5

    /// <summary>
    /// [complex.start_loop_end]
    /// <para>start_loop_end 形式的动作 动作A -> (动作B) MAX_TIME -> 动作C 播放，期间每 SUB_CB_TIME 时间执行回调指令集（param指令），动作C完成后决定形象是否变化（param效果）</para>
    /// </summary>
    Start_Loop_End = 7,  // 7

    #endregion
}

#endregion

#region 动作状态定义

/// <summary>
/// 动作状态
/// </summary>
public enum AIStateType
{
    /// <summary>
    /// 普通状态
    /// </summary>
    Normal = 1,
    /// <summary>
    /// 移动状态
    /// </summary>
    Move = 2,
    /// <summary>
    /// 上家具状态
    /// </summary>
    OnFurniture = 3,
}

#endregion

#region 动画层次和播放方式定义

/// <summary>
/// 动画层次
/// </summary>
public enum AnimLayer
{ 
    /// <summary>
    /// The values are explicit, so reordering does not change them. Of these layers, only Root,
    /// Tail, Mouth, Eye and Ear have same-named strings in AIAnimConst.
    /// </summary>
    RootLayer = 1,
    TailLayer = 10,
    HeadLayer = 11,
    MouthLayer = 12,
    EyeLayer = 13,
    EarLayer = 14,
    /// <summary>
    /// FLY continues after the last numbered layer, at 15.
    /// </summary>
    FLY = 15,

}

/// <summary>
/// 动画切换模式
/// </summary>
public enum AnimSwitchMode
{
    /// <summary>
    /// 无渐变切换
    /// </summary>
    None = 0,
    /// <summary>
    /// 有渐变切换
    /// </summary>
    CrossFade = 1,
}

#endregion

/// <summary>
/// 地点定义
/// </summary>
public enum AILocation
{
    /// <summary>
    /// Values come from declaration order, 0 to 18. Inserting a member renumbers every later one
    /// and leaves the trailing comments wrong.
    /// </summary>
    None, // 0
    SittingRoom, // 1
    SittingRoom_Second, // 2
    BackYard, // 3
    BathRoom, // 4
    BedRoom, // 5
    Training, // 6
    Street, // 7
    Park, // 8
    Beauty, // 9
    Charm, // 10
    Jump, // 11
    Race, // 12
    SelectPet, // 13
    Dress, // 14
    OnFurniture, // 15
    Special, // 16
    Pool, // 17
    Travel, // 18
}

public static class AIConst
{
    /// <summary>
    /// These keys do not map one-to-one onto AILocation. For example, market, onswing and swim have
    /// no matching member there.
    /// </summary>
    public const string KEY_BASE = "base";
    public const string KEY_BATH = "bath";

    public const string KEY_BEAUTY = "beauty";
    public const string KEY_BED = "bed";
    public const string KEY_CHARM = "charm";
    public const string KEY_DRESS = "dress";
    public const string KEY_JUMP = "jump";
    public const string KEY_ON_FURN = "onfurn";
    public const string KEY_ON_SWING = "onswing";
    public const string KEY_PARK = "park";
    public const string KEY_RACE = "race";
    public const string KEY_ROOM = "room";
    public const string KEY_SELECT = "select";
    public const string KEY_STREET = "street";
    public const string KEY_TRAINING = "training";
    public const string KEY_YARD = "yard";
    public const string KEY_MARKET = "market";
    public const string KEY_SPECIAL = "special";
    public const string KEY_SWIM = "swim";
    public const string KEY_TRAVEL = "travel";
}

/// <summary>
/// 动作状态ID
/// </summary>
public static class AIStateConst
{
    #region 状态名常量定义

    /// <summary>
    /// Every key except KEY_BASE has an ID below, in the same order: KEY_SIT pairs with ID_SIT = 1,
    /// through KEY_PETS2HUMER_AI with 15.
    /// </summary>
    public const string KEY_BASE = "base";

    public const string KEY_SIT = "sit";

    public const string KEY_GETDOWN = "getDown";

    public const string KEY_LIEDOWN_L = "lieDownL";

    public const string KEY_LIEDOWN_R = "lieDownR";

    public const string KEY_SJCT = "sjct";

    public const string KEY_STAND = "stand";

    public const string KEY_MOVE = "move";

    public const string KEY_STAND_ON = "standOn";

    public const string KEY_SIT_ON = "sitOn";

    public const string KEY_LIE_ON = "lieOn";

    public const string KEY_RENLI = "renli";

    public const string KEY_LINQI = "linqi";

    public const string KEY_TAKE = "take";

    public const string KEY_PETS2HUMER = "pets2humer";

    public const string KEY_PETS2HUMER_AI = "pets2humer_ai";

    #endregion


    #region 状态 ID 定义

    /// <summary>
    /// No ID is defined for KEY_BASE; the numbering starts at 1 with sit.
    /// </summary>
    public const int ID_SIT = 1;

    public const int ID_GETDOWN = 2;

    public const int ID_LIEDOWN_L = 3;

    public const int ID_LIEDOWN_R = 4;

    public const int ID_SJCT = 5;

    public const int ID_STAND = 6;

    public const int ID_MOVE = 7;

    public const int ID_STAND_ON = 8;

    public const int ID_SIT_ON = 9;

    public const int ID_LIE_ON = 10;

    public const int ID_RENLI = 11;

    public const int ID_LINQI = 12;

    public const int ID_TAKE = 13;

    /// <summary>
    /// <para> cs.pets2humer</para>
    /// </summary>
    public const int ID_PETS2HUMER = 14;

    /// <summary>
    /// <para> cs.pets2humer_ai</para>
    /// </summary>
    public const int ID_PETS2HUMER_AI = 15;

    #endregion
}

/// <summary>
/// 指令类型
/// </summary>
public enum AICmdType
{
    /// <summary>
    /// None = 0 is also the default value of an unset AICmdType field.
    /// </summary>
    None = 0,
    Path = 1,
    Position = 2,
    Rotate = 3,
    Scale = 4,
    Action = 5,
}
