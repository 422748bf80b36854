/*
 * Exposes user-facing texts as read-only static string properties. Each property hands one fixed
 * key to LangMgr.GetMsgContent and returns whatever that call gives back. This part of the class
 * holds no state and caches nothing, so every read performs a fresh lookup, and the order in which
 * properties are read makes no difference. Each key literal matches its property name character
 * for character. The class is partial, so further members may sit beside these in other parts.
 */
using UnityEngine;
using Com.Zalsafen.Common.Manager;

public partial class LocalLang {

	/// <summary>
	/// Every property here has the same shape as this one: a get-only accessor with no backing
	/// field. Assigning to it will not compile, and what it returns depends solely on what
	/// LangMgr.GetMsgContent yields for the literal key.
	/// </summary>
	public static string TASK_TARGET{
		// The lookup uses the string literal, not the property name. The property can be renamed
		// as long as this literal stays the same, but editing the literal changes which entry is
		// requested.
		get{ return LangMgr.GetMsgContent("TASK_TARGET"); }
	}

	public static string REWARD_PRIZE{
		get{ return LangMgr.GetMsgContent("REWARD_PRIZE"); }
	}

	/// <summary>
	/// REWARD_PRIZE and REWARD_PRIZE_DONE pass different keys, so the two texts are fetched
	/// independently. Nothing here derives one from the other or falls back to the shorter key when
	/// the longer one has no text.
	/// </summary>
	public static string REWARD_PRIZE_DONE{
		get{ return LangMgr.GetMsgContent("REWARD_PRIZE_DONE"); }
	}


	/// <summary>
	/// Only the message is fetched here. No daily state is checked, so deciding when this text
	/// applies is left entirely to the caller.
	/// </summary>
	public static string NOT_DONE_ALL_DAILY{
		get{ return LangMgr.GetMsgContent("NOT_DONE_ALL_DAILY"); }
	}

	public static string LACK_SELECT_PET{
		get{ return LangMgr.GetMsgContent("LACK_SELECT_PET"); }
	}
		
	public static string PARK_USE_ITEM_HINT{
		get{ return LangMgr.GetMsgContent("PARK_USE_ITEM_HINT"); }
	}

	/// <summary>
	/// The literal keeps the spelling ENOUTH. Changing it in the string would pass a different key
	/// to LangMgr, while renaming only the property leaves the lookup unchanged.
	/// </summary>
	public static string YOUR_FRD_LV_NOT_ENOUTH{
		get{ return LangMgr.GetMsgContent("YOUR_FRD_LV_NOT_ENOUTH"); }
	}

	/// <summary>
	/// The number 25 appears only inside the key name. No comparison against 25 happens here, so
	/// whatever test selects this text over the previous one is made by the caller.
	/// </summary>
	public static string YOUR_FRD_LV_MORE_THAN_25_NOT_ENOUTH{
		get{ return LangMgr.GetMsgContent("YOUR_FRD_LV_MORE_THAN_25_NOT_ENOUTH"); }
	}


	public static string SHARE{
		get{ return LangMgr.GetMsgContent("SHARE"); }
	}



	public static string UPGRADE{
		get{ return LangMgr.GetMsgContent("UPGRADE"); }
	}

	/// <summary>
	/// The mail/SMS title and content come from two separate keys. A caller that needs both must
	/// read both properties, and each read is its own lookup.
	/// </summary>
	public static string MAIL_SMS_TITLE{
		get{ return LangMgr.GetMsgContent("MAIL_SMS_TITLE"); }
	}

	public static string MAIL_SMS_CONTENT{
		get{ return LangMgr.GetMsgContent("MAIL_SMS_CONTENT"); }
	}


	/// <summary>
	/// OPTIONS_ALBUM_CAMERA and OPTIONS_MAIL_SMS share a prefix but are unrelated lookups. No
	/// option list is built here, and each returns a single string.
	/// </summary>
	public static string OPTIONS_ALBUM_CAMERA{
		get{ return LangMgr.GetMsgContent("OPTIONS_ALBUM_CAMERA"); }
	}



