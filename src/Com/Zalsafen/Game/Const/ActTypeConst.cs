using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Action type keys. Each value is the MSG_VAL of the matching *Const class, for example "bag"
    /// and BagConst.MSG_VAL.
    /// </summary>
    public class ActTypeConst : ActType
    {
        /// <summary>
        /// 发现
        /// </summary>
        public const string ACTTYPE_FIND = "find";
        /// <summary>
        /// logo
        /// </summary>
        public const string ACTTYPE_LOGO = "logo";
        /// <summary>
        /// 下载
        /// </summary>
        public const string ACTTYPE_LOAD = "load";
        /// <summary>
        /// 用户
        /// </summary>
        public const string ACTTYPE_USER = "user";
        /// <summary>
        /// 宠物
        /// </summary>
        public const string ACTTYPE_PET = "pets";
        /// <summary>
        /// 背包，交易广场购物
        /// </summary>
        public const string ACTTYPE_BAG = "bag";
        /// <summary>
        /// 背包更新静态数据
        /// </summary>
        public const string ACTTYPE_BAG_IDX = "bag_idx";
        /// <summary>
        /// 商店
        /// </summary>
        public const string ACTTYPE_SHOP = "shop";
        /// <summary>
        /// 遛狗场
        /// </summary>
        public const string ACTTYPE_PARK = "park";
        /// <summary>
        /// 聊天
        /// </summary>
        public const string ACTTYPE_CHAT = "chat";
        /// <summary>
        /// 涂鸦板
        /// </summary>
        public const string ACTTYPE_PAINT = "paint";
        /// <summary>
        /// 符文球
        /// </summary>
        public const string ACTTYPE_MONEY = "money";
        /// <summary>
        /// 邮件
        /// </summary>
        public const string ACTTYPE_EMAIL = "email";
        /// <summary>
        /// 消息
        /// </summary>
        public const string ACTTYPE_MSG = "msg";
        /// <summary>
        /// 互动
        /// </summary>
        public const string ACTTYPE_INTER = "inter";
        /// <summary>
        /// 礼物
        /// </summary>
        public const string ACTTYPE_GIFT = "gift";
        /// <summary>
        /// 练习场
        /// </summary>
        public const string ACTTYPE_PRACTICE = "practice";
        /// <summary>
        /// 大街
        /// </summary>
        public const string ACTTYPE_STREET = "street";
        /// <summary>
        /// 好友
        /// </summary>
        public const string ACTTYPE_FRD = "frd";
        /// <summary>
        /// 魅力秀场
        /// </summary>
        public const string ACTTYPE_CHARM = "charm";
        /// <summary>
        /// 选美
        /// </summary>
        public const string ACTTYPE_BTY = "bty";
        /// <summary>
        /// 小游戏
        /// </summary>
        public const string ACTTYPE_MINIGAME = "minigame";
        /// <summary>
        /// 宠物排行榜
        /// </summary>
        public const string ACTTYPE_PHB = "phb";
        /// <summary>
        /// 任务
        /// </summary>
        public const string ACTTYPE_TASK = "task";
        /// <summary>
        /// 成就
        /// </summary>
        public const string ACTTYPE_ACHIEVEMENT = "achieve";
        /// <summary>
        /// 世界公告
        /// </summary>
        public const string ACTTYPE_GG = "gg";
        /// <summary>
        /// 留言板
        /// </summary>
        public const string ACTTYPE_MSG_BOARD = "msg_board";
        /// <summary>
        /// 宝宝
        /// </summary>
        public const string ACTTYPE_BABY = "baby";
        /// <summary>
        /// 竞技
        /// </summary>
        public const string ACTTYPE_RACE = "race";
        /// <summary>
        /// 魔法宝箱
        /// </summary>
        public const string ACTTYPE_MAGICAL_CHEST = "magical_chest";
        /// <summary>
        /// 检查宠物身体，也是鼻子检查的扩展
        /// </summary>
        public const string ACTTYPE_SHIT = "shit";
        /// <summary>
        /// 天气
        /// </summary>
        public const string ACTTYPE_WEATHER = "weather";
        /// <summary>
        /// 交易
        /// </summary>
        public const string ACTTYPE_TRADE = "trade";
        /// <summary>
        /// 环球旅行
        /// </summary>
        public const string ACTTYPE_TRAVEL = "travel";
        /// <summary>
        /// 家族
        /// </summary>
        public const string ACTTYPE_FAMILY = "family";
        /// <summary>
        /// 活动
        /// </summary>
        public const string ACTTYPE_ACTIVITY = "activity";
    }
}
