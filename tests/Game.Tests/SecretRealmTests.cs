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

    // The secret realm from the main town by clicks: the town's building opens the map scene (Map11's
    // map view, SecretMap 1's points 101|102|103); point 0's preview and formation, the war fought by
    // the battle code to its end, the chest it leaves; point 1's war quit from the pause panel (a loss:
    // its members fall), and point 1's formation again, where the fallen hero is kept out and the
    // fallen soldier is revived for diamonds.
    public class SecretRealmJobTests : System.IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public SecretRealmJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Strength = 30, StrengthTime = Stamina.Now(), Diamond = 25, Icon = server.Tables.FirstId("BaseHeadCircle") };
            foreach (int hero in new[] { 1004, 2006 })
                account.Heroes.Add(Heroes.NewHero(server, hero));
            town = new JobTown(server, true);
            town.Loopback<C2SViewEnemyInvade>(ClientNetEvent.C2SViewEnemyInvade);
            town.Loopback<C2SListSecret>(ClientNetEvent.C2SListSecret);
            town.Loopback<C2SSecretWar>(ClientNetEvent.C2SSecretWar);
            town.Loopback<C2SSecretHero>(ClientNetEvent.C2SSecretHero);
            town.Loopback<C2SSecretUsedHero>(ClientNetEvent.C2SSecretUsedHero);
            town.Loopback<C2SSecretFormation>(ClientNetEvent.C2SSecretFormation);
            town.Loopback<C2SSecretWarEnd>(ClientNetEvent.C2SSecretWarEnd);
            town.Loopback<C2SSecretRandomAward>(ClientNetEvent.C2SSecretRandomAward);
            town.Loopback<C2SSecretNpcResurrect>(ClientNetEvent.C2SSecretNpcResurrect);
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        /// <summary>Taps the point and confirms its preview: its formation opens.</summary>
        void Formation(string point)
        {
            town.Run("click " + point, "wait 0.5", "click BattleInfoPreviewPanel/Btn_Ok", "wait 0.5");
        }

        string Shown()
        {
            town.Output.GetStringBuilder().Clear();
            town.Run("show UI Root");
            return town.Output.ToString();
        }

        [Fact]
        public void AHeroThatFellInAWarIsKeptOutOfTheNextFormation()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mEnergy = ch.Strength, mDiamond = ch.Diamond, mIcon = ch.Icon.ToString(), mGuildID = -1 };
            town.ListHeroes();
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            SecretRealm realm = server.Account.Secret;

            town.Run("wait 0.5", "click Lobby19", "wait 1");
            Assert.NotNull(Launcher.Commands.Find("SecretScene/Map/Point2", out _));
            // Point 1 is not open yet: the map says so and asks nothing.
            town.Run("click Point1", "wait 0.1");
            Assert.Contains("[label \"[ffff00]This point is not open yet[-]\"]", Shown());
            Formation("Point0");
            Assert.Equal(1, realm.PointId);
            town.Run("click HeroGrid#1/HeroBox", "wait 0.1", "click HeroGrid#2/HeroBox", "wait 0.1", "click SecretHeroFormationPanel/Btn_Battle", "wait 0.5", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Equal(101, realm.WarCopyId);
            StageJobTests.FightToTheEnd(town);
            Assert.Equal(101, realm.CopyId);
            Assert.All(realm.UsedHeroes, h => Assert.InRange(h.HP, 1, 100));

            // Back on the map: copy 101's chest waits to be opened before point 1 fights.
            town.Run("click bat0ver_btn", "wait 1", "click Point1", "wait 0.1");
            Assert.Contains("[label \"[ffff00]Open the chest first[-]\"]", Shown());
            town.Run("click Award0", "wait 1.5", "click AwardListPanel/taskAwardOk_btn");
            Assert.Empty(realm.RandomAwards);

            // Point 1 with hero 2006 and soldier 1, quit from the pause panel: both fall.
            Formation("Point1");
            town.Run("click HeroGrid#2/HeroBox", "wait 0.1", "click tabMenu/parent/modelTabMenu#2", "wait 0.1", "click SoldierContent#1/SoldierGrid#1/HeroBox", "wait 0.1");
            town.Run("click SecretHeroFormationPanel/Btn_Battle", "wait 0.5", "click AlertPanel/Btn_Ok", "wait 3", "click objPause", "wait 0.5", "click obj_Quit", "wait 1");
            Assert.Equal(new[] { 0, 0 }, realm.UsedHeroes.Where(h => h.hero_id == 2006 || h.hero_type == SecretRealm.SoldierType).Select(h => h.HP));

            // Point 1's formation again: the fallen hero shows dead and takes no click; 1004 goes in.
            Formation("Point1");
            Assert.NotNull(Launcher.Commands.Find("HeroGrid#2/Spr_Dead", out _));
            Assert.False(town.Commands.Run("click HeroGrid#2/HeroBox"));
            town.Run("click HeroGrid#1/HeroBox", "wait 0.1");
            Assert.Equal(new[] { 1004 }, realm.OnFormation.Select(h => h.hero_id));
            // The fallen soldier comes back for Others 1574's 20 diamonds.
            town.Run("click tabMenu/parent/modelTabMenu#2", "wait 0.1", "click SoldierContent#1/SoldierGrid#1/Obj_Revive", "wait 0.5", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Equal((5, 100), (ch.Diamond, realm.UsedHeroes.Single(h => h.hero_type == SecretRealm.SoldierType).HP));
            Assert.Empty(town.Refused);
            Assert.Empty(EngineHost.Exceptions);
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

            // The list closed over the realm's map (its state the only one stacked) goes back to the town.
            town.Run("wait 0.5", "click Lobby19", "wait 0.5");
            Assert.True(town.Commands.Run("click ChooseDifficulty/btn_colse"));
            town.Run("wait 0.5");
            Assert.Equal(PartType.Lobby, Singleton<GameStatus>.Instance.Status);
            town.Run("click Lobby19", "wait 0.5");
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
