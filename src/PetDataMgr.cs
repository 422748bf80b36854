/*
 * Holds the client's cache of pet data keyed by pet id and builds PetData from server tables.
 * ParsePetData reads one pet table. With add set, it updates the cached pet, creating and caching
 * it if needed, and attaches it to its adopter's or owner's UserData; otherwise it returns a new
 * object that is not cached. Lookups by id and id string read the cache, while per-user and
 * visible-count queries go through UserMgr.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using System;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Game.Tool;
using System.Collections;

public class PetDataMgr
{
    //宠物数据集合
    private Dictionary<int, PetData> petDatas;

    private static PetDataMgr _i;

    /// <summary>
    /// Private, so the instance is only created through the i accessor.
    /// </summary>
    private PetDataMgr()
    {
        _i = this;
        petDatas = new Dictionary<int, PetData>();
    }

    public static PetDataMgr i
    {
        get
        {
            if (_i == null)
                _i = new PetDataMgr();

            return _i;
        }
    }

    /// <summary>
    /// Pet keys are '_'-joined with the id in the second segment; e.g. "7_42" gives 42, and an
    /// empty key gives 0.
    /// </summary>
    public int PetKeyToPetId(string key)
    {
        if (CommonUtils.IsEmpty(key))
            return 0;
        string[] arr = key.Split('_');
        return CommonUtils.ParseInt(arr[1]);
    }

    public void AddPetData(PetData petData)
    {
        if (petData == null)
            return;

        // Indexer assignment replaces any cached pet with the same id instead of throwing on a
        // duplicate.
        petDatas[petData.m_PetId] = petData;
    }

    public void RemovePetData(PetData petData)
    {
        if (petData == null)
            return;
        if (petDatas.ContainsKey(petData.m_PetId))
            petDatas.Remove(petData.m_PetId);
    }

    public void RemovePetData(int petId)
    {
        if (petDatas.ContainsKey(petId))
            petDatas.Remove(petId);
    }

    /// <summary>
    /// 通过petid字符串得到petdata
    /// </summary>
    /// <param name="petIdStr"></param>
    /// <returns></returns>
    public PetData GetPetData(string petIdStr)
    {
        return GetPetData(CommonUtils.ParseInt(petIdStr));
    }

    /// <summary>
    /// 通过userid得到可见的petdata集合
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public ICollection<PetData> GetPetDataByUserId(int userId)
    {
        // Reads the user's UserData rather than petDatas, so only pets that user counts as visible
        // are returned.
        UserData temp = UserMgr.i.GetUserData(userId);
        return temp.GetAllVisablePetDatas();
    }

    /// <summary>
    /// 通过petid得到petdata
    /// </summary>
    /// <param name="petId"></param>
    /// <returns></returns>
    public PetData GetPetData(int petId)
    {
        if (petDatas.ContainsKey(petId))
        {
            return petDatas[petId];
        }
        return null;
    }

    /// <summary>
    /// 解析宠物数据到petData
    /// bool add 是否添加到petData 如果false表示获得数据，宠物没有添加到池中
    /// 解析后返回petData
    /// </summary>
    /// <param name="jsonData"></param>
    public PetData ParsePetData(Hashtable petTable, bool add = false)
    {
        if (petTable == null)
        {
            DebugTool.Log("petTable is empty.");
            return null;
        }
        int petid = CommonUtils.GetVal<int>(petTable, "pets_id");
        PetData petData;
        // With add, an already cached object is updated in place, so references held elsewhere see
        // the new values.
        if (add)
        {
            petData = GetPetData(petid);
            if (petData == null)
            {
                petData = new PetData();
                petData.m_PetId = petid;
                AddPetData(petData);
            }
        }
        else
        {
            petData = new PetData();
            petData.m_PetId = petid;
        }
        petData.m_UserId = CommonUtils.GetVal<string>(petTable, "user_id");
        petData.m_PetType = CommonUtils.GetVal<int>(petTable, "type");


        // Unknown pet types fall back to the default type, except that type 0 on the current
        // user's own pet is kept.
        if (UserMgr.i.strMyUserId != petData.m_UserId || petData.m_PetType != 0)
        {
            if (!PetTypeCfgMgr.i.HasId(petData.m_PetType))
            {
                petData.m_PetType = PetTypeCfgMgr.DftTypeId;
            }
        }


        petData.Sex = (SexDef)CommonUtils.GetVal<int>(petTable, "pets_sex");
        string name = CommonUtils.GetVal<string>(petTable, "pets_name");
        petData.m_Birthday = CommonUtils.GetVal<string>(petTable, "birthday");
        if (CommonUtils.IsEmpty(name))
        {
            petData.m_NickName = string.Empty;
        }
        else
        {
            petData.m_NickName = CommonUtils.Base64Decode(name);
        }
        petData.PetExp = CommonUtils.GetVal<int>(petTable, "exp");
        petData.level = CommonUtils.GetVal<int>(petTable, "level");
        int preHealth = CommonUtils.GetVal<int>(petTable, "pre_health");

        petData.store = CommonUtils.GetVal<int>(petTable, "store", 1);

        Hashtable dataJsonTable = CommonUtils.GetVal<Hashtable>(petTable, "pets_data_json");
        petData.ParseDataJson(dataJsonTable);
        // Assigned after ParseDataJson so that the table's pre_health is the value kept.
        petData.preHealth = preHealth;
        // Adopted pets are attached to the adopting user and all other pets to their owner, when
        // that UserData exists.
        if (add)
        {
            UserData userData = null;
            if (petData.IsAdopted)
            {
                DebugTool.LogError("===================!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + petData.m_AdoptUserId);
                userData = UserMgr.i.GetUserData(petData.m_AdoptUserId);
            }
            else
            {
                DebugTool.LogError("===================!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + petData.userId);
                userData = UserMgr.i.GetUserData(petData.userId);
            }
            if (userData != null)
            {
                userData.AddPetData(petData);
            }
        }
        return petData;
    }

    /// <summary>
    /// 解析进场消息By Json
    /// </summary>
    /// <param name="json"></param>
    public void ParsePetData(JSONObject json)
    {
        if (json == null)
            return;

        Hashtable petTable = json.GetRecd<Hashtable>("pets_data");
        ParsePetData(petTable, true);
    }

    public int GetAllVisibleCnt()
    {
        // Counts the current user's visible pets, plus the visited user's when not in the current
        // user's own room.
        int res = UserMgr.i.MyUserData.GetAllVisablePetDatas().Count;
        if (!UserMgr.i.IsMyRoom)
        {
            res += UserMgr.i.VisitData.GetAllVisablePetDatas().Count;
        }
        return res;
    }
}
