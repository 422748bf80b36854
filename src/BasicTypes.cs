using UnityEngine;

/// <summary>
/// Several delegate types share this signature, but C# does not convert between them implicitly.
/// </summary>
public delegate void CallFunc(object param);

public delegate void CarePet(PetData pet, AttributeType care, int addedVal);

public enum E_TASK_NOTICE_TYPE
{
    /// <summary>
    /// E_NONE = 0 is the default value of an unset field of this type.
    /// </summary>
    E_NONE = 0,
    E_TASK = 1,
    E_OTHER = 2,
}

/// <summary>
/// 属性组合（饥饿、口渴、清洁、心情按位组合）
/// </summary>
public enum AttributeType
{
    /// <summary>
    /// The values combine bits: Hanger 1, Thirsty 2, Cleanliness 4, Mood 8. For example,
    /// Hanger_Cleanliness is 1 | 4 = 5. Every value from 1 to 15 is named, but 0 is not.
    /// </summary>
    Hanger = 1,
    Thirsty = 2,
    Hanger_Thirsty = 3,
    Cleanliness = 4,
    Hanger_Cleanliness = 5,
    Thirsty_Cleanliness = 6,
    Hanger_Thirsty_Cleanliness = 7,
    Mood = 8,
    Hanger_Mood = 9,
    Thirsty_Mood = 10,
    Hanger_Thirsty_Mood = 11,
    Cleanliness_Mood = 12,
    Hanger_Cleanliness_Mood = 13,
    Thirsty_Cleanliness_Mood = 14,
    Hanger_Thirsty_Cleanliness_Mood = 15,
}

public static class FG_TYPE_DEF
{
    /// <summary>
    /// 基础道具
    /// </summary>
    public const string Base = "base";

    /// <summary>
    /// 食物道具
    /// </summary>
    public const string Food = "food";

    /// <summary>
    /// 水
    /// </summary>
    public const string Water = "water";

    /// <summary>
    /// 门
    /// </summary>
    public const string Door = "door";

    /// <summary>
    /// 地板
    /// </summary>
    public const string Floor = "floor";

    /// <summary>
    /// 家具
    /// </summary>
    public const string Furniture = "furniture";

    /// <summary>
    /// 玩具
    /// </summary>
    public const string Toy = "toy";

    /// <summary>
    /// 宠物
    /// </summary>
    public const string Pet = "pet";

    /// <summary>
    /// 道具
    /// </summary>
    public const string Prop = "prop";
    /// <summary>
    /// 测试用
    /// </summary>
    public const string Test = "test";
}
