/*
 * Builds the outgoing JSON for login, registration and password changes. Each case builds the
 * whole object in one GenJSONObject call made from key and value pairs, and device and platform
 * details come from PrisaLin. Any cmd other than "1", "2" or "3" returns null.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class LoginDto : BaseDto
    {
        public string userName;
        public string pwd;
        public string nickName;
        public int sex = 0;
        public string petsName;
        public int petsSex = 0;
        public int petsType = 0;
        public string email;
        public int plate = 0;

        /// <summary>
        /// 子码命令合集 //--login
        /// </summary>
        static Dictionary<string, int> msgLoginSet = new Dictionary<string, int>() {
		{"1",1},//登陆服务器
		{"2",1},//注册
        {"3",1},//非安全邮箱修改密码
		{"4",1},//发送邮件
		{"5",1},//修改位置(位置服务器修改调此)
		{"6",1},//修改密码
		{"7",1},
		{"8",1},//修改地图
		{"9",1},//偷看开关
		{"10",1},//被拒绝进入
		{"11",1},//修改个人位置
	};
        public LoginDto()
        {

        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject jo = null;
            switch (cmd)
            {
                case "1":
                    // Login sends the credentials, two device values, the system info, the login
                    // server URL from the client config and the integer version. All of these are
                    // read at call time.
                    jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd,
                        "user_name", userName,
                        "pwd", pwd,
                        "miei", PrisaLin.GetMIEI(),
                        "plat", PrisaLin.GetPlat(),
                        "system_info", PrisaLin.GetSystemInfo(),
                        "url", client.yxCfgData.loginServer,
                        "ver", PrisaLin.yxClient.yxCfgData.intVer);
                    break;
                // Registration sends empty user_name and pwd and sets auto_register to 1. It
                // Base64-encodes the nickname and the pet name and sends the genders and pet type
                // as ints.
                case "2": jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd,
                        "user_name", string.Empty,
                        "pwd", string.Empty,
                        "nick_name", CommonUtils.Base64Encode(nickName),
                        "pets_name", CommonUtils.Base64Encode(petsName),
                        "user_gender", sex,
                        "pets_sex", petsSex,
                        "type", petsType,
                        "plat_miei", string.Empty,
                        "miei", PrisaLin.GetMIEI(),
                        "plat", PrisaLin.GetPlat(),
                        "system_info", PrisaLin.GetSystemInfo(),
                        "url", client.yxCfgData.loginServer,
                        "auto_register",1
                        );
                    // The current platform then adds its own keys to the finished object. This has
                    // to run after jo is built.
                    PrisaLin.GetCurrentPlatform().AddPlatParam(jo);
                    break;
                // cmd "3" sends the account, the password and the recovery email, with no device
                // details and no URL.
                case "3": jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd,
                        "user_name", userName,
                        "pwd", pwd,
                        "find_pwd_email", email); break;
                default: break;
            }
            return jo;
        }
    }
}
