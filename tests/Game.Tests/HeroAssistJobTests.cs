using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using GameServer.Handlers;
using game.module.assist;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The hero assist job in the launcher's loop against the server stand-in: the knight 1901 and
    // his assisting hero, the squire 1902, are recruited from their soul stones, then favour gifts
    // from the bag raise the knight's favour by the gift's Items value, a level each Liking exp.
    // The town's part is played here as in HeroesJobTests: the base info, bag and hero list come
    // from the server, and the requests of the screens go to it on a game socket.
    public class HeroAssistJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly TcpClient socket = new TcpClient();
        readonly Launcher.Commands commands = new Launcher.Commands(new StringWriter()) { FixedDelta = 0.05f };
        readonly List<Action> unlisten = new List<Action>();

        public HeroAssistJobTests()
        {
            EngineHost.Reset();
            Account account = server.Account;
            account.SessionId = 7;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            Bag(11031901, 10);
            Bag(11031902, 10);
            Bag(11060001, 3);
            Bag(11060002, 2);
            socket.Connect(Server.Address, server.GamePort);
            Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 }, false);
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            Launcher.Scene.Build();
            commands.Run("wait 1");
            Listen<C2SAssistUpFavor>(ClientNetEvent.C2SAssistUpFavor);
            Listen<C2SHechengHero>(ClientNetEvent.C2SHechengHero);
        }

        /// <summary>Sends what the client asks for under code to the server (until Dispose).</summary>
        void Listen<T>(ClientNetEvent code)
        {
            Callback<T> send = m => Ask(code, m);
            Messenger<T>.AddListener(code.ToString(), send);
            unlisten.Add(() => Messenger<T>.RemoveListener(code.ToString(), send));
        }

        void Bag(int template, int count) => server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = template, Count = count });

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
                Type type = typeof(S2CListHero).Assembly.GetTypes().FirstOrDefault(t => t.Name == replyCode.ToString() && t.Namespace != null && t.Namespace.StartsWith("game.module"));
                if (ret != 0)
                    Refused.Add((RetCode)ret);
                if (!deliver || ret != 0 || type == null)
                    continue;
                try { Messenger<object>.Invoke(replyCode.ToString(), Serializer.NonGeneric.Deserialize(type, new MemoryStream(message, at, message.Length - at))); }
                catch (Exception e) { EngineHost.Exceptions.Add(e); }
            }
        }

        readonly List<RetCode> Refused = new List<RetCode>();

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

        /// <summary>
        /// What the town keeps of the login (the server chosen) and the base info, then the bag and
        /// the heroes from the server.
        /// </summary>
        void EnterTown()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1 };
            NetData.mLoginInfo.curGameServerInfo = new game.module.user.S2CServerList.ServerInfoBean { id = Server.GameServerId, ip_addr = Server.Address, port = server.GamePort };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            Ask(ClientNetEvent.C2SListHero, new C2SListHero());
        }

        static GameObject Icon(string sprite)
        {
            return UnityEngine.Object.FindObjectsOfType<UISprite>().First(s => s.name == "Spr_Icon" && s.spriteName == sprite && s.gameObject.activeInHierarchy).transform.parent.gameObject;
        }

        static AssistBox Box(int hero)
        {
            return UnityEngine.Object.FindObjectsOfType<AssistBox>().First(b => b.gameObject.activeInHierarchy && b.HeroBox.HeroId == hero);
        }

        [Fact]
        public void AGiftFromTheBagRaisesTheHerosFavourByItsValue()
        {
            EnterTown();
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            commands.Run("wait 0.5");
            // The main town's hero button: the knight and the squire are recruited from their soul
            // stones (the not-owned tab, picked as the panel does: a blank prefab's tab takes no click).
            Assert.True(commands.Run("click hero_btn"));
            commands.Run("wait 0.5");
            Launcher.Commands.Find("heroListContent", out _).GetComponent<HeroListContent>().SelectTabMenu(4);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click combine1901"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click combine1902"));
            commands.Run("wait 0.5");
            Assert.Equal(3, NetData.mHeroInfoList.Count);
            Assert.True(commands.Run("click heroTavernPanelClose"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click bag_btn"));
            commands.Run("wait 0.5");
            Assert.True(UICamera.Click(Icon("11060001")));
            commands.Run("wait 0.3");
            Assert.True(commands.Run("click itemDetail/using_btn"));
            commands.Run("wait 0.5");
            AssistBox knight = Box(1901);
            Assert.Equal(("1", "0/100"), (knight.Lab_FavorLv.text, knight.Lab_Progress.text));

            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Equal(("1", "40/100"), (knight.Lab_FavorLv.text, knight.Lab_Progress.text)); // Items value 40
            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Equal(("2", "20/200"), (knight.Lab_FavorLv.text, knight.Lab_Progress.text)); // Liking 1: 100 a level
            Assert.Equal(2, Singleton<PlayerCore>.Instance.FindHeroCore(1901).mFavorLevel); // what the battles read
            Assert.Equal(0, Heroes.Count(server.Account, 11060001));

            // The gifts are gone: a fourth press is refused on the screen and sends nothing.
            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Contains("[ffff00]Not enough items[-]", Tips());
            Assert.Equal("20/200", knight.Lab_Progress.text);
            Assert.Empty(Refused);

            // The knight's page from the tavern: holding his assisting hero shows the assist tips.
            Assert.True(commands.Run("click HeroAssistPanel/Btn_Close"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click hero_btn"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click HeroOwnContent_1901/HeroBox"));
            commands.Run("wait 0.5");
            UICamera.Notify(Launcher.Commands.Find("Obj_Assist/HeroBox", out _), "OnPress", true);
            commands.Run("wait 0.5");
            AssistTips tips = UnityEngine.Object.FindObjectsOfType<AssistTips>().Single();
            Assert.Equal(("2", "50%"), (tips.Lab_FavorLv.text, tips.Lab_Active.text)); // Liking 2's probability
            Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Assist"));
        }

        /// <summary>The knight and the squire, as the tavern recruits them.</summary>
        void Recruit()
        {
            server.Account.Heroes.Add(Heroes.NewHero(server, 1901));
            server.Account.Heroes.Add(Heroes.NewHero(server, 1902));
        }

        [Fact]
        public void AHeroAtTheTopFavourLevelTakesNoGift()
        {
            Recruit();
            server.Account.Heroes[2].FavorLevel = 3; // Liking 3: exp 0, the top
            EnterTown();
            Singleton<GameStatus>.Instance.Go(PartType.Bag);
            commands.Run("wait 0.5");
            Assert.True(UICamera.Click(Icon("11060001")));
            commands.Run("wait 0.3");
            Assert.True(commands.Run("click itemDetail/using_btn"));
            commands.Run("wait 0.5");
            AssistBox squire = Box(1902);
            Assert.Equal(("3", "Max level"), (squire.Lab_FavorLv.text, squire.Lab_Progress.text));
            Assert.True(UICamera.Click(squire.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Contains("[ffff00]Favour is at its top level[-]", Tips());
            Assert.Equal(3, Heroes.Count(server.Account, 11060001)); // nothing was sent
        }

        /// <summary>The float tips showing.</summary>
        static IEnumerable<string> Tips() => UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Lab_Msg" && l.gameObject.activeInHierarchy).Select(l => l.text);

        [Fact]
        public void FavourRisesALikingLevelEachExpAndTheServerRefusesWhatTheRulesDo()
        {
            Recruit();
            Account account = server.Account;
            object Up(int hero, int item, int count) => Assist.UpFavor(server, new C2SAssistUpFavor { hero_id = hero, item_id = item, item_cnt = count });
            RetCode Refusal(object reply) => Assert.IsType<Failure>(reply).RetCode;

            account.Items.First(i => i.TemplateId == 11060002).Count = 5;
            S2CAssistUpFavor reply = Assert.IsType<S2CAssistUpFavor>(Up(1901, 11060002, 5));
            // 5 x 70 = 350: level 1 needs 100, level 2 needs 200, level 3 is the top (exp 0).
            Assert.Equal((3, 50), (reply.favor_level, reply.favor_level_exp));
            Assert.Equal((3, 50, 0), (account.Heroes[1].FavorLevel, account.Heroes[1].FavorLevelExp, Heroes.Count(account, 11060002)));

            Assert.Equal(RetCode.ASSIST_OVER_MAX_FAVOR_LEV, Refusal(Up(1901, 11060001, 1)));
            Assert.Equal(RetCode.ASSIST_ITEM_LACK, Refusal(Up(1902, 11060001, 4)));
            Assert.Equal(RetCode.ASSIST_ITEM_LACK, Refusal(Up(1902, 11060002, 1)));
            Assert.Equal(RetCode.ASSIST_NO_ITEM, Refusal(Up(1902, 11050012, 1)));
            Assert.Equal(RetCode.ASSIST_PARAM_ERROR, Refusal(Up(1902, 11060001, 0)));
            Assert.Equal(RetCode.ASSIST_NOT_EXIST, Refusal(Up(1004, 11060001, 1))); // no helpid
            Assert.Equal(RetCode.ASSIST_NO_HERO, Refusal(Up(2006, 11060001, 1)));
            account.Heroes.RemoveAt(1);
            Assert.Equal(RetCode.ASSIST_NOT_EXIST, Refusal(Up(1902, 11060001, 1))); // 1901 no longer held
            Assert.Equal(3, Heroes.Count(account, 11060001));
        }
    }
}
