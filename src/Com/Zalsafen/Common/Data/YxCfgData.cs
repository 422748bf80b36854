using UnityEngine;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// The client settings read from xml/lan/&lt;lang&gt;/cfg by YxCfgMgr.
    /// </summary>
    public class YxCfgData
    {
        //服务器
        public string handShakeServer;
        public string loginServer;
        public string httpServer;
        public string downServer;
        public string cdnServer;
        public string payServer;
        public string findPwdServer;
        public string socketIP;
        public int socketPort;

        //网络检查间隔（秒）
        public int serverNetChkInterval;

        public string gprsProxy;

        //本地保存目录
        public string nativeSaveFolder;

        public int gameId;
        public string productId;
        public string productIdIPhone;

        //语言
        public string language;
        public Lang lang = Lang.NONE;
        public SystemLanguage systemLanguage;

        //货币符号
        public string cashTag;
        public string cashTagIPhone;

        //平台码
        public string strPlatCode;
        public string strPlatCodeIPhone;

        //版本，如"1.2.3"和123
        public string strVer;
        public int intVer;

        public int intBoneSub;

        //网址
        public string aboutURL;
        public string faqURL;
        public string marketURL;
        public string marketURLIPhone;

        //原生回调的对象
        public string globalGameObjectName;
        public string globalNativeCallbackName;
        public Transform global;
    }
}
