/*
 * Builds requests for the "bag" message family and handles their replies. Most public methods fill
 * a BagDto with a cmd code, item fields and a uiCallback, then send it over HTTP. The matching
 * private callback updates pets, bag items, furniture transforms and UI from the response JSON.
 * Data passes from request to reply through uiCallbackParam, which callbacks unpack by position,
 * so the arrays built when sending and the indexes read back must match. Repair takes two steps:
 * ItemExpire asks for confirmation, then OkToRepareItem checks funds before RepareItem sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using UnityEngine;
using Com.Zalsafen.Game.Const;

namespace Com.Zalsafen.Game.Logic
{
    public class BagLogic:ABaseLogic
    {
        /// <summary>
        /// 拉取背包数据
        /// </summary>
        /// <param name="dto"></param>
        public void GetUserBagData(BaseDto dto)
        {
            BagDto m_dto = dto.ParseDto<BagDto>();
            m_dto.msg = "bag";
            m_dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 换装
        /// </summary>
        /// <param name="msg"></param>
        public void ChangeCloth(string msg)
        {
            // Command 4 carries the outfit description string in clothMsg, and the reply goes to
            // ChangeClothCallBack.
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.msg = "bag";
            dto.cmd = "4";
            dto.clothMsg = msg;
            dto.uiCallback = ChangeClothCallBack;
            SendHTTPRequest(dto);
        }
        /// <summary>
        /// 换装成功后的回调
        /// </summary>
        /// <param name="baseDto"></param>
        private void ChangeClothCallBack(BaseDto baseDto)
        {
            // The bag is redrawn only if it is already open, using the current location cast to
            // the bag enum; a closed bag is left as it is.
            if (BagUI.IsOpen)
            {
                BagUI.FreshUI((ebagName)GlobalParameters.CurLocation);
            }
        }
        /// <summary>
        /// 使用消耗品背包道具
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pet"></param>
        public void UseDisposableBagItem(BagItem item, PetData pet = null)
        {
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.msg = "bag";
            dto.cmd = "5";
            // Item id plus slot index pick the exact stack being used. The pet id is added only
            // when a target pet is given.
            dto.itemId = item.sId;
            dto.idx = item.idx;
            if (pet != null)
                dto.petsId = pet.m_PetId;


            // For a bag-grid extension card, the bag tab and sub-tab now shown are sent.
            // FreshExtendBagCard later reads the same bagType and bagSub from this dto to look up
            // the new grid count.
            if (item.Sub == (int)OtherSubs.Common_Extend_BagGrid)
            {
                dto.bagType = (int)BagUI.gNowType;
                dto.bagSub = BagUI.gNowSub;
            }


            dto.uiCallback = UseDisposableBagItemCallBack;
            // Order matters: the callback reads index 0 as the BagItem and index 1 as the PetData,
            // which may be null.
            dto.uiCallbackParam = new object[] { item, pet };
            SendHTTPRequest(dto);
        }
        /// <summary>
        /// 使用背包道具回调
        /// </summary>
        /// <param name="baseDto"></param>
        private void UseDisposableBagItemCallBack(BaseDto baseDto)
        {
            BagDto dto = baseDto.ParseDto<BagDto>();
            object[] Param = dto.uiCallbackParam as object[];
            BagItem item = Param[0] as BagItem;
            PetData pet = Param[1] as PetData;
            // The callback branches on item Type, then on Sub. Subtypes not listed have no effect
            // beyond the bag refresh at the end.
            JSONObject json = baseDto.resposeJSON;
            if (item.Type == (int)ConsumablesType.Consumables)
            {
                // The pet-targeted cases below dereference pet with no null check, so the caller
                // must pass the pet when using these consumables.
                switch ((ConsumablesSubs)item.Sub)
                {
                    case ConsumablesSubs.Food:
                        pet.m_IsSick = false;
                        // Eat, drink, clean and emotion are refilled to the maximums for the pet's
                        // current level, and health is set to 100. For example, if the level's row
                        // has m_nEatMax 80, m_eat ends at 80 whatever it was before.
                        PetGrowData petGrowData = PetGrowMgr.i.GetDataByLv(pet.level);
                        pet.m_eat.mValue = petGrowData.m_nEatMax;
                        pet.m_drink.mValue = petGrowData.m_nDrinkMax;
                        pet.m_clean.mValue = petGrowData.m_nCleanMax;
                        pet.m_emotion.mValue = petGrowData.m_nEmotionMax;

                        pet.m_health.mValue = 100;

                         
                        NoticeUI.INote(LocalLang.STATE_HAVE_BE_FULL);


                        // The bound AI's state timer is reset before CheckState so the state is
                        // re-evaluated at once with the new values. The sick bubble following the
                        // pet is refreshed if it exists.
                        NNPetAI ai1 = PetAICtrl.i.GetBind(pet.PetKey);
                        ai1.ResetChkStateTime();
                        ai1.CheckState();

                        GameObject go2 = ai1.GetFollowItem(SickUI.GetName(ai1.mPetData));
                        if (go2 != null && go2.GetComponent<SickUI>() != null)
                        {
                            go2.GetComponent<SickUI>().Fresh();
                        }
                        Transform ghost1 = ai1.transform;
                        // The care effect with argument 2 appears only when visiting another
                        // user's room and the pet belongs to someone else.
                        if (!UserMgr.i.IsMyRoom && pet.m_UserId != UserMgr.i.strMyUserId)
                        {
                            GameHelper.GetPropManager().CreatPickedCare(2, ghost1);
                        }

                        break;
                    case ConsumablesSubs.amulet:
                        // Same refill as Food, but m_IsSick is not cleared. Instead, the
                        // sick-sleep time is stamped with the current local time, SickUI opens on
                        // the current pet AI, and a sick-sleep request is sent for this pet.
                        PetGrowData petGrowDataTemp = PetGrowMgr.i.GetDataByLv(pet.level);
                        pet.m_eat.mValue = petGrowDataTemp.m_nEatMax;
                        pet.m_drink.mValue = petGrowDataTemp.m_nDrinkMax;
                        pet.m_clean.mValue = petGrowDataTemp.m_nCleanMax;
                        pet.m_emotion.mValue = petGrowDataTemp.m_nEmotionMax;
                        pet.m_health.mValue = 100;
                        NoticeUI.INote(LocalLang.STATE_HAVE_BE_FULL);
                        PetDto sendDto = GameTool.GetDto<PetDto>();
                        sendDto.petId = pet.m_PetId;
                        pet.sickSleepTime = CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd HH:mm:ss");

                        SickUI.Open(PetAICtrl.i.CurrPetAI);
                        GameBridge.logicMgr.GetLogic<PetLogic>().SendSickSleep(sendDto);

                        // Extra rewards apply only when the reply has pets_data. The menu and bag
                        // are closed, the pet's AI is found again through its id and key, its
                        // state is rechecked, and coin and experience pickups spawn at its
                        // transform with the amounts from game_money and user_exp.
                        if (json.RecdHasKey("pets_data"))
                        {
                            UIParent.GetUI<MenuUI>().MenuClose();
                            UIParent.GetUI<BagUI>().OnClickClose(null);

                            int petId = pet.m_PetId;
                            string key = PetDataMgr.i.GetPetData(petId).PetKey;
                            NNPetAI ai = PetAICtrl.i.GetBind(key);

                            Transform ghost = ai.transform;

                            ai.ResetChkStateTime();
                            ai.CheckState();

                            int moneyCount = json.GetRecd<int>("game_money");

                            int expCount = json.GetRecd<int>("user_exp");
                            Debug.LogError("moneyCount : " + moneyCount);
                            Debug.LogError("expCount : " + expCount);
                            GameHelper.GetPropManager().CreatPickedExp(expCount, ghost, petId);
                            GameHelper.GetPropManager().CreatPickedCoin(moneyCount, ghost, CoinSource.TouchPet);
                            // As in Food, the care effect (argument 1 here) is limited to another
                            // user's pet while outside the local user's room.
                            if (!UserMgr.i.IsMyRoom && pet.m_UserId != UserMgr.i.strMyUserId)
                            {
                                GameHelper.GetPropManager().CreatPickedCare(1, ghost);
                            }
                        }
                        break;
                    case ConsumablesSubs.Growth_Special_Large:
                        // Sets the model scale stage to 1 and, if the pet has a bound AI,
                        // reapplies the model scale.
                        pet.mFbxScaleStage = 1;
                        NNPetAI ai2 = PetAICtrl.i.GetBind(pet.PetKey);
                        if (ai2 != null)
                        {
                            PetFactory.UpdatePetFbxScale(ai2);
                        }
                        NoticeUI.INote(string.Format(LocalLang.SPECIAL_PILLS_USE_SUCCESS, item.std.name));
                        break;
                    case ConsumablesSubs.Growth_Special_Quit:
                        // Only clears the growth flag; the model is not rescaled here.
                        pet.m_bGrow = false;
                        NoticeUI.INote(string.Format(LocalLang.SPECIAL_PILLS_USE_SUCCESS, item.std.name));
                        break;
                    case ConsumablesSubs.Growth_Special_Reset:
                        // Re-enables growth, then reapplies the model scale from the updated pet
                        // data if an AI is bound.
                        pet.m_bGrow = true;
                        NNPetAI aiScale = PetAICtrl.i.GetBind(pet.PetKey);
                        if (aiScale != null)
                        {
                            PetFactory.UpdatePetFbxScale(aiScale);
                        }
                        NoticeUI.INote(string.Format(LocalLang.SPECIAL_PILLS_USE_SUCCESS, item.std.name));
                        break;
                    case ConsumablesSubs.Goldstone://黄金石
                        // Effects apply only when the shop set isAutoUse. Clearing the flag means
                        // the notice and the shop close happen once.
                        if (ShopMgr.i.isAutoUse)
                        {
                            NoticeUI.INote(LocalLang.ENERGY_HAS_RAISED);
                            ShopMgr.i.isAutoUse = false;
                            if (ShopUI.i != null)
                            {
                                ShopUI.i.OnClickClose();
                            }
                        }
                        break;
                    case ConsumablesSubs.RemoveBomeEffect:
                        // Acts only on a pet that is currently IsBomed. boonExpire becomes
                        // DateTime.MinValue, which is earlier than any real time, and then the
                        // model and all dress items are restored on the bound AI.
                        if (pet.IsBomed)
                        {
                            pet.boonExpire = DateTime.MinValue;

                            NNPetAI ghost = PetAICtrl.i.GetBind(pet.PetKey);
                            if (ghost != null)
                            {
                                ghost.basePetScript.RecoverBome();
                                PetDressMgr.i.RecoverPetAllDress(ghost.gameObject);
                            }
                        }
                        break;
                }
            }
            else if (item.Type == (int)ConsumablesType.Other)
            {
                switch ((OtherSubs)item.Sub)
                {
                    case OtherSubs.Common_Use_AdoptPet:
                        // ParsePetsData skips pets already visible for the user, so a model is
                        // generated under the AI controller's transform only for new pets.
                        UserData myData = UserMgr.i.MyUserData;
                        List<PetData> list = ParsePetsData(json, myData);
                        for (int i = 0; i < list.Count; i++)
                        {
                            PetData dogData = list[i];
                            PetFactory.GeneratePetByType(dogData.m_PetType, PetAICtrl.i.mTfThis, true);
                        }
                        break;
                    case OtherSubs.Common_Use_AddMaxAdoptedNumber:
                        // The alert shows maxAdoptNumber as it is already held in the local user
                        // data.
                        TipMgr.i.Alert(string.Format(LocalLang.ADOPT_CARD_USE_SUCESS, UserMgr.i.MyUserData.maxAdoptNumber));
                        break;
                    case OtherSubs.Common_Use_AddMaxMessageNumber:
                        TipMgr.i.Alert(LocalLang.POST_CARD_USE_SUCESS);
                        break;
                    case OtherSubs.Common_Extend_BagGrid:
                        // Uses the same routine as the purchase path, with this dto's bagType and
                        // bagSub.
                        FreshExtendBagCard(dto);
                        break;
                    case OtherSubs.Extend_WareHouse:
                        TipMgr.i.Alert(LocalLang.DEPOT_CARD_USE_SUCESS);
                        break;
                    case OtherSubs.Common_Prop_Use_Double_Jingyandan:
                        if (null != MainUI.i)
                        {
                            MainUI.i.DoubleExp(true);
                        }
                        break;
                    // Has no effect beyond the bag refresh below.
                    case OtherSubs.Born_Card:
                        break;
                    case OtherSubs.SuperVip:
                        TipMgr.i.Alert(string.Format(LocalLang.SUPER_VIP_USE_SUCCESS, UserMgr.i.MyUserData.VipExtremeCardExpire));
                        break;
                }
            }
            // Runs after every branch, including types and subtypes that are not listed.
            if (BagUI.IsOpen)
            {
                BagUI.FreshUI((ebagName)GlobalParameters.CurLocation);
            }
        }
        /// <summary>
        /// 刷新额外的背包格
        /// </summary>
        /// <param name="dto"></param>
        private void FreshExtendBagCard(BaseDto dto)
        {
            // Does nothing on a failed reply. On success, grid counts are re-parsed only if
            // cell_cnt is present, but the change event and the success alert fire either way,
            // using the count for the bag type and sub-tab stored in the request.
            if (dto.IsSuccess)
            {
                BagDto bdto = dto as BagDto;
                if (dto.resposeJSON.RecdHasKey("cell_cnt"))
                {
                    BagMgr.i.ParseBagGrid(bdto.resposeJSON.GetRecd<Hashtable>("cell_cnt"));
                }
                if (BagMgr.BagGridNumberChanged != null)
                {
                    // Listeners are invoked through DispatchToMainThread rather than directly.
                    GameBridge.yxClient.DispatchToMainThread(BagMgr.BagGridNumberChanged, BagMgr.i.GetBagGrid(bdto.bagType, bdto.bagSub));
                }
                TipMgr.i.Alert(LocalLang.BAG_EXT_CARD_USE_SUCESS);
            }
        }
        /// <summary>
        /// 判断宠物是否存在
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool IsDogAlreadyExits(PetData data)
        {
            // Linear scan by PetKey over GetAllVisablePetDatas(false) that stops at the first
            // match.
            bool bRet = false;
            List<PetData> lsData = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
            for (int i = 0; i < lsData.Count; i++)
            {
                PetData p = lsData[i];
                if (p.PetKey == data.PetKey)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
        private List<PetData> ParsePetsData(JSONObject json, UserData userData)
        {
            List<PetData> lsPetData = new List<PetData>();
            // A missing pets_data gives an empty list. Each entry is parsed from the hashtable
            // under its key and kept only if parsing returns non-null and no visible pet has the
            // same PetKey. List order follows Hashtable enumeration, which has no defined order.
            Hashtable hash = json.GetRecd<Hashtable>("pets_data");
            if (hash != null)
            {
                IDictionaryEnumerator itr = hash.GetEnumerator();
                while (itr.MoveNext())
                {
                    string key = itr.Key as string;

                    PetData item = PetDataMgr.i.ParsePetData(CommonUtils.GetVal<Hashtable>(hash, key), true);
                    if (item != null)
                    {
                        if (!IsDogAlreadyExits(item))
                        {
                            lsPetData.Add(item);
                        }
                    }
                }
            }
            return lsPetData;
        }
        /// <summary>
        /// 确认放置位置
        /// </summary>
        /// <param name="ls"></param>
        public void SubmitPlace(List<BagItem> ls)
        {
            // Command 6 sends the list of moved items as changedPaints; the reply only logs.
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.changedPaints = ls;
            dto.msg = "bag";
            dto.cmd = "6";
            dto.uiCallback = OnSubmitCall;
            SendHTTPRequest(dto);
        }
        private void OnSubmitCall(BaseDto baseDto)
        {
            Debug.Log("SubmitPlace sucess");
        }

        public void DeleteItem(List<BagItem> ls)
        {
            // Command 3 sends the same list as both changedPaints and delData, and also passes it
            // as the callback parameter.
            BagDto dto = new BagDto();
            dto.changedPaints = ls;
            dto.msg = "bag";
            dto.cmd = "3";
            dto.delData = ls;
            dto.uiCallback = OnDelCall;
            dto.uiCallbackParam = ls;
            SendHTTPRequest(dto);
        }
        private void OnDelCall(BaseDto baseDto)
        {
            Debug.Log("SubmitPlace sucess");
        }
        public void ReqFindPaintItem(BagItem item, int level)
        {
            // Command 7 targets the item's owner through tUserId, so items in another user's room
            // can be found. The callback uses tUserId and paintKey from the returned dto to locate
            // the item.
            BagDto dto = new BagDto();
            dto.paintKey = item.key;
            dto.findLevel = level;
            dto.msg = "bag";
            dto.cmd = "7";
            dto.tUserId = item.uId;
            dto.uiCallback = OnFindCall;
            dto.uiCallbackParam = item;
            SendHTTPRequest(dto);
        }
        //道具到期消费
        public void ItemExpire(BagItem item, object param = null)
        {
            // The repair price comes from the shop entry: floor(price × 0.8 ×
            // ShopItem.off[ExtremeVIP level]), with a minimum of 1. For example, price 50 with a
            // factor of 0.9 gives 36. Price 1 with 0.9 gives 0, which is raised to 1.
            ShopItem shopItem = ShopMgr.i.GetData(item.sId);
            int rexp = UserMgr.i.MyUserData.ExtremeVIP;
            int off = Mathf.FloorToInt(shopItem.price * 0.8f * ShopItem.off[rexp]);   //增加VIP优惠
            if (off < 1)
            {
                off = 1;
            }
            // The confirm callback receives {item, param, off}. OkToRepareItem reads index 1 as a
            // BagItemAttr, so param should be one or null.
            TipMgr.i.Confirm(string.Format(LocalLang.REPARE_TIPS, item.std.name, off, shopItem.currencyType == CurrencyType.Coin ? LocalLang.GOLD : LocalLang.BONE), OkToRepareItem, new object[] { item, param, off });
        }

        private void OkToRepareItem(object param)
        {
            object[] datas = param as object[];
            BagItem item = datas[0] as BagItem;
            BagItemAttr itemAttr = datas[1] as BagItemAttr;
            int off = (int)datas[2];

            ShopItem shopItem = ShopMgr.i.GetData(item.sId);
            if (shopItem.currencyType == CurrencyType.Bone)
            {
                // Bone cost can be paid from regular and bound bone together; for example, 10 + 5
                // against a cost of 12 passes. If short, the dialog offers the bone shop and no
                // repair is sent.
                if (UserMgr.i.MyUserData.moneyData.Bone + UserMgr.i.MyUserData.moneyData.BindBone < off)
                {
                    TipMgr.i.Confirm(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, off), ShopMgr.i.OpenShopBone, null);
                    return;
                }
            }
            else if (shopItem.currencyType == CurrencyType.Coin)    //金币不足
            {
                // Coin cost is checked against Gold alone. Any other currency type skips both
                // checks and goes straight to the repair.
                if (UserMgr.i.MyUserData.moneyData.Gold < off)
                {
                    NoticeUI.INote(LocalLang.POOR_GOLD);
                    return;
                }
            }
            RepareItem(item, itemAttr);
        }
        private void OnFindCall(BaseDto baseDto)
        {
            if (baseDto.IsFail)
            {
                NoticeUI.INote(LocalLang.FIND_FAIL);
                return;
            }
            // The find UI is removed on any reply that did not fail, even when bag_data is
            // missing.
            UIParent.RemoveUI<FindPaintUI>();
            Hashtable hash = baseDto.resposeJSON.GetRecd<Hashtable>("bag_data");
            if (hash == null)
            {
                return;
            }

            BagDto dto = baseDto.ParseDto<BagDto>();
            string paintKey = dto.paintKey;
            // The item is updated in place inside the owner's bag (tUserId), so existing
            // references see the new values. Each missing piece (data, item, transform, component)
            // ends the handler without a message.
            BagItem item = BagMgr.i.GetItemByKey(dto.tUserId, paintKey);
            if (item == null)
            {
                return;
            }
            BagMgr.i.ParseBagItem(item, hash, dto.tUserId);
            Transform paintTrans = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
            if (paintTrans == null)
            {
                return;
            }
            PaintItemSrc paintItemSrc = paintTrans.GetComponent<PaintItemSrc>();
            if (paintItemSrc == null)
            {
                return;
            }
            paintItemSrc.ShakeItem();
            paintItemSrc.SetData(item);
			// After the visual update, find-furniture task progress goes up by 1 and the
			// furniture's find coin is replaced with a time-left control.
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_FIND_FURNITURE, 1);
            GameHelper.GetPaintMgr().RemoveFindCoin(paintTrans, item);
            GameHelper.GetPaintMgr().AddFindTimeLeftCtrlToTf(paintTrans, item);
        }
        /// <summary>
        /// 收获
        /// </summary>
        /// <param name="item"></param>
        public void HarvestPaint(BagItem item)
        {
            BagDto dto = new BagDto();
            dto.paintKey = item.key;
            DebugTool.LogError("=================================收获" + item.isMy + ",name " + item.std.name);
            dto.msg = "bag";
            dto.cmd = "8";

            // The visit interaction level is attached only for another user's item; for the local
            // user's own items interLevel is not set.
            if (!item.isMy)
            {
                dto.interLevel = InterMgr.i.GetMaxInterLevelBetweenVisit();
                DebugTool.LogError("===================================发送收获的级别" + dto.interLevel);
            }

            dto.uiCallback = OnHarvest;
            dto.uiCallbackParam = item;
            SendHTTPRequest(dto);
        }
        private void OnHarvest(BaseDto baseDto)
        {
            if (baseDto.IsFail)
            {
                NoticeUI.INote(LocalLang.HARVEST_FAIL);
                return;
            }
            UIParent.RemoveUI<FindPaintUI>();
            Hashtable hash = baseDto.resposeJSON.GetRecd<Hashtable>("bag_data");
            if (hash == null)
            {
                return;
            }
            // Unlike find and repair, this parses a new BagItem for the local user and replaces
            // the stored one through UpdateItem.
            BagItem item = BagMgr.i.ParseBagItem(hash, UserMgr.i.strMyUserId);
            BagMgr.i.UpdateItem(item, UserMgr.i.strMyUserId);
            int moneyCount = baseDto.resposeJSON.GetRecd<int>("game_money");
            // Both extra values default to -1 when absent, and that selects the plain helper
            // message below.
            int interLevel = baseDto.resposeJSON.GetRecd<int>("inter_level", -1);
            int extendMoney = baseDto.resposeJSON.GetRecd<int>("extend_money", -1);
            Debug.Log("弹出" + moneyCount + "个金币");
            Transform paintTrans = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
            if (paintTrans == null)
            {
                return;
            }
            PaintItemSrc paintItemSrc = paintTrans.GetComponent<PaintItemSrc>();
            if (paintItemSrc == null)
            {
                return;
            }
            paintItemSrc.ShakeItem();

            // A helper message shows only when findUserId is set, is not "0", and is not the local
            // user.
            if (!string.IsNullOrEmpty(item.findUserId) && item.findUserId != "0" && item.findUserId != UserMgr.i.strMyUserId)
            {
                Debug.Log(item.find_nick_name + " 帮你收获了家具上的金币！");

                if (interLevel != -1 && extendMoney != -1)
                {
                    // EXTEND_MONEY is indexed with interLevel - 3, so level 3 reads entry 0 and
                    // level 5 reads entry 2.
                    TipMgr.i.Alert(string.Format(LocalLang.HARVEST_BY_OTHER_INTER, item.find_nick_name, InterMgr.DifferentInterLevelName[interLevel], BagConst.EXTEND_MONEY[interLevel - 3], extendMoney));
                }
                else
                {
                    TipMgr.i.Alert(string.Format(LocalLang.HARVEST_BY_OTHER, item.find_nick_name));
                }
            }
            // Coins pop from the furniture no matter who found it. The expire marker is updated
            // only for the local user's items.
            GameHelper.GetPropManager().CreatPickedCoin(moneyCount, paintTrans, CoinSource.FindPaint);
            GameHelper.GetPaintMgr().AddFindCoin(paintTrans, item);
            if (item.isMy)
            {
                PaintMgr.i.SetExpire(paintTrans, item.isExpire);
            }

        }
        /// <summary>
        /// 修复
        /// </summary>
        /// <param name="item"></param>
        public void RepareItem(BagItem item, BagItemAttr itemAttr)
        {
            // Command 9 identifies the item by shop id and slot index. The callback gets {item,
            // itemAttr}, and itemAttr may be null.
            BagDto dto = new BagDto();
            dto.itemId = item.sId;
            dto.idx = item.idx;
            dto.msg = "bag";
            dto.cmd = "9";
            dto.uiCallback = OnRepare;
            dto.uiCallbackParam = new object[]{item,itemAttr};
            SendHTTPRequest(dto);
        }
        private void OnRepare(BaseDto baseDto)
        {
            if (baseDto.IsFail)
            {
                NoticeUI.INote(LocalLang.REPARE_FAIL);
                return;
            }
            UIParent.RemoveUI<FindPaintUI>();
            Hashtable hash = baseDto.resposeJSON.GetRecd<Hashtable>("bag_data");
            if (hash == null)
            {
                return;
            }

            BagDto dto = baseDto.ParseDto<BagDto>();
            object[] datas = baseDto.uiCallbackParam as object[];
            BagItem item = datas[0] as BagItem;
            // Updates the passed item in place from bag_data. If an attribute panel was given, it
            // is refilled only with an item whose id and index equal those in the dto; when the
            // held item differs, it is looked up again by GetItemByItemIdIdx.
            BagMgr.i.ParseBagItem(item, hash, UserMgr.i.strMyUserId);
            BagItemAttr itemAttr = datas[1] as BagItemAttr;
            if (itemAttr != null)
            {
                if (item.sId != dto.itemId || item.idx != dto.idx)
                {
                    item = BagMgr.i.GetItemByItemIdIdx(dto.itemId, dto.idx);
                }
                if (item.sId == dto.itemId && item.idx == dto.idx)
                {
                    itemAttr.SetData(item);
                }
            }

            // The expire marker is updated first. PostCard items that are no longer expired also
            // get their furniture data reapplied.
            Transform paintTrans = PaintMgr.i.GetPaintItemTransform(item);
            PaintMgr.i.SetExpire(paintTrans, item.isExpire);
            if (item != null && paintTrans != null && item.Sub == (int)PaintSubs.PostCard && !item.isExpire)
            {
                PaintItemSrc paintItemSrc = paintTrans.GetComponent<PaintItemSrc>();
                if (paintItemSrc != null)
                {
                    paintItemSrc.SetData(item);
                }
            }
        }
        /// <summary>
        /// 购买包格卡片
        /// </summary>
        public void BuyExtendBagCard()
        {
            // Command 10 buys a grid card for the bag tab now shown, and FreshExtendBagCard
            // handles the reply using these bagType and bagSub values.
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.bagType = (int)BagUI.gNowType;
            dto.bagSub = BagUI.gNowSub;
            dto.msg = "bag";
            dto.cmd = "10";
            dto.uiCallback = FreshExtendBagCard;
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 水晶祈福合成
        /// </summary>
        public void CompoundBlessing(BagDto dto)
        {
            // The caller fills itemId, idx and any other fields; this method only logs the two ids
            // and sets msg and cmd 11.
            Debug.LogError("dto.itemId :" + dto.itemId);
            Debug.LogError("dto.idx :" + dto.idx);
            dto.msg = "bag";
            dto.cmd = "11";
            SendHTTPRequest(dto);
        }
    }
}