	public static string OPTIONS_MAIL_SMS{
		get{ return LangMgr.GetMsgContent("OPTIONS_MAIL_SMS"); }
	}

	public static string CANCEL_CURRENT_USER{
		get{ return LangMgr.GetMsgContent("CANCEL_CURRENT_USER"); }
	}
		
	public static string MUSIC{
		get{ return LangMgr.GetMsgContent("MUSIC"); }
	}
		
	public static string SOUND_EFFECT{
		get{ return LangMgr.GetMsgContent("SOUND_EFFECT"); }
	}
		
	public static string SETTINGS{
		get{ return LangMgr.GetMsgContent("SETTINGS"); }
	}
		
	public static string SWITCH_ACCOUNT{
		get{ return LangMgr.GetMsgContent("SWITCH_ACCOUNT"); }
	}

	public static string PRIORITY{
		get{ return LangMgr.GetMsgContent("PRIORITY"); }
	}

	public static string OTHER{
		get{ return LangMgr.GetMsgContent("OTHER"); }
	}

	public static string SELF{
		get{ return LangMgr.GetMsgContent("SELF"); }
	}

	public static string ABOUT_US{
		get{ return LangMgr.GetMsgContent("ABOUT_US"); }
	}


	public static string WELCOME_GO_HOME{
		get{ return LangMgr.GetMsgContent("WELCOME_GO_HOME"); }
	}

	public static string UR_PET_LIVE_IN_UR_HOUSE{
		get{ return LangMgr.GetMsgContent("UR_PET_LIVE_IN_UR_HOUSE"); }
	}

	public static string CAPTURE_SUC{
		get{ return LangMgr.GetMsgContent("CAPTURE_SUC"); }
	}

	public static string SKIP_GUIDE{
		get{ return LangMgr.GetMsgContent("SKIP_GUIDE"); }
	}
		
	public static string BIND_HINT{
		get{ return LangMgr.GetMsgContent("BIND_HINT"); }
	}

	public static string ACCOUNT_EXITS{
		get{ return LangMgr.GetMsgContent("ACCOUNT_EXITS"); }
	}

	public static string TRAIN_HINT{
		get{ return LangMgr.GetMsgContent("TRAIN_HINT"); }
	}


	public static string NOT_VIP_HELP_NOTICE{
		get{ return LangMgr.GetMsgContent("NOT_VIP_HELP_NOTICE"); }
	}

	public static string UPD_VIP_HELP_NOTICE{
		get{ return LangMgr.GetMsgContent("UPD_VIP_HELP_NOTICE"); }
	}

	/// <summary>
	/// The key literal is spelled CONRATULATE_GOT and must stay that way for this property to keep
	/// fetching the same entry.
	/// </summary>
	public static string CONRATULATE_GOT{
		get{ return LangMgr.GetMsgContent("CONRATULATE_GOT"); }
	}

	public static string RE_NEW{
		get{ return LangMgr.GetMsgContent("RE_NEW"); }
	}

	public static string OPEN_CASE_NUM_HAVE_USE_UP{
		get{ return LangMgr.GetMsgContent("OPEN_CASE_NUM_HAVE_USE_UP"); }
	}

	public static string AUDIO_CLIP_TEXT{
		get{ return LangMgr.GetMsgContent("AUDIO_CLIP_TEXT"); }
	}
		
	public static string SEND_FRD_MSG_SUCCESS{
		get{ return LangMgr.GetMsgContent("SEND_FRD_MSG_SUCCESS"); }
	}

	public static string U_R_NOT_FRD_CANT_PICK_COIN{
		get{ return LangMgr.GetMsgContent("U_R_NOT_FRD_CANT_PICK_COIN"); }
	}
		
	public static string IF_DELETE_UR_FRD{
		get{ return LangMgr.GetMsgContent("IF_DELETE_UR_FRD"); }
	}

	public static string IF_BLACK_HIM{
		get{ return LangMgr.GetMsgContent("IF_BLACK_HIM"); }
	}

