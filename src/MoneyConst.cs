/*
 * Money payload keys as string constants: DATA, four balance keys, and ADD_ keys for three of
 * those balances.
 */
using Com.Zalsafen.Common.Const;

public class MoneyConst : BaseConst{
	//
	// Fields
	//
	public const string DATA = "money_data";

	public const string GAME_MONEY = "game_money";

	public const string RMB_MONEY = "rmb_money";

	public const string BIND_MONEY = "bind_money";

	public const string EXTEND_MONEY = "extend_money";

	public const string ADD_GAME_MONEY = "add_game_money";

	public const string ADD_RMB_MONEY = "add_rmb_money";

	public const string ADD_BIND_MONEY = "add_bind_money";
}
