/*
 * Defines the message value, the three command codes and the field names for shit messages, in a
 * class derived from BaseConst.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
	public  class ShitConst : BaseConst 
	{
		
		public const string MSG_VAL = "shit";

		// 操作码
		public const string CMD_GET = "1";
		public const string CMD_BACK = "2";
		public const string CMD_CREATE = "3";
		
		// 结构体
		public const string DATA = "shit_data";
		public const string DATA_JSON = "shit_data_json";
		public const string ID = "id";
		public const string POS = "pos";
	}
}
