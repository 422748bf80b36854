/*
 * Drives the socket connection through client.socketManager: login, joining the room named in
 * smartDto, leaving it, disconnecting and quick re-entry. smartDto is public shared state that
 * supplies roomId, ip and port, so it must be filled before JoinRoom or QuickEnter. QuickEnter
 * always calls Disconnect first. It then connects at once, or, if the socket still reports a
 * connection, leaves the room and connects after a one-second wait in a coroutine run on client.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Dto.Impl;
using UnityEngine;

namespace Com.Zalsafen.Game.Logic
{
    public class SmartLogic : ABaseLogic
    {
        public SmartDto smartDto = new SmartDto();
        public SmartLogic()
        {
            
        }

        /// <summary>
        /// 开始登录.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="pwd"></param>
        /// <param name="zone"></param>
        /// <param name="param"></param>
        public void Login(string userName, string pwd, string zone, params object[] param)
        {
            client.socketManager.Login(userName, pwd, zone, param);
        }

        /// <summary>
        /// 加入房间.
        /// </summary>
        public void JoinRoom()
        {
            client.socketManager.JoinRoom(smartDto.roomId);
        }

        public void QuickEnter()
        {
            Disconnect();
            // IsConnected is read again after Disconnect. If it still reports a connection, the
            // reconnect is deferred instead of issued at once.
            if (!client.socketManager.IsConnected)
            {
                client.socketManager.Connect(smartDto.ip, smartDto.port);
            }
            else
            {
                ExitRoom();
                // The coroutine receives the smartDto reference, so ip and port are read after the
                // one-second wait and reflect any change made in the meantime.
                client.StartCoroutine(StartConnect(smartDto));
            }
        }

        /// <summary>
        /// 返回房间列表时，需要重新连接.
        /// </summary>
        /// <param name="smartDto"></param>
        /// <returns></returns>
        IEnumerator StartConnect(SmartDto smartDto)
        {
            yield return new WaitForSeconds(1);
            client.socketManager.Connect(smartDto.ip, smartDto.port);
        }

        /// <summary>
        /// 退出房间.
        /// </summary>
        public void ExitRoom()
        {
            // ExitRoom and Disconnect do nothing when the socket is not connected.
            if (!client.socketManager.IsConnected)
                return;
            client.socketManager.ExitRoom();
        }

        /// <summary>
        /// 断开连接.
        /// </summary>
        public void Disconnect()
        {
            if (!client.socketManager.IsConnected)
                return;
            client.socketManager.DisConnect();
        }
    }
}