	public static string IF_DEL_FROM_BLACK{
		get{ return LangMgr.GetMsgContent("IF_DEL_FROM_BLACK"); }
	}

	public static string IF_ADD_FRD{
		get{ return LangMgr.GetMsgContent("IF_ADD_FRD"); }
	}
		

	/// <summary>
	/// The INTER_ properties below are independent reads with no common logic. The shared prefix
	/// groups the keys by name only, and no error code or state is mapped to a message here.
	/// </summary>
	public static string INTER_STATE_ERR{
		get{ return LangMgr.GetMsgContent("INTER_STATE_ERR"); }
	}

	public static string INTER_VAL_NO_ENOUGH{
		get{ return LangMgr.GetMsgContent("INTER_VAL_NO_ENOUGH"); }
	}
		
		
	/// <summary>
	/// The key contains a double underscore, which is part of the literal passed to the lookup and
	/// not a separator this code interprets.
	/// </summary>
	public static string INTER__NO_LOVE{
		get{ return LangMgr.GetMsgContent("INTER__NO_LOVE"); }
	}
		
	public static string INTER_BABY_ERR{
		get{ return LangMgr.GetMsgContent("INTER_BABY_ERR"); }
	}
		
	public static string INTER_NOT_HIT_RATE{
		get{ return LangMgr.GetMsgContent("INTER_NOT_HIT_RATE"); }
	}
		
	public static string INTER_NO_CNT{
		get{ return LangMgr.GetMsgContent("INTER_NO_CNT"); }
	}
		
	public static string INTER_NEED_REST{
		get{ return LangMgr.GetMsgContent("INTER_NEED_REST"); }
	}
		
	public static string INTER_BABY_TIME_NO_REACHED{
		get{ return LangMgr.GetMsgContent("INTER_BABY_TIME_NO_REACHED"); }
	}
		
	public static string INTER_HAVING_BABY{
		get{ return LangMgr.GetMsgContent("INTER_HAVING_BABY"); }
	}
		
	public static string INTER_SEX_SAME{
		get{ return LangMgr.GetMsgContent("INTER_SEX_SAME"); }
	}
		
	/// <summary>
	/// The text is returned exactly as GetMsgContent produces it. No formatting or placeholder
	/// substitution happens in this getter, so any filling in is the caller's job.
	/// </summary>
	public static string HINT_TEXT_TEMPLATE{
		get{ return LangMgr.GetMsgContent("HINT_TEXT_TEMPLATE"); }
	}
		
	public static string POWER_IS_FULL_CANT_USE{
		get{ return LangMgr.GetMsgContent("POWER_IS_FULL_CANT_USE"); }
	}
		
	public static string POOR_VIP_LEVEL_TO_USE{
		get{ return LangMgr.GetMsgContent("POOR_VIP_LEVEL_TO_USE"); }
	}
		
	/// <summary>
	/// FLOOR_ONE and FLOOR_TWO are separate keys rather than one indexed lookup. A further floor
	/// label would need its own property and key.
	/// </summary>
	public static string FLOOR_ONE{
		get{ return LangMgr.GetMsgContent("FLOOR_ONE"); }
	}
		
	public static string FLOOR_TWO{
		get{ return LangMgr.GetMsgContent("FLOOR_TWO"); }
	}
		
	public static string STORAGE{
		get{ return LangMgr.GetMsgContent("STORAGE"); }
	}
		
	public static string MODIFY_INFO{
		get{ return LangMgr.GetMsgContent("MODIFY_INFO"); }
	}
		
	public static string SAVE_INFO{
		get{ return LangMgr.GetMsgContent("SAVE_INFO"); }
	}
		
	public static string LENGTH{
		get{ return LangMgr.GetMsgContent("LENGTH"); }
	}
		
	public static string REMOVE_INTER_HINT{
		get{ return LangMgr.GetMsgContent("REMOVE_INTER_HINT"); }
	}
		
	/// <summary>
	/// REFUSE_LA and REFUSE_QH differ only in their suffix. Using one in place of the other still
	/// compiles and simply returns the other entry's text.
	/// </summary>
	public static string REFUSE_LA{
		get{ return LangMgr.GetMsgContent("REFUSE_LA"); }
	}
		
