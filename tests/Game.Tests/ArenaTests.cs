using System.Linq;
using game.module.battle;
using GameServer;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The arena (issue 14): the server stand-in's ladder rules and the client's own check on attacks.
    public class ArenaTests
    {
        static ArenaState NewArena(out Account account, int diamonds = 0)
        {
            account = new Account { Character = new Character { Level = 10, Diamond = diamonds } };
            foreach (int template in new[] { 101, 102 })
                account.Heroes.Add(new GameServer.Hero { Id = account.NewId(), TemplateId = template, Level = 10 });
            account.Arena.Join(new Tables(null));
            return account.Arena;
        }

        static C2SArenaStartBattle Challenge(ArenaState arena, int index, params int[] heroes)
        {
            C2SArenaStartBattle req = new C2SArenaStartBattle
            {
                target_rank = arena.RankOf(arena.Enemies[index]),
                robot_id = arena.Enemies[index].RobotId,
                enemy_index = index,
            };
            req.selected_hero.AddRange(heroes);
            return req;
        }

        [Fact]
        public void AWonFightOverARobotAboveSwapsTheRanksALostOneKeepsThem()
        {
            Account account;
            ArenaState arena = NewArena(out account);
            // The Robot table's five robots hold ranks 1-5; the character enters at 6 and is offered three above.
            Assert.Equal(6, arena.RankOf(arena.Self));
            Assert.Equal(3, arena.Enemies.Count);
            Assert.All(arena.Enemies, e => Assert.True(arena.RankOf(e) < 6));

            ArenaContestant loser = arena.Enemies[0];
            int theirRank = arena.RankOf(loser);
            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 0, 101, 102), 1000));
            Assert.Equal(6 - theirRank, arena.End(true, 1000));
            Assert.Equal(theirRank, arena.RankOf(arena.Self));
            Assert.Equal(6, arena.RankOf(loser));
            Assert.Equal(theirRank, arena.BestRank);
            Assert.Equal(ArenaState.AttackCount - 1, arena.LeftAttackCount);

            arena.CdEnd = 0;
            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 0, 101), 2000));
            Assert.Equal(0, arena.End(false, 2000));
            Assert.Equal(theirRank, arena.RankOf(arena.Self));
        }

        [Fact]
        public void AttacksAreRefusedInTheCooldownWithNoneLeftOrWithHeroesNotOwned()
        {
            Account account;
            ArenaState arena = NewArena(out account, diamonds: 120);
            Assert.Equal(RetCode.ARENA_HERO_ID_INVALID, arena.Start(account, Challenge(arena, 0, 101, 999), 1000));
            C2SArenaStartBattle wrongRank = Challenge(arena, 0, 101);
            wrongRank.target_rank++;
            Assert.Equal(RetCode.ARENA_PARAM_ERROR, arena.Start(account, wrongRank, 1000));

            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 1, 101), 1000));
            arena.End(false, 1000);
            Assert.Equal(RetCode.ARENA_ATTACK_IN_CD, arena.Start(account, Challenge(arena, 0, 101), 1001));
            // Skipping the cooldown costs 50 diamonds (Others 1280), and only while it runs.
            Assert.Equal(RetCode.RET_OK, arena.ResetCd(account.Character, 50, 1001));
            Assert.Equal(70, account.Character.Diamond);
            Assert.Equal(RetCode.ARENA_NOT_NEED_RESET_CD, arena.ResetCd(account.Character, 50, 1001));

            // Attacks are bought back (100 diamonds, Others 1281) only when none are left.
            Assert.Equal(RetCode.ARENA_NOT_NEED_RESET_ATTACK_COUNT, arena.BuyAttackCount(account.Character, 100));
            arena.LeftAttackCount = 0;
            Assert.Equal(RetCode.ARENA_ATTACK_COUNT_USEUP, arena.Start(account, Challenge(arena, 0, 101), 1001));
            Assert.Equal(RetCode.DIAMOND_NOT_ENOUGH, arena.BuyAttackCount(account.Character, 100));
            account.Character.Diamond = 100;
            Assert.Equal(RetCode.RET_OK, arena.BuyAttackCount(account.Character, 100));
            Assert.Equal(ArenaState.AttackCount, arena.LeftAttackCount);
        }

        [Fact]
        public void WithNoAttacksLeftAChallengeOnlyShowsATip()
        {
            EngineHost.Reset();
            using (Server server = Server.Start(0, 0))
            {
                NetData.LoginPort = server.LoginPort;
                NetData.GamePort = server.GamePort;
                Launcher.Scene.Build();
                EngineHost.Run(1f);
                Singleton<ArenaCore>.Instance.s2cTime = 0;
                Singleton<ArenaCore>.Instance.left_attack_times = 0;

                // A challenger card as ArenaMainPanel makes it from its ChallengerInfo prefab.
                GameObject card = (GameObject)Object.Instantiate(Resources.Load("Arena/ChallengerInfo"));
                ChallengerGridInfo info = card.GetComponent<ChallengerGridInfo>();
                Assert.True(UICamera.Click(info.Btn_Challenge));
                EngineHost.Run(0.1f);

                UILabel tip = Object.FindObjectsOfType<UILabel>().FirstOrDefault(l => l.text.Contains("No arena attacks left today"));
                Assert.NotNull(tip);
                Assert.False(UIManager.mInstance.Exist(HudType.SelectHeroPanel));
            }
        }
    }
}
