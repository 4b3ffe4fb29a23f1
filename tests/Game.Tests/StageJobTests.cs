using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using game.module.battle;
using game.module.equip;
using game.module.question;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    using StageType = game.module.battle.StageType;

    // The stages job in the launcher's loop against the server stand-in: world map, chapter 1's stage
    // map, stage 10101's summary, two heroes chosen, the battle started and won, its rewards by the
    // Stage row; then a sweep of the cleared stage, the chapter's first star box, and a refused sweep
    // of the next stage, not cleared.
    // The start does not reach the main town yet, so the town's part is played here as in
    // HeroesJobTests: each request the screens send goes to the server on a game socket, its reply
    // and pushes handed to the client as its dispatcher would. The launcher builds no battle scene
    // (dynamicLoad) yet, so the battle's end is sent as OrcUiManager.uiWin sends it.
    public class StageJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly TcpClient socket = new TcpClient();
        readonly StringWriter output = new StringWriter();
        readonly Launcher.Commands commands;
        readonly System.Collections.Generic.List<Action> unlisten = new System.Collections.Generic.List<Action>();

        public StageJobTests()
        {
            commands = new Launcher.Commands(output) { FixedDelta = 0.05f };
            EngineHost.Reset();
            Account account = server.Account;
            account.SessionId = 7;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Strength = 60, StrengthTime = Stamina.Now(), Icon = server.Tables.FirstId("BaseHeadCircle") };
            account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1001));
            account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1002));
            socket.Connect(Server.Address, server.GamePort);
            Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 }, false);

            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            Launcher.Scene.Build();
            commands.Run("wait 1");
            Listen<C2SMapList>(ClientNetEvent.C2SMapList);
            Listen<C2SStartStageBattle>(ClientNetEvent.C2SStartStageBattle);
            Listen<C2SEndStage>(ClientNetEvent.C2SEndStage);
            Listen<C2SSweepStage>(ClientNetEvent.C2SSweepStage);
            Listen<C2SOpenStageBox>(ClientNetEvent.C2SOpenStageBox);
        }

        /// <summary>Sends what the client asks for under code to the server (until Dispose).</summary>
        void Listen<T>(ClientNetEvent code)
        {
            Callback<T> send = m => Ask(code, m);
            Messenger<T>.AddListener(code.ToString(), send);
            unlisten.Add(() => Messenger<T>.RemoveListener(code.ToString(), send));
        }

        public void Dispose()
        {
            unlisten.ForEach(remove => remove());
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
                Type type = typeof(S2CMapList).Assembly.GetTypes().FirstOrDefault(t => t.Name == replyCode.ToString() && t.Namespace != null && t.Namespace.StartsWith("game.module"));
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

        void Click(string path)
        {
            Assert.True(commands.Run("click " + path), output.ToString());
            commands.Run("wait 0.5");
        }

        /// <summary>The main town's battle button: the world map, then chapter 1's stage map.</summary>
        void OpenMap()
        {
            Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
            Singleton<GameStatus>.Instance.Go(PartType.WorldMap);
            commands.Run("wait 0.5");
            Click("map0");
        }

        /// <summary>A stage button's summary on chapter 1's stage map.</summary>
        void OpenStage(int index)
        {
            OpenMap();
            Transform buttons = Launcher.Commands.Find("StageMapPanel/Obj_Map", out _).transform;
            Assert.True(UICamera.Click(buttons.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).ElementAt(index).gameObject));
            commands.Run("wait 0.5");
        }

        [Fact]
        public void AStageWonPaysItsRowItsStarsOpenABoxAndOnlyAThreeStarStageIsSwept()
        {
            // What the town keeps of the base info, then the heroes and the map list from the server.
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mEnergy = ch.Strength, mIcon = ch.Icon.ToString(), mGuildID = -1 };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            Ask(ClientNetEvent.C2SListHero, new C2SListHero());
            Ask(ClientNetEvent.C2SMapList, new C2SMapList());

            OpenStage(0);
            Assert.Equal("6", Launcher.Commands.Find("BattleSummaryPanel/Lab_Tili", out _).GetComponent<UILabel>().text);
            Click("fight_btn");
            Click("hero_1001");
            Click("hero_1002");
            Click("sel_hero_ok_btn");
            Assert.Equal(10101, SingletonUnity<LongExistManager>.Instance.getStageId());
            Assert.Equal(new[] { 2001, 2002 }, Singleton<WorldCore>.Instance.CurrentRewardItemList.Select(i => i.template_id));

            Singleton<WorldCore>.Instance.SendEndBattle(3, true);
            commands.Run("wait 0.5");
            // Stage 10101: 6 stamina, 100 gold and the first clear's 2001 x2, 2002 x3.
            Assert.Equal((54, 100), (ch.Strength, ch.Coins));
            Assert.Equal((54, 100), (NetData.mPlayerData.mEnergy, NetData.mPlayerData.mGold));
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2002).Count);
            Assert.Equal(3, Singleton<WorldCore>.Instance.GetStageInfoById(10101).Stars);
            Click("bat0ver_btn");

            OpenStage(0);
            Click("Btn_Sweep");
            Assert.Equal((48, 200), (ch.Strength, ch.Coins));
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2001).Count);

            // Chapter 1's first star box (Map 101: two stars, Award 1: 2001 x2).
            OpenMap();
            Click("StageMapPanel/0_");
            commands.Run("wait 1.5");
            Assert.True(server.Account.Chapters[StageType.STAGE_TYPE_NORMAL][0].BoxAward[0]);
            Assert.Equal(5, server.Account.Items.Single(i => i.TemplateId == 2001).Count);

            // The next stage is open but not cleared: the server refuses its sweep.
            StringWriter log = new StringWriter();
            server.Log = log;
            OpenStage(1);
            Click("Btn_Sweep");
            Assert.Contains("-> S2CSweepStage ret_code " + (int)lion.netty4.proto.RetCode.STAGE_SWEEP_NOT_3_STAR, log.ToString());
            Assert.Equal((48, 200), (ch.Strength, ch.Coins));
        }
    }
}
