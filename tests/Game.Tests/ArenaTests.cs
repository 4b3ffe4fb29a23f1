using System;
using System.Collections.Generic;
using System.Linq;
using game.module.battle;
using GameServer;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The arena: the job in the launcher's loop against the server stand-in, and the
    // server stand-in's ladder rules. The start does not reach the main town yet, so the town's
    // part is played here (base info, hero list), and each request that the arena screens send
    // goes to the server on a game socket, its reply and pushes handed to the client as its
    // dispatcher would.
    public class ArenaTests
    {
        static C2SArenaStartBattle Challenge(ArenaState arena, int index, params int[] heroes)
        {
            C2SArenaStartBattle req = new C2SArenaStartBattle { target_rank = arena.RankOf(arena.Enemies[index]), robot_id = arena.Enemies[index].RobotId, enemy_index = index };
            req.selected_hero.AddRange(heroes);
            return req;
        }

        [Fact]
        public void ALostFightKeepsTheRanksAndAttacksAreRefusedInTheCooldownWithNoneLeftOrWithHeroesNotOwned()
        {
            Account account = new Account { Character = new Character { Level = 10, Diamond = 120 } };
            account.Heroes.Add(new GameServer.Hero { Id = account.NewId(), TemplateId = 1004 });
            ArenaState arena = account.Arena;
            arena.Join(new Tables(null));
            // The Robot table's five robots hold ranks 1-5; the character enters at 6 and is offered three above.
            Assert.Equal(6, arena.RankOf(arena.Self));
            Assert.All(arena.Enemies, e => Assert.True(arena.RankOf(e) < 6));

            Assert.Equal(RetCode.ARENA_HERO_ID_INVALID, arena.Start(account, Challenge(arena, 0, 1004, 1005), 1000));
            C2SArenaStartBattle wrongRank = Challenge(arena, 0, 1004);
            wrongRank.target_rank++;
            Assert.Equal(RetCode.ARENA_PARAM_ERROR, arena.Start(account, wrongRank, 1000));
            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 1, 1004), 1000));
            Assert.Equal(0, arena.End(false, 1000));
            Assert.Equal(6, arena.RankOf(arena.Self));

            Assert.Equal(RetCode.ARENA_ATTACK_IN_CD, arena.Start(account, Challenge(arena, 0, 1004), 1001));
            // Skipping the cooldown costs 50 diamonds (Others 1280), and only while it runs.
            Assert.Equal(RetCode.RET_OK, arena.ResetCd(account.Character, 50, 1001));
            Assert.Equal(RetCode.ARENA_NOT_NEED_RESET_CD, arena.ResetCd(account.Character, 50, 1001));

            // Attacks are bought back (100 diamonds, Others 1281) only when none are left.
            Assert.Equal(RetCode.ARENA_NOT_NEED_RESET_ATTACK_COUNT, arena.BuyAttackCount(account.Character, 100));
            arena.LeftAttackCount = 0;
            Assert.Equal(RetCode.ARENA_ATTACK_COUNT_USEUP, arena.Start(account, Challenge(arena, 0, 1004), 1001));
            Assert.Equal(RetCode.DIAMOND_NOT_ENOUGH, arena.BuyAttackCount(account.Character, 100));
            account.Character.Diamond = 100;
            Assert.Equal(RetCode.RET_OK, arena.BuyAttackCount(account.Character, 100));
            Assert.Equal(ArenaState.AttackCount, arena.LeftAttackCount);
        }

        // The job from the main town by clicks: the PvP building, the arena, the defence team,
        // a challenge fought by the battle code over frames to its end (which it sends to the
        // server), the ranks swapped, a challenge in the cooldown, the cooldown skipped, new
        // enemies, the records and the fight replayed to its end.
        [Fact]
        public void FromTheTownAWonFightSwapsTheRanks()
        {
            using (Server server = Server.Start(0, 0))
            {
                Account account = server.Account;
                account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 10, Diamond = 80, Icon = server.Tables.FirstId("BaseHeadCircle") };
                account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1004));
                account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 2006));
                JobTown town = new JobTown(server, true);
                town.Loopback<C2SViewArenaPanel>(ClientNetEvent.C2SViewArenaPanel);
                town.Loopback<C2SArenaChangeTeam>(ClientNetEvent.C2SArenaChangeTeam);
                town.Loopback<C2SArenaStartBattle>(ClientNetEvent.C2SArenaStartBattle);
                town.Loopback<C2SArenaEndBattle>(ClientNetEvent.C2SArenaEndBattle);
                town.Loopback<C2SArenaResetCd>(ClientNetEvent.C2SArenaResetCd);
                town.Loopback<C2SArenaChangeEnemy>(ClientNetEvent.C2SArenaChangeEnemy);
                town.Loopback<C2SArenaRecord>(ClientNetEvent.C2SArenaRecord);
                town.Loopback<C2SArenaBattleReport>(ClientNetEvent.C2SArenaBattleReport);
                try
                {
                    // What the town keeps of the base info, and the heroes.
                    Character ch = account.Character;
                    NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mDiamond = ch.Diamond, mIcon = ch.Icon.ToString(), mGuildID = -1 };
                    town.ListHeroes();

                    town.Run("click Lobby" + (int)PartType.Pvp, "wait 0.5", "click Btn_Arena", "wait 0.5");
                    Assert.Equal("6", JobTown.Label("Grocery_Panel/Lbl_Ranking"));

                    // The defence team: hero 1004 alone (the short lineup's alert goes on).
                    town.Run("click Btn_Adjust", "wait 0.3", "click HeroesOwnGrid/hero_1004", "wait 0.2", "click sel_hero_ok_btn", "wait 0.3", "click AlertPanel/Btn_Ok", "wait 0.5");
                    Assert.Equal(new[] { 1004 }, account.Arena.DefenceTeam);
                    Assert.Equal(1004, Launcher.Commands.Find("PlayerHeroItemGrid", out _).GetComponentInChildren<HeroBox>().HeroId);
                    Assert.False(UIManager.mInstance.Exist(HudType.SelectHeroPanel));

                    // Challenge the first robot offered with hero 1004 (the short lineup's alert again).
                    Transform card = Launcher.Commands.Find("ChallengerItemGrid", out _).transform.GetChild(0);
                    Assert.True(UICamera.Click(card.Find("Btn_Challenge").gameObject));
                    town.Run("wait 0.5", "click HeroesOwnGrid/hero_1004", "wait 0.2", "click sel_hero_ok_btn", "wait 0.3", "click AlertPanel/Btn_Ok", "wait 0.5");
                    ArenaContestant robot = account.Arena.Fighting;
                    int robotRank = account.Arena.RankOf(robot);
                    Assert.Equal(104, SingletonUnity<LongExistManager>.Instance.getSceneId());

                    // The battle (hero 1004 against the robot's formation, Robot and BattleMonster
                    // rows) fights to its end, sends it to the server and shows the won result.
                    List<VoStatusControll> enemies = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1).Select(g => g.GetComponent<VoStatusControll>()).ToList();
                    Assert.Equal(2, enemies.Count);
                    Assert.True(StageJobTests.FightToTheEnd(town) > 3);
                    Assert.All(enemies, e => Assert.True(e.myHp <= 0));
                    Assert.True(Singleton<ArenaCore>.Instance.s2cArenaEndBattle.is_win);
                    Assert.True(Launcher.Commands.Find("BattleResultPanel/Spr_Win", out _) != null);

                    // Back in the town: the arena shows the robot's rank as the character's.
                    town.Run("click bat0ver_btn", "wait 1", "click Lobby" + (int)PartType.Pvp, "wait 0.5", "click Btn_Arena", "wait 0.5");
                    Assert.Equal(robotRank.ToString(), JobTown.Label("Grocery_Panel/Lbl_Ranking"));
                    Assert.Equal(6, account.Arena.RankOf(robot));
                    Assert.Equal("4", JobTown.Label("Grocery_Panel/Lbl_RemainingTimes"));

                    // A challenge in the cooldown that follows a fight: the client only shows a tip.
                    card = Launcher.Commands.Find("ChallengerItemGrid", out _).transform.GetChild(0);
                    Assert.True(UICamera.Click(card.Find("Btn_Challenge").gameObject));
                    town.Run("wait 0.1");
                    Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.text.Contains("Still cooling down"));
                    Assert.False(UIManager.mInstance.Exist(HudType.SelectHeroPanel));

                    // Skipping the cooldown (50 diamonds of the 80), then new enemies.
                    town.Run("click Grocery_Panel/Btn_Reset", "click Grocery_Panel/ResetTimePanel/Btn_Ok", "wait 0.3");
                    Assert.Equal(30, NetData.mPlayerData.mDiamond);
                    Assert.Equal(0f, Singleton<ArenaCore>.Instance.s2cTime);
                    town.Run("click Grocery_Panel/Btn_Reset", "wait 0.3");
                    Assert.Equal(3, Singleton<ArenaCore>.Instance.s2cArenaChangeEnemy.to_attack_player.Count);

                    // The records list the fight.
                    town.Run("click Btn_Record", "wait 0.3");
                    ArenaRecordInfo row = Launcher.Commands.Find("ArenaRecordPanel/grid", out _).GetComponentInChildren<ArenaRecordInfo>();
                    Assert.Equal("Robot " + robot.RobotId, row.Lbl_Name.text);
                    Assert.Equal((6 - robotRank).ToString(), row.Lbl_PositionChangeUp.text);
                    // Its replay button (prefab data) replays it (the BattleOnce scene, RePlayStatus): the heroes walk to
                    // the enemy and fight it out over frames to the result, then the arena shows again.
                    town.Run("click Btn_Replay", "wait 0.3");
                    Assert.Equal(PartType.ArenaReplayBattle, Singleton<GameStatus>.Instance.Status);
                    Assert.Equal(1004, Singleton<CRepalyManager>.Instance.replayData.LeftHeroList.Single().id);
                    List<HeroCore> hero = Singleton<BattleCore>.Instance.playerList, defenders = Singleton<BattleCore>.Instance.monsterList;
                    Assert.Equal(2, defenders.Count);
                    Assert.True(StageJobTests.FightToTheEnd(town) > 5);
                    Assert.All(defenders, d => Assert.True(d.attribute[AttributeType.Hp] <= 0));
                    Assert.InRange(hero.Single().attribute[AttributeType.Hp], 1, hero.Single().attribute[AttributeType.HpMax] - 1);
                    Assert.True(Launcher.Commands.Find("BattleResultPanel/Spr_Win", out _) != null);
                    town.Run("click bat0ver_btn", "wait 1");
                    Assert.NotEqual(PartType.ArenaReplayBattle, Singleton<GameStatus>.Instance.Status);
                    Assert.True(UIManager.mInstance.Exist(HudType.ArenaPanel));
                }
                finally
                {
                    town.Dispose();
                }
            }
        }

        // A unit's crit chance in the battle code (BattleFormula.attack) is its crit stat over the
        // BattleRatio value of the defender's level (level 1: 510): no crit stat never crits, and
        // 51 crits about one hit in ten.
        [Fact]
        public void ACritChanceIsTheCritStatOverTheDefendersLevelRatio()
        {
            EngineHost.Reset();
            if (CTable<int, BattleRatioModel, BattleRatioList>.list == null || CTable<int, BattleRatioModel, BattleRatioList>.list.Count == 0)
                BattleRatioCTable.Init();
            VoStatusControll Unit(int id, int crit)
            {
                VoStatusControll unit = new GameObject("unit" + id).AddComponent<VoStatusControll>();
                unit.monsterModel = new MonsterModel { id = id, lv = 1, attack = 100, physicalcrit = crit };
                return unit;
            }
            new GameObject("LongExistManager").AddComponent<LongExistManager>();
            VoStatusControll plain = Unit(1, 0), sharp = Unit(2, 51), target = Unit(3, 0);
            EngineHost.Step(0.05f);
            UnityEngine.Random.seed = 1;
            OrcSkillModel skill = new OrcSkillModel { attack_type = 1 };
            Assert.DoesNotContain(Enumerable.Range(0, 200), i => BattleFormula.attack(plain, target, skill, 1).crit);
            int crits = Enumerable.Range(0, 1000).Count(i => BattleFormula.attack(sharp, target, skill, 1).crit);
            Assert.InRange(crits, 70, 130);
        }
    }
}
