using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using ProtoBuf;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The heroes job in the launcher's loop against the server stand-in: hero 1004 of the tavern is
    // fed a potion, wears its six pieces, advances and evolves, and its attributes follow the Hero
    // row each time. The start does not reach the main town yet, so the town's part is played
    // here: the base info, bag and hero list come from the server, and each request that the hero
    // screens send goes to the server on a game socket, its reply and pushes handed to the client
    // as its dispatcher would.
    public class HeroesJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly TcpClient socket = new TcpClient();
        readonly StringWriter output = new StringWriter();
        readonly Launcher.Commands commands;

        public HeroesJobTests()
        {
            EngineHost.Reset();
            Account account = server.Account;
            account.SessionId = 7;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Coins = 20000, Strength = 60 };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            account.Heroes.Add(Heroes.NewHero(server, 2006));
            foreach (int template in new[] { 10900001, 10900002, 10900003, 10900004, 10900005, 10900006 })
                account.Items.Add(new Item { Id = account.NewId(), TemplateId = template, Count = 1 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = 11050012, Count = 3 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = 11030001, Count = 12 });
            socket.Connect(Server.Address, server.GamePort);
            Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 }, false);

            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            commands = new Launcher.Commands(output) { FixedDelta = 0.05f };
            Launcher.Scene.Build();
            commands.Run("wait 1");
            Listen<C2SUseItem>(ClientNetEvent.C2SUseItem, m => Ask(ClientNetEvent.C2SUseItem, m));
            Listen<C2SPutUpEquip>(ClientNetEvent.C2SPutUpEquip, m => Ask(ClientNetEvent.C2SPutUpEquip, m));
            Listen<C2SListHero>(ClientNetEvent.C2SListHero, m => Ask(ClientNetEvent.C2SListHero, m));
            Listen<C2SFumoAuto>(ClientNetEvent.C2SFumoAuto, m => Ask(ClientNetEvent.C2SFumoAuto, m));
            Listen<C2SUpgradeHeroSkill>(ClientNetEvent.C2SUpgradeHeroSkill, m => Ask(ClientNetEvent.C2SUpgradeHeroSkill, m));
            Listen<int>(ClientNetEvent.C2SHeroAdvance, id => Ask(ClientNetEvent.C2SHeroAdvance, new C2SHeroAdvance { hero_template_id = id }));
            Listen<int>(ClientNetEvent.C2SHeroEvolution, id => Ask(ClientNetEvent.C2SHeroEvolution, new C2SHeroEvolution { hero_template_id = id }));
        }

        readonly System.Collections.Generic.List<Action> unlisten = new System.Collections.Generic.List<Action>();

        /// <summary>Sends what the client asks for under code to the server (until Dispose).</summary>
        void Listen<T>(ClientNetEvent code, Callback<T> send)
        {
            Messenger<T>.AddListener(code.ToString(), send);
            unlisten.Add(() => Messenger<T>.RemoveListener(code.ToString(), send));
        }

        public void Dispose()
        {
            unlisten.ForEach(remove => remove());
            socket.Close();
            server.Stop();
        }

        /// <summary>
        /// Sends a request as NetWorkManager frames it; the reply and the pushes written with it go
        /// to the client's listeners, as MessageDispatcher hands them on.
        /// </summary>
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
                // Each message runs apart, as the dispatcher's coroutines do: a listener's fault
                // stops that message only.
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

        /// <summary>
        /// What the town keeps of the base info (as NetLogicCenter reads ProtoCharacterBaseInfo,
        /// whose login bridge lives once a process), then the bag and the heroes from the server.
        /// </summary>
        void EnterTown()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGold = ch.Coins, mDiamond = ch.Diamond, mVipLevel = ch.Vip, mGuildID = -1 };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
        }

        string Label(string path)
        {
            return Launcher.Commands.Find(path, out _).GetComponent<UILabel>().text;
        }

        static float Power() => Singleton<PlayerCore>.Instance.FindHeroCore(1004).GetAttibute(AttributeType.Power);

        [Fact]
        public void FeedingEquippingAdvancingAndEvolvingRaiseTheHerosAttributesByTheHeroRow()
        {
            EnterTown();
            // The main town's hero button.
            Singleton<GameStatus>.Instance.Go(PartType.HeroTavern);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click HeroOwnContent_1004/hero1004Content"));
            commands.Run("wait 0.5");
            // The prefab's six wear effects, one a slot, which a blank prefab lacks.
            MsgContent content = Launcher.Commands.Find("msgContent", out _).GetComponent<MsgContent>();
            for (int i = 0; i < 6; i++)
                content.Effect_UI_Hero_Equip.Add(new GameObject("Effect_UI_Hero_Equip" + i));
            Assert.Equal(13.5f, Power()); // power 12 + s_power 1.5 x level 1

            // Advancing before the six pieces are worn: the button is grey and takes no click.
            Assert.False(commands.Run("click advanced_btn"));

            Assert.True(commands.Run("click msgContent/m_pAddExp"));
            commands.Run("wait 0.3");
            GameObject potion = UnityEngine.Object.FindObjectsOfType<UISprite>().First(s => s.name == "Spr_Icon" && s.spriteName == "11050012").transform.parent.gameObject;
            Assert.True(UICamera.Click(potion));
            commands.Run("wait 0.3");
            Assert.Equal("2", Label("msgContent/lvLabel"));
            Assert.Equal("300/400", Label("msgContent/expLabel"));
            Assert.Equal(15f, Power());

            commands.Run("click heroexpitem/m_pClose");
            Assert.True(commands.Run("click AllEquipItem"));
            commands.Run("wait 0.3");
            Assert.Equal(33f, Power()); // six pieces of power 3
            string fightWorn = Label("msgContent/fightLabel");

            Assert.True(commands.Run("click advanced_btn"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click AlertPanel/Btn_Ok"));
            commands.Run("wait 0.5");
            Assert.Equal(21f, Power()); // q_power 6 at grade 1, its slots empty again
            Assert.Equal(18000, NetData.mPlayerData.mGold); // AdvancedGold 2000
            Assert.NotEqual(fightWorn, Label("msgContent/fightLabel"));

            Assert.True(commands.Run("click evolution_btn"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click AlertPanel/Btn_Ok"));
            commands.Run("wait 0.5");
            Assert.Equal(21.6f, Power(), 3); // s_power 1.8 at two stars
            Assert.Equal(2, Heroes.Count(server.Account, 11030001)); // Others 1300: ten shards
        }

        [Fact]
        public void EnchantingAWornPieceAutomaticallyAddsItsEnchantRow()
        {
            Account account = server.Account;
            account.Character.Diamond = 50;
            for (int slot = 1; slot <= 6; slot++)
                account.Heroes[0].Equips.Add(new HeroEquip { Position = slot });
            EnterTown();
            // The main town's workshop button.
            Singleton<GameStatus>.Instance.Go(PartType.Enhance);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click alchemWpon0"));
            // The prefab's five attribute rows of the enchanting panel, which a blank prefab lacks.
            FuMoFunctions functions = Launcher.Commands.Find("FuMo/Functions", out _).GetComponent<FuMoFunctions>();
            for (int i = 0; i < 5; i++)
            {
                GameObject row = new GameObject("attribute" + i);
                row.transform.parent = functions.transform;
                functions.objAtrributeList.Add(row);
                functions.AttributeList.Add(row.AddComponent<FuMoAttribute>());
            }
            commands.Run("wait 0.5");
            Assert.Equal(31.5f, Power()); // 12 + 1.5 + six pieces of power 3
            Assert.Equal("10", Label("FuMo/Functions/DiamondCount")); // 20 points at 0.5 diamond

            Assert.True(commands.Run("click FuMo/ZiDongBtn"));
            commands.Run("wait 1");
            Assert.Equal(33.5f, Power()); // the piece's Enchant row: power 2 a grade
            Assert.Equal(40, NetData.mPlayerData.mDiamond);
            Assert.Equal(1, account.Heroes[0].Equips[0].FumoGrade);
        }

        [Fact]
        public void UpgradingASkillSpendsAPointAndGold()
        {
            server.Account.Heroes[0].Level = 3;
            EnterTown();
            Singleton<GameStatus>.Instance.Go(PartType.HeroTavern);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click HeroOwnContent_1004/hero1004Content"));
            commands.Run("wait 0.5");
            // The skill tab (a blank prefab's tab takes no click, so it is picked as the panel does).
            Launcher.Commands.Find("HeroMsgPanel", out _).GetComponent<HeroMsgPanel>().tabMenuManager.SelectByIndex(1);
            commands.Run("wait 0.3");
            Transform rows = Launcher.Commands.Find("heroSkill/Grid_Skills", out _).transform;
            Assert.EndsWith(" Lv.1", rows.GetChild(1).GetComponent<UILabel>().text);
            Assert.True(UICamera.Click(rows.GetChild(1).gameObject));
            commands.Run("wait 0.3");
            Assert.EndsWith(" Lv.2", rows.GetChild(1).GetComponent<UILabel>().text);
            // Exp row 1's skill_money, one of the ten points.
            Assert.Equal((19900, 9), (server.Account.Character.Coins, server.Account.Character.SkillPoint));
            Assert.Equal(2, Singleton<PlayerCore>.Instance.FindHeroCore(1004).mHeroInfo.skill_level[0]);
        }
    }
}
