using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using lion.netty4.proto;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The server's log as a test reads it while the server's own threads write it (under a lock on
    /// the writer, as Server.Write takes).
    /// </summary>
    public sealed class ServerLog : StringWriter
    {
        public override string ToString() { lock (this) return base.ToString(); }
    }

    /// <summary>
    /// A job test's game in the launcher's loop against the server stand-in: the first scene built
    /// (from a clean slate, as a new process starts) with the console in Output, and a game socket
    /// of the test's own that carries what the job's Net class sends, framed as NetWorkManager
    /// frames it, and hands what comes back (the reply or its refusal, and the pushes with it) to
    /// the client: to its MessageDispatcher as the game socket would (toDispatcher), or else each
    /// reply that has a message type straight to its Messenger listeners.
    /// </summary>
    public sealed class JobTown : IDisposable
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Launcher.Commands Commands;
        readonly Server server;
        readonly bool toDispatcher;
        readonly TcpClient socket = new TcpClient();
        readonly List<Action> unlisten = new List<Action>();
        /// <summary>The refusals that came back, in order.</summary>
        public readonly List<RetCode> Refused = new List<RetCode>();
        readonly TextWriter console = Console.Out;

        /// <summary>
        /// Builds the first scene, runs its first second, enters the game on the socket and builds
        /// the town's scene.
        /// </summary>
        public JobTown(Server server, bool toDispatcher)
        {
            this.server = server;
            this.toDispatcher = toDispatcher;
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            // The server the login chose (the lobby keeps its guide step under the server's id; a new
            // connection goes to its address).
            NetData.mLoginInfo.curGameServerInfo = new game.module.user.S2CServerList.ServerInfoBean { id = Server.GameServerId, ip_addr = Server.Address, port = server.GamePort };
            Console.SetOut(Output);
            Launcher.Scene.Build();
            Commands = new Launcher.Commands(Output) { FixedDelta = 0.05f };
            Commands.Run("wait 1");
            // The game's own sign-in at the start (the SDK's) comes back with the server list before
            // the test's session is set, so that it neither replaces the session nor lands in the town.
            ReconnectJobTests.Until(this, () => ReconnectJobTests.Shown("LoginPanel/ServerItem_0/serverItemButton"), Output.ToString);
            server.Account.SessionId = 7;
            socket.Connect(Server.Address, server.GamePort);
            Ask(ClientNetEvent.C2SEnterGame, new game.module.question.C2SEnterGame { session_id = 7 }, false);
            Launcher.Scene.Load("Map_Lobby01");
        }

        public void Dispose()
        {
            unlisten.ForEach(remove => remove());
            Console.SetOut(console);
            socket.Close();
        }

        /// <summary>Sends what the client sends under code to the server (until Dispose).</summary>
        public void Loopback<TReq>(ClientNetEvent code)
        {
            Listen<TReq>(code, req => Ask(code, req));
        }

        /// <summary>Calls send with what the client sends under code (until Dispose).</summary>
        public void Listen<T>(ClientNetEvent code, Callback<T> send)
        {
            Messenger<T>.AddListener(code.ToString(), send);
            unlisten.Add(() => Messenger<T>.RemoveListener(code.ToString(), send));
        }

        public void Ask(ClientNetEvent code, object request, bool deliver = true)
        {
            MemoryStream body = new MemoryStream();
            Serializer.NonGeneric.Serialize(body, request);
            byte[] frame = new byte[body.Length + 10];
            int index = 0;
            CryptHandler.Write((int)body.Length + CryptHandler.ComputeSize((int)code), frame, ref index);
            CryptHandler.Write((int)code, frame, ref index);
            body.ToArray().CopyTo(frame, index);
            NetworkStream stream = socket.GetStream();
            stream.Write(frame, 0, index + (int)body.Length);
            bool replied = false;
            while (!replied || socket.Client.Poll(20000, SelectMode.SelectRead))
            {
                int size = 0;
                for (int shift = 0, b = 0x80; b >= 0x80; shift += 7)
                    size |= ((b = stream.ReadByte()) & 0x7F) << shift;
                byte[] message = new byte[size];
                for (int got = 0; got < message.Length;)
                    got += stream.Read(message, got, message.Length - got);
                int at = 0;
                int replyCode = CryptHandler.Read(message, ref at);
                int ret = CryptHandler.Read(message, ref at);
                replied |= replyCode == (int)code + 1;
                if (ret != 0)
                    Refused.Add((RetCode)ret);
                if (!deliver)
                    continue;
                if (toDispatcher)
                {
                    MessageDispatcher.AddMessage(new NetWorkManager.MsgWaitHandle { msg_code = replyCode, ret_code = ret, dataPack = message, startIndex = at, msgLength = message.Length - at });
                    continue;
                }
                string name = ((ServerNetEvent)replyCode).ToString();
                Type type = typeof(NetData).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.Namespace != null && t.Namespace.StartsWith("game.module"));
                if (ret != 0 || type == null)
                    continue;
                // Each message runs apart, as the dispatcher's coroutines do: a listener's fault
                // stops that message only.
                try { Messenger<object>.Invoke(name, Serializer.NonGeneric.Deserialize(type, new MemoryStream(message, at, message.Length - at))); }
                catch (Exception e) { EngineHost.Exceptions.Add(e); }
            }
        }

        /// <summary>
        /// The heroes as C2SListHero lists them (the town's own list, without asking the server).
        /// </summary>
        public void ListHeroes()
        {
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            NetData.mHeroInfoList = new List<game.module.equip.HeroInfo>();
            foreach (GameServer.Hero hero in server.Account.Heroes)
            {
                game.module.equip.HeroInfo info = new game.module.equip.HeroInfo { id = hero.Id, template_id = hero.TemplateId, level = hero.Level, evolution_grade = hero.EvolutionGrade };
                Singleton<PlayerCore>.Instance.UpdateHeroNetData(info).mOldHeroInfo = GameAssistManager.CloneHeroInfo(info);
                NetData.mHeroInfoList.Add(info);
            }
        }

        /// <summary>Runs each line, failing with the output on the first that fails.</summary>
        public void Run(params string[] lines)
        {
            foreach (string line in lines)
                Assert.True(Commands.Run(line), line + ": " + Output);
        }

        public static string Label(string path)
        {
            string error;
            GameObject go = Launcher.Commands.Find(path, out error);
            Assert.True(go != null, path + ": " + error);
            return go.GetComponent<UILabel>().text;
        }
    }
}
