/*
 * Fetches a root XML manifest, keeps the entries for this platform, then requests every listed
 * resource. Entries whose load level marks them as an update list or a dynamic list are parsed
 * into their own tables instead of being reported. Other entries raise a per-resource event, and
 * one more event fires once every root entry has called back. DownUpdRes and StartDownDynamic walk
 * the tables that the root callbacks filled, so they depend on DownLoadRoot having finished. Each
 * stores its progress version in PlayerPrefs once every entry is accounted for. GetRes looks up
 * any of the tables by native relative path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Common.Manager
{
    public class RootMgr
    {
        /// <summary>
        /// Receives every event this manager dispatches.
        /// </summary>
        YxClient client;

		/// <summary>
		/// Root manifest entries keyed by name; a later entry with the same name replaces the
		/// earlier one. The table is not cleared between calls.
		/// </summary>
		private Dictionary<string, DownLoadData> rootDataDict = new Dictionary<string, DownLoadData>();
        /// <summary>
        /// The same root entries keyed by native relative URL, so GetRes can find them by path.
        /// </summary>
        private Dictionary<string, DownLoadData> rootDataPathDict = new Dictionary<string, DownLoadData>();
        /// <summary>
        /// Update-list entries keyed by native relative URL, filled by ParseUpdResXML.
        /// </summary>
        private Dictionary<string, DownLoadData> updResDict = new Dictionary<string, DownLoadData>();
        /// <summary>
        /// Dynamic entries keyed by native relative URL, filled by ParseResourcesXML and by AddRes.
        /// </summary>
        private Dictionary<string, DownLoadData> dynamicDict = new Dictionary<string, DownLoadData>();
        /// <summary>
        /// Keeps every parsed dynamic entry in manifest order, duplicates included. Its Count is
        /// the target for downDaynamicCnt.
        /// </summary>
        private List<DownLoadData> dynamicList = new List<DownLoadData>();

        /// <summary>
        /// Root downloads still outstanding; it is set to the full count before any request is
        /// issued.
        /// </summary>
        private int loadRootResCnt;

        /// <summary>
        /// Compared with the stored "res_upd_ver"; it is not assigned in this class.
        /// </summary>
        public int serverUpdResVer;

        /// <summary>
        /// Update callbacks received since DownUpdRes last reset it.
        /// </summary>
        private int updResCnt;
        /// <summary>
        /// Version of the dynamic list, taken from the ver attribute of its root entry.
        /// </summary>
        private int dynamicVer;

        /// <summary>
        /// Dynamic entries found on disk or downloaded; it only grows within this instance.
        /// </summary>
        private int downDaynamicCnt;

        public RootMgr(YxClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Lookup priority is update list, then root entries, then dynamic entries. A path present
        /// in both updResDict and rootDataPathDict returns the update entry. The method returns
        /// null when no table has the path.
        /// </summary>
        public DownLoadData GetRes(string path)
        {
            if (updResDict.ContainsKey(path))
            {
                return updResDict[path];
            }

            if (rootDataPathDict.ContainsKey(path))
            {
                return rootDataPathDict[path];
            }

            if (dynamicDict.ContainsKey(path))
            {
                return dynamicDict[path];
            }

            return null;
        }

        /// <summary>
        /// Overwrites any dynamic entry with the same path. It is not added to dynamicList, so it
        /// does not count toward dynamic completion.
        /// </summary>
        public void AddRes(DownLoadData data)
        {
            dynamicDict[data.nativeRelativeURL] = data;
        }

        /// <summary>
        /// The manifest itself is fetched through GetNetWWW with version 0. param is later copied
        /// onto every root entry, so it reaches each event.
        /// </summary>
        public void DownLoadRoot(string nativePath, string netPath, object param)
        {
            DownLoadData data = new DownLoadData();
            data.nativeRelativeURL = nativePath;
            data.netRelativeURL = netPath;
            data.ver = 0;
            data.callback = DownRootCallback;
            data.param = param;
            UnityTools.GetNetWWW(data);
        }

        private void DownRootCallback(DownLoadData data)
        {
            // On a failed manifest fetch nothing is parsed and no event is dispatched, so
            // LOADED_ROOT_ALL does not fire.
            if (!CommonUtils.IsEmpty(data.wwwError) || !CommonUtils.IsEmpty(data.error))
            {
                return;
            }

            string xml = data.wwwText;
            ParseXML(xml);

            // Each callback decrements this counter from the full total. An empty manifest issues
            // no requests and raises no LOADED_ROOT_ALL.
            loadRootResCnt = rootDataDict.Count;

            foreach (DownLoadData item in rootDataDict.Values)
            {
                item.param = data.param;
                item.callback = DownRootResCallback;
                UnityTools.GetWWW(item);
            }
        }

        /// <summary>
        /// Every callback decrements the counter whether or not its download succeeded, so failed
        /// entries still count toward completion.
        /// </summary>
        private void DownRootResCallback(DownLoadData data)
        {
            loadRootResCnt--;

            // An update-list entry is parsed only when its download succeeded; it is not reported
            // as LOADED_ROOT_ONE_RES.
            if (data.loadLvl == LoadLevel.DOWN_AND_UPD_RES)
            {
                if (data.isDownLoaded())
                {
                    ParseUpdResXML(data.wwwText);
                }

            }
            else if (data.loadLvl == LoadLevel.DOWN_DYNAMIC)
            {
                if (data.isDownLoaded())
                {
                    // The dynamic version is recorded only when the dynamic list itself was
                    // downloaded.
                    dynamicVer = data.ver;
                    ParseResourcesXML(data.wwwText);
                }
            }
            else
            {
                // Plain entries are reported without a success check, so the listener sees
                // failures too.
                client.DispatchEvent(YxEventType.LOADED_ROOT_ONE_RES, data);
            }

            // With three root entries this fires on the third callback, carrying whichever entry
            // finished last.
            if (loadRootResCnt <= 0)
            {
                client.DispatchEvent(YxEventType.LOADED_ROOT_ALL, data);
            }
        }

        /// <summary>
        /// Builds one entry from a node's attributes. Unknown attributes are ignored and absent
        /// ones keep DownLoadData's defaults. type and load_lvl are parsed as integers and cast to
        /// their enums.
        /// </summary>
        private DownLoadData ParseDownLoadData(XmlNode node)
        {
            DownLoadData data = new DownLoadData();
            foreach (XmlAttribute att in node.Attributes)
            {
                switch (att.Name)
                {
                    case "name":
                        data.name = att.Value;
                        break;

                    case "native_relative_url":
                        data.nativeRelativeURL = att.Value;
                        break;

                    case "net_relative_url":
                        data.netRelativeURL = att.Value;
                        break;

                    case "ver":
                        data.ver = CommonUtils.ParseInt(att.Value);
                        break;

                    case "type":
                        data.resType = (ResType)CommonUtils.ParseInt(att.Value);
                        break;

                    case "plat":
                        data.plat = att.Value;
                        break;

                    case "load_lvl":
                        data.loadLvl = (LoadLevel)CommonUtils.ParseInt(att.Value);
                        break;
                }
            }

            return data;
        }

        private void ParseXML(string xml)
        {
            if (CommonUtils.IsEmpty(xml))
            {
                return;
            }

            XmlNodeList list = XMLFactory.GetChildNodes(xml);
            foreach (XmlNode node in list)
            {
                DownLoadData data = ParseDownLoadData(node);
                // A plat of "0" keeps the entry for every platform; any other value must equal
                // PrisaLin.GetPlat().
                if (data.plat != "0" && data.plat != PrisaLin.GetPlat())
                {
                    continue;
                }
                rootDataDict[data.name] = data;
                rootDataPathDict[data.nativeRelativeURL] = data;
            }
        }

        /// <summary>
        /// True when the stored "res_upd_ver" equals serverUpdResVer.
        /// </summary>
        private bool IsSameVer()
        {
            int localVer = UnityTools.GetPlayerPrefsInt("res_upd_ver");
            if (localVer == serverUpdResVer)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When there is nothing to update or the version already matches, one LOADED_UPD_RES event
        /// with done equal to total (for example 0 of 0) reports completion at once.
        /// </summary>
        public void DownUpdRes(object param)
        {
            DebugTool.LogError("[RootMgr.DownUpdRes] start .========================================= IsSameVer : " + IsSameVer());

            if (updResDict.Count <= 0 || IsSameVer())
            {
                DownLoadData data = new DownLoadData();
                data.param = param;
                client.DispatchEvent(YxEventType.LOADED_UPD_RES, data, updResDict.Count, updResDict.Count);

            }
            else
            {
                // Resets progress so counting starts from zero for this run.
                updResCnt = 0;
                foreach (DownLoadData item in updResDict.Values)
                {
                    item.param = param;
                    // A file already on disk skips the request only when the entry is
                    // download-only. Entries that must be loaded into memory are requested through
                    // GetWWW either way.
                    if (File.Exists(item.GetNativePath()))
                    {
                        if (!item.onlyDownNotLoad2Mem)
                        {
                            item.callback = DownUpdResCallback;
                            UnityTools.GetWWW(item);
                        }
                        else
                        {
                            DownUpdResCallback(item);
                        }
                    }
                    else
                    {
                        item.callback = DownUpdResCallback;
                        UnityTools.GetWWW(item);
                    }

                }
            }
        }

        /// <summary>
        /// Writes the server version once the callback count reaches the table size; with five
        /// entries that is on the fifth callback.
        /// </summary>
        private void SaveUpdResVer()
        {
            if (updResCnt >= updResDict.Count)
            {
                UnityTools.SetPlayerPrefsInt("res_upd_ver", serverUpdResVer);
            }
        }

        private void DownUpdResCallback(DownLoadData data)
        {
            // Counted on every callback, success or not, so progress always reaches the total.
            updResCnt++;
            DebugTool.Log("[RootMgr.DownUpdResCallback] loaded : " + data.obj);
            // The object is registered under its native path only when something was loaded and
            // the entry is meant for memory.
            if (data.obj != null && !data.onlyDownNotLoad2Mem)
            {
                DebugTool.Log("[RootMgr.DownUpdResCallback] loaded and set to store .");
                UnityTools.SetResouces(data.nativeRelativeURL, data.obj);
            }
            SaveUpdResVer();
            // Progress event carrying the completed count and the total.
            client.DispatchEvent(YxEventType.LOADED_UPD_RES, data, updResCnt, updResDict.Count);
        }

        /// <summary>
        /// Update entries are keyed by native path, and a later duplicate path replaces the earlier
        /// one.
        /// </summary>
        private void ParseUpdResXML(string xml)
        {
            if (CommonUtils.IsEmpty(xml))
            {
                return;
            }

            XmlNodeList list = XMLFactory.GetChildNodes(xml);
            foreach (XmlNode node in list)
            {
                DownLoadData data = ParseDownLoadData(node);
                if (data.plat != "0" && data.plat != PrisaLin.GetPlat())
                {
                    continue;
                }
                updResDict[data.nativeRelativeURL] = data;
            }
        }

        private void ParseResourcesXML(string xml)
        {
            if (CommonUtils.IsEmpty(xml))
            {
                return;
            }

            XmlNodeList list = XMLFactory.GetChildNodes(xml);
            foreach (XmlNode node in list)
            {
                DownLoadData data = ParseDownLoadData(node);
                if (data.plat != "0" && data.plat != PrisaLin.GetPlat())
                {
                    continue;
                }
                // The dictionary keeps one entry per path while the list appends each one. A path
                // listed twice counts twice toward completion.
                dynamicDict[data.nativeRelativeURL] = data;
                dynamicList.Add(data);
            }
        }
        
        /// <summary>
        /// True when the stored "dynamic_ver" equals the version of the downloaded dynamic list.
        /// </summary>
        bool IsSameDynamicVer()
        {
            int localDynamicVer = UnityTools.GetPlayerPrefsInt("dynamic_ver");
            if (localDynamicVer == dynamicVer)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts the background pass with a null param, so every dynamic callback receives null.
        /// </summary>
        public void StartDownDynamic()
		{
			DownDynamicBackGround(null);
		}

        private void DownDynamicBackGround(object param)
        {
            DebugTool.LogError("[RootMgr.DownDynamicBackGround] IsSameDynamicVer : " + IsSameDynamicVer());
            // With no dynamic entries or a matching version, the current version is stored again
            // and nothing is fetched.
            if (dynamicDict.Count <= 0 || IsSameDynamicVer())
            {
                UnityTools.SetPlayerPrefsInt("dynamic_ver", dynamicVer);
                return;
            }

            for (int i = 0; i < dynamicList.Count; i++)
            {
                DownLoadData item = dynamicList[i];
                // A file already on disk counts as done without a request. The completion check
                // runs here too, so the version can be written inside this loop.
                if (File.Exists(item.GetNativePath()))
                {
                    DebugTool.LogError("[RootMgr.DownDynamicBackGround] File.Exists : " , item.GetNativePath());
                    downDaynamicCnt++;
                    if (downDaynamicCnt >= dynamicList.Count)
                    {
                        UnityTools.SetPlayerPrefsInt("dynamic_ver", dynamicVer);
                    }
                }
                else
                {
                    item.param = param;
                    item.callback = DownDynamicCallback;
                    UnityTools.GetWWW(item);
                }

            }
			
        }

        /// <summary>
        /// Only successful downloads are counted. A failure leaves the count short of the list
        /// size, so "dynamic_ver" is not written.
        /// </summary>
        private void DownDynamicCallback(DownLoadData data)
        {
			DebugTool.Log("[RootMgr.DownUpdResCallback] loaded : " + data.obj);
			if(data.isDownLoaded()){
                downDaynamicCnt++;
                if (downDaynamicCnt >= dynamicList.Count)
                {
                    UnityTools.SetPlayerPrefsInt("dynamic_ver", dynamicVer);
                }
				// The loaded object is registered under its native path unless the entry is
				// download-only.
				if (!data.onlyDownNotLoad2Mem)
				{
					UnityTools.SetResouces(data.nativeRelativeURL, data.obj);
				}
			}
        }


    }
}
