/*
 * Keeps the client's park state in one eagerly created instance reached through ParkMgr.i. It
 * tracks block relations between the local user and other players, each player's park activity
 * state, pet data fetched for the park, and interactive prop definitions parsed from XML. Block
 * and state entries are keyed by integer user id, and comparing ids with UserMgr.i.MyUserId tells
 * which side blocked which. Pets load in two steps. InitPetsData hands cached pets to a callback
 * and asks PetLogic for the missing ones, and ParseParkPetsData later sends the reply to that same
 * stored callback, so InitPetsData must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Game.Manager
{
    public class ParkMgr
    {

        //======================================================================进入Park的时间
        public DateTime enterParkTime;

        //====================================================================狗的管理对象
        private CallFunc parkPetscall;
        //============================狗的数据字典, 这里的数据都是浴场用到的数据
        private Dictionary<int, PetData> parkPetDataDict = new Dictionary<int, PetData>();
        // --------======================================================================道具信息
        private Dictionary<int, ParkInterProp> parkInterPropDict = new Dictionary<int, ParkInterProp>();

        /// <summary>
        /// Holds the same props as parkInterPropDict, in XML order. The dictionary keeps only the
        /// last prop for a repeated id, while this list keeps every one. Nothing clears either
        /// collection, so each assignment to parkInterXml adds to them.
        /// </summary>
        private List<ParkInterProp> parkInterPropList = new List<ParkInterProp>();

        private ParkMgr() { }
        private static ParkMgr instance = new ParkMgr();
        public static ParkMgr i
        {
            get { return instance; }
        }
        /// <summary>
        /// Clears block and state data. It then registers the local user as NONE so that
        /// GetParkState for the local user returns NONE instead of ERR.
        /// </summary>
        public void Reset()
        {
            blockedList.Clear();
            blockList.Clear();
            state2UserId.Clear();

            state2UserId[UserMgr.i.MyUserId] = ParkState.NONE;
        }

        /// <summary>
        /// 屏蔽和被屏蔽的对象
        /// </summary>
        private List<int> blockedList = new List<int>();
        /// <summary>
        /// Holds the ids the local user has blocked. blockedList above holds the ids of users who
        /// blocked the local user, as AddBlock fills them.
        /// </summary>
        private List<int> blockList = new List<int>();

        /// <summary>
        /// Maps a user id to that user's ParkState. A user with no entry reads as ERR in
        /// GetParkState.
        /// </summary>
        private Dictionary<int, ParkState> state2UserId = new Dictionary<int, ParkState>();

        public bool IsBlock(int tuserId)
        {
            if (blockedList.Contains(tuserId) || blockList.Contains(tuserId))
                return true;
            return false;
        }

        /// <summary>
        /// Returns true, meaning the interaction should not go ahead, for the local user's own id
        /// or for an id with no park UserData, without alerting. The local user's own block is
        /// checked first, so when both directions hold only FORBID_HINT is shown.
        /// </summary>
        public bool CheckBlockAndHint(int tuserId)
        {
            if (tuserId == UserMgr.i.MyUserId)
            {
                DebugTool.LogError("=====================查询的屏蔽对象是自己");
                return true;
            }
            UserData ud = Park.ins.GetUserData(tuserId.ToString());
            if (ud == null)
            {
                DebugTool.LogError("=====================数据为空");
                return true;
            }
            if (IsMyBlock(tuserId))
            {
                TipMgr.i.Alert(string.Format(LocalLang.FORBID_HINT, ud.m_NickName));
                return true;
            }
            if (IsOtherBlock(tuserId))
            {
                TipMgr.i.Alert(string.Format(LocalLang.FORBIDED_HINT, ud.m_NickName));
                return true;
            }
            return false;
        }
        public bool IsMyBlock(int tuserId)
        {
            if(blockList.Contains(tuserId))
            {
                return true;
            }
            return false;
        }
        public bool IsOtherBlock(int tuserId)
        {
            if(blockedList.Contains(tuserId))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Records a block event in which one side must be the local user. With local id 5,
        /// AddBlock(5, 9) puts 9 in blockList, and AddBlock(9, 5) puts 9 in blockedList. Unlike
        /// AddMyBlock, it does not check for duplicates.
        /// </summary>
        public bool AddBlock(int userId, int tUserId)
        {
            if(userId != UserMgr.i.MyUserId && tUserId != UserMgr.i.MyUserId)
            {
                DebugTool.LogError("===================================添加屏蔽数据不是自己的userId:" + userId + ", tuserId:" + tUserId);
                return false;
            }

            if(userId == UserMgr.i.MyUserId)
            {
                blockList.Add(tUserId);
            }
            else
            {
                blockedList.Add(userId);
            }

            return true;
        }

        /// <summary>
        /// Mirrors AddBlock. With local id 5, (5, 9) removes 9 from blockList and (9, 5) removes 9
        /// from blockedList.
        /// </summary>
        public bool RemoveBlockData(int userId, int tUserId)
        {
            if (userId != UserMgr.i.MyUserId && tUserId != UserMgr.i.MyUserId)
            {
                DebugTool.LogError("===================================移除屏蔽数据不是自己的userId:" + userId + ", tuserId:" + tUserId);
                return false;
            }

            if(userId == UserMgr.i.MyUserId)
            {
                blockList.Remove(tUserId);
            }
            else
            {
                blockedList.Remove(userId);
            }

            return true;
        }

        /// <summary>
        /// Handles a player leaving by clearing both block directions for that id. It also sets the
        /// player's state to NONE, creating the entry if it is absent. An empty id and the local
        /// user's own id are ignored.
        /// </summary>
        public void RemoveBlockData(string strUID)
        {
            if (CommonUtils.IsEmpty(strUID))
            {
                DebugTool.LogError("===================================================移除的人物为空");
                return;
            }
            if (strUID == UserMgr.i.strMyUserId)
            {
                DebugTool.LogError("===================================================自己离开");
                return;
            }
            blockedList.Remove(CommonUtils.ParseInt(strUID));
            blockList.Remove(CommonUtils.ParseInt(strUID));
            state2UserId[CommonUtils.ParseInt(strUID)] = ParkState.NONE;
        }

        //狗管理
        string nNeedUdpPets = string.Empty;
        //初始化Park狗的信息
        public void InitPetsData(List<int> petsIdList, CallFunc initCall)
        {
            // Stored so that ParseParkPetsData can deliver the server reply to the same caller.
            this.parkPetscall = initCall;
            List<PetData> parkPetsDataNewest = new List<PetData>();

            for (int i = 0; i < petsIdList.Count; ++i)
            {
                int nPetId = petsIdList[i];
                // An id of 0 is skipped and neither returned nor requested.
                if (nPetId == 0)
                {
                    continue;
                }
                // Uncached ids are joined with "_" for a single request. For ids [3, 0, 7] with
                // neither 3 nor 7 cached, the request string becomes "3_7".
                if (PetDataMgr.i.GetPetData(nPetId) == null)
                {
                    if (CommonUtils.IsEmpty(nNeedUdpPets))
                        nNeedUdpPets = nPetId.ToString();
                    else
                        nNeedUdpPets = CommonUtils.BuildString(nNeedUdpPets, "_", nPetId.ToString());
                }
                else
                {
                    parkPetsDataNewest.Add(PetDataMgr.i.GetPetData(nPetId));
                }
            }
            // The callback receives only the pets already cached in PetDataMgr. Missing pets reach
            // it later through ParseParkPetsData.
            initCall(parkPetsDataNewest);

            if (!CommonUtils.IsEmpty(nNeedUdpPets))
            {
                PetDto dto = new PetDto();
                dto.strParkPetsId = nNeedUdpPets;
                GameBridge.logicMgr.GetLogic<PetLogic>().GetPets(dto);
            }
            DebugTool.LogError("===========================需要请求数据的狗的Id：" + nNeedUdpPets);
            // The field is only scratch space for one call, so it is emptied for the next call.
            nNeedUdpPets = string.Empty;
        }

        //狗管理
        public void ParseParkPetsData(JSONObject json)
        {
            // The reply's "pets_data" table is keyed by pet id strings. Each parsed pet overwrites
            // any earlier entry in parkPetDataDict, and the list goes to the stored callback on
            // the main thread. It is empty when "pets_data" is absent.
            List<PetData> parkPetsDataNewest = new List<PetData>();
            Hashtable tbTemp = json.GetRecd<Hashtable>("pets_data");
            if (tbTemp != null)
            {
                foreach (string nPetId in tbTemp.Keys)
                {
                    Hashtable tbPetTemp = tbTemp.GetVal<Hashtable>(nPetId);
                    PetData petData = PetDataMgr.i.ParsePetData(tbPetTemp, true);
                    if (petData != null)
                    {
                        parkPetDataDict[petData.m_PetId] = petData;
                        parkPetsDataNewest.Add(petData);
                    }
                }
            }

            //回调逻辑层更新
            GameBridge.yxClient.DispatchToMainThread(delegate(object param)
            {
                parkPetscall(parkPetsDataNewest);
            },
            null);
        }

        /// <summary>
        /// True until a pet has arrived through ParseParkPetsData. InitPetsData reads PetDataMgr
        /// and never fills parkPetDataDict.
        /// </summary>
        public bool IsPetNeedUdp(int nPetId)
        {
            if (!parkPetDataDict.ContainsKey(nPetId))
                return true;
            return false;
        }

        public ParkInterProp GetParkInterProp(int id)
        {
            if (parkInterPropDict.ContainsKey(id))
                return parkInterPropDict[id];
            return null;
        }
        public List<ParkInterProp> GetParkInterPropList()
        {
            return parkInterPropList;
        }

        /// <summary>
        /// Write-only setter. Under each child of the top-level nodes, every node named "item"
        /// becomes one ParkInterProp built from its attributes, and unrecognised attributes are
        /// skipped.
        /// </summary>
        public string parkInterXml
        {
            set
            {
                foreach (XmlNode node1 in XMLFactory.GetChildNodes(value))
                {
                    foreach (XmlNode node in node1.ChildNodes)
                    {
                        if("item".Equals(node.Name))
                        {
                            ParkInterProp inter = new ParkInterProp();
                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                if ("id".Equals(attr.Name))
                                {
                                    inter.id = CommonUtils.ParseInt(attr.Value);
                                }
                                else if ("name".Equals(attr.Name))
                                {
                                    inter.name = attr.Value;
                                }
                                else if ("icon".Equals(attr.Name))
                                {
                                    inter.icon = attr.Value;
                                }
                                else if ("currencyType".Equals(attr.Name))
                                {
                                    // The number is cast straight to the enum, so values outside
                                    // the defined members are kept as they are.
                                    inter.currencyType = (CurrencyType)CommonUtils.ParseInt(attr.Value);
                                }
                                else if ("cost".Equals(attr.Name))
                                {
                                    inter.cost = CommonUtils.ParseInt(attr.Value);
                                }
                                else if ("eventVisibleType".Equals(attr.Name))
                                {
                                    inter.eventVisibleType = (EventVisibleType)CommonUtils.ParseInt(attr.Value);
                                }
                                else if ("chatHintVisibleType".Equals(attr.Name))
                                {
                                    inter.chatHintVisibleType = (ChatHintVisibleType)CommonUtils.ParseInt(attr.Value);
                                }
                                else if ("prefabName".Equals(attr.Name))
                                {
                                    inter.prfabName = attr.Value;
                                }
                                else if ("needFollow".Equals(attr.Name))
                                {
                                    // Only the exact text "1" means true.
                                    inter.needFollow = "1".Equals(attr.Value);
                                }
                                else if ("localPostion".Equals(attr.Name))
                                {
                                    inter.localPostion = CommonUtils.ParseVector3(attr.Value);
                                }
                            }
                            parkInterPropDict[inter.id] = inter;
                            parkInterPropList.Add(inter);
                        }
                    }
                }
            }
        }
        public void AddParkState(int userId)
        {
            state2UserId[userId] = ParkState.NONE;
        }
        /// <summary>
        /// Unregistered users get ERR rather than NONE.
        /// </summary>
        public ParkState GetParkState(int userId)
        {
            if(state2UserId.ContainsKey(userId))
            {
                return state2UserId[userId];
            }
            return ParkState.ERR;
        }
        /// <summary>
        /// Any state other than NONE counts as busy, including ERR for an unregistered user.
        /// </summary>
        public bool IsBusy(int userId)
        {
            ParkState state = GetParkState(userId);
            return ParkState.NONE != state;
        }
        /// <summary>
        /// Alerts only for INTER and FACILITY. Other non-NONE states, ERR among them, return true
        /// without a hint.
        /// </summary>
        public bool CheckBusyAndHint(int userId)
        {
            ParkState state = GetParkState(userId);
            if (ParkState.INTER == state)
                TipMgr.i.Alert(LocalLang.PET_IN_INTER);
            else if (ParkState.FACILITY == state)
                TipMgr.i.Alert(LocalLang.PET_IN_FACILITY);
            return ParkState.NONE != state;
        }
        /// <summary>
        /// Changes only users already registered through AddParkState, Reset or
        /// RemoveBlockData(string), and logs for anyone else.
        /// </summary>
        public void SetParkState(int userId, ParkState state)
        {
            if (state2UserId.ContainsKey(userId))
                state2UserId[userId] = state;
            else
                DebugTool.LogError("===================================当前的玩家不存在:" + userId + ", state:" + state);
        }
        /// <summary>
        /// Only disconnects through SmartLogic and leaves this manager's data untouched, since that
        /// is what Reset is for.
        /// </summary>
        public static void QuitPark()
        {
            GameBridge.logicMgr.GetLogic<SmartLogic>().Disconnect();
        }
        /// <summary>
        /// Lists other players who have pet data in the park. The local user and players whose dog
        /// data is missing are left out.
        /// </summary>
        public List<YxWrapItemData> GetParkPlayerList()
        {
            List<YxWrapItemData> dataList = new List<YxWrapItemData>();
            foreach (UserData ud in Park.userDataDic.Values)
            {
                if (ud.userId == UserMgr.i.MyUserId)
                    continue;

                PetData pd = Park.ins.GetDogData(ud.strUserId);
                if (pd == null)
                    continue;
                ParkPlayerItemData data = new ParkPlayerItemData();
                data.userData = ud;
                data.petData = pd;
                dataList.Add(data);
            }
            return dataList;
        }
        /// <summary>
        /// Adds only to blockList and skips ids already present. blockedList is left unchanged.
        /// </summary>
        public void AddMyBlock(int p)
        {
            if(!blockList.Contains(p))
            {
                blockList.Add(p);
            }
        }

        public void RemoveMyBlock(int p)
        {
            blockList.Remove(p);
        }
    }
}
