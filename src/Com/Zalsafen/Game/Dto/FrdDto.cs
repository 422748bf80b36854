/*
 * Builds the outgoing JSON for follow-list requests. The list request sends only the envelope. The
 * position update sends scaled coordinates. The follow, unfollow, status and profile commands all
 * send a single target user id.
 */
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using System;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// 好友数据传输类
    /// </summary>
    public class FrdDto : BaseDto
    {
        public int m_tUserId;

        static Dictionary<string, int> msgSet = new Dictionary<string, int>() {
		{"1",1},//关注列表
		{"2",1},//关注用户
		{"3",1},//取消关注
		{"4",1},//改变关注状态
		{"5",1},//查看他人资料
        {"6",1},//更新位置
		
	};

        public FrdDto()
        {

        }

        public override JSONObject GetSendJSONObject()
        {
            // jo stays null for any cmd outside "1" to "6", and that null is returned.
            JSONObject jo = null;
            switch (cmd)
            {
                case "1":
                    {
                        jo = CommonTool.GenJSONObject(msg, cmd);
                        break;
                    }
                case "6":
                    {
                        jo = CommonTool.GenJSONObject(msg, cmd);
                        // Coordinates are multiplied by 100000 and rounded up, and the result is
                        // sent as a double. For example, 31.234567 becomes 3123456.7, which rounds
                        // up to 3123457. For a negative value, -1.4 rounds up to -1.
                        jo.Add("pos_x", Math.Ceiling(Global.i.locationInfo.latitude * 100000));
                        jo.Add("pos_y", Math.Ceiling(Global.i.locationInfo.longitude * 100000));
                        break;
                    }
                case "2":
                case "3":
                case "4":
                case "5":
                    {
                        // This GenJSONObject overload takes the key and value pairs directly, so
                        // m_tUserId goes under t_user_id.
                        jo = CommonTool.GenJSONObject(msg, cmd,"t_user_id",m_tUserId);
                        break;
                    }
                default: break;
            }
            return jo;
        }
    }
}
