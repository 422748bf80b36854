/*
 * Maps platform id strings to platform adapter types and creates adapters on demand, caching one
 * adapter per id. The singleton's constructor registers the known ids, and several ids share one
 * type. GetPlatform instantiates an adapter by id, and DoNativeCallback routes native callback
 * JSON to an adapter.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.Platform.Impl.IOS;
using Com.Zalsafen.Common.Tool;
using JSONObject = Com.Zalsafen.Common.JSON.JSONObject;

namespace Com.Zalsafen.Common.Manager {
	public class PlatformMgr {
		private YxClient client;
		private PlatformMgr() {
			// Registering one type under several ids still gives a separate instance per id in
			// GetPlatform. For example, "200" and "201" produce two IOSPlatform objects.
			AddPlatform("400",typeof(AndroidNormalPlatform));
            AddPlatform("100", typeof(AndroidNormalPlatform));
            AddPlatform("101", typeof(AndroidNormalPlatform));
            AddPlatform("2200", typeof(AndroidNormalPlatform));
            
            
            AddPlatform("502",typeof(AndroidGGPlatform));
            AddPlatform("503",typeof(AndroidGGPlatform));
            AddPlatform("504",typeof(AndroidGGPlatform));
			AddPlatform("505",typeof(AndroidGGPlatform));

			AddPlatform("700",typeof(AndroidQihooPlatform));

			AddPlatform("900",typeof(AndroidHuaweiPlatform));

			AddPlatform("800",typeof(AndroidMiuiPlatform));

			AddPlatform("2100",typeof(AndroidOppoPlatform));

			AddPlatform("2000",typeof(WebQQPlatform));
            
            //Facebook
            AddPlatform("602",typeof(FacebookPlatform));

            // ios
            AddPlatform("200",typeof(IOSPlatform));
            AddPlatform("201",typeof(IOSPlatform));
            AddPlatform("202",typeof(IOSPlatform));
            AddPlatform("203",typeof(IOSPlatform));
			AddPlatform("204",typeof(IOSPlatform));
			AddPlatform("205",typeof(IOSPlatform));

            AddPlatform("android_iflytek", typeof(AndroidIFlyTekPlatform));
		}

		public YxClient yxClient {
			get{return client;}
			set{client = value;}
		}

		private static PlatformMgr _i;
		/// <summary>
		/// Holds the registered type for each id, while platformDict holds the instances made from
		/// these types.
		/// </summary>
		private Dictionary<string,Type> typeDict = new Dictionary<string, Type>();
		public static PlatformMgr GetInstance () {
			if (_i == null) {
				_i = new PlatformMgr();
			}
			return _i;
		}

        private Dictionary<string, IPlatform> platformDict = new Dictionary<string, IPlatform>();

        /// <summary>
        /// Passes the app id and product ids to IOSPlatform's static Init; no adapter instance is
        /// created.
        /// </summary>
        public void Init(string appId, string[] productIds) {
            IOSPlatform.Init(appId, productIds);
        }

        public void DoNativeCallback(JSONObject json) {
			DebugTool.Log("DoNativeCallback : " + json.ToString ());
			string pName = json.GetRecd<string>("plat");
            // Only "android_iflytek" callbacks go to that adapter by name. Every other callback,
            // including one with no plat, goes to PrisaLin's current platform.
            if (!CommonUtils.IsEmpty(pName) && "android_iflytek" == pName) {
                IPlatform platform = GetPlatform("android_iflytek");
                if (platform != null) {
                    platform.DoNativeCallback(json);
                }
            }
            else {
                PrisaLin.GetCurrentPlatform().DoNativeCallback(json);
            }
        }
        
        /// <summary>
        /// Empty names are ignored. Registering a name again replaces its type, but an adapter
        /// already created for that name stays cached.
        /// </summary>
        public void AddPlatform(string name,Type type){
            if(! CommonUtils.IsEmpty(name)){
                typeDict[name] = type;
            }
        }

        /// <summary>
        /// Returns null for an empty or unregistered name. Creation goes through Activator, so each
        /// registered type needs a parameterless constructor.
        /// </summary>
        public IPlatform GetPlatform(string name){
            if(CommonUtils.IsEmpty(name) || ! typeDict.ContainsKey(name)){
                return null;

            }
            if(! platformDict.ContainsKey(name)){
                Type type = typeDict[name];
                platformDict[name] = (IPlatform)Activator.CreateInstance(type);
            }
            return platformDict[name];
        }
	}
}
