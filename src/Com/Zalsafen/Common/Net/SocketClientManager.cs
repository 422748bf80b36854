/*
 * Connects to a socket server through one SmartFox instance, sends dtos as extension requests and
 * turns each incoming event into a dto for an action. Connect builds the instance and registers
 * its handlers once; with ThreadSafeMode on, those handlers run only when FixedUpdate calls
 * ProcessEvents. Login, JoinRoom, ExitRoom and SendMsg first check IsConnected. LogoutGC drops the
 * listeners and the instance, so a later Connect builds a new one. Replies find their waiting dto
 * in the event manager by req_id, and all connection events share the one action keyed by
 * SOCKET_EVENT_MSG.
 */
using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Com.Zalsafen.Common.Net
{
    /// <summary>
    /// The socket connection (park, street, chat) over the Sfs2X client. A request goes out as an
    /// extension request named by its "msg", its send JSON as the parameters; an extension
    /// response with a known "req_id" answers that request, any other is a push from the server.
    /// Both go to the action of their "msg". The connection's own events (connect, login, join and
    /// exit room) go to the "socket_event" action as replies with msg "connect", "login",
    /// "join_room" or "exit_room". Events are read in FixedUpdate, on the main thread.
    /// </summary>
    public class SocketClientManager
    {
        /// <summary>
        /// The msg that every connection-event dto carries, and the key ProcessEvent uses to look
        /// up its action; the kind of event goes in the recv "msg" instead.
        /// </summary>
        private const string SOCKET_EVENT_MSG = "socket_event";

        private YxClient client;

        /// <summary>
        /// Null until the first Connect and again after LogoutGC; IsConnected checks it before
        /// asking the connection.
        /// </summary>
        private SmartFox sfs;

        public SocketClientManager(YxClient client)
        {
            this.client = client;
        }

        public bool IsConnected
        {
            get { return sfs != null && sfs.IsConnected; }
        }

        public void Connect(string ip, int port)
        {
            DebugTool.Log("[SocketClientManager.Connect] ", ip, ":", port);
            // The instance and its listeners are built only here, so a reconnect after a lost
            // connection reuses them and adds no duplicate handlers.
            if (sfs == null)
            {
                sfs = new SmartFox();
                // Events wait in a queue until ProcessEvents is called, so the handlers below run
                // on the thread that calls FixedUpdate.
                sfs.ThreadSafeMode = true;
                sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
                sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
                sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
                sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
                sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
                sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnRoomJoinError);
                sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);
                sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
            }
            sfs.Connect(ip, port);
        }

        public void DisConnect()
        {
            // Does nothing when there is no instance or it is not connected.
            if (IsConnected)
            {
                DebugTool.Log("[SocketClientManager.DisConnect]");
                sfs.Disconnect();
            }
        }

        /// <summary>
        /// Logs into the zone; param holds key, value pairs for the server.
        /// </summary>
        public void Login(string userName, string pwd, string zone, params object[] param)
        {
            if (!IsConnected)
            {
                DebugTool.LogWarning("[SocketClientManager.Login] not connected.");
                return;
            }
            ISFSObject obj = SFSObject.NewInstance();
            // Reads param two at a time and ignores an odd trailing key; for example ("lv", 3,
            // "name", null) puts the int lv = 3 and the string name = "".
            for (int i = 0; param != null && i + 1 < param.Length; i += 2)
            {
                string key = param[i].ToString();
                object val = param[i + 1];
                // Only a boxed int keeps its type; long, bool, float and any other value are sent
                // as their ToString text.
                if (val is int)
                {
                    obj.PutInt(key, (int)val);
                }
                else
                {
                    obj.PutUtfString(key, val == null ? string.Empty : val.ToString());
                }
            }
            sfs.Send(new LoginRequest(userName, pwd, zone, obj));
        }

        public void JoinRoom(string roomId)
        {
            if (!IsConnected)
            {
                DebugTool.LogWarning("[SocketClientManager.JoinRoom] not connected.");
                return;
            }
            sfs.Send(new JoinRoomRequest(roomId));
        }

        public void ExitRoom()
        {
            if (!IsConnected)
            {
                return;
            }
            sfs.Send(new LeaveRoomRequest());
        }

        /// <summary>
        /// Sends a dto that YxClient.SendSocket registered; without a connection it fails through
        /// NET_UNABLE.
        /// </summary>
        public void SendMsg(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;
            // The failure carries the dto's own resposeJSON, so whoever hears NET_UNABLE sees the
            // request that failed.
            if (!IsConnected)
            {
                DebugTool.LogWarning("[SocketClientManager.SendMsg] not connected, msg : ", dto.msg);
                client.DispatchEvent(YxEventType.NET_UNABLE, json);
                return;
            }
            string msg = json.GetSend<string>(BaseConst.MSG);
            // The send JSON reaches the server through its JSON text converted to an SFSObject,
            // addressed to the last joined room.
            sfs.Send(new ExtensionRequest(msg, SFSObject.NewFromJsonData(json.SendDataJosn), sfs.LastJoinedRoom));
        }

        public void FixedUpdate()
        {
            if (sfs != null)
            {
                sfs.ProcessEvents();
            }
        }

        /// <summary>
        /// Logout: the connection is closed and forgotten; its events are no longer heard.
        /// </summary>
        public void LogoutGC()
        {
            if (sfs == null)
            {
                return;
            }
            // With the listeners removed first, the disconnect below raises no CONNECTION_LOST
            // into the actions.
            sfs.RemoveAllEventListeners();
            if (sfs.IsConnected)
            {
                sfs.Disconnect();
            }
            sfs = null;
        }

        private void OnConnection(BaseEvent evt)
        {
            // A missing or non-bool success parameter counts as a failed connect.
            bool success = evt.Params["success"] is bool && (bool)evt.Params["success"];
            BaseDto dto = NewEventDto(ConnectConst.MSG_VAL, ConnectConst.CMD_CONNECT, success);
            if (!success)
            {
                dto.resposeJSON.AddRecv(ConnectConst.REASON, ConnectConst.REASON_UNKNOWN);
            }
            ProcessEvent(dto);
        }

        private void OnConnectionLost(BaseEvent evt)
        {
            BaseDto dto = NewEventDto(ConnectConst.MSG_VAL, ConnectConst.CMD_LOST_CONNECT, false);
            string reason = evt.Params["reason"] as string;
            // An empty or missing reason becomes REASON_UNKNOWN, so the action always finds a
            // reason.
            dto.resposeJSON.AddRecv(ConnectConst.REASON, CommonUtils.IsEmpty(reason) ? ConnectConst.REASON_UNKNOWN : reason);
            ProcessEvent(dto);
        }

        private void OnLogin(BaseEvent evt)
        {
            BaseDto dto = NewEventDto(LoginConst.MSG_VAL, SmartConst.CMD_LOGIN, true);
            dto.resposeJSON.AddRecv(SmartConst.SFS_USER, evt.Params["user"]);
            ProcessEvent(dto);
        }

        private void OnLoginError(BaseEvent evt)
        {
            BaseDto dto = NewEventDto(LoginConst.MSG_VAL, SmartConst.CMD_LOGIN, false);
            object code = evt.Params[SocketLoginConst.ERROR_CODE_SMART];
            // A missing error code is passed on as an empty string rather than null.
            dto.resposeJSON.AddRecv(LoginConst.ERR_CODE, code == null ? string.Empty : code.ToString());
            ProcessEvent(dto);
        }

        private void OnRoomJoin(BaseEvent evt)
        {
            ProcessEvent(NewEventDto(JoinRoomConst.MSG_VAL, string.Empty, true));
        }

        private void OnRoomJoinError(BaseEvent evt)
        {
            ProcessEvent(NewEventDto(JoinRoomConst.MSG_VAL, string.Empty, false));
        }

        private void OnUserExitRoom(BaseEvent evt)
        {
            BaseDto dto = NewEventDto(ExitRoomConst.MSG_VAL, string.Empty, true);
            dto.resposeJSON.AddRecv(ExitRoomConst.USER, evt.Params["user"]);
            ProcessEvent(dto);
        }

        /// <summary>
        /// A reply to a request (its req_id waits) or a push from the server.
        /// </summary>
        private void OnExtensionResponse(BaseEvent evt)
        {
            ISFSObject data = evt.Params["params"] as ISFSObject;
            // Parameters that are not an ISFSObject, or JSON that does not parse, drop the event
            // with only a warning.
            JSONObject reply = data == null ? null : JSONObject.Parse(data.ToJson());
            if (reply == null)
            {
                DebugTool.LogWarning("[SocketClientManager.OnExtensionResponse] no data, cmd : ", evt.Params["cmd"]);
                return;
            }

            // The reply's own "msg" picks the action; the extension's command name is used only
            // when that is empty.
            string msg = reply.GetRecd<string>(BaseConst.MSG);
            if (CommonUtils.IsEmpty(msg))
            {
                msg = evt.Params["cmd"] as string;
            }
            long reqId = reply.GetRecd<long>("req_id");
            // A req_id of 0 is never looked up, so a push without one always gets a new DftDto; a
            // reply with req_id 17 that the event manager holds fills that dto and removes its
            // listener.
            BaseDto dto = reqId == 0 ? null : client.eventManager.GetDto(reqId);
            if (dto != null)
            {
                client.eventManager.RemoveEventListener(dto);
            }
            else
            {
                dto = client.dtoMgr.GetDto<DftDto>();
                dto.msg = msg;
                dto.cmd = reply.GetRecd<string>("cmd");
                dto.resposeJSON = new JSONObject();
            }
            // Every recv field of the reply is copied into the dto, whether it was waiting or
            // newly made.
            foreach (DictionaryEntry entry in reply.RecdData)
            {
                dto.resposeJSON.AddRecv(entry.Key, entry.Value);
            }

            BaseAction action = client.actionMgr.GetAction(msg);
            if (action == null)
            {
                DebugTool.LogWarning("[SocketClientManager.OnExtensionResponse] no action for msg : ", msg);
                return;
            }
            action.DoProcess(dto);
        }

        /// <summary>
        /// A connection event as a reply of the "socket_event" action.
        /// </summary>
        private BaseDto NewEventDto(string msgVal, string cmd, bool success)
        {
            // Each event gets a new resposeJSON, so no field from an earlier event carries over.
            BaseDto dto = client.dtoMgr.GetDto<DftDto>();
            dto.msg = SOCKET_EVENT_MSG;
            dto.cmd = cmd;
            dto.resposeJSON = new JSONObject();
            dto.resposeJSON.AddRecv(BaseConst.MSG, msgVal);
            // The ret_val is what tells the socket_event action whether this connect, login or
            // room step succeeded.
            dto.resposeJSON.AddRecv(BaseConst.RET_VAL, success ? BaseConst.RET_VAL_SUCCESS : BaseConst.RET_VAL_FAIL);
            return dto;
        }

        private void ProcessEvent(BaseDto dto)
        {
            DebugTool.Log("[SocketClientManager.ProcessEvent] ", dto.resposeJSON.RecdDataJosn);
            BaseAction action = client.actionMgr.GetAction(SOCKET_EVENT_MSG);
            if (action == null)
            {
                DebugTool.LogWarning("[SocketClientManager.ProcessEvent] no socket_event action.");
                return;
            }
            action.DoProcess(dto);
        }
    }
}