	public static string REFUSE_QH{
		get{ return LangMgr.GetMsgContent("REFUSE_QH"); }
	}
		

	public static string SEND_GIFT_CONFIRM{
		get{ return LangMgr.GetMsgContent("SEND_GIFT_CONFIRM"); }
	}
		
	public static string SAVE_INFO_CONFIRM{
		get{ return LangMgr.GetMsgContent("SAVE_INFO_CONFIRM"); }
	}
		
	public static string BUY_PET_SUCCESS{
		get{ return LangMgr.GetMsgContent("BUY_PET_SUCCESS"); }
	}
		
	/// <summary>
	/// The literal is spelled BUP_PET_NOT_SPACE. Callers reach it through this exact property name,
	/// so a rename must update every call site while the string keeps its spelling.
	/// </summary>
	public static string BUP_PET_NOT_SPACE{
		get{ return LangMgr.GetMsgContent("BUP_PET_NOT_SPACE"); }
	}
		
	public static string PETS_CNT_EXCEED{
		get{ return LangMgr.GetMsgContent("PETS_CNT_EXCEED"); }
	}
		
	public static string PET_CANNOT_DRESS{
		get{ return LangMgr.GetMsgContent("PET_CANNOT_DRESS"); }
	}
		
	/// <summary>
	/// The key literal keeps the spelling WASH_BOME_STATE_HINT as written.
	/// </summary>
	public static string WASH_BOME_STATE_HINT{
		get{ return LangMgr.GetMsgContent("WASH_BOME_STATE_HINT"); }
	}
		
	public static string SPEND_TO_BUY_FIREWORK{
		get{ return LangMgr.GetMsgContent("SPEND_TO_BUY_FIREWORK"); }
	}
		
	public static string IF_ENTER_BATH_MODE{
		get{ return LangMgr.GetMsgContent("IF_ENTER_BATH_MODE"); }
	}
		
	public static string CANNOT_ENTER_BATH_MODE{
		get{ return LangMgr.GetMsgContent("CANNOT_ENTER_BATH_MODE"); }
	}
		
	/// <summary>
	/// The getter takes no arguments, so no count can be passed in. Any amount shown with this text
	/// has to be inserted by the caller after reading it.
	/// </summary>
	public static string NEED_N_BONE_BE_VIP{
		get{ return LangMgr.GetMsgContent("NEED_N_BONE_BE_VIP"); }
	}
		
	public static string NEED_VIP_N_LV{
		get{ return LangMgr.GetMsgContent("NEED_VIP_N_LV"); }
	}
		
	public static string WANT_TO_USE_ITEM{
		get{ return LangMgr.GetMsgContent("WANT_TO_USE_ITEM"); }
	}
		
	public static string CANT_USE_ADOPT_CARD{
		get{ return LangMgr.GetMsgContent("CANT_USE_ADOPT_CARD"); }
	}
		
	public static string FREE{
		get{ return LangMgr.GetMsgContent("FREE"); }
	}
		
	/// <summary>
	/// As with the other N/NUM keys, no number is substituted here. Cost values are combined with
	/// the returned text elsewhere.
	/// </summary>
	public static string COST_NUM_BONE{
		get{ return LangMgr.GetMsgContent("COST_NUM_BONE"); }
	}
		
	public static string HAVE_SIGNED{
		get{ return LangMgr.GetMsgContent("HAVE_SIGNED"); }
	}
		
	/// <summary>
	/// The key literal is spelled SERVERAL_MINUTES_SECOND_AWARDS. Time values are not computed or
	/// inserted by this property.
	/// </summary>
	public static string SERVERAL_MINUTES_SECOND_AWARDS{
		get{ return LangMgr.GetMsgContent("SERVERAL_MINUTES_SECOND_AWARDS"); }
	}
		
	public static string SIGN_SUCCESS{
		get{ return LangMgr.GetMsgContent("SIGN_SUCCESS"); }
	}
		
