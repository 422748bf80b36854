// Stand-in for the UpYun cloud file store client: the bucket is a folder under Application.persistentDataPath.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace UpYunLibrary
{
    public class UpYun
    {
        private readonly string bucketName;
        private string contentMD5;

        /// <summary>A local folder asks for no operator account.</summary>
        public UpYun(string bucketName, string userName, string password)
        {
            this.bucketName = bucketName;
        }

        /// <summary>The bucket's folder: upyun/&lt;bucket&gt; under the persistent data path.</summary>
        private string BucketPath
        {
            get { return Path.Combine(Application.persistentDataPath, "upyun", bucketName); }
        }

        /// <summary>
        /// The MD5 that the next written file must have; a file of another MD5 is refused.
        /// </summary>
        public void setContentMD5(string md5)
        {
            contentMD5 = md5;
        }

        /// <summary>
        /// Writes data at path in the bucket, making its folders when auto_mkdir is set.
        /// </summary>
        public bool writeFile(string path, byte[] data, bool auto_mkdir)
        {
            string md5 = contentMD5;
            contentMD5 = null;
            if (!string.IsNullOrEmpty(md5) && !string.Equals(md5, Md5Hex(data), StringComparison.OrdinalIgnoreCase))
            {
                Debug.LogWarning("[UpYun.writeFile] md5 mismatch: " + path);
                return false;
            }
            string file = FullPath(path);
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir))
            {
                if (!auto_mkdir)
                {
                    return false;
                }
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(file, data);
            return true;
        }

        private string FullPath(string path)
        {
            return Path.Combine(BucketPath, (path ?? string.Empty).TrimStart('/', '\\'));
        }

        public static string md5_file(string pathName)
        {
            return Md5Hex(File.ReadAllBytes(pathName));
        }

        private static string Md5Hex(byte[] data)
        {
            byte[] hash = MD5.HashData(data);
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
