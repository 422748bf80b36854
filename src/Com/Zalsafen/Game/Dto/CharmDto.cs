/*
 * Builds the outgoing JSON for best-player rankings and record reports. GetSendJSONObject adds the
 * fields for cmd "1" to "3" to the msg/cmd envelope. Any other cmd sends the envelope alone.
 */
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Game.Dto
{
    public class CharmDto : BaseDto
    {
        /// <summary>
        /// 排名索引1:跨服用户，2区服用户，3好友用户
        /// </summary>
        public int rankIdx = 0;
        public int userScore = 0;//当某人最佳值等于0时，如果你最佳记录为-1
        public int petId = 0;

        public string clothes;
        public int rankId = 0;//傻蛋2====时光卡牌1
        public int maxId = 0;

        static Dictionary<string, int> msgSet = new Dictionary<string, int>() {
		{"1",1},//请求最佳玩家
		{"2",1},//上报最佳记录
		{"3",1}//请求用最佳记录等等数据
		
	};
        public CharmDto()
        {

        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1":
                    // The ranking request pages from maxId and names the caller. It also sends
                    // rankId, under the key request_id, to pick which game's ranking is asked for.
                    jo.Add("max_id", maxId);
                    jo.Add("user_id", userId);
                    jo.Add("request_id", rankId);
                    break;
                case "2":
                    // The record report sends the score together with the pet and the clothes
                    // string. That lets the server store how the record holder looked.
                    jo.Add("user_id", userId);
                    jo.Add("max_score", userScore);//==傻蛋最佳为玩家连续答对次数，时光卡牌为玩家游戏得分
                    jo.Add("pets_id", petId);
                    jo.Add("clothes", clothes);
                    break;
                case "3":
                    // rankIdx picks the scope, as listed in its summary. It defaults to 0, which
                    // is not one of the listed scopes.
                    jo.Add("rank_idx", rankIdx);
                    break;
                default: break;
            }

            return jo;
        }
    }
}
