// Stand-in for the game's server: the street and the park lobby (msgs "street", "park").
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
        private void Park(string cmd, JsonObject ret)
        {
            if (cmd == "1" && socket != null)
            {
                // The number of players in each park room, from the socket side.
                ret["park_data"] = socket.RoomCounts();
            }
        }

        /// <summary>
        /// cmd 2: the other players of the street, those signed in during the last three days,
        /// each with its user table and main pet.
        /// </summary>
        private void Street(string cmd, Account me, JsonObject ret)
        {
            if (cmd != "2")
            {
                return;
            }
            JsonObject near = new JsonObject();
            foreach (Account acc in accounts.Values)
            {
                JsonObject main;
                if (acc == me || acc.lastLogin < DateTime.Now.AddDays(-3) || !acc.pets.TryGetValue(acc.mainPetId, out main))
                {
                    continue;
                }
                JsonObject one = new JsonObject();
                one["gmt_modified"] = acc.lastLogin.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                one["user_data"] = UserTable(acc);
                one["pets_data"] = main.DeepClone();
                near[acc.userId.ToString(CultureInfo.InvariantCulture)] = one;
            }
            ret["near"] = near;
        }
    }
}
