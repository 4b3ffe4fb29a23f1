using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Launcher;
using UnityEngine;
using game.module.boss;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The world boss rooms (laboratoryTotal: boss 1 opens on days 1|4|7, its stages 1101 lv 1,
    // 1102 lv 20; 5 challenges a day; a win costs 6 stamina, a loss 2; a sweep 1 ticket a run).
    public class WorldBossTests : IDisposable
    {
        static readonly DateTime Monday = new DateTime(2026, 12, 14, 12, 0, 0);
        readonly Server server = Server.Start(0, 0);

        public WorldBossTests()
        {
            GameServer.Handlers.Boss.Now = () => Monday;
            server.Account.Character = new Character { Level = 1, Strength = 60, StrengthTime = Stamina.Now() };
            server.Account.Heroes.Add(new Hero { Id = 1, TemplateId = 1004, EvolutionGrade = 1 });
            server.Account.Heroes.Add(new Hero { Id = 2, TemplateId = 2006, EvolutionGrade = 1 });
        }

        public void Dispose()
        {
            server.Dispose();
            GameServer.Handlers.Boss.Now = () => DateTime.Now;
        }

        static RetCode? Refusal(object reply)
        {
            return (reply as Failure)?.RetCode;
        }

        object Choose(int boss, int point, int sweepCnt, params int[] heroes)
        {
            C2SBossPointChoose req = new C2SBossPointChoose { boss_id = boss, point_id = point, sweepCnt = sweepCnt };
            req.sel_heros.AddRange(heroes);
            return GameServer.Handlers.Boss.Choose(server, msg => { }, req);
        }

        object End(int boss, int point, bool win, int advance, int interrupt = 0)
        {
            return GameServer.Handlers.Boss.WarEnd(server, msg => { }, new C2SBossWarEnd { boss_id = boss, point_id = point, result = win, advance = advance, is_interrupt = interrupt });
        }

        // The job through the launcher's loop: from the town's boss map button, a sweep of the stage
        // won with three stars shows its award and the challenges left; then two runs with the one
        // ticket left are a mistake the map itself refuses (its sweep button is turned off).
        [Fact(Skip = "Needs the start to reach the main town (issue 10) and the Main scene's boss map button (a ModuleButton of PartType.MoneyExp)")]
        public void ASweepFromTheTownLandsInTheBossMap()
        {
            server.NewGuideStep = -1;
            server.Account.Items.Add(new Item { Id = 900, TemplateId = GameServer.Handlers.Boss.SweepTicket, Count = 1 });
            BossRoom room = new BossRoom { BossId = 1, CountDay = Monday.Date };
            room.Advance[1101] = 3;
            server.Account.BossRooms[1] = room;
            StringWriter output = new StringWriter();
            Commands commands = new Commands(output) { FixedDelta = 0.05f };
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            EngineHost.Reset();
            Scene.Build();
            Until(() => UnityEngine.Object.FindObjectsOfType<ModuleButton>().Any(b => b.partype == PartType.MoneyExp));

            ModuleButton map = UnityEngine.Object.FindObjectsOfType<ModuleButton>().First(b => b.partype == PartType.MoneyExp);
            Assert.True(commands.Run("click " + Commands.PathOf(map.transform)));
            Until(() => Commands.Find("BossMapPanel/sweep", out _) != null);
            Assert.True(commands.Run("click BossMapPanel/sweep"));
            Until(() => Commands.Find("SweepAwardPanel", out _) != null);
            commands.Run("wait 1");
            commands.Run("show SweepAwardPanel");
            commands.Run("show BossMapPanel/jiaAndJian");
            Assert.Contains("lb_money [label \"500\"]", output.ToString());
            Assert.Contains("num [label \"1/4\"]", output.ToString());
            Assert.Equal(1, server.Account.BossRooms[1].ChallengeCount);

            Assert.True(commands.Run("click BossMapPanel/jiaAndJian/btnR"));
            Assert.False(commands.Run("click BossMapPanel/sweep"));
            Assert.Equal(1, server.Account.BossRooms[1].ChallengeCount);
        }

        /// <summary>Runs frames (0.05 s of game time each) until the condition holds, giving the sockets real time.</summary>
        static void Until(Func<bool> condition, int seconds = 20)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                EngineHost.Step(0.05f);
                Thread.Sleep(2);
            }
        }

        [Fact]
        public void RoomsOpenOnTheirWeekDays()
        {
            S2CListBossLog log = (S2CListBossLog)GameServer.Handlers.Boss.ListLog(server);
            Assert.Equal(new[] { true, false, false }, log.bossLogMsg.Select(m => m.is_open));
            Assert.Equal(new[] { 1101, 1102, 1103 }, log.bossLogMsg[0].pointMsg.Select(p => p.point_id));

            GameServer.Handlers.Boss.Now = () => Monday.AddDays(6);
            log = (S2CListBossLog)GameServer.Handlers.Boss.ListLog(server);
            Assert.All(log.bossLogMsg, m => Assert.True(m.is_open));
        }

        [Fact]
        public void AWonBattleCostsItsStaminaCountsAndGivesItsAward()
        {
            S2CBossPointChoose start = (S2CBossPointChoose)Choose(1, 1101, 0, 1004, 2006);
            Assert.Equal(new[] { 1000, 11080001, 11090001 }, start.warAward[0].awardInfo.Select(a => a.award_id));
            Assert.Equal(RetCode.BOSS_IN_BATTLE, Refusal(Choose(1, 1101, 0, 1004)));

            S2CBossWarEnd end = (S2CBossWarEnd)End(1, 1101, true, 3);
            Assert.True(end.result);
            Assert.Equal(54, server.Account.Character.Strength);
            Assert.Equal(500, server.Account.Character.Coins);
            Assert.Equal(1, server.Account.Items.Single(i => i.TemplateId == GameServer.Handlers.Boss.SweepTicket).Count);
            BossLogMsg room = ((S2CListBossLog)GameServer.Handlers.Boss.ListLog(server)).bossLogMsg[0];
            Assert.Equal(1, room.channel_cnt);
            Assert.Equal(3, room.pointMsg[0].advance);
            Assert.Equal(new[] { 1004, 2006 }, room.sel_heros);
            Assert.Equal(RetCode.BOSS_NOT_IN_BATTLE, Refusal(End(1, 1101, true, 3)));

            // A lost battle costs the smaller loseenergy and no challenge.
            Choose(1, 1101, 0, 1004);
            Assert.False(((S2CBossWarEnd)End(1, 1101, false, 1)).result);
            Assert.Equal(52, server.Account.Character.Strength);
            Assert.Equal(1, ((S2CListBossLog)GameServer.Handlers.Boss.ListLog(server)).bossLogMsg[0].channel_cnt);
        }

        [Fact]
        public void ASweepNeedsThreeStarsATicketARunAndChallengesLeft()
        {
            Assert.Equal(RetCode.BOSS_CANOT_USE_SWEEP, Refusal(Choose(1, 1101, 1)));
            Choose(1, 1101, 0, 1004);
            End(1, 1101, true, 3);
            // The win gave one ticket: two runs need two.
            Assert.Equal(RetCode.BOSS_SWEEP_COUPON_LACK, Refusal(Choose(1, 1101, 2)));

            S2CBossPointChoose sweep = (S2CBossPointChoose)Choose(1, 1101, 1);
            Assert.Single(sweep.warAward);
            Assert.Equal(48, server.Account.Character.Strength);
            // The sweep took the ticket and its award gave one back.
            Assert.Equal(1, server.Account.Items.Single(i => i.TemplateId == GameServer.Handlers.Boss.SweepTicket).Count);
            Assert.Equal(RetCode.BOSS_CHALLEN_LACK, Refusal(Choose(1, 1101, 4)));
        }

        [Fact]
        public void AChoiceIsRefusedByTheRoomsRules()
        {
            Assert.Equal(RetCode.BOSS_NOT_OPEN, Refusal(Choose(2, 1201, 0, 1004)));
            Assert.Equal(RetCode.BOSS_PARAM_ERROR, Refusal(Choose(1, 1201, 0, 1004)));
            Assert.Equal(RetCode.BOSS_PARAM_ERROR, Refusal(Choose(1, 1101, 0, 9999)));
            Assert.Equal(RetCode.BOSS_POINT_LOCK, Refusal(Choose(1, 1102, 0, 1004)));
            server.Account.Character.Strength = 5;
            Assert.Equal(RetCode.BOSS_STRENGTH_LACK, Refusal(Choose(1, 1101, 0, 1004)));
        }
    }
}
