/*
 * Singleton that maps string keys to file paths and opens one SimpleFileOpt per key the first time
 * that key is used. All reads and writes go through GetFileOpt. When it yields null, because the
 * key is unknown or the file could not be opened, each operation quietly does nothing or returns
 * null. Close releases one open file but keeps its key registered, so the next access reopens it.
 * LogoutGC closes every open file and forgets all keys.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
namespace Com.Zalsafen.Common.Manager
{
	public class SimpleFileMgr {
		
		private Dictionary<string, SimpleFileOpt> fileOptDict = new Dictionary<string, SimpleFileOpt>();
		private Dictionary<string, string> filePathDict = new Dictionary<string, string>();
		
		private static SimpleFileMgr _i;
		public static SimpleFileMgr i
		{
			get
			{
				if (_i == null)
				{
					_i = new SimpleFileMgr();
					_i.Init();
				}
				return _i;
			}
		}
        
        /// <summary>
        /// Suffix for versioned paths: with value 1, "save/a.dat" is registered as "save/a.dat_1".
        /// </summary>
        public static int fileVer = 1;

		private SimpleFileMgr()
		{
			
		}
		
		private void Init(){
			
		}
		
		/// <summary>
		/// Re-adding a key replaces its path. An opener already cached for that key keeps the old
		/// file until Close.
		/// </summary>
		public void AddFile(string key, string filePath, bool appedFileVer){
			if(appedFileVer){
				filePathDict[key] = filePath + "_" + fileVer;
			}else{
				filePathDict[key] = filePath;
			}
		}
		
		/// <summary>
		/// Defaults to appending fileVer to the path.
		/// </summary>
		public void AddFile(string key, string filePath){
			AddFile(key, filePath, true);
		}
		
		/// <summary>
		/// Returns the registered path, including any version suffix, or null for an unknown key.
		/// </summary>
		public string GetFile(string key){
			if(filePathDict.ContainsKey(key)){
				return filePathDict[key];
			}
			return null;
		}
		
		public void Close(string key){
			SimpleFileOpt opt = GetFileOpt(key);
            if (opt == null)
            {
                return;
            }
            opt.GC();
            fileOptDict.Remove(key);
		}
		
		public void SetVal(string fileKey, string val){
			SimpleFileOpt opt = GetFileOpt(fileKey);
			if(opt == null){
				return;
			}
			// A null string is saved as an empty file.
			if(val == null){
				val = string.Empty;
			}
			opt.SetData(val);
		}
		
		public void SetVal(string fileKey, byte[] data)
        {
            SimpleFileOpt opt = GetFileOpt(fileKey);
			if(opt == null){
				return;
			}
			// A null array is saved as an empty file.
			if(data == null){
				data = new byte[0];
			}
			opt.SetData(data);
		}
		
		/// <summary>
		/// Returns the opener's cached buffer itself, not a copy.
		/// </summary>
		public byte[] GetData(string fileKey){
			SimpleFileOpt opt = GetFileOpt(fileKey);
			if(opt == null){
				return null;
			}
			return opt.GetData();
		}

        /// <summary>
        /// Returns null for keys that were never registered; an opener whose Init did not finish is
        /// not returned and not cached, so the next call tries again.
        /// </summary>
        private SimpleFileOpt GetFileOpt(string key)
        {
			if(!filePathDict.ContainsKey(key)){
				return null;
			}
			if(fileOptDict.ContainsKey(key)){
                return fileOptDict[key];   
            }
			// Path as registered, version suffix included.
			string path = filePathDict[key];
           
			  SimpleFileOpt _f = SimpleFileOpt.NewInstance();
              _f.Init(path);
			 if(_f.inited){
				 fileOptDict[key] = _f;
			 }else{
				 return null;
			 }
            return _f;
        }
		
		/// <summary>
		/// Empties the file's content but leaves it open and cached.
		/// </summary>
		public void Clear(string key)
        {
            SimpleFileOpt opt = GetFileOpt(key);
            if (opt == null)
            {
                return;
            }
            opt.Clear();
        }

        /// <summary>
        /// After this call every key must be registered again with AddFile before use.
        /// </summary>
        public void LogoutGC()
        {
			foreach(SimpleFileOpt opt in fileOptDict.Values){
				opt.GC();
			}
            
			filePathDict.Clear();
            fileOptDict.Clear();
        }
	}
}
