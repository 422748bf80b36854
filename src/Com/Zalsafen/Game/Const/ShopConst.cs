/*
 * Holds the command codes, field names and result codes for shop messages, in one class derived
 * from BaseConst.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const
{
	public class ShopConst : BaseConst
	{
		// 协议值
		public const string MSG_VAL = "shop";
		// 命令
		public const string CMD_GET = "1";
		public const string CMD_BUY = "2";
		public const string CMD_BUY_PETS = "3";
		public const string CMD_BONE_TO_COIN = "4";

		/// <summary>
		/// DATA and SHOP_DATA have the same string "shop_data", so either name refers to one field.
		/// </summary>
		public const string DATA = "shop_data";
		public const string BUY_ITEM_COUNT = "count";
		public const string SHOP_DATA = "shop_data";
		/// <summary>
		/// Result codes are strings "1" to "7", not ints.
		/// </summary>
		public const string RET_TYPE_NO_ITEM = "1";
		public const string RET_TYPE_COUNT_LQ_ZERO = "2";
		public const string RET_TYPE_MUST_VIP_LEVEL = "3";
		public const string RET_TYPE_BUY_CNT_MAX = "4";
		public const string RET_TYPE_BUY_INVALID_CNT = "5";
		public const string RET_TYPE_SALE_ALL = "6";
		public const string RET_TYPE_SALE_NOT_IN_TIME = "7";
	}
}
