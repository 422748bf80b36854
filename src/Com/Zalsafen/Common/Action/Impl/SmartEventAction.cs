/*
 * Turns a server response wrapped in a BaseDto into client events. DoSuccess and DoFail first run
 * the base handling, then read the MSG field of dto.resposeJSON and pass the DTO to one private
 * handler per message kind. Most handlers read a result field and raise a SMART_EVENT through
 * actionMgr.client, carrying a SmartEvent code and the DTO. A message kind that matches no case
 * raises nothing, and ConnectRet, LoginRet and ExitRoomRet also ignore result values they don't
 * list. This class declares no fields, so each handler depends only on the JSON in the DTO it is
 * given.
 */
using System;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Enum;
using Sfs2X.Entities;
using Sfs2X.Util;

namespace Com.Zalsafen.Common.Action.Impl
{
    public class SmartEventAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            
            DebugTool.Log("[SmartEventAction.DoSuccess]");

            // The base handling runs before any routing, so it has finished before any event is
            // dispatched.
            base.DoSuccess(dto);
           
            JSONObject json = dto.resposeJSON;
          
            string msgVal = json.GetRecd<string>(ConnectConst.MSG);

            // Case labels are the compile-time MSG_VAL constants, so those values must stay
            // distinct across the const classes or the switch will not compile. A MSG value with
            // no case, such as "pay", is silently ignored.
            switch (msgVal)
            {
                case ConnectConst.MSG_VAL://连接成功
                    ConnectRet(dto);
                    break;
                case LoginConst.MSG_VAL:
                    LoginRet(dto);
                    break;
                case JoinRoomConst.MSG_VAL://加入房间成功
                    JoinRoomRet(dto);
                    break;
                case ExitRoomConst.MSG_VAL://退出房间成功
                    ExitRoomRet(dto);
                    break;
                // This label is a literal, not a const-class value; SocketRet only logs and never
                // dispatches.
                case "socket_msg":
                    SocketRet(dto);
                    break;
            }
        }

        public override void DoFail(BaseDto dto)
        {
            DebugTool.Log("[SmartEventAction.DoFail]");

            base.DoFail(dto);

            JSONObject json = dto.resposeJSON;

            string msgVal = json.GetRecd<string>(ConnectConst.MSG);

            // On failure only connect, login and join_room are routed; exit_room and socket_msg
            // failures get only the entry log above.
            switch (msgVal)
            {
                case ConnectConst.MSG_VAL:
                    ConnectRet(dto);
                    break;
                case LoginConst.MSG_VAL:
                    LoginRet(dto);
                    break;
                case JoinRoomConst.MSG_VAL:
                    DebugTool.Log("join room failed!");
                    // JoinRoomRet picks its event from RET_VAL alone, not from which entry point
                    // called it.
                    JoinRoomRet(dto);
                    break;
            }
        }

        /// <summary>
        /// Shared by DoSuccess and DoFail; any RET_VAL other than the success or fail value
        /// dispatches nothing.
        /// </summary>
        private void ConnectRet(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;

            string retVal = json.GetRecd<string>(ConnectConst.RET_VAL);

            switch(retVal)
            {
                case ConnectConst.RET_VAL_SUCCESS:
                    actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_CONNECT_SUCCESS, dto);
                    break;
                case ConnectConst.RET_VAL_FAIL:
                    actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_CONNECT_FAIL, dto);

                    break;
            }
        }


        private void LoginRet(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;

            DebugTool.Log("[SmartEventAction.LoginRet]");

            string retVal = json.GetRecd<string>(LoginConst.RET_VAL);

            switch (retVal)
            {
                case LoginConst.RET_VAL_SUCCESS:
                    actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_LOGIN_SUCCESS, dto);
                    break;
                case LoginConst.RET_VAL_FAIL:

                    // The failure code may arrive as a string under ERR_CODE or as an int under
                    // ERROR_CODE; the string form is checked first.
                    string errCode = json.GetRecd<string>(LoginConst.ERR_CODE);

                    if (CommonUtils.IsEmpty(errCode))
                    {
                        int resEC = json.GetRecd<int>(LoginConst.ERROR_CODE);

                        // Example: ERROR_CODE 3 becomes "3", which then matches
                        // RET_TYPE_SYSTEM_BLOCK below.
                        errCode = "" + resEC;
                    }

                    // Every code raises EVENT_LOGIN_FAIL; codes other than "1" and "3" take the
                    // default path.
                    switch (errCode)
                    {
                        default:
                        case LoginConst.RET_TYPE_NO_EXIST://不存在
                            // Unlike the other dispatches, this one passes errCode before dto, so
                            // listeners receive the code.
                            actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_LOGIN_FAIL, errCode, dto);
                            break;
                        case LoginConst.RET_TYPE_SYSTEM_BLOCK://账户被封
                            DebugTool.Log("[SmartEventAction.LoginRet] bad password . ");
                            actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_LOGIN_FAIL, errCode, dto);

                            break;
                    }

                    break;
            }
        }


        private void JoinRoomRet(BaseDto dto)
        {
            DebugTool.Log("[SmartEventAction.JoinRoomRet]");
            JSONObject json = dto.resposeJSON;

            string retVal = json.GetRecd<string>(JoinRoomConst.RET_VAL);

            // Only the exact fail value counts as a failure, and it raises EVENT_EXIT_ROOM rather
            // than a join-specific event; every other value raises EVENT_JOIN_ROOM.
            if (retVal == JoinRoomConst.RET_VAL_FAIL)
            {
                DebugTool.Log("[SmartEventAction.JoinRoomRet] join room fail");
                actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_EXIT_ROOM, dto);
            }
            else
            {
                DebugTool.Log("[SmartEventAction.JoinRoomRet] join room success");
                actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_JOIN_ROOM, dto);
            }
        }


        private void ExitRoomRet(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;

            string retVal = json.GetRecd<string>(ExitRoomConst.RET_VAL);

            switch (retVal)
            {
                case ExitRoomConst.RET_VAL_SUCCESS:
                    DebugTool.Log("[SmartEventAction.ExitRoomRet] exit room : " 
                        + json.ToString());

                    // The USER field is read as an Sfs2X SFSUser object, not as a string.
                    SFSUser exitSfsUser = json.GetRecd<SFSUser>(ExitRoomConst.USER);

                    // IsItMe tells whether the leaving user is this client. Only the local user's
                    // exit reaches listeners; another user's exit just logs their id.
                    if(exitSfsUser.IsItMe)
                    {
                        DebugTool.Log("[SmartEventAction.ExitRoomRet] exit room . ");
                        actionMgr.client.DispatchEvent(YxEventType.SMART_EVENT, SmartEvent.EVENT_EXIT_ROOM, dto);
                    }
                    else
                    {
                        DebugTool.Log("[SmartEventAction.ExitRoomRet] sync user status . exit sfs user id : " + exitSfsUser.Id);
                    }
                    break;
            }
        }

        private void SocketRet(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;

            DebugTool.Log("[SmartEventAction.SocketRet] soket : " + json.ToString());

            // Reads the result under HandShakeConst.RET_VAL and only logs it; neither outcome
            // raises an event.
            string retVal = json.GetRecd<string>(HandShakeConst.RET_VAL);

            switch (retVal)
            {
                case HandShakeConst.RET_VAL_SUCCESS:
                    break;
                default:
                    DebugTool.Log("[SmartEventAction.SocketRet] soket error . ");
                    break;
            }
        }
    }
}
