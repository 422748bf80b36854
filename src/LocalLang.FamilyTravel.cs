/*
 * Exposes localized text as static read-only properties of the partial LocalLang class. Each
 * getter fetches its text at read time by calling LangMgr.GetMsgContent with a key literal that is
 * identical to the property's own name. Nothing is stored here: there are no fields, no
 * constructor and no initialization order, so every read is a fresh lookup that reflects whatever
 * LangMgr returns at that moment. The returned string is handed back unchanged, with no
 * formatting, trimming or fallback added by this class.
 */
using Com.Zalsafen.Common.Manager;
using UnityEngine;

//本地文本配置常量类
public partial class LocalLang
{
    /// <summary>
    /// 管理员
    /// </summary>
    public static string MANAGER { get { return LangMgr.GetMsgContent("MANAGER"); } }

    /// <summary>
    /// 好友邮件内容
    /// </summary>
    public static string EXIT_FAMILY { get { return LangMgr.GetMsgContent("EXIT_FAMILY"); } }
    /// <summary>
    /// Reading DISMISS_FAMILY calls LangMgr.GetMsgContent("DISMISS_FAMILY") and returns exactly
    /// what comes back. The property adds no null or empty check, so a key absent from the language
    /// data yields whatever LangMgr produces for it.
    /// </summary>
    public static string DISMISS_FAMILY { get { return LangMgr.GetMsgContent("DISMISS_FAMILY"); } }

    ///家族活跃
    public static string LIVENESS_RULE { get { return LangMgr.GetMsgContent("LIVENESS_RULE"); } }

    /// <summary>
    /// The key is a string literal and is not derived from the property name. Renaming
    /// LIVENESS_TODAY in code therefore leaves the lookup key unchanged, while editing the literal
    /// points the property at a different entry.
    /// </summary>
    public static string LIVENESS_TODAY { get { return LangMgr.GetMsgContent("LIVENESS_TODAY"); } }

    /// <summary>
    /// 邮件
    /// </summary>
    public static string ENTER_FAMILY { get { return LangMgr.GetMsgContent("ENTER_FAMILY"); } }
    /// <summary>
    /// The two donation getters are independent lookups. Reading both costs two calls into LangMgr,
    /// since nothing here shares or caches the fetched text.
    /// </summary>
    public static string DONATE_DECLARATION { get { return LangMgr.GetMsgContent("DONATE_DECLARATION"); } }
    public static string DONATE_COVERT_HINT { get { return LangMgr.GetMsgContent("DONATE_COVERT_HINT"); } }

    /// <summary>
    /// 赠送的金额
    /// </summary>
    public static string DONATE_MONEY_ZERO { get { return LangMgr.GetMsgContent("DONATE_MONEY_ZERO"); } }
    /// <summary>
    /// Each read repeats the lookup. A caller that needs one of these strings many times, for
    /// example inside a per-frame update, can keep the result in a local variable instead of
    /// reading the property again.
    /// </summary>
    public static string DONATE_MONEY_CONFIRM { get { return LangMgr.GetMsgContent("DONATE_MONEY_CONFIRM"); } }
    public static string MODIFY { get { return LangMgr.GetMsgContent("MODIFY"); } }
    public static string SAVE { get { return LangMgr.GetMsgContent("SAVE"); } }
    ///换卡 还可以领卡
    public static string NEED { get { return LangMgr.GetMsgContent("NEED"); } }

    /// <summary>
    /// OPEN_SOON, like every member here, is static. It is reachable as LocalLang.OPEN_SOON without
    /// an instance and without any setup call made by this class.
    /// </summary>
    public static string OPEN_SOON { get { return LangMgr.GetMsgContent("OPEN_SOON"); } }

    public static string IF_COMBINE { get { return LangMgr.GetMsgContent("IF_COMBINE"); } }

    public static string IF_GO_USE_TICKET { get { return LangMgr.GetMsgContent("IF_GO_USE_TICKET"); } }

    public static string IF_GO_USE_BONE { get { return LangMgr.GetMsgContent("IF_GO_USE_BONE"); } }

