/*
 * Reads, sends back and creates ShitDto records for a user. Each method builds a ShitDto from
 * GameTool.GetDto with the target user id, a command code and the caller's callback. Fetching is
 * skipped when ShitMgr.i already holds a dictionary for that user; the callback then fires at once
 * with the unsent dto.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Game.Logic
{
    public class ShitLogic : ABaseLogic
    {
        public ShitLogic()
        {
            
        }
        
        public void GetShit(int userId, ParamDtoDelegate callback)
        {
            ShitDto shitDto = GameTool.GetDto<ShitDto>();
            shitDto.tUserId = userId;
            shitDto.cmd = "1";
            shitDto.uiCallback = callback;
            // On the cached path the callback is called directly, so callback must be non-null
            // there.
            if (ShitMgr.i.GetShitDict(userId) != null)
            {
                callback(shitDto);
                return;
            }
            SendHTTPRequest(shitDto);

        }
        
        public void BackShit(int userId, int id, ParamDtoDelegate callback)
        {
            ShitDto shitDto = GameTool.GetDto<ShitDto>();
            shitDto.tUserId = userId;
            shitDto.id = id;
            shitDto.cmd = "2";
            shitDto.uiCallback = callback;
            SendHTTPRequest(shitDto);
            
        }
        
        /// <summary>
        /// 产生一个便便 
        /// </summary>
        public void CreateShit(int userId, int petsId, Vector3 pos, ParamDtoDelegate callback)
        {
            // petsId links the new record to a pet as well as to userId, and pos is stored on the
            // dto as given.
            ShitDto shitDto = GameTool.GetDto<ShitDto>();
            shitDto.tUserId = userId;
            shitDto.petsId = petsId;
            shitDto.pos = pos;
            shitDto.cmd = "3";
            shitDto.uiCallback = callback;
            SendHTTPRequest(shitDto);
        }
    }
}
