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
        /// afterwards; cmd 2 makes it the user's head image, cmd 3 the photo of the user's paint
        /// (paint_key: album_img_path, album_img_ver), cmd 4 the emblem of the family (id) whose
        /// badge the user may change (head_img, head_img_ver).
        /// </summary>
        private void Upload(JsonObject req, string cmd, JsonObject ret)
        {
            string name = Str(req, "file_path").TrimStart('/');
            string b64 = Str(req, "file_data");
            Account acc = Get(Int(req, "user_id"));
            JsonObject paint = null;
            Family family = null;
            if (name.Length == 0 || b64.Length == 0 || name.Contains("..")
                || (cmd == "3" && (acc == null || !acc.bag.TryGetValue(Str(req, "paint_key"), out paint)))
                || (cmd == "4" && (acc == null || !families.TryGetValue(Int(req, "id"), out family) || acc.familyId != family.id)))
            {
                Fail(ret, "1");
                return;
            }
            if (family != null && !FamilyPower(ret, family, acc, FamilyBadgePower))
            {
                return;
            }
            string full = Path.Combine(uploadDir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            System.IO.File.WriteAllBytes(full, Convert.FromBase64String(b64));
            if (cmd == "2" && acc != null)
            {
                // Kept as the client reads it back: below the image folder that the handshake names.
                acc.headImg = name.StartsWith("img/", StringComparison.Ordinal) ? name.Substring("img/".Length) : name;
                acc.headImgVer++;
            }
            if (paint != null)
            {
                paint["album_img_path"] = name;
                paint["album_img_ver"] = Int(paint, "album_img_ver") + 1;
            }
            if (family != null)
            {
                family.headImg = name;
                family.headImgVer++;
            }
        }
    }
}
