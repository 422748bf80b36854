/*
 * Exposes display text as static read-only properties of LocalLang, where each getter passes one
 * fixed key string to LangMgr.GetMsgContent and returns its result unchanged. Ungrouped properties
 * sit directly on LocalLang, while the nested structs act only as name scopes: they hold no
 * instance state and are reached as, for example, LocalLang.Shop.PRE_PAGE. Nothing is stored or
 * cached here, so every read is a fresh lookup and returns whatever LangMgr holds at that moment.
 * Keys form one flat set, and each key equals its property name except for Street.REACH_START and
 * Street.REACH_END.
 */
using Com.Zalsafen.Common.Manager;

public partial class LocalLang
{

    /// <summary>
    /// A property with only a getter and no backing field, so the text is fetched on each access
    /// rather than frozen when the class is first used.
    /// </summary>
    public static string ACTIVITY_HAPPY_NEWYEAR
    {
        // The string literal, not the property name, decides which text comes back; changing this
        // literal points the property at a different entry in LangMgr's messages.
        get { return LangMgr.GetMsgContent("ACTIVITY_HAPPY_NEWYEAR"); }
    }
    /// <summary>
    /// The key is spelled exactly like the property; renaming the property alone keeps the lookup
    /// on "ACTIVITY_EXCHANGR", while editing the literal needs a matching entry under the new
    /// spelling.
    /// </summary>
    public static string ACTIVITY_EXCHANGR
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_EXCHANGR"); }
    }
    public static string ACTIVITY_RECHARGE
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_RECHARGE"); }
    }
    /// <summary>
    /// Lookup and return are the same as for ACTIVITY_RECHARGE, but a separate key is used, so the
    /// two texts can differ.
    /// </summary>
    public static string ACTIVITY_GET_RECHARGE_AWARD
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_GET_RECHARGE_AWARD"); }
    }

    /// <summary>
    /// The returned string is passed back untouched; any text substitution a caller needs happens
    /// after this getter returns.
    /// </summary>
    public static string THIS_ROUND_TWO_DICE
    {
        get { return LangMgr.GetMsgContent("THIS_ROUND_TWO_DICE"); }
    }


    /// <summary>
    /// Like every getter here, it adds no fallback of its own, so whatever GetMsgContent returns
    /// for an unknown key reaches the caller as is.
    /// </summary>
    public static string SEND_MAIL_FAIL
    {
        get { return LangMgr.GetMsgContent("SEND_MAIL_FAIL"); }
    }

    /// <summary>
    /// FIND_PWD_FREQUENTLY and FIND_PWD_CNT_MORE5 are separate keys; nothing in this class decides
    /// which one a screen should show.
    /// </summary>
    public static string FIND_PWD_FREQUENTLY
    {
        get { return LangMgr.GetMsgContent("FIND_PWD_FREQUENTLY"); }
    }
    public static string FIND_PWD_CNT_MORE5
    {
        get { return LangMgr.GetMsgContent("FIND_PWD_CNT_MORE5"); }
    }
    public static string NOT_ENOUGH_ACT_POINT
    {
        get { return LangMgr.GetMsgContent("NOT_ENOUGH_ACT_POINT"); }
    }
    public static string ACTIVITY_EXCHANGE_TIPS
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_EXCHANGE_TIPS"); }
    }
    /// <summary>
    /// SUCCESS_GET_RECHARGE, SUCCESS_GET_EXCHANGE and SUCCESS_GET_EXCHANGE_PET each map to their
    /// own key, so callers choose the property that matches their outcome.
    /// </summary>
    public static string SUCCESS_GET_RECHARGE
    {
        get { return LangMgr.GetMsgContent("SUCCESS_GET_RECHARGE"); }
    }  
    public static string SUCCESS_GET_EXCHANGE
    {
        get { return LangMgr.GetMsgContent("SUCCESS_GET_EXCHANGE"); }
    }    
    public static string SUCCESS_GET_EXCHANGE_PET
    {
        get { return LangMgr.GetMsgContent("SUCCESS_GET_EXCHANGE_PET"); }
    }
    /// <summary>
    /// NOT_ALLLOW_SMS_YIDONG_PAY, NOT_ALLLOW_SMS_DIANXIN_PAY and NOT_ALLLOW_SMS_UNICOM are three
    /// independent lookups; no shared method here picks among them.
    /// </summary>
    public static string NOT_ALLLOW_SMS_YIDONG_PAY
    {
        get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_YIDONG_PAY"); }
    }
    public static string NOT_ALLLOW_SMS_DIANXIN_PAY
    {
        get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_DIANXIN_PAY"); }

    }
    public static string ONLY_USE_IN_TRAVEL
    {
        get { return LangMgr.GetMsgContent("ONLY_USE_IN_TRAVEL"); }
    }
    /// <summary>
    /// UPDATE_CONTENT_TITLE and UPDATE_CONTENT are fetched separately, so a caller that shows both
    /// makes two lookups.
    /// </summary>
    public static string UPDATE_CONTENT_TITLE
    {
        get { return LangMgr.GetMsgContent("UPDATE_CONTENT_TITLE"); }
    }
    public static string UPDATE_CONTENT
    {
        get { return LangMgr.GetMsgContent("UPDATE_CONTENT"); }
    }
    public static string HAVE_SOME_PAY_POINT
    {
        get { return LangMgr.GetMsgContent("HAVE_SOME_PAY_POINT"); }
    }
    public static string TRAVEL_MINIGAMES_TIPS
    {
        get { return LangMgr.GetMsgContent("TRAVEL_MINIGAMES_TIPS"); }
    }
    public static string SPECIAL_SHAMPOO_TIPS
    {
        get { return LangMgr.GetMsgContent("SPECIAL_SHAMPOO_TIPS"); }
    }
    /// <summary>
    /// Only text is fetched here; the getter does not inspect or validate any address.
    /// </summary>
    public static string INVALID_EMAIL
    {
        get { return LangMgr.GetMsgContent("INVALID_EMAIL"); }
    }
    public static string EXIST_FAMILY
    {
        get { return LangMgr.GetMsgContent("EXIST_FAMILY"); }
    }
    /// <summary>
    /// CHENGZHANGKUAILE_TIPS, FANLAOHUANTONG_TIPS and QINGCHUNYONGZHU_TIPS follow the same pattern;
    /// each name is used unchanged as its key.
    /// </summary>
    public static string CHENGZHANGKUAILE_TIPS
    {
        get { return LangMgr.GetMsgContent("CHENGZHANGKUAILE_TIPS"); }
    }
    public static string FANLAOHUANTONG_TIPS
    {
        get { return LangMgr.GetMsgContent("FANLAOHUANTONG_TIPS"); }
    }
    public static string QINGCHUNYONGZHU_TIPS
    {
        get { return LangMgr.GetMsgContent("QINGCHUNYONGZHU_TIPS"); }
    }
    public static string SPECIAL_PILLS_USE_SUCCESS
    {
        get { return LangMgr.GetMsgContent("SPECIAL_PILLS_USE_SUCCESS"); }
    }
    public static string NOT_ALLLOW_SMS_UNICOM
    {
        get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_UNICOM"); }
    }
    public static string TRAVEL_CONTINUE
    {
        get { return LangMgr.GetMsgContent("TRAVEL_CONTINUE"); }
    }
    public static string NO_CHOOSE_PET
    {
        get { return LangMgr.GetMsgContent("NO_CHOOSE_PET"); }
    }
    public static string NO_MY_PET_CUR_SCENE
    {
        get { return LangMgr.GetMsgContent("NO_MY_PET_CUR_SCENE"); }
    }
    /// <summary>
    /// EXCEEDMAX_PET_NUM_TO_FLOOR carries no limit value itself; any number shown must already be
    /// in the fetched text or be added by the caller.
    /// </summary>
    public static string EXCEEDMAX_PET_NUM_TO_FLOOR
    {
        get { return LangMgr.GetMsgContent("EXCEEDMAX_PET_NUM_TO_FLOOR"); }
    }
    public static string OPEN_SECOND_FLOOR_LV_LIMIT
    {
        get { return LangMgr.GetMsgContent("OPEN_SECOND_FLOOR_LV_LIMIT"); }
    }
    /// <summary>
    /// The key keeps the property's spelling exactly, "OTHER_HSNNT_SECOND_FLOOR", so the message
    /// table must hold that exact key for a lookup to hit.
    /// </summary>
    public static string OTHER_HSNNT_SECOND_FLOOR
    {
        get { return LangMgr.GetMsgContent("OTHER_HSNNT_SECOND_FLOOR"); }
    }

    public static string MEET_SCARED_BOX
    {
        get { return LangMgr.GetMsgContent("MEET_SCARED_BOX"); }
    }

    public static string MEET_MONSTER
    {
        get { return LangMgr.GetMsgContent("MEET_MONSTER"); }
    }
    /// <summary>
    /// A short status word fetched on each read like the rest; repeated reads in a frame each call
    /// GetMsgContent again.
    /// </summary>
    public static string SENDING
    {
        get { return LangMgr.GetMsgContent("SENDING"); }
    }
    public static string LOGIN_ERRO
    {
        get { return LangMgr.GetMsgContent("LOGIN_ERRO"); }
    }
    public static string OPEN_HELP
    {
        get { return LangMgr.GetMsgContent("OPEN_HELP"); }
    }
    /// <summary>
    /// EXCHG_CODE, INPUT_EXCHG_CODE and EXCHG_CODE_USED are separate keys from the gift package
    /// pair GET_GIFT_PACKAGE and INPUT_PACKAGE_CODE.
    /// </summary>
    public static string EXCHG_CODE
    {
        get { return LangMgr.GetMsgContent("EXCHG_CODE"); }
    }
    public static string GET_GIFT_PACKAGE
    {
        get { return LangMgr.GetMsgContent("GET_GIFT_PACKAGE"); }
    }
    public static string INPUT_PACKAGE_CODE
    {
        get { return LangMgr.GetMsgContent("INPUT_PACKAGE_CODE"); }
    }
    public static string INPUT_EXCHG_CODE
    {
        get { return LangMgr.GetMsgContent("INPUT_EXCHG_CODE"); }
    }
    public static string EXCHG_CODE_USED
    {
        get { return LangMgr.GetMsgContent("EXCHG_CODE_USED"); }
    }
    

    /// <summary>
    /// A nested struct used only as a scope for one static property; its getter looks up the key
    /// "AA".
    /// </summary>
    public struct A
    {
        public static string AA
        {
            get { return LangMgr.GetMsgContent("AA"); }
        }
    }

    /// <summary>
    /// Nesting does not prefix keys: Shop.PRE_PAGE asks LangMgr for "PRE_PAGE", not
    /// "Shop.PRE_PAGE", so another property using "PRE_PAGE" would get the same text.
    /// </summary>
    public struct Shop
    {
        public static string PRE_PAGE
        {
            get { return LangMgr.GetMsgContent("PRE_PAGE"); }
        }
        public static string NEXT_PAGE
        {
            get { return LangMgr.GetMsgContent("NEXT_PAGE"); }
        }
    }

    /// <summary>
    /// Groups ten getters under StreetUI; their TIP_ keys are distinct from MainUI's TIP_ keys, so
    /// the two structs never share an entry.
    /// </summary>
    public struct StreetUI
    {
        public static string PAINT
        {
            get { return LangMgr.GetMsgContent("PAINT"); }
        }

        public static string VISIT
        {
            // Same lookup pattern; the blank line inside the accessor has no effect on behaviour.
            get { return LangMgr.GetMsgContent("VISIT"); }

        }
        public static string ADD_FRD
        {
            get { return LangMgr.GetMsgContent("ADD_FRD"); }
        }
        public static string TIP_MENU
        {
            get { return LangMgr.GetMsgContent("TIP_MENU"); }

        }
        public static string TIP_NOTICE
        {
            get { return LangMgr.GetMsgContent("TIP_NOTICE"); }
        }
        public static string TIP_RACE
        {
            get { return LangMgr.GetMsgContent("TIP_RACE"); }
        }


        public static string TIP_RANK
        {
            get { return LangMgr.GetMsgContent("TIP_RANK"); }
        }

        public static string TIP_BEAUTY
        {
            get { return LangMgr.GetMsgContent("TIP_BEAUTY"); }
        }

        public static string TIP_LOTTERY
        {
            get { return LangMgr.GetMsgContent("TIP_LOTTERY"); }
        }

        public static string TIP_FAMILY
        {
            get { return LangMgr.GetMsgContent("TIP_FAMILY"); }
        }

        public static string TIP_FIND
        {
            get { return LangMgr.GetMsgContent("TIP_FIND"); }
        }

        /// <summary>
        /// TIP_FIND, TIP_FINDINPUT and TIP_FINDRAND are three keys; the getters share no logic
        /// beyond the call to GetMsgContent.
        /// </summary>
        public static string TIP_FINDINPUT
        {
            get { return LangMgr.GetMsgContent("TIP_FINDINPUT"); }
        }

        public static string TIP_FINDRAND
        {
            get { return LangMgr.GetMsgContent("TIP_FINDRAND"); }
        }
    }

    /// <summary>
    /// Holds the only properties whose key differs from their name; the STREET_TIP and STREET_WAIT
    /// getters use their own names as keys.
    /// </summary>
    public struct Street
    {
        // 1:1到达起点 
        public static string REACH_START
        {
            // Worked example: LocalLang.Street.REACH_START calls
            // GetMsgContent("STREET_REACH_START"), so a message table entry named "REACH_START"
            // would not be found by this property.
            get { return LangMgr.GetMsgContent("STREET_REACH_START"); }
        }

        // 1:2到达终点 
        public static string REACH_END
        {
            // Like REACH_START, the key adds "STREET_" to the property name, so renaming the
            // property leaves the key as "STREET_REACH_END".
            get { return LangMgr.GetMsgContent("STREET_REACH_END"); }
        }
        // 1:3锻造的时候属性不匹配的tips 
        public static string STREET_TIP1
        {
            // The numbered getters STREET_TIP1 to STREET_TIP6 carry no logic of their own; any
            // condition such as a point count is checked by the caller before it reads the text.
            get { return LangMgr.GetMsgContent("STREET_TIP1"); }
        }
        // 1:4锻造时灵气点数不足20的时候提示玩家，是否通过转换机制来补充点数 
        public static string STREET_TIP2
        {
            get { return LangMgr.GetMsgContent("STREET_TIP2"); }
        }
        // 1:5锻造时骨头不足，询问购买 
        public static string STREET_TIP3
        {
            get { return LangMgr.GetMsgContent("STREET_TIP3"); }
        }
        // 1:6灵力不足时提示超过1w个灵气点再进行锻造 
        public static string STREET_TIP4
        {
            get { return LangMgr.GetMsgContent("STREET_TIP4"); }
        }
        // 1:7道具点数扣除时 
        public static string STREET_TIP5
        {
            get { return LangMgr.GetMsgContent("STREET_TIP5"); }
        }
        // 1:8灵气扣除时 
        public static string STREET_TIP6
        {
            get { return LangMgr.GetMsgContent("STREET_TIP6"); }
        }
        // 1:9还未开始转账育的时候自由锻造后跳转页面的确认的时候提示还未转账分配属性值 
        public static string STREET_WAIT1
        {
            // STREET_WAIT1 to STREET_WAIT3 are independent lookups; which one appears depends
            // entirely on the calling screen.
            get { return LangMgr.GetMsgContent("STREET_WAIT1"); }
        }
        // 1:10确认放弃时 
        public static string STREET_WAIT2
        {
            get { return LangMgr.GetMsgContent("STREET_WAIT2"); }
        }
        // 1:11已经投票时 
        public static string STREET_WAIT3
        {
            get { return LangMgr.GetMsgContent("STREET_WAIT3"); }
        }
    }

    /// <summary>
    /// Five getters grouped under MainUI, each named TIP_ plus a target and used unchanged as its
    /// key.
    /// </summary>
    public struct MainUI
    {
        // 2:1 返回主界面点击时 
        public static string TIP_BACK_HOME
        {
            get { return LangMgr.GetMsgContent("TIP_BACK_HOME"); }
        }

        // 2:2 点击制作收藏
        public static string TIP_RELATION
        {
            get { return LangMgr.GetMsgContent("TIP_RELATION"); }
        }
        // 2:3 点击短信 
        public static string TIP_MSG
        {
            get { return LangMgr.GetMsgContent("TIP_MSG"); }
        }

        // 2:4 点击体力购买 
        public static string TIP_POWER
        {
            get { return LangMgr.GetMsgContent("TIP_POWER"); }
        }

        // 2:5点击好友列表
        public static string TIP_FRD_LIST
        {
            get { return LangMgr.GetMsgContent("TIP_FRD_LIST"); }
        }
    }

    /// <summary>
    /// Stage and index numbers exist only inside the key names; no method here builds a key from a
    /// stage number, so adding a new stage message needs a new property with its own literal.
    /// </summary>
    public struct ShowTime
    {
        // 3:1使用骨头取出成绩 
        public static string CONFIRM_USE_BONE_SCORE
        {
            get { return LangMgr.GetMsgContent("CONFIRM_USE_BONE_SCORE"); }
        }
        // 3:2免费取出成绩 
        public static string THIS_SCORE_IS_FREE
        {
            get { return LangMgr.GetMsgContent("THIS_SCORE_IS_FREE"); }
        }
        // 3:3品质秀评论第一阶段提示1 
        public static string PINZHI_COMMENT_STAGE1_1
        {
            // PINZHI keys run stages 1 to 5 with two or three entries per stage: stage 1 has
            // three, stages 2 and 4 have two, and stages 3 and 5 have three.
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE1_1"); }
        }
        // 3:4品质秀评论第一阶段提示2 
        public static string PINZHI_COMMENT_STAGE1_2
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE1_2"); }
        }
        // 3:5品质秀评论第一阶段提示3 
        public static string PINZHI_COMMENT_STAGE1_3
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE1_3"); }
        }
        // 3:6品质秀评论第二阶段提示1 
        public static string PINZHI_COMMENT_STAGE2_1
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE2_1"); }
        }
        // 3:7品质秀评论第二阶段提示2 
        public static string PINZHI_COMMENT_STAGE2_2
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE2_2"); }
        }
        // 3:8品质秀评论第三阶段提示1 
        public static string PINZHI_COMMENT_STAGE3_1
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE3_1"); }
        }
        // 3:9品质秀评论第三阶段提示2 
        public static string PINZHI_COMMENT_STAGE3_2
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE3_2"); }
        }
        // 3:10品质秀评论第三阶段提示3 
        public static string PINZHI_COMMENT_STAGE3_3
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE3_3"); }
        }
        // 3:11受欢迎程度评论第四阶段提示1 
        public static string PINZHI_COMMENT_STAGE4_1
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE4_1"); }
        }
        // 3:12受欢迎程度评论第四阶段提示2 
        public static string PINZHI_COMMENT_STAGE4_2
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE4_2"); }
        }
        // 3:13受欢迎程度评论第五段提示1 
        public static string PINZHI_COMMENT_STAGE5_1
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE5_1"); }
        }
        // 3:14受欢迎程度评论第五段提示2 
        public static string PINZHI_COMMENT_STAGE5_2
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE5_2"); }
        }
        // 3:15受欢迎程度评论第五段提示3 
        public static string PINZHI_COMMENT_STAGE5_3
        {
            get { return LangMgr.GetMsgContent("PINZHI_COMMENT_STAGE5_3"); }
        }
        // 3:16西游评论第一阶段提示1 
        public static string XIYOU_COMMENT_STAGE1_1
        {
            // XIYOU keys also run stages 1 to 5, but stage 5 has four entries
            // (XIYOU_COMMENT_STAGE5_1 to _4), so a caller that indexes by count must allow for the
            // uneven sizes.
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE1_1"); }
        }
        // 3:17西游评论第一阶段提示2 
        public static string XIYOU_COMMENT_STAGE1_2
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE1_2"); }
        }
        // 3:18西游评论第一阶段提示3 
        public static string XIYOU_COMMENT_STAGE1_3
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE1_3"); }
        }
        // 3:19西游评论第二阶段提示1 
        public static string XIYOU_COMMENT_STAGE2_1
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE2_1"); }
        }
        // 3:20西游评论第二阶段提示2 
        public static string XIYOU_COMMENT_STAGE2_2
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE2_2"); }
        }
        // 3:21西游评论第二阶段提示3 
        public static string XIYOU_COMMENT_STAGE2_3
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE2_3"); }
        }
        // 3:22西游评论第三阶段提示1 
        public static string XIYOU_COMMENT_STAGE3_1
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE3_1"); }
        }
        // 3:23西游评论第三阶段提示2 
        public static string XIYOU_COMMENT_STAGE3_2
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE3_2"); }
        }
        // 3:24西游评论第三阶段提示3 
        public static string XIYOU_COMMENT_STAGE3_3
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE3_3"); }
        }
        // 3:25西游评论第四阶段提示1 
        public static string XIYOU_COMMENT_STAGE4_1
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE4_1"); }
        }
        // 3:26西游评论第四阶段提示2 
        public static string XIYOU_COMMENT_STAGE4_2
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE4_2"); }
        }
        // 3:27西游评论第五阶段提示1 
        public static string XIYOU_COMMENT_STAGE5_1
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE5_1"); }
        }
        // 3:28西游评论第五阶段提示2 
        public static string XIYOU_COMMENT_STAGE5_2
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE5_2"); }
        }
        // 3:29西游评论第五阶段提示3 
        public static string XIYOU_COMMENT_STAGE5_3
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE5_3"); }
        }
        // 3:30西游评论第五阶段提示4 
        public static string XIYOU_COMMENT_STAGE5_4
        {
            get { return LangMgr.GetMsgContent("XIYOU_COMMENT_STAGE5_4"); }
        }
        // 3:31打扮秀评论第一阶段提示1 
        public static string DAPEI_COMMENT_STAGE1_1
        {
            // DAPEI keys go up to stage 6: stage 1 has four entries, stages 2 to 4 have two each,
            // and stages 5 and 6 have three each, 16 in all.
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE1_1"); }
        }
        // 3:32打扮秀评论第一阶段提示2 
        public static string DAPEI_COMMENT_STAGE1_2
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE1_2"); }
        }
        // 3:33打扮秀评论第一阶段提示3 
        public static string DAPEI_COMMENT_STAGE1_3
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE1_3"); }
        }
        // 3:34打扮秀评论第一阶段提示4 
        public static string DAPEI_COMMENT_STAGE1_4
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE1_4"); }
        }
        // 3:35打扮秀评论第二阶段提示1 
        public static string DAPEI_COMMENT_STAGE2_1
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE2_1"); }
        }
        // 3:36打扮秀评论第二阶段提示2 
        public static string DAPEI_COMMENT_STAGE2_2
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE2_2"); }
        }
        // 3:37打扮秀评论第三阶段提示1 
        public static string DAPEI_COMMENT_STAGE3_1
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE3_1"); }
        }
        // 3:38打扮秀评论第三阶段提示2 
        public static string DAPEI_COMMENT_STAGE3_2
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE3_2"); }
        }
        // 3:39打扮秀评论第四阶段提示1 
        public static string DAPEI_COMMENT_STAGE4_1
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE4_1"); }
        }
        // 3:40打扮秀评论第四阶段提示2 
        public static string DAPEI_COMMENT_STAGE4_2
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE4_2"); }
        }
        // 3:41打扮秀评论第五阶段提示1 
        public static string DAPEI_COMMENT_STAGE5_1
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE5_1"); }
        }
        // 3:42打扮秀评论第五阶段提示2 
        public static string DAPEI_COMMENT_STAGE5_2
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE5_2"); }
        }
        // 3:43打扮秀评论第五阶段提示3 
        public static string DAPEI_COMMENT_STAGE5_3
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE5_3"); }
        }
        // 3:44打扮秀评论第六阶段提示1 
        public static string DAPEI_COMMENT_STAGE6_1
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE6_1"); }
        }
        // 3:45打扮秀评论第六阶段提示2 
        public static string DAPEI_COMMENT_STAGE6_2
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE6_2"); }
        }
        // 3:46打扮秀评论第六阶段提示3 
        public static string DAPEI_COMMENT_STAGE6_3
        {
            get { return LangMgr.GetMsgContent("DAPEI_COMMENT_STAGE6_3"); }
        }



        // 1:主题 
        public static string MLXC_THEME
        {
            // The MLXC_ getters share the ShowTime scope with the stage comments but use their own
            // MLXC_ prefixed keys, so they never collide with them.
            get { return LangMgr.GetMsgContent("MLXC_THEME"); }
        }
        // 1:排名 
        public static string MLXC_RANK
        {
            get { return LangMgr.GetMsgContent("MLXC_RANK"); }
        }
        // 1:区列 
        public static string MLXC_PLATE
        {
            get { return LangMgr.GetMsgContent("MLXC_PLATE"); }
        }
        // 1:用户名 
        public static string MLXC_USER_NAME
        {
            get { return LangMgr.GetMsgContent("MLXC_USER_NAME"); }
        }
        // 1:获得的点数 
        public static string MLXC_POINTS
        {
            get { return LangMgr.GetMsgContent("MLXC_POINTS"); }
        }
        // 1:我的名次 
        public static string MLXC_MY_RANK
        {
            get { return LangMgr.GetMsgContent("MLXC_MY_RANK"); }
        }
        // 1:跳转到 
        public static string MLXC_JUMP_TO
        {
            get { return LangMgr.GetMsgContent("MLXC_JUMP_TO"); }
        }
        // 1:我的获得点数 
        public static string MLXC_MY_POINTS
        {
            get { return LangMgr.GetMsgContent("MLXC_MY_POINTS"); }
        }
        // 1:继续收集 
        public static string MLXC_GET_MORE
        {
            get { return LangMgr.GetMsgContent("MLXC_GET_MORE"); }
        }
        // 1:收集结束 
        public static string MLXC_GET_SCORE
        {
            get { return LangMgr.GetMsgContent("MLXC_GET_SCORE"); }
        }
        // 1:前十的排名 
        public static string MLXC_TOP_TEN
        {
            get { return LangMgr.GetMsgContent("MLXC_TOP_TEN"); }
        }
        // 1:距离上一个人 
        public static string MLXC_FARAWAY
        {
            get { return LangMgr.GetMsgContent("MLXC_FARAWAY"); }
        }
        // 1:需要骨头tips 
        public static string MLXC_NEED_BONE
        {
            get { return LangMgr.GetMsgContent("MLXC_NEED_BONE"); }
        }
        // 1:需要衣服tips 
        public static string MLXC_NEED_DRESS
        {
            get { return LangMgr.GetMsgContent("MLXC_NEED_DRESS"); }
        }
        // 1:确认开始 
        public static string MLXC_BTN_OK
        {
            // MLXC_BTN_OK is a different key from MiniGames.BTN_OK, so the two buttons can show
            // different text.
            get { return LangMgr.GetMsgContent("MLXC_BTN_OK"); }
        }
        // 1:总获得点数 
        public static string MLXC_TOTAL_POINT
        {
            get { return LangMgr.GetMsgContent("MLXC_TOTAL_POINT"); }
        }
        // 2:排名奖励说明 
        public static string MLXC_RANK_INFO
        {
            // MLXC_RANK_INFO returns only the fetched text; any reward figures must come from that
            // text or from the caller.
            get { return LangMgr.GetMsgContent("MLXC_RANK_INFO"); }
        }
        // 2:等级不足tips 
        public static string MLXC_NO_ENOUGH_LEVEL
        {
            get { return LangMgr.GetMsgContent("MLXC_NO_ENOUGH_LEVEL"); }
        }
    }

    /// <summary>
    /// Six getters grouped under PetBirth; like the rest, they do no calculation, and any bonus
    /// rate is supplied elsewhere.
    /// </summary>
    public struct PetBirth
    {
        // 连击加成
        public static string BEAT_RATE
        {
            get { return LangMgr.GetMsgContent("BEAT_RATE"); }
        }
        // 药丸加成
        public static string PILL_BEAT_RATE
        {
            get { return LangMgr.GetMsgContent("PILL_BEAT_RATE"); }
        }
        // 药丸tips
        public static string PILL_TIPS
        {
            get { return LangMgr.GetMsgContent("PILL_TIPS"); }
        }
        // 连击，药丸tips
        public static string BEAT_TIPS
        {
            get { return LangMgr.GetMsgContent("BEAT_TIPS"); }
        }
        // 祈福tips
        public static string RUNE_TIPS
        {
            get { return LangMgr.GetMsgContent("RUNE_TIPS"); }
        }
        // 使用祈福tips
        public static string USE_BLESSING_TIPS
        {
            // USE_BLESSING_TIPS and RUNE_TIPS are separate keys even though both sit under
            // PetBirth.
            get { return LangMgr.GetMsgContent("USE_BLESSING_TIPS"); }
        }

    }

    public partial struct MiniGames
    {
        /// <summary>
        /// The single-line getter form behaves the same as the multi-line blocks above, making one
        /// GetMsgContent call per read.
        /// </summary>
        public static string START_MINIGAMES { get { return LangMgr.GetMsgContent("START_MINIGAMES"); } }
        public static string SPEND_BONE_START_MINIGAMES { get { return LangMgr.GetMsgContent("SPEND_BONE_START_MINIGAMES"); } }

        /// <summary>
        /// BTN_OK, BTN_CANCEL and TIPS are generic names, but their keys are plain strings, so they
        /// match any other property that uses the same literal.
        /// </summary>
        public static string BTN_OK { get { return LangMgr.GetMsgContent("BTN_OK"); } }
        public static string BTN_CANCEL { get { return LangMgr.GetMsgContent("BTN_CANCEL"); } }
        public static string TIPS { get { return LangMgr.GetMsgContent("TIPS"); } }

        /// <summary>
        /// SOME_GOLDS and SOME_BONES return text only; any amount is formatted in by the caller.
        /// </summary>
        public static string SOME_GOLDS { get { return LangMgr.GetMsgContent("SOME_GOLDS"); } }
        public static string SOME_BONES { get { return LangMgr.GetMsgContent("SOME_BONES"); } }

        public static string JINGXIFANPAI { get { return LangMgr.GetMsgContent("JINGXIFANPAI"); } }
        public static string ABANDON_CARD { get { return LangMgr.GetMsgContent("ABANDON_CARD"); } }
        public static string CANNOT_ABANDON_CARD { get { return LangMgr.GetMsgContent("CANNOT_ABANDON_CARD"); } }
        public static string RECOVER_CARD { get { return LangMgr.GetMsgContent("RECOVER_CARD"); } }

        /// <summary>
        /// COST_TIPS and HAVE_COST_TIPS are distinct keys; the choice between them depends on the
        /// caller's own state.
        /// </summary>
        public static string COST_TIPS { get { return LangMgr.GetMsgContent("COST_TIPS"); } }
        public static string HAVE_COST_TIPS { get { return LangMgr.GetMsgContent("HAVE_COST_TIPS"); } }
        public static string START_TURN_CARDS { get { return LangMgr.GetMsgContent("START_TURN_CARDS"); } }
        public static string SPEND_TO_START { get { return LangMgr.GetMsgContent("SPEND_TO_START"); } }
        /// <summary>
        /// NO_ENOUGH_BONE_TO_ABANDON and NO_ENOUGH_GOLD_TO_ABANDON pair with the two currencies
        /// above, one key each; no balance is checked here.
        /// </summary>
        public static string NO_ENOUGH_BONE_TO_ABANDON { get { return LangMgr.GetMsgContent("NO_ENOUGH_BONE_TO_ABANDON"); } }
        public static string NO_ENOUGH_GOLD_TO_ABANDON { get { return LangMgr.GetMsgContent("NO_ENOUGH_GOLD_TO_ABANDON"); } }

        // 翻翻乐
        public static string FANFANLE { get { return LangMgr.GetMsgContent("FANFANLE"); } }
        /// <summary>
        /// FANFANLE_TIPS_SUCC, FANFANLE_TIPS_FAIL and FANFANLE_TIPS_NOTHING are three outcome
        /// texts; the getters do not decide which outcome happened.
        /// </summary>
        public static string FANFANLE_TIPS { get { return LangMgr.GetMsgContent("FANFANLE_TIPS"); } }
        public static string FANFANLE_TIPS_SUCC { get { return LangMgr.GetMsgContent("FANFANLE_TIPS_SUCC"); } }
        public static string FANFANLE_TIPS_FAIL { get { return LangMgr.GetMsgContent("FANFANLE_TIPS_FAIL"); } }
        public static string FANFANLE_TIPS_NOTHING { get { return LangMgr.GetMsgContent("FANFANLE_TIPS_NOTHING"); } }


        // 许愿池
        public static string XUYUANCHI { get { return LangMgr.GetMsgContent("XUYUANCHI"); } }
        /// <summary>
        /// The last getter in MiniGames; adding another message here means adding a property whose
        /// literal matches the new key exactly.
        /// </summary>
        public static string XYC_TIPS_HAVE_WIN { get { return LangMgr.GetMsgContent("XYC_TIPS_HAVE_WIN"); } }
    }

}
