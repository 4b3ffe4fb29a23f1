using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Launcher;
using UnityEngine;
using game.module.boss;
using lion.netty4.proto;
using Xunit;
using static Game.Tests.JobTown;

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
            town?.Dispose();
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

        // The job through the launcher's loop from the main town (the start's login is not this
        // job's: the character, its heroes and bag are set as the start leaves them), with BossNet's
        // requests on a game socket to the server stand-in. The boss map opens from the town's 3D
        // button; a sweep of the stage won with three stars shows its award and the challenges
        // left; two runs with the one ticket left are a mistake the map refuses itself (its sweep
        // button goes off); then a battle with two chosen heroes, and its win read back in the log.
        [Fact]
        public void TheBossMapSweepsFightsAndReadsTheLogFromTheTown()
        {
            server.Account.Items.Add(new Item { Id = 900, TemplateId = GameServer.Handlers.Boss.SweepTicket, Count = 1 });
            BossRoom won = new BossRoom { BossId = 1, CountDay = Monday.Date };
            won.Advance[1101] = 3;
            server.Account.BossRooms[1] = won;
            Town();

            town.Run("click Lobby" + (int)PartType.MoneyExp, "wait 0.5");
            Assert.Equal("Time:[FFFFFF]5[-]/5", Label("activeGridModul(Clone)/time", 0));
            Assert.Equal("6", Label("BossMapPanel/tlNum"));
            town.Run("click BossMapPanel/sweep", "wait 1");
            Assert.Equal("500", Label("SweepAwardPanel/scrollView/InfoList/lb_money"));
            Assert.Equal("1/4", Label("BossMapPanel/jiaAndJian/num"));
            Assert.Equal(54, server.Account.Character.Strength);

            town.Run("click BossMapPanel/jiaAndJian/btnR");
            Assert.Equal("2/4", Label("BossMapPanel/jiaAndJian/num"));
            Assert.False(town.Commands.Run("click BossMapPanel/sweep"));
            Assert.Equal(1, server.Account.BossRooms[1].ChallengeCount);

            town.Run("click SweepAwardPanel/obj_Close", "click BossMapPanel/battle", "wait 0.3",
                "click hero_1004", "click hero_2006", "wait 0.1", "click sel_hero_ok_btn", "wait 0.5");
            Assert.Equal(101, SingletonUnity<LongExistManager>.Instance.getSceneId());
            Assert.Equal(new[] { 1004, 2006 }, SingletonUnity<LongExistManager>.Instance.getHeroIds().OrderBy(id => id));
            Assert.Equal(1101, server.Account.BossRooms[1].BattlePoint);
            // The battle fights to its end: the two level-1 heroes fall to the boss (7101: 20000 hp),
            // whose blood bar has fallen by the damage they dealt; the lost battle costs the smaller
            // loseenergy (2) and no challenge.
            VoStatusControll boss = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1).Single().GetComponent<VoStatusControll>();
            StageJobTests.FightToTheEnd(town);
            BossBlood blood = SingletonUnity<PanelBattleScript>.Instance.bossBloodGo.GetComponent<BossBlood>();
            Assert.Equal(20000f, blood.MaxHp);
            Assert.Equal(boss.myHp, blood.FinalHp);
            Assert.True(boss.myHp < 20000);
            Assert.Equal((20000 - boss.myHp).ToString(), blood.lb_Attack.text);
            Assert.Equal((1, 52), (server.Account.BossRooms[1].ChallengeCount, server.Account.Character.Strength));
            Assert.False(Commands.Find("BattleResultPanel/Spr_Win", out _) != null);

            town.Run("click BattleResultPanel/bat0ver_btn", "wait 0.5");
            town.Run("click Lobby" + (int)PartType.MoneyExp, "wait 0.5");
            Assert.Equal("1/4", Label("BossMapPanel/jiaAndJian/num"));
            Assert.Equal(1, Singleton<LaboratoryCore>.Instance.getMsgByBossId(1).channel_cnt);
            Assert.Equal(3, Singleton<LaboratoryCore>.Instance.getAdvanceById(1101));
        }

        // Hero 2006 reaches 8 (OrcHero), as far as any hero's reach may go and still lead: alone,
        // it leads the battle, which the camera and the other heroes follow.
        [Fact]
        public void AHeroWhoseReachIsEightLeadsTheBattle()
        {
            Town();
            town.Run("click Lobby" + (int)PartType.MoneyExp, "wait 0.5", "click BossMapPanel/battle", "wait 0.3",
                "click hero_2006", "wait 0.1", "click sel_hero_ok_btn", "wait 0.3", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Equal(new[] { 2006 }, SingletonUnity<LongExistManager>.Instance.getHeroIds());
            Assert.NotNull(SingletonUnity<OrcBattleManager>.Instance.masterGo);
        }

        JobTown town;

        void Town()
        {
            town = new JobTown(server, true);
            // The character as the start leaves it, its heroes as C2SListHero lists them and its bag
            // as C2SListBagItems does.
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mLevel = ch.Level, mEnergy = ch.Strength, mGold = ch.Coins, mIcon = server.Tables.FirstId("BaseHeadCircle").ToString() };
            foreach (Item item in server.Account.Items)
            {
                game.module.question.ProtoItemInfo info = new game.module.question.ProtoItemInfo { id = item.Id, template_id = item.TemplateId, count = item.Count };
                NetData.mPlayerData.list_Bags.Add(info);
                NetData.mPlayerData.itemMap[item.TemplateId] = info;
            }
            town.ListHeroes();
            town.Loopback<C2SListBossLog>(ClientNetEvent.C2SListBossLog);
            town.Loopback<C2SBossPointChoose>(ClientNetEvent.C2SBossPointChoose);
            town.Loopback<C2SBossWarEnd>(ClientNetEvent.C2SBossWarEnd);
        }

        /// <summary>The label's text; index picks one of several objects that the path names.</summary>
        static string Label(string path, int index = -1)
        {
            return index < 0 ? JobTown.Label(path) : Many(path)[index].GetComponent<UILabel>().text;
        }

        static List<GameObject> Many(string path)
        {
            return UnityEngine.Object.FindObjectsOfType<UILabel>().Select(l => l.gameObject)
                .Where(g => g.activeInHierarchy && Commands.PathOf(g.transform).EndsWith("/" + path)).ToList();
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