    /// <summary>
    /// Worked read: LocalLang.NO_ENOUGH_TICKET evaluates LangMgr.GetMsgContent("NO_ENOUGH_TICKET"),
    /// and the returned string goes straight back to the caller untouched.
    /// </summary>
    public static string NO_ENOUGH_TICKET { get { return LangMgr.GetMsgContent("NO_ENOUGH_TICKET"); } }

    public static string HAND_BOOK { get { return LangMgr.GetMsgContent("HAND_BOOK"); } }
    public static string PET_TRAVEL { get { return LangMgr.GetMsgContent("PET_TRAVEL"); } }
    /// <summary>
    /// HAND_BOOK, PET_TRAVEL and TRAVEL_CREDIT use their bare property names as keys, so the
    /// matching entries in the language data must use these exact spellings.
    /// </summary>
    public static string TRAVEL_CREDIT { get { return LangMgr.GetMsgContent("TRAVEL_CREDIT"); } }

    public static string SOUVENIR { get { return LangMgr.GetMsgContent("SOUVENIR"); } }

    public static string PUT_IN_BATTERY { get { return LangMgr.GetMsgContent("PUT_IN_BATTERY"); } }

    public static string CHECK_IN { get { return LangMgr.GetMsgContent("CHECK_IN"); } }

    public static string RE_CHECK_IN { get { return LangMgr.GetMsgContent("RE_CHECK_IN"); } }

    //公告
    //发布公告成功
    public static string RELEASE_NOTICE { get { return LangMgr.GetMsgContent("RELEASE_NOTICE"); } }

    //请输入公告
    public static string PLEASE_INPUT_NOTICE { get { return LangMgr.GetMsgContent("PLEASE_INPUT_NOTICE"); } }
    /// <summary>
    /// Keys are passed character for character as written. For example, the getter below this one
    /// sends "CNNNT_TRAIN_SOUND_IN_WEB" with three N's, and the data entry must carry the same
    /// characters.
    /// </summary>
    public static string POWER_LACK { get { return LangMgr.GetMsgContent("POWER_LACK"); } }
    public static string CNNNT_TRAIN_SOUND_IN_WEB { get { return LangMgr.GetMsgContent("CNNNT_TRAIN_SOUND_IN_WEB"); } }

	/// <summary>
	/// The key is passed without any prefix or namespace. Every property of this class therefore
	/// draws from a single flat set of keys in LangMgr.
	/// </summary>
	public static string REQUEST { get { return LangMgr.GetMsgContent("REQUEST"); } }

