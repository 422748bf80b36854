/*
 * Collects what travel messages and the travel scene share, in one class derived from BaseConst:
 * string command codes "1" to "9", field names, reward and currency codes, shop item types, and
 * entry and random modes. It also holds Unity values for the scene, such as Vector3 and Vector2
 * positions, selection colours, resource path prefixes and icon names. Most members are const, but
 * the vectors, colours and INT_LAST_CHECK_INDEX are static fields. Each of those is a single
 * shared copy that code can overwrite at runtime.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const
{
	public class TravelConst : BaseConst
	{
		// 协议值
		public const string MSG_VAL = "travel";
		// 命令	
		public const string CMD_TRIGGER_EVENT = "1";
		public const string CMD_ENTER_TRAVEL_SCENE = "2";
		public const string CMD_COMBINE = "3";
		public const string CMD_GET_SCORE = "4";
		public const string CMD_BUY = "5";
		public const string CMD_RECOVERY_ENERGY = "6";
		public const string CMD_EXIT = "7";
		public const string CMD_SKIP_INTRODUCE = "8";
		public const string CMD_GET = "9";

		public const string DATA = "travel_data";
		public const string INIT_DATA = "init_data";

		public const string TRAVEL_DATA_JSON = "travel_data_json";
		public const string SHOP_DATA = "shop_data";
		public const string TRAVEL_SHOP_ITEM_DATA = "travel_shop_item_data";
		public const string COLOR_DATA = "color_data";
		public const string PASSED_DATA_JSON = "passed_data";
		public const string IS_SKIP_INTRODUCE = "is_skip_introduce";
		
		public const string CHECK_INDEX = "check_index";
		public const string MAP_ID = "map_id";
		public const string ENTER_TYPE = "enter_type";
		public const string TYPE = "type";
		public const string SUB_TYPE = "sub_type";
		public const string SHAPE_TYPE = "shape_type";
		
		public const string NUM = "num";
		public const string REPEAT = "repeat";
		public const string FINALPROP_ID = "finalprop_id";
		public const string SHOP_ID = "shop_id";
		public const string IDX = "idx";
		public const string ID = "id";
		public const string EVENT_ID = "event_id";
		public const string BAG_ITEM_DATA = "bag_item_data";
		
		public const string PASSED_CHECK = "passed_check";
		public const string CURRENCY_TYPE = "currency_type";
		public const string DISCOUNT = "discount";
		public const string PRICE = "price";
		
		public const string RATE = "rate";
		
		// 奖励类型
		public const string BONE_COUNT = "bone_count";
		public const string TICKET_COUNT = "ticket_count";
		public const string CREDIT = "credit";
		public const string ENERGY = "energy";
		public const string EMOTION = "emotion";
		public const string GAME_MONEY = "game_money";
		// 退出场景
		public const string IS_EXIT_SCENE = "is_exit_scene";
		public const string ITEM_GOLD_INGOTS = "61201001";
		
		// 组合类型
		public const int NORMAL_COMBINE = 1;
		public const int COLOR_COMBINE = 2;
		
		// 货币交易
		public const int CURRENCY_TYPE_BONE = 1;
		public const int CURRENCY_TYPE_GOLD = 0;
		
		
		// 商店特产类型，特殊商品类型，偏门物品，主题商品
		public const int SOUVENIR = 1;
		public const int SPECIAL_ITEM = 2;
		public const int RARE_ITEM = 3;
		public const int THEME_GOODS_ITEM = 4;
				
		// 进入旅行的类型
		// 需要5金币进入
		public const int ENTER_BY_MONEY = 1;
		// 费用是门票
		public const int ENTER_BY_TICKET = 2;
		
		// 策划所见场景
		public static Vector3 m_vEast = new Vector3(-15f,60f,-10);
		public static Vector3 m_vWest = new Vector3(-10f,140,-10);
		public static Vector3 m_vNorth = new Vector3(-10f,-25f,10);
		public static Vector3 m_vSouth = new Vector3(10f,-130f,10);
		
		/// <summary>
		/// Unity's three-argument Color sets alpha to 1, and each channel lies between 0 and 1.
		/// </summary>
		public static Color m_vSelColor = new Color(0.85882354f,0.7764706f,0.7764706f);
		public static Color m_vItemSelColor = new Color(0.39215687f,0.39215687f,0.39215687f);
		
		
		// 场景文件路径
		public const string SCENE_FILE_PATH = "Texture/TravelSceneTt/";
		
		public const string ICON_FILE_PATH = "Texture/TravelSceneTt/TravelIcon/";
		
		/// <summary>
		/// This field is static rather than const, so its value can change at runtime, unlike the
		/// constants around it.
		/// </summary>
		public static int INT_LAST_CHECK_INDEX = 33;
		
		// 随机模式，需要随机，不需要随机
		public const int RANDOM_NO = 1;
		public const int RANDOM_YES = 2;
		
		// 方向
		public static Vector2 V_SIDE_1 = new Vector2(0.5f,0.33f);
		public static Vector2 V_SIDE_2 = new Vector2(0,0);
		public static Vector2 V_SIDE_3 = new Vector2(0,0.33f);
		public static Vector2 V_SIDE_4 = new Vector2(0,0.66f);
		public static Vector2 V_SIDE_5 = new Vector2(0.5f,0);
		public static Vector2 V_SIDE_6 = new Vector2(0.5f,0.66f);
		
		// 物品ICon
		public const string STR_ICON_YELLOW_MARK = "yellow_mark";
		public const string STR_ICON_PURPLE_MARK = "purple_mark";
		
		// 商店
		public const string STR_ICON_TRAVEL_SHOP = "travel_shop";
		public const string STR_ICON_TRAVEL_SHOP_BG = "shop_bg";
		public const string STR_ICON_TRAVEL_SHOP_DECORATE = "shop_decorate";
		public const string STR_ICON_TRAVEL_SHOP_POINT = "shop_point";

	}
}
