// Stand-in for the Sfs2X socket client (SmartFox): talks to the game's server stand-in over TCP, one JSON object a line.
/*
 * WIRE PROTOCOL (the server stand-in implements the other side)
 *
 * TCP to the host and port given to SmartFox.Connect. Each message is one JSON object on one line,
 * UTF-8, ended by '\n', in both directions. "t" names the message. "params" is an SFSObject
 * written as a plain JSON object. A user is {"id":<int>,"name":<string>}; a room is
 * {"id":<int>,"name":<string>}.
 *
 * Client -> server
 *   {"t":"login","user":<string>,"pass":<string>,"zone":<string>,"params":{...}}
 *   {"t":"join","room":<int id | string name>}      a string names the room; the server may make
 *                                                    a room of that name when none exists
 *   {"t":"leave","room":<int id>}                    the room left (left out when none was joined)
 *   {"t":"ext","cmd":<string>,"params":{...},"room":<int id | null>}   an extension request
 *
 * Server -> client
 *   {"t":"login","ok":true,"user":<user>,"zone":<string>,"params":{...}}    the logged-in user
 *   {"t":"login","ok":false,"error":<string>,"code":<int>}
 *   {"t":"join","ok":true,"room":<room>}
 *   {"t":"join","ok":false,"error":<string>,"code":<int>}
 *   {"t":"userExit","user":<user>,"room":<int id>}    a user left a room of this client; sent to the
 *                                                     leaving user too
 *   {"t":"ext","cmd":<string>,"params":{...},"room":<int id | null>}   an extension response, as
 *                                                     an answer or pushed at any time
 *   {"t":"kick","reason":"kick"|"idle"|"ban"}        then the server closes the connection
 *   Other messages are ignored.
 *
 * The connection itself gives CONNECTION (success true when the TCP connect succeeds) and
 * CONNECTION_LOST (reason "manual" after Disconnect, the reason of a "kick" message, else
 * "unknown"); the server sends nothing for them.
 *
 * Events are queued and dispatched on the caller's thread by ProcessEvents() (ThreadSafeMode);
 * with ThreadSafeMode false they are dispatched at once on the socket's thread.
 * Event params: CONNECTION success (bool), errorMessage; CONNECTION_LOST reason (string);
 * LOGIN user (User), data (ISFSObject); LOGIN_ERROR / ROOM_JOIN_ERROR errorMessage (string),
 * errorCode (short); ROOM_JOIN room (Room); USER_EXIT_ROOM user, room; EXTENSION_RESPONSE
 * cmd (string), params (ISFSObject), room (Room or null).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        private readonly string type;
        private readonly Hashtable arguments;

        public BaseEvent(string type, Hashtable args)
        {
            this.type = type;
            arguments = args ?? new Hashtable();
        }

        public string Type
        {
            get { return type; }
        }

        public Hashtable Params
        {
            get { return arguments; }
        }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string USER_EXIT_ROOM = "userExitRoom";
        public const string EXTENSION_RESPONSE = "extensionResponse";

        public SFSEvent(string type, Hashtable args) : base(type, args)
        {
        }
    }
}

namespace Sfs2X.Util
{
    /// <summary>
    /// The "reason" of a CONNECTION_LOST event.
    /// </summary>
    public class ClientDisconnectionReason
    {
        public const string IDLE = "idle";
        public const string KICK = "kick";
        public const string MANUAL = "manual";
        public const string UNKNOWN = "unknown";
    }
}

namespace Sfs2X.Entities
{
    public interface User
    {
        int Id { get; }
        bool IsItMe { get; }
    }

    public class SFSUser : User
    {
        private readonly int id;
        private readonly string name;
        private readonly bool isItMe;

        public SFSUser(int id, string name, bool isItMe)
        {
            this.id = id;
            this.name = name;
            this.isItMe = isItMe;
        }

        public int Id { get { return id; } }

        /// <summary>Whether this is the user that this client logged in as.</summary>
        public bool IsItMe { get { return isItMe; } }

        public override string ToString()
        {
            return "[User: " + name + ", Id: " + id + ", isMe: " + isItMe + "]";
        }
    }

    public interface Room
    {
        int Id { get; }
    }

    public class SFSRoom : Room
    {
        private readonly int id;
        private readonly string name;

        public SFSRoom(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int Id { get { return id; } }

        public override string ToString()
        {
            return "[Room: " + name + ", Id: " + id + "]";
        }
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
        /// <summary>The message this request puts on the wire.</summary>
        SFSObject Message(SmartFox sfs);
    }

    public class LoginRequest : IRequest
    {
        private readonly string userName;
        private readonly string password;
        private readonly string zoneName;
        private readonly ISFSObject parameters;

        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
        {
            this.userName = userName;
            this.password = password;
            this.zoneName = zoneName;
            this.parameters = parameters;
        }

        public SFSObject Message(SmartFox sfs)
        {
            SFSObject m = SFSObject.NewInstance();
            m.Put("t", "login");
            m.Put("user", userName ?? string.Empty);
            m.Put("pass", password ?? string.Empty);
            m.Put("zone", zoneName ?? string.Empty);
            m.Put("params", parameters ?? SFSObject.NewInstance());
            return m;
        }
    }

    public class JoinRoomRequest : IRequest
    {
        private readonly object id;

        /// <summary>id: the room's int id, or its name.</summary>
        public JoinRoomRequest(object id)
        {
            this.id = id;
        }

        public SFSObject Message(SmartFox sfs)
        {
            SFSObject m = SFSObject.NewInstance();
            m.Put("t", "join");
            m.Put("room", id is int ? id : (object)(id == null ? string.Empty : id.ToString()));
            return m;
        }
    }

    public class LeaveRoomRequest : IRequest
    {
        /// <summary>Leaves the room joined last.</summary>
        public SFSObject Message(SmartFox sfs)
        {
            SFSObject m = SFSObject.NewInstance();
            m.Put("t", "leave");
            if (sfs.LastJoinedRoom != null)
            {
                m.Put("room", sfs.LastJoinedRoom.Id);
            }
            return m;
        }
    }

    public class ExtensionRequest : IRequest
    {
        private readonly string extCmd;
        private readonly ISFSObject parameters;
        private readonly Room room;

        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room)
        {
            this.extCmd = extCmd;
            this.parameters = parameters;
            this.room = room;
        }

        public SFSObject Message(SmartFox sfs)
        {
            SFSObject m = SFSObject.NewInstance();
            m.Put("t", "ext");
            m.Put("cmd", extCmd);
            m.Put("params", parameters ?? SFSObject.NewInstance());
            m.Put("room", room == null ? null : (object)room.Id);
            return m;
        }
    }
}

namespace Sfs2X
{
    /// <summary>
    /// The client: Connect, Send requests, and the events they bring (see the protocol above).
    /// </summary>
    public class SmartFox
    {
        private const int CONNECT_TIMEOUT_MS = 5000;

        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly Queue<System.Action> queue = new Queue<System.Action>();
        private readonly object sendLock = new object();

        private TcpClient tcp;
        private Stream stream;
        // Each connect and each loss makes a new generation; what an older one reports is dropped.
        private int generation;
        private volatile bool connected;
        private volatile bool connecting;
        private string kickReason;

        private User mySelf;
        private Room lastJoinedRoom;

        public SmartFox()
        {
            ThreadSafeMode = true;
        }

        public bool ThreadSafeMode { get; set; }

        public bool IsConnected
        {
            get { return connected; }
        }

        public Room LastJoinedRoom
        {
            get { return lastJoinedRoom; }
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (listeners)
            {
                List<EventListenerDelegate> list;
                if (!listeners.TryGetValue(eventType, out list))
                {
                    list = new List<EventListenerDelegate>();
                    listeners[eventType] = list;
                }
                if (!list.Contains(listener))
                {
                    list.Add(listener);
                }
            }
        }

        public void RemoveAllEventListeners()
        {
            lock (listeners)
            {
                listeners.Clear();
            }
        }

        /// <summary>
        /// Connects in the background; CONNECTION tells the outcome.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (connected || connecting)
            {
                Debug.LogWarning("[SmartFox.Connect] already connected or connecting");
                return;
            }
            connecting = true;
            kickReason = null;
            int gen = Interlocked.Increment(ref generation);
            Thread t = new Thread(() => ConnectThread(host, port, gen));
            t.IsBackground = true;
            t.Name = "SmartFox";
            t.Start();
        }

        private void ConnectThread(string host, int port, int gen)
        {
            TcpClient c = new TcpClient();
            string error = null;
            try
            {
                if (!c.ConnectAsync(host, port).Wait(CONNECT_TIMEOUT_MS))
                {
                    error = "connection timed out";
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
            lock (sendLock)
            {
                if (gen != generation)
                {
                    // Disconnect was called while connecting.
                    c.Close();
                    return;
                }
                connecting = false;
                if (error == null)
                {
                    tcp = c;
                    stream = c.GetStream();
                    connected = true;
                }
            }
            Hashtable p = new Hashtable();
            p["success"] = error == null;
            if (error != null)
            {
                c.Close();
                Debug.LogWarning("[SmartFox.Connect] " + host + ":" + port + " failed: " + error);
                p["errorMessage"] = error;
                Post(null, new SFSEvent(SFSEvent.CONNECTION, p));
                return;
            }
            Post(null, new SFSEvent(SFSEvent.CONNECTION, p));
            ReadLoop(c, gen);
        }

        private void ReadLoop(TcpClient c, int gen)
        {
            try
            {
                StreamReader reader = new StreamReader(c.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        Handle(SFSObject.NewFromJsonData(line));
                    }
                }
            }
            catch (Exception e)
            {
                if (gen == generation)
                {
                    Debug.LogWarning("[SmartFox.ReadLoop] " + e.GetBaseException().Message);
                }
            }
            Lost(gen, kickReason ?? ClientDisconnectionReason.UNKNOWN);
        }

        /// <summary>
        /// Closes the connection; CONNECTION_LOST follows with the reason "manual".
        /// </summary>
        public void Disconnect()
        {
            lock (sendLock)
            {
                if (connecting)
                {
                    connecting = false;
                    Interlocked.Increment(ref generation);
                    return;
                }
            }
            Lost(generation, ClientDisconnectionReason.MANUAL);
        }

        private void Lost(int gen, string reason)
        {
            lock (sendLock)
            {
                if (gen != generation || !connected)
                {
                    return;
                }
                connected = false;
                Interlocked.Increment(ref generation);
                tcp.Close();
                tcp = null;
                stream = null;
            }
            Hashtable p = new Hashtable();
            p["reason"] = reason;
            Post(() =>
            {
                mySelf = null;
                lastJoinedRoom = null;
            }, new SFSEvent(SFSEvent.CONNECTION_LOST, p));
        }

        /// <summary>
        /// Writes the request's message; a request without a connection is dropped.
        /// </summary>
        public void Send(IRequest request)
        {
            string line = request.Message(this).ToJson() + "\n";
            byte[] bytes = Encoding.UTF8.GetBytes(line);
            int gen;
            lock (sendLock)
            {
                gen = generation;
                if (!connected)
                {
                    Debug.LogWarning("[SmartFox.Send] not connected, dropped: " + line.TrimEnd());
                    return;
                }
                try
                {
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                    return;
                }
                catch (Exception e)
                {
                    Debug.LogWarning("[SmartFox.Send] " + e.GetBaseException().Message);
                }
            }
            Lost(gen, ClientDisconnectionReason.UNKNOWN);
        }

        /// <summary>
        /// Dispatches the queued events, in the order they came.
        /// </summary>
        public void ProcessEvents()
        {
            while (true)
            {
                System.Action a;
                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        return;
                    }
                    a = queue.Dequeue();
                }
                a();
            }
        }

        /// <summary>
        /// Queues the event; apply, run just before it is dispatched, changes the client's state.
        /// </summary>
        private void Post(System.Action apply, BaseEvent evt)
        {
            System.Action a = () =>
            {
                if (apply != null)
                {
                    apply();
                }
                Dispatch(evt);
            };
            if (ThreadSafeMode)
            {
                lock (queue)
                {
                    queue.Enqueue(a);
                }
            }
            else
            {
                a();
            }
        }

        private void Dispatch(BaseEvent evt)
        {
            EventListenerDelegate[] list;
            lock (listeners)
            {
                List<EventListenerDelegate> l;
                if (!listeners.TryGetValue(evt.Type, out l))
                {
                    return;
                }
                list = l.ToArray();
            }
            foreach (EventListenerDelegate d in list)
            {
                d(evt);
            }
        }

        private void Handle(SFSObject m)
        {
            Hashtable p = new Hashtable();
            switch (m.GetUtfString("t"))
            {
                case "login":
                    if (m.GetBool("ok"))
                    {
                        User me = MakeUser(m.GetSFSObject("user"), true);
                        p["user"] = me;
                        p["data"] = m.GetSFSObject("params") ?? SFSObject.NewInstance();
                        Post(() => mySelf = me, new SFSEvent(SFSEvent.LOGIN, p));
                    }
                    else
                    {
                        p["errorMessage"] = m.GetUtfString("error") ?? string.Empty;
                        p["errorCode"] = (short)m.GetInt("code");
                        Post(null, new SFSEvent(SFSEvent.LOGIN_ERROR, p));
                    }
                    break;
                case "join":
                    if (m.GetBool("ok"))
                    {
                        SFSObject ro = m.GetSFSObject("room") ?? SFSObject.NewInstance();
                        Room room = new SFSRoom(ro.GetInt("id"), ro.GetUtfString("name"));
                        p["room"] = room;
                        Post(() => lastJoinedRoom = room, new SFSEvent(SFSEvent.ROOM_JOIN, p));
                    }
                    else
                    {
                        p["errorMessage"] = m.GetUtfString("error") ?? string.Empty;
                        p["errorCode"] = (short)m.GetInt("code");
                        Post(null, new SFSEvent(SFSEvent.ROOM_JOIN_ERROR, p));
                    }
                    break;
                case "userExit":
                    Post(() =>
                    {
                        // Made at dispatch, when MySelf is that of the events before.
                        User u = MakeUser(m.GetSFSObject("user"), false);
                        p["user"] = u;
                        p["room"] = RoomOf(m.GetInt("room"));
                        if (u.IsItMe && lastJoinedRoom != null && lastJoinedRoom.Id == m.GetInt("room"))
                        {
                            lastJoinedRoom = null;
                        }
                    }, new SFSEvent(SFSEvent.USER_EXIT_ROOM, p));
                    break;
                case "ext":
                    p["cmd"] = m.GetUtfString("cmd");
                    p["params"] = m.GetSFSObject("params") ?? SFSObject.NewInstance();
                    Post(() => p["room"] = m.Get("room") == null ? null : RoomOf(m.GetInt("room")), new SFSEvent(SFSEvent.EXTENSION_RESPONSE, p));
                    break;
                case "kick":
                    kickReason = m.GetUtfString("reason") ?? ClientDisconnectionReason.KICK;
                    break;
            }
        }

        /// <summary>
        /// A user from the wire; it is this client's user when its id is MySelf's (or when forced).
        /// </summary>
        private User MakeUser(SFSObject u, bool isMe)
        {
            u = u ?? SFSObject.NewInstance();
            int id = u.GetInt("id");
            return new SFSUser(id, u.GetUtfString("name"), isMe || (mySelf != null && mySelf.Id == id));
        }

        private Room RoomOf(int id)
        {
            if (lastJoinedRoom != null && lastJoinedRoom.Id == id)
            {
                return lastJoinedRoom;
            }
            return new SFSRoom(id, string.Empty);
        }
    }
}