    public static string FIRE{get { return LangMgr.GetMsgContent("FIRE");}}
    public static string PROMOTION{get { return LangMgr.GetMsgContent("PROMOTION");}}
    public static string DEMOTION{get { return LangMgr.GetMsgContent("DEMOTION");}}
    /// <summary>
    /// The three CONFRIM_ getters use that spelling in both the property name and the literal.
    /// Lookups succeed only against entries named "CONFRIM_FIRE_MEM", "CONFRIM_RAISE_POSITION" and
    /// "CONFRIM_DEMOTION_POSITION" exactly.
    /// </summary>
    public static string CONFRIM_FIRE_MEM{get { return LangMgr.GetMsgContent("CONFRIM_FIRE_MEM");}}
    public static string CONFRIM_RAISE_POSITION{get { return LangMgr.GetMsgContent("CONFRIM_RAISE_POSITION");}}
    public static string CONFRIM_DEMOTION_POSITION {get { return LangMgr.GetMsgContent("CONFRIM_DEMOTION_POSITION");} }
    public static string IGNORE{get { return LangMgr.GetMsgContent("IGNORE");}}
    public static string CONFIRM_AGREE_JOIN_FAMILY_REQUEST{get { return LangMgr.GetMsgContent("CONFIRM_AGREE_JOIN_FAMILY_REQUEST");}}
    public static string CONFIRM_IGNORE_JOIN_FAMILY_REQUEST{get { return LangMgr.GetMsgContent("CONFIRM_IGNORE_JOIN_FAMILY_REQUEST");}}
    public static string PLEASE_INPUT_LEAVE_MSG { get { return LangMgr.GetMsgContent("PLEASE_INPUT_LEAVE_MSG");} }
    public static string PLEASE_INPUT_SELF_INTRODUCE{get { return LangMgr.GetMsgContent("PLEASE_INPUT_SELF_INTRODUCE");}}
    /// <summary>
    /// From here on, many getters are written compactly without spaces. Each still behaves like the
    /// spaced form above: one GetMsgContent call per read.
    /// </summary>
    public static string WEB_MULT_CLIENT{get { return LangMgr.GetMsgContent("WEB_MULT_CLIENT");}}
    public static string BEAUTY_VOTE_INFO_1{get { return LangMgr.GetMsgContent("BEAUTY_VOTE_INFO_1");}}
    public static string BEAUTY_VOTE_INFO_2{get { return LangMgr.GetMsgContent("BEAUTY_VOTE_INFO_2");}}
    public static string BEAUTY_BTN_VOTE_INFO{get { return LangMgr.GetMsgContent("BEAUTY_BTN_VOTE_INFO");}}
    public static string UPGRADE_FAMILY{get { return LangMgr.GetMsgContent("UPGRADE_FAMILY");}}
    public static string IS_TOP_LEVEL{get { return LangMgr.GetMsgContent("IS_TOP_LEVEL");}}
    public static string FAMILY_NAME{get { return LangMgr.GetMsgContent("FAMILY_NAME");}}
    public static string CONFIRM_NO_MODIFY{get { return LangMgr.GetMsgContent("CONFIRM_NO_MODIFY");}}
    public static string TRANSFER{get { return LangMgr.GetMsgContent("TRANSFER");}}
    /// <summary>
    /// TRANSFER and FAMILY_TRANSFER are separate keys. Neither getter refers to the other, so
    /// changing one entry in the language data leaves the other unaffected.
    /// </summary>
    public static string FAMILY_TRANSFER { get { return LangMgr.GetMsgContent("FAMILY_TRANSFER"); } }
    public static string FAMILY_TRANSFER_LIMIT { get { return LangMgr.GetMsgContent("FAMILY_TRANSFER_LIMIT");} }
    public static string PLEASE_INPUT_OTHER_PLAT{get { return LangMgr.GetMsgContent("PLEASE_INPUT_OTHER_PLAT");}}
    /// <summary>
    /// NULLL_MEM is looked up under the literal with three L's. Renaming only the property would
    /// not change which entry is read.
    /// </summary>
    public static string NULLL_MEM { get { return LangMgr.GetMsgContent("NULLL_MEM"); } }
    public static string OPT_FAIL_TRY_LATE { get { return LangMgr.GetMsgContent("OPT_FAIL_TRY_LATE"); } }
    public static string CREATE_SUCC{get { return LangMgr.GetMsgContent("CREATE_SUCC");}}
    /// <summary>
    /// OPT_SUCCC follows the rule this whole class keeps, where the key equals the property name.
    /// Because of that rule, searching the language data by property name finds the entry.
    /// </summary>
    public static string OPT_SUCCC{get { return LangMgr.GetMsgContent("OPT_SUCCC");}}
    public static string FULL_FAMILY_MEM{get { return LangMgr.GetMsgContent("FULL_FAMILY_MEM");}}
    public static string DISMISS_FAMILY_LIMIT{get { return LangMgr.GetMsgContent("DISMISS_FAMILY_LIMIT");}}
    public static string CONFIRM_DISMISS_FAMILY{get { return LangMgr.GetMsgContent("CONFIRM_DISMISS_FAMILY");}}
    public static string CONFIRM_EXIT_FAMILY{get { return LangMgr.GetMsgContent("CONFIRM_EXIT_FAMILY");}}
    public static string UPGRADE_FAIL{get { return LangMgr.GetMsgContent("UPGRADE_FAIL");}}
    public static string CONFIRM_UPGRADE{get { return LangMgr.GetMsgContent("CONFIRM_UPGRADE");}}
    public static string FAMILY_UPGRADE_CONDITION{get { return LangMgr.GetMsgContent("FAMILY_UPGRADE_CONDITION");}}
    public static string MODIFY_SUCC{get { return LangMgr.GetMsgContent("MODIFY_SUCC");}}
    public static string POWER_FAMILY_MONEY{get { return LangMgr.GetMsgContent("POWER_FAMILY_MONEY");}}
    public static string CONFIRM_MODIFY_FAMILY_MONEY{get { return LangMgr.GetMsgContent("CONFIRM_MODIFY_FAMILY_MONEY");}}
    /// <summary>
    /// To add a string, add a matching entry to the language data and a getter whose literal equals
    /// its name. A duplicate property name within LocalLang, in this part or any other partial
    /// part, fails to compile.
    /// </summary>
    public static string CONFIRM_TRANSFER_FAMILY{get { return LangMgr.GetMsgContent("CONFIRM_TRANSFER_FAMILY");}}
    //--//家族商店//
    public static string UPGRADE_STORAGE { get { return LangMgr.GetMsgContent("UPGRADE_STORAGE");} }
    /// <summary>
    /// CELLL_NUM and NEEED_FAMILY send their literals exactly as written. This code supplies no
    /// variant spellings to try if the entry is named differently.
    /// </summary>
    public static string CELLL_NUM { get { return LangMgr.GetMsgContent("CELLL_NUM");} }
    public static string NEEED_FAMILY { get { return LangMgr.GetMsgContent("NEEED_FAMILY");} }
    // 家族仓库//
    public static string CONFIRM_UPGRADE_STORAGE { get { return LangMgr.GetMsgContent("CONFIRM_UPGRADE_STORAGE");} }
    /// <summary>
    /// The storage getters from here down to NO_MODIFY take no parameters. Any amounts or names
    /// that appear in the displayed text are not inserted by this class.
    /// </summary>
    public static string FAMILY_UPGRADE_STORAGE_CONDITION { get { return LangMgr.GetMsgContent("FAMILY_UPGRADE_STORAGE_CONDITION");} }
    public static string FAMILY_STORAGE_INTRODUCE{get { return LangMgr.GetMsgContent("FAMILY_STORAGE_INTRODUCE");}}
    public static string CONFIRM_OPEN_FAMILY_STORAGE{get { return LangMgr.GetMsgContent("CONFIRM_OPEN_FAMILY_STORAGE");}}
    public static string FAMILY_STORAGE_LACK_CONTRIBUTION { get { return LangMgr.GetMsgContent("FAMILY_STORAGE_LACK_CONTRIBUTION");} }
    public static string CONFIRM_PUT_IN_FAMILY_STORAGE{get { return LangMgr.GetMsgContent("CONFIRM_PUT_IN_FAMILY_STORAGE");}}
    public static string CONFIRM_GET_OUT_FAMILY_STORAGE { get { return LangMgr.GetMsgContent("CONFIRM_GET_OUT_FAMILY_STORAGE");} }
    public static string CARRY{get { return LangMgr.GetMsgContent("CARRY");}}
    /// <summary>
    /// These two limit messages are returned as raw text. If their entries contain placeholders,
    /// the calling code must substitute them, since nothing here formats the string.
    /// </summary>
    public static string INPUT_USE_FAMILY_STORAGE_LIMIT { get { return LangMgr.GetMsgContent("INPUT_USE_FAMILY_STORAGE_LIMIT");} }
    public static string CONFIRM_SET_FAMILY_STORAGE_LIMIT { get { return LangMgr.GetMsgContent("CONFIRM_SET_FAMILY_STORAGE_LIMIT");} }
    public static string MSG_FIRE_MEM { get { return LangMgr.GetMsgContent("MSG_FIRE_MEM"); } }
    public static string REMAIN_TIME { get { return LangMgr.GetMsgContent("REMAIN_TIME");} }
    public static string LACK_OPEN_STORAGE_POWER { get { return LangMgr.GetMsgContent("LACK_OPEN_STORAGE_POWER");} }
    public static string OVER_STORAGE_CAPACITY { get { return LangMgr.GetMsgContent("OVER_STORAGE_CAPACITY");} }
    /// <summary>
    /// NO_MODIFY, CONFIRM_NO_MODIFY and MODIFY differ only by key. Each getter issues its own
    /// lookup, and none derives its value from another.
    /// </summary>
    public static string NO_MODIFY { get { return LangMgr.GetMsgContent("NO_MODIFY");} }

