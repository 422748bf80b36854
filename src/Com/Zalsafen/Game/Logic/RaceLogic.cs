/*
 * Gives race scenes one entry point for race state, tuning values and server messages. Almost
 * every member forwards to RaceMgr.i, so all callers read and change that one shared state. This
 * class adds only two pieces of logic. It picks item counts and intervals per tier by RaceType,
 * and it sets msg "race" plus command codes 1 to 5 on RaceDto requests.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using UnityEngine;

namespace Com.Zalsafen.Game.Logic
{
    public class RaceLogic : ABaseLogic
    {
        public RaceLogic()
        {

        }
        #region control mgr
        /// <summary>
        /// 初使化赛马管理类.
        /// </summary>
        public void InitMgr()
        {
            RaceMgr.i.InitRace();
        }
        
        /// <summary>
        /// 准备参加赛马需要的一些数据.
        /// </summary>
        /// <param name="type"></param>
        public void PrepareRace(RaceType type, RacerItem[] racers, int choosedTrackIdx = 0)
        {
            // If the caller picks no track, choosedTrackIdx defaults to 0. type and racers are
            // passed through unchanged.
            RaceMgr.i.PrepareRace(type, racers, choosedTrackIdx);
        }

        /// <summary>
        /// 参与下注赛的时候已经有了位置信息和赛程信息，只需要开始下注赛就可以.
        /// </summary>
        public void StartBetRace()
        {
            RaceMgr.i.StartBetRace();
        }

        /// <summary>
        /// 初始化宠物数据列表.
        /// </summary>
        /// <param name="list"></param>
        public void InitRacerList(Dictionary<int, GameObject> dic)
        {
            // Clear empties the previous dictionary object itself, so anyone else holding that
            // instance sees it emptied. allRacers must already be non-null, or Clear throws. The
            // caller's dictionary is then stored by reference, so later changes to dic are visible
            // through RaceMgr.i.
            RaceMgr.i.allRacers.Clear();
            RaceMgr.i.allRacers = dic;
        }

        /// <summary>
        /// 返回玩家当前使用的宠物加载可选择的宠物列表中使用.
        /// </summary>
        /// <returns></returns>
        public PetData GetUserCurrentPet()
        {
            // This getter and the ones below read RaceMgr.i on every call, so each result reflects
            // the manager's state at that moment.
            return RaceMgr.i.CurrentPet;
        }

        /// <summary>
        /// 返回角色的每帧移动量.
        /// </summary>
        /// <returns></returns>
        public int GetRaceItemOffsetX()
        {
            return RaceMgr.i.RaceItemOffsetX;
        }

        /// <summary>
        /// 返回当前选择的跑道id.
        /// </summary>
        /// <returns></returns>
        public int GetSelectedTrackIdx()
        {
            return RaceMgr.i.SelectedTrackIdx;
        }

        /// <summary>
        /// 当前冠军分数.
        /// </summary>
        /// <returns></returns>
        public int GetChampionPoints()
        {
            return RaceMgr.i.ChampionPoints;
        }

        /// <summary>
        /// 获取时间最小值.
        /// </summary>
        /// <returns></returns>
        public float GetSpecialMinTime()
        {
            return RaceMgr.i.SpecialMinTime;
        }

        /// <summary>
        /// 或许时间最大值.
        /// </summary>
        /// <returns></returns>
        public float GetSpecialMaxTime()
        {
            return RaceMgr.i.SpecialMaxTime;
        }

        /// <summary>
        /// 自动开始机制.
        /// </summary>
        public void DoReady()
        {
            RaceMgr.i.DoReady();
        }

        /// <summary>
        /// 开始比赛.
        /// </summary>
        /// <param name="isSpecialStart"></param>
        public void StartRace(bool isSpecialStart)
        {
            // isSpecialStart is passed through as given; this class does not decide when a special
            // start applies.
            RaceMgr.i.StartRace(isSpecialStart);
        }

        /// <summary>
        /// 更新比的时间.
        /// </summary>
        /// <param name="time"></param>
        public void UpdateRaceTime(float time)
        {
            // time and length are pushed in by the caller, and this class keeps no copy of either.
            RaceMgr.i.UpdateRaceTime(time);
        }

        /// <summary>
        /// 更新比赛的长度.
        /// </summary>
        /// <param name="length"></param>
        public void UpdateRaceLength(float length)
        {
            RaceMgr.i.UpdateRaceLength(length);
        }
        
        /// <summary>
        /// 比赛结束.
        /// </summary>
        public void DoRaceEnd()
        {
            RaceMgr.i.DoRaceEnd();
        }
        
        /// <summary>
        /// 角色进行加速..
        /// </summary>
        /// <param name="swapLength"></param>
        public void AccelerateRacer(float swapLength)
        {
            // swapLength is passed to RaceMgr.i.AccelerateRacer unchanged.
            RaceMgr.i.AccelerateRacer(swapLength);
        }
        
        /// <summary>
        /// 比赛结束时是否重新开始比赛.
        /// </summary>
        public void RaceAgain()
        {
            RaceMgr.i.RaceAgain();
        }

        /// <summary>
        /// AI设置随机的速度区间值.
        /// </summary>
        /// <returns></returns>
        public float GetAIStartMinTime()
        {
            // AIStartMinTime and AIStartMaxTime are separate members, and nothing here checks that
            // the minimum is at most the maximum.
            return RaceMgr.i.AIStartMinTime;
        }

        /// <summary>
        /// AI设置随机的速度值.
        /// </summary>
        /// <returns></returns>
        public float GetAIStartMaxTime()
        {
            return RaceMgr.i.AIStartMaxTime;
        }

        /// <summary>
        /// 获取玩家开始时加快的速度系数.
        /// </summary>
        /// <returns></returns>
        public float GetSpecialStartSpeed()
        {
            // GetSpecialStartSpeed and GetSpeedFactor return floats. The accelerated speed,
            // maximum speed and acceleration below are ints.
            return RaceMgr.i.SpecialStartSpeed;
        }

        /// <summary>
        /// AI速度区别系数.
        /// </summary>
        /// <returns></returns>
        public float GetSpeedFactor()
        {
            return RaceMgr.i.SpeedFactor;
        }
        
        /// <summary>
        /// 返回加速的速度结果.
        /// </summary>
        /// <returns></returns>
        public int GetAcceleratedSpeed()
        {
            return RaceMgr.i.AcceleratedSpeed;
        }

        /// <summary>
        /// 角色最大速度.
        /// </summary>
        /// <returns></returns>
        public int GetRaceMaxSpeed()
        {
            return RaceMgr.i.RaceMaxSpeed;
        }

        /// <summary>
        /// 角色的加速度.
        /// </summary>
        /// <returns></returns>
        public int GetSpeedAccelerate()
        {
            return RaceMgr.i.SpeedAccelerate;
        }

        /// <summary>
        /// 角色间移动区间最小值.
        /// </summary>
        /// <returns></returns>
        public int RacerIntervalTerminal()
        {
            return RaceMgr.i.RacerIntervalTerminal;
        }

        /// <summary>
        /// 终点桩的差值.
        /// </summary>
        /// <returns></returns>
        public float GetTerminalPositionX()
        {
            // Unlike the getters around it, this calls a RaceMgr method instead of reading a
            // member.
            return RaceMgr.i.GetTerminalPositionX();
        }

        /// <summary>
        /// 获取赛马类型.
        /// </summary>
        /// <returns></returns>
        public RaceType GetCurrentRaceType()
        {
            return RaceMgr.i.CurrentRaceType;
        }
        
        public int GetJumpSpeedY()
        {
            return RaceMgr.i.JumpSpeedY;
        }

        /// <summary>
        /// 跳跃的偏移值.
        /// </summary>
        /// <returns></returns>
        public int GetJumpOffset()
        {
            return RaceMgr.i.JumpOffset;
        }
        
        /// <summary>
        /// 返回与跑道区域偏移的最大值.
        /// </summary>
        /// <returns></returns>
        public int GetValidMoveDistance()
        {
            return RaceMgr.i.ValidMoveDistance;
        }

        /// <summary>
        /// 获取障碍物生成的区间.
        /// </summary>
        /// <returns></returns>
        public int GetHurdlesInterval()
        {
            return RaceMgr.i.HurdlesInterval;
        }

        /// <summary>
        /// 长跑赛加速器生成的间隔.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int AcceleratorInterval(int id)
        {
            // id indexes RaceMgr.i.AcceleratorInterval directly with no range check. It must be
            // valid for that collection, or the indexer throws.
            return RaceMgr.i.AcceleratorInterval[id];
        }

        /// <summary>
        /// 每屏的长度.
        /// </summary>
        /// <returns></returns>
        public int GetPerScreenLength()
        {
            return RaceMgr.i.PerScreenLength;
        }

        /// <summary>
        /// 返回障碍物生成的偏移值.
        /// </summary>
        /// <returns></returns>
        public int GetHurdleRandomFactor()
        {
            return RaceMgr.i.HurdleRandom;
        }

        /// <summary>
        /// 设置收集星星数量.
        /// </summary>
        /// <param name="count"></param>
        public void SetHurdleCollectCount(int count)
        {
            // This is the only setter among these members. It overwrites the count held in
            // RaceMgr.i rather than adding to it.
            RaceMgr.i.HurdleCollectCount = count;
        }

        /// <summary>
        /// 获取跑道长度与屏幕大小的转化系数.
        /// </summary>
        /// <returns></returns>
        public int GetConvertFactor()
        {
            return RaceMgr.i.ConvertFactor;
        }

        /// <summary>
        /// 获取跨栏记录.
        /// </summary>
        /// <returns></returns>
        public float RaceHurdleRecord()
        {
            return RaceMgr.i.raceHurdleRecord;
        }

        /// <summary>
        /// 向上切换跑道.
        /// </summary>
        public void ChangeTrackUp()
        {
            // This class does no bounds check on the track. ChangeTrackUp and ChangeTrackDown
            // leave that entirely to RaceMgr.i.
            RaceMgr.i.ChangeTrackUp();
        }
        
        /// <summary>
        /// 向下切换跑道.
        /// </summary>
        public void ChangeTrackDown()
        {
            RaceMgr.i.ChangeTrackDown();
        }

        /// <summary>
        /// 到达跑道终点.
        /// </summary>
        /// <param name="id"></param>
        public void DoRunEnd(int id)
        {
            // id is passed to RaceMgr.i.DoRunEnd without validation.
            RaceMgr.i.DoRunEnd(id);
        }
        
        /// <summary>
        /// 跳跃比赛.
        /// </summary>
        public void RacerJump()
        {
            RaceMgr.i.RacerJump();
        }

        /// <summary>
        /// 返回障碍物生成的Z轴范围.
        /// </summary>
        /// <returns></returns>
        public int[] GetBarrierZ()
        {
            // Returns RaceMgr.i's own array, not a copy, so writing to its elements changes the
            // values RaceMgr.i holds.
            return RaceMgr.i.barrierPositionZ;
        }

        /// <summary>
        /// 获取障碍物生成对应的路径.
        /// </summary>
        /// <returns></returns>
        public int GetHurdleRank()
        {
            return RaceMgr.i.raceHurdleRank;
        }

        /// <summary>
        /// 角色碰撞障碍物.
        /// </summary>
        /// <param name="barrier"></param>
        /// <param name="type"></param>
        /// <param name="pet"></param>
        public void DoBarrier(GameObject barrier, RaceItem type, GameObject pet)
        {
            RaceMgr.i.DoBarrier(barrier,  type,  pet);
        }

        public void DoBetAI(GameObject barrier, RaceItem type, GameObject pet, int idx)
        {
            // DoBetAI takes the same collision arguments as DoBarrier plus idx, and passes all of
            // them through.
            RaceMgr.i.DoBetAI(barrier,  type,  pet, idx);
        }

        /// <summary>
        /// 角色碰撞障碍物特效.
        /// </summary>
        /// <param name="barrier"></param>
        /// <param name="pet"></param>
        public void DoHurdle(GameObject barrier, GameObject pet)
        {
            RaceMgr.i.DoHurdle( barrier,  pet);
        }

        /// <summary>
        /// 角色碰撞护盾.
        /// </summary>
        /// <param name="obj"></param>
        public void DoRaceShield(GameObject obj)
        {
            RaceMgr.i.DoRaceShield(obj);
        }
        #endregion

        /// <summary>
        /// 返回所在跑道的轨迹.
        /// </summary>
        /// <returns></returns>
        public int GetPlayerTrackIdx()
        {
            // Reads RaceMgr.i.PalyerTrackId. This is a separate member from SelectedTrackIdx,
            // which GetSelectedTrackIdx returns.
            return RaceMgr.i.PalyerTrackId;
        }

        public Vector3[] GetRacerStartPos()
        {
            // Returns the Vector3 array held by RaceMgr.i itself, so changes to its elements are
            // shared.
            return RaceMgr.i.petsStartPosition;
        }

        /// <summary>
        /// 返回物件数量.
        /// </summary>
        /// <param name="raceType"></param>
        /// <returns></returns>
        public int GetItemCount(RaceType raceType)
        {
            // Challenge, primary promotion and bet races share the primary count, and each higher
            // promotion tier has its own. Any other RaceType falls back to the primary count.
            // Example: PROMOTIONADVANCEDRACE returns AdvancedItemNum, while an unlisted type
            // returns PrimaryItemNum.
            if (raceType == RaceType.CHALLENGERACE || raceType == RaceType.PROMOTIONPRIMARYRACE || raceType == RaceType.BETRACE)
            {
                return RaceMgr.i.PrimaryItemNum;
            }
            else if (raceType == RaceType.PROMOTIONINTERMEDIATERACE)
            {
                return RaceMgr.i.IntermediateItemNum;
            }
            else if (raceType == RaceType.PROMOTIONADVANCEDRACE)
            {
                return RaceMgr.i.AdvancedItemNum;
            }
            else if (raceType == RaceType.PROMOTIONPROFESSIONRACE)
            {
                return RaceMgr.i.ProfessionItemNum;
            }
            return RaceMgr.i.PrimaryItemNum;
        }

        /// <summary>
        /// 返回物件间隔.
        /// </summary>
        /// <param name="raceType"></param>
        /// <returns></returns>
        public int GetItemInterval(RaceType raceType)
        {
            // Uses the same tier mapping as GetItemCount, so the item count and interval for a
            // RaceType always come from the same tier.
            if (raceType == RaceType.CHALLENGERACE || raceType == RaceType.PROMOTIONPRIMARYRACE || raceType == RaceType.BETRACE)
            {
                return RaceMgr.i.PrimaryItemInterval;
            }
            else if (raceType == RaceType.PROMOTIONINTERMEDIATERACE)
            {
                return RaceMgr.i.IntermediateItemInterval;
            }
            else if (raceType == RaceType.PROMOTIONADVANCEDRACE)
            {
                return RaceMgr.i.AdvancedItemInterval;
            }
            else if (raceType == RaceType.PROMOTIONPROFESSIONRACE)
            {
                return RaceMgr.i.ProfessionItemInterval;
            }
            return RaceMgr.i.PrimaryItemInterval;
        }

        /// <summary>
        /// 赛马李元素的增加.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="num"></param>
        public void AddAward(int type, int num)
        {
            // type and num go to RaceMgr.i.AddAward unchanged, and the effect of each type is
            // decided there.
            RaceMgr.i.AddAward(type, num);
        }

        /// <summary>
        /// 挑战赛次数.
        /// </summary>
        /// <returns></returns>
        public int GetRaceChallengeNum()
        {
            // The challenge, promotion and hurdle counts are separate RaceMgr.i fields, read
            // directly.
            return RaceMgr.i.raceChallengeNum;
        }

        /// <summary>
        /// 进阶赛次数.
        /// </summary>
        /// <returns></returns>
        public int GetRacePromotionNum()
        {
            return RaceMgr.i.racePromotionNum;
        }

        /// <summary>
        /// 跨栏赛道次数.
        /// </summary>
        /// <returns></returns>
        public int GetRaceHurdleNum()
        {
            return RaceMgr.i.raceHurdleNum;
        }

        /// <summary>
        /// 初始化赛场列表.
        /// </summary>
        /// <param name="mDictStreet"></param>
        public void InitHomeDataList(Dictionary<int, Dictionary<int, HomeInfoData>> mDictStreet)
        {
            // The nested dictionary is passed to RaceMgr.i as given, so changes the caller makes
            // to it later are shared.
            RaceMgr.i.InitHomeDataList(mDictStreet);
        }

        /// <summary>
        /// 返回条件列表.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="place"></param>
        /// <returns></returns>
        public RaceAwardItem GetRaceAward(int type, int place)
        {
            // RaceMgr.i does the lookup by type and place, and this method adds no fallback of its
            // own.
            return RaceMgr.i.GetRaceAward(type, place);
        }

        /// <summary>
        /// 请求返回赛马信息.
        /// </summary>
        /// <param name="dto"></param>
        public void SendRaceInitMsg(RaceDto dto)
        {
            // All race requests share msg "race", and cmd picks the action: 1 init, 2 result, 3
            // rank, 4 bet race, 5 hurdle race.
            dto.msg = "race";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 赛马结果.
        /// </summary>
        /// <param name="dto"></param>
        public void SendRaceResultMsg(RaceDto dto)
        {
            dto.msg = "race";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 发送跨栏赛马请求.
        /// </summary>
        /// <param name="dto"></param>
        public void SendHurdleRaceMsg(RaceDto dto)
        {
            // Hurdle races use cmd 5 and bet races cmd 4, so the codes do not follow the order of
            // the methods in this file.
            dto.msg = "race";
            dto.cmd = "5";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 发送下注赛请求.
        /// </summary>
        /// <param name="dto"></param>
        public void SendBetRaceMsg(RaceDto dto)
        {
            dto.msg = "race";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 发送获取赛马排名请求.
        /// </summary>
        /// <param name="dto"></param>
        public void SendGetRankMsg(RaceDto dto)
        {
            dto.msg = "race";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }
    }
}