	public static string RESIGN_SUCCESS{
		get{ return LangMgr.GetMsgContent("RESIGN_SUCCESS"); }
	}
		
	public static string NO_RESIGN_DATE{
		get{ return LangMgr.GetMsgContent("NO_RESIGN_DATE"); }
	}
		
	public static string ALREADY_IN_MY_HOME{
		get{ return LangMgr.GetMsgContent("ALREADY_IN_MY_HOME"); }
	}
		
	public static string ALREADY_IN_OTHER_HOME{
		get{ return LangMgr.GetMsgContent("ALREADY_IN_OTHER_HOME"); }
	}
		
	public static string CHANGE_CARE_STATE_HINT{
		get{ return LangMgr.GetMsgContent("CHANGE_CARE_STATE_HINT"); }
	}
		
	public static string SOUND_TRAIN_FAIL{
		get{ return LangMgr.GetMsgContent("SOUND_TRAIN_FAIL"); }
	}
		
	public static string ENTER_YARD_PLAY_FRISBEE{
		get{ return LangMgr.GetMsgContent("ENTER_YARD_PLAY_FRISBEE"); }
	}
		
	public static string ENTER_LOBBY_PLAY_BALL{
		get{ return LangMgr.GetMsgContent("ENTER_LOBBY_PLAY_BALL"); }
	}
		
	/// <summary>
	/// CREDIT and ANY_CREDIT are distinct keys. Neither is built from the other, so changing one
	/// entry's text does not affect the other.
	/// </summary>
	public static string CREDIT{
		get{ return LangMgr.GetMsgContent("CREDIT"); }
	}
		
	public static string ANY_CREDIT{
		get{ return LangMgr.GetMsgContent("ANY_CREDIT"); }
	}
		
	public static string PLAYER_IS_BUSY{
		get{ return LangMgr.GetMsgContent("PLAYER_IS_BUSY"); }
	}
		
	public static string FORBID_HINT{
		get{ return LangMgr.GetMsgContent("FORBID_HINT"); }
	}
		
	public static string CANCEL_FORBID{
		get{ return LangMgr.GetMsgContent("CANCEL_FORBID"); }
	}
		
	public static string TIP_POWER_NOT_ENOUGH{
		get{ return LangMgr.GetMsgContent("TIP_POWER_NOT_ENOUGH"); }
	}
		
	public static string FORBIDED_HINT{
		get{ return LangMgr.GetMsgContent("FORBIDED_HINT"); }
	}
		
	public static string PET_IN_FACILITY{
		get{ return LangMgr.GetMsgContent("PET_IN_FACILITY"); }
	}
		
	public static string PET_IN_INTER{
		get{ return LangMgr.GetMsgContent("PET_IN_INTER"); }
	}
		
	public static string INPUT_CANT_MORE_THAN{
		get{ return LangMgr.GetMsgContent("INPUT_CANT_MORE_THAN"); }
	}
		
	/// <summary>
	/// Short keys such as DOG, FORBID and FREE are passed exactly like the longer ones. Nothing
	/// here scopes a key to this file, so the same literal read from another part of LocalLang goes
	/// to the same lookup.
	/// </summary>
	public static string DOG{
		get{ return LangMgr.GetMsgContent("DOG"); }
	}
		
	public static string FORBID{
		get{ return LangMgr.GetMsgContent("FORBID"); }
	}
		
	public static string PLAYER_LEAVE_IN_INTER{
		get{ return LangMgr.GetMsgContent("PLAYER_LEAVE_IN_INTER"); }
	}
		
	public static string QH_LACK_LEVEL{
		get{ return LangMgr.GetMsgContent("QH_LACK_LEVEL"); }
	}
		
	public static string TIP_STATE_IS_FULL_CANT_USE_CHUNCHUN{
		get{ return LangMgr.GetMsgContent("TIP_STATE_IS_FULL_CANT_USE_CHUNCHUN"); }
	}
		
	public static string STATE_HAVE_BE_FULL{
		get{ return LangMgr.GetMsgContent("STATE_HAVE_BE_FULL"); }
	}
		