    public static string EXP { get { return LangMgr.GetMsgContent("EXP"); } }


    public static string MOVE_BACK { get { return LangMgr.GetMsgContent("MOVE_BACK"); } }

    public static string MOVE_FORWARD { get { return LangMgr.GetMsgContent("MOVE_FORWARD"); } }
    /// <summary>
    /// TWO_DICE_NEXT_ROUND and MISSION_COMPLETE only fetch text. Reading them has no side effect
    /// beyond the GetMsgContent call, so no game action is triggered by a read.
    /// </summary>
    public static string TWO_DICE_NEXT_ROUND { get { return LangMgr.GetMsgContent("TWO_DICE_NEXT_ROUND"); } }
    public static string MISSION_COMPLETE { get { return LangMgr.GetMsgContent("MISSION_COMPLETE"); } }



    public static string NO_ENERGY_IF_EXIT { get { return LangMgr.GetMsgContent("NO_ENERGY_IF_EXIT"); } }


    /// <summary>
    /// The digits in this key are part of a fixed literal. Any figures shown to the player come
    /// only from the language entry, not from a value computed in this class.
    /// </summary>
    public static string NO_ENERGY_PAY_4_BONE_BUY_5_ENERGY { get { return LangMgr.GetMsgContent("NO_ENERGY_PAY_4_BONE_BUY_5_ENERGY"); } }


