/*
 * Drives the friend list. Request methods build an FrdDto with msg "frd" and a command code and
 * send it, while the Do* methods apply results to the lists kept in FrdMgr.i. The int overloads
 * take a fresh dto from GameTool.GetDto and route replies to the shared FrdMgr.i._frdCallback. The
 * dto overloads keep whatever callback and fields the caller set. Lists are addressed by the
 * numbers 1 to 4 passed to FrdMgr.AddData and DelData.
 */
#region using

using System.Collections;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

#endregion

namespace Com.Zalsafen.Game.Logic
{
    public class FrdLogic : ABaseLogic
    {
        public void GetFrd()
        {
            // GetFrd and GetNear carry no user id; both replies go to the shared friend callback.
            var frdDto = GameTool.GetDto<FrdDto>();

            frdDto.msg = "frd";
            frdDto.cmd = "1";
            frdDto.uiCallback = FrdMgr.i._frdCallback;

            SendHTTPRequest(frdDto);
        }

        public void GetNear()
        {
            var frdDto = GameTool.GetDto<FrdDto>();
            frdDto.msg = "frd";
            frdDto.cmd = "6";
            frdDto.uiCallback = FrdMgr.i._frdCallback;
            SendHTTPRequest(frdDto);
        }

        public void AddFrd(int tUserId)
        {
            DebugTool.Log("[AddFrd]", tUserId);
            var frdDto = GameTool.GetDto<FrdDto>();

            frdDto.msg = "frd";
            frdDto.cmd = "2";
            frdDto.m_tUserId = tUserId;
            frdDto.uiCallback = FrdMgr.i._frdCallback;

            SendHTTPRequest(frdDto);
        }

        /// <summary>
        /// Variant that takes a dto from the caller: uiCallback is not set here, so the reply goes
        /// wherever the caller pointed it.
        /// </summary>
        public void AddFrd(FrdDto frdDto)
        {
            frdDto.msg = "frd";
            frdDto.cmd = "2";
            SendHTTPRequest(frdDto);
        }

        public void DelFrd(int tUserId)
        {
            var frdDto = GameTool.GetDto<FrdDto>();

            frdDto.msg = "frd";
            frdDto.cmd = "3";
            frdDto.m_tUserId = tUserId;
            frdDto.uiCallback = FrdMgr.i._frdCallback;

            SendHTTPRequest(frdDto);
        }

        public void BlackFrd(int tUserId)
        {
            var frdDto = GameTool.GetDto<FrdDto>();

            frdDto.msg = "frd";
            frdDto.cmd = "4";
            frdDto.m_tUserId = tUserId;
            frdDto.uiCallback = FrdMgr.i._frdCallback;
            SendHTTPRequest(frdDto);
        }

        public void BlackFrd(FrdDto frdDto)
        {
            frdDto.msg = "frd";
            frdDto.cmd = "4";
            SendHTTPRequest(frdDto);
        }

        public void AcceptFrd(int tUserId)
        {
            var frdDto = GameTool.GetDto<FrdDto>();

            frdDto.msg = "frd";
            frdDto.cmd = "5";
            frdDto.m_tUserId = tUserId;
            frdDto.uiCallback = FrdMgr.i._frdCallback;
            SendHTTPRequest(frdDto);
        }

        public void DoAddFrd(int tUserId, JSONObject json = null)
        {
            // Looks the user up in order: the "user_data" record in json when json is given,
            // otherwise UserMgr by id, then StreetMgr by id as a last fallback. When json is
            // given, tUserId is used only for the StreetMgr fallback.
            UserData userdata = null;
            if (json != null)
            {
                var hs = json.GetRecd<Hashtable>("user_data");
                userdata = UserMgr.i.ParseUserData(hs, false);
            }
            else
            {
                userdata = UserMgr.i.GetUserData(tUserId);
            }

            if (userdata == null)
            {
                userdata = StreetMgr.i.GetStreetUserData(tUserId);
            }
            // If none of the three sources has the user, userdata is still null here and there is
            // nothing to add.
            if (userdata == null)
            {
                return;
            }
            DoAddFrd(userdata);
            // Reached only after a friend was actually added, so the achievement count is
            // refreshed only on success.
            FrdMgr.i.FreshFrdNumForAchievement();
        }

        public void DoAddFrd(UserData userdata)
        {
            var item = new FrdItemData();
            item.mUserData = userdata;
            // The item holds the same UserData object, so this also marks it online for every
            // other holder of that reference.
            item.mUserData.mIsOnline = true;

            FrdMgr.i.AddData(1, item, true);
            DebugTool.Log("同意/添加好友成功");
        }

        public void DoDelete(int tUserId)
        {
            // Removes the id from list 1 and list 3, not from list 2.
            FrdMgr.i.DelData(1, tUserId);
            FrdMgr.i.DelData(3, tUserId);
            DebugTool.Log("删除好友成功" + tUserId);
        }

        public void DoBlack(int tUserId)
        {
            // The entry for list 3 is taken before the user is removed from lists 1 and 2.
            FrdItemData data = FrdMgr.i.GetToBlackData(tUserId);
            FrdMgr.i.AddData(3, data, true);
            FrdMgr.i.DelData(1, tUserId);
            FrdMgr.i.DelData(2, tUserId);
            DebugTool.Log("拉黑成功" + tUserId);
        }

        public void DoBlacked(int tUserId)
        {
            FrdItemData data = FrdMgr.i.GetToBlackData(tUserId);
            // Same steps as DoBlack, but the entry goes to list 4 instead of list 3.
            FrdMgr.i.AddData(4, data, true);
            FrdMgr.i.DelData(1, tUserId);
            FrdMgr.i.DelData(2, tUserId);
            DebugTool.Log("被拉黑");
        }
    }
}
