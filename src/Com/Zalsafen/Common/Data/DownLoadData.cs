using UnityEngine;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// One resource to load: where it lives on the server and in the local store, and, once
    /// loaded, what came back.
    /// </summary>
    public class DownLoadData
    {
        //名称
        public string name;

        //本地相对路径，也是资源的key
        public string nativeRelativeURL;

        //服务器相对路径
        public string netRelativeURL;

        //版本
        public int ver;

        //资源类型
        public ResType resType;

        //平台，"0"为全部平台
        public string plat = "0";

        //加载等级
        public LoadLevel loadLvl;

        //只下载到本地，不加载到内存
        public bool onlyDownNotLoad2Mem;

        //回调
        public DownLoadCallBack callback;

        //回调参数
        public object param;

        //加载到的资源
        public object obj;

        //资源已实例化
        public bool instance;

        public WWW www;
        public string wwwError;
        public string wwwText;

        //处理错误
        public string error;

        /// <summary>
        /// True when the load ended without an error and brought something back.
        /// </summary>
        public bool isDownLoaded()
        {
            return CommonUtils.IsEmpty(wwwError) && CommonUtils.IsEmpty(error) && (obj != null || www != null);
        }

        /// <summary>
        /// The server address: the cdn server when set, else the down server, with the version as
        /// a query so that a new version is not taken from a cache.
        /// </summary>
        public string GetNetPath()
        {
            if (netRelativeURL != null && netRelativeURL.Contains("://"))
            {
                return netRelativeURL;
            }
            YxCfgData cfg = YxCfgMgr.i.yxCfgData;
            string server = CommonUtils.IsEmpty(cfg.cdnServer) ? cfg.downServer : cfg.cdnServer;
            return CommonUtils.BuildString(server, netRelativeURL, "?ver=", ver);
        }

        /// <summary>
        /// The file in the local store.
        /// </summary>
        public string GetNativePath()
        {
            return PrisaLin.rwPath + nativeRelativeURL;
        }
    }
}