    /// <summary>
    /// The E_ getters down to E_SNACKS_FESTIVAL share a name prefix, but nothing in this class
    /// groups, lists or enumerates them. Each one is fetched under its own key.
    /// </summary>
    public static string E_BATH_PROMOTION { get { return LangMgr.GetMsgContent("E_BATH_PROMOTION"); } }
    public static string E_COME_ACROSS_FIGHT { get { return LangMgr.GetMsgContent("E_COME_ACROSS_FIGHT"); } }
    public static string E_FREE_TASTE { get { return LangMgr.GetMsgContent("E_FREE_TASTE"); } }
    public static string E_HIGH_SPEED_ROAD { get { return LangMgr.GetMsgContent("E_HIGH_SPEED_ROAD"); } }
    public static string E_LOST_WAY { get { return LangMgr.GetMsgContent("E_LOST_WAY"); } }
    public static string E_MEET_SIGHTSEEING_BUS { get { return LangMgr.GetMsgContent("E_MEET_SIGHTSEEING_BUS"); } }
    public static string E_PICK_UP_LOTTERY_TICKET { get { return LangMgr.GetMsgContent("E_PICK_UP_LOTTERY_TICKET"); } }
    public static string E_SNACKS_FESTIVAL { get { return LangMgr.GetMsgContent("E_SNACKS_FESTIVAL"); } }
    //20140625 new events
    public static string E_FALL_BONE_FROM_SKY { get { return LangMgr.GetMsgContent("E_FALL_BONE_FROM_SKY"); } }
    /// <summary>
    /// E_FREE_RIDE and the seven getters after it, HOME_BOY through TRAVEL_CONSULTANT, are
    /// independent lookups. Their order in the file implies no ranking at runtime.
    /// </summary>
    public static string E_FREE_RIDE { get { return LangMgr.GetMsgContent("E_FREE_RIDE"); } }
    public static string HOME_BOY { get { return LangMgr.GetMsgContent("HOME_BOY"); } }
    public static string VISITOR { get { return LangMgr.GetMsgContent("VISITOR"); } }
    public static string TRAVEL_LOVE_MAN { get { return LangMgr.GetMsgContent("TRAVEL_LOVE_MAN"); } }
    public static string EXPERIENCE_VISITOR { get { return LangMgr.GetMsgContent("EXPERIENCE_VISITOR"); } }
    public static string TRAVEL_LEADER { get { return LangMgr.GetMsgContent("TRAVEL_LEADER"); } }
    public static string TRAVELLER { get { return LangMgr.GetMsgContent("TRAVELLER"); } }
    public static string TRAVEL_CONSULTANT { get { return LangMgr.GetMsgContent("TRAVEL_CONSULTANT"); } }

