/*
 * Loads, groups and sorts achievement data, keeping its state in the AchievementMgr.i singleton.
 * GetAchieveData skips the network when records are cached and the user is viewing their own
 * profile. Otherwise it requests cmd "1" for either the user's own id or the visited user's id.
 * FreshItemList clears the per-type cache, rebuilds it through GetTypeWrapItemList and then posts
 * FreshUI to the main thread. GetTypeWrapItemList joins ltAchievementItem with record data, groups
 * the results by type, groups them by action id on the user's own profile, counts completed items,
 * and returns one type sorted by AchievementSort.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// 请求数据handler
    /// </summary>
    public class AchievementLogic : ABaseLogic
    {
	
        public AchievementLogic()
        {

        }

        // 获取成就数据
        public void GetAchieveData(AchievementDto dto)
        {

            // When records are loaded and curVisitUserId is MyUserId or 0, the UI callback runs at
            // once and nothing is sent; viewing another user always sends a request.
            if(AchievementMgr.i.record!=null&&AchievementMgr.i.record.dataDict.Count>0)
			{
				if(UserMgr.i.curVisitUserId==UserMgr.i.MyUserId
				||UserMgr.i.curVisitUserId==0)
				{
					dto.ExecuteUICallback();
					return;
				}
			}
            dto.msg = "achieve";
			
			// A curVisitUserId of 0 counts as viewing oneself, so the request asks for MyUserId.
			if(UserMgr.i.curVisitUserId==UserMgr.i.MyUserId||
			   UserMgr.i.curVisitUserId==0)
			{
				dto.userId = UserMgr.i.MyUserId;
			}
			else
			{
				dto.userId = UserMgr.i.curVisitUserId;
			}
			   
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        // 更新成就数据
        public void UpdateAchieve(AchievementDto dto)
        {
            dto.msg = "achieve";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        // 奖励成就
        public void RewardAchieve(AchievementDto dto)
        {
            dto.msg = "achieve";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

		/// <summary>
		/// 刷新条目数据字典// type 1 成就 2荣誉
		/// </summary>
		public void FreshItemList(string strType = "1",AchievementDto dto = null)
		{
			// Clearing this cache makes GetTypeWrapItemList rebuild every list instead of
			// returning the cached list from its first branch.
			AchievementMgr.i.achieveUIItemDataDict.Clear();

			// && binds tighter than ||, so the action dictionary is cleared when dto is non-null
			// with the user's own userId, or whenever curVisitUserId is 0, whatever dto holds.
			if(dto!=null&&dto.userId == UserMgr.i.MyUserId||UserMgr.i.curVisitUserId==0)
			{
				//刷新AchievementMgr.i.achieveActionDataDict字典
				AchievementMgr.i.achieveActionDataDict.Clear();
			}
	
			GetTypeWrapItemList(strType);

			// FreshUI is queued with a null argument, so AchievementUI.FreshUI receives null from
			// this path.
			GameBridge.yxClient.DispatchToMainThread(FreshUI,null);
		}

		//刷新UI
		private void FreshUI(BaseDto dto)
		{
			AchievementUI achievementUI = UIParent.GetUI<AchievementUI>();
			// If no AchievementUI is returned, the refresh is skipped.
			if(achievementUI != null)
			{
				achievementUI.FreshUI(dto);
			}
		
		}

        // 获取每类的item数据
        public List<YxWrapItemData> GetTypeWrapItemList(string strType)
        {
			
            // On a cache hit the existing list is re-sorted in place and returned without reading
            // records again.
            if (AchievementMgr.i.achieveUIItemDataDict.ContainsKey(strType))
            {
                AchievementMgr.i.achieveUIItemDataDict[strType].Sort(AchievementSort);
                return AchievementMgr.i.achieveUIItemDataDict[strType];
            }

            List<AchievementItem> itemsList = AchievementMgr.i.ltAchievementItem;

            // An empty template list returns a new empty list before nHaveDoneAchievementNum is
            // touched, so the old count stays.
            if (itemsList.Count <= 0)
            {
                return new List<YxWrapItemData>();
            }
            int achieveNum = 0;
            for (int i = 0; i < itemsList.Count; i++)
            {

                AchievementItem itemData = itemsList[i];
                if (itemData == null)
                {
                    continue;
                }

                //根据成就Id 得到成就记录数据
                AchievementData data = AchievementMgr.i.record.GetAchievementData(itemData.nID);
				// A missing record is replaced by a default AchievementData, so every item built
				// here has non-null data for AchievementSort.
				if(data == null)
				{
					data = new AchievementData();
				}         

                AchieveUIItemWrapData item = new AchieveUIItemWrapData();
                item.nID = itemData.nID;
                item.item = itemData;
                item.data = data;
				if(!CommonUtils.IsEmpty(itemData.strRewardId))
				{
					item.rewardStdItem = ItemMgr.i.GetStdItem(itemData.strRewardId);
				}

                // Grouping by strAchieveType happens before the completion check, so completed
                // achievements still appear in their type list.
                if (AchievementMgr.i.achieveUIItemDataDict.ContainsKey(itemData.strAchieveType))
                {
                    AchievementMgr.i.achieveUIItemDataDict[itemData.strAchieveType].Add(item);
                }
                else
                {
                    AchievementMgr.i.achieveUIItemDataDict[itemData.strAchieveType] = new List<YxWrapItemData>();
                    AchievementMgr.i.achieveUIItemDataDict[itemData.strAchieveType].Add(item);
                }

				//是否已经完成
				if(AchievementMgr.i.IsComplete(itemData.nID))
				{
					achieveNum++;
					continue;
				}
				if(UserMgr.i.MyUserId == UserMgr.i.curVisitUserId
				   ||UserMgr.i.curVisitUserId==0)
				{
					// tmpAchieveActionDataDict maps action id to achievement id, so each
					// achievement is added to its action's list at most once.
					if(AchievementMgr.i.achieveActionDataDict.ContainsKey(itemData.nActionId))
					{
						//tmp字典也没有 第一个数据进来
						if(!AchievementMgr.i.tmpAchieveActionDataDict.ContainsKey(itemData.nActionId))
						{
							AchievementMgr.i.tmpAchieveActionDataDict[itemData.nActionId] = new Dictionary<int,YxWrapItemData>();
							AchievementMgr.i.achieveActionDataDict[itemData.nActionId].Add(item);
							AchievementMgr.i.tmpAchieveActionDataDict[itemData.nActionId][itemData.nID] = item;
						}
						else
						{
							//当前数据进来的时候 tmp字典已经有数据了
							if(!AchievementMgr.i.tmpAchieveActionDataDict[itemData.nActionId].ContainsKey(itemData.nID))
							{
								AchievementMgr.i.achieveActionDataDict[itemData.nActionId].Add(item);
								AchievementMgr.i.tmpAchieveActionDataDict[itemData.nActionId][itemData.nID] = item;
							}
						}	
					}
					else
					{
						AchievementMgr.i.achieveActionDataDict[itemData.nActionId] = new List<YxWrapItemData>();
						AchievementMgr.i.tmpAchieveActionDataDict[itemData.nActionId] = new Dictionary<int,YxWrapItemData>();
						AchievementMgr.i.tmpAchieveActionDataDict[itemData.nActionId][itemData.nID] = item;
						AchievementMgr.i.achieveActionDataDict[itemData.nActionId].Add(item);
					}
				}
            }
			AchievementMgr.i.nHaveDoneAchievementNum = achieveNum;

            // If no item has the requested type, an empty list is returned and nothing is cached
            // under that key.
            if (AchievementMgr.i.achieveUIItemDataDict.ContainsKey(strType))
            {
                AchievementMgr.i.achieveUIItemDataDict[strType].Sort(AchievementSort);
                return AchievementMgr.i.achieveUIItemDataDict[strType];
            }else
           return new List<YxWrapItemData>();
        }

        // 成就排序
        public int AchievementSort(YxWrapItemData data1, YxWrapItemData data2)
        {
            // Ordering rules: status 1 items go last, then items with positive progress come
            // before those with zero, and among those with progress, items strictly above
            // nTargetNum come first.
            if(data1==null||data2==null)
            {
                return 0;
            }

            AchieveUIItemWrapData datawrap1 = data1 as AchieveUIItemWrapData;
            AchieveUIItemWrapData datawrap2 = data2 as AchieveUIItemWrapData;
			// For example, with data1 at status 1 and data2 at status 0, the method returns 1, so
			// data1 sorts after data2.
			if(datawrap1.data.nStatus==1)
			{
				if(datawrap2.data.nStatus==1)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}
			else
			{
				if(datawrap2.data.nStatus==1)
            	{
					return -1;
				}
			}
		
			if(datawrap1.data.nProgress>0)
			{
				if(datawrap2.data.nProgress>0)
				{
					// The comparison is strictly greater, so progress equal to nTargetNum ranks
					// with unfinished progress. Because List.Sort is unstable, ties that return 0
					// may be reordered.
					if(datawrap1.data.nProgress>datawrap1.item.nTargetNum)
					{
						if(datawrap2.data.nProgress>datawrap2.item.nTargetNum)
						{
							return 0;
						}
						else
						{
							return -1;
						}
					}
					else
					{
						if(datawrap2.data.nProgress>datawrap2.item.nTargetNum)
						{
							return 1;
						}
						return 0;
					}
				}
				else
				{
					return -1;
				}
			}
			else
			{
				if(datawrap2.data.nProgress>0)
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
        }
    }
}
