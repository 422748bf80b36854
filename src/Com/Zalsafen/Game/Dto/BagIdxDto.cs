/*
 * Builds the request for the bag index list. The constructor fixes msg to "bag_idx", and only cmd
 * "1" produces JSON.
 */
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
    public class BagIdxDto : BaseDto
    {
        static Dictionary<string, int> msgBagSet = new Dictionary<string, int>() {
		{"1",1},//查看索引列表
	};
        public BagIdxDto()
        {
            msg = "bag_idx";
        }

        public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
        {
            // For any cmd other than "1", jo stays null and null is returned, so callers must set
            // cmd to "1".
            Com.Zalsafen.Common.JSON.JSONObject jo = null;
            switch (cmd)
            {
                case "1": jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd); break;
                default: break;
            }
            return jo;
        }
    }
}
