/*
 * Keeps one file open for reading and writing and holds its whole content in memory. Init creates
 * any missing parent directories, opens or creates the file and reads it in. Every SetData or
 * Clear replaces the cached bytes and rewrites the file from the start. Init must succeed before
 * any write, because it creates the stream and writer. GC closes both, after which the opener can
 * no longer save.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using System.IO;

namespace Com.Zalsafen.Common.Manager
{
    public class SimpleFileOpt
    {
        private string _path;
        private BinaryWriter bw;
        private FileStream fs;
        
        private byte[] data;
		
		public bool inited = false;
        
        private SimpleFileOpt()
        {
			
        }
		
		public static SimpleFileOpt NewInstance()
		{
			return new SimpleFileOpt();
		}

        public string path
        {
            get
            {
                return _path;
            }
        }
        
        /// <summary>
        /// Recursively creates the folders along the path. For "a/b/c" it recurses to "a/b" and
        /// then to "a", whose parent is empty, and creates "a", "a/b" and "a/b/c" in that order.
        /// </summary>
        private void CreateParentDirect(string direct){
			string parent = direct.Substring(0, Mathf.Max(direct.LastIndexOf('/'), 0));
			if(parent.Length > 0 && !Directory.Exists(parent)){
				CreateParentDirect(parent);
			}
			Directory.CreateDirectory(direct);
		}
		
		public void Init(string filePath)
        {
            DebugTool.Log("[SimpleFileOpt.Init] file path = " + filePath);
            _path= filePath;
			// A path with no '/' returns before anything is opened. inited stays false, so
			// SimpleFileMgr discards this opener.
			if(_path.LastIndexOf('/') < 0){
				return;
			}
			string parentDirectPath = _path.Substring(0, _path.LastIndexOf('/'));
			if(!Directory.Exists(parentDirectPath)){
				CreateParentDirect(parentDirectPath);
			}
            // OpenOrCreate keeps existing content, which is read into the buffer next.
            fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);

            bw = new BinaryWriter(fs);
            data = new byte[fs.Length];
            fs.Read(data, 0, data.Length);
            if (data != null)
            {
                DebugTool.Log("[FileOpt.Load] data : " + data);
            }
            else
            {
                data = new byte[0];
            }
			inited = true;
        }
        
        public void SetData(string data)
        {
            // The string is converted to bytes by CommonUtils.GetBytes before saving.
            this.data = CommonUtils.GetBytes(data);
            Save();
        }
        
        public void SetData(byte[] data)
        {
            // The caller's array is stored by reference.
            this.data = data;
            Save();
        }
                
        public string GetVal()
        {
            return CommonUtils.GetString(data);
        }
        
        public byte[] GetData()
        {
            return data;
        }

        public void Clear()
        {
            data = new byte[0];
            Save();
        }
        
        /// <summary>
        /// SetLength(0) truncates the file and moves the position back to 0. The raw bytes are then
        /// written with no length prefix. A 10-byte file given 4 new bytes ends up 4 bytes long.
        /// </summary>
        private void Save()
        {
            DebugTool.Log("[FileOpt.Save] data : " + data);
            fs.SetLength(0);
            bw.Write(data);            
            bw.Flush();
        }
        
        /// <summary>
        /// Closes the writer before the stream.
        /// </summary>
        public void GC()
        {
            if (bw != null)
            {
                bw.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}
