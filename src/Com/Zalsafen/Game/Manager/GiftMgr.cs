/*
 * Keeps a gift catalog loaded from XML and filtered by player level and relationship state. It
 * also keeps a history of gift records, persisted per user, merged from server responses and kept
 * newest-first up to 200 entries. Gifts that arrive in messages wait in a pending map until their
 * sender's pet data is known; senders are requested one user at a time. Once a sender's pet is
 * cached, ToCheckGift moves the gift into an id-sorted ready queue and asks the house to check
 * gifts. InitMessagerDog then spawns that pet carrying an envelope, flowers or a gift box.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager {
    public class GiftMgr {
        /// <summary>
        /// Used as the folder prefix of both the storage key and the on-disk path.
        /// </summary>
        const string FILE_NAME = "fresh_news_gift";
        /// <summary>
        /// In minutes; NeedUpdateUI compares it with whole elapsed minutes.
        /// </summary>
        const int REQUEST_MAX_INTERVAL = 5;
        const int COUNT_LIMIT = 200;
        /// <summary>
        /// RequestPetsData leaves its loop once requestUserIds holds this many ids.
        /// </summary>
        private const int MAX_REQUEST_PET_NUM = 1;
        #region 单例
        private static GiftMgr _i;
        List<BagItem> giftList = new List<BagItem>();
        /// <summary>
        /// Each catalog item is stored here twice, under its key and under its bare sId, so GetItem
        /// accepts either form.
        /// </summary>
        Dictionary<string, BagItem> giftDict = new Dictionary<string, BagItem>();
        /// <summary>
        /// Makes the first NeedUpdateUI call of each instance return true.
        /// </summary>
        bool isFirstTime = true;

        /// <summary>
        /// Created lazily with no locking; GC clears the instance so the next access builds a fresh
        /// one with empty state.
        /// </summary>
        public static GiftMgr i {
            get {
                if (_i == null) {
                    _i = new GiftMgr();
                }
                return _i;
            }
        }

        GiftMgr() {
            toRemoveIDs = new List<string>();
        }

        #endregion
        #region Gift Data
        /// <summary>
        /// Replaces the whole catalog: each child node becomes one BagItem and unknown attribute
        /// names are ignored. Shop data, when present, then overrides the XML price and currency.
        /// </summary>
        public string Xml {
            set {
                giftList.Clear();
                giftDict.Clear();

                XmlNode node = (XmlNode)XMLFactory.ParseXML(value);
                foreach (XmlNode itemNode in node.ChildNodes) {
                    BagItem item = new BagItem();
                    foreach (XmlAttribute att in itemNode.Attributes) {
                        switch (att.Name) {
                            case "item_id":
                                item.sId = att.Value;
                                // Parses the id as hexadecimal, so "1A" gives 26; a non-hex id
                                // makes Convert throw FormatException.
                                item.nId = Convert.ToInt32(item.sId, 16);
                                break;
                            case "price":
                                item.giftPrice = CommonUtils.ParseInt(att.Value);
                                break;
                            case "price_type":
                                // Only the exact value "1" marks a cash price.
                                item.giftIsCash = att.Value == "1";
                                break;
                            case "top":
                                // An empty top list falls back to a one-element array holding the
                                // item's own id; "a,b" gives ["a","b"].
                                if (CommonUtils.IsEmpty(att.Value)) {
                                    item.giftTops = new string[] { item.sId };
                                } else {
                                    item.giftTops = att.Value.Split(new char[] { ',' });
                                }
                                break;
                            case "btm":
                                // When btm is empty, giftBtms is left as it was.
                                if (!CommonUtils.IsEmpty(att.Value)) {
                                    item.giftBtms = att.Value.Split(new char[] { ',' });
                                }
                                break;
                            case "con":
                                item.giftCon = CommonUtils.ParseInt(att.Value);

                                break;
                            case "con_only":
                                item.giftConOnly = CommonUtils.ParseInt(att.Value);
                                break;
                            case "lvl":
                                item.giftLvl = CommonUtils.ParseInt(att.Value);
                                break;
                        }
                    }
                    // idx is fixed at 0, so an item "abc" gets the key "abc_0".
                    item.idx = 0;
                    item.key = item.sId + "_" + item.idx;
                    item.isGift = true;
                    item.std = ItemMgr.i.GetStdItem(item.sId);
                    // A missing standard item is only logged; the item is still added to the
                    // catalog.
                    if (item.std == null) {
                        DebugTool.LogError("===========================================为空了:" + item.sId);
                    }
                    ShopItem shopItem = ShopMgr.i.GetData(item.sId.ToString());
                    if (shopItem != null) {
                        // The shop entry wins over the XML: cash means the shop currency is Bone,
                        // and the level is taken from the standard item only when one exists.
                        item.giftIsCash = shopItem.currencyType == CurrencyType.Bone;
                        item.giftPrice = (int)shopItem.price;
                        if (item.std != null) {
                            item.giftLvl = item.std.level;
                        }
                    }
                    giftList.Add(item);
                    // A later node with the same id overwrites the map entries, but both items
                    // stay in giftList.
                    giftDict[item.key] = item;
                    giftDict[item.sId] = item;
                }
            }
        }

        public BagItem GetItem(string itemId) {
            if (!giftDict.ContainsKey(itemId)) {
                return null;
            }
            return giftDict[itemId];
        }

        /// <summary>
        /// Items above the player's level are always skipped. For FROM_INTER, items with giftCon 0
        /// are always kept; other items are kept only when giftConOnly matches a value derived from
        /// the current interaction. Every other gift type keeps all items except those with giftCon
        /// 1.
        /// </summary>
        public List<BagItem> GetItems(GiftType giftType) {
            List<BagItem> items = new List<BagItem>();
            for (int i = 0; i < giftList.Count; i++) {
                BagItem item = giftList[i];
                if (UserMgr.i.MyUserData.m_nLv < item.giftLvl) {
                    continue;
                }
                if (giftType == GiftType.FROM_INTER) {
                    if (item.giftCon == 0) {
                        //通用礼物
                        items.Add(item);
                    } else {
                        // Stays -1 unless the state or relation sets it, so such items then match
                        // only a giftConOnly of -1.
                        int conOnly = -1;
                        //如果是拜访过的人，根据互动状态判断
                        switch (GiftUI.tInterData.state) {
                            case 1: //对方申请你为配偶
                            case 2:  //你申请对方为配偶
                                conOnly = 15;
                                break;
                            case 3: //对方申请你为情侣
                            case 4: //你申请对方为情侣
                            case 5: //你们已经为情侣
                                conOnly = 16;
                                break;
                        }

                        //如果是好友 根据关系值判断
                        if (GiftUI.tInterData.state == 0) {
                            //当前关系值
                            int val = InterMgr.i.GetRealRelationIndex(GiftUI.tInterData);
                            // For state 0 the relation index decides: 5 gives 15, 6 gives 16, and
                            // any other index leaves -1.
                            if (val == 5) {
                                conOnly = 15;
                            } else if (val == 6) {
                                conOnly = 16;
                            }
                        }
                        //如果是同一类型的 添加
                        if (item.giftConOnly == conOnly) {
                            items.Add(item);
                        }

                    }
                } else {
                    if (item.giftCon == 1) {
                        continue;
                    }
                    items.Add(item);
                }
            }
            return items;
        }

        #endregion



        /// <summary>
        /// Loaded from storage on first use by GetRecord and cached afterwards.
        /// </summary>
        SendGiftRecord record;

        public SendGiftRecord GetRecord() {
            if (record != null) {
                return record;
            }
            record = new SendGiftRecord();
            InitLocalData(record);

            return record;
        }

        public int GetMaxId() {
            SendGiftRecord record = GetRecord();
            return record.maxId;
        }

        /// <summary>
        /// Set by ParseMsgData from message data; separate from the stored record's maxId.
        /// </summary>
        public int GetNewMaxId() {
            return newMaxId;
        }

        /// <summary>
        /// Returns true when the record was never refreshed, on the first call of this instance, or
        /// after more than 5 whole minutes; 5 min 59 s truncates to 5 and gives false.
        /// </summary>
        public bool NeedUpdateUI() {

            SendGiftRecord record = GetRecord();

            int subMinutes = (int)(DateTime.Now - record.lastFreshTime).TotalMinutes;

            DebugTool.Log("------------------------------subMinutes:" + subMinutes);

            bool needFresh = record.lastFreshTime == DateTime.MinValue ? true : (isFirstTime || subMinutes > REQUEST_MAX_INTERVAL);
            // Cleared on every call, so only the first call benefits from it.
            isFirstTime = false;

            return needFresh;

        }

        /// <summary>
        /// Registers the storage file first, because FileMgr reads under that key. The record is
        /// marked init even when nothing is stored.
        /// </summary>
        public void InitLocalData(SendGiftRecord record) {
            InitFiles();
            Hashtable hashtable = FileMgr.i.GetVal<Hashtable>(GetFileKey(), "gift_data");

            record.init = true;

            if (hashtable == null) {
                return;
            }

            string strTime = CommonUtils.GetVal<string>(hashtable, "gmt_create");
            record.maxId = CommonUtils.GetVal<int>(hashtable, "max_id");

            record.lastFreshTime = CommonUtils.DateParse(strTime);

            Hashtable datas = CommonUtils.GetVal<Hashtable>(hashtable, "gift_data_json");
            if (datas != null) {
                ParseDatas(datas, record.datas);
            }
        }

        /// <summary>
        /// Merges entries into listData, which is kept in descending id order. Entries whose userId
        /// is 0 or whose item has no standard data are skipped. With [9,5,2], a new id 6 is
        /// inserted at index 1, giving [9,6,5,2]; an existing id 5 is replaced in place.
        /// </summary>
        void ParseDatas(Hashtable datas, List<GiftData> listData) {
            foreach (string key in datas.Keys) {
                GiftData giftData = new GiftData();
                giftData.Parse(datas[key] as Hashtable);

                if (giftData.userData.userId == 0 || ItemMgr.i.GetStdItem(giftData.itemId) == null) {
                    continue;
                }

                bool isInserted = false;
                //从最后到前排序插入
                for (int i = 0; i < listData.Count; i++) {
                    if (giftData.id > listData[i].id) {
                        isInserted = true;
                        listData.Insert(i, giftData);
                        break;
                    } else if (listData[i].id == giftData.id) {
                        isInserted = true;
                        listData[i] = giftData;
                        break;
                    }
                }
                if (!isInserted) {
                    listData.Add(giftData);
                }

                // Trimming after each insert drops the tail, which holds the smallest ids.
                if (listData.Count > COUNT_LIMIT) {
                    //超过限制数 删除多余数据
                    int removeCount = listData.Count - COUNT_LIMIT;
                    listData.RemoveRange(COUNT_LIMIT, removeCount);
                }

            }
        }

        /// <summary>
        /// The path adds the client native version to the user id; the key does not.
        /// </summary>
        string GetFileName() {
            return FILE_NAME + "/" + UserMgr.i.MyUserId + "_" + BaseData.clientNativeVer;
        }
        internal string GetFileKey() {
            return FILE_NAME + "/" + UserMgr.i.MyUserId;
        }

        public void InitFiles() {
            FileMgr.i.AddFile(GetFileKey(), PrisaLin.rwPath + GetFileName());
        }
        List<string> toRemoveIDs; //待处理因非法数据出现的物品ID
        /// <summary>
        /// Applies a server response: it updates maxId, merges the records, stamps the refresh
        /// time, saves, and then hands bag_data to BagMgr. A null dto or missing gift_data leaves
        /// everything unchanged, including the refresh time.
        /// </summary>
        public void ParseData(GiftDto giftDto) {
            if (giftDto == null) {
                return;
            }

            Hashtable messageStateData = giftDto.resposeJSON.GetRecd<Hashtable>("gift_data");
            if (messageStateData == null) {
                return;
            }

            SendGiftRecord giftData = GetRecord();
            giftData.maxId = CommonUtils.GetVal<int>(messageStateData, "max_id");

            Hashtable datas = CommonUtils.GetVal<Hashtable>(messageStateData, "gift_data_json");
            toRemoveIDs.Clear();
            if (datas != null) {
                ParseDatas(datas, giftData.datas);
            }
            giftData.lastFreshTime = DateTime.Now;
            giftData.Save();
            //顺便解析下gift的道具
            BagMgr.i.ParseDataAndAddItem(giftDto.resposeJSON.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId);
        }


        public void GC() {
            _i = null;
        }

        /// <summary>
        /// Skips null gifts, items for which ItemMgr.i.HasItem is false, and ids already in the
        /// ready queue; otherwise it stores or overwrites the gift by id in the pending map.
        /// </summary>
        void AddGiftData(GiftData giftData) {
            if (giftData == null) {
                return;
            }

            if (!ItemMgr.i.HasItem(giftData.itemId)) {
                return;
            }
            if (readyGift.ContainsKey(giftData.id)) {
                return;
            }
            giftsRecDict[giftData.id] = giftData;
        }

        private int newMaxId;
        /// <summary>
        /// Records newMaxId even when no gift list follows; DealNextGift runs only when
        /// gift_data_json is present.
        /// </summary>
        public void ParseMsgData(BaseDto dto) {

            Hashtable table = dto.GetRecd<Hashtable>("gift_data");

            if (table == null) {
                return;
            }

            newMaxId = CommonUtils.GetVal<int>(table, "max_id");

            Hashtable datas = CommonUtils.GetVal<Hashtable>(table, "gift_data_json");

            if (datas != null) {
                foreach (Hashtable data in datas.Values) {
                    GiftData giftData = new GiftData();
                    giftData.Parse(data);

                    AddGiftData(giftData);
                }

                DealNextGift();
            }
        }

        /// <summary>
        /// Promotes pending gifts whose sender pet is already cached; if any are still pending, it
        /// schedules a pet request on the main thread.
        /// </summary>
        public void DealNextGift() {
            ToCheckGift();
            if (giftsRecDict.Count > 0) {
                GameBridge.yxClient.DispatchToMainThread(param => {
                    RequestPetsData();
                }, null);
            }
        }

        /// <summary>
        /// The ready queue is sorted by ascending id, so this returns the smallest id without
        /// removing it.
        /// </summary>
        public GiftData GetFirstData() {
            if (readyGift.Count > 0) {
                GiftData data = readyGift.Values[0];
                return data;
            }
            return null;
        }
        /// <summary>
        /// Gifts waiting for sender pet data, keyed by gift id.
        /// </summary>
        Dictionary<int, GiftData> giftsRecDict = new Dictionary<int, GiftData>();
        /// <summary>
        /// Gifts whose sender pet is cached, ordered by gift id.
        /// </summary>
        SortedList<int, GiftData> readyGift = new SortedList<int, GiftData>();
        /// <summary>
        /// Sender ids already requested; entries are added here but not removed in this file.
        /// </summary>
        List<int> requestUserIds = new List<int>();
        /// <summary>
        /// Cached pet data keyed by its owner's user id.
        /// </summary>
        Dictionary<int, PetData> petData2UserId = new Dictionary<int, PetData>();
        /// <summary>
        /// Joins new sender ids with underscores, such as "12_34", skipping senders already
        /// requested or already cached. The request goes out through PetLogic only when at least
        /// one id was collected.
        /// </summary>
        public void RequestPetsData() {
            string ids = string.Empty;
            foreach (GiftData data in giftsRecDict.Values) {
                DebugTool.LogError("---------------------------------" + data.ToString());
                if (requestUserIds.Contains(data.userData.userId)) {
                } else if (petData2UserId.ContainsKey(data.userData.userId)) {

                    DebugTool.LogError("--------Erro ContainsKey-------------------------" + data.ToString());
                } else {
                    requestUserIds.Add(data.userData.userId);

                    if (CommonUtils.IsEmpty(ids)) {
                        ids = data.userData.userId.ToString();
                    } else {
                        ids = CommonUtils.BuildString(ids, "_", data.userData.userId.ToString());
                    }
                }

                if (requestUserIds.Count >= MAX_REQUEST_PET_NUM) {
                    break;
                }
            }


            if (!CommonUtils.IsEmpty(ids)) {
                PetDto dto = new PetDto();
                dto.strUserId = ids;
                GameBridge.logicMgr.GetLogic<PetLogic>().GetPetsByUserId(dto);
            }
            ids = string.Empty;
        }

        /// <summary>
        /// Caches each parsed pet under its owner's userId and then promotes waiting gifts. A
        /// response without pets_data falls back to DealNextGift.
        /// </summary>
        public void ParseGiftPetsData(JSONObject json) {
            Hashtable petDatas = json.GetRecd<Hashtable>("pets_data");

            if (petDatas != null) {
                DebugTool.LogError("------------------------------------------------ParseGiftPetsData " + json.RecdDataJosn);
                foreach (string keyOfPetId in petDatas.Keys) {
                    PetData p = PetDataMgr.i.ParsePetData(CommonUtils.GetVal<Hashtable>(petDatas, keyOfPetId), false);
                    if (p != null) {
                        petData2UserId[p.userId] = p;
                    }
                }

                ToCheckGift();
            } else {
                DealNextGift();
            }





        }

        /// <summary>
        /// Promotion and removal use separate loops because removing from giftsRecDict while
        /// enumerating its Values would throw. The house is notified on the main thread only if the
        /// ready queue is not empty.
        /// </summary>
        private void ToCheckGift() {
            foreach (GiftData data in giftsRecDict.Values) {
                if (petData2UserId.ContainsKey(data.userData.userId) && !readyGift.ContainsKey(data.id)) {
                    //没有备份有该用户，开始处理该Gift
                    readyGift[data.id] = data;
                }
            }
            foreach (int id in readyGift.Keys) {
                if (giftsRecDict.ContainsKey(id)) {
                    giftsRecDict.Remove(id);
                }
            }
            if (readyGift.Count > 0) {
                GameBridge.yxClient.DispatchToMainThread(param => {
                    if (House.i != null) {
                        House.i.CheckGift();
                    }
                }, null);
            }
        }

        public PetData GetGiftPetData(int userId) {
            return petData2UserId.ContainsKey(userId) ? petData2UserId[userId] : null;
        }

        Transform nowGiftTf;
        /// <summary>
        /// Needs both the sender's cached pet and the gift's standard item. If the standard item is
        /// missing, the house is told to move on to the next gift. Otherwise the pet is spawned,
        /// marked as a gift dog, and given a carried prop that depends on the gift state.
        /// </summary>
        public void InitMessagerDog(GiftData curGiftData, Transform trans) {
            if (curGiftData == null || trans == null) {
                return;
            }

            PetData petData = i.GetGiftPetData(curGiftData.userData.userId);

            if (petData == null) {
                return;
            }

            StdItem std = ItemMgr.i.GetStdItem(curGiftData.itemId);

            if (std == null) {
                if (House.i != null) {
                    House.i.DealNextGift();
                }
                return;
            }

            Transform dog = PetAICtrl.i.GenerateGiftPet(petData, trans, new Vector3(250, 0, -270));
            dog.GetComponent<NNPetAI>().GiftDog = true;


            // For these states the envelope always uses the fixed item id below, whatever the
            // gift's own item is.
            switch (curGiftData.state) {
                case 102://APP如是向自己借道具的邀请函  
                case 103://APP如是向自己借道具的邀请函
                case 111://APP如是向自己索要道具的请求
                case 112:
                case 4://"你申请对方为情侣
                case 5://你们已经为情侣
                    GenEnvelop(dog, "61100001");
                    break;
                case 101://向自己索要道具
                case 110://向自己借道具
                    // The masked value of CommonUtils.ParseInt16(itemId) chooses the prop. One
                    // value makes the envelope show the item itself, another loads it as flowers,
                    // and anything else gets a gift box whose texture depends on state 110 or 101.
                    switch (CommonUtils.ParseInt16(curGiftData.itemId) & 0x7FF00000) {
                        case 0x61100000://普通道具
                            GenEnvelop(dog, curGiftData.itemId);
                            break;
                        case 0x42800000:
                            GenFllowers(dog, curGiftData.itemId);
                            break;
                        default:
                            GenGiftBox(dog, curGiftData.state == 110 ? "gift_box_love2" : "gift_box_love1");
                            break;
                    }
                    break;
                default:
                    // Same choice as above, but the fallback box uses the plain gift_box texture.
                    switch (CommonUtils.ParseInt16(curGiftData.itemId) & 0x7FF00000) {
                        case 0x61100000://普通道具
                            GenEnvelop(dog, curGiftData.itemId);
                            break;
                        case 0x42800000:
                            GenFllowers(dog, curGiftData.itemId);
                            break;
                        default:
                            GenGiftBox(dog, "gift_box");
                            break;
                    }
                    break;
            }

            // Switches the pet to the special AI and then starts the gift_goto_screen state,
            // passing the gift as the callback parameter.
            NAIUtils.SetAI(dog.GetComponent<NNPetAI>(), "special", false);
            NAIUtils.SetState(dog.GetComponent<NNPetAI>(), "humer", "gift_goto_screen", GiftGotoScreenCallback, curGiftData);
        }

        void GiftGotoScreenCallback(NAICallbackDelegateParam param) {
        }

        /// <summary>
        /// Loads the item, attaches it to the pet's carry point, rotates it 90 degrees about z and
        /// halves its scale; nowGiftTf keeps the latest prop.
        /// </summary>
        void GenFllowers(Transform dog, string itemId) {
            DebugTool.LogError("--------------------------------GenFllowers itemId:" + itemId);
            nowGiftTf = ItemFactory.LoadItem(itemId).transform;
            nowGiftTf.parent = dog.GetComponent<NNPetAI>().tfTakeParent;
            nowGiftTf.localPosition = new Vector3(10, 0, 0);
            nowGiftTf.eulerAngles = new Vector3(0, 0, 90);
            nowGiftTf.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        /// <summary>
        /// The envelope sits slightly below the carry point at 1.3 times its scale, with no
        /// rotation.
        /// </summary>
        void GenEnvelop(Transform dog, string itemId) {
            DebugTool.LogError("--------------------------------GenEnvelop itemId:" + itemId);
            nowGiftTf = ItemFactory.LoadItem(itemId).transform;
            nowGiftTf.parent = dog.GetComponent<NNPetAI>().tfTakeParent;
            nowGiftTf.localPosition = new Vector3(0, -10, 5);
            nowGiftTf.localScale = Vector3.one * 1.3f;
            nowGiftTf.eulerAngles = Vector3.zero;
        }


        /// <summary>
        /// Always uses the same prefab; only the texture loaded from ItemRes/Other/Textures
        /// changes.
        /// </summary>
        void GenGiftBox(Transform dog, string texture) {
            DebugTool.LogError("--------------------------------GenGiftBox itemId:" + texture);
            nowGiftTf = UnityTools.GetResources<GameObject>("ItemRes/Other/gift_box", true).transform;
            nowGiftTf.parent = dog.GetComponent<NNPetAI>().tfTakeParent;
            nowGiftTf.localPosition = new Vector3(0, 0, 2);
            nowGiftTf.eulerAngles = Vector3.zero;
            nowGiftTf.localScale = Vector3.one;
            nowGiftTf.renderer.sharedMaterial.mainTexture = UnityTools.GetResources<Texture>("ItemRes/Other/Textures/" + texture, true);
        }

        /// <summary>
        /// A null gift is ignored, and an id not in the queue leaves it unchanged.
        /// </summary>
        public void RemoveGift(GiftData curGiftData) {
            if (curGiftData != null)
                readyGift.Remove(curGiftData.id);
        }

        /// <summary>
        /// Position in the queue follows id order, not insertion order; an id already present is
        /// ignored.
        /// </summary>
        public void AddGiftToFirst(GiftData giftData) {
            if (giftData == null) {
                return;
            }
            if (readyGift.ContainsKey(giftData.id)) {
                return;
            }
            readyGift.Add(giftData.id, giftData);
        }
    }
}
