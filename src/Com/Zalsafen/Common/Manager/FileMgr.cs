using System.Collections.Generic;
using System.IO;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Manager {
    /// <summary>
    /// Maps a file key to a path and lazily opens one FileOpt per key. That FileOpt stays open and
    /// cached until Close, Remove or LogoutGC.
    /// </summary>
    public class FileMgr  {
        public static int fileVer = 1;//每次静态资源更新后递增这个值，用于加载最新的文件

        private static FileMgr _i;
        private Dictionary<string,FileOpt> fileOptDict = new Dictionary<string, FileOpt>();
        private Dictionary<string,string> filePathDict = new Dictionary<string,string>();

        private FileMgr(){}

        public static FileMgr i{
            get{
                if(_i == null){
                    _i = new FileMgr();
                    _i.Init();
                }
                return _i;
            }
        }

        private void Init(){
        }

        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="fileKey">File key.</param>
        /// <param name="valKey">Value key.</param>
        /// <param name="val">Value.</param>
        public void AddVal(string fileKey,string valKey,object val){
            FileOpt fo = GetFileOpt(fileKey);
            if(fo == null){
                return;
            }
            if(val == null){
                fo.DelVal(valKey);
            }else{
                fo.AddVal(valKey, val);
            }
        }


        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="fileKey">File key.</param>
        /// <param name="valKey">Value key.</param>
        public T GetVal<T>(string fileKey,string valKey){
            return GetVal<T>(fileKey,valKey,default(T));
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="fileKey">File key.</param>
        /// <param name="valKey">Value key.</param>
        /// <param name="dftVal">Dft value.</param>
        public T GetVal<T>(string fileKey,string valKey,T dftVal){
            
            FileOpt fo = GetFileOpt(fileKey);
            if(fo == null){
                return dftVal;
            }
            return fo.GetVal<T>(valKey, dftVal);
        }



        /// <summary>
        /// Adds the file.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="filePath">File path.</param>
        /// <param name="appedFileVer">If set to <c>true</c> apped file ver.</param>
        public void AddFile(string key,string filePath, bool appedFileVer){
            if(appedFileVer){
                // With fileVer 1, "a/b" becomes "a/b_1".
                filePathDict[key] = filePath + "_" + fileVer;
            }else{
                filePathDict[key] = filePath;
            }
        }

        /// <summary>
        /// Adds the file.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="filePath">File path.</param>
        public void AddFile(string key,string filePath){
            AddFile(key,filePath,true);
        }

        /// <summary>
        /// Gets the file.
        /// </summary>
        /// <returns>The file.</returns>
        /// <param name="key">Key.</param>
        public string GetFile(string key){
            if(filePathDict.ContainsKey(key)){
                return filePathDict[key];
            }
            return null;
        }

        /// <summary>
        /// Close the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public void Close(string key){
            // The closed FileOpt is dropped from fileOptDict, so later calls on this key
            // reopen the file.
            FileOpt fo = GetFileOpt(key);
            if(fo == null){
                return;
            }
            fo.GC();
            fileOptDict.Remove(key);
        }

        private FileOpt GetFileOpt(string key){
            if(! filePathDict.ContainsKey(key)){
                return null;
            }
            
            if(fileOptDict.ContainsKey(key)){
                return fileOptDict[key];
            }
            
            string filePath = filePathDict[key];
            FileOpt fo = FileOpt.NewInstance();
            fo.Init(filePath);
            // Only an initialised FileOpt is cached. A path without '/' gives an uncached FileOpt
            // with no stream and null json: reads return the default and writes are dropped.
            if(fo.inited){
                fileOptDict[key] = fo;
            }
            return fo;
        }

        /// <summary>
        /// Clear the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public void Clear(string key){
            FileOpt fo = GetFileOpt(key);
            if(fo == null){
                return;
            }
            fo.Clear();
        }

        /// <summary>
        /// Remove the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public void Remove(string key){
            if(! filePathDict.ContainsKey(key)){
                return;
            }
            
            filePathDict.Remove(key);

            if(! fileOptDict.ContainsKey(key)){
                return;
            }
            fileOptDict[key].GC();
            fileOptDict.Remove(key);
        }

        /// <summary>
        /// Closes every open file and forgets all paths. Keys must be registered again with AddFile
        /// before further use.
        /// </summary>
        public void LogoutGC(){
            foreach(FileOpt opt in fileOptDict.Values){
                opt.GC();
            }
            filePathDict.Clear();
            fileOptDict.Clear();
        }
    }

    /// <summary>
    /// File opt.
    /// </summary>
    public class FileOpt{
        private string _path;
        private StreamWriter sw;
        private StreamReader sr;
        private FileStream fs;

        private FileOpt(){}

        public static FileOpt NewInstance(){
            return new FileOpt();
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string path{
            get{return _path;}
        }

        private JSONObject json;
        public bool inited = false;
        /// <summary>
        /// Recurses up to the nearest existing ancestor and then creates the directories downward.
        /// It relies on '/' separators.
        /// </summary>
        private void CreateParentDirect(string direct){
            int sepIndex = direct.LastIndexOf('/');
            if(sepIndex > 0){
                string parentDirect = direct.Substring(0,sepIndex);
                if(! Directory.Exists(parentDirect)){
                    CreateParentDirect(parentDirect);
                }
            }
            Directory.CreateDirectory(direct);
        }

        /// <summary>
        /// Init the specified filePath.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public void Init(string filePath){
            DebugTool.Log("[FileOpt.Init] file path = " + filePath);
            this._path = filePath;
            string dataStr = string.Empty;
            // Without a '/', inited stays false and no stream is opened.
            if(path.LastIndexOf('/') < 0){
                return;
            }
            string direct = path.Substring(0,path.LastIndexOf('/'));
            if(!Directory.Exists(direct)){
                CreateParentDirect(direct);
            }
            // OpenOrCreate makes an empty file on first use. The stream is kept open so Save can
            // rewrite it later.
            this.fs = new FileStream(filePath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
            this.sr = new StreamReader(fs); 
            this.sw = new StreamWriter(fs);
            dataStr = sr.ReadToEnd();

            if(! CommonUtils.IsEmpty(dataStr)){
                DebugTool.Log("[FileOpt.Load] data : " + dataStr);
                this.json = JSONObject.ParseSend(dataStr,false);
            }

            // An empty or unparseable file starts as an empty object.
            if(this.json == null){
                this.json = new JSONObject(false);
            }
            this.inited = true;
        }

        public void DelVal(string key){
            if(json == null){
                return;
            }
            json.Del(key);
            this.Save();
        }

        public void AddVal(string key,object val){
            if(json == null){
                return;
            }
            json.Add(key,val);
            this.Save();
        }

        public T GetVal<T>(string key) {
            return GetVal<T>(key,default(T));
        }

        public T GetVal<T>(string key, T dftVal) {
            if(json == null){
                return dftVal;
            }
            return json.GetSend<T>(key,dftVal);
        }

        public void Clear(){
            this.json = new JSONObject();
            Save();
        }

        private void Save(){
            string jsonData = json.ToFileString();
            DebugTool.Log("[FileOpt.Save] data : " + jsonData);
            // Truncating first keeps bytes of a longer old text from trailing the new one. It also
            // moves the position back to 0, since the position was past the new end.
            fs.SetLength(0);
            sw.Write(jsonData);
            sw.Flush();
        }

        /// <summary>
        /// Null checks cover a FileOpt whose Init returned before opening streams.
        /// </summary>
        public void GC(){
            if(this.sw != null){
                this.sw.Close();
            }
            if(this.sr != null){
                this.sr.Close();
            }
            if(this.fs != null){
                this.fs.Close();
            }
        }
    }
}
