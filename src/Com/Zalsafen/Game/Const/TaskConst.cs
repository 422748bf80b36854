/*
 * Holds the command codes, field names and type codes for task messages, in one class derived from
 * BaseConst. Commands are strings "1" to "5". Task types and guide step ids are ints, but gift
 * goods types are strings. The same digit therefore compares differently depending on which group
 * it comes from.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const
{
	public class TaskConst : BaseConst
	{
		// 协议值
		public const string MSG_VAL = "task";
		// 命令
		public const string CMD_GET = "1";
		public const string CMD_UPD = "2";
		public const string CMD_COMMIT = "3";
		public const string CMD_REWARD_GIFT_BAG = "4";
		public const string CMD_SKIP_GUILD = "5";

		// 新手任务
		public const string DATA = "task_data";
		public const string DATA_JSON = "task_data_json";
		// 任务是否全部完成
		public const string TASK_COMPLETE = "task_complete";
		public const string TASK_DAILY_COMPLETE = "task_daily_complete";
		public const string TASK_REPEAT_COMPLETE = "task_repeat_complete";
		// 每日任务是否已经领过奖了
		public const string TASK_DAILY_IS_REWARDED = "task_daily_is_rewarded";

		public const string TASK_MAIN = "task_main";
		public const string TASK_DAILY = "task_daily";
		public const string TASK_ID = "id";
		public const string TASK_VAL = "val";
		// 是否跳过新手引导
		public const string SKIP_GUIDE = "skip_guide";
		public const int SKIP_GUIDE_YES = 1;

		// 大礼包
		public const string TASK_EXP = "task_exp";
		public const string TASK_GOLD = "task_gold";
		public const string TASK_GOODS_ITEM = "task_goods_item";
		public const string TASK_BONE = "task_bone";
		

		// 任务类型
		public const int TYPE_TASK_MAIN = 1;
		public const int TYPE_TASK_BRANCH = 2;
		public const int TYPE_TASK_DAILY = 3;
		public const int TYPE_TASK_REPEAT = 4;

		// 礼包物品种类
		public const string TYPE_GOODS = "1";
		public const string TYPE_GOLD = "2";
		public const string TYPE_EXP = "3";

		public const int nNeedDoneTaskNum = 5;

		/// <summary>
		/// The guide ids are declared out of order. By value they run 1 call, 2 touch, 3 food, 4
		/// water, 5 ball, 6 wash.
		/// </summary>
		public const int GUIDE_BALL_ID = 5;
		public const int GUIDE_FEED_WATER_ID = 4;
		public const int GUIDE_FEED_FOOD_ID = 3;
		public const int GUIDE_CALL_PET_ID = 1;
		public const int GUIDE_TOUCH_PET_ID = 2;
		public const int GUIDE_WASH_ID = 6;
	}
}
