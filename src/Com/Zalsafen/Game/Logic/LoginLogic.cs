/*
 * Sends account requests over HTTP: login, registration, binding and password recovery. Methods
 * that take a BaseDto first convert it with ParseDto into the DTO type the request needs, then set
 * the message name and command code and call SendHTTPRequest. Login, register and bind share the
 * "login" message with commands 1, 2 and 3. Password lookup and change use the "find" message with
 * commands 2 and 3.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Net;
using Com.Zalsafen.Common.Tool;
using Ionic.Zlib;

namespace Com.Zalsafen.Game.Logic
{
    public class LoginLogic : ABaseLogic
    {
        public LoginLogic()
            : base()
        {

        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="dto"></param>
        public void Login(BaseDto dto)
        {
            // ParseDto yields a LoginDto; the message fields are set on that result, and that
            // result is the object sent.
            LoginDto temp = dto.ParseDto<LoginDto>();
            temp.msg = "login";
            temp.cmd = "1";
            SendHTTPRequest(temp);
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="dto"></param>
        public void Register(BaseDto dto)
        {
            LoginDto temp = dto.ParseDto<LoginDto>();
            temp.msg = "login";
            temp.cmd = "2";
            SendHTTPRequest(temp);
        }

        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="dto"></param>
        public void Bind(BaseDto dto)
        {
            LoginDto temp = dto.ParseDto<LoginDto>();
            temp.msg = "login";
            temp.cmd = "3";
            SendHTTPRequest(temp);
        }

        /// <summary>
        /// 找回密码
        /// </summary>
        /// <param name="dto"></param>
        public void FindPwdFind(BaseDto dto)
        {
            FindPwdDto temp = dto.ParseDto<FindPwdDto>();
            temp.msg = "find";
            temp.cmd = "2";
            SendHTTPRequest(temp);
        }

        /// <summary>
        /// 更改密码
        /// </summary>
        /// <param name="dto"></param>
        public void FindPwdChg(BaseDto dto)
        {
            FindPwdDto temp = dto.ParseDto<FindPwdDto>();
            temp.cmd = "3";
            temp.msg = "find";
            SendHTTPRequest(temp);
        }

        /// <summary>
        /// 绑定账号
        /// </summary>
        /// <param name="dto"></param>
        public void BindAccount(LoginDto dto)
        {
            // Sends the same "login"/"3" request as Bind, but takes a LoginDto directly with no
            // ParseDto conversion.
            dto.msg = "login";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        
    }
}
