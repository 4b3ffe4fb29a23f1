using System.IO;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.battle;
using game.module.equip;
using game.module.question;
using game.module.secret;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The secret realm's and the enemy invasion's rules in the server stand-in (Handlers/Secret.cs),
    // with the rows of src/Resources/Data: SecretMap 1 holds copies 101|102|103, SecretSoldier 1 two
    // soldiers (npc numbers 1-4), EnemyInvade 1 opens at level 1 and 2 at level 15.
    public class SecretRealmTests : System.IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly SecretRealm realm;

        public SecretRealmTests()
        {
            server.Account.Character = new Character { Id = 1, Name = "tester", Level = 1, Strength = 30, StrengthTime = Stamina.Now(), Diamond = 25 };
            foreach (int hero in new[] { 11, 12, 13 })
                server.Account.Heroes.Add(new Hero { Id = hero, TemplateId = hero });
            realm = server.Account.Secret;
        }

        public void Dispose() => server.Dispose();

        static RetCode? Refused(object reply) => (reply as Failure)?.RetCode;

        object Up(int type, int id) => realm.SetFormation(server, new C2SSecretFormation { choose_type = 0, hero_type = type, hero_id = id });
        object War(int chooseType, int copy) => realm.War(server, new C2SSecretWar { choose_type = chooseType, point_id = 1, copy_id = copy });

        [Fact]
        public void FormationHoldsTwoHeroesAndFiveMembersOfItsOwn()
        {
            Assert.Equal(RetCode.SECRET_HERO_NOT_EXIST, Refused(Up(1, 99)));
            Assert.Equal(RetCode.SECRET_NPC_NOT_EXIST, Refused(Up(2, 5)));
            Assert.IsType<S2CSecretFormation>(Up(1, 11));
            Assert.Equal(RetCode.SECRET_HERO_IN_FORMATION, Refused(Up(1, 11)));
            Assert.IsType<S2CSecretFormation>(Up(1, 12));
            Assert.Equal(RetCode.SECRET_OVER_HERO_MAX_CNT, Refused(Up(1, 13)));
            foreach (int npc in new[] { 1, 2, 3 })
                Assert.IsType<S2CSecretFormation>(Up(2, npc));
            Assert.Equal(RetCode.SECRET_CAN_NOT_OVER_FORMAT_CNT, Refused(Up(2, 4)));
            Assert.Equal(5, realm.Formation().onFormaHeroNpc.Count);
        }

        [Fact]
        public void WarGoesPointByPointAndAHeroThatFellIsKeptOut()
        {
            Assert.Equal(SecretRealm.PointChosen, ((S2CSecretWar)War(1, 101)).is_reset);
            Assert.Equal(RetCode.SECRET_HERO_NOT_IN_FORMATION, Refused(War(2, 101)));
            Up(1, 11);
            Up(1, 12);
            Assert.Equal(RetCode.SECRET_MUST_FIRST, Refused(War(2, 102)));
            Assert.Equal(SecretRealm.WarStarts, ((S2CSecretWar)War(2, 101)).is_reset);
            Assert.Equal(RetCode.SECRET_IN_BATTLE, Refused(Up(1, 13)));

            // Hero 11 comes back with 40% of its HP, 12 fell.
            C2SSecretWarEnd end = new C2SSecretWarEnd { point_id = 1, copy_id = 101, result = true };
            end.secretHero.Add(new SecretHero { hero_type = 1, hero_id = 11, HP = 40, anger = 3 });
            S2CSecretWarEnd reply = (S2CSecretWarEnd)realm.WarEnd(server, end);
            Assert.Equal(13001, reply.secretAward.Single().award_id);
            Assert.Equal(20, server.Account.Items.Single(i => i.TemplateId == 13001).Count);
            Assert.Equal(24, server.Account.Character.Strength);
            Assert.Equal(101, realm.List().copy_id);
            Assert.Empty(realm.Formation().onFormaHeroNpc);
            Assert.Equal(new[] { 40, 0 }, realm.Used().usedHeroNpc.Select(h => h.HP));

            Assert.Equal(RetCode.SECRET_HERO_DIED, Refused(Up(1, 12)));
            Assert.Equal(40, ((S2CSecretFormation)Up(1, 11)).HP);

            // Copy 101 leaves an award chest (Award 13101) that must be opened before the next war.
            SecretRandomAward chest = reply.randomAward.Single();
            Assert.Equal(RetCode.SECRET_HAS_AWARD_NOT_GET, Refused(War(2, 102)));
            Assert.Equal(RetCode.SECRET_CANT_NOT_REPEAT, Refused(War(2, 101)));
            Assert.IsType<S2CSecretRandomAward>(realm.TakeRandomAward(server, new C2SSecretRandomAward { copy_id = 101 }));
            SecretAward got = chest.secretAward.Single();
            Assert.Contains(got.award_id, new[] { 13002, 13005 });
            Assert.Equal(got.award_cnt, server.Account.Items.Single(i => i.TemplateId == got.award_id).Count);
            Assert.Equal(RetCode.SECRET_PARAM_ERROR, Refused(realm.TakeRandomAward(server, new C2SSecretRandomAward { copy_id = 101 })));
            server.Account.Character.Level = 20;
            Assert.Equal(RetCode.SECRET_CAN_NOT_CHANGE_POINT, Refused(realm.War(server, new C2SSecretWar { choose_type = 1, point_id = 2, copy_id = 201 })));

            server.Account.Character.Strength = 5;
            Assert.Equal(RetCode.SECRET_STRENGTH_LACK, Refused(War(2, 102)));
        }

        [Fact]
        public void ATimeoutClearsNothingAndARunClearedToItsEndStartsAgain()
        {
            War(1, 101);
            Up(1, 11);
            War(2, 101);
            // The client reports a timeout as a result with no survivor.
            realm.WarEnd(server, new C2SSecretWarEnd { point_id = 1, copy_id = 101, result = true });
            Assert.Equal(0, realm.CopyId);
            Assert.Equal(28, server.Account.Character.Strength);

            realm.CopyId = 103;
            Assert.Equal(SecretRealm.RunReset, ((S2CSecretWar)War(1, 101)).is_reset);
            Assert.Equal(0, realm.PointId);
            Assert.Empty(realm.UsedHeroes);
        }

        [Fact]
        public void ASoldierThatFellIsRevivedForTheDiamondsOfOthers1574()
        {
            War(1, 101);
            Up(2, 1);
            War(2, 101);
            realm.WarEnd(server, new C2SSecretWarEnd { point_id = 1, copy_id = 101, result = false });
            Assert.Equal(28, server.Account.Character.Strength);
            Assert.Equal(RetCode.SECRET_PARAM_ERROR, Refused(realm.Resurrect(server, new C2SSecretNpcResurrect { npc_site = 2 })));
            Assert.IsType<S2CSecretNpcResurrect>(realm.Resurrect(server, new C2SSecretNpcResurrect { npc_site = 1 }));
            Assert.Equal(5, server.Account.Character.Diamond);
            Assert.Equal(100, realm.Used().usedHeroNpc.Single().HP);
            realm.UsedHeroes.Single().HP = 0;
            Assert.Equal(RetCode.SECRET_DIAMOND_COIN_LACK, Refused(realm.Resurrect(server, new C2SSecretNpcResurrect { npc_site = 1 })));
        }

        [Fact]
        public void InvasionNeedsTheRowsLevelAndAnAttackOfTheDay()
        {
            C2SStartEnemyInvade start = new C2SStartEnemyInvade { level = 2 };
            start.selected_hero.Add(11);
            Assert.Equal(RetCode.INVADE_LEVEL_TOO_LOW, Refused(realm.StartInvade(server, start)));
            start.level = 1;
            for (int attack = 0; attack < SecretRealm.InvadeAttacksPerDay; attack++)
            {
                Assert.Equal(SecretRealm.InvadeAttacksPerDay - attack, realm.ViewInvade().left_attack_count);
                S2CStartEnemyInvade started = (S2CStartEnemyInvade)realm.StartInvade(server, start);
                Assert.Equal(new[] { 13003, 13004, 13005, 13006 }, started.reward_items.Select(i => i.template_id));
                S2CEndEnemyInvade end = (S2CEndEnemyInvade)realm.EndInvade(server, new C2SEndEnemyInvade { is_win = true });
                // Row 1 draws 1 of 13004, none of 13005 (0 to 0) and 1 of 13006.
                Assert.Equal(new[] { 13003, 13004, 13006 }, end.reward_items.Select(i => i.template_id));
            }
            Assert.Equal(new[] { 11 }, realm.ViewInvade().selected_hero);
            Assert.Equal(30, server.Account.Items.Single(i => i.TemplateId == 13003).Count);
            Assert.Equal(RetCode.INVADE_COUNT_MAX, Refused(realm.StartInvade(server, start)));
            Assert.Equal(RetCode.INVADE_PARAM_ERROR, Refused(realm.EndInvade(server, new C2SEndEnemyInvade { is_win = true })));
        }
    }

    // The formation in the launcher's scene against the server stand-in. The start does not reach
    // the main town yet, so the test plays the socket (as HeroesJobTests does): each request the
    // client sends goes to the server's game port, and the reply with the pushes written after it
    // goes to the client's listeners as MessageDispatcher hands them on.
    public class SecretRealmJobTests : System.IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly System.Net.Sockets.TcpClient socket = new System.Net.Sockets.TcpClient();
        readonly StringWriter output = new StringWriter();
        readonly System.Collections.Generic.List<System.Action> unlisten = new System.Collections.Generic.List<System.Action>();
        readonly Launcher.Commands commands;

        public SecretRealmJobTests()
        {
            EngineHost.Reset();
            Account account = server.Account;
            account.SessionId = 7;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Strength = 30, StrengthTime = Stamina.Now(), Diamond = 25 };
            foreach (int hero in new[] { 1004, 2006, 1005 })
                account.Heroes.Add(Heroes.NewHero(server, hero));
            socket.Connect(Server.Address, server.GamePort);
            Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 }, false);
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            commands = new Launcher.Commands(output) { FixedDelta = 0.05f };
            Launcher.Scene.Build();
            // The login screen's first round trips (real sockets) are let through before the test.
            for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(30); commands.Run("wait 0.1"); }
            Forward<C2SSecretWar>(ClientNetEvent.C2SSecretWar);
            Forward<C2SSecretHero>(ClientNetEvent.C2SSecretHero);
            Forward<C2SSecretUsedHero>(ClientNetEvent.C2SSecretUsedHero);
            Forward<C2SSecretFormation>(ClientNetEvent.C2SSecretFormation);
            Forward<C2SSecretWarEnd>(ClientNetEvent.C2SSecretWarEnd);
            Forward<C2SListSecret>(ClientNetEvent.C2SListSecret);
            Forward<C2SViewEnemyInvade>(ClientNetEvent.C2SViewEnemyInvade);
            Forward<C2SSecretNpcResurrect>(ClientNetEvent.C2SSecretNpcResurrect);
            Forward<C2SSecretRandomAward>(ClientNetEvent.C2SSecretRandomAward);
            // What the town keeps of the base info.
            NetData.mPlayerData = new PlayerData { mLevel = 5, mEnergy = 30, mDiamond = 25, mGuildID = -1, mIcon = "1" };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            Singleton<ModuleGuideManager>.Instance.CurrentStep = -1;
        }

        void Forward<T>(ClientNetEvent code)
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

        void Ask(ClientNetEvent code, object request, bool deliver = true)
        {
            MemoryStream body = new MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize(body, request);
            byte[] frame = new byte[body.Length + 10];
            int index = 0;
            CryptHandler.Write((int)body.Length + CryptHandler.ComputeSize((int)code), frame, ref index);
            CryptHandler.Write((int)code, frame, ref index);
            body.ToArray().CopyTo(frame, index);
            System.Net.Sockets.NetworkStream stream = socket.GetStream();
            stream.Write(frame, 0, index + (int)body.Length);
            bool replied = false;
            while (!replied || socket.Client.Poll(20000, System.Net.Sockets.SelectMode.SelectRead))
            {
                byte[] message = new byte[ReadVarint(stream)];
                for (int got = 0; got < message.Length;)
                    got += stream.Read(message, got, message.Length - got);
                int at = 0;
                ServerNetEvent replyCode = (ServerNetEvent)CryptHandler.Read(message, ref at);
                int ret = CryptHandler.Read(message, ref at);
                replied |= (int)replyCode == (int)code + 1;
                System.Type type = typeof(S2CSecretWar).Assembly.GetTypes().FirstOrDefault(t => t.Name == replyCode.ToString() && t.Namespace != null && t.Namespace.StartsWith("game.module"));
                if (!deliver || ret != 0 || type == null)
                    continue;
                try { Messenger<object>.Invoke(replyCode.ToString(), ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(message, at, message.Length - at))); }
                catch (System.Exception e) { EngineHost.Exceptions.Add(e); }
            }
        }

        static int ReadVarint(Stream stream)
        {
            int value = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = stream.ReadByte();
                value |= (b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }

        /// <summary>The hero's box in the hero tab (the newest grid: a tab's old grids go at the frame's end).</summary>
        GameObject HeroBox(int hero)
        {
            return Launcher.Commands.Find("SecretHeroFormationPanel/SV_MemberContent", out _).transform.Cast<Transform>()
                .Where(grid => grid.name.StartsWith("HeroGrid"))
                .Last(grid => grid.Find("HeroBox(Clone)/Spr_Icon").GetComponent<UISprite>().spriteName == "hero_" + hero)
                .Find("HeroBox(Clone)").gameObject;
        }

        /// <summary>The box of the soldier with that npc number (SoldierList's soldier (n-1)/2, grid (n-1)%2).</summary>
        GameObject SoldierBox(int npc)
        {
            SecretHeroFormationPanel.Instance.tabMenu.SelectByIndex(1);
            commands.Run("wait 0.1"); // the hero tab's grids go at the frame's end
            Transform content = Launcher.Commands.Find("SecretHeroFormationPanel/SV_MemberContent", out _).transform
                .Cast<Transform>().Where(t => t.name.StartsWith("SoldierContent")).ElementAt((npc - 1) / 2);
            return content.Cast<Transform>().Where(t => t.name.StartsWith("SoldierGrid")).ElementAt((npc - 1) % 2).Find("HeroBox(Clone)").gameObject;
        }

        string Show(string path)
        {
            output.GetStringBuilder().Clear();
            bool ok = commands.Run("show " + path);
            if (!ok) File.WriteAllText("/tmp/j13/show.txt", output.ToString() + string.Join("\n", EngineHost.Exceptions.Select(e => e.GetType().Name + e.Message + e.StackTrace.Split('\n')[0] + e.StackTrace.Split('\n').Skip(1).FirstOrDefault())));
            Assert.True(ok);
            return output.ToString();
        }

        [Fact]
        public void AHeroThatFellInTheWarIsKeptOutOfTheNextFormation()
        {
            SecretRealm realm = server.Account.Secret;
            Ask(ClientNetEvent.C2SListHero, new C2SListHero());

            // The first point of SecretMap 1, confirmed on the map (SecretMapButton).
            Singleton<SecretFormationCore>.Instance.CurSecretMapId = 1;
            Singleton<SecretFormationCore>.Instance.CurSecretId = 101;
            SecretHeroFormationPanel.Instance.Show(0);
            commands.Run("wait 0.5");
            Assert.Contains("Lab_Hero [label \"0/2\"]", Show("SecretHeroFormationPanel"));

            Assert.True(UICamera.Click(HeroBox(1004)));
            commands.Run("wait 0.5");
            Assert.True(UICamera.Click(HeroBox(2006)));
            commands.Run("wait 0.5");
            Assert.Contains("Lab_Hero [label \"2/2\"]", Show("SecretHeroFormationPanel"));
            // A third hero is one too many: the panel says so and sends nothing.
            Assert.True(UICamera.Click(HeroBox(1005)));
            commands.Run("wait 0.5");
            Assert.Equal(2, realm.OnFormation.Count);
            Assert.Contains("Null Key:sy_base19", Show("UI Root"));
            // A soldier of the run's level (SecretSoldier 5: monsters 13301-13302), npc number 1.
            Assert.True(UICamera.Click(SoldierBox(1)));
            commands.Run("wait 0.5");
            Assert.Contains("Lab_Soldier [label \"1/3\"]", Show("SecretHeroFormationPanel"));

            // Fewer than five members: the panel asks before the war starts.
            Assert.True(commands.Run("click SecretHeroFormationPanel/Btn_Battle"));
            commands.Run("wait 0.5");
            Assert.Contains("Lab_Msg [label \"Null Key:sy_base21\"]", Show("AlertPanel"));
            Assert.True(commands.Run("click AlertPanel/Btn_Ok"));
            commands.Run("wait 0.5");
            Assert.Equal(101, realm.WarCopyId);
            Assert.Equal(PartType.Secret, Singleton<GameStatus>.Instance.Status);

            // The war's scene (Map11) loads, its team walks to the fight point and fights copy 101's
            // monster over frames to its end (SecretStatus.OnFightWin), which goes to the server:
            // the three come back alive, not all whole (how much each lost varies with the crits).
            for (int i = 0; i < 60 && realm.CopyId != 101; i++)
                commands.Run("wait 1");
            Assert.Equal(101, realm.CopyId);
            Assert.Equal(3, realm.UsedHeroes.Count);
            Assert.All(realm.UsedHeroes, h => Assert.InRange(h.HP, 1, 100));
            Assert.True(realm.UsedHeroes.Min(h => h.HP) < 100);
            Assert.Equal(24, server.Account.Character.Strength);
            Assert.NotNull(Launcher.Commands.Find("BattleResultPanel/Spr_Win", out _));
            Assert.Empty(EngineHost.Exceptions);
            // 2006 as a lost war leaves it (fallen); the formation asks its heroes again.
            realm.UsedHeroes.Single(h => h.hero_id == 2006).HP = 0;
            Messenger<C2SSecretHero>.Invoke(ClientNetEvent.C2SSecretHero.ToString(), new C2SSecretHero());

            // Copy 101 left an award chest; the map's points wait until it is opened. The chest
            // (a SecretMapAward of the map scene) asks for it as below.
            SecretFormationCore formation = Singleton<SecretFormationCore>.Instance;
            SecretAward chest = formation.GetSecretRandomAward(101).secretAward.Single();
            Assert.True(formation.HasAwardNoGet);
            Messenger<C2SSecretRandomAward>.Invoke(ClientNetEvent.C2SSecretRandomAward.ToString(), new C2SSecretRandomAward { copy_id = 101 });
            Assert.False(formation.HasAwardNoGet);
            Assert.Equal(chest.award_cnt, NetData.mPlayerData.itemMap[chest.award_id].count);

            // The next point's formation: the hero that fell shows dead and takes no click.
            formation.CurSecretId = 102;
            SecretHeroFormationPanel.Instance.Show(0);
            Assert.True(HeroBox(2006).transform.parent.Find("Spr_Dead").gameObject.activeSelf);
            Assert.False(HeroBox(1004).transform.parent.Find("Spr_Dead").gameObject.activeSelf);
            Assert.False(UICamera.Click(HeroBox(2006)));
            // The hero that came back goes in again with what it had left.
            Assert.True(UICamera.Click(HeroBox(1004)));
            Assert.Equal(realm.UsedHeroes.Single(h => h.hero_id == 1004).HP, realm.OnFormation.Single().HP);
            Assert.Contains("Lab_Hero [label \"1/2\"]", Show("SecretHeroFormationPanel"));
        }
    }

    // The enemy invasion from the main town by clicks: the town's secret realm building
    // (ModuleButton, PartType.SecretMap) opens the difficulty list (the attacks left today, one entry
    // per EnemyInvade row, those above the character's level locked); difficulty 1's summary, two
    // heroes, and the invasion fought by the battle code (WheelGamePlay: EnemyInvade 1's waves
    // 101-102) over frames to its end, which goes to the server; the result shows the row's awards.
    public class SecretInvasionJobTests : System.IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public SecretInvasionJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Strength = 30, StrengthTime = Stamina.Now(), Icon = server.Tables.FirstId("BaseHeadCircle") };
            account.Heroes.Add(Heroes.NewHero(server, 1001));
            account.Heroes.Add(Heroes.NewHero(server, 1002));
            town = new JobTown(server, true);
            town.Loopback<C2SViewEnemyInvade>(ClientNetEvent.C2SViewEnemyInvade);
            town.Loopback<C2SListSecret>(ClientNetEvent.C2SListSecret);
            town.Loopback<C2SStartEnemyInvade>(ClientNetEvent.C2SStartEnemyInvade);
            town.Loopback<C2SEndEnemyInvade>(ClientNetEvent.C2SEndEnemyInvade);
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void AnInvasionFoughtToItsEndPaysTheRowsAwardsAndCountsAnAttack()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mEnergy = ch.Strength, mIcon = ch.Icon.ToString(), mGuildID = -1 };
            // The player has seen the invasion's battle guide (guide 106).
            NetData.mPlayerData.SpecialGuildList.Add(106);
            town.ListHeroes();
            town.Ask(ClientNetEvent.C2SMapList, new C2SMapList());
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);

            town.Run("wait 0.5", "click Lobby19", "wait 0.5");
            Assert.Equal("3", JobTown.Label("ChooseDifficulty/m_pChallengeNumber"));
            Assert.Equal("15级开启", JobTown.Label("DifficultyItem(Clone)#2/m_pNeedLevel"));
            // The locked difficulty takes no click.
            Assert.False(town.Commands.Run("click DifficultyItem(Clone)#2/m_pSprBG"));
            town.Run("click DifficultyItem(Clone)#1/m_pSprBG", "wait 0.5");
            Assert.Equal("6", JobTown.Label("BattleSummaryPanel/Lab_Tili"));
            town.Run("click fight_btn", "wait 0.5", "click hero_1001", "click hero_1002", "click Btn_OKIntrusion", "wait 0.5");
            Assert.Equal(1, server.Account.Secret.InvadeLevel);

            Assert.True(StageJobTests.FightToTheEnd(town) > 3);
            Assert.NotNull(Launcher.Commands.Find("BattleResultPanel/Spr_Win", out _));
            // EnemyInvade 1: 13003 x10, one draw of 13004 and of 13006; its 6 stamina.
            Assert.Equal(new[] { 10, 1, 1 }, new[] { 13003, 13004, 13006 }.Select(id => server.Account.Items.Single(i => i.TemplateId == id).Count));
            Assert.Equal(10, NetData.mPlayerData.itemMap[13003].count);
            Assert.Equal(24, ch.Strength);

            // Back in the town: one attack of the day used.
            town.Run("click bat0ver_btn", "wait 1", "click Lobby19", "wait 0.5");
            Assert.Equal("2", JobTown.Label("ChooseDifficulty/m_pChallengeNumber"));
            Assert.Empty(town.Refused);
        }
    }
}
