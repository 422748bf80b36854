using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Com.Zalsafen.Common.Data;

namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// Engine helpers: resources (from the downloaded store, else Resources), downloads through
    /// WWW, objects and player prefs.
    /// </summary>
    public class UnityTools
    {
        //下载同时进行的最大数量
        private const int MAX_LOADING = 5;

        public static YxClient yxClient;

        //下载或更新得到的资源，key为本地相对路径
        private static Dictionary<string, object> resStore = new Dictionary<string, object>();

        //等待中的下载
        private static Queue<LoadTask> waitQueue = new Queue<LoadTask>();
        private static int loadingCnt = 0;

        #region resources

        /// <summary>
        /// Keeps a downloaded resource under its path; GetResources gives it before Resources.
        /// </summary>
        public static void SetResouces(string path, object obj)
        {
            if (CommonUtils.IsEmpty(path))
            {
                return;
            }
            if (obj == null)
            {
                resStore.Remove(path);
                return;
            }
            resStore[path] = obj;
        }

        /// <summary>
        /// Loads a resource by its path: text as string, prefabs as a new instance. isChkStore
        /// first looks in the downloaded store. Null when there is none.
        /// </summary>
        public static T GetResources<T>(string path, bool isChkStore = false) where T : class
        {
            if (CommonUtils.IsEmpty(path))
            {
                return null;
            }
            object obj = null;
            if (isChkStore)
            {
                resStore.TryGetValue(path, out obj);
            }
            if (obj == null)
            {
                // Text comes as a TextAsset; other types are asked for as themselves.
                Type loadType = typeof(T) == typeof(string) ? typeof(TextAsset) : typeof(T);
                obj = Resources.Load(path, loadType);
            }
            if (obj == null)
            {
                DebugTool.LogWarning("[UnityTools.GetResources] not found : " + path);
                return null;
            }
            return ToType<T>(obj);
        }

        private static T ToType<T>(object obj) where T : class
        {
            if (typeof(T) == typeof(string))
            {
                if (obj is string)
                {
                    return (T)obj;
                }
                TextAsset ta = obj as TextAsset;
                if (ta != null)
                {
                    return (T)(object)ta.text;
                }
                byte[] bytes = obj as byte[];
                if (bytes != null)
                {
                    return (T)(object)CommonUtils.GetString(bytes);
                }
                return null;
            }
            GameObject go = obj as GameObject;
            if (go != null && typeof(T) == typeof(GameObject))
            {
                return (T)(object)Inst(go);
            }
            return obj as T;
        }

        /// <summary>
        /// Loads a resource and calls back with its path, name, the resource and param.
        /// </summary>
        public static void GetRes<T>(string path, string name, ResCallback callback, object param = null, bool isChkStore = false) where T : class
        {
            T obj = GetResources<T>(path, isChkStore);
            if (callback != null)
            {
                callback(path, name, obj, param);
            }
        }

        /// <summary>
        /// As GetRes, for a resource that has a version: a newer version in the store is used.
        /// </summary>
        public static void GetRes<T>(string path, string name, int ver, ResCallback callback, object param) where T : class
        {
            GetRes<T>(path, name, callback, param, ver > 0);
        }

        /// <summary>
        /// Loads a resource and calls back with a DownLoadData holding it in obj (error set when
        /// there is none).
        /// </summary>
        public static void GetRes<T>(string path, DownLoadCallBack callback, object param = null, bool isChkStore = false) where T : class
        {
            DownLoadData data = new DownLoadData();
            data.nativeRelativeURL = path;
            data.netRelativeURL = path;
            data.name = path == null ? null : path.Substring(path.LastIndexOf('/') + 1);
            data.callback = callback;
            data.param = param;
            data.obj = GetResources<T>(path, isChkStore);
            if (data.obj == null)
            {
                data.error = "not found : " + path;
            }
            if (callback != null)
            {
                callback(data);
            }
        }

        /// <summary>
        /// A ResCallback that puts a loaded texture on the UITexture given as param.
        /// </summary>
        public static void TextureCallBack(string path, string name, object obj, object param)
        {
            UITexture uiTexture = param as UITexture;
            if (uiTexture == null || obj == null)
            {
                return;
            }
            uiTexture.mainTexture = obj as Texture;
        }

        #endregion

        #region www

        /// <summary>
        /// Loads a resource list entry: from the local store file when it is there, else from the
        /// server, saving it to the store. data.obj is made by data.resType.
        /// </summary>
        public static void GetWWW(DownLoadData data)
        {
            Load(data, true, true);
        }

        /// <summary>
        /// Downloads from the server without the local file; the text is in wwwText.
        /// </summary>
        public static void GetNetWWW(DownLoadData data)
        {
            Load(data, false, false);
        }

        /// <summary>
        /// Downloads a file to the local store only.
        /// </summary>
        public static void DownloadFile(DownLoadData data)
        {
            data.onlyDownNotLoad2Mem = true;
            Load(data, false, true);
        }

        /// <summary>
        /// Loads a file from a server folder (isFullURL: url is the whole address), keeping one
        /// local copy per version.
        /// </summary>
        public static void GetWWW<T>(string url, int ver, DownLoadCallBack callback, object param = null, bool isFullURL = false) where T : class
        {
            DownLoadData data = new DownLoadData();
            data.netRelativeURL = url;
            data.nativeRelativeURL = CommonUtils.BuildString(LocalName(url), "_", ver);
            data.name = url;
            data.ver = ver;
            data.resType = ResTypeOf(typeof(T));
            data.callback = callback;
            data.param = param;
            if (isFullURL && !url.Contains("://"))
            {
                data.netRelativeURL = "file://" + url;
            }
            Load(data, true, true);
        }

        /// <summary>
        /// Loads a local file and calls back with the resource made from it.
        /// </summary>
        public static void GetWWW<T>(string filePath, string name, ResCallback callback, object param) where T : class
        {
            DownLoadData data = new DownLoadData();
            data.netRelativeURL = filePath.Contains("://") ? filePath : "file://" + filePath;
            data.name = name;
            data.resType = ResTypeOf(typeof(T));
            data.callback = delegate(DownLoadData d)
            {
                if (callback != null)
                {
                    callback(filePath, name, d.obj, param);
                }
            };
            Load(data, false, false);
        }

        private static ResType ResTypeOf(Type type)
        {
            if (typeof(Texture).IsAssignableFrom(type))
            {
                return ResType.TEXTURE;
            }
            if (type == typeof(byte[]))
            {
                return ResType.BYTES;
            }
            return ResType.TEXT;
        }

        private static string LocalName(string url)
        {
            int idx = url.IndexOf("://");
            if (idx >= 0)
            {
                url = url.Substring(idx + 3);
            }
            return url.Replace(':', '_').Replace('?', '_').Replace('&', '_');
        }

        private class LoadTask
        {
            public DownLoadData data;
            public bool useNative;
            public bool saveNative;
        }

        private static void Load(DownLoadData data, bool useNative, bool saveNative)
        {
            data.www = null;
            data.wwwError = null;
            data.wwwText = null;
            data.error = null;
            data.obj = null;
            if (yxClient == null)
            {
                data.error = "no client";
                Callback(data);
                return;
            }
            LoadTask task = new LoadTask();
            task.data = data;
            task.useNative = useNative;
            task.saveNative = saveNative;
            waitQueue.Enqueue(task);
            Update();
        }

        /// <summary>
        /// Starts waiting downloads while fewer than MAX_LOADING run.
        /// </summary>
        public static void Update()
        {
            while (loadingCnt < MAX_LOADING && waitQueue.Count > 0)
            {
                LoadTask task = waitQueue.Dequeue();
                loadingCnt++;
                yxClient.StartCoroutine(LoadRoutine(task.data, task.useNative, task.saveNative));
            }
        }

        private static IEnumerator LoadRoutine(DownLoadData data, bool useNative, bool saveNative)
        {
            string nativePath = CommonUtils.IsEmpty(data.nativeRelativeURL) ? null : data.GetNativePath();
            bool fromNative = useNative && nativePath != null && File.Exists(nativePath);
            string url = fromNative ? "file://" + nativePath : data.GetNetPath();
            DebugTool.Log("[UnityTools.Load] url : " + url);

            WWW www = new WWW(url);
            yield return www;
            loadingCnt--;

            data.www = www;
            data.wwwError = www.error;
            if (!CommonUtils.IsEmpty(data.wwwError))
            {
                DebugTool.LogWarning("[UnityTools.Load] error : " + url + " : " + data.wwwError);
                Callback(data);
                yield break;
            }
            data.wwwText = www.text;

            if (!fromNative && saveNative && nativePath != null)
            {
                try
                {
                    string dir = Path.GetDirectoryName(nativePath);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    File.WriteAllBytes(nativePath, www.bytes);
                }
                catch (Exception e)
                {
                    data.error = e.Message;
                    DebugTool.LogError("[UnityTools.Load] save : " + nativePath + " : " + e.Message);
                }
            }

            if (!data.onlyDownNotLoad2Mem)
            {
                switch (data.resType)
                {
                    case ResType.TEXTURE:
                        data.obj = www.texture;
                        break;
                    case ResType.BYTES:
                        data.obj = www.bytes;
                        break;
                    default:
                        data.obj = data.wwwText;
                        break;
                }
            }
            Callback(data);
        }

        private static void Callback(DownLoadData data)
        {
            if (data.callback == null)
            {
                return;
            }
            try
            {
                data.callback(data);
            }
            catch (Exception e)
            {
                DebugTool.LogError("[UnityTools.Callback] ", data.nativeRelativeURL, " : ", e);
            }
        }

        #endregion

        #region objects

        public static GameObject Inst(GameObject prefab)
        {
            if (prefab == null)
            {
                return null;
            }
            return (GameObject)UnityEngine.Object.Instantiate(prefab);
        }

        /// <summary>
        /// Destroys the given objects; a component is destroyed on its own, not its object.
        /// </summary>
        public static void Destroy(params object[] objs)
        {
            if (objs == null)
            {
                return;
            }
            foreach (object obj in objs)
            {
                UnityEngine.Object uo = obj as UnityEngine.Object;
                if (uo != null)
                {
                    UnityEngine.Object.Destroy(uo);
                }
            }
        }

        public static bool IsActive(GameObject go)
        {
            return go != null && go.activeSelf;
        }

        public static void SetActive(bool active, params GameObject[] objs)
        {
            if (objs == null)
            {
                return;
            }
            foreach (GameObject go in objs)
            {
                if (go != null)
                {
                    go.SetActive(active);
                }
            }
        }

        public static void SetActive(bool active, Transform tf)
        {
            if (tf != null)
            {
                tf.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Every T on the object and below it, active or not, in tree order.
        /// </summary>
        public static List<T> FindCompentInChildren<T>(Transform root) where T : Component
        {
            List<T> ret = new List<T>();
            AddCompents<T>(root, ret);
            return ret;
        }

        private static void AddCompents<T>(Transform tf, List<T> ret) where T : Component
        {
            if (tf == null)
            {
                return;
            }
            T comp = tf.GetComponent<T>();
            if (comp != null)
            {
                ret.Add(comp);
            }
            for (int i = 0; i < tf.childCount; i++)
            {
                AddCompents<T>(tf.GetChild(i), ret);
            }
        }

        /// <summary>
        /// Drops the downloaded store and the waiting downloads, and unloads unused assets.
        /// </summary>
        public static void GC()
        {
            resStore.Clear();
            waitQueue.Clear();
            loadingCnt = 0;
            Resources.UnloadUnusedAssets();
        }

        #endregion

        #region player prefs

        public static bool HasPlayerPrefs(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static int GetPlayerPrefsInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static string GetPlayerPrefsString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public static void SetPlayerPrefsInt(string key, int val)
        {
            PlayerPrefs.SetInt(key, val);
        }

        public static void SetPlayerPrefsStr(string key, string val)
        {
            PlayerPrefs.SetString(key, val);
        }

        #endregion
    }
}
