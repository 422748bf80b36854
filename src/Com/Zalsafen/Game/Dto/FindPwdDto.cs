/*
 * Builds the outgoing JSON for password recovery. The constructor fixes msg to "find", and every
 * request carries the recovery server URL from the client config. The two reset commands, "2" and
 * "3", send identical fields. Any other cmd sends only the envelope and the URL.
 */
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// 找回密码类
    /// </summary>
    public class FindPwdDto : BaseDto
    {
        public string userName;
        public string pwd;

        static Dictionary<string, int> msgSet = new Dictionary<string, int>() {
		{"1",1},//安全手机找回密码
		{"2",1},//安全手机重置密码
        {"3",1},//安全邮箱重置密码
	};
        public FindPwdDto()
        {
            msg = "find";
        }

        public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
        {
            Com.Zalsafen.Common.JSON.JSONObject json = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
            // The URL is added before the switch, so every cmd, unknown ones included, carries it.
            json.Add("url", Com.Zalsafen.Game.Tool.GameBridge.yxClient.yxCfgData.findPwdServer);
            switch (cmd)
            {
                case "2":
                    // The reset sends the account name and the new password. It also sends two
                    // device values from PrisaLin, taken at call time.
                    json.Add("user_name", userName);
                    json.Add("pwd", pwd);
                    json.Add("miei", Com.Zalsafen.Common.Plat.PrisaLin.GetMIEI());
                    json.Add("plat", Com.Zalsafen.Common.Plat.PrisaLin.GetPlat());
                    break;
                case "3":
                    json.Add("user_name", userName);
                    json.Add("pwd", pwd);
                    json.Add("miei", Com.Zalsafen.Common.Plat.PrisaLin.GetMIEI());
                    json.Add("plat", Com.Zalsafen.Common.Plat.PrisaLin.GetPlat());
                    break;
                default: break;
            }
            return json;
        }
    }
}
