/*
 * Describes one adopted spirit, who received it and who adopted it, plus the candidate pets it can
 * be swapped for. CanChoose and IsMyFirst compare these ids with UserMgr.i.MyUserId each time they
 * are read, and CanChoose also checks elapsed days against the current server time. AddPetData and
 * GetValidPetDatas keep petDatas free of duplicate pet ids and filter it. petsDict is not touched
 * by any method here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// 领养精灵(from b.pets_adopt)
    /// </summary> 
    public class BabyData : BaseData
    {
        public int tUserId; // 接收收养精灵的用户ID（A）
        public int babyId; // 本次收养精灵的序号ID
        public int adoptUserId; // （B）
        public int adoptPetsId; // B的宠物池的宠物ID
        public DateTime birthTime;
        public int baby; // 8:领养宝宝 9：领养保护精灵 10：领养领域精灵
        public Dictionary<int, PetData> petsDict = new Dictionary<int, PetData>();
        public List<PetData> petDatas = new List<PetData>();  

        public BabyData()
        {

        }

        /// <summary>
        /// 显示能否领取. 间隔3天才可以领取, 故实时计算去判断显示.
        /// </summary>
        public bool CanChoose
        {
            get
            {
                // Adopted by another user, so the choice is always open.
                if (adoptUserId != 0 && adoptUserId != UserMgr.i.MyUserId)
                {
                    return true;
                }
                else if (adoptUserId != UserMgr.i.MyUserId)
                {
                    if (IsMyFirst || nowServerDateTime.Subtract(birthTime).TotalDays > 3)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 是不是我的第一个领养精灵(基于 baby 种类).
        /// </summary>
        public bool IsMyFirst 
        {
            get {
                // Kind 8 is checked against the inherited userId, and every other kind against
                // tUserId.
                if (baby == 8)
                {
                    return this.userId == UserMgr.i.MyUserId;
                }
                else
                {
                    return this.tUserId == UserMgr.i.MyUserId;
                }
            }
        }

        /// <summary>
        /// 是否领养的指定的宠物
        /// </summary>
        public bool HasAdopt(PetData data)
        {
            if (data == null)
            {
                // A null pet counts as already adopted, so callers get true rather than an error.
                return true;
            }
            return adoptPetsId == data.m_PetId;
        }

        /// <summary>
        /// 获取一个剔除掉当前领养精灵后的宠物数组(用于在可以马上选择的时候可以修改精灵).
        /// </summary>
        public List<PetData> GetValidPetDatas()
        {
            // Builds a new list each call and drops every entry whose id equals adoptPetsId.
            // petDatas itself is never changed.
            List<PetData> result = new List<PetData>();
            for (int i = 0; i < petDatas.Count; i++)
            {
                PetData pd = petDatas[i];
                if (pd.m_PetId != adoptPetsId)
                {
                    result.Add(pd);
                }
            }
            return result;
        }

        /// <summary>
        /// 添加一个收养的宠物, 已存在则替换.
        /// </summary>
        /// <param name="petData"></param>
        public void AddPetData(PetData petData)
        {
            if (petData == null)
            {
                return;
            }
            // Replaces only the first entry with a matching m_PetId, keeping its position. If none
            // matches, the pet is appended at the end.
            bool bFind = false;
            for (int i = 0; i < petDatas.Count; i++)
            {
                PetData pd = petDatas[i];
                if (pd.m_PetId == petData.m_PetId)
                {
                    petDatas[i] = petData;
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                petDatas.Add(petData);
            }
        }
    }
}
