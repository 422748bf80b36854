/*
 * Names the UI screens and scenes as strings and builds prefab paths from them. The class doesn't
 * derive from BaseConst, unlike the message constant classes. GetUIPath is the only method, and it
 * joins the shared prefix with one of these names. Callers get a full path from a name without
 * repeating the folder.
 */
using UnityEngine;

namespace Com.Zalsafen.Game.Const
{
    public class UIConst
    {
        /// <summary>
        /// This is private, so GetUIPath is the only way to get the prefix. The trailing slash lets
        /// a name be appended directly.
        /// </summary>
        private const string UI_PATH_PREFIX = "Prefab/UI/";
		// 全局UI
		public const string LVL_GLOBAL_UI = "Global";
        // 加载界面
        public const string LVL_LOAD_UI = "LoadUI";
        // 登录界面
        public const string LVL_LOGIN_UI = "LoginUI";
		// 主界面
        public const string LVL_MAIN_UI = "MainUI";
		// 商店
        public const string LVL_SHOP_UI = "ShopUI";
		// 室内
		public const string LVL_ROOM_SCENE = "House";
		// 街区
		public const string LVL_STREET = "Street";
		// 街区UI
		public const string LVL_STREET_UI = "StreetUI";
		// 美容街
		public const string LVL_BEAUTY = "Beauty";

		// 美容街UI
		public const string LVL_BEAUTY_UI = "BeautyUI";
		// 菜单
		public const string LVL_MENU_UI = "MenuUI";
		// 公告
		public const string LVL_NOTICE_UI = "NoticeUI";
		// 练习
		public const string LVL_PRACTICE_UI = "PracticeUI";
		// 宠物信息界面
		public const string LVL_PET_INFO_UI = "PetInfoUI";
		// 互动页面
		public const string LVL_INTER_UI = "InterUI";
		// 活动页面
		public const string LVL_CHARM_UI = "ShowTimeUI";
		// 礼物页面
		public const string LVL_GIFT_UI = "GiftUI";
		// 公告页面
		public const string LVL_PUBLIC_NOTICE_UI = "PublicNoticeUI";
		// 洗澡页面
		public const string LVL_BATH_UI = "BathUI";
		//翻牌页面
		public const string LVL_TURNCARDS_UI = "TurnCardsUI";
		//抓豆豆页面
		public const string LVL_FANFANLE_UI = "FanFanLeUI";
		//许愿池页面
		public const string LVL_WISHFOUNTAIN_UI = "WishFountainUI";
		//LuckyNumberUI页面
		public const string LVL_LUCKYNUMBER_UI = "LuckyNumberUI";
		//留言板页面
		public const string LVL_MSG_BORAD_UI = "MsgBoradUI";
		/// <summary>
		/// LVL_CHARM_UI ("ShowTimeUI") and LVL_ROBOT_UI are among the names that differ from their
		/// values, so search by value when looking for a screen.
		/// </summary>
		public const string LVL_FRESH_NEWS_UI = "FreshNewsUI";
		// 被赠送礼物
		public const string LVL_GIFT_RECEIVE_UI = "GiftReceiveUI";
		// 宠物出生界面
		public const string LVL_PET_BIRTH_UI = "PetBirthUI";
		// 选择宠物界面
		public const string LVL_SELECT_PET_UI = "SelectPetUI";
		// 取名界面
		public const string LVL_INPUT_PET_NAME_UI = "InputPetNameUI";
		// 宠物出生界面
		public const string LVL_BIRTH = "Birth";
		// 任务界面
		public const string LVL_TASK_UI = "TaskUI";
		// 成就页面
		public const string LVL_ACHIEVEMENT_UI = "AchievementUI";
		// 提示页面
		public const string LVL_TIP_UI = "TipUI";
		// 仓库界面
		public const string LVL_STORAGE_UI = "StorageUI";
		// 新手引导界面
		public const string LVL_GUIDE_UI = "GuideUI";
		public const string LVL_BOX_COLLIDER_PANEL = "BoxColliderPanel";
		// 商品详情界面
  		public const string LVL_SHOP_ITEM_DETAIL_UI = "ItemDetailUI";
		// 证求界面
		public const string LVL_ROBOT_UI = "RobotUI";
		// 简介界面
		public const string LVL_INTRODUCE_UI = "IntroduceUI";
		// 成就提示界面
		public const string LVL_ACHIEVEMENT_NOTICE_UI = "AchieveNoticeUI";
		// 街区宠物信息面板
		public const string LVL_STREET_PET_INFO_UI = "StreetPetInfoUI";
		// 经验效果ui
		public const string LVL_Exp_Effect_UI = "ExpEffectUI";
		// 运动选择界面
		public const string LVL_Sport_Choose_UI = "SportChooseUI";
		// 放烟火界面
		public const string LVL_Park_FireWork_UI = "ParkFireWorkUI";
		// 交易所ui
		public const string LVL_TRADE_UI = "TradeUI";
		// 宠物生病界面
		public const string LVL_SICK_UI = "SickUI";
		// 宠物战斗界面
		public const string LVL_MAGICAL_MIRROR_UI = "MagicalMirrorUI";
		// 黑市二手市场ui
		public const string LVL_MARKET_UI = "MarketUI";
		// 玩小球ui
		public const string LVL_PLAY_BALL_UI = "PlayBallUI";
		// 照顾界面
		public const string LVL_PET_CARE_UI = "PetCareUI";
        /// <summary>
        /// Plain concatenation, with no check. GetUIPath(LVL_SHOP_UI) gives "Prefab/UI/ShopUI". A
        /// null name gives just "Prefab/UI/", because C# string concatenation treats null as empty.
        /// </summary>
        public static string GetUIPath(string uiName)
        {
            return UI_PATH_PREFIX + uiName;
        }
    }
}
