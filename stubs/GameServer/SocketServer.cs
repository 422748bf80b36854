// Stand-in for the game's socket server (what the Sfs2X client talks to): line-delimited JSON over TCP, as the Sfs2X stand-in's top comment documents.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Sign-in (user id and login_rand from the HTTP login), rooms joined by name (the park's room
    /// ids), public messages, and extension requests answered to every user of the room by the
    /// rule of the HTTP side: ret_val "0", msg, cmd, the server time and "&lt;msg&gt;_data" holding the
    /// request's fields with the sender's user_id (park: the room's players for a sync, the new
    /// outfit for a change of clothes).
    /// </summary>
    public class SocketServer
    {
        private class Conn
        {
            public TcpClient tcp;
            public StreamWriter writer;
            public readonly object writeLock = new object();
            public int userId;
            public Room lastRoom;
            /// <summary>
            /// The park state this player last sent: pets_id, cloth, position.
            /// </summary>
            public int petsId;
            public string cloth = string.Empty;
            public string position = string.Empty;
        }

        private class Room
        {
            public int id;
            public string name;
            public List<Conn> users = new List<Conn>();
        }

        private readonly GameData data;
        private readonly object sync;
        private readonly List<Conn> conns = new List<Conn>();
        private readonly List<Room> rooms = new List<Room>();
        private int nextRoomId = 1;
        private TcpListener listener;

        public SocketServer(GameData data)
        {
            this.data = data;
            sync = data.sync;
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(AcceptLoop);
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            lock (sync)
            {
                foreach (Conn c in conns.ToList())
                {
                    c.tcp.Close();
                }
            }
        }

        public bool IsOnline(int userId)
        {
            lock (sync)
            {
                return conns.Any(c => c.userId == userId);
            }
        }

        /// <summary>
        /// Players in each room, by room name.
        /// </summary>
        public JsonObject RoomCounts()
        {
            JsonObject ret = new JsonObject();
            lock (sync)
            {
                foreach (Room r in rooms)
                {
                    ret[r.name] = r.users.Count.ToString(CultureInfo.InvariantCulture);
                }
            }
            return ret;
        }

        private void AcceptLoop()
        {
            TcpListener l = listener;
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Conn c = new Conn();
                c.tcp = tcp;
                c.writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
                c.writer.NewLine = "\n";
                lock (sync)
                {
                    conns.Add(c);
                }
                Thread t = new Thread(() => ReadLoop(c));
                t.IsBackground = true;
                t.Start();
            }
        }

        private void ReadLoop(Conn c)
        {
            try
            {
                StreamReader reader = new StreamReader(c.tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonObject m = Server.ParseObject(line);
                    if (m != null)
                    {
                        lock (sync)
                        {
                            OnMessage(c, m);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (sync)
            {
                LeaveAll(c);
                conns.Remove(c);
            }
            c.tcp.Close();
        }

        private void OnMessage(Conn c, JsonObject m)
        {
            switch (GameData.Str(m, "t"))
            {
                case "login": Login(c, m); break;
                case "logout":
                    LeaveAll(c);
                    c.userId = 0;
                    Send(c, new JsonObject { ["t"] = "logout" });
                    break;
                case "join": Join(c, m); break;
                case "leave":
                {
                    Room r = FindRoom(m["room"]) ?? c.lastRoom;
                    if (r != null)
                    {
                        Leave(c, r);
                    }
                    break;
                }
                case "ext": Ext(c, m); break;
                case "pub":
                {
                    Room r = FindRoom(m["room"]) ?? c.lastRoom;
                    if (r == null || c.userId == 0 || !r.users.Contains(c))
                    {
                        return;
                    }
                    foreach (Conn u in r.users)
                    {
                        JsonObject o = new JsonObject();
                        o["t"] = "pub";
                        o["sender"] = UserNode(c);
                        o["msg"] = GameData.Str(m, "msg");
                        o["params"] = m["params"] != null ? m["params"].DeepClone() : new JsonObject();
                        o["room"] = r.id;
                        Send(u, o);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The client signs in with its game user id and login_rand in params (or as user and
        /// pass): code 1 for an unknown user, 3 for a login_rand that isn't the last login's.
        /// </summary>
        private void Login(Conn c, JsonObject m)
        {
            JsonObject p = m["params"] as JsonObject;
            int userId = p != null && p.ContainsKey("user_id") ? GameData.Int(p, "user_id") : GameData.Int(m, "user");
            int loginRand = p != null && p.ContainsKey("login_rand") ? GameData.Int(p, "login_rand") : GameData.Int(m, "pass");
            int code = data.CheckSocketLogin(userId, loginRand);
            JsonObject o = new JsonObject();
            o["t"] = "login";
            if (code != 0)
            {
                o["ok"] = false;
                o["error"] = code == 1 ? "no such user" : "bad password";
                o["code"] = code;
                Send(c, o);
                return;
            }
            c.userId = userId;
            o["ok"] = true;
            o["user"] = UserNode(c);
            o["zone"] = GameData.Str(m, "zone");
            o["params"] = new JsonObject();
            Send(c, o);
        }

        private void Join(Conn c, JsonObject m)
        {
            JsonNode roomVal = m["room"];
            Room r = FindRoom(roomVal);
            if (r == null && roomVal is JsonValue && roomVal.GetValueKind() == System.Text.Json.JsonValueKind.String)
            {
                r = new Room();
                r.id = nextRoomId++;
                r.name = roomVal.GetValue<string>();
                rooms.Add(r);
            }
            if (c.userId == 0 || r == null)
            {
                JsonObject f = new JsonObject();
                f["t"] = "join";
                f["ok"] = false;
                f["error"] = c.userId == 0 ? "not logged in" : "no such room";
                f["code"] = c.userId == 0 ? 1 : 2;
                Send(c, f);
                return;
            }
            // A player is in one room at a time: joining leaves the rooms joined before.
            foreach (Room old in rooms.Where(x => x != r && x.users.Contains(c)).ToList())
            {
                Leave(c, old);
            }
            if (!r.users.Contains(c))
            {
                r.users.Add(c);
                foreach (Conn u in r.users)
                {
                    if (u != c)
                    {
                        Send(u, new JsonObject { ["t"] = "userEnter", ["user"] = UserNode(c), ["room"] = r.id });
                    }
                }
            }
            c.lastRoom = r;
            JsonObject o = new JsonObject();
            o["t"] = "join";
            o["ok"] = true;
            o["room"] = RoomNode(r);
            Send(c, o);
        }

        private void LeaveAll(Conn c)
        {
            foreach (Room r in rooms.Where(x => x.users.Contains(c)).ToList())
            {
                Leave(c, r);
            }
        }

        /// <summary>
        /// Everyone in the room, the leaver too, gets userExit; those who stay get the park's
        /// "players left" push (park cmd 5, park_data keyed by user id).
        /// </summary>
        private void Leave(Conn c, Room r)
        {
            if (!r.users.Contains(c))
            {
                return;
            }
            foreach (Conn u in r.users)
            {
                Send(u, new JsonObject { ["t"] = "userExit", ["user"] = UserNode(c), ["room"] = r.id });
            }
            r.users.Remove(c);
            if (c.lastRoom == r)
            {
                c.lastRoom = null;
            }
            JsonObject left = new JsonObject();
            left[c.userId.ToString(CultureInfo.InvariantCulture)] = new JsonObject { ["user_id"] = c.userId };
            foreach (Conn u in r.users)
            {
                Send(u, ExtMessage("park", Reply("park", "5", null, "park_data", left.DeepClone()), r));
            }
        }

        private void Ext(Conn c, JsonObject m)
        {
            string extCmd = GameData.Str(m, "cmd");
            JsonObject p = m["params"] as JsonObject ?? new JsonObject();
            string msg = GameData.Str(p, "msg");
            if (msg.Length == 0)
            {
                msg = extCmd;
            }
            string cmd = GameData.Str(p, "cmd");
            JsonNode reqId = p["req_id"];
            Room r = FindRoom(m["room"]) ?? c.lastRoom;
            if (c.userId == 0)
            {
                JsonObject f = Reply(msg, cmd, reqId, null, null);
                f["ret_val"] = "1";
                Send(c, ExtMessage(extCmd, f, r));
                return;
            }

            // The request's fields, with the sender as user_id.
            JsonObject fields = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> kv in p)
            {
                if (kv.Key != "msg" && kv.Key != "cmd" && kv.Key != "req_id")
                {
                    fields[kv.Key] = kv.Value != null ? kv.Value.DeepClone() : null;
                }
            }
            fields["user_id"] = c.userId;

            // What the sender alone gets besides (its money after a purchase).
            JsonObject own = new JsonObject();
            if (msg == "park")
            {
                switch (cmd)
                {
                    case "4":
                        c.petsId = GameData.Int(p, "pets_id");
                        c.cloth = GameData.Str(p, "cloth");
                        fields = ParkPlayers(r, c);
                        break;
                    case "7":
                        c.position = GameData.Str(p, "position");
                        break;
                    case "8":
                    {
                        List<string> cloth = c.cloth.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                        foreach (string off in GameData.Str(p, "off_cloth").Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            cloth.Remove(off);
                        }
                        foreach (string on in GameData.Str(p, "on_cloth").Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (!cloth.Contains(on))
                            {
                                cloth.Add(on);
                            }
                        }
                        c.cloth = string.Join(",", cloth);
                        fields["cloth"] = c.cloth;
                        break;
                    }
                    case "3":
                        // An item (the water) costs the sender its price; with too little, only the
                        // sender hears.
                        if (!data.ParkInterItem(c.userId, GameData.Int(p, "item_id"), own))
                        {
                            JsonObject f = Reply(msg, cmd, reqId, null, null);
                            f["ret_val"] = "1";
                            Send(c, ExtMessage(extCmd, f, r));
                            return;
                        }
                        break;
                    case "10":
                        // A firework costs the sender its bones; with too few, only the sender hears.
                        if (!data.ParkFirework(c.userId, GameData.Int(p, "firework_id"), own))
                        {
                            JsonObject f = Reply(msg, cmd, reqId, null, null);
                            f["ret_val"] = "1";
                            Send(c, ExtMessage(extCmd, f, r));
                            return;
                        }
                        break;
                }
            }

            // Answered to everyone in the room (the sender included, with its req_id); outside a
            // room, to the sender alone.
            List<Conn> to = r != null && r.users.Contains(c) ? r.users.ToList() : new List<Conn> { c };
            foreach (Conn u in to)
            {
                JsonObject reply = Reply(msg, cmd, u == c ? reqId : null, msg + "_data", fields.DeepClone());
                foreach (KeyValuePair<string, JsonNode> kv in u == c ? own : new JsonObject())
                {
                    reply[kv.Key] = kv.Value.DeepClone();
                }
                Send(u, ExtMessage(extCmd, reply, r));
            }
        }

        /// <summary>
        /// park_data for a sync: each player of the room by user id, its user table with the pet,
        /// outfit and position it last sent.
        /// </summary>
        private JsonObject ParkPlayers(Room r, Conn c)
        {
            JsonObject ret = new JsonObject();
            IEnumerable<Conn> players = r != null && r.users.Contains(c) ? r.users : new List<Conn> { c };
            foreach (Conn u in players)
            {
                JsonObject t = data.UserTableOf(u.userId) ?? new JsonObject { ["user_id"] = u.userId };
                t["pets_id"] = u.petsId;
                t["cloth"] = u.cloth;
                t["position"] = u.position;
                ret[u.userId.ToString(CultureInfo.InvariantCulture)] = t;
            }
            return ret;
        }

        private static JsonObject Reply(string msg, string cmd, JsonNode reqId, string dataKey, JsonNode dataVal)
        {
            JsonObject o = new JsonObject();
            o["ret_val"] = "0";
            o["msg"] = msg;
            o["cmd"] = cmd;
            if (reqId != null)
            {
                o["req_id"] = reqId.DeepClone();
            }
            o["now_server_time"] = GameData.Now();
            if (dataKey != null)
            {
                o[dataKey] = dataVal;
            }
            return o;
        }

        private static JsonObject ExtMessage(string extCmd, JsonObject reply, Room r)
        {
            JsonObject o = new JsonObject();
            o["t"] = "ext";
            o["cmd"] = extCmd;
            o["params"] = reply;
            o["room"] = r != null ? JsonValue.Create(r.id) : null;
            return o;
        }

        private Room FindRoom(JsonNode val)
        {
            if (val == null || !(val is JsonValue))
            {
                return null;
            }
            if (val.GetValueKind() == System.Text.Json.JsonValueKind.Number)
            {
                int id = val.GetValue<int>();
                return rooms.FirstOrDefault(x => x.id == id);
            }
            string name = val.GetValue<string>();
            return rooms.FirstOrDefault(x => x.name == name);
        }

        private static JsonObject UserNode(Conn c)
        {
            return new JsonObject { ["id"] = c.userId, ["name"] = c.userId.ToString(CultureInfo.InvariantCulture) };
        }

        private static JsonObject RoomNode(Room r)
        {
            JsonArray users = new JsonArray();
            foreach (Conn u in r.users)
            {
                users.Add(UserNode(u));
            }
            return new JsonObject { ["id"] = r.id, ["name"] = r.name, ["users"] = users };
        }

        private static void Send(Conn c, JsonObject o)
        {
            try
            {
                lock (c.writeLock)
                {
                    c.writer.WriteLine(o.ToJsonString());
                    c.writer.Flush();
                }
            }
            catch (Exception)
            {
                // The reader loop drops the connection.
            }
        }
    }
}
