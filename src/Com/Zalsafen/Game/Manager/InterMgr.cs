/*
 * Keeps the client's record of interaction (relationship) values between the player's pets and
 * other pets, and also holds the interaction definitions read from XML. The lazily built InterMgr
 * singleton owns one InterRecord; that record maps each own pet id to an InterRecordOnePet, which
 * maps a target pet id to an InterData. Server responses (ParseGet, ParseUpd) fill this structure
 * and then save it. A numeric val becomes a level index through the InterLevels thresholds, and
 * GetRealRelationIndex then lowers it by the pair's state and sex. That index drives level names,
 * icons, list filtering and the task and achievement counts that InterRecordOnePet.Parse reports
 * each time a pet's table is parsed.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Data;
using System.Xml;
using Com.Zalsafen.Common.JSON;
using System.Collections.Generic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
namespace Com.Zalsafen.Game.Manager
{
    public class InterMgr
    {
        public const string FILE_NAME = "inter";

        /// <summary>
        /// Index 2 covers val in [0, 15); InterRecordOnePet.Values leaves out pairs at this index.
        /// </summary>
        public const int NORMAL_LEVEL_INDEX = 2;

        /// <summary>
        /// Ascending lower bounds of level indexes 0..7; GetRelationIndexByVal picks the highest
        /// index whose bound val reaches, so both name arrays below need one entry per threshold.
        /// </summary>
        public static int[] InterLevels = new int[] { -40, -15, 0, 15, 100, 250, 450, 750 };

        /// <summary>
        /// Filled only by the constructor, so it is null until InterMgr.i is first read; its
        /// entries line up with InterLevels and differ from DifferentInterLevelName only at index 6
        /// and 7.
        /// </summary>
        public static string[] SameInterLevelName;

        public static string[] DifferentInterLevelName;

        private static InterMgr instance = null;

        /// <summary>
        /// Key:type
        /// Value:data
        /// </summary>
        private Dictionary<int, Dictionary<int, InterXmlData>> interXmlDic;

        /// <summary>
        /// Created on demand by GetRecord; ParseAllData uses this field directly, so GetRecord must
        /// have run before it clears the record.
        /// </summary>
        private InterRecord record;

        private InterMgr()
        {
            // Outer key is the XML type attribute, inner key the id attribute.
            interXmlDic = new Dictionary<int, Dictionary<int, InterXmlData>>();
            // Rebuilt on every construction, so after GC() and a new InterMgr.i the arrays are
            // read again from LocalLang.
            SameInterLevelName = new string[]{ LocalLang.ENEMY, LocalLang.INDIFFERENCE, LocalLang.NORMAL, LocalLang.FRIEND, LocalLang.GOOD_FRIEND, LocalLang.INTIMAC, LocalLang.FOLLOWER, LocalLang.FOUNDATION_FRIEND };
            DifferentInterLevelName = new string[]{ LocalLang.ENEMY, LocalLang.INDIFFERENCE, LocalLang.NORMAL, LocalLang.FRIEND, LocalLang.GOOD_FRIEND, LocalLang.INTIMAC, LocalLang.IN_LOVING, LocalLang.LOVER };
        }

        /// <summary>
        /// Write-only: each child node of the given XML becomes an InterXmlData filed under its
        /// type and then its id. A later node with the same type and id replaces the earlier one,
        /// and a missing attribute leaves its field at the default 0 or null. Empty input is
        /// ignored.
        /// </summary>
        public string Xml
        {
            set
            {
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                DebugTool.Log(value);
                XmlNodeList nodeList = XMLFactory.GetChildNodes(value);
                foreach (XmlNode node in nodeList)
                {
                    InterXmlData data = new InterXmlData();
                    XmlAttributeCollection attributes = node.Attributes;
                    foreach (XmlAttribute attribute in attributes)
                    {
                        string attrName = attribute.Name;
                        switch(attrName)
                        {
                            case "id":
                                data.id = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "type":
                                data.type = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "cmd":
                                data.cmd = attribute.Value;
                                break;
                            case "val":
                                // A value such as "1,2,3" becomes vals {1, 2, 3}, each piece going
                                // through CommonUtils.ParseInt.
                                string[] valArr = attribute.Value.Split(new char[]{ ',' });
                                data.vals = new int[valArr.Length];
                                for (int i = 0; i < valArr.Length; i++)
                                {
                                    data.vals[i] = CommonUtils.ParseInt(valArr[i]);
                                }
                                break;
                            case "lvl":
                                data.lvl = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "power":
                                data.power = CommonUtils.ParseInt(attribute.Value);
                                break;
                        }
                    }
                    // Creates the inner dictionary the first time a type appears.
                    if(!interXmlDic.ContainsKey(data.type))
                    {
                        interXmlDic[data.type] = new Dictionary<int, InterXmlData>();
                    }
                    interXmlDic[data.type][data.id] = data;
                }
            }
        }

        /// <summary>
        /// Path relative to PrisaLin.rwPath, one file per user id and client native version; for
        /// user id 7 it is "inter/7_" followed by BaseData.clientNativeVer.
        /// </summary>
        public string GetFileName()
        {
            return "inter" + "/" + UserMgr.i.MyUserId + "_" + BaseData.clientNativeVer;
        }

        public string GetFileKey()
        {
            return FILE_NAME;
        }

        /// <summary>
        /// Returns null, not an empty dictionary, for an unknown type.
        /// </summary>
        public Dictionary<int, InterXmlData> GetXmlDataDic(int type)
        {
            if(interXmlDic.ContainsKey(type))
            {
                return interXmlDic[type];
            }
            return null;
        }

        /// <summary>
        /// Lazily creates the single instance; after GC() the next read builds a fresh one with no
        /// XML data and no record.
        /// </summary>
        public static InterMgr i
        {
            get
            {
                if(instance == null)
                {
                    instance = new InterMgr();
                }
                return instance;
            }
        }

        /// <summary>
        /// The record is created empty on first use and kept for the life of this instance.
        /// </summary>
        public InterRecord GetRecord()
        {
            if (record == null)
            {
                record = new InterRecord();
            }
            return record;
        }

        /// <summary>
        /// Registers the per-user file with FileMgr and restores the stored table only when it was
        /// written on the same day as the current server time. In that case the stored data is
        /// parsed with clearData true and replaces what the record held. Otherwise lastFreshTime is
        /// set to DateTime.MinValue.
        /// </summary>
        private void InitLocalData(InterRecord record)
        {
            FileMgr.i.AddFile(GetFileKey(), PrisaLin.rwPath + GetFileName());
            Hashtable table = FileMgr.i.GetVal<Hashtable>(GetFileKey(), "inter_data");
            if (table == null)
            {
                record.lastFreshTime = DateTime.MinValue;
                return;
            }
            string gmtCreateStr = CommonUtils.GetVal<string>(table, "gmt_create");
            DateTime oriFreshTime = CommonUtils.DateParse(gmtCreateStr);
            Hashtable hashtable = CommonUtils.GetVal<Hashtable>(table, "inter_data");
            if (CommonUtils.IsSameDay(oriFreshTime, BaseData.nowServerDateTime))
            {
                ParseAllData(hashtable, true);
                record.lastFreshTime = oriFreshTime;
            }
            else
            {
                record.lastFreshTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// A missing pair is created with default values, marked fromLocal "false" and registered
        /// in the record, so even a plain read adds an entry.
        /// </summary>
        public InterData GetInterData(int petId, int tPetId)
        {
            InterRecord record = GetRecord();
            InterData data = null;
            if (record.interDict.ContainsKey(petId) && record.interDict[petId].ContainsKey(tPetId))
            {
                data = record.interDict[petId][tPetId];
            }
            else
            {
                data = new InterData();
                data.petId = petId;
                data.tPetId = tPetId;
                data.fromLocal = "false";
                GetInterRecordOnePet(petId)[tPetId] = data;
            }
            return data;
        }

        /// <summary>
        /// Returns the InterLevel member whose numeric value equals the real relation index, and
        /// falls back to InterLevel.NORMAL when none matches.
        /// </summary>
        public InterLevel GetInterLevel(int petId, int tPetId)
        {
            InterData data = GetInterData(petId, tPetId);
            int index = GetRealRelationIndex(data);
            foreach (InterLevel inter in System.Enum.GetValues(typeof(InterLevel)))
            {
                if ((int)inter == index)
                {
                    return inter;
                }
            }
            return InterLevel.NORMAL;
        }

        /// <summary>
        /// Returns an empty string for null or non-InterData input. Otherwise the index selects
        /// from the same-sex or the different-sex name array, so same-sex and mixed pairs at index
        /// 6 and 7 get different names.
        /// </summary>
        public string GetInterLevelName(YxWrapItemData data)
        {
            string result = string.Empty;
            if (data == null || !(data is InterData))
            {
                return result;
            }
            InterData interData = data as InterData;
            DebugTool.LogError("------------------------------------GetInterLevelName: tPetId:" + interData.petData.m_PetId + ", tPetId:" + interData.tPetData.m_PetId);
            int index = GetRealRelationIndex(interData);
            if (index >= 0)
            {
                if (interData.IsSameSex)
                {
                    return SameInterLevelName[index];
                }
                else
                {
                    return DifferentInterLevelName[index];
                }
            }
            return result;
        }

        /// <summary>
        /// Scans thresholds from the top down and returns the first index whose bound val reaches.
        /// Val 20 gives 3 (15 ≤ 20 &lt; 100) and val 800 gives 7. Val -50 meets no bound and falls
        /// through to 0, the same result as -40.
        /// </summary>
        public int GetRelationIndexByVal(int val)
        {
            for (int i = InterLevels.Length - 1; i >= 0; i--)
            {
                if (val >= InterLevels[i])
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Caps the val-based index by the pair's state: index 7 needs state 6 or more, otherwise
        /// it drops to 6. For mixed-sex pairs, index 6 also needs state 3 or more, otherwise it
        /// drops to 5. With val 800 and state 2, a mixed pair goes from 7 to 6 to 5, while a
        /// same-sex pair stays at 6.
        /// </summary>
        public int GetRealRelationIndex(InterData interData)
        {
            int index = GetRelationIndexByVal(interData.val);
            if (index == 7 && interData.state < 6)
            {
                index--;
            }
            if (interData.IsSameSex)
            {

            }
            else
            {
                if (index == 6 && interData.state < 3)
                {
                    index--;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns an empty string when either argument is null or data is not InterData; otherwise
        /// GameTool builds the sprite name from the index and a same-sex flag.
        /// </summary>
        public string GetRelationIconSpriteName(YxWrapItemData data, PetData petData)
        {
            string spriteName = string.Empty;
            if (petData == null || data == null || !(data is InterData))
            {
                return spriteName;
            }
            InterData interData = data as InterData;
            int index = GetRealRelationIndex(interData);
            if (index >= 0)
            {
                if (interData.IsSameSex)
                {
                    return GameTool.GetRelationIconSpriteName(index, true);
                }
                else
                {
                    if (index == 6 && interData.state < 3)
                    {
                        index--;
                    }
                    return GameTool.GetRelationIconSpriteName(index, false);
                }
            }
            return spriteName;
        }

        /// <summary>
        /// An unknown pet id gets a new, empty InterRecordOnePet that is tagged with the current
        /// user id and stored in the record.
        /// </summary>
        public InterRecordOnePet GetInterRecordOnePet(int petId)
        {
            InterRecord record = GetRecord();
            if (record.interDict.ContainsKey(petId))
            {
                return record.interDict[petId];
            }
            record.interDict[petId] = new InterRecordOnePet();
            record.interDict[petId].petId = petId;
            record.interDict[petId].userId = UserMgr.i.MyUserId;
            return record.interDict[petId];
        }

        /// <summary>
        /// Looks up or creates the pair keyed by the table's pets_id and lets InterData.Parse fill
        /// it. It then sets petId after Parse, so the entry's petId matches the per-pet dictionary
        /// it sits in. Returns null only for a null table.
        /// </summary>
        public InterData ParseSingleInterData(Hashtable interTab, int petId)
        {
            if (interTab == null)
            {
                return null;
            }
            int tPetId = CommonUtils.GetVal<int>(interTab, "pets_id");
            InterData interData = GetInterData(petId, tPetId);
            interData.Parse(interTab);
            interData.petId = petId;
            return interData;
        }

        /// <summary>
        /// Ignores responses without an inter_data table; otherwise merges them into the record
        /// without clearing it.
        /// </summary>
        public void ParseGetFromPingPong(BaseDto interDto)
        {
            Hashtable tab = interDto.resposeJSON.GetRecd<Hashtable>("inter_data");
            if(tab == null)
            {
                return;
            }
            DebugTool.LogError("================================ParseGetFromPingPong interDto.resposeJSON:" + interDto.resposeJSON.ToString());
            ParseGet(interDto, false);
        }

        /// <summary>
        /// With allData true the record is cleared before parsing, giving a full replacement; with
        /// false the data is merged. lastFreshTime is stamped with server time and the record saved
        /// even when the response has no inter_data table.
        /// </summary>
        public void ParseGet(BaseDto interDto, bool allData)
        {
            DebugTool.LogError("=================================ParseGet:" + interDto.resposeJSON.RecdDataJosn);
            Hashtable interTable = interDto.resposeJSON.GetRecd<Hashtable>("inter_data");
            InterRecord record = GetRecord();
            if (interTable != null)
            {
                ParseAllData(interTable, allData);
            }
            record.lastFreshTime = BaseData.nowServerDateTime;
            record.Save();
        }

        /// <summary>
        /// Each key is a pet id string; ids of pets the current user does not own are skipped, so
        /// other users' pets never enter the record.
        /// </summary>
        private void ParseAllData(Hashtable interTable, bool clearData)
        {
            if (interTable == null)
            {
                return;
            }
            if (clearData)
            {
                record.Clear();
            }
            foreach (string petIdStr in interTable.Keys)
            {
                int petId = CommonUtils.ParseInt(petIdStr);
                if (!UserMgr.i.MyUserData.ContainsMyPet(petId))
                {
                    continue;
                }
                InterRecordOnePet onePetRecord = GetInterRecordOnePet(petId);
                onePetRecord.Parse(interTable[petIdStr] as Hashtable);
            }
        }

        /// <summary>
        /// Deletes by the owning pet id and the target's PetData id; a null DTO or a DTO without
        /// interData is ignored.
        /// </summary>
        public void Del(InterDto interDto)
        {
            if(interDto == null || interDto.interData == null)
            {
                return;
            }
            Del(interDto.interData.petId, interDto.interData.tPetData.m_PetId);
        }

        /// <summary>
        /// GetInterRecordOnePet creates an empty per-pet record when none exists. The record is
        /// saved after the removal attempt whether or not the target was present.
        /// </summary>
        public void Del(int petId, int tPetId)
        {
            InterRecordOnePet record = GetInterRecordOnePet(petId);
            if (record != null)
            {
                record.Del(tPetId);
                InterRecord allRecord = GetRecord();
                allRecord.Save();
            }
        }

        /// <summary>
        /// Applies a pushed update for one pet, dropping it unless the pet belongs to the current
        /// user. For an owned pet, the per-pet record is parsed only when inter_data_json is
        /// present, and the record is saved in either case.
        /// </summary>
        public void ParseUpd(JSONObject json)
        {
            Hashtable interObj = json.GetRecd<Hashtable>("inter_data");
            if(interObj == null)
            {
                return;
            }
            int petId = CommonUtils.GetVal<int>(interObj, "pets_id");
            int userId = CommonUtils.GetVal<int>(interObj, "user_id");
            DebugTool.LogError("====================================接收到更新互动关系的通知petId:" + petId + ", userId:" + userId + ", receveData:" + json.RecdDataJosn);
            if (!UserMgr.i.MyUserData.ContainsMyPet(petId))
            {
                DebugTool.LogError("====================================接收到更新消息狗不是自己的:" + userId);
                return;
            }
            Hashtable interDataTable = CommonUtils.GetVal<Hashtable>(interObj, "inter_data_json");
            if(interDataTable != null)
            {
                InterRecordOnePet onePetRecord = GetInterRecordOnePet(petId);
                // Passes the whole inter_data object, whose top level carries pets_id, user_id and
                // inter_data_json, the layout InterRecordOnePet.Parse reads.
                onePetRecord.Parse(interObj);
            }
            InterRecord record = GetRecord();
            record.Save();
        }

        public void Save()
        {
            InterRecord record = GetRecord();
            record.Save();
        }

        /// <summary>
        /// Highest real relation index between any of the user's pets and any pet of the visited
        /// user; returns 0 when nothing matches or no visit data is loaded.
        /// </summary>
        public int GetMaxInterLevelBetweenVisit()
        {
            int index = 0;
            InterRecord record = GetRecord();
            foreach (InterRecordOnePet onePetRecord in record.interDict.Values)
            {
                foreach (InterData interData in onePetRecord.interDataByPetId.Values)
                {
                    if (UserMgr.i.MyUserData.ContainsMyPet(interData.petId) && UserMgr.i.VisitData != null && UserMgr.i.VisitData.ContainsMyPet(interData.tPetId))
                    {
                        int indexItem = GetRealRelationIndex(interData);
                        if (indexItem > index)
                        {
                            index = indexItem;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Only drops the singleton reference; the next InterMgr.i builds a new instance and
        /// rebuilds the static name arrays.
        /// </summary>
        public void GC()
        {
            instance = null;
        }

        /// <summary>
        /// True when either pet of the pair already has a partner; a null argument is logged and
        /// treated as false.
        /// </summary>
        public bool HasPartner(InterData interData)
        {
            if(interData == null)
            {
                DebugTool.LogError("=======================================互动数据为空");
                return false;
            }
            return interData.petData.HasPartner || interData.tPetData.HasPartner;
        }
    }

    /// <summary>
    /// Interaction entries of one own pet, keyed by target pet id, with conversion to and from the
    /// server's table layout.
    /// </summary>
    public class InterRecordOnePet
    {
        public Dictionary<int, InterData> interDataByPetId;

        public int petId;

        public int userId;
        
        public InterRecordOnePet()
        {
            interDataByPetId = new Dictionary<int, InterData>();
        }

        public bool ContainsKey(int petId)
        {
            return interDataByPetId.ContainsKey(petId);
        }

        /// <summary>
        /// Reading a missing target gives null instead of throwing; assigning adds or replaces.
        /// </summary>
        public InterData this[int petId]
        {
            get
            {
                return interDataByPetId.ContainsKey(petId) ? interDataByPetId[petId] : null;
            }
            set
            {
                interDataByPetId[petId] = value;
            }
        }

        /// <summary>
        /// Builds a new list on each read and leaves out pairs at the NORMAL level index.
        /// </summary>
        public List<YxWrapItemData> Values
        {
            get
            {
                List<YxWrapItemData> result = new List<YxWrapItemData>();
                foreach (InterData interData in interDataByPetId.Values)
                {
                    int index = InterMgr.i.GetRealRelationIndex(interData);
                    if (index == InterMgr.NORMAL_LEVEL_INDEX)
                    {
                        continue;
                    }
                    result.Add(interData);
                }
                return result;
            }
        }

        /// <summary>
        /// Parses every target entry, each one also registered through
        /// InterMgr.ParseSingleInterData, and tallies relations by real index. Index 5 or more
        /// counts as intimate, 3 or more as friendship, and 6 or more for
        /// E_INTIMATE_WITH_PET_AND_MAX_VALUE. The totals go to TaskMgr and AchievementMgr after the
        /// loop and cover this one pet only.
        /// </summary>
        public void Parse(Hashtable hashtable)
        {
            if(hashtable == null)
            {
                return;
            }
            petId = CommonUtils.GetVal<int>(hashtable, "pets_id");
            userId = CommonUtils.GetVal<int>(hashtable, "user_id");
            Hashtable interDataTable = CommonUtils.GetVal<Hashtable>(hashtable, "inter_data_json");
            if (interDataTable != null)
            {
                int intimateCnt = 0;
                int foundationFriendCnt = 0;
                int foundationFriendWithMaxVal = 0;
                foreach (string id in interDataTable.Keys)
                {
                    InterData data = InterMgr.i.ParseSingleInterData(interDataTable[id] as Hashtable, petId);
                    // A null entry keeps index 0 and adds to none of the counters.
                    int realIndex = 0;
                    if (data != null)
                    {
                        realIndex = InterMgr.i.GetRealRelationIndex(data);
                    }
                    if (realIndex >= 5)
                    {
                        intimateCnt++;
                    }
                    if (realIndex >= 3)
                    {
                        foundationFriendCnt++;
                    }
                    if (data != null)
                    {
                        // Uses the raw val index without the state caps, so a pair whose val lies
                        // in [450, 750) triggers the E_SAY_LOVE task while its state is below 7.
                        int relationIndex = InterMgr.i.GetRelationIndexByVal(data.val);
                        // 已经恋人了 但是表白状态还没有被消除掉
                        if (relationIndex == 6 && data.state < 7)
                        {
                            TaskMgr.i.AddTriggerTaskToCurrent(ETaskActionType.E_SAY_LOVE, 2, false);
                        }
                    }
                    if (realIndex >= 6)
                    {
                        foundationFriendWithMaxVal++;
                    }
                }
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_INTIMATE_WITH_PET, intimateCnt, false);
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_INTIMATE_WITH_PET, intimateCnt, false);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_INTIMATE_WITH_PET_AND_MAX_VALUE, foundationFriendWithMaxVal, true);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_GET_FRIENDSHIP, foundationFriendCnt, false);
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_GET_FRIENDSHIP, foundationFriendCnt, false);
            }
        }

        /// <summary>
        /// Mirrors Parse: it writes pets_id, user_id and inter_data_json, the last keyed by target
        /// pet id and holding each InterData's own table.
        /// </summary>
        public Hashtable ToTable()
        {
            Hashtable table = new Hashtable();
            table["pets_id"] = petId;
            table["user_id"] = userId;
            Hashtable attrTable = new Hashtable();
            foreach (int tmpPetId in interDataByPetId.Keys)
            {
                attrTable[tmpPetId] = interDataByPetId[tmpPetId].ToTable();
            }
            table["inter_data_json"] = attrTable;
            return table;
        }

        /// <summary>
        /// Removing an absent target does nothing.
        /// </summary>
        public void Del(int p)
        {
            if (interDataByPetId.ContainsKey(p))
            {
                interDataByPetId.Remove(p);
            }
        }
    }

    /// <summary>
    /// One configured interaction definition, grouped in InterMgr by type and then by id.
    /// </summary>
    public class InterXmlData
    {
        /// <summary>
        /// 类别类型 1-热爱 2-触碰 3-讨厌
        /// </summary>
        public int type;

        /// <summary>
        /// 类别id 1,2,3... 
        /// </summary>
        public int id;

        /// <summary>
        /// 类别值 怎样的动作 {1,2 | 3}
        /// </summary>
        public int[] vals;

        /// <summary>
        /// 生效的参数 对应上面的vals 
        /// </summary>
        public string cmd;

        /// <summary>
        /// 生效的参数 对应上面的vals 1,2,3   
        /// </summary>
        public int lvl;

        /// <summary>
        /// 该操作对应时出的数值是随机的 目前是通过power来共同确定的
        /// </summary>
        public int power;

        public override string ToString()
        {
            return "id:" + id + ", type :" + type + ", cmd: " + cmd + ", lv1: "  +  lvl  + ", power:" + power + ", vals:" +  GameTool.getArrToString(vals);
        }
    }
}
