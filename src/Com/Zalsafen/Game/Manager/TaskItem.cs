/*
 * Holds the fields of one task definition, and splits a reward string into separate id and amount
 * fields, along with a count of the rewards parsed.
 */
using UnityEngine;

namespace Com.Zalsafen.Game.Manager
{
    public class TaskItem
    {
        //ID，任务ID
        //need_level，要求等级
        //name，任务名称
        //description，描述
        //icon，图标
        //type，类型
        //target，目标
        //target_num，数量
        //action_type，行为类型
        //action_id，行为ID
        //reward，奖励
        //guide_num，是否为新手指导，0-非新手指导，1-新手指导
        //pre_task，前置任务，必需完成此ID任务
        
        public int nNeedLevel;				// 需要等级
        public string strTaskName = string.Empty;		// 任务名称
        public string strTaskDesc = string.Empty;		// 任务描述
        public string strIcon = string.Empty;				// 任务图标
        public int nType;						// 任务类型

        public string strRewardGoldNum = string.Empty;
        public string strRewardGoldId = string.Empty;
        public string strRewardExpNum = string.Empty;
        public string strRewardExpId = string.Empty;
        public string strRewardGoodsNum = string.Empty;
        public string strRewardGoodsId = string.Empty;

        public string strActionTarget = string.Empty;			// 任务内容

        public int nTargetNum;				// 任务内容条件数据

        public int nActionID;

        public int nTaskId;					// 任务ID
        public int nGuideNum;				// 是否为新手指导，0-非新手指导，1-新手指导
        public int preTaskId;

        public int nRewardCount = 0;

        /// <summary>
        /// Parses comma-separated entries whose first '_' part gives the reward kind. Kind "1"
        /// takes an item id and an amount; kinds "2" and "3" take only an amount and receive fixed
        /// ids. For example, "2_100,3_50" sets strRewardGoldNum to "100" and strRewardExpNum to
        /// "50", and adds 2 to nRewardCount. Entries with fewer than two parts, and unknown kinds,
        /// are skipped. A repeated kind overwrites the earlier values but still adds to the count.
        /// The count is never reset, so assigning this property twice makes it accumulate.
        /// </summary>
        public string strReward
        {
            set
            {
                string[] split1 = value.Split(',');
                for (int i = 0; i < split1.Length; ++i)
                {
                    string[] split2 = split1[i].Split('_');
                    if (split2.Length < 2)
                        continue;
                    switch (split2[0])
                    {
                        case "1":
                            strRewardGoodsId = split2[1];
                            strRewardGoodsNum = split2[2];
                            ++nRewardCount;
                            break;
                        case "2":
                            strRewardGoldId = "60a00101";
                            strRewardGoldNum = split2[1];
                            ++nRewardCount;
                            break;
                        case "3":
                            strRewardExpId = "60f00101";
                            strRewardExpNum = split2[1];
                            ++nRewardCount;
                            break;
                    }
                }
            }
        }
    }
}
