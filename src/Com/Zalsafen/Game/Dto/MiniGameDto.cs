/*
 * Builds the outgoing JSON for mini-game requests, such as rankings, award checks, top-up data,
 * jump data and game runs. Every request carries the player's own user id from UserMgr, and most
 * add game_id. The callback fields are not part of the JSON.
 */
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Dto
{
    public class MiniGameDto : BaseDto
    {
        public int gameId;//1---星座翻翻乐，2---疯狂砸地鼠，3---萌宠回忆录，4——XXX星座4d
        public int fanfanleAward = 0;
        public string abandonItems = string.Empty;
        public int wishIdx = 0;
        public int winLuckyNum = 0;
        public float jumpLength = 0;
        public GetJumpDataCallBack rankCallBack;//自行添加的回调函数
        public object rankCallBackParam;
        public int consumeId;
        public int petId;
        public string storyId;
        public string processList;

        static Dictionary<string, int> msgSet = new Dictionary<string, int>() {
        {"11",1},//请求小游戏排名
		{"12",1},//上报小游戏排名
		{"21",1},//验证小游戏是否能领奖
		{"22",1},//小游戏排名

		{"31",1},//得到小游戏充值数据
		{"32",1},

		{"41",1},//得到星座翻翻乐领奖次数
		{"42",1},//星座翻翻乐领奖

		{"51",1},//得到疯狂砸地鼠跳跃数据
		{"71",1},//小游戏加载完成计时 疯狂砸地鼠

        {"61",1},//请求游戏此
	};
        public MiniGameDto()
        {
        }

        public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
        {
            Com.Zalsafen.Common.JSON.JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
            // The sender's id is added before the switch, so even cmd "53", "71" and any unknown
            // cmd carry it.
            jo.Add("user_id", UserMgr.i.strMyUserId);
            switch (cmd)
            {
                case "11": jo.Add("game_id", gameId); break;
                // The ranking report sends abandonItems, which is an empty string by default.
                case "12":
                    jo.Add("game_id", gameId);
                    jo.Add("abandon_item", abandonItems);
                    break;
                case "21": jo.Add("game_id", gameId); break;
                case "22":
                    jo.Add("game_id", gameId);
                    // The award count is sent with the game id.
                    jo.Add("fanfanle_award_number", fanfanleAward);
                    break;
                case "31":
                // cmd "31" and cmd "32" share the same body. Only cmd differs.
                case "32": jo.Add("game_id", gameId); break;
                case "41": jo.Add("game_id", gameId); break;
                // winLuckyNum goes under xysz_award, both here and in cmd "72". Only cmd "42" adds
                // game_id to it.
                case "42": jo.Add("game_id", gameId); jo.Add("xysz_award", winLuckyNum); break;
                // The jump length is sent as a float.
                case "51": jo.Add("game_id", gameId); jo.Add("jump_length", jumpLength); break;
                case "53":
                    break;
                // A game run sends the consume id, the pet and two string ids, storyId and
                // processList, under the wzyx_ keys.
                case "61":
                    jo.Add("game_id", gameId);
                    jo.Add("wzyx_consume_id", consumeId);
                    jo.Add("pets_id", petId);
                    jo.Add("wzyx_game_id", storyId);
                    jo.Add("wzyx_result_id", processList);
                    break;
                case "71":
                    break;
                case "72":
                    jo.Add("xysz_award", winLuckyNum);
                    break;
                default: break;
            }
            return jo;
        }
    }
}
