// Stand-in for the game's server: listeners on 127.0.0.1, the client's framing, and dispatch from a
// request code to the handler of its class. Handlers live in Handlers/, one file a module.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using lion.netty4.proto;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A nonzero ret_code sent in a reply's header instead of a body. The client then decodes nothing
    /// and shows Locallanguage's text for the code, so a handler returns this for a refused request.
    /// </summary>
    public sealed class Failure
    {
        public readonly RetCode RetCode;
        public Failure(RetCode retCode) { RetCode = retCode; }
    }

    /// <summary>
    /// One client socket, on the login or the game port.
    /// </summary>
    public sealed class Connection
    {
        public readonly Server Server;
        public readonly bool IsGame;
        /// <summary>
        /// Set when the character enters the game on this socket (C2SEnterGame, or
        /// C2SDownlineReconnect naming its game session); the game's other requests need it.
        /// </summary>
        public bool InGame;
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly object sendLock = new object();

        internal Connection(Server server, TcpClient client, bool isGame)
        {
            Server = server;
            IsGame = isGame;
            this.client = client;
            stream = client.GetStream();
        }

        /// <summary>
        /// Sends a message under the ServerNetEvent code of its class name (a push, or a reply).
        /// </summary>
        public void Push(object msg)
        {
            Write(Frame(Server.PushCode(msg), 0, msg));
        }

        internal void Send(int code, int retCode, object msg)
        {
            Write(Frame(code, retCode, msg));
        }

        /// <summary>
        /// Frames as the client's NetWorkManager.ParseMessage reads: [size][code][ret_code][body],
        /// all three varints as CryptHandler writes them, size counting code, ret_code and body.
        /// </summary>
        internal byte[] Frame(int code, int retCode, object msg)
        {
            byte[] body = Array.Empty<byte>();
            if (msg != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Serializer.NonGeneric.Serialize(ms, msg);
                    body = ms.ToArray();
                }
            }
            int size = Varint.Size(code) + Varint.Size(retCode) + body.Length;
            // The client reads nothing until 4 bytes are queued, so a shorter frame would wait for the
            // next one; its size is then written with padding bytes, which the varint reader accepts.
            int prefix = Math.Max(Varint.Size(size), 4 - size);
            byte[] frame = new byte[prefix + size];
            int index = 0;
            Varint.Write(size, frame, ref index, prefix);
            Varint.Write(code, frame, ref index);
            Varint.Write(retCode, frame, ref index);
            body.CopyTo(frame, index);
            Server.Write("-> " + (ServerNetEvent)code + (retCode != 0 ? " ret_code " + retCode : ""));
            return frame;
        }

        internal void Write(byte[] bytes)
        {
            lock (sendLock)
            {
                try { stream.Write(bytes, 0, bytes.Length); }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }
        }

        internal void Run()
        {
            try
            {
                while (true)
                {
                    int size = Varint.Read(stream);
                    if (size < 0)
                        break;
                    byte[] frame = new byte[size];
                    int got = 0;
                    while (got < size)
                    {
                        int n = stream.Read(frame, got, size - got);
                        if (n <= 0)
                            return;
                        got += n;
                    }
                    int index = 0;
                    int code = Varint.Read(frame, ref index);
                    Server.Dispatch(this, code, frame, index, size - index);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e)
            {
                // A frame that cannot be read ends this socket only.
                Server.Write("socket closed: " + e.Message);
            }
            finally
            {
                Close();
            }
        }

        internal void Close()
        {
            client.Close();
        }
    }

    /// <summary>
    /// Listens on the login and the game port of 127.0.0.1 and answers from one account's state.
    /// </summary>
    public sealed class Server : IDisposable
    {
        static readonly string[] ProtoNameSpaces = {
            "game.module.user", "game.module.question", "game.module.gm", "game.module.equip", "game.module.task",
            "game.module.battle", "game.module.mail", "game.module.secret", "game.module.store", "game.module.award",
            "game.module.boss", "game.module.assist", "game.module.guild", "game.module.setting", "game.module.activity",
            "game.module.friend",
        };

        public const string Address = "127.0.0.1";
        /// <summary>The id of the one game server the server list names.</summary>
        public const int GameServerId = 1;

        /// <summary>Lowest client version code that C2SProtoVersion accepts.</summary>
        public int MinVersion;
        /// <summary>
        /// The guide step a new character starts at. 0 is the game's opening: on the map list the
        /// client loads the opening battle scene instead of the main town. -1 is the opening and the
        /// forced guide finished (the main town; the level and feature guides come with the levels).
        /// </summary>
        public int NewGuideStep;
        /// <summary>The level, gold and diamonds a new character starts with (--level, --coins, --diamonds).</summary>
        public int NewLevel = 1, NewCoins, NewDiamonds;
        /// <summary>The text of S2CAnnouncement.</summary>
        public string Announcement = "Game server stand-in on 127.0.0.1";
        /// <summary>This week's free heroes of the craft (PVP) mode, as S2CEnterGame lists them.</summary>
        public readonly List<int> CraftWeekFreeHeroes = new List<int>();
        /// <summary>The operational activities the server runs, as C2SActivityList lists them.</summary>
        public readonly List<game.module.activity.IOActivityItem> Activities = new List<game.module.activity.IOActivityItem>();
        /// <summary>The quiz activity's right choices and awards.</summary>
        public readonly Handlers.Quiz Quiz = new Handlers.Quiz();
        /// <summary>Where each request and reply is noted; null notes nothing.</summary>
        public TextWriter Log;
        /// <summary>The game server's name in the server list.</summary>
        public string ServerName = "127.0.0.1";
        /// <summary>
        /// A request after whose reply the game socket is dropped, once (a connection lost, which
        /// the client mends with C2SDownlineReconnect); null drops none.
        /// </summary>
        public ClientNetEvent? DropAfter;
        /// <summary>
        /// The server's notices (PushServerNotification), each shown to the character once: those
        /// it has not had follow the reply to the town's C2SNotificationCd.
        /// </summary>
        public readonly List<string> Notices = new List<string>();

        public readonly Account Account;
        public readonly Tables Tables;
        public int LoginPort { get; private set; }
        public int GamePort { get; private set; }

        readonly Dictionary<Type, Func<Connection, object, object>> handlers = new Dictionary<Type, Func<Connection, object, object>>();
        readonly Dictionary<int, Type> requestTypes = new Dictionary<int, Type>();
        readonly object stateLock = new object();
        readonly List<Connection> connections = new List<Connection>();
        TcpListener loginListener;
        TcpListener gameListener;
        volatile bool stopped;

        Server(string dataDir)
        {
            Tables = new Tables(dataDir);
            Account = new Account();
            Handlers.Login.Register(this);
            Handlers.Town.Register(this);
            Handlers.Mail.Register(this);
            Handlers.Guide.Register(this);
            Handlers.Tower.Register(this);
            Handlers.Heroes.Register(this);
            Handlers.Arena.Register(this);
            Handlers.Boss.Register(this);
            Handlers.Assist.Register(this);
            Handlers.Buy.Register(this);
            Handlers.Bag.Register(this);
            Handlers.Tasks.Register(this);
            Handlers.Stage.Register(this);
            Handlers.TimeTurntable.Register(this);
            Handlers.Chat.Register(this);
            Handlers.Secret.Register(this);
            Handlers.Shop.Register(this);
            Handlers.Rank.Register(this);
            Handlers.Settings.Register(this);
            Handlers.Gm.Register(this);
            Handlers.Friends.Register(this);
            Handlers.Guilds.Register(this);
            Handlers.Activity.Register(this);
            Handlers.Payment.Register(this);
            Handlers.Awards.Register(this);
            Handlers.Pvp.Register(this);
            Handlers.Craft.Register(this);
        }

        /// <summary>
        /// Starts listening; a port of 0 takes a free one (LoginPort and GamePort then tell which).
        /// dataDir is the game's Resources/Data folder; null looks for src/Resources/Data upwards.
        /// </summary>
        public static Server Start(int loginPort, int gamePort, string dataDir = null)
        {
            Server server = new Server(dataDir);
            server.loginListener = server.Listen(loginPort, false);
            server.gameListener = server.Listen(gamePort, true);
            server.LoginPort = ((IPEndPoint)server.loginListener.LocalEndpoint).Port;
            server.GamePort = ((IPEndPoint)server.gameListener.LocalEndpoint).Port;
            return server;
        }

        TcpListener Listen(int port, bool isGame)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(Address), port);
            listener.Start();
            Thread thread = new Thread(() => Accept(listener, isGame)) { IsBackground = true, Name = "GameServer accept " + port };
            thread.Start();
            return listener;
        }

        void Accept(TcpListener listener, bool isGame)
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { break; }
                catch (ObjectDisposedException) { break; }
                Connection conn = new Connection(this, client, isGame);
                lock (connections) connections.Add(conn);
                Thread thread = new Thread(() =>
                {
                    conn.Run();
                    lock (connections) connections.Remove(conn);
                }) { IsBackground = true };
                thread.Start();
            }
        }

        /// <summary>
        /// A reply without a body, for a request whose reply code ServerNetEvent does not name: the
        /// client then drops the request from its resend queue and stops its reconnect countdown.
        /// </summary>
        public static readonly object Ack = new object();

        /// <summary>
        /// Registers the handler of a request class. Its return is the reply sent under the request's
        /// code plus one (a Failure sends that code with its ret_code, Ack an empty body, null
        /// sends nothing).
        /// </summary>
        public void On<TRequest>(Func<Connection, TRequest, object> handler)
        {
            handlers[typeof(TRequest)] = (c, req) => handler(c, (TRequest)req);
        }

        /// <summary>
        /// As the client's MessageDispatcher resolves a reply: the enum member's name is a class
        /// name in one of the protocol namespaces.
        /// </summary>
        Type RequestType(int code)
        {
            lock (requestTypes)
            {
                Type type;
                if (requestTypes.TryGetValue(code, out type))
                    return type;
                string name = ((ClientNetEvent)code).ToString();
                var assembly = typeof(ClientNetEvent).Assembly;
                type = ProtoNameSpaces.Select(ns => assembly.GetType(ns + "." + name)).FirstOrDefault(t => t != null);
                requestTypes[code] = type;
                return type;
            }
        }

        internal void Dispatch(Connection conn, int code, byte[] frame, int offset, int length)
        {
            Type type = RequestType(code);
            Func<Connection, object, object> handler = null;
            if (type == null || !handlers.TryGetValue(type, out handler))
            {
                Write("no handler for " + (ClientNetEvent)code);
                conn.Send(code + 1, (int)RetCode.METHOD_NOT_FOUND, null);
                return;
            }
            object request;
            try
            {
                using (MemoryStream ms = new MemoryStream(frame, offset, length))
                    request = Serializer.NonGeneric.Deserialize(type, ms);
            }
            catch (Exception e) when (e is ProtoException || e is EndOfStreamException || e is InvalidOperationException)
            {
                Write("bad body for " + (ClientNetEvent)code);
                conn.Send(code + 1, (int)RetCode.BAD_REQUEST_PROTO, null);
                return;
            }
            Write("<- " + (ClientNetEvent)code);

            // Handlers run one at a time, so the account's state needs no locks of its own.
            lock (stateLock)
            {
                object reply;
                try
                {
                    reply = handler(conn, request);
                }
                catch (Exception e)
                {
                    // A fault of a handler answers that request only; the server and the socket go on.
                    Write("handler of " + (ClientNetEvent)code + " failed: " + e);
                    pendingPushes.Clear();
                    reply = new Failure(RetCode.RPC_ERROR);
                }
                Failure failure = reply as Failure;
                // The reply and the pushes that follow it go out in one write, so that the client
                // reads them together: it closes its sockets on S2CEnterGame, before it would read a
                // later packet.
                using (MemoryStream frames = new MemoryStream())
                {
                    if (failure != null)
                        frames.Write(conn.Frame(code + 1, (int)failure.RetCode, null));
                    else if (reply == Ack)
                        frames.Write(conn.Frame(code + 1, 0, null));
                    else if (reply != null)
                        frames.Write(conn.Frame(code + 1, 0, reply));
                    foreach (object msg in pendingPushes)
                        frames.Write(conn.Frame(PushCode(msg), 0, msg));
                    pendingPushes.Clear();
                    conn.Write(frames.ToArray());
                }
                if (conn.IsGame && DropAfter == (ClientNetEvent)code)
                {
                    DropAfter = null;
                    Write("dropping the game socket");
                    conn.Close();
                }
            }
        }

        /// <summary>Drops the game sockets, as a lost connection does; the session stays.</summary>
        public void DropGame()
        {
            Write("dropping the game socket");
            lock (connections)
            {
                foreach (Connection c in connections.Where(c => c.IsGame).ToList())
                    c.Close();
            }
        }

        readonly List<object> pendingPushes = new List<object>();

        /// <summary>
        /// Queues a push to go out on the connection right after the current request's reply.
        /// </summary>
        public void PushAfterReply(object msg)
        {
            pendingPushes.Add(msg);
        }

        readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// Runs what the server does in its own time (a match found, a battle's end) after seconds,
        /// one at a time with the handlers; the pushes it queues (PushAfterReply) go out on conn.
        /// </summary>
        public void Later(Connection conn, double seconds, Action action)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (timers) timers.Remove(timer);
                if (stopped)
                    return;
                lock (stateLock)
                {
                    using (MemoryStream frames = new MemoryStream())
                    {
                        try { action(); }
                        catch (Exception e) { Write("timer failed: " + e); pendingPushes.Clear(); }
                        foreach (object msg in pendingPushes)
                            frames.Write(conn.Frame(PushCode(msg), 0, msg));
                        pendingPushes.Clear();
                        conn.Write(frames.ToArray());
                    }
                }
            });
            lock (timers) timers.Add(timer);
            timer.Change(TimeSpan.FromSeconds(seconds), Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// A push's code: the ServerNetEvent member named as its class.
        /// </summary>
        internal static int PushCode(object msg)
        {
            return (int)Enum.Parse(typeof(ServerNetEvent), msg.GetType().Name);
        }

        internal void Write(string line)
        {
            TextWriter log = Log;
            if (log != null)
                lock (log) log.WriteLine("GameServer: " + line);
        }

        public void Stop()
        {
            stopped = true;
            loginListener?.Stop();
            gameListener?.Stop();
            lock (connections)
            {
                foreach (Connection c in connections.ToList())
                    c.Close();
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    /// <summary>
    /// The 7-bit varints of the client's CryptHandler.
    /// </summary>
    static class Varint
    {
        public static int Size(int value)
        {
            int n = 1;
            uint v = (uint)value;
            while ((v & ~0x7Fu) != 0) { v >>= 7; n++; }
            return n;
        }

        /// <summary>
        /// Writes value in at least minBytes bytes (extra bytes are continuation bytes of zero bits).
        /// </summary>
        public static void Write(int value, byte[] buffer, ref int index, int minBytes = 1)
        {
            uint v = (uint)value;
            int written = 0;
            while (true)
            {
                written++;
                if ((v & ~0x7Fu) == 0 && written >= minBytes)
                {
                    buffer[index++] = (byte)v;
                    return;
                }
                buffer[index++] = (byte)((v & 0x7F) | 0x80);
                v >>= 7;
            }
        }

        public static int Read(byte[] buffer, ref int index)
        {
            int result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                byte b = buffer[index++];
                result |= (b & 0x7F) << shift;
                if (b < 0x80)
                    break;
            }
            return result;
        }

        /// <summary>
        /// -1 when the stream ends before a varint starts.
        /// </summary>
        public static int Read(Stream stream)
        {
            int result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return -1;
                result |= (b & 0x7F) << shift;
                if (b < 0x80)
                    break;
            }
            return result;
        }
    }
}