	public static string PARK_LEVEL_LIMIT_HINT{
		get{ return LangMgr.GetMsgContent("PARK_LEVEL_LIMIT_HINT"); }
	}
		
	/// <summary>
	/// LVL_OPEN and DONT_OPEN are opposite messages held under separate keys. Choosing between them
	/// based on level is done outside this class.
	/// </summary>
	public static string LVL_OPEN{
		get{ return LangMgr.GetMsgContent("LVL_OPEN"); }
	}
		
	public static string DONT_OPEN{
		get{ return LangMgr.GetMsgContent("DONT_OPEN"); }
	}
		
	public static string PUBLIC_NOTICE_FIND_FRD{
		get{ return LangMgr.GetMsgContent("PUBLIC_NOTICE_FIND_FRD"); }
	}
		
	public static string PUBLIC_NOTICE_PET_MARRY{
		get{ return LangMgr.GetMsgContent("PUBLIC_NOTICE_PET_MARRY"); }
	}
		
	public static string ONE_KEY_CLEAN_SUCCESS{
		get{ return LangMgr.GetMsgContent("ONE_KEY_CLEAN_SUCCESS"); }
	}
		
	public static string IF_USE_ONE_KEY_SUCCESS{
		get{ return LangMgr.GetMsgContent("IF_USE_ONE_KEY_SUCCESS"); }
	}
		
	public static string MY_SMALL_DOG{
		get{ return LangMgr.GetMsgContent("MY_SMALL_DOG"); }
	}
		
	public static string RECYCLE_PET{
		get{ return LangMgr.GetMsgContent("RECYCLE_PET"); }
	}
		
	public static string RECYCLE_PET_HINT{
		get{ return LangMgr.GetMsgContent("RECYCLE_PET_HINT"); }
	}
		
	public static string RECYCLE_PET_CONFIRM{
		get{ return LangMgr.GetMsgContent("RECYCLE_PET_CONFIRM"); }
	}
		
	public static string RECYCLE_MUST_HAS_A_PET{
		get{ return LangMgr.GetMsgContent("RECYCLE_MUST_HAS_A_PET"); }
	}
		
	public static string RECYCLE{
		get{ return LangMgr.GetMsgContent("RECYCLE"); }
	}
		
	public static string RESPITE{
		get{ return LangMgr.GetMsgContent("RESPITE"); }
	}
		
	public static string RESPITE_CONFIRM{
		get{ return LangMgr.GetMsgContent("RESPITE_CONFIRM"); }
	}
		
	public static string DRESS_IS_USING{
		get{ return LangMgr.GetMsgContent("DRESS_IS_USING"); }
	}
		
	public static string HARVEST_BY_OTHER_INTER{
		get{ return LangMgr.GetMsgContent("HARVEST_BY_OTHER_INTER"); }
	}
		
	public static string PUBLISH_NOTICE_CONFIRM{
		get{ return LangMgr.GetMsgContent("PUBLISH_NOTICE_CONFIRM"); }
	}
		
	public static string TOTAL_POINTS{
		get{ return LangMgr.GetMsgContent("TOTAL_POINTS"); }
	}
		
	public static string ENTER_MAGICAL_MIRROR{
		get{ return LangMgr.GetMsgContent("ENTER_MAGICAL_MIRROR"); }
	}
		
	public static string BUY_MONEY_CONFIRM{
		get{ return LangMgr.GetMsgContent("BUY_MONEY_CONFIRM"); }
	}
		
	public static string SUPPLY{
		get{ return LangMgr.GetMsgContent("SUPPLY"); }
	}
		
	public static string GIFT_PACKAGE{
		get{ return LangMgr.GetMsgContent("GIFT_PACKAGE"); }
	}
		
	public static string DAILY_ENERGY{
		get{ return LangMgr.GetMsgContent("DAILY_ENERGY"); }
	}
		
	public static string DAILY_PACKAGE{
		get{ return LangMgr.GetMsgContent("DAILY_PACKAGE"); }
	}
		
