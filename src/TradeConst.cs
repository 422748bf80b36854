/*
 * Defines the trade message value, command codes "1" to "6", field names, listing states, item
 * types, price types and result codes, in one class derived from BaseConst. States, types and
 * price types are ints, while commands and result codes are strings. The int groups reuse small
 * numbers, so read each value together with the field it came from.
 */
using Com.Zalsafen.Common.Const;

/// <summary>
/// Declared outside the Com.Zalsafen.Game.Const namespace, so callers reach it without that using.
/// </summary>
public class TradeConst : BaseConst
{
	public const string MSG_VAL = "trade";
	
	public const string CMD_GET_NEW = "1";
	public const string CMD_GET_PAST = "2";
	public const string CMD_ADD = "3";
	public const string CMD_TRADE = "4";
	public const string CMD_OFF = "5";
	public const string CMD_GET_MY = "6";

	public const string DATA = "trade_data";
	public const string DATA_JSON = "trade_data_json";
	
	// 信息
	public const string ID = "id";
	public const string TIME_LIMIT = "time_limit";
	public const string EXPIRE = "expire";
	public const string TYPE = "type";
	public const string PRICE = "price";
	public const string DES = "des";
	public const string PRICE_TYPE = "price_type";
	public const string STATE = "state";
	
	/// <summary>
	/// States run 0 to 4 with no gaps. STATE_SALLED and STATE_REON keep their spelling.
	/// </summary>
	public const int STATE_NONE = 0;
	public const int STATE_ON = 1;
	public const int STATE_OFF = 2;
	public const int STATE_SALLED = 3;
	public const int STATE_REON = 4;
	
	public const int TYPE_ITEM = 1;
	public const int TYPE_PETS = 2;
	// 我的托管中物品
	public const int TYPE_MY_ITEM = 3;
	/// <summary>
	/// The price types are none 0, coin 1 and bone 2, which differ from TravelConst's currency
	/// codes, where gold is 0 and bone is 1.
	/// </summary>
	public const int PRICE_TYPE_NONE = 0;
	public const int PRICE_TYPE_COIN = 1;
	public const int PRICE_TYPE_BONE = 2;
	
	public const int LEAST_ITEM_CAPACITY = 5;
	
	// 返回消息
	public const string RET_TYPE_ALREADY_OFF = "1";
	// 返回消息
	public const string RET_TYPE_ALREADY_SALLED = "2";
	// 不能交易返回码
	public const string RET_TYPE_CANT_TRADE = "3";
	// 返回消息
	public const string RET_TYPE_MAX_TRADE_CNT = "4";
	
	public const string RET_TYPE_NO_GAME_MONEY_TIMES = "5";
}