    public static string ADVENTURE { get { return LangMgr.GetMsgContent("ADVENTURE"); } }
    public static string EXPLORER { get { return LangMgr.GetMsgContent("EXPLORER"); } }
    /// <summary>
    /// POINEER is matched against the literal "POINEER" exactly as spelled.
    /// </summary>
    public static string POINEER { get { return LangMgr.GetMsgContent("POINEER"); } }

    public static string IF_EXIT_TRAVEL_MAP { get { return LangMgr.GetMsgContent("IF_EXIT_TRAVEL_MAP"); } }


    /// <summary>
    /// COLOR_SIGN returns text only; nothing here reads or returns a color value.
    /// </summary>
    public static string COLOR_SIGN { get { return LangMgr.GetMsgContent("COLOR_SIGN"); } }

    public static string PET_TRAVEL_END_ADD_EMOTION { get { return LangMgr.GetMsgContent("PET_TRAVEL_END_ADD_EMOTION"); } }
    public static string TRAVEL_SHOP { get { return LangMgr.GetMsgContent("TRAVEL_SHOP"); } }




    /// <summary>
    /// MOVE_TO_NEXT_COLOR through CANNOT_SEND_PET are fetched fresh on every read. A change in what
    /// LangMgr returns for these keys shows up at the next read without touching this class.
    /// </summary>
    public static string MOVE_TO_NEXT_COLOR { get { return LangMgr.GetMsgContent("MOVE_TO_NEXT_COLOR"); } }
    public static string TRAVEL_GET_CREDIT { get { return LangMgr.GetMsgContent("TRAVEL_GET_CREDIT"); } }
    public static string INPUT_FAMILY_NO_HINT { get { return LangMgr.GetMsgContent("INPUT_FAMILY_NO_HINT"); } }
    public static string ITEM_IS_BE_USING { get { return LangMgr.GetMsgContent("ITEM_IS_BE_USING"); } }
    public static string ENERGY_HAS_RAISED { get { return LangMgr.GetMsgContent("ENERGY_HAS_RAISED"); } }
    public static string TRAVEL_COLLECT_COLOR_TO_EXCHANGE { get { return LangMgr.GetMsgContent("TRAVEL_COLLECT_COLOR_TO_EXCHANGE"); } }
    public static string CANNOT_SEND_PET { get { return LangMgr.GetMsgContent("CANNOT_SEND_PET"); } }
    //--//家族//
    public static string LACK_FAMILY_DONATE_MONEY { get { return LangMgr.GetMsgContent("LACK_FAMILY_DONATE_MONEY"); } }
    /// <summary>
    /// These are message lookups only. The checks that decide when a lack of liveness or level
    /// applies are not made here.
    /// </summary>
    public static string LACK_FAMILY_LIVENESS { get { return LangMgr.GetMsgContent("LACK_FAMILY_LIVENESS"); } }
    public static string NO_REACH_LEVEL { get { return LangMgr.GetMsgContent("NO_REACH_LEVEL"); } }
    /// <summary>
    /// FAMILY_STORAGE_OVERDUA is keyed by a literal ending in "DUA", so an entry spelled any other
    /// way will not be the one requested.
    /// </summary>
    public static string FAMILY_STORAGE_OVERDUA { get { return LangMgr.GetMsgContent("FAMILY_STORAGE_OVERDUA"); } }

