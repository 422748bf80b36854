/*
 * Sends park requests under the "park" message. GetHouseDatas goes over HTTP with command 1, and
 * every other method goes through SendSocketRequest with commands from 2 to 14. Methods that
 * accept a BaseDto first convert it with ParseDto and send the converted object. The rest take a
 * ParkDto and stamp it in place, so the caller's own dto ends up with the message and command set.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using UnityEngine;


namespace Com.Zalsafen.Game.Logic
{

    public class ParkLogic : ABaseLogic
    {
        public ParkLogic()
            : base()
        {
        }

        public void GetHouseDatas(BaseDto dto)
        {
            // The house list is the only HTTP request in this class and the only one converted to
            // ParkLobbyDto.
            ParkLobbyDto newDto = dto.ParseDto<ParkLobbyDto>();
            newDto.msg = "park";
            newDto.cmd = "1";
            SendHTTPRequest(newDto);
        }

        public void UseInterItem(BaseDto dto)
        {
            ParkDto newDto = dto.ParseDto<ParkDto>();
            newDto.msg = "park";
            newDto.cmd = "3";
            // Item use goes over the socket as command 3, on a ParkDto converted from the caller's
            // dto.
            SendSocketRequest(newDto);
        }

        /// <summary>
        /// 使用设备
        /// </summary>
        /// <param name="dto"></param>
        public void UseFacilities(BaseDto dto)
        {
            ParkDto newDto = dto.ParseDto<ParkDto>();
            newDto.msg = "park";
            newDto.cmd = "2";
            SendSocketRequest(newDto);
        }


        /// <summary>
        /// 停止使用设备
        /// </summary>
        /// <param name="dto"></param>
        public void EndUseFacilities(BaseDto dto)
        {
            // Stopping a facility is command 6, a separate request from the command 2 that starts
            // it.
            ParkDto newDto = dto.ParseDto<ParkDto>();
            newDto.msg = "park";
            newDto.cmd = "6";
            SendSocketRequest(newDto);
        }

        /// <summary>
        /// 跑动
        /// </summary>
        /// <param name="plDto"></param>
        public void Run(ParkDto plDto)
        {
            plDto.msg = "park";
            plDto.cmd = "7";
            SendSocketRequest(plDto);
        }

        /// <summary>
        /// 广播停留时间 和 在干什么
        /// </summary>
        /// <param name="parkDto"></param>
        public void SendSynData(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "4";
            SendSocketRequest(parkDto);
        }


        /// <summary>
        /// 换衣服
        /// </summary>
        /// <param name="parkDto"></param>
        public void DessCloths(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "8";
            SendSocketRequest(parkDto);
        }


        /// <summary>
        /// 换气球
        /// </summary>
        /// <param name="parkDto"></param>
        public void SetBubble(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "9";
            SendSocketRequest(parkDto);
        }

        /// <summary>
        /// 使用烟花
        /// </summary>
        /// <param name="parkDto"></param>
        public void SendPlayFireWorkMsg(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "10";
            SendSocketRequest(parkDto);
        }

        /// <summary>
        /// 砌积木
        /// </summary>
        /// <param name="parkDto"></param>
        public void SendAddBlock(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "11";
            SendSocketRequest(parkDto);
        }

        /// <summary>
        /// 拆积木
        /// </summary>
        /// <param name="parkDto"></param>
        public void SendRemoveBlock(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "12";
            SendSocketRequest(parkDto);
        }

        public void SendStartInter(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "13";
            SendSocketRequest(parkDto);
        }

        public void SendEndInterFood(ParkDto parkDto)
        {
            parkDto.msg = "park";
            parkDto.cmd = "14";
            SendSocketRequest(parkDto);
        }
    }
}
