/*
 * Tracks achievements. Definitions come from XML into a list and an id lookup, and progress lives
 * in an AchievementRecord: dataDict holds the player's own entries, and othersDataDict holds those
 * of a visited user. Game actions feed UpdateAchievementProgress, which finds the items tied to
 * the action type in achieveActionDataDict, advances their progress and sends changed ids through
 * AchievementLogic. The send runs on the main thread unless the client is in thread-safe mode.
 * Server responses replace or patch the record or mark rewards claimed, and most handlers end by
 * asking AchievementLogic to refresh the list. After GC, reach the manager only through i, which
 * builds a new instance with new collections.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Logic;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Singleton with a private constructor that creates every collection, so members assume they
    /// are non-null until GC runs.
    /// </summary>
    public class AchievementMgr
    {
        /// <summary>
        /// Definitions in XML order, cleared and refilled on every xml assignment.
        /// </summary>
        public List<AchievementItem> ltAchievementItem;
        /// <summary>
        /// Definitions by id, used by GetAchieveItem and IsComplete to find target values.
        /// </summary>
        public Dictionary<int, AchievementItem> achievementIdItemDict;
        public int nHaveDoneAchievementNum;
        /// <summary>
        /// Incremented once per definition node parsed by the xml setter.
        /// </summary>
        public int nAchievementTotalCount;
        public Dictionary<string, List<YxWrapItemData>> achieveUIItemDataDict;
        /// <summary>
        /// Keyed by the ETaskActionType value cast to int; each list holds the UI entries whose
        /// progress that action advances.
        /// </summary>
        public Dictionary<int, List<YxWrapItemData>> achieveActionDataDict;
        public Dictionary<int, Dictionary<int, YxWrapItemData>> tmpAchieveActionDataDict;
        AchievementRecord _record;

        #region 初始化和单件
        AchievementMgr()
        {
            ltAchievementItem = new List<AchievementItem>();
            achievementIdItemDict = new Dictionary<int, AchievementItem>();
            _record = new AchievementRecord();
            achieveUIItemDataDict = new Dictionary<string, List<YxWrapItemData>>();
            achieveActionDataDict = new Dictionary<int, List<YxWrapItemData>>();
            tmpAchieveActionDataDict = new Dictionary<int, Dictionary<int, YxWrapItemData>>();
        }

        /// <summary>
        /// Counts the entries of achieveUIItemDataDict, or returns 0 once GC has cleared it.
        /// </summary>
        public int nAchieveTypeCount
        {
            get
            {
                if (achieveUIItemDataDict != null)
                {
                    return achieveUIItemDataDict.Count;
                }
                return 0;
            }
        }

        public AchievementRecord record
        {
            get
            {
                if (_record == null)
                {
                    InitLocalData(_record);
                }
                return _record;
            }
        }

        static AchievementMgr ins;
        
        public static AchievementMgr i
        {
            get
            {
                if (ins == null)
                {
                    ins = new AchievementMgr();
                }
                return ins;
            }
        }
        #endregion

        #region
        public AchievementItem GetAchieveItem(int nId)
        {
            if (achievementIdItemDict.ContainsKey(nId))
            {
                return achievementIdItemDict[nId];
            }
            return null;
        }
        #endregion

        #region get table from file
        /// <summary>
        /// Returns the achieve_data_json table from the cached file stored under GetFileKey, or
        /// null when either level is absent.
        /// </summary>
        public Hashtable GetAchievementTable()
        {
            Hashtable table = FileMgr.i.GetVal<Hashtable>(GetFileKey(), "achieve_data");
            if (table == null)
            {
                return null;
            }

            Hashtable tempTable = CommonUtils.GetVal<Hashtable>(table, "achieve_data_json");
            if (tempTable != null)
            {
                return tempTable;
            }
            return null;
        }
        #endregion

        #region local data init
        /// <summary>
        /// Loads saved progress from the same cached file; the record parameter is not read, and
        /// ParseDataToRecord writes into record.dataDict.
        /// </summary>
        public void InitLocalData(AchievementRecord record)
        {
            Hashtable table = FileMgr.i.GetVal<Hashtable>(GetFileKey(), "achieve_data");
            if (table == null)
            {
                return;
            }

            Hashtable tempTable = CommonUtils.GetVal<Hashtable>(table, "achieve_data_json");
            if (tempTable!=null)
            {
                ParseLocalData(tempTable);
            }
        }
        
        void ParseLocalData(Hashtable datas)
        {
            ParseDataToRecord(datas);
        }

        #endregion
        /// <summary>
        /// Key shared by GetAchievementTable and InitLocalData to look up the cached achievement
        /// file.
        /// </summary>
        internal string GetFileKey()
        {
            return "achievement";
        }

        /// <summary>
        /// Nulls every collection and the singleton; the old instance's members would then
        /// dereference null, so it must not be used again.
        /// </summary>
        public void GC()
        {
            ltAchievementItem = null;
            achievementIdItemDict = null;
            _record = null;
            achieveActionDataDict = null;
            achieveUIItemDataDict = null;
            tmpAchieveActionDataDict = null;
            ins = null;
        }

        /// <summary>
        /// Advances every achievement tied to the action type. With IsNeedAdd the count is added to
        /// the progress; otherwise it is an absolute value that only raises progress. Items already
        /// at their target are skipped, and an item with no entry yet starts at nCount.
        /// </summary>
        public void UpdateAchievementProgress(ETaskActionType eAchieveType, int nCount, bool IsNeedAdd = true)
        {
            int nTaskType = (int)eAchieveType;
            string strIds = string.Empty;
            // Action types with no registered achievements are ignored.
            if (!achieveActionDataDict.ContainsKey(nTaskType))
            {
                return;
            }
            List<YxWrapItemData> ltData = achieveActionDataDict[nTaskType];
            if (ltData == null)
            {
                return;
            }
            if (ltData.Count <= 0)
            {
                return;
            }
            bool isNeedSend = false;
            // Walks the list from its end, which sets the order of entries in strIds.
            for (int nIdx = ltData.Count - 1; nIdx >=0; nIdx--)
            {
                // data is declared inside the loop, so each delegate below captures its own item.
                AchieveUIItemWrapData data = ltData[nIdx] as AchieveUIItemWrapData;
                if (data == null)
                {
                    continue;
                }

                if (record.dataDict.ContainsKey(data.nID))
                {
                    if(record.dataDict[data.nID].nProgress >= data.item.nTargetNum)
                    {
                        continue;
                    }
                    if (IsNeedAdd)
                    {
                        record.dataDict[data.nID].nProgress += nCount;
                    }
                    else
                    {
                        // Absolute mode never lowers progress: progress 7 with nCount 5 stays 7.
                        if (nCount > record.dataDict[data.nID].nProgress)
                        {
                            record.dataDict[data.nID].nProgress = nCount;
                            isNeedSend = true;
                        }
                    }
                }
                else
                {
                    AchievementData achieveData = new AchievementData();
                    achieveData.nID = data.nID;
                    achieveData.nProgress = nCount;
                    record.dataDict[data.nID] = achieveData;
                }

                // A completed item is reported as id_progress, comma-separated from earlier ones;
                // ids 12 at 5 and 30 at 2 give "12_5,30_2".
                if (record.dataDict[data.nID].nProgress >= data.item.nTargetNum)
                {
                    if (CommonUtils.IsEmpty(strIds))
                    {
                        strIds = CommonUtils.BuildString(strIds, data.nID, "_", record.dataDict[data.nID].nProgress);
                    }
                    else
                    {
                        strIds = CommonUtils.BuildString(strIds, ",", data.nID, "_", record.dataDict[data.nID].nProgress);
                    }
                    // The notice is scheduled on the main thread and waits there until the player
                    // has entered the game.
                    GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto dto)
                    {
                        GameBridge.yxClient.StartCoroutine(WaitEnterGamePop(data.nID));
                    }, null);
                    isNeedSend = true;
                }
                else
                {
                    // Unfinished items of type 1 with non-zero progress are reported too; other
                    // unfinished items change only the local record.
                    if (data.item.nType == 1)
                    {
                        if (record.dataDict[data.nID].nProgress == 0)
                        {
                        }
                        else
                        {
                            if (CommonUtils.IsEmpty(strIds))
                            {
                                strIds = CommonUtils.BuildString(strIds, data.nID, "_", record.dataDict[data.nID].nProgress);
                            }
                            else
                            {
                                strIds = CommonUtils.BuildString(strIds, ",", data.nID, "_", record.dataDict[data.nID].nProgress);
                            }
                            isNeedSend = true;
                        }
                    }
                }
            }
            // When nothing is to be sent the list is still refreshed, so the UI reflects local
            // progress changes.
            if (isNeedSend)
            {
                // In thread-safe mode the send runs at once on the current thread; otherwise it is
                // queued on the main thread with strIds as the argument.
                if (GameBridge.yxClient.isThreadSafeMode)
                {
                    UpdateAchieveVal(strIds);
                }
                else
                {
                    GameBridge.yxClient.DispatchToMainThread(UpdateAchieveVal, strIds);
                }
            }
            else
            {
                GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList("1");
            }
        }

        /// <summary>
        /// Checks once per second whether the player has entered the game, then pops the completion
        /// notice for the id.
        /// </summary>
        IEnumerator WaitEnterGamePop(int id)
        {
            while (!GameBridge.yxClient.IsEnterGame)
            {
                yield return new WaitForSeconds(1f);
            }
            AchievementNoticeUI.PopDoneNotice(id);
        }

        // 领取
        public void ParseRewardData(AchievementDto dto)
        {
            if (dto == null)
            {
                return;
            }

            // The bag, pet and user data in the reply are applied before the achievement is marked
            // as claimed.
            BagMgr.i.ParseDataAndAddItem(dto.resposeJSON.GetRecd<Hashtable>("bag_data"),UserMgr.i.strMyUserId);

            Hashtable petHts = dto.resposeJSON.GetRecd<Hashtable>("pets_data");
            GameBridge.yxClient.logicMgr.GetLogic<PetLogic>().ParsePetsData(dto.resposeJSON, UserMgr.i.MyUserData); // 解析宠物

            Hashtable userHts = dto.resposeJSON.GetRecd<Hashtable>("user_data");
            UserMgr.i.ParseUserData(userHts,true);

            // nStatus 1 marks the reward as claimed, and IsComplete treats that as complete
            // whatever the progress.
            if (record.dataDict.ContainsKey(dto.id))
            {
                record.dataDict[dto.id].nStatus = 1;
            }
            else
            {
                AchievementData achieveData = new AchievementData();
                achieveData.nID = dto.id;
                achieveData.nStatus = 1;
                record.dataDict[dto.id] = achieveData;
            }
            // 奖励获得提示
            AchievementItem item = GetAchieveItem(dto.id);
            // The reward popup appears only when both the definition and its reward item are
            // known; the amount is strRewardNum parsed as an integer.
            if (item != null)
            {
                BaseItem bItem = new BaseItem();
                StdItem stdItem = ItemMgr.i.GetStdItem(item.strRewardId);
                if (stdItem != null)
                {
                    bItem.std = stdItem;
                    GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto receiveDto)
                        { 
                             UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, bItem, string.Empty, CommonUtils.ParseInt(item.strRewardNum));
                        }, null);
                }
            }
            GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList("1");
        }
        // 成就状态变化
        public void ParseUdpData(AchievementDto dto)
        {
            if (dto == null)
            {
                return;            
            }
            // A status-change push carries nothing parsed here; it only triggers a refresh.
            GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList("1");
        }
        // 查看其他人成就数据
        public void ParseOthersGetData(AchievementDto dto)
        {
            if (dto == null)
            {
                return;
            }
            // Replaces the visited user's entries. othersDataDict is cleared first, and if it is
            // null the method returns without refreshing.
            Hashtable table = dto.resposeJSON.GetRecd<Hashtable>("achieve_data");
            if (table == null)
            {
                return;
            }
            Hashtable achieveHashTable = CommonUtils.GetVal<Hashtable>(table, "achieve_data_json");
            if (record != null)
            {
                if (record.othersDataDict == null)
                {
                    return;
                }
                record.othersDataDict.Clear();
            }
            if (achieveHashTable != null)
            {
                IDictionaryEnumerator e = achieveHashTable.GetEnumerator();
                while (e.MoveNext())
                {
                    // Each key is an achievement id as a string, and each value is the entry table
                    // given to AchievementData.Parse; nID is set after Parse.
                    string key = e.Key as string;
                    AchievementData data = new AchievementData();
                    data.Parse(achieveHashTable[key] as Hashtable);
                    data.nID = CommonUtils.ParseInt(key);
                    record.othersDataDict[data.nID] = data;
                }
            }

            GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList("1", dto);
        }
        // 获取
        public void ParseGetData(AchievementDto dto)
        {
            if (dto == null)
            {
                return;
            }
            // Fully replaces the player's own entries. A missing achieve_data returns early, but a
            // missing inner table still leaves the record cleared.
            Hashtable table = dto.resposeJSON.GetRecd<Hashtable>("achieve_data");
            if (table == null)
            {
                return;
            }
            Hashtable achieveHashTable = CommonUtils.GetVal<Hashtable>(table, "achieve_data_json");
            ClearDatas();
            // 解析,保存
            if (achieveHashTable != null)
            {
                ParseDataToRecord(achieveHashTable);
            }
            
            GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList("1", dto);
        }

        /// <summary>
        /// Empties dataDict only when both the record and the dictionary exist.
        /// </summary>
        void ClearDatas()
        {
            if (record != null)
            {
                if (record.dataDict == null)
                {
                    return;
                }
                record.dataDict.Clear();
            }
        }

        void DelDataFromTypeDict(int nID)
        {
        }

        /// <summary>
        /// Later entries with the same parsed id overwrite earlier ones in dataDict.
        /// </summary>
        void ParseDataToRecord(Hashtable table)
        {
            IDictionaryEnumerator e = table.GetEnumerator();
            while (e.MoveNext())
            {
                string key = e.Key as string;
                AchievementData data = new AchievementData();
                data.Parse(table[key] as Hashtable);
                data.nID = CommonUtils.ParseInt(key);
                record.dataDict[data.nID] = data;
            }
        }
        #region udp send update achievement
        /// <summary>
        /// Takes object so it can be passed to DispatchToMainThread; an empty id string sends
        /// nothing.
        /// </summary>
        private void UpdateAchieveVal(object param)
        {
            string strParam = param as string;
            if (CommonUtils.IsEmpty(strParam))
            {
                return;
            }
            AchievementDto dto = GameTool.GetDto<AchievementDto>();
            dto.strUpdateAchieve = strParam;
            AchievementLogic logic = GameBridge.logicMgr.GetLogic<AchievementLogic>();
            logic.UpdateAchieve(dto);
        }
        #endregion

        #region load xml and parse
        /// <summary>
        /// Load callback that hands the loaded object to the xml setter as a string.
        /// </summary>
        public void OnXmlLoaded(string path, string name, object obj, object param)
        {
            xml = obj as string;
        }

        public string xml
        {
            set
            {
                // Only the list is cleared here; achievementIdItemDict is overwritten by id, so
                // definitions absent from a new XML remain in the dictionary.
                ltAchievementItem.Clear();
                XmlNodeList l = XMLFactory.GetChildNodes(value);

                foreach (XmlNode n in l)
                {
                    // Unrecognised attributes are ignored, and missing ones keep the values a new
                    // AchievementItem starts with.
                    AchievementItem achieveItem = new AchievementItem();
                    foreach (XmlAttribute attr in n.Attributes)
                    {
                        switch (attr.Name)
                        {
                            case "id":
                                achieveItem.SetID = CommonUtils.ParseInt(attr.Value);
                                break;
                            case "name":
                                achieveItem.strName = attr.Value;
                                break;
                            case "des":
                                achieveItem.strDesc = attr.Value;
                                break;
                            case "reward":
                                achieveItem.strReward = attr.Value;
                                break;
                            case "action":
                                achieveItem.nActionId = CommonUtils.ParseInt(attr.Value);
                                break;
                            case "val":
                                achieveItem.nTargetNum = CommonUtils.ParseInt(attr.Value);
                                break;
                            case "type":
                                achieveItem.nType = CommonUtils.ParseInt(attr.Value);
                                break;
                        }
                    }
                    nAchievementTotalCount++;
                    ltAchievementItem.Add(achieveItem);
                    // Stored under nID after all attributes are applied; a repeated id replaces
                    // the dictionary entry while the list keeps both.
                    achievementIdItemDict[achieveItem.nID] = achieveItem;
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses the player's own data when the visited user is the player or no one is visited (id
        /// 0), and the visited user's entries otherwise. An entry is complete when claimed (nStatus
        /// 1) or when its progress reaches the definition's target, e.g. progress 10 with target
        /// 10. Ids with no entry are not complete.
        /// </summary>
        public bool IsComplete(int nId)
        {
            if (UserMgr.i.MyUserId == UserMgr.i.curVisitUserId || UserMgr.i.curVisitUserId == 0)
            {
                if (record.dataDict.ContainsKey(nId))
                {
                    if (record.dataDict[nId].nStatus == 1)
                    {
                        return true;
                    }
                    else
                    {
                        // A recorded id that the XML table lacks is not complete.
                        if (achievementIdItemDict.ContainsKey(nId) && record.dataDict[nId].nProgress >= achievementIdItemDict[nId].nTargetNum)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (record.othersDataDict.ContainsKey(nId))
                {
                    if (record.othersDataDict[nId].nStatus == 1)
                    {
                        return true;
                    }
                    else
                    {
                        if (achievementIdItemDict.ContainsKey(nId) && record.othersDataDict[nId].nProgress >= achievementIdItemDict[nId].nTargetNum)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }
    }
}
