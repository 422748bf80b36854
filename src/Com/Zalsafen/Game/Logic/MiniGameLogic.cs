/*
 * Serves the minigame screens in two ways. Request methods stamp a MiniGameDto with the "minigame"
 * message and a command code and send it over HTTP. The codes come in groups of ten, one group per
 * game: 11–12, 21–22, 31–32, 41–42, 51–53, 61–62 and 71–72. The remaining methods forward straight
 * to the MiniGameMgr.i singleton, which holds the local game state. GetJumpRank reads the
 * manager's cached ranking and goes to the server only when that cache is empty, filling it
 * through GetRankCallBack.
 */
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Logic
{
    public class MiniGameLogic : ABaseLogic
    {

        public MiniGameLogic() : base()
        {
        }

        public void GetAllItems(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "11";
            SendHTTPRequest(dto);
        }


        public void SendTurnCardsMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "12";
            SendHTTPRequest(dto);
        }


        /// <summary>
        /// Commands 21 and 22 form one game's pair: initialise first, then claim the award.
        /// </summary>
        public void InitFanFanLe(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "21";
            SendHTTPRequest(dto);
        }

        public void SendFanFanLeAwardMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "22";
            SendHTTPRequest(dto);
        }


        /// <summary>
        /// Commands 31 and 32 pair a start request with a number request for the same game.
        /// </summary>
        public void SendWishFountainStartMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "31";
            SendHTTPRequest(dto);
        }

        public void GetWishFountainNumber(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "32";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Command 41 initialises this game; command 42 below submits the chosen number for the
        /// prize.
        /// </summary>
        public void SendLuckyNumberInitMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "41";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 将领取数字发送到后台，提取奖品
        /// </summary>
        /// <param name="dto"></param>
        public void SendLuckyNumberAwardMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "42";
            SendHTTPRequest(dto);
        }
        //阳光宝宝

        public void AddEnergy()
        {
            // From here to InitBroadJump the methods keep no state of their own; energy, jumping
            // and the jump button all live in MiniGameMgr.i.
            MiniGameMgr.i.AddEnergy();
        }

        public void Jump()
        {
            MiniGameMgr.i.Jump();
        }

        public void UpdateEnergyPerSecond()
        {
            MiniGameMgr.i.UpdateEnergy();
        }

        public int GetCurrentEnergy()
        {
            return MiniGameMgr.i.CurrentEnergy;
        }

        public void SetUIJumpBtn(bool isActive)
        {
            MiniGameMgr.i.SetUIJumpBtn(isActive);
        }

        //撑杆跳
        public void InitBroadJump()
        {
            // The pole-vault helpers also forward to MiniGameMgr.i; the position getters return
            // its integer x values, and GetPerMeterLength returns its float perMeterLengthX.
            MiniGameMgr.i.InitBroadJump();
        }
        public int GetJumpEndX()
        {
            return MiniGameMgr.i.jumpEndX;
        }
        public void DoJumpEnd(float length, float delay)
        {
             MiniGameMgr.i.DoJumpEnd(length, delay);
        }
        public void DoJumpAgain()
        {
             MiniGameMgr.i.DoJumpAgain();
        }

        public int GetTrackInitPosX()
        {
            return MiniGameMgr.i.maxTrackX;
        }
        public int GetJumperInitPosX()
        {
            return MiniGameMgr.i.minPetX;
        }

        public void DoDoubleJump(float angle)
        {
             MiniGameMgr.i.DoDoubleJump(angle);
        }

        public int GetZeroLengthX()
        {
            return MiniGameMgr.i.zeroLengthX;
        }
        public int GetPetMiddleX()
        {
            return MiniGameMgr.i.middleX;
        }

        public float GetPerMeterLength()
        {
            return MiniGameMgr.i.perMeterLengthX;
        }

        public float GetJumpRecord()
        {
            return MiniGameMgr.i.JumpRecord;
        }


        public void SendJumpMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "51";
            // The local record is raised before the request is sent, and only when the new length
            // is greater. With a record of 5.2, a jump of 6.0 sets it to 6.0 and a jump of 4.0
            // leaves 5.2. The change is kept even if the request fails.
            if (dto.jumpLength > MiniGameMgr.i.JumpRecord) MiniGameMgr.i.JumpRecord = dto.jumpLength;
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 获取撑杆跳记录
        /// </summary>
        /// <param name="dto"></param>
        public void SendJumpRecordMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "52";
            SendHTTPRequest(dto);
        }


        /// <summary>
        /// A non-empty cached list calls callBack synchronously. Otherwise command 53 is sent with
        /// callBack and param stored on the dto, and GetRankCallBack calls it once the response has
        /// filled the cache.
        /// </summary>
        public void GetJumpRank(GetJumpDataCallBack callBack, object param)
        {
            List<BroadJumpInfoData> listRank = MiniGameMgr.i.GetAllJumpRankData();
            if (null == listRank || listRank.Count == 0)
            {
                //请求下数据 
                MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
                dto.msg = "minigame";
                dto.cmd = "53";

                dto.uiCallback = GetRankCallBack;
                dto.rankCallBack = callBack;
                dto.rankCallBackParam = param;
                SendHTTPRequest(dto);
            }
            else
            {
                callBack(listRank, param);
            }
        }

        /// <summary>
        /// Parses the response into MiniGameMgr's ranking cache, then reads the cache back; if it
        /// is still empty, the stored rank callback is never called and the caller gets no answer.
        /// </summary>
        private void GetRankCallBack(BaseDto baseDto)
        {
            Debug.LogError(baseDto.resposeJSON.ToString());
            MiniGameMgr.i.ParseJumpRankData(baseDto.resposeJSON);
            // ParseDto recovers the MiniGameDto that carries rankCallBack and rankCallBackParam
            // from the original request.
            MiniGameDto dto = baseDto.ParseDto<MiniGameDto>();
            List<BroadJumpInfoData>  listRank = MiniGameMgr.i.GetAllJumpRankData();
            if (null == listRank || listRank.Count == 0)
            {
                return;
            }
            else
            {
                dto.rankCallBack(listRank, dto.rankCallBackParam);
            }
        }

        public void UpdateRuntime(float length)
        {
            MiniGameMgr.i.UpdateRuntime(length);
        }

        //位置消消

        /// <summary>
        /// 点击消除
        /// </summary>
        /// <param name="dto"></param>
        public void SendWZYXConsumrMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "61";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 游戏界面出出来发送到后台，更新关卡信息
        /// </summary>
        /// <param name="dto"></param>
        public void SendWZYXInitMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "62";
            SendHTTPRequest(dto);
        }


        /// <summary>
        /// 旅行青蛙游戏初始化
        /// </summary>
        /// <param name="dto"></param>
        public void SendTravelLuckyNumberInitMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "71";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 将领取数字发送到后台，提取奖品
        /// </summary>
        /// <param name="dto"></param>
        public void SendTravelLuckyNumberAwardMsg(MiniGameDto dto)
        {
            dto.msg = "minigame";
            dto.cmd = "72";
            SendHTTPRequest(dto);
        }
    }
}
