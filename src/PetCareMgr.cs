/*
 * Tracks pet-care sessions on the client and reports them to the server through PetLogic and
 * UserLogic. StartAction, StartTouchAction and StartBathAction give a pet a CarePet built on
 * DoBahaviour and record which bag item it uses. The matching End methods remove that CarePet and
 * may send a PetDto: for an item, once no pet is still active on it; for a bath, only when sending
 * is requested. UpdateEverySec, run as a Unity coroutine, drains item quantities once a second and
 * ends eating and drinking when a pot runs out. It also flushes batched exp and coin.
 * ParseCareData and ParseBatheData apply the server replies to pet and user data.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using UnityEngine;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.JSON;
using System;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;

public class PetCareMgr
{
    /// <summary>
    /// Thresholds for the running coinCount and expCount totals; reaching one sends that batch at
    /// once instead of waiting for the timer.
    /// </summary>
    private const int Max_Picked_Coin = 100;
    private const int Max_Picked_Exp = 100;
    /// <summary>
    /// Seconds that must pass since expTimer was last set before UpdateEverySec flushes pending exp
    /// and coin; every Add call resets expTimer, so the timed flush only fires after 3 quiet
    /// seconds.
    /// </summary>
    private const int Interval_Send_Msg = 3;

    private float m_timer = 0f;
    private int m_sec_timer = 0;

    private static PetCareMgr _i;

    public Dictionary<int, bool> petEmotionFlag = new Dictionary<int, bool>();
    //itemkey和宠物集合的对照
    private Dictionary<string, Dictionary<int, bool>> petDic = new Dictionary<string, Dictionary<int, bool>>();
    /// <summary>
    /// Item keys each bathing pet has used in its current bath, in first-use order without
    /// duplicates; a pet's entry is dropped when EndBathAction sends its message.
    /// </summary>
    private Dictionary<BasePetScript, List<string>> bathItemDic = new Dictionary<BasePetScript, List<string>>();

    /// <summary>
    /// Pending pet exp per pet id, summed until SendExpMsg sends and clears it.
    /// </summary>
    private Dictionary<int, int> petExpDic = new Dictionary<int, int>();
    /// <summary>
    /// Pending user exp per user id; SendExpMsg reports only the current user's entry, then clears
    /// every entry.
    /// </summary>
    private Dictionary<int, int> userExpDic = new Dictionary<int, int>();
    /// <summary>
    /// Pending coin per source, sent as type_amount pairs by SendCoinMsg.
    /// </summary>
    private Dictionary<CoinSource, int> userCoinDic = new Dictionary<CoinSource, int>();
    /// <summary>
    /// Item of the bath in progress; UpdateEverySec drains it only while some pet in bathItemDic
    /// has its key.
    /// </summary>
    private BagItem currentBathItem;

    /// <summary>
    /// Running exp total shared by AddPickedExp and AddUserExp; it is reset only when it reaches
    /// Max_Picked_Exp, not when the timer flushes.
    /// </summary>
    private int expCount = 0;
    /// <summary>
    /// Running coin total for the early flush; like expCount, it is not reset by the timed flush.
    /// </summary>
    private int coinCount = 0;
    /// <summary>
    /// Time of the last exp or coin addition or timed flush.
    /// </summary>
    private float expTimer = 0f;

    /// <summary>
    /// Lazily creates the shared instance on first access and returns that same instance
    /// afterwards.
    /// </summary>
    public static PetCareMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetCareMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// Loops forever, one pass per second, until the coroutine running it is stopped.
    /// </summary>
    public IEnumerator UpdateEverySec()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            #region [item]
            if (petDic.Count > 0)
            {
                // Copies the keys so entries can be removed from petDic inside the loop.
                List<string> lst = new List<string>(petDic.Keys);
                int cnt = lst.Count;
                for (int i = 0; i < cnt; i++)
                {
                    if (i < lst.Count)
                    {
                        BagItem bagItem = BagMgr.i.GetItemByKey(lst[i]);
                        // Each tick subtracts std.addAttributeValue; e.g. num 10 with a value of 3
                        // reads 7, 4, 1, then -2, which is clamped to 0 below.
                        bagItem.num -= bagItem.std.addAttributeValue;

                        // Refreshes the item's scene object, if there is one, so its shown
                        // remaining stage follows the new quantity.
                        Transform item = ItemManager.GetItemTf(bagItem);
                        if (item != null)
                        {
                            ItemBase b = item.GetComponent<ItemBase>();
                            if (b != null)
                                b.UpdateItemSurplusStage();
                        }

                        // Run out: for Type 2 items, Sub 1 stops every pet eating from the FoodPot
                        // and Sub 2 stops drinking from the WaterPot; then the player is notified
                        // and the item is reported and no longer tracked.
                        if (bagItem.num <= 0)
                        {
                            if (item != null && bagItem.Type == 2)
                            {
                                if (bagItem.Sub == 1)
                                {
                                    FoodPot pot = item.GetComponent<FoodPot>();
                                    if (pot != null)
                                        pot.AllEndEat(false);
                                }
                                else if (bagItem.Sub == 2)
                                {
                                    WaterPot pot = item.GetComponent<WaterPot>();
                                    if (pot != null)
                                        pot.AllEndDrink(false);
                                }
                            }
                            NoticeUI.INote(string.Format(LocalLang.ITEM_HAS_USED_UP,
                                Com.Zalsafen.Game.Manager.ItemMgr.i.GetItemDes(bagItem.sId).name));
                            // Clamps a negative quantity so the count sent by SendPetCareMsg is
                            // never below zero.
                            bagItem.num = 0;
                            if (petDic.ContainsKey(lst[i]))
                            {
                                // SendPetCareMsg also removes the CarePet from pets still marked
                                // active and deletes the emptied item from the bag, so the item is
                                // reported once and then forgotten.
                                SendPetCareMsg(lst[i], petDic[lst[i]]);
                                petDic.Remove(lst[i]);
                            }
                        }
                    }
                }
            }
            #endregion

            #region [bath]
            if (bathItemDic.Count > 0)
            {
                // Finds the first bathing pet whose used keys include the current bath item; only
                // that one item is drained per tick.
                List<BasePetScript> lst = new List<BasePetScript>(bathItemDic.Keys);
                int cnt = lst.Count;
                BasePetScript bathPet = null;
                for (int i = 0; i < cnt; i++)
                {
                    if (currentBathItem != null && bathItemDic[lst[i]].Contains(currentBathItem.key))
                    {
                        bathPet = lst[i];
                        break;
                    }
                }
                if (bathPet != null && currentBathItem != null)
                {
                    // Same per-second drain as the pot items, applied only to currentBathItem.
                    currentBathItem.num -= currentBathItem.std.addAttributeValue;
                    if (currentBathItem.num <= 0)
                    {
                        currentBathItem.num = 0;
                        // BathItemEmpty receives the used-up item before currentBathItem is
                        // cleared.
                        if (BatheUI.i != null)
                        {
                            BatheUI.i.BathItemEmpty(currentBathItem);
                        }
                        // Draining stops until StartBathAction sets a new item, but the pet keeps
                        // the emptied key in bathItemDic, so SendPetBatheMsg still reports it and
                        // deletes it from the bag.
                        currentBathItem = null;
                    }
                }
            }
            #endregion

            #region [exp coin]
            if (petExpDic.Count > 0 || userExpDic.Count > 0 || userCoinDic.Count > 0)
            {
                // A flush happens only when something is pending and expTimer is at least 3
                // seconds old; each batch is sent only if it has entries.
                if (Time.time - expTimer >= Interval_Send_Msg)
                {
                    expTimer = Time.time;
                    if (petExpDic.Count > 0 || userExpDic.Count > 0)
                    {
                        SendExpMsg();
                    }
                    if (userCoinDic.Count > 0)
                    {
                        SendCoinMsg();
                    }

                }
            }
            #endregion
        }
    }

    public void UpdateEvery2Sec()
    {
    }

    public void UpdateEvery60Sec()
    {
    }

    public void UpdateEvery120Sec()
    {
    }

    /// <summary>
    /// Starts an item-based care session and marks the pet active under the item's key. A null item
    /// still starts the session but records nothing, so UpdateEverySec never drains it.
    /// </summary>
    public void StartAction(BasePetScript pet, BagItem item)
    {
        Debug.Log("StartAction");
        pet.carePet = new CarePet(DoBahaviour);
        int petId = pet.mPetData.m_PetId;

        //record item using
        if (item != null)
        {
            string key = item.key;
            if (!petDic.ContainsKey(key))
            {
                petDic.Add(item.key, new Dictionary<int, bool>());
                petDic[key].Add(petId, true);
            }
            else if (petDic.ContainsKey(key))
            {
                // A pet that used this item before and was marked inactive is marked active again;
                // other pets on the key are kept.
                petDic[key][petId] = true;
            }
        }
    }

    /// <summary>
    /// Ends an item-based session; returns at once if the pet has no CarePet, so a second call does
    /// nothing.
    /// </summary>
    public void EndAction(BasePetScript pet)
    {
        Debug.Log("EndAction");
        if (pet.carePet == null)
            return;

        pet.carePet = null;
        int petId = pet.mPetData.m_PetId;

        //已无宠物使用的道具
        List<string> lst = new List<string>();
        // Marks the pet inactive under every key it appears in; when all pets on a key are
        // inactive, the item is reported with its full id map and the key is queued for removal.
        foreach (string key in petDic.Keys)
        {
            if (petDic[key].ContainsKey(petId))
            {
                petDic[key][petId] = false;
                bool isOver = true;
                foreach (int id in petDic[key].Keys)
                {
                    if (petDic[key][id])
                    {
                        isOver = false;
                        break;
                    }
                }

                if (isOver)
                {
                    SendPetCareMsg(key, petDic[key]);
                    lst.Add(key);
                }
            }
        }

        // Keys are removed after the loop because changing petDic while enumerating its keys would
        // throw.
        for (int i = 0; i < lst.Count; i++)
        {
            petDic.Remove(lst[i]);
        }
    }

    /// <summary>
    /// Touch sessions only give the pet a CarePet; no item is tracked.
    /// </summary>
    public void StartTouchAction(BasePetScript pet)
    {
        Debug.Log("StartTouchAction");
        pet.carePet = new CarePet(DoBahaviour);
    }

    public void EndTouchAction(BasePetScript pet)
    {
        Debug.Log("EndTouchAction");
        if (pet.carePet == null)
            return;

        pet.carePet = null;
        // The touch is reported only when the pet's isCanSendTouchMsg is set.
        if (pet.isCanSendTouchMsg)
            SendPetTouchMsg(pet.mPetData);
    }

    public void StartBathAction(BasePetScript pet, BagItem item)
    {
        Debug.Log("StartBathAction");
        // Replaces currentBathItem, so a null item stops draining, and adds a non-null item's key
        // to this pet's list once.
        pet.carePet = new CarePet(DoBahaviour);
        currentBathItem = item;
        if (item != null)
        {
            string key = item.key;
            if (bathItemDic.ContainsKey(pet))
            {
                if (!bathItemDic[pet].Contains(key))
                    bathItemDic[pet].Add(key);
            }
            else
            {
                bathItemDic[pet] = new List<string>();
                bathItemDic[pet].Add(key);
            }
        }
    }

    public void EndBathAction(BasePetScript pet, bool isSendMsg)
    {
        Debug.Log("EndBathAction");
        // currentBathItem is cleared even on the early return. With isSendMsg false, the CarePet
        // is only removed and the pet's used keys are kept for a later send.
        currentBathItem = null;
        if (pet.carePet == null && !isSendMsg)
            return;

        pet.carePet = null;
        if (isSendMsg)
        {
            // The loop matches only this pet's own entry, so at most one bathe message is sent;
            // the entry is removed after the loop ends.
            foreach (BasePetScript key in bathItemDic.Keys)
            {
                if (pet == key)
                {
                    SendPetBatheMsg(key.mPetData, bathItemDic[key]);
                }
            }
            bathItemDic.Remove(pet);

        }
    }

    /// <summary>
    /// Adds addedVal to the attribute or attributes named by care; the combined cases add the same
    /// value to both, and any other type does nothing. Passed to each CarePet created by the Start
    /// methods.
    /// </summary>
    public void DoBahaviour(PetData pet, AttributeType care, int addedVal)
    {
        int petId = pet.m_PetId;
        switch (care)
        {
            case AttributeType.Hanger:
                pet.m_eat.AddValue(addedVal);
                break;
            case AttributeType.Thirsty:
                pet.m_drink.AddValue(addedVal);
                break;
            case AttributeType.Cleanliness:
                pet.m_clean.AddValue(addedVal);
                break;
            case AttributeType.Mood:
                pet.m_emotion.AddValue(addedVal);
                break;
            case AttributeType.Hanger_Thirsty:
                pet.m_eat.AddValue(addedVal);
                pet.m_drink.AddValue(addedVal);
                break;
            case AttributeType.Hanger_Cleanliness:
                pet.m_eat.AddValue(addedVal);
                pet.m_clean.AddValue(addedVal);
                break;
        }
    }

    /// <summary>
    /// Batches pet exp and resets the timer. Since expCount is shared with AddUserExp, 60 pet exp
    /// and then 40 user exp reach 100 and trigger SendExpMsg, which sends both dictionaries.
    /// </summary>
    public void AddPickedExp(int petId, int expValue)
    {
        expTimer = Time.time;
        if (!petExpDic.ContainsKey(petId))
            petExpDic.Add(petId, expValue);
        else
            petExpDic[petId] += expValue;
        expCount += expValue;
        if (expCount >= Max_Picked_Exp)
        {
            expCount = 0;
            SendExpMsg();
        }
    }

    /// <summary>
    /// Same batching as AddPickedExp, keyed by user id; SendExpMsg includes only the current user's
    /// entry.
    /// </summary>
    public void AddUserExp(int userId, int expValue)
    {
        expTimer = Time.time;
        if (!userExpDic.ContainsKey(userId))
            userExpDic.Add(userId, expValue);
        else
            userExpDic[userId] += expValue;
        expCount += expValue;
        if (expCount >= Max_Picked_Exp)
        {
            expCount = 0;
            SendExpMsg();
        }
    }

    /// <summary>
    /// Batches coin by source and resets the timer; a running total of 100 sends it at once.
    /// </summary>
    public void AddPickedCoin(CoinSource source, int coinValue)
    {
        expTimer = Time.time;
        if (!userCoinDic.ContainsKey(source))
            userCoinDic[source] = coinValue;
        else
            userCoinDic[source] += coinValue;

        coinCount += coinValue;
        // Local gold is raised immediately, before the server is told.
        UserMgr.i.MyUserData.moneyData.Gold += coinValue;
        if (coinCount >= Max_Picked_Coin)
        {
            coinCount = 0;
            SendCoinMsg();
        }
    }


    /// <summary>
    /// 发送宠物照顾消息，petList为使用此道具的宠物id集合，以"_"分隔
    /// </summary>
    /// <param name="itemKey"></param>
    /// <param name="petIdList"></param>
    private void SendPetCareMsg(string itemKey, Dictionary<int, bool> petIdList)
    {
        DebugTool.Log(new object[] { "发送Pet Care 消息！" });
        if (CommonUtils.IsEmpty(itemKey))
            return;

        BagItem item = BagMgr.i.GetItemByKey(itemKey);
        // The key must contain '_': its first segment is the item id, used for the item type
        // lookup and itemId, and its second segment becomes itemIdx.
        string[] keyArr = itemKey.Split('_');
        string idStr = keyArr[0];
        // The remaining count sent is 0 if the item is no longer in the bag.
        int num = 0;
        if (item != null)
            num = item.num;

        PetDto petDto = GameTool.GetDto<PetDto>();
        string[] arr = itemKey.Split('_');
        petDto.itemId = arr[0];
        petDto.itemIdx = arr[1];

        string tmpstr = string.Empty;
        // Lists every pet in the map, active or not; e.g. {3:true, 5:false} builds "_3_5", trimmed
        // to "3_5". Pets still active lose their CarePet so their sessions end with the item.
        foreach (int key in petIdList.Keys)
        {
            tmpstr += "_" + key;

            if (petIdList[key])
            {
                NNPetAI petAI = PetAICtrl.i.GetBind(UserMgr.i.MyUserId + "_" + key);
                if (petAI != null && petAI.basePetScript.carePet != null)
                {
                    petAI.basePetScript.carePet = null;
                }
            }
        }
        if (tmpstr.StartsWith("_"))
        {
            tmpstr = tmpstr.Substring(1, tmpstr.Length - 1);
        }
        petDto.petList = tmpstr;
        petDto.itemLastNum = num.ToString();
        // itemType is the numeric attributeType of the std item found by the id segment.
        petDto.itemType = ((int)ItemMgr.i.GetStdItem(idStr).attributeType).ToString();
        GameBridge.logicMgr.GetLogic<PetLogic>().CarePets(petDto);
        // The bag entry is deleted only after the message is built, since the message reads its
        // count.
        if (item != null && item.num <= 0)
            BagMgr.i.DeleteItem(item);
    }

    /// <summary>
    /// 宠物洗澡消除负面作用消息
    /// </summary>
    /// <param name="petData"></param>
    /// <param name="itemKeyList"></param>
    private void SendPetBatheMsg(PetData petData, List<string> itemKeyList)
    {
        // Sends one message for one pet covering every item it used, as parallel '_'-joined lists;
        // e.g. ids a and b, idx 1 and 2, counts 0 and 4 give itemId "a_b", itemIdx "1_2",
        // itemLastNum "0_4".
        UnityEngine.Debug.Log("发送Pet Bathe 消息！");
        PetDto petDto = GameTool.GetDto<PetDto>();

        string idStr = string.Empty;
        string idxStr = string.Empty;
        string numStr = string.Empty;
        string typeStr = string.Empty;

        List<BagItem> dlt = new List<BagItem>();

        if (itemKeyList.Count > 0)
        {
            for (int i = 0; i < itemKeyList.Count; i++)
            {
                // Keys no longer in the bag are skipped; if none remain, nothing is sent.
                BagItem item = BagMgr.i.GetItemByKey(itemKeyList[i]);
                if (item != null)
                {
                    idStr += "_" + item.sId;
                    idxStr += "_" + item.idx;
                    numStr += "_" + item.num;
                    typeStr += "_" + (int)item.std.attributeType;
                    // Items left at exactly 0 are deleted from the bag after the message is sent.
                    if (item.num == 0)
                        dlt.Add(item);
                }
            }
        }
        else
        {
            return;
        }
        if (idStr == string.Empty)
            return;

        if (idStr.StartsWith("_"))
        {
            idStr = idStr.Substring(1);
        }
        if (idxStr.StartsWith("_"))
        {
            idxStr = idxStr.Substring(1);
        }
        if (numStr.StartsWith("_"))
        {
            numStr = numStr.Substring(1);
        }
        if (typeStr.StartsWith("_"))
        {
            typeStr = typeStr.Substring(1);
        }

        petDto.petList = petData.m_PetId.ToString();
        petDto.itemId = idStr;
        petDto.itemIdx = idxStr;
        petDto.itemLastNum = numStr;
        petDto.itemType = typeStr;
        // Reports the pet's cleanliness value after the bath.
        petDto.clean = petData.m_clean.mValue;
        GameBridge.logicMgr.GetLogic<PetLogic>().BathPets(petDto);
        if (dlt.Count > 0)
        {
            for (int i = 0; i < dlt.Count; i++)
            {
                BagMgr.i.DeleteItem(dlt[i]);
            }
            dlt.Clear();
        }
    }

    public void SendPetTouchMsg(PetData pet)
    {
        UnityEngine.Debug.Log("发送Pet Touch 消息！");
        // Reports a touch for one pet, with its current emotion value as happiness.
        PetDto dto = GameTool.GetDto<PetDto>();
        dto.petList = pet.m_PetId.ToString();
        dto.happiness = pet.m_emotion.mValue;
        dto.careType = 8;
        GameBridge.logicMgr.GetLogic<PetLogic>().TouchPets(dto);
    }

    /// <summary>
    /// Sends the current user's pending exp and all pending pet exp; e.g. {3:10, 7:25} gives petsId
    /// "3_7" and petsExp "10_25". Both dictionaries are then cleared, and expCount is left as it
    /// is.
    /// </summary>
    private void SendExpMsg()
    {
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.userId = UserMgr.i.MyUserId;
        if (userExpDic.ContainsKey(UserMgr.i.MyUserId))
            dto.userExp = userExpDic[UserMgr.i.MyUserId];
        else
            dto.userExp = 0;

        string petIdStr = string.Empty;
        string petExpStr = string.Empty;
        foreach (int key in petExpDic.Keys)
        {
            petIdStr += "_" + key;
            petExpStr += "_" + petExpDic[key];
        }
        if (petIdStr.StartsWith("_"))
        {
            petIdStr = petIdStr.Substring(1, petIdStr.Length - 1);
        }
        if (petExpStr.StartsWith("_"))
        {
            petExpStr = petExpStr.Substring(1, petExpStr.Length - 1);
        }

        dto.petsId = petIdStr;
        dto.petsExp = petExpStr;

        GameBridge.logicMgr.GetLogic<UserLogic>().SendExpMsg(dto);
        petExpDic.Clear();
        userExpDic.Clear();
    }

    /// <summary>
    /// Encodes each source as its enum number and total joined by '_', with pairs separated by ',';
    /// e.g. sources 1 and 2 holding 30 and 5 give "1_30,2_5".
    /// </summary>
    public void SendCoinMsg()
    {
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.userId = UserMgr.i.MyUserId;

        string userCoinAttr = string.Empty;
        foreach (CoinSource key in userCoinDic.Keys)
        {
            int type = (int)key;
            int num = userCoinDic[key];
            userCoinAttr = userCoinAttr + type.ToString() + "_" + num.ToString();
            userCoinAttr = userCoinAttr + ",";
        }
        // Cutting the trailing comma needs at least one entry; both callers in this class only
        // call when userCoinDic has one.
        userCoinAttr = userCoinAttr.Substring(0, userCoinAttr.Length - 1);
        UnityEngine.Debug.Log("发送金币消息。");
        UnityEngine.Debug.Log("coinAttr : " + userCoinAttr);
        dto.userCoin = userCoinAttr;
        GameBridge.logicMgr.GetLogic<UserLogic>().SendCoinMsg(dto);
        userCoinDic.Clear();
    }



    /// <summary>
    /// 发送照顾时间给服务器
    /// </summary>
    public void SendUserCareMsg(int num)
    {
        // Sends num as the user's care value straight away; nothing is batched.
        UserDto userDto = GameTool.GetDto<UserDto>();
        userDto.userId = UserMgr.i.MyUserId;
        userDto.userCare = num;
        GameBridge.logicMgr.GetLogic<UserLogic>().SendUserCareMsg(userDto);
    }
    /// <summary>
    /// 玩具
    /// </summary>
    /// <param name="pet"></param>
    public void SendPetPlayMsg(PetData pet, BagItem item, int count = 0)
    {
        // Uses the touch request and adds the toy item's id, index and remaining count.
        UnityEngine.Debug.Log("发送Pet Touch 消息！");
        PetDto dto = GameTool.GetDto<PetDto>();
        dto.petList = pet.m_PetId.ToString();
        dto.happiness = pet.m_emotion.mValue;
        dto.careType = 8;
        dto.itemId = item.sId;
        dto.itemIdx = item.idx.ToString();
        dto.itemLastNum = item.num.ToString();
        // A play count is sent only when it beats the stored MaxBallPlayCount, which is then
        // raised to it. E.g. stored 5 and count 7 send 7 and store 7, while count 5 sends 0.
        if (UserMgr.i.MyUserData.MaxBallPlayCount >= count)
        {
            dto.playCount = 0;
        }
        else
        {
            dto.playCount = count;
            UserMgr.i.MyUserData.MaxBallPlayCount = count;
        }
        GameBridge.logicMgr.GetLogic<PetLogic>().TouchPets(dto);
        // The toy is deleted from the bag only once its count is exactly 0.
        if (item != null && item.num == 0)
            BagMgr.i.DeleteItem(item);
    }

    /// <summary>
    /// 解析care返回数据
    /// </summary>
    /// <param name="json"></param>
    public void ParseCareData(JSONObject json)
    {
        UnityEngine.Debug.Log("发送数据： " + json.SendDataJosn);
        UnityEngine.Debug.Log("接受数据： " + json.RecdDataJosn);

        // Each returned pet is added to or updated in PetDataMgr. A step is counted toward the
        // care task and achievement for each of the current user's pets that has pre_health under
        // 100 and is not sick.
        if (json.RecdHasKey("pets_data"))
        {
            Hashtable petTable = json.GetRecd<Hashtable>("pets_data");
            foreach (Hashtable item in petTable.Values)
            {
                PetData pet = PetDataMgr.i.ParsePetData(item, true);
                //如果是我关心的并且照顾之后宠物健康小于100
                if (pet.userId == UserMgr.i.MyUserData.userId && pet.preHealth < 100 && pet.m_IsSick == false)
                {
                    TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_CARE_ILL_PET_HEALTH, 1, true, string.Empty, false);
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_CARE_ILL_PET_HEALTH, 1, true);
                }
            }
        }
        if (json.RecdHasKey("pets_exp_pool")) //宠物的经验池
        {
            // The exp pools replace the stored values rather than adding to them.
            UserMgr.i.MyUserData.PetsExpPool = json.GetRecd<int>("pets_exp_pool");
        }
        if (json.RecdHasKey("user_exp_pool"))  //用户的经验池
        {
            UserMgr.i.MyUserData.UserExpPool = json.GetRecd<int>("user_exp_pool");
        }
    }

    public void ParseBatheData(JSONObject json)
    {
        UnityEngine.Debug.Log("发送数据： " + json.SendDataJosn);
        UnityEngine.Debug.Log("接受数据： " + json.RecdDataJosn);
        // Unlike ParseCareData, pets_data here is parsed as one pet table, and user_data is
        // applied as well.
        Hashtable petTable = json.GetRecd<Hashtable>("pets_data");
        PetDataMgr.i.ParsePetData(petTable, true);
        Hashtable userTable = json.GetRecd<Hashtable>("user_data");
        UserMgr.i.ParseUserData(userTable, true);
    }
}
