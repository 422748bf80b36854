/*
 * Exposes localized display text as static, read-only properties, and each getter passes one fixed
 * key string to LangMgr.GetMsgContent and returns whatever that call gives back. _Global holds
 * general, family, map, challenge, pet, team and trial texts. It also has a time-of-day enum,
 * GetTimeZoneName to turn that enum into a key, and nested structs for further groups. LocalLang
 * adds nested types for mini-games, the beauty contest, the chest, racing, VIP, bathing, broad
 * jump and trading. Nothing is stored in this code, so every read goes back to LangMgr and the
 * properties may be read in any order. Per their summaries, several texts carry {0} or {1} slots
 * that callers fill with string.Format, and some are fragments that callers join in sequence.
 */
using System;
using Com.Zalsafen.Common.Manager;
/// <summary>
/// Used as a holder of names: every member is static and it declares no instance fields. Callers
/// reach the texts as _Global.NAME and never need an instance, and a default(_Global) carries
/// nothing.
/// </summary>
public struct _Global
{
    #region C_COMMON


/// <summary>
    /// 打开
    /// </summary>
    public static string COMMON_OPEN {
        // Every getter in the document has this shape, with nothing cached. Each read calls
        // LangMgr again, so a caller that keeps the returned string keeps the text as it stood at
        // that read.
        get {
            // The string literal, not the property name, is what gets looked up. Here the two
            // match but are independent, so renaming the property is harmless, while editing the
            // literal changes which entry is read.
            return LangMgr.GetMsgContent("COMMON_OPEN");
        }
    }
    /// <summary>
    /// 卖出
    /// </summary>
    public static string COMMON_OFF {
        // The summary beside each property is only a note. The returned text is whatever LangMgr
        // holds under COMMON_OFF, so when the displayed word differs from the summary, check the
        // entry for the key.
        get {
            return LangMgr.GetMsgContent("COMMON_OFF");
        }
    }
    /// <summary>
    /// 买入
    /// </summary>
    public static string COMMON_BUY {
        get {
            return LangMgr.GetMsgContent("COMMON_BUY");
        }
    }
    /// <summary>
    /// 扔掉
    /// </summary>
    public static string COMMON_DROP {
        get {
            return LangMgr.GetMsgContent("COMMON_DROP");
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public static string COMMON_CLOSE {
        get {
            return LangMgr.GetMsgContent("COMMON_CLOSE");
        }
    }
    /// <summary>
    /// 不要
    /// </summary>
    public static string COMMON_NO {
        // COMMON_NO, COMMON_CANCEL and COMMON_CLOSE are separate keys, so each can be worded
        // differently per language even where two of them mean much the same in one language.
        get {
            return LangMgr.GetMsgContent("COMMON_NO");
        }
    }
    /// <summary>
    /// 取消
    /// </summary>
    public static string COMMON_CANCEL {
        get {
            return LangMgr.GetMsgContent("COMMON_CANCEL");
        }
    }
    /// <summary>
    /// 确认
    /// </summary>
    public static string COMMON_CONFIRM {
        // COMMON_CONFIRM and COMMON_OK just below are looked up separately. Choosing one over the
        // other in a dialog reads a different entry, not a second name for the same one.
        get {
            return LangMgr.GetMsgContent("COMMON_CONFIRM");
        }
    }
    /// <summary>
    /// 确定
    /// </summary>
    public static string COMMON_OK {
        get {
            return LangMgr.GetMsgContent("COMMON_OK");
        }
    }
    /// <summary>
    /// 登陆
    /// </summary>
    public static string COMMON_LOGIN {
        get {
            return LangMgr.GetMsgContent("COMMON_LOGIN");
        }
    }
    /// <summary>
    /// 退出登陆
    /// </summary>
    public static string COMMON_LOGOUT_LOGIN {
        // The key keeps the full COMMON_LOGOUT_LOGIN form, matching the property name exactly. No
        // prefix is added or stripped by this getter or by any other in the document.
        get {
            return LangMgr.GetMsgContent("COMMON_LOGOUT_LOGIN");
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    public static string COMMON_DEL {
        get {
            return LangMgr.GetMsgContent("COMMON_DEL");
        }
    }
    /// <summary>
    /// 完成
    /// </summary>
    public static string COMMON_FINISH {
        get {
            return LangMgr.GetMsgContent("COMMON_FINISH");
        }
    }
    /// <summary>
    /// 放弃
    /// </summary>
    public static string COMMON_ABANDON {
        get {
            return LangMgr.GetMsgContent("COMMON_ABANDON");
        }
    }
    /// <summary>
    /// 朋友
    /// </summary>
    public static string FRIEND_TEXT {
        // Sits in the C_COMMON region, yet its key has no COMMON_ prefix. Regions have no effect
        // on lookup; only the literal passed to GetMsgContent does.
        get {
            return LangMgr.GetMsgContent("FRIEND_TEXT");
        }
    }
    /// <summary>
    /// 解除
    /// </summary>
    public static string BR_REMOVE {
        // From here the keys carry a BR_ prefix. The getters pass the prefixed literal exactly as
        // written, with nothing built from parts at run time.
        get {
            return LangMgr.GetMsgContent("BR_REMOVE");
        }
    }
    /// <summary>
    /// 携带
    /// </summary>
    public static string BR_CARRY {
        get {
            return LangMgr.GetMsgContent("BR_CARRY");
        }
    }
    /// <summary>
    /// 装备
    /// </summary>
    public static string BR_PUTON {
        get {
            return LangMgr.GetMsgContent("BR_PUTON");
        }
    }
    /// <summary>
    /// 融合
    /// </summary>
    public static string BR_MERGE {
        get {
            return LangMgr.GetMsgContent("BR_MERGE");
        }
    }
    /// <summary>
    /// 送人
    /// </summary>
    public static string BR_SENDTO {
        get {
            return LangMgr.GetMsgContent("BR_SENDTO");
        }
    }
    /// <summary>
    /// 转赠
    /// </summary>
    public static string BR_ZZ {
        // The key is as short as the property name. To find where this text appears, search for
        // BR_ZZ, since nothing else in the getter identifies it.
        get {
            return LangMgr.GetMsgContent("BR_ZZ");
        }
    }
    /// <summary>
    /// 出售
    /// </summary>
    public static string BR_SELL {
        get {
            return LangMgr.GetMsgContent("BR_SELL");
        }
    }
    /// <summary>
    /// 赠送中
    /// </summary>
    public static string BR_BY_SENDTO {
        // BR_BY_SENDTO and BR_SENDTO above differ only by BY_. A slip in either literal still
        // compiles and would quietly read the other entry.
        get {
            return LangMgr.GetMsgContent("BR_BY_SENDTO");
        }
    }
    /// <summary>
    /// 拥有
    /// </summary>
    public static string BR_HAVE {
        get {
            return LangMgr.GetMsgContent("BR_HAVE");
        }
    }
    /// <summary>
    /// 个
    /// </summary>
    public static string BR_GE {
        // Per its summary this is a single counting word that follows a number the caller
        // supplies, e.g. 3 then this text. The getter adds no number itself.
        get {
            return LangMgr.GetMsgContent("BR_GE");
        }
    }
    /// <summary>
    /// 请选择仓库，需要卸下的装备将被放入其中
    /// </summary>
    public static string BR_HAVE_DEPOT {
        get {
            return LangMgr.GetMsgContent("BR_HAVE_DEPOT");
        }
    }
    /// <summary>
    /// 你穿的装备将被卸下
    /// </summary>
    public static string BR_EQUIP_GET_OFF_CONFIRM {
        get {
            return LangMgr.GetMsgContent("BR_EQUIP_GET_OFF_CONFIRM");
        }
    }
    /// <summary>
    /// 融合{0}装备，艾特星星数量更多的更牛，你确定要进行融合么？
    /// </summary>
    public static string BR_FUSION_TIP {
        // Per the summary the text has a {0} slot, so callers pass it through string.Format with
        // one argument. For example, string.Format(BR_FUSION_TIP, 3) puts 3 where {0} was, and
        // string.Format throws FormatException if the text names a slot with no argument.
        get {
            return LangMgr.GetMsgContent("BR_FUSION_TIP");
        }
    }
    /// <summary>
    /// 筛选
    /// </summary>
    public static string BR_SHAIXUAN {
        get {
            return LangMgr.GetMsgContent("BR_SHAIXUAN");
        }
    }
    /// <summary>
    /// 没有装备
    /// </summary>
    public static string BR_NOEQUIP {
        // BR_NOEQUIP and BR_NORECEIVE just after it are distinct keys for two separate empty
        // cases: no equipment at all, versus no one able to receive it.
        get {
            return LangMgr.GetMsgContent("BR_NOEQUIP");
        }
    }
    /// <summary>
    /// 没有可用的装备接收者
    /// </summary>
    public static string BR_NORECEIVE {
        get {
            return LangMgr.GetMsgContent("BR_NORECEIVE");
        }
    }
    /// <summary>
    /// 重复装备
    /// </summary>
    public static string BR_REPUTONE {
        get {
            return LangMgr.GetMsgContent("BR_REPUTONE");
        }
    }
    /// <summary>
    /// 赠与星主
    /// </summary>
    public static string BR_GiveStar {
        // Unlike its neighbours, this key mixes upper and lower case. The literal goes to LangMgr
        // exactly as typed, so its casing is part of the key.
        get {
            return LangMgr.GetMsgContent("BR_GiveStar");
        }
    }
    #endregion
    #region Family
    /// <summary>
    /// Property and key differ here. COMMON_FAMILY reads the entry FAMILY_INFO, so searching the
    /// language data for COMMON_FAMILY finds nothing.
    /// </summary>
    public static string COMMON_FAMILY {
        get {
            return LangMgr.GetMsgContent("FAMILY_INFO");
        }
    }
    /// <summary>
    /// The key puts the words in another order than the property name: FAMILY_REQUEST_TO_JOIN
    /// rather than REQUEST_TO_JOIN_FAMILY.
    /// </summary>
    public static string REQUEST_TO_JOIN_FAMILY {
        get {
            return LangMgr.GetMsgContent("FAMILY_REQUEST_TO_JOIN");
        }
    }
    /// <summary>
    /// In this and the next four properties, the property name has a COMMON_ prefix that the key
    /// drops. For example, COMMON_FAMILY_CREATE reads FAMILY_CREATE, so trace texts by the literal.
    /// </summary>
    public static string COMMON_FAMILY_PROMOTION_TIP {
        get {
            return LangMgr.GetMsgContent("FAMILY_PROMOTION_TIP");
        }
    }
    public static string COMMON_FAMILY_CREATE {
        get {
            return LangMgr.GetMsgContent("FAMILY_CREATE");
        }
    }
    public static string COMMON_FAMILY_CREATE_INFO {
        get {
            return LangMgr.GetMsgContent("FAMILY_CREATE_INFO");
        }
    }
    public static string COMMON_FAMILY_CREATE_FAILED_INFO {
        get {
            return LangMgr.GetMsgContent("FAMILY_CREATE_FAILED_INFO");
        }
    }
    /// <summary>
    /// The key likewise drops COMMON_, reading FAMILY_INDEX_CN. The property name gives no other
    /// hint which entry this is.
    /// </summary>
    public static string COMMON_FAMILY_INDEX_CN {
        get {
            return LangMgr.GetMsgContent("FAMILY_INDEX_CN");
        }
    }
    #endregion Family

    #region C_UNITY
    /// <summary>
    /// 当前MAP的系统时间
    /// </summary>
    public static string MAPSYSTIME {
        // Per its summary this labels a map's system time. The getter returns only the label and
        // formats no time, so any clock value is added by the caller.
        get {
            return LangMgr.GetMsgContent("MAPSYSTIME");
        }
    }
    /// <summary>
    /// 当前聊天的系统时间
    /// </summary>
    public static string CHATTIME {
        // Like MAPSYSTIME, this supplies only the label. Whatever time value is shown beside it
        // comes from the caller.
        get {
            return LangMgr.GetMsgContent("CHATTIME");
        }
    }
    /// <summary>
    /// 您已经来到
    /// </summary>
    public static string U_HAVE_ARRIVED {
        // Per their summaries, U_HAVE_ARRIVED and U_ROOM read as two pieces of one sentence around
        // a place name. The caller assembles them, and no getter joins them.
        get {
            return LangMgr.GetMsgContent("U_HAVE_ARRIVED");
        }
    }
    /// <summary>
    /// 房间
    /// </summary>
    public static string U_ROOM {
        get {
            return LangMgr.GetMsgContent("U_ROOM");
        }
    }
    #endregion

    /// <summary>
    /// Within _Global this nested enum hides System.TimeZone, which the using System directive
    /// would otherwise bring in. Code outside the struct must write _Global.TimeZone. Members take
    /// the values 0 to 4 in order, so default(TimeZone) is MORNING.
    /// </summary>
    public enum TimeZone
    {
        /// <summary>
        /// 上午
        /// </summary>
        MORNING,
        /// <summary>
        /// 中午
        /// </summary>
        NOON,
        /// <summary>
        /// 下午
        /// </summary>
        AFTERNOON,
        /// <summary>
        /// 傍晚
        /// </summary>
        DUSK,
        /// <summary>
        /// 晚上
        /// </summary>
        EVENING,
    }

    /// <summary>
    /// Turns a time-of-day value into a lookup key and returns the text for it. Each defined member
    /// maps to a key spelled like the member, e.g. TimeZone.DUSK (value 3) reads the entry "DUSK".
    /// A cast value outside 0 to 4, such as (TimeZone)9, matches no case and keeps the initial key.
    /// </summary>
    public static string GetTimeZoneName(TimeZone value)
    {
        // The initial value is needed because the switch below has no default branch. Without it,
        // reading key at the return would fail C#'s definite-assignment check.
        string key = string.Empty;

        // Only the five named members are handled. A member added to the enum without a matching
        // case here falls through with the key left at its initial value.
        switch (value)
        {
        // Keys here carry no prefix, so "NOON" and the rest share the key space with every other
        // literal in the document.
        case TimeZone.MORNING:
            key = "MORNING";
            break;
        case TimeZone.NOON:
            key = "NOON";
            break;
        case TimeZone.AFTERNOON:
            key = "AFTERNOON";
            break;
        case TimeZone.DUSK:
            key = "DUSK";
            break;
        case TimeZone.EVENING:
            key = "EVENING";
            break;
        }

        // One lookup after the switch serves every branch. Each case only picks the key, and none
        // of them reads text itself.
        return LangMgr.GetMsgContent(key);
    }

    #region C_LOBBY
    /// <summary>
    /// 返回聊天大厅
    /// </summary>
    public static string CHATROOMLIST {
        // Per its summary this is the label for returning to the chat lobby. Like every getter
        // here, it is looked up afresh on each read.
        get {
            return LangMgr.GetMsgContent("CHATROOMLIST");
        }
    }
    /// <summary>
    /// 在线
    /// </summary>
    public static string ONLINE {
        // Per the summaries, ONLINE and PEOPLE below frame a head count, e.g. ONLINE, then 25,
        // then PEOPLE. The getters supply only the words, never the number.
        get {
            return LangMgr.GetMsgContent("ONLINE");
        }
    }
    /// <summary>
    /// 人
    /// </summary>
    public static string PEOPLE {
        get {
            return LangMgr.GetMsgContent("PEOPLE");
        }
    }
    /// <summary>
    /// 正在萌化星球
    /// </summary>
    public static string MHXQ {
        // MHXQ is used as it stands. Its text comes only from the entry stored under this literal.
        get {
            return LangMgr.GetMsgContent("MHXQ");
        }
    }
    #endregion

    /// <summary>
    /// 错误号{0}
    /// </summary>
    public static string MAINMAP_ERRID {
        // Per the summary the text has one {0} slot for an error number. For example,
        // string.Format(MAINMAP_ERRID, 7) puts 7 in that slot.
        get {
            return LangMgr.GetMsgContent("MAINMAP_ERRID");
        }
    }
    /// <summary>
    /// 试炼启动中{0}
    /// </summary>
    public static string TRIAL_START {
        // TRIAL_START, TRIAL_ERR and TRIAL_TIME_OUT each carry one {0} slot per their summaries.
        // All three expect a single argument when formatted.
        get {
            return LangMgr.GetMsgContent("TRIAL_START");
        }
    }
    /// <summary>
    /// 试炼异常{0}
    /// </summary>
    public static string TRIAL_ERR {
        get {
            return LangMgr.GetMsgContent("TRIAL_ERR");
        }
    }
    /// <summary>
    /// 试炼超时{0}
    /// </summary>
    public static string TRIAL_TIME_OUT {
        get {
            return LangMgr.GetMsgContent("TRIAL_TIME_OUT");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建MAIN_MAP
    /// </summary>
    public static string E1 {
        // E1 through E15 follow one pattern: the key equals the property name. Each summary names
        // a different failing step during game-server login, so the number picks which message is
        // shown.
        get {
            return LangMgr.GetMsgContent("E1");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建RESPWN_MAP
    /// </summary>
    public static string E2 {
        get {
            return LangMgr.GetMsgContent("E2");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建RESPWN_FAMILY_MAP
    /// </summary>
    public static string E3 {
        get {
            return LangMgr.GetMsgContent("E3");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建BACK_MAP
    /// </summary>
    public static string E4 {
        get {
            return LangMgr.GetMsgContent("E4");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建Server_PARSER
    /// </summary>
    public static string E5 {
        get {
            return LangMgr.GetMsgContent("E5");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建SceneServer
    /// </summary>
    public static string E6 {
        get {
            return LangMgr.GetMsgContent("E6");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,无法创建CONTROLLER
    /// </summary>
    public static string E7 {
        get {
            return LangMgr.GetMsgContent("E7");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,VIEW创建时初始化出错
    /// </summary>
    public static string E8 {
        get {
            return LangMgr.GetMsgContent("E8");
        }
    }
    /// <summary>
    /// 登录游戏服务器失败
    /// </summary>
    public static string E9 {
        // E9 follows the same pattern as its neighbours. Only its summary differs, naming a plain
        // login failure rather than a failed creation step.
        get {
            return LangMgr.GetMsgContent("E9");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,创建RespawnController出错
    /// </summary>
    public static string E10 {
        get {
            return LangMgr.GetMsgContent("E10");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,AccessController创建失败
    /// </summary>
    public static string E11 {
        get {
            return LangMgr.GetMsgContent("E11");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,AccessView创建失败
    /// </summary>
    public static string E12 {
        get {
            return LangMgr.GetMsgContent("E12");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,Session创建失败
    /// </summary>
    public static string E13 {
        get {
            return LangMgr.GetMsgContent("E13");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,family权限为空
    /// </summary>
    public static string E14 {
        get {
            return LangMgr.GetMsgContent("E14");
        }
    }
    /// <summary>
    /// 登录游戏服务器异常,服务器正在维护
    /// </summary>
    public static string E15 {
        // E15 closes the numbered series. Its summary names server maintenance rather than a
        // creation step that failed.
        get {
            return LangMgr.GetMsgContent("E15");
        }
    }
	/// <summary>
    /// 高度，请把屏幕旋转为竖屏
    /// </summary>
    public static string HEIGHT_VERTICAL_SCREEN {
        // HEIGHT_VERTICAL_SCREEN and WIDTH_LEVEL_SCREEN below are paired prompts per their
        // summaries, one asking for portrait and one for landscape. Callers choose between them.
        get {
            return LangMgr.GetMsgContent("HEIGHT_VERTICAL_SCREEN");
        }
    }
	/// <summary>
    /// 长度，请把屏幕旋转为横屏
    /// </summary>
    public static string WIDTH_LEVEL_SCREEN {
        get {
            return LangMgr.GetMsgContent("WIDTH_LEVEL_SCREEN");
        }
    }
    /// <summary>
    /// 您的设备不支持高级模式
    /// </summary>
    public static string UDID {
        // The property name UDID and the summary, about an unsupported advanced mode, do not
        // describe the same thing. The shown text is whatever is stored under UDID.
        get {
            return LangMgr.GetMsgContent("UDID");
        }
    }

    #region MAIN_MENU_CONTROLLER
    /// <summary>
    /// 正在链接服务器请稍后。
    /// </summary>
    public static string HValue {
        // The key mixes case as HValue. The literal is passed exactly, so changing its case
        // changes the key that LangMgr receives.
        get {
            return LangMgr.GetMsgContent("HValue");
        }
    }
    /// <summary>
    /// 正在登录游戏服务器，请稍候。
    /// </summary>
    public static string QDENGLU {
        get {
            return LangMgr.GetMsgContent("QDENGLU");
        }
    }
    /// <summary>
    /// 背包容量不足，按背包菜单键扩充背包。
    /// </summary>
    public static string BAGKBZ {
        get {
            return LangMgr.GetMsgContent("BAGKBZ");
        }
    }
    /// <summary>
    /// ：你已经获得了试炼道具
    /// </summary>
    public static string SLDJ {
        // Per the summary this text begins with a colon, so it is meant to follow a name or label
        // the caller writes first.
        get {
            return LangMgr.GetMsgContent("SLDJ");
        }
    }
    /// <summary>
    /// “你获得了{0}“
    /// </summary>
    public static string HODE {
        // One {0} slot per the summary, filled with what was obtained. For example,
        // string.Format(HODE, itemName) places that name inside the quoted sentence.
        get {
            return LangMgr.GetMsgContent("HODE");
        }
    }
    /// <summary>
    /// 你的宠物已不在携带范围内。
    /// </summary>
    public static string CHEP {
        get {
            return LangMgr.GetMsgContent("CHEP");
        }
    }
    /// <summary>
    /// 宠物需要进行休息，预计{0}分钟后宠物体力会全部恢复。
    /// </summary>
    public static string CHEHOU {
        // Per the summary {0} is a count of minutes. For example, string.Format(CHEHOU, 15) yields
        // a message saying stamina is fully restored in about 15 minutes.
        get {
            return LangMgr.GetMsgContent("CHEHOU");
        }
    }
    /// <summary>
    /// 装备：{0}
    /// </summary>
    public static string ZBZY {
        // One {0} slot follows the label per the summary, so callers format in the equipment text
        // rather than appending it.
        get {
            return LangMgr.GetMsgContent("ZBZY");
        }
    }
    /// <summary>
    /// 你获得了：
    /// </summary>
    public static string HUODU {
        // Per its summary HUODU has no slot, unlike HODE above. The caller appends the obtained
        // items after it instead of using string.Format.
        get {
            return LangMgr.GetMsgContent("HUODU");
        }
    }
    /// <summary>
    /// 宠物状态栏无法点击
    /// </summary>
    public static string FIRST_TIME_CHOOSE_BAR_NOT_CLICKABLE {
        // FIRST_TIME_CHOOSE_BAR_NOT_CLICKABLE and the avatar variant below are separate keys for
        // two different status bars.
        get {
            return LangMgr.GetMsgContent("FIRST_TIME_CHOOSE_BAR_NOT_CLICKABLE");
        }
    }
    /// <summary>
    /// 头像状态栏无法点击
    /// </summary>
    public static string FIRST_TIME_AVATAR_BAR_NOT_CLICKABLE {
        get {
            return LangMgr.GetMsgContent("FIRST_TIME_AVATAR_BAR_NOT_CLICKABLE");
        }
    }
    /// <summary>
    /// 您的宠物尚未获得技能，无法进行技能切换。
    /// </summary>
    public static string NOT_OWNED_SKILL_CAN_NOT_CHOOSE {
        // Per its summary this is the refusal shown when a pet has no skills to switch between.
        // The getter holds no condition, and the check is the caller's.
        get {
            return LangMgr.GetMsgContent("NOT_OWNED_SKILL_CAN_NOT_CHOOSE");
        }
    }
    /// <summary>
    /// 魔魂管家
    /// </summary>
    public static string BUTLER {
        get {
            return LangMgr.GetMsgContent("BUTLER");
        }
    }
    /// <summary>
    /// 修佬对您客气的行了一个礼。
    /// </summary>
    public static string XLKQ {
        // XLKQ is used as named. Its whole sentence lives in the entry for this key, with no slot
        // per the summary.
        get {
            return LangMgr.GetMsgContent("XLKQ");
        }
    }
    /// <summary>
    /// 系统提示：
    /// </summary>
    public static string XTTS {
        // Per the summary this ends in a colon and serves as a prefix. The message body that
        // follows it is appended by the caller.
        get {
            return LangMgr.GetMsgContent("XTTS");
        }
    }
    /// <summary>
    /// 道术：
    /// </summary>
    public static string DAOSHU {
        // Like XTTS, this is a label ending in a colon. Whatever value it introduces is appended
        // by the caller.
        get {
            return LangMgr.GetMsgContent("DAOSHU");
        }
    }
    /// <summary>
    /// 未开通此功能
    /// </summary>
    public static string WEIKT {
        // A general "not available" message per the summary. It is not tied to any one feature, so
        // several callers may share this key.
        get {
            return LangMgr.GetMsgContent("WEIKT");
        }
    }
    /// <summary>
    /// 采集。
    /// </summary>
    public static string CAIJI {
        get {
            return LangMgr.GetMsgContent("CAIJI");
        }
    }
    /// <summary>
    /// 修缚
    /// </summary>
    public static string XIUFU {
        get {
            return LangMgr.GetMsgContent("XIUFU");
        }
    }
    /// <summary>
    /// “孵化”
    /// </summary>
    public static string FUHOU {
        get {
            return LangMgr.GetMsgContent("FUHOU");
        }
    }
    /// <summary>
    /// 'n篝火！ 安全区'
    /// </summary>
    public static string ANQUAN {
        // Per the summary the stored text may begin with a literal n. The getter returns it
        // unaltered, so any such character reaches the screen as stored.
        get {
            return LangMgr.GetMsgContent("ANQUAN");
        }
    }
    /// <summary>
    /// 离开
    /// </summary>
    public static string LIKAI {
        get {
            return LangMgr.GetMsgContent("LIKAI");
        }
    }
    /// <summary>
    /// ：你身边已经有比较多呢了。
    /// </summary>
    public static string YIJ {
        // The summary begins with a full-width colon, so this text is appended after a name the
        // caller supplies.
        get {
            return LangMgr.GetMsgContent("YIJ");
        }
    }

    #endregion

    #region UnityOwner
    /// <summary>
    /// 您当前携带的宠物需要进行休息，暂时无法携带。
    /// </summary>
    public static string CLSWTXZ {
        // Per its summary this is shown when the carried pet must rest. Whether to show it is
        // decided by the caller, and nothing in the getter checks pet state.
        get {
            return LangMgr.GetMsgContent("CLSWTXZ");
        }
    }

    /// <summary>
    /// 携带
    /// </summary>
    public static string XIEDAI {
        // XIEDAI has the same summary as BR_CARRY but its own key. Editing one entry's wording
        // leaves the other as it was.
        get {
            return LangMgr.GetMsgContent("XIEDAI");
        }
    }

    /// <summary>
    /// 摄影
    /// </summary>
    public static string CAMERA {
        // CAMERA and TIAOWU below are looked up under their own keys, even though they belong to
        // the same owner menu region.
        get {
            return LangMgr.GetMsgContent("CAMERA");
        }
    }

    /// <summary>
    /// 跳舞
    /// </summary>
    public static string TIAOWU {
        get {
            return LangMgr.GetMsgContent("TIAOWU");
        }
    }
    #endregion UnityOwner

    #region SkyBarEffect
    /// <summary>
    /// 正在被吸入，很快你将会被送回{0}
    /// </summary>
    public static string XRZC {
        // One {0} slot per the summary, filled with the destination the player is returned to.
        get {
            return LangMgr.GetMsgContent("XRZC");
        }
    }
    /// <summary>
    /// 来自｛0｝的问候
    /// </summary>
    public static string LZWH {
        // One slot per the summary, filled with the sender's name. The getter itself supplies no
        // name.
        get {
            return LangMgr.GetMsgContent("LZWH");
        }
    }
    #endregion

    #region C_CHALLENGE
    /// <summary>
    /// 你[D19924]定要退出竞技么？
    /// </summary>
    public static string TUICHU_JINGJI {
        get {
            return LangMgr.GetMsgContent("TUICHU_JINGJI");
        }
    }
    /// <summary>
    /// 服务器生成对战地图失败. 原因: 
    /// </summary>
    public static string SHENGCHENG_SHIBAI {
        // Per the summary the text ends with a reason label and a space. The server's reason is
        // concatenated after it rather than passed to string.Format.
        get {
            return LangMgr.GetMsgContent("SHENGCHENG_SHIBAI");
        }
    }
    /// <summary>
    /// 玩家正处于不允许战斗的状态，对战失败！
    /// </summary>
    public static string BUData {
        get {
            // The key BUData mixes cases exactly as the property does. The literal must keep that
            // casing to read the same entry.
            return LangMgr.GetMsgContent("BUData");
        }
    }
    /// <summary>
    /// 挑战成功！
    /// </summary>
    public static string TIAOZHAN_CG {
        get {
            return LangMgr.GetMsgContent("TIAOZHAN_CG");
        }
    }
    /// <summary>
    /// 挑战失败！
    /// </summary>
    public static string TIAOZHAN_SB {
        get {
            return LangMgr.GetMsgContent("TIAOZHAN_SB");
        }
    }
    /// <summary>
    /// 你积分太高了!无法参加排名赛！
    /// </summary>
    public static string JIFEN {
        // A refusal text per the summary. The score threshold it refers to is checked elsewhere,
        // and no number enters here.
        get {
            return LangMgr.GetMsgContent("JIFEN");
        }
    }
    /// <summary>
    /// 挑战地图不存在!  
    /// </summary>
    public static string NoData {
        get {
            // Like BUData, NoData is a mixed-case key. It is passed to LangMgr unchanged.
            return LangMgr.GetMsgContent("NoData");
        }
    }
    /// <summary>
    /// 挑战{0}不需要花费钥匙
    /// </summary>
    public static string TZ1 {
        get {
            // One {0} slot for the challenge target per the summary. The text states that no key
            // is spent, in contrast with COO below.
            return LangMgr.GetMsgContent("TZ1");
        }
    }
    /// <summary>
    /// 挑战
    /// </summary>
    public static string TIAOZHAN {
        get {
            // A bare label with no slot. Callers that need the target name use TZ1 or COO instead.
            return LangMgr.GetMsgContent("TIAOZHAN");
        }
    }
    /// <summary>
    /// 挑战{0}需要花费{1}钥匙
    /// </summary>
    public static string COO {
        get {
            // Two slots per the summary: {0} the target and {1} the number of keys. For example,
            // string.Format(COO, name, 2) fills both, and supplying only one argument makes
            // string.Format throw FormatException.
            return LangMgr.GetMsgContent("COO");
        }
    }
    /// <summary>
    /// 你本可以自由参与排位挑战的，但是请你遵守敦礼的比赛规则，选择与你同等实力的对手吧!
    /// </summary>
    public static string DLGZ {
        get {
            // A long fixed message with no slot per its summary, so it is returned ready to show.
            return LangMgr.GetMsgContent("DLGZ");
        }
    }
    /// <summary>
    /// 你看起来要去往{0}星挑战，这样可能过于不自量力了哦 确定前往么？
    /// </summary>
    public static string GOTO {
        // One {0} slot per the summary for the star being challenged, shown before the player
        // confirms going there.
        get {
            return LangMgr.GetMsgContent("GOTO");
        }
    }
    /// <summary>
    /// 你确定要返回挑战大厅么？
    /// </summary>
    public static string FANHU {
        get {
            return LangMgr.GetMsgContent("FANHU");
        }
    }
    /// <summary>
    /// 你将无法再次获得和{0}相同的经验
    /// </summary>
    public static string YIJING {
        // One {0} slot per the summary for whoever the experience came from.
        get {
            return LangMgr.GetMsgContent("YIJING");
        }
    }
    /// <summary>
    /// 你获得以{0}的形式表达了谢意
    /// </summary>
    public static string GETGIFT {
        // GETGIFT and GIVEGIFT below are mirror texts, each with one {0} slot per the summaries:
        // one for receiving thanks and one for giving encouragement.
        get {
            return LangMgr.GetMsgContent("GETGIFT");
        }
    }
    /// <summary>
    /// 你给予了{0}鼓励
    /// </summary>
    public static string GIVEGIFT {
        get {
            return LangMgr.GetMsgContent("GIVEGIFT");
        }
    }
    /// <summary>
    /// 你确定要返回地图么？
    /// </summary>
    public static string Back {
        // Back, BackTeam and BackTeam2 are three separate confirmation texts. The caller picks one
        // by situation: leaving alone, leaving a team, or abandoning a pet's trial.
        get {
            return LangMgr.GetMsgContent("Back");
        }
    }
    /// <summary>
    /// 你确定要离开小队返回地图么？
    /// </summary>
    public static string BackTeam {
        get {
            return LangMgr.GetMsgContent("BackTeam");
        }
    }
    /// <summary>
    /// 你确定要放弃当前宠物的试炼么？(该宠物试炼次数不会减少)
    /// </summary>
    public static string BackTeam2 {
        get {
            return LangMgr.GetMsgContent("BackTeam2");
        }
    }
    /// <summary>
    /// 驻守
    /// </summary>
    public static string ZHUSHOU {
        get {
            return LangMgr.GetMsgContent("ZHUSHOU");
        }
    }
    /// <summary>
    /// 进入更高级的试炼
    /// </summary>
    public static string GotoSeniorChallenge {
        // A mixed-case key, passed exactly as written. There is no slot per the summary.
        get {
            return LangMgr.GetMsgContent("GotoSeniorChallenge");
        }
    }
    /// <summary>
    /// 游戏失败,今日试练次数已用完
    /// </summary>
    public static string TrialOvertime {
        // The key TrialOvertime keeps its mixed case, and the literal is the only link to the
        // stored entry.
        get {
            return LangMgr.GetMsgContent("TrialOvertime");
        }
    }

    /// <summary>
    /// “你的段位积分低于10，为了让你更好的享受游戏，我们将为你申请降低段位！”
    /// </summary>
    public static string DuanDengTip1 {
        // Per the summaries, DuanDengTip1 to DuanDengTip8 are fragments of rank messages. Tip1
        // stands alone, and the following tips are joined by the caller.
        get {
            return LangMgr.GetMsgContent("DuanDengTip1");
        }
    }
    /// <summary>
    /// 恪守战则，积极参与排位赛的行为值得鼓励，"
    /// </summary>
    public static string DuanDengTip2 {
        // Per their summaries, Tip2 through Tip5 read as consecutive parts of one sentence. A
        // caller joining them must keep numeric order, or the sentence comes out scrambled.
        get {
            return LangMgr.GetMsgContent("DuanDengTip2");
        }
    }
    /// <summary>
    /// 但可惜的是你的积分低于10，在段位降低之后，
    /// </summary>
    public static string DuanDengTip3 {
        get {
            return LangMgr.GetMsgContent("DuanDengTip3");
        }
    }
    /// <summary>
    /// 你的积分将被设成零"
    /// </summary>
    public static string DuanDengTip4 {
        get {
            return LangMgr.GetMsgContent("DuanDengTip4");
        }
    }
    /// <summary>
    /// 。确定要继续申请么？
    /// </summary>
    public static string DuanDengTip5 {
        get {
            return LangMgr.GetMsgContent("DuanDengTip5");
        }
    }
    /// <summary>
    /// “恭喜你！你已经升级到“"
    /// </summary>
    public static string DuanDengTip6 {
        // Per the summaries, Tip6 and Tip7 surround a rank name: Tip6, then the rank, then Tip7.
        // The rank text comes from the caller.
        get {
            return LangMgr.GetMsgContent("DuanDengTip6");
        }
    }
    /// <summary>
    /// "段位！”"
    /// </summary>
    public static string DuanDengTip7 {
        get {
            return LangMgr.GetMsgContent("DuanDengTip7");
        }
    }
    /// <summary>
    /// “你申请成功了！你的段位积分为0”
    /// </summary>
    public static string DuanDengTip8 {
        // Tip8 stands alone per its summary, reporting the score reset to zero. It needs no
        // formatting.
        get {
            return LangMgr.GetMsgContent("DuanDengTip8");
        }
    }
    #endregion

    #region C_PETINFO
    /// <summary>
    /// 请重登录后再来使用魔魂壁功能。
    /// </summary>
    public static string NoMHBInfo {
        // Per the summary this asks the player to log in again before using the feature. The
        // getter performs no login check.
        get {
            return LangMgr.GetMsgContent("NoMHBInfo");
        }
    }

    /// <summary>
    /// 魔魂壁为玩家提供养宠物、喂宠物的功能
    /// </summary>
    public static string MHBDescription {
        // A fixed description with no slot. It is returned ready for display.
        get {
            return LangMgr.GetMsgContent("MHBDescription");
        }
    }

    /// <summary>
    /// 该物品是玩家的绑定物品，无法送人！
    /// </summary>
    public static string BangDingWuPin {
        // Per the summary this refuses gifting a bound item. The bound check itself is done by the
        // caller.
        get {
            return LangMgr.GetMsgContent("BangDingWuPin");
        }
    }
    #endregion

    /// <summary>
    /// 达博士
    /// </summary>
    public static string DABOSHI {
        // DABOSHI and CWPYCI below are display names per their summaries, looked up like any other
        // text.
        get {
            return LangMgr.GetMsgContent("DABOSHI");
        }
    }
    /// <summary>
    /// 宠物培养池
    /// </summary>
    public static string CWPYCI {
        get {
            return LangMgr.GetMsgContent("CWPYCI");
        }
    }

    #region MagicWall
    /// <summary>
    /// No summary here. The key alone identifies the feeding-limit text, and any count it shows
    /// depends on the stored entry.
    /// </summary>
    public static string MW_FEED_LIMIT {
        get {
            return LangMgr.GetMsgContent("MW_FEED_LIMIT");
        }
    }

    /// <summary>
    /// Property and key are identical, MW_NOT_AVAILABLE_PET. The MW_ prefix groups it with
    /// MW_FEED_LIMIT above.
    /// </summary>
    public static string MW_NOT_AVAILABLE_PET {
        get {
            return LangMgr.GetMsgContent("MW_NOT_AVAILABLE_PET");
        }
    }
    #endregion

    #region PetNametagController游戏币描述
    /// <summary>
    /// A mixed-case key matching the property name. Its region groups it under the pet nametag
    /// controller.
    /// </summary>
    public static string JinBiShuoMing {
        get {
            return LangMgr.GetMsgContent("JinBiShuoMing");
        }
    }
    #endregion

    #region family
    /// <summary>
    /// “花费｛0）银币为小队宠物进行了鼓励”
    /// </summary>
    public static string FAMILYPET01 {
        // Per the summary one slot takes the amount of silver spent. The caller supplies the
        // number.
        get {
            return LangMgr.GetMsgContent("FAMILYPET01");
        }
    }
    /// <summary>
    /// “今日已鼓励这只宠物，明天才能再次鼓励。”
    /// </summary>
    public static string FAMILYPET02 {
        // Per its summary this is shown once a pet has already been encouraged today. The
        // once-a-day rule is enforced outside this getter.
        get {
            return LangMgr.GetMsgContent("FAMILYPET02");
        }
    }
    /// “你确定要设置该宠物为小队默认试炼宠么？”
    /// <summary>
    /// 你确定要设置该宠物为小队默认试炼宠么？"
    /// </summary>
    public static string FAMILYPET03 {
        // FAMILYPET03 and FAMILYPET04 below are opposite confirmations per their summaries:
        // setting and removing the default trial pet mark.
        get {
            return LangMgr.GetMsgContent("FAMILYPET03");
        }
    }
    /// <summary>
    /// “你确定要移除该宠物的小队默认试炼宠标签么？”
    /// </summary>
    public static string FAMILYPET04 {
        get {
            return LangMgr.GetMsgContent("FAMILYPET04");
        }
    }

    /// <summary>
    /// “小队圣火已经熄灭了，不情愿的神经魔兽们正各奔东西。你确定也要离开么？”
    /// </summary>
    public static string FAMILYMAP01 {
        // A fixed confirmation with no slot per its summary, shown before leaving the map.
        get {
            return LangMgr.GetMsgContent("FAMILYMAP01");
        }
    }
    #endregion

    #region C_LANG  [2010-9-19  21:45]
    /// <summary>
    /// 战斗快捷键:alt
    /// </summary>
    public static string ZHQJG1 {
        // ZHQJG1 to ZHQJG3 are numbered in the same order as the shortcut keys in their summaries.
        // Keep that pairing when adding one.
        get {
            return LangMgr.GetMsgContent("ZHQJG1");
        }
    }
    /// <summary>
    /// 战斗快捷键:CTRL
    /// </summary>
    public static string ZHQJG2 {
        get {
            return LangMgr.GetMsgContent("ZHQJG2");
        }
    }
    /// <summary>
    /// 战斗快捷键:空格
    /// </summary>
    public static string ZHQJG3 {
        get {
            return LangMgr.GetMsgContent("ZHQJG3");
        }
    }
    /// <summary>
    /// 战斗快捷键:爬塔
    /// </summary>
    public static string APTAO {
        // Grouped with the shortcut labels per the summary, but its key follows no numbered
        // pattern.
        get {
            return LangMgr.GetMsgContent("APTAO");
        }
    }
    /// <summary>
    /// 锤子
    /// </summary>
    public static string CHUIZI {
        // CHUIZI and JXCZSH below pair a label with the text for removing its effect. They are
        // looked up independently.
        get {
            return LangMgr.GetMsgContent("CHUIZI");
        }
    }
    /// <summary>
    /// 解除锤子伤害
    /// </summary>
    public static string JXCZSH {
        get {
            return LangMgr.GetMsgContent("JXCZSH");
        }
    }
    /// <summary>
    /// 优
    /// </summary>
    public static string YOU_A {
        // Per the summaries, YOU_A, XING, PU_A, TONG, LIE and CHA are one-character pieces that
        // join in pairs into grade words, e.g. YOU_A then XING. The caller does the joining.
        get {
            return LangMgr.GetMsgContent("YOU_A");
        }
    }
    /// <summary>
    /// 性
    /// </summary>
    public static string XING {
        get {
            return LangMgr.GetMsgContent("XING");
        }
    }
    /// <summary>
    /// 普
    /// </summary>
    public static string PU_A {
        get {
            return LangMgr.GetMsgContent("PU_A");
        }
    }
    /// <summary>
    /// 通
    /// </summary>
    public static string TONG {
        get {
            return LangMgr.GetMsgContent("TONG");
        }
    }
    /// <summary>
    /// 劣
    /// </summary>
    public static string LIE {
        // LIE and CHA below form the last pair. Reversing their order when joining changes the
        // word shown.
        get {
            return LangMgr.GetMsgContent("LIE");
        }
    }
    /// <summary>
    /// 差
    /// </summary>
    public static string CHA {
        get {
            return LangMgr.GetMsgContent("CHA");
        }
    }

    #endregion
    #region C_CREATE_TEAM
    /// <summary>
    /// 添加队友失败: {0}
    /// </summary>
    public static string TJDY_FAIL {
        // One {0} slot per the summary for the failure reason returned when adding a teammate.
        get {
            return LangMgr.GetMsgContent("TJDY_FAIL");
        }
    }
    /// <summary>
    /// 添加
    /// </summary>
    public static string TJ_ALREADY {
        // The property name says ALREADY while the summary is a single word. Only the entry under
        // TJ_ALREADY decides what is shown.
        get {
            return LangMgr.GetMsgContent("TJ_ALREADY");
        }
    }
    /// <summary>
    /// 请求
    /// </summary>
    public static string QUEST {
        get {
            return LangMgr.GetMsgContent("QUEST");
        }
    }
    /// <summary>
    /// 拒绝
    /// </summary>
    public static string REFUSE {
        // QUEST and REFUSE are plain one-word labels. They have no slot and no prefix tying them
        // to the team region.
        get {
            return LangMgr.GetMsgContent("REFUSE");
        }
    }
    /// <summary>
    /// 队伍修改队名失败: {0}
    /// </summary>
    public static string MODIFY_FAIL {
        // One {0} slot for the reason a team rename failed, per the summary.
        get {
            return LangMgr.GetMsgContent("MODIFY_FAIL");
        }
    }
    /// <summary>
    /// 是否确定删除队伍成员{0}
    /// </summary>
    public static string DELETE_TEAM {
        // One {0} slot for the member's name in the removal confirmation, per the summary.
        get {
            return LangMgr.GetMsgContent("DELETE_TEAM");
        }
    }
    /// <summary>
    /// 该队伍宠物已挑战成功，无法再次进行星盟试炼之境挑战
    /// </summary>
    public static string PET_PASSED {
        // A fixed refusal text. The check that the team's pet already passed is made by the
        // caller.
        get {
            return LangMgr.GetMsgContent("PET_PASSED");
        }
    }
    /// <summary>
    /// 请队长在队伍界面，选择出战的宠物
    /// </summary>
    public static string SELECT_PET {
        // SELECT_PET and SELECT_TEAM below share wording apart from what the leader must choose,
        // so they are separate keys.
        get {
            return LangMgr.GetMsgContent("SELECT_PET");
        }
    }
    /// <summary>
    /// 请队长在队伍界面，选择你的队伍
    /// </summary>
    public static string SELECT_TEAM {
        get {
            return LangMgr.GetMsgContent("SELECT_TEAM");
        }
    }
    /// <summary>
    /// 上级试炼尚未通过，无法进入
    /// </summary>
    public static string PRE_NOT_PASS {
        // PRE_NOT_PASS and CUR_PASSED below cover the two states that block entry: the previous
        // level not passed, or this level already passed.
        get {
            return LangMgr.GetMsgContent("PRE_NOT_PASS");
        }
    }
    /// <summary>
    /// 队伍的试炼已经通过
    /// </summary>
    public static string CUR_PASSED {
        get {
            return LangMgr.GetMsgContent("CUR_PASSED");
        }
    }
    /// <summary>
    /// 退出小队试炼失败: 
    /// </summary>
    public static string EXIT_FAIL {
        // Per the summary this ends with a colon and space. The reason is concatenated after it.
        get {
            return LangMgr.GetMsgContent("EXIT_FAIL");
        }
    }
    /// <summary>
    /// 退队
    /// </summary>
    public static string TEAM_QUIT {
        // TEAM_QUIT and TEAM_ONSTART below are button labels. Neither has a slot.
        get {
            return LangMgr.GetMsgContent("TEAM_QUIT");
        }
    }
    /// <summary>
    /// 开战
    /// </summary>
    public static string TEAM_ONSTART {
        get {
            return LangMgr.GetMsgContent("TEAM_ONSTART");
        }
    }
    #endregion
    #region 家族加入试炼

    /// <summary>
    /// 加入家族试炼地图失败，请重新尝试。
    ///  </summary>
    public static string CrusadeDengeonFailed {
        // The key keeps the spelling CrusadeDengeonFailed exactly. Any change to the literal reads
        // a different entry.
        get {
            return LangMgr.GetMsgContent("CrusadeDengeonFailed");
        }
    }

    /// <summary>
    /// 已经有其他家族成员开始了家族试炼，你不能同时进入其他家族挑战
    /// </summary>
    public static string AreadyInOtherChallengeMap {
        // The key is spelled AreadyInOtherChallengeMap and must stay byte for byte to match its
        // stored entry.
        get {
            return LangMgr.GetMsgContent("AreadyInOtherChallengeMap");
        }
    }

    /// <summary>
    /// 玩家正处于不允许战斗的状态，无法进入家族试炼挑战
    /// </summary>
    public static string InForbiddenStatus {
        // Same refusal reason as BUData per its summary, but a separate key worded for the family
        // trial.
        get {
            return LangMgr.GetMsgContent("InForbiddenStatus");
        }
    }

    /// <summary>
    /// 您的宠物未通过《星盟试炼之境》，无法参与家族试炼挑战。
    /// </summary>
    public static string NotChallengePetLevel {
        // A mixed-case key. Per the summary it refuses entry for pets that have not passed the
        // named trial.
        get {
            return LangMgr.GetMsgContent("NotChallengePetLevel");
        }
    }

    /// <summary>
    /// This and the following family-trial properties have no summaries. Each reads the entry named
    /// by its own literal.
    /// </summary>
    public static string LeaveChangeInfo {
        get {
            return LangMgr.GetMsgContent("LeaveChangeInfo");
        }
    }

    /// <summary>
    /// FamilyChallengeMapHaveNotOpen and FamilyChallengeMapHaveOpen below differ only by Not. A
    /// slip in either literal still compiles.
    /// </summary>
    public static string FamilyChallengeMapHaveNotOpen {
        get {
            return LangMgr.GetMsgContent("FamilyChallengeMapHaveNotOpen");
        }
    }

    public static string FamilyChallengeMapHaveOpen {
        get {
            return LangMgr.GetMsgContent("FamilyChallengeMapHaveOpen");
        }
    }

    /// <summary>
    /// No summary. The key name points to a schedule change notice for the family dungeon.
    /// </summary>
    public static string FamilyDungeonTimeChange {
        get {
            return LangMgr.GetMsgContent("FamilyDungeonTimeChange");
        }
    }

    /// <summary>
    /// 下一关尚未开启
    /// </summary>
    public static string FamilyDungeonNoNew {
        // Per its summary this is shown when the next stage is not open yet.
        get {
            return LangMgr.GetMsgContent("FamilyDungeonNoNew");
        }
    }

    /// <summary>
    /// FamilyChallengeFirst, FamilyChallengeMapPassed and FamilyChallengeStarted below are
    /// independent lookups with no shared prefix beyond FamilyChallenge.
    /// </summary>
    public static string FamilyChallengeFirst {
        get {
            return LangMgr.GetMsgContent("FamilyChallengeFirst");
        }
    }

    public static string FamilyChallengeMapPassed {
        get {
            return LangMgr.GetMsgContent("FamilyChallengeMapPassed");
        }
    }
    public static string FamilyChallengeStarted {
        get {
            return LangMgr.GetMsgContent("FamilyChallengeStarted");
        }
    }
    #endregion 家族加入试炼

    /// <summary>
    /// A nested struct used as a group name: callers write _Global.StarList.TROP_PENDING. It has no
    /// fields, and its keys use a TROP_ prefix rather than the struct's name.
    /// </summary>
    public struct StarList
    {
        /// <summary>
        /// Each TROP_ getter repeats the pattern of the outer struct, looking up its key on every
        /// read.
        /// </summary>
        public static string TROP_PENDING {
            get {
                return LangMgr.GetMsgContent("TROP_PENDING");
            }
        }
        public static string TROP_CHOOSE {
            get {
                return LangMgr.GetMsgContent("TROP_CHOOSE");
            }
        }
        public static string TROP_ENTERED {
            get {
                return LangMgr.GetMsgContent("TROP_ENTERED");
            }
        }
        public static string TROP_STAR_RAIDERS {
            get {
                return LangMgr.GetMsgContent("TROP_STAR_RAIDERS");
            }
        }
    }

    #region 试炼提示面板
    /// <summary>
    /// Another nested holder reached as _Global.TryTip.NAME. The COMM_ keys are shared panel texts,
    /// and the GIVE_ keys are per-target hints.
    /// </summary>
    public struct TryTip
    {
        public static string TRYTIP_COMM_TITLE {
            get {
                return LangMgr.GetMsgContent("TRYTIP_COMM_TITLE");
            }
        }
        /// <summary>
        /// TRYTIP_COMM_TIP1 to TIP4 are numbered. Their display order is whatever order the caller
        /// reads them in.
        /// </summary>
        public static string TRYTIP_COMM_TIP1 {
            get {
                return LangMgr.GetMsgContent("TRYTIP_COMM_TIP1");
            }
        }
        public static string TRYTIP_COMM_TIP2 {
            get {
                return LangMgr.GetMsgContent("TRYTIP_COMM_TIP2");
            }
        }
        public static string TRYTIP_COMM_TIP3 {
            get {
                return LangMgr.GetMsgContent("TRYTIP_COMM_TIP3");
            }
        }
        public static string TRYTIP_COMM_TIP4 {
            get {
                return LangMgr.GetMsgContent("TRYTIP_COMM_TIP4");
            }
        }
        /// <summary>
        /// The TRYTIP_GIVE_ keys form one hint per target. Adding a target means adding a getter
        /// with a new key here.
        /// </summary>
        public static string TRYTIP_GIVE_SOLDIER {
            get {
                return LangMgr.GetMsgContent("TRYTIP_GIVE_SOLDIER");
            }
        }
        public static string TRYTIP_GIVE_PILLAR {
            get {
                return LangMgr.GetMsgContent("TRYTIP_GIVE_PILLAR");
            }
        }
        public static string TRYTIP_GIVE_GHOST {
            get {
                return LangMgr.GetMsgContent("TRYTIP_GIVE_GHOST");
            }
        }
        public static string TRYTIP_GIVE_MUMMY {
            get {
                return LangMgr.GetMsgContent("TRYTIP_GIVE_MUMMY");
            }
        }
        public static string TRYTIP_GIVE_BIGHEAD {
            get {
                return LangMgr.GetMsgContent("TRYTIP_GIVE_BIGHEAD");
            }
        }
        public static string TRYTIP_GIVE_DOORWAY {
            get {
                return LangMgr.GetMsgContent("TRYTIP_GIVE_DOORWAY");
            }
        }
    }
    #endregion

    #region 精灵城
    /// <summary>
    /// Within _Global this nested name hides any outer type called Sprite. Code in _Global that
    /// needs another Sprite must qualify it. Callers write _Global.Sprite.NAME.
    /// </summary>
    public struct Sprite
    {
        /// <summary>
        /// Every SPRITE_ key equals its property name. The getters add nothing to the literal.
        /// </summary>
        public static string SPRITE_STRSTART {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRSTART");
            }
        }
        public static string SPRITE_STRCHANGE {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRCHANGE");
            }
        }
        public static string SPRITE_STRPAY {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRPAY");
            }
        }
        public static string SPRITE_STRRANK {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRRANK");
            }
        }
        public static string SPRITE_STRUSER {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRUSER");
            }
        }
        public static string SPRITE_INSERT_ENTER {
            get {
                return LangMgr.GetMsgContent("SPRITE_INSERT_ENTER");
            }
        }
        public static string SPRITE_STRENTER {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRENTER");
            }
        }
        public static string SPRITE_STRPAYMONEY {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRPAYMONEY");
            }
        }
        public static string SPRITE_INFO {
            get {
                return LangMgr.GetMsgContent("SPRITE_INFO");
            }
        }
        public static string SPRITE_SORRY {
            get {
                return LangMgr.GetMsgContent("SPRITE_SORRY");
            }
        }
        /// <summary>
        /// SPRITE_N, SPRITE_NN and SPRITE_N2 are used as named. Each reads only the entry under its
        /// own literal.
        /// </summary>
        public static string SPRITE_N {
            get {
                return LangMgr.GetMsgContent("SPRITE_N");
            }
        }
        public static string SPRITE_NN {
            get {
                return LangMgr.GetMsgContent("SPRITE_NN");
            }
        }
        public static string SPRITE_NO {
            get {
                return LangMgr.GetMsgContent("SPRITE_NO");
            }
        }
        public static string SPRITE_READY {
            get {
                return LangMgr.GetMsgContent("SPRITE_READY");
            }
        }
        public static string SPRITE_STRUSE {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRUSE");
            }
        }
        public static string SPRITE_STRSCORE {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRSCORE");
            }
        }
        public static string SPRITE_LEVEL {
            get {
                return LangMgr.GetMsgContent("SPRITE_LEVEL");
            }
        }
        public static string SPRITE_STRGIFT {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRGIFT");
            }
        }
        public static string SPRITE_EXCHANGE {
            get {
                return LangMgr.GetMsgContent("SPRITE_EXCHANGE");
            }
        }
        public static string SPRITE_STRINFO {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRINFO");
            }
        }
        public static string SPRITE_N2 {
            get {
                return LangMgr.GetMsgContent("SPRITE_N2");
            }
        }
        public static string SPRITE_LIMITED {
            get {
                return LangMgr.GetMsgContent("SPRITE_LIMITED");
            }
        }
        /// <summary>
        /// SPRITE_NOONLINE and SPRITE_STRENTERN are looked up like the rest. No getter in this
        /// struct formats or joins text.
        /// </summary>
        public static string SPRITE_NOONLINE {
            get {
                return LangMgr.GetMsgContent("SPRITE_NOONLINE");
            }
        }
        public static string SPRITE_STRENTERN {
            get {
                return LangMgr.GetMsgContent("SPRITE_STRENTERN");
            }
        }
    }
    #endregion

    #region Family
    /// <summary>
    /// 正在建造
    /// </summary>
    public static string Mask_FamilyConstruction {
        // A mixed-case key, Mask_FamilyConstruction, passed exactly as written.
        get {
            return LangMgr.GetMsgContent("Mask_FamilyConstruction");
        }
    }
    #endregion

    /// <summary>
    /// The property is camel case while the key is upper case, COMMING_OF_WAR. Search by the
    /// literal to find the entry.
    /// </summary>
    public static string commingOfWar {
        get {
            return LangMgr.GetMsgContent("COMMING_OF_WAR");
        }
    }
}
#region DOMAIN_MODULE
public partial class LocalLang
{
    public partial struct MiniGames
    {
        /// <summary>
        /// Texts reached as LocalLang.MiniGames.NAME. Like _Global, these getters store nothing and
        /// look up their key on each read.
        /// </summary>
        public static string XYC_BOTTOM_TIPS {
            get {
                return LangMgr.GetMsgContent("XYC_BOTTOM_TIPS");
            }
        }
        public static string XYC_NO_ENOUGH_BONE {
            get {
                return LangMgr.GetMsgContent("XYC_NO_ENOUGH_BONE");
            }
        }
        /// <summary>
        /// XINGYUNSHUZI has no prefix shared with the XYC_ or WZYX_ keys around it. It is an
        /// independent entry.
        /// </summary>
        public static string XINGYUNSHUZI {
            get {
                return LangMgr.GetMsgContent("XINGYUNSHUZI");
            }
        }
        /// <summary>
        /// WZYX_TOPIC and WZYX_GOON below share a prefix only by naming. Each is looked up on its
        /// own.
        /// </summary>
        public static string WZYX_TOPIC {
            get {
                return LangMgr.GetMsgContent("WZYX_TOPIC");
            }
        }
        public static string WZYX_GOON {
            get {
                return LangMgr.GetMsgContent("WZYX_GOON");
            }
        }
    }
    /// <summary>
    /// Holder for beauty-contest texts, reached as LocalLang.Beauty.NAME. Every key keeps the
    /// BEAUTY_ prefix and equals its property name.
    /// </summary>
    public struct Beauty
    {
        public static string BEAUTY_RULE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_RULE");
            }
        }
        public static string BEAUTY_RULE_TEXT {
            get {
                return LangMgr.GetMsgContent("BEAUTY_RULE_TEXT");
            }
        }
        public static string BEAUTY_RANK_INFO {
            get {
                return LangMgr.GetMsgContent("BEAUTY_RANK_INFO");
            }
        }
        public static string BEAUTY_RANK_TIPS {
            get {
                return LangMgr.GetMsgContent("BEAUTY_RANK_TIPS");
            }
        }
        public static string BEAUTY_RANK {
            get {
                return LangMgr.GetMsgContent("BEAUTY_RANK");
            }
        }
        /// <summary>
        /// No summaries from here on. What each text says is decided only by the entry under its
        /// key.
        /// </summary>
        public static string BEAUTY_SIGN_NO {
            get {
                return LangMgr.GetMsgContent("BEAUTY_SIGN_NO");
            }
        }
        public static string BEAUTY_USER {
            get {
                return LangMgr.GetMsgContent("BEAUTY_USER");
            }
        }
        public static string BEAUTY_TICKETS {
            get {
                return LangMgr.GetMsgContent("BEAUTY_TICKETS");
            }
        }
        public static string BEAUTY_TIPS {
            get {
                return LangMgr.GetMsgContent("BEAUTY_TIPS");
            }
        }
        /// <summary>
        /// BEAUTY_BTN_CANCEL and BEAUTY_BTN_OK are separate from COMMON_CANCEL and COMMON_OK. This
        /// screen's buttons can be worded differently from the common ones.
        /// </summary>
        public static string BEAUTY_BTN_CANCEL {
            get {
                return LangMgr.GetMsgContent("BEAUTY_BTN_CANCEL");
            }
        }
        public static string BEAUTY_BTN_OK {
            get {
                return LangMgr.GetMsgContent("BEAUTY_BTN_OK");
            }
        }
        public static string BEAUTY_CHOOSE_PET {
            get {
                return LangMgr.GetMsgContent("BEAUTY_CHOOSE_PET");
            }
        }
        public static string BEAUTY_CHOOSE_RULE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_CHOOSE_RULE");
            }
        }
        public static string BEAUTY_INPUT {
            get {
                return LangMgr.GetMsgContent("BEAUTY_INPUT");
            }
        }
        public static string BEAUTY_PLEASE_CHOOSE_PET {
            get {
                return LangMgr.GetMsgContent("BEAUTY_PLEASE_CHOOSE_PET");
            }
        }
        public static string BEAUTY_VISIT {
            get {
                return LangMgr.GetMsgContent("BEAUTY_VISIT");
            }
        }
        public static string BEAUTY_VOTE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_VOTE");
            }
        }
        public static string BEAUTY_PET_HUNXUE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_PET_HUNXUE");
            }
        }
        /// <summary>
        /// BEAUTY_HAS_PARTICIPATE and BEAUTY_EXCEED_MAX_NO below are independent refusal texts.
        /// Which applies is decided by the caller.
        /// </summary>
        public static string BEAUTY_HAS_PARTICIPATE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_HAS_PARTICIPATE");
            }
        }
        public static string BEAUTY_EXCEED_MAX_NO {
            get {
                return LangMgr.GetMsgContent("BEAUTY_EXCEED_MAX_NO");
            }
        }
        public static string BEAUTY_USER_PARTICIPATE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_USER_PARTICIPATE");
            }
        }
        public static string BEAUTY_USER_RULE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_USER_RULE");
            }
        }
        public static string BEAUTY_USER_RANK {
            get {
                return LangMgr.GetMsgContent("BEAUTY_USER_RANK");
            }
        }
        public static string BEAUTY_SUCCESS_SIGN_UP {
            get {
                return LangMgr.GetMsgContent("BEAUTY_SUCCESS_SIGN_UP");
            }
        }
        public static string BEAUTY_SUCCESS_VOTE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_SUCCESS_VOTE");
            }
        }
        /// <summary>
        /// The four NO_ENOUGH keys split by action (sign-up versus vote) and by requirement (level
        /// versus bone), giving four separate entries.
        /// </summary>
        public static string BEAUTY_NO_ENOUGH_LEVEL {
            get {
                return LangMgr.GetMsgContent("BEAUTY_NO_ENOUGH_LEVEL");
            }
        }
        public static string BEAUTY_NO_ENOUGH_BONE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_NO_ENOUGH_BONE");
            }
        }
        public static string BEAUTY_NO_ENOUGH_VOTE_LEVEL {
            get {
                return LangMgr.GetMsgContent("BEAUTY_NO_ENOUGH_VOTE_LEVEL");
            }
        }
        public static string BEAUTY_NO_ENOUGH_VOTE_BONE {
            get {
                return LangMgr.GetMsgContent("BEAUTY_NO_ENOUGH_VOTE_BONE");
            }
        }
        /// <summary>
        /// BEAUTY_VOTE_TIPS_1 and _2 are numbered. Any order between them is kept by the caller
        /// reading them.
        /// </summary>
        public static string BEAUTY_VOTE_TIPS_1 {
            get {
                return LangMgr.GetMsgContent("BEAUTY_VOTE_TIPS_1");
            }
        }
        public static string BEAUTY_VOTE_TIPS_2 {
            get {
                return LangMgr.GetMsgContent("BEAUTY_VOTE_TIPS_2");
            }
        }
        public static string BEAUTY_APPLY_TIPS_2 {
            get {
                return LangMgr.GetMsgContent("BEAUTY_APPLY_TIPS_2");
            }
        }
        /// <summary>
        /// BEAUTY_NOT_REGISTER_TIME and BEAUTY_NOT_VOTE_TIME below cover the two periods, sign-up
        /// and voting, with separate keys.
        /// </summary>
        public static string BEAUTY_NOT_REGISTER_TIME {
            get {
                return LangMgr.GetMsgContent("BEAUTY_NOT_REGISTER_TIME");
            }
        }
        public static string BEAUTY_NOT_VOTE_TIME {
            get {
                return LangMgr.GetMsgContent("BEAUTY_NOT_VOTE_TIME");
            }
        }
    }
    /// <summary>
    /// Holder for chest texts. Its keys use the mixed-case prefix MagicalChest_, which must be kept
    /// exactly.
    /// </summary>
    public struct MagicalChest
    {
        public static string MagicalChest_BTN_START {
            get {
                return LangMgr.GetMsgContent("MagicalChest_BTN_START");
            }
        }
        /// <summary>
        /// MagicalChest_FREE and MagicalChest_CHARGE below are looked up independently. The choice
        /// between them is made by the caller.
        /// </summary>
        public static string MagicalChest_FREE {
            get {
                return LangMgr.GetMsgContent("MagicalChest_FREE");
            }
        }
        public static string MagicalChest_CHARGE {
            get {
                return LangMgr.GetMsgContent("MagicalChest_CHARGE");
            }
        }
        public static string MagicalChest_TOPIC {
            get {
                return LangMgr.GetMsgContent("MagicalChest_TOPIC");
            }
        }
        public static string MagicalChest_SPEND_TIPS {
            get {
                return LangMgr.GetMsgContent("MagicalChest_SPEND_TIPS");
            }
        }
        public static string MagicalChest_TOP_TIPS {
            get {
                return LangMgr.GetMsgContent("MagicalChest_TOP_TIPS");
            }
        }
        public static string MagicalChest_MIDDLE_TIPS {
            get {
                return LangMgr.GetMsgContent("MagicalChest_MIDDLE_TIPS");
            }
        }
        public static string MagicalChest_FAIL_TIPS {
            get {
                return LangMgr.GetMsgContent("MagicalChest_FAIL_TIPS");
            }
        }
    }
    /// <summary>
    /// Holder for race texts, reached as LocalLang.RACE.NAME. Every key repeats its property name
    /// with the RACE_ prefix.
    /// </summary>
    public struct RACE
    {
        public static string RACE_TOPIC {
            get {
                return LangMgr.GetMsgContent("RACE_TOPIC");
            }
        }
        public static string RACE_TIPS {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS");
            }
        }
        public static string RACE_CHALLENGE {
            get {
                return LangMgr.GetMsgContent("RACE_CHALLENGE");
            }
        }
        public static string RACE_PROMOTION {
            get {
                return LangMgr.GetMsgContent("RACE_PROMOTION");
            }
        }
        public static string RACE_PROMOTION_DES_1 {
            get {
                return LangMgr.GetMsgContent("RACE_PROMOTION_DES_1");
            }
        }
        public static string RACE_PROMOTION_DES_2 {
            get {
                return LangMgr.GetMsgContent("RACE_PROMOTION_DES_2");
            }
        }
        /// <summary>
        /// RACE_PRIMARY, RACE_INTERMEDIATE, RACE_ADVANCED and RACE_PROFESSION are four separate
        /// level labels, with no numbering linking them.
        /// </summary>
        public static string RACE_PRIMARY {
            get {
                return LangMgr.GetMsgContent("RACE_PRIMARY");
            }
        }
        public static string RACE_INTERMEDIATE {
            get {
                return LangMgr.GetMsgContent("RACE_INTERMEDIATE");
            }
        }
        public static string RACE_ADVANCED {
            get {
                return LangMgr.GetMsgContent("RACE_ADVANCED");
            }
        }
        public static string RACE_PROFESSION {
            get {
                return LangMgr.GetMsgContent("RACE_PROFESSION");
            }
        }
        public static string RACE_BET {
            get {
                return LangMgr.GetMsgContent("RACE_BET");
            }
        }
        /// <summary>
        /// The key has a lowercase l inside it, written the same as the property. The literal must
        /// keep that character to match.
        /// </summary>
        public static string RACE_HURDlERACE {
            get {
                return LangMgr.GetMsgContent("RACE_HURDlERACE");
            }
        }
        public static string RACE_AWARD {
            get {
                return LangMgr.GetMsgContent("RACE_AWARD");
            }
        }
        /// <summary>
        /// RACE_RESULT_TIPS_1 to _10 are numbered keys. A caller indexing them by number must stay
        /// within 1 to 10, since no getter exists outside that range.
        /// </summary>
        public static string RACE_RESULT_TIPS_1 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_1");
            }
        }
        public static string RACE_RESULT_TIPS_2 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_2");
            }
        }
        public static string RACE_RESULT_TIPS_3 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_3");
            }
        }
        public static string RACE_RESULT_TIPS_4 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_4");
            }
        }
        public static string RACE_RESULT_TIPS_5 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_5");
            }
        }
        public static string RACE_RESULT_TIPS_6 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_6");
            }
        }
        public static string RACE_RESULT_TIPS_7 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_7");
            }
        }
        public static string RACE_RESULT_TIPS_8 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_8");
            }
        }
        public static string RACE_RESULT_TIPS_9 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_9");
            }
        }
        public static string RACE_RESULT_TIPS_10 {
            get {
                return LangMgr.GetMsgContent("RACE_RESULT_TIPS_10");
            }
        }
        public static string RACE_BTN_OK {
            get {
                return LangMgr.GetMsgContent("RACE_BTN_OK");
            }
        }
        /// <summary>
        /// RACE_TIPS_1 to _7 form a separate numbered series from RACE_TIPS without a number and
        /// from the result tips.
        /// </summary>
        public static string RACE_TIPS_1 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_1");
            }
        }
        public static string RACE_TIPS_2 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_2");
            }
        }
        public static string RACE_TIPS_3 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_3");
            }
        }
        public static string RACE_TIPS_4 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_4");
            }
        }
        public static string RACE_TIPS_5 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_5");
            }
        }
        public static string RACE_TIPS_6 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_6");
            }
        }
        public static string RACE_TIPS_7 {
            get {
                return LangMgr.GetMsgContent("RACE_TIPS_7");
            }
        }
        /// <summary>
        /// RACE_BONE and RACE_GOLD below are currency labels, kept apart from the BEAUTY_ and
        /// TRADE_ labels for the same currencies.
        /// </summary>
        public static string RACE_BONE {
            get {
                return LangMgr.GetMsgContent("RACE_BONE");
            }
        }
        public static string RACE_GOLD {
            get {
                return LangMgr.GetMsgContent("RACE_GOLD");
            }
        }
        public static string RACE_NEED_MORE_RACERS {
            get {
                return LangMgr.GetMsgContent("RACE_NEED_MORE_RACERS");
            }
        }
        public static string RACE_ALL_RACERS_RANK {
            get {
                return LangMgr.GetMsgContent("RACE_ALL_RACERS_RANK");
            }
        }
        public static string RACE_RANK {
            get {
                return LangMgr.GetMsgContent("RACE_RANK");
            }
        }
        /// <summary>
        /// RACE_USER_ID, RACE_USER_NAME and RACE_USER_RECORD serve as column labels. Each is its
        /// own lookup.
        /// </summary>
        public static string RACE_USER_ID {
            get {
                return LangMgr.GetMsgContent("RACE_USER_ID");
            }
        }
        public static string RACE_USER_NAME {
            get {
                return LangMgr.GetMsgContent("RACE_USER_NAME");
            }
        }
        public static string RACE_USER_RECORD {
            get {
                return LangMgr.GetMsgContent("RACE_USER_RECORD");
            }
        }
        /// <summary>
        /// The three NOT_ENOUGH keys split by missing bone, level or power. Which one shows is the
        /// caller's decision.
        /// </summary>
        public static string RACE_NOT_ENOUGH_BONE {
            get {
                return LangMgr.GetMsgContent("RACE_NOT_ENOUGH_BONE");
            }
        }
        public static string RACE_NOT_ENOUGH_LEVEL {
            get {
                return LangMgr.GetMsgContent("RACE_NOT_ENOUGH_LEVEL");
            }
        }
        public static string RACE_NOT_ENOUGH_POWER {
            get {
                return LangMgr.GetMsgContent("RACE_NOT_ENOUGH_POWER");
            }
        }
    }
    /// <summary>
    /// A class, unlike its sibling structs, but all its texts are still static. Callers read them
    /// as LocalLang.VIP.NAME without making an instance.
    /// </summary>
    public class VIP
    {
        /// <summary>
        /// The instance has no fields, so constructing one gives access to nothing the static
        /// properties don't already give.
        /// </summary>
        public VIP()
        {
        }

        /// <summary>
        /// VIP_OPENED_PACKEGE and VIP_OPEN_PACKEGE below differ by two letters. Each literal must
        /// stay exact to read its own entry.
        /// </summary>
        public static string VIP_OPENED_PACKEGE {
            get {
                return LangMgr.GetMsgContent("VIP_OPENED_PACKEGE");
            }
        }

        public static string VIP_OPEN_PACKEGE {
            get {
                return LangMgr.GetMsgContent("VIP_OPEN_PACKEGE");
            }
        }

        /// <summary>
        /// VIP_GET_ENERGY and VIP_GOT_ENERGY below differ by one letter, and are separate entries.
        /// </summary>
        public static string VIP_GET_ENERGY {
            get {
                return LangMgr.GetMsgContent("VIP_GET_ENERGY");
            }
        }

        public static string VIP_GOT_ENERGY {
            get {
                return LangMgr.GetMsgContent("VIP_GOT_ENERGY");
            }
        }

        public static string VIP_UPD_SUCCESS {
            get {
                return LangMgr.GetMsgContent("VIP_UPD_SUCCESS");
            }
        }

        /// <summary>
        /// The getter supplies only this label. Any date shown with it is added by the caller.
        /// </summary>
        public static string VIP_VALID_DATE_TO {
            get {
                return LangMgr.GetMsgContent("VIP_VALID_DATE_TO");
            }
        }

        public static string VIP_NICK_NAME {
            get {
                return LangMgr.GetMsgContent("VIP_NICK_NAME");
            }
        }

        public static string VIP_PAY {
            get {
                return LangMgr.GetMsgContent("VIP_PAY");
            }
        }

        public static string VIP_PRIVILEGE {
            get {
                return LangMgr.GetMsgContent("VIP_PRIVILEGE");
            }
        }

        public static string VIP_UPD {
            get {
                return LangMgr.GetMsgContent("VIP_UPD");
            }
        }

        public static string VIP_CONGRATULATE {
            get {
                return LangMgr.GetMsgContent("VIP_CONGRATULATE");
            }
        }

        public static string VIP_NEXT_PRIVILEGE {
            get {
                return LangMgr.GetMsgContent("VIP_NEXT_PRIVILEGE");
            }
        }

        public static string VIP_U_ARE_NOT_VIP {
            get {
                return LangMgr.GetMsgContent("VIP_U_ARE_NOT_VIP");
            }
        }

        /// <summary>
        /// Used as named. The stored text under this key alone decides what is shown.
        /// </summary>
        public static string VIP_PAY_THIRTY_RMB_TO_BE_VIP {
            get {
                return LangMgr.GetMsgContent("VIP_PAY_THIRTY_RMB_TO_BE_VIP");
            }
        }

        public static string VIP_HAVE_PAY {
            get {
                return LangMgr.GetMsgContent("VIP_HAVE_PAY");
            }
        }

        public static string VIP_SORRY {
            get {
                return LangMgr.GetMsgContent("VIP_SORRY");
            }
        }

        /// <summary>
        /// VIP_YOUR, VIP_OVER_DUE and VIP_UPD_TO below look like sentence pieces by name. Any
        /// joining is the caller's.
        /// </summary>
        public static string VIP_YOUR {
            get {
                return LangMgr.GetMsgContent("VIP_YOUR");
            }
        }

        public static string VIP_OVER_DUE {
            get {
                return LangMgr.GetMsgContent("VIP_OVER_DUE");
            }
        }

        public static string VIP_UPD_TO {
            get {
                return LangMgr.GetMsgContent("VIP_UPD_TO");
            }
        }

        public static string VIP_ONE_MONTH {
            get {
                return LangMgr.GetMsgContent("VIP_ONE_MONTH");
            }
        }

        public static string VIP_GET_MORE_PRIVILEGE {
            get {
                return LangMgr.GetMsgContent("VIP_GET_MORE_PRIVILEGE");
            }
        }

        public static string VIP_BECOME_SVIP_GET_MORE_PRIVILEGE {
            get {
                return LangMgr.GetMsgContent("VIP_BECOME_SVIP_GET_MORE_PRIVILEGE");
            }
        }

        public static string VIP_BECOME_SVIP_CAN_USE_PRIVILEGE {
            get {
                return LangMgr.GetMsgContent("VIP_BECOME_SVIP_CAN_USE_PRIVILEGE");
            }
        }
    }
    /// <summary>
    /// Holder for bath texts. Its keys carry no BATH_ prefix in several cases, e.g. REACH_MAX_EAT,
    /// so they share the key space unprefixed.
    /// </summary>
    public struct BATH
    {
        public static string PLEASE_SELECT_SHAMPOO {
            get {
                return LangMgr.GetMsgContent("PLEASE_SELECT_SHAMPOO");
            }
        }
        public static string PLEASE_SELECT_HAIRBRUSH {
            get {
                return LangMgr.GetMsgContent("PLEASE_SELECT_HAIRBRUSH");
            }
        }
        /// <summary>
        /// TIPS_STEP2/3, INFO_STEP1–3 and STEP1–3_END are numbered by step. A caller indexing them
        /// by step has no TIPS_STEP1 here.
        /// </summary>
        public static string BATH_TIPS_STEP2 {
            get {
                return LangMgr.GetMsgContent("BATH_TIPS_STEP2");
            }
        }
        public static string BATH_TIPS_STEP3 {
            get {
                return LangMgr.GetMsgContent("BATH_TIPS_STEP3");
            }
        }
        public static string BATH_INFO_STEP1 {
            get {
                return LangMgr.GetMsgContent("BATH_INFO_STEP1");
            }
        }
        public static string BATH_INFO_STEP2 {
            get {
                return LangMgr.GetMsgContent("BATH_INFO_STEP2");
            }
        }
        public static string BATH_INFO_STEP3 {
            get {
                return LangMgr.GetMsgContent("BATH_INFO_STEP3");
            }
        }
        public static string BATH_PET_CLEAN_DONE {
            get {
                return LangMgr.GetMsgContent("BATH_PET_CLEAN_DONE");
            }
        }

        /// <summary>
        /// REACH_MAX_EAT, REACH_MAX_DRINK and REACH_MAX_EMOTION are parallel limit texts.
        /// CANNOT_ADD_EMOTION below is a separate entry.
        /// </summary>
        public static string REACH_MAX_EAT {
            get {
                return LangMgr.GetMsgContent("REACH_MAX_EAT");
            }
        }
        public static string REACH_MAX_DRINK {
            get {
                return LangMgr.GetMsgContent("REACH_MAX_DRINK");
            }
        }
        public static string REACH_MAX_EMOTION {
            get {
                return LangMgr.GetMsgContent("REACH_MAX_EMOTION");
            }
        }
        public static string CANNOT_ADD_EMOTION {
            get {
                return LangMgr.GetMsgContent("CANNOT_ADD_EMOTION");
            }
        }

        public static string BATH_STEP1_END {
            get {
                return LangMgr.GetMsgContent("BATH_STEP1_END");
            }
        }
        public static string BATH_STEP2_END {
            get {
                return LangMgr.GetMsgContent("BATH_STEP2_END");
            }
        }
        public static string BATH_STEP3_END {
            get {
                return LangMgr.GetMsgContent("BATH_STEP3_END");
            }
        }

        public static string CANNOT_USE_OTHER_ITEM {
            get {
                return LangMgr.GetMsgContent("CANNOT_USE_OTHER_ITEM");
            }
        }
        /// <summary>
        /// The shampoo and brush keys come in parallel pairs: none owned, used up, and cannot
        /// select empty. Each is looked up separately.
        /// </summary>
        public static string HAVE_NO_SHAMPOO {
            get {
                return LangMgr.GetMsgContent("HAVE_NO_SHAMPOO");
            }
        }
        public static string HAVE_NO_BRUSH {
            get {
                return LangMgr.GetMsgContent("HAVE_NO_BRUSH");
            }
        }
        public static string SHAMPOO_USED_UP {
            get {
                return LangMgr.GetMsgContent("SHAMPOO_USED_UP");
            }
        }
        public static string BRUSH_USED_UP {
            get {
                return LangMgr.GetMsgContent("BRUSH_USED_UP");
            }
        }
        public static string CANNOT_SELECT_EMPTY_SHAMPOO {
            get {
                return LangMgr.GetMsgContent("CANNOT_SELECT_EMPTY_SHAMPOO");
            }
        }
        public static string CANNOT_SELECT_EMPTY_BRUSH {
            get {
                return LangMgr.GetMsgContent("CANNOT_SELECT_EMPTY_BRUSH");
            }
        }
    }
    /// <summary>
    /// Holder for broad-jump texts. Its keys carry no prefix, e.g. BEST_POINT, and share the key
    /// space with every other literal.
    /// </summary>
    public struct BroadJump
    {
        public static string BEST_POINT {
            get {
                return LangMgr.GetMsgContent("BEST_POINT");
            }
        }
        public static string BEST_RECORD {
            get {
                return LangMgr.GetMsgContent("BEST_RECORD");
            }
        }
        public static string RANK_TOPIC {
            get {
                return LangMgr.GetMsgContent("RANK_TOPIC");
            }
        }
        public static string STAMP_LINE {
            get {
                return LangMgr.GetMsgContent("STAMP_LINE");
            }
        }
        public static string NOW_POINT {
            get {
                return LangMgr.GetMsgContent("NOW_POINT");
            }
        }
    }
    public partial struct TRADE
    {
        /// <summary>
        /// Holder for trade texts, reached as LocalLang.TRADE.NAME. Every key keeps the TRADE_
        /// prefix and equals its property name.
        /// </summary>
        public static string TRADE_ITEMS {
            get {
                return LangMgr.GetMsgContent("TRADE_ITEMS");
            }
        }

        public static string TRADE_PETS {
            get {
                return LangMgr.GetMsgContent("TRADE_PETS");
            }
        }

        public static string TRADE_MY_ITEMS {
            get {
                return LangMgr.GetMsgContent("TRADE_MY_ITEMS");
            }
        }

        /// <summary>
        /// The key keeps the spelling TRADE_MY_UNVALID exactly, matching the property.
        /// </summary>
        public static string TRADE_MY_UNVALID {
            get {
                return LangMgr.GetMsgContent("TRADE_MY_UNVALID");
            }
        }

        public static string TRADE_ADD_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_ADD_ITEM");
            }
        }

        public static string TRADE_JUMP_TO {
            get {
                return LangMgr.GetMsgContent("TRADE_JUMP_TO");
            }
        }

        public static string TRADE_OVERDUE {
            get {
                return LangMgr.GetMsgContent("TRADE_OVERDUE");
            }
        }

        public static string TRADE_TIME {
            get {
                return LangMgr.GetMsgContent("TRADE_TIME");
            }
        }

        public static string TRADE_PRICE {
            get {
                return LangMgr.GetMsgContent("TRADE_PRICE");
            }
        }

        /// <summary>
        /// TRADE_FEE, TRADE_FEE_COIN and TRADE_FEE_BONE are separate entries, letting the fee label
        /// differ by currency.
        /// </summary>
        public static string TRADE_FEE {
            get {
                return LangMgr.GetMsgContent("TRADE_FEE");
            }
        }

        public static string TRADE_TIME_LIMIT {
            get {
                return LangMgr.GetMsgContent("TRADE_TIME_LIMIT");
            }
        }

        public static string TRADE_FEE_COIN {
            get {
                return LangMgr.GetMsgContent("TRADE_FEE_COIN");
            }
        }

        public static string TRADE_FEE_BONE {
            get {
                return LangMgr.GetMsgContent("TRADE_FEE_BONE");
            }
        }

        public static string TRADE_DES {
            get {
                return LangMgr.GetMsgContent("TRADE_DES");
            }
        }

        /// <summary>
        /// TRADE_CANNOT_ADD_USED_ITEM and TRADE_CANNOT_ADD_BIND_ITEM below are refusal texts. The
        /// checks behind them are outside these getters.
        /// </summary>
        public static string TRADE_CANNOT_ADD_USED_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_CANNOT_ADD_USED_ITEM");
            }
        }
        public static string TRADE_CANNOT_ADD_BIND_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_CANNOT_ADD_BIND_ITEM");
            }
        }

        public static string TRADE_GOON_ADD_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_GOON_ADD_ITEM");
            }
        }

        public static string TRADE_REMOVE_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_REMOVE_ITEM");
            }
        }
        /// <summary>
        /// Only the message text is looked up here. The maximum count it refers to is not held
        /// anywhere in this code.
        /// </summary>
        public static string TRADE_ARRIVE_MAX_ITEM_NUM {
            get {
                return LangMgr.GetMsgContent("TRADE_ARRIVE_MAX_ITEM_NUM");
            }
        }

        public static string TRADE_SUCC_ADD_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_SUCC_ADD_ITEM");
            }
        }

        public static string TRADE_SUCC_OFF_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_SUCC_OFF_ITEM");
            }
        }

        public static string TRADE_SUCC_BUY_ITEM {
            get {
                return LangMgr.GetMsgContent("TRADE_SUCC_BUY_ITEM");
            }
        }

        public static string TRADE_REFRESH {
            get {
                return LangMgr.GetMsgContent("TRADE_REFRESH");
            }
        }

        /// <summary>
        /// The four NO_ENOUGH keys split by currency and by listing versus buying (the _BUY
        /// suffix). Pick the key that matches both.
        /// </summary>
        public static string TRADE_NO_ENOUGH_GOLD {
            get {
                return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_GOLD");
            }
        }

        public static string TRADE_NO_ENOUGH_BONE {
            get {
                return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_BONE");
            }
        }

        public static string TRADE_NO_ENOUGH_GOLD_BUY {
            get {
                return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_GOLD_BUY");
            }
        }

        public static string TRADE_NO_ENOUGH_BONE_BUY {
            get {
                return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_BONE_BUY");
            }
        }
        public static string TRADE_NO_ENOUGH_PETS_CAPACITY {
            get {
                return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_PETS_CAPACITY");
            }
        }

        /// <summary>
        /// A confirmation text for buying, looked up on each read like every other getter.
        /// </summary>
        public static string TRADE_CONFIRM_BUY {
            get {
                return LangMgr.GetMsgContent("TRADE_CONFIRM_BUY");
            }
        }
        public static string TRADE_ALREADY_OFF {
            get {
                return LangMgr.GetMsgContent("TRADE_ALREADY_OFF");
            }
        }
        /// <summary>
        /// The key keeps the spelling TRADE_ALREADY_SALLED. Together with TRADE_ALREADY_OFF above,
        /// it covers the two ways a listing stops being buyable.
        /// </summary>
        public static string TRADE_ALREADY_SALLED {
            get {
                return LangMgr.GetMsgContent("TRADE_ALREADY_SALLED");
            }
        }
    }
}
#endregion
