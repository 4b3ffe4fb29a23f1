using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using game.module.battle;
using game.module.question;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    using StageType = game.module.battle.StageType;

    // The stages job in the launcher's loop against the server stand-in, from the main town by
    // clicks: the world map, chapter 1's stage map, stage 10101's summary, two heroes chosen, the
    // battle fought by the battle code over frames to its end, which it sends to the server, and
    // the result panel with the rewards of the Stage row; then a sweep of the cleared stage, the
    // chapter's first star box, and a refused sweep of the next stage, not cleared.
    public class StageJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public StageJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Strength = 60, StrengthTime = Stamina.Now(), Icon = server.Tables.FirstId("BaseHeadCircle") };
            account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1001));
            account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1002));
            town = new JobTown(server, true);
            town.Loopback<C2SMapList>(ClientNetEvent.C2SMapList);
            town.Loopback<C2SStartStageBattle>(ClientNetEvent.C2SStartStageBattle);
            town.Loopback<C2SEndStage>(ClientNetEvent.C2SEndStage);
            town.Loopback<C2SSweepStage>(ClientNetEvent.C2SSweepStage);
            town.Loopback<C2SOpenStageBox>(ClientNetEvent.C2SOpenStageBox);
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        /// <summary>
        /// Runs the battle scene's frames (a second at a time, at most a minute) until the result
        /// panel shows; returns the game time it took.
        /// </summary>
        public static float FightToTheEnd(JobTown town)
        {
            float start = Time.time;
            for (int i = 0; i < 60 && Launcher.Commands.Find("BattleResultPanel/bat0ver_btn", out _) == null; i++)
                town.Run("wait 1");
            Assert.True(Launcher.Commands.Find("BattleResultPanel/bat0ver_btn", out _) != null, town.Output.ToString());
            return Time.time - start;
        }

        [Fact]
        public void AStageFoughtToItsEndPaysItsRowItsStarsOpenABoxAndOnlyAThreeStarStageIsSwept()
        {
            // What the town keeps of the base info, then the heroes and the map list from the server.
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mEnergy = ch.Strength, mIcon = ch.Icon.ToString(), mGuildID = -1 };
            town.ListHeroes();
            town.Ask(ClientNetEvent.C2SMapList, new C2SMapList());
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);

            town.Run("wait 0.5", "click gotobattlemap_btn", "wait 0.5", "click map0", "wait 0.5");
            Assert.StartsWith("[7ed9ff]Chapter 1: ", JobTown.Label("StageMapPanel/LBL_ChapterName"));
            town.Run("click stage0", "wait 0.5");
            Assert.Equal("6", JobTown.Label("BattleSummaryPanel/Lab_Tili"));
            town.Run("click fight_btn", "wait 0.5", "click hero_1001", "click hero_1002", "click sel_hero_ok_btn", "wait 0.5");
            // Stage 10101's one monster (3101: OrcGrunt) against the two heroes.
            List<VoStatusControll> monsters = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1).Select(m => m.GetComponent<VoStatusControll>()).ToList();
            Assert.Equal(new[] { 3101 }, monsters.Select(m => m.monsterModel.id));
            Assert.Equal(monsters[0].getMaxHp(), monsters[0].myHp);

            Assert.True(FightToTheEnd(town) > 3);
            Assert.True(monsters[0].myHp <= 0);
            // Stage 10101: 6 stamina, 100 gold and the first clear's 2001 x2, 2002 x3, 60 exp a hero.
            Assert.Equal((54, 100), (ch.Strength, ch.Coins));
            Assert.Equal((54, 100), (NetData.mPlayerData.mEnergy, NetData.mPlayerData.mGold));
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2002).Count);
            Assert.Equal(3, Singleton<WorldCore>.Instance.GetStageInfoById(10101).Stars);
            Assert.Equal("+60", JobTown.Label("BattleResultPanel/Obj_Heros/HeroBodyContent#1/Lab_AddExp"));

            // Back on the stage map: the cleared stage swept (one run: Stage row's 2001 x1).
            town.Run("click bat0ver_btn", "wait 1", "click stage0", "wait 0.5", "click Btn_Sweep", "wait 0.5");
            Assert.Equal((48, 200), (ch.Strength, ch.Coins));
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2001).Count);

            // Chapter 1's first star box (Map 101: two stars, Award 1: 2001 x2).
            town.Run("click SweepResultPanel/Btn_Close", "wait 0.5", "click BattleSummaryPanel/Spr_Close", "wait 0.5", "click StageMapPanel/0_", "wait 1.5");
            Assert.True(server.Account.Chapters[StageType.STAGE_TYPE_NORMAL][0].BoxAward[0]);
            Assert.Equal(5, server.Account.Items.Single(i => i.TemplateId == 2001).Count);

            // The next stage is open but not cleared: the server refuses its sweep.
            town.Run("click StageNormalBtn#1", "wait 0.5", "click Btn_Sweep", "wait 0.5");
            Assert.Equal(new[] { lion.netty4.proto.RetCode.STAGE_SWEEP_NOT_3_STAR }, town.Refused);
            Assert.Equal((48, 200), (ch.Strength, ch.Coins));
        }
    }
}
