/*
 * Handles family replies. On success most commands re-parse the player's family info. Join, leave
 * and task completion also sync user item counts, while both donation commands sync only those
 * counts. On failure it shows a localized alert picked by retType.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class FamilyAction:AbstractBaseAction
	{
		public FamilyAction ()
		{
		}

		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			switch (dto.cmd) {
			case "1":// 获取家族信息
				FamilyMgr.i.ParseFamilyList (dto);
				break;
			
			case "2":// 搜索家族信息
				FamilyMgr.i.ParseSearchFamily (dto);
				break;
			
			case "3":// 加入家族
				UserMgr.i.ParseUserData (dto.resposeJSON);	//道具数量同步
				FamilyMgr.i.ParseMyFamilyInfo (dto);				//我的家族解析
				break;
			
			case "4":// 创建家族
				break;
			case "5":// 申请加入请离开家族
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			case "6":// 退出家族
				UserMgr.i.ParseUserData (dto.resposeJSON);	//道具数量同步
				FamilyMgr.i.ParseMyFamilyInfo (dto);				//我的家族解析
				break;
			case "7":// 提升族员职位
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			case "8": // 同意加入家族
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "9": // 获取成员信息
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "10": // 家族仓库托管物品
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "11": // 家族仓库取出物品
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "12": // 家族踢人
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "13": // 任命副族长
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "14": // 转让族长
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "15": // 家族更名
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "16": // 修改族旗
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "17": // 编辑家族招生信息
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "18": // 捐钱
				UserMgr.i.ParseUserData (dto.resposeJSON);	//道具数量同步
				break;
			
			case "19": // 捐物品
				UserMgr.i.ParseUserData(dto.resposeJSON);	//道具数量同步
				break;
			
			// On this success path retType 110 still raises the already-in-family alert after the
			// family info is parsed.
			case "20": // 取消申请加入家族
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				if (dto.retType == 110) {
					TipMgr.i.Alert (LocalLang.EXIST_FAMILY);
				}
				break;
			
			case "21": // 同意或拒绝加入家族
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "22": // 申请家族任务
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "23": // 取消家族任务
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "24": // 完成家族任务
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				UserMgr.i.ParseUserData (dto.resposeJSON);	//道具数量同步
				break;
			
			case "26": // 家族兽园协同喂养
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "27": // 家族挑战记录
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "28": // 家族解散
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "29": // 家族解散取消请求
				FamilyMgr.i.ParseMyFamilyInfo (dto);
				break;
			
			case "30": // 家族公告
				break;
			}

		}
		/// <summary>
		/// Each known retType maps to one message. For 109 the message is formatted with the
		/// storage contribution limit read from the current family info. 10008 and 10006 both show
		/// the level-not-reached message, and any other code shows the generic try-later alert.
		/// </summary>
		public override void DoFail (BaseDto dto)
		{
			base.DoFail (dto);
			if (dto.retType == 101) {
				TipMgr.i.Alert (LocalLang.NULLL_FAMILY);
			} else if (dto.retType == 102) {
				TipMgr.i.Alert (LocalLang.REPEAT_JOIN_FAMILY);
			} else if (dto.retType == 103) {
				TipMgr.i.Alert (LocalLang.POWER_LACK);
			} else if (dto.retType == 104) {
				TipMgr.i.Alert (LocalLang.NULLL_MEM);
			} else if (dto.retType == 106) {
				TipMgr.i.Alert (LocalLang.UPGRADE_FAIL);
			} else if (dto.retType == 109) {
				TipMgr.i.Alert (string.Format(LocalLang.FAMILY_STORAGE_LACK_CONTRIBUTION,FamilyMgr.i.GetMyFamilyInfoData().storageMoneyContributionLimit));
			} else if (dto.retType == 107) {
				TipMgr.i.Alert (LocalLang.LACK_FAMILY_DONATE_MONEY);
			} else if (dto.retType == 108) {
				TipMgr.i.Alert (LocalLang.LACK_FAMILY_LIVENESS);
			} else if (dto.retType == 10008) {
				TipMgr.i.Alert (LocalLang.NO_REACH_LEVEL);
			} else if (dto.retType.ToString () == "10006") {
				TipMgr.i.Alert (LocalLang.NO_REACH_LEVEL);
			}else {
				TipMgr.i.Alert (LocalLang.OPT_FAIL_TRY_LATE);
			}
		}
	}
}
