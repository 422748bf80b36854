/*
 * Dresses pet models by cloning skinned mesh renderers from one shared source model, binding them
 * to each pet's own bones and texturing them from loaded images, then merging each pet's body
 * parts and worn pieces into one combined renderer apiece. Awake starts loading the source model;
 * until its callback has filled the renderer table, dress requests made through the list overload
 * wait in a queue and are replayed in order. A dress request first undoes the previous combine
 * with PutOnDress(pet), then resolves each item to its model parts and textures, decides per slot
 * whether to put on, retexture, swap or take off, and then merges again with CombineMeshes. Worn
 * state lives in petDressConfig, keyed by pet name and item sub type. hips is shared state that
 * each request refills with the pet's transforms before the texture callbacks bind bones to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// Runs as a persistent singleton that survives scene loads and is placed under Global when Global
/// exists.
/// </summary>
public class PetDressMgr : MonoBehaviour
{
    /// <summary>
    /// Dress slots: the item subs that key the worn pieces in petDressConfig, head first.
    /// </summary>
    public enum DressPosId
    {
        HEAD_NORMAL = 1,
        FACE = 2,
        NECK_SURFACE = 3,
        NECK_INCEPT = 4,
        NECK_PENDANT = 5,
        BACK = 6,
        WEAR_SPECIAL = 7,
        WEAR_WINTER = 8,
        WEAR_SPRING = 9,
        WEAR_SUMMER = 10,
    }

    /// <summary>
    /// Assigned in Awake; the i getter instantiates the prefab when this is null and returns
    /// whatever that clone's Awake stored here.
    /// </summary>
    private static PetDressMgr _i;
    public GameObject asset;
    /// <summary>
    /// Every transform under the pet being dressed, inactive ones included. Each HandleDressEvent
    /// entry point refills it, and the texture callbacks read it later to bind cloned renderers, so
    /// they bind to whichever pet was captured last.
    /// </summary>
    private Transform[] hips;
    /// <summary>
    /// False until InitSourceSmr has run; while false, the list overload of HandleDressEvent queues
    /// requests instead of dressing.
    /// </summary>
    private bool inited;
    /// <summary>
    /// Keyed by renderer object name; if the source model holds two renderers with one name, only
    /// the first found is kept. Part names from fbxId and emboitement are looked up here, and names
    /// not found are skipped without error.
    /// </summary>
    private Dictionary<string, SkinnedMeshRenderer> sourceSmr = new Dictionary <string, SkinnedMeshRenderer>();//XXXSkin的smr

    /// <summary>
    /// Part config cached per pet name the first time that pet goes through the BagItem overload;
    /// later calls reuse the cached entry for that name.
    /// </summary>
    public Dictionary<string, PetPartData> petFormType = new Dictionary<string, PetPartData>();
    /// <summary>
    /// Pet name, then item sub type, then the slot's ModelItem: one renderer per model part in
    /// addedList order, the comma-joined part names, and the worn BagItem at dressItem[1].
    /// </summary>
    public Dictionary<string, Dictionary<int, ModelItem>> petDressConfig = new Dictionary<string, Dictionary<int, ModelItem>>();
    /// <summary>
    /// Part objects that the last CombineMeshes deactivated after merging them; PutOnDress(pet)
    /// reactivates and clears them so the next combine can collect them again.
    /// </summary>
    public Dictionary<string, List<GameObject>> petHidedPart = new Dictionary<string, List<GameObject>>();
    private List<PetDressEvent> petDressEvtList = new List<PetDressEvent>();
    private string url = string.Empty;
    /// <summary>
    /// HidePetAllDress appends to this entry and RecoverPetAllDress consumes and removes it.
    /// </summary>
    private Dictionary<string, List<GameObject>> bathActiveSkin = new Dictionary<string, List<GameObject>>(); //记录洗澡时skin下未隐藏的部位

    public static PetDressMgr i
    {
        get
        {
            // The instantiated clone's Awake assigns _i, so the value returned below comes from
            // that Awake and not from the Instantiate result.
            if (_i == null)
            {
                GameObject res = Resources.Load("Prefab/PetDressMgr") as GameObject;

                GameObject.Instantiate(res);
            }
            return _i;
        }
    }

    void Awake()
    {
        DebugTool.Log("DressMgr Awake");
        _i = this;

        // Starts the source-model load; requests that come before InitSourceSmr fires are queued.
        LoadMainGameObject();

        // Without Global, the item and pet-part config managers get their xml text straight from
        // Resources here.
        if (Global.i == null)
        {
            ItemMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_item", true);
            PetPartCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_petpart", true);
        }
        // Kept across scene loads, then reparented under Global when it exists.
        GameObject.DontDestroyOnLoad(this);
        if (Global.i != null)
        {
            transform.parent = Global.i.transform;
        }
    }
    /// <summary>
    /// 加载模型
    /// </summary>
    void LoadMainGameObject()
    {
        UnityTools.GetRes<GameObject>("Fbx/Dog_new/FBX/dog_skin", "dog_skin", InitSourceSmr, null, false);
    }

    private void InitSourceSmr(string path, string name, System.Object obj, System.Object param)
    {
        DebugTool.Log("[PetDressMgr.InitSourceSmr] start .");
        // Indexes the source model's renderers, inactive ones included, by object name; later
        // duplicates are ignored.
        asset = (GameObject)obj;
        //主模型下的材质文件
        foreach (SkinnedMeshRenderer smr in asset.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            if (!sourceSmr.ContainsKey(smr.name))
            {
                sourceSmr.Add(smr.name, smr);
            }
        }
        // inited must be set before the flush: replayed requests go through HandleDressEvent,
        // which would otherwise queue them again into the list being iterated.
        inited = true;

        FreshPetDressEvtList();
    }

    void FreshPetDressEvtList()
    {
        // Replays queued requests in arrival order with their stored callback and param, then
        // empties the queue.
        if (petDressEvtList.Count <= 0) return;
        for (int i = 0; i < petDressEvtList.Count; i++)
        {
            HandleDressEvent(petDressEvtList[i].go, petDressEvtList[i].itemList, petDressEvtList[i].callBack, petDressEvtList[i].param);
        }
        petDressEvtList.Clear();
    }

    /// <summary>
    /// 获取已穿着物品信息
    /// </summary>
    /// <param name="pet"></param>
    /// <returns></returns>
    public Dictionary<int, ModelItem> GetPetDressInfo(GameObject pet)
    {
        // Uses PetKey when the pet carries NNPetAI data, otherwise the GameObject name; the
        // dressing methods store entries under pet.name, so the two must agree for a lookup to
        // hit.
        string petName = pet.name;
        NNPetAI petData = pet.GetComponent<NNPetAI>();
        if (petData != null && petData.mPetData != null)
        {
            petName = petData.mPetData.PetKey;
        }
        if (petDressConfig.ContainsKey(petName))
        {
            return petDressConfig[petName];
        }
        else
        {
            DebugTool.Log(string.Format("没有{0}的穿着信息!",petName));
        }
        // Null when nothing is recorded for that key, so callers must check for it.
        return null;
    }
    /// <summary>
    /// 选择试穿，先还原宠物，再穿物品
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="items"></param>
    /// <param name="callBack">穿戴完成回调，用于刷新宠物面板礼物值</param>
    /// <param name="isCreate">是否是新建宠物</param>
    public void HandleDressEvent(GameObject pet, List<BagItem> items, DressCallBackDelegate callBack, object param = null, bool isCreate = false)
    {
        if (!inited)
        {
            //临时添加事件，添加到事件列表中,等资源加载完了再穿戴
            PetDressEvent evt = new PetDressEvent();
            evt.go = pet;
            evt.itemList = items;
            evt.callBack = callBack;
            evt.param = param;
            petDressEvtList.Add(evt);
            return;
        }
        //由于有可能宠物重名，每次创建宠物时需要清除上一个宠物的穿着信息
        if (isCreate && petDressConfig.ContainsKey(pet.name))
        {
            petDressConfig.Remove(pet.name);
        }
        DebugTool.Log("---------------[PetDressMgr.HandleDressEvent]");
        // Captures this pet's transforms for the callbacks' bone binding before any texture is
        // requested.
        hips = pet.GetComponentsInChildren<Transform>(true);
        // Undoes the last combine first, so the separate part renderers are active again for the
        // item loop and for CombineMeshes.
        PutOnDress(pet);
        // Collects items displaced by this request, through slot conflicts, swaps or toggling off;
        // passed to the callback alongside the requested items.
        List<BagItem> getOffList = new List<BagItem>();
        for (int i = 0; i < items.Count; i++)
        {
            BagItem dressItem = items[i];
            HandleDressEvent(pet, dressItem, getOffList);
        }

        CombineMeshes(pet);
        if (callBack != null)
        {
            callBack(items, getOffList);
        }
        // Animation trigger: an empty list gives NONE with hasPet false, one item gives its sub
        // type, and several give NONE with hasPet read from the first item only. petsId is read
        // after dressing; the private PutOnDress sets it to the pet's id and GetOffDress resets it
        // to 0.
        if (items.Count <= 0)
        {
            PetAICtrl.i.TriggerPetDress(ClothSubs.NONE, false);
        }
        else if (items.Count == 1)
        {
            BagItem item = items[0];
            bool hasPet = item.petsId != 0;
            int itemId = CommonUtils.ParseInt16(item.sId);
            ClothSubs bType = (ClothSubs)ItemConstants.GetItemSubById(itemId);
            PetAICtrl.i.TriggerPetDress(bType, hasPet);
        }
        else
        {
            BagItem item = items[0];
            bool hasPet = item.petsId != 0;
            PetAICtrl.i.TriggerPetDress(ClothSubs.NONE, hasPet);
        }
    }
    /// <summary>
    /// 调用配置表方式穿着
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="itemIds"></param>
    public void HandleDressEvent(GameObject pet, string[] itemIds)
    {
        // A null pet or null list does nothing. Each id goes through the single-id overload, which
        // restores and recombines on its own, so N ids mean N restore and combine passes.
        if (pet == null || itemIds == null)
        {
            return;
        }
        
        for (int i = 0; i < itemIds.Length; i++)
        {
            string itemId = itemIds[i];
            DebugTool.LogError("____________________________HandleDressEvent itemId:" + itemId);
            if (!CommonUtils.IsEmpty(itemId))
            {
                HandleDressEvent(pet, itemId);
            }
        }
        
    }
    /// <summary>
    /// 调用兑捐系统方式穿着
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="itemId"></param>
    public void HandleDressEvent(GameObject pet, string itemId,bool isCreate = false)
    {
        //由于有可能宠物重名，每次创建宠物时需要清除上一个宠物的穿着信息
        if (isCreate && petDressConfig.ContainsKey(pet.name))
        {
            petDressConfig.Remove(pet.name);
        }
        // Builds a BagItem from config with petsId 0 and idx 1, so dressing the same id twice
        // matches the same-item check and takes it off.
        hips = pet.GetComponentsInChildren<Transform>(true);
        PutOnDress(pet);
        BagItem item = new BagItem();
        item.std = ItemMgr.i.GetStdItem(itemId);
        item.sId = itemId;
        item.nId = CommonUtils.ParseInt16(itemId);
        item.petsId = 0;
        item.idx = 1;
        HandleDressEvent(pet, item, null);

        CombineMeshes(pet);
        // True only if the dressing step above stored the pet's id on this item, as the private
        // PutOnDress does.
        bool hasPet = item.petsId != 0;
        int id = CommonUtils.ParseInt16(item.sId);
        ClothSubs bType = (ClothSubs)ItemConstants.GetItemSubById(id);
        PetAICtrl.i.TriggerPetDress(bType, hasPet);
    }
    /// <summary>
    /// 通用装扮更换
    /// </summary>
    /// <param name="pet">宠物服装父集</param>
    /// <param name="petType">宠物类型</param>
    /// <param name="itemId">服装列表</param>
    public void HandleDressEvent(GameObject pet, int petType, string[] itemId)
    {
        // A null list does nothing; each id is dressed through the disguise overload and a single
        // combine follows. These pieces are not written to petDressConfig.
        if (itemId == null) return;
        for (int i = 0; i < itemId.Length; i++)
        {
            HandleDressEvent(pet, petType, itemId[i]);
        }
        CombineMeshes(pet);
    }

    /// <summary>
    /// 宠物乔装
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="petType"></param>
    /// <param name="itemId"></param>
    public void HandleDressEvent(GameObject pet, int petType, string itemId)
    {
        // Disguise path: captures hips but skips the restore step, and takes the part config from
        // the given petType rather than from NNPetAI.
        hips = pet.GetComponentsInChildren<Transform>(true);
        PetPartData ppd = PetPartCfgMgr.i.GetDataById(petType);//获取用于配置文件中模型ABC的类型
        int id = CommonUtils.ParseInt16(itemId);
        StdItem stdItem = ItemMgr.i.GetStdItem(itemId);
        if (stdItem == null)
        {
            DebugTool.LogError("没有该物品！");
            return;
        }
        string modelId = stdItem.fbxId;

        // fbxId may list body-type variants separated by commas; the first one containing the
        // pet's arm model-type string wins. With fbxId "x_A,x_B" and type "B", modelId becomes
        // "x_B"; if none matches, modelId keeps its comma and the item is rejected.
        if (modelId.Contains(","))
        {
            DebugTool.Log("模型不是公用，得到相应的ABC类型！");
            string fbxABC = ppd.GetModelTypeStrByPart(PetPartType.arm);
            DebugTool.Log("fbxABC : " + fbxABC);
            string[] modelIdArray = modelId.Split(',');
            for (int fbxid = 0; fbxid < modelIdArray.Length; fbxid++)
            {
                if (modelIdArray[fbxid].Contains(fbxABC))
                {
                    modelId = modelIdArray[fbxid];
                    break;
                }
            }
            if (modelId.Contains(","))
            {
                DebugTool.LogError("模型名称错误！");
                return;
            }
        }
        else
        {
            DebugTool.Log("模型是公用模型，直接加载！");//选择部件，如果没有专用模型则寻找公用模型
        }
        //拼装模型的准备
        List<string> addedList = new List<string>();//增加部位
        List<string> pngList = new List<string>();//增加部位对应的贴图
        // Extra parts come from emboitement; the main model is inserted at the front so addedList
        // index 0 pairs with pngList index 0.
        if (stdItem.IsEmboitement)
        {
            string[] modelPart = stdItem.emboitement.Split(',');
            addedList = new List<string>(modelPart);
        }
        string[] texturePath = stdItem.pngId.Split(',');
        pngList = new List<string>(texturePath);//图片可能有多个
        addedList.Insert(0, modelId);
        // Each part needs exactly one texture: a main model plus two emboitement parts needs three
        // pngId entries.
        if (addedList.Count != pngList.Count)
        {
            DebugTool.LogError("模型与贴图不匹配！");
            return;
        }
        // Parts m, p1 and p2 build ",m,p1,p2", and Substring(1) drops the leading comma. addedList
        // holds at least the main model here, so the string is never empty.
        string partName = string.Empty;
        int ennt = addedList.Count;
        for (int a = 0; a < ennt; a++)
        {
            partName += "," + addedList[a];
        }
        partName = partName.Substring(1);
        Transform dress = pet.transform.FindChild("dress");
        Transform skin = pet.transform.FindChild("skin");
        // The sub type here only picks the shader in SimplePutOn.
        ClothSubs index = (ClothSubs)ItemConstants.GetItemSubById(id);//查找物品类型
        for (int i = 0; i < ennt; i++)
        {
            string path = GameTool.GetTexturePathByItemIdPngId(pngList[i],pngList[i]);
            // The callback's context travels as an object array whose positions LoadEndAndPutOn
            // reads back, so both sides must change together.
            UnityTools.GetRes<Texture>(path, LoadEndAndPutOn, new object[] { partName, addedList[i], dress, skin, stdItem, (int)index }, true);
        }
    }
    void LoadEndAndPutOn(DownLoadData data)
    {
        object[] param = data.param as object[];
        string partName = param[0] as string;
        string addedName = param[1] as string;
        Transform dress = param[2] as Transform;
        Transform skin = param[3] as Transform;
        StdItem stdItem = param[4] as StdItem;
        // Position 5 holds the boxed sub type int written by the disguise overload.
        int index = (int)param[5];
        Texture tex = data.obj as Texture;
        SimplePutOn(tex, partName, addedName, dress, skin, stdItem, index);
    }
    void SimplePutOn(Texture tex, string part, string smrName, Transform dress, Transform skin, StdItem std, int subType)
    {
        // Parts missing from the source model are skipped without error.
        if (sourceSmr.ContainsKey(smrName))
        {
            SkinnedMeshRenderer smr = sourceSmr[smrName];
            List<Transform> hip = new List<Transform>();
            // For each source bone, takes the first transform in hips with the same name, so the
            // clone deforms with this pet's skeleton; the list keeps smr.bones order, which the
            // shared mesh's bone weights index into.
            foreach (Transform tran in smr.bones)//绑定骨骼动画
            {
                for (int i = 0; i < hips.Length; i++)
                {
                    Transform hit = hips[i];
                    if (hit != null && hit.name != tran.name) continue;
                    hip.Add(hit);
                    break;
                }
            }
            GameObject go = new GameObject();
            go.name = smrName;
            go.transform.localRotation = sourceSmr[smrName].transform.localRotation;
            go.transform.parent = dress;
            //smr
            SkinnedMeshRenderer newSmr = go.AddComponent<SkinnedMeshRenderer>();
            newSmr.sharedMesh = smr.sharedMesh;
            newSmr.bones = hip.ToArray();
            newSmr.quality = SkinQuality.Bone4;
            List<Material> mats = new List<Material>();
            // One material per source material slot, each with the loaded texture; armor, boots
            // and dress use the PetDress shader, any other sub type the double-sided cutout one.
            for (int ennt = smr.materials.Length, i = 0; i < ennt; i++)
            {
                if (subType == (int)ClothSubs.ARMOR || subType == (int)ClothSubs.BOOTS || subType == (int)ClothSubs.DRESS)
                {
                    mats.Add(new Material(Shader.Find("PetDress")));
                }
                else
                {
                    mats.Add(new Material(Shader.Find("Custom/Unlit/Transparent Cutout Double Side")));
                }
                mats[i].mainTexture = tex as Texture;
            }
            newSmr.materials = mats.ToArray();
            //换部件
            string[] needHide = std.mHidenBodyPart;
            if (needHide != null)
            {
                for (int i = 0, ennt = needHide.Length; i < ennt; i++)
                {
                    Transform curr = skin.FindChild(needHide[i]);
                    if (curr != null)
                    {
                        curr.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void HandleDressEvent(GameObject pet, BagItem item, List<BagItem> getOff)
    {
        string petName = pet.name;
        // NNPetAI with mPetData is required on the pet the first time its name is seen, to fill
        // petFormType.
        Transform skin = pet.transform.FindChild("skin");
        string id = item.sId;
        if (!petFormType.ContainsKey(petName))
        {
            NNPetAI petData = pet.GetComponent<NNPetAI>();
            PetPartData ppd = PetPartCfgMgr.i.GetDataById(petData.mPetData.m_PetType);
            petFormType.Add(petName, ppd);
        }
        int itemId = CommonUtils.ParseInt16(id);
        string modelId = item.std.fbxId;

        // Same variant selection as the disguise path, but the type string comes from the cached
        // petFormType entry.
        if (modelId.Contains(","))
        {
            string fbxABC = petFormType[petName].GetModelTypeStrByPart(PetPartType.arm);
            DebugTool.Log("fbxABC : " + fbxABC);
            string[] modelIdArray = modelId.Split(',');
            for (int fbxid = 0; fbxid < modelIdArray.Length; fbxid++)
            {
                if (modelIdArray[fbxid].Contains(fbxABC))
                {
                    modelId = modelIdArray[fbxid];
                    break;
                }
            }
            if (modelId.Contains(","))
            {
                DebugTool.LogError("模型名称错误！");  
                return;
            }
        }
        // subType is the slot key: each pet wears at most one item per sub type.
        int subType = ItemConstants.GetItemSubById(itemId);
        if (!petDressConfig.ContainsKey(petName))
        {
            petDressConfig.Add(petName, new Dictionary<int, ModelItem>());
        }

        //拼装模型的准备
        List<string> addedList = new List<string>();//增加部位
        List<string> pngList = new List<string>();//增加部位对应的贴图
        if (item.std.IsEmboitement) 
        {
            string[] modelPart = item.std.emboitement.Split(',');
            addedList = new List<string>(modelPart);
        }
        string[] texturePath = item.std.pngId.Split(',');
        pngList = new List<string>(texturePath);//图片可能有多个
        addedList.Insert(0, modelId);
        if (addedList.Count != pngList.Count)
        {
            Debug.LogError("模型与贴图不匹配！");
            return;
        }

        string partName = string.Empty;
        for (int i = 0, ennt = addedList.Count; i < ennt; i++)
        {
            partName += "," + addedList[i];
        }
        partName = partName.Substring(1);
        //换资源
        if (!petDressConfig[petName].ContainsKey(subType))
        {
            if (subType == (int)ClothSubs.HAT || subType == (int)ClothSubs.GLASSES)//替换头饰位或眼睛位的必定隐藏面罩部位
            {
                if (petDressConfig[petName].ContainsKey((int)ClothSubs.FACEMASK))
                {
                    GetOffDress(skin, petDressConfig[petName], (int)ClothSubs.FACEMASK, getOff);
                }
            }
            else if (subType == (int)ClothSubs.FACEMASK)//替换面罩位需要看眼睛位和头饰位是否有占用
            {
                if (petDressConfig[petName].ContainsKey((int)ClothSubs.HAT))
                {
                    GetOffDress(skin, petDressConfig[petName], (int)ClothSubs.HAT, getOff);
                }
                if (petDressConfig[petName].ContainsKey((int)ClothSubs.GLASSES))
                {
                    GetOffDress(skin, petDressConfig[petName], (int)ClothSubs.GLASSES, getOff);
                }
            }
            PutOnDress(pet, partName, item, subType, addedList, pngList, true);
        }
        else
        {
            // Same parts as the worn item: a different item, by sId or idx, is swapped in by
            // retexturing the existing renderers; the same item again is taken off.
            if (petDressConfig[petName][subType].modelPart == partName)
            {
                if (petDressConfig[petName][subType].dressItem[1].sId != item.sId || petDressConfig[petName][subType].dressItem[1].idx != item.idx)
                {
                    // The outgoing item is released with petsId 0, reported, and its hidden body
                    // parts shown again before the new item hides its own.
                    int petId = petDressConfig[petName][subType].dressItem[1].petsId;
                    petDressConfig[petName][subType].dressItem[1].petsId = 0;
                    if (getOff != null)
                    {
                        getOff.Add(petDressConfig[petName][subType].dressItem[1]);
                    }
                    string[] needHide = petDressConfig[petName][subType].dressItem[1].std.mHidenBodyPart;
                    if (needHide != null)
                    {
                        for (int i = 0, ennt = needHide.Length; i < ennt; i++)
                        {
                            Transform curr = skin.FindChild(needHide[i]);
                            if (curr != null)
                            {
                                curr.gameObject.SetActive(true);
                            }
                        }
                    }
                    // newGameObject false makes DownTextureCallback reuse smr[i] for each part,
                    // which needs the same part list; the partName equality above ensures it.
                    PutOnDress(pet, partName, item, subType, addedList, pngList, false);
                }
                else
                {
                    GetOffDress(skin, petDressConfig[petName], subType, getOff);//重复点击脱掉该物品
                    petDressConfig[petName].Remove(subType);
                }

            }
            else
            {
                DebugTool.Log("555555555555555555555555555555555555555555555555555555555555555");
                // Different parts in an occupied slot: the old renderers are destroyed and new
                // ones built.
                GetOffDress(skin, petDressConfig[petName], subType, getOff);//穿不同平台的同类型物品
                PutOnDress(pet, partName, item, subType, addedList, pngList, true);
            }
        }
    }

    //已穿衣服还原
    public void PutOnDress(GameObject pet)
    {
        // Removes the combined renderers from the pet root, skin and dress, and reactivates what
        // the last combine hid. DestroyImmediate matters because CombineMeshes runs later in the
        // same frame and must not find these components.
        if (pet.GetComponent<SkinnedMeshRenderer>() != null)
        {
            GameObject.DestroyImmediate(pet.GetComponent<SkinnedMeshRenderer>());
        }
        Transform skin = pet.transform.FindChild("skin");
        if (skin != null)
        {
            SkinnedMeshRenderer skinSmr = skin.GetComponent<SkinnedMeshRenderer>();
            if (skinSmr != null)
            {
                GameObject.DestroyImmediate(skinSmr);
            }
        }
        Transform dress = pet.transform.FindChild("dress");
        if (dress != null)
        {
            SkinnedMeshRenderer dressSmr = dress.GetComponent<SkinnedMeshRenderer>();
            if (dressSmr != null)
            {
                GameObject.DestroyImmediate(dressSmr);
            }
        }
        if (petHidedPart.ContainsKey(pet.name))
        {
            List<GameObject> objList = petHidedPart[pet.name];
            for (int i = 0, ennt = objList.Count; i < ennt; i++)
            {
                if (objList[i] != null)
                    objList[i].SetActive(true);
            }
            objList.Clear();
        }
    }
    /// <summary>
    /// Only issues one texture request per part; all slot bookkeeping happens in
    /// DownTextureCallback as each texture arrives.
    /// </summary>
    void PutOnDress(GameObject pet, string part, BagItem item, int subType, List<string> addedList, List<string> pngList, bool newGameObject)
    {
        string petName = pet.name;
        Transform dress = pet.transform.FindChild("dress");
        Transform skin = pet.transform.FindChild("skin");
        //换资源
        for (int i = 0, ennt = addedList.Count; i < ennt; i++)
        {
            string pngId = pngList[i];
            string path = GameTool.GetTexturePathByItemIdPngId(pngId, pngId);
            // Ten-slot context array; DownTextureCallback unpacks it by position, including the
            // part index i that chooses the smr slot.
            UnityTools.GetRes<Texture>(path, DownTextureCallback, new object[] { pet, item, part, subType, addedList[i], dress, skin, petName, i, newGameObject }, true);
        }
        // petsId is set as soon as the requests are issued, not when textures arrive; the pet must
        // carry NNPetAI with mPetData.
        item.petsId = pet.GetComponent<NNPetAI>().mPetData.m_PetId;
    }
    void DownTextureCallback(DownLoadData data)
    {
        object[] param = data.param as object[];
        GameObject pet = param[0] as GameObject;
        BagItem item = param[1] as BagItem;
        string part = param[2] as string;
        int subType = (int)param[3];
        string addedName = param[4] as string;
        Transform dress = param[5] as Transform;
        Transform skin = param[6] as Transform;
        string petName = param[7] as string;
        int i = (int)param[8];
        bool newGameObject = (bool)param[9];
        Texture tex = data.obj as Texture;

        // Parts missing from the source model are skipped, leaving their smr index unfilled.
        if (sourceSmr.ContainsKey(addedName))
        {
            SkinnedMeshRenderer smr = sourceSmr[addedName];
            // Only a fresh put-on builds renderers; a retexture swap uses the renderer already at
            // smr[i], so that slot and index must already exist.
            if (newGameObject)
            {
                List<Transform> hip = new List<Transform>();
                for (int ennt = smr.bones.Length, ii = 0; ii < ennt; ii++)
                {
                    Transform tran = smr.bones[ii];
                    for (int j = 0; j < hips.Length; j++)
                    {
                        Transform hit = hips[j];
                        if (hit != null && hit.name != tran.name) continue;
                        hip.Add(hit);
                        break;
                    }
                }
                GameObject go = new GameObject();
                go.transform.parent = dress;
                go.name = addedName;
                go.transform.localRotation = sourceSmr[addedName].transform.localRotation;
                // The slot entry is created by the first texture callback that arrives. Each new
                // renderer is stored in smr at the part's index in addedList.
                if (!petDressConfig[petName].ContainsKey(subType))
                {
                    petDressConfig[petName].Add(subType, new ModelItem());
                }
                //smr
                SkinnedMeshRenderer newSmr = go.AddComponent<SkinnedMeshRenderer>();
                // Pads with nulls because textures can arrive out of order: if part 2 arrives
                // first on an empty list, the list becomes three nulls and then smr[2] is set.
                while (petDressConfig[petName][subType].smr.Count <= i)
                {
                    petDressConfig[petName][subType].smr.Add(null);
                }
                petDressConfig[petName][subType].smr[i] = newSmr;
                petDressConfig[petName][subType].smr[i].sharedMesh = smr.sharedMesh;
                petDressConfig[petName][subType].smr[i].bones = hip.ToArray();
                petDressConfig[petName][subType].smr[i].quality = SkinQuality.Bone4;
            }
            List<Material> mats = new List<Material>();
            for (int ennt = smr.materials.Length, ii = 0; ii < ennt; ii++)
            {
                if (subType == (int)ClothSubs.ARMOR || subType == (int)ClothSubs.BOOTS || subType == (int)ClothSubs.DRESS)
                {
                    mats.Add(new Material(Shader.Find("PetDress")));
                }
                else
                {
                    mats.Add(new Material(Shader.Find("Custom/Unlit/Transparent Cutout Double Side")));
                }
                mats[ii].mainTexture = tex as Texture;
            }
            // Materials are rebuilt on every callback, for new and reused renderers alike.
            petDressConfig[petName][subType].smr[i].materials = mats.ToArray();
            // Each part's callback writes the same modelPart and worn item, so the last arrival
            // leaves the same values.
            petDressConfig[petName][subType].modelPart = part;
            petDressConfig[petName][subType].dressItem[1] = item;
            //换部件
            string[] needHide = item.std.mHidenBodyPart;
            if (needHide != null)
            {
                for (int ii = 0, ennt = needHide.Length; ii < ennt; ii++)
                {
                    Transform curr = skin.FindChild(needHide[ii]);
                    if (curr != null)
                    {
                        curr.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Precondition: dic holds subType with a worn item at dressItem[1]; indexing a missing key
    /// throws, so callers check ContainsKey first.
    /// </summary>
    public void GetOffDress(Transform skin, Dictionary<int, ModelItem> dic, int subType, List<BagItem> getOff)
    {
        for (int i = 0, ennt = dic[subType].smr.Count; i < ennt; i++)
        {
            if (dic[subType].smr[i] == null) continue;
            GameObject go = dic[subType].smr[i].gameObject;
            // The component is destroyed at once so a combine in the same frame does not collect
            // it, while the GameObject goes through the deferred Destroy.
            GameObject.DestroyImmediate(dic[subType].smr[i]);
            GameObject.Destroy(go);
            dic[subType].smr[i] = null;
        }
        dic[subType].smr.Clear();
        // Releases the item and reports it, if a list is given, so the caller can refresh its
        // state.
        dic[subType].dressItem[1].petsId = 0;
        if (getOff != null)
        {
            getOff.Add(dic[subType].dressItem[1]);
        }
        // Shows again the body parts this item had hidden.
        string[] needShow = dic[subType].dressItem[1].std.mHidenBodyPart;
        if (needShow != null)
        {
            for (int i = 0, ennt = needShow.Length; i < ennt; i++)
            {
                Transform curr = skin.FindChild(needShow[i]);
                if (curr != null)
                {
                    curr.gameObject.SetActive(true);
                }
            }
        }
        dic[subType].dressItem.Clear();
        dic[subType].modelPart = string.Empty;
        // The slot is removed here, so a caller walking dic's keys must copy them before calling.
        dic.Remove(subType);
    }
    public void GetOffAllDress(GameObject pet)
    {
        if (petDressConfig.ContainsKey(pet.name))
        {
            // Restores the combined state first so the part renderers destroyed below are not
            // still hidden in petHidedPart.
            PutOnDress(pet);

            Transform skin = pet.transform.FindChild("skin");
            // Keys are copied because GetOffDress removes entries, and changing a Dictionary while
            // enumerating it throws. No combine follows here.
            List<int> remove = new List<int>();
            foreach (int type in petDressConfig[pet.name].Keys)
            {
                remove.Add(type);
            }
            for (int i = 0, ennt = remove.Count; i < ennt; i++)
            {
                GetOffDress(skin, petDressConfig[pet.name], remove[i], null);
            }
            petDressConfig.Remove(pet.name);
        }
    }
    /// <summary>
    /// 合批
    /// </summary>
    /// <param name="obj"></param>
    public void CombineMeshes(GameObject obj)
    {
        // Replaces this pet's hidden list, so objects still hidden by an earlier combine are no
        // longer tracked unless PutOnDress(pet) ran first.
        petHidedPart[obj.name] = new List<GameObject>();
        #region 身体部位合批
        // Both skin and dress children are required; a missing one makes .gameObject throw here.
        GameObject skin = obj.transform.FindChild("skin").gameObject;
        SkinnedMeshRenderer skinSmr = skin.GetComponent<SkinnedMeshRenderer>();
        // A combined renderer still present means no restore ran; it is removed and every child
        // with a SkinnedMeshRenderer is reactivated so the merge below collects them again.
        if (skinSmr != null)
        {
            GameObject.DestroyImmediate(skinSmr);
            //打开所有隐藏部位
            for (int i = 0, ennt = skin.transform.childCount; i < ennt; i++)
            {
                if (skin.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
                {
                    skin.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        // The body merges into one material; worn pieces keep their own materials.
        CombineMeshes(obj, skin, true);//身体合批
        #endregion
        #region 穿戴部位合批
        GameObject dress = obj.transform.FindChild("dress").gameObject;
        SkinnedMeshRenderer dressSmr = dress.GetComponent<SkinnedMeshRenderer>();
        if (dressSmr != null)
        {
            GameObject.DestroyImmediate(dressSmr);
            //打开所有隐藏部位
            for (int i = 0, ennt = dress.transform.childCount; i < ennt; i++)
            {
                if (dress.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
                {
                    dress.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        CombineMeshes(obj, dress, false);//穿戴部位合批
        #endregion
    }

    void CombineMeshes(GameObject pet, GameObject go, bool isUsedOneMat)
    {
        //穿戴的物件合并
        SkinnedMeshRenderer[] smrs = go.GetComponentsInChildren<SkinnedMeshRenderer>(false);
        List<CombineInstance> combineMesh = new List<CombineInstance>();
        List<Material> mats = new List<Material>();
        List<Transform> bones = new List<Transform>();
        for (int i = 0; i < smrs.Length; i++)//eyeball和fur不需合并
        {
            string objName = smrs[i].gameObject.name;
            // Eyeball and fur renderers are left separate and stay active.
            if (objName == PET_PART_DEF.eyeball || objName.Contains(PET_PART_DEF.fur)) continue;
            bones.AddRange(smrs[i].bones);
            // One CombineInstance per submesh; with submeshes kept apart each becomes its own
            // submesh, in the same order as the materials added for that renderer below.
            for (int j = 0; j < smrs[i].sharedMesh.subMeshCount; j++)
            {
                CombineInstance ci;
                ci = new CombineInstance();
                ci.mesh = smrs[i].sharedMesh;
                ci.subMeshIndex = j;
                combineMesh.Add(ci);
            }
            // Skin parts take the pet's own materials when BasePetScript has them.
            if (PetFactory.IsSkinPartName(objName) && objName != PET_PART_DEF.eyeball && !objName.Contains(PET_PART_DEF.fur))
            {
                if (pet.GetComponent<BasePetScript>().mPetMaterials != null)
                {
                    mats.AddRange(pet.GetComponent<BasePetScript>().mPetMaterials);
                }
                else
                {
                    mats.AddRange(smrs[i].materials);
                }
            }
            else
            {
                mats.AddRange(smrs[i].materials);
            }


            // Merged part objects are deactivated and recorded so the combined renderer alone
            // draws them.
            if (smrs[i].gameObject != go && smrs[i].gameObject.name != "eyeball")
            {
                smrs[i].gameObject.SetActive(false);
                petHidedPart[pet.name].Add(smrs[i].gameObject);
            }
        }

        SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
        if (smr == null)
        {
            smr = go.AddComponent<SkinnedMeshRenderer>();
        }
        // A new Mesh each time; bones are every merged renderer's bones joined in the same order
        // as the meshes.
        smr.sharedMesh = new Mesh();
        smr.bones = bones.ToArray();
        smr.rootBone = go.transform;
        smr.quality = SkinQuality.Bone4;
        //合批共用一个材质
        if (isUsedOneMat)
        {
            // Body: all submeshes merged into one with the first collected material; at least one
            // renderer must be merged, or mats[0] throws. With useMatrices false the vertices are
            // taken as they are, untransformed.
            smr.materials = new Material[] { mats[0] };
            smr.sharedMesh.CombineMeshes(combineMesh.ToArray(), true, false);
        }
        else
        {
            smr.materials = mats.ToArray();
            smr.sharedMesh.CombineMeshes(combineMesh.ToArray(), false, false);
        }
    }

    public void GC()
    {
    }

    /// <summary>
    /// For bathing: turns the dress root off, disables the combined body, and activates every skin
    /// child so the bare body shows through its separate parts. Children that were already active
    /// are recorded so RecoverPetAllDress can hide the rest again.
    /// </summary>
    public void HidePetAllDress(GameObject pet)
    {
        //洗澡时需要把衣服隐藏
        Transform dress = pet.transform.FindChild("dress");
        if (dress != null)
        {
            dress.gameObject.SetActive(false);
        }
        Transform skin = pet.transform.FindChild("skin");
        if (skin != null)
        {
            SkinnedMeshRenderer skinSmr = skin.GetComponent<SkinnedMeshRenderer>();
            if (skinSmr != null)
            {
                skinSmr.enabled = false;
            }
            if (!bathActiveSkin.ContainsKey(pet.name))
            {
                bathActiveSkin.Add(pet.name, new List<GameObject>());
            }
            for (int i = 0, ennt = skin.childCount; i < ennt; i++)
            {
                if (skin.GetChild(i).gameObject.activeInHierarchy)
                {
                    bathActiveSkin[pet.name].Add(skin.GetChild(i).gameObject);
                }
                else
                {
                    skin.GetChild(i).gameObject.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Undoes HidePetAllDress: skin children missing from the recorded list are deactivated again;
    /// with no record for this pet, no child is touched.
    /// </summary>
    public void RecoverPetAllDress(GameObject pet)
    {
        //洗澡时隐藏的衣服重新开启
        Transform dress = pet.transform.FindChild("dress");
        if (dress != null)
        {
            dress.gameObject.SetActive(true);
        }
        Transform skin = pet.transform.FindChild("skin");
        if (skin != null)
        {
            SkinnedMeshRenderer skinSmr = skin.GetComponent<SkinnedMeshRenderer>();
            if (skinSmr != null)
            {
                skinSmr.enabled = true;
            }
            for (int i = 0, ennt = skin.childCount; i < ennt; i++)
            {
                if (bathActiveSkin.ContainsKey(pet.name) && !bathActiveSkin[pet.name].Contains(skin.GetChild(i).gameObject))
                {
                    skin.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        // Drops the record so the next bath starts from an empty list.
        bathActiveSkin.Remove(pet.name);
    }
}
