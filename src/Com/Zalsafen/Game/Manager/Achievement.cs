/*
 * Holds an achievement config row and the achievement records. AchievementItem uses write-only
 * setters: SetID derives the achievement type from the id, and strReward splits a reward string
 * into an id and an amount. AchievementRecord keeps two dictionaries, one for the player's own
 * data and one for the user being visited. GetAchievementData picks between them by comparing
 * UserMgr's visit id with the player's id. Save persists only the player's own statuses through
 * FileMgr, under AchievementMgr's file key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Data;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    ///  成就条目配表定义
    /// </summary>
    public class AchievementItem 
    {
        public int nID = 0;
        public string strName = string.Empty;
        public string strDesc = string.Empty;
        public string strRewardNum = string.Empty;
        public string strRewardId = string.Empty;
        public int nTargetNum = 0;
        public int nActionId = 0;
        public string strAchieveType = "0";
        /// <summary>
        /// Stores the id and takes its first decimal digit as strAchieveType. For example, 30105
        /// gives "3".
        /// </summary>
        public int SetID
        {
            set 
            {
                string temp = value.ToString();

                if (temp != null)
                {
                    strAchieveType = temp[0].ToString();
                }
                nID = value;
            }
        }
        /// <summary>
        /// Splits the value on commas, then each entry on underscores. Type "1" takes the id and
        /// amount from the entry, while types "2" and "3" use fixed ids with the amount from the
        /// second part.
        /// </summary>
        public string strReward 
        {
            
            set 
            {
                string[] intType = value.Split(',');
                // Later entries overwrite earlier ones, so only the last recognised entry
                // survives. Entries with fewer than two parts or with another type are ignored;
                // for example, "2_100" sets the amount to "100".
                for (int x = 0; x < intType.Length; x++)
                {
                    string[] str = intType[x].Split('_');
                    if (str.Length >= 2)
                    {
                        switch (str[0])
                        {

                            case "1":
                                {

                                    strRewardId = str[1];
                                    strRewardNum = str[2];

                                }
                                break;
                            case "2":
                                {
                                    strRewardId = "60a00101";
                                    strRewardNum = str[1];

                                }
                                break;
                            case "3":
                                {
                                    strRewardId = "60f00101";
                                    strRewardNum = str[1];

                                }
                                break;

                        }
                    }

                }
            }
        }
        public int nType = 0;//成就类型
    }
    /// <summary>
    /// 成就记录
    /// </summary>
    public class AchievementRecord
    {
        public Dictionary<int, AchievementData> dataDict = null;
        public Dictionary<int, AchievementData> othersDataDict = null;

        public AchievementRecord()
        {
            dataDict = new Dictionary<int, AchievementData>();
            othersDataDict = new Dictionary<int, AchievementData>();
        }

        public AchievementData GetAchievementData(int nID)
        {

            // Own data is used when the visited id equals the player's own id or is still 0;
            // otherwise the visited user's data is used. A missing id returns null.
            if (UserMgr.i.MyUserId == UserMgr.i.curVisitUserId || UserMgr.i.curVisitUserId == 0)//我访问自己或者程序刚开始时
            {
                if (dataDict.ContainsKey(nID))
                {
                    return dataDict[nID];
                }
            }
            else //我访问的是别人的场景
            {
                if (othersDataDict.ContainsKey(nID))
                {
                    return othersDataDict[nID];
                }
            }



            return null;
        }

        /******************************
        *
        * 以下是存盘方法
        *
        *****************************/
        private Hashtable ToTable()
        {
            // The saved table maps each of the player's own achievement ids to its status, nested
            // under "achieve_data_json"; the visited user's data is not saved.
            Hashtable root = new Hashtable();

            Hashtable saveDict = new Hashtable();

            foreach (AchievementData item in dataDict.Values)
            {
                saveDict[item.nID] = item.nStatus;
            }

            root["achieve_data_json"] = saveDict;

            return root;
        }
        internal void Save()
        {
            Com.Zalsafen.Common.Manager.FileMgr.i.AddVal(AchievementMgr.i.GetFileKey(), "achieve_data", ToTable());
        }

    }
}
