using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The time turntable in the launcher's loop against the server stand-in: the green wheel's free
    // single summon, then a paid one, the hero stones turned into heroes (or their soul items), and
    // a paid summon without the gold refused by the client. As in HeroesJobTests, the town's part
    // is played here: the base info and lists come from the server, and each request the wheel
    // sends goes to the server on a game socket, its reply and pushes handed to the client.
    public class TimeTurntableTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly TcpClient socket = new TcpClient();
        readonly Launcher.Commands commands;
        readonly List<Action> unlisten = new List<Action>();
        readonly List<string> sent = new List<string>();
        readonly StringWriter output = new StringWriter();
        long now = 1000000 * 86400L + 3600;

        public TimeTurntableTests()
        {
            EngineHost.Reset();
            TimeTurntable.Now = () => now;
            // Each draw takes the last row of its wheel's pool: the green wheel's stone of hero 1005.
            TimeTurntable.Roll = n => n - 1;
            Account account = server.Account;
            account.SessionId = 7;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Coins = 3000, Diamond = 300 };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            socket.Connect(Server.Address, server.GamePort);
            Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 }, false);
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            commands = new Launcher.Commands(output) { FixedDelta = 0.05f };
            Launcher.Scene.Build();
            commands.Run("wait 1");
            Listen<C2SOpenBoxPanel>(ClientNetEvent.C2SOpenBoxPanel);
            Listen<C2SBoxKnock>(ClientNetEvent.C2SBoxKnock);
            Listen<C2SUseItem>(ClientNetEvent.C2SUseItem);
        }

        void Listen<T>(ClientNetEvent code)
        {
            Callback<T> send = m => { sent.Add(code.ToString()); Ask(code, m); };
            Messenger<T>.AddListener(code.ToString(), send);
            unlisten.Add(() => Messenger<T>.RemoveListener(code.ToString(), send));
        }

        public void Dispose()
        {
            unlisten.ForEach(remove => remove());
            TimeTurntable.Now = Stamina.Now;
            TimeTurntable.Roll = n => System.Random.Shared.Next(n);
            socket.Close();
            server.Stop();
        }

        /// <summary>Sends a request as NetWorkManager frames it; the reply and its pushes go to the client's listeners.</summary>
        void Ask(ClientNetEvent code, object request, bool deliver = true)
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
                byte[] message = new byte[ReadVarint(stream)];
                for (int got = 0; got < message.Length;)
                    got += stream.Read(message, got, message.Length - got);
                int at = 0;
                ServerNetEvent replyCode = (ServerNetEvent)CryptHandler.Read(message, ref at);
                int ret = CryptHandler.Read(message, ref at);
                replied |= (int)replyCode == (int)code + 1;
                Type type = typeof(S2CListHero).Assembly.GetTypes().FirstOrDefault(t => t.Name == replyCode.ToString() && t.Namespace != null && t.Namespace.StartsWith("game.module"));
                if (!deliver || ret != 0 || type == null)
                    continue;
                try { Messenger<object>.Invoke(replyCode.ToString(), Serializer.NonGeneric.Deserialize(type, new MemoryStream(message, at, message.Length - at))); }
                catch (Exception e) { EngineHost.Exceptions.Add(e); }
            }
        }

        static int ReadVarint(NetworkStream stream)
        {
            int value = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = stream.ReadByte();
                value |= (b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }

        void EnterTown()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGold = ch.Coins, mDiamond = ch.Diamond, mVipLevel = ch.Vip, mGuildID = -1 };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            Ask(ClientNetEvent.C2SListHero, new C2SListHero());
        }

        [Fact]
        public void TheGreenWheelsFreeAndPaidSummonsBringTheHeroIntoTheHeroList()
        {
            // The wheel's prefab carries its script, which a blank prefab lacks.
            Resources.Load<GameObject>("UI/TimeTurntable/Turntable_Green").AddComponent<TurntableItemGreen>();
            EnterTown();
            // The main town's turntable button.
            Singleton<GameStatus>.Instance.Go(PartType.TimeTurntable);
            commands.Run("wait 0.5");
            Assert.Contains("C2SOpenBoxPanel", sent);
            // The green ball, a 3D button of the town's turntable scene.
            Launcher.Commands.Find("TimeTurntablePanel", out _).GetComponent<TimeTurntablePanel>().Open(TurntableType.Green);
            commands.Run("wait 0.5");
            Assert.DoesNotContain(NetData.mHeroInfoList, h => h.template_id == 1005);

            commands.Run("show"); File.WriteAllText("/tmp/tt-show.txt", output.ToString() + string.Join("\n", EngineHost.Exceptions));
            Assert.True(commands.Run("click greenPanel_sel")); // free: today's first
            commands.Run("wait 1");
            Assert.Contains(NetData.mHeroInfoList, h => h.template_id == 1005);
            Assert.Equal(3000, NetData.mPlayerData.mGold);
            Assert.Equal(2, server.Account.Heroes.Count);

            now += 60; // the next free one comes after Others 1140: ten minutes
            Assert.True(commands.Run("click greenPanel_sel"));
            commands.Run("wait 1");
            Assert.Equal(1000, NetData.mPlayerData.mGold); // Others 1110
            Assert.Equal(30, Heroes.Count(server.Account, 11030003)); // hero 1005 owned: its soul item's 30
            Assert.Equal(CallResultCount(), 1);

            // Paid again with 1000 gold: the client's tip, nothing sent.
            int requests = sent.Count;
            commands.Run("show"); File.WriteAllText("/tmp/tt-show.txt", output.ToString());
            Assert.True(commands.Run("click greenPanel_sel"));
            commands.Run("wait 0.5");
            Assert.Equal(string.Join(",", sent.Take(requests)), string.Join(",", sent));
            Assert.Equal(1000, server.Account.Character.Coins);

            // The hero list of the tavern.
            Singleton<GameStatus>.Instance.Go(PartType.HeroTavern);
            commands.Run("wait 0.5");
            Assert.NotNull(Launcher.Commands.Find("HeroOwnContent_1005", out _));
            Assert.Empty(EngineHost.Exceptions);
        }

        static int CallResultCount() => Singleton<TimeTurntableCore>.Instance.GetCallResultDataList.Count;
    }
}
