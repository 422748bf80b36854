// Stand-in for the game's server: uploaded files (msg "file").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Xml;

namespace GameServer
{
    public partial class GameData
    {
        /// <summary>
        /// An upload (a voice record, a picture): kept under its "file_path", served there
        /// afterwards; cmd 2 makes it the user's head image.
        /// </summary>
        private void Upload(JsonObject req, string cmd, JsonObject ret)
        {
            string name = Str(req, "file_path").TrimStart('/');
            string b64 = Str(req, "file_data");
            if (name.Length == 0 || b64.Length == 0 || name.Contains(".."))
            {
                Fail(ret, "1");
                return;
            }
            string full = Path.Combine(uploadDir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            System.IO.File.WriteAllBytes(full, Convert.FromBase64String(b64));
            Account acc = Get(Int(req, "user_id"));
            if (cmd == "2" && acc != null)
            {
                // Kept as the client reads it back: below the image folder that the handshake names.
                acc.headImg = name.StartsWith("img/", StringComparison.Ordinal) ? name.Substring("img/".Length) : name;
                acc.headImgVer++;
            }
        }
    }
}
