/*
 * Resolves per-platform file paths, language and platform codes, and device facts, and relays JSON
 * calls to the native plugin through NativeToolkit. Init must run after yxClient is assigned,
 * because it reads yxClient's DTO manager and config. Init first sends "init" to the native side,
 * then derives rwPath, the album paths and assetPrefix from Application.platform. CallNativeJSON
 * stores each outgoing DTO in platDtoDict under its method name. AbstractPlatform.DoNativeCallback
 * later looks that DTO up when the native reply arrives, and removes it. The CallNativeJSONRet
 * overloads make synchronous native calls that return a string or a parsed JSONObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Common.Plat
{
	public class PrisaLin
	{

        

        #region 常量
        /// <summary>
        /// Callback for GetLastLocation; it receives Input.location.lastData and the caller's own
        /// param, passed back unchanged.
        /// </summary>
        public delegate void LastLocationCallbackDelegate(LocationInfo locationInfo, object param);

        #endregion
		/// <summary>
		/// Read/write root set by Init or ResetFileFolder; it always ends in
		/// "&lt;language&gt;/&lt;gameId&gt;/".
		/// </summary>
		public static string rwPath;
		public static string assetPrefix;
		/// <summary>
		/// Tick count of the most recent CallFlyTeckNative request, also copied into that request's
		/// reqTime.
		/// </summary>
		public static string curFlyRequestStamp;

		public static YxClient yxClient;

		/// <summary>
		/// Folder for saving album images; the editor, Windows, Android and iPhone branches of Init
		/// set it, the OSX player branch leaves it unchanged.
		/// </summary>
		public static string ablumSavePath;
		/// <summary>
		/// Folder for reading album images, set by the same Init branches that set ablumSavePath.
		/// </summary>
		public static string ablumPath;

		#region 变量
		/// <summary>
		/// When true, native calls are only logged: the void path returns early and
		/// CallNativeJSONRet returns string.Empty.
		/// </summary>
		private static bool isTest = false;
	    #endregion

	    #region 变量
		/// <summary>
		/// Filled by InitSupportLanguage; InitLangAndPlatCode falls back to CN for any system
		/// language that has no key here.
		/// </summary>
		private static Dictionary<string, bool> supportLangDict = new Dictionary<string, bool> ();
		/// <summary>
		/// Pending request DTOs keyed by realMethod; a second call with the same method replaces
		/// the earlier entry.
		/// </summary>
		private static Dictionary<string, BaseDto> platDtoDict = new Dictionary<string, BaseDto> ();

		/// <summary>
		/// NONE until InitLangAndPlatCode runs, which then sets it, so the method does its work
		/// only once.
		/// </summary>
		private static Lang lang = Lang.NONE;
		/// <summary>
		/// Kept at "400" when InitLangAndPlatCode runs and neither IsAndroid nor IsIPhone is true.
		/// </summary>
		private static string platCode = "400";
		/// <summary>
		/// Cached native answer for HasSDCard; while it is null or empty the native side is asked
		/// again.
		/// </summary>
		private static string hasSDCardStr = null;
		#endregion

		/// <summary>
		/// Only the Chinese and Japanese codes are registered, so in InitLangAndPlatCode the ko,
		/// en, es and de cases fall back to CN.
		/// </summary>
		private static void InitSupportLanguage() 
		{
			supportLangDict ["zh"] = true;
			supportLangDict ["zh_CN"] = true;
			supportLangDict ["zh_TW"] = true;
			supportLangDict ["zh_SG"] = true;
			supportLangDict ["ja"] = true;
			supportLangDict ["ja_JP"] = true;
		}

        public static void Init()
        {
            InitSupportLanguage();
			NativeToolkit.Init ();

			// Java插件
			NativeDto dto = yxClient.dtoMgr.GetDto<NativeDto> ();
			dto.globalGameObjectName = yxClient.yxCfgData.globalGameObjectName;
			dto.globalNativeCallbackName = yxClient.yxCfgData.globalNativeCallbackName;
			dto.filePath = yxClient.yxCfgData.nativeSaveFolder;
			dto.payServer = yxClient.yxCfgData.payServer;
			dto.httpServer = yxClient.yxCfgData.httpServer;
			//调试
			dto.debug = DebugTool.isDebugBuild ? "1" : string.Empty;
			if (IsIPhone)
			{
				dto.productId = yxClient.yxCfgData.productIdIPhone;
			}
			else
			{
				dto.productId = yxClient.yxCfgData.productId;
            }
			// Sent before the platform switch, because the Android branch calls HasSDCard, which
			// itself queries the native side.
			CallNativeJSON ("init", dto);

			DebugTool.Log ("[PrisaLin.Init] Init. Application.platform : ", Application.platform);
			switch (Application.platform) {
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor:
				DebugTool.Log ("[PrisaLin.Init] editor. ");
				// Example: with nativeSaveFolder "save", the editor root is dataPath +
				// "/../save/", and album images are saved under ".../save/album/".
				rwPath = Application.dataPath + "/../" + yxClient.yxCfgData.nativeSaveFolder + "/";
				ablumSavePath = rwPath + "album/";

				//相册 读取，严格按照类库的方法，不要画蛇添足
				ablumPath = Application.dataPath;
				// A null replacement removes every "/Assets" occurrence, so "/proj/Assets" becomes
				// "/proj/".
				ablumPath = ablumPath.Replace ("/Assets", null) + "/";

				assetPrefix = "editor";
				break;
			case RuntimePlatform.WindowsPlayer:
				DebugTool.Log ("[PrisaLin.Init] WindowsPlayer. ");
				rwPath = Application.dataPath + "/../" + yxClient.yxCfgData.nativeSaveFolder + "/";
				ablumSavePath = rwPath + "album/";

				//相册 读取，windows 平台也改成和editor一样的
				ablumPath = Application.dataPath;
				ablumPath = ablumPath.Replace ("/Assets", null) + "/";

				assetPrefix = "win";
				break;
			case RuntimePlatform.OSXPlayer:
				DebugTool.Log ("[PrisaLin.Init] OSXPlayer. ");
				rwPath = Application.dataPath + "/../" + yxClient.yxCfgData.nativeSaveFolder + "/";
				assetPrefix = "apple";
                break;
			case RuntimePlatform.Android:
				DebugTool.Log ("[PrisaLin.Init] Android. ");
				rwPath = "/mnt/sdcard/" + yxClient.yxCfgData.nativeSaveFolder + "/";
				bool hasSDCardStr = HasSDCard ();
                //相册 读取，严格按照类库的方法，不要画蛇添足
				ablumPath = Application.persistentDataPath+"/";
				// Without an external card, both the save root and the camera folder move under
				// persistentDataPath.
				if (!hasSDCardStr)
				{
					rwPath = Application.persistentDataPath + "/" + yxClient.yxCfgData.nativeSaveFolder + "/";
					ablumSavePath = ablumPath + "DCIM/Camera/";
					DebugTool.Log("[PrisaLin.Init] rwPath = ",rwPath);
				}
				else
				{
					ablumSavePath = "/mnt/sdcard/DCIM/Camera/";
				}
				assetPrefix = "android";
				break;
            /* ======================== 说明 ================================
             * 1、2.1 版本之后换了启动机制，我们启动的时候已经把所有游戏需要
             * 运行时动态下载的文件下载到了Cache目录，我们所有自己添加的文件都在Mobile/Cache中，不需要特别的设置目录，直接写了自己的目录名称即可。
             * 2、涉及到对于Doc目录的读取。Main中涉及文件如下：
             * VersionCfg.cs文件中，有一个getClientPath函数， 资源写入路径  
             * ShopIPhone 中的剧情配置的读写。
             * ShopBase辅助类中，带参数的Reset函数。 狗粮购买的设置
             * LocStore.cs文件中的write函数。 本地图片保存，CutImgData类的内容。?好似不需要，暂时也没有发现写的地方
             * 3、几种目录的区别
             * /var/mobile/Media 文件图片等目录
             * /var/root/path 根目录
             * /private/var/mobile/Applications/后面是程序猿编写程序时设置的UUID，UUID对应APP
             * /private/var/mobile/Applications/后面的UUID/Documents/下的内容为用户数据，将被保存
             * /private/var/mobile/Applications/后面的UUID/Library/Cache/中的内容不会被苹果备份的
             * /private/var/mobile/Applications/后面的UUID/tmp 终极保存下载目录
             * 4、doc文件夹下面的名称需要描述。

             * 1 store 狗币充值和狗粮购买的保存目录 
             * 2 data 剧情保存目录。
             * 3 game狗狗图片保存目录。
             * 4 game bundle游戏中打包的资源文件。
             * =========================================================== */
			case RuntimePlatform.IPhonePlayer:
				DebugTool.Log ("[PrisaLin.Init] IPhonePlayer. ");
				// Example: "/var/mobile/Applications/X/Documents/" is cut at its last
				// "/Documents/" to give ".../X", then "/Library/Caches/<folder>/" is appended.
				rwPath = Application.persistentDataPath + "/";
				int lastIndex = rwPath.LastIndexOf ("/Documents/");
				// If the path lacks "/Documents/", LastIndexOf gives -1 and Substring throws
				// ArgumentOutOfRangeException.
				rwPath = rwPath.Substring (0, lastIndex);
				//远程文件保存目录，我们现在的目录已经按照苹果手机接收的方式修改过了，这里就直接写死了。
				rwPath = rwPath + "/Library/Caches/" + yxClient.yxCfgData.nativeSaveFolder + "/";
				
				ablumPath = Application.persistentDataPath + "/";
				ablumSavePath = "/var/mobile/Media/Photos/Thumbs/";
				
				assetPrefix = "iPhone";
                break;
            default:
                break;
            }
            // On an unmatched platform rwPath may still be null; C# concatenation treats null as
            // empty, giving just "<language>/<gameId>/".
            rwPath = rwPath + yxClient.yxCfgData.language + "/" + yxClient.yxCfgData.gameId + "/";
        }


        /// <summary>
        /// Rebuilds rwPath on iPhone only, from the app root plus path; on other platforms rwPath
        /// stays as it was.
        /// </summary>
        public static void ResetFileFolder(string path)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    /* ======================== 说明 ================================
                     * 1、2.1 版本之后换了启动机制，我们启动的时候已经把所有游戏需要
                     * 运行时动态下载的文件下载到了Cache目录，我们所有自己添加的文件都在Mobile/Cache中，不需要特别的设置目录，直接写了自己的目录名称即可。
                     * 2、涉及到对于Doc目录的读取。Main中涉及文件如下：
                     * VersionCfg.cs文件中，有一个getClientPath函数， 资源写入路径  
                     * ShopIPhone 中的剧情配置的读写。
                     * ShopBase辅助类中，带参数的Reset函数。 狗粮购买的设置
                     * LocStore.cs文件中的write函数。 本地图片保存，CutImgData类的内容。?好似不需要，暂时也没有发现写的地方
                     * 3、几种目录的区别
                     * /var/mobile/Media 文件图片等目录
                     * /var/root/path 根目录
                     * /private/var/mobile/Applications/后面是程序猿编写程序时设置的UUID，UUID对应APP
                     * /private/var/mobile/Applications/后面的UUID/Documents/下的内容为用户数据，将被保存
                     * /private/var/mobile/Applications/后面的UUID/Library/Cache/中的内容不会被苹果备份的
                     * /private/var/mobile/Applications/后面的UUID/tmp 终极保存下载目录
                     * 4、doc文件夹下面的名称需要描述。

                     * 1 store 狗币充值和狗粮购买的保存目录 
                     * 2 data 剧情保存目录。
                     * 3 game狗狗图片保存目录。
                     * 4 game bundle游戏中打包的资源文件。
                     * =========================================================== */
                    rwPath = Application.persistentDataPath + "/";
                    int lastIndex = rwPath.LastIndexOf("/Documents/");
                    rwPath = rwPath.Substring(0, lastIndex);
                    // path is appended straight after the app root, which has no trailing slash,
                    // so it must supply its own leading and trailing "/".
                    rwPath += path;
                    rwPath = rwPath + yxClient.yxCfgData.language + "/" + yxClient.yxCfgData.gameId + "/";
                    break;
                default:
                    break;

            }


        }

		public static int GameId
		{
			get {
				return yxClient.yxCfgData.gameId;
			}
		}

		/// <summary>
		/// Runs the lookup as a coroutine on the unity client, so the callback comes later, or in
		/// some cases not at all.
		/// </summary>
		public static void GetLastLocation(LastLocationCallbackDelegate lastLocationCallback, object param = null)
		{
			yxClient.unityClient.StartCoroutine(GetLastLocationIEnumerator (lastLocationCallback, param));
		}
		
		private static IEnumerator GetLastLocationIEnumerator(LastLocationCallbackDelegate lastLocationCallback, object param = null)
		{
			DebugTool.LogError ("[PrisaLin.GetLastLocation] SystemInfo.supportsLocationService : " + SystemInfo.supportsLocationService
			                    + ", localtion:" + Input.location.isEnabledByUser);
			// With no location service, the callback runs at once with whatever lastData holds.
			if (!SystemInfo.supportsLocationService) {
				lastLocationCallback (Input.location.lastData, param);
			} else {
				DebugTool.LogError ("[PrisaLin.GetLastLocation] Input.location.status : " + Input.location.status);
				// If the service is already running or starting, the coroutine ends without ever
				// calling the callback.
				if (Input.location.status == LocationServiceStatus.Running || Input.location.status == LocationServiceStatus.Initializing) {
					yield break;
				}
				Input.location.Start ();
				// Waits 2 seconds, then polls once a second up to 60 times, so the wait lasts at
				// most about 62 seconds.
				yield return new WaitForSeconds (2);
				int maxWait = 60;
				while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
					yield return new WaitForSeconds (1);
					maxWait--;
				}
				// On failure the coroutine ends without calling the callback and without stopping
				// the service.
				if (Input.location.status == LocationServiceStatus.Failed) {
					DebugTool.LogError ("Unable to determine device location");
					yield break;
				}
				DebugTool.Log ("[PrisaLin.GetLastLocation] SystemInfo.supportsLocationService :maxWait: " + maxWait + ", state:" + Input.location.status);
				// Reached when the status is Running, or still Initializing after the wait ran
				// out; the service is stopped only after the callback returns.
				lastLocationCallback (Input.location.lastData, param);
				Input.location.Stop ();
			}
		}

		public static string GetSystemInfo()
		{
			return "deviceModel : " + GetDeviceModel() + ", deviceName : " + GetDeviceName()
				+ ", deviceType : " + GetDeviceType()+ ", operatingSystem : " + GetOperatingSystem()
					+ ", systemMemorySize : " + GetSystemMemorySize();
		}
		
		public static int GetSystemMemorySize()
		{
			return SystemInfo.systemMemorySize;
		}
		
		public static string GetDeviceModel()
		{
			return SystemInfo.deviceModel;
		}
		
		public static string GetDeviceName()
		{
			return SystemInfo.deviceName;
		}
		
		public static DeviceType GetDeviceType()
		{
			return SystemInfo.deviceType;
		}
		
		public static string GetOperatingSystem()
		{
			return SystemInfo.operatingSystem;
		}

		/// <summary>
		/// On iPhone, uses the iPhone-specific tag from config.
		/// </summary>
		public static string cashTag
		{
			get {
				if (IsIPhone) {
					return yxClient.yxCfgData.cashTagIPhone;
				}
				return yxClient.yxCfgData.cashTag;
			}
		}

		public static string GetMIEI() 
		{
            string miei = GetNativeMIEI();
            return miei;
		}

		/// <summary>
		/// Falls back to "zh_CN" only when the native call throws; an empty or null reply is
		/// returned as is.
		/// </summary>
		public static string GetSysLanguage()
		{
			string result = "zh_CN";
			try {
				result = CallNativeJSONRet<string>("getSysLanguage", null, "sysLanguage");
			}
			catch (System.Exception ex) {
				DebugTool.LogError ("[PrisaLin.GetMIEI] exception : " + ex.Message);
			}
			return result;
		}
        

        /// <summary>
        /// Asks the native side for "getMiei" and falls back to SystemInfo.deviceUniqueIdentifier
        /// when the reply is empty.
        /// </summary>
        private static string GetNativeMIEI()
		{
            string miei = SystemInfo.deviceUniqueIdentifier;
            miei = CallNativeJSONRet<string>("getMiei",null,"miei");
            if (CommonUtils.IsEmpty(miei))
            {
				miei = SystemInfo.deviceUniqueIdentifier;
            }
            return miei;
		}

		public static bool IsEditor 
		{
			get {
				bool result = false;
                return result;
			}
		}

		public static bool IsAndroid
		{
			get {
				bool result = false;
				return result;
			}
		}

		/// <summary>
		/// Returns a fixed true, so cashTag, GetPlat, Init and InitLangAndPlatCode all take their
		/// iPhone branches.
		/// </summary>
		public static bool IsIPhone
		{
			get {
				bool result = true;
				return result;
			}
		}

		public static bool IsWebPlayer
		{
			get {
				bool result = false;
				return result;
			}
		}

		/// <summary>
		/// Empty or null URLs are ignored; anything else goes to Application.OpenURL.
		/// </summary>
		public static void OpenMarket(string url)
		{
			if (CommonUtils.IsEmpty (url)) {
				return;
			}
			Application.OpenURL (url);
		}
		
		/// <summary>
		/// Stamps the shared NativeDto with the current tick count and the optional save path, then
		/// sends it under realMethod.
		/// </summary>
		public static void CallFlyTeckNative(string realMethod, string savePath = null)
		{
			if (CommonUtils.IsEmpty (realMethod)) {
				return;
			}
			curFlyRequestStamp = System.DateTime.Now.Ticks.ToString ();
			NativeDto dto = yxClient.dtoMgr.GetDto<NativeDto> ();
			dto.reqTime = curFlyRequestStamp;
			dto.savePath = savePath;
			
			CallNativeJSON (realMethod, dto);
		}

		/// <summary>
		/// Returns null when no request is pending for the method.
		/// </summary>
		public static BaseDto GetPlatDto(string method)
		{
			if(!platDtoDict.ContainsKey(method))
			{
				return null;
			}
			return platDtoDict [method];
		}

		public static void RemovePlatDto(string method)
		{
			if(!platDtoDict.ContainsKey(method))
			{
				return;
			}
			platDtoDict.Remove(method);
		}
		/// <summary>
		/// With no dto, the shared NativeDto is used. realMethod is set, the send JSON is built
		/// into resposeJSON, and the dto is registered so the reply can find it. Everything goes to
		/// the native side as a single "callNativeJSON" call.
		/// </summary>
		public static void CallNativeJSON(string realMethod, BaseDto dto = null)
		{
			if (dto == null) {
				dto = yxClient.dtoMgr.GetDto<NativeDto> ();
			}
			dto.ParseDto<NativeDto>().realMethod = realMethod;
			if (dto != null) {
				dto.resposeJSON = dto.GetSendJSONObject();
				platDtoDict [realMethod] = dto;
			}

			CallNativeJSON("callNativeJSON", dto.resposeJSON.SendDataJosn);
		}
		
		/// <summary>
		/// Funnel for all void native calls; isTest stops the call here.
		/// </summary>
		private static void CallNativeJSON(string method, string param)
		{
			DebugTool.Log ("[PrisaLin.CallNativeJSON] realMethod = " + param);
			if (isTest) {
				return;
			}
			NativeToolkit.CallNativeJSON (method, param);
		}

		/// <summary>
		/// Reads realMethod from the dto, which must be a NativeDto or the cast throws
		/// InvalidCastException.
		/// </summary>
		public static T CallNativeJSONRet<T>(BaseDto dto)
		{
			if (dto == null) {
				DebugTool.LogError("[PrisaLin.CallNativeJSONRet] dto is null.");
				return default(T);
			}
			return CallNativeJSONRet<T> (((NativeDto)dto).realMethod, dto);
		}

		/// <summary>
		/// Parses the reply and reads one field; a null parse result gives default(T).
		/// </summary>
		public static T CallNativeJSONRet<T>(string realMethod, BaseDto dto, string key)
		{
			JSONObject json = CallNativeJSONRet<JSONObject> (realMethod, dto);
			if (json == null) {
				return default(T);
			}
			return json.GetRecd<T>(key);
		}

		/// <summary>
		/// Unlike the void path, the dto is not registered in platDtoDict. A fresh NativeDto is
		/// used when yxClient is not yet set, so the call works before Init.
		/// </summary>
		public static T CallNativeJSONRet<T>(string realMethod, BaseDto dto = null)
		{
			if (dto == null) {
				if (yxClient == null) {
					dto = new NativeDto();
				} else {
					dto = yxClient.dtoMgr.GetDto<NativeDto> ();
				}
			}
			dto.ParseDto<NativeDto>().realMethod = realMethod;
			
			T them = default(T);

			string retString = CallNativeJSONRet("callNativeJSONRet", dto.GetSendJSONObject().SendDataJosn);
			DebugTool.LogError ("[PrisaLin.CallNativeJSONRet] retString : " + retString);
			// Only JSONObject and string are supported for T; any other type is logged and
			// default(T) is returned.
			if (typeof(T) == typeof(JSONObject)) {
				them = (T)(object)JSONObject.ParseSendAndRec(retString);
			} else if (typeof(T) == typeof(string)) {
				them = (T)(object)retString;
			} else {
				DebugTool.LogError ("[PrisaLin.CallNativeJSONRet] return val type error, T is string or JSONObject.");
			}
			return them;
		}
		
		private static string CallNativeJSONRet(string method, string param)
		{
			if (isTest) {
				return string.Empty;
			}
			return NativeToolkit.CallNativeJSONRet (method, param);
		}
		
		public static Lang GetLang()
		{
			return lang;
		}

		/// <summary>
		/// Example: "ja_JP" on iPhone gives JP and "203" and passes the supported check; "ko_KR"
		/// gives KR and "204", then falls back to CN and "201".
		/// </summary>
		public static void InitLangAndPlatCode()
		{
			// Runs once: the final assignment leaves lang non-NONE.
			if (GetLang () != Lang.NONE) {
				return;
			}
			string sysLanguage = GetSysLanguage ();
			DebugTool.Log ("[Global.LangFolder] sysLanguage : " + sysLanguage);
			switch (sysLanguage) {
			case "zh":
			case "zh_CN":
				lang = Lang.CN;
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
                }
                if (IsAndroid)
				{
					platCode = "101";
				}
				else if (IsIPhone)
				{
					platCode = "201";
				}
				break;
			case "zh_TW":
			case "zh_SG":
				lang = Lang.TW;
				if (IsAndroid) {
					platCode = "102";
				} else if (IsIPhone) {
					platCode = "202";
				}
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
					if (IsAndroid) {
						platCode = "101";
					} else if (IsIPhone) {
						platCode = "201";
					}
				}
				break;
			case "ja":
			case "ja_JP":
				lang = Lang.JP;
				if (IsAndroid) {
					platCode = "103";
				} else if (IsIPhone) {
					platCode = "203";
				}
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
					if (IsAndroid) {
						platCode = "101";
					} else if (IsIPhone) {
						platCode = "201";
					}
				}
				break;
			case "ko":
			case "ko_KR":
				lang = Lang.KR;
				if (IsAndroid) {
					platCode = "104";
				} else if (IsIPhone) {
					platCode = "204";
				}
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
					if (IsAndroid) {
						platCode = "101";
					} else if (IsIPhone) {
						platCode = "201";
					}
				}
				break;
			case "en":
			case "en_US":
				lang = Lang.US;
				if (IsAndroid) {
					platCode = "105";
				} else if (IsIPhone) {
					platCode = "205";
				}
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
					if (IsAndroid) {
						platCode = "101";
					} else if (IsIPhone) {
						platCode = "201";
					}
				}
				break;
			case "es_ES":
				lang = Lang.ES;
				if (IsAndroid) {
					platCode = "105";
				} else if (IsIPhone) {
					platCode = "205";
				}
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
					if (IsAndroid) {
						platCode = "101";
					} else if (IsIPhone) {
						platCode = "201";
					}
				}
				break;
			case "de":
			case "de_DE":
				lang = Lang.DE;
				if (IsAndroid) {
					platCode = "106";
				} else if (IsIPhone) {
					platCode = "206";
				}
				if(!supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
					if (IsAndroid) {
						platCode = "101";
					} else if (IsIPhone) {
						platCode = "201";
					}
				}
				break;
			default:
				lang = Lang.CN;
				// Any unlisted or empty language gives CN, with "101" on Android or "201" on
				// iPhone.
				if (CommonUtils.IsEmpty(sysLanguage) || !supportLangDict.ContainsKey(sysLanguage))
				{
					lang = Lang.CN;
				}
				if (IsAndroid) {
					platCode = "101";
				} else if (IsIPhone) {
					platCode = "201";
				}
				break;
			}
			
			// 临时结果设置
			lang = Lang.CN;
		}

		/** 判断是否是gg专用渠道 */
		public static bool isGGMarket
		{
			// True when GetPlat returns any code from "500" to "506".
			get {
				string plat = GetPlat ();
				return plat == "500"
				|| plat == "501"
				|| plat == "502"
				|| plat == "503"
				|| plat == "504"
				|| plat == "505"
				|| plat == "506";
			}
		}

		/// <summary>
		/// Chooses the iPhone config code, then a non-empty configured code, and only then the code
		/// derived from the system language.
		/// </summary>
		public static string GetPlat()
		{
			if (IsIPhone) {
				return yxClient.yxCfgData.strPlatCodeIPhone;
			} 
			if (!CommonUtils.IsEmpty(yxClient.yxCfgData.strPlatCode)) {
				return yxClient.yxCfgData.strPlatCode;
			}
			InitLangAndPlatCode ();
			return platCode;
		}

		/// <summary>
		/// True for every bone value except the configured intBoneSub.
		/// </summary>
		public static bool IsNotLoadBones(int bone)
		{
			return bone != yxClient.yxCfgData.intBoneSub;
		}

		public static bool IsNotLoadMgr(string val)
		{
			return val != GetPlat();
		}

		/// <summary>
		/// Looks up the IPlatform registered in PlatformMgr for the current plat code.
		/// </summary>
		public static IPlatform GetCurrentPlatform()
		{
			return PlatformMgr.GetInstance ().GetPlatform (GetPlat ());
		}

		/// <summary>
		/// 判断Android系统是否有外置SD卡
		/// </summary>
		/// <returns></returns>
		public static bool HasSDCard()
		{
			// Asks the native side only while nothing usable is cached; a non-empty reply is kept
			// for later calls.
			if (CommonUtils.IsEmpty (hasSDCardStr)) {
				hasSDCardStr = CallNativeJSONRet<string> ("hasSDCard", null, "hasSDCard");
			}
			DebugTool.LogError("===========================================HasSDCard:" + hasSDCardStr);
			// Only the exact string "true" counts as having a card.
			return hasSDCardStr == "true";
		}
	}
}
