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
            new GameObject("network").AddComponent<Network>();
            Listen<C2SOpenBoxPanel>(ClientNetEvent.C2SOpenBoxPanel);
            Listen<C2SBoxKnock>(ClientNetEvent.C2SBoxKnock);
            Listen<C2SUseItem>(ClientNetEvent.C2SUseItem);
        }

        void Listen<T>(ClientNetEvent code)
        {
            // Sent on the next frame, as the socket does: the client goes on before the reply comes.
            Callback<T> send = m => { sent.Add(code.ToString()); Network.Pending.Enqueue(() => Ask(code, m)); };
            Messenger<T>.AddListener(code.ToString(), send);
            unlisten.Add(() => Messenger<T>.RemoveListener(code.ToString(), send));
        }

        class Network : MonoBehaviour
        {
            public static readonly Queue<Action> Pending = new Queue<Action>();
            void Update() { while (Pending.Count > 0) Pending.Dequeue()(); }
        }

        public void Dispose()
        {
            unlisten.ForEach(remove => remove());
            Network.Pending.Clear();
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

        /// <summary>
        /// The town's turntable scene (a gear with the three balls, their title points and the
        /// summoner, and the animator manager of a 3D scene), which the launcher's town lacks.
        /// </summary>
        TimeTurntableScene BuildScene()
        {
            GameObject root = new GameObject("TimeTurntableScene");
            root.SetActive(false);
            TimeTurntableScene scene = root.AddComponent<TimeTurntableScene>();
            scene.mainCamera = new GameObject("Camera3D").AddComponent<Camera>();
            scene.gearFarther = new GameObject("gear");
            scene.gearFarther.AddComponent<TweenRotation>();
            foreach (TurntableType type in scene.TurntableTypeList)
            {
                GameObject ball = new GameObject("ball_" + type);
                ball.transform.parent = scene.gearFarther.transform;
                ball.AddComponent<TurntableBtn>().turntableType = type;
                scene.BallList.Add(ball.transform);
                scene.PointList.Add(new GameObject("point_" + type).transform);
            }
            scene.summoner = new GameObject("summoner").transform;
            scene.summoner.gameObject.SetActive(false);
            scene.summonerAnimator = scene.summoner.gameObject.AddComponent<SummonerAnimator>();
            scene.summonerAnimator.animator = scene.summoner.gameObject.AddComponent<Animator>();
            scene.summonerAnimator.skinnedMeshRendererList = new List<SkinnedMeshRenderer>();
            if (UnityEngine.Object.FindObjectOfType(typeof(AnimatorManager)) == null)
                root.AddComponent<AnimatorManager>();
            root.SetActive(true);
            return scene;
        }

        /// <summary>Clicks the single summon and plays the summoner's call animation to its effect event.</summary>
        void SummonOnce(TimeTurntableScene scene)
        {
            Assert.True(commands.Run("click greenPanel_sel"));
            commands.Run("wait 1.5");
            scene.summonerAnimator.ShowCallEffect();
            commands.Run("wait 1");
        }

        [Fact]
        public void TheGreenWheelsFreeAndPaidSummonsBringTheHeroIntoTheHeroList()
        {
            // The wheel's prefab carries its script, which a blank prefab lacks.
            Resources.Load<GameObject>("UI/TimeTurntable/Turntable_Green").AddComponent<TurntableItemGreen>();
            EnterTown();
            // The main town's turntable button, then its green ball (the scene's 3D button).
            Singleton<GameStatus>.Instance.Go(PartType.TimeTurntable);
            commands.Run("wait 0.5");
            TimeTurntableScene scene = BuildScene();
            scene.BallList[0].GetComponent<TurntableBtn>().OnClick();
            commands.Run("wait 1.5");
            Assert.DoesNotContain(NetData.mHeroInfoList, h => h.template_id == 1005);
            string free = Label("Lab_Money_0");

            SummonOnce(scene); // free: today's first
            Assert.Contains(NetData.mHeroInfoList, h => h.template_id == 1005);
            Assert.Equal(3000, NetData.mPlayerData.mGold);
            // The result: the hero's box.
            Assert.True(Launcher.Commands.Find("CallResultPanel", out _).activeInHierarchy);
            Assert.Equal("hero_1005", Launcher.Commands.Find("CallResultPanel/Grid_Boxs/HeroBox/Spr_Icon", out _).GetComponent<UISprite>().spriteName);
            Assert.Equal("2000", Label("Lab_Money_0")); // the next free one after Others 1140: ten minutes

            now += 60;
            SummonOnce(scene);
            Assert.Equal(1000, NetData.mPlayerData.mGold); // Others 1110
            Assert.Equal(30, Heroes.Count(server.Account, 11030003)); // hero 1005 owned: its soul item's 30

            // Paid again with 1000 gold: the client's tip, nothing sent.
            int requests = sent.Count;
            Assert.True(commands.Run("click greenPanel_sel"));
            commands.Run("wait 0.5");
            Assert.Equal(requests, sent.Count);

            // The hero list of the tavern.
            Singleton<GameStatus>.Instance.Go(PartType.HeroTavern);
            commands.Run("wait 0.5");
            Assert.NotNull(Launcher.Commands.Find("HeroOwnContent_1005", out _));
            Assert.Equal(Locallanguage.Get("sy_chest08"), free);
        }

        [Fact]
        public void FreeDrawsWaitTheirIntervalAndPaidOnesTheirPriceAndThePurpleWheelItsShownHero()
        {
            Character ch = server.Account.Character;
            C2SBoxKnock one = new C2SBoxKnock { type = 1 };
            Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, one)); // free
            now += 599;
            ch.Coins = 1999;
            Assert.Equal(RetCode.BOX_NOT_ENOUGH_COINS, Assert.IsType<Failure>(TimeTurntable.Knock(server, one)).RetCode);
            now += 1; // Others 1140: ten minutes
            Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, one));
            Assert.Equal(1999, ch.Coins);
            S2COpenBoxPanel panel = (S2COpenBoxPanel)TimeTurntable.OpenBoxPanel(server);
            Assert.Equal((2, 0, 0), (panel.today_free_normal_count, panel.normal_elapse_time, panel.today_free_gold_count));
            Assert.Equal(new[] { 1005, 1201, 1202 }, panel.future_hero_id);
            // Blue: one free a day (Others 1180), ten for Others 1170 diamonds; no thirty.
            Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2 }));
            ch.Diamond = 279; // Others 1160: 280
            Assert.Equal(RetCode.BOX_NOT_ENOUGH_DIAMOND, Assert.IsType<Failure>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2 })).RetCode);
            Assert.Equal(RetCode.BOX_WRONG_KEY_TYPE, Assert.IsType<Failure>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2, isTen = true, tenCount = 3 })).RetCode);
            ch.Diamond = 2500;
            Assert.Equal(10, Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2, isTen = true, tenCount = 1 })).item_info.Count);
            Assert.Equal(0, ch.Diamond);

            // Purple: a hero other than the first shown has changed; the first costs Others 1200.
            Assert.True(((S2CBoxFutureKnock)TimeTurntable.FutureKnock(server, new C2SBoxFutureKnock { pos1_hero_id = 1201 })).hero_changed);
            Assert.Equal(RetCode.BOX_NOT_ENOUGH_DIAMOND, Assert.IsType<Failure>(TimeTurntable.FutureKnock(server, new C2SBoxFutureKnock { pos1_hero_id = 1005 })).RetCode);
            ch.Diamond = 1000;
            Assert.Equal(11110001, Assert.Single(((S2CBoxFutureKnock)TimeTurntable.FutureKnock(server, new C2SBoxFutureKnock { pos1_hero_id = 1005 })).hero_stone_id));
            Assert.Equal(new[] { 1201, 1202, 1005 }, ((S2COpenBoxPanel)TimeTurntable.OpenBoxPanel(server)).future_hero_id);

            // The next day the free draws come back.
            now += 86400;
            Assert.Equal(0, ((S2COpenBoxPanel)TimeTurntable.OpenBoxPanel(server)).today_free_normal_count);
        }

        string Label(string path)
        {
            return Launcher.Commands.Find(path, out _).GetComponent<UILabel>().text;
        }

    }
}
