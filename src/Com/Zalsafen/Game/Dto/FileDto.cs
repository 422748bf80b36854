/*
 * Builds the outgoing JSON for file uploads and fetches: avatar upload, avatar fetch, background
 * and family badge. Every cmd sends the user and file path. cmd "3" and cmd "4" add one key each.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
    public class FileDto : BaseDto
    {
        public string file = null;
        public object paramObj;

        public int familyId;


        static Dictionary<string, int> msgFileSet = new Dictionary<string, int>() {
		{"1",1},//上传头像
		{"2",1},//获取头像
        {"3",1},//上传背景
        {"4",1},//上传家族徽标
	};

        public FileDto()
        {
        }

        public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
        {
            // The msg and cmd keys are added by hand here rather than through GenJSONObject.
            Com.Zalsafen.Common.JSON.JSONObject retJo = new Com.Zalsafen.Common.JSON.JSONObject();
            retJo.Add("msg", msg);
            retJo.Add("cmd", cmd);

            switch (cmd)
            {
                case "1": retJo.Add("user_id", userId); retJo.Add("file_path", file); break;
                case "2":
                    retJo.Add("user_id", userId);
                    retJo.Add("file_path", file);
                    break;
                case "3":
                    retJo.Add("user_id", userId);
                    retJo.Add("file_path", file);
                    // For cmd "3", paramObj must hold a BagItem, because the direct cast throws
                    // InvalidCastException for any other type. Its key is sent as paint_key.
                    retJo.Add("paint_key", ((BagItem)paramObj).key);
                    break;
                case "4":
                    retJo.Add("user_id", userId);
                    retJo.Add("file_path", file);
                    // The family being given a badge is sent as id.
                    retJo.Add("id", familyId);
                    break;
                default: break;
            }
            return retJo;
        }
    }
}