	/// <summary>
	/// Only the confirmation wording is returned. This property shows no dialog and records no
	/// answer.
	/// </summary>
	public static string CONFIRM_IF_GET_LOGIN_PACK{
		get{ return LangMgr.GetMsgContent("CONFIRM_IF_GET_LOGIN_PACK"); }
	}
		
	public static string CANT_GET_LOGIN_PACK{
		get{ return LangMgr.GetMsgContent("CANT_GET_LOGIN_PACK"); }
	}
		
	public static string SAVE_SUCC{
		get{ return LangMgr.GetMsgContent("SAVE_SUCC"); }
	}
		
	public static string PROGRESS{
		get{ return LangMgr.GetMsgContent("PROGRESS"); }
	}
		
	public static string DONE_DAILY_GET_PACKAGE{
		get{ return LangMgr.GetMsgContent("DONE_DAILY_GET_PACKAGE"); }
	}
		
	public static string NEED_N_LV{
		get{ return LangMgr.GetMsgContent("NEED_N_LV"); }
	}
		
	public static string NOTHING_IN_QUESTION{
		get{ return LangMgr.GetMsgContent("NOTHING_IN_QUESTION"); }
	}
		
	public static string GET_NEW_TASK{
		get{ return LangMgr.GetMsgContent("GET_NEW_TASK"); }
	}
		
	public static string NOTHING_HAPPENED{
		get{ return LangMgr.GetMsgContent("NOTHING_HAPPENED"); }
	}
		
	public static string INTER_LIMIT_HINT{
		get{ return LangMgr.GetMsgContent("INTER_LIMIT_HINT"); }
	}
		
	public static string MONTH_SIGN{
		get{ return LangMgr.GetMsgContent("MONTH_SIGN"); }
	}
		
	public static string CONCEIVE_PET_CANNOT_DO_SPORTS{
		get{ return LangMgr.GetMsgContent("CONCEIVE_PET_CANNOT_DO_SPORTS"); }
	}
		
	public static string ADOPT_CARD_GET_MAX{
		get{ return LangMgr.GetMsgContent("ADOPT_CARD_GET_MAX"); }
	}
		
	public static string DEL_MESSAGE_CONFIRM{
		get{ return LangMgr.GetMsgContent("DEL_MESSAGE_CONFIRM"); }
	}
		
	/// <summary>
	/// SWITCH_ACCOUNT_HINT_MINU and SWITCH_ACCOUNT_HINT_HUWEI are separate entries. No branching
	/// here picks one, so the caller decides which variant to read.
	/// </summary>
	public static string SWITCH_ACCOUNT_HINT_MINU{
		get{ return LangMgr.GetMsgContent("SWITCH_ACCOUNT_HINT_MINU"); }
	}
		
	public static string PARK_USE_FIREWORK_HINT{
		get{ return LangMgr.GetMsgContent("PARK_USE_FIREWORK_HINT"); }
	}
		
	public static string LACK_TO_BIRTH_POWER{
		get{ return LangMgr.GetMsgContent("LACK_TO_BIRTH_POWER"); }
	}
		
	/// <summary>
	/// The literal keeps three Ns in CANNNT_USE_BAG_IN_TRAIN. The property and key must keep
	/// matching spellings for the lookup to request the same entry.
	/// </summary>
	public static string CANNNT_USE_BAG_IN_TRAIN{
		get{ return LangMgr.GetMsgContent("CANNNT_USE_BAG_IN_TRAIN"); }
	}
		
	public static string SWITCH_ACCOUNT_HINT_HUWEI{
		get{ return LangMgr.GetMsgContent("SWITCH_ACCOUNT_HINT_HUWEI"); }
	}
		
	public static string PAY_SUCCESS_DELAY_NOTICE{
		get{ return LangMgr.GetMsgContent("PAY_SUCCESS_DELAY_NOTICE"); }
	}
		
	public static string JUST_CAN_USE_IN_ROBOT_UI{
		get{ return LangMgr.GetMsgContent("JUST_CAN_USE_IN_ROBOT_UI"); }
	}
		