    /// <summary>
    /// RE_PLAY and EXIT are fetched by their own keys. EXIT has no link to EXIT_FAMILY beyond the
    /// shared word, since each getter passes its own literal.
    /// </summary>
    public static string RE_PLAY { get { return LangMgr.GetMsgContent("RE_PLAY"); } }
    public static string EXIT { get { return LangMgr.GetMsgContent("EXIT"); } }
    //--//旅行//
    public static string IF_EXIT_WILL_CLEAR_COLOR { get { return LangMgr.GetMsgContent("IF_EXIT_WILL_CLEAR_COLOR"); } }
    /// <summary>
    /// TRAVEL_NEED_ENERGY returns only text; it neither reads nor compares any energy amount.
    /// </summary>
    public static string TRAVEL_NEED_ENERGY { get { return LangMgr.GetMsgContent("TRAVEL_NEED_ENERGY"); } }
    //--//公共//
    public static string LACK_CONDITION { get { return LangMgr.GetMsgContent("LACK_CONDITION"); } }
    /// <summary>
    /// NO_RECORD and the getters after it sit under a shared-text heading but are fetched like all
    /// the rest: one LangMgr call per read, with no cache.
    /// </summary>
    public static string NO_RECORD { get { return LangMgr.GetMsgContent("NO_RECORD"); } }
    public static string E_GIVE_WAY { get { return LangMgr.GetMsgContent("E_GIVE_WAY"); } }
    public static string KNOWN { get { return LangMgr.GetMsgContent("KNOWN"); } }
    public static string NEVER_NOTICE { get { return LangMgr.GetMsgContent("NEVER_NOTICE"); } }
    public static string RULE_INTRODUCE { get { return LangMgr.GetMsgContent("RULE_INTRODUCE"); } }
    /// <summary>
    /// POSITION_NAME_IS_NULL is only a message key. The property performs no null test of its own
    /// and returns whatever string LangMgr gives for it.
    /// </summary>
    public static string POSITION_NAME_IS_NULL { get { return LangMgr.GetMsgContent("POSITION_NAME_IS_NULL"); } }
    public static string LOADING_TIPS { get { return LangMgr.GetMsgContent("LOADING_TIPS"); } }
    /// <summary>
    /// FALAO_ZUZHOU is passed to LangMgr exactly as written.
    /// </summary>
    public static string FALAO_ZUZHOU { get { return LangMgr.GetMsgContent("FALAO_ZUZHOU"); } }
    public static string FIRST_PAGE { get { return LangMgr.GetMsgContent("FIRST_PAGE"); } }

    public static string PURE_BLOOD { get { return LangMgr.GetMsgContent("PURE_BLOOD"); } }
    public static string VIP_ADD_RATE { get { return LangMgr.GetMsgContent("VIP_ADD_RATE"); } }



    public static string TRAVEL_PLAY_DES { get { return LangMgr.GetMsgContent("TRAVEL_PLAY_DES"); } }
    /// <summary>
    /// TOO_MORE_OTHER_RELATIVE and TOO_MORE_RELATIVE are distinct keys despite their shared words.
    /// Using one in place of the other shows the other entry's text, and no error is raised.
    /// </summary>
    public static string TOO_MORE_OTHER_RELATIVE { get { return LangMgr.GetMsgContent("TOO_MORE_OTHER_RELATIVE"); } }
    public static string HAS_BLOOD_RELATION { get { return LangMgr.GetMsgContent("HAS_BLOOD_RELATION"); } }
    public static string TOO_MORE_RELATIVE { get { return LangMgr.GetMsgContent("TOO_MORE_RELATIVE"); } }
    public static string SUBMIT_INFO { get { return LangMgr.GetMsgContent("SUBMIT_INFO"); } }
    //20150402
    //遛宠卫生健康不合格
    public static string E_PET_DIRTY { get { return LangMgr.GetMsgContent("E_PET_DIRTY"); } }

    /// <summary>
    /// E_LOST_WALLET and LOST are separate entries. LOST performs a single exact-key request and
    /// does not gather the E_LOST_ keys.
    /// </summary>
    public static string E_LOST_WALLET { get { return LangMgr.GetMsgContent("E_LOST_WALLET"); } }
    public static string LOST { get { return LangMgr.GetMsgContent("LOST"); } }

    //六星亲子
    public static string STAR_5 { get { return LangMgr.GetMsgContent("STAR_5"); } }



