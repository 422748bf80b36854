/*
 * Sends user-related requests to the server. Most methods parse the incoming DTO as a UserDto, set
 * the "user" message and a command code, and call SendHTTPRequest. Visit ignores visits to oneself
 * and calls made within two seconds of the last accepted visit, using the shared visitTime field.
 * Before leaving its own house it records the room the player is in. GetUserInfo asks the server
 * only on a cache miss or when caching is off. Head images are sent through GameTool.UploadFile
 * with a FileDto.
 */
using System;

using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.UI;
using UnityEngine;
namespace Com.Zalsafen.Game.Logic
{
    public class UserLogic : ABaseLogic
    {
        /// <summary>
        /// Starts at construction time, so a Visit made within two seconds of creating this object
        /// is also ignored.
        /// </summary>
        private System.DateTime visitTime = System.DateTime.Now;
        public UserLogic()
        {

        }
        /// <summary>
        /// 获取用户数据
        /// </summary>
        public void GetUserData(BaseDto dto)
        {
            UserDto _userDto = dto.ParseDto<UserDto>();
            _userDto.msg = "user";
            _userDto.cmd = "1";
            SendHTTPRequest(_userDto);

          

        }

        /// <summary>
        /// 拜访
        /// </summary>
        /// <param name="dto"></param>
        public void Visit(BaseDto dto)
        {
            UserDto _userDto = dto.ParseDto<UserDto>();

            if (_userDto.visitId == UserMgr.i.MyUserId)
            {
                return;
            }

            // For example, a call 1.5 seconds after the last accepted visit returns early.
            // visitTime changes only once all checks pass, so rejected calls do not extend the
            // window.
            if (System.DateTime.Now.Subtract(visitTime).TotalSeconds < 2)
            {
                return;
            }

            // Only when the current house is the player's own and the location is one of the five
            // listed rooms is that room stored in fromLoc2Street.
            if (House.i != null && UserMgr.i.IsMyRoom)
            {
                if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.BedRoom || GlobalParameters.CurLocation == Location.Yard || GlobalParameters.CurLocation == Location.BathRoom)
                {
                    GlobalParameters.fromLoc2Street = GlobalParameters.CurLocation;
                }
            }
    
            visitTime = System.DateTime.Now;
            

            // The wait indicator is shown before the command 3 request goes out.
            UIParent.GetUI<WaitUI>().SetShow(true);
            UserDto _userDto2 = dto.ParseDto<UserDto>();
            _userDto2.msg = "user";
            _userDto2.cmd = "3";
           
            SendHTTPRequest(_userDto2);

            AchievementDto _AchievementDto = GameTool.GetDto<AchievementDto>();
            _AchievementDto.userId = dto.ParseDto<UserDto>().visitId;

        }

        /// <summary>
        /// 帮忙打扫
        /// </summary>
        /// <param name="dto"></param>
        public void HelpClean(BaseDto dto)
        {
            UserDto _userDto = dto.ParseDto<UserDto>();
            _userDto.msg = "user";
            _userDto.cmd = "5";
            SendHTTPRequest(_userDto);
        }

      
        /// <summary>
        /// With useCache true and cached UserData found, nothing is sent. Otherwise a new UserDto
        /// with command 6 and the given userId is sent; useCache false always sends.
        /// </summary>
        public void GetUserInfo(int userId, bool useCache = true)
        {
			UserData data = null;
			if( useCache )
				data = UserMgr.i.GetUserData(userId);
			if( data != null )
			{
			}
			else
			{
				// No input DTO exists here, so a fresh one comes from GameBridge.dtoMgr.
				UserDto _userDto = GameBridge.dtoMgr.GetDto<UserDto>();
				_userDto.msg = "user";
				_userDto.cmd = "6";
				_userDto.userId = userId;
				SendHTTPRequest(_userDto);
			}
        }
        /// <summary>
        /// 给经验
        /// </summary>
        /// <param name="dto"></param>
        public void SendExpMsg(BaseDto dto)
        {
            UserDto _userDto = dto.ParseDto<UserDto>();
            _userDto.msg = "user";
            _userDto.cmd = "10";
            SendHTTPRequest(_userDto);
        }
        /// <summary>
        /// 给出行券
        /// </summary>
        ///<param name="dto"></param>
        public void SendCoinMsg(BaseDto dto)
        {
            UserDto _userDto = dto.ParseDto<UserDto>();
            _userDto.msg = "user";
            _userDto.cmd = "11";
            SendHTTPRequest(_userDto);
        }

