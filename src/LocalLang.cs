/*
 * Exposes a fixed set of UI text entries as static read-only properties, each of which passes one
 * string key to LangMgr.GetMsgContent and returns what that call produces. No property stores its
 * result, so every read does a fresh lookup and reflects whatever LangMgr returns at that moment.
 * The key literal in each getter is spelled exactly like its property name, and it is the literal,
 * not the property name, that decides which entry is fetched. The members in this part need no
 * instance and no call order among themselves.
 */
using Com.Zalsafen.Common.Manager;

public partial class LocalLang
{
	/// <summary>
	/// Public parameterless constructor with an empty body; every member in this part is static, so
	/// no instance is needed to read any of the text below.
	/// </summary>
	public LocalLang()
	{
	}

	/// <summary>
	/// Each property below has this same shape: one getter, one call, one literal key, and the
	/// result passed back untouched. A new entry should follow it with a key LangMgr can resolve.
	/// Renaming a property leaves its lookup unchanged, while editing the literal changes which
	/// text comes back.
	/// </summary>
	public static string ACCOUNT_ANOMALY
	{
		get
		{
			// Runs on every read with no caching in this class. A caller that keeps the returned
			// string keeps that value, even if a later read would return different text.
			return LangMgr.GetMsgContent("ACCOUNT_ANOMALY");
		}
	}

	public static string TIME_WRONG
	{
		get
		{
			return LangMgr.GetMsgContent("TIME_WRONG");
		}
	}

	public static string LOGIN_ANOTHER
	{
		get
		{
			return LangMgr.GetMsgContent("LOGIN_ANOTHER");
		}
	}