    //建作X牌楼
    public static string E_CHINA_GO_TEMPLE_FAIR { get { return LangMgr.GetMsgContent("E_CHINA_GO_TEMPLE_FAIR"); } }
    //神仙上天宫
    public static string E_CHINA_GOD_APPEAR { get { return LangMgr.GetMsgContent("E_CHINA_GOD_APPEAR"); } }
    //中国醒狮-舞舞狮子
    public static string E_CHINA_LION_DANCE { get { return LangMgr.GetMsgContent("E_CHINA_LION_DANCE"); } }
    //弄丢压岁钱-得到XX宠物币
    public static string E_CHINA_LOST_RED_ENVELOPE { get { return LangMgr.GetMsgContent("E_CHINA_LOST_RED_ENVELOPE"); } }
    //中国忘带红包被收购-得到XX宠物币
    public static string E_CHINA_MEET_THIEF { get { return LangMgr.GetMsgContent("E_CHINA_MEET_THIEF"); } }


    //逛X市中国小吃街-得到XX宠物币
    public static string E_CHINA_RUN_QUICKLY { get { return LangMgr.GetMsgContent("E_CHINA_RUN_QUICKLY"); } }
    //扬帆起航坐快艇
    public static string E_CHINA_TAKE_TRAVEL_SHIP { get { return LangMgr.GetMsgContent("E_CHINA_TAKE_TRAVEL_SHIP"); } }
    //堵车堵成X市
    public static string E_CHINA_TRAFFIC_JAM { get { return LangMgr.GetMsgContent("E_CHINA_TRAFFIC_JAM"); } }
    //#注册凯撒时代拿锄头-得到XX宠物币
    public static string E_CHINA_UNDER_CONSTRUCTION { get { return LangMgr.GetMsgContent("E_CHINA_UNDER_CONSTRUCTION"); } }
    /// <summary>
    /// E_CHINA_GOLD_INGOTS and GOLD_INGOTS are independent keys, so each needs its own entry in the
    /// language data.
    /// </summary>
    public static string E_CHINA_GOLD_INGOTS { get { return LangMgr.GetMsgContent("E_CHINA_GOLD_INGOTS"); } }
    public static string GOLD_INGOTS { get { return LangMgr.GetMsgContent("GOLD_INGOTS"); } }


    //绑定活动
    //社区将宠物与你绑定，以后无法解绑，确定绑定？
    public static string CONFIRM_BIND { get { return LangMgr.GetMsgContent("CONFIRM_BIND"); } }

    //活动未开始
    public static string ACTIVITY_NOT_COME { get { return LangMgr.GetMsgContent("ACTIVITY_NOT_COME"); } }
    //活动已经结束，感谢您的参与！
    public static string ACTIVITY_OVER_DUE { get { return LangMgr.GetMsgContent("ACTIVITY_OVER_DUE"); } }
    //旅行达到16级开启活动
    public static string NEED_TRAVEL_LV { get { return LangMgr.GetMsgContent("NEED_TRAVEL_LV"); } }
    //创建/绑定至少#{N}个伙伴后开启活动
    public static string NEED_N_PARTNER { get { return LangMgr.GetMsgContent("NEED_N_PARTNER"); } }

    // 百年传奇活动提示
    public static string BAINIAN_TIPS
    {
        // BAINIAN_TIPS spreads its getter over several lines, yet it resolves exactly like the
        // one-line getters: it calls LangMgr.GetMsgContent("BAINIAN_TIPS") on every read.
        get { return LangMgr.GetMsgContent("BAINIAN_TIPS"); }
    }

    //被年兽追赶没法拍照呀！
    public static string CHASED_BY_YEAR_MONSTER { get { return LangMgr.GetMsgContent("CHASED_BY_YEAR_MONSTER"); } }
    //单人访问不能拍炸图
    public static string BOMB_BLACK { get { return LangMgr.GetMsgContent("BOMB_BLACK"); } }
    //过期不能延期
    public static string DEFER_OVERDUE { get { return LangMgr.GetMsgContent("DEFER_OVERDUE"); } }
    //您的能量已经满值了，需要清除照片后才能继续拍摄。
    public static string NEED_POWER_TO_BAINIAN { get { return LangMgr.GetMsgContent("NEED_POWER_TO_BAINIAN"); } }


    //#活动介绍
    public static string ACTIVITY_INTRODUCTIONS { get { return LangMgr.GetMsgContent("ACTIVITY_INTRODUCTIONS"); } }
}