	public static string HAS_PARTNER_HINT{
		get{ return LangMgr.GetMsgContent("HAS_PARTNER_HINT"); }
	}
		
	/// <summary>
	/// Only message text is fetched. No input is inspected or filtered by this property.
	/// </summary>
	public static string DIRTY_WORD{
		get{ return LangMgr.GetMsgContent("DIRTY_WORD"); }
	}
		
	public static string INPUT_FAMILY_NAME_HINT{
		get{ return LangMgr.GetMsgContent("INPUT_FAMILY_NAME_HINT"); }
	}
		
	public static string INPUT_FAMILY_NOTICE_HINT{
		get{ return LangMgr.GetMsgContent("INPUT_FAMILY_NOTICE_HINT"); }
	}
		
	public static string CREATE_FAMILY_LIMIT_HINT{
		get{ return LangMgr.GetMsgContent("CREATE_FAMILY_LIMIT_HINT"); }
	}
		
	public static string CREATE_FAMILY_CONFIRM{
		get{ return LangMgr.GetMsgContent("CREATE_FAMILY_CONFIRM"); }
	}
		
	public static string BUY_USE_BONE_NOBIND_LACK{
		get{ return LangMgr.GetMsgContent("BUY_USE_BONE_NOBIND_LACK"); }
	}
		
	public static string CREATE_FAMILY_TIP{
		get{ return LangMgr.GetMsgContent("CREATE_FAMILY_TIP"); }
	}
		
	public static string FAMILY_CLUB{
		get{ return LangMgr.GetMsgContent("FAMILY_CLUB"); }
	}
		
	public static string FAMILY_DECLARATION{
		get{ return LangMgr.GetMsgContent("FAMILY_DECLARATION"); }
	}
		
	public static string CREATE_FAMILY{
		get{ return LangMgr.GetMsgContent("CREATE_FAMILY"); }
	}
		
	public static string REQUEST_JOIN{
		get{ return LangMgr.GetMsgContent("REQUEST_JOIN"); }
	}
		
	/// <summary>
	/// No timing or rate limit is enforced here. The property only returns the text shown when some
	/// other code decides a refresh came too soon.
	/// </summary>
	public static string FRESH_TOO_FREQUENTLY_IN_SECOND{
		get{ return LangMgr.GetMsgContent("FRESH_TOO_FREQUENTLY_IN_SECOND"); }
	}
		
	public static string REPEAT_JOIN_FAMILY{
		get{ return LangMgr.GetMsgContent("REPEAT_JOIN_FAMILY"); }
	}
		
	public static string NOT_SEL_JOIN_FAMILY_HINT{
		get{ return LangMgr.GetMsgContent("NOT_SEL_JOIN_FAMILY_HINT"); }
	}
		
	/// <summary>
	/// NULLL_FAMILY has three Ls in both the name and the key, and the literal must keep them.
	/// </summary>
	public static string NULLL_FAMILY{
		get{ return LangMgr.GetMsgContent("NULLL_FAMILY"); }
	}
		
	public static string REPEAT_REQUEST_JOIN_FAMILY{
		get{ return LangMgr.GetMsgContent("REPEAT_REQUEST_JOIN_FAMILY"); }
	}
		
	public static string SEND_REQUEST_SUCC{
		get{ return LangMgr.GetMsgContent("SEND_REQUEST_SUCC"); }
	}
		
	public static string DECLARATION{
		get{ return LangMgr.GetMsgContent("DECLARATION"); }
	}
		
	public static string GROUP_MEM{
		get{ return LangMgr.GetMsgContent("GROUP_MEM"); }
	}
		
	public static string ACTIVITY{
		get{ return LangMgr.GetMsgContent("ACTIVITY"); }
	}
		
	/// <summary>
	/// New texts are added by repeating this shape with a new literal. The compiler accepts any
	/// string, so it cannot catch a key that has no text behind it, and such a key shows up only
	/// when the property is read at run time.
	/// </summary>
	public static string SHOP{
		get{ return LangMgr.GetMsgContent("SHOP"); }
	}
}