	public static string CANT_ENTER_PARK
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_ENTER_PARK");
		}
	}

	public static string NET_UNABLE
	{
		get
		{
			return LangMgr.GetMsgContent("NET_UNABLE");
		}
	}

	public static string CANT_FIND_ACCOUNT
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_FIND_ACCOUNT");
		}
	}

	/// <summary>
	/// EXIT_GAME and EXIT_GAME_TITLE are two separate keys looked up independently. A caller that
	/// needs both must read both properties; neither one derives from the other.
	/// </summary>
	public static string EXIT_GAME
	{
		get
		{
			return LangMgr.GetMsgContent("EXIT_GAME");
		}
	}

	public static string LOST_CONNECT
	{
		get
		{
			return LangMgr.GetMsgContent("LOST_CONNECT");
		}
	}

	public static string EXIT_GAME_TITLE
	{
		get
		{
			return LangMgr.GetMsgContent("EXIT_GAME_TITLE");
		}
	}

	public static string EXIST_ACCOUNT
	{
		get
		{
			return LangMgr.GetMsgContent("EXIST_ACCOUNT");
		}
	}

	public static string NEW_ACCOUNT
	{
		get
		{
			return LangMgr.GetMsgContent("NEW_ACCOUNT");
		}
	}

	/// <summary>
	/// ENTER_GAME and QUIT_GAME are separate lookups, not one entry with two states. Nothing here
	/// picks between them, so the calling code chooses the property.
	/// </summary>
	public static string ENTER_GAME
	{
		get
		{
			return LangMgr.GetMsgContent("ENTER_GAME");
		}
	}

	public static string QUIT_GAME
	{
		get
		{
			return LangMgr.GetMsgContent("QUIT_GAME");
		}
	}

	public static string BIND_EMAIL
	{
		get
		{
			return LangMgr.GetMsgContent("BIND_EMAIL");
		}
	}

	public static string EMAIL
	{
		get
		{
			return LangMgr.GetMsgContent("EMAIL");
		}
	}

	public static string FIND_PWD
	{
		get
		{
			return LangMgr.GetMsgContent("FIND_PWD");
		}
	}

	public static string ADOPT
	{
		get
		{
			return LangMgr.GetMsgContent("ADOPT");
		}
	}

	public static string INPUT_NAME
	{
		get
		{
			return LangMgr.GetMsgContent("INPUT_NAME");
		}
	}

	public static string SEL_GENDER
	{
		get
		{
			return LangMgr.GetMsgContent("SEL_GENDER");
		}
	}

	public static string REGISTER_SUCC
	{
		get
		{
			return LangMgr.GetMsgContent("REGISTER_SUCC");
		}
	}

	public static string REGISTER_TOO_MORE
	{
		get
		{
			return LangMgr.GetMsgContent("REGISTER_TOO_MORE");
		}
	}

	public static string PLATE
	{
		get
		{
			return LangMgr.GetMsgContent("PLATE");
		}
	}

	public static string PRICE_ITEM
	{
		get
		{
			return LangMgr.GetMsgContent("PRICE_ITEM");
		}
	}

	public static string GENDER
	{
		get
		{
			return LangMgr.GetMsgContent("GENDER");
		}
	}

	public static string INPUT_HERE
	{
		get
		{
			return LangMgr.GetMsgContent("INPUT_HERE");
		}
	}

	/// <summary>
	/// The numbers in this name are only part of the key text. This getter checks no password
	/// length; it only fetches text, so changing any length rule never requires touching this
	/// property.
	/// </summary>
	public static string PWD_MUST_BETWEEN_SIX_FOURTEEN
	{
		get
		{
			return LangMgr.GetMsgContent("PWD_MUST_BETWEEN_SIX_FOURTEEN");
		}
	}

	/// <summary>
	/// Like the one above, this name holds a number, but no account length is checked here. The
	/// literal matches the property name letter for letter, and a change to either spelling should
	/// be made in both places so they keep matching.
	/// </summary>
	public static string ACCOUT_LENGTH_CANT_LESS_THAN_SIX
	{
		get
		{
			return LangMgr.GetMsgContent("ACCOUT_LENGTH_CANT_LESS_THAN_SIX");
		}
	}

	public static string INPUT_PLATE
	{
		get
		{
			return LangMgr.GetMsgContent("INPUT_PLATE");
		}
	}

	public static string INPUT_ACCOUNT
	{
		get
		{
			return LangMgr.GetMsgContent("INPUT_ACCOUNT");
		}
	}

	/// <summary>
	/// No nickname length is checked here either. The property only returns text for this exact
	/// key.
	/// </summary>
	public static string NICK_NAME_CANT_LESS_SIX
	{
		get
		{
			return LangMgr.GetMsgContent("NICK_NAME_CANT_LESS_SIX");
		}
	}

	public static string ACCOUNT_MUST_BE_EMAIL
	{
		get
		{
			return LangMgr.GetMsgContent("ACCOUNT_MUST_BE_EMAIL");
		}
	}

	public static string PAY_SUCCESS
	{
		get
		{
			return LangMgr.GetMsgContent("PAY_SUCCESS");
		}
	}

	public static string TIP_OFFLINE
	{
		get
		{
			return LangMgr.GetMsgContent("TIP_OFFLINE");
		}
	}

	/// <summary>
	/// OKBTN and CONFIRM are distinct keys with separate lookups. Swapping one for the other at a
	/// call site changes which entry is shown.
	/// </summary>
	public static string OKBTN
	{
		get
		{
			return LangMgr.GetMsgContent("OKBTN");
		}
	}

	public static string RESET
	{
		get
		{
			return LangMgr.GetMsgContent("RESET");
		}
	}

	public static string FRD_CNT_MAX
	{
		get
		{
			return LangMgr.GetMsgContent("FRD_CNT_MAX");
		}
	}

	public static string CURR_PRACTICE_MOTION
	{
		get
		{
			return LangMgr.GetMsgContent("CURR_PRACTICE_MOTION");
		}
	}

	public static string SWITCH
	{
		get
		{
			return LangMgr.GetMsgContent("SWITCH");
		}
	}

	public static string BACK
	{
		get
		{
			return LangMgr.GetMsgContent("BACK");
		}
	}

	public static string GESTURE
	{
		get
		{
			return LangMgr.GetMsgContent("GESTURE");
		}
	}

	public static string SOUND
	{
		get
		{
			return LangMgr.GetMsgContent("SOUND");
		}
	}

	public static string ENERGY
	{
		get
		{
			return LangMgr.GetMsgContent("ENERGY");
		}
	}

	public static string COOKY_NORMAL
	{
		get
		{
			return LangMgr.GetMsgContent("COOKY_NORMAL");
		}
	}

	public static string COOKY_SPECIAL
	{
		get
		{
			return LangMgr.GetMsgContent("COOKY_SPECIAL");
		}
	}

	/// <summary>
	/// EASY, ADVANCE and HARD are three independent properties. Nothing here maps a difficulty
	/// value to a key, so code that has such a value must choose the matching property itself.
	/// </summary>
	public static string EASY
	{
		get
		{
			return LangMgr.GetMsgContent("EASY");
		}
	}

	public static string ADVANCE
	{
		get
		{
			return LangMgr.GetMsgContent("ADVANCE");
		}
	}

	public static string HARD
	{
		get
		{
			return LangMgr.GetMsgContent("HARD");
		}
	}

	public static string HINT
	{
		get
		{
			return LangMgr.GetMsgContent("HINT");
		}
	}

	public static string CONFIRM
	{
		get
		{
			return LangMgr.GetMsgContent("CONFIRM");
		}
	}

	public static string CANCEL
	{
		get
		{
			return LangMgr.GetMsgContent("CANCEL");
		}
	}

	public static string SAME_SOUND_KEY
	{
		get
		{
			return LangMgr.GetMsgContent("SAME_SOUND_KEY");
		}
	}

	public static string CONFLICT_SOUND_KEY
	{
		get
		{
			return LangMgr.GetMsgContent("CONFLICT_SOUND_KEY");
		}
	}

	public static string FINISH_SOUND_RECORD
	{
		get
		{
			return LangMgr.GetMsgContent("FINISH_SOUND_RECORD");
		}
	}

	public static string FIRST_RECORD_SOUND
	{
		get
		{
			return LangMgr.GetMsgContent("FIRST_RECORD_SOUND");
		}
	}

	public static string RECORD_SOUND_SUCC
	{
		get
		{
			return LangMgr.GetMsgContent("RECORD_SOUND_SUCC");
		}
	}

	public static string RECORD_SOUND_FAIL
	{
		get
		{
			return LangMgr.GetMsgContent("RECORD_SOUND_FAIL");
		}
	}

	public static string ENERGY_SHORTAGE
	{
		get
		{
			return LangMgr.GetMsgContent("ENERGY_SHORTAGE");
		}
	}

	public static string RECORD
	{
		get
		{
			return LangMgr.GetMsgContent("RECORD");
		}
	}

	public static string HINT_RECORD
	{
		get
		{
			return LangMgr.GetMsgContent("HINT_RECORD");
		}
	}

	public static string RECORD_FAIL
	{
		get
		{
			return LangMgr.GetMsgContent("RECORD_FAIL");
		}
	}

	public static string FINISHING_TRAIN
	{
		get
		{
			return LangMgr.GetMsgContent("FINISHING_TRAIN");
		}
	}

	public static string FINISHED_TRAIN
	{
		get
		{
			return LangMgr.GetMsgContent("FINISHED_TRAIN");
		}
	}

	public static string FREQUENT_TRAIN
	{
		get
		{
			return LangMgr.GetMsgContent("FREQUENT_TRAIN");
		}
	}

	public static string ERASER_CONFIRM
	{
		get
		{
			return LangMgr.GetMsgContent("ERASER_CONFIRM");
		}
	}

	/// <summary>
	/// The POOR_* entries starting here each use their own key. None is built from another, for
	/// example by joining POOR_GOLD with a suffix, so each one resolves on its own.
	/// </summary>
	public static string POOR_GOLD
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_GOLD");
		}
	}

	public static string POOR_BONE
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_BONE");
		}
	}

	public static string POOR_BONE_TO_BUY
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_BONE_TO_BUY");
		}
	}

	public static string POOR_GOLD_TO_BUY_TO_EXCHANGE
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_GOLD_TO_BUY_TO_EXCHANGE");
		}
	}

	public static string POOR_BUY_COUNT_TO_UPD
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_BUY_COUNT_TO_UPD");
		}
	}

	/// <summary>
	/// POOR_VIP_LV_TO_UPD and POOR_VIR_LEVEL are different literals and so different lookups.
	/// Editing the text behind one leaves the other as it is.
	/// </summary>
	public static string POOR_VIP_LV_TO_UPD
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_VIP_LV_TO_UPD");
		}
	}

	public static string ITEM_NOT_FOUND
	{
		get
		{
			return LangMgr.GetMsgContent("ITEM_NOT_FOUND");
		}
	}

	/// <summary>
	/// BAG_NO_MORE_SPACE and BAG_IS_FULL are separate keys. This class ties them together in no
	/// way, and a caller gets whichever one it reads.
	/// </summary>
	public static string BAG_NO_MORE_SPACE
	{
		get
		{
			return LangMgr.GetMsgContent("BAG_NO_MORE_SPACE");
		}
	}

	public static string CANT_PLACE_HERE
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_PLACE_HERE");
		}
	}

	public static string CANT_OPT
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_OPT");
		}
	}

	public static string SALE_ITEM
	{
		get
		{
			return LangMgr.GetMsgContent("SALE_ITEM");
		}
	}

	public static string CONFIRM_TO_SALE
	{
		get
		{
			return LangMgr.GetMsgContent("CONFIRM_TO_SALE");
		}
	}

	public static string HINT_MIN_LEVEL
	{
		get
		{
			return LangMgr.GetMsgContent("HINT_MIN_LEVEL");
		}
	}

	public static string HINT_PRE_ACTION
	{
		get
		{
			return LangMgr.GetMsgContent("HINT_PRE_ACTION");
		}
	}

	public static string BUY_NUM_ZERO
	{
		get
		{
			return LangMgr.GetMsgContent("BUY_NUM_ZERO");
		}
	}

	public static string BUY_USE_BONE_LACK
	{
		get
		{
			return LangMgr.GetMsgContent("BUY_USE_BONE_LACK");
		}
	}

	/// <summary>
	/// BUY_SUCC here and BUY_SUCESS further down are distinct literals, so they are fetched
	/// independently and may return different text.
	/// </summary>
	public static string BUY_SUCC
	{
		get
		{
			return LangMgr.GetMsgContent("BUY_SUCC");
		}
	}

	public static string BUY
	{
		get
		{
			return LangMgr.GetMsgContent("BUY");
		}
	}

	public static string CANT_SWITCH_PAINT
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_SWITCH_PAINT");
		}
	}

	/// <summary>
	/// GOODS_TIMES_LEFT and GOODS_COUNT_LEFT are returned exactly as fetched. This getter inserts
	/// no numbers into them, so any count shown with them is added by the caller.
	/// </summary>
	public static string GOODS_TIMES_LEFT
	{
		get
		{
			return LangMgr.GetMsgContent("GOODS_TIMES_LEFT");
		}
	}

	public static string GOODS_COUNT_LEFT
	{
		get
		{
			return LangMgr.GetMsgContent("GOODS_COUNT_LEFT");
		}
	}

	public static string GAME_TIPS
	{
		get
		{
			return LangMgr.GetMsgContent("GAME_TIPS");
		}
	}

	public static string CANT_CLEAN_HERE
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_CLEAN_HERE");
		}
	}

	public static string CANT_CLEAN_OUT_ROOM
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_CLEAN_OUT_ROOM");
		}
	}

	public static string CANT_USE_TRAIN_COOKIES_OUT_TRAIN
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_USE_TRAIN_COOKIES_OUT_TRAIN");
		}
	}

	public static string NICK_NAME
	{
		get
		{
			return LangMgr.GetMsgContent("NICK_NAME");
		}
	}

	public static string AGE
	{
		get
		{
			return LangMgr.GetMsgContent("AGE");
		}
	}

	public static string BIRTHDAY
	{
		get
		{
			return LangMgr.GetMsgContent("BIRTHDAY");
		}
	}

	public static string GENERATION
	{
		get
		{
			return LangMgr.GetMsgContent("GENERATION");
		}
	}

	public static string BLOOD_LINE
	{
		get
		{
			return LangMgr.GetMsgContent("BLOOD_LINE");
		}
	}

	public static string PARTNER
	{
		get
		{
			return LangMgr.GetMsgContent("PARTNER");
		}
	}

	public static string PARENTS
	{
		get
		{
			return LangMgr.GetMsgContent("PARENTS");
		}
	}

	public static string BLOOD_LINE_DESC
	{
		get
		{
			return LangMgr.GetMsgContent("BLOOD_LINE_DESC");
		}
	}

	public static string UNBLOODED
	{
		get
		{
			return LangMgr.GetMsgContent("UNBLOODED");
		}
	}

	public static string SURE_TO_BUY_ITEM
	{
		get
		{
			return LangMgr.GetMsgContent("SURE_TO_BUY_ITEM");
		}
	}

	public static string SURE_TO_USE_ITEM_NO_TARGET
	{
		get
		{
			return LangMgr.GetMsgContent("SURE_TO_USE_ITEM_NO_TARGET");
		}
	}

	public static string SURE_TO_USE_ITEM
	{
		get
		{
			return LangMgr.GetMsgContent("SURE_TO_USE_ITEM");
		}
	}

	public static string MODIFY_PET_NICK_NAME_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("MODIFY_PET_NICK_NAME_HINT");
		}
	}

	public static string MODIFY_PET_SEX_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("MODIFY_PET_SEX_HINT");
		}
	}

	public static string INTER_DESC
	{
		get
		{
			return LangMgr.GetMsgContent("INTER_DESC");
		}
	}

	/// <summary>
	/// The relationship entries from ENEMY through LOVER have no order, ranking or numeric mapping
	/// in this class. Their order in the file means nothing to the code, and a caller that turns a
	/// relationship value into text must pick the property.
	/// </summary>
	public static string ENEMY
	{
		get
		{
			return LangMgr.GetMsgContent("ENEMY");
		}
	}

	public static string INDIFFERENCE
	{
		get
		{
			return LangMgr.GetMsgContent("INDIFFERENCE");
		}
	}

	public static string NORMAL
	{
		get
		{
			return LangMgr.GetMsgContent("NORMAL");
		}
	}

	public static string FRIEND
	{
		get
		{
			return LangMgr.GetMsgContent("FRIEND");
		}
	}

	public static string GOOD_FRIEND
	{
		get
		{
			return LangMgr.GetMsgContent("GOOD_FRIEND");
		}
	}

	public static string INTIMAC
	{
		get
		{
			return LangMgr.GetMsgContent("INTIMAC");
		}
	}

	public static string FOLLOWER
	{
		get
		{
			return LangMgr.GetMsgContent("FOLLOWER");
		}
	}

	public static string IN_LOVING
	{
		get
		{
			return LangMgr.GetMsgContent("IN_LOVING");
		}
	}

	public static string FOUNDATION_FRIEND
	{
		get
		{
			return LangMgr.GetMsgContent("FOUNDATION_FRIEND");
		}
	}

	public static string LOVER
	{
		get
		{
			return LangMgr.GetMsgContent("LOVER");
		}
	}

	public static string FRESH_TOO_FREQUENTLY
	{
		get
		{
			return LangMgr.GetMsgContent("FRESH_TOO_FREQUENTLY");
		}
	}

	public static string REQUESTING_PARK_HOUSE_DATA
	{
		get
		{
			return LangMgr.GetMsgContent("REQUESTING_PARK_HOUSE_DATA");
		}
	}

	public static string ALL_PARK_IS_FULL
	{
		get
		{
			return LangMgr.GetMsgContent("ALL_PARK_IS_FULL");
		}
	}

	public static string NONE_HOUSE_DATA_EXIST
	{
		get
		{
			return LangMgr.GetMsgContent("NONE_HOUSE_DATA_EXIST");
		}
	}

	public static string THE_HOUSE_IS_FULL
	{
		get
		{
			return LangMgr.GetMsgContent("THE_HOUSE_IS_FULL");
		}
	}

	public static string HOUSE_NOT_FOUND
	{
		get
		{
			return LangMgr.GetMsgContent("HOUSE_NOT_FOUND");
		}
	}

	/// <summary>
	/// QUICK_ENTER_FAILED and ENTER_FAILED are separate lookups. Callers decide which failure text
	/// applies; this getter only returns its own key's entry.
	/// </summary>
	public static string QUICK_ENTER_FAILED
	{
		get
		{
			return LangMgr.GetMsgContent("QUICK_ENTER_FAILED");
		}
	}

	public static string ENTER_FAILED
	{
		get
		{
			return LangMgr.GetMsgContent("ENTER_FAILED");
		}
	}

	public static string HINT_POWER_LACK
	{
		get
		{
			return LangMgr.GetMsgContent("HINT_POWER_LACK");
		}
	}

	public static string SAME_SEX_CANNOT_CONCEIVE
	{
		get
		{
			return LangMgr.GetMsgContent("SAME_SEX_CANNOT_CONCEIVE");
		}
	}

	public static string INTER_NEED_LOVER
	{
		get
		{
			return LangMgr.GetMsgContent("INTER_NEED_LOVER");
		}
	}

	public static string OVER_MAKE_LOVE_LIMIT
	{
		get
		{
			return LangMgr.GetMsgContent("OVER_MAKE_LOVE_LIMIT");
		}
	}

	public static string MAKE_LOVE_INTERVAL_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("MAKE_LOVE_INTERVAL_HINT");
		}
	}

	/// <summary>
	/// REQUEST_SEND_SUCC and SEND_SUCCESS further down use different literals. Each read resolves
	/// only its own key.
	/// </summary>
	public static string REQUEST_SEND_SUCC
	{
		get
		{
			return LangMgr.GetMsgContent("REQUEST_SEND_SUCC");
		}
	}

	public static string CANNOT_INTER_WHEN_PREGNANCY
	{
		get
		{
			return LangMgr.GetMsgContent("CANNOT_INTER_WHEN_PREGNANCY");
		}
	}

	public static string ITEM_HAS_USED_UP
	{
		get
		{
			return LangMgr.GetMsgContent("ITEM_HAS_USED_UP");
		}
	}

	/// <summary>
	/// The *_SUCESS entries from here on carry the spelling of their names into the key literals.
	/// Changing the spelling in only the property or only the literal would make the two differ,
	/// but the lookup would still use the literal.
	/// </summary>
	public static string ADOPT_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("ADOPT_SUCESS");
		}
	}

	public static string ADOPT_BACK_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("ADOPT_BACK_SUCESS");
		}
	}

	public static string PET_IS_ADOPTED
	{
		get
		{
			return LangMgr.GetMsgContent("PET_IS_ADOPTED");
		}
	}

	public static string CANT_ADOPT_HOME
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_ADOPT_HOME");
		}
	}

	public static string ADOPT_YOUR_PET
	{
		get
		{
			return LangMgr.GetMsgContent("ADOPT_YOUR_PET");
		}
	}

	public static string SEND_GIFT
	{
		get
		{
			return LangMgr.GetMsgContent("SEND_GIFT");
		}
	}

	public static string NOT_SELECT_GIFT
	{
		get
		{
			return LangMgr.GetMsgContent("NOT_SELECT_GIFT");
		}
	}

	public static string IS_SENDING
	{
		get
		{
			return LangMgr.GetMsgContent("IS_SENDING");
		}
	}

	/// <summary>
	/// BUY_USE_GLOD_LACK is looked up separately from POOR_GOLD and BUY_USE_BONE_LACK. Each
	/// currency message resolves from its own key.
	/// </summary>
	public static string BUY_USE_GLOD_LACK
	{
		get
		{
			return LangMgr.GetMsgContent("BUY_USE_GLOD_LACK");
		}
	}

	/// <summary>
	/// The card-use success entries starting here each have their own key. No shared template is
	/// filled in here with a card type.
	/// </summary>
	public static string ADOPT_CARD_USE_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("ADOPT_CARD_USE_SUCESS");
		}
	}

	public static string SUPER_VIP_USE_SUCCESS
	{
		get
		{
			return LangMgr.GetMsgContent("SUPER_VIP_USE_SUCCESS");
		}
	}

	public static string POST_CARD_USE_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("POST_CARD_USE_SUCESS");
		}
	}

	public static string BAG_EXT_CARD_USE_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("BAG_EXT_CARD_USE_SUCESS");
		}
	}

	public static string DEPOT_CARD_USE_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("DEPOT_CARD_USE_SUCESS");
		}
	}

	public static string CANT_PLACE_IN_OTHER_HOUSE
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_PLACE_IN_OTHER_HOUSE");
		}
	}

	public static string CANT_PLACE_IN_THIS_SCENE
	{
		get
		{
			return LangMgr.GetMsgContent("CANT_PLACE_IN_THIS_SCENE");
		}
	}

	public static string THE_MOVE_ITEM_IS_NOT_PAINT
	{
		get
		{
			return LangMgr.GetMsgContent("THE_MOVE_ITEM_IS_NOT_PAINT");
		}
	}

	public static string BAG_IS_FULL
	{
		get
		{
			return LangMgr.GetMsgContent("BAG_IS_FULL");
		}
	}

	public static string GOOD_IS_OUT_OF_DATE
	{
		get
		{
			return LangMgr.GetMsgContent("GOOD_IS_OUT_OF_DATE");
		}
	}

	public static string NO_MORE_BUY_COUNT
	{
		get
		{
			return LangMgr.GetMsgContent("NO_MORE_BUY_COUNT");
		}
	}

	public static string POOR_VIR_LEVEL
	{
		get
		{
			return LangMgr.GetMsgContent("POOR_VIR_LEVEL");
		}
	}

	public static string REACH_MAX_VIP_BUY_COUNT
	{
		get
		{
			return LangMgr.GetMsgContent("REACH_MAX_VIP_BUY_COUNT");
		}
	}

	public static string GOOD_IS_SOLD_OUT
	{
		get
		{
			return LangMgr.GetMsgContent("GOOD_IS_SOLD_OUT");
		}
	}

	public static string UNKNOWN_GOOD_INFO
	{
		get
		{
			return LangMgr.GetMsgContent("UNKNOWN_GOOD_INFO");
		}
	}

	/// <summary>
	/// This key is distinct from BUY_SUCC above. Both properties stay, each returning the text for
	/// its own literal.
	/// </summary>
	public static string BUY_SUCESS
	{
		get
		{
			return LangMgr.GetMsgContent("BUY_SUCESS");
		}
	}

	public static string PUBLIC_NOTICE
	{
		get
		{
			return LangMgr.GetMsgContent("PUBLIC_NOTICE");
		}
	}

	public static string SYSTEM_NOTICE
	{
		get
		{
			return LangMgr.GetMsgContent("SYSTEM_NOTICE");
		}
	}

	public static string PUBLISH
	{
		get
		{
			return LangMgr.GetMsgContent("PUBLISH");
		}
	}

	public static string CLEAR
	{
		get
		{
			return LangMgr.GetMsgContent("CLEAR");
		}
	}

	public static string INPUT_LIMIT_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("INPUT_LIMIT_HINT");
		}
	}

	public static string LACK_INPUT_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("LACK_INPUT_HINT");
		}
	}

	public static string LEAVE_MSG
	{
		get
		{
			return LangMgr.GetMsgContent("LEAVE_MSG");
		}
	}

	public static string REPLY
	{
		get
		{
			return LangMgr.GetMsgContent("REPLY");
		}
	}

	public static string INPUT_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("INPUT_HINT");
		}
	}

	/// <summary>
	/// MSG_BORAD and CLEAR_MSG_BORAD_HINT share spelling with their property names. The literal is
	/// what gets passed to the lookup.
	/// </summary>
	public static string MSG_BORAD
	{
		get
		{
			return LangMgr.GetMsgContent("MSG_BORAD");
		}
	}

	public static string CLEAR_MSG_BORAD_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("CLEAR_MSG_BORAD_HINT");
		}
	}

	public static string FRESH_NEWS
	{
		get
		{
			return LangMgr.GetMsgContent("FRESH_NEWS");
		}
	}

	/// <summary>
	/// The three SHOW_RECEIVE_GIFT_DESC_* entries are independent. Nothing here selects DEF, LOVE
	/// or MARRY from a relationship state, so the caller reads the one it needs.
	/// </summary>
	public static string SHOW_RECEIVE_GIFT_DESC_DEF
	{
		get
		{
			return LangMgr.GetMsgContent("SHOW_RECEIVE_GIFT_DESC_DEF");
		}
	}

	public static string SHOW_RECEIVE_GIFT_DESC_LOVE
	{
		get
		{
			return LangMgr.GetMsgContent("SHOW_RECEIVE_GIFT_DESC_LOVE");
		}
	}

	public static string SHOW_RECEIVE_GIFT_DESC_MARRY
	{
		get
		{
			return LangMgr.GetMsgContent("SHOW_RECEIVE_GIFT_DESC_MARRY");
		}
	}

	/// <summary>
	/// THKS_BACKED_HINT and THKS_BACK_HINT below are different literals. Replacing one with the
	/// other at a call site changes the text shown.
	/// </summary>
	public static string THKS_BACKED_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("THKS_BACKED_HINT");
		}
	}

	public static string NOTHING
	{
		get
		{
			return LangMgr.GetMsgContent("NOTHING");
		}
	}

	public static string AGREE
	{
		get
		{
			return LangMgr.GetMsgContent("AGREE");
		}
	}

	public static string REFUSE
	{
		get
		{
			return LangMgr.GetMsgContent("REFUSE");
		}
	}

	public static string THKS_BACK
	{
		get
		{
			return LangMgr.GetMsgContent("THKS_BACK");
		}
	}

	public static string FEED_BACK
	{
		get
		{
			return LangMgr.GetMsgContent("FEED_BACK");
		}
	}

	public static string THKS_BACK_HINT
	{
		get
		{
			return LangMgr.GetMsgContent("THKS_BACK_HINT");
		}
	}

	public static string SEND_SUCCESS
	{
		get
		{
			return LangMgr.GetMsgContent("SEND_SUCCESS");
		}
	}

	public static string FIND_TYPE
	{
		get
		{
			return LangMgr.GetMsgContent("FIND_TYPE");
		}
	}

	public static string FIND
	{
		get
		{
			return LangMgr.GetMsgContent("FIND");
		}
	}

	public static string COST
	{
		get
		{
			return LangMgr.GetMsgContent("COST");
		}
	}

	/// <summary>
	/// GOLD and BONE are returned as bare entries. No amount is formatted into them here, so a
	/// caller showing a cost with COST joins the parts itself.
	/// </summary>
	public static string GOLD
	{
		get
		{
			return LangMgr.GetMsgContent("GOLD");
		}
	}

	public static string BONE
	{
		get
		{
			return LangMgr.GetMsgContent("BONE");
		}
	}

	/// <summary>
	/// HOUR and MINITE are separate entries returned as is. Code building a duration string reads
	/// each one and adds the numbers itself.
	/// </summary>
	public static string HOUR
	{
		get
		{
			return LangMgr.GetMsgContent("HOUR");
		}
	}

	/// <summary>
	/// Last entry in this part; its literal matches the property name exactly, as in every getter
	/// above.
	/// </summary>
	public static string MINITE
	{
		get
		{
			return LangMgr.GetMsgContent("MINITE");
		}
	}
}