        public void SendStar5(BaseDto dto)
        {
            UserDto _userDto = dto.ParseDto<UserDto>();
            _userDto.msg = "user";
            _userDto.cmd = "20";
            SendHTTPRequest(_userDto);
        }

        /// <summary>
        /// 关怀用户
        /// </summary>
        /// <param name="dto"></param>
        public void SendUserCareMsg(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "17";
            SendHTTPRequest(dto);
        }

        public void SendRobotMsg(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "14";
            SendHTTPRequest(dto);
        }

        public void UploadHead(string nativiePath, string file, ParamDtoDelegate callback)
        {
            // Sends command 2 with the current user id and the native path in dto.file; the file
            // itself goes separately under the "file_key" field.
            FileDto dto = GameTool.GetDto<FileDto>();
            dto.msg = "file";
            dto.cmd = "2";
            dto.userId = UserMgr.i.MyUserId;
            dto.file = nativiePath;
			dto.netResponseCallback = callback;
            GameTool.UploadFile("file_key", file, dto);

            // Achievement progress for uploading a head icon is raised by one as soon as the
            // upload is started, not when a response arrives.
            AchievementMgr.i.UpdateAchievementProgress( ETaskActionType.E_UPLOAD_HEAD_ICON, 1, true );
        }

        public void UploadFamilyHead(string nativiePath, string file, int familyId, ParamDtoDelegate callback)
        {
            // Same flow as UploadHead, but with command 4 and the family id, and without an
            // achievement update.
            FileDto dto = GameTool.GetDto<FileDto>();
            dto.msg = "file";
            dto.cmd = "4";
            dto.userId = UserMgr.i.MyUserId;
            dto.familyId = familyId;
            dto.file = nativiePath;
            dto.netResponseCallback = callback;
            GameTool.UploadFile("file_key", file, dto);
        }

        private void UploadOk(BaseDto dto)
        {
            // Increments the version counter of the player's own head image by one.
            UserMgr.i.MyUserData.m_nHeadImgVer++;
        }

        public void SaveInfo(UserDto userDto)
        {
            userDto.msg = "user";
            userDto.cmd = "7";
            SendHTTPRequest(userDto);
        }

        public void SendGetVipPrize(UserDto userDto)
        {
            // Only the message is set, so the caller must already have placed the command code on
            // userDto.
            userDto.msg = "user";
            SendHTTPRequest(userDto);
        }

        public void SendQuestionMsg(UserDto dto)
        {
            Debug.Log("发送街道随机事件消息!");
            // Parses the DTO into a separate UserDto before stamping command 15, unlike the
            // neighbouring methods that stamp the argument directly.
            UserDto _userDto = dto.ParseDto<UserDto>();
            _userDto.msg = "user";
            _userDto.cmd = "15";
            SendHTTPRequest(_userDto);
        }

        public void SendTreasureCase(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "16";
            SendHTTPRequest(dto);
        }

        public void SendPlayMsg(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "18";
            SendHTTPRequest(dto);
        }

        public void SendUpdSvipMsg(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "19";
            SendHTTPRequest(dto);
        }

        public void SendBaiNianMsg(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "21";
            SendHTTPRequest(dto); 
        }

        /// <summary>
        /// 领取礼包 
        /// </summary>
        /// <param name="dto"></param>
        public void SendGiftPackage(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "22";
            SendHTTPRequest(dto);
        }
    }
}
